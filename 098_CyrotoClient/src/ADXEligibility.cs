/*
 * Judges one measurement read from a cell: a value below 5.5 returns "合格", and anything else
 * returns "不合格". Blank or "/" cells and non-numeric text give DBNull.
 */
using System;
using Cyroto.Common.ContextCache;
using System.Windows.Forms;
using Cyroto.Client.CellFormular;
using System.Data;
using FarPoint.CalcEngine;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client
{
    /// <summary>
    /// 测定结果判定（小于5.5为合格）
    /// =ADXEligibility(E:2)
    /// </summary>
    public class ADXEligibility : DnsFormular
    {

        #region 公式定义

        public override string Name
        {
            get { return "ADXEligibility"; }
        }
        public override int MinArgs
        {
            get { return 1; }
        }
        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion

        public override object Evaluate(object[] args)
        {
            try
            {
                double measuredResult = 0;
                CalcReference calcRef = ((FarPoint.CalcEngine.CalcReference)args[0]);

                bool isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                if (isKong) { return System.DBNull.Value; }
                // Parsing uses the current culture; text that is not a number throws and the outer
                // catch returns DBNull.
                measuredResult = System.Convert.ToDouble(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()).Trim());

                string strName = string.Empty;
                //测定结果＜5.5
                isKong = !(measuredResult < 5.5);
                // The bound is strict: exactly 5.5 returns "不合格", while 5.49 returns "合格".
                if (!isKong)
                {
                    return "合格";
                }
                else
                {
                    return "不合格";
                }

            }
            catch
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// Returning true for every index lets the reference reach Evaluate unchanged.
        /// </summary>
        public override bool AcceptsReference(int i)
        {
            return true;
        }

        public override bool AcceptsMissingArgument(int i)
        {
            return true;
        }
        public override bool AcceptsError(int i)
        {
            return true;
        }

    }
}

/*
 * Rounds a single value through Modifysor.ModifyNum, taking the value either directly from the
 * argument or from a referenced cell. The second argument jw is passed through unchanged. The
 * third, glyjz, picks the PrecisionMultiple as the two-value averages do: 1 gives X0_25, 2 gives
 * X0_5, 5 gives X0_2, and anything else gives DBNull.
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
    public class ComSumNumModify : DnsFormular
    {
        #region 公式定义

        public override string Name
        {
            get { return "ComSumNumModify"; }
        }
        public override int MinArgs
        {
            get { return 3; }
        }
        public override int MaxArgs
        {
            get { return 3; }
        }

        #endregion

        public override object Evaluate(object[] args)
        {
            try
            {
                double inputValue = 0;

                try
                {
                    // The argument is first tried as a plain value, and a blank string returns
                    // DBNull. If the direct conversion throws, the catch reads the argument as a
                    // cell reference instead.
                    bool isKong = args[0].ToString().Trim() == string.Empty;
                    if (isKong) return System.DBNull.Value;
                    inputValue = FarPoint.CalcEngine.CalcConvert.ToDouble(args[0]);
                }
                catch
                {
                    // An empty or "/" cell returns DBNull. Any other failure on this path, such as
                    // a failed cast or non-numeric text, also returns DBNull.
                    try
                    {
                        CalcReference calcRef = ((FarPoint.CalcEngine.CalcReference)args[0]);
                        bool isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                        if (isKong) { return System.DBNull.Value; }
                        inputValue = System.Convert.ToDouble(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()).Trim());
                    }
                    catch
                    {
                        return System.DBNull.Value;
                    }

                }

                int jw = 0;
                try
                {
                    // A jw or glyjz that cannot be converted to an integer gives DBNull.
                    jw = FarPoint.CalcEngine.CalcConvert.ToInt(args[1]);
                }
                catch
                {
                    return System.DBNull.Value;
                }

                int glyjz = 0;
                try
                {
                    glyjz = FarPoint.CalcEngine.CalcConvert.ToInt(args[2]);
                }
                catch
                {
                    return System.DBNull.Value;
                }

                string strName = string.Empty;
                bool isKong2 = !(glyjz == 1);
                if (!isKong2)
                {
                    strName = Modifysor.ModifyNum(inputValue, jw, Modifysor.PrecisionMultiple.X0_25);

                    return strName;
                }

                isKong2 = !(glyjz == 2);
                if (!isKong2)
                {
                    strName = Modifysor.ModifyNum(inputValue, jw, Modifysor.PrecisionMultiple.X0_5);

                    return strName;
                }
                isKong2 = !(glyjz == 5);
                if (!isKong2)
                {
                    strName = Modifysor.ModifyNum(inputValue, jw, Modifysor.PrecisionMultiple.X0_2);

                    return strName;
                }
                // Any glyjz other than 1, 2 or 5 gives DBNull.
                return System.DBNull.Value;
            }
            catch
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// Returning true for every index lets references through, which the fallback path above
        /// needs.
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

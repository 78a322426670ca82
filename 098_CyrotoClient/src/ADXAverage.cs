/*
 * Averages two parallel measurements from cells and rounds the mean with Modifysor.ModifyNum. It
 * returns the text "出错" instead when the second value exceeds the first by more than 4. The third
 * argument jw goes to ModifyNum unchanged. The fourth, glyjz, selects the PrecisionMultiple: 1
 * gives X0_25, 2 gives X0_5, 5 gives X0_2, and any other value gives DBNull. Blank or "/" inputs
 * and values that fail to parse give DBNull.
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
    /// 两平行————测定结果及平均值
    /// =ADXAverage(E:2,I:2,1,1)
    /// </summary>
    public class ADXAverage : DnsFormular
    {
        #region 公式定义

        public override string Name
        {
            get { return "ADXAverage"; }
        }
        public override int MinArgs
        {
            get { return 4; }
        }
        public override int MaxArgs
        {
            get { return 4; }
        }

        #endregion

        public override object Evaluate(object[] args)
        {
            try
            {
                double firstResult = 0;
                CalcReference calcRef = ((FarPoint.CalcEngine.CalcReference)args[0]);

                // Null, DBNull, whitespace or "/" in either cell returns DBNull; non-numeric text
                // throws during parsing and also ends in DBNull.
                bool isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                if (isKong) { return System.DBNull.Value; }
                firstResult = System.Convert.ToDouble(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()).Trim());

                double secondResult = 0;
                calcRef = ((FarPoint.CalcEngine.CalcReference)args[1]);
                isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                if (isKong) { return System.DBNull.Value; }
                secondResult = System.Convert.ToDouble(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()).Trim());

                int jw = 0;
                try
                {
                    jw = FarPoint.CalcEngine.CalcConvert.ToInt(args[2]);
                }
                catch
                {
                    return System.DBNull.Value;
                }

                int glyjz = 0;
                try
                {
                    glyjz = FarPoint.CalcEngine.CalcConvert.ToInt(args[3]);
                }
                catch
                {
                    return System.DBNull.Value;
                }

                string strName = string.Empty;

                isKong = !(glyjz == 1);
                if (!isKong)
                {
                    // The test uses the signed difference secondResult minus firstResult, not its absolute
                    // value. For example, 10 and 13 give 3, which passes, with mean 11.5. The pair
                    // 10 and 15 gives 5 and returns "出错". The pair 15 and 10 gives -5, which is
                    // within 4, so it passes.
                    isKong = !(secondResult - firstResult <= 4);
                    if (!isKong)
                    {
                        strName = Modifysor.ModifyNum((secondResult + firstResult) / 2, jw, Modifysor.PrecisionMultiple.X0_25);
                    }
                    else
                    {
                        return "出错";
                    }

                    return strName;
                }

                // Same signed-difference test as for glyjz 1, rounded with X0_5.
                isKong = !(glyjz == 2);
                if (!isKong)
                {
                    isKong = !(secondResult - firstResult <= 4);
                    if (!isKong)
                    {
                        strName = Modifysor.ModifyNum((secondResult + firstResult) / 2, jw, Modifysor.PrecisionMultiple.X0_5);
                    }
                    else
                    {
                        return "出错";
                    }

                    return strName;
                }
                // Same test again, rounded with X0_2.
                isKong = !(glyjz == 5);
                if (!isKong)
                {
                    isKong = !(secondResult - firstResult <= 4);
                    if (!isKong)
                    {
                        strName = Modifysor.ModifyNum((secondResult + firstResult) / 2, jw, Modifysor.PrecisionMultiple.X0_2);
                    }
                    else
                    {
                        return "出错";
                    }

                    return strName;
                }

                // Any glyjz outside 1, 2 and 5 gives DBNull without the difference being checked.
                return System.DBNull.Value;
            }
            catch
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// Returning true for every index lets the cell references reach Evaluate, which casts them
        /// to CalcReference.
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

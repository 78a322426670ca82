/*
 * Averages two parallel measurements read from cells and rounds the mean through
 * Modifysor.ModifyNum, after checking that the two values agree. The third argument jw is handed
 * to ModifyNum unchanged. The fourth, glyjz, selects the PrecisionMultiple: 1 gives X0_25, 2 gives
 * X0_5, 5 gives X0_2, and any other value yields DBNull. When both values exceed 5 they may differ
 * by at most 0.5, otherwise by at most 1; a wider spread returns the text "出错" instead of a
 * number. Blank or "/" cells, and anything that fails to parse, give DBNull.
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
    /// 两平行______测定结果及平均值
    /// =FYSXAverage(E:2,F:2,0,1)
    /// </summary>
    public class FYSXAverage : DnsFormular
    {

        #region 公式定义

        public override string Name
        {
            get { return "FYSXAverage"; }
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

                // Empty means null, DBNull, whitespace or "/"; if either input is empty, DBNull is
                // returned before any parsing is done.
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
                    // A jw or glyjz argument that CalcConvert cannot turn into an integer returns
                    // DBNull at once.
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
                    // Both values must exceed 5 for the tighter tolerance to apply. For example,
                    // 4.8 and 5.6 fall to the else branch; they differ by 0.8, which is within 1,
                    // so their mean 5.2 is rounded.
                    isKong = !(firstResult > 5 && secondResult > 5);
                    if (!isKong)
                    {
                        // For example, 6.2 and 6.8 differ by 0.6, which is more than 0.5, so "出错"
                        // is returned. By contrast, 6.2 and 6.6 differ by 0.4, and their mean 6.4
                        // goes to ModifyNum.
                        isKong = !(Math.Abs(firstResult - secondResult) <= 0.5);
                        if (!isKong)
                        {

                            strName = Modifysor.ModifyNum((firstResult + secondResult) / 2, jw, Modifysor.PrecisionMultiple.X0_25);

                        }
                        else
                        {
                            return "出错";
                        }

                    }
                    else
                    {
                        isKong = !(Math.Abs(firstResult - secondResult) <= 1);
                        if (!isKong)
                        {

                            strName = Modifysor.ModifyNum((firstResult + secondResult) / 2, jw, Modifysor.PrecisionMultiple.X0_25);

                        }
                        else
                        {
                            return "出错";
                        }
                    }

                    return strName;
                }

                // Same tolerance rules as for glyjz 1; only the PrecisionMultiple passed to
                // ModifyNum changes.
                isKong = !(glyjz == 2);
                if (!isKong)
                {
                    isKong = !(firstResult > 5 && secondResult > 5);
                    if (!isKong)
                    {
                        isKong = !(Math.Abs(firstResult - secondResult) <= 0.5);
                        if (!isKong)
                        {
                            strName = Modifysor.ModifyNum((firstResult + secondResult) / 2, jw, Modifysor.PrecisionMultiple.X0_5);
                        }
                        else
                        {
                            return "出错";
                        }

                    }
                    else
                    {
                        isKong = !(Math.Abs(firstResult - secondResult) <= 1);
                        if (!isKong)
                        {
                            strName = Modifysor.ModifyNum((firstResult + secondResult) / 2, jw, Modifysor.PrecisionMultiple.X0_5);
                        }
                        else
                        {
                            return "出错";
                        }
                    }

                    return strName;
                }
                // Same tolerance rules again, this time with X0_2.
                isKong = !(glyjz == 5);
                if (!isKong)
                {
                    isKong = !(firstResult > 5 && secondResult > 5);
                    if (!isKong)
                    {
                        isKong = !(Math.Abs(firstResult - secondResult) <= 0.5);
                        if (!isKong)
                        {

                            strName = Modifysor.ModifyNum((firstResult + secondResult) / 2, jw, Modifysor.PrecisionMultiple.X0_2);
                        }
                        else
                        {
                            return "出错";

                        }

                    }
                    else
                    {
                        isKong = !(Math.Abs(firstResult - secondResult) <= 1);
                        if (!isKong)
                        {
                            strName = Modifysor.ModifyNum((firstResult + secondResult) / 2, jw, Modifysor.PrecisionMultiple.X0_2);
                        }
                        else
                        {
                            return "出错";
                        }
                    }

                    return strName;
                }

                // Any glyjz other than 1, 2 or 5 ends here with DBNull, and the two values are
                // never compared.
                return System.DBNull.Value;
            }
            catch
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// Returning true for every index lets Evaluate receive raw references, which it casts to
        /// CalcReference and reads itself.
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

/*
 * Looks up a fixed number from a cement type cell and a grade cell, for a sheet formula with two
 * reference arguments. Evaluate validates both references the same way. It then runs three
 * independent tables keyed on the trimmed type text, each a chain of grade tests that set num.
 * Zero doubles as the not-found marker, so a pair outside the tables returns DBNull. All
 * comparisons are exact, case-sensitive string equality.
 */
using System;

namespace Cyroto.Client
{
    public class SNThreeStrutNew : DnsFormular
    {
        /// <summary>
        /// 公式名
        /// </summary>
        public override System.String Name
        {
            get { return "SNThreeStrutNew"; }
        }

        /// <summary>
        /// 最小参数数
        /// </summary>
        public override System.Int32 MinArgs
        {
            get { return 2; }
        }

        /// <summary>
        /// 最大参数数
        /// </summary>
        public override System.Int32 MaxArgs
        {
            get { return 2; }
        }

        /// <summary>
        /// 公式计算
        /// </summary>
        /// <param name="args">参数</param>
        /// <returns></returns>
        public override System.Object Evaluate(System.Object[] args)
        {
            try
            {
                // Both arguments must be cell references; a literal value fails the cast and the
                // catch returns DBNull.
                FarPoint.CalcEngine.CalcReference ctype = (FarPoint.CalcEngine.CalcReference)args[0];
                string cement_type = "";
                // Null, DBNull, blank, "/" and the text "#NAME?" all count as no type, and each
                // returns DBNull before any lookup.
                if (ctype.GetValue(ctype.Row, ctype.Column) == null ||
                    ctype.GetValue(ctype.Row, ctype.Column) == DBNull.Value ||
                    ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "" || ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "/" || ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "#NAME?")
                {
                    return DBNull.Value;
                }
                else
                {
                    // The raw cell text is stored here and trimmed only at each comparison.
                    cement_type = FarPoint.CalcEngine.CalcConvert.ToString(ctype.GetValue(ctype.Row, ctype.Column).ToString());
                }

                ctype = (FarPoint.CalcEngine.CalcReference)args[1];
                string cement_level = "";
                // The grade cell is accepted or rejected under the same five rules as the type
                // cell.
                if (ctype.GetValue(ctype.Row, ctype.Column) == null ||
                   ctype.GetValue(ctype.Row, ctype.Column) == DBNull.Value ||
                    ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "" || ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "/" || ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "#NAME?")
                {
                    return DBNull.Value;
                }
                else
                {
                    cement_level = FarPoint.CalcEngine.CalcConvert.ToString(ctype.GetValue(ctype.Row, ctype.Column).ToString());
                }
                double num = 0;
                // The grade tests are separate ifs, but their strings never overlap, so at most
                // one assigns num. For example, P.Ⅱ with 52.5R sets num to 27.
                if (cement_type.Trim() == "P.Ⅰ" || cement_type.Trim() == "P.Ⅱ")
                {

                    if (cement_level.Trim() == "42.5")
                    {
                        num = 17;
                    }
                    if (cement_level.Trim() == "42.5R")
                    {
                        num = 22;
                    }
                    if (cement_level.Trim() == "52.5")
                    {
                        num = 23;
                    }

                    if (cement_level.Trim() == "52.5R")
                    {
                        num = 27;
                    }
                    if (cement_level.Trim() == "62.5")
                    {
                        num = 28;
                    }
                    if (cement_level.Trim() == "62.5R")
                    {
                        num = 32;
                    }
                }
                // P.O repeats the P.Ⅰ values for the four grades it lists. 32.5, 62.5 and 62.5R
                // are absent, so P.O with any of them returns DBNull.
                if (cement_type.Trim() == "P.O")
                {
                    if (cement_level.Trim() == "42.5")
                    {
                        num = 17;
                    }
                    if (cement_level.Trim() == "42.5R")
                    {
                        num = 22;
                    }
                    if (cement_level.Trim() == "52.5")
                    {
                        num = 23;
                    }

                    if (cement_level.Trim() == "52.5R")
                    {
                        num = 27;
                    }

                }
                // Five types share this table: 32.5 gives 10, 32.5R and 42.5 share 15, 42.5R gives
                // 19, 52.5 gives 21 and 52.5R gives 23. For example, P.F with 42.5 returns 15. No
                // 62.5 grade is listed here.
                if (cement_type.Trim() == "P.S.A" || cement_type.Trim() == "P.S.B" || cement_type.Trim() == "P.P" || cement_type.Trim() == "P.F"
                    || cement_type.Trim() == "P.C")
                {
                    if (cement_level.Trim() == "32.5")
                    {
                        num = 10;
                    }
                    if (cement_level.Trim() == "32.5R" || cement_level.Trim() == "42.5")
                    {
                        num = 15;
                    }
                    if (cement_level.Trim() == "42.5R")
                    {
                        num = 19;
                    }
                    if (cement_level.Trim() == "52.5")
                    {
                        num = 21;
                    }
                    if (cement_level.Trim() == "52.5R")
                    {
                        num = 23;

                    }

                }
                // Every table entry is positive, so num is 0 only when nothing matched.
                if (num == 0)
                {
                    return DBNull.Value;
                }
                // The boxed double goes back to the cell as a number.
                return num;

            }
            catch
            {
                return DBNull.Value;
            }

        }
        #region IDnsFormula 成员
        /// <summary>
        /// 公式是否接受数值参数
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public override System.Boolean AcceptsReference(System.Int32 i)
        {
            // References must be accepted because Evaluate casts both arguments to CalcReference.
            return true;
        }

        /// <summary>
        /// 公式是否接受参数不存的时候
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public override bool AcceptsMissingArgument(int i)
        {
            return true;
        }

        /// <summary>
        /// 公式是否接受错误类型参数
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public override bool AcceptsError(System.Int32 i)
        {
            return true;
        }

        #endregion
    }
}

/*
 * Looks up a fixed number, 5.5 to 8, from a cement type cell and a grade cell, for a sheet formula
 * with two reference arguments. After both cells pass the same validity checks, the trimmed type
 * picks a table. Only the numeric part of the grade matters, so a grade with or without R gives
 * the same value. A pair found in no table leaves num at 0 and returns DBNull.
 */
using System;

namespace Cyroto.Client
{
    public class SNTwentyEightDisjunctionNew : DnsFormular
    {
        /// <summary>
        /// 公式名
        /// </summary>
        public override System.String Name
        {
            get { return "SNTwentyEightDisjunctionNew"; }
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
                // A non-reference argument fails this cast and ends in DBNull through the catch.
                FarPoint.CalcEngine.CalcReference ctype = (FarPoint.CalcEngine.CalcReference)args[0];
                string cement_type = "";
                // Null, DBNull, blank, "/" or "#NAME?" in the type cell returns DBNull.
                if (ctype.GetValue(ctype.Row, ctype.Column) == null ||
                    ctype.GetValue(ctype.Row, ctype.Column) == DBNull.Value ||
                    ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "" || ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "/" || ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "#NAME?")
                {
                    return DBNull.Value;
                }
                else
                {
                    cement_type = FarPoint.CalcEngine.CalcConvert.ToString(ctype.GetValue(ctype.Row, ctype.Column).ToString());
                }

                ctype = (FarPoint.CalcEngine.CalcReference)args[1];
                string cement_level = "";
                // The grade cell is checked with the same five rules.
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
                // P.Ⅰ and P.Ⅱ: 42.5 grades give 6.5, 52.5 grades give 7 and 62.5 grades give 8.
                // For example, P.Ⅰ with 52.5R returns 7.
                if (cement_type.Trim() == "P.Ⅰ" || cement_type.Trim() == "P.Ⅱ")
                {
                    if (cement_level.Trim() == "42.5" || cement_level.Trim() == "42.5R")
                    {
                        num = 6.5;
                    }
                    if (cement_level.Trim() == "52.5" || cement_level.Trim() == "52.5R")
                    {
                        num = 7;
                    }
                    if (cement_level.Trim() == "62.5" || cement_level.Trim() == "62.5R")
                    {
                        num = 8;
                    }
                }
                // P.O has only the 42.5 and 52.5 levels, so P.O with a 32.5 or 62.5 grade returns
                // DBNull.
                if (cement_type.Trim() == "P.O")
                {
                    if (cement_level.Trim() == "42.5" || cement_level.Trim() == "42.5R")
                    {
                        num = 6.5;
                    }
                    if (cement_level.Trim() == "52.5" || cement_level.Trim() == "52.5R")
                    {
                        num = 7;
                    }
                }
                // Five types share this table: 32.5 grades give 5.5, 42.5 grades give 6.5 and 52.5
                // grades give 7. For example, P.P with 52.5R returns 7.
                if (cement_type.Trim() == "P.S.A" || cement_type.Trim() == "P.S.B" || cement_type.Trim() == "P.P" || cement_type.Trim() == "P.F"
                    || cement_type.Trim() == "P.C")
                {
                    if (cement_level.Trim() == "32.5" || cement_level.Trim() == "32.5R")
                    {
                        num = 5.5;
                    }
                    if (cement_level.Trim() == "42.5" || cement_level.Trim() == "42.5R")
                    {
                        num = 6.5;
                    }
                    if (cement_level.Trim() == "52.5" || cement_level.Trim() == "52.5R")
                    {
                        num = 7;
                    }
                }
                // All values are positive, so 0 can only mean no match.
                if (num == 0)
                {
                    return DBNull.Value;
                }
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

/*
 * Returns the numeric part of a cement grade, but only for type and grade pairs listed in its
 * tables, for a sheet formula with two reference arguments. Both cells are checked the same way,
 * and the trimmed type text picks a table. The grade, with or without its R suffix, then picks the
 * value, so 42.5 and 42.5R give the same result. A pair outside the tables leaves num at 0, which
 * returns DBNull.
 */
using System;

namespace Cyroto.Client
{
    /// <summary>
    /// 水泥28天抗压强度
    /// </summary>
    public class SNTwentyEightStrutNew : DnsFormular
    {
        /// <summary>
        /// 公式名
        /// </summary>
        public override System.String Name
        {
            get { return "SNTwentyEightStrutNew"; }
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
                // An argument that is not a reference fails this cast and ends in DBNull through
                // the catch.
                FarPoint.CalcEngine.CalcReference ctype = (FarPoint.CalcEngine.CalcReference)args[0];
                string cement_type = "";
                // The "#NAME?" text in the type cell is treated like an empty cell, so an error
                // shown there never reaches the lookup.
                if (ctype.GetValue(ctype.Row, ctype.Column) == null ||
                    ctype.GetValue(ctype.Row, ctype.Column) == DBNull.Value ||
                    ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == ""
                     || ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "/"
                     || ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "#NAME?")
                {
                    return DBNull.Value;
                }
                else
                {
                    cement_type = FarPoint.CalcEngine.CalcConvert.ToString(ctype.GetValue(ctype.Row, ctype.Column).ToString());
                }

                ctype = (FarPoint.CalcEngine.CalcReference)args[1];
                string cement_level = "";
                // The grade cell follows the same rules as the type cell.
                if (ctype.GetValue(ctype.Row, ctype.Column) == null ||
                   ctype.GetValue(ctype.Row, ctype.Column) == DBNull.Value ||
                    ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == ""
                    || ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "/"
                    || ctype.GetValue(ctype.Row, ctype.Column).ToString().Trim() == "#NAME?")
                {
                    return DBNull.Value;
                }
                else
                {
                    cement_level = FarPoint.CalcEngine.CalcConvert.ToString(ctype.GetValue(ctype.Row, ctype.Column).ToString());
                }
                double num = 0;
                // P.Ⅰ and P.Ⅱ accept three levels, 42.5, 52.5 and 62.5, each with or without R.
                // For example, P.Ⅰ with 62.5R returns 62.5.
                if (cement_type.Trim() == "P.Ⅰ" || cement_type.Trim() == "P.Ⅱ")
                {
                    if (cement_level.Trim() == "42.5" || cement_level.Trim() == "42.5R")
                    {
                        num = 42.5;
                    }
                    if (cement_level.Trim() == "52.5" || cement_level.Trim() == "52.5R")
                    {
                        num = 52.5;
                    }
                    if (cement_level.Trim() == "62.5" || cement_level.Trim() == "62.5R")
                    {
                        num = 62.5;
                    }
                }
                // P.O stops at 52.5R, so P.O with a 62.5 or 32.5 grade matches nothing and returns
                // DBNull.
                if (cement_type.Trim() == "P.O")
                {
                    if (cement_level.Trim() == "42.5" || cement_level.Trim() == "42.5R")
                    {
                        num = 42.5;
                    }
                    if (cement_level.Trim() == "52.5" || cement_level.Trim() == "52.5R")
                    {
                        num = 52.5;
                    }
                }
                // These five types cover 32.5 through 52.5R, with no 62.5 grades. For example,
                // P.S.B with 32.5R returns 32.5.
                if (cement_type.Trim() == "P.S.A" || cement_type.Trim() == "P.S.B" || cement_type.Trim() == "P.P" || cement_type.Trim() == "P.F"
                    || cement_type.Trim() == "P.C")
                {
                    if (cement_level.Trim() == "32.5" || cement_level.Trim() == "32.5R")
                    {
                        num = 32.5;
                    }
                    if (cement_level.Trim() == "42.5" || cement_level.Trim() == "42.5R")
                    {
                        num = 42.5;
                    }
                    if (cement_level.Trim() == "52.5" || cement_level.Trim() == "52.5R")
                    {
                        num = 52.5;
                    }
                }
                // Every listed value is positive, so zero can only mean no match.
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

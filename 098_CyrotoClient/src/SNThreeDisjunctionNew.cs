/*
 * Looks up a fixed number, from 2.5 to 5.5 in steps of 0.5, from a cement type cell and a grade
 * cell, for a sheet formula with two reference arguments. Both cells must hold usable text, and
 * the trimmed type selects one of three tables. Within a table the grade text selects the value,
 * and some adjacent grades share one. A pair outside the tables leaves num at 0 and returns
 * DBNull.
 */
using System;

namespace Cyroto.Client
{
    public class SNThreeDisjunctionNew : DnsFormular
    {
        /// <summary>
        /// 公式名
        /// </summary>
        public override System.String Name
        {
            get { return "SNThreeDisjunctionNew"; }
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
                // A literal value instead of a reference fails this cast and gives DBNull through
                // the catch.
                FarPoint.CalcEngine.CalcReference ctype = (FarPoint.CalcEngine.CalcReference)args[0];
                string cement_type = "";
                // Null, DBNull, blank, "/" or "#NAME?" in the type cell returns DBNull at once.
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
                // The same five rejections apply to the grade cell.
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
                // P.Ⅰ and P.Ⅱ: 42.5 gives 3.5, 42.5R and 52.5 share 4, 52.5R and 62.5 share 5, and
                // 62.5R gives 5.5. For example, P.Ⅱ with 62.5 returns 5.
                if (cement_type.Trim() == "P.Ⅰ" || cement_type.Trim() == "P.Ⅱ")
                {

                    if (cement_level.Trim() == "42.5")
                    {
                        num = 3.5;
                    }
                    if (cement_level.Trim() == "42.5R" || cement_level.Trim() == "52.5")
                    {
                        num = 4;
                    }
                    if (cement_level.Trim() == "52.5R" || cement_level.Trim() == "62.5")
                    {
                        num = 5;
                    }

                    if (cement_level.Trim() == "62.5R")
                    {
                        num = 5.5;
                    }
                }
                // P.O repeats those values up to 52.5R. Its 32.5 and 62.5 grades are not listed
                // and return DBNull.
                if (cement_type.Trim() == "P.O")
                {
                    if (cement_level.Trim() == "42.5")
                    {
                        num = 3.5;
                    }
                    if (cement_level.Trim() == "42.5R" || cement_level.Trim() == "52.5")
                    {
                        num = 4;
                    }
                    if (cement_level.Trim() == "52.5R")
                    {
                        num = 5;
                    }

                }
                // Five types share this table: 32.5 gives 2.5, 32.5R and 42.5 share 3.5, 42.5R and
                // 52.5 share 4, and 52.5R gives 4.5. For example, P.C with 42.5R returns 4.
                if (cement_type.Trim() == "P.S.A" || cement_type.Trim() == "P.S.B" || cement_type.Trim() == "P.P" || cement_type.Trim() == "P.F"
                    || cement_type.Trim() == "P.C")
                {
                    if (cement_level.Trim() == "32.5")
                    {
                        num = 2.5;
                    }
                    if (cement_level.Trim() == "32.5R" || cement_level.Trim() == "42.5")
                    {
                        num = 3.5;
                    }
                    if (cement_level.Trim() == "42.5R" || cement_level.Trim() == "52.5")
                    {
                        num = 4;
                    }
                    if (cement_level.Trim() == "52.5R")
                    {
                        num = 4.5;

                    }

                }
                // All entries are above zero, so 0 means the type or grade was not found.
                if (num == 0)
                {
                    return DBNull.Value;
                }
                // Returned as a boxed double.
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

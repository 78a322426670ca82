/*
 * Looks up a fixed number from a cement type cell and a grade cell, for a sheet formula with two
 * reference arguments. Both cells pass the same validity checks, and the trimmed type then selects
 * one of three tables. In this lookup P.O and P.C share a table, and P.S, P.P and P.F share
 * another. A type or grade found in no table leaves num at 0 and returns DBNull.
 */
using System;

namespace Cyroto.Client
{
    public class SNThreeStrut : DnsFormular
    {
        /// <summary>
        /// 公式名
        /// </summary>
        public override System.String Name
        {
            get { return "SNThreeStrut"; }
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
                // Both arguments must be references; a literal value fails the cast and the catch
                // returns DBNull.
                FarPoint.CalcEngine.CalcReference ctype = (FarPoint.CalcEngine.CalcReference)args[0];
                string cement_type = "";
                // Null, DBNull, blank, "/" or "#NAME?" in the type cell returns DBNull before any
                // lookup.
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
                // The grade cell is rejected under the same rules.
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
                // P.Ⅰ and P.Ⅱ: 42.5 gives 17, 42.5R gives 22, 52.5 gives 23, 52.5R gives 27, 62.5
                // gives 28 and 62.5R gives 32. The tests are separate ifs on distinct strings, so
                // at most one sets num.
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
                // P.O and P.C: 32.5 gives 11, 32.5R and 42.5 share 16, 42.5R gives 21, 52.5 gives
                // 22 and 52.5R gives 26. For example, P.O with 42.5 returns 16.
                if (cement_type.Trim() == "P.O" || cement_type.Trim() == "P.C")
                {
                    if (cement_level.Trim() == "32.5")
                    {
                        num = 11;
                    }
                    if (cement_level.Trim() == "32.5R" || cement_level.Trim() == "42.5")
                    {
                        num = 16;
                    }
                    if (cement_level.Trim() == "42.5R")
                    {
                        num = 21;
                    }
                    if (cement_level.Trim() == "52.5")
                    {
                        num = 22;
                    }
                    if (cement_level.Trim() == "52.5R")
                    {
                        num = 26;

                    }

                }
                // P.S, P.P and P.F: 32.5 gives 10, 32.5R and 42.5 share 15, 42.5R gives 19, 52.5
                // gives 21 and 52.5R gives 23. Only the exact text "P.S" matches, so "P.S.A" and
                // "P.S.B" fall through all three tables and return DBNull.
                if (cement_type.Trim() == "P.S" || cement_type.Trim() == "P.P" || cement_type.Trim() == "P.F")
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
                // Zero marks no match, since every entry is positive.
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

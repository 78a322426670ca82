/*
 * Returns the numeric part of a cement grade for listed type and grade pairs, for a sheet formula
 * with two reference arguments. Both cells are validated the same way. P.Ⅰ and P.Ⅱ have their own
 * table, and P.O, P.C, P.S, P.P and P.F share a second one. The R suffix does not change the
 * value, and unlisted pairs leave num at 0 and return DBNull.
 */
using System;

namespace Cyroto.Client
{
    /// <summary>
    /// 水泥28天抗压强度
    /// </summary>
    public class SNTwentyEightStrut : DnsFormular
    {
        /// <summary>
        /// 公式名
        /// </summary>
        public override System.String Name
        {
            get { return "SNTwentyEightStrut"; }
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
                // A non-reference argument fails this cast and gives DBNull through the catch.
                FarPoint.CalcEngine.CalcReference ctype = (FarPoint.CalcEngine.CalcReference)args[0];
                string cement_type = "";
                // Null, DBNull, blank, "/" and "#NAME?" in the type cell all return DBNull.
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
                // The grade cell uses the same checks.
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
                // P.Ⅰ and P.Ⅱ: 42.5, 52.5 and 62.5, each with or without R, return that number.
                // For example, 62.5R returns 62.5.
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
                // The shared table covers 32.5 to 52.5R and includes P.O at 32.5, so P.O with
                // 32.5R returns 32.5. "P.S.A" and "P.S.B" are not in the type list and return
                // DBNull.
                if (cement_type.Trim() == "P.O" || cement_type.Trim() == "P.C" || cement_type.Trim() == "P.S" || cement_type.Trim() == "P.P" || cement_type.Trim() == "P.F")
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
                // Every value is positive, so 0 means no match.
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

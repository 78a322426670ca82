/*
 * Maps a cement type to the fixed text "6.5" for P.Ⅰ and P.Ⅱ and "10" for anything else, with
 * DBNull for a blank input. Evaluate casts its one argument to CalcReference first, then uses the
 * referenced cell's trimmed text. It falls back to the null-checking cell read only when that text
 * cannot be obtained.
 */
using System;

namespace Cyroto.Client
{
    public class CoagulateTime : DnsFormular
    {
        /// <summary>
        /// 公式名
        /// </summary>
        public override System.String Name
        {
            get { return "CoagulateTime"; }
        }

        /// <summary>
        /// 最小参数数
        /// </summary>
        public override System.Int32 MinArgs
        {
            get { return 1; }
        }

        /// <summary>
        /// 最大参数数
        /// </summary>
        public override System.Int32 MaxArgs
        {
            get { return 1; }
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
                string txt = string.Empty;
                // The cast is outside the inner try, so an argument that is not a reference goes
                // straight to the outer catch and gives DBNull.
                FarPoint.CalcEngine.CalcReference arg0 = (FarPoint.CalcEngine.CalcReference)args[0];

                try
                {
                    // The referenced cell's text is kept trimmed; a blank or "/" cell gives DBNull.
                    if (arg0.GetValue(arg0.Row, arg0.Column).ToString().Trim() == string.Empty || arg0.GetValue(arg0.Row, arg0.Column).ToString().Trim() == "/")
                        return DBNull.Value;
                    else
                        txt = arg0.GetValue(arg0.Row, arg0.Column).ToString().Trim();
                }
                catch
                {
                    // Cell fallback: a null, DBNull, blank or "/" cell gives DBNull, and any other
                    // cell's text is used trimmed. If this read throws as well, txt stays empty
                    // and the method returns "10".
                    try
                    {
                        if (arg0.GetValue(arg0.Row, arg0.Column) == null ||
                            arg0.GetValue(arg0.Row, arg0.Column) == DBNull.Value ||
                            arg0.GetValue(arg0.Row, arg0.Column).ToString().Trim() == string.Empty || arg0.GetValue(arg0.Row, arg0.Column).ToString().Trim() == "/")
                        {
                            return DBNull.Value;
                        }
                        else
                            txt = arg0.GetValue(arg0.Row, arg0.Column).ToString().Trim().ToString();
                    }
                    catch
                    {
                    }
                }
                // The match is exact and uses the Roman numeral characters Ⅰ and Ⅱ, so "P.I" typed
                // with a Latin letter does not match. Every other non-blank text, including
                // unknown types, returns "10". Both results are strings, not numbers.
                if (txt == "P.Ⅰ" || txt == "P.Ⅱ")
                {
                    return "6.5";
                }
                else
                {
                    return "10";
                }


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
            // References must be accepted because Evaluate casts args[0] to CalcReference before
            // anything else.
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

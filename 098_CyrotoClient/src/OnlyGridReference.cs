/*
 * Hands back the trimmed text of its single argument, with "/" in place of a blank. Evaluate first
 * tries the argument's own ToString. Only when that throws does it read the argument as a
 * CalcReference cell. When both reads fail it returns an empty string rather than DBNull.
 */
using System;
using FarPoint.CalcEngine;
namespace Cyroto.Client
{
    /// <summary>
    /// 没有检验数据,则取小数位数
    /// </summary>
    public class OnlyGridReference : DnsFormular
    {
        /// <summary>
        /// 公式名
        /// </summary>
        public override System.String Name
        {
            get { return "OnlyGridReference"; }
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
                string decpointcount = string.Empty;

                try
                {
                    // Blank or whitespace-only text gives "/", not DBNull. Any other text is
                    // returned trimmed with no numeric check, so "2" and "abc" both pass through.
                    if (args[0].ToString().Trim() == string.Empty)
                        return "/";
                    else
                        decpointcount = args[0].ToString().Trim();
                }
                catch
                {
                    // Reached only when args[0].ToString() throws. A null args[0] throws at the
                    // ToString above and again at the GetValue call below, so it ends in the empty
                    // string.
                    try
                    {
                        // A null, DBNull, blank or "/" cell gives "/"; otherwise the trimmed cell
                        // text is kept.
                        CalcReference arg0 = (FarPoint.CalcEngine.CalcReference)args[0];
                        if (arg0.GetValue(arg0.Row, arg0.Column) == null ||
                            arg0.GetValue(arg0.Row, arg0.Column) == DBNull.Value ||
                            arg0.GetValue(arg0.Row, arg0.Column).ToString().Trim() == string.Empty || arg0.GetValue(arg0.Row, arg0.Column).ToString().Trim() == "/")
                        {
                            return "/";
                        }
                        else
                            decpointcount = arg0.GetValue(arg0.Row, arg0.Column).ToString().Trim();
                    }
                    catch
                    {
                    }
                }
                // decpointcount is still empty when both reads failed, so the formula returns ""
                // in that case.
                return decpointcount;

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
            // References must be accepted because the fallback branch casts the argument to
            // CalcReference.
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

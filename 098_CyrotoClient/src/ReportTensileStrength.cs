/*
 * Gives the tensile-strength requirement text from a single standard-number argument. The argument
 * is read directly or, when that throws, from the referenced cell, and is then matched exactly
 * against four codes. Each code maps to a fixed "≮" minimum or to a range, and anything else gives
 * "/". Blank, null, DBNull or "/" input returns DBNull.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace Cyroto.Client
{
    /// <summary>
    /// 输出试验报告中的抗拉强度Rm
    /// </summary>
    public class ReportTensileStrength : DnsFormular
    {
        #region override

        /// <summary>
        /// 公式名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "ReportTensileStrength";
            }
        }

        /// <summary>
        /// 参数最小个数:com将无法创建出少于此参数数目的公式,默认为 0
        /// </summary>
        public override int MinArgs
        {
            get
            {
                // Exactly one argument. Unlike the yield and elongation formulas, there is no
                // diameter, because none of these limits depends on one.
                return 1;
            }
        }

        /// <summary>
        /// 参数最大个数:com将无法创建出超过此参数数目的公式,默认为 0
        /// </summary>
        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// 返回计算结果
        /// </summary>
        /// <param name="args">参数数组</param>
        /// <returns>返回计算结果</returns>
        public override object Evaluate(object[] args)
        {
            try
            {
                string StandardNumber = string.Empty;
                FarPoint.CalcEngine.CalcReference cr;
                //如果存在标准号
                try
                {
                    if (args[0].ToString().Trim() == string.Empty) return DBNull.Value;
                    // A blank text form returns DBNull. An exception here hands over to the
                    // cell-reference read below.
                    StandardNumber = FarPoint.CalcEngine.CalcConvert.ToString(args[0]);
                }
                catch
                {
                    try
                    {
                        // The cast and read have their own try. A non-reference argument or a
                        // failed read leaves StandardNumber empty, so the result becomes "/".
                        cr = (FarPoint.CalcEngine.CalcReference)args[0];
                        if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                        {
                            return DBNull.Value;
                        }
                        else
                        {
                            StandardNumber = Convert.ToString((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                        }
                    }
                    catch
                    {
                    }   
                }
                //得到常量值
                if (StandardNumber == "GB/T701-1997")
                {
                    // The comparison is exact and case-sensitive, so the code must match including
                    // the slash and the hyphen.
                    return "≮410";
                }
                else if (StandardNumber == "GB13013-1991")
                {
                    return "≮370";
                }
                else if (StandardNumber == "GB700-1998")
                {
                    // This standard yields a range rather than a minimum, so the cell text reads
                    // 370~460.
                    return "370~460";
                }
                else if (StandardNumber == "GB1499-1998")
                {
                    return "≮490";
                }
                else
                {
                    // An unmatched or empty code gives "/" instead of DBNull.
                    return "/";
                }
             
            }
            catch
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// 判断参数
        /// </summary>
        /// <param name="i">参数的顺序</param>
        /// <returns>总是返回 true</returns>
        public override bool AcceptsReference(int i)
        {
            // True for every index so arguments may arrive as cell references, which the fallback
            // cast in Evaluate expects.
            return true;
        }

        /// <summary>
        /// 判断参数
        /// </summary>
        /// <param name="i">参数的顺序</param>
        /// <returns>总是返回 true</returns>
        public override bool AcceptsMissingArgument(int i)
        {
            return true;
        }

        /// <summary>
        /// 判断参数
        /// </summary>
        /// <param name="i">参数的顺序</param>
        /// <returns>总是返回 true</returns>
        public override bool AcceptsError(int i)
        {
            return true;
        }
        #endregion
    }
}

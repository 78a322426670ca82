/*
 * Returns the minimum yield-strength requirement text for a report row from a diameter (first
 * argument) and a standard number (second argument). Each argument is read as a direct value first
 * and, when that throws, from the referenced cell. Blank, null, DBNull or "/" returns DBNull. The
 * standard number picks a fixed "≮" limit string, GB700-1998 also splits on diameter, and any
 * other code gives "/".
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    ///拉伸试验报告的下屈服强度Rel
    /// </summary>
    public class TensileTestYieldPoint : DnsFormular
    {
        #region override

        /// <summary>
        /// 公式名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "TensileTestYieldPoint";
            }
        }

        /// <summary>
        /// 参数最小个数:com将无法创建出少于此参数数目的公式,默认为 0
        /// </summary>
        public override int MinArgs
        {
            get
            {
                // MaxArgs matches, so there are exactly two arguments: the diameter, then the
                // standard number. This is the reverse of the order used by the elongation and
                // bend-diameter formulas.
                return 2;
            }
        }

        /// <summary>
        /// 参数最大个数:com将无法创建出超过此参数数目的公式,默认为 0
        /// </summary>
        public override int MaxArgs
        {
            get
            {
                return 2;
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
                double diameter = 0;   //直径
                FarPoint.CalcEngine.CalcReference cr = null;
                //如果存在直径
                try
                {
                    if (args[0].ToString().Trim() == string.Empty) return DBNull.Value;
                    diameter = FarPoint.CalcEngine.CalcConvert.ToDouble(args[0]);
                }
                catch
                {
                    try
                    {
                        // Inside its own try, an unparsable cell leaves diameter as NaN instead of
                        // failing. For GB700-1998 that returns DBNull.
                        diameter = double.NaN;
                        cr = (FarPoint.CalcEngine.CalcReference)args[0];
                        if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                        {
                            return DBNull.Value;
                        }
                        else
                        {
                            diameter = Convert.ToDouble((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                        }
                    }
                    catch
                    {
                    }                    
                }
                string StandardNumber = string.Empty;
                //如果存在标准号
                try
                {
                    // The standard number is compared by exact string equality below, so it must
                    // match a code character for character. Only the cell-reference fallback trims
                    // its text.
                    if (args[1].ToString().Trim() == string.Empty) return DBNull.Value;
                    StandardNumber = FarPoint.CalcEngine.CalcConvert.ToString(args[1]);
                }
                catch
                {
                    try
                    {
                        // A failed cast or read is swallowed and leaves StandardNumber empty. An
                        // empty value matches no branch and returns "/".
                        cr = (FarPoint.CalcEngine.CalcReference)args[1];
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
                // Both codes share one limit and return the same text.
                if (StandardNumber == "GB/T701-1997" || StandardNumber == "GB13013-1991")
                {
                    return "≮235";
                }
                else if (StandardNumber == "GB700-1998")
                {
                    // The boundary is strict: a diameter of 15.9 gives "≮235", and exactly 16
                    // gives "≮225".
                    if (double.IsNaN(diameter)) return DBNull.Value;
                    if (diameter < 16)
                    {
                        return "≮235";
                    }
                    else
                    {
                        return "≮225";
                    }
                }
                else if (StandardNumber == "GB1499-1998")
                {
                    return "≮335";
                }
                else
                {
                    // An unknown or empty standard number produces "/" rather than DBNull, so the
                    // cell shows a slash.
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
            // True for every index so a cell reference can reach Evaluate, where the CalcReference
            // fallback reads it.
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

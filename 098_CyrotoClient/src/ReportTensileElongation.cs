/*
 * Gives the elongation-after-fracture requirement text from a standard number (first argument) and
 * a diameter (second). Both are read directly or, when that throws, from the referenced cell.
 * Blank, null, DBNull or "/" input gives DBNull. The standard code picks a fixed "≮" value,
 * GB700-1998 alone switches on diameter, and unknown codes give "/".
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    /// 输出试验报告中的断后伸长率
    /// </summary>
    public class ReportTensileElongation : DnsFormular
    {
        #region override

        /// <summary>
        /// 公式名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "ReportTensileElongation";
            }
        }

        /// <summary>
        /// 参数最小个数:com将无法创建出少于此参数数目的公式,默认为 0
        /// </summary>
        public override int MinArgs
        {
            get
            {
                // Exactly two arguments, in the order standard number, then diameter.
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
                string StandardNumber = string.Empty;
                // A first argument that is not a CalcReference leaves cr null and is read directly below.
                FarPoint.CalcEngine.CalcReference cr = args[0] as FarPoint.CalcEngine.CalcReference;
                //如果存在标准号
                try
                {
                    if (args[0].ToString().Trim() == string.Empty) return DBNull.Value;
                    StandardNumber = FarPoint.CalcEngine.CalcConvert.ToString(args[0]);
                }
                catch
                {
                    try
                    {
                        // Reads the cell at the reference's own row and column. A read or parse
                        // failure is swallowed and leaves StandardNumber empty, which later gives
                        // "/".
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

                double diameter = 0;   //直径
                //如果存在直径
                try
                {
                    // The diameter is checked for blank even for standards whose limit ignores it.
                    // A missing diameter therefore returns DBNull for every standard.
                    if (args[1].ToString().Trim() == string.Empty) return DBNull.Value;
                    diameter = FarPoint.CalcEngine.CalcConvert.ToDouble(args[1]);
                }
                catch
                {
                    try
                    {
                        cr = (FarPoint.CalcEngine.CalcReference)args[1];
                        if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                        {
                            return DBNull.Value;
                        }
                        else
                        {
                            // An unparsable diameter gives DBNull for GB700-1998, the only code that
                            // uses it.
                            diameter = Convert.ToDouble((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                        }
                    }
                    catch
                    {
                        if (StandardNumber == "GB700-1998") return DBNull.Value;
                    }   
                }
                //得到常量
                if (StandardNumber == "GB/T701-1997")
                {
                    return "≮23";
                }
                else if (StandardNumber == "GB13013-1991")
                {
                    return "≮25";
                }
                else if (StandardNumber == "GB700-1998")
                {
                    // This boundary is inclusive, unlike the strict "< 16" in the yield formula:
                    // exactly 16 gives "≮26", and 16.5 gives "≮25".
                    if (diameter <= 16)
                    {
                        return "≮26";
                    }
                    else
                    {
                        return "≮25";
                    }
                }
                else if (StandardNumber == "GB1499-1998")
                {
                    return "≮16";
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
            // True for every index so a reference can be passed in and read by the CalcReference
            // fallback in Evaluate.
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

/*
 * Gives the bend-diameter requirement, as a multiple of a, from a standard number (first argument)
 * and a diameter (second). Both are read directly or, when that throws, from the referenced cell.
 * Blank, null, DBNull or "/" input gives DBNull. Each standard code maps to a fixed multiple,
 * GB700-1998 and GB1499-1998 switch on diameter, and unknown codes give "/".
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    /// 输出试验报告中的弯心直径
    /// </summary>
    public class ReportHeartDiameterBend : DnsFormular
    {
        #region override

        /// <summary>
        /// 公式名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "ReportHeartDiameterBend";
            }
        }

        /// <summary>
        /// 参数最小个数:com将无法创建出少于此参数数目的公式,默认为 0
        /// </summary>
        public override int MinArgs
        {
            get
            {
                // Exactly two arguments: the standard number, then the diameter.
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
                // A first argument that is not a CalcReference leaves cr null; it is read
                // only by the cell fallback below.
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
                        // The cell read has its own try. A failure leaves StandardNumber empty,
                        // which matches no code and returns "/".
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
                    // A blank diameter returns DBNull even for standards whose result ignores it,
                    // such as GB/T701-1997.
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
                            // An unparsable diameter gives DBNull, as a blank one does.
                            diameter = Convert.ToDouble((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                        }
                    }
                    catch
                    {
                        return DBNull.Value;
                    } 
                }
                if (StandardNumber == "GB/T701-1997")
                {
                    return "0.5a";
                }
                else if (StandardNumber == "GB13013-1991")
                {
                    return "a";
                }
                else if (StandardNumber == "GB700-1998")
                {
                    // Inclusive at 20: a diameter of 20 gives "a", and 22 gives "2a".
                    if (diameter <= 20)
                    {
                        return "a";
                    }
                    else
                    {
                        return "2a";
                    }
                }
                else if (StandardNumber == "GB1499-1998")
                {
                    // Inclusive at 25: 25 gives "3a", and 28 gives "4a". The two standards use
                    // different thresholds.
                    if (diameter <= 25)
                    {
                        return "3a";
                    }
                    else
                    {
                        return "4a";
                    }
                }
                else
                {
                    // An unmatched or empty code gives "/" rather than DBNull.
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
            // True for every index so arguments can arrive as references, which the CalcReference
            // fallback in Evaluate reads.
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

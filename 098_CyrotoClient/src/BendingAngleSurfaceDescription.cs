/*
 * Two-argument formula that takes a standard number and then a diameter and returns the diameter
 * as text once both have passed the blank checks. Each argument is first tried as a direct value.
 * When that conversion throws, the value is read from the cell the reference points at. A blank,
 * null, DBNull or "/" value in either argument gives DBNull, and so does any exception that
 * reaches the outer catch.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    /// 输出弯曲角度压面描述
    /// </summary>
    public class BendingAngleSurfaceDescription : DnsFormular
    {
        #region override

        /// <summary>
        /// 公式名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "BendingAngleSurfaceDescription";
            }
        }

        /// <summary>
        /// 参数最小个数:com将无法创建出少于此参数数目的公式,默认为 0
        /// </summary>
        public override int MinArgs
        {
            get
            {
                // MaxArgs is also 2, so the formula always takes exactly two arguments: the
                // standard number first and the diameter second.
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
                // The reference is taken without throwing. A first argument that is not a
                // CalcReference leaves cr null and is read as a direct value below.
                FarPoint.CalcEngine.CalcReference cr = args[0] as FarPoint.CalcEngine.CalcReference;
                //如果存在标准号
                try
                {
                    // The argument is tried as a direct value first. A blank text form returns
                    // DBNull at once, and an exception on this path falls through to reading the
                    // referenced cell.
                    if (args[0].ToString().Trim() == string.Empty) return DBNull.Value;
                    StandardNumber = FarPoint.CalcEngine.CalcConvert.ToString(args[0]);
                }
                catch
                {
                    // Reads the cell at the reference's own row and column. Null, DBNull,
                    // whitespace-only text and a lone "/" all count as no input.
                    if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                    {
                        return DBNull.Value;
                    }
                    else
                    {
                        StandardNumber = Convert.ToString((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                    }
                }
                //如果存在直径
                string Diameter = string.Empty;
                // Reuses cr for the second argument. As with the first, a non-reference argument
                // leaves cr null and is read as a direct value.
                cr = args[1] as FarPoint.CalcEngine.CalcReference;
                try
                {
                    if (args[1].ToString().Trim() == string.Empty) return DBNull.Value;
                    Diameter = FarPoint.CalcEngine.CalcConvert.ToString(args[1]);
                }
                catch
                {
                    if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                    {
                        return DBNull.Value;
                    }
                    else
                    {
                        Diameter = Convert.ToString((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                    }
                }
                // The diameter is returned unchanged as text, so a cell holding 12 gives "12". The
                // standard number only decides whether a value is returned at all.
                return Diameter;              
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
            // Returning true for every index lets an argument arrive as a cell reference, which
            // the CalcReference casts in Evaluate depend on.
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

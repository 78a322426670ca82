/*
 * One-argument formula that maps a diameter to a bend-multiple label: "5d" when the diameter is
 * above 10 and "10d" otherwise. The diameter is taken as a direct number or, when that conversion
 * throws, read from the referenced cell. Blank, null, DBNull or "/" input returns DBNull instead
 * of a label.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    /// 输出符合检测标准的符号  如5d
    /// </summary>
    public class NominalAreaStandardsValue : DnsFormular
    {
        #region override

        /// <summary>
        /// 公式名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "NominalAreaStandardsValue";
            }
        }

        /// <summary>
        /// 参数最小个数:com将无法创建出少于此参数数目的公式,默认为 0
        /// </summary>
        public override int MinArgs
        {
            get
            {
                // MaxArgs is also 1, so the diameter is the only argument.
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
                double diameter = 0;   //直径
                FarPoint.CalcEngine.CalcReference cr;
                //如果存在直径
                try
                {
                    if (args[0].ToString().Trim() == string.Empty) return DBNull.Value;
                    // The direct conversion is tried first. If it throws, the catch treats the
                    // argument as a cell reference instead.
                    diameter = FarPoint.CalcEngine.CalcConvert.ToDouble(args[0]);                   
                }
                catch
                {
                    try
                    {
                        // The cast and the read have their own try. A non-reference argument or
                        // unparsable cell text returns DBNull.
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
                        return DBNull.Value;
                    }
                }
                // The comparison is strict: exactly 10 gives "10d" and 10.5 gives "5d".
                if (diameter > 10)
                {
                    return "5d";
                }
                else
                {
                    return "10d";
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
            // True for every index so the engine can pass a reference, which the fallback cast in
            // Evaluate relies on.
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

/*
 * Computes the area of a circle from one diameter argument, πd²/4, and returns it as the string
 * produced by Modifysor.ModifyNum. The diameter comes from a direct value or, when that conversion
 * throws, from the referenced cell. Blank, null, DBNull or "/" input gives DBNull. The digit
 * argument passed to ModifyNum depends on whether the diameter exceeds 10.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    /// 焊接试验的公称截面积
    /// </summary>
    public class WeldingNominalArea : DnsFormular
    {
        #region override

        /// <summary>
        /// 公式名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "WeldingNominalArea";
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
                double d = 0;
                FarPoint.CalcEngine.CalcReference cr;
                try
                {
                    if (args[0].ToString().Trim() == string.Empty) return DBNull.Value;
                    d = FarPoint.CalcEngine.CalcConvert.ToDouble(args[0]);
                }
                catch
                {
                    try
                    {
                        // The cast and read have their own try. A failed cast or parse returns
                        // DBNull.
                        cr = (FarPoint.CalcEngine.CalcReference)args[0];
                        if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                        {
                            return DBNull.Value;
                        }
                        else
                        {
                            d = Convert.ToDouble((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                        }
                    }
                    catch
                    {
                        return DBNull.Value;
                    }
                }
                // π is written to seven decimals. For example, d = 12 gives 144 × 3.1415926 / 4 ≈
                // 113.0973, and d = 8 gives ≈ 50.2655.
                double area = d * d * 3.1415926 / 4;  //公称截面积
                string result = string.Empty; //修约后的公称截面积
                // Above 10 the call uses digit argument -1, otherwise -2, and both use the 百分之一
                // multiple. Exactly 10 takes the -2 branch.
                if (d > 10)
                {
                    result = Modifysor.ModifyNum(area, -1, Modifysor.PrecisionMultiple.百分之一);
                    return result;
                }
                else if (d <= 10)
                {
                    result = Modifysor.ModifyNum(area, -2, Modifysor.PrecisionMultiple.百分之一);
                    return result;
                }
                // Reached only when d is NaN, because every other double satisfies one of the two
                // comparisons.
                return DBNull.Value;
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
            // True for every index so a cell reference can reach Evaluate, where the fallback cast
            // reads it.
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

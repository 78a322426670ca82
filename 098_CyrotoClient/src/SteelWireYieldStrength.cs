/*
 * Divides elongerstrength by a nominal area, scales the result by 100, and returns it rounded by
 * Modifysor.ModifyNum. The arguments are nominal area, elongerstrength, digit count and rounding
 * type, in that order. The first two are cast to CalcReference and then read directly or from the
 * cell, and the last two must convert to integers. The path matches WeldingStrength, except that
 * the rounded value is not multiplied by 10 and is parsed back with CalcConvert.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    /// 钢筋百度型式检验，中——屈服强度 公式
    /// </summary>
    public class SteelWireYieldStrength : DnsFormular
    {
        #region override

        /// <summary>
        /// 公式名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "SteelWireYieldStrength";
            }
        }

        /// <summary>
        /// 参数最小个数:com将无法创建出少于此参数数目的公式,默认为 0
        /// </summary>
        public override int MinArgs
        {
            get
            {
                // MaxArgs matches, so there are exactly four arguments.
                return 4;
            }
        }

        /// <summary>
        /// 参数最大个数:com将无法创建出超过此参数数目的公式,默认为 0
        /// </summary>
        public override int MaxArgs
        {
            get
            {
                return 4;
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
                //公称截面积
                double nominalarea = 0;
                // A first argument that is not a CalcReference leaves cr null and is read
                // directly in the inner try.
                FarPoint.CalcEngine.CalcReference cr = args[0] as FarPoint.CalcEngine.CalcReference;
                try
                {
                    if (args[0].ToString().Trim() == string.Empty) return DBNull.Value;
                    nominalarea = FarPoint.CalcEngine.CalcConvert.ToDouble(args[0]);
                }
                catch
                {
                    // There is no inner try here. Unparsable cell text throws to the outer catch
                    // and returns DBNull rather than leaving 0.
                    if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                    {
                        return DBNull.Value;
                    }
                    else
                    {
                        nominalarea = Convert.ToDouble((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                    }
                }
                //张收强度
                double elongerstrength = 0;
                // Reuses cr for the second argument, with the same rule and the same
                // DBNull on failure.
                cr = args[1] as FarPoint.CalcEngine.CalcReference;
                try
                {
                    if (args[1].ToString().Trim() == string.Empty) return DBNull.Value;
                    elongerstrength = FarPoint.CalcEngine.CalcConvert.ToDouble(args[1]);
                }
                catch
                {
                    if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                    {
                        return DBNull.Value;
                    }
                    else
                    {
                        elongerstrength = Convert.ToDouble((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                    }
                }
                int dritside = 0; //修约位数
                try
                {
                    // A digit count that will not convert to int returns DBNull at once.
                    dritside = FarPoint.CalcEngine.CalcConvert.ToInt(args[2]);
                }
                catch
                {
                    return DBNull.Value;
                }
                int returntype = 0; //修约类型 
                try
                {
                    // Only 1, 2 and 5 are handled below. Any other value returns DBNull at the
                    // end.
                    returntype = FarPoint.CalcEngine.CalcConvert.ToInt(args[3]);
                }
                catch
                {
                    return DBNull.Value;
                }
                string result = string.Empty;//最终的结果
                double prenum = 0;//百分之一的结果
                if (returntype == 1)   //百分之一的修约
                {
                    // Division happens before the multiplication by 100, so a value of 50 over an
                    // area of 113.1 gives about 44.2086 before rounding. An area of 0 makes the
                    // ratio infinite or NaN.
                    prenum = FarPoint.CalcEngine.CalcConvert.ToDouble(Modifysor.ModifyNum((elongerstrength / nominalarea) * 100, dritside, Modifysor.PrecisionMultiple.百分之一));
                    result = prenum.ToString();
                    return result;
                }
                else if (returntype == 2)//十分之一的修约
                {
                    // Same as type 1, but with the 万 precision multiple.
                    prenum = FarPoint.CalcEngine.CalcConvert.ToDouble(Modifysor.ModifyNum((elongerstrength / nominalarea) * 100, dritside, Modifysor.PrecisionMultiple.万));
                    result = prenum.ToString();
                    return result;
                }
                else if (returntype == 5)//五
                {
                    // Same again, with the 五 precision multiple.
                    prenum = FarPoint.CalcEngine.CalcConvert.ToDouble(Modifysor.ModifyNum((elongerstrength / nominalarea) * 100, dritside, Modifysor.PrecisionMultiple.五));
                    result = prenum.ToString();
                    return result;
                }
                // Reached only for a rounding type other than 1, 2 or 5.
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
            // True for every index so references can be passed in, which the
            // CalcReference reads in Evaluate use.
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

/*
 * Turns a nominal area and a Tensilestrength value into a rounded figure returned as text. The
 * arguments are, in order: nominal area, Tensilestrength, a digit count and a rounding type. The
 * first two are read directly or from the referenced cell, and the last two must convert to
 * integers. The ratio 100 × Tensilestrength / nominal area is passed to Modifysor.ModifyNum with a
 * precision multiple chosen by the type, parsed back and multiplied by 10. Any exception reaching
 * the outer catch gives DBNull.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    /// 输出型式检验--焊接的抗拉强度
    /// </summary>
    public class WeldingStrength : DnsFormular
    {
        #region override

        /// <summary>
        /// 公式名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "WeldingStrength";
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
                // The reference is taken with as, so a first argument that is not a
                // CalcReference is still converted directly below.
                FarPoint.CalcEngine.CalcReference cr = args[0] as FarPoint.CalcEngine.CalcReference;
                try
                {
                    if (args[0].ToString().Trim() == string.Empty) return DBNull.Value;
                    nominalarea = FarPoint.CalcEngine.CalcConvert.ToDouble(args[0]);
                }
                catch
                {
                    // There is no inner try around this read. Unparsable cell text throws to the
                    // outer catch and returns DBNull, instead of defaulting to 0 as in the report
                    // formulas.
                    if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                    {
                        return DBNull.Value;
                    }
                    else
                    {
                        nominalarea = Convert.ToDouble((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                    }
                }
                //抗拉强度
                double Tensilestrength = 0;
                // The same pattern applies to the Tensilestrength argument.
                cr = args[1] as FarPoint.CalcEngine.CalcReference;
                try
                {
                    if (args[1].ToString().Trim() == string.Empty) return DBNull.Value;
                    Tensilestrength = FarPoint.CalcEngine.CalcConvert.ToDouble(args[1]);
                }
                catch
                {
                    if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                    {
                        return DBNull.Value;
                    }
                    else
                    {
                        Tensilestrength = Convert.ToDouble((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                    }
                }
                int dritside = 0;
                try
                {
                    // Digit count passed to ModifyNum. A value that cannot be converted to int
                    // returns DBNull, and there is no cell-read fallback like the one for the
                    // first two arguments.
                    dritside = FarPoint.CalcEngine.CalcConvert.ToInt(args[2]);
                }
                catch
                {
                    return DBNull.Value;
                }
                int returntype = 0;
                try
                {
                    // Rounding type: 1, 2 and 5 each select a precision multiple, and any other
                    // value reaches the final DBNull.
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
                    // The area is the divisor, so an area of 0 makes the ratio infinite or NaN
                    // before rounding. The rounded text is parsed to double and scaled by 10, so a
                    // rounded 44.5 becomes 445.
                    prenum = Convert.ToDouble(Modifysor.ModifyNum((100 * Tensilestrength / nominalarea), dritside, Modifysor.PrecisionMultiple.百分之一));
                    prenum = prenum * 10;
                    result = prenum.ToString();
                    return result;
                }
                else if (returntype == 2)//十分之一的修约
                {
                    // Type 2 uses the 万 multiple. Otherwise the flow matches type 1, including the
                    // multiplication by 10.
                    prenum = Convert.ToDouble(Modifysor.ModifyNum((100 * Tensilestrength / nominalarea), dritside, Modifysor.PrecisionMultiple.万));
                    prenum = prenum * 10;
                    result = prenum.ToString();
                    return result;
                }
                else if (returntype == 5)//五
                {
                    // Type 5 uses the 五 multiple, again followed by the multiplication by 10.
                    prenum = Convert.ToDouble(Modifysor.ModifyNum((100 * Tensilestrength / nominalarea), dritside, Modifysor.PrecisionMultiple.五));
                    prenum = prenum * 10;
                    result = prenum.ToString();
                    return result;
                }
                // Reached when the rounding type is not 1, 2 or 5, for example 0 or 3.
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
            // True for every index so the first two arguments can arrive as CalcReference, which
            // the cell reads in Evaluate use.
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

/*
 * Computes a ratio from five arguments: three quantities, then a digit count and a rounding type.
 * The quantities are read into num, with -1 marking a blank, null, DBNull or "/" value. The ratio
 * is num[1] / num[0], or num[1] / (num[0] + num[2]) when the third quantity is present. It is
 * rounded by Modifysor.ModifyNum with a precision multiple chosen by the rounding type and
 * returned as text.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    /// 输出水灰比公式
    /// </summary>
    public class MixWaterRatio : DnsFormular
    {       
        #region override

        /// <summary>
        /// 公式名称
        /// </summary>
        public override string Name
        {
            get
            {
                return "MixWaterRatio";
            }
        }

        /// <summary>
        /// 参数最小个数:com将无法创建出少于此参数数目的公式,默认为 0
        /// </summary>
        public override int MinArgs
        {
            get
            {
                // MaxArgs matches, so there are exactly five arguments. Only the third quantity
                // may be blank without ending evaluation.
                return 5;
            }
        }

        /// <summary>
        /// 参数最大个数:com将无法创建出超过此参数数目的公式,默认为 0
        /// </summary>
        public override int MaxArgs
        {
            get
            {
                return 5;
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
                // A -1 in a slot means no value, so a cell that actually holds -1 is treated the
                // same as an empty one.
                double[] num = new double[3];
                double result=0;
                FarPoint.CalcEngine.CalcReference cr;
                // Unlike the other formulas, a blank does not return early here. Every slot is
                // filled first, and the blank checks come after the loop.
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        // A blank direct value stores -1 instead of returning DBNull. A throwing
                        // conversion falls through to the cell read.
                        if (args[i] is FarPoint.CalcEngine.CalcMissingArgument || args[i].ToString().Trim() == string.Empty) num[i] = -1;
                        else num[i] = FarPoint.CalcEngine.CalcConvert.ToDouble(args[i]);
                    }
                    catch
                    {
                        try
                        {
                            // A failed cast or parse is swallowed and marks that slot -1, the
                            // same as a blank value.
                            cr = (FarPoint.CalcEngine.CalcReference)args[i];
                            if (cr.GetValue(cr.Row, cr.Column) == null || cr.GetValue(cr.Row, cr.Column) == DBNull.Value || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == string.Empty) || ((cr.GetValue(cr.Row, cr.Column)).ToString().Trim() == "/"))
                            {
                                num[i] = -1;
                            }
                            else
                            {
                                num[i] = Convert.ToDouble((cr.GetValue(cr.Row, cr.Column)).ToString().Trim());
                            }
                        }
                        catch
                        {
                            num[i] = -1;
                        }
                    }
                }
                // A missing first or second quantity returns an empty string rather than DBNull,
                // so the cell shows blank text.
                if (num[0] == -1 || num[1] == -1)
                {
                    return string.Empty;
                }
                //修约位数
                int dritsde = 0;
                try
                {
                    // The digit count is passed straight to ModifyNum. An argument that will not
                    // convert to int returns DBNull.
                    dritsde = FarPoint.CalcEngine.CalcConvert.ToInt(args[3]);
                }
                catch
                {
                    return DBNull.Value;
                }
                //修约类型
                int returtype = 0;
                try
                {
                    // Types 1, 2 and 5 are handled, and any other value falls through to DBNull.
                    returtype = FarPoint.CalcEngine.CalcConvert.ToInt(args[4]);
                }
                catch
                {
                    return DBNull.Value;
                }
                string resultstring = string.Empty;
                //返回百分之一
                if (returtype == 1)
                {
                    // Third quantity absent: for example, num[0] = 300 and num[1] = 180 give 0.6
                    // before rounding.
                    if (num[2] == -1)
                    {
                        result = num[1] / num[0];
                        resultstring = Modifysor.ModifyNum(result, dritsde, Modifysor.PrecisionMultiple.百分之一);
                    }
                    else
                    {
                        // Third quantity present: with num[2] = 60, the same inputs give 180 / 360
                        // = 0.5.
                        result = num[1] / (num[0] + num[2]);
                        resultstring = Modifysor.ModifyNum(result, dritsde, Modifysor.PrecisionMultiple.百分之一);
                    }
                    return resultstring;
                }
                //返回十分之一的修约
                if (returtype == 2)
                {
                    // Same choice of formula, rounded with the 万 precision multiple.
                    if (num[2] == -1)
                    {
                        result = num[1] / num[0];
                        resultstring = Modifysor.ModifyNum(result, dritsde, Modifysor.PrecisionMultiple.万);
                    }
                    else
                    {
                        result = num[1] / (num[0] + num[2]);
                        resultstring = Modifysor.ModifyNum(result, dritsde, Modifysor.PrecisionMultiple.万);
                    }
                    return resultstring;
                }
                //返回五的修约
                if (returtype == 5)
                {
                    // Same choice again, rounded with the 五 precision multiple.
                    if (num[2] == -1)
                    {
                        result = num[1] / num[0];
                        resultstring = Modifysor.ModifyNum(result, dritsde, Modifysor.PrecisionMultiple.五);
                    }
                    else 
                    {
                        result = num[1] / (num[0] + num[2]);
                        resultstring = Modifysor.ModifyNum(result, dritsde, Modifysor.PrecisionMultiple.五);
                    }
                    return resultstring;
                }
                // Reached for any rounding type other than 1, 2 or 5.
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
            // True for every index so each quantity can arrive as a reference, which the
            // CalcReference fallback in the loop reads.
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

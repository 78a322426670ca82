/*
 * Turns six referenced cell readings into one text result, for a sheet formula with eight
 * arguments: six cell references, then two plain values. Evaluate parses the six cells and hands
 * the array to TongThreeAverge.ThreeData. It then works only on the returned array, testing its
 * first and last entries against the mean with a 10% limit and dropping at most one of them. The
 * accepted mean goes to Modifysor.ModifyNum along with the seventh argument and a precision
 * multiple picked by the eighth. A failed cast, parse or index lands in the catch and yields
 * DBNull; a rejected data set also shows a warning box first.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    /// 水泥六次平均值
    /// </summary>
    public class SNSixAvergeNew : DnsFormular
    {
        /// <summary>
        /// 公式名
        /// </summary>
        public override System.String Name
        {
            get { return "SNSixAvergeNew"; }
        }

        /// <summary>
        /// 最小参数数
        /// </summary>
        public override System.Int32 MinArgs
        {
            // Fixed at eight to match the six readings plus the two trailing arguments read at
            // args[6] and args[7].
            get { return 8; }
        }

        /// <summary>
        /// 最大参数数
        /// </summary>
        public override System.Int32 MaxArgs
        {
            get { return 8; }
        }

        /// <summary>
        /// 公式计算
        /// </summary>
        /// <param name="args">参数</param>
        /// <returns></returns>
        public override System.Object Evaluate(System.Object[] args)
        {

            try
            {
                //1-6
                double[] arrys = new double[6];
                // Each of the first six arguments must be a CalcReference; a literal number fails
                // this cast and the catch returns DBNull.
                FarPoint.CalcEngine.CalcReference arg = (FarPoint.CalcEngine.CalcReference)args[0];
                // The first reading counts as missing only when null, DBNull or blank. A "/" here
                // is not part of this test, so double.Parse throws on it and the catch returns
                // DBNull.
                if (arg.GetValue(arg.Row, arg.Column) == null || arg.GetValue(arg.Row, arg.Column) == DBNull.Value || arg.GetValue(arg.Row, arg.Column).ToString().Trim() == "")
                {
                    return DBNull.Value;
                }
                arrys[0] = double.Parse(arg.GetValue(arg.Row, arg.Column).ToString());
                // Readings two to six also count "/" as missing. Any one missing reading stops the
                // whole calculation, so there is never an average of fewer than six inputs before
                // the outlier step.
                for (int i = 1; i < 6; i++)
                {
                    arg = (FarPoint.CalcEngine.CalcReference)args[i];
                    if (arg.GetValue(arg.Row, arg.Column) == null || arg.GetValue(arg.Row, arg.Column) == DBNull.Value || arg.GetValue(arg.Row, arg.Column).ToString().Trim() == "" || arg.GetValue(arg.Row, arg.Column).ToString().Trim() == "/")
                    {
                        return DBNull.Value;
                    }
                    arrys[i] = double.Parse(arg.GetValue(arg.Row, arg.Column).ToString());
                }
                int iRow = 0;
                // args[6] and args[7] are read through ToString, not as cell references. Blank
                // text gives DBNull, and text that is not an integer makes int.Parse throw into
                // the catch.
                if (args[6].ToString().Trim() != string.Empty)
                {
                    iRow = int.Parse(args[6].ToString());
                }
                else
                {
                    return DBNull.Value;
                }
                int iState = 0;
                if (args[7].ToString().Trim() != string.Empty)
                {
                    iState = int.Parse(args[7].ToString());
                }
                else
                {
                    return DBNull.Value;
                }

                TongThreeAverge ttThreeAverge = new TongThreeAverge();
                // Everything below reads dvalue, not arrys, and treats positions 0 and 5 as the
                // two ends to test. A returned array shorter than six would throw on indexing and
                // end in DBNull.
                double[] dvalue = ttThreeAverge.ThreeData(arrys);
                double avgvalue = 0;

                // Mean of all six; for dvalue 40, 41, 42, 43, 44, 45 it is 255 / 6 = 42.5.
                double dsum = (dvalue[0] + dvalue[1] + dvalue[2] + dvalue[3] + dvalue[4] + dvalue[5]) / 6;

                double dv = Math.Abs(dvalue[0] - dsum);
                double dv1 = Math.Abs(dvalue[5] - dsum);
                // The six-value mean is kept when both end entries lie within 10% of it. In the
                // example both deviations are 2.5 against a limit of 4.25, so avgvalue becomes
                // 42.5.
                if (Math.Max(dv, dv1) <= dsum * 0.1)
                {
                    avgvalue = dsum;
                }

                else if (dv > dv1)
                {
                    // Five-value mean without dvalue[0]. In the example it is 215 / 5 = 43. The
                    // new ends 41 and 45 each differ by 2, which is under the limit of 4.3, so 43
                    // is used.
                    double dsum1 = (dvalue[1] + dvalue[2] + dvalue[3] + dvalue[4] + dvalue[5]) / 5;
                    double di = Math.Abs(dvalue[1] - dsum1);
                    double di1 = Math.Abs(dvalue[5] - dsum1);
                    if (Math.Max(di, di1) <= dsum1 * 0.1)
                    {
                        avgvalue = dsum1;
                    }
                    else
                    {
                        // Only one entry is ever dropped. If the remaining five still fail the 10%
                        // test, a modal warning is shown and the cell gets DBNull.
                        MessageBox.Show("数据无效!", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return DBNull.Value;
                    }
                }
                else
                {
                    // Mirror case: dvalue[5] is dropped, and dvalue[0] and dvalue[4] are tested
                    // against the mean of the first five.
                    double dsum1 = (dvalue[0] + dvalue[1] + dvalue[2] + dvalue[3] + dvalue[4]) / 5;
                    double di = Math.Abs(dvalue[0] - dsum1);
                    double di1 = Math.Abs(dvalue[4] - dsum1);
                    if (Math.Max(di, di1) <= dsum1 * 0.1)
                    {
                        avgvalue = dsum1;
                    }
                    else
                    {
                        MessageBox.Show("数据无效!", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return DBNull.Value;
                    }
                }

                string cal = string.Empty;
                // iState picks the precision multiple passed to ModifyNum: 1 gives Ten, 2 gives
                // Fifty and 5 gives Hundred. Any other number, such as 3 or 4, returns DBNull even
                // when the average passed its tests.
                if (iState == 1)
                {

                    cal = Modifysor.ModifyNum(avgvalue,
                                              iRow,
                                              Modifysor.PrecisionMultiple.Ten);
                }
                else if (iState == 2)
                {
                    cal = Modifysor.ModifyNum(avgvalue,
                                              iRow,
                                              Modifysor.PrecisionMultiple.Fifty);
                }
                else if (iState == 5)
                {
                    cal = Modifysor.ModifyNum(avgvalue,
                                              iRow,
                                              Modifysor.PrecisionMultiple.Hundred);
                }
                else
                {
                    return DBNull.Value;
                }
                // The cell receives the string built by ModifyNum, not the double avgvalue.
                return cal;
            }
            catch (Exception)
            {
                return DBNull.Value;
            }

        }
        #region IDnsFormula 成员
        /// <summary>
        /// 公式是否接受数值参数
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public override System.Boolean AcceptsReference(System.Int32 i)
        {
            // True for every index, so Evaluate receives its first six arguments as objects it can
            // cast to CalcReference and read cell by cell.
            return true;
        }

        /// <summary>
        /// 公式是否接受参数不存的时候
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public override bool AcceptsMissingArgument(int i)
        {
            return true;
        }

        /// <summary>
        /// 公式是否接受错误类型参数
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public override bool AcceptsError(System.Int32 i)
        {
            // Error values are let through too. Their cell text is not a number, so double.Parse
            // throws and the result is DBNull.
            return true;
        }

        #endregion
    }
}

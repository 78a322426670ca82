/*
 * Averages three measurements read from cells and rounds the result with Modifysor.ModifyNum,
 * dropping one value when the spread is too wide. The fourth argument bfb is a tolerance relative
 * to the mean, the fifth, wz, is passed to ModifyNum unchanged, and the sixth, xs, selects the
 * PrecisionMultiple: 0 gives X0_25, 2 gives X0_5, 5 gives X0_2, and anything else gives DBNull.
 * TongThreeAverge.ThreeData supplies the array whose first and last entries are compared with the
 * mean. Blank or "/" cells and any parse failure give DBNull.
 */
using System;
using Cyroto.Common.ContextCache;
using System.Windows.Forms;
using Cyroto.Client.CellFormular;
using System.Data;
using FarPoint.CalcEngine;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client
{
    /// <summary>
    /// 三次平均数平平均=SNThreeAvergeNew(C6,D6,E6,D3,0,1)
    /// </summary>
    public class SNThreeAvergeNew : DnsFormular
    {
        #region 公式定义

        public override string Name
        {
            get { return "SNThreeAvergeNew"; }
        }
        public override int MinArgs
        {
            get { return 6; }
        }
        public override int MaxArgs
        {
            get { return 6; }
        }

        #endregion

        public override object Evaluate(object[] args)
        {
            try
            {
                CalcReference calcRef = ((FarPoint.CalcEngine.CalcReference)args[0]);

                double d1 = 0;
                // The first cell is checked for null, DBNull, blank or "/" before any conversion
                // is tried.
                bool isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "" || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                if (isKong) { return System.DBNull.Value; }
                try
                {
                    // If converting args[0] directly throws, the catch parses the referenced
                    // cell's value instead, repeating the empty checks.
                    isKong = !(args[0].ToString().Trim() == string.Empty);
                    if (!isKong) return System.DBNull.Value;
                    d1 = FarPoint.CalcEngine.CalcConvert.ToDouble(args[0]);
                }
                catch
                {
                    isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                    if (isKong) { return System.DBNull.Value; }
                    d1 = FarPoint.CalcEngine.CalcConvert.ToDouble(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()));
                }


                double d2 = 0;
                calcRef = ((FarPoint.CalcEngine.CalcReference)args[1]);
                isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "" || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                if (isKong) { return System.DBNull.Value; }
                // double.Parse uses the current culture; non-numeric text throws, and the outer
                // catch returns DBNull.
                d2 = double.Parse(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()));

                calcRef = ((FarPoint.CalcEngine.CalcReference)args[2]);
                double d3 = 0;
                isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "" || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                if (isKong) { return System.DBNull.Value; }
                d3 = double.Parse(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()));

                double bfb = 0;
                object bfbArg = args[3];
                if (bfbArg is CalcReference)
                {
                    calcRef = (CalcReference)bfbArg;
                    bfbArg = calcRef.GetValue(calcRef.Row, calcRef.Column);
                }
                // bfb, wz and xs must all be non-blank. wz and xs go through int.Parse on the
                // argument's text, so a value whose text reads "1.0" throws and gives DBNull.
                isKong = !(bfbArg.ToString().Trim() != string.Empty);
                if (!isKong)
                {
                    bfb = double.Parse(bfbArg.ToString());
                }
                else
                {
                    return System.DBNull.Value;

                }

                int wz = 0;
                isKong = !(args[4].ToString().Trim() != string.Empty);
                if (!isKong)
                {
                    wz = int.Parse(args[4].ToString());
                }
                else
                {
                    return System.DBNull.Value;
                }

                int xs = 0;
                isKong = !(args[5].ToString().Trim() != string.Empty);
                if (!isKong)
                {
                    xs = int.Parse(args[5].ToString());
                }
                else
                {
                    return System.DBNull.Value;
                }
                double[] dataD = new double[3];
                dataD[0] = d1;
                dataD[1] = d2;
                dataD[2] = d3;

                TongThreeAverge tong = new TongThreeAverge();

                // Only positions 0 and 2 of the returned array are compared with the mean below,
                // and position 1 is kept in both fallback pairs, so the order ThreeData returns
                // decides which value can be dropped.
                double[] arrTemp = tong.ThreeData(dataD);


                double ad1 = 0;

                double av = ((d1 + d2 + d3) / 3);

                double ls = Math.Abs(arrTemp[0] - av);

                double rs = Math.Abs(arrTemp[2] - av);

                // The mean is accepted when both end deviations are within bfb times the mean; for
                // example, a mean of 10 with bfb 0.1 allows 1.0. Otherwise the end farther from
                // the mean is dropped and the other two are averaged, and on a tie position 2 is
                // dropped. For example, if the array is 9.0, 10.0, 12.5, the mean is 10.5 and the
                // limit is 1.05. The deviations are 1.5 and 2.0, so 12.5 is dropped and the result
                // is 9.5.
                isKong = !(Math.Max(ls, rs) <= av * bfb);
                if (!isKong)
                {
                    ad1 = av;
                }
                else
                {
                    isKong = !(ls > rs);
                    if (!isKong)
                    {
                        ad1 = (arrTemp[1] + arrTemp[2]) / 2;
                    }
                    else
                    {
                        ad1 = (arrTemp[1] + arrTemp[0]) / 2;
                    }
                }


                string strName = string.Empty;

                // Here xs 0, not 1 as in the two-value formulas, selects X0_25.
                isKong = !(xs == 0);
                if (!isKong)
                {
                    strName = Modifysor.ModifyNum(ad1, wz, Modifysor.PrecisionMultiple.X0_25);

                    return strName;
                }

                isKong = !(xs == 2);
                if (!isKong)
                {
                    strName = Modifysor.ModifyNum(ad1, wz, Modifysor.PrecisionMultiple.X0_5);

                    return strName;
                }
                isKong = !(xs == 5);
                if (!isKong)
                {
                    strName = Modifysor.ModifyNum(ad1, wz, Modifysor.PrecisionMultiple.X0_2);

                    return strName;
                }
                // Any xs other than 0, 2 or 5 gives DBNull.
                return System.DBNull.Value;
            }
            catch
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// Returning true for every index lets the cell references reach Evaluate, which casts them
        /// to CalcReference.
        /// </summary>
        public override bool AcceptsReference(int i)
        {
            return true;
        }

        public override bool AcceptsMissingArgument(int i)
        {
            return true;
        }
        public override bool AcceptsError(int i)
        {
            return true;
        }

    }
}

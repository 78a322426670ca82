/*
 * Spreadsheet function TMThreeAverge takes seven cell references, reads each as a number and
 * returns a tolerance-checked average of three readings. Evaluate pairs the first, second and
 * third arguments with the sixth, seventh and fifth. It hands both triples to ThreeTaxis, which
 * sorts them together by the first triple. The largest and smallest of that triple are then
 * compared with the fourth argument as the reference value. Depending on which extreme lies within
 * 20% of the reference, the result averages all three partner values or only the two whose
 * partners passed.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;
using System.Windows.Forms;

namespace Cyroto.Client
{
    public class TMThreeAverge : DnsFormular
    {
        public override string Name
        {
            get { return "TMThreeAverge"; }
        }

        public override int MinArgs
        {
            get { return 7; }
        }

        public override int MaxArgs
        {
            get { return 7; }
        }

        /// <summary>
        /// Each argument must be a CalcReference, and the cell at its Row and Column is read. An
        /// empty, null or DBNull cell ends the evaluation with DBNull before any arithmetic. A
        /// failed cast or a double.Parse failure is caught below and also becomes DBNull.
        /// </summary>
        public override object Evaluate(object[] args)
        {
            try
            {
                //定义变量
                FarPoint.CalcEngine.CalcReference refARgs = (FarPoint.CalcEngine.CalcReference)args[0];

                double ID = 0;

                //引用条件
                //TM 值A
                if (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    ID = double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                }

                //TM 值B
                refARgs = (FarPoint.CalcEngine.CalcReference)args[1];
                double SZ = 0;
                if (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                    || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                    || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    SZ = double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                }

                //TM 值C
                refARgs = (FarPoint.CalcEngine.CalcReference)args[2];
                double PJ = 0;
                if (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                    || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                    || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    PJ = double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                }

                //TM 值D
                refARgs = (FarPoint.CalcEngine.CalcReference)args[3];
                double ZD = 0;
                if (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                    || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                    || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    ZD = double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                }

                //TM 值E
                refARgs = (FarPoint.CalcEngine.CalcReference)args[4];
                double YB = 0;
                if (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                    || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                    || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    YB = double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                }

                //TM 值F
                refARgs = (FarPoint.CalcEngine.CalcReference)args[5];
                double WF = 0;
                if (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                    || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                    || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    WF = double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                }


                //TM 值G
                refARgs = (FarPoint.CalcEngine.CalcReference)args[6];
                double JD = 0;
                if (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                    || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                    || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    JD = double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                }

 
                // num1[i] and num2[i] form pairs that ThreeTaxis keeps together while sorting: ID
                // with WF, SZ with JD, and PJ with YB.
                double[] num1 = new double[3];
                num1[0] = ID;
                num1[1] = SZ;
                num1[2] = PJ;
                double[] num2 = new double[3];
                num2[0] = WF;
                num2[1] = JD;
                num2[2] = YB;
   
                // S holds num1 sorted from largest to smallest in S[0..2] and each value's partner
                // in S[3..5]. Example: ID=10, SZ=12 and PJ=15 with WF=1, JD=2 and YB=3 give S =
                // 15, 12, 10, 3, 2, 1.
                double[] S = ThreeTaxis(num1, num2);
                double TGK = 0;
                double TMValue = ZD;
                // V1 measures the largest reading against ZD and V2 the smallest; the middle
                // reading is never tested. The limit is 20% of ZD, so in the example above with
                // ZD=11 the limit is 2.2, V1 is 4 and V2 is 1.
                double V1 = Math.Abs(S[0] - TMValue);
                double V2 = Math.Abs(S[2] - TMValue);

                // Both extremes lie within the limit, so all three partner values are averaged,
                // taken straight from the arguments rather than from S. The four conditions are
                // mutually exclusive, so exactly one branch runs.
                if (Math.Max(V1, V2) <= TMValue * 0.2 && Math.Min(V1, V2) <= TMValue * 0.2)
                {
                    TGK = (WF + JD + YB ) / 3;
                }
                // Only the largest reading is out of range, so the partners of the middle and
                // smallest readings are averaged. In the example, (S[4]+S[5])/2 = (2+1)/2 = 1.5.
                if (V1 > TMValue * 0.2 && V2 <= TMValue * 0.2)
                {
                    TGK = (S[4] + S[5]) / 2;
                }
                // Only the smallest reading is out of range, so the partners of the largest and
                // middle readings are averaged.
                if (V1 <= TMValue * 0.2 && V2 > TMValue * 0.2)
                {
                    TGK = (S[4] + S[3]) / 2;
                }
                // With both extremes out of range a warning box is shown and TGK stays 0, so the
                // cell receives 0 rather than DBNull.
                if (V1 > TMValue * 0.2 && V2 > TMValue * 0.2)
                {
                    System.Windows.Forms.MessageBox.Show("数据无效！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return TGK;
            }
            catch (Exception e)
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// Returning true here and in the two overrides below lets references, missing arguments
        /// and error values all reach Evaluate. There, anything that is not a readable cell
        /// reference ends in DBNull.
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

        /// <summary>
        /// Sorts a into descending order with a pairwise swap loop and swaps da at the same
        /// indices, so each da value stays with its partner. Both input arrays are reordered in
        /// place, and equal values are never swapped. For a = 10, 12, 15 the loop ends with 15, 12,
        /// 10. The result packs the sorted a into positions 0-2 and the reordered da into 3-5,
        /// which assumes both arrays hold exactly three elements.
        /// </summary>
        public double[] ThreeTaxis(double[] a, double[] da)
        {
            double temp = 0;
            double temp2 = 0;
            for (int i = 0; i < a.Length; i++)
            {
                for (int j = 0; j < a.Length; j++)
                {
                    if (a[i] > a[j])
                    {
                        temp = a[i]; a[i] = a[j]; a[j] = temp;
                        temp2 = da[i]; da[i] = da[j]; da[j] = temp2;
                    }
                }
            }
            double[] c = new double[6];
            for (int i = 0; i < 3; i++)
            {
                c[i] = a[i];
            }
            for (int i = 3; i < 6; i++)
            {
                c[i] = da[i - 3];
            }
            return c;
        }



    }
}

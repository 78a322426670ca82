/*
 * Spreadsheet function YSKYangAverge averages three readings from the first three referenced cells
 * and uses the fourth as a spare. When every one of the three lies within 20% of their mean, that
 * mean is returned. Otherwise one of the outer entries is dropped and the remaining three of the
 * four are averaged. Unlike the other functions here, an empty cell counts as 0 rather than ending
 * with DBNull; only a cast or parse failure returns DBNull.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;
using System.Windows.Forms;

namespace Cyroto.Client
{
    public class YSKYangAverge : DnsFormular
    {
        public override string Name
        {
            get { return "YSKYangAverge"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 4; }
        }

        public override object Evaluate(object[] args)
        {

            try
            {
                //定义变量
                FarPoint.CalcEngine.CalcReference refARgs = (FarPoint.CalcEngine.CalcReference)args[0];
                //引用条件
                //12小时
                double a = (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "") ? 0 : double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                //2小时
                refARgs = (FarPoint.CalcEngine.CalcReference)args[1];
                double b = (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                    || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                    || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "") ? 0 : double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                //4小时
                refARgs = (FarPoint.CalcEngine.CalcReference)args[2];
                double c = (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                    || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                    || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "") ? 0 : double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());

                //6小时
                refARgs = (FarPoint.CalcEngine.CalcReference)args[3];
                double d = (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                    || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                    || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "") ? 0 : double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());


                //定义
                double result = 0;

                // The acceptance test uses only a, b and c; d does not affect Pingjun. Example:
                // 10, 10 and 13 give a mean of 11. The farthest reading is 2 away and the limit is
                // 2.2, so 11 is returned.
                double Pingjun = (a + b + c) / 3;//平均值

                double dis_a = Math.Abs(a - Pingjun);
                double dis_b = Math.Abs(b - Pingjun);
                double dis_c = Math.Abs(c - Pingjun);
                double dis_d = Math.Abs(d - Pingjun);

                Double[] HOURNum = new double[4];
                HOURNum[0] = a;
                HOURNum[1] = b;
                HOURNum[2] = c;
                HOURNum[3] = d;

                TongThreeAverge ttavg=new TongThreeAverge();
                double[] sortedReadings =ttavg.ThreeData(HOURNum);
              
                // A negative mean makes the limit negative, so this test fails and the fallback
                // runs.
                if (Math.Max(Math.Max(dis_a, dis_b), dis_c) <= Pingjun * 0.2)
                {
                    result = Pingjun;
                }
                else
                {
                    // The fallback compares HOURNum[0] and HOURNum[3] with the four-value mean and
                    // leaves whichever lies farther out of the average with HOURNum[1] and
                    // HOURNum[2]. On a tie HOURNum[3] is left out.
                    if(Math.Abs(HOURNum[0]-(a+b+c+d)/4)>Math.Abs(HOURNum[3]-(a+b+c+d)/4))
                    {
                        result=(HOURNum[1]+HOURNum[2]+HOURNum[3])/3;
                    }
                    else
                        result=(HOURNum[1]+HOURNum[2]+HOURNum[0])/3;

                }
               

                return result;
            }
            catch (Exception e)
            {
                return System.DBNull.Value;
            }

        }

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

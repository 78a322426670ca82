/*
 * Spreadsheet function TGHTwoAverge averages two readings from referenced cells when they agree
 * closely enough for their size, and returns 0 when they do not. Either cell being empty or
 * non-numeric, or an argument that is not a reference, gives DBNull instead.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;
using System.Windows.Forms;

namespace Cyroto.Client
{
    public class TGHTwoAverge : DnsFormular
    {
        public override string Name
        {
            get { return "TGHTwoAverge"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                //定义变量
                FarPoint.CalcEngine.CalcReference refARgs = (FarPoint.CalcEngine.CalcReference)args[0];
                
                double a = 0;

                //引用条件
                //TGH 值A
                if (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    a = double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                }

                //TGH 值B
                refARgs = (FarPoint.CalcEngine.CalcReference)args[1];
                double b = 0;
                if (refARgs.GetValue(refARgs.Row, refARgs.Column) == null
                    || refARgs.GetValue(refARgs.Row, refARgs.Column) == DBNull.Value
                    || refARgs.GetValue(refARgs.Row, refARgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    b = double.Parse(((refARgs.GetValue(refARgs.Row, refARgs.Column))).ToString());
                }

                
                //define
                double result = 0;

                // The allowed gap between the readings depends on their mean m: 0.5 when m ≤ 10, 1
                // when 10 < m ≤ 40 and 2 when m > 40. The ranges do not overlap, so at most one
                // line assigns result. Example: 20.3 and 21.1 give m = 20.7 with a gap of 0.8 ≤ 1,
                // returning 20.7. By contrast, 9 and 9.8 give m = 9.4 with the same gap, which
                // exceeds 0.5, so 0 is returned.
                if ((a + b) / 2 <= 10 && Math.Abs(a - b) <= 0.5) result = (a + b) / 2;

                if ((a + b) / 2 <= 40 && (a + b) / 2 > 10 && Math.Abs(a - b) <= 1) result = (a + b) / 2;

                if ((a + b) / 2 > 40 && Math.Abs(a - b) <= 2) result = (a + b) / 2;

              
                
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

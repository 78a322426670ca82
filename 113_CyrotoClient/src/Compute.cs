/*
 * Evaluates a sheet function that reads the cell referenced by args[3] and turns it into an
 * equality test on the column named in args[2]. It joins the condition in args[1] to that test
 * with "and", then passes args[0] and the combined condition to Computer.Compute.
 */
using System;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using Cyroto.Services;
using Cyroto.Common.ContextCache;

namespace Cyroto.Client
{
    public class Compute : BaseFormular
    {

        public override string Name
        {
            get { return "Compute"; }
        }
        public override object Evaluate(object[] args)
        {
            string value = "";
            CalcReference currentref = (CalcReference)args[3];
            object obj = currentref.GetValue(currentref.Row, currentref.Column);
            // An empty cell leaves value empty, so the test becomes column='' rather than a null
            // comparison.
            if (obj != null)
            {
                value = obj.ToString();
            }
           
            // Single quotes in the cell value are doubled, so a value like O'Brien stays one SQL
            // literal.
            string strWhereAdd = Convert.ToString(args[2]) + "='" + Convert.ToString(value).Replace("'", "''") + "' and "
                               + Convert.ToString(args[1]);
            return Computer.Compute(Convert.ToString(args[0]), strWhereAdd);
        }
    }
}

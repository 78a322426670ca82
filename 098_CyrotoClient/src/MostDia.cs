/*
 * Spreadsheet function MostDia takes a range written in one referenced cell, such as 10～20
 * followed by a unit, strips the unit and returns the upper bound as a number. Empty cells, a cell
 * holding just /, values without a recognised separator and unparseable bounds all end in DBNull,
 * mostly through the catch.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class MostDia : DnsFormular
    {
        public override string Name
        {
            get { return "MostDia"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                //定义
                string valueSN = string.Empty;
                //定义
                FarPoint.CalcEngine.CalcReference refArgs = (FarPoint.CalcEngine.CalcReference)args[0];
                if (refArgs.GetValue(refArgs.Row, refArgs.Column) == null
                    || refArgs.GetValue(refArgs.Row, refArgs.Column) == DBNull.Value
                    || refArgs.GetValue(refArgs.Row, refArgs.Column).ToString().Trim() == ""
                    || refArgs.GetValue(refArgs.Row, refArgs.Column).ToString().Trim() == "/")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    valueSN = FarPoint.CalcEngine.CalcConvert.ToString(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString());
                }

                int LgSN = valueSN.Trim().Length;
                valueSN = valueSN.Trim();
                string strList = "0123456789";
                // The unit counts as one character when the second-to-last character is a digit
                // and as two otherwise, so 10-20m loses the m and 10～20mm loses mm. A value
                // shorter than two characters makes Substring throw and returns DBNull.
                if (strList.IndexOf(valueSN.Substring(valueSN.Length - 2, 1)) != -1)
                {
                    valueSN = valueSN.Substring(0, LgSN - 1);
                }
                else
                {
                    valueSN = valueSN.Substring(0, LgSN - 2);
                }

                string[] AVG = null;
                // Separators are tried in a fixed order: full-width tilde, backquote, tilde, then
                // hyphen. Only the first one present is used for splitting. With none present AVG
                // stays null, and the AVG.Length access below throws into the catch, returning
                // DBNull.
                if (valueSN.IndexOf("～") != -1)
                {
                    AVG = valueSN.Trim().Split('～');
                }
                else if (valueSN.IndexOf("`") != -1)
                {
                    AVG = valueSN.Trim().Split('`');
                }
                else if (valueSN.IndexOf("~") != -1)
                {
                    AVG = valueSN.Trim().Split('~');
                }
                else if (valueSN.IndexOf("-") != -1)
                {
                    AVG = valueSN.Trim().Split('-');
                }
                else if (valueSN.IndexOf("-") != -1)
                {
                    AVG = valueSN.Trim().Split('-');
                }


                if (AVG.Length > 0)
                {
                    // Only the second piece is returned, so 10～20 gives 20 and 1-2-3 gives 2. A
                    // single piece makes AVG[1] throw into the catch, and an empty second piece
                    // returns DBNull.
                    if (AVG[1].Trim().Length == 0)
                    {
                        return System.DBNull.Value;
                    }
                    return double.Parse(AVG[1]);
                }
                else
                {
                    return System.DBNull.Value;
                }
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

/*
 * Spreadsheet function SNCode reads the text of one referenced cell, drops its first character and
 * returns the rest as a number. An empty cell, a cell holding just /, a value with nothing left
 * after the first character, or a remainder that double.Parse rejects all give DBNull.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class SNCode : DnsFormular
    {
        public override string Name
        {
            get { return "SNCode"; }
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
                    ||refArgs.GetValue(refArgs.Row, refArgs.Column).ToString().Trim() == "/")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    valueSN = FarPoint.CalcEngine.CalcConvert.ToString(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString());
                }

                int LgSN = valueSN.Trim().Length;
                valueSN = valueSN.Trim();
                // LgSN is the trimmed length, so this keeps everything after the first character,
                // and the second trim removes space that followed it. Example: " A 123 " trims to
                // "A 123", becomes " 123" and then "123", returning 123.
                valueSN = valueSN.Substring(1, LgSN - 1);
                valueSN = valueSN.Trim();


                if (valueSN.Length == 0)
                {
                    return System.DBNull.Value;
                }
                
                return double.Parse(valueSN);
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

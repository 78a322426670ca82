/*
 * Spreadsheet function LastChar reads the text of one referenced cell, drops its last character
 * and returns what precedes it as a number. An empty cell, a cell holding just /, a
 * single-character value, or a remainder that double.Parse rejects all give DBNull.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class LastChar : DnsFormular
    {
        public override string Name
        {
            get { return "LastChar"; }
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
                // Substring(0, LgSN - 1) keeps all but the final character of the trimmed text,
                // and the next trim removes any space left before it. Example: "12.5 m" becomes
                // "12.5 " and then "12.5", returning 12.5. A two-character unit leaves one
                // character behind, so the parse fails and DBNull is returned.
                valueSN = valueSN.Substring(0, LgSN - 1);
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

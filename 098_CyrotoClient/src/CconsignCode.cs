/*
 * Spreadsheet function CconsignCode reads the text of one referenced cell and returns it with
 * hyphens inserted before its last five and last three characters. An empty cell, or any failure
 * such as a non-reference argument, returns DBNull.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class CconsignCode : DnsFormular
    {
        public override string Name
        {
            get { return "CconsignCode"; }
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
                string strValue = string.Empty;
                //定义
                FarPoint.CalcEngine.CalcReference refArgs = (FarPoint.CalcEngine.CalcReference)args[0];
                if (refArgs.GetValue(refArgs.Row, refArgs.Column) == null
                    || refArgs.GetValue(refArgs.Row, refArgs.Column) == DBNull.Value
                    || refArgs.GetValue(refArgs.Row, refArgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    strValue = FarPoint.CalcEngine.CalcConvert.ToString(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString());
                }

                int len = strValue.Trim().Length;
                strValue = strValue.Trim();
                // With len as the trimmed length, the parts are the first len-5 characters, the
                // next two and the last three, so ABC12345 becomes ABC-12-345. Exactly five
                // characters give a leading hyphen, as in -12-345. Fewer than five make Substring
                // throw, returning DBNull.
                strValue = strValue.Substring(0, len - 5) + "-" + strValue.Substring(len - 5, 2) + "-" + strValue.Substring(len - 3, 3);
                
                return strValue;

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

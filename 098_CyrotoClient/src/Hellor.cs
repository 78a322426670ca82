/*
 * Totals a person's qualification values, looked up by the name in the first referenced cell. The
 * name, with single quotes doubled, is placed into an SQL query that joins the person's
 * qualification records to the qualification table. The query runs through the service agent's
 * GetDataTable call, and the rows come back newest record first. The first value counts in full
 * and each further value adds half. No rows gives -1, and a null result gives 0.
 */
using System;
using FarPoint.CalcEngine;
using System.Data;
namespace Cyroto.Client
{
    public class Hellor : DnsFormular
    {
        public Hellor()
        { }

        public override string Name
        {
            get
            {
                // The formula is registered under this name, which differs from the class name.
                return "Hello";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Only args[0] is read; further arguments up to three are accepted but not used.
        /// </summary>
        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }

        public override object Evaluate(object[] args)
        {
            object cols = null;
            string Name = "D1";
            string Name1 = "";
            decimal resultnum = new decimal(0);
            try
            {
                CalcReference arg1 = (CalcReference)args[0];
                // Failures inside this block, such as a service error or a value that is not a
                // decimal, return -1, as no rows do, instead of a total.
                try
                {
                    Name1 = Name1 + (arg1.GetValue(arg1.Row, arg1.Column)).ToString();

                    string sql = "select BIZ_OTH_QUALIFICATION.QUALPRICE from BIZ_PSN_SPVSQUALINFO,BIZ_OTH_QUALIFICATION where BIZ_PSN_SPVSQUALINFO.NAME = '" + Name1.Replace("'", "''") + "' and BIZ_OTH_QUALIFICATION.QUALCODE = BIZ_PSN_SPVSQUALINFO.QUALNAME Order by BIZ_PSN_SPVSQUALINFO.RECNUM DESC";
                    
                    cols = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
                    if (cols != null)
                    {
                        DataTable table = (DataTable)cols;
                        if (table.Rows.Count <= 0)
                        {
                            return -1;
                        }
                        // Example: values 10, 6, 4 in RECNUM descending order give 10 + 6/2 + 4/2
                        // = 15, since each later value is halved before being added.
                        for (int i = 0; i < table.Rows.Count; i++)
                        {
                            if (i == 0)
                            {
                                resultnum = decimal.Parse(table.Rows[0][0].ToString());
                            }
                            else
                            {
                                resultnum = resultnum + decimal.Parse(table.Rows[i][0].ToString()) / 2;

                            }

                        }

                    }
                }
                catch
                {
                    return -1;
                }
            }
            catch (Exception ex)
            {
                // Reached when the first argument is not a CalcReference, because the cast is the
                // only step outside the inner try.
                return -1;
            }
            
            return resultnum;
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

/*
 * Sheet function GetSQL runs a SQL template taken from args[0] and returns the first column of its
 * first row. Placeholders @A to @J are replaced by quoted values from the cells referenced by
 * args[1] to args[10]. An optional login column in args[11] and cell in args[12] append an extra
 * equality filter. A service exception returns its message, while other failures, a null result or
 * an empty table give an empty string.
 */
using System;
using System.Linq;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using Cyroto.Services;
using Cyroto.Common.BizCommon;
using System.Data;

namespace Cyroto.Client
{
    public class GetSQL : BaseFormular
    {


        public override string Name
        {
            get { return "GetSQL"; }
        }
        public override int MaxArgs
        {
            get
            {
                // Up to 15 arguments are allowed, and the code reads at most the first thirteen.
                return 15;
            }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                string sSQL = Convert.ToString(args[0]);
                
                // Index i maps argument i to the i-th letter placeholder, so args[1] fills @A and
                // args[10] fills @J.
                for (int i = 1; i < 11; i++)
                {
                    string value = "";
                    try
                    {
                        // An argument that is not a cell reference, or lies beyond the array,
                        // throws here and is skipped, so its placeholder stays in the text.
                        CalcReference currentref = (CalcReference)args[i];
                        object obj = currentref.GetValue(currentref.Row, currentref.Column);


                        // An empty cell replaces its placeholder with nothing, not with two quote
                        // marks.
                        if (obj != null)
                        {
                            // Example: a cell holding O'Brien becomes 'O''Brien', including the
                            // enclosing quotes.
                            value = "'" + Convert.ToString(obj).Replace("'", "''") + "'";
                        }
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                    switch (i)
                    {
                        case 1:
                            sSQL = sSQL.Replace("@A", value);
                            break;
                        case 2:
                            sSQL = sSQL.Replace("@B", value);
                            break;
                        case 3:
                            sSQL = sSQL.Replace("@C", value);
                            break;
                        case 4:
                            sSQL = sSQL.Replace("@D", value);
                            break;
                        case 5:
                            sSQL = sSQL.Replace("@E", value);
                            break;
                        case 6:
                            sSQL = sSQL.Replace("@F", value);
                            break;
                        case 7:
                            sSQL = sSQL.Replace("@G", value);
                            break;
                        case 8:
                            sSQL = sSQL.Replace("@H", value);
                            break;
                        case 9:
                            sSQL = sSQL.Replace("@I", value);
                            break;
                        case 10:
                            sSQL = sSQL.Replace("@J", value);
                            break;
                    }
                }
                // An omitted argument arrives as a missing-argument object, whose type name is
                // what the check below compares against.
                string userLogin = args.Length > 11 ? Convert.ToString(args[11]) : "";
                if (!string.IsNullOrEmpty(userLogin) && userLogin != "FarPoint.CalcEngine.CalcMissingArgument")
                {
                    string userLoginName = "";
                    // When a login column is given, args[12] must be a cell reference, or the
                    // outer catch returns an empty string.
                    CalcReference currentref = (CalcReference)args[12];
                    object obj = currentref.GetValue(currentref.Row, currentref.Column);

                    if (obj != null)
                    {
                        userLoginName = obj.ToString();
                    }
                    // Example: login column USERID with a cell holding bob appends " and USERID =
                    // 'bob' ", so the template must end where an and-condition can follow.
                    sSQL = sSQL + " and " + userLogin + " = '" + Convert.ToString(userLoginName).Replace("'", "''") + "' ";
                }

                object queryResult = null;
                try
                {
                    queryResult = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sSQL);
                }
                catch (Exception ex)
                {
                    // Service errors show up as their message text in the cell rather than as an
                    // empty string.
                    return ex.Message;
                }

                if (queryResult == null)
                {
                    return "";
                }
                DataTable dt = queryResult as DataTable;
                if (dt.Rows.Count < 1)
                    return "";
                return Convert.ToString(dt.Rows[0][0]);
            }
            catch (Exception ex)
            {
                return "";
            }

        }
    }
}

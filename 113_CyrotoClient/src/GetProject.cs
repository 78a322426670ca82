/*
 * Looks up a project column from BIZ_CDR_ORGINFO by CODE, and only one display label is accepted.
 * QueryTbl pulls the CODE node text out of the incoming XML value and optionally wraps the field
 * in the function named by CalFunc before running a plain select. One row is returned directly.
 * Several rows open a selection dialog whose chosen result is returned, while any other dialog
 * outcome gives an empty string.
 */
using System;
using System.Linq;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using System.Data;
using Cyroto.Common.Encoder;
using System.Windows.Forms;

namespace Cyroto.Client
{
    public class GetProject : GetField
    {
       

        public override string Name
        {
            get { return "GetProject"; }
        }
        public override object Evaluate(object[] args)
        {
            string selectField = Convert.ToString(args[1]).Trim();

            switch (selectField)
            {
                case "工程名称":
                    selectField = "DEPENGIN";
                    break;
                // Any other label returns empty text without a query.
                default:
                    return "";
            }

            CalcReference currentref = (CalcReference)args[0];
            object[] tempArgs = new object[5] { args[0], "CODE", selectField, "BIZ_CDR_ORGINFO", "" };
            return base.Evaluate(tempArgs);
        }

        public override object QueryTbl(object sValue, string KeyField, string FindField, string sTableName, string CalFunc)
        {
            object obj = null;

            // The key arrives as XML, and only the text of its first CODE node is compared.
            sValue = XmlCoder.GetFistNodeInnerText(Convert.ToString(sValue), "CODE");

            string parentTable = FindField.Substring(FindField.IndexOf(".") + 1);
            string QueryString = GetFieldByRefer(sTableName, parentTable);

            // Example: CalFunc "max" turns field F into max(F).
            if (!string.IsNullOrEmpty(CalFunc))
                QueryString = CalFunc + "(" + QueryString + ")";

            try
            {
                string sSQL = "select " + QueryString
                              + " from " + sTableName
                              + " where " + KeyField + "='" + Convert.ToString(sValue).Replace("'", "''") + "'";

                obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sSQL);
            }
            catch
            {
                return Convert.ToString(obj);
            }

            if (obj == null)
                return "";

            DataTable dt = obj as DataTable;
            if (dt.Rows.Count < 1)
                return "";

            if (dt.Rows.Count == 1)
                return Convert.ToString(dt.Rows[0][0]);

            // The dialog blocks evaluation until it is closed, and the using block disposes it on
            // every path.
            using (frmSelect frm = new frmSelect(dt))
            {
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    return frm.Result;
                }
            }
            return "";

        }
    }
}

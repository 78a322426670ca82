/*
 * Returns the name of the organisation that owns the project selected in the tree, but only when
 * that organisation's type is 02. It follows the same path as GetRunTimeNodeName: the cached
 * TreeNode, the Selection id, then the project's OFDEP code. It then reads the organisation's name
 * and type together from BIZ_CDR_ORGINFO in a single login-service query.
 */
using Cyroto.Common.ContextCache;
using Cyroto.Client.CellFormular;
using FarPoint.CalcEngine;
using System;
using System.Windows.Forms;
using Cyroto.Common.BizCommon;
using System.Data;

namespace Cyroto.Client
{
    public class GetRunTimeNodeScoutName : DnsFormular
    {
        public GetRunTimeNodeScoutName()
        {

        }

        public override string Name
        {
            get { return "GetRunTimeNodeScoutName"; }
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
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
        /// Returns null when the project or organisation lookup gives no table or no rows, and an
        /// empty string when no node is cached, the type is other than 02, or anything throws.
        /// </summary>
        public override object Evaluate(object[] args)
        {
            string scoutname = string.Empty;

            try
            {
                string nodeText = "";
                try
                {
                    nodeText = CalcConvert.ToString(args[0]);
                }
                catch
                {
                    try
                    {
                        CalcReference cell = args[0] as CalcReference;
                        nodeText = cell.GetValue(cell.Row, cell.Column).ToString();
                    }
                    catch
                    {
                    }
                }
                TreeNode node = Cyroto.Common.ContextCache.Cache.CustomCache[base.GUID + "_TREENODE"] as TreeNode;
                if (node != null)
                {
                    string nodeTag = BizCommon.GetNodeText(node, nodeText);
                    Selection _selection = node.Tag as Selection;
                    // Single quotes in the id, and later in the organisation code, are doubled to
                    // keep each value inside its SQL literal.
                    string strSql = "select  OFDEP from BIZ_CDR_PRJMODE where id = '" + (_selection.ID + "").Replace("'", "''") + "'";
                    DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;
                    if (dt == null)
                        return null;
                    if (dt.Rows.Count == 0)
                        return null;
                    string departName = dt.Rows[0][0].ToString().Trim();//该工程的所属单位
                    // Name is column 0 and type is column 1 of the first returned row; both are
                    // trimmed before use.
                    strSql = "select DEPNAME, DEPTYPE from BIZ_CDR_ORGINFO where code = '" + departName.Replace("'", "''") + "'";
                    dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;
                    if (dt == null)
                        return null;
                    if (dt.Rows.Count == 0)
                        return null;
                    string deptType = dt.Rows[0][1].ToString().Trim();
                    if (deptType == "02")
                    {
                        scoutname = dt.Rows[0][0].ToString().Trim();
                    }
                }
            }
            catch
            {
            }

            return scoutname;
        }
    }
}

/*
 * Finds a lower organisation's name for the project selected in the tree. It reads the cached
 * TreeNode for this formula's GUID and takes the project id from the node's Selection tag. It then
 * follows the project's owning organisation code through BIZ_CDR_PRJMODE, BIZ_CDR_ORGINFO and
 * BIZ_DEPRELATION, one login-service query each, and returns a name only when the owning
 * organisation's type is 03.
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
    public class GetRunTimeNodeName : DnsFormular
    {
        public GetRunTimeNodeName()
        {
            
        }

        public override string Name
        {
            get { return "GetRunTimeNodeName"; }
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
        /// There are three kinds of result: the found name; null when any lookup returns no table
        /// or no rows; and an empty string when no node is cached, the type is not 03, or anything
        /// throws.
        /// </summary>
        public override object Evaluate(object[] args)
        {
            string dept = string.Empty;
          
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
                // The node comes from a shared cache keyed by base.GUID plus _TREENODE, so it must
                // have been stored there before the formula is evaluated; a missing entry, or an
                // entry that is not a TreeNode, gives the empty result.
                TreeNode node = Cyroto.Common.ContextCache.Cache.CustomCache[base.GUID + "_TREENODE"] as TreeNode;
                if (node != null)
                {
                    string nodeTag = BizCommon.GetNodeText(node, nodeText);
                    Selection _selection = node.Tag as Selection;
                    // The id and every code placed in the later queries have single quotes doubled
                    // so they stay inside the SQL string literal. A Selection tag that is null
                    // throws here and ends in the empty result.
                    string strSql = "select  OFDEP from BIZ_CDR_PRJMODE where id = '" + (_selection.ID + "").Replace("'", "''") + "'";
                    DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;
                    if (dt == null)
                        return null;
                    if (dt.Rows.Count == 0)
                        return null;
                    string departName = dt.Rows[0][0].ToString().Trim();//该工程的所属单位
                    strSql = "select DEPTYPE from BIZ_CDR_ORGINFO where code = '" + departName.Replace("'", "''") + "'";
                    dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;
                    if (dt == null)
                        return null;
                    if (dt.Rows.Count == 0)
                        return null;
                    string deptType = dt.Rows[0][0].ToString().Trim();
                    // Only type 03 continues to the relation lookup; any other type leaves dept
                    // empty.
                    if (deptType == "03")
                    {
                        // When several lower organisations relate to this one, only the first
                        // returned row is used, and the query sets no ordering.
                        strSql = "select LOWERDEP  from BIZ_DEPRELATION where UPPERDEP = '" + departName.Replace("'", "''") + "'";
                        dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;
                        if (dt == null)
                            return null;
                        if(dt.Rows.Count == 0)
                             return null;
                        // The lower code is taken without trimming, unlike the upper code read
                        // from BIZ_CDR_PRJMODE.
                        string deptnew = dt.Rows[0][0].ToString();
                        strSql = "select DEPNAME  from BIZ_CDR_ORGINFO where code = '" + deptnew.Replace("'", "''") + "'";
                        dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;
                        if (dt == null)
                            return null;
                        if (dt.Rows.Count == 0)
                            return null;
                        dept = dt.Rows[0][0].ToString();
                       
                    }
                }
            }
            catch
            {
            }
           
            return dept;
        }
    }
}

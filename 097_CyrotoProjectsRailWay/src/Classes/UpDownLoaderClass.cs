/*
 * Builds sets of tables with row filters and hands them to UpDownLoaderUI to upload, download,
 * export to a file or import. For the largest pulls it instead starts separate download programs.
 * Most public methods follow the same path: read the Selection in a tree node's Tag, turn its
 * TypeFlag and the codes of the nodes above it into SQL where-fragments, and store each fragment
 * with its long-data column list in a TableProperty keyed by table name. They then ask through
 * AskMethod whether to run incrementally or redo everything, start the transfer and show the
 * window. The record transfers also wire three handlers that share the suc, err and action fields:
 * counts per PRJMODE build up while the run goes on, and are written to a log file and shown when
 * it finishes, after which they are cleared. Values taken from nodes pass through EscapeLiteral
 * before they are spliced in, while where-clauses handed in by callers are used as they are.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cyroto.Service;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;
using System.Data;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Common.Encoder;
using System.Diagnostics;
using static Cyroto.Common.ContextCache.ClientLoginInfos;
using FormDown = Cyroto.Projects.RailWay.Dialog.FunctionDialog.FormDown;

namespace Cyroto.Projects.RailWay.Classes
{
    /// <summary>
    /// UpDownLoaderClass 的摘要说明。
    /// </summary>
    public class UpDownLoaderClass
    {
        #region 多表上传下载同步
        /// <summary>
        /// 多表下载
        /// </summary>
        public void ManyDownTable()
        {
            // Downloads a fixed list of 26 tables in full, from SYS_ASSEMBLYAUTH through
            // BIZ_CDR_PRJSHEET. Every entry gets the same ID condition and, except the sheet
            // table, an empty long-data list. No dialog is shown: true is passed as the second
            // DownLoad argument, which is the value AskMethod returns elsewhere when the user
            // picks the redo option.
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            // Keys are table names. Dictionary.Add throws on a duplicate key, so each table can
            // appear only once per call.
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();

            #region
            TableProperty tp;
            // Each block creates its own TableProperty and its own column list, so settings given
            // to one table cannot leak into another entry.
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            // Conditions in this class are bare where-fragments with no WHERE keyword; elsewhere
            // 1=1 is used to take every row and 1<>1 to take none.
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ASSEMBLYAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_TREEAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ACTIONAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_BIZCONFLICT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROWAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_DEP_BASEINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_DEP_POSITION", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROLES", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_USERS", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROLETYPE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_PSN_BASEINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJITEMS", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_MSP_SUBSCT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_PRG_PARTLIST", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTDEP", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_ORGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDS_PRJSORT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODEUSE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_SETINGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_TC", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_MATERIALNAME", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_RESOURCES", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            // EXPRESSION is the only long-data column in this set. It is added before the list is
            // attached, and it is the only way this entry differs from the pattern of the others.
            _longdatacolumns.Add("EXPRESSION");
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJSHEET", tp);


            #endregion

            // DownLoad receives the table set and the fixed true flag before Show is called on the
            // window.
            upDown.DownLoad(Tables, true);
            upDown.Show();
        }
        /// <summary>
        /// 多表上传
        /// </summary>
        public void ManyUpTable()
        {
            // Uploads the same list as ManyDownTable minus BIZ_CDR_PRJMODE and BIZ_CDR_PRJSHEET,
            // which leaves 24 tables. Each has the same ID condition and an empty long-data list,
            // and true is passed without asking.
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();

            #region
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ASSEMBLYAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_TREEAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ACTIONAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_BIZCONFLICT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROWAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_DEP_BASEINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_DEP_POSITION", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROLES", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_USERS", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROLETYPE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_PSN_BASEINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJITEMS", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_MSP_SUBSCT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_PRG_PARTLIST", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTDEP", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_ORGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDS_PRJSORT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODEUSE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_SETINGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_TC", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_MATERIALNAME", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_RESOURCES", tp);

            #endregion

            // Because no FormDown dialog is shown, there is no cancel path once this method is
            // called.
            upDown.UpLoad(Tables, true);
            upDown.Show();
        }
        #endregion
        #region 模板、表单上传下载同步
        /// <summary>
        /// 模板上传
        /// </summary>
        public void ModeUpLoad(TreeNode tn, string strWhere)
        {
            // Uploads templates in BIZ_CDR_PRJMODE, together with their sheets in
            // BIZ_CDR_PRJSHEET, for the chosen node of the template tree. strWhere is a SQL
            // fragment built by the caller for the sheet table and is inserted without escaping.
            // The node's Tag must be a Selection; otherwise sl is null and the first TypeFlag test
            // throws.
            Selection sl = tn.Tag as Selection;
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            // SCDF 1 goes with the public branches and SCDF 2 with the private ones. For root,
            // project and section nodes the caller's fragment is wrapped in parentheses before the
            // SCDF test is appended. With strWhere "A or B" the result is "(A or B)and SCDF = 1",
            // so the or cannot escape the SCDF filter. For @TEMPLET nodes strWhere is left as
            // given.
            if (sl.TypeFlag == "@PUBLICMODE")//公有模板根节点
            {
                tp.Condition = "SCDF = 1";

                strWhere = "(" + strWhere + ")and SCDF = 1";
            }
            else if (sl.TypeFlag == "@TEMPLET")//子模板
            {
                // The parent's TypeFlag decides which SCDF value applies: only @PUBLICMODE gives
                // 1, and any other parent gives 2. The node must therefore have a parent whose Tag
                // is a Selection.
                Selection slParent = tn.Parent.Tag as Selection;
                if (slParent.TypeFlag == "@PUBLICMODE")//公有模板子模板
                {
                    tp.Condition = "SCDF = 1 and CODE = '" + EscapeLiteral(sl.Value) + "'";
                }
                else//私有模板子节点
                {
                    tp.Condition = "SCDF = 2 and CODE = '" + EscapeLiteral(sl.Value) + "'";
                }
            }
            else if (sl.TypeFlag == "@PRIVATEMODE")//私有模板根节点
            {
                tp.Condition = "SCDF = 2";
                strWhere = "(" + strWhere + ")and SCDF = 2";
            }

            else if (sl.TypeFlag == "@PRIVATPRJ") //私有模板工程节点
            {
                // A project node filters templates by its own value as OFPRJITEM, and its sheets
                // by the caller's fragment limited to SCDF 2.
                tp.Condition = "SCDF = 2 and OFPRJITEM = '" + EscapeLiteral(sl.Value) + "'";
                strWhere = "(" + strWhere + ")and SCDF = 2";
            }
            else if (sl.TypeFlag == "@PRIVATPCT")//私有模板标段节点
            {
                // A section node takes its project code from its parent, so it must sit directly
                // under its project node. Its own value becomes CTNUM.
                Selection slParent = tn.Parent.Tag as Selection;
                tp.Condition = "SCDF = 2 and OFPRJITEM = '" + EscapeLiteral(slParent.Value) + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
                strWhere = "(" + strWhere + ")and SCDF = 2";
            }



            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODE", tp);


            tp = new TableProperty();
            _longdatacolumns.Add("EXPRESSION");
            tp.Condition = strWhere;
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJSHEET", tp);
            #endregion

            // FormDown is built with "UpLoad" on the upload paths and with an empty string or
            // "DownLoad" on the download paths. AskMethod sets the captions and returns whether
            // the redo option was chosen. If the user closes the dialog without OK, AskMethod
            // clears blnOut and the method returns before anything is transferred.
            FormDown fd = new FormDown("UpLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "模板上传", ref blnOut);
            if (!blnOut)
                return;
            // blnRedo is passed straight through: the incremental option passes false and the redo
            // option passes true.
            upDown.UpLoad(Tables, blnRedo);
            upDown.Text = "模板上传";
            upDown.Show();
        }
        /// <summary>
        /// 模板下载
        /// </summary>
        public void ModeDownLoad(TreeNode tn, string strWhere)
        {
            // Download counterpart of ModeUpLoad. The same node cases build the same template and
            // sheet conditions, and DownLoad then runs with the user's choice.
            Selection sl = tn.Tag as Selection;
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PUBLICMODE")//公有模板根节点
            {
                tp.Condition = "SCDF = 1";

                strWhere = "(" + strWhere + ")and SCDF = 1";
            }
            else if (sl.TypeFlag == "@TEMPLET")//子模板
            {
                Selection slParent = tn.Parent.Tag as Selection;
                if (slParent.TypeFlag == "@PUBLICMODE")//公有模板子模板
                {
                    tp.Condition = "SCDF = 1 and CODE = '" + EscapeLiteral(sl.Value) + "'";
                }
                else//私有模板子节点
                {
                    tp.Condition = "SCDF = 2 and CODE = '" + EscapeLiteral(sl.Value) + "'";
                }
            }
            else if (sl.TypeFlag == "@PRIVATEMODE")//私有模板根节点
            {
                tp.Condition = "SCDF = 2";
                strWhere = "(" + strWhere + ")and SCDF = 2";
            }

            else if (sl.TypeFlag == "@PRIVATPRJ") //私有模板工程节点
            {
                tp.Condition = "SCDF = 2 and OFPRJITEM = '" + EscapeLiteral(sl.Value) + "'";
                strWhere = "(" + strWhere + ")and SCDF = 2";
            }
            else if (sl.TypeFlag == "@PRIVATPCT")//私有模板标段节点
            {
                Selection slParent = tn.Parent.Tag as Selection;
                tp.Condition = "SCDF = 2 and OFPRJITEM = '" + EscapeLiteral(slParent.Value) + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
                strWhere = "(" + strWhere + ")and SCDF = 2";
            }



            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODE", tp);

            // A fresh TableProperty is created for the sheet entry, so the template entry keeps
            // the node-specific condition set above.
            tp = new TableProperty();
            _longdatacolumns.Add("EXPRESSION");
            tp.Condition = strWhere;
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJSHEET", tp);
            #endregion

            // This is the same dialog as the upload paths, here constructed with an empty string.
            FormDown fd = new FormDown("");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "模板下载", ref blnOut);
            if (!blnOut)
                return;
            upDown.DownLoad(Tables, blnRedo);
            upDown.Text = "模板下载";
            upDown.Show();
        }

        /// <summary>
        /// 表单上传
        /// </summary>
        public void SheetUpLoad(TreeNode tn)
        {
            // Uploads BIZ_CDR_PRJSHEET rows for the chosen node of the sheet tree. Unlike the
            // template methods it takes no caller fragment; every condition comes from the node
            // path. EXPRESSION is listed as a long-data column before any branch runs.
            Selection sl = tn.Tag as Selection;
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            _longdatacolumns.Add("EXPRESSION");
            // Sheet rows use the key columns OFPRJ and OFCTNUM, where the template table uses
            // OFPRJITEM and CTNUM, so conditions cannot be copied between the two methods
            // unchanged.
            if (sl.TypeFlag == "@SHEETPUBLICMODE")//公有表单根节点
            {
                tp.Condition = "SCDF = 1";
            }
            else if (sl.TypeFlag == "@PUBLICSHEET") //公有表单子节点
            {
                tp.Condition = "SCDF = 1 and Code = '" + EscapeLiteral(sl.Value) + "'";

            }
            else if (sl.TypeFlag == "@SHEETPRIVATEMODE") //私有表单根节点
            {
                tp.Condition = "SCDF = 2";
            }
            else if (sl.TypeFlag == "@SHEETPRIVATPRJ")//私有表单工程节点
            {
                tp.Condition = "SCDF = 2 and OFPRJ = '" + EscapeLiteral(sl.Value) + "'";
            }
            else if (sl.TypeFlag == "@SHEETPRIVATPCT")//私有表单标段节点
            {
                // A section node reads its project code from its parent and uses its own value as
                // OFCTNUM.
                Selection slParent = tn.Parent.Tag as Selection;
                tp.Condition = "SCDF = 2 and OFPRJ = '" + EscapeLiteral(slParent.Value) + "' and OFCTNUM = '" + EscapeLiteral(sl.Value) + "'";
            }
            else if (sl.TypeFlag == "@PRIVATESHEET")//私有表单子节点
            {
                // A private sheet leaf sits two levels below its project. The grandparent gives
                // OFPRJ, the parent gives OFCTNUM and the leaf gives CODE, so the tree must have
                // exactly that depth.
                Selection slParent = tn.Parent.Tag as Selection;
                Selection slRoot = tn.Parent.Parent.Tag as Selection;
                tp.Condition = "SCDF = 2 and OFPRJ = '" + EscapeLiteral(slRoot.Value) + "' and OFCTNUM = '" + EscapeLiteral(slParent.Value) + "'and CODE = '" + EscapeLiteral(sl.Value) + "'";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJSHEET", tp);
            #endregion

            // If the user cancels the dialog, the method returns before anything is uploaded.
            FormDown fd = new FormDown("UpLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "表单上传", ref blnOut);
            if (!blnOut)
                return;
            upDown.UpLoad(Tables, blnRedo);
            upDown.Text = "表单上传";
            upDown.Show();
        }
        /// <summary>
        /// /表单下载
        /// </summary>
        public void SheetDownLoad(TreeNode tn)
        {
            // Uses the same node cases and conditions as SheetUpLoad, but with the download dialog
            // and DownLoad.
            Selection sl = tn.Tag as Selection;
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            _longdatacolumns.Add("EXPRESSION");
            if (sl.TypeFlag == "@SHEETPUBLICMODE")//公有表单根节点
            {
                tp.Condition = "SCDF = 1";
            }
            else if (sl.TypeFlag == "@PUBLICSHEET") //公有表单子节点
            {
                tp.Condition = "SCDF = 1 and Code = '" + EscapeLiteral(sl.Value) + "'";

            }
            else if (sl.TypeFlag == "@SHEETPRIVATEMODE") //私有表单根节点
            {
                tp.Condition = "SCDF = 2";
            }
            else if (sl.TypeFlag == "@SHEETPRIVATPRJ")//私有表单工程节点
            {
                tp.Condition = "SCDF = 2 and OFPRJ = '" + EscapeLiteral(sl.Value) + "'";
            }
            else if (sl.TypeFlag == "@SHEETPRIVATPCT")//私有表单标段节点
            {
                Selection slParent = tn.Parent.Tag as Selection;
                tp.Condition = "SCDF = 2 and OFPRJ = '" + EscapeLiteral(slParent.Value) + "' and OFCTNUM = '" + EscapeLiteral(sl.Value) + "'";
            }
            else if (sl.TypeFlag == "@PRIVATESHEET")//私有表单子节点
            {
                Selection slParent = tn.Parent.Tag as Selection;
                Selection slRoot = tn.Parent.Parent.Tag as Selection;
                tp.Condition = "SCDF = 2 and OFPRJ = '" + EscapeLiteral(slRoot.Value) + "' and OFCTNUM = '" + EscapeLiteral(slParent.Value) + "'and CODE = '" + EscapeLiteral(sl.Value) + "'";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJSHEET", tp);
            #endregion

            FormDown fd = new FormDown("");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "表单下载", ref blnOut);
            if (!blnOut)
                return;
            upDown.DownLoad(Tables, blnRedo);
            upDown.Text = "表单下载";
            upDown.Show();
        }

        #endregion
        #region 数据上传下载同步
        /// <summary>
        /// Uploads test records from BIZ_CDR_PRJDATA for the chosen node of the project tree and
        /// counts the results per PRJMODE. The three handlers are wired before any transfer, so suc
        /// and err fill while the upload runs and Data_upDown_TransferFinished reports them at the
        /// end. The method is virtual, so a derived class can replace the whole flow.
        /// </summary>
        public virtual void ManyLiftUpTable(TreeNode tn)
        {
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            upDown.TransferAfterExcute += new TransferHandler(Data_upDown_TransferAfterExcute);
            upDown.TransferFinished += new TransferHandler(Data_upDown_TransferFinished);
            upDown.TransferError += new TransferHandler(Data_upDown_TransferError);
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            Selection sl = tn.Tag as Selection;
            // Each ancestor code is escaped once here. The strings below splice these variables in
            // directly, so they must not be escaped again: a quote already doubled to '' would
            // become ''''.
            string OFPRJITEM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJ"));
            string OFDEP = EscapeLiteral(BizCommon.GetNodeCode(tn, "@DEP"));
            string OFCTNUM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PCT"));
            string PRJSORT = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJSORT"));
            string strDataWhere = string.Empty;
            List<string> _longdatacolumns = new List<string>();
            // CONTENT and OUTVIEWDATA are listed as the long-data columns of the record table.
            _longdatacolumns.Add("CONTENT");
            _longdatacolumns.Add("OUTVIEWDATA");
            // Each deeper level adds one more column to the filter. A project gives OFPRJITEM, a
            // unit adds OFDEP and a section adds CTNUM. A @PRJSORT node matches every PRJSORT that
            // starts with its value, so "0102" also takes "010203". A @TEMPLET node matches
            // PRJSORT exactly and compares SCPT with the node's ID rather than its Value.
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + EscapeLiteral(sl.Value) + "'";
                strDataWhere = " DATAID in ( select id from BIZ_CDR_PRJDATA where OFPRJITEM = '" + EscapeLiteral(sl.Value) + "')";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "'";
                strDataWhere = " DATAID in ( select id from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "')";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
                strDataWhere = " DATAID in ( select id  from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "')";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT like  '" + EscapeLiteral(sl.Value) + "%'";
                strDataWhere = " DATAID in ( select id  from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT like  '" + EscapeLiteral(sl.Value) + "%')";
            }
            else if (sl.TypeFlag == "@TEMPLET")//当前节点
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT = '" + PRJSORT + "' and SCPT = '" + EscapeLiteral(sl.ID) + "'";
                strDataWhere = " DATAID in ( select id  from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT = '" + PRJSORT + "' and SCPT = '" + EscapeLiteral(sl.ID) + "')";
            }
            else
            {
                // Any other flag gets the ID condition for the records and 1=1 for strDataWhere.
                tp.Condition = "ID<>''";
                strDataWhere = "1=1";
            }
            // This test runs after the chain. A @TOPNODE first falls into the else branch, then
            // ends here with 1=1 for both strings, which selects every record.
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
                strDataWhere = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJDATA", tp);
            #endregion
            // The handlers stay attached even if the user cancels; in that case the UpDownLoaderUI
            // is dropped without being shown.
            FormDown fd = new FormDown("UpLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "数据上传", ref blnOut);
            if (!blnOut)
                return;
            upDown.UpLoad(Tables, blnRedo);
            upDown.Text = "数据上传";
            upDown.Show();
        }

        /// <summary>
        /// Records rows that failed to transfer. It first maps e.Action to the caption kept in the
        /// shared action field. It counts only when e.Data is present, its first table has a
        /// PRJMODE column and the table name is BIZ_CDR_PRJDATA in any letter case; any other event
        /// changes only action.
        /// </summary>
        private void Data_upDown_TransferError(object sender, TransferArgs e)
        {

            // The checks are independent ifs, so 从文件上传 matches twice: the first check sets 上传 and
            // the last one overwrites it, leaving action as 从文件上传. An action outside these five
            // leaves the previous caption unchanged.
            if (e.Action == UpDownType.上传 || e.Action == UpDownType.从文件上传)
            {
                action = "上传";

            }
            if (e.Action == UpDownType.下载)
            {
                action = "下载";


            }
            if (e.Action == UpDownType.导出)
            {
                action = "导出";
            }
            if (e.Action == UpDownType.导入)
            {
                action = "导入";
            }
            if (e.Action == UpDownType.从文件上传)
            {
                action = "从文件上传";
            }
            if (e.Data == null)
                return;
            if (!e.Data.Tables[0].Columns.Contains("PRJMODE"))
            { return; }
            if (e.TableName.ToUpper() != "BIZ_CDR_PRJDATA")
            { return; }

            // err is created on the first failure and set back to null by the finish handler, so a
            // null err means no failure has been counted since the last report.
            if (err == null)
                err = new Dictionary<string, int>();
            // Adds one count per row, keyed by the PRJMODE text. Rows with PRJMODE a, a, b give
            // {a: 2, b: 1}, and later batches in the same run add to these totals.
            for (int i = 0; i < e.Data.Tables[0].Rows.Count; i++)
            {
                string PRJMODEID = e.Data.Tables[0].Rows[i]["PRJMODE"].ToString();
                if (!err.ContainsKey(PRJMODEID))
                    err.Add(PRJMODEID, 1);
                else
                {
                    int num = err[PRJMODEID];
                    num++;
                    err[PRJMODEID] = num;
                }
            }
        }

        /// <summary>
        /// suc holds the counts per PRJMODE of rows reported by TransferAfterExcute, and err holds
        /// the same for TransferError. Both are shared by every UpDownLoaderUI that wires these
        /// handlers to this instance, and they are cleared only in Data_upDown_TransferFinished.
        /// </summary>
        private Dictionary<string, int> suc;
        private Dictionary<string, int> err;
        /// <summary>
        /// Counts rows that transferred, by the same rules as Data_upDown_TransferError but into
        /// suc. The action mapping is repeated here so the caption is set even in a run with no
        /// errors.
        /// </summary>
        private void Data_upDown_TransferAfterExcute(object sender, TransferArgs e)
        {
            if (e.Action == UpDownType.上传 || e.Action == UpDownType.从文件上传)
            {
                action = "上传";

            }
            if (e.Action == UpDownType.下载)
            {
                action = "下载";


            }
            if (e.Action == UpDownType.导出)
            {
                action = "导出";
            }
            if (e.Action == UpDownType.导入)
            {
                action = "导入";
            }
            if (e.Action == UpDownType.从文件上传)
            {
                action = "从文件上传";
            }
            if (e.Data == null)
                return;
            if (!e.Data.Tables[0].Columns.Contains("PRJMODE"))
            { return; }
            if (e.TableName.ToUpper() != "BIZ_CDR_PRJDATA")
            { return; }

            if (suc == null)
                suc = new Dictionary<string, int>();
            for (int i = 0; i < e.Data.Tables[0].Rows.Count; i++)
            {
                string PRJMODEID = e.Data.Tables[0].Rows[i]["PRJMODE"].ToString();
                if (!suc.ContainsKey(PRJMODEID))
                    suc.Add(PRJMODEID, 1);
                else
                {
                    int num = suc[PRJMODEID];
                    num++;
                    suc[PRJMODEID] = num;
                }
            }
        }
        string DataLogStr = "";
        /// <summary>
        /// Caption of the last transfer type seen by either counting handler. The finish handler
        /// writes it into every line of the report and into its header.
        /// </summary>
        string action = "";
        /// <summary>
        /// Turns the counts into a report, appends it to TransferLogs.txt in the log folder under
        /// LocalStartPath and shows it in FormUpdateFile. It returns at once when neither
        /// dictionary exists, so a run that moved no BIZ_CDR_PRJDATA rows with a PRJMODE column
        /// writes no log.
        /// </summary>
        private void Data_upDown_TransferFinished(object sender, TransferArgs e)
        {
            if (suc == null && err == null)
                return;
            string dir = ClientLoginInfo.LocalStartPath + @"\log\" + "TransferLogs.txt";
            string strMessage = "";
            if (suc != null)
            {

                // The keys are copied to an array before the loop. Each id is then looked up in
                // BIZ_CDR_PRJMODE so the report shows the mode text instead of the raw id.
                string[] idArray = new string[suc.Count];
                suc.Keys.CopyTo(idArray, 0);
                for (int i = 0; i < idArray.Length; i++)
                {
                    string id = idArray[i];
                    string texpername = id;
                    try
                    {
                        // Single quotes in the id are doubled, as EscapeLiteral does. If the
                        // lookup throws or returns null, the raw id stays as the name, and the
                        // empty catch keeps one failed lookup from stopping the report.
                        object expername = Cyroto.Client.DACClient.ExcuteScalar(
                            "select mode from BIZ_CDR_PRJMODE where id = '" + id.Replace("'", "''") + "'");
                        if (expername != null)
                        {
                            texpername = expername.ToString();
                        }
                    }
                    catch { }
                    // One line is written per mode. For example, mode text X with 3 rows during an
                    // upload gives 试验:“X”成功上传：3个.
                    strMessage += "试验:“" + texpername + "”成功" + action + "：" + suc[id].ToString() + "个\r\n";

                }
            }
            if (err != null)
            {
                string[] idArray = new string[err.Count];
                err.Keys.CopyTo(idArray, 0);
                for (int i = 0; i < idArray.Length; i++)
                {
                    string id = idArray[i];
                    string texpername = id;
                    object expername = Cyroto.Client.DACClient.ExcuteScalar(
                        "select mode from BIZ_CDR_PRJMODE where id = '" + id.Replace("'", "''") + "'");
                    if (expername != null)
                    {
                        texpername = expername.ToString();
                    }
                    // Failed rows use the same line format, with 失败 in place of 成功.
                    strMessage += "试验:“" + texpername + "”失败" + action + "：" + err[id].ToString() + "个\r\n";

                }
            }
            // The closing note goes after both lists. The header added next carries the current
            // time and the action, framed by dashed lines.
            strMessage += "注意：如果试验名称不能正确显示（比如显示乱码或者编码），那您需要上传或者下载模板。\r\n";
            strMessage = "\r\n-------------" + System.DateTime.Now.ToString() + "----" + action + "-------------\r\n\r\n" + strMessage + "\r\n---------------------------------------------------------------------------\r\n\r\n";
            // The report is appended as UTF-8, so earlier reports stay in the file. The dialog is
            // modal, and the counts are reset only after it closes.
            FileIO.AppendFile(strMessage, "utf-8", dir);
            FormUpdateFile fuf = new FormUpdateFile(strMessage);
            fuf.ShowDialog();
            // Clearing both dictionaries starts the next run from zero; otherwise counts from this
            // run would appear again in the next report.
            suc = null;
            err = null;
        }

        /// <summary>
        /// Downloads records through the separate DataDownload.exe program instead of
        /// UpDownLoaderUI. It builds the same node filter as ManyLiftUpTable for the records
        /// (strWhere) and a matching DATAID sub-select (strDataWhere), then passes both on the
        /// command line. No AskMethod dialog is shown and no counts are kept.
        /// </summary>
        public virtual void ManyLiftDownTable(TreeNode tn)
        {
            Selection sl = tn.Tag as Selection;
            string OFPRJITEM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJ"));
            string OFDEP = EscapeLiteral(BizCommon.GetNodeCode(tn, "@DEP"));
            string OFCTNUM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PCT"));
            string PRJSORT = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJSORT"));
            string strWhere = "";
            string strDataWhere = "";
            if (sl.TypeFlag == "@PRJ")//工程
            {
                strWhere = "OFPRJITEM = '" + EscapeLiteral(sl.Value) + "'";
                // strDataWhere limits a DATAID column to the ids of the records that strWhere
                // matches at the same level.
                strDataWhere = " DATAID in ( select id from BIZ_CDR_PRJDATA where OFPRJITEM = '" + EscapeLiteral(sl.Value) + "')";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "'";
                strDataWhere = " DATAID in ( select id from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "')";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
                strDataWhere = " DATAID in ( select id  from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "')";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT like  '" + EscapeLiteral(sl.Value) + "%'";
                strDataWhere = " DATAID in ( select id  from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT like  '" + EscapeLiteral(sl.Value) + "%')";
            }
            else if (sl.TypeFlag == "@TEMPLET")//当前节点
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT = '" + PRJSORT + "' and SCPT = '" + EscapeLiteral(sl.ID) + "'";
                strDataWhere = " DATAID in ( select id  from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT = '" + PRJSORT + "' and SCPT = '" + EscapeLiteral(sl.ID) + "')";
            }
            else
            {
                strWhere = "ID<>''";
                strDataWhere = "1=1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                strWhere = "1=1";
                strDataWhere = "1=1";
            }
            try
            {
                ToolTipUtility.ShowTip("正在启动程序...");
                string strProcessPath = System.IO.Path.Combine(Application.StartupPath, "DataDownload.exe");
                ProcessStartInfo start = new ProcessStartInfo();
                start.FileName = strProcessPath;
                // Each clause is encoded as UTF-8 and then as Base64. Base64 text has no spaces or
                // quotes, so the two clauses always travel as exactly two space-separated
                // arguments, whatever they contain. For example, the clause 1=1 becomes MT0x.
                byte[] bytes = Encoding.UTF8.GetBytes(strWhere);
                string strWhereEncode = Convert.ToBase64String(bytes);
                bytes = Encoding.UTF8.GetBytes(strDataWhere);
                string strDataEncode = Convert.ToBase64String(bytes);
                start.Arguments = strWhereEncode + " " + strDataEncode;
                // The child process runs with LocalStartPath as its working directory and with
                // UseShellExecute false, so FileName has to be the full path built from
                // Application.StartupPath.
                start.WorkingDirectory = ClientLoginInfo.LocalStartPath;
                start.UseShellExecute = false;
                Process.Start(start);
                //先让需要等待一下的程序运行了，否则关闭了就看不到提示信息。
                System.Threading.Thread.Sleep(3000);
                ToolTipUtility.CloseTip();
            }
            catch
            {
                // A failure to start, such as a missing program file, only closes the tip; no
                // message reaches the user.
                ToolTipUtility.CloseTip();
            }
        }
        //结构上传
        public virtual void LiftStructUpTable(TreeNode tn)
        {
            // Uploads the project structure for the chosen node. Five tables have their own rule
            // for each node level, and BIZ_CDR_ORGINFO and BIZ_MSP_SUBSCT are sent whole. A
            // condition of 1<>1 matches no row, so a table that does not apply at the node's level
            // is sent empty; @TOPNODE overrides every rule with 1=1.
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            Selection sl = tn.Tag as Selection;
            string OFPRJITEM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJ"));
            string OFDEP = EscapeLiteral(BizCommon.GetNodeCode(tn, "@DEP"));
            string OFCTNUM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PCT"));
            string PRJSORT = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJSORT"));
            List<string> _longdatacolumns = new List<string>();
            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            // The project row itself is selected only from a @PRJ node, by CODE. From a unit or
            // section node, no BIZ_CDR_PRJITEM row is uploaded.
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "CODE = '" + EscapeLiteral(sl.Value) + "'";

            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_ORGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            // BIZ_CDR_CTDEP names its keys OFPRJ and ATDEP. The level values come from the escaped
            // ancestor codes, except at a section node, which uses its own value. Nodes below
            // section level match nothing here.
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "' and ATDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "' and ATDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTDEP", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_MSP_SUBSCT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ")//工程
            {
                // BIZ_CDS_PRJSORT uses the same level chain as the records, but at a @PRJSORT node
                // it matches CODE, not PRJSORT, against the node's prefix.
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'and CODE like '" + EscapeLiteral(sl.Value) + "%'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDS_PRJSORT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            // BIZ_CDR_CTITEM is filtered without project or unit. A project or unit node takes the
            // whole table, a section node filters by CTNUM only, a @PRJSORT node filters by
            // PRJSORT prefix, and a @TEMPLET node selects nothing.
            if (sl.TypeFlag == "@PRJ" || sl.TypeFlag == "@DEP")//工程
            {
                tp.Condition = "ID<>''";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "CTNUM = '" + OFCTNUM + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "PRJSORT like  '" + PRJSORT + "%'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            // TREETAGERS is the long-data column of BIZ_CDR_PRJMODEUSE. This is the only table in
            // the set that also applies at @TEMPLET nodes, where CODE is matched against the
            // node's value.
            _longdatacolumns.Add("TREETAGERS");
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'and PRJSORT like  '" + PRJSORT + "%'";
            }
            else if (sl.TypeFlag == "@TEMPLET")//当前节点
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'and PRJSORT = '" + PRJSORT + "' and CODE = '" + EscapeLiteral(sl.Value) + "'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODEUSE", tp);
            #endregion
            FormDown fd = new FormDown("UpLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "结构上传", ref blnOut);
            if (!blnOut)
                return;
            // The trimming handler is attached only after the user confirms, and before UpLoad is
            // called.
            upDown.TransferBeforeExcute += new TransferHandler(upDown_TransferBeforeExcute);
            upDown.UpLoad(Tables, blnRedo);
            upDown.Text = "结构上传";
            upDown.Show();
        }

        //结构导出
        public virtual void LiftStructOut(TreeNode tn)
        {
            // Writes the same seven structure tables, with the same level rules as
            // LiftStructUpTable, to a file instead of the server. The same trimming handler is
            // attached before the export.
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            Selection sl = tn.Tag as Selection;
            string OFPRJITEM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJ"));
            string OFDEP = EscapeLiteral(BizCommon.GetNodeCode(tn, "@DEP"));
            string OFCTNUM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PCT"));
            string PRJSORT = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJSORT"));
            List<string> _longdatacolumns = new List<string>();

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "CODE = '" + EscapeLiteral(sl.Value) + "'";

            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_ORGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "' and ATDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "' and ATDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTDEP", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_MSP_SUBSCT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'and CODE like '" + EscapeLiteral(sl.Value) + "%'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDS_PRJSORT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ" || sl.TypeFlag == "@DEP")//工程
            {
                tp.Condition = "ID<>''";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "CTNUM = '" + OFCTNUM + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "PRJSORT like  '" + PRJSORT + "%'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            _longdatacolumns.Add("TREETAGERS");
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'and PRJSORT like  '" + PRJSORT + "%'";
            }
            else if (sl.TypeFlag == "@TEMPLET")//当前节点
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'and PRJSORT = '" + PRJSORT + "' and CODE = '" + EscapeLiteral(sl.Value) + "'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODEUSE", tp);
            #endregion
            FormDown fd = new FormDown("UpLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "结构导出", ref blnOut);
            if (!blnOut)
                return;
            // Only the incremental choice needs a second confirmation; it lets the user back out
            // before anything is written.
            if (!blnRedo)
            {
                DialogResult dr = MessageBoxs.ShowYesNoAskMessage("一旦导出，此次导出的内容，下次增量导出时将不再导出，是否继续？");
                if (dr != DialogResult.Yes)
                    return;
            }
            upDown.TransferBeforeExcute += new TransferHandler(upDown_TransferBeforeExcute);
            // ExportDataToFile receives the inverse of blnRedo for both flags. The incremental
            // option gives true, true; the redo option gives false, false, which is the pair
            // BackUp always passes.
            upDown.ExportDataToFile(Tables, !blnRedo, !blnRedo);
            upDown.Text = "结构导出";
            upDown.Show();
        }

        /// <summary>
        /// Trims leading and trailing blanks from the code and parent-key columns, in place in
        /// e.Data, before the rows are transferred, so " P01 " is sent as "P01". The switch
        /// compares the table name upper-cased and trimmed, and tables it does not list pass
        /// unchanged. Each case assumes the named columns exist in the first table of e.Data; a
        /// missing column throws.
        /// </summary>
        private void upDown_TransferBeforeExcute(object sender, TransferArgs e)
        {
            string strTableName = e.TableName;
            DataSet ds = e.Data;

            switch (strTableName.ToUpper().Trim())
            {
                case "BIZ_CDR_PRJITEM":
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string CODE = ds.Tables[0].Rows[i]["CODE"].ToString();
                        CODE = CODE.Trim();
                        ds.Tables[0].Rows[i]["CODE"] = CODE;
                    }
                    break;
                case "BIZ_CDR_ORGINFO":
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string CODE = ds.Tables[0].Rows[i]["CODE"].ToString();
                        CODE = CODE.Trim();
                        ds.Tables[0].Rows[i]["CODE"] = CODE;
                    }
                    break;
                // For BIZ_CDR_CTDEP all three key columns are trimmed, including the project and
                // unit references that the level filters compare against.
                case "BIZ_CDR_CTDEP":
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string CTNUM = ds.Tables[0].Rows[i]["CTNUM"].ToString().Trim();
                        ds.Tables[0].Rows[i]["CTNUM"] = CTNUM;
                        string ATDEP = ds.Tables[0].Rows[i]["ATDEP"].ToString().Trim();
                        ds.Tables[0].Rows[i]["ATDEP"] = ATDEP;
                        string OFPRJ = ds.Tables[0].Rows[i]["OFPRJ"].ToString().Trim();
                        ds.Tables[0].Rows[i]["OFPRJ"] = OFPRJ;
                    }
                    break;
                case "BIZ_MSP_SUBSCT":
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string CODE = ds.Tables[0].Rows[i]["CODE"].ToString();
                        CODE = CODE.Trim();
                        ds.Tables[0].Rows[i]["CODE"] = CODE;
                        string OFPRJ = ds.Tables[0].Rows[i]["OFPRJ"].ToString();
                        OFPRJ = OFPRJ.Trim();
                        ds.Tables[0].Rows[i]["OFPRJ"] = OFPRJ;
                    }
                    break;
                // BIZ_CDS_PRJSORT has four key columns trimmed, so both its own code and its
                // project, unit and section references are sent without blanks.
                case "BIZ_CDS_PRJSORT":
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string CODE = ds.Tables[0].Rows[i]["CODE"].ToString().Trim();
                        ds.Tables[0].Rows[i]["CODE"] = CODE;
                        string OFPRJITEM = ds.Tables[0].Rows[i]["OFPRJITEM"].ToString().Trim();
                        ds.Tables[0].Rows[i]["OFPRJITEM"] = OFPRJITEM;
                        string OFDEP = ds.Tables[0].Rows[i]["OFDEP"].ToString().Trim();
                        ds.Tables[0].Rows[i]["OFDEP"] = OFDEP;
                        string CTNUM = ds.Tables[0].Rows[i]["CTNUM"].ToString().Trim();
                        ds.Tables[0].Rows[i]["CTNUM"] = CTNUM;
                    }
                    break;
                case "BIZ_CDR_CTITEM":
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string CTNUM = ds.Tables[0].Rows[i]["CTNUM"].ToString().Trim();
                        ds.Tables[0].Rows[i]["CTNUM"] = CTNUM;
                        string PRJSORT = ds.Tables[0].Rows[i]["PRJSORT"].ToString().Trim();
                        ds.Tables[0].Rows[i]["PRJSORT"] = PRJSORT;
                    }
                    break;
                // BIZ_CDR_PRJMODEUSE has its sort and parent keys trimmed, but its CODE is not;
                // that column is left as read.
                case "BIZ_CDR_PRJMODEUSE":
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string PRJSORT = ds.Tables[0].Rows[i]["PRJSORT"].ToString().Trim();
                        ds.Tables[0].Rows[i]["PRJSORT"] = PRJSORT;
                        string OFPRJITEM = ds.Tables[0].Rows[i]["OFPRJITEM"].ToString().Trim();
                        ds.Tables[0].Rows[i]["OFPRJITEM"] = OFPRJITEM;
                        string OFDEP = ds.Tables[0].Rows[i]["OFDEP"].ToString().Trim();
                        ds.Tables[0].Rows[i]["OFDEP"] = OFDEP;
                        string CTNUM = ds.Tables[0].Rows[i]["CTNUM"].ToString().Trim();
                        ds.Tables[0].Rows[i]["CTNUM"] = CTNUM;
                    }
                    break;
            }
        }

        //结构下载
        public virtual void LiftStructDownTable(TreeNode tn)
        {
            // Starts AuthorizationDownload.exe with the arguments false true, shows a tip while it
            // starts and returns after a three-second pause. AuthorityDownload passes true false
            // and AuthAndStruDownload passes true true to the same program.
            try
            {
                ToolTipUtility.ShowTip("正在启动程序...");
                string strProcessPath = System.IO.Path.Combine(Application.StartupPath, "AuthorizationDownload.exe");
                ProcessStartInfo start = new ProcessStartInfo();
                start.FileName = strProcessPath;
                // The two flags are passed as plain text words, separated by a space.
                start.Arguments = "false true";

                start.WorkingDirectory = ClientLoginInfo.LocalStartPath;
                start.UseShellExecute = false;
                Process.Start(start);
                //先让需要等待一下的程序运行了，否则关闭了就看不到提示信息。
                System.Threading.Thread.Sleep(3000);
                ToolTipUtility.CloseTip();
            }
            catch
            {
                ToolTipUtility.CloseTip();
            }
        }
        /// <summary>
        /// Shows fd modally with its title and two radio captions built from strName; for example,
        /// 模板上传 gives 增量模板上传 and 重新模板上传. Any result other than OK sets blnOut to false and returns
        /// false. Otherwise it returns true only when the redo button is checked. blnOut is never
        /// set to true here, which is why callers start it as true.
        /// </summary>
        bool AskMethod(FormDown fd, string strName, ref bool blnOut)
        {
            fd.Text = strName;
            fd.radioButton_Zengliang.Text = "增量" + strName;
            fd.radioButton_Redo.Text = "重新" + strName;
            fd.ShowDialog();
            if (fd.DialogResult != DialogResult.OK)
            {
                blnOut = false;
                return false;
            }
            bool blnRedo = false;
            if (fd.radioButton_Redo.Checked)
            {
                blnRedo = true;
            }
            return blnRedo;
        }
        #endregion
        #region 备份、恢复权限及权限上传、下载

        /// <summary>
        /// Fills Tables with the 28 tables that BackUp exports, all with the ID condition.
        /// EXPRESSION is long data for BIZ_CDR_PRJSHEET, and CONTENT and OUTVIEWDATA are long data
        /// for BIZ_CDR_PRJDATA. The method is virtual so a derived class can change the set. The
        /// dictionary passed in must not already hold any of these names, or Add throws.
        /// </summary>
        protected virtual void BackUp_SetTables(ref Dictionary<string, TableProperty> Tables)
        {
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ASSEMBLYAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_TREEAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ACTIONAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_BIZCONFLICT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROWAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_DEP_BASEINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_DEP_POSITION", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROLES", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_USERS", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROLETYPE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_PSN_BASEINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJITEMS", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_MSP_SUBSCT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_PRG_PARTLIST", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTDEP", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_ORGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDS_PRJSORT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODEUSE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_SETINGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_TC", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_MATERIALNAME", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            _longdatacolumns.Add("EXPRESSION");
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJSHEET", tp);

            // The record table is the only entry here with two long-data columns, the same pair
            // the record uploads use.
            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            _longdatacolumns.Add("CONTENT");
            _longdatacolumns.Add("OUTVIEWDATA");
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJDATA", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_CELLMETHOD", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_CELLSYSMTHD", tp);
            #endregion
        }

        /// <summary>
        /// 备份
        /// </summary>
        public virtual void BackUp()
        {
            // Exports the full table set to a file with no dialog, passing false for both
            // ExportDataToFile flags, the same pair a redo export passes. IntImage is set to 1
            // here and to 2 in Renew.
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            BackUp_SetTables(ref Tables);
            UpDownLoaderUI upDown = new UpDownLoaderUI();

            upDown.ExportDataToFile(Tables, false, false);
            upDown.Text = "数据备份";
            upDown.IntImage = 1;
            upDown.Show();
        }
        /// <summary>
        /// Exports only BIZ_CDR_PRJSHEET, with EXPRESSION as long data, using the same flags as
        /// BackUp.
        /// </summary>
        public void SheetBackUp()
        {
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            _longdatacolumns.Add("EXPRESSION");
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJSHEET", tp);
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            upDown.ExportDataToFile(Tables, false, false);

            upDown.Text = "表单表备份";
            upDown.Show();
        }

        /// <summary>
        /// 恢复
        /// </summary>
        public virtual void Renew()
        {
            // Imports a file through ImportDataFromFile after the usual choice between incremental
            // and redo. A redo asks once more before starting, because the prompt warns that local
            // rows are overwritten whatever their version. Any answer but Yes stops the import.
            FormDown fd = new FormDown("UpLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "恢复", ref blnOut);
            if (!blnOut)
                return;
            if (blnRedo)
            {
                DialogResult dr = MessageBoxs.ShowYesNoAskMessage("一旦强制重新恢复，将不考虑版本，即时您原有的数据比导入的数据还新，也将被覆盖，是否继续？");
                if (dr != DialogResult.Yes)
                    return;
            }
            UpDownLoaderUI upDown = new UpDownLoaderUI();

            upDown.ImportDataFromFile(blnRedo);
            upDown.Text = "数据恢复";
            upDown.IntImage = 2;
            upDown.Show();
        }
        /// <summary>
        /// 权限上传
        /// </summary>
        public void AuthorityUpload()
        {
            // Uploads the first eleven tables of ManyUpTable plus SYS_SIGNLEVER, all whole,
            // passing true with no dialog.
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ASSEMBLYAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_TREEAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ACTIONAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_BIZCONFLICT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROWAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_DEP_BASEINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_DEP_POSITION", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROLES", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_USERS", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROLETYPE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_PSN_BASEINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_SIGNLEVER", tp);
            #endregion

            // This window is named ud, but it is used exactly like upDown elsewhere: the table set
            // is given first, then the caption, then Show.
            UpDownLoaderUI ud = new UpDownLoaderUI();
            ud.UpLoad(Tables, true);

            ud.Text = "权限上传";
            ud.Show();
        }
        /// <summary>
        /// 权限导出
        /// </summary>
        public void AuthorOut()
        {
            #region Tables

            // Writes the same twelve tables as AuthorityUpload to a file, passing false for both
            // ExportDataToFile flags.
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ASSEMBLYAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_TREEAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ACTIONAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_BIZCONFLICT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROWAUTH", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_DEP_BASEINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_DEP_POSITION", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROLES", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_USERS", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_ROLETYPE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_PSN_BASEINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_SIGNLEVER", tp);
            #endregion
            UpDownLoaderUI ud = new UpDownLoaderUI();
            ud.ExportDataToFile(Tables, false, false);
            ud.Text = "权限导出";
            ud.Show();
        }
        /// <summary>
        /// 权限下载
        /// </summary>
        public void AuthorityDownload()
        {
            // Uses the same launch sequence as LiftStructDownTable, with the arguments true false.
            try
            {
                ToolTipUtility.ShowTip("正在启动程序...");
                string strProcessPath = System.IO.Path.Combine(Application.StartupPath, "AuthorizationDownload.exe");
                ProcessStartInfo start = new ProcessStartInfo();
                start.FileName = strProcessPath;
                start.Arguments = "true false";

                start.WorkingDirectory = ClientLoginInfo.LocalStartPath;
                start.UseShellExecute = false;
                Process.Start(start);
                //先让需要等待一下的程序运行了，否则关闭了就看不到提示信息。
                System.Threading.Thread.Sleep(3000);
                ToolTipUtility.CloseTip();
            }
            catch
            {
                ToolTipUtility.CloseTip();
            }
        }

        /// <summary>
        /// Starts the program directly with true true. Unlike the other launchers it shows no tip,
        /// does not pause and has no catch, so an exception from Process.Start reaches the caller.
        /// </summary>
        public void AuthAndStruDownload()
        {
            string strProcessPath = System.IO.Path.Combine(Application.StartupPath, "AuthorizationDownload.exe");
            ProcessStartInfo start = new ProcessStartInfo();
            start.FileName = strProcessPath;
            start.Arguments = "true true";
            start.WorkingDirectory = ClientLoginInfo.LocalStartPath;
            start.UseShellExecute = false;
            Process.Start(start);
        }
        #endregion

        #region 配合比下载、配合比资源上传
        /// <summary>
        /// 配合比资源上传
        /// </summary>
        public void MixResoUpload()
        {
            // Uploads BIZ_CDR_SETINGINFO, BIZ_CDR_TC, BIZ_CDR_MATERIALNAME and SYS_RESOURCES
            // whole, passing true with no dialog.
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();


            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_SETINGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_TC", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_MATERIALNAME", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_RESOURCES", tp);
            #endregion
            UpDownLoaderUI ud = new UpDownLoaderUI();
            ud.UpLoad(Tables, true);
            ud.Text = "配合比资源上传";
            ud.Show();
        }
        /// <summary>
        /// 配合比资源下载
        /// </summary>
        public void MixResoDownload()
        {
            // Downloads the same four tables as MixResoUpload, whole, passing true with no dialog.
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();


            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_SETINGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_TC", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_MATERIALNAME", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_RESOURCES", tp);
            #endregion
            UpDownLoaderUI ud = new UpDownLoaderUI();
            ud.DownLoad(Tables, true);
            ud.Text = "配合比资源下载";
            ud.Show();
        }
        #endregion

        #region 公式的下载、上传

        /// <summary>
        /// 公式下载
        /// </summary>
        public void FormulaDownload()
        {
            // Downloads SYS_CELLMETHOD and SYS_CELLSYSMTHD whole. FormulaUpData uploads the same
            // pair. Neither asks the user first.
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();


            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_CELLMETHOD", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_CELLSYSMTHD", tp);
            #endregion
            UpDownLoaderUI ud = new UpDownLoaderUI();
            ud.DownLoad(Tables, true);
            ud.Text = "公式下载";
            ud.Show();
        }
        /// <summary>
        /// 公式上传
        /// </summary>
        public void FormulaUpData()
        {
            // Upload counterpart of FormulaDownload, with the same two tables and the fixed true
            // flag.
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();


            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_CELLMETHOD", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("SYS_CELLSYSMTHD", tp);
            #endregion
            UpDownLoaderUI ud = new UpDownLoaderUI();
            ud.UpLoad(Tables, true);
            ud.Text = "公式上传";
            ud.Show();
        }
        #endregion

        #region 数据上传下载同步
        /// <summary>
        /// 单条上传
        /// </summary>

        public void OnlyUpdata(string strDataId)
        {
            // Uploads one BIZ_CDR_PRJDATA row by its id. The id is escaped, so an id containing a
            // quote still forms a valid literal. Unlike ManyLiftUpTable, no counting handlers are
            // wired, so no transfer log is written.
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            _longdatacolumns.Add("CONTENT");
            _longdatacolumns.Add("OUTVIEWDATA");
            tp.Condition = "id = '" + EscapeLiteral(strDataId) + "'";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJDATA", tp);
            FormDown fd = new FormDown("UpLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "单条上传", ref blnOut);
            if (!blnOut)
                return;
            upDown.UpLoad(Tables, blnRedo);
            upDown.Text = "单条上传";
            upDown.Show();
        }
        /// <summary>
        /// 文件夹单条或多条上传
        /// </summary>
        public void ManyUpdata(string strPrjId, string strOutId)
        {
            // Uploads the BIZ_CDR_PRJDATA rows that match strPrjId. strPrjId is used unchanged as
            // a complete where-clause, so the caller has to build it and escape any values in it.
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            _longdatacolumns.Add("CONTENT");
            _longdatacolumns.Add("OUTVIEWDATA");
            tp.Condition = strPrjId;
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJDATA", tp);
            #endregion
            FormDown fd = new FormDown("UpLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "数据上传", ref blnOut);
            if (!blnOut)
                return;
            upDown.UpLoad(Tables, blnRedo);

            upDown.Text = "单条或多条上传";
            upDown.Show();
        }

        #endregion

        /// <summary>
        /// 报表模板下载
        /// </summary>
        public void ModeDownLoad(string strMwhereid, string strSwhereId)
        {
            // This overload takes ready where-clauses for BIZ_CDR_PRJMODE and BIZ_CDR_PRJSHEET and
            // downloads them with true and no dialog. Both clauses are used as given.
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            tp.Condition = strMwhereid;
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODE", tp);

            tp = new TableProperty();
            _longdatacolumns.Add("EXPRESSION");
            tp.Condition = strSwhereId;
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJSHEET", tp);
            #endregion
            upDown.DownLoad(Tables, true);
            upDown.Text = "模板下载";
            upDown.Show();
        }
        #region 报表下载和比较
        /// <summary>
        /// Downloads the structure tables, plus BIZ_CDR_PRJMODEUSE and BIZ_CDR_PRJDATA restricted
        /// by mode. strId is one PRJMODE id, and strflag chooses the mode filter. "2" uses a fixed
        /// list of four ids for both tables. For the records, "" and "1" filter by strId, and any
        /// other value adds no mode filter. The structure tables follow the same level rules as
        /// LiftStructUpTable.
        /// </summary>
        public virtual void ReportDownData(TreeNode tn, string strId, string strClass, string strflag)
        {
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            Selection sl = tn.Tag as Selection;
            string OFPRJITEM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJ"));
            string OFDEP = EscapeLiteral(BizCommon.GetNodeCode(tn, "@DEP"));
            string OFCTNUM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PCT"));
            string PRJSORT = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJSORT"));
            List<string> _longdatacolumns = new List<string>();

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "CODE = '" + EscapeLiteral(sl.Value) + "'";

            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_ORGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "' and ATDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "' and ATDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTDEP", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_MSP_SUBSCT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'and CODE like '" + EscapeLiteral(sl.Value) + "%'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDS_PRJSORT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ" || sl.TypeFlag == "@DEP")//工程
            {
                tp.Condition = "ID<>''";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "CTNUM = '" + OFCTNUM + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "PRJSORT like '" + PRJSORT + "%'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            _longdatacolumns.Add("TREETAGERS");
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'and PRJSORT  like  '" + PRJSORT + "%'";
            }
            else if (sl.TypeFlag == "@TEMPLET")//当前节点
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'and PRJSORT = '" + PRJSORT + "' and CODE = '" + EscapeLiteral(sl.Value) + "'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            // For BIZ_CDR_PRJMODEUSE, every strflag other than "2" filters by strId.
            if (strflag == "2")
            {
                string strMode = " ( PRJMODE  = 'ff97e4d6-02f1-4a89-b7c6-698651f0cf9a' or    PRJMODE  = '5098b439-ee3b-4ef3-a452-0e039f458353' or    PRJMODE  = '5bcfea34-48d6-45b7-ba75-d54313ad66f8' or    PRJMODE  = '28e7f274-0d3d-439c-ba8a-4d33bbc46486' )";
                // The mode fragment is appended after the level condition with an and; at a
                // project node, for example, the condition becomes the OFPRJITEM test followed by
                // the four-id test.
                tp.Condition = tp.Condition + "and  " + strMode;

            }
            else
            {
                tp.Condition = tp.Condition + "and PRJMODE = '" + EscapeLiteral(strId) + "'";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODEUSE", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            _longdatacolumns.Add("CONTENT");
            _longdatacolumns.Add("OUTVIEWDATA");
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + EscapeLiteral(sl.Value) + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT like  '" + EscapeLiteral(sl.Value) + "%'";
            }
            else if (sl.TypeFlag == "@TEMPLET")//当前节点
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT = '" + PRJSORT + "' and SCPT = '" + EscapeLiteral(sl.ID) + "'";
            }
            else
            {
                tp.Condition = "ID<>''";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            // These are three independent checks, and only "", "1" and "2" add a mode filter to
            // the record table. With strflag "3", records of every mode under the node are
            // selected, while BIZ_CDR_PRJMODEUSE is still limited to strId.
            if (strflag == string.Empty)
            {
                tp.Condition = tp.Condition + "and PRJMODE = '" + EscapeLiteral(strId) + "'";
            }
            if (strflag == "1")
            {
                tp.Condition = tp.Condition + "and PRJMODE = '" + EscapeLiteral(strId) + "'";
            }
            if (strflag == "2")
            {
                string strMode = " ( PRJMODE  = 'ff97e4d6-02f1-4a89-b7c6-698651f0cf9a' or    PRJMODE  = '5098b439-ee3b-4ef3-a452-0e039f458353' or    PRJMODE  = '5bcfea34-48d6-45b7-ba75-d54313ad66f8' or    PRJMODE  = '28e7f274-0d3d-439c-ba8a-4d33bbc46486' )";
                tp.Condition = tp.Condition + "and  " + strMode;

            }


            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJDATA", tp);

            // Captions are chosen in order and later checks win: strId may select 周报下载 or 月报下载,
            // then strflag "1" or "2" overrides that. If nothing matches, both stay empty and
            // AskMethod labels the two options just 增量 and 重新.
            string strTitleRight = string.Empty;
            string strTitleDown = string.Empty;
            if (strId == "64b3b18b-b7c9-489e-b376-8fc0dfc444de")
            {
                strTitleDown = "周报下载";
                strTitleRight = "周报下载";
            }
            if (strId == "72d8b1c3-950b-43bf-9a69-02e44d84e21e")
            {
                strTitleDown = "月报下载";
                strTitleRight = "月报下载";
            }
            if (strflag == "1")
            {
                strTitleDown = "人员下载";
                strTitleRight = "人员下载";
            }

            if (strflag == "2")
            {
                strTitleDown = "仪器、拌合站、配合比及综合情况下载";
                strTitleRight = "试验室综合";
            }
            #endregion
            // The dialog caption is strTitleRight and the window caption is strTitleDown; the two
            // differ only when strflag is "2".
            FormDown fd = new FormDown("DownLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, strTitleRight, ref blnOut);
            if (!blnOut)
                return;
            upDown.DownLoad(Tables, blnRedo);

            upDown.Text = strTitleDown;
            upDown.Show();
        }
        /// <summary>
        /// 法定报告下载
        /// </summary>
        public virtual void AdmiReportDownData(TreeNode tn, string strMId, string strWId)
        {
            // Downloads structure, mode-use and record tables for two report modes, strMId and
            // strWId; both BIZ_CDR_PRJMODEUSE and BIZ_CDR_PRJDATA end with an or-test that matches
            // either id. The level rules are narrower than in ReportDownData: @PRJSORT and
            // @TEMPLET nodes select nothing from BIZ_CDR_CTITEM or BIZ_CDR_PRJMODEUSE.
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            Selection sl = tn.Tag as Selection;
            string OFPRJITEM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJ"));
            string OFDEP = EscapeLiteral(BizCommon.GetNodeCode(tn, "@DEP"));
            string OFCTNUM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PCT"));
            List<string> _longdatacolumns = new List<string>();

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "CODE = '" + EscapeLiteral(sl.Value) + "'";

            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_ORGINFO", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "' and ATDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJ = '" + OFPRJITEM + "' and ATDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTDEP", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_MSP_SUBSCT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {


            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDS_PRJSORT", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            if (sl.TypeFlag == "@PRJ" || sl.TypeFlag == "@DEP")//工程
            {
                tp.Condition = "ID<>''";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "CTNUM = '" + OFCTNUM + "'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_CTITEM", tp);

            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            _longdatacolumns.Add("TREETAGERS");
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "'";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "'";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "'";
            }
            else
            {
                tp.Condition = "1<>1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
            }

            // The parentheses keep the or inside the mode test; without them, a row of mode strWId
            // would match whatever the level condition says.
            tp.Condition = tp.Condition + "and ( PRJMODE = '" + EscapeLiteral(strMId) + "' or  PRJMODE = '" + EscapeLiteral(strWId) + "' ) ";
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJMODEUSE", tp);

            string strConditionPrjData = string.Empty;

            tp = new TableProperty();
            _longdatacolumns = new List<string>();

            _longdatacolumns.Add("CONTENT");
            _longdatacolumns.Add("OUTVIEWDATA");
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + EscapeLiteral(sl.Value) + "'";
                strConditionPrjData = " DATAID in ( select id from BIZ_CDR_PRJDATA where OFPRJITEM = '" + EscapeLiteral(sl.Value) + "')";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "'";
                strConditionPrjData = " DATAID in ( select id from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "')";

            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
                strConditionPrjData = " DATAID in ( select id  from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "')";

            }
            else
            {
                // Below section level the records are not narrowed by level: the ID condition
                // applies, and only the mode test limits them.
                tp.Condition = "ID<>''";
                strConditionPrjData = "1=1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
                strConditionPrjData = "1=1";
            }


            tp.Condition = tp.Condition + "and ( PRJMODE = '" + EscapeLiteral(strMId) + "' or  PRJMODE = '" + EscapeLiteral(strWId) + "')";
            strConditionPrjData = strConditionPrjData + "and ( PRJMODE = '" + EscapeLiteral(strMId) + "' or  PRJMODE = '" + EscapeLiteral(strWId) + "') ";

            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJDATA", tp);

            #endregion
            FormDown fd = new FormDown("DownLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "报表下载", ref blnOut);
            if (!blnOut)
                return;
            upDown.DownLoad(Tables, blnRedo);
            upDown.Text = "报表下载";
            upDown.Show();
        }

        private void ud_OuterProgressing(object sender, Cyroto.Interfaces.Interfaces.ProgressArgs e)
        {
        }

        private void ud_Progressing(object sender, Cyroto.Interfaces.Interfaces.ProgressArgs e)
        {
        }
        #endregion

        #region 导出导入数据库文件
        /// <summary>
        /// 导出数据库
        /// </summary>
        public virtual void ExportDataToFile(TreeNode tn)
        {
            // Exports the node's records from BIZ_CDR_PRJDATA, and their rows in
            // BIZ_CDR_OUTVIEWDATA, to a file. The counting handlers are wired so a log and summary
            // appear when the export finishes. Unlike the upload, only CONTENT is listed as long
            // data here.
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            upDown.TransferAfterExcute += new TransferHandler(Data_upDown_TransferAfterExcute);
            upDown.TransferFinished += new TransferHandler(Data_upDown_TransferFinished);
            upDown.TransferError += new TransferHandler(Data_upDown_TransferError);
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            #region Tables
            TableProperty tp;
            tp = new TableProperty();
            Selection sl = tn.Tag as Selection;
            string OFPRJITEM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJ"));
            string OFDEP = EscapeLiteral(BizCommon.GetNodeCode(tn, "@DEP"));
            string OFCTNUM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PCT"));
            string PRJSORT = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJSORT"));
            string strDataWhere = string.Empty;

            List<string> _longdatacolumns = new List<string>();
            _longdatacolumns.Add("CONTENT");
            if (sl.TypeFlag == "@PRJ")//工程
            {
                tp.Condition = "OFPRJITEM = '" + EscapeLiteral(sl.Value) + "'";
                strDataWhere = " DATAID in ( select id from BIZ_CDR_PRJDATA where OFPRJITEM = '" + EscapeLiteral(sl.Value) + "')";
            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "'";
                strDataWhere = " DATAID in ( select id from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "')";
            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";
                strDataWhere = " DATAID in ( select id  from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "')";
            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT like  '" + EscapeLiteral(sl.Value) + "%'";
                strDataWhere = " DATAID in ( select id  from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT like  '" + EscapeLiteral(sl.Value) + "%')";
            }
            else if (sl.TypeFlag == "@TEMPLET")//当前节点
            {
                tp.Condition = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT = '" + PRJSORT + "' and SCPT = '" + EscapeLiteral(sl.ID) + "'";
                strDataWhere = " DATAID in ( select id  from BIZ_CDR_PRJDATA where OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT = '" + PRJSORT + "' and SCPT = '" + EscapeLiteral(sl.ID) + "')";
            }
            else
            {
                tp.Condition = "ID<>''";
                strDataWhere = "1=1";
            }
            if (sl.TypeFlag == "@TOPNODE")
            {
                tp.Condition = "1=1";
                strDataWhere = "1=1";
            }
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJDATA", tp);

            // BIZ_CDR_OUTVIEWDATA uses strDataWhere: its DATAID must be one of the record ids
            // selected by the same level filter. A @TOPNODE or an unknown flag gives 1=1, which
            // takes every row.
            tp = new TableProperty();
            _longdatacolumns = new List<string>();
            tp.Condition = strDataWhere;
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_OUTVIEWDATA", tp);
            #endregion

            FormDown fd = new FormDown("UpLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "数据导出", ref blnOut);
            if (!blnOut)
                return;
            // An incremental export must be confirmed, because the prompt says rows exported now
            // are left out of the next incremental export.
            if (!blnRedo)
            {

                DialogResult dr = MessageBoxs.ShowYesNoAskMessage("一旦导出，此次导出的数据，下次增量导出时将不再导出，是否继续？");
                if (dr != DialogResult.Yes)
                    return;
            }
            upDown.ExportDataToFile(Tables, !blnRedo, !blnRedo);
            upDown.Text = "数据导出";
            upDown.Show();
        }
        /// <summary>
        /// 导入数据库
        /// </summary>
        public virtual void UpLoadFromFile()
        {
            // Uploads from a previously exported file, with the same counting handlers and the
            // usual choice. No table set is built here; UpLoadFromFile receives only the redo
            // choice.
            UpDownLoaderUI upDown = new UpDownLoaderUI();
            upDown.TransferAfterExcute += new TransferHandler(Data_upDown_TransferAfterExcute);
            upDown.TransferFinished += new TransferHandler(Data_upDown_TransferFinished);
            upDown.TransferError += new TransferHandler(Data_upDown_TransferError);
            FormDown fd = new FormDown("UpLoad");
            bool blnOut = true;
            bool blnRedo = AskMethod(fd, "数据上传", ref blnOut);
            if (!blnOut)
                return;
            upDown.UpLoadFromFile(blnRedo);
            upDown.Text = "数据上传";
            upDown.Show();
        }

        #endregion
        public virtual void GetServerDataReport(TreeNode tn)
        {
            // Opens TryReport in Total mode with a level filter built like the record filters
            // above. The top node is refused with a warning. An unknown flag gives 1<>1, so the
            // report matches nothing.
            Selection sl = tn.Tag as Selection;
            if (sl.TypeFlag == "@TOPNODE")
            {
                MessageBoxs.ShowWarningMessage("禁止在顶级节点上操作，您可以选中工程节点试试。");
                return;
            }
            #region 判断

            string OFPRJITEM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJ"));
            string OFDEP = EscapeLiteral(BizCommon.GetNodeCode(tn, "@DEP"));
            string OFCTNUM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PCT"));
            string PRJSORT = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJSORT"));

            #endregion

            #region 比较上传
            string strWhere = "";
            if (sl.TypeFlag == "@PRJ")//工程
            {
                strWhere = "OFPRJITEM = '" + EscapeLiteral(sl.Value) + "'";

            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "'";

            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";

            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT like  '" + EscapeLiteral(sl.Value) + "%'";

            }
            else if (sl.TypeFlag == "@TEMPLET")//当前节点
            {
                // At a @TEMPLET node, SCPT is compared with the node's ID and PRJSORT with the
                // escaped ancestor code, as in the record uploads.
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT = '" + PRJSORT + "' and SCPT = '" + EscapeLiteral(sl.ID) + "'";

            }
            else
            {
                strWhere = "1<>1";

            }
            Projects.RailWay.Dialog.TryReport tr = new Cyroto.Projects.RailWay.Dialog.TryReport(strWhere, Cyroto.Projects.RailWay.Dialog.SelectType.Total);
            tr.Show();
            #endregion
        }
        public virtual void CompareWeekReport(TreeNode tn)
        {
            // Opens TryReport in TimeCompare mode, with the same level filter as
            // GetServerDataReport and two date ranges the user can adjust.
            Selection sl = tn.Tag as Selection;
            if (sl.TypeFlag == "@TOPNODE")
            {
                MessageBoxs.ShowWarningMessage("禁止在顶级节点上操作，您可以选中工程节点试试。");
                return;
            }
            #region 判断

            string OFPRJITEM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJ"));
            string OFDEP = EscapeLiteral(BizCommon.GetNodeCode(tn, "@DEP"));
            string OFCTNUM = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PCT"));
            string PRJSORT = EscapeLiteral(BizCommon.GetNodeCode(tn, "@PRJSORT"));

            #endregion

            #region 比较上传
            string strWhere = "";
            if (sl.TypeFlag == "@PRJ")//工程
            {
                strWhere = "OFPRJITEM = '" + EscapeLiteral(sl.Value) + "'";

            }
            else if (sl.TypeFlag == "@DEP")//单位
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + EscapeLiteral(sl.Value) + "'";

            }
            else if (sl.TypeFlag == "@PCT")//标段
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + EscapeLiteral(sl.Value) + "'";

            }
            else if (sl.TypeFlag == "@PRJSORT")//分项/子目
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT like  '" + EscapeLiteral(sl.Value) + "%'";

            }
            else if (sl.TypeFlag == "@TEMPLET")//当前节点
            {
                strWhere = "OFPRJITEM = '" + OFPRJITEM + "' and OFDEP = '" + OFDEP + "' and CTNUM = '" + OFCTNUM + "' and  PRJSORT = '" + PRJSORT + "' and SCPT = '" + EscapeLiteral(sl.ID) + "'";

            }
            else
            {
                strWhere = "1<>1";

            }

            // The defaults are last week and this week, each Monday to Sunday. GetFirstDayOfWeek
            // and GetLastDayOfWeek of the day seven days back give the earlier pair, and the same
            // calls on today give the later pair.
            DateTime T1 = GetFirstDayOfWeek(DateTime.Today.AddDays(-7));
            DateTime T2 = GetLastDayOfWeek(DateTime.Today.AddDays(-7));
            DateTime T3 = GetFirstDayOfWeek(DateTime.Today);
            DateTime T4 = GetLastDayOfWeek(DateTime.Today);
            Projects.RailWay.Dialog.TwoTimeDialog td = new Cyroto.Projects.RailWay.Dialog.TwoTimeDialog();
            td.dateTimePicker_N11.Value = T1;
            td.dateTimePicker_N12.Value = T2;
            td.dateTimePicker_N21.Value = T3;
            td.dateTimePicker_N22.Value = T4;
            // The pickers are read after the dialog closes, whichever way it was closed, so the
            // report always opens with their current values.
            td.ShowDialog();
            // The four dates go to TryReport in picker order: first range start and end, then
            // second range start and end.
            Cyroto.Projects.RailWay.Dialog.TryReport tr = new Cyroto.Projects.RailWay.Dialog.TryReport(strWhere, Cyroto.Projects.RailWay.Dialog.SelectType.TimeCompare, td.dateTimePicker_N11.Value, td.dateTimePicker_N12.Value, td.dateTimePicker_N21.Value, td.dateTimePicker_N22.Value);
            tr.Show();
            #endregion

        }


        /// <summary>
        /// Returns the Monday of the week that contains Date, counting Sunday as the seventh day.
        /// DayOfWeek gives 0 for Sunday, so it is remapped to 7; otherwise a Sunday would move
        /// forward a day. Wednesday gives 3 and daydiff -2, two days back. Sunday gives 7 and
        /// daydiff -6, the Monday before. AddDays keeps the time of day of Date.
        /// </summary>
        public static System.DateTime GetFirstDayOfWeek(System.DateTime Date)
        {
            int weeknow = Convert.ToInt32(Date.DayOfWeek);

            if (weeknow == 0)
            {
                weeknow = 7;
            }

            int daydiff = (-1) * weeknow + 1;
            return Date.AddDays(daydiff);

        }

        /// <summary>
        /// 获取一周的最后一天
        /// 置顶时间DateTime当前时间所在周的周日时间，即周日时间
        /// </summary>
        public static System.DateTime GetLastDayOfWeek(System.DateTime Date)
        {
            // Uses the same Sunday-as-7 mapping as GetFirstDayOfWeek, then moves forward to
            // Sunday. Wednesday 3 gives daydiff 4; Sunday 7 gives 0 and returns Date itself. Every
            // day from Monday to Sunday of one week therefore gives the same result.
            int weeknow = Convert.ToInt32(Date.DayOfWeek);

            if (weeknow == 0)
            {
                weeknow = 7;
            }

            int daydiff = 7 - weeknow;
            return Date.AddDays(daydiff);
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling each quote, so a'b becomes
        /// a''b. Convert.ToString accepts null without throwing. Apply it exactly once per value:
        /// escaping an already escaped string doubles the quotes again.
        /// </summary>
        private static string EscapeLiteral(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}

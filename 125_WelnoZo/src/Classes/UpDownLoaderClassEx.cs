/*
 * Builds filter sets for data transfer and hands them to UpDownLoaderUI, which uploads, downloads,
 * exports to a file or imports from one. A filter set is a dictionary from table name to a
 * TableProperty holding a WHERE-condition text and a list of long-data columns. Conditions come
 * from the Selection on the chosen tree node (its TypeFlag and Code, plus ancestor IDs looked up
 * through clsMain) or from the DataRow on the chosen list item. Every public entry point builds a
 * fresh dictionary, fills it through the SetTables helpers, sets the window caption, starts the
 * transfer and only then shows the window. Any exception along the way is caught and shown as a
 * warning, so no window appears for that action.
 */
using System;
using System.Collections.Generic;
using Cyroto.Service;
using Cyroto.Client;
using System.Windows.Forms;
using System.Data;
using Cyroto.Projects.RailWay.Classes;
namespace WelnoZo.Classes
{
    public class UpDownLoaderClassEx : UpDownLoaderClass
    {
        public UpDownLoaderClassEx()
            : base()
        {

        }

        /// <summary>
        /// Doubles every single quote so a value stays one string inside a quoted SQL literal, e.g.
        /// ab'c becomes ab''c; null passes through and concatenates as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Single-table filter for base-info tables: the top node takes every row through 1=1; any
        /// other node takes rows whose Code starts with the node's code, e.g. Code 0102 gives "Code
        /// like '0102%' " and matches 0102 and 010203. Static so the static UpLoad_BaseInfo and
        /// DownLoad_BaseInfo can use it; a TableName already in Tables makes Add throw, which is
        /// caught and shown.
        /// </summary>
        protected static void SetTables_BaseInfo(Selection Sel, string TableName, ref Dictionary<string, TableProperty> Tables)
        {
            try
            {
                TableProperty Tab = new TableProperty();
                List<string> lars1 = new List<string>();
                Tab.Condition = Sel.TypeFlag == "@TOPNODE" ? "1=1" : "Code like '" + EscapeSql(Sel.Code) + "%' ";
                Tab.LongDataColumns = lars1;
                Tables.Add(TableName, Tab);
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Uploads one base-info table limited by the node's code prefix, with the window titled by
        /// Caption.
        /// </summary>
        public static void UpLoad_BaseInfo(Selection Sel,string TableName, string Caption)
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                SetTables_BaseInfo(Sel, TableName, ref Tables);
                UpDownLoadUI.Text = Caption;
                UpDownLoadUI.UpLoad(Tables, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Uses the same filter as UpLoad_BaseInfo, so both directions cover the same rows.
        /// </summary>
        public static void DownLoad_BaseInfo(Selection Sel, string TableName,string Caption)
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                SetTables_BaseInfo(Sel, TableName, ref Tables);
                UpDownLoadUI.Text = Caption;
                UpDownLoadUI.DownLoad(Tables, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Filter that takes every row whose ID is not empty, with no long-data columns; BackUp
        /// uses it once per structure table, and being virtual a subclass can change that filter.
        /// </summary>
        protected virtual void SetOneTable(string TableName, ref Dictionary<string, TableProperty> Tables)
        {
            try
            {
                TableProperty Tab = new TableProperty();
                List<string> lars1 = new List<string>();
                Tab.Condition = "ID<>''";
                Tab.LongDataColumns = lars1;
                Tables.Add(TableName, Tab);
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Filters project data to the report data under the node and copies the four other tables
        /// whole. The text from GetReportDataIDOfNode follows "SCPT in " directly, so it must
        /// already be a parenthesised list of quoted values.
        /// </summary>
        protected void SetTables_LeftData(TreeNode tn,ref Dictionary<string, TableProperty> Tables)
        {
            try
            {
                TableProperty Tab = new TableProperty();
                List<string> lars1 = new List<string>();
                // CONTENT is declared as a long-data column only for BIZ_CDR_PRJDATA.
                lars1.Add("CONTENT");
                string Selection_Strs = clsMain.GetReportDataIDOfNode(tn);
                // A node with no report-data IDs falls back to every row, not to none.
                if (string.IsNullOrEmpty(Selection_Strs))
                {
                    Tab.Condition = "ID<>''";
                }
                else
                {
                    Tab.Condition = "SCPT in " + Selection_Strs;
                }
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_CDR_PRJDATA", Tab);

                // These tables ignore the node: each takes every row with a non-empty ID.
                Tab = new TableProperty();
                lars1 = new List<string>();
                Tab.Condition = "ID<>''";
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_CDR_OUTVIEWDATA", Tab);

                Tab = new TableProperty();
                lars1 = new List<string>();
                Tab.Condition = "ID<>''";
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_PRG_PLANMAIN", Tab);

                Tab = new TableProperty();
                lars1 = new List<string>();
                Tab.Condition = "ID<>''";
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_PRG_MPLAN", Tab);

                Tab = new TableProperty();
                lars1 = new List<string>();
                Tab.Condition = "ID<>''";
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_PRG_PRG", Tab);
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Same five tables as the tree-node overload, but project data is limited to rows whose
        /// SCPT equals the list item's ID. Item.Tag must be a DataRow or null; any other type
        /// throws InvalidCastException, which is caught and shown.
        /// </summary>
        protected void SetTables_LeftData(ListViewItem Item, ref Dictionary<string, TableProperty> Tables)
        {
            try
            {
                TableProperty Tab = new TableProperty();
                List<string> lars1 = new List<string>();
                lars1.Add("CONTENT");
                DataRow dr = (DataRow)Item.Tag;
                string Selection_Strs = "";
                if (dr != null)
                {
                    // Convert.ToString turns DBNull into an empty string, so a row with no ID
                    // lands in the all-rows branch below.
                    Selection_Strs = EscapeSql(Convert.ToString(dr["ID"]));
                }
                // A null Tag or an empty ID gives every row with a non-empty ID.
                if (string.IsNullOrEmpty(Selection_Strs))
                {
                    Tab.Condition = "ID<>''";
                }
                else
                {
                    Tab.Condition = "SCPT = '" + Selection_Strs + "' ";
                }
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_CDR_PRJDATA", Tab);

                Tab = new TableProperty();
                lars1 = new List<string>();
                Tab.Condition = "ID<>''";
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_CDR_OUTVIEWDATA", Tab);

                Tab = new TableProperty();
                lars1 = new List<string>();
                Tab.Condition = "ID<>''";
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_PRG_PLANMAIN", Tab);

                Tab = new TableProperty();
                lars1 = new List<string>();
                Tab.Condition = "ID<>''";
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_PRG_MPLAN", Tab);

                Tab = new TableProperty();
                lars1 = new List<string>();
                Tab.Condition = "ID<>''";
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_PRG_PRG", Tab);
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// tn.Tag must hold a Selection; a null or different tag throws, the warning is shown and
        /// false is returned, so such a node counts as not being the top.
        /// </summary>
        private bool IsTopNode(TreeNode tn)
        {
            try
            {
                Selection Sel = (Selection)tn.Tag;
                if (Sel.TypeFlag == "@TOPNODE")
                {
                    return true;
                }
                else { return false; }
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); return false; }
        }

        protected void SetTables_LeftStruct(TreeNode tn, ref Dictionary<string, TableProperty> Tables)
        {
            try
            {

                TableProperty Tab = new TableProperty();

                // The as-cast gives null for a tag that is not a Selection; the first Sel.TypeFlag
                // read then throws and the catch below shows it.
                Selection Sel = tn.Tag as Selection;
                // One ancestor ID per level is looked up and escaped up front; each switch branch
                // only uses IDs at or above the node's own level, except the default branches,
                // which also cover any unlisted TypeFlag.
                string PrjID = EscapeSql(clsMain.GetParentIDTo(tn, "@PRJ"));
                string CtID = EscapeSql(clsMain.GetParentIDTo(tn, "@CONTANCT"));
                string SpID = EscapeSql(clsMain.GetParentIDTo(tn, "@SPECIAL"));
                string UtID = EscapeSql(clsMain.GetParentIDTo(tn, "@UNIT"));
                string DeID = EscapeSql(clsMain.GetParentIDTo(tn, "@DEPT"));
                string ItID = EscapeSql(clsMain.GetParentIDTo(tn, "@ITEM"));

                Tab = new TableProperty();
                List<string> lars1 = new List<string>();
                // The top node takes all projects; any other node takes only the project it sits
                // under.
                if (IsTopNode(tn))
                {
                    Tab.Condition = "ID<>'' ";
                }
                else
                {
                    Tab.Condition = "ID='" + PrjID + "' ";
                }
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_RWY_PROJECT", Tab);

                Tab = new TableProperty();
                lars1 = new List<string>();
                // A project node takes all its contracts; a contract node or anything below takes
                // only its own contract row.
                switch (Sel.TypeFlag)
                {
                    case "@TOPNODE":
                        Tab.Condition = "ID<>'' ";
                        break;
                    case "@PRJ":
                        Tab.Condition = "JSXMID='" + PrjID + "' ";
                        break;
                    default:
                        Tab.Condition = "ID='" + CtID + "' ";
                        break;
                }
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_RWY_CONTANCT", Tab);

                // Contract nodes match specials by HTID; project nodes reach them through the
                // contracts of that project.
                Tab = new TableProperty();
                lars1 = new List<string>();
                switch (Sel.TypeFlag)
                {
                    case "@TOPNODE":
                        Tab.Condition = "ID<>'' ";
                        break;
                    case "@PRJ":
                        Tab.Condition = "HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID='" + PrjID + "') ";
                        break;
                    case "@CONTANCT":
                        Tab.Condition = "HTID='" + CtID + "' ";
                        break;
                    default:
                        Tab.Condition = "ID='" + SpID + "' ";
                        break;
                }
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_RWY_SPECIAL", Tab);

                // Unit rows are matched on ZYGCID, with one more level of nesting for each level
                // the node sits above specials.
                Tab = new TableProperty();
                lars1 = new List<string>();
                switch (Sel.TypeFlag)
                {
                    case "@TOPNODE":
                        Tab.Condition = "ID<>'' ";
                        break;
                    case "@PRJ":
                        Tab.Condition = "ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID='" + PrjID + "')) ";
                        break;
                    case "@CONTANCT":
                        Tab.Condition = "ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID='" + CtID + "') ";
                        break;
                    case "@SPECIAL":
                        Tab.Condition = "ZYGCID='" + SpID + "' ";
                        break;
                    default:
                        Tab.Condition = "ID='" + UtID + "' ";
                        break;
                }
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_RWY_UNITPRJ", Tab);

                // Dept rows hang off units through DWGCID; nodes below a dept fall to the default
                // and take only their ancestor dept.
                Tab = new TableProperty();
                lars1 = new List<string>();
                switch (Sel.TypeFlag)
                {
                    case "@TOPNODE":
                        Tab.Condition = "ID<>'' ";
                        break;
                    case "@PRJ":
                        Tab.Condition = "DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID ='" + PrjID + "'))) ";
                        break;
                    case "@CONTANCT":
                        Tab.Condition = "DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID='" + CtID + "')) ";
                        break;
                    case "@SPECIAL":
                        Tab.Condition = "DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID='" + SpID + "') ";
                        break;
                    case "@UNIT":
                        Tab.Condition = "DWGCID='" + UtID + "' ";
                        break;
                    default:
                        Tab.Condition = "ID='" + DeID + "' ";
                        break;
                }
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_RWY_DEPT", Tab);

                // Item rows hang off depts through FBGCID; an item node or an unlisted flag falls
                // to the default and takes one item by ID.
                Tab = new TableProperty();
                lars1 = new List<string>();
                switch (Sel.TypeFlag)
                {
                    case "@TOPNODE":
                        Tab.Condition = "ID<>'' ";
                        break;
                    case "@PRJ":
                        Tab.Condition = "FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID='" + PrjID + "')))) ";
                        break;
                    case "@CONTANCT":
                        Tab.Condition = "FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID='" + CtID + "'))) ";
                        break;
                    case "@SPECIAL":
                        Tab.Condition = "FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID='" + SpID + "')) ";
                        break;
                    case "@UNIT":
                        Tab.Condition = "FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID='" + UtID + "') ";
                        break;
                    case "@DEPT":
                        Tab.Condition = "FBGCID='" + DeID + "' ";
                        break;
                    default:
                        Tab.Condition = "ID='" + ItID + "' ";
                        break;
                }
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_RWY_ITEM", Tab);

                // Used-report rows are matched on PrjSort, which may point at a node of any level,
                // so each case ORs one subquery per level from item up to the selected level plus
                // the selected ID itself. Example for @CONTANCT with CtID C1: PrjSort is an item,
                // dept, unit or special under C1, or equals C1.
                Tab = new TableProperty();
                lars1 = new List<string>();
                switch (Sel.TypeFlag)
                {
                    case "@TOPNODE":
                        Tab.Condition = "ID<>'' ";
                        break;
                    case "@PRJ":
                        Tab.Condition = "PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='"
                        + PrjID + "' ))))))" //包括分部以下
                        + " or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='"
                        + PrjID + "' )))))" //包括单位工程以下
                        + " or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='"
                        + PrjID + "' ))))" //包括专业工程以下
                        + " or PrjSort in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='"
                        + PrjID + "' )))" //包括合同以下
                        + " or PrjSort in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='"
                        + PrjID + "' ))" //包括建设项目
                        + " or PrjSort ='" + PrjID + "' \r\n";  //包括建设项目以下
                        break;
                    case "@CONTANCT":
                        Tab.Condition = "PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='"
                        + CtID + "' )))))" //包括分部以下
                        + " or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='"
                        + CtID + "' ))))" //包括单位工程以下
                        + " or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='"
                        + CtID + "' )))" //包括专业工程以下
                        + " or PrjSort in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='"
                        + CtID + "' ))" //包括合同以下
                        + " or PrjSort ='" + CtID + "' \r\n";
                        break;
                    case "@SPECIAL":
                        Tab.Condition = "PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where ID='"
                        + SpID + "' ))))" //包括分部以下
                        + " or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where ID='"
                        + SpID + "' )))" //包括单位工程以下
                        + " or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where ID='"
                        + SpID + "' ))" //包括专业工程以下
                        + " or PrjSort ='" + SpID + "' \r\n";
                        break;
                    // Unit nodes match by equality: the unit row's ID, and PrjSort itself, must
                    // equal UtID.
                    case "@UNIT":
                        Tab.Condition = "PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ID='"
                        + UtID + "' )))" //包括分部以下
                        + " or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ID='"
                        + UtID + "' ))" //包括单位工程以下
                        + " or PrjSort ='" + UtID + "' \r\n";
                        break;
                    // A dept node takes its own items plus rows pointing straight at the dept.
                    case "@DEPT":
                        Tab.Condition = "PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where ID='"
                        + DeID + "' ))" //包括分项以下
                        + " or PrjSort ='" + DeID + "' \r\n";
                        break;
                    // An item node takes only rows whose PrjSort is that item, through a subquery
                    // on BIZ_RWY_ITEM.
                    case "@ITEM":
                        Tab.Condition = "PrjSort in (Select ID from BIZ_RWY_ITEM where ID='"
                        + ItID + "' ) \r\n";  //包括分项以下
                        break;
                    default:
                        Tab.Condition = "ID='" + ItID + "' ";
                        break;
                }
                Tab.LongDataColumns = lars1;
                Tables.Add("BIZ_RWY_PROJECT_USEDREPORT", Tab);

            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Fills the structure tables from the node first, then builds a used-report entry from the
        /// list item's DataRow: equal ID when one is present, every row with a non-empty ID when
        /// the Tag is null or the ID is empty. Item.Tag must be a DataRow or null.
        /// </summary>
        protected void SetTables_LeftStruct(TreeNode tn,ListViewItem Item, ref Dictionary<string, TableProperty> Tables)
        {
            try
            {

                TableProperty Tab = new TableProperty();
                SetTables_LeftStruct(tn, ref Tables);

                Tab = new TableProperty();
                List<string> lars1 = new List<string>();
                DataRow dr = (DataRow)Item.Tag;
                string Selection_Strs = "";
                if (dr != null)
                {
                    Selection_Strs = EscapeSql(Convert.ToString(dr["ID"]));
                }
                if (string.IsNullOrEmpty(Selection_Strs))
                {
                    Tab.Condition = "ID<>'' ";
                }
                else
                {
                    Tab.Condition = "ID='" + Selection_Strs + "' ";
                }
                Tab.LongDataColumns = lars1;
                Tables["BIZ_RWY_PROJECT_USEDREPORT"] = Tab;
                
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Uploads project data for one list entry, using the list-item filter.
        /// </summary>
        public void ManyLiftUpTable(ListViewItem Item)
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                SetTables_LeftData(Item, ref Tables);
                UpDownLoadUI.Text = "工程数据上传";
                UpDownLoadUI.UpLoad(Tables, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Download counterpart of the list-item upload; it shares the same filter, so both
        /// directions cover the same project-data rows.
        /// </summary>
        public void ManyLiftDownTable(ListViewItem Item)
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                TableProperty Tab = new TableProperty();
                SetTables_LeftData(Item, ref Tables);
                UpDownLoadUI.Text = "工程数据下载";
                UpDownLoadUI.DownLoad(Tables, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Uploads the node's structure together with the list entry's used-report row.
        /// </summary>
        public void LiftStructUpTable(TreeNode tn,ListViewItem Item)
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                SetTables_LeftStruct(tn, Item, ref Tables);
                UpDownLoadUI.Text = "工程结构上传";
                UpDownLoadUI.UpLoad(Tables, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }
        /// <summary>
        /// Downloads the node's structure together with the list entry's used-report row.
        /// </summary>
        public void LiftStructDownTable(TreeNode tn, ListViewItem Item)
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                SetTables_LeftStruct(tn, Item, ref Tables);
                UpDownLoadUI.Text = "工程结构下载";
                UpDownLoadUI.DownLoad(Tables, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Overrides the base entry point, so calls made through UpDownLoaderClass get the
        /// node-based project-data filter built here.
        /// </summary>
        public override void ManyLiftUpTable(TreeNode tn)
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                SetTables_LeftData(tn, ref Tables);
                UpDownLoadUI.Text = "工程数据上传";
                UpDownLoadUI.UpLoad(Tables, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Download counterpart of the tree-node project-data upload, built from the same
        /// SetTables_LeftData filter.
        /// </summary>
        public override void ManyLiftDownTable(TreeNode tn)
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                TableProperty Tab = new TableProperty();
                SetTables_LeftData(tn, ref Tables);
                UpDownLoadUI.Text = "工程数据下载";
                UpDownLoadUI.DownLoad(Tables, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Uploads the whole structure branch at and around the node, as built by
        /// SetTables_LeftStruct.
        /// </summary>
        public override void LiftStructUpTable(TreeNode tn)
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                SetTables_LeftStruct(tn, ref Tables);
                UpDownLoadUI.Text = "工程结构上传";
                UpDownLoadUI.UpLoad(Tables, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }
        /// <summary>
        /// Downloads the same structure branch that LiftStructUpTable uploads.
        /// </summary>
        public override void LiftStructDownTable(TreeNode tn)
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                SetTables_LeftStruct(tn, ref Tables);
                UpDownLoadUI.Text = "工程结构下载";
                UpDownLoadUI.DownLoad(Tables, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }
        /// <summary>
        /// Backup set: the tables added by BackUp_SetTables, then every row with a non-empty ID
        /// from the seven structure tables. If BackUp_SetTables already added one of those names,
        /// Add throws, the warning is shown and no export window appears. The set is exported to a
        /// file before the window is shown.
        /// </summary>
        public override void BackUp()
        {
            try
            {
                Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
                BackUp_SetTables(ref Tables);
                SetOneTable("BIZ_RWY_PROJECT", ref Tables);
                SetOneTable("BIZ_RWY_CONTANCT", ref Tables);
                SetOneTable("BIZ_RWY_SPECIAL", ref Tables);
                SetOneTable("BIZ_RWY_UNITPRJ", ref Tables);
                SetOneTable("BIZ_RWY_DEPT", ref Tables);
                SetOneTable("BIZ_RWY_ITEM", ref Tables);
                SetOneTable("BIZ_RWY_PROJECT_USEDREPORT", ref Tables);
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                UpDownLoadUI.Text = "数据备份";
                UpDownLoadUI.ExportDataToFile(Tables, false, false);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        /// <summary>
        /// Restore builds no table set here; ImportDataFromFile is called with true before the
        /// window is shown.
        /// </summary>
        public override void Renew()
        {
            try
            {
                UpDownLoaderUI UpDownLoadUI = new UpDownLoaderUI();
                UpDownLoadUI.Text = "数据恢复";
                UpDownLoadUI.ImportDataFromFile(true);
                UpDownLoadUI.Show();
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }
    }
}

/*
 * Turns toolbar messages into actions for the plan and progress screen. InvokeMessage first
 * commits pending grid edits and checks the JDGL right on the selected tree node, then dispatches
 * on the message's TypeFlag. The sync handlers all build a map from table name to a TableProperty
 * holding a row filter and a long-column list, pass it to a new UpDownLoaderUI and show that
 * window. The conditional pair builds its filters from codes of the selected tree node, escaped by
 * SqlText; the other handlers move whole tables. VerifyClosing reads the shared Dirty map so
 * unsaved plan or progress entries block closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Cyroto.Auths.Runtime;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;
using Cyroto.Services;

using FarPoint.Excel;
using FarPoint.Win.Spread;
using C1.Win.C1FlexGrid;
using Cyroto.Client.Controls.Tab;
using Cyroto.Service;

namespace Cyroto.Projects.Clients
{
    public partial class PRGManage : Cyroto.Bases.ControlStandard
    {
        /// <summary>
        /// Every command takes the same path: commit edits, check the node right, then match
        /// TypeFlag. Every path returns null, including flags that no branch matches, so a caller
        /// cannot tell a handled command from an ignored one by the result.
        /// </summary>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            // Committing the open cell editors first means a save, print or sync started while a
            // cell is still being edited works with the typed value rather than the previous one.
            Grid_SubPlan.FinishEditing();
            Grid_PRGInput.FinishEditing();
            Grid_CheckInput.FinishEditing();
            // The check is skipped for the first root node and when nothing is selected. A null
            // selection differs from Nodes[0], so the inner null test is what lets it through. For
            // any other node, lacking the JDGL right blocks every command below, whatever its
            // flag.
            if (TreeView_List.SelectedNode != TreeView_List.Nodes[0])
                if(TreeView_List.SelectedNode!=null)
                    if (!AuthCommonRuntime.NodeHaveAuth("JDGL", TreeView_List.SelectedNode))
                    {
                        // The warning and the early return come before the flag is examined, so no
                        // branch below runs for that node.
                        this.ShowWarningMessage("您没有权限在右边树上的当前选中节点上使用该功能");
                        return null;            //某些操作（如增加）需要权限控制；某些操作不需要权限控制（如保存）。
                    }

            if (Message.TypeFlag == "@DEL")
            {
                Del();
                return null;
            }
            else if (Message.TypeFlag == "@OPEN")
            {
                // Toolbar items are only switched off, and only when the plan main tab is active.
                // Nothing in this branch turns them back on, and with another tab selected @OPEN
                // changes nothing.
                if (tab.SelectedItem == TabPage_PlanMain)
                {
                    this.SetToolItemEnable("@ADDPLN", false, false);
                    this.SetToolItemEnable("@DEL", false, false);
                    this.SetToolItemEnable("@SAVE", false, false);
                    this.SetToolItemEnable("@SAVEALL", false, false);
                    this.SetToolItemEnable("@REFRESH", false, false);
                    this.SetToolItemEnable("@PRINTPREVIEW", false, false);
                    this.SetToolItemEnable("@PRINT", false, false);
                    this.SetToolItemEnable("@PRINTALL", false, false);
                    this.SetToolItemEnable("@PRINTSET", false, false);
                    this.SetToolItemEnable("@ALLGOOD", false, false);
                }
                return null;
            }
            else if (Message.TypeFlag == "@ADDPLN")
            {
                AddLan();
                return null;
            }
            else if (Message.TypeFlag == "@SAVEALL")
            {
                CheckSaveAll();
                return null;
            }
            else if (Message.TypeFlag == "@REFRESH")
            {
                Refresh();
                return null;
            }
            else if (Message.TypeFlag == "@SAVE")
            {
                CheckSave();
                return null;
            }
            else if (Message.TypeFlag == "@PRINTPREVIEW")
            {
                PrintPreview();
                return null;
            }
            else if (Message.TypeFlag == "@PRINT")
            {
                Print();
                return null;
            }
            else if (Message.TypeFlag == "@PRINTALL")
            {
                PrintAll();
                return null;
            }
            else if (Message.TypeFlag == "@PRINTSET")
            {
                PrintSet();
                return null;
            }
            else if (Message.TypeFlag == "@BACKUP")
            {
                AllBackup();
                return null;
            }
            else if (Message.TypeFlag == "@RESTORE")
            {
                AllRestore();
                return null;
            }
            ////导出导入初始信息
            else if (Message.TypeFlag == "@BASEDATAOUT")
            {
                // Unlike most branches, the four base-data branches and the last two fall through
                // to the final return instead of returning at once. The result is the same null.
                BaseDataOut();
            }
            else if (Message.TypeFlag == "@BASEDATAIN")
            {
                BaseDataIn();
            }
            else if (Message.TypeFlag == "@BASEDATAUP")
            {
                BaseDataUp();
            }
            else if (Message.TypeFlag == "@BASEDATADOWN")
            {
                BaseDataDown();
            }
            // 按条件上传下载
            else if (Message.TypeFlag == "@LSTUP")
            {
                // This pair filters rows by the selected tree node, while the @DATA handlers
                // further down move whole tables regardless of the selection.
                ConditionDataUp();
                return null;
            }
            else if (Message.TypeFlag == "@LSTDOWN")
            {
                ConditionDataDown();
                return null;
            }
            else if (Message.TypeFlag == "@DATAOUT")
            {
                DataOut();
                return null;
            }
            else if (Message.TypeFlag == "@DATAIN")
            {
                DataIn();
                return null;
            }
            else if (Message.TypeFlag == "@DATAUP")
            {
                DataUp();
                return null;
            }
            else if (Message.TypeFlag == "@DATADOWN")
            {
                DataDown();
                return null;
            }
            else if (Message.TypeFlag == "@DATAUPALL")
            {
                DataUpAll();
                return null;
            }
            else if (Message.TypeFlag == "@DATADOWNALL")
            {
                DataDownAll();
                return null;
            }
            else if (Message.TypeFlag == "@ALLGOOD")
            {
                AllGO();
            }
            else if (Message.TypeFlag == "@OUTEXCEL")
            {
                SaveExcel();
            }

            return null;
        }


        /// <summary>
        /// Asks for a target file, then writes Spread_Report to it with its custom column headers,
        /// using the SaveAsFiltered flag. Cancelling the dialog writes nothing. Any exception from
        /// the dialog or the save is caught and shown to the user as a warning, so a failed save
        /// is reported.
        /// </summary>
        public virtual void SaveExcel()
        {
            try
            {
                SaveFileDialog Sfile = new SaveFileDialog();
                ExcelWarningList NewFile = new ExcelWarningList();
                string File;

                try
                {
                    //先来上保存对话框
                    Sfile.Filter = "Excel文件(*.XLS)|*.xls";
                    if (Sfile.ShowDialog() == DialogResult.OK)
                    {
                        File = Sfile.FileName;
                        Spread_Report.SaveExcel(File, ExcelSaveFlags.SaveCustomColumnHeaders | ExcelSaveFlags.SaveAsFiltered, NewFile);
                    }
                }
                catch (Exception ex)
                {
                    this.ShowWarningMessage("保存Excel文件失败：" + ex.Message);
                }
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Returning false keeps the screen open. Plan detail is checked before progress detail. If
        /// plan detail is dirty, the method warns and returns at once, so at most one warning
        /// appears per close attempt. A key missing from Dirty counts as clean, so a grid that was
        /// never edited does not block closing.
        /// </summary>
        public override bool VerifyClosing()
        {
            // Each key is read only after ContainsKey succeeds, so a key that was never set cannot
            // raise KeyNotFoundException.
            if (Dirty.ContainsKey("PLANSUB"))
            {
                bool isDirty = Dirty["PLANSUB"];
                if (isDirty)
                    this.ShowWarningMessage("你录入了计划明细数据，建议您保存后再退出。");
                if (isDirty)
                    return false;
            }
            if (Dirty.ContainsKey("PRGINPUT"))
            {
                bool isDirty = Dirty["PRGINPUT"];
                if (isDirty)
                    this.ShowWarningMessage("你录入了进度明细数据，建议您保存后再退出。");
                // Here the result follows the flag directly: dirty progress entries keep the
                // screen open, clean ones let it close.
                return !isDirty;
            }

            return true;
        }

        /// <summary>
        /// Doubles every single quote so a code can sit inside a quoted SQL literal. For example, a
        /// code P'1 becomes P''1, and the filter reads OFPRJ = 'P''1' instead of ending the literal
        /// early. A null code is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 上传与下载----按条件上传下载
        /// <summary>
        /// 上传本地
        /// </summary>
        private void ConditionDataUp()
        {

            // Uploads plan main, plan and progress rows limited to the selected node. The node's
            // Tag decides the scope. The project, contract and list codes are read from the node
            // through GetNodeCode with the matching flag and escaped before being spliced into the
            // filters.
            if (TreeView_List.SelectedNode == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选中特定节点上传！");
                return;
            }
            // The four TypeFlag values are distinct strings, so at most one branch per table
            // assigns a condition. A node with any other flag leaves every condition unassigned.
            Selection SelType = TreeView_List.SelectedNode.Tag as Selection;
            string PrjCode = SqlText(BizCommon.GetNodeCode(TreeView_List.SelectedNode, "@PRJ"));
            string CTCode = SqlText(BizCommon.GetNodeCode(TreeView_List.SelectedNode, "@PCT"));
            string LstCode = SqlText(BizCommon.GetNodeCode(TreeView_List.SelectedNode, "@LST"));
            // Each table gets its own TableProperty and list because the dictionary stores
            // references. Reusing one object would leave every table with the last table's
            // condition. Add throws on a repeated key, so each table name may appear only once.
            Dictionary<string, TableProperty> Tps = new Dictionary<string, TableProperty>();
            TableProperty Tp = new TableProperty();
            List<string> LongColumns = new List<string>();
            // At the top node the filter matches any row whose ID differs from the empty string.
            // In effect this selects the whole table rather than one node's rows.
            if (SelType.TypeFlag == "@TOPNODE")
            {
                Tp.Condition = "ID<>''";
            }
            if (SelType.TypeFlag == "@PRJ")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "'";
            }
            if (SelType.TypeFlag == "@PCT")
            {
                // The plan main table names its contract column OFCONT, while the other two tables
                // use OFCT. This table also has no @LST case, so a list node leaves its condition
                // unassigned.
                Tp.Condition = "OFPRJ = '" + PrjCode + "' AND OFCONT = '" + CTCode + "'";
            }
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PLANMAIN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            if (SelType.TypeFlag == "@TOPNODE")
            {
                Tp.Condition = "ID<>''";
            }
            if (SelType.TypeFlag == "@PRJ")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "'";
            }
            if (SelType.TypeFlag == "@PCT")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "' AND OFCT = '" + CTCode + "'";
            }
            if (SelType.TypeFlag == "@LST")
            {
                // The list code is matched as a prefix. With LstCode 01, OFSUBCT values 01, 0103
                // and 01A all match, so a list node also takes rows whose sub-item codes start
                // with its own.
                Tp.Condition = "OFPRJ = '" + PrjCode + "' AND OFCT = '" + CTCode + "' AND OFSUBCT LIKE '" + LstCode + "%'";
            }
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_MPLAN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            if (SelType.TypeFlag == "@TOPNODE")
            {
                Tp.Condition = "ID<>''";
            }
            if (SelType.TypeFlag == "@PRJ")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "'";
            }
            if (SelType.TypeFlag == "@PCT")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "' AND OFCT = '" + CTCode + "'";
            }
            if (SelType.TypeFlag == "@LST")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "' AND OFCT = '" + CTCode + "' AND OFSUBCT LIKE '" + LstCode + "%'";
            }
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PRG", Tp);
            // The loader receives the complete map before it is shown. Show is non-modal, so this
            // method returns while the transfer window stays open. The second argument is false
            // here and true in DataUpAll.
            UpDownLoaderUI fm = new UpDownLoaderUI();
            fm.UpLoad(Tps,false);
            fm.Show();
        }

        /// <summary>
        /// 下载远端
        /// </summary>
        private void ConditionDataDown()
        {
            // Mirrors ConditionDataUp with the same three tables and the same node-derived
            // filters, but hands the map to DownLoad. The two methods must stay in step so that
            // upload and download cover the same rows for a given node.
            if (TreeView_List.SelectedNode == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选中特定节点上传！");
                return;
            }
            Selection SelType = TreeView_List.SelectedNode.Tag as Selection;
            string PrjCode = SqlText(BizCommon.GetNodeCode(TreeView_List.SelectedNode, "@PRJ"));
            string CTCode = SqlText(BizCommon.GetNodeCode(TreeView_List.SelectedNode, "@PCT"));
            string LstCode = SqlText(BizCommon.GetNodeCode(TreeView_List.SelectedNode, "@LST"));
            Dictionary<string, TableProperty> Tps = new Dictionary<string, TableProperty>();
            TableProperty Tp = new TableProperty();
            List<string> LongColumns = new List<string>();
            if (SelType.TypeFlag == "@TOPNODE")
            {
                Tp.Condition = "ID<>''";
            }
            if (SelType.TypeFlag == "@PRJ")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "'";
            }
            if (SelType.TypeFlag == "@PCT")
            {
                // As in the upload path, plan main filters on OFCONT and has no @LST case.
                Tp.Condition = "OFPRJ = '" + PrjCode + "' AND OFCONT = '" + CTCode + "'";
            }
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PLANMAIN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            if (SelType.TypeFlag == "@TOPNODE")
            {
                Tp.Condition = "ID<>''";
            }
            if (SelType.TypeFlag == "@PRJ")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "'";
            }
            if (SelType.TypeFlag == "@PCT")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "' AND OFCT = '" + CTCode + "'";
            }
            if (SelType.TypeFlag == "@LST")
            {
                // The same prefix match as the upload path: LstCode 01 also pulls rows with
                // OFSUBCT 0102.
                Tp.Condition = "OFPRJ = '" + PrjCode + "' AND OFCT = '" + CTCode + "' AND OFSUBCT LIKE '" + LstCode + "%'";
            }
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_MPLAN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            if (SelType.TypeFlag == "@TOPNODE")
            {
                Tp.Condition = "ID<>''";
            }
            if (SelType.TypeFlag == "@PRJ")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "'";
            }
            if (SelType.TypeFlag == "@PCT")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "' AND OFCT = '" + CTCode + "'";
            }
            if (SelType.TypeFlag == "@LST")
            {
                Tp.Condition = "OFPRJ = '" + PrjCode + "' AND OFCT = '" + CTCode + "' AND OFSUBCT LIKE '" + LstCode + "%'";
            }
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PRG", Tp);
            UpDownLoaderUI fm = new UpDownLoaderUI();
            // DownLoad gets false here, as in DataDown, while DataDownAll and BaseDataDown pass
            // true.
            fm.DownLoad(Tps,false);
            fm.Show();
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        private void DataOut()
        {
            // Exports seven tables in full to a file: project items and their detail rows,
            // sub-sections, part lists, plan main, plan and progress. No node filter applies, so
            // the selection matters only for the permission check in InvokeMessage.
            Dictionary<string, TableProperty> Tps = new Dictionary<string, TableProperty>();
            TableProperty Tp = new TableProperty();
            List<string> LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_CDR_PRJITEM", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_CDR_PRJITEMS", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_MSP_SUBSCT", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PARTLIST", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PLANMAIN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_MPLAN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PRG", Tp);
            UpDownLoaderUI fm = new UpDownLoaderUI();
            // The map is handed over before Show, like the sync paths, so the window opens with
            // the export already set up.
            fm.ExportDataToFile(Tps, false, false);
            fm.Show();
        }

        /// <summary>
        /// 数据导入
        /// </summary>
        private void DataIn()
        {
            // Passes no table map, so the set of tables imported is left to the loader rather than
            // chosen here, unlike every other handler in this region.
            UpDownLoaderUI fm = new UpDownLoaderUI();
            fm.ImportDataFromFile(true);
            fm.Show();
        }

        /// <summary>
        /// 同步基础信息上传
        /// </summary>
        private void DataUp()
        {
            // Uploads the same seven whole tables that DataOut exports, with false as the second
            // argument. DataUpAll builds an identical map and differs only by passing true.
            Dictionary<string, TableProperty> Tps = new Dictionary<string, TableProperty>();
            TableProperty Tp = new TableProperty();
            List<string> LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_CDR_PRJITEM", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_CDR_PRJITEMS", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_MSP_SUBSCT", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PARTLIST", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PLANMAIN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_MPLAN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PRG", Tp);
            UpDownLoaderUI fm = new UpDownLoaderUI();
            // The only setting that separates this call from DataUpAll is this false flag; the
            // table map is the same.
            fm.UpLoad(Tps,false);
            fm.Show();
        }

        /// <summary>
        /// 同步基础信息下载
        /// </summary>
        private void DataDown()
        {
            // Downloads the same seven whole tables, with false as the second argument.
            // DataDownAll differs only by passing true.
            Dictionary<string, TableProperty> Tps = new Dictionary<string, TableProperty>();
            TableProperty Tp = new TableProperty();
            List<string> LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_CDR_PRJITEM", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_CDR_PRJITEMS", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_MSP_SUBSCT", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PARTLIST", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PLANMAIN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_MPLAN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PRG", Tp);
            UpDownLoaderUI fm = new UpDownLoaderUI();
            fm.DownLoad(Tps,false);
            fm.Show();
        }

        /// <summary>
        /// 全部上传
        /// </summary>
        private void DataUpAll()
        {
            // Builds the same map as DataUp and passes true to UpLoad. A table added to or removed
            // from one of these seven-table lists has to be changed in DataOut, DataUp, DataDown
            // and DataDownAll as well, or the paths will cover different tables.
            Dictionary<string, TableProperty> Tps = new Dictionary<string, TableProperty>();
            TableProperty Tp = new TableProperty();
            List<string> LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_CDR_PRJITEM", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_CDR_PRJITEMS", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_MSP_SUBSCT", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PARTLIST", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PLANMAIN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_MPLAN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PRG", Tp);
            UpDownLoaderUI fm = new UpDownLoaderUI();
            // True is the one difference from DataUp.
            fm.UpLoad(Tps,true);
            fm.Show();
        }

        /// <summary>
        /// 全部下载
        /// </summary>
        private void DataDownAll()
        {
            // Builds the same map as DataDown and passes true to DownLoad. It has no node filter,
            // so a full download replaces the scope chosen by the conditional path with whole
            // tables.
            Dictionary<string, TableProperty> Tps = new Dictionary<string, TableProperty>();
            TableProperty Tp = new TableProperty();
            List<string> LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_CDR_PRJITEM", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_CDR_PRJITEMS", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_MSP_SUBSCT", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PARTLIST", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PLANMAIN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_MPLAN", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PRG_PRG", Tp);
            UpDownLoaderUI fm = new UpDownLoaderUI();
            // True is the one difference from DataDown.
            fm.DownLoad(Tps,true);
            fm.Show();
        }

        /// <summary>
        /// 基础信息下载(权限,组织机构,角色,用户,人员)
        /// </summary>
        private void BaseDataDown()
        {
            // Downloads eleven system and organisation tables in full. They cover the assembly,
            // tree, action and row permission tables, business conflicts, departments, positions,
            // roles, role types, users and persons. No node filter applies, and the table names
            // are keys, so each may be added only once.
            Dictionary<string, TableProperty> Tps = new Dictionary<string, TableProperty>();
            TableProperty Tp = new TableProperty();
            List<string> LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("SYS_ASSEMBLYAUTH", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("SYS_TREEAUTH", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("SYS_ACTIONAUTH", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("SYS_BIZCONFLICT", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("SYS_ROWAUTH", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_DEP_BASEINFO", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_DEP_POSITION", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("SYS_ROLES", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("SYS_USERS", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("SYS_ROLETYPE", Tp);

            Tp = new TableProperty();
            LongColumns = new List<string>();
            Tp.Condition = "ID<>''";
            Tp.LongDataColumns = LongColumns;
            Tps.Add("BIZ_PSN_BASEINFO", Tp);



            // True is passed here, as in DataDownAll, rather than the false used by the
            // node-filtered and DataDown paths.
            UpDownLoaderUI fm = new UpDownLoaderUI();
            fm.DownLoad(Tps,true);
            fm.Show();
        }
        #endregion
    }
}

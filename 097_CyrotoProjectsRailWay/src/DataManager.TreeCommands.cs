/*
 * Routes string command tags from the sheet tree, the template tree and the tools toolbar to this
 * screen's handlers. Tree commands run only when a node other than the root is selected and that
 * node passes a permission check. They then either act inline, building id filters or opening
 * search windows, or hand the work to inv and to a fresh UpDownLoaderClass. Toolbar commands read
 * the grid's selected or focused rows and the flags shared with the form's other members. The
 * repair and date routines load whole tables through DACClient into a DataSet and edit the rows in
 * memory. They write the changes back only after the user confirms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Common.ContextCache;
using static Cyroto.Common.ContextCache.ClientLoginInfos;
using Cyroto.Common.BizCommon;
using Cyroto.Client;
using Cyroto.Bases;
using Cyroto.Projects.RailWay.Dialog;
using Cyroto.Projects.RailWay.Dialog.FunctionDialog;
using Cyroto.Projects.RailWay.Classes;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using Cyroto.Projects.RailwayCell;
using FarPoint.Win.Spread;
using Cyroto.Auths.Runtime;
using ClassBases = Cyroto.Bases.ClassBases;

namespace Cyroto.Projects.RailWay
{
    public partial class DataManager : Cyroto.Bases.ControlStandard
    {
        /// <summary>
        /// Dispatches a sheet-tree command. It runs nothing when no node is selected or when the
        /// root node is selected. A non-root node must pass the "ZLGL_SHEETTREE" permission check,
        /// and a refusal shows a warning and stops. Tags are matched exactly and case-sensitively,
        /// so an unknown tag does nothing.
        /// </summary>
        private void ExcuteSheetTree(string Tager)
        {
            if (SheetTree.SelectedNode == null)
                return;
            bool hasAuth;
            // Selecting the root node ends the call silently, with no message, unlike a permission
            // refusal.
            if (SheetTree.SelectedNode != SheetTree.Nodes[0])
            {
                hasAuth = AuthCommonRuntime.NodeHaveAuth("ZLGL_SHEETTREE", SheetTree.SelectedNode);
                if (!hasAuth)
                {
                    this.ShowWarningMessage("您没有在表单树当前选中节点上使用数据的权限");
                    return;
                }
            }
            else
            {
                return;
            }


            switch ((string)Tager)
            {
                
                case "@SheetBiaoDan":
                    Selection sheetSelectionMessage;
                    string sheetId;
                    // The node's Tag carries a Selection whose ID names the sheet to open.
                    sheetSelectionMessage = SheetTree.SelectedNode.Tag as Selection;
                    sheetId = sheetSelectionMessage.ID;
                    OpenSheet(sheetId);
                    break;
                case "@SheetAutoComplete":
                    Selection SheetAutoSelection;
                    TreeNode SheetNode = null;
                    SheetAutoSelection = SheetTree.SelectedNode.Tag as Selection;
                    // Picks the search scope. The selected node qualifies if its TypeFlag,
                    // upper-cased and trimmed, marks a public or private sheet group. Its parent
                    // is tested afterwards and overwrites the choice, so when both levels match
                    // the parent wins. Example: a flag of "@SheetPublicMode " normalizes to
                    // "@SHEETPUBLICMODE" and qualifies.
                    if (SheetAutoSelection.TypeFlag.ToUpper().Trim() == "@SHEETPUBLICMODE"
                        || SheetAutoSelection.TypeFlag.ToUpper().Trim() == "@SHEETPRIVATPCT")
                        SheetNode = SheetTree.SelectedNode;
                    Selection thisSelection = this.SheetTree.SelectedNode.Parent.Tag as Selection;
                    if (thisSelection.TypeFlag.ToUpper().Trim() == "@SHEETPUBLICMODE"
                  || thisSelection.TypeFlag.ToUpper().Trim() == "@SHEETPRIVATPCT")
                        SheetNode = SheetTree.SelectedNode.Parent;
                    // Neither the node nor its parent is a sheet group, so no search window opens.
                    if (SheetNode == null)
                        return;
                    // The search window is shown modeless and is given SheetDicTree together with
                    // the scope node.
                    FormAutoComplete StAutocomplete = new FormAutoComplete(SheetNode, SheetDicTree); ;
                    StAutocomplete.Text = "表单查找";
                    StAutocomplete.Show();
                    break;
                case "@SheetNewMode":
                    NewSheet();
                    break;
                case "@SheetCopyMode":
                    CopySheet();
                    break;
                case "@SheetPasteMode":
                    PasteSheet();
                    break;
                case "@SheetReNameMode":
                    SheetReNameMode();
                    break;
                case "@DownloadSheet":
                    // Download and upload each hand the selected node to a new UpDownLoaderClass,
                    // so no loader state carries over between commands.
                    TreeNode sheetnode = SheetTree.SelectedNode;
                    UpDownLoaderClass sheetdownload = new UpDownLoaderClass();
                    sheetdownload.SheetDownLoad(sheetnode);
                    break;
                case "@UpdateSheetMode":
                    TreeNode sheetup = SheetTree.SelectedNode;
                    UpDownLoaderClass sheetupload = new UpDownLoaderClass();
                    sheetupload.SheetUpLoad(sheetup);
                    break;
                case "@SheetDelMode":
                    SheetDelMode();
                    break;
                case "@SheetTranMode":
                    SheetTranMode();
                    break;
                case "@TranslateSheetMode":
                    TreeNode sheetnodes = SheetTree.SelectedNode;
                    // Sheet type conversion is delegated to inv with the selected node.
                    this.inv.TypetransformSheet(sheetnodes);
                    break;

            }
        }


        /// <summary>
        /// Dispatches a template-tree command with the same gating as the sheet tree: no selection
        /// or the root does nothing. The permission key is "ZLGL_TEMPLATETREE", and a refusal warns
        /// and stops.
        /// </summary>
        private void ExcuteTemplateTree(string Tager)
        {
            if (TemplateTree.SelectedNode == null)
                return;

            bool hasAuth;
            if (TemplateTree.SelectedNode != TemplateTree.Nodes[0])
            {
                hasAuth = AuthCommonRuntime.NodeHaveAuth("ZLGL_TEMPLATETREE", TemplateTree.SelectedNode);
                if (!hasAuth)
                {
                    this.ShowWarningMessage("您没有在模板树当前选中节点上使用数据的权限");
                    return;
                }
            }
            else
            {
                return;
            }


            switch ((string)Tager)
            {
                case "@AutoComplete":
                    Selection AutoSelection;

                    TreeNode node = null;

                    AutoSelection = TemplateTree.SelectedNode.Tag as Selection;

                    // Same two-level scope rule as the sheet search, but with the template group
                    // flags "@PUBLICMODE" and "@PRIVATPCT". When both the node and its parent
                    // match, the parent is used. The search window receives ModuleTree.
                    if (AutoSelection.TypeFlag.ToUpper().Trim() == "@PUBLICMODE"
                        || AutoSelection.TypeFlag.ToUpper().Trim() == "@PRIVATPCT")
                        node = TemplateTree.SelectedNode;
                    Selection ThisSelection = this.TemplateTree.SelectedNode.Parent.Tag as Selection;
                    if (ThisSelection.TypeFlag.ToUpper().Trim() == "@PUBLICMODE"
                  || ThisSelection.TypeFlag.ToUpper().Trim() == "@PRIVATPCT")
                        node = TemplateTree.SelectedNode.Parent;

                    if (node == null)
                        return;
                    FormAutoComplete autocomplete = new FormAutoComplete(node, ModuleTree); ;
                    autocomplete.Text = "模板查找";
                    autocomplete.Show();
                    break;
                case "@NewMode":
                    NewTemplate(TemplateTree);
                    break;
                case "@CopyMode":
                    inv.CopyTemplate(TemplateTree);
                    break;
                case "@PasteMode":
                    inv.PasteTemplate(TemplateTree);
                    break;
                case "@ReNameMode":
                    inv.TemplateReNameMode(TemplateTree);
                    break;
                case "@BiaoDan":
                    OpenTemplate();
                    break;
                case "@ViewDesignMode":
                    inv.ViewDesignMode(TemplateTree, GridViewSet);
                    break;
                //下载模板按钮
                case "@DownloadMode":
                    TreeNode tn = TemplateTree.SelectedNode;
                    if (tn == null) return;

                    Selection Sel = tn.Tag as Selection;
                    if (Sel == null)
                        return;
                    UpDownLoaderClass udclass = new UpDownLoaderClass();

                    // This test is exact and case-sensitive, unlike the upper-cased search tests.
                    // Any node not flagged "@TEMPLET" downloads everything with the always-true
                    // filter "1=1", but only after the user presses OK. OK and Cancel both end the
                    // method here.
                    if (Sel.TypeFlag != "@TEMPLET")
                    {
                        DialogResult goon = MessageBox.Show("本操作在下载模板前首先下载表单，\r\n执行时间稍长，如果继续稍候片刻！\r\n您是否要继续执行该操作？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                        if (goon == DialogResult.OK)
                        {
                            udclass.ModeDownLoad(tn, "1=1");
                        }
                        return;
                    }

                    // A template node keeps its record ids in Value1, separated by '|'. Split
                    // always returns at least one element, so an empty Value1 gives one empty id.
                    string ids = Sel.Value1;
                    string[] dataids = ids.Split('|');
                    if (dataids.Length == 0) return;

                    string sqlid = string.Empty;
                    // Builds an OR filter over the ids and doubles each single quote so it stays
                    // inside its literal. Example: Value1 "a|O'b" gives id = 'a' followed by or id
                    // = 'O''b'.
                    foreach (string dataid in dataids)
                    {
                        if (sqlid == string.Empty)
                            sqlid = sqlid + "id = '" + dataid.Replace("'", "''") + "'";
                        else
                            sqlid = sqlid + "or id = '" + dataid.Replace("'", "''") + "'";
                    }
                    if (sqlid == string.Empty) return;
                    udclass.ModeDownLoad(tn, sqlid);
                    break;

                //上传模板按钮
                case "@UpdateRightMode":
                    TreeNode tn1 = TemplateTree.SelectedNode;
                    if (tn1 == null) return;

                    Selection Sel1 = tn1.Tag as Selection;
                    if (Sel1 == null)
                        return;
                    UpDownLoaderClass udclass1 = new UpDownLoaderClass();


                    // Upload mirrors download: a node not flagged exactly "@TEMPLET" uploads with
                    // "1=1" once the user confirms.
                    if (Sel1.TypeFlag != "@TEMPLET")
                    {
                        DialogResult goon = MessageBox.Show("本操作在上传模板前首先下载表单，\r\n执行时间稍长，如果继续稍候片刻！\r\n您是否要继续执行该操作？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                        if (goon == DialogResult.OK)
                        {
                            udclass1.ModeUpLoad(tn1, "1=1");
                        }
                        return;
                    }

                    // The same '|'-split, quote-doubled OR filter as the download, passed to
                    // ModeUpLoad instead.
                    string ids1 = Sel1.Value1;
                    string[] dataids1 = ids1.Split('|');
                    if (dataids1.Length == 0) return;

                    string sqlid1 = string.Empty;
                    foreach (string dataid1 in dataids1)
                    {
                        if (sqlid1 == string.Empty)
                            sqlid1 = sqlid1 + "id = '" + dataid1.Replace("'", "''") + "'";
                        else
                            sqlid1 = sqlid1 + "or id = '" + dataid1.Replace("'", "''") + "'";
                    }
                    if (sqlid1 == string.Empty) return;
                    udclass1.ModeUpLoad(tn1, sqlid1);
                    break;
                //类型转换按钮
                case "@TranslateMode":
                    TreeNode tn2 = TemplateTree.SelectedNode;
                    // Template type conversion is delegated to inv with the selected node.
                    this.inv.TypeTransformMode(tn2);
                    break;
                case "@DelMode":
                    // Goes through the virtual DelMode wrapper, so an overriding class can change
                    // how deletion happens.
                    DelMode(TemplateTree);
                    break;
                

            }
        }

        /// <summary>
        /// Dispatches toolbar commands. It is protected virtual, so a subclass can replace the
        /// whole routing. Unlike the tree commands, it has no permission gate. Tags are exact,
        /// case-sensitive matches, and tags that are unmatched or whose case body is empty do
        /// nothing.
        /// </summary>
        protected virtual void ExcuteToolsTree(string Tager)
        {
            switch ((string)Tager)
            {
                //双击设置
                case "@AUTOUP":
                    AUTOUPSetting();
                    break;
                //下传上传历史
                case "@TRABSLIST":
                    UpDownHistory();
                    break;
                //权限和Struct下载按钮
                case "@AUTHSTRUDOWN":
                    UpDownLoaderClass updata = new UpDownLoaderClass();
                    updata.AuthAndStruDownload();
                    break;
                //修改密码
                case "@MODIFYPASSWORD":
                    ModifyPassword();
                    break;
                //打开数据
                case "@OPENDATA":
                    OpenData();
                    break;
                //导出数据
                case "@ExportMenu":
                    ExportData();
                    break;
                case "@MULPRINT":
                    // Batch printing needs at least two selected grid rows, and one row is refused
                    // with a warning. Each row's ID column is collected in the order
                    // GetSelectedRows returns them, and all are opened together through
                    // CellLoaderUtility.OpenData.
                    int[] selrow = this.gridView1.GetSelectedRows();
                    if (selrow.Length <= 1)
                    {
                        ClassBases.MessageBoxs.ShowWarningMessage("批量打印至少要选中两条以上数据！");
                        return;
                    }
                    List<string> dataIDs = new List<string>();

                    for (int i = 0; i < selrow.Length; i++)
                    {
                        DataRow datarow = this.gridView1.GetDataRow(selrow[i]);
                        string dataID = datarow["ID"].ToString();
                        dataIDs.Add(dataID);
                    }
                    string[] dataIDArray = dataIDs.ToArray();
                    CellLoaderUtility.OpenData(dataIDArray);
                    break;
                //最后一页：按钮
                case "@LASTPAGE":
                    LastPage();
                    break;
                //第一页按钮
                case "@FIRSTPAGE":
                    FirstPage();
                    break;
                //上一页按钮
                case "@PREVIEWPAGE":
                    PreviewPage();
                    break;
                //下一页按钮
                case "@NEXTPAGE":
                    NextPage();
                    break;
                //复制数据记录
                case "@CopyDate":
                    // A focused handle of -1 is treated as no focused row. Copying only records
                    // that row's ID in CopiedGridDataID; nothing is written to the database at
                    // this point.
                    int curindex = gridView1.FocusedRowHandle;
                    if (curindex == -1)
                    {
                        ClassBases.MessageBoxs.ShowWarningMessage("请先选中对应的行");
                        return;
                    }
                    CopiedGridDataID = this.gridView1.GetDataRow(curindex)["ID"].ToString();
                    break;
                //黏贴数据记录
                case "@PasteData":
                    // After the paste, MidRefurbish reloads the first page of the current
                    // template, so the grid reflects the pasted data.
                    PasteGridData();
                    MidRefurbish();
                    break;
                case "@Delete":
                    Delete();
                    break;
                case "@OnlyUpdata":
                    // Builds two parallel OR filters over the selected rows' trimmed IDs, one on
                    // id and one on DATAID, with quotes doubled. Example: rows A and B give "id =
                    // 'A' or  id = 'B'" and "DATAID = 'A' or DATAID = 'B'". With no selection,
                    // both filters stay empty and are still passed to ManyUpdata.
                    int[] selrow1 = this.gridView1.GetSelectedRows();
                    string id = string.Empty;
                    string dataid = string.Empty;
                    for (int i = 0; i < selrow1.Length; i++)
                    {
                        DataRow datarow = this.gridView1.GetDataRow(selrow1[i]);
                        if (id == string.Empty)
                        {
                            id = "id = '" + datarow["ID"].ToString().Trim().Replace("'", "''") + "'";
                        }
                        else
                        {
                            id = id + " or  id = '" + datarow["ID"].ToString().Trim().Replace("'", "''") + "'";
                        }
                        if (dataid == string.Empty)
                        {
                            dataid = "DATAID = '" + datarow["ID"].ToString().Trim().Replace("'", "''") + "'";
                        }
                        else
                        {
                            dataid = dataid + " or DATAID = '" + datarow["ID"].ToString().Trim().Replace("'", "''") + "'";
                        }
                    }
                    UpDownLoaderClass udclass = new UpDownLoaderClass();
                    udclass.ManyUpdata(id, dataid);
                    break;
                //转换性状
                case "@ConvertOut":
                    // The conversion dialog is modal, so the toolbar waits until it closes.
                    Cyroto.Projects.RailWay.Dialog.ConverOutData conout = new Cyroto.Projects.RailWay.Dialog.ConverOutData();
                    conout.ShowDialog();
                    break;
                //权限下载
                case "@AuthorDownload":
                    UpDownLoaderClass authdown = new UpDownLoaderClass();
                    authdown.AuthorityDownload();
                    break;
                //权限上传
                case "@AuthorUpload":
                    UpDownLoaderClass authup = new UpDownLoaderClass();
                    authup.AuthorityUpload();
                    break;
                case "@AuthorOut":
                    UpDownLoaderClass authout = new UpDownLoaderClass();
                    authout.AuthorOut();
                    break;
                case "@AuthorIn":
                    break;
                    
                //混合料下载
                case "@DownloadMixReso":
                    UpDownLoaderClass downloadReso = new UpDownLoaderClass();
                    downloadReso.MixResoDownload();
                    break;
                //混合料上传
                case "@UpLoadMixReso":
                    UpDownLoaderClass uploadReso = new UpDownLoaderClass();
                    uploadReso.MixResoUpload();
                    break;
                //备份数据库
                case "@DataBackup":
                    // Backup and restore go through virtual methods, which a subclass may
                    // override.
                    BackUp();
                    break;
                case "@DataComeback":
                    Renew();
                    break;
                case "@UpPage":
                    UpPage();
                    break;
                case "@DownloadPage":
                    DownloadPage();
                    break;
                // "ExportMenu" without the '@' is a separate tag from "@ExportMenu". It routes to
                // ExportMenu rather than ExportData.
                case "ExportMenu":
                    ExportMenu();
                    break;
                case "@RoleDesign":
                    break;
                case "@UserDesign":
                    break;
                case "@FlowPopedom":
                    break;
                case "@FunctionPopedom":
                    break;
                //签名设置
                case "@NameDesign":
                    FormSignSet fss = new FormSignSet();
                    fss.ShowDialog();
                    break;
                //资料设置
                case "@SettingInfo":
                    FormSetingInfo fsoi = new FormSetingInfo();
                    fsoi.ShowDialog();
                    break;
                //公式整定
                case "@FormulaVindicate":
                    FormMidFaceFormula formula = new FormMidFaceFormula();
                    formula.Show();
                    break;
                case "@Formula":
                    // This tag leads to ModifyDate, which rewrites the dates of a template's
                    // records.
                    ModifyDate();
                    break;
                
                case "@TreeFunctionPopedom":
                    break;
                case "@HelpAboutMenu":
                    break;
                case "@HomepageMenu":
                    // Hands a fixed web address to the shell, which opens it with the system's
                    // default handler.
                    System.Diagnostics.Process.Start("http://www.homepage.example/"); 
                    break;
                //临时黏贴按钮
                case "@EverydayMenu":
                    FormEverydayPaste eve = new FormEverydayPaste();
                    eve.Show();
                    break;
                //临时选择试验数据按钮
                case "@SelectData":
                    SelectData();
                    break;
                //临时选择试验人员
                case "@SelectPersonnel":
                    SelectPersonnel();
                    break;
                //临时选择试验跟单位
                case "@SelectLaboratoryComp":
                    // Each selection command raises its own flag before the shared
                    // LaboratoryInstrument call. The cases differ only in which flag they set, so
                    // the flag must be set first.
                    blnLaboratory = true;
                    LaboratoryInstrument();
                    break;
                //临时选择配合比设计
                case "@SelectMix":
                    blnMix = true;
                    LaboratoryInstrument();
                    break;
                case "@SelectMixingStation":
                    blnMixingStation = true;
                    LaboratoryInstrument();
                    break;
                //临时选择试验仪器
                case "@SelectEquipment":
                    blnInstrument = true;
                    LaboratoryInstrument();
                    break;
                //选择月试验报表
                case "@SelectMonthReport":
                    blnSelectMonthReport = true;
                    LaboratoryInstrument();
                    break;
                //选择周试验报表
                case "@SelectWeekReport":
                    blnSelectWeekReport = true;
                    LaboratoryInstrument();
                    break;
                //检查模型
                case "@CheckModelNew":
                    // Model and formula checks run through UpdateModel and UpdateFormula.
                    UpdateModel();
                    break;
                //检查公式
                case "@CheckFormulaNew":
                    UpdateFormula();
                    break;
                //公式下载
                case "@FormulaDownload":
                    UpDownLoaderClass formuladown = new UpDownLoaderClass();
                    formuladown.FormulaDownload();
                    break;
                //公式上传
                case "@FormulaUpData":
                    UpDownLoaderClass formulaup = new UpDownLoaderClass();
                    formulaup.FormulaUpData();
                    break;

                case "@DelUnits":
                    FormDelUnits delunits = new FormDelUnits();
                    delunits.ShowDialog();
                    break;

                case "@DelCompact":
                    FormDelCompact delcompact = new FormDelCompact();
                    delcompact.ShowDialog();
                    break;

            }
        }

        /// <summary>
        /// Reads TransferLogs.txt from the log folder under the local start path as UTF-8. It shows
        /// the text in a modal dialog.
        /// </summary>
        private void UpDownHistory()
        {
            string logFilePath = ClientLoginInfo.LocalStartPath + "\\log\\TransferLogs.txt";
            string content = FileIO.ReadFileToString(logFilePath, "utf-8");
            Service.FormUpdateFile foudh = new Cyroto.Service.FormUpdateFile(content);
            foudh.ShowDialog();

        }

        //（工地试验数据下的）中面刷新数据事件
        private void MidRefurbish()
        {
            // Only a node flagged "@TEMPLET" is refreshed, to its first page by the node's ID with
            // an empty second argument. Any exception inside the try is caught and discarded,
            // including one from a Tag that is not a Selection. A failed refresh therefore never
            // interrupts the paste that called it.
            Selection Sel = Tnode.Tag as Selection;
           try  {
                if (Sel.TypeFlag == "@TEMPLET")
                {
                     FirstPage(Sel.ID,"");
                }
            }catch{
            }
           
       }

        //双击设置
        private void AUTOUPSetting()
        {
            // Starts AutoUpload.exe from the application folder as a separate process and does not
            // wait for it to finish.
            System.Diagnostics.Process.Start(Application.StartupPath + "\\AutoUpload.exe");
        }

        //修改密码
        private void ModifyPassword()
        {
            // The change needs two confirmations: OK in the password dialog, then Yes in a
            // question box whose default button is No (Button2). Any other answer leaves the
            // password unchanged.
            ModiPassword ModiPw = new ModiPassword();
            ModiPw.ShowDialog();
            if (ModiPw.DialogResult != DialogResult.OK)
            {
                return;
            }
            string MesgPw;
            MesgPw = "修改密码时，请记住您的原始密码，升级权限后\n\r用只能用原始密码进入,您确定要更改密码吗?";
            DialogResult Result;
            Result = MessageBox.Show(MesgPw, "提示",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (Result != DialogResult.Yes) //如果确定要更改，改为yes
            {
                return;
            }

            //修改密码

            int j = Cyroto.Services.Agent.SetUserPassword(ClientLoginInfo.UserName, ModiPw.textBox_Pass1.Text);
            // The new password comes from the dialog's textBox_Pass1 and is set for the logged-in
            // user. A return of -1 is reported as failure and any other value as success.
            if (j != -1)
            {
                ClassBases.MessageBoxs.ShowInfoMessage("更改密码成功");
            }
            else
            {
                ClassBases.MessageBoxs.ShowWarningMessage("更改密码失败");
            }
        }

        //强制以质问表修改怡直
        private void Yizhi()
        {



            // Realigns each record in biz_cdr_prjdata with its template. The record's ofprjitem,
            // ofdep, ctnum and prjsort are copied from the BIZ_CDR_PRJMODEUSE row whose ID equals
            // the record's scpt. Both tables are loaded whole once, and the matching is done in
            // memory with DataTable.Select.
            ToolStripProgressBar mainBar = Cyroto.Common.ContextCache.Cache.CustomCache["IDE_MAINPROGRESSBAR"] as ToolStripProgressBar;
            ToolStripProgressBar subBar = Cyroto.Common.ContextCache.Cache.CustomCache["IDE_SUBPROGRESSBAR"] as ToolStripProgressBar;
            if (mainBar == null)
            {
                mainBar = new ToolStripProgressBar();
            }
            if (subBar == null)
            {
                subBar = new ToolStripProgressBar();
            }



            string datasql = "select ID,ofprjitem,ofdep,ctnum,prjsort,scpt from biz_cdr_prjdata";
            string modesql = "select ID,ofprjitem,ofdep,ctnum,prjsort from BIZ_CDR_PRJMODEUSE";

            DataSet dataset = DACClient.GetDataSet(datasql);
            DataSet modeset = DACClient.GetDataSet(modesql);
            
            int changeRow = 0;
            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
                string id = dataset.Tables[0].Rows[i]["ID"].ToString();
                string dataofprjitem = dataset.Tables[0].Rows[i]["ofprjitem"].ToString();
                string dataofdep = dataset.Tables[0].Rows[i]["ofdep"].ToString();
                string datactnum = dataset.Tables[0].Rows[i]["ctnum"].ToString();
                string dataprjsort = dataset.Tables[0].Rows[i]["prjsort"].ToString();
                string scpt = dataset.Tables[0].Rows[i]["scpt"].ToString();
                // Records whose scpt matches no template row are skipped and left unchanged. When
                // several rows match, only the first is used.
                DataRow[] modelRows = modeset.Tables[0].Select("ID = '" + scpt + "'");
                if (modelRows.Length == 0)
                {
                    continue;
                }
                string modelofprjitem = modelRows[0]["ofprjitem"].ToString();
                string modelofdep = modelRows[0]["ofdep"].ToString();
                string modectnum = modelRows[0]["ctnum"].ToString();
                string modelprjsort = modelRows[0]["prjsort"].ToString();
                // A difference in any one of the four fields overwrites all four. changeRow counts
                // records, not fields. Example: a record that differs only in ctnum adds one to
                // the count and still gets all four values reassigned.
                if (dataofprjitem != modelofprjitem || dataofdep != modelofdep || datactnum != modectnum || dataprjsort != modelprjsort)
                {
                    changeRow++;
                    dataset.Tables[0].Rows[i]["ofprjitem"] = modelofprjitem;
                    dataset.Tables[0].Rows[i]["ofdep"] = modelofdep;
                    dataset.Tables[0].Rows[i]["ctnum"] = modectnum;
                    dataset.Tables[0].Rows[i]["prjsort"] = modelprjsort;
                }
            }

            // With no mismatches, an info message is shown and nothing is written. Otherwise the
            // user must confirm the mismatch count before anything is saved.
            if (changeRow == 0)
            {
                ClassBases.MessageBoxs.ShowInfoMessage("数据正确，无需修改。");
                return;
            }
            if (ClassBases.MessageBoxs.ShowYesNoAskMessage("一种有" + changeRow.ToString() + "条数据错误，是否修改？") != DialogResult.Yes)
            {
                return;
            }
            // GetChanges keeps only the modified rows, so only those are sent back. A return of 1
            // from UpdateRows100 is treated as success.
            DataSet modifyData = dataset.GetChanges();
            int rtn = DACClient.UpdateRows100(modifyData);
            if (rtn == 1)
            {
                ClassBases.MessageBoxs.ShowTimeInfoMessage("修改成功！");
            }
            else
            {
                ClassBases.MessageBoxs.ShowTimeWarningMessage("修改失败！");
            }
        }

        //--******临时修复
        private void zhdsdsl()
        {
            // Recreates missing template-use rows. It finds prjdata records whose scpt has no row
            // in BIZ_CDR_PRJMODEUSE. It then adds one new template row for each distinct scpt,
            // built from the first record that points at it.
            ToolStripProgressBar mainBar = Cyroto.Common.ContextCache.Cache.CustomCache["IDE_MAINPROGRESSBAR"] as ToolStripProgressBar;
            ToolStripProgressBar subBar = Cyroto.Common.ContextCache.Cache.CustomCache["IDE_SUBPROGRESSBAR"] as ToolStripProgressBar;
            if (mainBar == null)
            {
                mainBar = new ToolStripProgressBar();
            }
            if (subBar == null)
            {
                subBar = new ToolStripProgressBar();
            }

            string datasql = "select  ID,ofprjitem,ofdep,ctnum,prjsort,scpt,DATANAME,prjmode from biz_cdr_prjdata where scpt not in(select ID from BIZ_CDR_PRJMODEUSE)";
            // "where 1<>1" returns no rows but still returns the table's columns. NewRow therefore
            // gets the right schema, and every row added is a pending insert.
            string modesql = "select ID,MODE,ofprjitem,ofdep,ctnum,prjsort,PRJMODE,VIEWCLASS,VIEWDLL,GRIDVIEW,SCTS,SCUS,SCPT,SCAP,CODE from BIZ_CDR_PRJMODEUSE where 1<>1 ";

            DataSet dataset = DACClient.GetDataSet(datasql);
            DataSet modeset = DACClient.GetDataSet(modesql);

           

            List<string> sqls = new List<string>();

            // Collects the distinct scpt values in first-seen order. Duplicates are dropped by
            // List.Contains, so each missing template is rebuilt once.
            for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
            {
                string dataid = dataset.Tables[0].Rows[i]["scpt"].ToString();
                if (!sqls.Contains(dataid))
                    sqls.Add(dataid);
            }
            for (int i = 0; i < sqls.Count; i++)
            {
                string dataid = sqls[i];
                // The first record carrying this scpt supplies the field values. Its own ID is
                // used to look up its output-view columns.
                DataRow[] modedataRow = dataset.Tables[0].Select("SCPT = '" + dataid + "'");
                if (modedataRow.Length == 0)
                    continue;
                string ID = modedataRow[0]["ID"].ToString();
                string ofprjitem = modedataRow[0]["ofprjitem"].ToString();
                string ofdep = modedataRow[0]["ofdep"].ToString();
                string ctnum = modedataRow[0]["ctnum"].ToString();
                string prjsort = modedataRow[0]["prjsort"].ToString();
                string dataname = modedataRow[0]["DATANAME"].ToString();
                string prjmode = modedataRow[0]["prjmode"].ToString();

                DataRow row = modeset.Tables[0].NewRow();
                // The new template row takes the scpt value as its ID, so the records that point
                // at it find a template row again.
                row["ID"] = dataid;
                row["ofprjitem"] = ofprjitem;
                row["ofdep"] = ofdep;
                row["ctnum"] = ctnum;
                row["prjsort"] = prjsort;
                row["PRJMODE"] = prjmode;
                row["VIEWCLASS"] = "Cyroto.Client.Doc.DataManage.TemplateHeiway";
                row["VIEWDLL"] = "Cyroto.Client.Doc.DataManage.dll";
                // Each output-view row of the sample record becomes a column definition. The
                // definitions are appended to Tables[1] of the grid view set for that record's
                // prjmode.
                string sql3 = "select * from BIZ_CDR_OUTVIEWDATA where dataid = '" + ID.Replace("'", "''") + "'";
                DataSet dataset3 = DACClient.GetDataSet(sql3);
                if (dataset3 != null && dataset3.Tables[0].Rows.Count > 0)
                {
                    DataSet gridset = BizCommon.GetGridViewSet(prjmode,true);
                    for (int j = 0; j < dataset3.Tables[0].Rows.Count; j++)
                    {
                        string colname = dataset3.Tables[0].Rows[j]["COLNAME"].ToString();
                        string cellrow = dataset3.Tables[0].Rows[j]["CELLROW"].ToString();
                        string cellcolumn = dataset3.Tables[0].Rows[j]["CELLCOLUMN"].ToString();
                        string OFSHEET = dataset3.Tables[0].Rows[j]["OFSHEET"].ToString();
                        string OFMODE = dataset3.Tables[0].Rows[j]["OFMODE"].ToString();
                        DataRow newrow = gridset.Tables[1].NewRow();
                        newrow["COLLONGEXP"] = colname;
                        newrow["COLSHORTEXP"] = colname;
                        newrow["COLDESC"] = colname ;
                        // OFSHEET "0" is treated the same as no sheet. Example: "0" gives SHEETID
                        // "" and type "@OUTERCOL"; "S1" gives SHEETID "S1" and type "@XYSHEET".
                        if(OFSHEET == "0")
                            OFSHEET = "";
                        if(string.IsNullOrEmpty(OFSHEET)){
                            newrow["COLTYPE"] = "@OUTERCOL";}
                        else{
                            newrow["COLTYPE"] = "@XYSHEET" ;}
                        newrow["SHEETID"] = OFSHEET;
                        // CELLROW maps to X and CELLCOLUMN to Y. LEN is fixed at 120, INDEX is the
                        // column's position j, and DATATYPE is the full name of string,
                        // "System.String".
                        newrow["X"] = cellrow;
                        newrow["Y"] = cellcolumn;
                        newrow["LEN"] = 120;
                        newrow["INDEX"] = j;
                        newrow["DATATYPE"] = typeof(string).FullName;
                        gridset.Tables[1].Rows.Add(newrow);
                    }
                    // Changes are accepted before the set is serialized to XML and stored in
                    // GRIDVIEW. A record with no output-view rows gets an empty GRIDVIEW instead.
                    gridset.AcceptChanges();
                    string gridviewxml = DataSetCoder.SerializeDataSetToXml(gridset);
                    row["GRIDVIEW"] = gridviewxml;
                }
                else
                {
                    row["GRIDVIEW"] = "";
                }
                // The rebuilt row is stamped with the current time and the logged-in user. It
                // takes fixed values for SCPT, SCAP and CODE, and MODE is taken from the record's
                // DATANAME.
                row["SCTS"] = DateTime.Now;
                row["SCUS"] = ClientLoginInfo.UserName;
                row["SCPT"] = "1";
                row["SCAP"] = "1.0000";
                row["CODE"] = "0000";
                row["MODE"] = dataname;
                modeset.Tables[0].Rows.Add(row);
            }
            // DataSet.GetChanges returns null when nothing was added, which means every record
            // already has its template row.
            DataSet changes = modeset.GetChanges();
            if (changes == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("没有丢失的模板使用实例");
                return;
            }
            // The count of rebuilt rows is shown for confirmation, and all of them are written in
            // one UpdateRows100 call. A return of 1 is treated as success.
            int ctrows = changes.Tables[0].Rows.Count;
            DialogResult rs = Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoAskMessage("有" + ctrows.ToString() + "个丢失的使用实例，恢复吗？");
            if (rs != DialogResult.Yes)
                return;
            int rtn = DACClient.UpdateRows100(changes); 
            if (rtn == 1)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeInfoMessage("修改成功！");
            }
            else
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("修改失败！");
            }

        }
        //新增模板按钮事件
        protected virtual void NewTemplate(TreeView tv)
        {
            // Overridable hook; this version leaves new-template creation to inv.
            inv.NewTemplate(tv);
        }

        //删除模板按钮事件
        protected virtual void DelMode(TreeView tv)
        {
            // Any exception thrown by inv.DelMode is caught and its message is shown as a
            // warning.
            try
            {
                inv.DelMode(tv);
            }
            catch (Exception ex)
            {
                ClassBases.MessageBoxs.ShowWarningMessage(ex.Message);
            }
        }

        //备份数据库
        protected virtual void BackUp()
        {
            //重写，备份数据库
            UpDownLoaderClass updownclass = new UpDownLoaderClass();
            // This version leaves the backup to a new UpDownLoaderClass; an overriding class may
            // replace it.
            updownclass.BackUp();
        }
        //恢复数据库
        protected virtual void Renew()
        {
            //重写，恢复数据库
            UpDownLoaderClass updownclass = new UpDownLoaderClass();
            // This version leaves the restore to a new UpDownLoaderClass; an overriding class may
            // replace it.
            updownclass.Renew();
        }

        //修改日期
        private void ModifyDate()
        {
            // Works on MainListTree's selected node and proceeds only for a "@TEMPLET" node. It
            // loads every record whose scpt equals that node's ID, with quotes doubled.
            if (MainListTree.SelectedNode == null)
                return;
            Selection currentSelection = (Selection)MainListTree.SelectedNode.Tag;
            if (currentSelection.TypeFlag != "@TEMPLET")
                return;
            string dataId = currentSelection.ID;
            string sql = "select ID,NewDate,REPORTDATE, DELEGATEDATE FROM BIZ_CDR_PRJDATA where scpt = '" + dataId.Replace("'", "''") + "'";
            DataSet ds = DACClient.GetDataSet(sql);
            // Asks for a start date through NameDialog in date mode, and cancelling leaves all
            // records untouched. The entered value is read with DateTime.Parse, which uses the
            // current culture.
            NameDialog namedialog = new NameDialog();
            namedialog.HereValueType = NameDialog.ValueType.TypeDate;
            namedialog.Description = "开始日期：";
            namedialog.ShowDialog();
            if (namedialog.DialogResult != DialogResult.OK)
            { return; }
            DateTime firstDay = DateTime.Parse(namedialog.Value);
            // Row i gets DELEGATEDATE equal to the start date plus i days, NewDate one day after
            // that, and REPORTDATE two days after. Example: with start day D, row 0 gets D, D+1,
            // D+2 and row 2 gets D+2, D+3, D+4. The rows are taken in the order the query returned
            // them.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {   
                DateTime valday = firstDay.AddDays((double)i);
                ds.Tables[0].Rows[i]["DELEGATEDATE"] = valday;
                ds.Tables[0].Rows[i]["NewDate"] = valday.AddDays(1);
                ds.Tables[0].Rows[i]["REPORTDATE"] = valday.AddDays(2);
            }
            // The whole DataSet is passed to UpdateRows100. A return of 1 is reported as success
            // and anything else as failure.
            int rtn1 = DACClient.UpdateRows100(ds);
            if (rtn1 == 1)
            {
                ClassBases.MessageBoxs.ShowTimeInfoMessage("修改成功！");
            }
            else
            {
                ClassBases.MessageBoxs.ShowTimeWarningMessage("修改失败！");
            }
        
        }
    }

}

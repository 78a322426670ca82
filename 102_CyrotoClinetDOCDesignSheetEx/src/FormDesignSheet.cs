/*
 * Form for editing spreadsheet templates and sheets that are stored as binary EXPRESSION data in
 * BIZ_CDR_PRJMODE and BIZ_CDR_PRJSHEET. InitializeTreeView fills the left tree with templates and
 * sheets and the right tree with table columns. Double-clicking a left sheet loads its bytes into
 * Cell, and double-clicking a right column binds that column to a cell. Every command goes through
 * Excute, which asks HaveActionAuth before running the base handler. Any load or New first asks
 * AlterSave, then sets the current id and _isSave. FirstSave inserts a row through a dialog;
 * SecondSave rewrites an existing row and falls back to FirstSave when no row has cureentID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using FarPoint.Win.Spread;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using SheetDesign;
using SheetDesign.Dialog;
using DesignSheet;
using Cyroto.Client.Doc.DataManage ;
using System.Collections.Specialized;
using Cyroto.Projects.RailwayCell;

namespace Cyroto.Clinet.DOC.DesignSheetEx
{
    public partial class FormDesignSheet : DesignSheet.DesignSheetMain
    {
        /// <summary>
        /// Set only by the node constructor; when not null, InitializeTreeView selects it and
        /// ShowSheet opens it as a template.
        /// </summary>
        private System.Windows.Forms.TreeNode Node;
        /// <summary>
        /// Releases the designer components before the base form runs its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "表单模板维护";
        }
        private System.ComponentModel.IContainer components = null;

        #endregion
       

        /// <summary>
        /// Text of the last node opened, set by the left double-click handler and by ShowSheet.
        /// </summary>
        private string SheetName = "";

        /// <summary>
        /// Kind written as an int to SCDF by FirstSave; it stays NULL (0) until New sets it.
        /// </summary>
        private PublicEnum _PublicEnumType = PublicEnum.NULL;

        /// <summary>
        /// These three codes are set by New and written by FirstSave to OFPRJ, OFDEP and OFCTNUM;
        /// they stay empty until New is called.
        /// </summary>
        private string _ProjectCode = "";
        private string _DepartmentCode = "";
        private string _CTCode = "";
        /// <summary>
        /// Builds the form without a preselected node, so InitializeTreeView only fills the trees.
        /// Any exception during setup is swallowed and the form still opens.
        /// </summary>
        public FormDesignSheet()        
        {
            try
            {
                TitleImageClass.TitleImage(this);
                InitializeComponent();
                this.WindowState = FormWindowState.Maximized ;   
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Keeps node so that InitializeTreeView can later walk the left tree to it and open it as
        /// a template.
        /// </summary>
        public FormDesignSheet(TreeNode node)
        { 
            try
            {
                TitleImageClass.TitleImage(this);
                Node = node;
                InitializeComponent();
                this.WindowState = FormWindowState.Maximized ;            
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, and turns null
        /// into an empty string; for example ab'c becomes ab''c.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// The body is empty, so nothing from the base LoadTabControl runs for this form.
        /// </summary>
        public override void LoadTabControl()
        {
        }

        /// <summary>
        /// The visibility changes come after base.LoadUI, so they are the last ones applied: open,
        /// search, save, print-all and the new button are hidden, while compute and the drop-down
        /// are shown.
        /// </summary>
        public override void LoadUI()
        {
            try
            {
                base.LoadUI();

                this.Cell.t_Open.Visible = false;
                this.Cell.t_Search.Visible = false;
                this.Cell.t_Save.Visible = false;
                this.Cell.t_PrintAllSheets.Visible = false;
                this.Cell.t_Compute.Visible = true;
                this.btnNew.Visible = false;
                this.Cell.toolStripDropDownButton1.Visible = true;
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Runs Tager through the base handler only when HaveActionAuth allows it; otherwise only a
        /// warning is shown and the command does nothing.
        /// </summary>
        public override void Excute(string Tager)
        {
            if (HaveActionAuth(Tager))
            {
                base.Excute(Tager);
            }
            else
            {
                Cyroto.Client.BizUI.FrameManager.ShowWarning("您没用使用该功能的权限!");
            }
        }

        /// <summary>
        /// Reads the SYS_ACTIONAUTH user rows whose AUTHOR is the login user name and role rows
        /// whose AUTHOR is the login role code, user rows first, and uses only the
        /// first row's ACTIONTYPEFLAG, which is a list split on '|'. Each item is trimmed and
        /// compared without regard to case. For example, with 'save|Open' and Tager ' OPEN', the
        /// second item matches and the method returns true. A null table, no rows or an empty flag
        /// all return false.
        /// </summary>
        public virtual bool HaveActionAuth(string Tager)
        {
            string currentUser = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName.ToString();
            string roleName = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleCode;
            string strSql = " SELECT  ID, UIID, AUTHTYPEFLAG, AUTHOR, ACTIONTYPEFLAG ,SCTS FROM SYS_ACTIONAUTH  where (AUTHTYPEFLAG = '@USER' and AUTHOR = '" + SqlText(currentUser) + "') or (AUTHTYPEFLAG = '@ROLE' and AUTHOR = @p0) order by AUTHTYPEFLAG desc";
            DataSet DS = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", strSql, new object[] { roleName });
            DataTable DT = DS == null ? null : DS.Tables[0];
            if (DT == null) return false;
            if (DT.Rows.Count == 0) return false;
            if (DT.Rows[0]["ACTIONTYPEFLAG"].ToString().Trim() == "")
            {
                return false;
            }
            string str;
            str = DT.Rows[0]["ACTIONTYPEFLAG"].ToString().Trim();

            string[] strArray = str.Split('|');
            for (int i = 0; i < strArray.Length; i++)
            {
                if (strArray[i].ToString().ToUpper().Trim() == Tager.Trim().ToUpper())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// After the base toolbar is built, the cut, copy and paste buttons are removed for both
        /// selections and single cells, so those commands never appear here.
        /// </summary>
        public override void LoadToolBar()
        {
            base.LoadToolBar();
            MyToolStrip.Items.Remove(btnCut);
            MyToolStrip.Items.Remove(btnCopy);
            MyToolStrip.Items.Remove(btnPaste);
            MyToolStrip.Items.Remove(btnCutCell);
            MyToolStrip.Items.Remove(btnCopyCell);
            MyToolStrip.Items.Remove(btnPasteCell);
        }

        /// <summary>
        /// Hooks both double-click handlers, then fills the trees. The left tree comes from
        /// BizTrees over TEMPLET, with sheets shown and draggable; the right tree gets the table
        /// type tree. Any exception is swallowed.
        /// </summary>
        public override void InitializeTreeView()
        {
            try
            {
                TreeViewLeft.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewLeft_NodeMouseDoubleClick);
                BizTrees bizTree = new BizTrees("TEMPLET");
                bizTree.AllowSheetDrag=true;
                bizTree.IsDispSheet=true;
                bizTree.GetLocalSiteTree(this.TreeViewLeft);


                TreeViewRight.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewRight_NodeMouseDoubleClick);
                bizTree.GetTableTypeTree(this.TreeViewRight);

                // LoadAllNode selects every node, depth first, before Node is opened. Clearing
                // SelectedNode first makes the assignment to Node a new selection, even if the
                // walk already left it selected.
                if (Node != null)
                {
                    LoadAllNode(TreeViewLeft.TopNode);
                    TreeViewLeft.ExpandAll();

                    TreeViewLeft.SelectedNode = null;
                    TreeViewLeft.SelectedNode = Node;
                    ShowSheet();
                }
            }
            catch
            { 
            }
           
        }

        /// <summary>
        /// Selects in_Node and then each child in turn, recursing only into children that have
        /// their own children. The tree's selection therefore ends on the last node visited. Any
        /// exception stops the walk and is shown as a warning.
        /// </summary>
        private void LoadAllNode(System.Windows.Forms.TreeNode in_Node)
        {
            try
            {
                    in_Node.TreeView.SelectedNode = in_Node;
                    foreach (TreeNode node in in_Node.Nodes)
                    {
                        in_Node.TreeView.SelectedNode = node ;
                        if(node.Nodes.Count >0)
                        LoadAllNode(node);
                    }
                 
            }
            catch (Exception ex)
            {
                Cyroto.Client.BizUI.FrameManager.ShowWarning(ex.Message);
            }
        }

        private void TreeViewRight_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ClickNode = e.Node;
            if (ClickNode != null)
            {
                Cyroto.Client.Selection selection = ClickNode.Tag as Cyroto.Client.Selection;
                if (selection != null && selection.TypeFlag == "@COLUMN")
                {
                    BindCell(selection);
                }
            }
        }

        private void TreeViewLeft_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ClickNode = e.Node;
            Cyroto.Client.Selection selection = e.Node.Tag as Cyroto.Client.Selection;

            if (selection == null) return;
            if (selection.TypeFlag != "@SHEET") return;                

            DialogResult dr = this.AlterSave(); if (dr == DialogResult.Cancel) return;

            SheetName = ClickNode.Text ;
            string sql;
         sql = "select EXPRESSION from BIZ_CDR_PRJSHEET where ID='" + SqlText(selection.ID) + "'";

         DataTable dtTemp = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);
         if (dtTemp == null || dtTemp.Rows.Count == 0) return;
            this.Cell.CellData = dtTemp.Rows[0][0] as byte[];
            this.CureentID = selection.ID;
            _isSave = true;

            // Special cells are applied to the active sheet only after the new data has replaced
            // it.
            this.SetSpecialCells(Cell.CellActiveSheet);
        }





        private void ShowSheet()
        { 
                    Cyroto.Client.Selection selection = Node.Tag as Cyroto.Client.Selection;

            if (selection == null) return;
            if (selection.TypeFlag != "@TEMPLET") return;

            DialogResult dr = this.AlterSave(); if (dr == DialogResult.Cancel) return;

            SheetName = Node.Text ;
            string sql;
            sql = "select EXPRESSION from BIZ_CDR_PRJMODE where ID='" + SqlText(selection.ID) + "'";
            DataTable dtTemp = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);
            if (dtTemp == null) return;
            this.Cell.CellData = dtTemp.Rows[0][0] as byte[];
            this.CureentID = selection.ID;

            _isSave = true;

            this.SetSpecialCells(Cell.CellActiveSheet);
        }

        /// <summary>
        /// Loads the sheet by id through DataUtility.GetBinaryData rather than a plain query, then
        /// sets cureentID, marks the sheet saved and applies special cells to the new active sheet.
        /// </summary>
        public override void OpenSheet(string SheetID)
        {
            byte[] arrData = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", SheetID, "EXPRESSION", 10240);
            this.Cell.CellData = arrData;
            cureentID = SheetID;
            _isSave = true;
            this.SetSpecialCells(this.Cell.CellActiveSheet);

            string sql = "select ID,SCTS,SCCT,SCAP,SCDF from BIZ_CDR_PRJSHEET where ID='" + SqlText(cureentID) + "'";
            DataTable dtTemp = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);
            if (dtTemp.Rows.Count == 0)
            { 
            }


        }
        public PublicEnum PublicEnumType
        {
            get { return _PublicEnumType; }
            set { _PublicEnumType = value; }
        }

        /// <summary>
        /// Inserts a new BIZ_CDR_PRJSHEET row through DlgSaveBasic, then writes the sheet bytes
        /// into that row's EXPRESSION.
        /// </summary>
        protected override void FirstSave()
        {
            // A sheet with more than 100 rows shows a hint and opens the cell property settings
            // before the save dialog appears.
            if (this.Cell.CellActiveSheet.Rows.Count > 100)
            {
                MessageBox.Show("行数比较多，建议您设置一下行数。", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information );
                this.Cell.SetCellProperty();
            }

            Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic DlgSaveBasic = new Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic();
            DlgSaveBasic.IsRunDialog = true;
            DlgSaveBasic.TableName = "BIZ_CDR_PRJSHEET";
            // The dialog shows the Code and Mode columns; Code is prefilled with what
            // GetCodeColNextCode returns for CODE, and Mode starts empty.
            StringCollection DisplayColumns = new StringCollection();
            DisplayColumns.AddRange(new string[] { "Code", "Mode" });
            DlgSaveBasic.DisplayColumns = DisplayColumns;  

            StringCollection ColumnValues = new StringCollection();
            bool isReadOnly = false;
            string code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_CDR_PRJSHEET", "CODE", "", ref isReadOnly);
            ColumnValues.AddRange(new string[] { code, "" });
            
            DlgSaveBasic.ColumnValues = ColumnValues;

            // Columns saved without being shown: a new GUID as ID, the login user name, the local
            // site, SCSV 0, SCCT 1, the current time, SCAP 1, the kind as an int in SCDF, and the
            // three codes set by New.
            Hashtable NotDispColNameAndValue = new Hashtable();
            NotDispColNameAndValue.Add("ID", System.Guid.NewGuid().ToString());
            NotDispColNameAndValue.Add("SCUS", Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName);
            NotDispColNameAndValue.Add("SCST", Cyroto.Client.BizCommon.GetLocalSite());
            NotDispColNameAndValue.Add("SCSV", 0);
            NotDispColNameAndValue.Add("SCCT", 1);
            NotDispColNameAndValue.Add("SCTS", System.DateTime.Now);
            double DefaultMult = 1;
            NotDispColNameAndValue.Add("SCAP", DefaultMult);
            NotDispColNameAndValue.Add("SCDF", (int)PublicEnumType);
            NotDispColNameAndValue.Add("OFPRJ", this.ProjectCode);
            NotDispColNameAndValue.Add("OFDEP", this.DepartmentCode);
            NotDispColNameAndValue.Add("OFCTNUM", this.CTCode);

            //保存表单内容
            CellControl Cell = new CellControl();
            Cell.Cell.Sheets[0] = this.Cell.CellActiveSheet;
            // EXPRESSION is inserted as DBNull; the bytes are written later by SaveBinaryData,
            // once the dialog has returned the row id.
            NotDispColNameAndValue.Add("EXPRESSION", DBNull.Value);
            DlgSaveBasic.NotDispColNameAndValue = NotDispColNameAndValue;

            // A one-row table for PRJSORT is passed to the dialog, holding OrderNumber under
            // DislayText and OrderDescription under Value, both filled by GetPrjSort.
            DataTable TempPart = new DataTable();
            TempPart.Columns.Add("ColName", typeof(System.String));
            TempPart.Columns.Add("DislayText", typeof(System.String));
            TempPart.Columns.Add("Value", typeof(System.String));
            DataRow dr = TempPart.NewRow();
            string OrderNumber = null;
            string OrderDescription = null;
            GetPrjSort(out OrderNumber, out OrderDescription);
            dr.ItemArray = new object[] { "PRJSORT", OrderNumber, OrderDescription };
            TempPart.Rows.Add(dr);

            // Nothing is saved unless the dialog returns OK. The id from SaveOrderByID becomes
            // cureentID, and only a result of 1 from SaveBinaryData marks the sheet saved;
            // otherwise a failure message is shown and _isSave keeps its value.
            if (DlgSaveBasic.ShowDialogEx(TempPart) == DialogResult.OK)
            {
                cureentID = DlgSaveBasic.SaveOrderByID ;

                int intRes = Cyroto.Client.BizUIS.Classes.DataUtility.SaveBinaryData("BIZ_CDR_PRJSHEET", "ID", cureentID, "EXPRESSION", this.Cell.CellData, 10240);
                if (intRes == 1)
                {
                    _isSave = true;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("保存不成功!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }


        public string ProjectCode
        {
            get { return _ProjectCode; }
            set { _ProjectCode = value; }
        }

        public string DepartmentCode
        {
            get { return _DepartmentCode; }
            set { _DepartmentCode = value; }
        }

        public string CTCode
        {
            get { return _CTCode; }
            set { _CTCode = value; }
        }

        /// <summary>
        /// A Cancel from AlterSave leaves everything unchanged. Otherwise the cell is cleared,
        /// SheetID becomes cureentID, and the kind and codes are stored. If no row has SheetID,
        /// SecondSave later falls back to FirstSave, which writes these values.
        /// </summary>
        public virtual void New(PublicEnum PublicEnumType, string SheetID, string PrjCode, string DepCode, string CTCode)
        {
            DialogResult dr = this.AlterSave(); if (dr == DialogResult.Cancel) return;

                this.Cell.New();
                cureentID = SheetID;
                this.PublicEnumType = PublicEnumType;
                this.ProjectCode = PrjCode;
                this.DepartmentCode = DepCode;
                this.CTCode = CTCode;
        }

        /// <summary>
        /// Reads the existing row for cureentID, and treats no row as a first save. After the bytes
        /// are written, SCCT becomes 2, SCAP rises by 0.0001 (1.0003 becomes 1.0004), and SCTS gets
        /// the current time; the row table is then sent to Update.
        /// </summary>
        protected override void SecondSave()
        {
            try
            {
                string sql = "select ID,SCTS,SCCT,SCAP,SCDF from BIZ_CDR_PRJSHEET where ID='" + SqlText(cureentID) + "'";
                DataTable dtTemp = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);
                if (dtTemp.Rows.Count == 0)
                {
                    this.FirstSave();
                    return;    
                }
                int intRes = Cyroto.Client.BizUIS.Classes.DataUtility.SaveBinaryData("BIZ_CDR_PRJSHEET", "ID", cureentID, "EXPRESSION", this.Cell.CellData, 10240);
                if (intRes == 1)
                {
                    dtTemp.Rows[0]["SCCT"] = 2;
                    double DefaultMult = 1;
                    // An empty or non-numeric SCAP makes the parse throw, so the value falls back
                    // to 1; a DBNull value prints as empty text and takes this path.
                    try
                    {
                        double DB1 = double.Parse(dtTemp.Rows[0]["SCAP"].ToString());
                        DefaultMult = DB1 + 0.0001;
                    }
                    catch
                    { 
                    }
                    dtTemp.Rows[0]["SCAP"] = DefaultMult;
                    dtTemp.Rows[0]["SCTS"] = DateTime.Now;
                    Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dtTemp);

                    // _isSave is set only after both the binary write and the Update call return
                    // without throwing.
                    _isSave = true;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("保存不成功!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存不成功，原因是：\n\r" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Static form of SecondSave for a given id and CellControl, with no form state. When no
        /// row exists it returns without inserting anything, and it never touches _isSave.
        /// </summary>
        public static void SaveSheetToFile(string SheetID, Cyroto.Client.BizUI.CellControl Cell)
        {
            try
            {
                string sql = "select ID,SCTS,SCCT,SCAP,SCDF from BIZ_CDR_PRJSHEET where ID='" + SqlText(SheetID) + "'";
                DataTable dtTemp = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);
                if (dtTemp.Rows.Count == 0)
                {
                    return;
                }
                int intRes = Cyroto.Client.BizUIS.Classes.DataUtility.SaveBinaryData("BIZ_CDR_PRJSHEET", "ID", SheetID, "EXPRESSION", Cell.CellData, 10240);
                if (intRes == 1)
                {
                    dtTemp.Rows[0]["SCCT"] = 2;
                    double DefaultMult = 1;
                    try
                    {
                        double DB1 = double.Parse(dtTemp.Rows[0]["SCAP"].ToString());
                        DefaultMult = DB1 + 0.0001;
                    }
                    catch
                    {
                    }
                    dtTemp.Rows[0]["SCAP"] = DefaultMult;
                    dtTemp.Rows[0]["SCTS"] = DateTime.Now;
                    Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dtTemp);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("保存不成功!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存不成功，原因是：\n\r" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}

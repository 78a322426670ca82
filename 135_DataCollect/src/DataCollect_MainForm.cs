/*
 * Lets the user build a summary-report design: pick a source sheet in the right tree, attach
 * summary operations to cells of the cell control, and save the design as a row in
 * BIZ_CDR_DATARPT. Each summary is recorded twice: as a note "op(x:y)" on the target cell and as
 * an entry in xmlDoc, whose InnerXml is copied into the active sheet's Tag after every change. The
 * fields TmpID, SheetID, SelectData, cureentID and _isSave are shared by the tree handlers, the
 * add/remove handlers and the save paths. A source sheet must be chosen before a summary can be
 * added, and AlterSave runs before New or before opening a saved design so unsaved edits can be
 * kept. The left tree's context menu refreshes, deletes and renames saved designs.
 */
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using SheetDesign;
using Cyroto.Client.BizUI;
using FarPoint.Win.Spread;
using System.Xml;
using Cyroto.Client;
using Cyroto.Services;


namespace DataCollect
{
    /// <summary>
    /// Signature of FrmSheet.SelectCell, raised when the user picks a source cell;
    /// frmSheet_SelectCell handles it.
    /// </summary>
    public delegate void SelectCellEventHandler(object sender, SelectCellEventArgs e);
    /// <summary>
    /// Signature of FrmSelectData.selectChange, which hands back the chosen data record ID.
    /// </summary>
    public delegate void SelectedDataEventHandler(object sender, SelectedDataEventArgs e);

    public partial class MainForm : LayoutBase
    {
        /// <summary>
        /// Built in LoadCellContextMenu, not in InitializeComponent, together with
        /// RemoveComputeMenuItem.
        /// </summary>
        private ToolStripMenuItem AddComputeMenuItem;
        private ToolStripMenuItem RemoveComputeMenuItem;
        /// <summary>
        /// Holds the summaries under a Computs root; null until CheckXmlDoc builds one or an opened
        /// design's sheet Tag is parsed.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Stored as DATAIDS; once set, AddComputeMenuItem_Click skips the data selection dialog
        /// until New clears it.
        /// </summary>
        protected string SelectData = null;
        /// <summary>
        /// Taken from a right-tree sheet node's Value, which TreeViewRight_AfterSelect fills with
        /// the parent mode node's Code.
        /// </summary>
        protected string TmpID = null;
        /// <summary>
        /// ID of the source row in BIZ_CDR_PRJSHEET, used by GetSheetExpression and saved as
        /// SHEETID.
        /// </summary>
        protected string SheetID = null;
        /// <summary>
        /// Right-tree node painted Chocolate as the current source; set back to White when a saved
        /// design is opened.
        /// </summary>
        private TreeNode OperateNode;
       /// <summary>
       /// ID of the loaded or saved design; null or empty makes the next save go through FirstSave.
       /// </summary>
       protected string cureentID = null;
        private ContextMenuStrip LeftcontextMenu;
        private IContainer components;
        private ToolStripMenuItem RefeshMenuItem;
        private ToolStripMenuItem DeleteMenuItem;
        private ToolStripMenuItem RenameMenuItem;
        public MainForm()
        {
            base.GUID = "55C3C4D4-BBBC-4812-BC24-4ECE797001FA";
            this.Text = "数据统计";
            // GUID and title are set before the designer code runs.
            InitializeComponent();
        }
        public override void LoadUI()
        {
            base.LoadUI();
            // Runs after base.LoadUI so the cell control exists when the menu is attached to it.
            LoadCellContextMenu();
        }
        public virtual void LoadCellContextMenu()
        {
            // A new strip is made on each call, so the Clear below only acts on an empty
            // collection.
            base.CellcontextMenu = new ContextMenuStrip();
            base.CellcontextMenu.Items.Clear();

            AddComputeMenuItem = new ToolStripMenuItem();
            AddComputeMenuItem.Name = "AddCompute";
            AddComputeMenuItem.Size = new System.Drawing.Size(160, 22);
            AddComputeMenuItem.Text = "添加统计(&C)";
            AddComputeMenuItem.Click += new EventHandler(AddComputeMenuItem_Click);
            
            RemoveComputeMenuItem = new ToolStripMenuItem();
            RemoveComputeMenuItem.Name = "RemoveCompute";
            RemoveComputeMenuItem.Size = new System.Drawing.Size(160, 22);
            RemoveComputeMenuItem.Text = "删除统计";
            RemoveComputeMenuItem.Click += new EventHandler(RemoveComputeMenuItem_Click);

            // Remove is added first, so it appears above Add in the menu.
            CellcontextMenu.Items.Add(RemoveComputeMenuItem);
            CellcontextMenu.Items.Add(AddComputeMenuItem);
            Cell.Cell.ContextMenuStrip = CellcontextMenu;
        }

        public override void SetAttributeCell()
        {
            // Any edit in the cell control raises DataDirty and marks the design unsaved.
            Cell.DataDirty += new Cyroto.Client.BizUI.CellControl.DataDirtyHandler(Cell_DataDirty);
        }

        private void Cell_DataDirty()
        {
            // With _isSave false, AlterSave asks before New or before opening another design.
            _isSave = false;
        }

        private static string Escape(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal, e.g. O'Neil becomes
            // O''Neil; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 删除统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveComputeMenuItem_Click(object sender, EventArgs e)
        {
            // The note must have the form written by frmSheet_SelectCell.
            string opr = Cell.Cell.ActiveSheet.ActiveCell.Note;
            int x, y;
            if (string.IsNullOrEmpty(opr)) return;
            // "SUM(3:5)" splits into "SUM", "3:5" and an empty tail, giving m_opr "SUM", x 3, y 5;
            // a note without parentheses or with non-numeric parts throws here or in int.Parse.
            string[] msgStr = opr.Split('(', ')');
            string m_opr = msgStr[0];
            string[] idxs = msgStr[1].Split(':');
            x = int.Parse(idxs[0]);
            y = int.Parse(idxs[1]);
             XmlHelper.RemoveComput(xmlDoc, m_opr, x, y);
            // Tag is refreshed before the note is cleared; an empty note lets the cell take a new
            // summary.
            Cell.Cell.ActiveSheet.Tag = xmlDoc.InnerXml;
            Cell.Cell.ActiveSheet.ActiveCell.Note = "";
            _isSave = false;
        }
        /// <summary>
        /// 添加统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddComputeMenuItem_Click(object sender, EventArgs e)
        {
            // A non-empty note means the cell already holds a summary; only one is allowed per
            // cell.
            if (!string.IsNullOrEmpty(Cell.Cell.ActiveSheet.ActiveCell.Note))
            {
                MessageBox.Show("不能重复要一个单元格中进行计算汇总！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Both IDs are set by double-clicking a sheet node in the right tree.
            if (string.IsNullOrEmpty(TmpID)||string.IsNullOrEmpty(SheetID))
            { MessageBox.Show("请选择要统计的表单！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information); return; }

            // The dialog reports its choice through selectChange; if it closes without one,
            // SelectData stays null and the flow still goes on to the sheet dialog.
            if(string.IsNullOrEmpty(SelectData))
            {FrmSelectData frmselect = new FrmSelectData(TmpID, SheetID);
            frmselect.selectChange += new SelectedDataEventHandler(frmselect_selectChange);
            frmselect.ShowDialog();
            }
            // The source form expression is read again each time, so it always matches the
            // form currently chosen.
            sheetExpression = null; GetSheetExpression();
            // If the lookup failed, sheetExpression is still null and FrmSheet receives null.
            FrmSheet frmSheet = new FrmSheet(sheetExpression);
            // The picked source cell and operation come back through SelectCell, handled by
            // frmSheet_SelectCell.
            frmSheet.SelectCell += new SelectCellEventHandler(frmSheet_SelectCell);
            frmSheet.ShowDialog();

           
        }

        /// <summary>
        /// 选中单元格返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void frmSheet_SelectCell(object sender, SelectCellEventArgs e)
        {
            // Makes sure a Computs document exists before the entry is appended.
            CheckXmlDoc();
            // The entry pairs the target cell (active row and column) with the source cell e.X and
            // e.Y.
            XmlHelper.AppendComput(xmlDoc, e.Op, Cell.Cell.ActiveSheet.ActiveCell.Row.Index, Cell.Cell.ActiveSheet.ActiveCell.Column.Index, e.X, e.Y);
            // Op "SUM" with X 3 and Y 5 gives "SUM(3:5)", the format RemoveComputeMenuItem_Click
            // parses back.
            Cell.Cell.ActiveSheet.ActiveCell.Note = e.Op+"("+e.X.ToString()+":"+e.Y.ToString()+")";
            Cell.Cell.ActiveSheet.Tag = xmlDoc.InnerXml;
            _isSave = false;
        }
        /// <summary>
        /// 获取该单元格的反计算编码表单式
        /// </summary>
        byte[] sheetExpression;
        protected void GetSheetExpression()
        {
            // Reads the source sheet's stored expression through the Agent service.
            string str_sql = "select EXPRESSION from BIZ_CDR_PRJSHEET where ID='" + Escape(SheetID) + "'";
            DataTable dtExp = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str_sql }) as DataTable;
            // On no row the field is left as it was; AddComputeMenuItem_Click sets it to null
            // first.
            if (dtExp == null || dtExp.Rows.Count == 0)
            {
                MessageBox.Show("发生未知的错误！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The as cast yields null when the column holds DBNull.
            this.sheetExpression = dtExp.Rows[0]["EXPRESSION"] as byte[];

        }
        /// <summary>
        /// 返回被选中数据记录的ID
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void frmselect_selectChange(object sender, SelectedDataEventArgs e)
        {
            this.SelectData = e.SelectDataID;
        }
        /// <summary>
        /// 检查Xml文档是否为空
        /// </summary>
        private void CheckXmlDoc()
        {
            // Builds a new empty Computs document when none exists or it has no nodes; an existing
            // one is reused.
            if (!(xmlDoc != null && xmlDoc.FirstChild != null && xmlDoc.HasChildNodes))
            {
                string xmlText = @"<?xml version = ""1.0"" encoding = ""utf-8"" ?>";
                xmlText += "<Computs></Computs>";
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlText);
            }
        }
        public override void ToolBarSaveMethod()
        {
            // No current ID means the design was never saved or was just cleared by New.
            if (string.IsNullOrEmpty(cureentID))
            {
                FirstSave();
            }
            else
            {
                OtherSave();
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        protected void OtherSave()
        {
            try
            {
                // The row is read first so Update can write the changed EXPRESSION back.
                string sql_head = "select ID,EXPRESSION from BIZ_CDR_DATARPT where ID='" + Escape(cureentID) + "'";
                DataTable dtSave = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql_head }) as DataTable;
                // When no row matches the ID, the design is saved as a new record instead.
                if (dtSave.Rows.Count == 0)
                {
                    FirstSave();
                    return;
                }

                // Only EXPRESSION changes; SHEETID, TMPID and DATAIDS keep their stored values.
                dtSave.Rows[0]["EXPRESSION"] = base.Cell.CellData;
                int RowId = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dtSave });
                // The Update service reports failure as -1.
                if (RowId == -1)
                {
                    MessageBox.Show("保存不成功，请检查您输入的数据！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    dtSave.AcceptChanges();
                    // _isSave becomes true only on success, which AlterSave checks after calling
                    // ToolBarSaveMethod.
                    _isSave = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a null result from the query, leaves _isSave false.
                MessageBox.Show("保存不成功，原因是：\n\r" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        protected void FirstSave()
        {
            // The dialog shows only NAME; the values in dic are saved without being shown.
            DlgSaveBasic DlgSaveBasic = new DlgSaveBasic();
            DlgSaveBasic.TableName = "BIZ_CDR_DATARPT ";
            StringCollection DispColNames = new StringCollection();
            DispColNames.AddRange(new string[] { "NAME" });
            DlgSaveBasic.DisplayColumns = DispColNames;
            
            Hashtable dic = new Hashtable();
            // A new GUID is generated on every call.
            dic.Add("ID", Guid.NewGuid().ToString());
            dic.Add("SHEETID", this.SheetID);
            dic.Add("DATAIDS", this.SelectData);
            dic.Add("TMPID", this.TmpID);
            dic.Add("EXPRESSION", base.Cell.CellData);
            DlgSaveBasic.NotDispColNameAndValue = dic;
            bool saved = false;
            // Only OK marks the design saved; a cancelled dialog leaves _isSave false, so
            // AlterSave returns Cancel.
            if (DlgSaveBasic.ShowDialogEx(ref saved) == DialogResult.OK)
            {
                // Later saves go through OtherSave with this ID.
                cureentID = DlgSaveBasic.SaveOrderByID;
                _isSave = true;
            }
        }

        public override void ToolBarNewMethod()
        {
            // Only Cancel stops; Yes after a successful save, No and None all reset the design.
            DialogResult dt = AlterSave();
            if (dt == DialogResult.Cancel) { return; }
            else
            {
                base.Cell.New();//清空
                // Clearing the IDs makes the next save insert a new record and lets the right tree
                // choose a source again.
                xmlDoc = null;
                cureentID = null;
                TmpID = null;
                SheetID = null;
                SelectData = null;
            }
        }

        #region TreeLoad
        public override void InitializeTreeView()
        {
            BizUIS BizUIS = new BizUIS();
            // TopNodeText is set before each LoadTrees call, so the two trees get their own root
            // captions.
            BizUIS.TopNodeText = "示例公司项目部";
            BizUIS.LoadTrees(TreeViewRight, "ModeSheetTree");
            TreeViewRight.AfterSelect += new TreeViewEventHandler(TreeViewRight_AfterSelect);
            BizUIS.TopNodeText = "已设计汇总表";
            BizUIS.LoadTrees(TreeViewLeft, "ComputSheet");
            // Handlers are attached after the trees are loaded.
            TreeViewLeft.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewLeft_NodeMouseDoubleClick);
            TreeViewRight.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewRight_NodeMouseDoubleClick);
        }

        protected void TreeViewLeft_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            base.ClickNode = e.Node;

            Selection node = e.Node.Tag as Selection;
            // Only saved-design nodes open a design.
            if (node == null || node.TypeFlag != "@Comput")
                return;

           // Cancel keeps the current design and its unsaved edits.
           DialogResult dt = AlterSave();
            if(dt==DialogResult.Cancel){
                return;
            }
            else
            {
                string strSql = "select sheetID,TmpID,DATAIDS,EXPRESSION from BIZ_CDR_DATARPT where ID='" + Escape(node.Code) + "'";
                DataTable OneRecord = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;
                // An empty result means the record no longer exists, so nothing is loaded.
                if (OneRecord == null || OneRecord.Rows.Count == 0)
                    return;

                // CellData is loaded first, so the Tag read below comes from the opened design.
                base.Cell.CellData = OneRecord.Rows[0]["EXPRESSION"] as byte[];
                SheetID = OneRecord.Rows[0]["SheetID"].ToString();
                TmpID = OneRecord.Rows[0]["TmpID"].ToString();
                SelectData = OneRecord.Rows[0]["DATAIDS"].ToString();
                string xml = Cell.Cell.ActiveSheet.Tag as string;
                // When the Tag is empty, xmlDoc is cleared so CheckXmlDoc builds a fresh one.
                xmlDoc = null;
                if (!string.IsNullOrEmpty(xml))
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xml);
                }
                // With cureentID set and _isSave true, the next save updates this record and no
                // prompt appears until an edit.
                cureentID = node.ID;
                _isSave = true;
                // The source now comes from the record, so the old right-tree highlight is
                // cleared.
                if (OperateNode!=null)
                {
                    OperateNode.BackColor = Color.White;
                    OperateNode = null;
                }
               
            }
        }
        private void TreeViewRight_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Once a source is chosen, further double-clicks are ignored until New or opening a
            // design replaces it.
            if (!string.IsNullOrEmpty(TmpID)&&!string.IsNullOrEmpty(SheetID))
                return;
            base.ClickNode = e.Node;

            Selection node = base.ClickNode.Tag as Selection;
            // Only sheet children added by TreeViewRight_AfterSelect qualify.
            if (node == null || node.TypeFlag!="@Sheet")
              return;
              OperateNode = e.Node;
              // Value is the parent mode's Code and ID the sheet row ID.
              TmpID = node.Value;
              SheetID = node.ID;
              OperateNode.BackColor = Color.Chocolate;
        }
        /// <summary>
        /// 绑定子节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TreeViewRight_AfterSelect(object sender, TreeViewEventArgs e)
        {
            
           // Only mode nodes get sheet children loaded under them.
           base.ClickNode = e.Node;
           Selection node = base.ClickNode.Tag as Selection;
          
            if (node == null || node.TypeFlag != "@MODE")
                return;
           
            // The mode's SHEETID is a '|'-separated list of sheet IDs, expanded by GetSheetTable.
            string strsql1 = "select SHEETID from BIZ_CDR_PRJMODE where code ='" + Escape(node.Code) + "'";
            DataTable dt1 = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strsql1 }) as DataTable;
            DataTable dt2 = GetSheetTable(dt1);
            // Both queries run on every selection, because the check for existing children comes
            // after them.
            if (dt2 == null || dt2.Rows.Count == 0)
            { return; }

            // Children are added only on the first selection; later selections keep the existing
            // ones.
            if (base.ClickNode.Nodes.Count > 0)
                return;
            // Each sheet row becomes a "@Sheet" child with image index 2, which
            // TreeViewRight_NodeMouseDoubleClick accepts as a source.
            foreach (DataRow row in dt2.Rows)
            {
                Selection childnode = new Selection();
                childnode.ID = row["ID"].ToString();
                childnode.Code = row["CODE"].ToString();
                childnode.Description = row["MODE"].ToString();
                childnode.TypeFlag = "@Sheet";
                childnode.Flag = "3";
                childnode.Value = node.Code;
                childnode.Value4 = "false";
                TreeNode child = new TreeNode(row["MODE"].ToString(), 2, 2);
                child.Tag = childnode;
                base.ClickNode.Nodes.Add(child);
                
            }


        }

        /// <summary>
        ///选中节点绑定子节点
        /// </summary>
        /// <param name="SheetIDdt"></param>
        /// <returns></returns>
        private DataTable GetSheetTable(DataTable SheetIDdt)
        {
            // Only the first row's SHEETID is used; no rows gives null.
            if (SheetIDdt == null || SheetIDdt.Rows.Count == 0)
                return null;
            StringBuilder strSb1 = new StringBuilder();
            strSb1.Append("select CODE,MODE,PRJSORT,ID from BIZ_CDR_PRJSHEET where ID in");
            string tmpID = SheetIDdt.Rows[0]["SHEETID"].ToString();

            // "A|B|C" yields "where ID in('A','B','C')"; a single "A" hits both the first and last
            // branches and yields "in('A')"; an empty value yields "in('')".
            string[] str = tmpID.Split('|');
            for (int i = 0; i < str.Length; i++)
            {
                if (i == 0)
                {
                    strSb1.Append("(");
                }
                if (i != str.Length - 1)
                {
                    strSb1.Append("'");
                    strSb1.Append(Escape(str[i]));
                    strSb1.Append("'");
                    strSb1.Append(",");
                }
                else
                {
                    strSb1.Append("'");
                    strSb1.Append(Escape(str[i]));
                    strSb1.Append("'");
                    strSb1.Append(")");

                }


            }
            string strSql1 = strSb1.ToString();
            // Returns null when the service result is not a DataTable.
            return Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql1 }) as DataTable;
        }
        /// <summary>
        /// 保存对话框
        /// </summary>
        /// <returns></returns>
        private DialogResult AlterSave()
        {
            // Returns None when there is nothing to save, otherwise the user's answer; callers
            // stop only on Cancel.
            if(!_isSave)
            {
                DialogResult result = MessageBox.Show("是否保存对当前文档的更改？", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                     // A failed or cancelled save returns Cancel, so the caller keeps the design.
                     ToolBarSaveMethod();
                     if (!_isSave) return DialogResult.Cancel;
                }
                return result;
            }
            // None is not Cancel, so callers go ahead.
            return DialogResult.None;
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Designer layout; it also attaches LeftcontextMenu to TreeViewLeft and wires its three
        /// items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LeftcontextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RefeshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl.SuspendLayout();
            this.TabPageLeft.SuspendLayout();
            this.TabPageRight.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.LeftcontextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Size = new System.Drawing.Size(270, 342);
            // 
            // TabPageLeft
            // 
            this.TabPageLeft.Size = new System.Drawing.Size(262, 317);
            // 
            // TabPageRight
            // 
            this.TabPageRight.Size = new System.Drawing.Size(262, 317);
            // 
            // panelCell
            // 
            this.panelCell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCell.Location = new System.Drawing.Point(274, 0);
            this.panelCell.Size = new System.Drawing.Size(399, 368);
            // 
            // TreeViewLeft
            // 
            this.TreeViewLeft.ContextMenuStrip = this.LeftcontextMenu;
            this.TreeViewLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewLeft.LineColor = System.Drawing.Color.Black;
            this.TreeViewLeft.Location = new System.Drawing.Point(3, 3);
            this.TreeViewLeft.Size = new System.Drawing.Size(256, 311);
            // 
            // TreeViewRight
            // 
            this.TreeViewRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewRight.LineColor = System.Drawing.Color.Black;
            this.TreeViewRight.Location = new System.Drawing.Point(3, 3);
            this.TreeViewRight.Size = new System.Drawing.Size(256, 311);
            // 
            // MainForm
            // 
            this.containerControl.Controls.SetChildIndex(this.panelCell, 0);
            // 
            // LeftcontextMenu
            // 
            this.LeftcontextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RefeshMenuItem,
            this.DeleteMenuItem,
            this.RenameMenuItem});
            this.LeftcontextMenu.Name = "LeftcontextMenu";
            this.LeftcontextMenu.Size = new System.Drawing.Size(125, 70);
            this.LeftcontextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.LeftcontextMenu_Opening);
            // 
            // RefeshMenuItem
            // 
            this.RefeshMenuItem.Name = "RefeshMenuItem";
            this.RefeshMenuItem.Size = new System.Drawing.Size(124, 22);
            this.RefeshMenuItem.Text = "刷新(&R)";
            this.RefeshMenuItem.Click += new System.EventHandler(this.RefeshMenuItem_Click);
            // 
            // DeleteMenuItem
            // 
            this.DeleteMenuItem.Name = "DeleteMenuItem";
            this.DeleteMenuItem.Size = new System.Drawing.Size(124, 22);
            this.DeleteMenuItem.Text = "删除(&D)";
            this.DeleteMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            // 
            // RenameMenuItem
            // 
            this.RenameMenuItem.Name = "RenameMenuItem";
            this.RenameMenuItem.Size = new System.Drawing.Size(124, 22);
            this.RenameMenuItem.Text = "重命名(&M)";
            this.RenameMenuItem.Click += new System.EventHandler(this.RenameMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(673, 439);
            this.Name = "MainForm";
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.tabControl.ResumeLayout(false);
            this.TabPageLeft.ResumeLayout(false);
            this.TabPageRight.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.LeftcontextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

       
        private void LeftcontextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Picks the node under the mouse, since a right-click does not select a tree node.
            ClickNode = TreeViewLeft.GetNodeAt(TreeViewLeft.PointToClient(Control.MousePosition));
            if (ClickNode == null)
            {
                // No node under the mouse means the menu is not shown.
                e.Cancel = true;
            }
            if (ClickNode != null)
            {

                // The node is also selected so the user sees which one the menu acts on.
                TreeViewLeft.SelectedNode = ClickNode;
                Selection node = ClickNode.Tag as Selection;
                // Delete and Rename are enabled only for saved-design nodes without children.
                if (node == null || node.TypeFlag != "@Comput" || ClickNode.Nodes.Count>0)
                {
                    DeleteMenuItem.Enabled = false;
                    RenameMenuItem.Enabled = false;
                }
                else
                {
                    DeleteMenuItem.Enabled = true;
                    RenameMenuItem.Enabled = true;
                }
            }
        }


        /// <summary>
        /// 刷新一下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefeshMenuItem_Click(object sender, EventArgs e)
        {
            if (ClickNode == null)
                return;
            Selection Node = ClickNode.Tag as Selection;
            if (Node == null)
                return;
            // The top node is ignored; any other node rebuilds the whole left tree.
            if (Node.TypeFlag == "@TOPNODE")
                return;
            BizTrees Trees = new BizTrees();
            Trees.IsDispSheet=true;
            Trees.Refresh(TreeViewLeft);
        }
        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            // Answering No does nothing.
            if (MessageBox.Show("确实要把此节点删除吗？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            { }
            else
            {
                if (ClickNode == null)
                    return;
                Selection node = ClickNode.Tag as Selection;

                // Same conditions under which LeftcontextMenu_Opening enables the item.
                if (node == null || node.TypeFlag != "@Comput"||ClickNode.Nodes.Count >0 )
                    return;

                string strsql = "select ID from BIZ_CDR_DATARPT where ID='" + Escape(node.ID) + "'";     //检查节点
                DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strsql }) as DataTable;
                if (dt.Rows.Count == 0)
                {
                    strsql = "select ID from BIZ_CDR_DATARPT where ID='" + Escape(node.ID) + "'";
                    dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strsql }) as DataTable;
                }
                // When no record matches, only the tree node is removed.
                if (dt.Rows.Count == 0)
                {
                    ClickNode.Remove();
                    return;
                }

                // Marks the row deleted so Update sends the delete.
                dt.Rows[0].Delete();                                                 //修改数据库

                int rows = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
                if (rows == -1)
                {
                    MessageBox.Show("删除不成功！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The node is removed only after the service reports success.
                    ClickNode.Remove();
                    dt.AcceptChanges();
                }
            }
        }
        /// <summary>
        /// 重命名节点：在保存对话框中修改汇总表的 NAME
        /// </summary>
        private void RenameMenuItem_Click(object sender, EventArgs e)
        {
            // ClickNode is the node found by LeftcontextMenu_Opening.
            Selection node = ClickNode.Tag as Selection;
            if (node == null || node.TypeFlag != "@Comput") return;
            DlgSaveBasic dlg = new DlgSaveBasic();
            dlg.IsRunDialog = true;
            dlg.TableName = "BIZ_CDR_DATARPT";
            StringCollection col = new StringCollection();
            col.Add("NAME");
            dlg.DisplayColumns = col;
            DataTable dt = new DataTable();
            dt.Columns.Add("ColName", typeof(string));
            dt.Columns.Add("DislayText", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            // One row gives the NAME column with the node's current text as both label and
            // starting value.
            dt.Rows.Add(new string[] { "NAME", ClickNode.Text, ClickNode.Text });
            // Tells the dialog which record to update.
            dlg.SaveOrderByID = node.ID;
            if (dlg.ShowDialogEx(dt) == DialogResult.OK && dlg.IsSucessed)
            {
                // The new name is read from the dialog's editorNAME control, searched through all
                // child controls; Find returns an empty array when it is absent, so indexing it
                // throws.
                ClickNode.Text = ((IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit)(dlg.Controls.Find("editorNAME", true)[0])).Getvalue().ToString();
            }
        }
        #endregion

        }
}

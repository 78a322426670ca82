/*
 * Edits cell-based input layouts and stores each one as an XML string in the SYS_CELLINPUT table.
 * The left tree lists saved layouts: double-clicking an "@CELL" node loads its EXPRESSION into the
 * Cell control and records the row's ID in cureentID. The right tree lists table columns:
 * double-clicking one tags the active cell with a dotted reference. ToolBarSaveMethod looks up
 * cureentID to choose between inserting a new row (through AddUpdate and UpdateCardInpt) and
 * updating the found row. ToolBarNewMethod clears both the grid and cureentID so that the next
 * save inserts.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client;
using SheetDesign;
using CardDesign;

namespace CellInput
{
    /// <summary>
    /// 单元格输入设计器
    /// </summary>
    internal class CellDesigner : LayoutBase, Cyroto.Client.BizUIS.ICellDesigner
    {
        /// <summary>
        /// ID of the SYS_CELLINPUT row shown in the grid. It is set by a left-tree load or by
        /// UpdateCardInpt, cleared by ToolBarNewMethod, and read by ToolBarSaveMethod; LoadView and
        /// SaveCardView leave it unchanged.
        /// </summary>
        private string cureentID;
        /// <summary>
        /// 服务调用客户包装类
        /// </summary>
        private CallServiceWrap callWrap = new CallServiceWrap();
        /// <summary>
        /// 构造函数
        /// </summary>
        public CellDesigner()
        {
            GUID = "282B79A2-CB32-4028-B0C9-F68E1E714BE0";
            try
            {
                InitializeComponent();
            }
            catch (Exception ex) { }
        }


        #region 实现属性和方法
        /// <summary>
        /// Starts true and is set back to true after LoadView reads a row or SaveCardView writes
        /// one; no shown code sets it to false.
        /// </summary>
        private bool _isSave=true;
        /// <summary>
        /// 服务调用类型
        /// </summary>
        public CallServiceWrap.Kind ServiceKind
        {
            // Passes straight through to callWrap, so it only affects LoadView and SaveCardView;
            // the tree and toolbar paths call Agent.CallService directly.
            get { return this.callWrap.LoginKind; }
            set { this.callWrap.LoginKind = value; }
        }
        /// <summary>
        /// 是否需要
        /// </summary>
        public bool Save
        {
            get { return _isSave; }
            set { _isSave = value; }
        }

        public string CurrentID
        {
            get { return cureentID; }
            set { cureentID = value; }
        }
        #endregion
        /// <summary>
        /// 把类转换为一个Xml
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // This XML string is exactly what gets written to the EXPRESSION column, and
            // DeSerialize or a load puts it back.
            return this.Cell.XmlDocument;
        }
        /// <summary>
        /// 把Xml转换为一个类
        /// </summary>
        /// <returns></returns>
        public void DeSerialize(string XmlExpression)
        {
            this.Cell.XmlDocument = XmlExpression;
        }
        /// <summary>
        /// 初始化界面的树
        /// </summary>
        public override void InitializeTreeView() 
        {
            // The left tree gets saved layouts under "CELLTREE"; the right tree gets the
            // table/column tree used for tagging cells.
            this.LoadListTree("CELLTREE");
            this.LoadTblDictionaryTree(null);
        }
        /// <summary>
        /// 加载树
        /// </summary>
        /// <param name="TreeName">树的SQL</param>
        public void LoadListTree(string TreeName)
        {
            Cyroto.Client.BizUIS.BizUIS bizUi = new Cyroto.Client.BizUIS.BizUIS();
            bizUi.LoadTrees(this.TreeViewLeft, TreeName);
        }


        /// <summary>
        /// 加载树
        /// </summary>
        /// <param name="TreeName">树的SQL</param>
        public void LoadTblDictionaryTree(string TreeName)
        {
            BizTrees ui = new BizTrees();
            ui.GetTableTypeTree(this.TreeViewRight);
        }

        /// <summary>
        /// 读取界面显示
        /// </summary>
        /// <param name="ViewID">ID</param>
        public void LoadView(string ViewID)//查看代码
        {
            // Quotes in the ID are doubled, so a'b becomes 'a''b' inside the literal.
            string sql = "select EXPRESSION from SYS_CELLINPUT where ID='" + EscapeSql(ViewID) + "'";
            DataTable dt = this.callWrap.GetDataTable(sql);
            // If nothing matches, the grid and the save flag keep their current values.
            if (dt != null && dt.Rows.Count > 0)
            {
                this.Cell.XmlDocument = dt.Rows[0][0].ToString();
                this._isSave = true;
            }
        }
        /// <summary>
        /// 保存到数据库
        /// </summary>
        public void SaveCardView()
        {
            try
            {
                string typeCode, typeDesc;
                // The chosen tree node supplies the TYPECODE and Description for the new row;
                // cancelling returns before any database call.
                CommonTreeDialog dlg = new CommonTreeDialog();
                dlg.TreeName = "CELLTREE";
                dlg.TypeFlag = "@CELL";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    typeCode = dlg.SelValue;
                    typeDesc = dlg.SelText;
                }
                else
                {
                    return;
                }
                string sql = "SELECT * FROM SYS_CELLINPUT";
                // Only the column layout is needed here; this path always adds a row with a fresh
                // GUID and never updates an existing one.
                DataTable dt = this.callWrap.GetTableStruct(sql);
                DataRow dr = dt.NewRow();
                dr["ID"] = System.Guid.NewGuid().ToString();
                dr["EXPRESSION"] = this.Serialize();
                dr["TYPECODE"] = typeCode;
                dr["Description"] = typeDesc;
                dt.Rows.Add(dr);
                int ret = this.callWrap.Update(dt);
                // Only -1 counts as failure; any other return value is treated as success.
                if (ret == -1)
                {
                    MessageBox.Show("保存不成功，请检查您输入的数据！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // Marks the added row as unchanged so the local table matches what was
                    // written.
                    dt.AcceptChanges();
                    this._isSave = true;
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog, the service call or a column name all end here as a
                // warning.
                MessageBox.Show("保存不成功，原因是：\n\r" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 加载界面
        /// </summary>
        public override void LoadUI()
        {
            base.LoadUI();
        }
        /// <summary>
        /// 初始化界面控件
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl.SuspendLayout();
            this.TabPageLeft.SuspendLayout();
            this.TabPageRight.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Size = new System.Drawing.Size(270, 342);
            // 
            // TabPageLeft
            // 
            this.TabPageLeft.Size = new System.Drawing.Size(262, 316);
            // 
            // TabPageRight
            // 
            this.TabPageRight.Size = new System.Drawing.Size(262, 316);
            // 
            // panelCell
            // 
            this.panelCell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCell.Location = new System.Drawing.Point(274, 0);
            this.panelCell.Size = new System.Drawing.Size(399, 368);
            // 
            // TreeViewLeft
            // 
            this.TreeViewLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewLeft.LineColor = System.Drawing.Color.Black;
            this.TreeViewLeft.Location = new System.Drawing.Point(3, 3);
            this.TreeViewLeft.Size = new System.Drawing.Size(256, 310);
            this.TreeViewLeft.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewLeft_NodeMouseDoubleClick);
            this.TreeViewLeft.NodeMouseClick += new TreeNodeMouseClickEventHandler(TreeViewLeft_NodeMouseClick);
            // 
            // TreeViewRight
            // 
            this.TreeViewRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewRight.LineColor = System.Drawing.Color.Black;
            this.TreeViewRight.Location = new System.Drawing.Point(3, 3);
            this.TreeViewRight.Size = new System.Drawing.Size(256, 310);
            this.TreeViewRight.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewRight_NodeMouseDoubleClick);
            this.TreeViewRight.NodeMouseClick += new TreeNodeMouseClickEventHandler(TreeViewRight_NodeMouseClick);
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.panelCell, 0);
            // 
            // CellDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(673, 439);
            this.Name = "CellDesigner";
            this.tabControl.ResumeLayout(false);
            this.TabPageLeft.ResumeLayout(false);
            this.TabPageRight.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void TreeViewLeft_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }
        private void TreeViewRight_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        private void TreeViewLeft_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // ClickNode is recorded before the tag is checked, so a non-layout node still becomes
            // the clicked node.
            this.ClickNode = e.Node;
            Selection sl = e.Node.Tag as Selection;
            if (sl != null)
            {
                // Only nodes flagged "@CELL" load a layout; this is the same flag SaveCardView
                // passes to its type dialog.
                if (sl.TypeFlag == "@CELL")
                {//双击加载数据
                    //读数据库中xml格式替代存储文件名
                    string sql = "select EXPRESSION from SYS_CELLINPUT where ID = '" + EscapeSql(sl.ID) + "'";
                    DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
                    // A null result leaves the grid and cureentID untouched.
                    if (dt == null) return;
                    Cell.XmlDocument = dt.Rows[0][0].ToString();
                    // Set after the XML is applied, so a later toolbar save finds this row and
                    // takes the update path.
                    cureentID = sl.ID;
                }
            }
        }
        private void TreeViewRight_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            int currRowIndex = Cell.CellActiveSheet.ActiveRowIndex;
            int currColIndex = Cell.CellActiveSheet.ActiveColumnIndex;
            Selection sl = (Selection)e.Node.Tag;
            // The tag content joins the node's values with a dot, e.g. Value3 "ORDERS" and Value
            // "QTY" give "ORDERS.QTY", stored under "@TBLCOL" at the active row and column.
            TagerStruct tempItem = new TagerStruct(currRowIndex, currColIndex, "@TBLCOL", sl.Value3 + "." + sl.Value);
            cellUtility.AddSheetTagItem(Cell.CellActiveSheet, tempItem);

            // All tags on the sheet are re-read after the add. Each SetCellNote call passes only
            // the content, so which cell shows the note is decided inside Cell.
            TagerStruct[] Tags = cellUtility.GetSheeTagItems(Cell.CellActiveSheet);
            foreach (TagerStruct Tag in Tags)
            {
                Cell.SetCellNote(Tag.Content);
            }
        }

        /// <summary>
        /// 工具栏的保存菜单的方法。 
        /// 由框架窗体的工具栏，去调用.需要实现IUIBase的这个方法
        /// 如果沒有調用這個方法的需要，就在其中寫一個return就行了。
        /// </summary>
        public override void ToolBarSaveMethod()
        {
            //1.根据ID查询数据库cardinput,如果存在更新，不存在添加
            string sql = "select * from SYS_CELLINPUT where id = '" + EscapeSql(cureentID) + "'";
            // When cureentID is null, EscapeSql returns null and the concatenation yields id = '',
            // so the query looks for a row with an empty ID.
            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
            FormCardName cdialog = new FormCardName();
            // No matching row means the layout is new, so the dialog opens blank and the insert
            // path runs.
            if (dt.Rows.Count <= 0)
            {
                if (cdialog.ShowDialog() == DialogResult.OK)
                {
                    // The card name is upper-cased before it becomes DESCRIPTION.
                    string str_CardName = cdialog.txb_CardName.Text.ToUpper();
                    string str_Type = cdialog.btnEdit_Type.Text;
                    string str_Order = cdialog.btnEdit_Order.Text;
                    string str_Col = cdialog.btnEdit_Col.Text;
                    string str_TreeName = cdialog.btnEdit_TreeName.Text;
                    string str_Input = cdialog.txb_Input.Text;
                    string str_Id = cdialog.btnEdit_Id.Text;
                    // The type code goes first (checked as str_value in AddUpdate) and the name
                    // second.
                    AddUpdate(str_Type, str_CardName, str_Order, str_Col, str_TreeName ,str_Input, str_Id);
                }
            }
            else
            {
                sql = "select * from SYS_CELLINPUT where id = '" + EscapeSql(cureentID) + "'";
                // dt only fills the dialog; dt_k is the copy that is edited and sent to Update.
                DataTable dt_k = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
                // The dialog is prefilled from the existing row so the user edits current values.
                cdialog.txb_CardName.Text = dt.Rows[0]["DESCRIPTION"].ToString();
                cdialog.btnEdit_Type.Text = dt.Rows[0]["TYPECODE"].ToString();
                cdialog.btnEdit_Order.Text = dt.Rows[0]["SORDER"].ToString();
                cdialog.btnEdit_Col.Text = dt.Rows[0]["RELATIONCOL"].ToString();
                cdialog.btnEdit_TreeName.Text = dt.Rows[0]["TREENAME"].ToString();
                cdialog.txb_Input.Text = dt.Rows[0]["INPUTTAGER"].ToString();
                if (cdialog.ShowDialog() == DialogResult.OK)
                {
                    string str_Type = cdialog.btnEdit_Type.Text;
                    string str_Order = cdialog.btnEdit_Order.Text;
                    string str_Col = cdialog.btnEdit_Col.Text;
                    string str_TreeName = cdialog.btnEdit_TreeName.Text;
                    string str_Input = cdialog.txb_Input.Text;
                    // The grid XML, type, tree name, input, column, order, user and time are
                    // written back; the name field is shown but not copied into the row.
                    dt_k.Rows[0]["EXPRESSION"] = this.Serialize();
                    dt_k.Rows[0]["TYPECODE"] = str_Type;
                    dt_k.Rows[0]["TREENAME"] = str_TreeName;
                    dt_k.Rows[0]["INPUTTAGER"] = str_Input;
                    dt_k.Rows[0]["RELATIONCOL"] = str_Col;
                    dt_k.Rows[0]["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                    dt_k.Rows[0]["SCTS"] = System.DateTime.Now;
                    dt_k.Rows[0]["SORDER"] = str_Order;
                    object Result = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt_k });
                    // Success is recognised only when the service result prints as "1".
                    if (Result.ToString() == "1")
                    {
                        FrameManager.ShowInformation("操作成功！");
                    }
                    else
                    {
                        FrameManager.ShowWarning("操作失败！");
                    }
                }
            }
        }

        private void AddUpdate(string str_value, string str_CareDec, string str_Order, string str_Col, string str_TreeName, string str_Input,string str_Id)
        {
            // An empty type code stops the save with a warning; a null one passes this check.
            if (str_value != string.Empty)
            {
                string str = this.Serialize();               
                // The returned table holds the existing rows plus one added row, and the whole
                // table is handed to Update.
                DataTable dt = UpdateCardInpt(str, str_value, str_CareDec, str_Order, str_Col, str_TreeName, str_Input, str_Id);
                object Result = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
                if (Result.ToString() == "1")
                {
                    FrameManager.ShowInformation("数据保存成功！");
                }
                else
                {
                    FrameManager.ShowWarning("数据保存失败！");
                }
            }
            else
            {
                FrameManager.ShowWarning("您尚未选择对应的类型！");
            }
        }

        /// <summary>
        /// 添加数据信息
        /// </summary>
        /// <param name="str"></param>
        /// <param name="str_value"></param>
        /// <param name="str_CareDec"></param>
        /// <param name="str_Order"></param>
        /// <returns></returns>
        private DataTable UpdateCardInpt(string str, string str_value, string str_CareDec, string str_Order, string str_Col, string str_TreeName, string str_Input, string str_Id)
        {
            // Existing rows are read so the table has the full column set; only the row appended
            // below is new.
            string sql = "SELECT ID, TYPECODE, DESCRIPTION, EXPRESSION, SORDER, TREENAME, INPUTTAGER, RELATIONCOL, SCUS, SCTS FROM SYS_CELLINPUT WHERE id <> '' ";
            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
            DataRow dr = dt.NewRow();
            dr["ID"] = System.Guid.NewGuid().ToString();
            // cureentID takes the new GUID before Update runs, so it keeps that ID even if the
            // save then fails, and the next toolbar save takes the update path.
            cureentID = dr["ID"].ToString();
            dr["TYPECODE"] = str_value;
            dr["DESCRIPTION"] = str_CareDec;
            dr["SORDER"] = str_Order;
            dr["EXPRESSION"] = str;
            dr["SCTS"] = System.DateTime.Now;
            dr["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
            dr["TREENAME"] = str_TreeName;
            dr["INPUTTAGER"] = str_Input;
            dr["RELATIONCOL"] = str_Col;
            dt.Rows.Add(dr);
            return dt;
        }

        /// <summary>
        /// 工具栏的新建菜单的方法。 
        /// 由框架窗体的工具栏，去调用.需要实现IUIBase的这个方法
        /// </summary>
        public override void ToolBarNewMethod()
        {
            // Clearing the ID makes the next toolbar save query id = '' and so normally take the
            // insert path.
            this.Cell.New();
            cureentID = null;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Null stays null, which string concatenation turns into an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}

/*
 * Shows a docked window for browsing and editing the rows of one table (BIZ_PSN_BASEINFO unless
 * TableName is changed), grouped by department. On load, BuildUI docks a department tree on the
 * left and a property panel on the right, and puts the grid in the centre. Clicking a tree node
 * calls DataBind, which filters on SelectByColumn, fetches a DataTable through Agent.CallService
 * and hooks custom cell drawing. That drawing turns stored values into display text through two
 * caches and scales picture cells. Toolbar buttons and context menus then save changed rows, open
 * FrmInsertOrUpdate, or send a delete statement to a remote service; a right-click on a grid row
 * records selRowIndex and selPersonCode, which the context-menu handlers read.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.Docking;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Services;
using Cyroto.Common.Encoder;
using Cyroto.Common.BizCommon;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.PersonBasicInfo
{
    public class PersonBasicInfoForm : DockBase
    {
        /// <summary>
        /// Every query, update and delete statement and every BizCommon column lookup targets this
        /// table; setting it through TableName also refreshes des.
        /// </summary>
        private string _tableName="BIZ_PSN_BASEINFO";
        /// <summary>
        /// DataBind's filter compares this column with the clicked node's code, and the
        /// new-employee menu uses it as the key for the pre-filled department.
        /// </summary>
        private string _selectByColumn = "DPTCODE";
        /// <summary>
        /// Table description passed as the second argument to the remote DeleteData and UpdateData
        /// calls; it is assigned only in the TableName setter.
        /// </summary>
        private string des;
        /// <summary>
        /// Maps a column name to its BizCommon.RefType, so drawing cells asks GetRefType once per
        /// column rather than once per cell.
        /// </summary>
        private Hashtable refTypeTable =new Hashtable();
        /// <summary>
        /// Display text keyed by "column|cellValue", filled the first time each distinct value is
        /// drawn; for example, value 01 in DPTCODE is stored under "DPTCODE|01". Nothing here
        /// clears it, so entries last for the form's lifetime across every DataBind.
        /// </summary>
        private Hashtable textValueTable =new Hashtable();      
        /// <summary>
        /// Code of the last clicked tree node that carried a Selection tag.
        /// </summary>
        string depCode = "";
        /// <summary>
        /// ID of the grid row last right-clicked; the context-menu edit and delete handlers act on
        /// it, and it stays empty until a row has been right-clicked.
        /// </summary>
        string selPersonCode = "";
        /// <summary>
        /// Row handle recorded together with selPersonCode; after a successful context-menu delete,
        /// that row is removed from the view.
        /// </summary>
        int selRowIndex = -1;

        

        #region 窗体设计相关变量
        private System.Windows.Forms.Panel pnlViewHost;
        private System.Windows.Forms.Panel Panel_Property;
        private System.Windows.Forms.Panel Panel_Tool;
        private System.Windows.Forms.ImageList imlTree;
        private IS.VELVETO.WinUI.DataExpress.Grid.GridControl gridControl1;
        private IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView gridView1;
        public System.Windows.Forms.TreeView treeView1;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        public IS.VELVETO.WinUI.DataExpress.Common.ToolTipController toolTipController1;
        public IS.VELVETO.WinUI.DataExpress.Editors.StyleController styleController1;        
        public System.Windows.Forms.ToolStripMenuItem 注册新员工ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem 修改员工基本信息ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem 删除员工基本信息ToolStripMenuItem;

        private System.ComponentModel.IContainer components=null;
        #endregion

        /// <summary>
        /// After the designer setup, appends to the inherited MyToolStrip, in order: save layout,
        /// separator, save data, separator, update, separator, delete. An exception ends
        /// construction early, keeping whatever buttons were already added.
        /// </summary>
        public PersonBasicInfoForm()
        {
            
            try
            {
                InitializeComponent();
                #region 清单3.4  添加工具栏按钮
                ToolStripButton btnSaveLayout = new ToolStripButton("保存窗体布局", Properties.Resources.SaveLayout);
                btnSaveLayout.Click += new EventHandler(saveLayout_Click);
                this.MyToolStrip.Items.Add(btnSaveLayout);
                //添加分隔符3
                ToolStripSeparator tsSeparator3 = new ToolStripSeparator();
                this.MyToolStrip.Items.Add(tsSeparator3);

                //添加保存数据按钮     
                ToolStripButton btnSaveData = new ToolStripButton("保存列表数据", Properties.Resources.SaveData);
                btnSaveData.Click += new EventHandler(saveData_Click);
                this.MyToolStrip.Items.Add(btnSaveData);
                //添加分隔符4
                this.MyToolStrip.Items.Add(new ToolStripSeparator());

                ////添加更新数据按钮
                ToolStripButton btnUpdateData = new ToolStripButton("修改选中行数据",Properties.Resources.Update);
                btnUpdateData.Click += new EventHandler(update_Click);
                this.MyToolStrip.Items.Add(btnUpdateData);
                //添加分隔符5
                this.MyToolStrip.Items.Add(new ToolStripSeparator());

                ////添加删除数据按钮
                ToolStripButton btnDeleteData = new ToolStripButton("删除选中行数据", Properties.Resources.Delete);
                btnDeleteData.Click += new EventHandler(delete_Click);
                this.MyToolStrip.Items.Add(btnDeleteData);
                #endregion


            }
            catch
            {
                return;
            }
        }
        /// <summary>
        /// A null value makes tree clicks load nothing.
        /// </summary>
        public string SelectByColumn
        {
            get { return _selectByColumn; }
            set { _selectByColumn = value; }
        }

        /// <summary>
        /// Each assignment also looks up the table's description into des, so later remote calls
        /// carry the matching description; an exception from the lookup reaches the caller.
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
            set
            {
                _tableName = value;                
                des = BizCommon.GetTableDesc(_tableName);

                try
                {
                    des = BizCommon.GetTableDesc(_tableName);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Acts only on the first selected row: it reads that row's ID and asks the remote
        /// DeleteData command to run a delete for it. A result of 1 removes the row from the grid
        /// view; any other result shows a failure message. With no selection or an empty ID,
        /// nothing happens.
        /// </summary>
        public virtual void delete_Click(object sender, EventArgs e)
        {
         
            if (gridView1.GetSelectedRows() == null || gridView1.GetSelectedRows().Length == 0)
            { return; }
            if (System.Windows.Forms.MessageBox.Show("确定要删除该行数据么", "提示?", 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {           
                //首先得到需要删除的ID
                int rowIndex = gridView1.GetSelectedRows()[0];                
                // A DBNull cell turns into an empty string here, which the next check treats as
                // nothing to delete.
                string ID = gridView1.GetRowCellValue(rowIndex,gridView1.Columns["ID"]).ToString();
                if (ID.Length>0)
                {
                    //执行删除
                    string serviceUrl = "Cyroto.BO.SystemToolsBO.dll";
                    string commandID = "DeleteData";
                    object[] parameters = new object[2];
                    // Doubling each single quote keeps the ID inside the SQL string literal; for
                    // example, O'Neil is sent as 'O''Neil'.
                    parameters[0] = "delete from " + _tableName + " where ID = '" + ID.Replace("'", "''") + "'";
                    parameters[1] = des;
                    Int16 flag = Convert.ToInt16(Agent.CallService(serviceUrl, commandID,
                        parameters));
                    if (flag == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("删除成功!");
                        //刷新当前页
                        gridView1.DeleteRow(rowIndex);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("删除失败!");
                    }
                }
            }
        }

        /// <summary>
        /// Opens the insert/update dialog modally for the first selected row's ID; the grid is not
        /// reloaded here afterwards.
        /// </summary>
        public virtual void update_Click(object sender, EventArgs e)
        { 
            //获取已经选择的行号
            if (gridView1.GetSelectedRows()==null || gridView1.GetSelectedRows().Length == 0) 
            { return; }
            int rowIndex = gridView1.GetSelectedRows()[0];
            string ID = gridView1.GetRowCellValue(rowIndex,gridView1.Columns["ID"]).ToString();
            if (ID.Length > 0)
            {
                FrmInsertOrUpdate frmIntOrUpdate = new FrmInsertOrUpdate();
                frmIntOrUpdate.TableName = _tableName;
                frmIntOrUpdate.UpdateBy = ID;
                frmIntOrUpdate.ShowDialog();
            }
        }

        /// <summary>
        /// Persists the current docking layout through the inherited DockBase method.
        /// </summary>
        public virtual void saveLayout_Click(object sender, EventArgs e)
        {
            this.SaveDockWindow();
        }

        #region 保存数据
        /// <summary>
        /// Sends only the rows added, changed or deleted since the table was loaded, rather than
        /// the whole list, to the UpdateData command together with des; a result of 1 counts as
        /// success.
        /// </summary>
        public virtual void saveData_Click(object sender, EventArgs e)
        {
            try
            {
                #region 1.1 关闭单元格的编辑状态，并获取被编辑的数据列表
                // Ending the cell editor and committing the current row first pushes a value still
                // being typed into the DataTable; without this, the last edit would be missing
                // from GetChanges.
                this.gridView1.CloseEditor();
                this.gridView1.UpdateCurrentRow();
                #endregion

                #region 1.2 获取被修改数据列表
                DataTable dtBase = this.gridControl1.DataSource as DataTable;
                DataTable dt;
                // No tree node has been clicked yet, so there is no bound table to save.
                if (dtBase == null) return;

                // GetChanges returns null when no row is added, modified or deleted, which is what
                // triggers this message.
                dt = dtBase.GetChanges();
                if (dt == null)
                {
                    MessageBox.Show("没有数据被更改,无需保存！");
                    return;
                }
                #endregion

                #region	2 远程更新被修改的数据到“数据中心”
                //执行更新
                string serviceUrl = "Cyroto.BO.SystemToolsBO.dll";
                string commandID = "UpdateData";
                object[] parameters = new object[2];
                parameters[0] = dt;
                parameters[1] = des;

                int flag = Convert.ToInt32(Agent.CallService(serviceUrl, commandID,
                    parameters));
                if (flag == 1)
                {
                    MessageBox.Show("更新成功!");
                }
                else
                {
                    MessageBox.Show("更新失败!");
                }

                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show("异常:" + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Builds the dock layout and the tree once the base class has finished its own load
        /// handling.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            BuildUI();
        }


        #region 构造界面

        /// <summary>
        /// Registers Panel_Tool as a left-docked content titled 工具 and Panel_Property as a
        /// right-docked one titled 属性, both without close buttons. It then fills the remaining area
        /// with the grid host, refreshes the docked windows and fills treeView1 from
        /// BIZ_DEP_BASEINFO using the DPTCODE and DPTNAME columns.
        /// </summary>
        private void BuildUI()
        {                      

            //---------初始化工具箱窗体---------
            //创建工具箱内容
            Content c1 = DockManager.Contents.Add(Panel_Tool, "工具",imlTree, 0);
            WindowContent wc1 = DockManager.AddContentWithState(c1, IS.VELVETO.WinUI.Docking.State.DockLeft);
            //---------初始化属性窗体---------
            //创建属性内容

            c1.CloseButton = false;
            // These two calls apply to the tool panel, because c1 still refers to it here.
            DockManager.BringAutoHideIntoView(c1);

            // c1 is reused, so the CloseButton and BringAutoHideIntoView calls below apply to the
            // property panel.
            c1 = DockManager.Contents.Add(Panel_Property, "属性",imlTree, 0);
            wc1 = DockManager.AddContentWithState(c1, IS.VELVETO.WinUI.Docking.State.DockRight); 
      

            //---------初始化“查询面板”窗体---------
            //创建“查询面板”窗体内容
            //中心视图窗体是文档视图窗体，创建后缺省状态为DockState.Document
            c1.CloseButton = false;
            DockManager.BringAutoHideIntoView(c1);
            
            // The grid host takes the space left between the docked panels and is raised above
            // them.
            pnlViewHost.Dock = DockStyle.Fill;
            pnlViewHost.BringToFront();
            //---至此窗体骨架初始化完毕，刷新可见停靠窗体---//   
            RefreshDockWindow();

            Cyroto.Client.BizUI.BizTrees btree = new BizTrees();
            // The click handlers read each node's Tag as a Selection and ignore nodes that carry
            // anything else.
            btree.GetCodeStrucTree(treeView1, "BIZ_DEP_BASEINFO", "DPTCODE", "DPTNAME");
        }
        #endregion

        #region 展现数据
        /// <summary>
        /// The where text is appended verbatim after "where", so callers pass a complete condition,
        /// such as DPTCODE = '01' from the tree handler. Each call replaces the grid's data source
        /// and then sets a caption and an editor on each column.
        /// </summary>
        public void DataBind(string where)
        {           
            //从数据中心获取数据
            string serviceUrl = "Cyroto.BO.LoginBO.dll";
            string commandID = "GetDataTable";
            object[] parameters = new object[1];
            parameters[0] = "select * from " + _tableName + " where " + where;

            DataTable dt = Agent.CallService(serviceUrl, commandID, 
                           parameters) as DataTable;

            // Removing before adding keeps exactly one subscription however often DataBind runs;
            // otherwise each bind would add another handler and every cell would be drawn that
            // many times.
            gridView1.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            gridView1.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            // With auto width off, columns keep their own widths, which lets BestFit size the ID
            // column below.
            this.gridView1.OptionsView.ColumnAutoWidth = false;

            this.gridControl1.DataSource = dt;

            foreach (GridColumn gc in this.gridView1.Columns)
            {                
                // Captions come from the table's column descriptions rather than from the raw
                // field names.
                gc.Caption = BizCommon.GetColDesc(_tableName, gc.FieldName);
                //日期类的字段通过dock右侧的属性面板进行编辑。
                if ((BizCommon.GetColDispType(_tableName, gc.FieldName)!="DATE")
                   &&(BizCommon.GetColDispType(_tableName, gc.FieldName)!= "DATETIME"))
                {
                    // The editor gets the table and column as one "table|column" string, for
                    // example "BIZ_PSN_BASEINFO|DPTCODE".
                    GridEditor editor = new GridEditor();
                    editor.TableNameAndColName = _tableName + "|" + gc.FieldName;
                    gc.ColumnEdit = editor;
                }

                //ID栏位最适宽度自动调整
                if (gc.FieldName=="ID")
                { 
                    gc.BestFit();                
                }
            }
        }

       //  自定义栏位显示内容
       // 因有图片栏位等需要特殊处理，专门的处理函数

       public virtual void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
       {
           try
           {
               #region 清单初始化和优化

               string ColId = e.Column.FieldName;
               string colDispType = BizCommon.GetColDispType(_tableName, ColId);

               if (colDispType != "PICTURE")
               {
                   #region 参照栏位
                   #region 优化以免频繁从ModelDefineBO得到参照类型
                   if (!refTypeTable.ContainsKey(ColId))
                   {
                       BizCommon.RefType refT = BizCommon.GetRefType(_tableName, ColId);
                       refTypeTable.Add(ColId, refT);
                   }

                   BizCommon.RefType colRefType = (BizCommon.RefType)refTypeTable[ColId];
                   #endregion

                   // Only columns whose reference type is not TableRef are translated to text;
                   // TableRef columns keep the text the grid provides.
                   if (colRefType != BizCommon.RefType.TableRef)
                   {
                       #region 优化以免衮滚动网格时反复从ModelDefineBO查询参照值   
                       // A null cell value joins as an empty string, giving a key such as
                       // "DPTCODE|".
                       if (!textValueTable.ContainsKey(ColId + "|" + e.CellValue))
                       {
                           string text = BizCommon.GetTextFromValue(_tableName, ColId, e.CellValue);
                           textValueTable.Add(ColId + "|" + e.CellValue, text);
                           e.DisplayText = text;
                       }
                       else
                       {
                           e.DisplayText = textValueTable[ColId + "|" + e.CellValue].ToString();
                       }                      
                   }
                   #endregion
               }                
               #endregion
                else//图片显示处理
               {
                   #region  图片等需要特殊处理的栏位
                   // The text is cleared and the background painted first, so a null, DBNull or
                   // non-byte-array cell shows blank.
                   e.DisplayText = "";
                   using (SolidBrush backBrush = new SolidBrush(e.Style.BackColor))
                   {
                       e.Graphics.FillRectangle(backBrush, e.Bounds);
                   }
                   if (e.CellValue != null)
                   {
                       if (e.CellValue.GetType() != typeof(System.DBNull))
                       {
                           if (e.CellValue.GetType() == typeof(byte[]))
                           {
                               byte[] imgData;
                               System.Drawing.Image img;

                               imgData = (byte[])e.CellValue;
                               img = Images.GetImage(imgData);


                               #region 根据显示区大小，算出真正的绘制尺寸，保证完全显示其中的图片
                   
                               // Fits the image inside the cell while keeping its proportions.
                               // Cell 100x25 with image 200x100: 0.5 > 0.25, so the height limits
                               // it, and it is drawn 50x25 and shifted 25 right. Cell 40x100 with
                               // the same image: 0.2 < 1, so it is drawn 40x20 and shifted 40
                               // down.
                               float srcImgWidth = img.Width;
                               float srcImgHeight = img.Height;

                               float destRectWidth = e.Bounds.Width;
                               float destRectHeight = e.Bounds.Height;

                               float destImgWidth = 0;
                               float destImgHeight = 0;
                               float destImgLeftTopX = 0;
                               float destImgLeftTopY = 0;
                               //等比例缩放，保证不变形
                               if ((destRectWidth / srcImgWidth) > (destRectHeight / srcImgHeight))
                               {
                                   //目的高等于源高度
                                   destImgHeight = destRectHeight;
                                   //宽度变更为等比例的结果值
                                   destImgWidth = srcImgWidth * (destRectHeight / srcImgHeight);
                                   //排版居中
                                   destImgLeftTopY = e.Bounds.Top;
                                   destImgLeftTopX = e.Bounds.Left + (destRectWidth - destImgWidth) / 2;
                               }
                               else
                               {
                                   //目的宽度等于源宽度
                                   destImgWidth = destRectWidth;
                                   //高度变更为等比例的结果值
                                   destImgHeight = srcImgHeight * (destRectWidth / srcImgWidth);
                                   //排版居中
                                   destImgLeftTopX = e.Bounds.Left;
                                   destImgLeftTopY = e.Bounds.Top + (destRectHeight - destImgHeight) / 2;
                               }
                               RectangleF destRect = new RectangleF(destImgLeftTopX, destImgLeftTopY, destImgWidth, destImgHeight);
                               #endregion

                               e.Graphics.DrawImage(img, destRect);
                               // The image built from the bytes is disposed as soon as it has been
                               // drawn, because a new one is decoded each time the cell is
                               // painted.
                               img.Dispose();
                           }
                       }
                   }
                   #endregion
               }
               #endregion
           }
           catch
           {
           }
       }

        #endregion


        #region 树响应事件
        /// <summary>
        /// Reloads the grid for a node whose Tag is a Selection with a non-empty code, filtering on
        /// SelectByColumn; other nodes leave the grid unchanged.
        /// </summary>
        public virtual void treeView1_NodeMouseClick(object sender, 
                TreeNodeMouseClickEventArgs e)
        {
            #region 请用代码形式修改或嵌入UI行为的响应事件

            //更新DataView的值
            Selection itemObj = e.Node.Tag as Selection;
            if (itemObj != null)
            {
                depCode = itemObj.Code;
                if (depCode!=null && depCode.Length >0)
                {
                    if (_selectByColumn!=null)
                    { 
                        DataBind(_selectByColumn+" = '" + depCode.Replace("'", "''") + "'");
                    }
                }
            }
           
            #endregion
        }
        #endregion

        #region gridControl 响应事件
        /// <summary>
        /// Only a right-click that lands on a row records that row's handle and ID and opens
        /// contextMenuStrip2 at the pointer; clicks elsewhere keep the earlier selection.
        /// </summary>
        public virtual void gridControl1_MouseClick(object sender, MouseEventArgs e)
        {            
			#region 请用代码形式修改或嵌入UI行为的响应事件
			// 不可在此处添加顶部菜单或工具按钮的响应代码。
            if (e.Button == MouseButtons.Right)
            {
                if (gridView1.CalcHitInfo(new Point(e.X, e.Y)) != null)
                {
                    if (gridView1.CalcHitInfo(new Point(e.X, e.Y)).InRow)
                    {
                        selRowIndex = gridView1.CalcHitInfo(new Point(e.X, e.Y)).RowHandle;
                        selPersonCode = gridView1.GetRowCellValue(selRowIndex, gridView1.Columns["ID"]).ToString();   
                        contextMenuStrip2.Show(gridControl1, e.X, e.Y);
                    }
                }
            }
			#endregion
        }

        #endregion

        #region 菜单响应事件
        /// <summary>
        /// Uses the tree's selected node, not the grid. It pre-fills SelectByColumn with the node's
        /// code and description pair and passes the code as UpLevelCode before opening the dialog
        /// modally.
        /// </summary>
        public virtual void 注册新员工ToolStripMenuItem_Click(object sender, EventArgs e)
        {                       
            //取得树上选中的节点
            if (treeView1.SelectedNode == null)
            { return; }

            Selection itemObj = treeView1.SelectedNode.Tag as Selection;
            if (itemObj != null)
            {
                contextMenuStrip1.Close();
                FrmInsertOrUpdate frmIntOrUpdate = new FrmInsertOrUpdate();
                frmIntOrUpdate.TableName = _tableName;

                //传递数据
                Hashtable defaultVals = new Hashtable();

                string codeColum = BizCommon.GetCodeColumnName(_tableName);                
                defaultVals.Add(_selectByColumn, new string[] 
                    { itemObj.Code,itemObj.Description});
                frmIntOrUpdate.InitColums = defaultVals;
                frmIntOrUpdate.UpLevelCode = itemObj.Code;             
                
                frmIntOrUpdate.ShowDialog();
                
            }         
        }

        /// <summary>
        /// Opens the dialog for the row last right-clicked; nothing happens until selPersonCode has
        /// been set.
        /// </summary>
        public virtual void 修改员工基本信息ToolStripMenuItem_Click(object sender, EventArgs e)
        { 
            #region 请用代码形式修改或嵌入UI行为的响应事件
            if (selPersonCode.Length>0)
            {
                FrmInsertOrUpdate frmIntOrUpdate = new FrmInsertOrUpdate();
                frmIntOrUpdate.TableName = _tableName;
                frmIntOrUpdate.UpdateBy = selPersonCode;
                frmIntOrUpdate.ShowDialog();
            }         
            #endregion            
        }

        /// <summary>
        /// Asks for confirmation before checking selPersonCode, then runs the same remote delete as
        /// the toolbar. On a result of 1, it removes the row at selRowIndex from the view.
        /// </summary>
        public virtual void 删除员工基本信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            if (System.Windows.Forms.MessageBox.Show("确定要删除该行数据么", "提示?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                //首先得到需要删除的ID
                if (selPersonCode.Length > 0)
                {
                    //执行删除
                    string serviceUrl = "Cyroto.BO.SystemToolsBO.dll";
                    string commandID = "DeleteData";
                    object[] parameters = new object[2];
                    parameters[0] = "delete from " + _tableName + " where ID = '" + selPersonCode.Replace("'", "''") + "'";
                    parameters[1] = des;
                    Int16 flag = Convert.ToInt16(Agent.CallService(serviceUrl, commandID,
                        parameters));
                    if (flag == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("删除成功!");
                        //刷新当前页
                        gridView1.DeleteRow(selRowIndex);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("删除失败!");
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Disposes the components container created in InitializeComponent, which owns both
        /// context menus and the image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and wires the controls: tree clicks, grid mouse clicks and the three menu items
        /// are hooked to their handlers here. treeView1 shows contextMenuStrip1 on its own, while
        /// contextMenuStrip2 is opened only by gridControl1_MouseClick. BuildUI later docks the
        /// panels, so the positions set here are only initial.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonBasicInfoForm));
            this.pnlViewHost = new System.Windows.Forms.Panel();
            this.gridControl1 = new IS.VELVETO.WinUI.DataExpress.Grid.GridControl();
            this.gridView1 = new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView();
            this.toolTipController1 = new IS.VELVETO.WinUI.DataExpress.Common.ToolTipController();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.修改员工基本信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除员工基本信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Panel_Property = new System.Windows.Forms.Panel();
            this.Panel_Tool = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.注册新员工ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imlTree = new System.Windows.Forms.ImageList(this.components);
            this.styleController1 = new IS.VELVETO.WinUI.DataExpress.Editors.StyleController();
            this.containerControl.SuspendLayout();
            this.pnlViewHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.Panel_Tool.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.SuspendLayout();
            // 
            // containerControl
            // 
            this.containerControl.Controls.Add(this.Panel_Tool);
            this.containerControl.Controls.Add(this.Panel_Property);
            this.containerControl.Controls.Add(this.pnlViewHost);
            // 
            // pnlViewHost
            // 
            this.pnlViewHost.Controls.Add(this.gridControl1);
            this.pnlViewHost.Location = new System.Drawing.Point(12, 130);
            this.pnlViewHost.Name = "pnlViewHost";
            this.pnlViewHost.Size = new System.Drawing.Size(649, 185);
            this.pnlViewHost.TabIndex = 9;
            this.toolTipController1.SetToolTip(this.pnlViewHost, "单位员工列表");
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(649, 185);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Text = "gridControl1";
            this.gridControl1.ToolTipController = this.toolTipController1;
            this.gridControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseClick);
            // 
            // gridView1
            // 
            this.gridView1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Flat;
            this.gridView1.Name = "gridView1";
            this.gridView1.RowHeight = 25;        
            this.gridView1.UserColumnFilter = null;
            // 
            // toolTipController1
            // 
            this.toolTipController1.Rounded = true;
            this.toolTipController1.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ToolTip style");
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.修改员工基本信息ToolStripMenuItem,
            this.删除员工基本信息ToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(167, 48);
            // 
            // 修改员工基本信息ToolStripMenuItem
            // 
            this.修改员工基本信息ToolStripMenuItem.Name = "修改员工基本信息ToolStripMenuItem";
            this.修改员工基本信息ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.修改员工基本信息ToolStripMenuItem.Text = "修改员工基本信息";
            this.修改员工基本信息ToolStripMenuItem.Click += new System.EventHandler(this.修改员工基本信息ToolStripMenuItem_Click);
            // 
            // 删除员工基本信息ToolStripMenuItem
            // 
            this.删除员工基本信息ToolStripMenuItem.Name = "删除员工基本信息ToolStripMenuItem";
            this.删除员工基本信息ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.删除员工基本信息ToolStripMenuItem.Text = "删除员工基本信息";
            this.删除员工基本信息ToolStripMenuItem.Click += new System.EventHandler(this.删除员工基本信息ToolStripMenuItem_Click);
            // 
            // Panel_Property
            // 
            this.Panel_Property.Location = new System.Drawing.Point(147, 3);
            this.Panel_Property.Name = "Panel_Property";
            this.Panel_Property.Size = new System.Drawing.Size(94, 93);
            this.Panel_Property.TabIndex = 8;
            // 
            // Panel_Tool
            // 
            this.Panel_Tool.Controls.Add(this.treeView1);
            this.Panel_Tool.Location = new System.Drawing.Point(0, 3);
            this.Panel_Tool.Name = "Panel_Tool";
            this.Panel_Tool.Size = new System.Drawing.Size(141, 108);
            this.Panel_Tool.TabIndex = 7;
            // 
            // treeView1
            // 
            this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imlTree;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(141, 108);
            this.treeView1.TabIndex = 11;
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.注册新员工ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(131, 26);
            // 
            // 注册新员工ToolStripMenuItem
            // 
            this.注册新员工ToolStripMenuItem.Name = "注册新员工ToolStripMenuItem";
            this.注册新员工ToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.注册新员工ToolStripMenuItem.Text = "注册新员工";
            this.注册新员工ToolStripMenuItem.Click += new System.EventHandler(this.注册新员工ToolStripMenuItem_Click);
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTree.Images.SetKeyName(0, "1.bmp");
            this.imlTree.Images.SetKeyName(1, "2.bmp");
            this.imlTree.Images.SetKeyName(2, "3.bmp");
            // 
            // styleController1
            // 
            this.styleController1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Flat;
            this.styleController1.ButtonsStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Flat;
            this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Simple;
            // 
            // PersonBasicInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(673, 439);
            this.GUID = "26c08f08-0e8b-4a33-b808-d40e8a791510";
            this.Name = "PersonBasicInfoForm";
            this.Text = "单位员工注册";
            this.toolTipController1.SetToolTip(this, "单位员工注册");
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.containerControl.ResumeLayout(false);
            this.pnlViewHost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.Panel_Tool.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
    }
}

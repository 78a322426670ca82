/*
 * Opens, edits, saves, saves as, renames and deletes sheet templates stored as rows of
 * BIZ_CDR_PRJSHEET. Double-clicking a sheet in the left tree loads its EXPRESSION bytes into the
 * cell control. Double-clicking a column in the right tree binds that column to the active cell by
 * adding it to a tag set that is serialized onto the sheet. Two fields carry the form's state: a
 * null cureentID sends a save to the dialog-driven insert, otherwise the stored row is updated in
 * place, and _isSave is cleared by the cell control's DataDirty event. Because of that flag,
 * opening another sheet, creating a new one or closing the form asks first. Every database read
 * and write goes through Agent.CallService, either as a SQL string or as a changed DataTable.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Services;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors;

namespace SheetDesign
{
	/// <summary>
	/// SingleSheetForm 的摘要说明。
	/// </summary>
	public class SingleSheetBasicForm : LayoutBase
	{
		/// <summary>
		/// Context menu for the left tree, built in InitLeftTreeContextMenu rather than in
		/// InitializeComponent; the Tag strings of its items are the command keys that Excute
		/// recognises.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip LeftcontextMenu;
		private System.Windows.Forms.ToolStripMenuItem RefeshMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DeleteMenuItem;
		private System.Windows.Forms.ToolStripMenuItem RenameMenuItem;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set to the node text whenever a sheet is opened from the left tree.
		/// </summary>
		private string SheetName = "";

		public SingleSheetBasicForm()
		{
			// Any exception from building the controls or the menu is swallowed, so construction
			// always completes.
			try
			{
				InitializeComponent();

				// Must run after InitializeComponent, because it registers the strip in
				// this.components, which InitializeComponent creates, and attaches it to
				// TreeViewLeft.
				InitLeftTreeContextMenu(); 
			}
			catch
			{
			}
		}

		#region Windows 窗体设计器支持所必需的
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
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
			this.TabPageLeft.Size = new System.Drawing.Size(262, 317);
			// 
			// TabPageRight
			// 
			this.TabPageRight.Size = new System.Drawing.Size(142, 317);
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
			this.TreeViewLeft.Size = new System.Drawing.Size(256, 311);
			// 
			// TreeViewRight
			// 
			this.TreeViewRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TreeViewRight.LineColor = System.Drawing.Color.Black;
			this.TreeViewRight.Location = new System.Drawing.Point(3, 3);
			this.TreeViewRight.Size = new System.Drawing.Size(136, 311);
			// 
			// containerControl
			// 
			this.containerControl.Controls.SetChildIndex(this.panelCell, 0);
			// 
			// SingleSheetForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(673, 439);
			this.Name = "SingleSheetBasicForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SingleSheetBasicForm_FormClosing);
			this.Controls.SetChildIndex(this.containerControl, 0);
			this.tabControl.ResumeLayout(false);
			this.TabPageLeft.ResumeLayout(false);
			this.TabPageRight.ResumeLayout(false);
			this.containerControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// 初始化左边树的右键菜单
		/// </summary>
		public virtual void InitLeftTreeContextMenu()
		{
			// Passing components as owner lets the strip be disposed together with the form's
			// container.
			this.LeftcontextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.RefeshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			// 
			// LeftcontextMenu
			//
			this.LeftcontextMenu.Name = "LeftcontextMenu";
			this.LeftcontextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.RefeshMenuItem,
				this.DeleteMenuItem,
				this.RenameMenuItem});
			this.LeftcontextMenu.Size = new System.Drawing.Size(153, 92);
			// The Opening handler picks the node under the mouse and sets the Enabled state of
			// Delete and Rename before the strip is shown.
			this.LeftcontextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.LeftcontextMenu_Opening);
			this.RefeshMenuItem.Name = "RefeshMenuItem";
			this.RefeshMenuItem.Size = new System.Drawing.Size(152, 22);
			this.RefeshMenuItem.Text = "刷新(&R)";
			// All three items share MenuOrButton_Click; their Tag strings are exactly the keys
			// tested in Excute.
			this.RefeshMenuItem.Tag = "@RefreshSM";
			this.RefeshMenuItem.Click += new System.EventHandler(this.MenuOrButton_Click);
			// 
			// DeleteMenuItem
			// 
			this.DeleteMenuItem.Name = "DeleteMenuItem";
			this.DeleteMenuItem.Size = new System.Drawing.Size(152, 22);
			this.DeleteMenuItem.Text = "删除(&D)";
			this.DeleteMenuItem.Tag = "@DeleteSM";
			this.DeleteMenuItem.Click += new System.EventHandler(this.MenuOrButton_Click);
			// 
			// RenameMenuItem
			// 
			this.RenameMenuItem.Name = "RenameMenuItem";
			this.RenameMenuItem.Size = new System.Drawing.Size(152, 22);
			this.RenameMenuItem.Text = "重命名(&M)";
			this.RenameMenuItem.Tag = "@ReNameSM";
			this.RenameMenuItem.Click += new System.EventHandler(this.MenuOrButton_Click);
	
			// 
			// TreeViewLeft
			//
			this.TreeViewLeft.ContextMenuStrip = this.LeftcontextMenu;

		}

		/// <summary>
		/// 覆盖底层的方法，加了一个特定的菜单项
		/// </summary>
		/// <param name="Tager"></param>
		public override void Excute(string Tager)
		{
			// Sends the three tree-menu commands to their click handlers, with the matching menu
			// item as sender, so a command key reaches the same code as a click on the menu.
			if(Tager == "@RefreshSM")
			{
				RefeshMenuItem_Click(this.RefeshMenuItem,new EventArgs());
			}
			else if(Tager == "@DeleteSM")
			{
				DeleteMenuItem_Click(this.DeleteMenuItem,new EventArgs());
			}
			else if(Tager == "@ReNameSM")
			{
				RenameMenuItem_Click(this.RenameMenuItem,new EventArgs());
			}
			else
			{
				// Any other key, such as a toolbar command, is handled by the base layout.
				base.Excute(Tager);
			}
		}

		/// <summary>
		/// 是否保存，如果进行第二次保存(结构的改变)不询问，直接按照ID保存
		/// 如果进行第一次保存，需要打开一个对话框进行确认和编辑相关属性
		/// </summary>
		public bool IsSave 
		{
			// True after a sheet is loaded or saved successfully and set to false by
			// Cell_DataDirty; AlterSave prompts only while it is false.
			get{return _isSave;}
			set{_isSave = value;}
		}

		/// <summary>
		/// 当前模型的ID
		/// </summary>
		protected  string cureentID = null;
		public string CureentID 
		{
			get{return cureentID;}
			set
			{
				// Rejects null or empty IDs. This class writes the field directly, including null
				// in ToolBarNewMethod, because null is the marker that sends ToolBarSaveMethod to
				// FirstSave.
				if(value == null || value.Length == 0)
				{
					throw new ArgumentNullException("ID为空");
				}
				cureentID = value;
			}
		}

		/// <summary>
		/// 存模型信息的类
		/// </summary>
		private DesignTager sheetTages = new DesignTager();
		/// <summary>
		/// Holds the per-cell bindings that BindCell adds and serializes onto the Tag of the active
		/// sheet.
		/// </summary>
		public DesignTager SheetTages 
		{
			get{return sheetTages;}
			set{sheetTages = value;}
		}

		/// <summary>
		/// 将拼入SQL的字符串值中的单引号转义
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			// Doubles every single quote so the value can sit inside a quoted SQL literal: a'b
			// becomes a''b. A null value passes through unchanged.
			return value == null ? null : value.Replace("'", "''");
		}

		#region 构建左边及右边的树
		/// <summary>
		/// 得到左边的树
		/// </summary>
		public override void InitializeTreeView()
		{
			
			// An exception while filling either tree is swallowed with no message, which can leave
			// the trees partly built.
			try
			{
				//自定义节点的双击事件
				this.TreeViewLeft.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewLeft_NodeMouseDoubleClick);

				BizTrees bizTree = new BizTrees();
				// Both flags are set on the same BizTrees instance before GetLocalSiteTree fills
				// TreeViewLeft, so the fill sees them.
				bizTree.AllowSheetDrag = true;
				bizTree.IsDispSheet = true;
				bizTree.GetLocalSiteTree(this.TreeViewLeft);

				//得到虚指标和真指标树
				this.TreeViewRight.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewRight_NodeMouseDoubleClick);

				// In the right tree, the bindable nodes are those whose Selection has TypeFlag
				// @COLUMN, the only kind the double-click handler acts on.
				bizTree.GetTableTypeTree( this.TreeViewRight );

			}
			catch
			{
			}
		}

		/// <summary>
		/// 双击右边树的列时绑定到单元格
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TreeViewRight_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// ClickNode is the form-wide record of the last node acted on; the context menu's
			// Opening handler overwrites it before any menu command runs.
			this.ClickNode = e.Node;

			if(this.ClickNode != null)		//如果不为空
			{
				// Only a Selection flagged @COLUMN is bound; table or folder nodes and untagged
				// nodes are ignored.
				Selection sel = this.ClickNode.Tag as Selection;
				if(sel!=null && sel.TypeFlag == "@COLUMN")	
				{
					//将所选的列绑定到当前活动单元格
					this.BindCell( sel );
				}
			}
		}

		/// <summary>
		/// 双击左边的树
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TreeViewLeft_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			this.ClickNode = e.Node;

			Selection sel = e.Node.Tag as Selection;

			// Anything that is not a sheet node is ignored before the unsaved-change prompt can
			// appear.
			if(sel==null || sel.TypeFlag != "@SHEET") return;	//如果不是画面集就返回
			
			//判断是否要保存以前的数据
			DialogResult dlgRsult = this.AlterSave();
			// AlterSave returns Cancel when the user cancels the prompt or the save. Yes (after
			// saving), No, and None (nothing unsaved) all go on to load the chosen sheet.
			if(dlgRsult == DialogResult.Cancel)
			{
			}
			else
			{
				SheetName = this.ClickNode.Text;

				//取得相应画面的数据
				string sql = "select EXPRESSION from BIZ_CDR_PRJSHEET where ID='"+EscapeSqlValue(sel.ID)+"'";
				
                string service = "Cyroto.BO.LoginBO.dll";
                string method = "GetDataTable";
                object[] parms = new object[]{sql};
                // The service runs the SQL and returns a DataTable; a null or empty result leaves
                // the current sheet, ID and save flag untouched.
                DataTable dt = (DataTable)Agent.CallService(service,method,parms);
	
				if(dt==null || dt.Rows.Count==0) return;

				// EXPRESSION holds the serialized sheet bytes, and assigning them to CellData
				// replaces the whole content of the cell control.
				Cell.CellData = dt.Rows[0][0] as byte[];

				cureentID = sel.ID;
			    
				// Set after CellData is replaced, so a DataDirty raised by the load itself cannot
				// leave the freshly opened sheet marked as changed. The next toolbar save then
				// goes to SecondSave for this ID.
				this._isSave = true;

                this.SetSpecialCells(Cell.CellActiveSheet);
			}

		}

		/// <summary>
		/// 根据ID打开模型,供TreeView_AfterSelect事件的调用
		/// </summary>
		/// <param name="SheetID">模型ID</param>
		public virtual void OpenSheet( string SheetID )
		{

			// Performs the same load as the left-tree double-click but without the unsaved-change
			// prompt, so any pending edits are replaced without asking.
			string sql = "select EXPRESSION from BIZ_CDR_PRJSHEET where ID='"+EscapeSqlValue(SheetID)+"'";
		   
            string service = "Cyroto.BO.LoginBO.dll";
            string method = "GetDataTable";
            object[] parms = new object[]{sql};
            DataTable dt = (DataTable)Agent.CallService(service,method,parms);

			if(dt==null || dt.Rows.Count==0) return;

			Cell.CellData = dt.Rows[0][0] as byte[];

			cureentID = SheetID;
		    
			this._isSave = true;

            this.SetSpecialCells(Cell.CellActiveSheet);
		}
		#endregion
		
		/// <summary>
		/// 将选择器的数据绑定到当前单元格上
		/// </summary>
		public virtual void BindCell( Selection selection )
		{
			// Binds to the active cell. For example, with row 2 and column 3 active, two tags are
			// stored at (2,3): @TBLCOL with Value3.Value and @TBLCOLDESC with Value4.Description.
			int row = Cell.CellActiveSheet.ActiveRowIndex;
			int col = Cell.CellActiveSheet.ActiveColumnIndex;
			TagerStruct tageStruct = new TagerStruct(row,col,"@TBLCOL",selection.Value3+"."+selection.Value);
			TagerStruct tageStruct1 = new TagerStruct(row,col,"@TBLCOLDESC",selection.Value4+"."+selection.Description);
			this.sheetTages = Cyroto.Client.BizUIS.cellUtility.GetSheetTag(this.Cell.CellActiveSheet);
			this.sheetTages.SetTager( tageStruct );
			this.sheetTages.SetTager( tageStruct1 );
			// The tags start from those the active sheet already carries, so after this call the
			// sheet Tag keeps its stored bindings and adds the newest one.
			string tagerStr = this.sheetTages.Serialize();
			this.Cell.CellActiveSheet.Tag = tagerStr;
			
			//为单元格设置属性
			Cell.SetCellNote(selection.Value3+"."+selection.Description);
		}

		#region 工具栏的处理
		/// <summary>
		/// 工具栏保存单击事件：
		/// 如果按下的时工具栏的保存，可以根据ID进行保存
		/// 菜单栏的按钮要弹出对话框确认
		/// </summary>
		public override void ToolBarSaveMethod()
		{
			// A null ID means the sheet has never been stored, either because it is new or because
			// ToolBarNewMethod cleared the ID, so the dialog-driven insert runs. Otherwise the
			// existing row is overwritten.
			if( this.cureentID == null )
			{
				this.FirstSave();
            }
			else
			{
				this.SecondSave();
			}
		}

		/// <summary>
		/// 第一次保存
		/// </summary>
		protected virtual void FirstSave()
		{
			// A sheet with more than 100 rows gets a hint and the cell property editor before
			// saving: 101 rows triggers this, 100 does not.
			if(Cell.CellActiveSheet.Rows.Count > 100)
			{
				MessageBox.Show("行数比较多，建议您设置一下行数。","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				Cell.SetCellProperty();

			}

			// The dialog performs the insert itself. It is given the table name, the visible
			// columns Code, PRJSORT and Mode with empty starting values, and hidden values to
			// write alongside them.
			Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic dig = new Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic();

			//设置编辑控件的基本属性
			dig.IsRunDialog = true;
			dig.TableName = "BIZ_CDR_PRJSHEET";

			StringCollection displayColumns = new StringCollection();
			displayColumns.AddRange(new string[]{"Code","PRJSORT","Mode"});
			dig.DisplayColumns = displayColumns;

			StringCollection colValues = new StringCollection();
			colValues.AddRange(new string[]{"","",""});
			dig.ColumnValues = colValues;

			//不显示调度但要更新的值
			Hashtable hst = new Hashtable();
			// The hidden values are a fresh GUID as the row ID, the logged-in user name, the local
			// site, and 0 for SCSV.
			hst.Add("ID",Guid.NewGuid().ToString());
			hst.Add("SCUS",ClientLoginInfos.ClientLoginInfo.UserName);
			hst.Add("SCST",Cyroto.Client.BizCommon.GetLocalSite());
			hst.Add("SCSV",0);

			//保存表的定义
			Cyroto.Client.BizUI.CellControl design = new CellControl();
			// The active sheet is placed as the first sheet of a fresh CellControl, and EXPRESSION
			// is serialized from that control rather than from this form's own one.
			design.Cell.Sheets[0] = this.Cell.CellActiveSheet;
			hst.Add("EXPRESSION",design.CellData);
			
			dig.NotDispColNameAndValue = hst;
			
			//得到所选择的节点的相关信息，赋值给窗体
			DataTable dt = new DataTable();

			dt.Columns.Add("ColName",typeof(System.String));
			dt.Columns.Add("DislayText",typeof(System.String));
			dt.Columns.Add("Value",typeof(System.String));
			DataRow row = dt.NewRow();
			string displayText,value;
			// Prefills PRJSORT from the current tree selection; both the display text and the
			// value stay empty when no sort with a code is found.
			GetPrjSort( out displayText,out value );
			row.ItemArray = new object[]{"PRJSORT",displayText,value};
			dt.Rows.Add(row);

			//打开编辑对话框
			if(dig.ShowDialogEx(dt) == DialogResult.OK)
			{
				// On OK the saved row's ID becomes current, so later saves take the SecondSave
				// path. On cancel the ID stays null.
				this.cureentID = dig.SaveOrderByID;

                this._isSave = true;
			}

			// Runs whatever the dialog result was. Clearing and then resetting SelectedNode raises
			// the tree's selection events again, on the sort node or on the parent of a selected
			// sheet, so selection handlers run once more after the save.
			Selection selection = this.TreeViewLeft.SelectedNode == null ? null : (Selection)this.TreeViewLeft.SelectedNode.Tag;

			if(selection != null)
				
			{
				
				if(selection.TypeFlag == "@PRJSORT")		//如果是一个工程下的画面类，单独添加模型集

				{

					TreeNode parentNode = this.TreeViewLeft.SelectedNode;
                    this.TreeViewLeft.SelectedNode = null;
                    this.TreeViewLeft.SelectedNode = parentNode;
				}
                if (selection.TypeFlag == "@SHEET")		//如果是一个工程下的画面类，单独添加模型集

                {

                    TreeNode parentNode = this.TreeViewLeft.SelectedNode.Parent;
                    

                    this.TreeViewLeft.SelectedNode = null;
                    this.TreeViewLeft.SelectedNode = parentNode;
                }
			}

		}


		/// <summary>
		/// 再次保存,当前表的相关属性已经设好，此次的动作相当保存文件的动作
		/// </summary>
		protected virtual void SecondSave()
		{
			try
			{
				// ID is read along with EXPRESSION so the row handed back to Update carries its
				// key.
				string sql = "select ID,EXPRESSION from BIZ_CDR_PRJSHEET where ID='"+EscapeSqlValue(cureentID)+"'";

                string service = "Cyroto.BO.LoginBO.dll";
                string method = "GetDataTable";
                object[] parms = new object[]{sql};
                DataTable dt = (DataTable)Agent.CallService(service,method,parms);

				// If no row with this ID exists any more, the save falls back to a fresh insert
				// through the dialog.
				if(dt.Rows.Count == 0)
				{
					this.FirstSave();
					return;
				}
				
				// Unlike FirstSave, this stores the data of the whole cell control, not a copy
				// built around the active sheet.
				dt.Rows[0]["EXPRESSION"] = this.Cell.CellData ;

				service = "Cyroto.BO.LoginBO.dll";
                method = "Update";
                parms = new object[]{ dt };
                // Update returns an int: -1 counts as failure, and any other value counts as
                // success, after which local changes are accepted and the sheet counts as saved.
                int row = (int)Agent.CallService(service,method,parms);

				if(row == -1)
				{
					MessageBox.Show("保存不成功，请检查您输入的数据！",this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				else
				{
					dt.AcceptChanges();
				    
					this._isSave = true;
				}
                
			}
			catch(Exception err)
			{
				// Any exception, including one from the service call or the cast of its result,
				// ends in a warning and leaves _isSave as it was.
				MessageBox.Show("保存不成功，原因是：\n\r"+err.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}


		/// <summary>
		/// 以指定的模型名称进行第一次保存（另存为）
		/// </summary>
		/// <param name="ModeName"></param>
		private void FirstSave( string ModeName )
		{
			// Save-as insert: the same dialog as FirstSave with a new GUID, but Mode is prefilled
			// with ModeName. The row that was open stays intact and a second row is created,
			// without the tree reselection step.
			Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic dig = new Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic();

			//设置编辑控件的基本属性
			dig.IsRunDialog = true;
			dig.TableName = "BIZ_CDR_PRJSHEET";

			StringCollection displayColumns = new StringCollection();
			displayColumns.AddRange(new string[]{"Code","PRJSORT","Mode"});
			dig.DisplayColumns = displayColumns;
			StringCollection colValues = new StringCollection();
			colValues.AddRange(new string[]{"","",ModeName});
			dig.ColumnValues = colValues;

			//不显示调度但要更新的值
			Hashtable hst = new Hashtable();
			hst.Add("ID",Guid.NewGuid().ToString());
			hst.Add("SCUS",ClientLoginInfos.ClientLoginInfo.UserName);
			hst.Add("SCST",Cyroto.Client.BizCommon.GetLocalSite());
			hst.Add("SCSV",0);

			//保存表的定义
			Cyroto.Client.BizUI.CellControl design = new CellControl();
			design.Cell.Sheets[0] = this.Cell.CellActiveSheet;
			hst.Add("EXPRESSION",design.CellData);
			
			dig.NotDispColNameAndValue = hst;
			
			//得到所选择的节点的相关信息，赋值给窗体
			DataTable dt = new DataTable();

			dt.Columns.Add("ColName",typeof(System.String));
			dt.Columns.Add("DislayText",typeof(System.String));
			dt.Columns.Add("Value",typeof(System.String));
			DataRow row = dt.NewRow();
			string displayText,value;
			GetPrjSort( out displayText,out value );
			row.ItemArray = new object[]{"PRJSORT",displayText,value};
			dt.Rows.Add(row);

			//打开编辑对话框
			if(dig.ShowDialogEx(dt) == DialogResult.OK)
			{
				// On OK the form switches to the new copy, so later toolbar saves update the copy
				// and not the sheet it came from.
				this.cureentID = dig.SaveOrderByID;

				this._isSave = true;
			}

		}
		/// <summary>
		/// 新建一个模型
		/// </summary>
		public override void ToolBarNewMethod()
		{
			
			// Cancelling the prompt keeps the current sheet; Yes saves it first, and No or None
			// discard it.
			DialogResult result = this.AlterSave();
			if(result == DialogResult.Cancel)
			{
			}
			else
			{
				this.Cell.New();
				// Null makes the next save an insert through FirstSave. The field is written
				// directly because the CureentID setter rejects null.
				cureentID = null;
			}
		}
		#endregion

		#region 菜单中左边树右键菜单的扩展

		/// <summary>
		/// 左边的树的右键菜单PopUp，去掉那些无用的菜单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LeftcontextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The strip can open by right-click without a prior left click, so the node is found
			// from the mouse position converted into tree coordinates.
			this.ClickNode = TreeViewLeft.GetNodeAt(TreeViewLeft.PointToClient(Control.MousePosition));

			if(this.ClickNode == null)
			{
				// Opening over empty space cancels the menu entirely.
				e.Cancel = true;
			}

			if(this.ClickNode != null)		//如果不为空
			{
				this.TreeViewLeft.SelectedNode = this.ClickNode;
				
				//只有没有子节点的画面才能删除、重命名
				Selection sel = this.ClickNode.Tag as Selection;
				// Delete and Rename are enabled only for @SHEET nodes with no children; the
				// Refresh item's state is never changed.
				if(sel != null && sel.TypeFlag == "@SHEET" && this.ClickNode.Nodes.Count <= 0)
				{
					DeleteMenuItem.Enabled = true;
					RenameMenuItem.Enabled = true;
				}
				else
				{
					DeleteMenuItem.Enabled = false;
					RenameMenuItem.Enabled = false;
				}
			}

		}

		/// <summary>
		/// 单击刷新菜单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RefeshMenuItem_Click(object sender, System.EventArgs e)
		{
			if(this.ClickNode == null) return;
			
			Selection selection = ClickNode.Tag as Selection;
		
			if(selection == null) return;
			
			// Untagged nodes and the top node are skipped. For any other node, Refresh is given
			// the whole TreeViewLeft, not just the clicked branch.
			if(selection.TypeFlag == "@TOPNODE") return;

			BizTrees bizTree = new BizTrees();
			bizTree.IsDispSheet = true;

			bizTree.Refresh(this.TreeViewLeft);
		}

		/// <summary>
		/// 根据被单击的节点删除节点。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("确实要把此节点删除吗？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) 
			{
			}
			else
			{
				if(this.ClickNode == null) return;

				Selection sel = this.ClickNode.Tag as Selection;
				
				// These checks repeat the ones in the Opening handler because Excute can call this
				// handler directly, regardless of the menu's Enabled state.
				if(sel == null || sel.TypeFlag != "@SHEET") return;	//如果不是画面就不让删除
				if(this.ClickNode.Nodes.Count > 0) return;	//如果有子节点的话就不让删除

				string sql = "select ID from BIZ_CDR_PRJSHEET where ID='"+EscapeSqlValue(sel.ID)+"'";

                string service = "Cyroto.BO.LoginBO.dll";
                string method = "GetDataTable";
                object[] parms = new object[]{sql};
                DataTable dt = (DataTable)Agent.CallService(service,method,parms);
				
				if(dt.Rows.Count == 0)
				{
					sql = "select ID from BIZ_CDR_PRJSHEET where ID='"+EscapeSqlValue(sel.ID)+"'";
                   
                    service = "Cyroto.BO.LoginBO.dll";
                    method = "GetDataTable";
                    parms = new object[]{sql};
                    dt = (DataTable)Agent.CallService(service,method,parms);
				}

				// A row that is already gone from the database only needs its node removed from
				// the tree.
				if(dt.Rows.Count == 0)
				{
					this.ClickNode.Remove();
					return;
				}

				// The row is marked deleted and the table is passed to Update to remove it on the
				// server. A result of -1 keeps the node and shows a warning.
				dt.Rows[0].Delete();

				service = "Cyroto.BO.LoginBO.dll";
                method = "Update";
                parms = new object[]{ dt };
                int rt = (int)Agent.CallService(service,method,parms);

				if(rt == -1)
				{
					MessageBox.Show("删除不成功！",this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				else
				{
					this.ClickNode.Remove();
					dt.AcceptChanges();
				}
			}
		}

		/// <summary>
		/// 单击重命名菜单,模型不要编辑器，直接修改Mode
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RenameMenuItem_Click(object sender, System.EventArgs e)
		{
			Selection sel = this.ClickNode.Tag as Selection;
			
			if(sel == null || sel.TypeFlag != "@SHEET") return;
		
			Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic dig = new Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic();

			//设置编辑控件的基本属性
			dig.IsRunDialog = true;
			dig.TableName = "BIZ_CDR_PRJSHEET";
			StringCollection displayColumns = new StringCollection();
			displayColumns.AddRange(new string[]{"Mode"});
			dig.DisplayColumns = displayColumns;
			// Only Mode is offered for editing, and SaveOrderByID carries the ID of the sheet
			// being renamed.
			dig.SaveOrderByID = sel.ID;

			//得到所选择的节点的相关信息，赋值给窗体
			DataTable dt = new DataTable();

			dt.Columns.Add("ColName",typeof(System.String));
			dt.Columns.Add("DislayText",typeof(System.String));
			dt.Columns.Add("Value",typeof(System.String));
			DataRow row = dt.NewRow();
			
			
			// Both the display text and the value start as the node's current text.
			row.ItemArray = new object[]{"Mode",ClickNode.Text,ClickNode.Text};
			dt.Rows.Add(row);

			//打开编辑对话框
			if(dig.ShowDialogEx(dt) == DialogResult.OK && dig.IsSucessed)
			{
				// On success the new name is read back from the dialog's editorMode control and
				// copied onto the node, so the tree shows it without a refresh. The search is
				// recursive, so the editor is found inside nested containers.
				ClickNode.Text = ((ButtonEdit)(Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor)dig.Controls.Find("editorMode",true)[0]).Getvalue().ToString();
			    				
			}
		}
					

		/// <summary>
		/// 如果是根据切分在工程下的画面集上进行添加，得到此切分的定位符的名称和值
		/// </summary>
		/// <param name="displayText">名称</param>
		/// <param name="value">值</param>
		protected virtual void GetPrjSort( out string displayText,out string value )
		{
			// Both outputs start empty, which is what callers receive when no project sort with a
			// code is found.
			displayText = "";
			value = "";

			TreeNode node = this.TreeViewLeft.SelectedNode;

			if(node == null) return;

			Selection selection = node.Tag as Selection;

			if(selection == null ) return;

			// From the top node the search goes to its first child and then to that child's first
			// child; if that node is a @PRJSORT with a non-empty Code, its text and code are used.
			if(selection.TypeFlag == "@TOPNODE")		//如果选择的是顶层的节点
			{
				if(node.Nodes.Count > 0)
				{
					node = node.Nodes[0];		//选择全局的那个节点
					if(node.Nodes.Count > 0)
					{
						node = node.Nodes[0];	//选择第一个小类集
						selection = node.Tag as Selection;
						if(selection!=null && selection.TypeFlag == "@PRJSORT" && selection.Code.Length >0)
						{
							displayText = node.Text;
							value = selection.Code;
						}
					}
				}
			}
			// The checks run in sequence, and an earlier branch may already have moved node and
			// selection, so each later check tests whatever node the previous step reached.
			if(selection.TypeFlag == "@USERSITE")
			{
				if(node.Nodes.Count > 0)
				{
					node = node.Nodes[0];		//选择全局的那个节点
					selection = node.Tag as Selection;
					if(selection!=null && selection.TypeFlag == "@PRJSORT" && selection.Code.Length >0)
					{
						displayText = node.Text;
						value = selection.Code;
					}
				}
			}

			// A sort node that is selected directly gives its own text and code.
			if(selection.TypeFlag == "@PRJSORT" && selection.Code.Length >0)
			{
				if(selection != null && selection.Code.Length >0)
				{
					displayText = node.Text;
					value = selection.Code;
				}
			}
			
			// A sheet uses its parent. For example, a sheet under a sort node with text Sales and
			// Code 01 yields displayText Sales and value 01.
			if(selection.TypeFlag == "@SHEET")
			{
				node = node.Parent;
				selection = node.Tag as Selection;
				if(selection!=null && selection.TypeFlag == "@PRJSORT" && selection.Code.Length >0)
				{
					displayText = node.Text;
					value = selection.Code;
				}
			}

		}
		#endregion

		#region 获得单元格的改变事件

		/// <summary>
		/// 仅供覆盖父类的方法
		/// </summary>
		public override void SetAttributeCell()
		{
			// Ties every edit in the cell control to _isSave. Each call adds one more subscription
			// to DataDirty.
			Cell.DataDirty += new CellControl.DataDirtyHandler(Cell_DataDirty);
		}

		/// <summary>
		/// 给单元格加一个事件，模型发生改变，就设是否保存为假
		/// </summary>
		private void Cell_DataDirty()
		{
			_isSave = false;
		}
		#endregion

		#region 编辑模型时的另存为
		/// <summary>
		/// 判断是否另存
		/// </summary>
		/// <returns></returns>
		protected DialogResult AlterSave()
		{
			// Returns None when nothing is unsaved, otherwise the user's answer. On Yes the save
			// runs first; a failed or cancelled save returns Cancel, so callers keep the sheet.
			if( !_isSave)
			{
				DialogResult dlg = MessageBox.Show("是否保存对当前文档的更改？", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

				if(dlg == DialogResult.Yes)
				{
					ToolBarSaveMethod();
					if(!_isSave) return DialogResult.Cancel;
				}

				return dlg;

			}
			else
				return DialogResult.None;
		} 
		#endregion

		#region 加了一个模型发生变化后提示是否保存的事件
		/// <summary>
		/// 如果模型发生改变，确认一下是否保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SingleSheetBasicForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			DialogResult dlgRsult = this.AlterSave();
			if(dlgRsult == DialogResult.Cancel)
			{
				// Cancelling the prompt keeps the form open; Yes, No and None let it close.
				e.Cancel = true;
			}
		}

		#endregion

		#region 设定另存为
		protected override void SaveAs()
		{
			// An empty SheetName is taken to mean no sheet is open, so save-as is refused.
			if(this.Cell.CellActiveSheet.SheetName == "")
			{
				MessageBox.Show("请打开某个表后再另存为。","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			else
			{
				if(this.Cell.CellActiveSheet.Rows.Count > 100)
				{
					MessageBox.Show("行数比较多，建议您设置一下行数。","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					Cell.SetCellProperty();
				}


				// The sheet name becomes the default Mode value in the save-as dialog.
				this.FirstSave( this.Cell.CellActiveSheet.SheetName );
				
			}
		}

		#endregion
	}
}

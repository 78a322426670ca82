/*
 * Shows a main grid and one tabbed child grid per sub-view, all defined by one row of
 * SYS_GRIDGRIDVIEW. The control flow is Start, then Load, then LoadUI, then LoadView, then
 * DeSerialize and DeSerializeRel. Start stores the view ID. Load docks the tree and calls LoadUI,
 * and only after that attaches the main-grid handlers. The relation text "MAIN.COL = SUB.COL" is
 * kept in alTag, and GetRelValue and GetBool read it. Changing the main selection or the tab
 * reloads the visible child grid by a prefix match on its link column. New child rows have their
 * link value stamped and saved. A main row cannot be deleted while any linked child table still
 * has rows for it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Drawing.Printing;

using Cyroto.Services;
using Cyroto.Common.Encoder;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUI.TreeListEdit;

///<summary>
///窗体类 FormManyGridRunTime
///</summary>
namespace ManyGridRunTime
{
	/// <summary>
	/// Runtime form that carries the view-definition properties, the grids built from them, and the
	/// event wiring between the main grid, the tabs and the tree.
	/// </summary>
	public class FormManyGridRunTime :DockBase, Cyroto.Client.BizUIS.IGridGridRuntime 
	{

		#region 窗体设计时代码
		public System.Windows.Forms.Panel pl_Lift;
		public System.Windows.Forms.TreeView GridTree;
		public System.Windows.Forms.Panel pl_Mid;
		public System.Windows.Forms.Panel panel2;
		public Cyroto.Client.BizUIS.Controls.GridControl gridControl;
		/// <summary>
		/// Owns components such as imageList1, so that Dispose can release them together.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Releases the component container only on an explicit dispose, and then lets the base
		/// class release the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManyGridRunTime));
			this.pl_Lift = new System.Windows.Forms.Panel();
			this.GridTree = new System.Windows.Forms.TreeView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pl_Mid = new System.Windows.Forms.Panel();
			this.gridControl = new Cyroto.Client.BizUIS.Controls.GridControl();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.containerControl.SuspendLayout();
			this.pl_Lift.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			this.pl_Mid.SuspendLayout();
			this.SuspendLayout();
			// 
			// containerControl
			// 
			this.containerControl.Controls.Add(this.panel2);
			this.containerControl.Controls.Add(this.pl_Lift);
			this.containerControl.Size = new System.Drawing.Size(848, 464);
			// 
			// pl_Lift
			// 
			this.pl_Lift.Controls.Add(this.GridTree);
			this.pl_Lift.Dock = System.Windows.Forms.DockStyle.Left;
			this.pl_Lift.Location = new System.Drawing.Point(0, 0);
			this.pl_Lift.Name = "pl_Lift";
			this.pl_Lift.Size = new System.Drawing.Size(143, 464);
			this.pl_Lift.TabIndex = 5;
			// 
			// GridTree
			// 
			this.GridTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GridTree.Location = new System.Drawing.Point(0, 0);
			this.GridTree.Name = "GridTree";
			this.GridTree.Size = new System.Drawing.Size(143, 464);
			this.GridTree.TabIndex = 1;
			this.GridTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.GridTree_NodeMouseDoubleClick);
			this.GridTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.GridTree_AfterSelect);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.splitter1);
			this.panel2.Controls.Add(this.pl_Mid);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(143, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(705, 464);
			this.panel2.TabIndex = 6;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.tabControl1);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 403);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(705, 61);
			this.panel4.TabIndex = 1;
			// 
			// tabControl1
			// 
			this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(705, 61);
			this.tabControl1.TabIndex = 1;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 400);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(705, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// pl_Mid
			// 
			this.pl_Mid.Controls.Add(this.gridControl);
			this.pl_Mid.Dock = System.Windows.Forms.DockStyle.Top;
			this.pl_Mid.Location = new System.Drawing.Point(0, 0);
			this.pl_Mid.Name = "pl_Mid";
			this.pl_Mid.Size = new System.Drawing.Size(705, 400);
			this.pl_Mid.TabIndex = 0;
			// 
			// gridControl
			// 
			this.gridControl.AutoSave = true;
			this.gridControl.BackColor = System.Drawing.Color.White;
			this.gridControl.CardID = "";
			this.gridControl.CellCardID = "";
			this.gridControl.CellListID = "";
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.GridData = null;
			this.gridControl.InputTager = "";
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.Name = "gridControl";
			this.gridControl.NowEditState = Cyroto.Client.EditState.Browse;
			this.gridControl.ReadOnlyMode = false;
			this.gridControl.RelationCol = "";
			this.gridControl.SelectOrder = "";
			this.gridControl.Size = new System.Drawing.Size(705, 400);
			this.gridControl.TabIndex = 2;
			this.gridControl.TableName = "";
			this.gridControl.TreeName = "";
			this.gridControl.ViewID = "";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			this.imageList1.Images.SetKeyName(0, "工具箱16×16.bmp");
			this.imageList1.Images.SetKeyName(1, "字段列16×16.bmp");
			// 
			// FormManyGridRunTime
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(848, 535);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.GUID = "6CE32BB8-DDC2-4777-93D1-D334DCE37DED";
			this.Name = "FormManyGridRunTime";
			this.Text = "多表运行时";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormManyGridRunTime_Load);
			this.containerControl.ResumeLayout(false);
			this.pl_Lift.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.pl_Mid.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion
		/// <summary>
		/// Text of the EXPRESSION column read by LoadView. Parsing only happens when this text is
		/// non-empty.
		/// </summary>
		private string str_XmlExp = string.Empty;
		/// <summary>
		/// Text of the RELATIONEXP column. It is parsed into alTag only when str_XmlExp is
		/// non-empty.
		/// </summary>
		private string str_XmlRel = string.Empty;
		private string ID = string.Empty;
		/// <summary>
		/// Grid whose view was clicked last, set in Grid_View_Click. It stays null until the first
		/// click, and until then btn_New_Click and btn_Del_Click do nothing.
		/// </summary>
		private Cyroto.Client.BizUIS.Controls.GridControl CurrentGrid = null;
		public System.Windows.Forms.Panel panel4;
		public System.Windows.Forms.TabControl tabControl1;
		public System.Windows.Forms.Splitter splitter1;
		public System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Kept as a field so that LoadMainMenu can place it under the help menu and wire its
		/// click.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem DebugMenu = new System.Windows.Forms.ToolStripMenuItem();

		#region 页面变量定义
		#region 视图界面变量
		/// <summary>
		/// Set from args[0] in Start(object[]). LoadUI passes it to LoadView to pick the definition
		/// row.
		/// </summary>
		private string _ViewID = string.Empty;
		public virtual string ViewID
		{
			get
			{
				return _ViewID;
			}
			set
			{
				_ViewID = value;
			}
		}
		#endregion
		#region 大表视图界面变量
		private string _CardGridViewID = string.Empty;
		public virtual string CardGridViewID
		{
			get
			{
				return _CardGridViewID;
			}
			set
			{
				_CardGridViewID = value;
			}
		}
		#endregion 
		#region 主表视图界面变量

		private string _CardViewID = string.Empty;
		public virtual string CardViewID
		{
			get
			{
				return _CardViewID;
			}
			set
			{
				_CardViewID = value;
			}
		}
		#endregion 
		#region 子表视图界面变量
		private string _GridViewID = string.Empty;
		public virtual string GridViewID
		{
			get
			{
				return _GridViewID;
			}
			set
			{
				_GridViewID = value;
			}
		}

		#endregion 
		#region 可编辑的填报树变量
		/// <summary>
		/// Filled from INPUTTAGER. A tree node's Selection.TypeFlag must equal this value before
		/// the node can filter main rows or seed new ones.
		/// </summary>
		private string _InputTager = string.Empty;
		public virtual string InputTager
		{
			get
			{
				return _InputTager;
			}
			set
			{
				_InputTager = value;
			}
		}

		#endregion
		#region 编辑状态变量
		/// <summary>
		/// Form-level state, separate from the NowEditState that each grid keeps.
		/// </summary>
		private EditState _NowEditState = EditState.Browse;
		public EditState NowEditState
		{
			get
			{
				return _NowEditState;
			}
			set
			{
				_NowEditState = value;
			}
		}
		#endregion 
		#region RelationCol
		/// <summary>
		/// Filled from TREERELATION. It holds the main-table column that tree codes are matched
		/// against, either as "TABLE.COL" or as a bare "COL".
		/// </summary>
		private string _RelationCol = string.Empty;
		public virtual string RelationCol
		{
			get
			{
				return _RelationCol;
			}
			set
			{
				_RelationCol = value;
			}
		}

		#endregion 
		#region 排序列以及排序方式
		/// <summary>
		/// Filled from the GRIDTYPE column of the view definition.
		/// </summary>
		private string _SelectOrder = string.Empty;

		public virtual string SelectOrder
		{
			get
			{
				return _SelectOrder;
			}
			set
			{
				_SelectOrder = value;
			}
		}
		#endregion
		#region 树形结构名称
		/// <summary>
		/// Filled from TREENAME. LoadUI loads the tree only when this is non-empty.
		/// </summary>
		private string _TreeName = string.Empty;
		public virtual string TreeName
		{
			get
			{
				return _TreeName;
			}
			set
			{
				_TreeName = value;
			}
		}
		#endregion
		#region 主表视图界面变量
		public virtual string [] SubGridViews
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}
		#endregion 
		#region 树形结构对应主表列
		private string _TreeRelationCol = string.Empty;
		public virtual string TreeRelationCol
		{
			get
			{
				return _TreeRelationCol;
			}
			set
			{
				_TreeRelationCol = value;
			}
		}
		#endregion 
		#region 视图关联表达式数组
		public virtual string [] GridRelations
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}
		#endregion 
		#region 主表数据集
		/// <summary>
		/// Holds the latest result of the tree double-click filter, which is also bound to the main
		/// grid.
		/// </summary>
		private System.Data.DataSet _MainGridData = null;
		public System.Data.DataSet MainGridData
		{
			get
			{
				return _MainGridData;
			}
			set
			{
				_MainGridData = value;
			}
		}
		#endregion 
		#region 主表视图
		private string _MainGridView = string.Empty;

		public virtual string MainGridView
		{
			get
			{
				return _MainGridView;
			}
			set
			{
				_MainGridView = value;
			}
		}
		#endregion 
		#endregion
		#region 页面中方法

		public virtual void BindMainData(System.Data.DataSet MainGridData)
		{
			//绑定主表数据集
			gridControl.BindData(MainGridData);
		}

		/// <summary>
		/// Binds to the grid in the selected tab, taking that tab's first control to be the child
		/// grid placed there by AddgridSonMethod.
		/// </summary>
		public virtual void BindSubData(DataSet SubData)
		{
			
			//绑定从表数据集
			Cyroto.Client.BizUIS.Controls.GridControl gc=(Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
			gc.BindData(SubData);
		}

		/// <summary>
		/// Reads the first GRIDS node. MainView sets GridViewID and loads the main grid's view.
		/// SubView and SubViewText are comma lists paired by position, so "V1, V2" with "Orders,
		/// Items" yields two tabs. The name list is indexed by the view list, so it needs at least
		/// as many entries.
		/// </summary>
		public virtual void DeSerialize(string  XmlExpression)
		{
			XmlNodeList _XmlList = XmlCoder.GetNodeList(XmlExpression,"GRIDS");
			//遍历视图
			if (_XmlList != null && _XmlList.Count > 0)
			{
				#region 设表头视图
				//绘制主表

				GridViewID = XmlCoder.GetFistNodeInnerText(_XmlList[0].OuterXml,"MainView");
				string MainviewName = XmlCoder.GetFistNodeInnerText(_XmlList[0].OuterXml,"MainViewText");
				string str_SubView = XmlCoder.GetFistNodeInnerText(_XmlList[0].OuterXml,"SubView");
				string str_SubviewName = XmlCoder.GetFistNodeInnerText(_XmlList[0].OuterXml,"SubViewText");
				gridControl.LoadView(GridViewID);
				// Each entry is trimmed before use. An empty entry is skipped by AddgridSonMethod,
				// so a trailing comma adds no tab.
				string [] strArry_SubView = str_SubView.Split(',');
				string [] strArry_SubviewName = str_SubviewName.Split(',');
				for(int i =0;i<strArry_SubView.Length;i++)
				{
					AddgridSonMethod(strArry_SubView[i].Trim(),strArry_SubviewName[i].Trim());
				}
				#endregion
			}
		}

		/// <summary>
		/// Appends each ITEMS node's first ITEM text to alTag. The text has the form "ORDERS.CODE =
		/// ITEMS.ORDERCODE": the left side is the main table and column, and the right side is the
		/// child table and column.
		/// </summary>
		public virtual void DeSerializeRel(string str_XmlRel)
		{
			XmlNodeList _XmlList = XmlCoder.GetNodeList(str_XmlRel,"ITEMS");
			//遍历视图
			if (_XmlList != null && _XmlList.Count > 0)
			{
				#region 设表头视图
				for(int i =0;i<_XmlList.Count;i++)
				{
					string str_Item = XmlCoder.GetFistNodeInnerText(_XmlList[i].OuterXml,"ITEM");
					string str_MainTable = str_Item.Split('=')[0].Split('.')[0].Trim().ToUpper();
					string str_SubTable = str_Item.Split('=')[1].Split('.')[0].Trim().ToUpper();
					// The raw text is stored. GetRelValue and GetBool split, trim and upper-case
					// it each time they read it.
					alTag.Add(str_Item);

				}
								
				#endregion
			}

		}

		/// <summary>
		/// Fills GridTree from the named tree definition. Node Tags are read later as Selection
		/// objects in the double-click and DataAdded handlers.
		/// </summary>
		public virtual void LoadInputTree(string TreeName)
		{
			//装入树列表定义
			Cyroto.Client.BizUIS.BizUIS oBizUIS=new Cyroto.Client.BizUIS.BizUIS();
			oBizUIS.LoadTrees(GridTree,TreeName);
		}
		/// <summary>
		/// LoadView must run first, because it sets TreeName, which decides whether the tree is
		/// loaded.
		/// </summary>
		public virtual void LoadUI()
		{
			//装入视图结构
			LoadView(ViewID);
			//装入菜单
			LoadMainMenu();
			//装入工具栏
			LoadToolBar();
			//装入树列表
			if (TreeName!=string.Empty)
			{
				LoadInputTree(TreeName);
			}

		}

		/// <summary>
		/// Looks up the view row by ID and copies its columns into the properties from the first
		/// returned row. A null or empty result returns early and leaves every property at its previous
		/// value.
		/// </summary>
		public virtual void LoadView(string ViewID)
		{
			// EscapeSql doubles single quotes, so the ID stays inside the string literal.
			string sql = "SELECT  *  FROM  SYS_GRIDGRIDVIEW WHERE ID = '"+EscapeSql(ViewID)+"'";
			DataTable _dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{sql}) as DataTable;;
			if (_dt == null || _dt.Rows.Count == 0)
				return;

			InputTager = _dt.Rows[0]["INPUTTAGER"].ToString();
			RelationCol= _dt.Rows[0]["TREERELATION"].ToString();
			SelectOrder = _dt.Rows[0]["GRIDTYPE"].ToString();
			TreeName = _dt.Rows[0]["TREENAME"].ToString();
			str_XmlExp = _dt.Rows[0]["EXPRESSION"].ToString();
			str_XmlRel =_dt.Rows[0]["RELATIONEXP"].ToString();

			// When EXPRESSION is empty, no tabs are built and alTag stays empty. Then no child
			// link values are stamped and no main delete is blocked.
			if (str_XmlExp!=string.Empty)			
			{
				DeSerialize(str_XmlExp);
				DeSerializeRel(str_XmlRel);
			}
		}
		/// <summary>
		/// Deletes through the main grid's own DeleteData.
		/// </summary>
		public virtual void DeleteMain()
		{
			//删除主表数据
			gridControl.DeleteData();
		}

		public virtual void DeleteSub()
		{
			//删除从表数据
			Cyroto.Client.BizUIS.Controls.GridControl gc=(Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
			gc.DeleteData();
		}

		/// <summary>
		/// Opens a condition dialog for the main table. On OK, the condition, with a space in
		/// front, is run through SelectValue and the result replaces the main grid's values. Any
		/// other result changes nothing.
		/// </summary>
		public virtual void DialogSelectMainValue()
		{
			//弹出窗口，基于主表取值
			SelectDialog _sldlg = new SelectDialog(gridControl.TableName);
			_sldlg.ShowDialog();
			if (_sldlg.DialogResult == DialogResult.OK)
			{
				string Condition = " "+ _sldlg.ConditonStr;
				gridControl.SetValues(SelectMainValue(Condition));
			}
			_sldlg.Dispose();
		}

		public DataSet SelectMainValue(string Condition)
		{
			//按字段取主表数据
			return gridControl.SelectValue(Condition);
		}

		/// <summary>
		/// Reads the column list of the grid in the selected tab, not of CurrentGrid.
		/// </summary>
		public virtual string GetCurrentGridSelectItems()
		{
			//取当前从表字段列表
			Cyroto.Client.BizUIS.Controls.GridControl gc=(Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
			return gc.GetColSelectItems();
		}

		public virtual string GetMainColSelectItems()
		{
			//取主表字段列表
			return gridControl.GetColSelectItems();
		}

		public virtual void NewMain()
		{
			//新增主表数据
			gridControl.New();
		}

		public virtual void NewSub()
		{
			//新增从表数据
			Cyroto.Client.BizUIS.Controls.GridControl gc=(Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
			gc.New();
		}

		/// <summary>
		/// Runs the main grid's query with no condition. btn_ALLReveal_Click uses it.
		/// </summary>
		public DataSet SelectAllMainValue()
		{
			//查询全部无条件
			return gridControl.SelectAll();
		}
		public virtual void ShowOneGridCell()
		{

		}
		/// <summary>
		/// Relation texts in definition order. GetRelValue uses the first entry that names a child
		/// table, while GetBool checks every entry.
		/// </summary>
		ArrayList alTag = new ArrayList();
		/// <summary>
		/// Builds one tab for a view and caption pair, skipping the pair if either part is empty.
		/// The tab index is the count before adding, so the first tab gets 0. The child grid's add,
		/// click, change and delete events are wired to this form.
		/// </summary>
		public virtual void AddgridSonMethod(string CardGridViewID, string CardGridText)
		{
			//动态生成从表对象，初始化表的属性，注册表的事件
			if (CardGridViewID != string.Empty && CardGridText != string.Empty)
			{
				int tabCount = this.tabControl1.TabCount;
				TabPage newTabPage = new TabPage();
				// The name ends in the tab's position, so the third tab's name ends in "2".
				newTabPage.Name = newTabPage +tabCount.ToString();
				newTabPage.Text = CardGridText;
				newTabPage.TabIndex = tabCount;

				Cyroto.Client.BizUIS.Controls.GridControl gridControlSon = new Cyroto.Client.BizUIS.Controls.GridControl();
				gridControlSon.Name = gridControlSon +tabCount.ToString();
				gridControlSon.Dock = DockStyle.Fill;
				// The grid becomes the tab's first control. BindSubData, DeleteSub, NewSub and the
				// reload handlers reach it through Controls[0].
				newTabPage.Controls.Add(gridControlSon);
				this.tabControl1.Controls.Add(newTabPage);
				gridControlSon.LoadView(CardGridViewID);
				gridControlSon.DataBeforeAdd += new Cyroto.Client.BizUIS.Controls.GridControl.DataBeforeAddHandler(gridControlSon_DataBeforeAdd);
				gridControlSon.DataAdded += new Cyroto.Client.BizUIS.Controls.GridControl.DataAddedHandler(gridControlSon_DataAdded);
				// Clicking a child grid makes it CurrentGrid, so the toolbar's new and delete act
				// on it.
				gridControlSon.Grid_View.Click +=new EventHandler(Grid_View_Click);
				gridControlSon.DataBeforeChange += new Cyroto.Client.BizUIS.Controls.GridControl.DataBeforeChangeHandler(gridControlSon_DataBeforeChange);
				gridControlSon.DataAfterChanged += new Cyroto.Client.BizUIS.Controls.GridControl.DataAfterChangedHandler(gridControlSon_DataAfterChanged);
				gridControlSon.DataBeforeDelete +=new Cyroto.Client.BizUIS.Controls.GridControl.DataBeforeDeleteHandler(gridControlSon_DataBeforeDelete);
		
			}
		}

		public virtual void gridControlSon_DataBeforeDelete(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			
		}

		public virtual void gridControlSon_DataAfterChanged(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			
		}

		public virtual void gridControlSon_DataBeforeChange(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			
		}

		/// <summary>
		/// Cancels a child-row add, with a warning, when no main row is focused. A negative focused
		/// handle means no data row is selected.
		/// </summary>
		public virtual void gridControlSon_DataBeforeAdd(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			//限定主表行选中(该行数据必须有效,处于输入状态)
			Cyroto.Client.BizUIS.Controls.GridControl childGrid = (Cyroto.Client.BizUIS.Controls.GridControl)(sender);
			if (this.gridControl.Grid_View.FocusedRowHandle < 0)
			{
				args.Handled = true;
				FrameManager.ShowWarning("请选中主表特定行数据，然后添加子表数据。");
				return;
			}
		}

		/// <summary>
		/// Stamps a new child row with its link to the focused main row. With alTag "ORDERS.CODE =
		/// ITEMS.ORDERCODE" and a focused CODE of "A01", GetRelValue returns "A01:ORDERCODE", and
		/// ORDERCODE is then set to "A01" and saved by row ID. The grid sits in Browse while
		/// writing. If no relation names this table, it returns and stays in Browse.
		/// </summary>
		public virtual void gridControlSon_DataAdded(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			Cyroto.Client.BizUIS.Controls.GridControl childGrid = (Cyroto.Client.BizUIS.Controls.GridControl)(sender);
			childGrid.NowEditState = Cyroto.Client.EditState.Browse;
			System.Data.DataTable dt = childGrid.Grid_Control.DataSource as System.Data.DataTable;
			string tablename =childGrid.TableName;
			string rel= GetRelValue(tablename);
			if (rel == string.Empty)
				return;
			string par= rel.Split(':')[0].Trim();
			string cpar= rel.Split(':')[1].Trim();
		
			args.NowRow.SetModified();
			args.NowRow[cpar]=par;

			string id = args.NowRow["ID"].ToString();
			// When a RECNUM column exists, its value is the bound table's row count minus one, so
			// 3 rows give 2. With an empty table, the row cell is left as it is, but 0 is still
			// saved.
			if (args.NowRow.Table.Columns.Contains("RECNUM"))
			{
				int recnum =0;
				if (dt.Rows.Count > 0)
				{
					recnum = dt.Rows.Count - 1;
					args.NowRow["RECNUM"] = recnum;
				}
				childGrid.SaveCellUpdateBySql(tablename +".RECNUM",recnum,id);
			}
			// The link value is saved by SQL keyed on the row's ID. After that, the grid returns
			// to EditNew for further input.
			childGrid.SaveCellUpdateBySql(tablename +"."+cpar,par,id);
			childGrid.NowEditState = Cyroto.Client.EditState.EditNew;
		}

		/// <summary>
		/// Returns "parentValue:CHILDCOL" for the first relation whose right-hand table equals
		/// str_TableName, ignoring case and spaces, or an empty string when none matches. The
		/// parent value is read from the focused main row, for example "A01:ORDERCODE".
		/// </summary>
		private string GetRelValue(string str_TableName)
		{
			string Value = string.Empty;
			string ColumParentRel = string.Empty;
			string ColumChildRel = string.Empty;
			for(int i =0;i<alTag.Count;i++)
			{
				string str_SubTable = ((String)alTag[i]).Split('=')[1].Split('.')[0].Trim().ToUpper();
				if (str_SubTable ==str_TableName.Trim().ToUpper())
				{
					ColumParentRel = ((String)alTag[i]).Split('=')[0].Split('.')[1].Trim().ToUpper(); 
					ColumChildRel = ((String)alTag[i]).Split('=')[1].Split('.')[1].Trim().ToUpper();
					int Handle = this.gridControl.Grid_View.FocusedRowHandle;
					// A focused handle that is negative or past the last row falls back to row 0,
					// so a value is still read from the first main row.
					if (Handle < 0 || Handle > gridControl.Grid_View.RowCount -1)
					{
						Handle = 0;
					}
					Value = gridControl.Grid_View.GetDataRow(Handle)[ColumParentRel].ToString();
					Value = Value +":"+ColumChildRel;
					break;
				}
			}
			return Value;

		}

		/// <summary>
		/// Doubles every single quote, so a'b becomes a''b. A null value is returned unchanged.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		#endregion
		#region 事件
		public FormManyGridRunTime()
		{
			InitializeComponent();
		}

		/// <summary>
		/// args[0] is the view ID. It is stored before Show, so the Load handler finds it when
		/// LoadUI runs. The window title is set from the description column of the same definition
		/// row.
		/// </summary>
		public override void Start(object[] args)
		{
			if (args != null && args.Length > 0)
			{
				ViewID = args[0].ToString();
				string sql = "select description from SYS_GRIDGRIDVIEW where id = '" + EscapeSql(args[0].ToString()) + "'";
				object description = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","ExcuteScalar",new object[]{sql});
				if (description != null)
					this.Text = description.ToString();
			}
			this.Show();
		}

		/// <summary>
		/// Only sets the title from the description. It neither stores ViewID nor shows the form.
		/// </summary>
		public void Start(string ViewID)
		{
			string sql = "select description from SYS_GRIDGRIDVIEW where id = '" + EscapeSql(ViewID) + "'";
			object description = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","ExcuteScalar",new object[]{sql});
			if (description != null)
				this.Text = description.ToString();
		}
		#region 回车键响应
		/// <summary>
		/// Docks pl_Lift on the left without close or hide buttons, restores the saved layout, and
		/// builds the UI. The main-grid and tab handlers are attached only after LoadUI, so the
		/// view and tabs already exist. Any exception is shown as a warning and the later steps are
		/// skipped, which leaves the handlers unattached.
		/// </summary>
		public virtual void FormManyGridRunTime_Load(object sender, EventArgs e)
		{
			try
			{
				IS.VELVETO.WinUI.Docking.Content content =this.DockManager.Contents.Add(this.pl_Lift,"列表树",this.imageList1,0);
				IS.VELVETO.WinUI.Docking.WindowContent wc = this.DockManager.AddContentWithState(content,IS.VELVETO.WinUI.Docking.State.DockLeft);
				content.CloseButton = false;
				content.HideButton = false;
				this.DockManager.BringAutoHideIntoView(content);
				this.panel2.Dock = DockStyle.Fill;
				this.panel2.BringToFront();

				//装入界面数据
				RefreshDockWindow();
				LoadUI();
				//设置行选中时事件激活
				this.gridControl.DataBeforeAdd += new Cyroto.Client.BizUIS.Controls.GridControl.DataBeforeAddHandler(gridControl_DataBeforeAdd);
				this.gridControl.DataBeforeChange += new Cyroto.Client.BizUIS.Controls.GridControl.DataBeforeChangeHandler(gridControl_DataBeforeChange);
				this.gridControl.DataAfterChanged += new Cyroto.Client.BizUIS.Controls.GridControl.DataAfterChangedHandler(gridControl_DataAfterChanged);
				this.gridControl.DataAdded += new Cyroto.Client.BizUIS.Controls.GridControl.DataAddedHandler(gridControl_DataAdded);
				this.gridControl.DataBeforeDelete +=new Cyroto.Client.BizUIS.Controls.GridControl.DataBeforeDeleteHandler(gridControl_DataBeforeDelete);
				this.gridControl.Grid_View.SelectionChanged +=new IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventHandler(Grid_View_SelectionChanged);
				this.tabControl1.SelectedIndexChanged +=new EventHandler(tabControl1_SelectedIndexChanged);
				this.gridControl.Grid_View.Click +=new EventHandler(Grid_View_Click);
			}
			catch (System.Exception ex) 
			{
				FrameManager.ShowWarning(ex.Message);
			}
		}

		/// <summary>
		/// On a tab switch with main rows present, reloads the new tab's grid with the rows whose
		/// link column starts with the focused main row's parent value. Unlike
		/// Grid_View_SelectionChanged, an empty parent value is not guarded, so the condition
		/// becomes like '%'.
		/// </summary>
		public virtual void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.tabControl1.Controls.Count > 0)
			{

				int handle = this.gridControl.Grid_View.FocusedRowHandle;
				Cyroto.Client.BizUIS.Controls.GridControl gc=(Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
				if (gc == null)
					return;
				if (this.gridControl.Grid_View.RowCount > 0)
				{
					System.Data.DataTable table = gc.Grid_Control.DataSource as System.Data.DataTable;
					string tableName = gc.TableName;
					string rel= GetRelValue(tableName);
					if (rel == string.Empty)
						return;
					string cols = tableName +"."+ rel.Split(':')[1].Trim();
					string parValue = rel.Split(':')[0].Trim();
					// For table ITEMS and rel "A01:ORDERCODE", the condition is " ITEMS.ORDERCODE
					// like 'A01%'". Because it is a prefix match, "A010" also matches.
					string conditionStr = " "+ cols + " like '" + EscapeSql(parValue) + "%'";
					System.Data.DataSet ds = Cyroto.Client.Computer.GetData(gc.GetColSelectItems(),conditionStr,"","");
					gc.BindData(ds);
				}
			}

		}

		public virtual void gridControl_DataAfterChanged(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
		
		}

		public virtual void gridControl_DataBeforeChange(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			
		}

		/// <summary>
		/// Cancels a main-row add without any message when no tree node is selected.
		/// gridControl_DataAdded needs that node to seed the row.
		/// </summary>
		public virtual void gridControl_DataBeforeAdd(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			//限定树列表中必须选中树（该行数据必须有效）
			if (this.GridTree.SelectedNode == null)
			{ 
				args.Handled = true;
				return;
			}
		}
		/// <summary>
		/// The sender is the inner grid view. Its grid's parent is the wrapping grid control, and
		/// that wrapper is stored as CurrentGrid.
		/// </summary>
		private void Grid_View_Click(object sender, EventArgs e)
		{
			IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView view = (IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView)sender;
			Cyroto.Client.BizUIS.Controls.GridControl grid = (Cyroto.Client.BizUIS.Controls.GridControl)view.GridControl.Parent;
			CurrentGrid = grid;
		}

		/// <summary>
		/// Reloads the selected tab's child grid whenever the main selection changes, using the
		/// same prefix condition as the tab switch.
		/// </summary>
		public virtual void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
		{
			if (this.tabControl1.Controls.Count > 0)
			{
				int handle = this.gridControl.Grid_View.FocusedRowHandle;
				Cyroto.Client.BizUIS.Controls.GridControl gc=(Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
				if (gc == null)
					return;
				if (this.gridControl.Grid_View.RowCount > 0)
				{
					System.Data.DataTable table = gc.Grid_Control.DataSource as System.Data.DataTable;
					string tableName = gc.TableName;
					string rel= GetRelValue(tableName);
					if (rel == string.Empty)
						return;
					string cols = tableName +"."+ rel.Split(':')[1].Trim();
					string parValue = rel.Split(':')[0].Trim();
					string conditionStr;
					// An empty parent value gives " 1=2 ", which matches nothing, so the child
					// grid is emptied instead of listing every row.
					if (parValue == "" || parValue == null) {
						conditionStr = " 1=2 ";
		}
					else {
						conditionStr = " "+ cols + " like '" + EscapeSql(parValue) + "%'";
		}
					System.Data.DataSet ds = Cyroto.Client.Computer.GetData(gc.GetColSelectItems(),conditionStr,"","");
					gc.BindData(ds);
				}
			}
		}

		/// <summary>
		/// Blocks deleting the focused main row, with a warning, when GetBool finds linked child
		/// rows. Without a focused row, or without tabs, the delete goes ahead. GetBool checks
		/// every relation, so the first pass decides and the loop stops once the delete is blocked.
		/// </summary>
		public virtual void gridControl_DataBeforeDelete(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			int handle = this.gridControl.Grid_View.FocusedRowHandle;
			if (handle < 0)
			{
				return;
			}
			for (int i = 0; i < this.tabControl1.Controls.Count; i++)
			{
				int row =this.gridControl.Grid_View.FocusedRowHandle;
				if (GetBool(row))
				{
					args.Handled = true;
					FrameManager.ShowWarning("存在与子表关联的数据不能删除，真要删除请先删除相关联的子表数据行．");
					break;
				}
			}
		}
		/// <summary>
		/// Returns true as soon as any linked child table has a row whose child column equals the
		/// parent column of main row m. For "ORDERS.CODE = ITEMS.ORDERCODE" with CODE "A01", it
		/// queries ITEMS for ORDERCODE = 'A01'. A null query result returns false at once and skips
		/// the remaining relations.
		/// </summary>
		private bool GetBool(int m)
		{
			bool bl = false;
			string id = string.Empty;
			string columnCode = string.Empty;
			string columnFName = string.Empty;
			string tableFName = string.Empty;
			for (int s = 0; s < this.alTag.Count; s++)
			{
				string str_Rel= (String)alTag[s];
				columnCode = ((String)alTag[s]).Split('=')[0].Split('.')[1].Trim().ToUpper(); 
				columnFName = ((String)alTag[s]).Split('=')[1].Split('.')[1].Trim().ToUpper(); 
				tableFName = ((String)alTag[s]).Split('=')[1].Split('.')[0].Trim().ToUpper();
				id = this.gridControl.Grid_View.GetDataRow(m)[columnCode].ToString();
				string str_Sql = "SELECT * FROM " + tableFName + " WHERE " + columnFName + " = '" + EscapeSql(id) + "'";
				DataTable _dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{str_Sql}) as DataTable;;
				if (_dt == null)
					return bl;
				if (_dt.Rows.Count > 0)
				{
					bl = true;
					break;
				}				
			}
			return bl;
		}
		/// <summary>
		/// Seeds a new main row from the selected tree node, but only when the node's TypeFlag
		/// equals InputTager. A bare RelationCol such as "DEPT" is qualified with the main table
		/// name.
		/// </summary>
		private void gridControl_DataAdded(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			//当前树列表选中行
			TreeNode TS = this.GridTree.SelectedNode ;
			if (TS != null)
			{
				Cyroto.Client.Selection rt= TS.Tag as Cyroto.Client.Selection;
			
				if (rt.TypeFlag == InputTager)
				{
					//计算关联条件，赋值，保存到数据库
					string str_RelationCol = RelationCol;
					if (str_RelationCol.IndexOf(".")==-1)
					{
						str_RelationCol = gridControl.TableName + "." + str_RelationCol;
					}


					string colTableName = str_RelationCol.Split('.')[0];
					string colName = str_RelationCol.Split('.')[1];


					// When the node's Value1 names this very column and it is a code column with a
					// next level under the node's value, the next code at that level is written
					// and saved. Either way, this path ends the cell edit and returns without the
					// plain copy below.
					if (rt.Value1 == str_RelationCol)
					{
						if (rt.TypeFlag == InputTager)
						{
							if (Cyroto.Client.BizCommon.ISCodeCol( colTableName,colName))
							{
								//编码表
								string NewCode ="";
								//检测当前编码下面是否还有下一级的编码.................
								bool isLeaf = false;
								if (Cyroto.Client.BizCommon.HaveNextLevel(colTableName,colName,rt.Value,ref isLeaf))
								{
									//取得当前值所在的层次
									int currLevel = Cyroto.Client.BizCommon.GetCodeLevel(colTableName,colName,rt.Value,ref isLeaf);
									//取该层次截断后下一个编码
									NewCode = Cyroto.Client.BizCommon.GetCodeColNextCode(colTableName,colName,rt.Value,ref isLeaf);
									args.NowRow[colName] = NewCode;
									gridControl.SaveCellUpdateBySql(str_RelationCol , NewCode,args.NowRow["ID"].ToString());
								}
								gridControl.EndCellEdit();
							}
						}
						return;
					}
					// Otherwise the node's value is copied into the column and saved by row ID.
					args.NowRow[colName] = rt.Value;
					gridControl.SaveCellUpdateBySql(str_RelationCol , rt.Value,args.NowRow["ID"].ToString());

				}
			
			}
		}
		#endregion
		#region 菜单操作
		/// <summary>
		/// Builds the File, Display, Window and Help menus and appends them to MyMenuStrip. The
		/// Window items save or restore the dock layout. LoadUI calls this once, and every further
		/// call would append another set.
		/// </summary>
		public virtual void LoadMainMenu()
		{
			System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem ExitMenuItem  = new System.Windows.Forms.ToolStripMenuItem();
			ExitMenuItem.Name = "ExitMenuItem";
			ExitMenuItem.Size = new System.Drawing.Size(152, 22);
			ExitMenuItem.Text = "退出";
			ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
			fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								  ExitMenuItem});
			fileToolStripMenuItem.Name = "FileToolStripMenuItem";
			fileToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
			fileToolStripMenuItem.Text = "文件";
			fileToolStripMenuItem.Width = 75;

			//为卡片增加菜单
			System.Windows.Forms.ToolStripMenuItem DisplayToolStripMenuItem  = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem CardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem GridMenuItem  = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem TableMenuItem  = new System.Windows.Forms.ToolStripMenuItem();
			CardMenuItem.Name = "CardMenuItem";
			CardMenuItem.Size = new System.Drawing.Size(152, 22);
			CardMenuItem.Text = "卡片显示";	
			CardMenuItem.Click +=new EventHandler(CardMenuItem_Click);
			GridMenuItem.Name = "GridMenuItem";
			GridMenuItem.Size = new System.Drawing.Size(152, 22);
			GridMenuItem.Text = "表格显示";	
			GridMenuItem.Click +=new EventHandler(GridMenuItem_Click);
			TableMenuItem.Name = "TableMenuItem";
			TableMenuItem.Size = new System.Drawing.Size(152, 22);
			TableMenuItem.Text = "单据显示";
			TableMenuItem.Click +=new EventHandler(TableMenuItem_Click);
			DisplayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																										  CardMenuItem,GridMenuItem,
																										  TableMenuItem});
			DisplayToolStripMenuItem.Name ="DisplayToolStripMenuItem";
			DisplayToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
			DisplayToolStripMenuItem.Text = "显示";
			DisplayToolStripMenuItem.Width = 75;
		
			System.Windows.Forms.ToolStripMenuItem WindowToolStripMenuItem  = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem SaveLayoutMenuItem  = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem RefurbishLayoutMenuItem  = new System.Windows.Forms.ToolStripMenuItem();
			SaveLayoutMenuItem.Name = "SaveLayoutMenuItem";
			SaveLayoutMenuItem.Size = new System.Drawing.Size(152, 22);
			SaveLayoutMenuItem.Text = "保存布局";
			SaveLayoutMenuItem.Click +=new EventHandler(SaveLayoutMenuItem_Click);
			RefurbishLayoutMenuItem.Name = "RefurbishLayoutMenuItem";
			RefurbishLayoutMenuItem.Size = new System.Drawing.Size(152, 22);
			RefurbishLayoutMenuItem.Text = "刷新布局";
			RefurbishLayoutMenuItem.Click +=new EventHandler(RefurbishLayoutMenuItem_Click);
			WindowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																										SaveLayoutMenuItem,RefurbishLayoutMenuItem});
			WindowToolStripMenuItem.Name = "WindowToolStripMenuItem";
			WindowToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
			WindowToolStripMenuItem.Text = "窗口";
			WindowToolStripMenuItem.Width = 75;

			//帮助菜单
			System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem  = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem aboutMenu  = new System.Windows.Forms.ToolStripMenuItem();
			helpToolStripMenuItem.Text ="帮助";
			helpToolStripMenuItem.Width = 75;
			aboutMenu.Text = "关于本软件";
			aboutMenu.Click +=new EventHandler(aboutMenu_Click);
			

			// DebugMenu is the same object as the field, so setting its text and click after
			// adding it still takes effect.
			helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {aboutMenu,DebugMenu});
			DebugMenu.Text = "调试(&D)";
			DebugMenu.Click += new EventHandler(DebugMenu_Click);

			this.MyMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						  fileToolStripMenuItem,DisplayToolStripMenuItem,WindowToolStripMenuItem,helpToolStripMenuItem});
			this.MyMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.MyMenuStrip.Name = "MyMenuStrip";
			this.MyMenuStrip.Size = new System.Drawing.Size(292, 24);
			this.MyMenuStrip.TabIndex = 0;
			this.MyMenuStrip.Text = "MyMenuStrip";
		}

		/// <summary>
		/// Shows the main grid's table name.
		/// </summary>
		public virtual void  DebugMenu_Click(object sender, EventArgs e)
		{
			MessageBox.Show(gridControl.TableName);
		}
		/// <summary>
		/// Acts on CurrentGrid, so the new row goes to whichever grid was clicked last.
		/// </summary>
		private void AddMenuItem_Click(object sender, System.EventArgs e)
		{
			//转工具栏事件处理
			btn_New_Click(sender,e);
		}

		private void UpdateGridSon_Click(object sender, System.EventArgs e)
		{
		
		}

		private void aboutMenu_Click(object sender, System.EventArgs e)
		{
           
		}

		private void RefurbishLayoutMenuItem_Click(object sender, System.EventArgs e)
		{
			//刷新状态
							RefreshDockWindow();
		}

		private void SaveLayoutMenuItem_Click(object sender, System.EventArgs e)
		{
							SaveDockWindow();
		}

		private void TableMenuItem_Click(object sender, System.EventArgs e)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		private void GridMenuItem_Click(object sender, System.EventArgs e)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		private void CardMenuItem_Click(object sender, System.EventArgs e)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		private void DelMenuItem_Click(object sender, System.EventArgs e)
		{
			//转工具栏事件处理
			btn_Del_Click(sender,e);
		}

		private void SaveMenuItem_Click(object sender, System.EventArgs e)
		{
			//转工具栏事件处理
			btn_Save_Click(sender,e);
		}

		private void DelDoc_Click(object sender, System.EventArgs e)
		{
		
		}

		private void DocNewName_Click(object sender, System.EventArgs e)
		{
		
		}

		private void ExitMenuItem_Click(object sender, System.EventArgs e)
		{
			//转工具栏事件处理
			btn_Quit_Click(sender,e);
		}
		#endregion
		#region 工具栏操作
		/// <summary>
		/// Adds the Save, New, Delete, Query and Quit buttons to MyToolStrip; New and Delete act on the grid clicked last. Query opens the condition dialog
		/// for the main table.
		/// </summary>
		public virtual void LoadToolBar()
		{
			System.Windows.Forms.ToolStripSeparator seperater = new ToolStripSeparator();

			System.Windows.Forms.ToolStripButton Save = new System.Windows.Forms.ToolStripButton(ToolText.Save,Picture.Save);
			Save.ToolTipText = ToolText.Save;
			Save.Click +=new EventHandler(btn_Save_Click);
			this.MyToolStrip.Items.Add(Save);

			System.Windows.Forms.ToolStripButton New = new System.Windows.Forms.ToolStripButton(ToolText.New,Picture.New);
			New.ToolTipText = ToolText.New;
			New.Click +=new EventHandler(btn_New_Click);
			this.MyToolStrip.Items.Add(New);

			System.Windows.Forms.ToolStripButton Del = new System.Windows.Forms.ToolStripButton(ToolText.Delete,Picture.Delete);
			Del.ToolTipText = ToolText.Delete;
			Del.Click +=new EventHandler(btn_Del_Click);
			this.MyToolStrip.Items.Add(Del);

			System.Windows.Forms.ToolStripButton  Query  = new System.Windows.Forms.ToolStripButton(ToolText.Query,Picture.Query);
			Query.ToolTipText = ToolText.Query;
			Query.Click +=new EventHandler(btn_Query_Click);
			this.MyToolStrip.Items.Add(Query);

			System.Windows.Forms.ToolStripButton ToolStripButton1 = new System.Windows.Forms.ToolStripButton(ToolText.Quit,Picture.Quit);
			ToolStripButton1.ToolTipText = ToolText.Quit;
			ToolStripButton1.Click+=new EventHandler(btn_Quit_Click);
			this.MyToolStrip.Items.Add(ToolStripButton1);
			
		}
		public virtual void btn_Query_Click(object sender, EventArgs e)
		{
			DialogSelectMainValue();			
		}
		/// <summary>
		/// Replaces the main grid's values with every main row, without any condition.
		/// </summary>
		private void btn_ALLReveal_Click(object sender, EventArgs e)
		{
			gridControl.SetValues (SelectAllMainValue());
		}
		private void btn_Save_Click(object sender, System.EventArgs e)
		{


		}

		/// <summary>
		/// Adds a row to the last clicked grid. That grid's DataBeforeAdd handler decides whether
		/// the add may proceed.
		/// </summary>
		private void btn_New_Click(object sender, EventArgs e)
		{
			if (CurrentGrid != null)
			{
				CurrentGrid.New();
			}
		}
		public virtual void btn_Del_Click(object sender, EventArgs e)
		{
			if (CurrentGrid != null)
			{
				CurrentGrid.DeleteData();
			}	
				}

		public virtual void btn_Quit_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion
		#region 公共参数定义
		/// <summary>
		/// Value of the last double-clicked tree node, returned by GetDepCode. It is recorded even
		/// when the node's TypeFlag does not match InputTager.
		/// </summary>
		private string DepCode = "";
		#endregion
		#region 界面事件
		public virtual void GridTree_AfterSelect(object sender,TreeViewEventArgs e)
		{
		
		}
		public string GetDepCode()
		{
			return DepCode;
		}

		/// <summary>
		/// Filters the main grid by the node's value when the node's TypeFlag equals a non-empty
		/// InputTager. The value "0102" gives " RelationCol like '0102%'", which also matches
		/// lower-level codes such as "010201". The result is stored in MainGridData and bound.
		/// </summary>
		public virtual void GridTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			//树列表缺省过滤处理
			if (e.Node != null)
			{
				Cyroto.Client.Selection rt= e.Node.Tag as Cyroto.Client.Selection;
				if (rt != null)
				{
					string CodeStr = rt.Value;
					DepCode = CodeStr;
					if (CodeStr != null && CodeStr.Length > 0)
					{
						//增加主表数据
						if (RelationCol != null)
						{
							if (InputTager != string.Empty)
							{
								if (rt.TypeFlag == InputTager)
								{
									string strwhere = " "+RelationCol + " like '" + EscapeSql(CodeStr) +"%'";
									MainGridData = gridControl.SelectValue(strwhere);	
									BindMainData(MainGridData);
								}
							}
						}
					}
				}
			}
		}
		#endregion
		#endregion
	}

}

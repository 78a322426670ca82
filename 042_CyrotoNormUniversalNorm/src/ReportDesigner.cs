/*
 * Hosts a report designer whose sheet is a FarPoint Spread control. A right-docked tree
 * (treeView_Input) lists report types and reports. The middle panel holds the sheet editor. A left
 * tab strip offers draggable table fields, dictionary items and global variables, plus a
 * navigation tree. Double-clicking a report runs LoadInputView, which loads stored sheet bytes
 * from SYS_NORM_RPT or builds a new sheet, then fills the field tree through LoadColumns. Drops
 * onto the sheet become @NORMCOLUMN tags through AddNormColumn and AddColumnTager, and toolbar and
 * menu commands arrive through InvokeMessage and InputControl_BeforeExcute. Dirty, ViewID and
 * _ResourceTables are shared state that every edit, load and Save reads or updates, and Save runs
 * Check and SetTreeTager before writing the bytes back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using FarPoint.Win.Spread;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Bases.ControlBases;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Client.Controls.Tab;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Interfaces;
using Cyroto.Interfaces.Interfaces;

namespace Cyroto.Norm.UniversalNorm
{
	/// <summary>
	/// Summary description for ReportDesigner.
	/// </summary>
	public class ReportDesigner : ControlStandard, INorm
	{
		/// <summary>
		/// 中间的设计区
		/// </summary>
		protected System.Windows.Forms.Panel Panel_MiddleDesigner;
		/// <summary>
		/// 左边的录入类型
		/// </summary>
		protected System.Windows.Forms.Panel Panel_LeftNormType;
		/// <summary>
		/// 右边的录入表单
		/// </summary>
		protected System.Windows.Forms.Panel panel_InputTree;
		/// <summary>
		/// 录入类型
		/// </summary>
		protected System.Windows.Forms.TreeView treeView_Input;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel_InputZone;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// 自动节点的类型名称
		/// </summary>
		protected Dictionary<string,string> AutoDic = null;

		/// <summary>
		/// Built in LoadUI and attached only to treeView_Navigate. Its items carry Tag strings, and
		/// Host_DesignerContextMenuClicked matches on those tags rather than on the captions.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip DesignContext;
		#region 成员属性
		/// <summary>
		/// Holds an empty string until LoadNavigateTree sets it to the first bound tree name. Every
		/// change to the navigation binding resets it first. CELLCONDITION passes it to
		/// ConditionDialog.
		/// </summary>
		private string _NavTreeName = "";
		/// <summary>
		/// 导航树节点名称
		/// </summary>
		public string NavTreeName
		{
			get
			{
				return this._NavTreeName;
			}
			set
			{
				this._NavTreeName = value;
			}
		}
		/// <summary>
		/// Stays null until LoadInputView opens a report, and CELLCONDITION refuses to run while it
		/// is null. It is set from the sheet's table tag when a stored report is opened, or from
		/// the wizard's list when a report is created.
		/// </summary>
		private string[] _ResourceTables = null;
		/// <summary>
		/// 资源表单
		/// </summary>
		public string[] ResourceTables
		{
			get
			{
				return this._ResourceTables;
			}
			set
			{
				this._ResourceTables = value;
			}
		}
		#endregion
		/// <summary>
		/// 录入控制器
		/// </summary>
		protected RPTDesignerBaseControl InputControl = null;
		/// <summary>
		/// 标签控制器
		/// </summary>
		protected SmartTabControl smartTabControl1;
		/// <summary>
		/// 指标选项卡
		/// </summary>
		protected FATabStripItem TabPage_COLUMN;
		/// <summary>
		/// 导航树选项卡
		/// </summary>
		protected FATabStripItem TabPage_Tree;
		/// <summary>
		/// 可用指标
		/// </summary>
		protected CyrotoTreeView treeView_Column;
		/// <summary>
		/// 导航树
		/// </summary>
		private CyrotoTreeView treeView_Navigate;
		/// <summary>
		/// Dock content returned by AddDockControl for the right-hand report tree panel in LoadUI.
		/// </summary>
		protected IS.VELVETO.WinUI.Docking.Content RptList;

		/// <summary>
		/// The fields from _AllTables through _DefaultConditions form one group. initDic creates
		/// them once, ClearRelationDictionary empties them in place, and GetRelationDic refills
		/// them from the active sheet each time Check runs.
		/// </summary>
		private List<string> _AllTables;
		private System.Windows.Forms.TreeView _TableRelationTree;
		private System.Windows.Forms.TreeView _AllTableRelationTree;
		/// <summary>
		/// Keyed by table name with any function prefix stripped. Each value holds that table's
		/// column tags, and GetRelationDic then appends ID, SYSTEM_DEFAULT_NORM_CODE and SCPT tags
		/// to it.
		/// </summary>
		private Dictionary<string,List<IRPTTager>> _TableColumns;
		/// <summary>
		/// For each table, holds the distinct tag contents joined by commas, for example
		/// T.A,T.ID,T.SYSTEM_DEFAULT_NORM_CODE,T.SCPT.
		/// </summary>
		private Dictionary<string,string> _TableSelectItems;
		/// <summary>
		/// GetRelationDic replaces this list outright with the result of
		/// NormUtility.GetRPTSysTagers instead of clearing and refilling it.
		/// </summary>
		private List<IRPTTager> _SystemColumns;
		private Dictionary<string,string> _DefaultConditions;

		/// <summary>
		/// 表单关系树
		/// </summary>
		public virtual System.Windows.Forms.TreeView TableRelationTree
		{
			get
			{
				return this._TableRelationTree;
			}
			set
			{
				this._TableRelationTree = value;
			}
		}

		/// <summary>
		/// Field initializers run before this body, so _TypeClors and Parameters already exist when
		/// the Add calls below run.
		/// </summary>
		public ReportDesigner()
		{
			// Each key is a data-type name paired with a display color. Dictionary.Add throws
			// ArgumentException on a key that already exists, so each key may appear here only
			// once.
			TypeClors.Add("BINARY",Color.LightGray);
			TypeClors.Add("BOOL",Color.LightGreen);
			TypeClors.Add("DATETIME",Color.YellowGreen);
			TypeClors.Add("NUM",Color.Aquamarine);
			TypeClors.Add("STRING",Color.Coral);
			TypeClors.Add("DIC",Color.LightSteelBlue);

			// Creates the relation collections that ClearRelationDictionary later empties; without
			// this call they would be null when Check runs.
			initDic();

			// Clearing first keeps the Add calls below from throwing on a duplicate key if the
			// dictionary already holds entries.
			Parameters.Clear();
			// SetContextGlobalVar places the keys into an SQL IN list and hands the whole
			// dictionary, captions included, to ContextGlobalForm.
			Parameters.Add("@USER","当前用户");
			Parameters.Add("@ROLE","当前角色");
			Parameters.Add("@POSITION","当前岗位");
			Parameters.Add("@DEP" ,"当前部门");
			Parameters.Add("@NOW","现在");
			Parameters.Add("@TODAY","今天");
			Parameters.Add("@THISMONTH","本月");
			Parameters.Add("@THISYEAR","今年");
		}

		/// <summary>
		/// 初始化关系字典
		/// </summary>
		private void initDic()
		{
			// Each collection is created once here. Later passes empty them in place, except
			// _SystemColumns, which GetRelationDic reassigns.
			this._AllTables = new List<string>();
			this._AllTableRelationTree = new System.Windows.Forms.TreeView();
			this._TableRelationTree = new System.Windows.Forms.TreeView();
			this._TableColumns = new Dictionary<string,List<IRPTTager>>();
			this._TableSelectItems = new Dictionary<string,string>();
			this._SystemColumns = new List<IRPTTager>();
			this._DefaultConditions = new Dictionary<string,string>();
		}

		#region 成员字段

		/// <summary>
		/// Context tokens mapped to display captions. The constructor fills it, and
		/// SetContextGlobalVar reads it.
		/// </summary>
		protected Dictionary<string,string> Parameters = new Dictionary<string, string>();

		/// <summary>
		/// 是否是新建
		/// </summary>
		protected bool ISNewNorm = true;
		/// <summary>
		/// 数据是否已经发生过变化
		/// </summary>
		protected bool Dirty = false;

		/// <summary>
		/// 当前视图的GUID
		/// </summary>
		protected string ViewID = "";

		/// <summary>
		/// 是色定义视图还是单元格视图
		/// </summary>
		private RPTTYPE _HereViewType = RPTTYPE.NONE;
		/// <summary>
		/// 视图类型
		/// </summary>
		public RPTTYPE HereViewType
		{
			get
			{
				return this._HereViewType;
			}
			set
			{
				this._HereViewType = value;
			}
		}

		/// <summary>
		/// Cell_BeforeExcute stores the sheet Tag in CopiedTager when a LoadExcel command starts.
		/// Cell_AfterExcute puts it back while CopyTagers is true, so the Tag that LoadExcel leaves
		/// is replaced by the one held before it.
		/// </summary>
		private bool CopyTagers = false;
		private object CopiedTager;
		private TagerStruct[] CopiedTagers = null;
		#endregion
		#region 重载方法

		/// <summary>
		/// 加载UI，在这里布局控件
		/// </summary>
		protected override void LoadUI()
		{
			// InitializeComponent must run first, because every step below touches controls it
			// creates.
			this.InitializeComponent();
			// The report tree panel docks to the right under the caption 录入表单, and the designer
			// panel fills the remaining space.
			this.RptList = this.AddDockControl(this.panel_InputTree,"录入表单" ,System.Windows.Forms.DockStyle.Right,Cyroto.Client.Resources.IcoResource.Tools);
			this.AddDockControl(this.Panel_MiddleDesigner,"" ,System.Windows.Forms.DockStyle.Fill);
			this.Panel_MiddleDesigner.BringToFront();
			// The field and navigation panel stays hidden until LoadInputView opens a report, so
			// nothing can be dragged onto the sheet before a report is open.
			this.Panel_LeftNormType.Visible = false;
            this.treeView_Input.AllowDrop = true;
            this.treeView_Input.DragEnter += new DragEventHandler(this.TreeView_Norm_DragEnter);
            this.treeView_Input.DragDrop += new DragEventHandler(this.TreeView_Norm_DragDrop);
            // Fills the report tree before AfterSelect is hooked below, so selections made while
            // loading do not reach SetToolEnable.
            this.LoadInputTree();
			this.Panel_LeftNormType.Width = 124;
            // InputControl must exist before its Cell events are hooked below. The spread control
            // itself is reached as InputControl.Cell.Cell throughout the class.
            this.InputControl = new RPTDesignerBaseControl();
			this.InputControl.Dock = DockStyle.Fill;
			this.panel_InputZone.Controls.Add(this.InputControl);
            this.treeView_Input.HideSelection = false;
            this.treeView_Input.LabelEdit = true;
            this.treeView_Input.AfterSelect += new TreeViewEventHandler(this.TreeView_Norm_AfterSelect);
            this.treeView_Input.AfterLabelEdit += new NodeLabelEditEventHandler(this.TreeView_Norm_AfterLabelEdit);
            this.treeView_Input.BeforeLabelEdit += new NodeLabelEditEventHandler(this.TreeView_Norm_BeforeLabelEdit);
            // DragEnter on the sheet always grants Copy. DragDrop then decides what, if anything,
            // the dropped node becomes.
            this.InputControl.Cell.Cell.AllowDrop = true;
            this.InputControl.Cell.Cell.DragEnter += new DragEventHandler(this.Cell_DragEnter);
            this.InputControl.Cell.Cell.DragDrop += new DragEventHandler(this.Cell_DragDrop);
            //TreeMenu
            this.DesignContext = new ContextMenuStrip();
            System.Windows.Forms.ToolStripMenuItem TreeSetMenu = new System.Windows.Forms.ToolStripMenuItem("设置导航树");
            // Host_DesignerContextMenuClicked compares these tag strings, so changing a caption
            // does not affect routing.
            TreeSetMenu.Tag = "@TREESETSET";
            System.Windows.Forms.ToolStripMenuItem TreeDelMenu = new System.Windows.Forms.ToolStripMenuItem("删除导航树");
            TreeDelMenu.Tag = "@TREESETDEL";
            System.Windows.Forms.ToolStripMenuItem tRMenuItem = new ToolStripMenuItem("设置与全局变量的关系");
            tRMenuItem.Tag = "@SETGLOBALVAR";
            this.DesignContext.Items.AddRange(new ToolStripItem[]{TreeSetMenu,TreeDelMenu,new ToolStripSeparator(),tRMenuItem});
            this.treeView_Navigate.ContextMenuStrip = this.DesignContext;
            this.DesignContext.ItemClicked += new ToolStripItemClickedEventHandler(this.Host_DesignerContextMenuClicked);
            // SheetsSetted is routed to LoadNavigateTree, which rebuilds the navigation nodes from
            // the tree name carried in the event arguments.
            this.treeView_Navigate.SheetsSetted += new SheetSetted(this.cyrotoTreeView_Navigater_SheetsSetted);
            // Row, column and Excel-load commands on the sheet pass through Cell_BeforeExcute and
            // Cell_AfterExcute. DataDirty marks the layout as unsaved.
            this.InputControl.Cell.BeforeExcute += new Cyroto.Interfaces.Interfaces.ExcuteAction(this.Cell_BeforeExcute);
            this.InputControl.Cell.AfterExcute += new Cyroto.Interfaces.Interfaces.ExcuteAction(this.Cell_AfterExcute);
            this.InputControl.Cell.DataDirty += new Cyroto.Client.BizUI.CellControl.DataDirtyHandler(this.Cell_DataDirty);
            //公共菜单设置
            this.InputControl.BeforeExcute += new Cyroto.Interfaces.Interfaces.ExcuteAction(this.InputControl_BeforeExcute);
            // Each time InputControl's sheet menu opens, the enable state of @MARKPROPERTY is
            // recomputed for the active cell.
            this.InputControl.ContextMenuStrip_Main.Opening += new CancelEventHandler(this.ContextMenuStrip_Main_Opening);
            // Drags start only from the field tree. The node's Selection tag decides which effect
            // is offered.
            this.treeView_Column.ItemDrag += new ItemDragEventHandler(this.treeView_Column_ItemDrag);
        }
        
		/// <summary>
		/// Virtual, so a subclass may load a different tree. The base loads the tree named NORMRPT
		/// into treeView_Input.
		/// </summary>
		protected virtual void LoadInputTree()
		{
			Cyroto.Client.BizUIS.BizUIS useBizUIS = new Cyroto.Client.BizUIS.BizUIS();
			useBizUIS.LoadTrees(this.treeView_Input,"NORMRPT");
		}
        

		private void cyrotoTreeView_Navigater_SheetsSetted(object sender, SheetSetArgs e)
		{
			this.LoadNavigateTree(e);
		}


		/// <summary>
		/// Items without a Tag, such as the separator, are ignored. Each recognised command sets
		/// Dirty before it runs, so a dialog closed without OK still leaves the layout marked as
		/// unsaved.
		/// </summary>
		protected virtual void Host_DesignerContextMenuClicked(object o, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag == null)
			{
				return;
			}
			string clickItem = e.ClickedItem.Tag.ToString();
			if (clickItem == "@TREESETSET")
			{
				this.Dirty = true;
				TreeSet();
			}
			else if (clickItem == "@TREESETDEL")
			{
				this.Dirty = true;
				TreeSetDel();
			}
			else if (clickItem == "@SETGLOBALVAR")
			{
				this.Dirty = true;
				SetGlobalVar();
			}
		}
        
        

		private void treeView_Column_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			System.Windows.Forms.TreeNode curNode = e.Item as System.Windows.Forms.TreeNode;
			object nodeTag = curNode.Tag;
			if (nodeTag == null)
			{
				return;
			}
			if(this.AutoDic == null)
			{
				return;
			}
			// The cast relies on LoadColumns giving every node in this tree a Selection tag.
			Selection curSelection = (Selection)nodeTag;
			if (curSelection.TypeFlag == "@COLUMN" || AutoDic.ContainsKey(curSelection.TypeFlag))
			{
				curNode.TreeView.DoDragDrop(e.Item,System.Windows.Forms.DragDropEffects.Copy);
			}
			else if (curSelection.TypeFlag == "@GLOBLEFIELD")
			{
				curNode.TreeView.DoDragDrop(e.Item,System.Windows.Forms.DragDropEffects.Copy);
			}
			else
			{
				curNode.TreeView.DoDragDrop(e.Item,DragDropEffects.None);
			}
		}

		private void ContextMenuStrip_Main_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.SetActionEnable();
		}

		/// <summary>
		/// Serves this control's ContextMenuStrip_Main, which is the report tree menu.
		/// ContextMenuStrip_Main_Opening serves InputControl's sheet menu.
		/// </summary>
		private void Here_Main_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.SetTreeMenuEnable();
		}
        
		protected virtual void InputControl_BeforeExcute(object sender, Cyroto.Interfaces.Interfaces.ExcuteActionArgs e)
		{
			if (e.TypeFalg == "@CELLCONDITION")
			{
				CELLCONDITION();
			}
			if (e.TypeFalg == "@MARKPROPERTY")
			{
				this.ShowMarkProperty();
				e.Handled = true;
			}
			if (e.TypeFalg == "@DELALLMARK")
			{
				this.BeforeDeleteMark();
				e.Handled = true;
			}
			if (e.TypeFalg == "@SAVERPTSET")
			{
				this.SAVERPTSET();
				e.Handled = true;
			}
			// Shows the active row's Tag as text. A row without a Tag shows nothing.
			if (e.TypeFalg == "LOOKROWTAG")
			{
				string value = "";
				if (this.InputControl.Cell.Cell.ActiveSheet.ActiveRow.Tag != null)
				{
					value = this.InputControl.Cell.Cell.ActiveSheet.ActiveRow.Tag.ToString();
					Cyroto.Bases.ClassBases.MessageBoxs.ShowString(value);
				}
			}
			// Clearing the Tag makes the row deletable again in Cell_BeforeExcute and removes it
			// from Check's content-area bounds.
			if (e.TypeFalg == "DELROWTAG")
			{
				this.InputControl.Cell.Cell.ActiveSheet.ActiveRow.Tag = null;
			}
			// Row roles are stored as the row's Tag string. Check reads CONTENT and PAGEEND to
			// bound the content area of LIST reports, and Cell_BeforeExcute refuses to delete any
			// row that has a Tag.
			if (e.TypeFalg == "SHEETTITLE")
			{
				this.InputControl.Cell.Cell.ActiveSheet.ActiveRow.Tag = "SHEETTITLE";
			}
			if (e.TypeFalg == "PAGETITLE")
			{
				this.InputControl.Cell.Cell.ActiveSheet.ActiveRow.Tag = "PAGETITLE";
			}
			if (e.TypeFalg == "CONTENT")
			{
				this.InputControl.Cell.Cell.ActiveSheet.ActiveRow.Tag = "CONTENT";
			}
			if (e.TypeFalg == "PAGEEND")
			{
				this.InputControl.Cell.Cell.ActiveSheet.ActiveRow.Tag = "PAGEEND";
			}
			if (e.TypeFalg == "SHEETEND")
			{
				this.InputControl.Cell.Cell.ActiveSheet.ActiveRow.Tag = "SHEETEND";
			}
		}

		/// <summary>
		/// 加载指标信息
		/// </summary>
		/// <param name="tbls"></param>
		public virtual void LoadColumns(string[] tbls)
		{
			// Rebuilds the whole field tree under three roots. The first holds tables with their
			// columns from the cached table dictionary, the second holds dictionary items from
			// SYS_NORM_AUTOTAGS, and the third holds global variable groups with their fields.
			// Image indexes 0, 1 and 2 match the folder, table and column icons added here. As a
			// side effect AutoDic is replaced, and the drag code consults it to decide which
			// dictionary flags can be dropped.
			ImageList imgLis = new ImageList();
			imgLis.Images.Add(Cyroto.Client.Resources.IcoResource.Forlder);
			imgLis.Images.Add(Cyroto.Client.Resources.IcoResource.Table );
			imgLis.Images.Add(Cyroto.Client.Resources.IcoResource.Col );
			treeView_Column.ImageList = imgLis;

			// Clearing first means a second call, for example from AddResourceTable, does not
			// duplicate the roots.
			this.treeView_Column.Nodes.Clear();
			TreeNode rootNode = new TreeNode("指标",0,0);
			Selection nodeTag1 = new Selection();
			nodeTag1.TypeFlag = "@TOPNODE";
			rootNode.Tag = nodeTag1;
			this.treeView_Column.Nodes.Add(rootNode);
            for (int i=0;i<tbls.Length;i++)
			{
				string tbl = tbls[i];
				// Blank names are skipped so that no nameless table node is created.
				if (string.IsNullOrEmpty(tbl))
				{
					continue;
				}
				//添加主表
				System.Data.DataRow[] selMainTables = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '"+tbl+"'");
				// Falls back to the raw table name when the dictionary has no DESCRIPTION row for
				// that table.
				string tbldesc = tbl;
				if (selMainTables.Length > 0)
				{
					tbldesc = selMainTables[0]["DESCRIPTION"].ToString();
				}
				TreeNode tblNdoe = new TreeNode(tbldesc,1,1);
				Selection selection = new Selection();
				selection.TypeFlag = "@TABLE";
				selection.Value = tbl;
				selection.Text = tbldesc;
				selection.Description = selection.Text;
				tblNdoe.Tag = selection;
				rootNode.Nodes.Add(tblNdoe);
				//添加字段
				System.Data.DataRow[] selCols = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '"+tbl+"'","DESCRIPTION");
				// Columns are sorted by DESCRIPTION. Each column node stores only the column name;
				// Cell_DragDrop reads the table name back from the parent node's Selection.Value.
				for (int j=0;j<selCols.Length;j++)
				{
					string col = selCols[j]["COLNAME"].ToString();
					string coldesc = selCols[j]["DESCRIPTION"].ToString();
					TreeNode colNode = new TreeNode(coldesc,2,2);
					Selection selection2 = new Selection();
					selection2.TypeFlag = "@COLUMN";
					selection2.Value = col;
					selection2.Text = coldesc;
					selection2.Description = selection2.Text;
					colNode.Tag = selection2;
					tblNdoe.Nodes.Add(colNode);
				}
			}

			//添加字典字段
			TreeNode dicNode = new TreeNode("字典",0,0);
			Selection dicSelection = new Selection();
			dicSelection.TypeFlag = "@DIC";
			dicNode.Tag = dicSelection;
			this.treeView_Column.Nodes.Add(dicNode);

			// Rows arrive in DISPORDER. Each row's TYPEFLAG becomes the node's TypeFlag, and that
			// flag is what AddNormColumn stores when the node is dropped.
			System.Data.DataTable dicTable = DACClient.GetDataTable("select ID,TYPEFLAG,DESCRIPTION from SYS_NORM_AUTOTAGS ORDER BY DISPORDER");
			Dictionary<string,string> dic = new Dictionary <string,string>();
			for(int i=0;i<dicTable.Rows.Count;i++)
			{
				string id = dicTable.Rows[i]["ID"].ToString();
				string desc = dicTable.Rows[i]["DESCRIPTION"].ToString();
				string tp = dicTable.Rows[i]["TYPEFLAG"].ToString();
				TreeNode node = new TreeNode(desc,2,2);

				Selection selection2 = new Selection();
				selection2.TypeFlag = tp;
				selection2.Text = desc;
				selection2.Description = selection2.Text;
				selection2.ID = id;
				node.Tag = selection2;
				dicNode.Nodes.Add(node);

				// Only the first description for each TYPEFLAG is kept, so a repeated flag does
				// not make Add throw. The drag code needs only membership.
				if (!dic.ContainsKey(tp))
				{
					dic.Add(tp,desc);
				}
			}
			AutoDic = dic;

			//添加全局变量
			TreeNode glbRoot = new TreeNode("全局变量");
			Selection gV = new Selection();
			gV.TypeFlag = "@GlobalNode";
			glbRoot.Tag = gV;
			this.treeView_Column.Nodes.Add(glbRoot);

			// One detail query runs for each group row. The group code is quote-doubled before it
			// is placed inside the SQL literal.
			DataTable typePool = DACClient.GetDataTable("select ID,SYSTEM_DEFAULT_NORM_CODE,COL_NRM_FIELDSNAME from BIZ_NRM_GLOABLEFIELDS order by COL_NRM_ORDER");
			if (typePool != null)
			{
				foreach (DataRow r in typePool.Rows)
				{
					string desc = r["COL_NRM_FIELDSNAME"].ToString();
					string code = r["SYSTEM_DEFAULT_NORM_CODE"].ToString();

					TreeNode newGlbNode = new TreeNode(desc);
					newGlbNode.ImageIndex = 1;
					newGlbNode.SelectedImageIndex = 1;
					Selection selection = new Selection();
					selection.ID = r["ID"].ToString();
					selection.Code = code;
					selection.TypeFlag = "@GlobalType";
					newGlbNode.Tag = selection;
					glbRoot.Nodes.Add(newGlbNode);

					DataTable glbTable = DACClient.GetDataTable(
						"select ID,SYSTEM_DEFAULT_NORM_CODE,COL_NRM_DETAILNAME,COL_NRM_COL_NRM_DETAILDESCRIPTION,COL_NRM_FILEDTYPE,COL_NRM_DATATYPE,COL_NRM_DETAILTYPE from BIZ_NRM_FIELDSDETAIL where COL_NRM_FILEDTYPE='"+code.Replace("'","''")+"' order by COL_NRM_ORDER");
					if (glbTable != null)
					{
						foreach (DataRow r1 in glbTable.Rows)
						{
							string desc1 = r1["COL_NRM_COL_NRM_DETAILDESCRIPTION"].ToString();	
							TreeNode newGlbItemNode = new TreeNode(desc1);
							newGlbItemNode.ImageIndex = 2;
							newGlbItemNode.SelectedImageIndex = 2;
							Selection selection1 = new Selection();
							selection1.ID = r1["ID"].ToString();
							selection1.Code=r1["SYSTEM_DEFAULT_NORM_CODE"].ToString();
							// These leaves are the only droppable global items. Their Value,
							// COL_NRM_DETAILNAME, becomes the tag Content in AddNormColumn.
							selection1.TypeFlag = "@GLOBLEFIELD";
							selection1.Value = r1["COL_NRM_DETAILNAME"].ToString();
							selection1.Text = desc1;
							newGlbItemNode.Tag = selection1;
							newGlbNode.Nodes.Add(newGlbItemNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks every root's subtree depth-first through ShowAllChildren.
		/// </summary>
		private void ShowAllNode(TreeView treeview)
		{
			foreach (TreeNode node in treeview.Nodes)
			{
				ShowAllChildren(node);
			}
		}


		/// <summary>
		/// Selects each node in turn and then recurses, so the last leaf visited ends up selected.
		/// </summary>
		private void ShowAllChildren(TreeNode Node)
		{
			Node.TreeView.SelectedNode=Node; 
			foreach (TreeNode childNode in Node.Nodes)
			{
				ShowAllChildren(childNode); 
			} 
		}

		private void Cell_DataDirty()
		{
			this.Dirty = true;
		}
		
		/// <summary>
		/// Runs before the sheet performs the command. Each helper hands the active row index, the
		/// active column index and the sheet to a NormUtility RefreshAfter method.
		/// </summary>
		private void Cell_BeforeExcute(object sender, Cyroto.Interfaces.Interfaces.ExcuteActionArgs e)
		{
			SheetView view = this.InputControl.Cell.Cell.ActiveSheet;

			if (e.TypeFalg == "InsertRow")
			{
				this.AddRow();
			}
			if (e.TypeFalg == "InserCol")
			{
				this.AddCol();
			}
			if (e.TypeFalg == "RemoveRow")
			{
				// A row with any Tag carries a role set through InputControl_BeforeExcute. Removal
				// is refused: e.Handled is set and the method returns before RemoveRow runs.
				if (this.InputControl.Cell.Cell.ActiveSheet.ActiveRow.Tag != null)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("该行不允许删除");
					e.Handled = true;
					return;
				}
				this.RemoveRow();
			}
            
			if (e.TypeFalg == "RemoveCol")
			{
				this.RemoveCol();
			}
			// Keeps the current sheet Tag so that Cell_AfterExcute can restore it once LoadExcel
			// has finished.
			if (e.TypeFalg == "LoadExcel")
			{
				object tag = this.InputControl.Cell.CellActiveSheet.Tag;
				this.CopyTagers = true;
				this.CopiedTager = tag;
			}
		}
		private void Cell_AfterExcute(object sender, Cyroto.Interfaces.Interfaces.ExcuteActionArgs e)
		{
			if (e.TypeFalg == "LoadExcel")
			{
				if (this.CopyTagers)
				{
					this.InputControl.Cell.CellActiveSheet.Tag = this.CopiedTager;
				}
			}
		}

		private void Cell_DragDrop(object sender, DragEventArgs e)
		{
			Point p = this.InputControl.Cell.Cell.PointToClient(new Point(e.X,e.Y));
			HitTestInformation info = this.InputControl.Cell.Cell.HitTest(p.X,p.Y);
			TreeNode node = (TreeNode)(e.Data.GetData("System.Windows.Forms.TreeNode"));
			if (node == null)
			{
				return;
			}
			if(info.Type == HitTestType.Viewport)
			{
				Selection selection = node.Tag as Selection;
				if(this.AutoDic == null)
				{
					return;
				}
				if (selection.TypeFlag == "@COLUMN" || AutoDic.ContainsKey(selection.TypeFlag))
				{
					string tableName = "";
					if (selection.TypeFlag == "@COLUMN")
					{
						tableName = ((Selection)node.Parent.Tag).Value;
					}
					this.AddNormColumn(info,selection.TypeFlag,selection.Value,selection.Text,tableName);
				}
				else if (selection.TypeFlag == "@GLOBLEFIELD")
				{
					this.AddNormColumn(info,selection.TypeFlag,selection.Value,selection.Text,"");
				}
			}
		}

		/// <summary>
		/// Accepts any drag as Copy; Cell_DragDrop does the filtering of what was dropped.
		/// </summary>
		private void Cell_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect =DragDropEffects.Copy;
		}
        
		private void TreeView_Norm_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
		}

		/// <summary>
		/// WinForms passes a null Label when the user presses Escape or leaves the text unchanged,
		/// and an empty one when the text is cleared. Both cases cancel the edit so that no blank
		/// description reaches ModifyNode.
		/// </summary>
		private void TreeView_Norm_AfterLabelEdit(object sender,NodeLabelEditEventArgs e)
		{
			if(string.IsNullOrEmpty(e.Label))
			{
				e.CancelEdit = true;
			}
			else
				this.ModifyNode(e);
		}

		private void TreeView_Norm_AfterSelect(object sender,TreeViewEventArgs e)
		{
			this.SetToolEnable(e.Node);
		}

		private void treeView_Input_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			Cyroto.Client.Selection sel =  e.Node.Tag as Cyroto.Client.Selection;
			if (sel.TypeFlag == "@RPT")
			{
				if (this.Dirty)
				{
					DialogResult res = Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoCancelAskMessage("数据已经变化，保存吗？");
					if (res == DialogResult.Yes)
					{
						this.Save();
						if (this.Dirty)
						{
							return;
						}
						string t = sel.ID;
						this.LoadInputView(t,null);
						this.Dirty = false;
					}
					if (res == DialogResult.Cancel)
					{
						return;
					}
					if (res == DialogResult.No)
					{
						string t = sel.ID;
						this.LoadInputView(t,null);
						this.Dirty = false;
					}
				}
				else
				{
					string t = sel.ID;
					if(ViewID == t)
					{
						return;
					}
					this.LoadInputView(t,null);
					this.Dirty =false;
				}
			}
		}
		#endregion

		#region 重载基类
		/// <summary>
		/// Driven by AfterSelect on the report tree. Flags not listed here leave the previous
		/// enable state in place.
		/// </summary>
		protected virtual void SetToolEnable(System.Windows.Forms.TreeNode Node)
		{
			if (Node== null || Node.Tag == null)
			{
				return;
			}
			Cyroto.Client.Selection sel =  Node.Tag as Cyroto.Client.Selection;
			if (sel.TypeFlag == "@TOPNODE")
			{
				this.SetToolItemEnable("@ADDNORMTYPE",true,true);
				this.SetToolItemEnable("@ADDNORMTABLE",false,false);
			}
			if (sel.TypeFlag == "@NORMTYPE")
			{
				this.SetToolItemEnable("@ADDNORMTYPE",true,true);
				this.SetToolItemEnable("@ADDNORMTABLE",true,true);
			}
			if (sel.TypeFlag == "@NORMTABLE")
			{
				this.SetToolItemEnable("@ADDNORMTYPE",false,false);
				this.SetToolItemEnable("@ADDNORMTABLE",false,false);
			}
		}
        
		/// <summary>
		/// Each item's Tag is the TypeFlag that InvokeMessage receives when the item is clicked.
		/// </summary>
		protected override void LoadTool()
		{
			System.Windows.Forms.ToolStripButton btn = null;
			
			btn = new System.Windows.Forms.ToolStripButton();
			btn.Text = "保存";
			btn.ToolTipText = "保存";
			btn.Image = Cyroto.Client.Resources.IcoResource.save;
			btn.Tag = "@SAVE";
			this.ToolStrip_Main.Items.Add(btn);
			this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
			System.Windows.Forms.ToolStripMenuItem tRMenuItem = new ToolStripMenuItem("设置所有表单关系");
			tRMenuItem.Tag = "@ALLRELATIONSET";
			tRMenuItem.Image = global::Cyroto.Client.Resources.IcoResource.selectall;
			this.ToolStrip_Main.Items.Add(tRMenuItem);
			this.ToolStrip_Main.Items.Add(new ToolStripSeparator());

            ToolStripButton tsGlobalVar = new ToolStripButton();
            tsGlobalVar.Text = "设置上下文变量";
            tsGlobalVar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            tsGlobalVar.Tag = "@CONTEXTGLOBALVAR";
            tsGlobalVar.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsGlobalVar.Image = global::Cyroto.Client.Resources.IcoResource.System_Windows_Forms_BindingNavigator;
            this.ToolStrip_Main.Items.Add(tsGlobalVar);
        }
        
		/// <summary>
		/// The Tags below are matched by InvokeMessage and enabled or disabled per selected node by
		/// SetTreeMenuEnable.
		/// </summary>
		protected override void LoadContextMenu()
		{
			System.Windows.Forms.ToolStripMenuItem mnuAdd = new  System.Windows.Forms.ToolStripMenuItem();
			mnuAdd.Text = "添加报表类型(&A)";
			mnuAdd.ToolTipText = "添加报表类型";
			mnuAdd.Tag = "@ADDTYPE";
			this.ContextMenuStrip_Main.Items.Add(mnuAdd);

			mnuAdd = new  System.Windows.Forms.ToolStripMenuItem();
			mnuAdd.Text = "添加报表(&A)";
			mnuAdd.ToolTipText = "添加报表";
			mnuAdd.Tag = "@ADDTABLE";
			this.ContextMenuStrip_Main.Items.Add(mnuAdd);

			this.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());

			System.Windows.Forms.ToolStripMenuItem mnuDel= new System.Windows.Forms.ToolStripMenuItem();
			mnuDel.Text = "删除(&D)";
			mnuDel.ToolTipText = "删除";
			mnuDel.Tag = "@DEL";
			this.ContextMenuStrip_Main.Items.Add(mnuDel);

			this.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());

			System.Windows.Forms.ToolStripMenuItem mnuAddblank = new System.Windows.Forms.ToolStripMenuItem();
			mnuAddblank.Text = "属性向导(&P)";
			mnuAddblank.ToolTipText = "通过向导设置表单一系列属性";
			mnuAddblank.Tag = "@ADDRSTBL";
			this.ContextMenuStrip_Main.Items.Add(mnuAddblank);

			this.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());

			System.Windows.Forms.ToolStripMenuItem ProMenu= new System.Windows.Forms.ToolStripMenuItem();
			ProMenu.Text = "信息(&P)";
			ProMenu.ToolTipText = "显示报表信息";
			ProMenu.Tag = "@PROPERTY";
			this.ContextMenuStrip_Main.Items.Add(ProMenu);

			this.treeView_Input.ContextMenuStrip = this.ContextMenuStrip_Main;
			// The handler is detached before it is attached so that a repeated call does not
			// register Here_Main_Opening twice.
			this.ContextMenuStrip_Main.Opening -= new CancelEventHandler(this.Here_Main_Opening);
			this.ContextMenuStrip_Main.Opening += new CancelEventHandler(this.Here_Main_Opening);

		}

		protected override void LoadMenu()
		{
		}
		

		private void TreeView_Norm_DragDrop(object sender, DragEventArgs e)
		{

		}

		private void TreeView_Norm_DragEnter(object sender, DragEventArgs e)
		{

		}

        /// <summary>
        /// The left tab strip, holding the field tree and the navigation tree, sits with the
        /// splitter inside the middle panel next to the input zone. The report tree panel sits
        /// beside the middle panel, and LoadUI later redocks both outer panels.
        /// </summary>
        private void InitializeComponent()
        {
            SheetSet sheetSet1 = new SheetSet();
            SheetSet sheetSet2 = new SheetSet();
            this.Panel_LeftNormType = new System.Windows.Forms.Panel();
            this.smartTabControl1 = new Cyroto.Client.Controls.Tab.SmartTabControl();
            this.TabPage_COLUMN = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.treeView_Column = new CyrotoTreeView();
            this.TabPage_Tree = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.treeView_Navigate = new CyrotoTreeView();
            this.Panel_MiddleDesigner = new System.Windows.Forms.Panel();
            this.panel_InputZone = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel_InputTree = new System.Windows.Forms.Panel();
            this.treeView_Input = new System.Windows.Forms.TreeView();
            this.Panel_Main.SuspendLayout();
            this.Panel_LeftNormType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smartTabControl1)).BeginInit();
            this.smartTabControl1.SuspendLayout();
            this.TabPage_COLUMN.SuspendLayout();
            this.TabPage_Tree.SuspendLayout();
            this.Panel_MiddleDesigner.SuspendLayout();
            this.panel_InputTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.panel_InputTree);
            this.Panel_Main.Controls.Add(this.Panel_MiddleDesigner);
            // 
            // Panel_LeftNormType
            // 
            this.Panel_LeftNormType.Controls.Add(this.smartTabControl1);
            this.Panel_LeftNormType.Dock = System.Windows.Forms.DockStyle.Left;
            this.Panel_LeftNormType.Location = new System.Drawing.Point(0, 0);
            this.Panel_LeftNormType.Name = "Panel_LeftNormType";
            this.Panel_LeftNormType.Size = new System.Drawing.Size(205, 319);
            this.Panel_LeftNormType.TabIndex = 4;
            // 
            // smartTabControl1
            // 
            this.smartTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.smartTabControl1.Items.AddRange(new Cyroto.Client.Controls.Tab.FATabStripItem[] {
            this.TabPage_COLUMN,
            this.TabPage_Tree});
            this.smartTabControl1.Location = new System.Drawing.Point(0, 0);
            this.smartTabControl1.Name = "smartTabControl1";
            this.smartTabControl1.SelectedItem = this.TabPage_Tree;
            this.smartTabControl1.Size = new System.Drawing.Size(205, 319);
            this.smartTabControl1.TabIndex = 0;
            // 
            // TabPage_COLUMN
            // 
            this.TabPage_COLUMN.Controls.Add(this.treeView_Column);
            this.TabPage_COLUMN.IsDrawn = true;
            this.TabPage_COLUMN.Name = "TabPage_COLUMN";
            this.TabPage_COLUMN.TabIndex = 0;
            this.TabPage_COLUMN.Title = "可用指标";
            // 
            // treeView_Column
            // 
            this.treeView_Column.CrossFormulars = "";
            this.treeView_Column.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Column.FrontIndex = -1;
            this.treeView_Column.GlobleRelationXML = "";
            this.treeView_Column.Location = new System.Drawing.Point(0, 0);
            this.treeView_Column.MarkSet = null;
            this.treeView_Column.Name = "treeView_Column";
            this.treeView_Column.Size = new System.Drawing.Size(203, 298);
            this.treeView_Column.TabIndex = 0;
            this.treeView_Column.位置 = new System.Drawing.Point(0, 0);
            this.treeView_Column.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet1.Sheets = new SheetSetTager[0];
            this.treeView_Column.关联表单 = sheetSet1;
            this.treeView_Column.大小 = new System.Drawing.Size(203, 298);
            this.treeView_Column.字体 = new System.Drawing.Font("Tahoma", 8.25F);
            this.treeView_Column.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.treeView_Column.字体颜色 = System.Drawing.SystemColors.WindowText;
            this.treeView_Column.描述 = "";
            this.treeView_Column.背景颜色 = System.Drawing.SystemColors.Window;
            this.treeView_Column.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // TabPage_Tree
            // 
            this.TabPage_Tree.Controls.Add(this.treeView_Navigate);
            this.TabPage_Tree.IsDrawn = true;
            this.TabPage_Tree.Name = "TabPage_Tree";
            this.TabPage_Tree.Selected = true;
            this.TabPage_Tree.TabIndex = 1;
            this.TabPage_Tree.Title = "导航树";
            // 
            // treeView_Navigate
            // 
            this.treeView_Navigate.CrossFormulars = "";
            this.treeView_Navigate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Navigate.FrontIndex = -1;
            this.treeView_Navigate.GlobleRelationXML = "";
            this.treeView_Navigate.Location = new System.Drawing.Point(0, 0);
            this.treeView_Navigate.MarkSet = null;
            this.treeView_Navigate.Name = "treeView_Navigate";
            this.treeView_Navigate.Size = new System.Drawing.Size(203, 298);
            this.treeView_Navigate.TabIndex = 1;
            this.treeView_Navigate.位置 = new System.Drawing.Point(0, 0);
            this.treeView_Navigate.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet2.Sheets = new SheetSetTager[0];
            this.treeView_Navigate.关联表单 = sheetSet2;
            this.treeView_Navigate.大小 = new System.Drawing.Size(203, 298);
            this.treeView_Navigate.字体 = new System.Drawing.Font("Tahoma", 8.25F);
            this.treeView_Navigate.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.treeView_Navigate.字体颜色 = System.Drawing.SystemColors.WindowText;
            this.treeView_Navigate.描述 = "";
            this.treeView_Navigate.背景颜色 = System.Drawing.SystemColors.Window;
            this.treeView_Navigate.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // Panel_MiddleDesigner
            // 
            this.Panel_MiddleDesigner.Controls.Add(this.panel_InputZone);
            this.Panel_MiddleDesigner.Controls.Add(this.splitter1);
            this.Panel_MiddleDesigner.Controls.Add(this.Panel_LeftNormType);
            this.Panel_MiddleDesigner.Location = new System.Drawing.Point(3, 17);
            this.Panel_MiddleDesigner.Name = "Panel_MiddleDesigner";
            this.Panel_MiddleDesigner.Size = new System.Drawing.Size(373, 319);
            this.Panel_MiddleDesigner.TabIndex = 6;
            // 
            // panel_InputZone
            // 
            this.panel_InputZone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_InputZone.Location = new System.Drawing.Point(208, 0);
            this.panel_InputZone.Name = "panel_InputZone";
            this.panel_InputZone.Size = new System.Drawing.Size(165, 319);
            this.panel_InputZone.TabIndex = 6;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(205, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 319);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // panel_InputTree
            // 
            this.panel_InputTree.Controls.Add(this.treeView_Input);
            this.panel_InputTree.Location = new System.Drawing.Point(429, 16);
            this.panel_InputTree.Name = "panel_InputTree";
            this.panel_InputTree.Size = new System.Drawing.Size(156, 319);
            this.panel_InputTree.TabIndex = 7;
            // 
            // treeView_Input
            // 
            this.treeView_Input.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Input.Location = new System.Drawing.Point(0, 0);
            this.treeView_Input.Name = "treeView_Input";
            this.treeView_Input.Size = new System.Drawing.Size(156, 319);
            this.treeView_Input.TabIndex = 0;
            this.treeView_Input.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_Input_NodeMouseDoubleClick);
            // 
            // ReportDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "ReportDesigner";
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.Panel_LeftNormType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.smartTabControl1)).EndInit();
            this.smartTabControl1.ResumeLayout(false);
            this.TabPage_COLUMN.ResumeLayout(false);
            this.TabPage_Tree.ResumeLayout(false);
            this.Panel_MiddleDesigner.ResumeLayout(false);
            this.panel_InputTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		/// <summary>
		/// Wraps each command in OnBeforeExcute and OnAfterExcute notifications. If a listener sets
		/// Handled on the first set of args, both the command and the after notification are
		/// skipped. Null is returned in every case, and unknown flags simply pass through both
		/// notifications.
		/// </summary>
		public override object InvokeMessage(CyrotoMessage Message)
		{
			Cyroto.Interfaces.Interfaces.ExcuteActionArgs me2 = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
			me2.CurrentGuid = this.GUID;
			me2.Sender =this;
			me2.TypeFalg = Message.TypeFlag;
			this.OnBeforeExcute(this,me2);
			if (me2.Handled == true)
			{
				return null;
			}
			if (Message.TypeFlag == "@ADDTYPE")
			{
                this.AddInputType();
			}
			if (Message.TypeFlag == "@ADDTABLE")
			{
                this.AddNormTable();
			}
			if (Message.TypeFlag == "@SAVE")
			{
				this.Save();
			}
			if (Message.TypeFlag == "@DEL")
			{
				this.Delete();
			}
			if (Message.TypeFlag == "@PROPERTY")
			{
				this.Property();
			}
			if (Message.TypeFlag == "@ADDRSTBL")
			{
				this.AddResourceTable();
			}
            if (Message.TypeFlag == "@CONTEXTGLOBALVAR")
            {
                this.SetContextGlobalVar();
            }
            Cyroto.Interfaces.Interfaces.ExcuteActionArgs me3 = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
			me3.CurrentGuid = GUID;
			me3.Sender =this;
			me3.TypeFalg = Message.TypeFlag;
			this.OnAfterExcute(this,me3);
			return null;
		}

		/// <summary>
		/// Requires a navigation tree binding. The dialog edits GlobleRelationXML for the first
		/// bound tree only, and the edited XML is kept only when the dialog returns OK.
		/// </summary>
		private void SetGlobalVar()
		{
			if (this.treeView_Navigate.关联表单 == null || this.treeView_Navigate.关联表单.Sheets == null || this.treeView_Navigate.关联表单.Sheets.Length == 0)
			{
				MessageBox.Show("请先设置导航树，再设置全局变量。","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			string treeName = this.treeView_Navigate.关联表单.Sheets[0].TreeName;
			TreeGlobalForm f = new TreeGlobalForm();
			f.TreeName = treeName;
			f.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			f.ShowInTaskbar = false;
			f.ReturnContext = this.treeView_Navigate.GlobleRelationXML;
			if (System.Windows.Forms.DialogResult.OK == f.ShowDialog())
			{
				this.treeView_Navigate.GlobleRelationXML = f.ReturnContext;	
			}
		}

		/// <summary>
		/// Finds detail fields whose COL_NRM_FILEDTYPE is the code '000003' and whose
		/// COL_NRM_CURRENTDATA is one of the Parameters keys. These are passed to ContextGlobalForm
		/// as serialized FROMKey/TOKey rows. After OK, each returned FROMKey is written into
		/// COL_NRM_CURRENTDATA of the detail row whose COL_NRM_DETAILNAME equals its TOKey.
		/// </summary>
		private void SetContextGlobalVar()
		{
			ContextGlobalForm f = new ContextGlobalForm();
			f.ContextParamter = this.Parameters;

			f.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			f.ShowInTaskbar = false;
			System.Text.StringBuilder sb = new StringBuilder();
			sb.Append("select COL_NRM_DETAILNAME,COL_NRM_COL_NRM_DETAILDESCRIPTION,COL_NRM_CURRENTDATA from BIZ_NRM_FIELDSDETAIL where COL_NRM_FILEDTYPE ='");
			sb.Append("000003");
			sb.Append("' and COL_NRM_CURRENTDATA in (");
			foreach (string item in this.Parameters.Keys)
			{
				sb.Append("'");
				sb.Append(item);
				sb.Append("'");
				sb.Append(",");
			}
			// Removes the comma left after the last key; for example ('@USER','@ROLE', becomes
			// ('@USER','@ROLE' before the closing bracket is added.
			sb.Remove(sb.Length-1,1);
			sb.Append(")");
			//查询指定的字段
			System.Data.DataTable dt = Cyroto.Client.DACClient.GetDataTable(sb.ToString());
			
			//读取字段表结构
			System.Data.DataSet globalFields = NormUtility.GetGlobleFieldStruct();
			foreach (System.Data.DataRow curRow in dt.Rows)
			{
				System.Data.DataRow newRow = globalFields.Tables[0].NewRow();
				newRow["FROMKey"] = curRow["COL_NRM_CURRENTDATA"].ToString();
				newRow["TOKey"] = curRow["COL_NRM_DETAILNAME"].ToString();
				globalFields.Tables[0].Rows.Add(newRow);
			}
			// AcceptChanges marks the added rows as unchanged before the set is serialized for the
			// dialog.
			globalFields.AcceptChanges();
			string globalcontext = Cyroto.Common.Encoder.DataSetCoder.Serialize(globalFields);
			f.ReturnContext = globalcontext;
			if (System.Windows.Forms.DialogResult.OK == f.ShowDialog())
			{
				//保存变化后更新全局字段表
				System.Data.DataSet ds1 = NormUtility.GetGlobleFieldStruct();
				ds1 = Cyroto.Common.Encoder.DataSetCoder.DeSerialize(ds1,f.ReturnContext);
				// The whole detail table is read so that any returned row can be matched by name.
				// Only matched rows get a new COL_NRM_CURRENTDATA before ds2 is passed to
				// UpdateRows100.
				System.Data.DataSet ds2 = Cyroto.Client.DACClient.GetDataSet("select ID,COL_NRM_DETAILNAME,COL_NRM_CURRENTDATA from BIZ_NRM_FIELDSDETAIL");
				if (ds1 != null && ds1.Tables.Count > 0 && ds2 != null)
				{
					System.Data.DataTable t = ds2.Tables[0];
					foreach (System.Data.DataRow curRow in ds1.Tables[0].Rows)
					{
						// DataTable column lookup by name is case-insensitive when no exact match
						// exists, so ToKey finds the TOKey column used when the set was built.
						string key = curRow["ToKey"].ToString();
						System.Data.DataRow[] rows = t.Select("COL_NRM_DETAILNAME = '"+key+"'");
						if (rows.Length>0)
						{
							rows[0]["COL_NRM_CURRENTDATA"] = curRow["FROMKey"].ToString();
						}
					}
				}
				Cyroto.Client.DACClient.UpdateRows100(ds2);
			}
		}


		private void AddResourceTable()
		{
			try
			{
				if(this.treeView_Input.SelectedNode == null)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点");
					return;
				}
				if(this.treeView_Input.SelectedNode.Tag == null)
				{
					return;
				}
				
				Cyroto.Client.Selection hereTag =  this.treeView_Input.SelectedNode.Tag as Cyroto.Client.Selection;
				string sheetID = hereTag.ID;
				if (sheetID != this.ViewID)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("报表尚未打开，无法设置其属性");
					return;
				}

				DialogResult res=Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoAskMessage("在设计报表后重新设置报表属性可能造成报表无法运行，您继续这么做吗？");
				if(res != DialogResult.Yes)
				{
					return;
				}
				RPTWizard f = new RPTWizard();
				f.DialogMode = true;

				DataRow dr = null;
				string demos ="";
				DataSet dst = null;
				// Any failure while the wizard is being prefilled is reported, and the wizard
				// does not open.
				try
				{
					dst = DACClient.GetDataSet("select ID,CODE,DESCRIPTION,TABLENAME,OFTYPE,DEMOS,VIEWTYPE FROM SYS_NORM_RPT WHERE ID = '"+sheetID.Replace("'","''")+"'");
					if (dst.Tables[0].Rows.Count == 0)
					{
						return;
					}
					dr = dst.Tables[0].Rows[0];
					string type = dr["VIEWTYPE"].ToString();
					f.comboBox_RPTType.Enabled = false;
					f.comboBox_RPTType.SelectedValue = type;
					string[] tbls = NormUtility.GetRPTTables(this.InputControl.Cell.CellActiveSheet);
					List<string> tblList = new List<string>();
					for(int i=0;i<tbls.Length;i++)
					{
						string tbl = tbls[i];
						if (string.IsNullOrEmpty(tbl))
						{
							continue;
						}
						tblList.Add(tbl);
					}
					f.SelectedTables = tblList;
					string rptBizName = dr["DESCRIPTION"].ToString();
					f.textBox_TextBox.Text = rptBizName;
					demos = dr["DEMOS"].ToString();
					f.textBox_Demo.Text = demos;
				}
				catch (Exception ex)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(ex.Message);
					return;
				}
				if (f.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				string rptName = f.RPTName;
				List<string> rpTables = f.SelectedTables;
				dr["DESCRIPTION"] = rptName;
				dr["DEMOS"] = f.DEMO;
				DACClient.UpdateRows100(dst);
				this.LoadColumns(rpTables.ToArray());
				this._ResourceTables = rpTables.ToArray();

				//覆盖现在的表字段标记

				string tableStr = "";
				// Joins the tables with ';' and trims the last separator; for example [A, B] gives
				// A;B, the same format LoadInputView writes.
				for (int i=0;i<rpTables.Count;i++)
				{
					tableStr = tableStr + rpTables[i]+";";
				}
				tableStr = tableStr.TrimEnd(";".ToCharArray());
				cellUtility.AddSheetTagItem(this.InputControl.Cell.CellActiveSheet,-1,-1,"@TABLENAME",tableStr);

				if (this.treeView_Input.SelectedNode != null)
				{
					Cyroto.Client.BizCommon.RefreshNodeSelf(this.treeView_Input.SelectedNode);
				}
				// The sheet tag changed only in memory, so Dirty is set; the database row was
				// already written above.
				this.Dirty = true;
			}
			catch (Exception ex)
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(ex.Message);
			}
		}

		/// <summary>
		/// Closing is allowed only while nothing is unsaved.
		/// </summary>
		public override bool VerifyClosing()
		{
			return !this.Dirty;
		}

		private Dictionary<string,string> _SheetTables = new Dictionary<string, string>();
		public Dictionary<string,string> SheetTables
		{
			get {return _SheetTables;}
			set {_SheetTables = value;}
		}

		private void AddTblOK(Cyroto.Interfaces.OkCancalArgs e)
		{
		}
		

		private void AddTblItemChanged(object sender, Cyroto.Interfaces.Interfaces.EditorArgs e)
		{
		}
        #endregion

		#region 录入属性

		
		private Dictionary<string,NormTableStruct> _NormTables = new Dictionary<string, NormTableStruct>();
		public Dictionary<string,NormTableStruct> NormTables
		{
			get {return _NormTables;}
			set {_NormTables = value;}
		}
		/// <summary>
		/// Data-type keys mapped to colors; the constructor fills it.
		/// </summary>
		private Dictionary<string,Color> _TypeClors = new Dictionary<string, Color>();
		public Dictionary<string, Color> TypeClors
		{
			get {return _TypeClors;}
			set {_TypeClors = value;}
		}


		private Dictionary<string,NormTableStruct> _AllNormTables = new Dictionary<string, NormTableStruct>();
		public Dictionary<string,NormTableStruct> AllNormTables
		{
			get {return _AllNormTables;}
			set {_AllNormTables = value;}
		}
		#endregion
		#region 成员方法
        



		#region 单元格行为操作
		/// <summary>
		/// The four helpers below run from Cell_BeforeExcute. Each passes the active row and column
		/// indexes with the sheet to the matching NormUtility refresh method.
		/// </summary>
		private void AddRow()
		{
			NormUtility.RefreshAfterAddRow(this.InputControl.Cell.Cell.ActiveSheet.ActiveRowIndex,this.InputControl.Cell.Cell.ActiveSheet.ActiveColumnIndex,this.InputControl.Cell.Cell.ActiveSheet);
		}


		private void AddCol()
		{
			NormUtility.RefreshAfterAddCol(this.InputControl.Cell.Cell.ActiveSheet.ActiveRowIndex,this.InputControl.Cell.Cell.ActiveSheet.ActiveColumnIndex,this.InputControl.Cell.Cell.ActiveSheet);
		}


		private void RemoveRow()
		{
			NormUtility.RefreshAfterRemoveRow(this.InputControl.Cell.Cell.ActiveSheet.ActiveRowIndex,this.InputControl.Cell.Cell.ActiveSheet.ActiveColumnIndex,this.InputControl.Cell.Cell.ActiveSheet);
		}


		private void RemoveCol()
		{
			NormUtility.RefreshAfterRemoveCol(this.InputControl.Cell.Cell.ActiveSheet.ActiveRowIndex,this.InputControl.Cell.Cell.ActiveSheet.ActiveColumnIndex,this.InputControl.Cell.Cell.ActiveSheet);
		}
		#endregion

        #region 导航树

        /// <summary>
        /// 建立导航树
        /// </summary>
        protected virtual void TreeSet()
		{
			// The selected node's Name becomes the TreeName of a single-entry SheetSet bound to
			// the navigation tree. A dialog closed without OK changes nothing.
			TreeSetDialog dialog = new TreeSetDialog();
			dialog.ShowDialog();
			if(dialog.DialogResult != DialogResult.OK)
			{
				return;
			}
			string treeName = dialog.treeView_RelationTree.SelectedNode.Name;

			SheetSetTager f = new SheetSetTager();
			f.TreeName = treeName;
			SheetSet set = new SheetSet();
			set.Sheets = new SheetSetTager[]{f};
			this.treeView_Navigate.关联表单 = set;
		}
		/// <summary>
		/// 工作树删除
		/// </summary>
		protected virtual void TreeSetDel()
		{
			// An empty SheetSet removes the binding. After that SetTreeTager writes no TREENAME on
			// save, and SetGlobalVar asks for a tree first.
			SheetSet set = new SheetSet();
			this.treeView_Navigate.关联表单 = set;
			this.treeView_Navigate.Nodes.Clear();
		}

		/// <summary>
		/// 加载导航树
		/// </summary>
		/// <param name="e"></param>
		private void LoadNavigateTree(SheetSetArgs e)
		{
			// NavTreeName is reset before anything else, so a missing or empty binding leaves it
			// empty and only a successful load sets it again. Dirty is set because a binding
			// change alters what will be saved.
			this.NavTreeName = "";
			this.Dirty = true;
			CyrotoTreeView v = e.Control as CyrotoTreeView;
			if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
			{
				v.Nodes.Clear();
				return;
			}

			string treeName = e.Value.Sheets[0].TreeName;
			v.Nodes.Clear();
			Cyroto.Client.BizUIS.BizUIS biz = new Cyroto.Client.BizUIS.BizUIS();
			biz.LoadTrees(v,treeName);
			this.NavTreeName = treeName;
		}

		#endregion
		#region 菜单设置

		/// <summary>
		/// Every command is authorised here without any check.
		/// </summary>
		public override bool AuthMessage(CyrotoMessage Message)
		{
			return true;
		}

		/// <summary>
		/// 显示标记属性
		/// </summary>
		protected virtual void ShowMarkProperty()
		{
			this.CellShowCellProperty();
		}

		/// <summary>
		/// 显示当前单元格的定义信息
		/// </summary>
		protected virtual void CellShowCellProperty()
		{
			// Collects every tag on the active cell and describes each known kind. Tags with an
			// empty type or content, and unknown kinds, add nothing, so a plain cell shows an
			// empty dialog. @NORMCOLUMN content is itself a serialized RPTTager and is
			// deserialized to show its inner flag and content.
			SheetView sheetView = this.InputControl.Cell.CellActiveSheet;
			int row = sheetView.ActiveRowIndex;
			int column = sheetView.ActiveColumnIndex;
			TagerStruct[] tagers = cellUtility.GetSheeTagItems(sheetView, row, column);
			// The first label is followed by the zero-based row index and the second by the
			// zero-based column index.
			string position = "横坐标:" + row.ToString() + "\r\n" + "纵坐标:" + column.ToString() + "\r\n\r\n";
			string mess = "";
			for (int i = 0; i < tagers.Length; i++)
			{
				string typeFlag = tagers[i].TypeFlag;
				string content = tagers[i].Content;
				if (string.IsNullOrEmpty(typeFlag) || string.IsNullOrEmpty(content))
				{
					continue;
				}
				if (typeFlag == "@NORMCOLUMN")
				{
					IRPTTager tager = new RPTTager();
					tager.Deserialize(content);
					mess += "------------------------------------\r\n\r\n";
					mess += "定义类型：指标项【" + tager.TypeFlag + "】\r\n";
					mess += "内容:" + tager.Content + "\r\n";
				}
				else if (typeFlag == "@SPECIALTIMECELL")
				{
					mess += "------------------------------------\r\n\r\n";
					mess += "定义类型：超级时间单元格\r\n";
					mess += position;
				}
				else if (typeFlag == "@SPECIALDOWNLISTCELL")
				{
					mess += "------------------------------------\r\n\r\n";
					mess += "定义类型：下拉单元格\r\n";
					mess += position;
				}
				else if (typeFlag == "@CHARTWIZARD")
				{
					mess += "------------------------------------\r\n\r\n";
					mess += "定义类型：图表\r\n";
					mess += position;
				}
				else if (typeFlag == "@CELLCONDITION")
				{
					mess += "------------------------------------\r\n\r\n";
					mess += "定义类型：特殊单元格条件\r\n";
					mess += position;
					mess += "条件:" + content + "\r\n";
				}
			}
			Cyroto.Bases.ClassBases.MessageBoxs.ShowStringDialog(mess);
		}

		/// <summary>
		/// 右键菜单显示前设置
		/// </summary>
		protected virtual void SetTreeMenuEnable()
		{
			// Root nodes allow only adding types. Type nodes allow adding types and reports, and
			// deleting. Report nodes allow deleting and showing information. With nothing
			// selected, all four items are disabled.
			if (treeView_Input.SelectedNode == null)
			{
				this.SetToolItemEnable("@ADDTYPE",false);
				this.SetToolItemEnable("@ADDTABLE",false);
				this.SetToolItemEnable("@DEL",false);
				this.SetToolItemEnable("@PROPERTY",false);
			}
			else
			{
				Selection curSelection = treeView_Input.SelectedNode.Tag as Selection;
				if (curSelection.TypeFlag == "@TOPNODE")
				{
					this.SetToolItemEnable("@ADDTYPE",true);
					this.SetToolItemEnable("@ADDTABLE",false);
					this.SetToolItemEnable("@DEL",false);
					this.SetToolItemEnable("@PROPERTY",false);
                }
                else if (curSelection.TypeFlag == "@RPTTYPE")
                {
					this.SetToolItemEnable("@ADDTYPE",true);
					this.SetToolItemEnable("@ADDTABLE",true);
					this.SetToolItemEnable("@DEL",true);
					this.SetToolItemEnable("@PROPERTY",false);
				}
				else if (curSelection.TypeFlag == "@RPT")
				{
					this.SetToolItemEnable("@ADDTYPE",false);
					this.SetToolItemEnable("@ADDTABLE",false);
					this.SetToolItemEnable("@DEL", true);
					this.SetToolItemEnable("@PROPERTY", true);
				}
			}
		}





		/// <summary>
		/// 右键菜单显示前设置
		/// </summary>
		protected virtual void SetActionEnable()
		{
			this.SetCellActionEnable();
		}
		/// <summary>
		/// 右键菜单显示前设置
		/// </summary>
		protected virtual void SetCellActionEnable()
		{
			// @MARKPROPERTY is enabled only when the active cell holds a @NORMCOLUMN tag with
			// non-empty content.
			int curRowIndex = this.InputControl.Cell.CellActiveSheet.ActiveRowIndex;
			int curColumnIndex = this.InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
			if (!string.IsNullOrEmpty(cellUtility.GetSheetTagItem(this.InputControl.Cell.CellActiveSheet,curRowIndex,curColumnIndex,"@NORMCOLUMN").Content))
			{
				this.SetToolItemEnable("@MARKPROPERTY",true);
			}
			else
			{
				this.SetToolItemEnable("@MARKPROPERTY",false);
			}
		}
		#endregion

		#region 单元格处理
		/// <summary>
		/// Refuses to run while Dirty is set. The user picks a target input form under the
		/// NORMINPUT tree and chooses Add or Replace. The form's tables feed RPTSaveViewDialog,
		/// whose structures are written to the sheet, and RPTSAVEMODE records the chosen mode.
		/// </summary>
		private void SAVERPTSET()
		{
			if (this.Dirty)
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请先保存，然后再执行该操作");
				return;
			}
			RPTSaveProperty f = new RPTSaveProperty();
			f.TreeName = "NORMINPUT";
			f.TypeFlag = "@INPUT";
			f.TypeFlagDesc = "录入表单";
			f.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			f.Text = "请选择保存到的目标表单";
			f.ShowDialog();
			if (f.DialogResult != DialogResult.OK)
			{
				return;
			}

			Selection selection = f.ReturnNode.Tag as Selection;
			string id = selection.ID;
			string nrmSaveModeServe = "@ADD";
			if(f.radioButton_Replace.Checked)
			{
				nrmSaveModeServe = "@REPLACE";
			}
			string strq = "select TABLENAME,DESCRIPTION FROM SYS_NORM_INPUT WHERE ID = '"+id.Replace("'","''")+"'";
			DataSet nrmSet = Cyroto.Client.DACClient.GetDataSet(strq);
			DataTable nrmTable = nrmSet.Tables[0];
			if (nrmTable.Rows.Count == 0)
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容为空，不能保存到该表单。");
				return;
			}
			string tables = nrmTable.Rows[0]["TABLENAME"].ToString();
			string text=nrmTable.Rows[0]["DESCRIPTION"].ToString();

			//报表保存关系字段
			RPTSaveViewDialog saveDialog = new RPTSaveViewDialog(tables,this.ViewID);
			saveDialog.Init();
			saveDialog.ShowDialog();
			if (saveDialog.DialogResult != DialogResult.OK)
			{
				return;
			}

			FarPoint.Win.Spread.SheetView sheetView = this.InputControl.Cell.CellActiveSheet;
			// Existing save mappings and relations are removed first, so the new set replaces them
			// instead of adding to them.
			cellUtility.RemoveSheetTagItems(sheetView,"@SAVERPTCOL");
			cellUtility.RemoveSheetTagItems(sheetView,"@RPTRELATION");

			TagerStruct[] nrmStructs = saveDialog.RPTSaveStructs;
			for(int i=0;i<nrmStructs.Length;i++)
			{
				cellUtility.AddSheetTagItem(sheetView,nrmStructs[i]);
			}

			TagerStruct[] reportStructs = saveDialog.HereRPTSaveDesigner.RPTRelationStructs;
			for(int i=0;i<reportStructs.Length;i++)
			{
				cellUtility.AddSheetTagItem(sheetView,reportStructs[i]);
			}

			cellUtility.AddSheetTagItem(sheetView,-1,-1,"RPTSAVEMODE",nrmSaveModeServe);
			this.Dirty = true;
		}

		/// <summary>
		/// Needs a loaded report, shown by ResourceTables being set. Any existing condition for the
		/// active cell prefills the dialog. On OK the dialog's Condition is written back for the
		/// row and column captured before the dialog opened.
		/// </summary>
		private void CELLCONDITION()
		{
			if (this._ResourceTables == null)
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("报表尚未设置资源表单，无法设置条件！");
				return;
			}
			if(this.InputControl.Cell == null || this.InputControl.Cell.CellActiveSheet == null)
			{
				return;
			}
			FarPoint.Win.Spread.SheetView view = this.InputControl.Cell.CellActiveSheet;
			int x = this.InputControl.Cell.CellActiveSheet.ActiveRowIndex;
			int y = this.InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
			ConditionDialog dia = new ConditionDialog();
			dia.SpecialTables = this._ResourceTables;
			dia.CellX = this.InputControl.Cell.CellActiveSheet.ActiveRowIndex;
			dia.CellY = this.InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
			dia.ShowSheet = this.InputControl.Cell.CellActiveSheet;
			dia.NavTreeName = this.NavTreeName;
			string condition = NormUtility.GetRPTConditon(view,x,y);
			if (!string.IsNullOrEmpty(condition))
			{
				dia.Condition = condition;
			}
			
			dia.ShowDialog();
			if (dia.DialogResult != DialogResult.OK)
			{
				return;
			}
			NormUtility.SetRPTConditon(view,x,y,dia.Condition);
			this.Dirty = true;
		}

		#endregion

		#region 录入表单

		/// <summary>
		/// 修改节点
		/// </summary>
		/// <param name="e"></param>
		private void ModifyNode(NodeLabelEditEventArgs e)
		{
			// Writes the edited label into DESCRIPTION of the matching record: the root edits the
			// SYS_TREES row named NORMRPT, a type edits SYS_NORM_RPTTYPE, and a report edits
			// SYS_NORM_RPT. UpdateRows100 must report exactly one row; otherwise a warning is
			// shown, while the tree keeps the new label.
			TreeNode node = e.Node;
			if (node == null)
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再修改节点。");
				return;
			}
			if (node.Tag == null)
			{
				return;
			}
			Selection sln = node.Tag as Selection;
			string id = sln.ID ;
			//头表编辑
			if (sln.TypeFlag == "@TOPNODE")
			{
				DataSet ds = Cyroto.Client.DACClient.GetDataSet("select ID,DESCRIPTION FROM SYS_TREES WHERE TREENAME  = 'NORMRPT'");
				if (ds.Tables[0].Rows.Count > 0)
				{
					ds.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
				}
				else
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
					return;
				}
				int t = Cyroto.Client.DACClient.UpdateRows100(ds);
				if (t != 1)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("修改不成功！");
				}
			}
			//类型
			if (sln.TypeFlag == "@RPTTYPE")
			{
				DataSet ds = Cyroto.Client.DACClient.GetDataSet("select ID,DESCRIPTION FROM SYS_NORM_RPTTYPE WHERE ID = '"+id.Replace("'","''")+"'");
				if (ds.Tables[0].Rows.Count > 0)
				{
					ds.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
				}
				else
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
					return;
				}
				int t = Cyroto.Client.DACClient.UpdateRows100(ds);
				if (t != 1)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("修改不成功！");
				}
			}
			//报表
			if (sln.TypeFlag == "@RPT")
			{
				DataSet ds = Cyroto.Client.DACClient.GetDataSet("select ID,DESCRIPTION,TABLENAME FROM SYS_NORM_RPT WHERE ID = '"+id.Replace("'","''")+"'");
				if (ds.Tables[0].Rows.Count > 0)
				{
					ds.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
				}
				else
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
					return;
				}
				int t = Cyroto.Client.DACClient.UpdateRows100(ds);
				if (t != 1)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("修改不成功！");
				}
			}
		}

        /// <summary>
        /// 添加录入类型
        /// </summary>
        protected virtual void AddInputType()
        {
            // At the root the next SYS_NORM_RPTTYPE code is generated from an empty parent code.
            // Under a type it is generated from that type's Code. Other node kinds do nothing.
            if (this.treeView_Input.SelectedNode == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (this.treeView_Input.SelectedNode.Tag == null)
            {
                return;
            }
            Cyroto.Client.Selection sel = this.treeView_Input.SelectedNode.Tag as Cyroto.Client.Selection;
            string code = "";
            bool isChild = false;
            if (sel.TypeFlag == "@TOPNODE")
            {
                code = Cyroto.Client.BizCommon.GetCodeColNextCode("SYS_NORM_RPTTYPE", "CODE", "", ref isChild);
            }
            else if (sel.TypeFlag == "@RPTTYPE")
            {
                code = Cyroto.Client.BizCommon.GetCodeColNextCode("SYS_NORM_RPTTYPE", "CODE", sel.Code, ref isChild);
            }
            else
            {
                return;
            }
            string NewName = "新建表单类型";
            // WHERE 1<>1 returns no rows but still gives a DataSet with the right columns for
            // NewRow.
            DataSet ds = Cyroto.Client.DACClient.GetDataSet("select ID,CODE,DESCRIPTION FROM SYS_NORM_RPTTYPE WHERE 1<>1");
            DataRow dr = ds.Tables[0].NewRow();
            string uid = System.Guid.NewGuid().ToString();
            dr["ID"] = uid;
            dr["CODE"] = code;
            dr["DESCRIPTION"] = NewName;
            ds.Tables[0].Rows.Add(dr);
            int t = Cyroto.Client.DACClient.UpdateRows100(ds);
            // The selected node is refreshed with the new ID only when exactly one row was
            // written.
            if (t == 1)
            {
                Cyroto.Client.BizCommon.RefreshNode(this.treeView_Input.SelectedNode, uid);
            }
            else
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }
		/// <summary>
		/// 添加录入表单
		/// </summary>
		protected virtual void AddNormTable()
		{
			// Uses the enclosing @RPTTYPE node's ID as OFTYPE and runs the wizard. It then inserts
			// the report row with an empty TABLENAME and the chosen view type. Finally it opens
			// the report through LoadInputView with the wizard's tables, which builds the new
			// sheet and saves it for the first time.
			if (this.treeView_Input.SelectedNode == null)
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点");
				return;
			}
			if (this.treeView_Input.SelectedNode.Tag == null)
			{
				return;
			}
			TreeNode typeNode = Cyroto.Client.BizCommon.GetNode(this.treeView_Input.SelectedNode,"@RPTTYPE");
			Cyroto.Client.Selection sel = typeNode.Tag as Cyroto.Client.Selection;
			string code = sel.ID;
			RPTWizard f = new RPTWizard();
			if (f.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			RPTTYPE type = f.SelectedReportType;
			string RPTName = f.RPTName;
			List<string> RPTTables = f.SelectedTables;
			DataSet ds = Cyroto.Client.DACClient.GetDataSet(
				"select ID,CODE,DESCRIPTION,TABLENAME,OFTYPE,DEMOS,VIEWTYPE FROM SYS_NORM_RPT WHERE 1<>1");
			bool isLastLevel = false; 
			string newNCode = Cyroto.Client.BizCommon.GetCodeColNextCode("SYS_NORM_RPT","CODE","",ref isLastLevel);
			DataRow dr = ds.Tables[0].NewRow();
			string uid = System.Guid.NewGuid().ToString();
			dr["ID"] = uid;
			dr["CODE"] = newNCode;
			dr["DESCRIPTION"] = RPTName;
			dr["TABLENAME"] = "";
			dr["OFTYPE"] = code;
			dr["DEMOS"] = f.DEMO;
			dr["VIEWTYPE"] = type.ToString();
			ds.Tables[0].Rows.Add(dr);
			int t = Cyroto.Client.DACClient.UpdateRows100(ds);
			if (t == 1)
			{
				BizCommon.RefreshNode(this.treeView_Input.SelectedNode,uid);
				this.LoadInputView(uid,RPTTables);
			}
			else
			{
				MessageBoxs.ShowWarningMessage("添加不成功！");
			}

		}

        /// <summary>
        /// 初始化录入
        /// </summary>
        protected virtual void InitInput()
        {
        }


        /// <summary>
        /// 加载录入视图
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="RptTables"></param>
        protected virtual void LoadInputView(string ID,List<string> RptTables)
        {
            // A report whose FILECONTENT exists is loaded from its bytes, and its tables, view
            // type and tree name are read back from sheet tags. Otherwise the report starts from
            // the LIST template or a blank sheet, is tagged with @TABLENAME, @VIEWTYPE and
            // @SheetID, and is saved silently so that the next open takes the first path.
            // Reopening the current ViewID does nothing.
            if (ID == this.ViewID)
            {
                return;
            }
            bool haveFile = Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile("SYS_NORM_RPT", "FILECONTENT", ID);
            if (haveFile)
            {
                #region 打开保存的录入表单
                byte[] bs = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_NORM_RPT", "ID", ID, "FILECONTENT", 10240);
                this.InputControl.Cell.CellData = bs;
                // ViewID is set as soon as the bytes are in the sheet, so an error return below
                // still leaves this report as the current view.
                this.ViewID = ID;
                this.Panel_LeftNormType.Visible = true;
                #region 加载录入表单资源表单
                string[] RPTTables =NormUtility.GetRPTTables(this.InputControl.Cell.CellActiveSheet);
                // A stored sheet without a table tag is refused, and _ResourceTables keeps its
                // previous value.
                if (RPTTables.Length == 0)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("表单有错误，无法设置");
                    return;
                }
                this.LoadColumns(RPTTables);
                this._ResourceTables = RPTTables;
                #endregion

                #region 设置录入类型
                this.HereViewType = NormUtility.GetRPTViewType(this.InputControl.Cell.CellActiveSheet);
                if (HereViewType == RPTTYPE.NONE)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("表单有错误，无法设置");
                    return;
                }
                #endregion
                #region 设置导航树
                string treename = NormUtility.GetRPTTreeName(this.InputControl.Cell.CellActiveSheet);
                if (!string.IsNullOrEmpty(treename))
                {
                    // Only one tree name is kept, matching the single-entry SheetSet that TreeSet
                    // builds and SetTreeTager reads.
                    SheetSetTager set = new SheetSetTager();
                    set.TreeName = treename;
                    SheetSet value = new SheetSet();
                    value.Sheets = new SheetSetTager[] { set };
                    this.treeView_Navigate.关联表单 = value;
                }
                else
                {
                    this.treeView_Navigate.关联表单 = new SheetSet();
                    this.treeView_Navigate.Nodes.Clear();
                    this.NavTreeName = "";
                }
                #endregion
				#endregion
			}
			else
            {
                #region 打开完全新建的录入表单或者打开花名册模板
                DataTable dt = Cyroto.Client.DACClient.GetDataTable("select description,ViewType from SYS_NORM_RPT where id = '" + ID.Replace("'","''") + "'");
                if(dt.Rows.Count == 0)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("数据已经删除，无法打开。");
                    return;
                }
                string type = dt.Rows[0]["ViewType"].ToString();
                // Enum.Parse throws if VIEWTYPE holds text that is not an RPTTYPE name;
                // AddNormTable stores type.ToString(), which parses back.
                this.HereViewType = (RPTTYPE)Enum.Parse(typeof(RPTTYPE),type);
               
                if(this.HereViewType == RPTTYPE.LIST)
                {
                    // Fixed row ID in BIZ_CDR_PRJSHEET whose EXPRESSION column holds the sheet
                    // used to start LIST designs.
                    string id = "ff9e2bf5-d5e9-43ac-8475-7218893190f0";
                    bool bol = Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile("BIZ_CDR_PRJSHEET", "EXPRESSION", id);
                    if (!bol)
                    {
                        Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("模板不存在，无法设计花名册");
                        return;
                    }
                    byte[] bs = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", id, "EXPRESSION", 10240);
                    this.InputControl.Cell.CellData = bs;
                    this.InputControl.Cell.CellActiveSheet.SheetName = dt.Rows[0]["description"].ToString();
                }
                else
                {
                    this.InputControl.Cell.New();
                }
                // This path needs RptTables. AddNormTable supplies the wizard's list, while the
                // double-click path passes null and relies on FILECONTENT already existing.
                if (RptTables == null)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("表单有错误，无法设置");
                    return;
                }
                this._ResourceTables = RptTables.ToArray();
                this.LoadColumns(this._ResourceTables);
                this.ViewID = ID;
                string tableStr = "";
                for (int i=0;i<RptTables.Count;i++)
                {
                    tableStr = tableStr + RptTables[i]+";";
                }
                tableStr = tableStr.TrimEnd(";".ToCharArray());
                cellUtility.AddSheetTagItem(this.InputControl.Cell.CellActiveSheet,-1,-1,"@TABLENAME",tableStr);
                cellUtility.AddSheetTagItem(this.InputControl.Cell.CellActiveSheet,-1,-1,"@VIEWTYPE",type);
                cellUtility.AddSheetTagItem(this.InputControl.Cell.CellActiveSheet,0,0,"@SheetID",ID);

                this.HereViewType = (RPTTYPE)Enum.Parse(typeof(RPTTYPE),type);
                this.Panel_LeftNormType.Visible = true;
                // A silent save stores the bytes so HaveBinaryFile is true next time. Save runs
                // Check first, so a failed check leaves no stored content.
                this.Save(false);
                #endregion
            }
        }
        #endregion
        #region 删除
        protected virtual void BeforeDeleteMark()
        {
            DeleteCellMark();
        }

        protected virtual void DeleteCellMark()
        {
            int x, y, rowCount, columnCount;
            this.InputControl.Cell.GetSelection(out x, out y, out rowCount ,out columnCount );
            for (int j = x; j < x + rowCount; j++)
            {
                for (int k = y; k < y + columnCount; k++)
                {
                    if (string.IsNullOrEmpty(cellUtility.GetSheetTagItem(this.InputControl.Cell.CellActiveSheet, j, k, "@NORMCOLUMN").Content))
                    {
                        continue;
                    }
                    this.InputControl.Cell.CellActiveSheet.Cells[j, k].Text = "";
                }
            }
            for (int j = x; j < x + rowCount; j++)
            {
                for (int k = y; k < y + columnCount; k++)
                {
                    cellUtility.RemoveSheetTagItems(this.InputControl.Cell.CellActiveSheet, j, k);
                }
            }
            this.Dirty = true;
        }


        /// <summary>
        /// 删除表单
        /// </summary>
        protected virtual void Delete()
        {
            // After confirmation, deleting a type also deletes every report filed under it in the
            // same command batch. Only the first command's count decides whether the delete
            // succeeded. If the open report was removed, Dirty is cleared and a blank sheet
            // replaces it.
            if (this.treeView_Input.SelectedNode == null)
            {
                return;
            }

            if (Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoAskMessage("您确定要删除节点“" + this.treeView_Input.SelectedNode.Text + "”") == DialogResult.Yes)
            {
                Cyroto.Client.Selection sel = this.treeView_Input.SelectedNode.Tag as Cyroto.Client.Selection;
                if (sel.TypeFlag == "@RPTTYPE")
                {
                    string id = sel.ID;
                    string[] commands = new string[]{
						"delete from SYS_NORM_RPTTYPE where id = '"+id.Replace("'","''")+"'",
						"delete from SYS_NORM_RPT where OFTYPE = '"+id.Replace("'","''")+"'"};
                    int[] t = Cyroto.Client.DACClient.ExcuteCommands(commands);
                    if (t[0] == 1)
                    {
                        TreeNode removedNode = this.treeView_Input.SelectedNode;
                        removedNode.Remove();
                        MessageBoxs.ShowInfoMessage("删除成功！");
                        //如果删除的正是视图，那么设置一个空的录入表单
                        if (removedNode.Nodes.ContainsKey(this.ViewID))
                        {
                            // The detached node keeps its children, so a child keyed by ViewID
                            // shows that the open report was under the deleted type.
                            this.Dirty = false;
                            this.InputControl.Cell.New();
                        }
                    }
                    else
                    {
                        MessageBoxs.ShowInfoMessage("删除失败！");
                    }
                }
                if (sel.TypeFlag == "@RPT")
                {

                    string id = sel.ID;
                    string[] commands = new string[]{
						"delete from SYS_NORM_RPT where id = '"+id.Replace("'","''")+"'"};
                    int[] t = Cyroto.Client.DACClient.ExcuteCommands(commands);
                    if (t[0] == 1)
                    {
                        this.treeView_Input.SelectedNode.Remove();
                        MessageBoxs.ShowInfoMessage("删除成功！");
                        //如果删除的正是视图，那么设置一个空的录入表单
                        if (id == this.ViewID)
                        {
                            this.Dirty = false;
                            this.InputControl.Cell.New();
                        }
                    }
                    else
                    {
                        MessageBoxs.ShowInfoMessage("删除失败！");
                    }
                }
            }
        }
        #endregion

        #region 添加录入项
        /// <summary>
        /// 在单元格中添加指标项
        /// </summary>
        protected virtual void AddNormColumn(HitTestInformation hInfo, string TypeFlag, string value, string ColDesc, string TableName)
        {
            // A @COLUMN drop looks up the column's DISPTYPE and stores TABLE.COLUMN, wrapped in
            // the chosen function. A function value F gives F(T_SALES.AMOUNT), and an empty value
            // leaves T_SALES.AMOUNT. @GLOBLEFIELD stores the field name, while dictionary items
            // store only their TypeFlag.
            if (hInfo.Type != HitTestType.Viewport)
            {
                return;
            }
            int row = hInfo.ViewportInfo.Row;
            int column = hInfo.ViewportInfo.Column;
            if (TypeFlag == "@COLUMN")
            {
                System.Data.DataRow[] cols = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + TableName + "' AND  COLNAME = '" + value + "'");
                if (cols.Length == 0)
                {
                    return;
                }
                string content = TableName + "." + value;
                string dispType = cols[0]["DISPTYPE"].ToString();
                // Only the INT, LONG, SHORT, DECIMAL and CURRENCY display types count as numeric;
                // any other type sets HaveAll to false on the item form.
                bool isNumber = dispType == "INT" || dispType == "LONG" || dispType == "SHORT" || dispType == "DECIMAL" || dispType == "CURRENCY";
                AddRPTItemForm itemForm = new AddRPTItemForm();
                Cyroto.Client.BizCommon.SetWinFormPosition(itemForm, Control.MousePosition, false);
                if (!isNumber)
                {
                    itemForm.HaveAll = false;
                }
                itemForm.ShowDialog();
                if (itemForm.DialogResult != DialogResult.OK)
                {
                    return;
                }
                string function = itemForm.comboBox_Types.SelectedValue.ToString();
                if (!string.IsNullOrEmpty(function))
                {
                    content = function + "(" + content + ")";
                }
                RPTTager tager = new RPTTager();
                tager.TypeFlag = TypeFlag;
                tager.Content = content;
                this.AddColumnTager(row, column, tager, ColDesc);
            }
            else if (TypeFlag.ToUpper() == "@GLOBLEFIELD")
            {
                RPTTager tager = new RPTTager();
                tager.TypeFlag = TypeFlag;
                tager.Content = value;
                this.AddColumnTager(row, column, tager, ColDesc);
            }
            else
            {
                RPTTager tager = new RPTTager();
                tager.TypeFlag = TypeFlag;
                this.AddColumnTager(row, column, tager, ColDesc);
            }
        }

        /// <summary>
        /// 写入单元格指标标记
        /// </summary>
        private void AddColumnTager(int row, int column, RPTTager tager, string ColDesc)
        {
            // X and Y are set before Serialize so that the stored tag records its own cell; Check
            // relies on X to place tags in the content area. The cell caption shows the
            // description inside 【】 brackets.
            tager.X = row;
            tager.Y = column;
            string content = tager.Serialize();
            cellUtility.AddSheetTagItem(this.InputControl.Cell.CellActiveSheet, row, column, "@NORMCOLUMN", content);
            this.InputControl.Cell.CellActiveSheet.Cells[row, column].Text = "【" + ColDesc + "】";
            this.Dirty = true;
        }
        #endregion

        #region 保存与检查保存属性

        /// <summary>
        /// Saves with the success message shown.
        /// </summary>
        private void Save()
		{
			this.Save(true);
		}
		/// <summary>
		/// 保存
		/// </summary>
		protected virtual void Save(bool showtip)
		{
			// Steps run in order: the table tag must exist, Check must pass, and then SetTreeTager
			// writes TREENAME into the sheet before CellData is read, so the navigation binding
			// ends up in the saved bytes. Dirty is cleared only when the write reports one row.
			string[] tbl = NormUtility.GetRPTTables(this.InputControl.Cell.CellActiveSheet);
			if (tbl.Length == 0)
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("表单有错误，无法保存");
				return;
			}
			string mess = "";
			if (!this.Check(out mess))
			{
				return;
			}

			this.SetTreeTager();
			byte[] bs = this.InputControl.Cell.CellData;
			if (bs == null)
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容为空，无法保存。");
				return;
			}

			// Writes the bytes into SYS_NORM_RPT.FILECONTENT for the row whose ID is ViewID.
			int t = Cyroto.Client.BizUIS.Classes.DataUtility.SaveBinaryData("SYS_NORM_RPT", "ID", ViewID, "FILECONTENT",bs, 10240);
			if (t == 1)
			{
				if (showtip)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("保存成功！");
				}
				this.Dirty = false;
			}
			else
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("保存失败！");

			}
        }

		/// <summary>
		/// 设置导航树模板
		/// </summary>
		protected virtual void SetTreeTager()
		{
			// The old TREENAME item is removed first, so a navigation tree with no binding leaves
			// none behind.
			cellUtility.RemoveSheetTagItem(this.InputControl.Cell.Cell.ActiveSheet,-1,-1,"TREENAME");

			if (this.treeView_Navigate.关联表单 != null)
			{
				if (this.treeView_Navigate.关联表单.Sheets != null)
				{
					if (this.treeView_Navigate.关联表单.Sheets.Length > 0)
					{
						string treeName = this.treeView_Navigate.关联表单.Sheets[0].TreeName;
						cellUtility.AddSheetTagItem(this.InputControl.Cell.Cell.ActiveSheet,-1,-1,"TREENAME",treeName);
					}
				}
			}
		}

        /// <summary>
        /// CELL views return true at once. Other views walk columns from FromColumnIndex down to 0
        /// and return false at the first column with no norm column mark at row -1. A negative
        /// start skips the loop and returns true.
        /// </summary>
        private bool CheckHaveBlankColumn(int FromColumnIndex)
        {
            FarPoint.Win.Spread.SheetView sheetView = this.InputControl.Cell.Cell.ActiveSheet;
            ViewType viewType = NormUtility.GetViewType(sheetView);
            if (viewType == ViewType.CELL)
            {
                return true;
            }
            for (int i = FromColumnIndex; i >= 0; i--)
            {
                if (i < 0)
                {
                    return true;
                }
                bool haveColumn = NormUtility.HaveNormColumn(sheetView, -1, i);
                if (haveColumn == false)
                {
                    return false;
                }
            }
            return true;
        }
		/// <summary>
		/// 报表设计检查
		/// </summary>
		protected virtual bool Check(out string mess)
		{
			// Two checks run. Across all tagged tables, more than one root in the relation tree
			// means some tables have no direct relation; this only warns and the save goes on. For
			// LIST reports the same test runs on tags strictly between the CONTENT and PAGEEND
			// rows, and a failure there blocks the save.
			mess = "";
			FarPoint.Win.Spread.SheetView sheetView = this.InputControl.Cell.Cell.ActiveSheet;


			//两项前提：关联关系和表单定义

			//报表字段的关系必须建立在任意两个表有直接关系上，如果有两个表没有直接关系那么就是错误的报表
			this.GetRelationDic();
			string message = "";
			if (this._TableRelationTree.Nodes.Count > 1)
			{
				//存在没有直接关系则发出警告 
				message = "报表中存在没有直接关系的表单，保存后不能正确地输出报表,建议您修改当前的报表定义。现在您要查看表单关系吗？";
				DialogResult retmessage = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage(message);
				if (retmessage == DialogResult.Yes)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowControl(NormUtility.ColneTree(this._TableRelationTree));
				}
			}

			//C类型表单的检查
			if (this.HereViewType == RPTTYPE.LIST)
			{
				//获取显示内容区
				string categoryMark = "CONTENT";
				string enderMark = "PAGEEND";
				int firstTableRow = -1;
				int lastTableRow = -1;
				// When several rows carry the same role, the last one wins. With no CONTENT row
				// firstTableRow stays -1, and with no PAGEEND row lastTableRow stays -1, so the
				// test X > -1 && X < -1 admits no tag.
				for (int i=0;i<sheetView.Rows.Count;i++)
				{
					if (sheetView.Rows[i].Tag == null)
					{
						continue;
					}
					if (sheetView.Rows[i].Tag.ToString() == categoryMark)
					{
						firstTableRow = i;
					}
					if (sheetView.Rows[i].Tag.ToString() == enderMark)
					{
						lastTableRow = i;
					}
				}

				//在内容区检查报表表单字段的关系
				this._TableColumns.Clear();
				List<IRPTTager> listTagers = NormUtility.GetRPTColTagers(sheetView);

				for (int i=0;i<listTagers.Count;i++)
				{
					IRPTTager curTager = listTagers[i];
					string curContent =curTager.Content;
					string[] tagerContent =  Spliter.SplitString(curContent,".");
					string curTable = tagerContent[0];
					string curField = tagerContent[1];
					// Content F(T.COL) splits on '.' into F(T and COL, and keeping the text after
					// '(' gives T; plain T.COL gives T directly.
					int index = curTable.IndexOf("(");
					if (index != -1)
					{
						curTable = curTable.Substring(index+1,curTable.Length-index-1);
					}

					//只统计内容区的
					if (curTager.X > firstTableRow && curTager.X < lastTableRow) 
					{
						if (this._TableColumns.ContainsKey(curTable))
						{
							List<IRPTTager> ls = this._TableColumns[curTable] as List<IRPTTager>;
							if (!ls.Contains(curTager))
							{
								ls.Add(curTager);
							}
							this._TableColumns[curTable] = ls;
						}
						else
						{
							List<IRPTTager> ls = new List<IRPTTager>();
							ls.Add(curTager);
							this._TableColumns.Add(curTable,ls);
						}
					}
				}
				string[] keys = new string[this._TableColumns.Keys.Count];
				this._TableColumns.Keys.CopyTo(keys,0);
				System.Windows.Forms.TreeView t = new System.Windows.Forms.TreeView();
				// The tree gets one top node for each group of related tables, so two or more top
				// nodes mean the content area mixes unrelated tables.
				NormUtility.CreateRelationTreeByRelation(t,keys);
				if (t.Nodes.Count > 1)
				{
					//存在没有直接关系则发出警告 
					message = "报表【内容】区中存在没有直接关系的表单，不能正确地输出报表，所以不允许保存。【内容】区是是输出数据内容的区域，不允许出现没有关系的多个表。现在您要查看【内容】区的表单关系吗？";
					DialogResult retmessage = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage(message);
					if (retmessage == DialogResult.Yes)
					{
						Cyroto.Bases.ClassBases.MessageBoxs.ShowControl(NormUtility.ColneTree(t));
					}
					return false;
				}
			}
			return true;
		}

        #endregion
		#region 其他
		/// <summary>
		/// 属性
		/// </summary>
		protected virtual void Property()
		{
			// Reads the whole SYS_NORM_RPT row for the selected node and shows its ID,
			// description, view type, folder (OFTYPE) and remarks. A deleted row shows nothing.
			if (this.treeView_Input.SelectedNode == null)
			{
				return;
			}
			Selection sel = this.treeView_Input.SelectedNode.Tag as Selection;
			string id = sel.ID;
			System.Data.DataTable dt = DACClient.GetDataTable("select * from SYS_NORM_RPT where id = '"+id.Replace("'","''")+"'");
			if (dt.Rows.Count == 0)
			{
				return;
			}
			string Name = dt.Rows[0]["DESCRIPTION"].ToString();
			string Tables = dt.Rows[0]["TABLENAME"].ToString();
			string Type = dt.Rows[0]["VIEWTYPE"].ToString();
			string Demo = dt.Rows[0]["DEMOS"].ToString();
			string OfType = dt.Rows[0]["OFTYPE"].ToString();
			string Mess = "";

			Mess +=  "唯一标示："+id+"\r\n";
			Mess +=  "描述："+Name+"\r\n";
			Mess +=  "类型："+Type+"\r\n";
			Mess +=  "所在文件夹："+OfType+"\r\n";
			Mess +=  "备注："+Demo+"\r\n";
			MessageBoxs.ShowStringDialog(Mess);
		}

		#endregion
		#region 单元格关系分析和报表执行标记分析
		/// <summary>
		/// 清空字典
		/// </summary>
		public virtual void ClearRelationDictionary()
		{
			// Empties the collections in place, so the tree returned by TableRelationTree also
			// becomes empty.
			this._AllTables.Clear();
			this._AllTableRelationTree.Nodes.Clear();
			this._TableRelationTree.Nodes.Clear();
			this._TableColumns.Clear();
			this._TableSelectItems.Clear();
			this._SystemColumns.Clear();
			this._DefaultConditions.Clear();
		}
		/// <summary>
		/// 获取相关字典
		/// </summary>
		protected virtual void GetRelationDic()
		{
			// Groups every column tag on the sheet by table, with any function prefix stripped as
			// in Check, and builds _TableRelationTree from those table names. For each table it
			// then appends default tags and joins the distinct contents. Example: tags T.A and
			// F(T.B) give the entry T.A,F(T.B),T.ID,T.SYSTEM_DEFAULT_NORM_CODE,T.SCPT.
			this.ClearRelationDictionary();
			FarPoint.Win.Spread.SheetView sheetView = this.InputControl.Cell.CellActiveSheet;

			// _AllTables comes from the sheet's table tag, so it can list tables that have no
			// column tag; the relation tree uses only tagged tables.
			string[] tbls = NormUtility.GetRPTTables(sheetView);
			for (int i=0;i<tbls.Length;i++)
			{
				if (string.IsNullOrEmpty(tbls[i]))
					continue;
				this._AllTables.Add(tbls[i]);
			}
			List<IRPTTager> listTagers = NormUtility.GetRPTColTagers(sheetView);
			for (int i=0;i<listTagers.Count;i++)
			{
				IRPTTager curTager = listTagers[i];
				string curContent =curTager.Content;
				string[] tagerContent =  Spliter.SplitString(curContent,".");
				string curTable = tagerContent[0];
				string curField = tagerContent[1];
				int index = curTable.IndexOf("(");
				if (index != -1)
				{
					curTable = curTable.Substring(index+1,curTable.Length-index-1);
				}

				if (this._TableColumns.ContainsKey(curTable))
				{
					List<IRPTTager> ls = this._TableColumns[curTable] as List<IRPTTager>;
					if (!ls.Contains(curTager))
					{
						ls.Add(curTager);
					}
					this._TableColumns[curTable] = ls;
				}
				else
				{
					List<IRPTTager> ls = new List<IRPTTager>();
					ls.Add(curTager);
					this._TableColumns.Add(curTable,ls);
				}
			}
			string[] keys = new string[this._TableColumns.Keys.Count];
			this._TableColumns.Keys.CopyTo(keys,0);
            NormUtility.CreateRelationTreeByRelation(this._TableRelationTree, keys);
			//////创建查询语句
            for (int i = 0; i < keys.Length; i++)
			{
				string tableName = keys[i];
				List<IRPTTager> tmpS = this._TableColumns[tableName];

				#region 增加底层tagers信息
				////////添加默认字段
				IRPTTager dftT = new RPTTager();
				// The default tags are appended to the list held in _TableColumns itself, so they
				// stay there after this call.
				dftT.TypeFlag = "@COLUMN";
				dftT.Content = tableName + ".ID";
				tmpS.Add(dftT);
				dftT = new RPTTager();
				dftT.TypeFlag = "@COLUMN";
				dftT.Content = tableName + ".SYSTEM_DEFAULT_NORM_CODE";
				tmpS.Add(dftT);
				dftT = new RPTTager();
				dftT.TypeFlag = "@COLUMN";
				dftT.Content = tableName + ".SCPT";
				tmpS.Add(dftT);

				List<string> cols1 = new List<string>();
				for (int j=0;j<tmpS.Count;j++)
				{
					string curContent = tmpS[j].Content;
					// Contains keeps only the first occurrence, so a column placed in several
					// cells is selected once.
					if (!cols1.Contains(curContent))
					{
						cols1.Add(curContent);
					}
				}
				#endregion
				string targetSql = "";
				for (int j=0;j<cols1.Count;j++)
				{
					targetSql = targetSql + cols1[j] +",";
				}
				// Trim followed by TrimEnd removes the final comma left by the loop.
				targetSql = targetSql.Trim().TrimEnd(",".ToCharArray());
				if (this._TableSelectItems.ContainsKey(tableName))
				{
					this._TableSelectItems[tableName] = targetSql;
				}
				else
				{
					this._TableSelectItems.Add(tableName,targetSql);
				}
			}
			this._SystemColumns = NormUtility.GetRPTSysTagers(sheetView);
		}

		#endregion
		#endregion
	}
}

/*
 * Hosts a docked management window with three trees and a grid. The left tree holds projects,
 * units, contract sections, work divisions and template instances, the right tabs hold a template
 * tree and a sheet tree, and the centre grid lists the data rows of one template. Each tree's
 * context menu recomputes which items are enabled every time it opens, from the clicked node's
 * Selection.TypeFlag and a per-tree permission check. Every click then ends in Excute, which
 * routes the item's tag string to a local handler, to the shared ExcuteInvoke helper or to the
 * base class. Copy commands only record IDs in fields that the paste handlers and menu openers
 * read later. Trees are refreshed by clearing and re-setting SelectedNode, which makes the
 * TreeView raise AfterSelect again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Compression;
using System.Collections.Specialized;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.Docking;
using Cyroto.Services;
using Cyroto.Client.BizUI;
using Cyroto.Common.Encoder;
using Cyroto.Clinet.DOC.DesignSheetEx;
using PublicEnum = Cyroto.Projects.RailwayCell.PublicEnum;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS;
using Cyroto.Common.BizCommon;
using Cyroto.Client.DOC.ProjectType;
using Cyroto.Projects.RailWay;
using Cyroto.Client.DOC.DataBackup; 
using Cyroto.Client.DOC.DanJaltaNiaHu;
using FormSelectUnit = Cyroto.Client.DOC.DanJaltaNiaHu.FormSelectUnit;
using FormProjectType = Cyroto.Client.DOC.ProjectType.FormProjectType;
using SheetDesign;
using DataManager;

namespace Cyroto.Client.Doc.DataManage
{
	/// <summary>
	 ///资源管理窗口
	/// </summary>
	public partial class frmMain : DataManagerMix.ManagerMix
	{
		#region 私有变量
		/// <summary>
		/// Context menus for the trees and the grid. The Opening handlers find items by their "@"
		/// names, so every name they look up must exist in the matching menu.
		/// </summary>
		private ContextMenuStrip LeftConMenu = new ContextMenuStrip();
		private ContextMenuStrip RightConMenu = new ContextMenuStrip();
		private ContextMenuStrip SheetConMenu = new ContextMenuStrip();
		private ContextMenuStrip MiddleConMenu = new ContextMenuStrip();
		/// <summary>
		/// RightTree lists form templates and SheetTree lists sheet forms. LoadDockBase places both
		/// in the right-hand tab control; SheetTree is filled there and RightTree in LoadLeftTree.
		/// </summary>
		private TreeView RightTree = new TreeView();
		private TreeView SheetTree = new TreeView();
		/// <summary>
		/// Shared helper that holds the template copy state (CopiedTemplateID) and carries out most
		/// template and left-tree operations. Its drag handlers connect RightTree as the drag
		/// source with treeView1 as the drop target.
		/// </summary>
		ExcuteInvoke inv = new ExcuteInvoke();
		 

		private string CopyDataID="";
		private string CopyTempletID="";
		/// <summary>
		/// Page counters used by UpPage and DownloadPage. iPage goes up only while it is below
		/// nPage and goes down only while it is at least 1.
		/// </summary>
		private int iPage=0;
		private int nPage=0;
		#endregion

		#region 窗体初始化

		public frmMain()
		{
			InitializeComponent();
			this.GUID = "2D0CCDB9-164D-400F-AFBA-149DE3065BD2";//每个页面的唯一编号
		}
		#endregion

		protected string CopiedSheetID = "";
		protected string CopiedSheetDesc = "";
		protected string CopiedTemplateID = "";
		protected string CopiedTemplateDesc = "";

		#region 启动窗体
		public override void Start(object[] args)
		{
			// Any exception from the base start-up is shown as a warning.
			try
			{
				base.Start(args);
				 
			}
			catch (Exception exp)
			{				 
				MessageBox.Show(exp.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region 初始化界面

		/// <summary>
		/// Docks this screen's own panes (LoadDockBase) where the base LoadUI docks its tool and
		/// property panes, then loads the menus, tool bar, status bar and left tree as the base does.
		/// </summary>
		public override void LoadUI()
		{
			LoadDockBase();
			LoadMainMenu();
			LoadContextMenu();
			LoadToolBar();
			LoadStatusBar();
			LoadLeftTree();
		}

		public virtual void LoadDockBase()
		{
			try
			{
				// The left pane shows Panel_Tool under the work-division caption. It has no close
				// button, so the user cannot remove it.
				Content content = DockManager.Contents.Add(this.Panel_Tool, "工程划分", imlTree, 0);
				WindowContent wc = DockManager.AddContentWithState(content, State.DockLeft);
				content.CloseButton = false;			 
				DockManager.BringAutoHideIntoView(content); 
				// The right pane is a tab control with the template tree on the first tab and the
				// sheet tree on the second. SheetTree is filled and given its menu here, while
				// RightTree stays empty until LoadLeftTree runs.
				TabControl TC = new TabControl();
				TC.Dock = DockStyle.Fill;
				TC.TabPages.Add("模板列表");
				TC.TabPages.Add("表单列表");
				RightTree.Dock = DockStyle.Fill;
				SheetTree.Dock = DockStyle.Fill;
				TC.TabPages[0].Controls.Add(RightTree);
				TC.TabPages[1].Controls.Add(SheetTree); 
				SheetTreeClass STC = new SheetTreeClass();
				STC.GetSheetTree(this.SheetTree);
				// SetSheetTreeContextMenu adds its items on every call, so this must stay its only
				// caller.
				SetSheetTreeContextMenu(this.SheetTree);
				this.Panel_Property.Controls.Add(TC);
				this.Panel_Property.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
				RightTree.Dock = DockStyle.Fill;
				content = DockManager.Contents.Add(this.Panel_Property, "表单模板", imlTree, 0);
				wc = DockManager.AddContentWithState(content, State.DockRight);
				content.CloseButton = false;
				DockManager.BringAutoHideIntoView(content);				 
				// The view host fills the space left between the two docked panes and is brought
				// to the front so the panes do not cover it.
				pnlViewHost.Dock = DockStyle.Fill;
				pnlViewHost.BringToFront();
				// The dock layout is saved only after both panes exist; any exception in this
				// method is discarded.
				this.SaveDockWindow(); 
			}
			catch
			{
			}
		}
		#endregion

		#region 树和主界面初始化
		public override void LoadLeftTree()
		{
			try
			{
				TitleImageClass.TitleImage(this);
				this.InitiLeftTree();
				///用户代码
				this.treeView1.ImageList = null;
				Cyroto.Client.BizUIS.BizUIS biou = new Cyroto.Client.BizUIS.BizUIS();
				biou.LoadTrees(this.treeView1, "ZLGL", "资源列表");
				SetLeftTreeContextMenu(this.treeView1);
				RightTreeClass rtc = new RightTreeClass();
				rtc.GetRightTree(this.RightTree);
				SetRightTreeContextMenu(this.RightTree);
				// Drag-and-drop runs one way. Only RightTree raises ItemDrag and only treeView1
				// handles DragDrop, both through inv, so templates can be dragged onto the left
				// tree but not back.
				RightTree.AllowDrop = true;
				treeView1.AllowDrop = true;
				RightTree.ItemDrag += new ItemDragEventHandler(inv.TreeView_ItemDrag);
				RightTree.DragEnter += new DragEventHandler(inv.TreeView_DragEnter);
				treeView1.DragEnter += new DragEventHandler(inv.TreeView_DragEnter);
				treeView1.DragDrop += new DragEventHandler(inv.TreeView_DragDrop);
				// The grid shares MiddleConMenu. Its Opening handler turns @PasteTemplet on or off
				// from CopyTempletID.
				this.gridControl1.ContextMenuStrip = MiddleConMenu;
				this.SetMiddleContextMenu();
				MiddleConMenu.Opening += new CancelEventHandler(MiddleConMenu_Opening);
				this.FormClosed += new FormClosedEventHandler(frmMain_FormClosed);
				this.Disposed += new EventHandler(frmMain_Disposed);
				// Selecting a left-tree node is handled by inv. Clearing and re-setting
				// SelectedNode elsewhere in this class makes this handler run again.
				this.treeView1.AfterSelect += new TreeViewEventHandler(inv.treeView1_AfterSelect);
			}
			catch (Exception exp)
			{
				// A failure anywhere in the setup is shown as a warning, and the wiring after the
				// failing step is skipped.
				MessageBox.Show(exp.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Re-registers the sender for finalization and forces a garbage collection. Exceptions
		/// from either step are discarded.
		/// </summary>
		private void frmMain_Disposed(object sender, EventArgs e)
		{
			try
			{
				 
				try
				{
					System.GC.ReRegisterForFinalize(sender);
				}
				catch
				{
				}
				GC.Collect();
			}
			catch
			{ 
			}
		}

		private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{ 
				// Dispose raises the Disposed event, so frmMain_Disposed runs before the same
				// finalization and collection steps are repeated here.
				this.Dispose();			 
				try
				{
					System.GC.ReRegisterForFinalize(sender);
                    System.GC.Collect();
				}
				catch
				{
				}
			}
			catch
			{
			}
			GC.Collect();
		 
		} 

		

		virtual protected void MiddleConMenu_Opening(object sender, CancelEventArgs e)
		{
			if (this.CopyTempletID != "")
			{
				this.gridControl1.ContextMenuStrip.Items["@PasteTemplet"].Enabled = true;
			}
			else
			{
				this.gridControl1.ContextMenuStrip.Items["@PasteTemplet"].Enabled = false;
			}
		}

		 

		public override void Delete()
		{
			if (MessageBox.Show("您确定要删除选定行吗？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
				== DialogResult.Yes)
			{
				// The selection is checked after the confirmation, so with no rows selected the
				// user is still asked and then nothing happens.
				if (this.gridView1.GetSelectedRows() == null || this.gridView1.GetSelectedRows().Length == 0)
				{
					return;
				}
				SheetDesign.CallServiceWrap csw = new SheetDesign.CallServiceWrap();
				int[] SelectedRows = this.gridView1.GetSelectedRows();
				int i;
				for (i = 0; i < SelectedRows.Length; i++)
				{
					DataRow dr = this.gridView1.GetDataRow(SelectedRows[i]);
					string ID = dr["ID"].ToString();
					// Four deletes are run per row in one ExcuteCommands call: the data row
					// itself, then the cell, sign and view rows that refer to it through OFDATA or
					// DATAID. SqlText doubles any quote so the ID stays inside its literal.
					string[] SqlCommand = new string[]{"delete from BIZ_CDR_PRJDATA where ID='" + SqlText(ID) + "'",
												"delete from BIZ_SYS_SHEETCELL where OFDATA='" + SqlText(ID) + "'",
												"delete from BIZ_CDR_DATASIGN where OFDATA='" + SqlText(ID) + "'",
												"delete from BIZ_CDR_OUTVIEWDATA where DATAID='" + SqlText(ID) + "'"};					   
					int[] Flag = (int[])csw.CallService(
						"Cyroto.BO.LoginBO.dll",
						"ExcuteCommands",
						new object[] { SqlCommand });
					// After the deletes, SetDataZero is called for the CONTENT column of the same
					// ID in BIZ_CDR_PRJDATA with the "txt" argument.
					Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "SetDataZero", new object[] { "BIZ_CDR_PRJDATA", "CONTENT", ID, "txt" });
				}
				// Grid rows are removed from the highest selected handle down, because deleting a
				// lower row first would shift the handles of the rows after it. For example,
				// selected handles {2, 5} delete row 5 and then row 2.
				for (i = SelectedRows.Length - 1; i >= 0; i--)
				{
					this.gridView1.DeleteRow(SelectedRows[i]);
				}
			}
			 
		}

		public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			TreeNode tn = e.Node;
			Selection s = tn.Tag as Selection;
			if (s == null)
			{
				MessageBox.Show("双击的节点不正确，请双击试验种类节点。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (s.TypeFlag == "@TEMPLET")
			{
				this.LoadDatas(s.ID);
			}
		}
		public override void gridView1_CustomDrawCell(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			try
			{
				// Exceptions raised while the base draws a cell are discarded, so one bad cell
				// value does not stop the grid from painting.
				base.gridView1_CustomDrawCell(sender, e);
			}
			catch
			{ 
			}
		}

		public override void New()
		{
			// New always works on the left tree's current selection. The selection is stored in
			// base.ClickedNode, which is later cached against the opened report.
			base.ClickedNode = treeView1.SelectedNode;
			try
			{ 
				if (base.ClickedNode == null) return;
				Selection s = base.ClickedNode.Tag as Selection;
				if ((s == null) || (s.TypeFlag != "@TEMPLET"))					 
					return;
				string tongjiname = base.ClickedNode.Text;
				string SInstantID = s.ID;
				// On a @TEMPLET node, Value5 holds the template ID used to look up the view, while
				// ID is the instance ID passed on as UseInstanceID.
				string _templetId = s.Value5;
				string sqlCmd = " select VIEWDLL, VIEWCLASS,VIEWTYPE " + " from BIZ_CDR_PRJMODE where ID = '" + SqlText(_templetId) + "'";
				DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("CYROTO.BO.BoBase.dll", "GetDataTable", new object[] { sqlCmd }); 
				// If no BIZ_CDR_PRJMODE row matches the template ID, nothing opens.
				if (dt.Rows.Count == 0)
				{					 
                    MessageBox.Show("无法打开报表。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}				 
				// VIEWTYPE "1" requires a view DLL and class. Any other type first checks the
				// user's signing level, then uses the built-in TempletBasic when no DLL or class
				// is set.
				string _viewType = dt.Rows[0]["VIEWTYPE"].ToString();
				if (_viewType != "1")
				{
					
					// A level of -1 means the user's role has no signing level set, and nothing
					// opens.
					int Level = BizCommon.GetUserSignLevel(ClientLoginInfos.ClientLoginInfo.UserName);
					if (Level == -1)
					{
                        MessageBox.Show("该用户所属角色还没有设置签名级别，请设置当前用户所属角色的签名级别。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					string _viewDll = dt.Rows[0]["VIEWDLL"].ToString();
					string _viewClass = dt.Rows[0]["VIEWCLASS"].ToString();
					if (_viewDll == "" || _viewClass == "")
					{						 
						TempletBasic Mode = new TempletBasic();
						Mode.WindowState = FormWindowState.Maximized;
						Mode.ModeText = tongjiname;
						// The parent node of the template instance supplies the sort code and name
						// given to the report.
						TreeNode p = base.ClickedNode.Parent;
						Selection ps = p.Tag as Selection;
						Mode.FromNode = p;
						Mode.SortCode = ps.Code;
						Mode.SortName = p.Text;
						Mode.UseInstanceID = SInstantID;
						Mode.Compute(_templetId);						
						// The key is the opened cell's GUID followed by "_TREENODE". It is added
						// if missing and then assigned, so opening the same GUID again overwrites
						// the stored node with the newly clicked one.
						if (!Cache.CustomCache.Contains(Mode.Cell.GUID + "_TREENODE"))
						{
							Cache.CustomCache.Add(Mode.Cell.GUID + "_TREENODE", null);
						}
						Cache.CustomCache[Mode.Cell.GUID + "_TREENODE"] = ClickedNode;
					}
					else
					{
						// Creates the view class by name from the DLL; a null result means it
						// could not be created.
						object _instant = Cyroto.Services.Agent.GetCellMthdInstance(_viewDll, _viewClass);
                        if (_instant == null)
                        {                           
                            MessageBox.Show("无法打开模板。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
						// The created instance is used as IReportCompute and set up exactly like
						// the built-in path, then cached the same way.
						IReportCompute _view = _instant as IReportCompute;
						TreeNode p = base.ClickedNode.Parent;
						Selection ps = p.Tag as Selection;
						_view.FromNode = p;
						_view.SortCode = ps.Code;
						_view.SortName = p.Text;
						_view.UseInstanceID = SInstantID;
						_view.Compute(_templetId);
						if (!Cache.CustomCache.Contains(_view.Cell.GUID + "_TREENODE"))
						{
							Cache.CustomCache.Add(_view.Cell.GUID + "_TREENODE", null);
						}
						Cache.CustomCache[_view.Cell.GUID + "_TREENODE"] = ClickedNode;
					}
				}
				else
				{
					// The VIEWTYPE "1" path has no built-in fallback: an empty DLL or class, or a
					// failed creation, shows the "cannot open" warning.
					string _viewDll = dt.Rows[0]["VIEWDLL"].ToString();
					string _viewClass = dt.Rows[0]["VIEWCLASS"].ToString();
					if (_viewDll == "" || _viewClass == "")
					{
                        MessageBox.Show("无法打开报表。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					object _instant = Cyroto.Services.Agent.GetCellMthdInstance(_viewDll, _viewClass);
                    if (_instant == null)
                    {                        
                        MessageBox.Show("无法打开报表。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
					IReportCompute _view = _instant as IReportCompute;
					TreeNode p = base.ClickedNode.Parent;
					Selection ps = p.Tag as Selection;
					_view.FromNode = p;
					_view.SortCode = ps.Code;
					_view.SortName = p.Text;
					_view.UseInstanceID = SInstantID;
					_view.Compute(_templetId);
					if (!Cache.CustomCache.Contains(_view.Cell.GUID + "_TREENODE"))
					{
						Cache.CustomCache.Add(_view.Cell.GUID + "_TREENODE", null);
					}
					Cache.CustomCache[_view.Cell.GUID + "_TREENODE"] = ClickedNode;
				}

			}
			catch (Exception ex)
			{ 
				MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void RightConMenu_Opening(object sender, CancelEventArgs e)
		{
			// Selects the node under the mouse, so the handlers that Excute calls afterwards find
			// it in RightTree.SelectedNode. Right-clicking empty space or the top node (it has no
			// parent) cancels the menu.
			Point clientPoint = Control.MousePosition;
			Point nodePoint = this.RightTree.PointToClient(clientPoint);
			TreeNode NowNode = this.RightTree.GetNodeAt(nodePoint);
			this.RightTree.SelectedNode = NowNode;
			if (this.RightTree.SelectedNode == null || this.RightTree.SelectedNode == this.RightTree.Nodes[0])
			{
				e.Cancel = true;
				return;
			}
			Selection s = this.RightTree.SelectedNode.Tag as Selection;
			if (s == null)
			{
				e.Cancel = true;
				return;
			}
			// The MODE permission is checked every time the menu opens. If it is denied, a warning
			// is shown and the menu is cancelled.
			bool bl = TreeAuthRuntime.GetTreeNodeAuth("MODE", NowNode);
			if (!bl)
			{
				MessageBox.Show("您没有在此节点下使用数据的权限！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
				return;
			}
			TreeNode Parent = NowNode.Parent;
			Selection ps = Parent == null ? null : Parent.Tag as Selection;
			string TYPEFLAG = s.TypeFlag;
			// The template-editing items are disabled first, then each case below re-enables what
			// that node type allows.
			this.RightTree.ContextMenuStrip.Items["@BiaoDan"].Enabled=false;
			this.RightTree.ContextMenuStrip.Items["@DelMode"].Enabled = false;
			this.RightTree.ContextMenuStrip.Items["@ViewDesignMode"].Enabled = false;
			this.RightTree.ContextMenuStrip.Items["@PingBiao"].Enabled = false;
			this.RightTree.ContextMenuStrip.Items["@NewMode"].Enabled = false;
			this.RightTree.ContextMenuStrip.Items["@CopyMode"].Enabled = false;
			this.RightTree.ContextMenuStrip.Items["@PasteMode"].Enabled = false;
			this.RightTree.ContextMenuStrip.Items["@ReNameMode"].Enabled = false;
			this.RightTree.ContextMenuStrip.Items["@UpdateRightMode"].Enabled = false;
			this.RightTree.ContextMenuStrip.Items["@TranslateMode"].Enabled = false;
			this.RightTree.ContextMenuStrip.Items["@DownloadMode"].Enabled = false;
			switch(TYPEFLAG)
			{
				// The top node disables the whole menu strip, not just its items.
				case "@TOPNODE":
					this.RightTree.ContextMenuStrip.Enabled = false;
					break;
				// Public and private template folders, and @PRIVATPCT, allow paste only while inv
				// holds a copied template ID. New templates are allowed under the public folder
				// and @PRIVATPCT.
				case "@PUBLICMODE":
				
					if (inv.CopiedTemplateID != "")
					{
						this.RightTree.ContextMenuStrip.Items["@PasteMode"].Enabled = true;
					}
					this.RightTree.ContextMenuStrip.Items["@NewMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@UpdateRightMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@DownloadMode"].Enabled = true;
					break;
				case "@PRIVATEMODE":
				
					if(inv.CopiedTemplateID!="")
					{
						this.RightTree.ContextMenuStrip.Items["@PasteMode"].Enabled=true;
					}
					this.RightTree.ContextMenuStrip.Items["@UpdateRightMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@DownloadMode"].Enabled = true;
					break; 
				case "@PRIVATPRJ":
				
					this.RightTree.ContextMenuStrip.Items["@UpdateRightMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@DownloadMode"].Enabled = true;
					break;
				case "@PRIVATPCT":
				
					if(inv.CopiedTemplateID!="")
					{
						this.RightTree.ContextMenuStrip.Items["@PasteMode"].Enabled=true;
					}
					this.RightTree.ContextMenuStrip.Items["@NewMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@UpdateRightMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@DownloadMode"].Enabled = true;
					break;
				// A template leaf allows copy, rename, open, delete, design view, upload, download
				// and type conversion, but not new or paste.
				case "@TEMPLET":
				
					this.RightTree.ContextMenuStrip.Items["@CopyMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@ReNameMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@BiaoDan"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@DelMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@ViewDesignMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@UpdateRightMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@DownloadMode"].Enabled = true;
					this.RightTree.ContextMenuStrip.Items["@TranslateMode"].Enabled = true;
					break;
				default:
					break;
			}
		}

		//表单树右击
		public void SetSheetTreeContextMenu(TreeView Tree)
		{
			try
			{
				// A null tree gets no menu; any exception while the menu is built is discarded.
				if (Tree == null)
				{
					return;
				}
				// The menu, its items and the ItemClicked handler are added again on every call,
				// so a second call would duplicate the items and make each click run Excute twice.
				Tree.ContextMenuStrip = SheetConMenu;
				SheetConMenu.ItemClicked += new ToolStripItemClickedEventHandler(SheetConMenu_ItemClicked);
				// Each item's Name is what SheetConMenu_Opening looks up, and its Tag is the
				// command passed to Excute, so both must match the same "@" string.
				ToolStripMenuItem SheetBiaoDan = new ToolStripMenuItem("表单维护");
				SheetBiaoDan.Name = "@SheetBiaoDan";
				SheetBiaoDan.Tag = "@SheetBiaoDan";
				SheetConMenu.Items.Add(SheetBiaoDan);
				ToolStripMenuItem SheetPingBiao = new ToolStripMenuItem("评表维护");
				SheetPingBiao.Name = "@SheetPingBiao";
				SheetPingBiao.Tag = "@SheetPingBiao";
				SheetConMenu.Items.Add(SheetPingBiao);
				// The evaluation-sheet item is added to the menu but hidden.
				SheetPingBiao.Visible = false;
				ToolStripMenuItem SheetNewMode = new ToolStripMenuItem("新建表单");
				SheetNewMode.Name = "@SheetNewMode";
				SheetNewMode.Tag = "@SheetNewMode";
				SheetConMenu.Items.Add(SheetNewMode);
				ToolStripMenuItem SheetCopyMode = new ToolStripMenuItem("复制表单");
				SheetCopyMode.Name = "@SheetCopyMode";
				SheetCopyMode.Tag = "@SheetCopyMode";
				SheetConMenu.Items.Add(SheetCopyMode);
				ToolStripMenuItem SheetPasteMode = new ToolStripMenuItem("粘贴表单");
				SheetPasteMode.Name = "@SheetPasteMode";
				SheetPasteMode.Tag = "@SheetPasteMode";
				SheetConMenu.Items.Add(SheetPasteMode);
				SheetConMenu.Items.Add(new ToolStripSeparator());
				ToolStripMenuItem SheetReNameMode = new ToolStripMenuItem("重命名表单");
				SheetReNameMode.Name = "@SheetReNameMode";
				SheetReNameMode.Tag = "@SheetReNameMode";
				SheetConMenu.Items.Add(SheetReNameMode);
				SheetConMenu.Items.Add(new ToolStripSeparator());
				ToolStripMenuItem SheetDelMode = new ToolStripMenuItem("删除表单");
				SheetDelMode.Name = "@SheetDelMode";
				SheetDelMode.Tag = "@SheetDelMode";
				SheetConMenu.Items.Add(SheetDelMode);
				ToolStripMenuItem UpdateSheetMode = new ToolStripMenuItem("表单上传");
				UpdateSheetMode.Name = "@UpdateSheetMode";
				UpdateSheetMode.Tag = "@UpdateSheetMode";
				SheetConMenu.Items.Add(UpdateSheetMode);
				ToolStripMenuItem DownloadSheet = new ToolStripMenuItem("表单下载");
				DownloadSheet.Name = "@DownloadSheet";
				DownloadSheet.Tag = "@DownloadSheet";
				SheetConMenu.Items.Add(DownloadSheet);
				ToolStripMenuItem TranslateSheetMode = new ToolStripMenuItem("转化表单类型");
				TranslateSheetMode.Name = "@TranslateSheetMode";
				TranslateSheetMode.Tag = "@TranslateSheetMode";
				SheetConMenu.Items.Add(TranslateSheetMode);
				// The Opening handler sets the items' Enabled states for the node under the mouse
				// before the menu appears.
				SheetConMenu.Opening += new CancelEventHandler(SheetConMenu_Opening);
			}
			catch
			{ 
			}
		}

		virtual protected void SheetConMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// The Tag, not the caption, is the command. Items without a tag, such as the
			// separators, do nothing.
			object oTager = e.ClickedItem.Tag;
			if (oTager == null)
			{
				return;
			}
			Excute(oTager.ToString());
		}

		private void SheetConMenu_Opening(object sender, CancelEventArgs e)
		{
			// Works the same way as RightConMenu_Opening: it selects the node under the mouse,
			// cancels the menu on empty space, the top node or an untagged node, then checks the SHEET
			// permission.
			Point clientPoint = Control.MousePosition;
			Point nodePoint = this.SheetTree.PointToClient(clientPoint);
			TreeNode NowNode = this.SheetTree.GetNodeAt(nodePoint);
			this.SheetTree.SelectedNode = NowNode;
			if (this.SheetTree.SelectedNode == null || this.SheetTree.SelectedNode == this.SheetTree.Nodes[0])
			{
				e.Cancel = true;
				return;
			}
			Selection s = this.SheetTree.SelectedNode.Tag as Selection;
			if (s == null)
			{
				e.Cancel = true;
				return;
			}
			bool bl = TreeAuthRuntime.GetTreeNodeAuth("SHEET", NowNode);
			if (!bl)
			{
				MessageBox.Show("您没有在此节点下使用数据的权限！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
				return;
			}
			TreeNode Parent = NowNode.Parent;
			Selection ps = Parent == null ? null : Parent.Tag as Selection;
			string TYPEFLAG = s.TypeFlag;
			// Every sheet item is disabled before the switch, so a node type not listed below
			// opens a menu with nothing enabled.
			this.SheetTree.ContextMenuStrip.Items["@SheetBiaoDan"].Enabled=false;
			this.SheetTree.ContextMenuStrip.Items["@SheetPingBiao"].Enabled=false;
			this.SheetTree.ContextMenuStrip.Items["@SheetNewMode"].Enabled=false;
			this.SheetTree.ContextMenuStrip.Items["@SheetCopyMode"].Enabled=false;
			this.SheetTree.ContextMenuStrip.Items["@SheetPasteMode"].Enabled=false;
			this.SheetTree.ContextMenuStrip.Items["@SheetReNameMode"].Enabled=false;
			this.SheetTree.ContextMenuStrip.Items["@SheetDelMode"].Enabled=false;
			this.SheetTree.ContextMenuStrip.Items["@UpdateSheetMode"].Enabled=false;
			this.SheetTree.ContextMenuStrip.Items["@TranslateSheetMode"].Enabled=false;
			this.SheetTree.ContextMenuStrip.Items["@DownloadSheet"].Enabled=false;
			switch(TYPEFLAG)
			{
				case "@TOPNODE":
					SheetTree.ContextMenuStrip.Enabled=false;
					break;
				// The public template folder in the sheet tree only offers paste, and only while a
				// sheet has been copied.
				case "@PUBLICMODE":					 
					this.SheetTree.ContextMenuStrip.Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@SheetBiaoDan"].Enabled=false;
					this.SheetTree.ContextMenuStrip.Items["@SheetPingBiao"].Enabled=false;				 
					if(CopiedSheetID!="")
					{
						this.SheetTree.ContextMenuStrip.Items["@SheetPasteMode"].Enabled=true;
					}
					break;
				// The public sheet folder allows new sheets, paste while a sheet is copied, upload
				// and download.
				case "@SHEETPUBLICMODE":
				
					this.SheetTree.ContextMenuStrip.Items["@SheetNewMode"].Enabled=true;
					if(CopiedSheetID!="")
					{
						this.SheetTree.ContextMenuStrip.Items["@SheetPasteMode"].Enabled=true;
					}
					this.SheetTree.ContextMenuStrip.Items["@UpdateSheetMode"].Enabled = true;
					this.SheetTree.ContextMenuStrip.Items["@DownloadSheet"].Enabled = true;
					break;
				// A public sheet leaf allows open, copy, rename, delete, type conversion, upload
				// and download, but not new or paste.
				case "@PUBLICSHEET":
					this.SheetTree.ContextMenuStrip.Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@SheetBiaoDan"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@SheetPingBiao"].Enabled=false;
					this.SheetTree.ContextMenuStrip.Items["@SheetCopyMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@SheetReNameMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@SheetDelMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@TranslateSheetMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@UpdateSheetMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@DownloadSheet"].Enabled=true;
					break;
				case "@PRIVATEMODE":
				
					this.SheetTree.ContextMenuStrip.Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@SheetBiaoDan"].Enabled=false;
					this.SheetTree.ContextMenuStrip.Items["@SheetPingBiao"].Enabled=false;
					break;
				// Private sheet folders at the project level only allow upload and download.
				case "@SHEETPRIVATEMODE":
				
					this.SheetTree.ContextMenuStrip.Items["@UpdateSheetMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@DownloadSheet"].Enabled=true;
					break;
				case "@SHEETPRIVATPRJ":
				
					this.SheetTree.ContextMenuStrip.Items["@UpdateSheetMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@DownloadSheet"].Enabled=true;
					break;
				// A private folder under a contract section also allows new sheets and paste,
				// because PasteSheet and NewSheet take the work-division and contract-section
				// codes found above such a node.
				case "@SHEETPRIVATPCT":
				
					this.SheetTree.ContextMenuStrip.Items["@SheetNewMode"].Enabled=true;
					if(CopiedSheetID!="")
					{
						this.SheetTree.ContextMenuStrip.Items["@SheetPasteMode"].Enabled=true;
					}
					this.SheetTree.ContextMenuStrip.Items["@UpdateSheetMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@DownloadSheet"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@UpdateSheetMode"].Enabled=true;
					break;
				// A private sheet leaf offers the same commands as a public sheet leaf.
				case "@PRIVATESHEET":
				
					this.SheetTree.ContextMenuStrip.Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@SheetBiaoDan"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@SheetPingBiao"].Enabled=false;
					this.SheetTree.ContextMenuStrip.Items["@SheetCopyMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@SheetReNameMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@SheetDelMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@UpdateSheetMode"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@DownloadSheet"].Enabled=true;
					this.SheetTree.ContextMenuStrip.Items["@TranslateSheetMode"].Enabled=true;
					break;
				default:
					break;
			}
		}
		#endregion

		#region 执行菜单...
		virtual public void LeftConMenu_Opening( object sender, CancelEventArgs e)
		{
			try
			{
				// The same node-under-mouse pattern is used for treeView1 under the ZLGL
				// permission. Here each case sets every item itself instead of resetting them
				// first, and any exception is shown as a warning.
				Point clientPoint = Control.MousePosition;
				Point nodePoint = this.treeView1.PointToClient(clientPoint);
				TreeNode NowNode = this.treeView1.GetNodeAt(nodePoint);
				this.treeView1.SelectedNode = NowNode;
				if (this.treeView1.SelectedNode == null)
				{
					e.Cancel = true;
					return;
				}
				Selection s = this.treeView1.SelectedNode.Tag as Selection;
				if (s == null)
				{
					e.Cancel = true;
					return;
				}
				bool bl = TreeAuthRuntime.GetTreeNodeAuth("ZLGL", NowNode);
				if (!bl)
				{
					FrameManager.ShowWarning("您没有在此节点下使用数据的权限！");
					e.Cancel = true;
					return;
				}
				string TYPEFLAG = s.TypeFlag;
				switch(TYPEFLAG)
				{
					// Top node: only new project and delete are available.
					case "@TOPNODE":
						this.treeView1.ContextMenuStrip.Enabled = true;
						this.treeView1.ContextMenuStrip.Items["@NEW"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewPro"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@NewUnit"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewCompact"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewProType"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@UpdateProType"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@DelAll"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@Copy"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@Paste"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@ReName"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@DataUpdate"].Enabled = false;
						break;

					// Project node: new project, new unit, delete, rename and data upload.
					case "@PRJ":
						this.treeView1.ContextMenuStrip.Enabled = true;
						this.treeView1.ContextMenuStrip.Items["@NEW"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewPro"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@NewUnit"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@NewCompact"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewProType"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@UpdateProType"].Enabled
							=false;
						this.treeView1.ContextMenuStrip.Items["@DelAll"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@Copy"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@Paste"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@ReName"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@DataUpdate"].Enabled = true;
						break;

					// Unit node: a new contract section can be added under it, and it can be
					// deleted, renamed or uploaded.
					case "@DEP":
						this.treeView1.ContextMenuStrip.Enabled = true;
						this.treeView1.ContextMenuStrip.Items["@NEW"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewPro"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewUnit"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@DelAll"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@NewCompact"].Enabled
							=true;
						this.treeView1.ContextMenuStrip.Items["@NewProType"].Enabled
							=false;
						this.treeView1.ContextMenuStrip.Items["@UpdateProType"].Enabled
							=false;
						this.treeView1.ContextMenuStrip.Items["@ReName"].Enabled
							=true;
						this.treeView1.ContextMenuStrip.Items["@Copy"].Enabled
							=false;
						this.treeView1.ContextMenuStrip.Items["@Paste"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@ReName"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@DataUpdate"].Enabled = true;
						break;
					// Contract-section node: a new work division can be added under it.
					case "@PCT":
						this.treeView1.ContextMenuStrip.Enabled = true;
						this.treeView1.ContextMenuStrip.Items["@NEW"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewPro"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewUnit"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@DelAll"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@NewCompact"].Enabled
							=false;
						this.treeView1.ContextMenuStrip.Items["@NewProType"].Enabled
							=true;
						this.treeView1.ContextMenuStrip.Items["@UpdateProType"].Enabled
							=false;
						this.treeView1.ContextMenuStrip.Items["@Copy"].Enabled
							=false;
						this.treeView1.ContextMenuStrip.Items["@Paste"].Enabled
							=false;
						this.treeView1.ContextMenuStrip.Items["@ReName"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@DataUpdate"].Enabled = true;
						break;
					// Work-division node: new child division, edit, copy, rename and upload. Paste
					// is enabled only while CopyDataID holds a copied ID.
					case "@PRJSORT":
						this.treeView1.ContextMenuStrip.Enabled = true;
						this.treeView1.ContextMenuStrip.Items["@NEW"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewPro"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewUnit"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@DelAll"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@NewCompact"].Enabled
							=false;
						this.treeView1.ContextMenuStrip.Items["@NewProType"].Enabled
							=true;
						this.treeView1.ContextMenuStrip.Items["@UpdateProType"].Enabled
							=true;
						this.treeView1.ContextMenuStrip.Items["@Copy"].Enabled
							=true;
						this.treeView1.ContextMenuStrip.Items["@ReName"].Enabled
							=true;
						this.treeView1.ContextMenuStrip.Items["@DataUpdate"].Enabled = true;
						if (this.CopyDataID != "")
						{
							this.treeView1.ContextMenuStrip.Items["@Paste"].Enabled
								=true;
						}
						else
						{
							this.treeView1.ContextMenuStrip.Items["@Paste"].Enabled
								=false;
						}
						break;
					// Template-instance node: new data record, copy, delete, rename and upload.
					// Paste stays off even while CopyDataID is set.
					case "@TEMPLET":
						this.treeView1.ContextMenuStrip.Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@NewPro"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewUnit"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@DelAll"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@NewCompact"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NewProType"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@UpdateProType"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@NEW"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@Copy"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@Paste"].Enabled=false;
						this.treeView1.ContextMenuStrip.Items["@ReName"].Enabled=true;
						this.treeView1.ContextMenuStrip.Items["@DataUpdate"].Enabled = true;

						break;
					default:
						break;
				}
			}
			catch(Exception ex)
			{
				FrameManager.ShowWarning(ex.ToString());
			}
			
		}
		/// <summary>
		/// Allows every action here. A subclass can override it to deny a tag, and Excute checks it
		/// before anything else.
		/// </summary>
		public virtual bool HaveActionAuth(string Tager)
		{
            return true;
		}		

		public override void Excute(string Tager)
		{
			 
			// The permission check runs before the empty-tag check, so an empty tag is still
			// checked and then does nothing.
			if (!HaveActionAuth(Tager))
			{
				MessageBox.Show("您没有权限操作该功能", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if(Tager=="")
			{
				return;
			}
			switch(Tager)
			{
				case "@New":
					this.New();
					break;
				case "@Refresh":
					break;
				case "@Query":
					break;
				case "@NewPro":
					ShowProJect();
					break;
				case "@NewUnit":
					SelectNewUnit();
					break;
				case "@NewCompact":
					ShowCompact();
					break;
				case "@NewProType":
					NewProType();
					break;
				case "@Exit":
					this.Close();
					break;
				case "@UpdateProType":
					UpdateProType();
					break;
				case "@OrganSetting":
					this.ShowFormUnit();
					break;
				case "@OnLoadSetting":
					FormDataBackup FB = new FormDataBackup();
					FB.Show();
					break;
				// The restore form is created before the question but is shown only when the user
				// answers Yes.
				case "@BackUpSetting":
					//覆盖备份
					FormRestore FR = new FormRestore();
					DialogResult DR = FrameManager.ShowQuestion("提示：", "还原后会改变您的数据库数据，您真的要还原数据吗？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
					if (DR == DialogResult.Yes)
					{
						FR.Show();
					}
					break;
				// A work division is renamed through the edit dialog in UpdatePrjSort; every other
				// node type is renamed by inv.
				case "@ReName":
					Selection sel=(Selection)treeView1.SelectedNode.Tag;
					if(sel.TypeFlag=="@PRJSORT")
					{
						UpdatePrjSort(treeView1.SelectedNode);
					}
					else
					{
						inv.ReName(treeView1.SelectedNode);
					}	
					break;
				case "@Copy":
					// The code of the contract section above the node is passed to inv.Copy, which
					// writes the copied ID to CopyDataID through its out parameter.
					string UnitCode=BizCommon.GetNodeCode(treeView1.SelectedNode,"@PCT");
					inv.Copy(treeView1.SelectedNode,out CopyDataID,UnitCode);					
					break;
				case "@Debug":
					inv.Debug(treeView1.SelectedNode);
					break;
				case "@Paste":
					// Paste passes the contract-section code above the target node, so the copied
					// data is attached under the contract section the target belongs to.
					string TempCode=BizCommon.GetNodeCode(treeView1.SelectedNode,"@PCT");
					inv.Paste(treeView1.SelectedNode,TempCode);		
					break;
				case "@CopyTemplet":
					// A focused row handle of -1 means no row has focus.
					int index=this.gridView1.FocusedRowHandle;
					if(index==-1)
					{
						FrameManager.ShowInformation("请先选中对应的行");
						return;
					}
					CopyTempletID=this.gridView1.GetDataRow(index)["ID"].ToString();
					break;
				case "@PasteTemplet":
					PasteTemplet();
					break;
				case "@DelAll":
					DelAll();
					break;
				// Upload asks first, with No as the default button, before the node and its data
				// are sent.
				case "@DataUpdate":
					//上传数据
					FormUpdateDownloadData FUD = new FormUpdateDownloadData();
					TreeNode tn = treeView1.SelectedNode;
                    DialogResult DR1 = FrameManager.ShowQuestion("提示:", "您真的要上传数据该节点及属于该节点的数据吗？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
					if(DR1==DialogResult.Yes)
                        FUD.GetDataUpdate(tn);
					break;
				case "@AdmitPro":
					break;
				case "@ExportPro":
					break;
				case "@Delete":
					this.Delete();
					break;
				case "@UpdateDownload":
					FormUpdateDownloadData updowndata = new FormUpdateDownloadData();
					updowndata.Show();
					break;
				case "@UpPage":
					UpPage();
					break;
				case "@DownloadPage":
					DownloadPage();
					break;
				// Opens the selected sheet in the sheet designer by its Selection ID.
				case "@SheetBiaoDan":
					Selection s=SheetTree.SelectedNode.Tag as Selection;
					string sSheetID=s.ID;
					this.OpenSheet(sSheetID);
					break;
				case "@SheetNewMode":
					this.NewSheet();
					break;
				case "@SheetCopyMode":
					this.CopySheet();
					break;
				case "@SheetPasteMode":
					this.PasteSheet();
					break;
				case "@SheetReNameMode":
					this.SheetReNameMode();
					break;
				// Template commands on RightTree are passed to inv together with the tree, and inv
				// reads the selected node from it.
				case "@NewMode":
					inv.NewTemplate(this.RightTree);
					break;
				case "@CopyMode":
					inv.CopyTemplate(this.RightTree);
					break;
				case "@PasteMode":
					inv.PasteTemplate(this.RightTree);
					break;
				case "@ReNameMode":
					inv.TemplateReNameMode(this.RightTree);
					break;
				// Only @TEMPLET nodes open, through inv.OpenTemplate with the node's ID. A missing
				// node, or one without a Selection tag, leaves Excute immediately.
				case "@BiaoDan":
					string S="";
                    TreeNode selectNode = RightTree.SelectedNode;
                    if (selectNode == null)
                        return;
					Selection selection=selectNode.Tag as Selection;
					if(selection==null)
					return;
					if(selection.TypeFlag=="@TEMPLET")
					{
						S=selection.Value;
						string sReportID=selection.ID;
						inv.OpenTemplate(sReportID);

					}
					break;
				case "@ViewDesignMode":
					inv.ViewDesignMode(RightTree,this.GridViewSet);
					break;
				case "@SheetDelMode":
					this.SheetDelMode();
					break;
				case "@DelMode":
					inv.DelMode(this.RightTree);
					break;
				case "ExportMenu":
					this.ExportMenu();
					break;
				case "@SelectData":
					SelectData();
					break;

				// Upload, conversion and download commands all ask for confirmation and then pass
				// the current node of the relevant tree to a new FormUpdateDownloadData.
				case "@UpdateRightMode":
					FormUpdateDownloadData UP = new FormUpdateDownloadData();
					TreeNode tn1 = RightTree.SelectedNode;
					DialogResult DR4 = FrameManager.ShowQuestion("提示", "你确定要上传模板吗？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
					if (DR4 == DialogResult.Yes)
						UP.UpDataMode(tn1);
					break;
				case "@TranslateMode":
					DialogResult DR3 = FrameManager.ShowQuestion("提示", "你确定要转换模板类型吗？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
					FormUpdateDownloadData UP1 = new FormUpdateDownloadData();
					TreeNode tn2 = RightTree.SelectedNode;
					if (DR3 == DialogResult.Yes)
						UP1.TypeTransformMode(tn2);
					break;
				case "@UpdateSheetMode":
					DialogResult DR5 = FrameManager.ShowQuestion("提示", "你确定要上传表单吗？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
					FormUpdateDownloadData UP2 = new FormUpdateDownloadData();
					TreeNode tn3 = SheetTree.SelectedNode;
					if (DR5 == DialogResult.Yes)
						UP2.UpDataSheet(tn3);
					break;
				case "@TranslateSheetMode":
					DialogResult DR6 = FrameManager.ShowQuestion("提示", "你确定要转换表单类型吗？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
					FormUpdateDownloadData UP3 = new FormUpdateDownloadData();
					TreeNode tn4 = SheetTree.SelectedNode;
					if (DR6 == DialogResult.Yes)
						UP3.TypetransformSheet(tn4);
					break;
				case "@DownloadMode":
					DialogResult DR7 = FrameManager.ShowQuestion("提示", "你确定要下载模板吗？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
					FormUpdateDownloadData UP4 = new FormUpdateDownloadData();
					TreeNode tn5 = RightTree.SelectedNode;
					if (DR7 == DialogResult.Yes)
						UP4.DownloadModes(tn5);
					break;
				case "@DownloadSheet":
					DialogResult DR8 = FrameManager.ShowQuestion("提示", "你确定要下载表单吗？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
					FormUpdateDownloadData UP5 = new FormUpdateDownloadData();
					TreeNode tn6 = SheetTree.SelectedNode;
					if (DR8 == DialogResult.Yes)
						UP5.DownloadSheets(tn6);
					break;
				// Role, user, permission and signature settings each open as a modal dialog and
				// change nothing in this window afterwards.
				case "@RoleDesign":
					Cyroto.Client.RoleDesigner.frmRoleDesigner FRD = new Cyroto.Client.RoleDesigner.frmRoleDesigner();
					FRD.ShowDialog();
					break;
				case "@UserDesign":
					Cyroto.Client.UserDesign.UserDesignForm UD = new Cyroto.Client.UserDesign.UserDesignForm();
					UD.ShowDialog();
					break; 
				case "@FlowPopedom":
					break;
				case "@FunctionPopedom":
					Cyroto.Client.FunctionAccredit.FormFunctionAccredit FFA = new Cyroto.Client.FunctionAccredit.FormFunctionAccredit();
					FFA.ShowDialog();
					break;
				case "@NameDesign":
					FormSignSet SS = new FormSignSet();
					SS.ShowDialog();
					break;
				case "@TreeFunctionPopedom":
					
						Cyroto.Client.Doc.ThreeTreeAccredit.FormThreeTreAcctedit FT = new Cyroto.Client.Doc.ThreeTreeAccredit.FormThreeTreAcctedit();
						FT.ShowDialog();

					break;
				// 单位关系：监理单位与其施工单位
				case "@UnitRelation":
					ShowUnitRelation();
					break;
				case "@DanWeiRelation":
					new FormDanWeiSelect().Show();
					break;
				case "@HelpAboutMenu":
					break;
				case "@HomepageMenu":
					// Opens the product homepage in the default browser.
					Process.Start(" http://www.homepage.example/");
					break;
				case "@EverydayMenu":
					break;
				// Any tag not handled here falls through to the base class.
				default:
					base.Excute(Tager);
					break;
			}
		}

		/// <summary>
		/// Dispatches on the selected node's type, and each target method shows its own
		/// confirmation. A node of any other type is ignored.
		/// </summary>
		private void DelAll()
		{
			TreeNode tn=treeView1.SelectedNode;
			Selection s=tn.Tag as Selection;
			if(s.TypeFlag=="@PRJ")
			{
				DeleteProject();
			}
			if(s.TypeFlag=="@DEP")
			{
				DeleteUnits();
			}
			if(s.TypeFlag=="@PCT")
			{
				DeleteCompacts();
			}
			if(s.TypeFlag=="@PRJSORT")
			{
				DelProType();
			}
			if(s.TypeFlag=="@TEMPLET")
			{
				DelTemlate();
			}		
		}

		protected virtual void SelectData()
		{
			// Reloads the grid through the base LoadDatas overload that takes no ID.
			LoadDatas();
		}

		/// <summary>
		/// Empty hook for the "ExportMenu" tag, for subclasses to override.
		/// </summary>
		protected virtual void ExportMenu()
		{
		}

		//下载分页
		private void DownloadPage()
		{
			#region
			// Paging applies only to a template instance directly under a work division. Any other
			// node gets a warning.
			TreeNode tn=treeView1.SelectedNode;
			if(tn==null)
				return;
			Selection s=tn.Tag as Selection;
			if(s==null)
				return;
			TreeNode tnpar=tn.Parent;
			if(tnpar==null)
				return;
			Selection spar=tnpar.Tag as Selection;
			if(spar==null)
				return;
			if(s.TypeFlag=="@TEMPLET"&&spar.TypeFlag=="@PRJSORT")
			{
				// iPage grows by one while it is below nPage, and the grid reloads for the same
				// ID. For example, iPage 2 with nPage 3 moves to 3, after which a further click
				// warns that this is the last page.
				if(iPage<nPage)
				{
					iPage++;
					LoadDatas(s.ID);
				}
				else
				{
					FrameManager.ShowWarning("您看到的当前页已是最后一页！");
				}
			}
			else
			{
				FrameManager.ShowWarning("请您选择相应的模板实例节点！");
			}
			#endregion
		}

		//上传分页
		private void UpPage()
		{
			#region
			// Paging back has the same node requirement as DownloadPage.
			TreeNode tn=treeView1.SelectedNode;
			if(tn==null)
				return;
			Selection s=tn.Tag as Selection;
			if(s==null)
				return;
			TreeNode tnpar=tn.Parent;
			if(tnpar==null)
				return;
			Selection spar=tnpar.Tag as Selection;
			if(spar==null)
				return;
			if(s.TypeFlag=="@TEMPLET"&&spar.TypeFlag=="@PRJSORT")
			{
				// Steps back while iPage is at least 1, so the lowest page reached is 0. For
				// example, 1 goes to 0, and a further click warns that this is the first page.
				if(iPage>1||iPage==1)
				{
					iPage--;
					LoadDatas(s.ID);
				}
				else
				{
					FrameManager.ShowWarning("您所看到的当前页已是第一页！");
				}
			}
			else
			{
				FrameManager.ShowWarning("请您选择相应的模板实例节点！");
			}
			#endregion

		}

		//删除表单
		protected virtual void SheetDelMode()
		{
			if(SheetTree.SelectedNode==null)
			{
				return;
			}
			if (MessageBox.Show("确定要删除\"" + SheetTree.SelectedNode.Text + "\"吗？", "", MessageBoxButtons.YesNo,
				MessageBoxIcon.Question) ==DialogResult.No)
			{
				return;
			}
			Selection NodeValue=(Selection)SheetTree.SelectedNode.Tag;
			string SheetID=NodeValue.ID;
			// The server returns 1 on success, -1 on failure and -2 when a template still uses the
			// sheet. Any other value shows no message.
			int iResult=Int32.Parse(Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","DeleteSheet",new object[]{SheetID}).ToString());			
			switch (iResult)
			{
				case 1:
					MessageBox.Show("删除成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					// On success the parent is selected again so the tree reloads its children.
					RefreshNode(SheetTree.SelectedNode.Parent);
					break;
				case -1:
					MessageBox.Show("删除失败！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					break;
				case -2:
					MessageBox.Show("表单正被其他模板使用，不能删除！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					break;
			}
		}

		protected virtual void SheetReNameMode()
		{
			if(SheetTree.SelectedNode==null)
			{
				return;
			}
			Selection NodeValue=(Selection)SheetTree.SelectedNode.Tag;
			string SheetID=NodeValue.ID;
			string Text=SheetTree.SelectedNode.Text;
			string NewName;
			// Asks repeatedly until it gets a usable name. Cancel or empty text leaves,
			// whitespace-only text warns and asks again, and a name already present in the MODE
			// column asks again. Each new prompt starts from the original text.
			while(true)
			{
				NameDialog dialog=new NameDialog();
				dialog.textBox.Text=Text;
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
                if (dialog.textBox.Text == "")
                {
                    return;
                }
				NewName = dialog.textBox.Text;
				if(NewName.Trim() == string.Empty)
				{
					FrameManager.ShowWarning("名称不能为空！");
					continue;
				}
				object _data = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select ID from BIZ_CDR_PRJSHEET where mode ='" + SqlText(NewName.Trim()) + "'"});
				// A null lookup result ends the rename without a message.
				if (_data == null)
					return;
				if (((DataTable)_data).Rows.Count>0)
				{
					FrameManager.ShowWarning("该名称已经存在，请重新输入不同的名称！");
					continue;
				}
				else
				{
					break;
				}
			}
			// Reads the sheet row again and sends the whole DataTable back through Update.
			string sql=" select ID,SCTS,SCCT,SCAP,SCDF,MODE from BIZ_CDR_PRJSHEET where ID='"+SqlText(SheetID)+"'";
			DataTable Temp = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
			if (Temp.Rows.Count == 0)
			{
				return;
			}
			// SCCT is set to 2 and SCAP is raised by 0.0001. For example, SCAP 1.0003 becomes
			// 1.0004, and an empty or unparsable SCAP becomes 1.
			Temp.Rows[0]["SCCT"] = 2;
			double _approNumber = 1;
			try
			{
				Double storedApproNumber=Double.Parse(Temp.Rows[0]["SCAP"].ToString());
				_approNumber = storedApproNumber + 0.0001;
			}
			catch{}
			Temp.Rows[0]["SCAP"] = _approNumber;
			Temp.Rows[0]["SCTS"] = System.DateTime.Now;
			Temp.Rows[0]["MODE"] = NewName;
			// A result of 1 means success, and only then is the tree node's text changed.
			int iResult = Int32.Parse(Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { Temp }).ToString());
			if(iResult==1)
			{
				MessageBox.Show("重命名成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				SheetTree.SelectedNode.Text = NewName;
			}
			else
			{
				MessageBox.Show("重命名失败！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		protected virtual void CopySheet()
		{
			// Copy only records the sheet's ID and text; the server is first contacted at paste
			// time.
			if(SheetTree.SelectedNode==null)
			{
				return;
			}				
			Selection NodeValue=(Selection)SheetTree.SelectedNode.Tag;
			string SheetID=NodeValue.ID;
			CopiedSheetID=SheetID;
			CopiedSheetDesc=SheetTree.SelectedNode.Text;
		}

		protected virtual void PasteSheet()
		{
			if(CopiedSheetID=="")
			{
				return;
			}
			string PrjSortCode="";
			string UnitCode="";
			string PctCode="";
			// Pasting under the public sheet folder makes a public sheet with empty codes.
			// Anywhere else it makes a private sheet with the work-division and contract-section
			// codes found above the node. UnitCode is sent empty in both cases.
			PublicEnum PE=PublicEnum.PUBLIC;
			if(SheetTree.SelectedNode==null)
			{
				return;
			}
			Selection NodeValue=(Selection)SheetTree.SelectedNode.Tag;
			if(NodeValue.TypeFlag=="@SHEETPUBLICMODE")
			{
				PE=PublicEnum.PUBLIC;
			}
			else
			{
				PE=PublicEnum.PRIVATE;
				PrjSortCode=BizCommon.GetNodeCode(SheetTree.SelectedNode,"@SHEETPRIVATPRJ");
				PctCode=BizCommon.GetNodeCode(SheetTree.SelectedNode,"@SHEETPRIVATPCT");
			}
			int iResult;
			string NewName;
			// Asks for a name until one is accepted. Cancel leaves, a blank name warns, and a
			// server result of 2 means the name is taken, so it asks again starting from the
			// copied sheet's text.
			while(true)
			{
				NameDialog dialog=new NameDialog();
				dialog.textBox.Text=this.CopiedSheetDesc;
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				 NewName = dialog.textBox.Text;
				if(NewName.Trim() == string.Empty)
				{
					FrameManager.ShowWarning("名称不能为空！");
					continue;
				}
				iResult=Int32.Parse(Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "PasteSheet",
					new object[]{this.CopiedSheetID,(int)PE,PrjSortCode,UnitCode,PctCode,NewName}).ToString());
				if(iResult==2)
				{
					FrameManager.ShowWarning("该名称已经存在，请重新输入名称？");
					continue;
				}
				else
				{
					break;
				}
			}
			// Any result other than 1 reports failure. CopiedSheetID is kept afterwards, so the
			// same sheet can be pasted again.
			if(iResult==1)
			{
				MessageBox.Show("粘贴成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				RefreshNode(SheetTree.SelectedNode);
			}
			else
			{
				MessageBox.Show("粘贴失败！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		public virtual void NewSheet()
		{
			string PrjSortCode="";
			string UnitCode="";
			string PctCode="";
			// Uses the same public/private rule and codes as PasteSheet.
			PublicEnum PE=PublicEnum.PUBLIC;
			if(SheetTree.SelectedNode==null)
			{
				return;
			}
			Selection NodeValue=(Selection)SheetTree.SelectedNode.Tag;
			if(NodeValue.TypeFlag=="@SHEETPUBLICMODE")
			{
				PE=PublicEnum.PUBLIC;
			}
			else
			{
				PE=PublicEnum.PRIVATE;
				PrjSortCode=BizCommon.GetNodeCode(SheetTree.SelectedNode,"@SHEETPRIVATPRJ");
				PctCode=BizCommon.GetNodeCode(SheetTree.SelectedNode,"@SHEETPRIVATPCT");
			}

			// The designer is shown without blocking, so the tree node is refreshed right after it
			// opens rather than after the user saves.
			FormDesignSheet Temp=new FormDesignSheet();
			Temp.Show();
			Temp.New(PE,"",PrjSortCode,UnitCode,PctCode);
			RefreshNode(SheetTree.SelectedNode);
		}

		public virtual void OpenSheet(string SheetID)
		{
			// The designer opens without blocking, then loads the sheet with the given ID.
			FormDesignSheet temp=new FormDesignSheet();
			temp.Show();			
			temp.OpenSheet(SheetID);
		}

		protected virtual void RefreshNode(TreeNode Node)
		{
			// Clearing and then restoring SelectedNode makes the TreeView raise AfterSelect even
			// when the node was already selected.
			Node.TreeView.SelectedNode = null;
			Node.TreeView.SelectedNode = Node;
		}

		private static string SqlText(string Value)
		{
			// Doubles every single quote so the value stays inside a quoted SQL literal; for
			// example, it's becomes it''s. A null value becomes an empty string.
			return Value == null ? "" : Value.Replace("'", "''");
		}
		#endregion

		#region 模板
		private void PasteTemplet()
		{
			bool ln=false;
			// Gets the next free CODE in biz_cdr_prjdata with no prefix, to use for the pasted
			// copy.
			string NewCode=BizCommon.GetCodeColNextCode("biz_cdr_prjdata","CODE"
				,"",ref ln);
			object oResult = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "PasteTemplet", 
				new object[] { CopyTempletID, NewCode });
			if (oResult == null)
				return;
			// A server result of 1 means the paste succeeded; a null result ends the method
			// without a message.
			if (Int32.Parse(oResult.ToString()) == 1)
			{
				string newID="";
				// Reads SCPT of the copied row and uses it as the ID to reload the grid.
				// CopyTempletID is cleared only once this succeeds, so a failed paste can be tried
				// again.
				string sql="SELECT SCPT "+
					" FROM BIZ_CDR_PRJDATA WHERE ID = '" + SqlText(CopyTempletID) + "'";
				DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
				if (dt == null)
					return;
				if (dt.Rows.Count == 0)
				{
					return;
				}
				newID = dt.Rows[0][0].ToString();
				LoadDatas(newID);
				CopyTempletID = "";

			}
		}

		private void DelTemlate()
		{
			// Ignores any node that is not a template instance; after inv deletes the node's data,
			// the grid's data source is cleared.
			Selection s = (Selection)treeView1.SelectedNode.Tag;
			if (s == null || s.TypeFlag != "@TEMPLET")
			{
				return;
			}
			inv.DelTemlate(treeView1.SelectedNode);
			this.gridControl1.DataSource = null;
		}
		#endregion

		#region 工程部分
		private void DeleteProject()
		{
			MessageBoxButtons mbB=MessageBoxButtons.YesNo;			
			DialogResult dr=FrameManager.ShowQuestion("询问","是否删除该工程?",mbB);
			if(dr==DialogResult.Yes)
			{
				TreeNode select=treeView1.SelectedNode;
				if(select==null)
				{
					return;
				}
				Selection s=select.Tag as Selection;
				if(s==null||s.TypeFlag!="@PRJ")
				{
					FrameManager.ShowInformation("请选择要删除的工程结点");
					return;
				}
				// A project is deleted by its node's Value, not its Code.
				string code=s.Value;
				object oResult=(object)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","DeleteProject",new object[]{code});				
				try
				{
					// Only a result of 1 counts as success and refreshes the parent. A null or
					// non-numeric result reports failure through the catch, and any other number
					// shows nothing.
					int a=Int32.Parse(oResult.ToString());
					if(a==1)
					{
						FrameManager.ShowInformation("删除工程成功");
						treeView1.SelectedNode=null;
						treeView1.SelectedNode=select.Parent;
					}
				}
				catch(Exception e)
				{
					FrameManager.ShowInformation("删除工程失败");
				}
			}			
		}
		private void DeleteUnits()
		{			
			MessageBoxButtons mbB=MessageBoxButtons.YesNo;			
			DialogResult dr=FrameManager.ShowQuestion("询问","是否删除该单位?",mbB);
			if(dr==DialogResult.Yes)
			{
				TreeNode select=this.treeView1.SelectedNode;
				if(select==null)
				{
					return;
				}
				Selection s=select.Tag as Selection;
				if(s==null||s.TypeFlag!="@DEP")
				{				
					FrameManager.ShowInformation("请选择要删除的单位结点");
					return;
				}
				// A unit is deleted by the project code above it together with the unit node's
				// Value. On failure the parent is selected anyway.
				string pjcode=BizCommon.GetNodeCode(select,"@PRJ");
				string code=s.Value;
				object oResult=(object)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","DeleteUnits",new object[]{pjcode,code});						
				try
				{
					int a=Int32.Parse(oResult.ToString());
					if(a==1)
					{
						FrameManager.ShowInformation("删除单位成功");
						treeView1.SelectedNode=null;
						treeView1.SelectedNode=select.Parent;
					}
				}
				catch(Exception e)
				{
					FrameManager.ShowInformation("删除单位失败");
					treeView1.SelectedNode=select.Parent;
				}
			}		
		}
		private void DeleteCompacts()
		{
			
			MessageBoxButtons mbB=MessageBoxButtons.YesNo;		
			DialogResult dr=FrameManager.ShowQuestion("询问","是否删除该合同段?",mbB);
			if(dr==DialogResult.Yes)
			{
				TreeNode select=this.treeView1.SelectedNode;
				if(select==null)
				{
					return;
				}
				Selection s=select.Tag as Selection;
				if(s==null||s.TypeFlag!="@PCT")
				{				
					FrameManager.ShowInformation("请选择要删除的合同段结点");
					return;
				}
				// A contract section is deleted by the project code above it together with its own
				// Value, with the same result handling as DeleteUnits.
				string pjcode=BizCommon.GetNodeCode(select,"@PRJ");
				string code=s.Value;
				object oResult=(object)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","DeleteCompacts",new object[]{pjcode,code});						
				try
				{
					int a=Int32.Parse(oResult.ToString());
					if(a==1)
					{
						FrameManager.ShowInformation("删除合同段成功");
						treeView1.SelectedNode=null;
						treeView1.SelectedNode=select.Parent;
					}
				}
				catch(Exception e)
				{
					FrameManager.ShowInformation("删除合同段失败");
					treeView1.SelectedNode=select.Parent;
				}			
			}	
		}
		private void ReLoadWork()
		{
		}
		private void ShowWork()
		{
			FormCreatWork work=new FormCreatWork();			
			TreeNode tn=treeView1.SelectedNode;
			if(tn==null)
			{
				return;
			}
			Selection s=tn.Tag as Selection;
			if(s==null)
			{
				return;
			}
			// The contract-section code comes from the node itself for @PCT, or from its nearest
			// @PCT ancestor for @PRJSORT. An empty code stops before the dialog opens.
			if(s.TypeFlag=="@PCT")
			{
				work.ComPactCode=s.Value;				
			}
			if(s.TypeFlag=="@PRJSORT")
			{
				work.ComPactCode=BizCommon.GetNodeCode(tn,"@PCT");				
			}
			if(string.IsNullOrEmpty(work.ComPactCode))
			{
				FrameManager.ShowInformation("请选择对应的操作结点");
				return;
			}			
			work.ShowDialog();
			// On OK the node is selected again so its children reload.
			if(work.DialogResult==DialogResult.OK)
			{
				treeView1.SelectedNode=null;
				treeView1.SelectedNode=tn;
			}
		}
		private void NewProType()
		{
			// Loops so the user can add several divisions in a row. Every path ends in a break
			// unless the user answers Yes to continue.
			while(true)
			{
				try
				{
					// myT gives the level order. A child of a @PCT node is @PRJSORT, and a child
					// of a @PRJSORT stays @PRJSORT because it is the last entry.
					ArrayList myT = new ArrayList();
					myT.Add("@PCT");
					myT.Add("@PRJSORT");
					Selection t=new Selection();
					TreeNode ps=this.treeView1.SelectedNode;
					Selection s=(Selection)ps.Tag;
					//获取ID
					string guid=System.Guid.NewGuid().ToString();
					string tableName="BIZ_CDS_PRJSORT";
					string PrjCode=s.Code;
					string colName="CODE";
					bool notHaveNext=false;
					FormSonProjectType fh=new FormSonProjectType() ;
					string prjCode=BizCommon.GetNodeCode(ps,"@PRJ");
					string unitCode=BizCommon.GetNodeCode(ps,"@DEP");
					string pctCode="";
					string newCode;
					int newTaxis;
					bool flag;
					// Under a contract section, the code is the next top-level CODE of
					// BIZ_CDS_PRJSORT. It is also parsed as an int, so a non-numeric code ends the
					// loop through the catch.
					if(s.TypeFlag=="@PCT")
					{
						pctCode=s.Code;
						newCode=BizCommon.GetCodeColNextCode(tableName,colName,"",ref notHaveNext);
						newTaxis=Int32.Parse(newCode);
						fh.txb_Code.Text=newCode;
					}
					else if(s.TypeFlag=="@PRJSORT")
					{
						pctCode=BizCommon.GetNodeCode(ps,"@PCT");

						// Under a division, HaveNextLevel checks whether one more level fits below
						// the parent code. If it does, the child code is the next code with the
						// upper-cased parent code as its prefix; if not, a warning ends the
						// method.
						flag=BizCommon.HaveNextLevel(tableName,colName,PrjCode,ref notHaveNext); 
						if(flag)
						{							
							fh.txb_Code.Text=BizCommon.GetCodeColNextCode(tableName,colName,s.Code.ToUpper(),ref  notHaveNext).ToUpper();
							
						}
						else
						{
							FrameManager.ShowWarning("级次超越界定长度，不能再增加下级节点！");
							return ;
						}
					}
					else
					{
						return;
					}
					
					FormProjectType rs=new FormProjectType(); 
					// MaxTaxis, the display order sent to the server, comes from
					// FormProjectType.IntMaxNext for this dialog.
					int my=rs.IntMaxNext(fh);
					int MaxTaxis=my;
					string LocationSite=BizCommon.GetLocalSite(); 
					object oResult;
					TreeNode NewNode;
					if(fh.ShowDialog()==DialogResult.OK)
					{					
						// AddRowPrjSort returns 1 on success. Only then is a node added under the
						// selection, built locally without reloading from the server.
						oResult=(object)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","AddRowPrjSort",new object[]{guid,fh.txb_Code.Text,fh.txb_Prjsort.Text,LocationSite,0,MaxTaxis,prjCode,unitCode,pctCode});
						newTaxis=Convert.ToInt32( oResult);
						if(newTaxis==1)
						{
							NewNode=new TreeNode(fh.txb_Prjsort.Text,2,2);
							
							// For example, when s is @PCT, loc is 0 and the child flag is
							// @PRJSORT. When s is @PRJSORT, loc is 1, which equals Count - 1, so
							// the child keeps @PRJSORT.
							int loc=0;
							int i;
							for (i = 0; i < myT.Count; i++)
							{
								if (myT[i].ToString() == s.TypeFlag)
								{
									loc=i;								
								}
							}
							if (loc < myT.Count - 1)
							{
								t.TypeFlag = myT[loc + 1].ToString();
							}
							else
								t.TypeFlag = s.TypeFlag;
							t.ID=guid;
							// Value1 holds the location site and Value3 the order text from the
							// dialog. Value4 starts as "false".
							t.Value1=LocationSite;
							t.Code=fh.txb_Code.Text;
							t.Text=fh.txb_Prjsort.Text;
							t.Value3=fh.txb_Taxis.Text;
							t.Value4="false";
							NewNode.Tag=t;
							NewNode.ForeColor = Color.DarkBlue;
							NewNode.ImageIndex=0;
							NewNode.SelectedImageIndex=1;
							treeView1.SelectedNode.Nodes.Add(NewNode);									
						}	
					}
					// When fh.bln is true, the loop ends without asking whether to continue.
					if(fh.bln==true)
						break;
					string information2 = "是否继续添加?";
					string caption2 = "消息";
					DialogResult rtnValue2 =
						FrameManager.ShowQuestion(caption2, information2 ,MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
					if (rtnValue2==DialogResult.Yes)
					{
						continue;	 
					}
				}

				catch(Exception exp)
				{
					FrameManager.ShowWarning(exp.ToString());
					break;
				}
				break;
			}
		}
		private void UpdateProType()
		{
			try
			{
				Selection s=(Selection)this.treeView1.SelectedNode.Tag;
				string sID=s.ID;
				string guid=s.Value1;
				string bm=s.Code;
				string mc=s.Text;
				string px=s.Value3;
				FormSonProjectType fh=new FormSonProjectType() ;
				fh.txb_Code.Text=bm;
				fh.txb_Prjsort.Text=mc;
				fh.txb_Taxis.Text=px;
				int Taxis=0;
				// The code is read-only, so only the name and the display order can change.
				fh.txb_Code.ReadOnly=true;
				if(fh.ShowDialog()==DialogResult.OK)
				{
					// A blank order takes max(DISPORDER) + 1 over the whole table; for example, a
					// maximum of 7 gives 8. A typed order is parsed as an int.
					if(fh.txb_Taxis.Text.Trim()=="")
					{
						DataTable dt=Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{"SELECT max(DISPORDER) FROM BIZ_CDS_PRJSORT"}) as DataTable;
						if(dt==null)
							return;
						if(dt.Rows.Count==0)
						{
							Taxis=0;
						}
						else
						{
							Taxis=int.Parse(dt.Rows[0][0].ToString().Trim())+1;
						}
					}
					else
					{
						Taxis=int.Parse(fh.txb_Taxis.Text.Trim());
					}
					object oResult=(object)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","UpdateRowPrjSort",new object[]{sID,fh.txb_Prjsort.Text.Trim(),Taxis});
					int w=int.Parse(oResult.ToString());
					// The node text changes only when the server returns 1; otherwise a warning is
					// shown. Any exception is shown in full.
					if(w==1)
					{
						treeView1.SelectedNode.Text=fh.txb_Prjsort.Text;
					}
					else
					{
						FrameManager.ShowWarning("修改失败");
						return ;
					}
				}
			}
			catch(Exception exp)
			{
				FrameManager.ShowWarning(exp.ToString());
			}
		}
		private void DelProType()
		{
			try
			{
				string PrjSortName=this.treeView1.SelectedNode.Text;
				TreeNode tn=this.treeView1.SelectedNode;
				Selection ps=(Selection)tn.Tag;
				string pjsortcode=ps.Code.Trim();
				// Asks twice, both times with No as the default. The second question warns that
				// all children, templates and data are deleted too.
				DialogResult DR=FrameManager.ShowQuestion("询问","是否删除"+PrjSortName+"?",MessageBoxButtons.YesNo,MessageBoxDefaultButton.Button2);
				if(DR==DialogResult.Yes)
				{
					DialogResult result=FrameManager.ShowQuestion("询问","如果删除该节点，其所有下级、模板、数据将全部删除，十分危险，确定要删除吗？",MessageBoxButtons.YesNo,MessageBoxDefaultButton.Button2);
					if(DialogResult.No==result)
				  	{
						return ;
				  	}
					// The project, unit and contract-section codes above the node identify the
					// division together with its own code.
					string prjcode=BizCommon.GetNodeCode(tn,"@PRJ").Trim();
					string unitcode=BizCommon.GetNodeCode(tn,"@DEP").Trim();
					string pctcode=BizCommon.GetNodeCode(tn,"@PCT").Trim();
					object oResult=(object)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","DeletePrjSort",new object[]{prjcode,unitcode,pctcode,pjsortcode});
					// Any result other than "1" shows a warning. On success the parent is selected
					// again to refresh it. Exceptions are shown as a warning.
					if(oResult.ToString()!="1")
					{
						FrameManager.ShowWarning("删除分部分分项出错！");
						return ;
					}
					this.treeView1.SelectedNode=null;
					this.treeView1.SelectedNode=tn.Parent;
				}	
			}
			catch(Exception exp)
			{
				FrameManager.ShowWarning(exp.ToString());
				return;
			}
		}
		private void UpdatePrjSort(TreeNode tn)
		{
			try
			{
				// Applies the same dialog and order rules as UpdateProType to the node passed in
				// by @ReName. On success it updates the text of the left tree's current selection.
				Selection s=(Selection)tn.Tag;
				string sID=s.ID;
				string guid=s.Value1;
				string bm=s.Code;
				string mc=s.Text;
				string px=s.Value3;
				FormSonProjectType fh=new FormSonProjectType() ;
				fh.txb_Code.Text=bm;
				fh.txb_Prjsort.Text=mc;
				fh.txb_Taxis.Text=px;
				int Taxis=0;
				fh.txb_Code.ReadOnly=true;
				if(fh.ShowDialog()==DialogResult.OK)
				{
					if(fh.txb_Taxis.Text.Trim()=="")
					{
						DataTable dt=Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{"SELECT max(DISPORDER) FROM BIZ_CDS_PRJSORT"}) as DataTable;
						if(dt==null)
							return;
						if(dt.Rows.Count==0)
						{
							Taxis=0;
						}
						else
						{
							Taxis=int.Parse(dt.Rows[0][0].ToString().Trim())+1;
						}
					}
					else
					{
						Taxis=int.Parse(fh.txb_Taxis.Text.Trim());
					}
					object oResult=(object)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","UpdateRowPrjSort",new object[]{sID,fh.txb_Prjsort.Text,Taxis});
					int w=int.Parse(oResult.ToString());
					if(w==1)
					{
						treeView1.SelectedNode.Text=fh.txb_Prjsort.Text;
					}
					else
					{
						FrameManager.ShowWarning("修改失败");
						return ;
					}
				}
			}
			catch(Exception exp)
			{
				FrameManager.ShowWarning(exp.ToString());
			}
		}


		private void showDesignSheet()
		{			
			string NodeValue = "";
			TreeNode selectNode = this.RightTree.SelectedNode;	
			if(selectNode==null)
				return;
			Selection s=selectNode.Tag as Selection;
			if(s==null)
				return;
			// Only a @TEMPLET node of RightTree opens in the TemplateEditor, by its ID; other
			// nodes do nothing.
			if (s.TypeFlag == "@TEMPLET")
			{
				NodeValue = s.Value;
				string sReportID = s.ID;
				TemplateEditor sdTemplate = new TemplateEditor();				
				sdTemplate.OpenTemplate(sReportID);
				sdTemplate.Show();
			}
		}
		private void ShowProJect()
		{
			FormCreatProJect pj=new FormCreatProJect();
			pj.ShowDialog();
			// On OK the tree is refreshed by clearing the selection and then selecting the root node.
			if(pj.DialogResult==DialogResult.OK)
			{
				this.treeView1.SelectedNode=null;
				this.treeView1.SelectedNode=this.treeView1.Nodes.Count>0?this.treeView1.Nodes[0]:null;
			}
		}
		private void Relation_Closeing()
		{
		}
		#endregion

		#region 单位
		private void SelectNewUnit()
		{
			FormSelectUnit selectunit=new FormSelectUnit();
			TreeNode tn=treeView1.SelectedNode;
			if(tn==null)
			{
				FrameManager.ShowInformation("请选择对应的项目结点或者单位结点");
				return;
			}
			Selection s=tn.Tag as Selection;
			if(s==null)
			{
				return;
			}
			// Only a project node is accepted. Its Code goes to the unit picker, and on OK the
			// node is selected again.
			if(s.TypeFlag!="@PRJ")
			{
				FrameManager.ShowInformation("请选择对应的工程节点");
				return;
			}
			if(s.TypeFlag=="@PRJ")
			{
				selectunit.ProCode=s.Code;
			}
			selectunit.ShowDialog();
			if (selectunit.DialogResult == DialogResult.OK)
			{
				treeView1.SelectedNode=null;
				treeView1.SelectedNode=tn;
			}
		}
		private void ShowJianLiRelation()
		{
			FormJianLi jl=new FormJianLi();
			TreeNode tn=treeView1.SelectedNode;
			if(tn==null)
			{
				FrameManager.ShowInformation("请选择对应的项目结点或者单位结点");
				return;
			}
			Selection s=tn.Tag as Selection;
			if(s==null)
			{
				return;
			}
			// Accepts a project or unit node. For a unit, the project code comes from the @PRJ
			// ancestor.
			if(s.TypeFlag!="@PRJ"&&s.TypeFlag!="@DEP")
			{
				FrameManager.ShowInformation("请选择对应的项目结点或者单位结点");
				return;
			}
			if(s.TypeFlag=="@PRJ")
			{
				jl.ProCode=s.Code;
			}
			if(s.TypeFlag=="@DEP")
			{
				jl.ProCode=BizCommon.GetNodeCode(tn,"@PRJ");
			}
			jl.ShowDialog();
			if (jl.DialogResult == DialogResult.OK)
			{
				treeView1.SelectedNode=null;
				treeView1.SelectedNode=tn;
			}
		}
		private void ShowShiGongRelation()
		{
			FormShiGong sg=new FormShiGong();
			TreeNode tn=treeView1.SelectedNode;
			if(tn==null)
			{
				FrameManager.ShowInformation("请选择对应的项目结点或者单位结点");
				return;
			}
			Selection s=tn.Tag as Selection;
			if(s==null)
			{
				return;
			}
			// Uses the same node rules as ShowJianLiRelation, passing the project code to the
			// construction-side form.
			if(s.TypeFlag!="@PRJ"&&s.TypeFlag!="@DEP")
			{
				FrameManager.ShowInformation("请选择对应的项目结点或者单位结点");
				return;
			}
			if(s.TypeFlag=="@PRJ")
			{
				sg.ProCode=s.Code;
			}
			if(s.TypeFlag=="@DEP")
			{
				sg.ProCode=BizCommon.GetNodeCode(tn,"@PRJ");
			}
			sg.ShowDialog();
			if (sg.DialogResult == DialogResult.OK)
			{
				treeView1.SelectedNode=null;
				treeView1.SelectedNode=tn;
			}
		}
		private void ShowCompact()
		{
			FormCompact compact=new FormCompact();
			TreeNode tn=treeView1.SelectedNode;
			if(tn==null)
			{
				FrameManager.ShowInformation("请选择对应的单位结点");
				return;
			}
			Selection s=tn.Tag as Selection;
			// Requires a unit node. It passes the unit's Code and the code of the project above
			// it, then refreshes the unit on OK.
			if(s==null||s.TypeFlag!="@DEP")
			{
				FrameManager.ShowInformation("请选择对应的单位结点");
				return;
			}
			compact.UnitCode=s.Code;
			compact.ProCode=BizCommon.GetNodeCode(tn,"@PRJ");
			compact.ShowDialog();
			if(compact.DialogResult==DialogResult.OK)
			{
				treeView1.SelectedNode=null;
				treeView1.SelectedNode=tn;
			}
		}
		private void ShowFormUnit()
		{
			// Opens the unit settings as a modal dialog and does not refresh any tree afterwards.
			FormUnit form=new FormUnit();
			form.ShowDialog();
		}
		private void ShowUnitRelation()
		{
			FormUnitRelation unit=new FormUnitRelation();
			unit.ShowDialog();
		}
		#endregion

		#region  窗体初始化代码
		/// <summary>
		/// Loads the tree image list and the display columns from resources. Sets TableName to
		/// BIZ_CDR_PRJDATA and SelectByColumn to OFDEP for the base grid logic.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.pnlViewHost.SuspendLayout();
			this.containerControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// styleController1
			// 
			this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			// 
			// pnlViewHost
			// 
			this.pnlViewHost.Size = new System.Drawing.Size(548, 379);
			// 
			// imlTree
			// 
			this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
			this.imlTree.Images.SetKeyName(0, "1.bmp");
			this.imlTree.Images.SetKeyName(1, "2.bmp");
			this.imlTree.Images.SetKeyName(2, "3.bmp");
			this.imlTree.Images.SetKeyName(3, "Bf9iUz45_Jhix_flbW_4H9g_l3qFenphGIY4.bmp");
			this.imlTree.Images.SetKeyName(4, "BLEWroe9_xnRs_ynKZ_xdmu_loUneSoxZLLX.bmp");
			this.imlTree.Images.SetKeyName(5, "Lp2IyLAc_IQWj_h81m_N6UA_yAhaHuqEmroH.bmp");
			this.imlTree.Images.SetKeyName(6, "LIUuBqYE_bVDA_TqJU_qGy5_TV2vuh6ti5PK.bmp");
			this.imlTree.Images.SetKeyName(7, "UxAjsWW1_HlvI_JZk4_UCw7_WCDkBJnSvbN2.bmp");
			this.imlTree.Images.SetKeyName(8, "Yayw9sLz_DWwI_QyCu_VhTj_OOU6Ta4qbT2Z.bmp");
			// 
			// containerControl
			// 

			this.containerControl.Controls.SetChildIndex(this.Panel_Property, 0);
			this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(702, 450);
			this.DisplayColumns = ((System.Collections.Specialized.StringCollection)(resources.GetObject("$this.DisplayColumns")));
			this.Name = "frmMain";
			this.SelectByColumn = "OFDEP";
			this.TableName = "BIZ_CDR_PRJDATA";
		    this.Controls.SetChildIndex(this.containerControl, 0);
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.pnlViewHost.ResumeLayout(false);
			this.containerControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		protected override DataSet GetGridView(string HereModeID)
		{
			// The grid layout for a template ID comes from BizCommon.GetGridViewSet.
			return BizCommon.GetGridViewSet(HereModeID);    
		} 
		#endregion
		
	}
}

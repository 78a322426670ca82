/*
 * Hosts a design surface where flow shapes (ucNode boxes and ucArrowhead arrows) are drawn, loaded
 * and saved for one function-tree node at a time. On load it rebuilds the main menu, registers a
 * toolbox service in the service container and fills the function tree. Clicking a non-root tree
 * node clears the surface, records the node's code in MainFlowCode and rebuilds the shapes from
 * the parallel arrays that NewStartPonit.GetFlowCtrls returns. Menu tags route to copy, paste, delete,
 * save and layout save. Saving turns every shape on the form into a row of the SYS_SUBFLOW table
 * structure and sends the rows with MainFlowCode to a server call, while choosing a node's
 * nodeBizID in the property grid opens BizChooseForm, which writes the chosen business ID back
 * into that node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;

using Arrowhead;
using Cyroto.Common.BizCommon;
using IS.VELVETO.WinUI;
using IS.VELVETO.WinUI.Controls;
using Cyroto.Client.BizUI;
using Cyroto.Client.EventInvokes;
using Cyroto.Common.Encoder;
using Cyroto.Common.ContextCache;
using Cyroto.Client.Resources;

namespace Cyroto.Client.FlowDesigner
{
    /// <summary>
    /// 流程设计器主窗口
    /// </summary>
    public partial class Designer : Hosting.frmMain
    {
        #region "Private Members"
        /// <summary>
        /// Code of the function-tree node whose flow is on the surface; it keeps its initial value
        /// until a non-root node is clicked, and it is written into every saved row as
        /// MAINTREECODE.
        /// </summary>
        private string MainFlowCode = "";
        #endregion

        #region "Constructor and Destructor"
        /// <summary>
        /// 构造函数 
        /// </summary>
        public Designer()
        {
            InitializeComponent();
            // This tab event is wired by hand beside the SelectionChanged handler in
            // InitializeComponent; it only warns on a switch to the tools page while no flow node
            // has been chosen yet.
            TAB_Tools.SelectionChanged += new EventHandler(TAB_Tools_TabIndexChanged);
        }

        #endregion

        private void TAB_Tools_TabIndexChanged(object sender, EventArgs e)
        {
           if (this.MainFlowCode == "" && TAB_Tools.SelectedTab == Tool)
            {
                FrameManager.ShowInformation("请首先选中特定的主功能树节点，然后再设计流程。");
            }
        }

        #region Windows 窗体设计器生成的代码

        private IS.VELVETO.WinUI.Controls.TabPage Tool;
        private IS.VELVETO.WinUI.Controls.TabPage Tree;
        private TreeView MainTree;
        private IS.VELVETO.WinUI.Controls.TabControl TAB_Tools;
        public PropertyGrid CtrlProperty;
        /// <summary>
        /// Created and placed in Designer_Load rather than in InitializeComponent, so it stays null
        /// until the form has loaded.
        /// </summary>
        private Hosting.ToolboxService lstToolbox;
        private ImageList iml;
        private System.ComponentModel.IContainer components;

        //非用户代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Designer));
            this.TAB_Tools = new IS.VELVETO.WinUI.Controls.TabControl();
            this.Tree = new IS.VELVETO.WinUI.Controls.TabPage();
            this.MainTree = new System.Windows.Forms.TreeView();
            this.iml = new System.Windows.Forms.ImageList(this.components);
            this.Tool = new IS.VELVETO.WinUI.Controls.TabPage();
            this.CtrlProperty = new System.Windows.Forms.PropertyGrid();
            this.Panel_Tool.SuspendLayout();
            this.Panel_Property.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.TAB_Tools.SuspendLayout();
            this.Tree.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlViewHost
            // 
            this.pnlViewHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlViewHost.Location = new System.Drawing.Point(154, 0);
            this.pnlViewHost.Size = new System.Drawing.Size(516, 350);
            // 
            // Panel_Tool
            // 
            this.Panel_Tool.Controls.Add(this.TAB_Tools);
            this.Panel_Tool.Location = new System.Drawing.Point(0, 0);
            this.Panel_Tool.Size = new System.Drawing.Size(150, 324);
            // 
            // Panel_Property
            // 
            this.Panel_Property.Controls.Add(this.CtrlProperty);
            this.Panel_Property.Location = new System.Drawing.Point(0, 0);
            this.Panel_Property.Size = new System.Drawing.Size(150, 324);
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            // 
            // TAB_Tools
            // 
            this.TAB_Tools.BoldSelectedPage = true;
            this.TAB_Tools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TAB_Tools.IDEPixelArea = true;
            this.TAB_Tools.Location = new System.Drawing.Point(0, 0);
            this.TAB_Tools.Name = "TAB_Tools";
            this.TAB_Tools.SelectedIndex = 0;
            this.TAB_Tools.SelectedTab = this.Tree;
            this.TAB_Tools.Size = new System.Drawing.Size(150, 324);
            this.TAB_Tools.TabIndex = 0;
            this.TAB_Tools.TabPages.AddRange(new IS.VELVETO.WinUI.Controls.TabPage[] {
            this.Tree,
            this.Tool});
            this.TAB_Tools.SelectionChanged += new System.EventHandler(this.TAB_Tools_SelectionChanged);
            // 
            // Tree
            // 
            this.Tree.Controls.Add(this.MainTree);
            this.Tree.Location = new System.Drawing.Point(0, 0);
            this.Tree.Name = "Tree";
            this.Tree.Size = new System.Drawing.Size(150, 299);
            this.Tree.TabIndex = 3;
            this.Tree.Title = "功能树";
            // 
            // MainTree
            // 
            this.MainTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTree.ImageIndex = 0;
            this.MainTree.ImageList = this.iml;
            this.MainTree.Location = new System.Drawing.Point(0, 0);
            this.MainTree.Name = "MainTree";
            this.MainTree.SelectedImageIndex = 0;
            this.MainTree.Size = new System.Drawing.Size(150, 299);
            this.MainTree.TabIndex = 0;
            // 
            // iml
            // 
            this.iml.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml.ImageStream")));
            this.iml.TransparentColor = System.Drawing.Color.Transparent;
            this.iml.Images.SetKeyName(0, "1.bmp");
            this.iml.Images.SetKeyName(1, "2.bmp");
            this.iml.Images.SetKeyName(2, "3.bmp");
            // 
            // Tool
            // 
            this.Tool.Location = new System.Drawing.Point(0, 0);
            this.Tool.Name = "Tool";
            this.Tool.Selected = false;
            this.Tool.Size = new System.Drawing.Size(150, 299);
            this.Tool.TabIndex = 4;
            this.Tool.Title = "流程工具";
            // 
            // CtrlProperty
            // 
            this.CtrlProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CtrlProperty.Location = new System.Drawing.Point(0, 0);
            this.CtrlProperty.Name = "CtrlProperty";
            this.CtrlProperty.Size = new System.Drawing.Size(150, 324);
            this.CtrlProperty.TabIndex = 0;
            this.CtrlProperty.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.CtrlProperty_SelectedGridItemChanged);
            this.CtrlProperty.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CtrlProperty_MouseClick);
            // 
            // Designer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(824, 421);
            this.GUID = "65bf8120-1983-4d64-b07e-fd87fa551acd";
            this.Name = "Designer";
            this.Load += new System.EventHandler(this.Designer_Load);
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.Panel_Tool.ResumeLayout(false);
            this.Panel_Property.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.TAB_Tools.ResumeLayout(false);
            this.Tree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region "Other Method"
        /// <summary>
        /// IDE Main form Initial
        /// </summary>
        private void Designer_Load(object sender, EventArgs e)
        {
            try
            {
                // The inherited items are cleared so only the items below appear. Each item's Tag
                // string is the key that Menu_Main_ItemClicked matches on, so a new item needs a
                // matching branch there.
                Menu_Main.Items.Clear();
                Menu_Main.ItemClicked += new ToolStripItemClickedEventHandler(Menu_Main_ItemClicked);

                ToolStripMenuItem toolCopy = new ToolStripMenuItem("复制(&C)");
                toolCopy.Tag = "Copy";
                Menu_Main.Items.Add(toolCopy);

                ToolStripMenuItem toolPaste = new ToolStripMenuItem("粘贴(&P)");
                toolPaste.Tag = "Paste";
                Menu_Main.Items.Add(toolPaste);

                ToolStripSeparator tss = new ToolStripSeparator();
                Menu_Main.Items.Add(tss);

                ToolStripMenuItem toolDelete = new ToolStripMenuItem("删除(&D)");
                toolDelete.Tag = "Delete";
                Menu_Main.Items.Add(toolDelete);

                tss = new ToolStripSeparator();
                Menu_Main.Items.Add(tss);

                ToolStripMenuItem toolSave = new ToolStripMenuItem("保存(&S)");
                toolSave.Tag = "Save";
                Menu_Main.Items.Add(toolSave);

                tss = new ToolStripSeparator();
                Menu_Main.Items.Add(tss);

                ToolStripMenuItem toolSaveWindow = new ToolStripMenuItem("保存窗口布局(&W)");
                toolSaveWindow.Tag = "SaveWindow";
                Menu_Main.Items.Add(toolSaveWindow);

                //初始化ToolBox
                lstToolbox = new Hosting.ToolboxService();
                lstToolbox.Dock = DockStyle.Fill;
                Tool.Controls.Add(lstToolbox);
                // Registers the toolbox under IToolboxService so code that resolves that service
                // from serviceContainer gets this instance.
                serviceContainer.AddService(typeof(IToolboxService), this.lstToolbox);

                // designPanel is set before the toolbox is filled, so the items are added to a
                // toolbox already tied to the view host.
                lstToolbox.designPanel = this.pnlViewHost;
                this.PopulateToolbox(lstToolbox);

                //初始化业务树
                BizTrees bizTrees = new BizTrees();
                // Fills MainTree; the handler below reads each node's Tag as a Selection.
                bizTrees.GetMainTree(this.MainTree);
                MainTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(MainTree_NodeMouseClick);

                //加载布局
                this.RefreshDockWindow();
            }
            catch (Exception ex)
            {
                FrameManager.ShowWarning(ex.Message);
            }
        }

        /// <summary>
        /// 菜单点击处理事件
        /// </summary>
        private void Menu_Main_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Dispatches on the Tag string set in Designer_Load; a tag with no matching branch
            // does nothing.
            string strTag = e.ClickedItem.Tag.ToString();
            if (strTag == "Copy")
            {
                this.Copy();
            }
            else if (strTag == "Paste")
            {
                this.Paste();
            }
            else if (strTag == "Delete")
            {
                this.Delete();
            }
            else if (strTag == "Save")
            {
                this.Save();
            }
            else if (strTag == "SaveWindow")
            {
                this.SaveDockWindow();
            }
        }

        /// <summary>
        /// Holds what base.Selection returned at copy time; Paste reads it, and null means nothing
        /// has been copied yet.
        /// </summary>
        private object[] ControlSelection = null;
        /// <summary>
        /// 复制
        /// </summary>
        private void Copy()
        {
            this.ControlSelection = base.Selection;
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        private void Paste()
        {
            if (this.ControlSelection == null)
            {
                return;
            }
            // The paste anchor is the menu's top-left corner, measured from the form's top-left in
            // screen coordinates. For example, a menu at screen (200,150) and a form at (180,100)
            // give controlLeft 20 and controlTop 50.
            Point pMenu = Menu_Main.PointToScreen(new Point(0, 0));
            Point pForm = this.form.PointToScreen(new Point(0, 0));
            int controlLeft = pMenu.X - pForm.X;
            int controlTop = pMenu.Y - pForm.Y;
            int LeftTemp = 0;
            int topTemp = 0;
            for (int i = 0; i < this.ControlSelection.Length; i++)
            {
                Control control = this.ControlSelection[i] as Control;
                if (i == 0)
                {
                    // The offset comes from the first copied control only and is applied to all of
                    // them, so their layout relative to each other is kept. With the anchor
                    // (20,50) and a first control at (60,80) the offset is (-40,-30), and a second
                    // control at (100,120) lands at (60,90).
                    LeftTemp = controlLeft - control.Left;
                    topTemp = controlTop - control.Top;
                }
                // AddControl creates a fresh control of the same type on the surface; only the
                // properties copied below carry over.
                Control newControl = this.AddControl(control.GetType());
                newControl.Location = new Point(control.Left + LeftTemp, control.Top + topTemp);
                // GetType() == typeof compares exact types, so only ucNode itself, not a derived
                // type, gets its size, business ID, image and title copied.
                if (newControl.GetType() == typeof(ucNode))
                {
                    ucNode ctrlItem = (ucNode)control;
                    ucNode newCtrlTtem = (ucNode)newControl;
                    newCtrlTtem.Width = ctrlItem.Width;
                    newCtrlTtem.Height = ctrlItem.Height;
                    newCtrlTtem.nodeBizID = ctrlItem.nodeBizID;
                    newCtrlTtem.ncImage = ctrlItem.ncImage;
                    newCtrlTtem.nodeTitle = ctrlItem.nodeTitle;
                }
                if (newControl.GetType() == typeof(ucArrowhead))
                {
                    ucArrowhead ctrlArr = (ucArrowhead)control;
                    ucArrowhead newCtrlArr = (ucArrowhead)newControl;
                    newCtrlArr.Width = ctrlArr.Width;
                    newCtrlArr.Height = ctrlArr.Height;
                    newCtrlArr.lineWidth = ctrlArr.lineWidth;
                    newCtrlArr.lineStyle = ctrlArr.lineStyle;
                    newCtrlArr.lineHead = ctrlArr.lineHead;
                    newCtrlArr.lineColor = ctrlArr.lineColor;
                    newCtrlArr.ynArrowhead = ctrlArr.ynArrowhead;
                }
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void Delete()
        {
            //删除选择
            this.menuService.GlobalInvoke(System.ComponentModel.Design.StandardCommands.Delete);
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void Save()
        {
            // Saving the flow is the whole of the Save command.
            SaveFlow();
        }

        /// <summary>
        /// 初始化ToolBox
        /// </summary>
        /// <param name="toolbox"></param>
        private void PopulateToolbox(IToolboxService toolbox)
        {
            // One toolbox entry per shape type; the bitmaps come from FlowResource.
            ToolboxItem ctrlNode = new ToolboxItem(typeof(ucNode));
            ctrlNode.DisplayName = "001_功能模块";
            ctrlNode.Bitmap = FlowResource.Content;
            toolbox.AddToolboxItem(ctrlNode);

            ToolboxItem ctrlArr = new ToolboxItem(typeof(ucArrowhead));
            ctrlArr.DisplayName = "002_箭头";
            ctrlArr.Bitmap = FlowResource.Arrow;
            toolbox.AddToolboxItem(ctrlArr);

            //超级用户才加锁功能自定义菜单
            if (ClientLoginInfos.ClientLoginInfo.UserRoleType == -1)
            {
                ToolboxItem ctrlAuto = new ToolboxItem(typeof(ContextMenuStrip));
                ctrlAuto.DisplayName = "右键菜单";
                ctrlAuto.Bitmap = IcoResource.Lock;
                toolbox.AddToolboxItem(ctrlAuto);
            }
        }

        /// <summary>
        /// 功能树节点点击事件
        /// 如果节点是功能模块的数据𣬗初始化流程工作区域
        /// </summary>
        private void MainTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // ClearControl runs before the root check, so clicking a root node (TypeFlag
            // "@MAINTREE") empties the surface but keeps the previous MainFlowCode.
            ClearControl();
            Selection ms = (Selection)e.Node.Tag;
            if (ms.TypeFlag == "@MAINTREE")
            {
                return;
            }
            this.MainFlowCode = ms.Code;
            DalriLor.NewStartPonit mt = new DalriLor.NewStartPonit();
            string[] xmlDoc;
            Image[] pictureDoc;
            // The three arrays are parallel: types[i] goes with xmlDoc[i] and pictureDoc[i], and a
            // null type skips that index without shifting the others.
            Type[] types = mt.GetFlowCtrls(ms.Code, out xmlDoc, out pictureDoc);
            for (int i = 0; i < types.Length; i++)
            {
                if(types[i] != null)
                {
                    Control tmpCtrl = this.AddControl(types[i]);
                    if (tmpCtrl.GetType() == typeof(ucNode))
                    {
                        ucNode newCtrlTtem = (ucNode)tmpCtrl;
                        // A node is restored from its XML and image, an arrow from its XML alone.
                        newCtrlTtem.XmlDoc = xmlDoc[i];
                        newCtrlTtem.ncImage = pictureDoc[i];
                    }
                    if (tmpCtrl.GetType() == typeof(ucArrowhead))
                    {
                        ucArrowhead ctrlArr = (ucArrowhead)tmpCtrl;
                        ctrlArr.XmlDoc = xmlDoc[i];
                    }
                }
            }
        }

        /// <summary>
        /// 保存功能节点下的流程
        /// </summary>
        private void SaveFlow()
        {
            //取得流程工具箱中的流程图形控件
            string strAsmName = "Cyroto.BO.LoginBO.dll";
            string strClassName = "GetTableStruct";
            object objValue = null;
            // The returned DataTable supplies the columns that the rows below fill.
            objValue = Cyroto.Services.Agent.CallService(strAsmName, strClassName, "SYS_SUBFLOW");
            DataTable dt = (DataTable)objValue;
            // Only direct children of this.form are visited, and each becomes one row.
            for (int i = 0; i < this.form.Controls.Count; i++)
            {
                Control control = this.form.Controls[i];

                //如果是功能模块节点用户控件
                if (control.GetType() == typeof(ucNode))
                {
                    ucNode ctrlItem = (ucNode)control;
                    DataRow dr = dt.NewRow();
                    // A new GUID is generated on every save, so a shape's row ID is not kept from
                    // one save to the next.
                    dr["ID"] = Guid.NewGuid().ToString();
                    dr["MAINTREECODE"] = MainFlowCode;
                    dr["DESCRIPTION"] = ctrlItem.nodeTitle;
                    // The node image is stored as JPEG bytes.
                    byte[] buf = Images.SaveImage(ctrlItem.ncImage, System.Drawing.Imaging.ImageFormat.Jpeg);
                    dr["PICTURE"] = buf;
                    dr["BIZID"] = ctrlItem.nodeBizID;
                    dr["XMLDOC"] = ctrlItem.XmlDoc;
                    dt.Rows.Add(dr);
                }

                //如果是箭头用户控件
                if (control.GetType() == typeof(ucArrowhead))
                {
                    ucArrowhead ctrlItem = (ucArrowhead)control;
                    DataRow dr = dt.NewRow();
                    dr["ID"] = Guid.NewGuid().ToString();
                    dr["MAINTREECODE"] = MainFlowCode;
                    dr["DESCRIPTION"] = "";
                    // Arrows carry no picture, description or business ID; their state travels
                    // only in XmlDoc.
                    dr["PICTURE"] = DBNull.Value;
                    dr["BIZID"] = "";
                    dr["XMLDOC"] = ctrlItem.XmlDoc;
                    dt.Rows.Add(dr);
                }
            }

            string strAsmName2 = "Cyroto.BO.LoginBO.dll";
            string strClassName2 = "SaveFlow";
            objValue = Cyroto.Services.Agent.CallService(strAsmName2, strClassName2, this.MainFlowCode, dt);
            // The reply is parsed as an integer: 1 shows success, any other number shows the
            // failure warning.
            int iResult = int.Parse(objValue.ToString());
            if (iResult == 1)
            {
                FrameManager.ShowInformation("流程设计保存成功。");
            }
            else
            {
                FrameManager.ShowWarning("流程设计保存失败！");
            }
        }

        #endregion

        #region Function methods
        protected override void OnSelectionChanged(object sender, EventArgs e)
        {
            // After the base handling, the grid is pointed at SelectedControl, so picking its
            // nodeBizID row opens the chooser below.
            base.OnSelectionChanged(sender, e);

            //节点和箭头控件显示在属性窗口
            CtrlProperty.SelectedObject = this.SelectedControl;
        }

        private void CtrlProperty_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            //节点业务选择
            System.Drawing.Point p = Cursor.Position;
            // The label is upper-cased before comparing, so the row matches whatever its casing.
            if (e.NewSelection.Label.ToUpper() == "NODEBIZID")
            {
                // The chooser keeps this ucNode reference and writes the chosen ID straight into
                // it.
                ucNode ctrlItem = (ucNode)this.SelectedControl;
                BizChooseForm bcf = new BizChooseForm(ctrlItem, p);
                // Show is modeless, so the designer stays usable while the chooser is open.
                bcf.Show();
            }
        }

        private void CtrlProperty_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void TAB_Tools_SelectionChanged(object sender, EventArgs e)
        {

        }
        #endregion
    }

    /// <summary>
    /// Small topmost window listing the business tree. Double-clicking a node whose Selection.Flag
    /// is "1" writes that node's ID into the ucNode given to the constructor and closes the window.
    /// </summary>
    public class BizChooseForm : System.Windows.Forms.Form
    {
        #region 声明需要使用到到的控件
        private BizTreeView bizTreeView1;
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Owned by the designer; this form only sets its nodeBizID.
        /// </summary>
        Arrowhead.ucNode node = null;
        public BizChooseForm(Arrowhead.ucNode node, Point p)
        {
            InitializeComponent();
            this.node = node;
            this.StartPosition = FormStartPosition.Manual;
            // InitializeComponent runs first so Width and Height already reflect the client size.
            // For p = (500,400) and a form 230 wide and 310 tall, Location is (270,90).
            this.Location = new Point(p.X - this.Width, p.Y - this.Height);
        }

        #region Windows 窗体设计器生成的代码

        private void BizChooseForm_Load(object sender, EventArgs e)
        {
            // The tree is filled on Load, after the constructor has placed the window.
            BizTrees.GetBizTree(this.bizTreeView1);
        }

        private void bizTreeView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only left double-clicks count; HitTest gives the node under the pointer, or null
            // over empty space.
            if (e.Button == MouseButtons.Left)
            {
                TreeViewHitTestInfo item = bizTreeView1.HitTest(e.X, e.Y);
                TreeNode tn = item.Node;
                if (tn != null)
                {
                    Selection ms = tn.Tag as Selection;
                    // Nodes with any other Flag leave the window open and the ID unchanged.
                    if (ms.Flag == "1")
                    {
                        node.nodeBizID = ms.ID;
                        this.Close();
                    }
                }
            }
        }
        

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改 
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bizTreeView1 = new Cyroto.Client.BizUI.BizTreeView(this.components);
            this.SuspendLayout();
            // 
            // bizTreeView1
            // 
            this.bizTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bizTreeView1.Location = new System.Drawing.Point(0, 0);
            this.bizTreeView1.Name = "bizTreeView1";
            this.bizTreeView1.Size = new System.Drawing.Size(213, 278);
            this.bizTreeView1.TabIndex = 0;
            this.bizTreeView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.bizTreeView1_MouseDoubleClick);
            // 
            // BizChooseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(213, 278);
            this.Controls.Add(this.bizTreeView1);
            this.Name = "BizChooseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "模型选择窗口";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.BizChooseForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}

/*
 * Implements a visual designer for data-entry cards. On Load it creates a HostControlBase design
 * surface and fills it with CardItem controls, either from the toolbox or by double-clicking a
 * column node in the tree, which binds the new control to "Table.Column". Toolbar and menu
 * commands reach InvokeMessage as tag strings: @SAVE stores each control's writable properties as
 * Master/Detail XML, plus a base64 DataSet of the designed menus and toolbar, in one
 * SYS_SOLCONTENT row, and @OPEN reads that row and rebuilds the surface. Right-click menus on the
 * host's strips design run-time menus and buttons whose Tag holds an Invokes value; CurSelBar and
 * CurSelMnu remember the item that was right-clicked so the add, edit and delete handlers can act
 * on it. The static GetFlowXml and SetFlowXml copy a control's string, int, bool and image
 * properties to XML and back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

using InputBase;

using System.ComponentModel.Design;
using Cyroto.Client.InputItems;
using Cyroto.Common.Encoder;

using Cyroto.Hosting;

using Cyroto.Client.BizUIS.Classes;
using System.Drawing;
using Cyroto.Common.BizCommon;
using System.Reflection.Emit;
using Cyroto.Interfaces;
using Cyroto.LangueHelper.FormularEditor;
using Cyroto.Client.NewBizUIS;



namespace Cyroto.Client.CardInputDesigner {
    public class CardDesigner : InputDesignerBase {

        /// <summary>
        /// Stays null until CardDesigner_Load runs. LoadTree, SetToolBox, SetHostMenu, InitMenuTool
        /// and the serialization methods all use it without a null check, so they only work after
        /// Load.
        /// </summary>
        public HostControlBase ctl_Host;
  
        /// <summary>
        /// Set by Item_Tool_MouseUp when a designed toolbar button is right-clicked. Del_Tool_Click
        /// and Edit_Tool_Click act on it.
        /// </summary>
        protected ToolStripButton CurSelBar;
        /// <summary>
        /// Set by Item_MouseUp when a designed menu item is right-clicked. The Add, Edit and Delete
        /// menu handlers act on it.
        /// </summary>
        protected ToolStripMenuItem CurSelMnu;
        private Panel panel2;
        private Splitter splitter1;




        /// <summary>
        /// Returns the host's primary selected control when it is a CardItem, and null otherwise or
        /// before Load. The formula and modify handlers in Menu_Main_ItemClicked dereference it
        /// directly. They depend on ctl_Host_HostMenuOpening having disabled their menu items
        /// unless the first selected object is a CardItem; any NullReferenceException lands in that
        /// handler's catch.
        /// </summary>
        public CardItem Selected_CardItem {
            get {
                CardItem Item = null;
                if (ctl_Host != null) {
                    if (ctl_Host.PrimarySelectedControl is CardItem) {
                        Item = ctl_Host.PrimarySelectedControl as CardItem;
                    }
                }
                return Item;
            }
        }

        #region 组件设计器生成的代码

        private string Cur_ID = "";
        GroupBox grpCard;
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            // The components container is only disposed on an explicit Dispose call; when called
            // from a finalizer (disposing false) only the base class cleans up.
            if (disposing &&(components != null))   {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grpCard = new System.Windows.Forms.GroupBox();
            this.Panel_Main.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.panel2);
            this.Panel_Main.Controls.Add(this.splitter1);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(579, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grpCard);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(579, 287);
            this.panel2.TabIndex = 2;
            // 
            // grpCard
            // 
            this.grpCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpCard.Location = new System.Drawing.Point(0, 0);
            this.grpCard.Name = "grpCard";
            this.grpCard.Size = new System.Drawing.Size(579, 287);
            this.grpCard.TabIndex = 0;
            this.grpCard.TabStop = false;
            this.grpCard.Text = "用户卡片";
            // 
            // CardDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CardDesigner";
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Only lays out the static panels and subscribes to Load. The design host is built in
        /// CardDesigner_Load, so nothing that touches ctl_Host can run between construction and the
        /// first Load.
        /// </summary>
        public CardDesigner() {
            // 该调用是设计器所必需的。

            InitializeComponent();

            this.Load += new EventHandler(CardDesigner_Load);

        }

        /// <summary>
        /// The host is created first because LoadTree, SetToolBox and SetHostMenu fill its tree,
        /// toolbox and context menu. The click and opening events are then wired, the host is
        /// docked into the group box, and InitMenuTool finally attaches the add-button and add-menu
        /// right-click menus to the host's strips.
        /// </summary>
        protected virtual void CardDesigner_Load(object sender,EventArgs e) {
            ctl_Host = new HostControlBase();
            ctl_Host.Dock = System.Windows.Forms.DockStyle.Fill;
            LoadTree();
            SetToolBox();
            SetHostMenu();
            // Assigned rather than added, so this replaces any handler the host already held for
            // its context-menu clicks.
            ctl_Host.ContextMenuCliked = 
                new ToolStripItemClickedEventHandler(Menu_Main_ItemClicked);
            ctl_Host.HostMenuOpening += 
                new HostMenuOpeningHandler(ctl_Host_HostMenuOpening);
            grpCard.Controls.Add(ctl_Host);
            InitMenuTool();
        }

        /// <summary>
        /// Adds the designer's own nine command buttons. Each button's Tag is the string that
        /// InvokeMessage switches on.
        /// </summary>
        protected override void LoadTool() {
            ToolStripItem Item_New = ToolStrip_Main.Items.Add("新建",
                global::Cyroto.Client.Resources.IcoResource.New);


            ToolStripItem Item_Open = ToolStrip_Main.Items.Add("打开",
                global::Cyroto.Client.Resources.IcoResource.Forlder);


            ToolStripItem Item_Save = ToolStrip_Main.Items.Add("保存",
                global::Cyroto.Client.Resources.IcoResource.save);

            ToolStripItem Item_Save_BeforeInvoke = ToolStrip_Main.Items.Add("保存前响应",
                global::Cyroto.Client.Resources.IcoResource.SaveOut);

            ToolStripItem Item_Save_AfterInvoke = ToolStrip_Main.Items.Add("保存后响应",
                global::Cyroto.Client.Resources.IcoResource.SaveAs);

            ToolStripItem Item_Del_BeforeInvoke = ToolStrip_Main.Items.Add("删除前响应",
                global::Cyroto.Client.Resources.IcoResource.del);

            ToolStripItem Item_Del_AfterInvoke = ToolStrip_Main.Items.Add("删除后响应",
                global::Cyroto.Client.Resources.IcoResource.del);

            ToolStripItem Item_New_BeforeInvoke = ToolStrip_Main.Items.Add("新增前响应",
                global::Cyroto.Client.Resources.IcoResource.NewMore);

            ToolStripItem Item_New_AfterInvoke = ToolStrip_Main.Items.Add("新增后响应",
                global::Cyroto.Client.Resources.IcoResource.NewMore);

            // Each tag must match a case label in InvokeMessage exactly. The delete pair and the
            // new pair share icons, so the tags are the only thing that tells those buttons apart.
            Item_New.Tag = "@NEW";
            Item_Open.Tag = "@OPEN";
            Item_Save.Tag = "@SAVE";
            Item_Save_BeforeInvoke.Tag = "@BEFORESAVE";
            Item_Save_AfterInvoke.Tag = "@AFTERSAVE";
            Item_Del_BeforeInvoke.Tag = "@BEFOREDELETE";
            Item_Del_AfterInvoke.Tag = "@AFTERDELETE";
            Item_New_BeforeInvoke.Tag = "@BEFORENEW";
            Item_New_AfterInvoke.Tag = "@AFTERNEW";

        }

        /// <summary>
        /// Mirrors LoadTool with the same nine tags, split into two top-level menus, so the menu
        /// and the toolbar reach the same InvokeMessage cases.
        /// </summary>
        protected override void LoadMenu() {
            ToolStripMenuItem Item_File =  (ToolStripMenuItem) MenuStrip_Main.Items.Add("文件");
            ToolStripMenuItem Item_Edit = (ToolStripMenuItem)MenuStrip_Main.Items.Add("编辑");

            Item_File.DropDownItems.Add("新建").Tag ="@NEW";
            Item_File.DropDownItems.Add("打开").Tag = "@OPEN";
            Item_File.DropDownItems.Add("保存").Tag = "@SAVE";
            Item_Edit.DropDownItems.Add("保存前响应").Tag = "@BEFORESAVE" ;
            Item_Edit.DropDownItems.Add("保存后响应").Tag = "@AFTERSAVE"; ;
            Item_Edit.DropDownItems.Add("删除前响应").Tag = "@BEFOREDELETE";
            Item_Edit.DropDownItems.Add("删除后响应").Tag = "@AFTERDELETE";
            Item_Edit.DropDownItems.Add("新增前响应").Tag = "@BEFORENEW"; ;
            Item_Edit.DropDownItems.Add("新增后响应").Tag = "@AFTERNEW"; ;
        }

        /// <summary>
        /// Fills the host's column tree with nodes for the "COLUMNS" category, selects the first
        /// node and hooks double-click to create bound CardItems. Any exception is shown with a
        /// fixed code prefix instead of being propagated.
        /// </summary>
        public virtual void LoadTree() {
            try {
                
                Cyroto.Client.BizUIS.BizUIS Trees = new Cyroto.Client.BizUIS.BizUIS();
                Trees.LoadTrees(ctl_Host.treeCol, "COLUMNS", "指标类型");
                // Throws on an empty tree. The double-click subscription below is then skipped, so
                // column nodes cannot add controls.
                ctl_Host.treeCol.SelectedNode = ctl_Host.treeCol.Nodes[0];
                ctl_Host.treeCol.NodeMouseDoubleClick +=
                    new TreeNodeMouseClickEventHandler(tvMain_NodeMouseDoubleClick);

            }
            catch (Exception e) {
                MessageBox.Show("017" + e.Message, "提示", MessageBoxButtons.OK,
                   MessageBoxIcon.Warning);
            }
        }

        public override object InvokeMessage(CyrotoMessage Message) {
            try {
                switch (Message.TypeFlag) {
                    case "@NEW":
                        // Clears the design surface and the designed menus and toolbar. Cur_ID is
                        // left as it was, so a later @SAVE still writes to the last opened record.
                        ClearControl();;
                        break;

                    case "@OPEN":
                        // Set before loading, so a later @SAVE targets this record even if the
                        // content below turns out empty or fails to load.
                        Cur_ID = Message.ID;
                        // Reads the FCONTENT blob of the SYS_SOLCONTENT row whose ID matches. It
                        // is deserialized as the one-row DataTable that @SAVE wrote, with
                        // XML_Control and b_MenuTool columns.
                        byte[] Bytes = DataUtility.GetBinaryData("SYS_SOLCONTENT", "ID", Message.ID,
                            "FCONTENT", 10240);
                        DataTable Tbl = Serialize.DeSerializeFromBytes(Bytes) as DataTable;
                        // An empty table shows a notice and leaves the current design untouched. A
                        // null table, from a failed read or a non-DataTable result, throws here
                        // and ends in the outer catch.
                        if (Tbl.Rows.Count < 1) {
                            MessageEx.InfoMsg("无此数据");
                            return base.InvokeMessage(Message);
                        }
                        string ControlsXML = "";
                        // A missing column or a DBNull value makes the cast fail. The empty catch
                        // then leaves ControlsXML as "", and that is what OpenCardItems receives.
                        try {
                            ControlsXML = (string)Tbl.Rows[0]["XML_Control"];
                        }
                        catch {

                        }
                        // Must run before the b_MenuToolBar assignment. OpenCardItems calls
                        // ClearControl, which empties the designed menus and toolbar, while the
                        // setter only appends to them.
                        OpenCardItems(ControlsXML);
                        b_MenuToolBar = Tbl.Rows[0]["b_MenuTool"] as string;
                        string Menuxml = "";
                        string Toolxml = "";
                        OpenMenuTool(Menuxml);
                        break;

                    case "@SAVE":
                        // The save key is Cur_ID, which is empty unless an @OPEN ran earlier in
                        // this designer.
                        string currentId = Cur_ID;
                        // The check fails when the bound tables include a pair with no relation
                        // row. The user is then asked whether to continue: Yes goes on to save,
                        // and any other answer returns null with nothing written.
                        if (!CheckCardItemRelation()) {
                            if (MessageEx.AskMsg("表之间没有关系，是否继续？") == DialogResult.Yes) {

                            }
                            else {
                                return null;
                            }
                        }
                        // The column names and their order form the layout that @OPEN reads back.
                        // XML_Control holds the control XML and b_MenuTool the base64 menu and
                        // toolbar DataSet.
                        DataTable tbl = new DataTable("t");
                        tbl.Columns.Add("XML_Control");
                        tbl.Columns.Add("b_MenuTool");
                        DataRow DR = tbl.NewRow();
                        DR["XML_Control"] = SerializeControls();
                        DR["b_MenuTool"] = b_MenuToolBar;
                        tbl.Rows.Add(DR);

                        byte[] bytes = Serialize.SerializeToBytes(tbl);

                        // Writes the serialized table into FCONTENT of the SYS_SOLCONTENT row
                        // keyed by currentId.
                        DataUtility.SaveBinaryData("SYS_SOLCONTENT", "ID", currentId,
                            "FCONTENT", bytes, 10240);
                        break;

                    // This case and the five that follow share one pattern. A modal frmInvokes is
                    // shown, and only on OK is its ReturnInvokes stored in the matching
                    // designer-level property; cancelling keeps the previous value.
                    case "@BEFORESAVE":
                        frmInvokes frmBeforeSave = new frmInvokes();
                        frmBeforeSave.ShowDialog();
                        if (frmBeforeSave.DialogResult == DialogResult.OK) {
                            this.BeforeSaveInvoke = frmBeforeSave.ReturnInvokes;
                        }
                        break;

                    case "@AFTERSAVE":
                        frmInvokes frmAfterSave = new frmInvokes();
                        frmAfterSave.ShowDialog();
                        if (frmAfterSave.DialogResult == DialogResult.OK) {
                            this.AfterSaveInvoke = frmAfterSave.ReturnInvokes;
                        }
                        break;

                    case "@BEFOREDELETE":
                        frmInvokes frmBeforeDelete = new frmInvokes();
                        frmBeforeDelete.ShowDialog();
                        if (frmBeforeDelete.DialogResult == DialogResult.OK) {
                            this.BeforeDeleteInvoke = frmBeforeDelete.ReturnInvokes;
                        }
                        break;

                    case "@AFTERDELETE":
                        frmInvokes frmAfterDelete = new frmInvokes();
                        frmAfterDelete.ShowDialog();
                        if (frmAfterDelete.DialogResult == DialogResult.OK) {
                            this.AfterDeleteInvoke = frmAfterDelete.ReturnInvokes;
                        }
                        break;

                    case "@BEFORENEW":
                        frmInvokes frmBeforeNew = new frmInvokes();
                        frmBeforeNew.ShowDialog();
                        if (frmBeforeNew.DialogResult == DialogResult.OK) {
                            this.BeforeNewInvoke = frmBeforeNew.ReturnInvokes;
                        }
                        break;

                    case "@AFTERNEW":
                        frmInvokes frmAfterNew = new frmInvokes();
                        frmAfterNew.ShowDialog();
                        if (frmAfterNew.DialogResult == DialogResult.OK) {
                            this.AfterNewInvoke = frmAfterNew.ReturnInvokes;
                        }
                        break;
                }

                // Reached after every handled case and for tags not listed above, so the base
                // class also sees each message.
                return base.InvokeMessage(Message);

            }
            catch (Exception e) {
                MessageEx.WaringMsg("003" + e.Message);
                return null;
            }
        }

        public virtual void SetToolBox() {
            // The toolbox offers a single entry, CardItem, and assigning the array replaces
            // whatever the host listed before.
            ToolBoxItem cardToolItem = new ToolBoxItem();
            cardToolItem.ControlType = typeof(CardItem);
            cardToolItem.Description = "卡片录入框";
            cardToolItem.ControlIcon = global::Cyroto.Client.Resources.IcoResource.card;
            ToolBoxItem[] toolBoxItems = new ToolBoxItem[] { cardToolItem };
            ctl_Host.ToolBoxItems = toolBoxItems;
        }

        /// <summary>
        /// Builds the extra entries for the host's right-click menu. Their string tags are
        /// dispatched by Menu_Main_ItemClicked. The separators carry no tag, so
        /// SetContextItemEnable leaves them visible and enabled.
        /// </summary>
        public virtual void SetHostMenu() {
            ToolStripSeparator stSpt = new ToolStripSeparator();

            ToolStripMenuItem mnuAuth = new ToolStripMenuItem("控件权限");
            mnuAuth.Tag = "@EditorAuth";

            ToolStripMenuItem mnuCount = new ToolStripMenuItem("计算公式");
            mnuCount.Tag = "@EditorCompute";
            ToolStripMenuItem mnuLinked = new ToolStripMenuItem("感知公式");
            mnuLinked.Tag = "@EditorLinked";

            ToolStripMenuItem mnuVerify = new ToolStripMenuItem("校验公式");
            mnuVerify.Tag = "@EditorVerify";
            ToolStripSeparator stSpt1 = new ToolStripSeparator();


            // Unlike the designer-level save, delete and new hooks, these two store their Invokes
            // on the selected CardItem.
            ToolStripMenuItem mnuBefInvoke = new ToolStripMenuItem("修改前响应");
            mnuBefInvoke.Tag = "@BeforeModify";
            ToolStripMenuItem mnuAftInvoke = new ToolStripMenuItem("修改后响应");
            mnuAftInvoke.Tag = "@AfterModify";
            ctl_Host.MenuItems = new ToolStripItem[] {
              stSpt, mnuAuth , mnuCount, mnuLinked, mnuVerify,
              stSpt1,
              mnuBefInvoke, mnuAftInvoke
            };
        }



        protected virtual void tvMain_NodeMouseDoubleClick(object sender,TreeNodeMouseClickEventArgs e) {
            try {
                Selection item = (Selection)e.Node.Tag;
                if (item.TypeFlag=="@COLUMNS") {
                    Selection Table = (Selection)e.Node.Parent.Tag;
                    string TableName = Table.Code;
                    string ColumnName = item.Code;
                    // Places the new control below the lowest control already on the form, so
                    // repeated double-clicks stack controls downward.
                    Point p = CurrentPoint();
                    CardItem NewItem  = (CardItem)ctl_Host.AddControl(typeof(CardItem), p.X, p.Y);
                    NewItem.BindColumns = TableName + "." + ColumnName;
                    NewItem.Name = TableName + "." + ColumnName;
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg(ex.Message);
            }
        }

 

        /// <summary>
        /// Scans the container's controls and keeps the left edge and bottom of the one whose
        /// bottom is greatest, then adds a 20-pixel gap. Controls with bottoms 40 (left 10) and 90
        /// (left 30) give (30, 110). An empty form gives (0, 20). Only a strictly greater bottom
        /// replaces the point, so among equal bottoms the first control in the collection sets X.
        /// </summary>
        public virtual Point CurrentPoint() {
            Point p = new Point(0,0);
            foreach (Control ctl in ctl_Host.ContainerForm.Controls) {
                if (ctl.Bottom > p.Y) {
                    p.X = ctl.Left;
                    p.Y = ctl.Bottom;
                }
            }
            p.Y = p.Y + 20;
            return p;
        }

        /// <summary>
        /// Runs as the host menu opens. String-tagged items are enabled only when the first
        /// selected object is a CardItem. With no selection array it returns early, and the items
        /// keep whatever state they had last.
        /// </summary>
        protected virtual void ctl_Host_HostMenuOpening(Dictionary<string, ToolStripMenuItem> sender,CancelEventArgs e) {
            object[] Selections = ctl_Host.Selection;
            if (Selections == null)
                return;
            object Selection = Selections[0];

            if (Selection is CardItem) {
                CardItem cardItem = Selection as CardItem;
                SetContextItemEnable(true);
            }
            else {
                SetContextItemEnable(false);
            }
        }

        /// <summary>
        /// Only items whose Tag is a string, like those added in SetHostMenu, are toggled. Items
        /// with a CommandID tag, or with none, keep their state.
        /// </summary>
        protected virtual void SetContextItemEnable(bool b) {
            for (int i = 0; i < ctl_Host.Menu_Main.Items.Count; i++) {
                ToolStripItem item = ctl_Host.Menu_Main.Items[i];
                object o = item.Tag;
                if (o is string) {
                    item.Enabled = b;
                }
            }
        }

        /// <summary>
        /// Host menu items carry one of two tag kinds. A CommandID is forwarded to the host's menu
        /// service as a standard designer command. A string is one of the tags added in SetHostMenu
        /// and is handled in the switch below.
        /// </summary>
        protected virtual void Menu_Main_ItemClicked(object sender,ToolStripItemClickedEventArgs e) {
            object obj  = e.ClickedItem.Tag;
            if (obj is CommandID) {
                CommandID cmdID = (CommandID)e.ClickedItem.Tag;
                ctl_Host.menuService.GlobalInvoke(cmdID);
            }
            else if (obj is string) {
                try {
                    switch ((string)obj) {

                        case "@EditorAuth":
                            // The editor receives the selected CardItem directly. Nothing else is
                            // done here when it closes with OK.
                            frmEditAuthor FrmEditAutho = new frmEditAuthor(this.Selected_CardItem);
                            FrmEditAutho.ShowDialog();
                            if (FrmEditAutho.DialogResult == DialogResult.OK) {

                            }
                            break;

                        case "@EditorCompute":
                            // The table name is BindColumns up to the first '.', so "ORDERS.QTY"
                            // gives "ORDERS" as the dialog's main table. A null result (cancel)
                            // keeps the current formula, but the "" that GetFormula returns after
                            // an exception replaces it. A binding with no '.' makes Substring(0,
                            // -1) throw, which the catch below reports.
                            string computeFormula = GetFormula(this.Selected_CardItem.BindColumns.Substring(0,
                                this.Selected_CardItem.BindColumns.IndexOf(".")));
                            if (computeFormula != null)
                                this.Selected_CardItem.EditorFormular = computeFormula;
                            break;

                        case "@EditorLinked":
                            string linkedFormula = GetFormula(this.Selected_CardItem.BindColumns.Substring(0,
                                this.Selected_CardItem.BindColumns.IndexOf(".")));
                            if (linkedFormula != null)
                                this.Selected_CardItem.RelationFormular = linkedFormula;
                            break;
                        case "@EditorVerify":
                            string verifyFormula = GetFormula(this.Selected_CardItem.BindColumns.Substring(0,
                                this.Selected_CardItem.BindColumns.IndexOf(".")));
                            if (verifyFormula != null)
                                this.Selected_CardItem.EditorVerifyFormular = verifyFormula;
                            break;

                        // Same dialog as the designer-level hooks, but the result goes onto the
                        // selected CardItem.
                        case "@BeforeModify":
                            frmInvokes fri = new frmInvokes();
                            fri.ShowDialog();
                            if (fri.DialogResult == DialogResult.OK) {
                                this.Selected_CardItem.BeforeModifyItemInvokes = fri.ReturnInvokes;
                            }
                            break;

                        case "@AfterModify":
                            frmInvokes fri1 = new frmInvokes();
                            fri1.ShowDialog();
                            if (fri1.DialogResult == DialogResult.OK) {
                                this.Selected_CardItem.AfterModifyItemInvokes = fri1.ReturnInvokes;
                            }
                            break;


                    }
                }
                catch (Exception ex) {
                    MessageEx.WaringMsg("004" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds a button to the run-time toolbar being designed on the host, not to the designer's
        /// own toolbar. The button shows only the chosen image, holds the form's Invokes in Tag,
        /// and gets a right-click handler so it can be edited or removed later. It is reached from
        /// the tool strip's context menu and from AddSelf_Tool_Click.
        /// </summary>
        protected virtual void ctl_Designer_Main_Tool_Click(object sender,EventArgs e) {
            try {
                frmToolBarButtonDesigner fr = new frmToolBarButtonDesigner();
                fr.ShowDialog();
                if (fr.DialogResult == DialogResult.OK) {
                    // Adding a bare string to a ToolStrip's item collection creates a
                    // ToolStripButton, which is what makes this cast hold.
                    ToolStripButton NewButton = (ToolStripButton)ctl_Host.ToolStrip_Main.Items.Add(fr.ReturnDesc);
                    NewButton.Tag = fr.ReturnInvokes;
                    NewButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    NewButton.Image = fr.ResultImg;
                    NewButton.MouseUp += new MouseEventHandler(Item_Tool_MouseUp);
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("005" + ex.Message);
            }
        }

        /// <summary>
        /// Reacts only to the right button. It records the clicked button in CurSelBar, then builds
        /// a fresh context menu whose three entries act on that field.
        /// </summary>
        protected virtual void Item_Tool_MouseUp(object sender,MouseEventArgs e) {
            try {
                if (e.Button == MouseButtons.Right) {
                    this.CurSelBar = (ToolStripButton)sender;
                    ContextMenuStrip ctx = new ContextMenuStrip();
                    // Disposal is posted through BeginInvoke instead of running inside Closed, so
                    // the menu is not torn down while its own event is still on the stack.
                    ctx.Closed += delegate { this.BeginInvoke(new MethodInvoker(ctx.Dispose)); };
                    ToolStripItem AddSelfItem = ctx.Items.Add("添加工具栏按钮");
                    AddSelfItem.Click += new EventHandler(AddSelf_Tool_Click);
                    ToolStripItem EditSelfItem = ctx.Items.Add("修改工具栏按钮");
                    EditSelfItem.Click += new EventHandler(Edit_Tool_Click);
                    ToolStripItem DelSelfItem = ctx.Items.Add("删除工具栏按钮");
                    DelSelfItem.Click += new EventHandler(Del_Tool_Click);
                    ctx.Show(Control.MousePosition);
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("006" + ex.Message);
            }
        }

        /// <summary>
        /// Removes the recorded button from the designed toolbar. With no button recorded it does
        /// nothing. CurSelBar still refers to the removed button afterwards.
        /// </summary>
        protected virtual void Del_Tool_Click(object sender,EventArgs e) {
            try {
                if (this.CurSelBar != null) {
                    ctl_Host.ToolStrip_Main.Items.Remove(CurSelBar);
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("007" + ex.Message);
            }
        }

        protected virtual void Edit_Tool_Click(object sender,EventArgs e) {
            try {
                // A button without a Tag casts to null here. The form is pre-filled with the
                // current caption and Invokes, and on OK the caption, tag and image are all
                // replaced by the form's results.
                Invokes fri = (Invokes)CurSelBar.Tag;
                frmToolBarButtonDesigner fr = new frmToolBarButtonDesigner();
                fr.ReturnDesc = CurSelBar.Text;
                fr.ReturnInvokes = fri;
                fr.ShowDialog();
                if (fr.DialogResult == DialogResult.OK) {
                    CurSelBar.Text = fr.ReturnDesc;
                    CurSelBar.Tag = fr.ReturnInvokes;
                    CurSelBar.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    CurSelBar.Image = fr.ResultImg;
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("008" + ex.Message);
            }
        }

        /// <summary>
        /// A sibling of a toolbar button is simply another button appended to the same strip, so
        /// this reuses the add handler.
        /// </summary>
        protected virtual void AddSelf_Tool_Click(object sender,EventArgs e) {
            try {
                ctl_Designer_Main_Tool_Click(sender, e);
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("009" + ex.Message);
            }
        }



        /// <summary>
        /// Adds a top-level item to the run-time menu being designed on the host. Its Tag holds the
        /// form's Invokes, and the right-click handler allows sub-items to be built beneath it.
        /// </summary>
        protected virtual void ctl_Designer_Main_Click(object sender,EventArgs e) {
            try {
                frmMenuDesign fr = new frmMenuDesign();
                fr.ShowDialog();
                if (fr.DialogResult == DialogResult.OK) {
                    ToolStripMenuItem NewMenu = (ToolStripMenuItem)
                        ctl_Host.MenuStrip_Main.Items.Add(fr.ReturnDesc);
                    NewMenu.Tag = fr.ReturnInvokes;
                    NewMenu.MouseUp += new MouseEventHandler(Item_MouseUp);
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("010" + ex.Message);
            }
        }

        /// <summary>
        /// Menu counterpart of Item_Tool_MouseUp. A right-click records the item in CurSelMnu and
        /// offers add-sibling, add-child, edit and delete.
        /// </summary>
        protected virtual void Item_MouseUp(object sender,MouseEventArgs e) {
            try {
                if (e.Button == MouseButtons.Right) {
                    this.CurSelMnu = (ToolStripMenuItem)sender;
                    ContextMenuStrip ctx = new ContextMenuStrip();
                    ctx.Closed += delegate { this.BeginInvoke(new MethodInvoker(ctx.Dispose)); };
                    ToolStripItem AddSelfItem = ctx.Items.Add("添加同级菜单");
                    AddSelfItem.Click += new EventHandler(AddSelf_Click);
                    ToolStripItem AddSubItem = ctx.Items.Add("添加下级菜单");
                    AddSubItem.Click += new EventHandler(AddSub_Click);
                    ToolStripItem EditSelfItem = ctx.Items.Add("修改菜单");
                    EditSelfItem.Click += new EventHandler(Edit_Click);
                    ToolStripItem DelSelfItem = ctx.Items.Add("删除菜单");
                    DelSelfItem.Click += new EventHandler(Del_Click);
                    ctx.Show(Control.MousePosition);
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("011" + ex.Message);
            }
        }

        /// <summary>
        /// Removes the recorded item from the top-level item collection of the designed menu strip.
        /// </summary>
        protected virtual void Del_Click(object sender,EventArgs e) {
            try {
                if (this.CurSelMnu != null) {
                    ctl_Host.MenuStrip_Main.Items.Remove((ToolStripItem)this.CurSelMnu);
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("012" + ex.Message);
            }
        }

        /// <summary>
        /// Pre-fills the form with the item's caption and Invokes. On OK only the caption and Tag
        /// change, because menu items carry no image.
        /// </summary>
        protected virtual void Edit_Click(object sender,EventArgs e) {
            try {
                Invokes fri = (Invokes)this.CurSelMnu.Tag;
                frmMenuDesign frm = new frmMenuDesign();
                frm.ReturnDesc = CurSelMnu.Text;
                frm.ReturnInvokes = fri;
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK) {
                    CurSelMnu.Text = frm.ReturnDesc;
                    CurSelMnu.Tag = frm.ReturnInvokes;
                }
            }
            catch (Exception ef) {
                MessageEx.WaringMsg("013" + ef.Message);
            }
        }

        /// <summary>
        /// Appends to the recorded item's drop-down. A caption of "-" adds a separator instead of
        /// an item, and separators get no Tag and no right-click handler.
        /// </summary>
        protected virtual void AddSub_Click(object sender,EventArgs e) {
            try {
                frmMenuDesign fr = new frmMenuDesign();
                fr.ShowDialog();
                if (fr.DialogResult == DialogResult.OK) {
                    if (fr.ReturnDesc == "-") {
                        this.CurSelMnu.DropDownItems.Add(new ToolStripSeparator());
                        return;
                    }
                    ToolStripMenuItem NewMenu = this.CurSelMnu.DropDownItems.Add(fr.ReturnDesc) as ToolStripMenuItem;
                    NewMenu.Tag = fr.ReturnInvokes;
                    NewMenu.MouseUp += new MouseEventHandler(Item_MouseUp);
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("014" + ex.Message);
            }
        }

        /// <summary>
        /// An item without an OwnerItem is top-level, so its sibling is another top-level item
        /// created by ctl_Designer_Main_Click. Otherwise the new entry is appended to the end of
        /// the same parent's drop-down, not inserted next to the clicked item, and "-" again yields
        /// a separator.
        /// </summary>
        protected virtual void AddSelf_Click(object sender,EventArgs e) {
            try {
                if (this.CurSelMnu.OwnerItem == null) {
                    ctl_Designer_Main_Click(sender, e);
                    return;
                }
                frmMenuDesign fr = new frmMenuDesign();
                fr.ShowDialog();
                if (fr.DialogResult == DialogResult.OK) {
                    // Parents built by this designer are always ToolStripMenuItems, because
                    // AddSub_Click and DeSerialMenuItem only nest under menu items.
                    ToolStripMenuItem owner = (ToolStripMenuItem)this.CurSelMnu.OwnerItem;
                    if (fr.ReturnDesc == "-") {
                        owner.DropDownItems.Add(new ToolStripSeparator());
                        return;
                    }
                    ToolStripMenuItem NewMenu = (ToolStripMenuItem)owner.DropDownItems.Add(fr.ReturnDesc);
                    NewMenu.Tag = fr.ReturnInvokes;
                    NewMenu.MouseUp += new MouseEventHandler(Item_MouseUp);
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("015" + ex.Message);
            }
        }

        /// <summary>
        /// Opens the formula dialog on tblName, with every table viewable as a tree. It returns the
        /// formula text on OK, null on cancel, and "" after an exception that it has already
        /// reported. Callers only treat null as "leave unchanged".
        /// </summary>
        protected virtual string GetFormula(string tblName) {
            try {
                FoumularDialog Foumular = new FoumularDialog();
                Foumular.MainTableName = tblName;
                Foumular.OnlyOpenedTable = false;
                Foumular.TableCanView = TableCanViewEnum.TreeView;
                if (Foumular.ShowDialog() != DialogResult.OK)
                    return null;

                return Foumular.ReturnValue.ToString();
            }
            catch (Exception e) {
                MessageEx.WaringMsg("016" + e.Message);
                return "";
            }
        }

        /// <summary>
        /// Flattens one menu item and its descendants into tbl, one row per item. SelfID is
        /// ParentID plus the item's index among its siblings padded to two digits. The second
        /// top-level item gets "01", and the third child under it gets "0102". An index of 100 or
        /// more produces three digits. If an exception occurs, the rest of this item's subtree is
        /// skipped and a warning is shown.
        /// </summary>
        protected virtual void SerialMenuItem(DataTable tbl,ToolStripMenuItem Item,string ParentID) {
            try {
                string SelfID = "";
                if (Item.OwnerItem == null) {
                    // Top-level items are indexed within the owning strip's Items; nested items
                    // are indexed within their parent's DropDownItems.
                    SelfID = Item.Owner.Items.IndexOf(Item).ToString();
                    SelfID = ParentID + SelfID.PadLeft(2, '0');
                }
                else {
                    SelfID = ((ToolStripMenuItem)Item.OwnerItem).DropDownItems.IndexOf(Item).ToString();
                    SelfID = ParentID + SelfID.PadLeft(2, '0');
                }
  

                DataRow NewRow = tbl.NewRow();
                NewRow["SelfID"] = SelfID;
                NewRow["ParentID"] = ParentID;
                NewRow["Caption"] = Item.Text;

                // The Invokes is stored as base64 of its binary serialization. Untagged items
                // leave the column null, which DeSerialMenuItem tests with IsNullOrEmpty.
                if (Item.Tag != null) {
                    Invokes tag = (Invokes)Item.Tag;
                    NewRow["Tag"] = Convert.ToBase64String(Serialize.SerializeToBytes(tag));
                }
                tbl.Rows.Add(NewRow);

                foreach (ToolStripItem i in Item.DropDownItems) {
                    if (i is ToolStripMenuItem) {
                        SerialMenuItem(tbl, (ToolStripMenuItem)i, SelfID);
                    }
                    else if (i is ToolStripSeparator) {
                        DataRow SepRow = tbl.NewRow();
                        // Separators become leaf rows with Caption "-" and no Tag, using the same
                        // index-based ID scheme, so they return in the same position.
                        SepRow["SelfID"] = SelfID + Item.DropDownItems.IndexOf(i).ToString().PadLeft(2, '0');
                        SepRow["ParentID"] = SelfID;
                        SepRow["Caption"] = "-";
                        tbl.Rows.Add(SepRow);
                    }
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("001" + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds one level of the menu from rows whose ParentID matches, sorted by SelfID, and
        /// recurses with each new item's SelfID. The fixed two-digit segments keep the string sort
        /// in original order: "0102" sorts before "0110". An empty ParentID or a null ParentItem
        /// puts the rows on the designed menu strip as top-level items; otherwise they go into
        /// ParentItem's drop-down.
        /// </summary>
        protected virtual void DeSerialMenuItem(DataTable tbl, string ParentID, ToolStripMenuItem ParentItem) {
            try {
                // The parent ID comes from SelfID values this class generated, which contain only
                // digits.
                DataRow[] drs = tbl.Select("ParentID='" + ParentID + "'", "SelfID");
                if (string.IsNullOrEmpty(ParentID) || ParentItem == null) {
                    foreach (DataRow dr in drs) {
                        string SelfID = Convert.ToString(dr["SelfID"]);
                        ToolStripMenuItem Item = (ToolStripMenuItem)ctl_Host.MenuStrip_Main.Items.Add(
                            Convert.ToString(dr["Caption"]));
                        Item.MouseUp += new MouseEventHandler(Item_MouseUp);
                 
                        // Restores the Invokes only when the base64 text is present, so untagged
                        // items keep a null Tag.
                        if (!string.IsNullOrEmpty(Convert.ToString(dr["Tag"]))) {
                            Item.Tag = (Invokes)Serialize.DeSerializeFromBytes(Convert.FromBase64String(Convert.ToString(dr["Tag"])));
                        }


                        DeSerialMenuItem(tbl, SelfID, Item);
                    }

                }
                else {
                    foreach (DataRow dr in drs) {
                        // Separator rows are recreated as separators and not recursed into, since
                        // SerialMenuItem never gives them children.
                        if (Convert.ToString(dr["Caption"]) == "-") {
                            ParentItem.DropDownItems.Add(new ToolStripSeparator());
                            continue;
                        }
                        string SelfID = Convert.ToString(dr["SelfID"]);
                        ToolStripMenuItem Item = (ToolStripMenuItem)ParentItem.DropDownItems.Add(
                            Convert.ToString(dr["Caption"]));
                        Item.MouseUp += new MouseEventHandler(Item_MouseUp);
                        if (!string.IsNullOrEmpty(Convert.ToString(dr["Tag"]))) {
                            Item.Tag = (Invokes)Serialize.DeSerializeFromBytes(Convert.FromBase64String(Convert.ToString(dr["Tag"])));
                        }
                 
                        DeSerialMenuItem(tbl, SelfID, Item);
                    }
                }
            }
            catch (Exception ex) {
                MessageEx.WaringMsg("002" + ex.Message);
            }
        }

        /// <summary>
        /// 平台管理菜单与工具条XML
        /// </summary>
        public virtual string b_MenuToolBar {
            // Builds the value afresh on each read from the current designed strips. The "Menu"
            // table is filled by SerialMenuItem from an empty root ID. The "Tool" table holds each
            // button's caption, its image and Invokes as base64 binary serializations. The whole
            // DataSet is then serialized and returned as one base64 string.
            get {
                DataSet ds = new DataSet("MenuTool");
                //序列化菜单
                DataTable tblMenu = new DataTable("Menu");
                tblMenu.Columns.Add("SelfID");
                tblMenu.Columns.Add("ParentID");
                tblMenu.Columns.Add("Caption");
                tblMenu.Columns.Add("Tag");

                // The foreach casts each top-level entry to ToolStripMenuItem.
                foreach (ToolStripMenuItem Item in ctl_Host.MenuStrip_Main.Items) {
                    SerialMenuItem(tblMenu, Item, "");
                }

                ds.Tables.Add(tblMenu);

                DataTable tblTool = new DataTable("Tool");
                tblTool.Columns.Add("Caption");
                tblTool.Columns.Add("Image");
                tblTool.Columns.Add("Tag");

                // The foreach casts each toolbar entry to ToolStripButton, and each Tag is stored
                // as an Invokes.
                foreach (ToolStripButton Item in ctl_Host.ToolStrip_Main.Items) {
                    DataRow NewRow = tblTool.NewRow();
                    NewRow["Caption"] = Item.Text;
                    NewRow["Image"] = Convert.ToBase64String(Serialize.SerializeToBytes(Item.Image));
                    Invokes tag = (Invokes)Item.Tag;
                    NewRow["Tag"] = Convert.ToBase64String(Serialize.SerializeToBytes(tag));
                    tblTool.Rows.Add(NewRow);
                }

                ds.Tables.Add(tblTool);

                byte[] bytes = Serialize.SerializeToBytes(ds);
                return Convert.ToBase64String(bytes);
            }
            // Decodes the string produced by the getter. It rebuilds the menu tree from the empty
            // root, then appends one image-only button per Tool row with the caption as tooltip
            // and a right-click handler. Nothing is cleared first, so callers must empty the
            // strips beforehand, as @OPEN does through OpenCardItems.
            set {
                byte[] Temp = Convert.FromBase64String(value);
                DataSet ds = Serialize.DeSerializeFromBytes(Temp) as DataSet;

                DeSerialMenuItem(ds.Tables["Menu"], "", null);

                foreach (DataRow dr in ds.Tables["Tool"].Rows) {
                    Image Temp1 = Serialize.DeSerializeFromBytes(Convert.FromBase64String(
                        dr["Image"].ToString())) as Image;
                    ToolStripButton Item = ctl_Host.ToolStrip_Main.Items.Add(
                        dr["Caption"].ToString(), Temp1) as ToolStripButton;
                    Item.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    Item.ToolTipText = dr["Caption"].ToString();
                    Item.MouseUp += new MouseEventHandler(Item_Tool_MouseUp);
                    if (!string.IsNullOrEmpty(Convert.ToString(dr["Tag"]))) {
                        Item.Tag = (Invokes)Serialize.DeSerializeFromBytes(Convert.FromBase64String(Convert.ToString(dr["Tag"])));
                    }
                }
            }
        }

        /// <summary>
        /// Gives the designed toolbar and menu strip each a right-click menu with a single add
        /// entry. These are the entry points for building run-time buttons and menus. Any exception
        /// here is swallowed without a message.
        /// </summary>
        public virtual void InitMenuTool() {
            try {
                ctl_Host.ToolStrip_Main.ContextMenuStrip = new ContextMenuStrip();
                ctl_Host.ToolStrip_Main.ContextMenuStrip.Items.Add(
                    "添加按钮").Click += new EventHandler(ctl_Designer_Main_Tool_Click);

                ctl_Host.MenuStrip_Main.ContextMenuStrip = new ContextMenuStrip();
                ctl_Host.MenuStrip_Main.ContextMenuStrip.Items.Add(
                        "添加菜单").Click += new EventHandler(ctl_Designer_Main_Click);
            }
            catch { }
        }

        /// <summary>
        /// Resets the host's designed controls together with the designed menu strip and toolbar,
        /// showing a warning if any step throws.
        /// </summary>
        public virtual void ClearControl() {
            try {
                ctl_Host.ClearControl();
                ctl_Host.MenuStrip_Main.Items.Clear();
                ctl_Host.ToolStrip_Main.Items.Clear();
            }
            catch (Exception e) {
                MessageEx.WaringMsg(e.Message);
            }
        }

        /// <summary>
        /// Reads the XML written by SerializeControls. The Master table has one row per control
        /// (ID, DLL, CLASS) and the Detail table one row per saved property (ID, PNAME, PVALUE).
        /// For each Master row it resolves the type through Cyroto.Services.Agent, adds an instance
        /// to the host, and assigns every writable property that has a matching Detail row. An
        /// exception stops the loop; controls already added stay on the surface and a warning is
        /// shown.
        /// </summary>
        public virtual void OpenCardItems(string XML) {
            try {
                ClearControl();
                // Clears the host's design container directly, on top of ClearControl, before
                // controls are added.
                ctl_Host.DesignContainer.Controls.Clear();
                DataSet ds = DataSetCoder.DeSerializeDataSetFromXml(XML);
                string ID;
                string DLL;
                string ClassName;
                Type Temp;
                Control NewControl;
                PropertyInfo[] propertys;
                foreach (DataRow dr in ds.Tables["Master"].Rows) {
                    ID = dr["ID"].ToString();
                    DLL = dr["DLL"].ToString();
                    ClassName = dr["CLASS"].ToString();
                    Temp = Cyroto.Services.Agent.GetType(DLL, ClassName);
                    NewControl = ctl_Host.AddControl(Temp);
                    propertys = Temp.GetProperties();

                    for (int i = 0; i < propertys.Length; i++) {
                        if (!propertys[i].CanWrite || !propertys[i].GetType().IsSerializable) {
                            continue;
                        }
                        string PropertyName = propertys[i].Name;
                        // Detail rows are linked to their control by the GUID that
                        // SerializeControls generated for it. Only the first matching row is used.
                        DataRow[] DetailRow 
                            = ds.Tables["Detail"].Select("PNAME = '" + PropertyName
                            + "' and ID='" + ID + "' ");

                        if (DetailRow.Length > 0) {
                            object obj = DetailRow[0]["PVALUE"];
                            byte[] Temp1 = Convert.FromBase64String(obj.ToString());
                            obj = Serialize.DeSerializeFromBytes(Temp1);
                            // Properties whose name contains "parent" in any case, such as Parent,
                            // are skipped so that restoring values does not move the control out
                            // of the host. Null values are skipped as well.
                            if (PropertyName.ToLower().IndexOf("parent") != -1)
                                continue;
                            if (obj == null)
                                continue;
                            propertys[i].SetValue(NewControl, obj, null);
                        }
                    }
                }
            }
            catch (Exception e) {
                MessageEx.WaringMsg(e.Message);
            }
        }

        public virtual void OpenMenuTool(string XML) {

        }

        #region 序列化
        /// <summary>
        /// Requires every pair of bound tables to have a SYS_TBLRELAION row in either direction. It
        /// takes the first name, queries it against each other remaining name, removes it and
        /// repeats, so each unordered pair is queried once. For A, B and C the queries are A-B,
        /// A-C, then B-C. The first missing pair returns false. No tables, or a single table,
        /// returns true.
        /// </summary>
        protected virtual bool CheckCardItemRelation() {
            List<string> TableNames = GetContainsTableName();
            if (TableNames.Count < 1)
                return true;
            string IFStr;
            DataSet IFDs;
            while (TableNames.Count > 0) {
                string fTableName = TableNames[0];
                foreach (string sTableName in TableNames) {
                    if (fTableName == sTableName)
                        continue;
                    // Single quotes are doubled so a table name containing an apostrophe still
                    // forms a valid SQL string literal.
                    string fName = fTableName.Replace("'", "''");
                    string sName = sTableName.Replace("'", "''");
                    IFStr = "Select * from SYS_TBLRELAION where (FirstTbl='" + fName + "' and SecondTbl='"
                        + sName + "') or (FirstTbl='" + sName + "' and SecondTbl='" + fName + "') ";
                    IFDs = SQL.GetDataSet(IFStr);
                    if (IFDs == null || IFDs.Tables.Count < 1 || IFDs.Tables[0].Rows.Count < 1)
                        return false;
                }
                TableNames.Remove(fTableName);
            }
            return true;
        }

        /// <summary>
        /// Collects the distinct table prefixes of CardItem bindings on the design form in
        /// first-seen order. Items whose binding is empty or has no '.' are left out.
        /// </summary>
        public virtual List<string> GetContainsTableName() {
            List<string> TableNames = new List<string>();
            foreach (Control ctl in ctl_Host.ContainerForm.Controls) {
                if (ctl is CardItem) {
                    CardItem NewItem = (CardItem)ctl;
                    if (string.IsNullOrEmpty(NewItem.BindColumns) || NewItem.BindColumns.IndexOf(".") < 0)
                        continue;
                    string TableName = NewItem.BindColumns.Substring(0, NewItem.BindColumns.IndexOf("."));
                    if (!TableNames.Contains(TableName)) {
                        TableNames.Add(TableName);
                    }
                }
            }
            return TableNames;
        }

        /// <summary>
        /// Each control on the design form gets a new GUID. A Master row records its assembly file
        /// name and full type name, and a Detail row records each writable property whose declared
        /// type is serializable and whose value is not null, as base64 of its binary serialization.
        /// The GUIDs change on every save and only link the two tables within one document.
        /// </summary>
        public virtual string SerializeControls() {
            DataSet ds = new DataSet();
            DataTable DetailTable = new DataTable("Detail");
            DetailTable.Columns.Add("ID");
            DetailTable.Columns.Add("PNAME");
            DetailTable.Columns.Add("PTYPE");
            DetailTable.Columns.Add("PVALUE");
            DataTable MasterTable = new DataTable("Master");
            MasterTable.Columns.Add("ID");
            MasterTable.Columns.Add("DLL");
            MasterTable.Columns.Add("CLASS");
            ds.Tables.Add(DetailTable);
            ds.Tables.Add(MasterTable);
            Type Temp;
            PropertyInfo[] pis;
            string ID;
            foreach (Control TempControl in ctl_Host.ContainerForm.Controls) {
                Temp = TempControl.GetType();
                pis = Temp.GetProperties();
                ID = Guid.NewGuid().ToString();
                DataRow Temp1 = MasterTable.NewRow();
                string DLL = TempControl.GetType().Assembly.CodeBase;
                if (DLL.IndexOf("/") > -1) {
                    while (DLL.IndexOf("/") > -1) {
                        DLL = DLL.Substring(DLL.IndexOf("/") + 1);
                    }
                }
                else if (DLL.IndexOf("\\") > -1) {
                    while (DLL.IndexOf("\\") > -1) {
                        DLL = DLL.Substring(DLL.IndexOf("\\") + 1);
                    }
                }
                Temp1["ID"] = ID;
                Temp1["DLL"] = DLL;
                // DataTable column lookup ignores case when no two columns differ only by case, so
                // "Class" reaches the "CLASS" column that OpenCardItems reads.
                Temp1["Class"] = TempControl.GetType().FullName;
                MasterTable.Rows.Add(Temp1);
                for (int i = 0; i < pis.Length; i++) {
                    // Read-only properties and those whose declared type is not marked
                    // serializable are left out, since OpenCardItems could not restore them.
                    if (!pis[i].CanWrite
                        || !pis[i].PropertyType.IsSerializable) {
                        continue;
                    }

                    object obj = pis[i].GetValue(TempControl, null);
                    if (obj == null) {
                        continue;
                    }

                    DataRow NewRow = DetailTable.NewRow();
                    NewRow["ID"] = ID;
                    NewRow["PNAME"] = pis[i].Name;
                    NewRow["PTYPE"] = pis[i].PropertyType.FullName;
                    byte[] Bytes = Serialize.SerializeToBytes(obj);
                    string Res1 = Convert.ToBase64String(Bytes);
                    NewRow["PVALUE"] = Res1;
                    DetailTable.Rows.Add(NewRow);
                }
            }

            ds.AcceptChanges();
            return DataSetCoder.SerializeDataSetToXml(ds);
        }

        public virtual string SerializeMenuTool() {
            return "";
        }
        #endregion

        /// <summary>
        /// Adds nothing to the base class's closing check.
        /// </summary>
        public override bool VerifyClosing() {
            return base.VerifyClosing();
        }

        #region 工作流代码


        /// <summary>
        /// 得到控件间连线表达式
        /// </summary>
        /// <returns></returns>
        public static string GetFlowXml(Control c) {
            // Captures a control's public string, int, bool and Image properties into one
            // PNAME/PTYPE/PVALUE table and returns it as XML. Simple values are stored with
            // ToString, so a bool is written as "True" or "False". Images are stored as base64
            // JPEG. A property is written only if its value is not null and it has a public
            // setter.
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("PNAME", typeof(String)));
            dt.Columns.Add(new DataColumn("PTYPE", typeof(String)));
            dt.Columns.Add(new DataColumn("PVALUE", typeof(String)));
            ds.Tables.Add(dt);

            //获取控件属性
            Type Temp = c.GetType();
            PropertyInfo[] propertys = Temp.GetProperties();

            for (int i = 0; i < propertys.Length; i++) {
                bool hasAdd = false;
                bool hasValue = false;
                if (propertys[i].PropertyType == typeof(String)) {
                    hasAdd = true;
                }
                if (propertys[i].PropertyType == typeof(Int32)) {
                    hasAdd = true;
                }
                if (propertys[i].PropertyType == typeof(Image)) {
                    hasAdd = true;
                }
                if (propertys[i].PropertyType == typeof(bool)) {
                    hasAdd = true;
                }

                if (!hasAdd)
                    continue;

                string PName = propertys[i].Name;
                string PType = propertys[i].PropertyType.FullName;
                string PValue = "";

                if (propertys[i].PropertyType == typeof(String)
                    || propertys[i].PropertyType == typeof(Int32)
                    || propertys[i].PropertyType == typeof(bool)) {

                    object obj = propertys[i].GetValue(c, null);
                    if (obj != null) {
                        PValue = obj.ToString();
                        hasValue = true;
                    }
                }

                if (propertys[i].PropertyType == typeof(Image)) {
                    object obj = propertys[i].GetValue(c, null);
                    if (obj != null) {
                        Bitmap ThisImage = (Bitmap)obj;
                        // The source image is drawn onto a new bitmap of the same size, and that
                        // copy is encoded as JPEG. Both the copy and its Graphics are disposed by
                        // the using blocks.
                        using (Bitmap RePhoto = new Bitmap(ThisImage.Width, ThisImage.Height))
                        using (Graphics rectGr = Graphics.FromImage(RePhoto)) {
                            rectGr.DrawImage(ThisImage, 0, 0, ThisImage.Width, ThisImage.Height);
                            byte[] ImageBytes = Images.SaveImage(RePhoto, System.Drawing.Imaging.ImageFormat.Jpeg);
                            PValue = Convert.ToBase64String(ImageBytes);
                        }
                        hasValue = true;
                    }
                }

                if (!hasValue)
                    continue;

                // GetSetMethod without arguments returns only a public setter. Read-only
                // properties and those with a non-public setter are skipped, so SetFlowXml can
                // assign every row written here.
                MethodInfo method = propertys[i].GetSetMethod();
                if (method == null)
                    continue;

                DataRow NewRow = dt.NewRow();
                NewRow["PNAME"] = PName;
                NewRow["PTYPE"] = PType;
                NewRow["PVALUE"] = PValue;
                dt.Rows.Add(NewRow);
            }

            ds.AcceptChanges();
            //设置FlowXml
            return DataSetCoder.SerializeDataSetToXml(ds);
        }

        /// <summary>
        /// Reverses GetFlowXml for the same four property types. Each property looks up its row by
        /// name in the first table. Values are parsed back according to the stored PTYPE:
        /// Int32.Parse for ints, bool.Parse (which accepts "True" and "False") for bools, and the
        /// raw string otherwise. Images are rebuilt from base64 through Images.GetImage. Properties
        /// with no row keep their current values, and a parse failure propagates to the caller.
        /// </summary>
        public static void SetFlowXml(Control c,string Exp) {
            DataSet ds = DataSetCoder.DeSerializeDataSetFromXml(Exp);

            //获取控件属性
            Type Temp = c.GetType();
            PropertyInfo[] propertys = Temp.GetProperties();

            for (int i = 0; i < propertys.Length; i++) {
                bool hasAdd = false;
                if (propertys[i].PropertyType == typeof(String)) {
                    hasAdd = true;
                }
                if (propertys[i].PropertyType == typeof(Int32)) {
                    hasAdd = true;
                }
                if (propertys[i].PropertyType == typeof(Image)) {
                    hasAdd = true;
                }
                if (propertys[i].PropertyType == typeof(bool)) {
                    hasAdd = true;
                }

                if (!hasAdd)
                    continue;

                string PName = propertys[i].Name;
                string PType = propertys[i].PropertyType.FullName;
                if (propertys[i].PropertyType == typeof(String)
                   || propertys[i].PropertyType == typeof(Int32)
                   || propertys[i].PropertyType == typeof(bool)) {

                    // Looks up the first row whose PNAME equals the property name. Names come from
                    // reflection, so they are plain identifiers.
                    DataRow[] Rows = ds.Tables[0].Select("PNAME = '" + PName + "'");
                    if (Rows.Length > 0) {
                        string PValue = Rows[0]["PVALUE"].ToString();
                        string PTYPE = Rows[0]["PTYPE"].ToString();

                        MethodInfo method = propertys[i].GetSetMethod();
                        if (method != null) {
                            object o = (object)PValue;
                            // PTYPE selects the conversion, so a row written for an int property
                            // is parsed back into an Int32 before SetValue.
                            if (PTYPE == typeof(Int32).FullName) {
                                o = Int32.Parse(PValue);
                            }
                            if (PTYPE == typeof(bool).FullName) {
                                o = bool.Parse(PValue);
                            }
                            propertys[i].SetValue(c, o, null);
                        }
                    }
                }

                // Image rows are applied only when the property has a public setter, matching the
                // setter check GetFlowXml made when writing them.
                if (propertys[i].PropertyType == typeof(Image)) {
                    DataRow[] Rows = ds.Tables[0].Select("PNAME = '" + PName + "'");
                    if (Rows.Length > 0) {
                        string PValue = Rows[0]["PVALUE"].ToString();
                        byte[] ImageBytes = Convert.FromBase64String(PValue);
                        if (ImageBytes == null)
                            return;
                        Image image = Images.GetImage(ImageBytes);
                        MethodInfo method = propertys[i].GetSetMethod();
                        if (method != null) {
                            propertys[i].SetValue(c, image, null);
                        }
                    }
                }
            }
        }
        #endregion
    }

}

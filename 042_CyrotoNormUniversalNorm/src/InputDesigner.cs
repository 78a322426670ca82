/*
 * Runs the form designer. It has three parts: a folder-and-form tree backed by SYS_NORM_INPUTTYPE
 * and SYS_NORM_INPUT, a palette of field types read from SYS_NORM_NORMTYPES, and a spreadsheet
 * (InputControl.Cell) that stores each field as a serialised tag. Double-clicking a form calls
 * LoadInputView, which fills NormTables, AllNormTables, HereViewType and the field submenus.
 * Dropping a palette node onto the sheet creates an @NORMCOLUMN tag. Save writes the sheet bytes
 * first, then SYS_NORM_COLUMNS, then SYS_NORM_COLREFS. Toolbar and tree tags arrive through
 * InvokeMessage and sheet menu tags through InputControl_BeforeExcute, while Dirty tracks unsaved
 * sheet edits.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using FarPoint.Win.Spread;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Bases.ClassBases;
using System.Data;
using Cyroto.Common.Encoder;
using Cyroto.Bases;
using System.Threading;
using Cyroto.Interfaces;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Projects.RailwayCell;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.NewBizUIS;
using IClient = Cyroto.Client.DACClient;
using Cyroto.Client.BizUI;


namespace Cyroto.Norm.UniversalNorm
{
    public class InputDesigner : ControlStandard, INorm
    {
        protected System.Windows.Forms.Panel Panel_MiddleDesigner;
        protected System.Windows.Forms.Panel Panel_LeftNormType;
        protected System.Windows.Forms.Panel panel_InputTree;
        private System.Windows.Forms.TreeView treeView_Input;
        private System.Windows.Forms.Splitter splitter1;
        protected System.Windows.Forms.TreeView NavBar_MainNorm;
        private System.Windows.Forms.Panel panel_InputZone;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosts the spreadsheet, its menus and the field submenus. It is created in LoadUI, so
        /// every handler that touches it assumes LoadUI has already run.
        /// </summary>
        private InputDesinerBaseControl InputControl;

        /// <summary>
        /// Fills the colour map, keyed by abstract data type. Code that places a field reads this
        /// map with the indexer, so an abstract type outside these six keys throws
        /// KeyNotFoundException at that point.
        /// </summary>
        public InputDesigner()
        {
            TypeClors.Add("BINARY", Color.LightGray);
            TypeClors.Add("BOOL", Color.LightGreen);
            TypeClors.Add("DATETIME", Color.YellowGreen);
            TypeClors.Add("NUM", Color.Aquamarine);
            TypeClors.Add("STRING", Color.Coral);
            TypeClors.Add("DIC", Color.LightSteelBlue);
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// it's becomes it''s. Null becomes an empty string, so the string concatenations that
        /// build queries never meet null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Order matters here. InitializeComponent must create the panels before they are docked,
        /// NavBar_MainNorm must exist before LoadNormModel fills it, and InputControl must exist
        /// before its Cell events are wired. The form tree is loaded by BizUIS.LoadTrees under the
        /// tree name NORMINPUT, the same name ModifyNode uses when the top node is renamed.
        /// </summary>
        protected override void LoadUI()
        {
            InitializeComponent();
            this.AddDockControl(panel_InputTree, "录入表单", DockStyle.Right, Cyroto.Client.Resources.IcoResource.Tools);
            this.AddDockControl(Panel_MiddleDesigner, "", DockStyle.Fill);
            this.Panel_MiddleDesigner.BringToFront();
            NavBar_MainNorm = new System.Windows.Forms.TreeView();
            NavBar_MainNorm.Dock = DockStyle.Fill;
            this.Panel_LeftNormType.Controls.Add(NavBar_MainNorm);
            // LoadInputView makes the palette visible once a form is on the sheet.
            this.Panel_LeftNormType.Visible = false;
            LoadNormModel();
            // The form tree accepts drops of its own nodes, for reordering and for moving forms
            // between folders (see TreeView_Norm_DragDrop). Label editing renames the row behind
            // the node (see ModifyNode).
            this.treeView_Input.AllowDrop = true;
            this.treeView_Input.ItemDrag += new ItemDragEventHandler(treeView_Input_ItemDrag);
            this.treeView_Input.DragEnter += new DragEventHandler(TreeView_Norm_DragEnter);
            this.treeView_Input.DragDrop += new DragEventHandler(TreeView_Norm_DragDrop);
            BizUIS biz = new BizUIS();
            biz.LoadTrees(treeView_Input, "NORMINPUT");
            this.Panel_LeftNormType.Width = 124;
            InputControl = new InputDesinerBaseControl();
            InputControl.Dock = DockStyle.Fill;
            this.panel_InputZone.Controls.Add(InputControl);
            this.treeView_Input.HideSelection = false;
            this.treeView_Input.LabelEdit = true;
            this.treeView_Input.AfterSelect += new TreeViewEventHandler(TreeView_Norm_AfterSelect);
            this.treeView_Input.AfterLabelEdit += new NodeLabelEditEventHandler(TreeView_Norm_AfterLabelEdit);
            this.treeView_Input.BeforeLabelEdit += new NodeLabelEditEventHandler(TreeView_Norm_BeforeLabelEdit);
            // The sheet accepts drops from the palette; Cell_DragEnter admits only @COL nodes.
            this.InputControl.Cell.Cell.AllowDrop = true;
            this.InputControl.Cell.Cell.DragEnter += new DragEventHandler(Cell_DragEnter);
            this.InputControl.Cell.Cell.DragDrop += new DragEventHandler(Cell_DragDrop);
            // BeforeExcute lets this class refuse or redirect row, column and file actions before
            // the cell control performs them. AfterExcute runs once the control has acted, and
            // DataDirty reports every edit.
            InputControl.Cell.BeforeExcute += new ExcuteAction(Cell_BeforeExcute);
            InputControl.Cell.AfterExcute += new ExcuteAction(Cell_AfterExcute);
            InputControl.Cell.DataDirty += new CellControl.DataDirtyHandler(Cell_DataDirty);
            // Menu items built by InputDesinerBaseControl report their Tag through this event.
            // Setting Handled there keeps the control from running its own handling.
            InputControl.BeforeExcute += new Cyroto.Interfaces.Interfaces.ExcuteAction(InputControl_BeforeExcute);
            InputControl.ContextMenuStrip_Main.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Main_Opening);
            // The palette is a drag source only; its nodes are copied onto the sheet, never moved.
            NavBar_MainNorm.AllowDrop = true;
            NavBar_MainNorm.ItemDrag += new ItemDragEventHandler(NavBar_MainNorm_ItemDrag);
        }

        /// <summary>
        /// Allows only Move. Cell_DragEnter never answers Move, so a node dragged from this tree is
        /// not accepted by the sheet.
        /// </summary>
        void treeView_Input_ItemDrag(object sender, ItemDragEventArgs e)
        {
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        
        void NavBar_MainNorm_ItemDrag(object sender, ItemDragEventArgs e)
        {
            this.DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        /// <summary>
        /// Refreshes the enabled state of the sheet menu every time it opens, based on the tags at
        /// the active position.
        /// </summary>
        void ContextMenuStrip_Main_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetActionEnable();
        }


        /// <summary>
        /// LoadContextMenu attaches this handler to the tree's context menu, so enable states
        /// follow the selected node whenever that menu opens.
        /// </summary>
        void Here_Main_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetTreeMenuEnable();
        }

        protected virtual void SetTreeMenuEnable()
        {
            if (treeView_Input.SelectedNode == null)
            {
                this.SetToolItemEnable("@ADDTYPE", false);
                this.SetToolItemEnable("@ADDTABLE", false);
                this.SetToolItemEnable("@DEL", false);
                this.SetToolItemEnable("@ADVANCEDDEL", false);
                this.SetToolItemEnable("@PROPERTY", false);
                return;
            }
            Selection selection = treeView_Input.SelectedNode.Tag as Selection;
            if (selection.TypeFlag == "@TOPNODE")
            {
                this.SetToolItemEnable("@ADDTYPE", true);
                this.SetToolItemEnable("@ADDTABLE", false);
                this.SetToolItemEnable("@DEL", false);
                this.SetToolItemEnable("@ADVANCEDDEL", false);
                this.SetToolItemEnable("@PROPERTY", false);
            }
            else if (selection.TypeFlag == "@INPUTTYPE")
            {
                this.SetToolItemEnable("@ADDTYPE", true);
                this.SetToolItemEnable("@ADDTABLE", true);
                this.SetToolItemEnable("@DEL", true);
                this.SetToolItemEnable("@ADVANCEDDEL", true);
                this.SetToolItemEnable("@PROPERTY", false);
            }
            else if (selection.TypeFlag == "@INPUT")
            {
                this.SetToolItemEnable("@ADDTYPE", false);
                this.SetToolItemEnable("@ADDTABLE", false);
                this.SetToolItemEnable("@DEL", true);
                this.SetToolItemEnable("@ADVANCEDDEL", true);
                this.SetToolItemEnable("@PROPERTY", true);
            }
        }

        /// <summary>
        /// Chooses the position rule for the current view. The two checks are independent, so a
        /// view other than CELL or GRID changes nothing.
        /// </summary>
        protected virtual void SetActionEnable()
        {
            if (HereViewType == ViewType.CELL)
            {
                SetCellActionEnable();
            }
            if (HereViewType == ViewType.GRID)
            {
                SetGridActionEnable();
            }
        }

        protected virtual void SetCellActionEnable()
        {
            int rowNum = InputControl.Cell.CellActiveSheet.ActiveRowIndex;
            int colNum = InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
            if (!string.IsNullOrEmpty(cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMCOLUMN").Content))
            {
                this.SetToolItemEnable("@ADDREF", true);
                this.SetToolItemEnable("@MARKPROPERTY", true);
                this.SetToolItemEnable("@ADDELMARK", true);
            }
            else
            {
                this.SetToolItemEnable("@ADDREF", false);
                this.SetToolItemEnable("@MARKPROPERTY", false);
                this.SetToolItemEnable("@ADDELMARK", false);
            }
            if (!string.IsNullOrEmpty(cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMREF").Content))
            {
                this.SetToolItemEnable("@DELREF", true);
            }
            else
            {
                this.SetToolItemEnable("@DELREF", false);
            }
        }

        /// <summary>
        /// GRID fields are tagged on the column at row -1, so only the active column matters and
        /// the active row is ignored.
        /// </summary>
        protected virtual void SetGridActionEnable()
        {
            int rowNum = -1;
            int colNum = InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
            if (!string.IsNullOrEmpty(cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMCOLUMN").Content))
            {
                this.SetToolItemEnable("@ADDREF", true);
                this.SetToolItemEnable("@MARKPROPERTY", true);
                this.SetToolItemEnable("@ADDELMARK", true);
            }
            else
            {
                this.SetToolItemEnable("@ADDREF", false);
                this.SetToolItemEnable("@MARKPROPERTY", false);
                this.SetToolItemEnable("@ADDELMARK", false);
            }
            if (!string.IsNullOrEmpty(cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMREF").Content))
            {
                this.SetToolItemEnable("@DELREF", true);
            }
            else
            {
                this.SetToolItemEnable("@DELREF", false);
            }
        }

        /// <summary>
        /// Toggle for highlighting positions that carry references. It has no Tag, so it does not
        /// go through InvokeMessage; its own handlers drive Displays.
        /// </summary>
        ToolStripButton DisplayREFZon;

        /// <summary>
        /// Each button's Tag is a TypeFlag string that InvokeMessage dispatches on. Changing a Tag
        /// here needs the matching branch there.
        /// </summary>
        protected override void LoadTool()
        {
            ToolStripButton item = null;
            DisplayREFZon = new ToolStripButton();
            DisplayREFZon.Text = "显示参照定义";
            DisplayREFZon.ToolTipText = "显示指标项上的参照定义，有参照的位置将以深蓝色显示";
            // A click flips Checked by hand, and CheckedChanged then repaints. Displays reads
            // Checked, so the flip must happen before it runs.
            DisplayREFZon.Click += new EventHandler(DisplayREFZon_Click);
            DisplayREFZon.CheckedChanged += new EventHandler(DisplayREFZon_CheckedChanged);
            DisplayREFZon.Image = Cyroto.Client.Resources.IcoResource.RedCell;
            ToolStrip_Main.Items.Add(DisplayREFZon);
            item = new ToolStripButton();
            item.Text = "保存";
            item.ToolTipText = "保存";
            item.Image = Cyroto.Client.Resources.IcoResource.save;
            item.Tag = "@SAVE";
            ToolStrip_Main.Items.Add(item);
            ToolStrip_Main.Items.Add(new ToolStripSeparator());
            item = new ToolStripButton();
            item.Text = "同步到数据库";
            item.ToolTipText = "同步到数据库";
            item.Image = Cyroto.Client.Resources.IcoResource.Conn;
            item.Tag = "@TODATABASE";
            ToolStrip_Main.Items.Add(item);
            ToolStrip_Main.Items.Add(new ToolStripSeparator());
            item = new ToolStripButton();
            item.Text = "从EXCEL导入";
            item.ToolTipText = "从EXCEL导入";
            item.Image = Cyroto.Client.Resources.IcoResource.cell;
            item.Tag = "@FROMEXCEL";
            ToolStrip_Main.Items.Add(item);
            item = new ToolStripButton();
            item.Text = "从YQUNCELL导入";
            item.ToolTipText = "从YQUNCELL导入";
            item.Image = Cyroto.Client.Resources.IcoResource.Forlder;
            item.Tag = "@FROMYQUNCELL";
            ToolStrip_Main.Items.Add(item);
            ToolStrip_Main.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem item2 = new ToolStripMenuItem("设置所有表单关系");
            item2.Tag = "@ALLRELATIONSET";
            item2.Image = Cyroto.Client.Resources.IcoResource.selectall;
            ToolStrip_Main.Items.Add(item2);
            ToolStrip_Main.Items.Add(new ToolStripSeparator());
            item = new ToolStripButton();
            item.Text = "校验相同表单";
            item.ToolTipText = "校验有多少个相同的表单";
            item.Image = Cyroto.Client.Resources.IcoResource.Conn;
            item.Tag = "@CHECHSAME";
            ToolStrip_Main.Items.Add(item);
            item = new ToolStripButton();
            item.Text = "校验定义一致性";
            item.ToolTipText = "校验定义一致性，速度会稍微慢一些";
            item.Image = Cyroto.Client.Resources.IcoResource.NewOK;
            item.Tag = "@CHECHCORRECT";
            ToolStrip_Main.Items.Add(item);
            item = new ToolStripButton();
            item.Text = "更新缓存";
            item.ToolTipText = "更新缓存到本地";
            item.Image = Cyroto.Client.Resources.IcoResource.dll;
            item.Tag = "@GETCACHE";
            ToolStrip_Main.Items.Add(item);
        }

        /// <summary>
        /// Called after every change of Checked, both on and off. Displays paints the highlights
        /// when checked and restores the saved colours when not.
        /// </summary>
        void DisplayREFZon_CheckedChanged(object sender, EventArgs e)
        {
            Displays();
            
        }
        /// <summary>
        /// Only the click changes the state; the repaint follows through CheckedChanged.
        /// </summary>
        void DisplayREFZon_Click(object sender, EventArgs e)
        {
            DisplayREFZon.Checked = !DisplayREFZon.Checked;
        }

        protected override void LoadContextMenu()
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = "添加表单类型(&A)";
            item.ToolTipText = "添加表单类型";
            item.Tag = "@ADDTYPE";
            ContextMenuStrip_Main.Items.Add(item);
            item = new ToolStripMenuItem();
            item.Text = "添加表单(&A)";
            item.ToolTipText = "添加表单";
            item.Tag = "@ADDTABLE";
            ContextMenuStrip_Main.Items.Add(item);
          
            ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());
            item = new ToolStripMenuItem();
            item.Text = "删除(&D)";
            item.ToolTipText = "可以设计删除选项，可以同步删除后台指标及所有使用该指标的表单";
            item.Tag = "@ADVANCEDDEL";
            ContextMenuStrip_Main.Items.Add(item);
            ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());
            item = new ToolStripMenuItem();
            item.Text = "信息(&P)";
            item.ToolTipText = "显示定义信息";
            item.Tag = "@PROPERTY";
            ContextMenuStrip_Main.Items.Add(item);
            item = new ToolStripMenuItem();
            item.Text = "选项(&P)";
            item.ToolTipText = "定义其他属性";
            item.Tag = "@OTHERPROPERTY";
            ContextMenuStrip_Main.Items.Add(item);
            this.treeView_Input.ContextMenuStrip = ContextMenuStrip_Main;
            ContextMenuStrip_Main.Opening -= Here_Main_Opening;
            ContextMenuStrip_Main.Opening += new System.ComponentModel.CancelEventHandler(Here_Main_Opening);
        }

        protected override void LoadMenu()
        {

            
        }

        /// <summary>
        /// Applies a drag inside the form tree, first to the database and then to the tree. Only
        /// the dragged row is written: DISPORDER receives the target's index plus one, or OFTYPE
        /// receives the new folder's ID. Sibling rows keep their stored order. For example,
        /// dropping a folder on the folder at index 2 stores DISPORDER 3 and inserts the node after
        /// that folder. The node moves only after the update call, so an exception in a query
        /// leaves it where it was; exceptions are swallowed.
        /// </summary>
        void TreeView_Norm_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {


            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
            {
                // Drop coordinates arrive in screen space and are converted to the tree's client
                // space before the hit test.
                Point cp = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode targetNode = ((TreeView)sender).GetNodeAt(cp);
                TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if ((draggedNode == null) || (targetNode == null))
                    return;

                // A drop on empty space or on the node itself does nothing.
                if (draggedNode == targetNode) return;
                Selection target = targetNode.Tag as Selection;
                Selection dragging = draggedNode.Tag as Selection;

                string ID = target.ID;

                try
                {

                    // The target is a folder. A dragged folder is placed right after it; a dragged
                    // form moves into it.
                    if (target.TypeFlag == "@INPUTTYPE")
                    {
                        if (dragging.TypeFlag == "@INPUTTYPE")
                        {
                            string sql = "select * FROM  SYS_NORM_INPUTTYPE WHERE ID = '" + SqlText(dragging.ID) + "'";
                            DataSet dataSet = IClient.GetDataSet(sql);
                            if (dataSet.Tables[0].Rows.Count > 0)
                            {
                                // The target's index plus one is stored, matching the node's new
                                // place after the target.
                                dataSet.Tables[0].Rows[0]["DISPORDER"] = targetNode.Index + 1;
                            }
                            IClient.UpdateRows100(dataSet);
                            draggedNode.Remove();
                            targetNode.Parent.Nodes.Insert(targetNode.Index + 1, draggedNode);
                        }
                        else if (dragging.TypeFlag == "@INPUT")
                        {
                            // A form dropped on its own folder is already in place.
                            if (draggedNode.Parent == targetNode) return;
                            string sql = "select * FROM  SYS_NORM_INPUT WHERE ID = '" + SqlText(dragging.ID) + "'";
                            DataSet dataSet = IClient.GetDataSet(sql);
                            if (dataSet.Tables[0].Rows.Count > 0)
                            {
                                // OFTYPE links the form to its folder; the tree shows the same
                                // link by making the node a child of the target.
                                dataSet.Tables[0].Rows[0]["OFTYPE"] = target.ID;
                            }
                            IClient.UpdateRows100(dataSet);
                            draggedNode.Remove();
                            targetNode.Nodes.Add(draggedNode);

                        }
                    }
                    else if (target.TypeFlag == "@INPUT")
                    {
                        // The target is a form. A dragged folder is placed after the form's
                        // folder. A dragged form either reorders within a shared folder or moves
                        // into the target form's folder.
                        if (dragging.TypeFlag == "@INPUTTYPE")
                        {
                            // A folder dropped on one of its own forms is ignored, because the
                            // folder would be placed relative to itself.
                            if (targetNode.Parent == draggedNode) return;
                            TreeNode pNode = targetNode.Parent;
                            Selection pSelection = pNode.Tag as Selection;
                            string sql = "select * FROM  SYS_NORM_INPUTTYPE WHERE ID = '" + SqlText(dragging.ID) + "'";
                            DataSet dataSet = IClient.GetDataSet(sql);
                            if (dataSet.Tables[0].Rows.Count > 0)
                            {
                                dataSet.Tables[0].Rows[0]["DISPORDER"] = pNode.Index + 1;
                            }
                            IClient.UpdateRows100(dataSet);
                            draggedNode.Remove();
                            // Inserted into the collection that holds the target form's folder,
                            // right after that folder.
                            pNode.Parent.Nodes.Insert(pNode.Index + 1, draggedNode);

                        }
                        else if (dragging.TypeFlag == "@INPUT")
                        {
                            // Same folder: the dragged form is placed right after the target form,
                            // and its DISPORDER is updated to match.
                            if (draggedNode.Parent == targetNode.Parent)
                            {
                                string sql = "select * FROM  SYS_NORM_INPUT WHERE ID = '" + SqlText(dragging.ID) + "'";
                                DataSet dataSet = IClient.GetDataSet(sql);
                                if (dataSet.Tables[0].Rows.Count > 0)
                                {
                                    dataSet.Tables[0].Rows[0]["DISPORDER"] = targetNode.Index + 1;
                                }
                                IClient.UpdateRows100(dataSet);
                                draggedNode.Remove();
                                targetNode.Parent.Nodes.Insert(targetNode.Index + 1, draggedNode);
                            }
                            else
                            {
                                // Different folder: the form takes the target's folder as OFTYPE
                                // and is appended at the end of that folder's children.
                                TreeNode pNode = targetNode.Parent;
                                Selection pSelection = pNode.Tag as Selection;
                                string sql = "select * FROM  SYS_NORM_INPUT WHERE ID = '" + SqlText(dragging.ID) + "'";
                                DataSet dataSet = IClient.GetDataSet(sql);
                                if (dataSet.Tables[0].Rows.Count > 0)
                                {
                                    dataSet.Tables[0].Rows[0]["OFTYPE"] = pSelection.ID;
                                }
                                IClient.UpdateRows100(dataSet);
                                draggedNode.Remove();
                                pNode.Nodes.Add(draggedNode);
                            }
                        }
                    }

                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Offers Move for every drag over the tree; TreeView_Norm_DragDrop decides what a drop
        /// actually does.
        /// </summary>
        void TreeView_Norm_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }


        private void LoadNormModel()
        {
            //载入树型信息
            ImageList model = null;
            // The image list is created only once. Group nodes use image 0 and child nodes use
            // image 1.
            if (this.NavBar_MainNorm.ImageList == null)
            {
                model = new ImageList();
                model.Images.Add(Cyroto.Client.Resources.IcoResource.Forlder);
                model.Images.Add(Cyroto.Client.Resources.IcoResource.Col);
                NavBar_MainNorm.ImageList = model;
            }

            string sql = "select * from SYS_NORM_NORMTYPES ORDER BY DISPORDER";
            DataTable dataTable = IClient.GetDataTable(sql);
            List<string> abstracttype = new List<string>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow dataRow = dataTable.Rows[i];
                string ID = dataRow["ID"].ToString();


                string COLTYPE = dataRow["COLTYPE"].ToString();
                string DISPTYPE = dataRow["DISPTYPE"].ToString();
                string DESCRIPTION = dataRow["DESCRIPTION"].ToString();
                string ABSTRACTTYPE = dataRow["ABSTRACTTYPE"].ToString();
                string ABSDESC = dataRow["ABSDESC"].ToString();
                string DEMOS = dataRow["DEMOS"].ToString();
                // Any later row of an abstract type already seen is skipped, because the inner
                // loop has already added it as a child.
                if (abstracttype.Contains(ABSTRACTTYPE)) continue;
                abstracttype.Add(ABSTRACTTYPE);
                Selection selection1 = new Selection();
                selection1.ID = ID;
                selection1.Text = DESCRIPTION;
                selection1.Description = DESCRIPTION;
                selection1.Value = COLTYPE;
                selection1.Value1 = DISPTYPE;
                selection1.Value2 = ABSTRACTTYPE;
                selection1.Value3 = ABSDESC;
                selection1.Value4 = DEMOS;
                selection1.TypeFlag = "@COLTYPE";
                TreeNode colTypeNode = new TreeNode(DESCRIPTION, 0, 0);
                colTypeNode.Tag = selection1;
                NavBar_MainNorm.Nodes.Add(colTypeNode);
                // Collects every row of this abstract type, including the one just used for the
                // group node.
                DataRow[] dataRows = dataTable.Select("ABSTRACTTYPE = '" + ABSTRACTTYPE + "'");
                for (int k = 0; k < dataRows.Length; k++)
                {
                    dataRow = dataRows[k];
                    ID = dataRow["ID"].ToString();


                    COLTYPE = dataRow["COLTYPE"].ToString();
                    DISPTYPE = dataRow["DISPTYPE"].ToString();
                    DESCRIPTION = dataRow["DESCRIPTION"].ToString();
                    ABSTRACTTYPE = dataRow["ABSTRACTTYPE"].ToString();
                    ABSDESC = dataRow["ABSDESC"].ToString();
                    DEMOS = dataRow["DEMOS"].ToString();



                    selection1 = new Selection();
                    selection1.ID = ID;
                    selection1.Text = DESCRIPTION;
                    selection1.Description = DESCRIPTION;
                    selection1.Value = COLTYPE;
                    selection1.Value1 = DISPTYPE;
                    selection1.Value2 = ABSTRACTTYPE;
                    selection1.Value3 = ABSDESC;
                    selection1.Value4 = DEMOS;
                    selection1.TypeFlag = "@COL";
                    // Cell_DragDrop reads Value1, the DISPTYPE, from these child nodes when one is
                    // dropped on the sheet.
                    TreeNode disPTypeNode = new TreeNode(DESCRIPTION, 1, 1);
                    disPTypeNode.Tag = selection1;
                    colTypeNode.Nodes.Add(disPTypeNode);
                }

            }
            NavBar_MainNorm.ExpandAll();
        }

        /// <summary>
        /// Lays out the middle designer (palette panel, splitter and sheet zone) and the form-tree
        /// panel. The double-click handler that opens forms is wired here, not in LoadUI.
        /// </summary>
        private void InitializeComponent()
        {
            this.Panel_LeftNormType = new System.Windows.Forms.Panel();
            this.Panel_MiddleDesigner = new System.Windows.Forms.Panel();
            this.panel_InputZone = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel_InputTree = new System.Windows.Forms.Panel();
            this.treeView_Input = new System.Windows.Forms.TreeView();
            this.Panel_Main.SuspendLayout();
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
            this.Panel_LeftNormType.Dock = System.Windows.Forms.DockStyle.Left;
            this.Panel_LeftNormType.Location = new System.Drawing.Point(0, 0);
            this.Panel_LeftNormType.Name = "Panel_LeftNormType";
            this.Panel_LeftNormType.Size = new System.Drawing.Size(124, 319);
            this.Panel_LeftNormType.TabIndex = 4;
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
            this.panel_InputZone.Location = new System.Drawing.Point(127, 0);
            this.panel_InputZone.Name = "panel_InputZone";
            this.panel_InputZone.Size = new System.Drawing.Size(246, 319);
            this.panel_InputZone.TabIndex = 6;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(124, 0);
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
            // InputDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "InputDesigner";
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.Panel_MiddleDesigner.ResumeLayout(false);
            this.panel_InputTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#region 指标解析
        

        protected Dictionary<string, string> _SheetTables = new Dictionary<string, string>();
        public Dictionary<string, string> SheetTables
        {
            get { return _SheetTables; }
            set { _SheetTables = value; }
        }

        /// <summary>
        /// For each table name, the fields tagged on the open sheet: Fields keyed by COLNAME and
        /// FieldDescriptions keyed by DESCRIPTION. LoadInputView rebuilds it. The add paths call
        /// Dictionary.Add on both dictionaries, so a repeated COLNAME or DESCRIPTION throws;
        /// dia_OKing checks for that first.
        /// </summary>
        protected Dictionary<string, NormTableStruct> _NormTables = new Dictionary<string, NormTableStruct>();
        public Dictionary<string, NormTableStruct> NormTables
        {
            get { return _NormTables; }
            set { _NormTables = value; }
        }


        /// <summary>
        /// Keys are ABSTRACTTYPE values (see the constructor). Values are the background colours
        /// painted where a field is placed.
        /// </summary>
        Dictionary<string,Color> _TypeClors = new Dictionary<string,Color>();

        /// <summary>
        /// 数据类型的颜色映射
        /// </summary>
        public Dictionary<string, Color> TypeClors
        {
            get { return _TypeClors; }
            set { _TypeClors = value; }
        }

        /// <summary>
        /// Set from the new-table option in AddNormTable. When true, a SYS_NORM_TABLES row is
        /// created for the new form.
        /// </summary>
        protected bool ISNewNorm = true;
        /// <summary>
        /// Set by every sheet edit and field change. The double-click load path and the deletions
        /// of the open form clear it; Save itself does not. VerifyClosing returns its negation.
        /// </summary>
        protected bool Dirty = false;

        /// <summary>
        /// SYS_NORM_INPUT ID of the form on the sheet, empty until a form is opened. It is used to
        /// skip reopening the same form and to blank the sheet when that form is deleted.
        /// </summary>
        protected string ViewID = "";


        /// <summary>
        /// Like NormTables, but also holds the table's fields already defined in the backend.
        /// LoadNormMenu offers the fields found here but not on the sheet as fields that can still
        /// be placed.
        /// </summary>
        protected Dictionary<string, NormTableStruct> _AllNormTables = new Dictionary<string, NormTableStruct>();
        public Dictionary<string, NormTableStruct> AllNormTables
        {
            get { return _AllNormTables; }
            set { _AllNormTables = value; }
        }



        ViewType _HereViewType = ViewType.CELL;

        /// <summary>
        /// 当前视图类型
        /// </summary>
        public ViewType HereViewType
        {
            get { return _HereViewType; }
            set { _HereViewType = value; }
        }

        #endregion
        #region 导航树操作
        void TreeView_Norm_BeforeLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
        }

        /// <summary>
        /// An empty label cancels the edit before anything is written. WinForms also passes null
        /// when the user leaves the text unchanged, which takes the same path.
        /// </summary>
        void TreeView_Norm_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
                return;
            }
            ModifyNode(e);
        }

        void TreeView_Norm_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetToolEnable(e.Node);
        }

        /// <summary>
        /// Only form nodes open a sheet. If there are unsaved edits, Yes saves and then opens (a
        /// failed save keeps the current sheet), No discards and opens, and Cancel keeps the
        /// current sheet. Without unsaved edits, double-clicking the form already open does
        /// nothing. Dirty is reset after each load because LoadInputView can change the CanLevel
        /// item, which marks the sheet dirty.
        /// </summary>
        void treeView_Input_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Selection selection = e.Node.Tag as Selection;
            if (selection.TypeFlag != "@INPUT") return;
            if (Dirty)
            {
                DialogResult dialogResult = Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoCancelAskMessage("数据已经变化，保存吗？");
                if (dialogResult == DialogResult.Yes)
                {
                    if (Save() == -1) return;
                    LoadInputView(selection.ID);
                    Dirty = false;
                }
                if (dialogResult == DialogResult.Cancel) return;
                if (dialogResult == DialogResult.No)
                {
                    LoadInputView(selection.ID);
                    Dirty = false;
                }
            }
            else
            {
                string ID = selection.ID;
                if (ViewID == ID) return;
                LoadInputView(ID);
                Dirty = false;
            }
        }

        protected virtual void SetToolEnable(TreeNode Node)
        {
            if (Node == null || Node.Tag == null) return;
            Selection selection = Node.Tag as Selection;
            if (selection.TypeFlag == "@TOPNODE")
            {
                this.SetToolItemEnable("@ADDNORMTYPE", true, true);
                this.SetToolItemEnable("@ADDNORMTABLE", false, false);
            }
            if (selection.TypeFlag == "@NORMTYPE")
            {
                this.SetToolItemEnable("@ADDNORMTYPE", true, true);
                this.SetToolItemEnable("@ADDNORMTABLE", true, true);
            }
            if (selection.TypeFlag == "@NORMTABLE")
            {
                this.SetToolItemEnable("@ADDNORMTYPE", false, false);
                this.SetToolItemEnable("@ADDNORMTABLE", false, false);
            }
        }

        /// <summary>
        /// Writes a tree rename to the row behind the node. The top node maps to the first
        /// SYS_TREES row named NORMINPUT, a folder to its SYS_NORM_INPUTTYPE row, and a form to its
        /// SYS_NORM_INPUT row. An update count other than 1 is reported as a failure. The three
        /// flag checks are separate ifs, but a node carries only one flag.
        /// </summary>
        void ModifyNode(System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            TreeNode node = e.Node;

            if (node == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再修改节点。");
                return;
            }
            if (node.Tag == null) return;

            Selection selection = node.Tag as Selection;
            string ID = selection.ID;
            if (selection.TypeFlag == "@TOPNODE")
            {

                // The top node is matched by tree name, not by the node's ID, so the first
                // matching SYS_TREES row is renamed.
                DataSet dataSet = IClient.GetDataSet("select ID,DESCRIPTION FROM SYS_TREES WHERE TREENAME  = 'NORMINPUT'");
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    dataSet.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    e.CancelEdit = true;
                    return;
                }
                int rst = IClient.UpdateRows100(dataSet);
                if (rst != 1)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("修改不成功！");
                    e.CancelEdit = true;
                }
            }
            if (selection.TypeFlag == "@INPUTTYPE")
            {

                DataSet dataSet = IClient.GetDataSet("select ID,DESCRIPTION FROM SYS_NORM_INPUTTYPE WHERE ID = '" + SqlText(ID) + "'");
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    dataSet.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    e.CancelEdit = true;
                    return;
                }
                int rst = IClient.UpdateRows100(dataSet);
                if (rst != 1)
                {
                    MessageBoxs.ShowWarningMessage("修改不成功！");
                    e.CancelEdit = true;
                }
            }
            if (selection.TypeFlag == "@INPUT")
            {

                DataSet dataSet = IClient.GetDataSet("select ID,DESCRIPTION,TABLENAME FROM SYS_NORM_INPUT WHERE ID = '" + SqlText(ID) + "'");
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    dataSet.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    e.CancelEdit = true;
                    return;
                }
                int rst = IClient.UpdateRows100(dataSet);
                if (rst != 1)
                {
                    MessageBoxs.ShowWarningMessage("修改不成功！");
                    e.CancelEdit = true;
                }
                else
                {
                    // After a form is renamed, its table's SYS_NORM_TABLES row, found by
                    // TABLENAME, receives the same description.
                    string tablename = dataSet.Tables[0].Rows[0]["TABLENAME"].ToString();
                    // The table is renamed only when no table already has the new description,
                    // which keeps table descriptions distinct.
                    object obj = IClient.ExcuteScalar("select ID FROM SYS_NORM_TABLES WHERE DESCRIPTION = '" + SqlText(e.Label) + "'");
                    if (obj == null)
                    {
                        DataSet dataSet1 = IClient.GetDataSet("select ID,DESCRIPTION FROM SYS_NORM_TABLES WHERE TABLENAME = '" + SqlText(tablename) + "'");
                        if (dataSet1.Tables[0].Rows.Count > 0)
                        {
                            dataSet1.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                            IClient.UpdateRows100(dataSet1);
                        }
                    }
                }
            }
        }
#region 表单类型
        /// <summary>
        /// Creates a folder row with a default caption. Its CODE comes from
        /// BizCommon.GetCodeColNextCode: with an empty parent code under the top node, or with the
        /// selected folder's Code when nested. Forms and other nodes are ignored. On success
        /// RefreshNode reloads the selected node with the new ID; any update count other than 1
        /// shows a warning.
        /// </summary>
        void AddInputType()
        {

            if (treeView_Input.SelectedNode == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (treeView_Input.SelectedNode.Tag == null) return;
            Selection selection = treeView_Input.SelectedNode.Tag as Selection;


            string code = "";
            bool haveCaseNode = false;
            if (selection.TypeFlag == "@TOPNODE")
            {
                code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTTYPE", "CODE", "", ref haveCaseNode);
            }
            else if (selection.TypeFlag == "@INPUTTYPE")
            {
                code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTTYPE", "CODE", selection.Code, ref haveCaseNode);
            }
            else
            {
                return;
            }
            string caption = "新建表单类型";

            // The 1<>1 filter returns no rows but keeps the table's schema, so NewRow gets the
            // right columns. Every insert in this class uses the same pattern.
            DataSet dataSet = IClient.GetDataSet("select ID,CODE,DESCRIPTION FROM SYS_NORM_INPUTTYPE WHERE 1<>1");
            DataRow dataRow = dataSet.Tables[0].NewRow();
            string ID = Guid.NewGuid().ToString();
            dataRow["ID"] = ID;
            dataRow["CODE"] = code;
            dataRow["DESCRIPTION"] = caption;
            dataSet.Tables[0].Rows.Add(dataRow);
            int rst = IClient.UpdateRows100(dataSet);
            if (rst == 1)
            {
                BizCommon.RefreshNode(treeView_Input.SelectedNode, ID);
            }
            else
            {
                MessageBoxs.ShowWarningMessage("添加不成功！");
            }

        }
        #endregion
        #region 表单
        /// <summary>
        /// Creates a form under the folder that encloses the selection. Unsaved edits are offered
        /// for saving first: Cancel or a failed save stops, and No goes on and loses them when the
        /// new form loads.
        /// After the dialog the form row is inserted. With the new-table option a SYS_NORM_TABLES
        /// row follows, and if that insert fails the form row is deleted again. The new form is
        /// then opened.
        /// </summary>
        void AddNormTable()
        {
            if (Dirty)
            {

                DialogResult dialogResult = Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoCancelAskMessage("刚刚编辑的数据已经变化，是否保存？点击“是”保存后继续，点击“否”不保存继续，点击“取消”取消本次操作。");
                if (dialogResult == DialogResult.Yes && Save() == -1) return;
                if (dialogResult == DialogResult.Cancel) return;
            }
            if (treeView_Input.SelectedNode == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点");
                return;
            }

            if (treeView_Input.SelectedNode.Tag == null) return;
            // BizCommon.GetNode is asked for the @INPUTTYPE node related to the selection; that
            // folder's ID becomes the form's OFTYPE.
            TreeNode node = BizCommon.GetNode(treeView_Input.SelectedNode, "@INPUTTYPE");
            Selection selection = node.Tag as Selection;
            string ofType = selection.ID;

            //创建表名辨识号
            string key1;
            // Example: a GUID beginning 9c1e4f2a-7b3d becomes 9C1E4F2A7B3D after upper-casing and
            // dropping dashes. Its first eight characters give BIZ_NRM_9C1E4F2A. The loop repeats
            // until SYS_NORM_TABLES has no table of that name.
            while (true)
            {
                string key = Guid.NewGuid().ToString();
                key = key.ToUpper().Replace("-", "").Replace("_", "").Substring(0, 8);
                key1 = key;
                string TableName = "BIZ_NRM_" + key1;
                string sql = "select ID FROM SYS_NORM_TABLES where TABLENAME = '" + SqlText(TableName) + "'";
                object obj = IClient.ExcuteScalar(sql);
                if (obj == null) break;
            }
            TableDialog dialog = new TableDialog();
            dialog.tableControl1.textBox_TableName.FirstValue = "BIZ_NRM_";
            dialog.tableControl1.textBox_DESCRIPTION.Text = "";
            // The BIZ_NRM_ prefix is read-only in the dialog; only the generated suffix can be
            // edited.
            dialog.tableControl1.textBox_TableName.FirstReadOnly = true;
            dialog.tableControl1.textBox_TableName.SecondValue = key1;

            dialog.tableControl1.OriginalFirstTblName = dialog.tableControl1.textBox_TableName.FirstValue;
            dialog.tableControl1.OriginalSecondTblName = dialog.tableControl1.textBox_TableName.SecondValue;
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            DataSet dataSet = IClient.GetDataSet("select ID,CODE,DESCRIPTION,TABLENAME,OFTYPE,DEMOS,VIEWTYPE FROM SYS_NORM_INPUT WHERE 1<>1");
            bool haveCaseNode = false;
            // CODE is the next code of SYS_NORM_INPUT with no parent; it is independent of the
            // folder.
            string code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUT", "CODE", "", ref haveCaseNode);
            DataRow dataRow = dataSet.Tables[0].NewRow();
            string ID = Guid.NewGuid().ToString();
            dataRow["ID"] = ID;
            dataRow["CODE"] = code;
            dataRow["DESCRIPTION"] = dialog.tableControl1.textBox_DESCRIPTION.Text;
            dataRow["TABLENAME"] = dialog.tableControl1.textBox_TableName.Text;
            dataRow["OFTYPE"] = ofType;
            dataRow["DEMOS"] = dialog.tableControl1.textBox_DEMOS.Text;
            // Whatever item the combo shows is stored as text. LoadInputView later parses that
            // text as a ViewType name.
            dataRow["VIEWTYPE"] = dialog.tableControl1.comboBox_ViewType.SelectedItem.ToString();
            dataSet.Tables[0].Rows.Add(dataRow);
            int rst = IClient.UpdateRows100(dataSet);

            if (rst == 1)
            {
                // Records the new-or-existing-table choice. Only a new table gets a
                // SYS_NORM_TABLES row here; an existing table is assumed to be registered already.
                ISNewNorm = dialog.tableControl1.radioButton_NewTable.Checked;
                if (ISNewNorm)
                {
                    DataSet dataSet2 = IClient.GetDataSet("select ID,DESCRIPTION,TABLENAME,TABLETYPE,OFTYPE,CANBIZSEE,DEMOS FROM SYS_NORM_TABLES WHERE 1<>1");
                    DataRow dataRow2 = dataSet2.Tables[0].NewRow();
                    string ID2 = Guid.NewGuid().ToString();
                    dataRow2["ID"] = ID2;
                    dataRow2["DESCRIPTION"] = dialog.tableControl1.textBox_DESCRIPTION.Text;
                    dataRow2["TABLENAME"] = dialog.tableControl1.textBox_TableName.Text;
                    dataRow2["TABLETYPE"] = "BIZ";
                    // Every table created in this class gets TABLETYPE BIZ, this fixed OFTYPE and
                    // CANBIZSEE 1.
                    dataRow2["OFTYPE"] = "000001";
                    dataRow2["CANBIZSEE"] = 1;
                    dataRow2["DEMOS"] = dialog.tableControl1.textBox_DEMOS.Text;
                    dataSet2.Tables[0].Rows.Add(dataRow2);
                    int rst2 = IClient.UpdateRows100(dataSet2);
                    if (rst2 == 1)
                    {
                        BizCommon.RefreshNode(treeView_Input.SelectedNode, ID);
                    }
                    else
                    {
                        MessageBoxs.ShowWarningMessage("添加不成功！");
                        // Deleting the form row again leaves no form that points at a table row
                        // which was never written.
                        string sqlDel = "delete from SYS_NORM_INPUT where id = '" + SqlText(ID) + "'";
                        IClient.ExcuteCommand(sqlDel);
                    }
                }
                else
                {
                    BizCommon.RefreshNode(treeView_Input.SelectedNode, ID);
                }
                // Opens the new form. No sheet bytes are stored yet, so LoadInputView takes its
                // blank-sheet path.
                LoadInputView(ID);
                
            }
            else
            {
                MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }
        #endregion
#endregion
#region 表单级维护

        protected virtual void InitInput()
        {
        }


        protected void LoadInputView(string ID)
        {

            bool haveSheet = DataUtility.HaveBinaryFile("SYS_NORM_INPUT", "FILECONTENT", ID);
            if (haveSheet)
            {
                InputControl.OpenSheet(ID);
                // ViewID and the dictionaries are set before the tag checks, so a sheet missing
                // its tags still counts as the open form.
                ViewID = ID;
                this.Panel_LeftNormType.Visible = true;
                NormTables = NormUtility.GetTableDictionary(InputControl.Cell);
                AllNormTables = NormUtility.GetAllTableDictionary(InputControl.Cell);
                TagerStruct[] tagers = cellUtility.GetSheeTagItems(InputControl.Cell.CellActiveSheet, "@TABLENAME");
                // A stored sheet without @TABLENAME or @VIEWTYPE cannot be designed, and the view
                // and menus stay as they were.
                if (tagers.Length == 0)
                {
                    MessageBoxs.ShowWarningMessage("表单有错误，无法设置");
                    return;
                }
                string TableName = tagers[0].Content;
                tagers = cellUtility.GetSheeTagItems(InputControl.Cell.CellActiveSheet, "@VIEWTYPE");
                if (tagers.Length == 0)
                {
                    MessageBoxs.ShowWarningMessage("表单有错误，无法设置");
                    return;
                }
                string Vew = tagers[0].Content;
                // Enum.Parse throws for text that is not a ViewType name, for example a blank
                // VIEWTYPE.
                HereViewType = (ViewType)Enum.Parse(typeof(ViewType), Vew);
                LoadNormMenu(TableName);

                if (HereViewType == ViewType.GRID)
                {
                    InputControl.CanLevelMenuItem.Enabled = true;
                    // Removing the handler before adding it keeps exactly one subscription however
                    // many forms are opened. Setting Checked afterwards raises CheckedChanged
                    // whenever the value changes, which rewrites @CANLEVEL and sets Dirty.
                    InputControl.CanLevelMenuItem.CheckedChanged -= new EventHandler(CanLevelMenuItem_CheckedChanged);
                    InputControl.CanLevelMenuItem.CheckedChanged += new EventHandler(CanLevelMenuItem_CheckedChanged);
                    if (!string.IsNullOrEmpty(cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, -1, -1, "@CANLEVEL").Content))
                    {
                        InputControl.CanLevelMenuItem.Checked = true;
                    }
                    else
                    {
                        InputControl.CanLevelMenuItem.Checked = false;
                    }
                }
                else
                {
                    // If an earlier GRID form left the item checked and the handler attached,
                    // unchecking here raises CheckedChanged, which removes @CANLEVEL and marks the
                    // sheet dirty.
                    InputControl.CanLevelMenuItem.Checked = false;
                    InputControl.CanLevelMenuItem.Enabled = false;
                }
            }
            else
            {
                // No stored sheet: a blank one is built from the SYS_NORM_INPUT row. If the row is
                // missing, the form has been deleted and nothing is loaded.
                DataTable dataTable = IClient.GetDataTable("select description,TableName,ViewType from SYS_NORM_INPUT where id = '" + SqlText(ID) + "'");
                if (dataTable.Rows.Count == 0)
                {
                    MessageBoxs.ShowWarningMessage("数据已经删除，无法打开。");
                    return;
                }
                InputControl.Cell.New();
                // A blank CELL form starts with 30 rows and 15 columns. A GRID form is cut to one
                // row below, since GRID fields describe whole columns.
                InputControl.Cell.Cell.ActiveSheet.RowCount = 30;
                InputControl.Cell.Cell.ActiveSheet.ColumnCount = 15;
                InputControl.Cell.CellActiveSheet.SheetName = dataTable.Rows[0]["description"].ToString();
                ViewID = ID;
                string TableName = dataTable.Rows[0]["tableName"].ToString();
                string Vew = dataTable.Rows[0]["ViewType"].ToString();
                cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, -1, -1, "@TABLENAME", TableName);
                cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, -1, -1, "@VIEWTYPE", Vew);
                // @SheetID goes on cell (0, 0), unlike the sheet-wide tags at (-1, -1); AddNewTags
                // uses the same positions.
                cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, 0, 0, "@SheetID", ID);
                HereViewType = (ViewType)Enum.Parse(typeof(ViewType), Vew);
                this.Panel_LeftNormType.Visible = true;
                NormTables = NormUtility.GetTableDictionary(InputControl.Cell);
                AllNormTables = NormUtility.GetAllTableDictionary(InputControl.Cell);
                LoadNormMenu(TableName);
                if (Vew == "GRID")
                {
                    InputControl.Cell.CellActiveSheet.RowCount = 1;
                    InputControl.CanLevelMenuItem.Enabled = true;
                    InputControl.CanLevelMenuItem.CheckedChanged -= new EventHandler(CanLevelMenuItem_CheckedChanged);
                    InputControl.CanLevelMenuItem.CheckedChanged += new EventHandler(CanLevelMenuItem_CheckedChanged);
                    if (!string.IsNullOrEmpty(cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, -1, -1, "@CANLEVEL").Content))
                    {
                        InputControl.CanLevelMenuItem.Checked = true;
                    }
                    else
                    {
                        InputControl.CanLevelMenuItem.Checked = false;
                    }
                }
                else
                {
                    InputControl.CanLevelMenuItem.Checked = false;
                    InputControl.CanLevelMenuItem.Enabled = false;
                }
            }
        }

        void CanLevelMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (InputControl.CanLevelMenuItem.Checked)
            {
                cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, -1, -1, "@CANLEVEL", "1");
            }
            else
            {
                CellLoaderUtility.DeleteSpecialZone(InputControl.Cell.CellActiveSheet, "@CANLEVEL", -1, -1);
            }
            Dirty = true;
        }


        protected virtual void LoadNormMenu(string TableName)
        {

            ToolStripMenuItem exitItem = InputControl.ExitInCellMenuItem;
            ToolStripMenuItem notExitItem = InputControl.NotExitInCellMenuItem;
            // Clearing first keeps items from an earlier form or call from piling up.
            exitItem.DropDownItems.Clear();
            notExitItem.DropDownItems.Clear();
            List<INormTager> tagers = NormUtility.GetNormColumns(InputControl.Cell.CellActiveSheet);
            Dictionary<string, INormTager> IN = new Dictionary<string, INormTager>();
            for (int i = 0; i < tagers.Count; i++)
            {
                string n = tagers[i].COLNAME;
                // The first tag found for a COLNAME wins; later tags with the same COLNAME are
                // ignored.
                if (!IN.ContainsKey(n)) IN.Add(n, tagers[i]);
            }
            string[] keys1 = new string[IN.Count];
            IN.Keys.CopyTo(keys1, 0);
            for (int i = 0; i < keys1.Length; i++)
            {
                INormTager tager = IN[keys1[i]];
                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                menuItem.Text = tager.DESCRIPTION;
                menuItem.Enabled = false;
                menuItem.ToolTipText = "已经添加到表格，不能继续添加此指标了。";
                exitItem.DropDownItems.Add(menuItem);
            }
            // The indexer throws KeyNotFoundException when the sheet's table is missing from
            // AllNormTables.
            Dictionary<string, INormTager> in1 = AllNormTables[TableName].Fields;
            keys1 = new string[in1.Count];
            in1.Keys.CopyTo(keys1, 0);
            for (int i = 0; i < keys1.Length; i++)
            {
                INormTager tager1 = in1[keys1[i]];
                if (IN.ContainsKey(keys1[i])) continue;
                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                menuItem.Text = tager1.DESCRIPTION;
                menuItem.Tag = tager1;
                menuItem.ToolTipText = "点击此菜单添加到表格";
                notExitItem.DropDownItems.Add(menuItem);
                // Clicking one of these items places the field at the active position through
                // item_Click and AddExitNorm.
                menuItem.Click += new EventHandler(item_Click);
            }
        }





        /// <summary>
        /// Only items built by LoadNormMenu carry an INormTager in Tag; any other sender is
        /// ignored.
        /// </summary>
        void item_Click(object sender, EventArgs e)
        {

            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null) return;
            if (!(item.Tag is INormTager)) return;
            INormTager tag = item.Tag as INormTager;
            AddExitNorm(tag);

        }
#region 指标级维护
        protected virtual void BeforeDeleteMark()
        {

            TagerStruct[] tagers = cellUtility.GetSheeTagItems(InputControl.Cell.CellActiveSheet, "@TABLENAME");
            if (tagers.Length == 0)
            {
                return;
            }
            string TableName = tagers[0].Content;
            tagers = cellUtility.GetSheeTagItems(InputControl.Cell.CellActiveSheet, "@VIEWTYPE");
            if (tagers.Length == 0)
            {
                return;
            }
            string Vew = tagers[0].Content;
            if (Vew.ToUpper() == "CELL")
            {
                DeleteCellMark(TableName);
            }
            if (Vew.ToUpper() == "GRID")
            {
                DeleteGridMark(TableName);
            }
        }
        /// <summary>
        /// Walks the selected columns, starting at b for d columns. For each column that carries a
        /// field tag, it whitens row 0, removes the field from NormTables, removes its tags and
        /// deletes its SYS_NORM_COLREFS row. The field leaves AllNormTables only when
        /// SYS_NORM_COLUMNS has no row for it; otherwise it reappears in the not-used submenu after
        /// LoadNormMenu.
        /// </summary>
        private void DeleteGridMark(string TableName)
        {
            int a, b, c, d;
            InputControl.Cell.GetSelection(out a, out b, out c, out d);
            for (int i = b; i < b + d; i++)
            {
                TagerStruct tager = cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, -1, i, "@NORMCOLUMN");
                if (string.IsNullOrEmpty(tager.Content)) continue;
                InputControl.Cell.CellActiveSheet.Cells[0, i].BackColor = Color.White;
                INormTager tag = new NormTager();
                tag.Deserialize(tager.Content);
                string colname = tag.COLNAME;
                string description = tag.DESCRIPTION;
                // Dictionary.Remove returns false for a missing key, so a field already gone does
                // not throw; NormTables[TableName] itself must exist.
                NormTables[TableName].Fields.Remove(colname);
                NormTables[TableName].FieldDescriptions.Remove(description);
                // This lookup decides whether the field still exists in the backend. A field never
                // saved to SYS_NORM_COLUMNS disappears completely.
                string sql = "select ID from SYS_NORM_COLUMNS where COLNAME = '" + SqlText(colname) + "' AND TABLENAME = '" + SqlText(tag.TABLENAME) + "'";
                object obj = IClient.ExcuteScalar(sql);
                if (obj == null)
                {
                    AllNormTables[TableName].Fields.Remove(colname);
                    AllNormTables[TableName].FieldDescriptions.Remove(description);
                }
                cellUtility.RemoveSheetTagItems(InputControl.Cell.Cell.ActiveSheet, -1, i);
                sql = "delete from SYS_NORM_COLREFS where TABLENAME = '" + SqlText(TableName) + "' and COLNAME = '" + SqlText(colname) + "'";
                IClient.ExcuteCommand(sql);
            }
            LoadNormMenu(TableName);
            Dirty = true;
        }
        /// <summary>
        /// Does the same as DeleteGridMark for each cell of the selected block, rows a to a+c-1 and
        /// columns b to b+d-1.
        /// </summary>
        private void DeleteCellMark(string TableName)
        {
            int a, b, c, d;
            InputControl.Cell.GetSelection(out a, out b, out c, out d);
            for (int i = a; i < a + c; i++)
            {
                for (int j = b; j < b + d; j++)
                {
                    TagerStruct tager = cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, i, j, "@NORMCOLUMN");
                    if (string.IsNullOrEmpty(tager.Content)) continue;
                    InputControl.Cell.CellActiveSheet.Cells[i, j].BackColor = Color.White;
                    INormTager tag = new NormTager();
                    tag.Deserialize(tager.Content);
                    string colname = tag.COLNAME;
                    string description = tag.DESCRIPTION;
                    NormTables[TableName].Fields.Remove(colname);
                    NormTables[TableName].FieldDescriptions.Remove(description);

                    string sql = "select ID from SYS_NORM_COLUMNS where COLNAME = '" + SqlText(colname) + "' AND TABLENAME = '" + SqlText(tag.TABLENAME) + "'";
                    object obj = IClient.ExcuteScalar(sql);
                    if (obj == null)
                    {
                        AllNormTables[TableName].Fields.Remove(colname);
                        AllNormTables[TableName].FieldDescriptions.Remove(description);
                    }

                    sql = "delete from SYS_NORM_COLREFS where TABLENAME = '" + SqlText(TableName) + "' and COLNAME = '" + SqlText(colname) + "'";
                    IClient.ExcuteCommand(sql);
                }
            }
            // Tags are removed in a second pass. RemoveSheetTagItems takes no tag kind and is
            // called for every cell of the block, tagged or not.
            for (int i = a; i < a + c; i++)
            {
                for (int j = b; j < b + d; j++)
                {
                    cellUtility.RemoveSheetTagItems(InputControl.Cell.CellActiveSheet, i, j);
                }
            }
            LoadNormMenu(TableName);
            Dirty = true;
        }

#endregion
#region 结构级维护
        /// <summary>
        /// Deletes only a leaf node; a node with children is refused. Deleting a folder removes the
        /// COLREFS of every table used by its forms, then the folder row, then its form rows. The
        /// COLREFS subquery reads SYS_NORM_INPUT, so it must run while those form rows still exist.
        /// Deleting a form removes its COLREFS and its row. Success is judged by the folder or form
        /// row delete being 1.
        /// </summary>
        protected virtual void Delete()
        {
            if (treeView_Input.SelectedNode == null) return;
     
            if (treeView_Input.SelectedNode.Nodes.Count > 0)
            {
                MessageBoxs.ShowWarningMessage("先删除下级节点后才能删除这个节点！");
                return;
            }
            if (MessageBoxs.ShowYesNoAskMessage("您确定要删除节点“" + treeView_Input.SelectedNode.Text + "”") != DialogResult.Yes)
            {
                return;
            }
            Selection selection = treeView_Input.SelectedNode.Tag as Selection;
            if (selection.TypeFlag == "@INPUTTYPE")
            {
                string ID = selection.ID;

                string[] sqls = new string[3];
                sqls[0] = "delete from SYS_NORM_COLREFS where TABLENAME IN (select TABLENAME from SYS_NORM_INPUT where OFTYPE = '" + SqlText(ID) + "')";
                sqls[1] = "delete from SYS_NORM_INPUTTYPE where id = '" + SqlText(ID) + "'";
                sqls[2] = "delete from SYS_NORM_INPUT where OFTYPE = '" + SqlText(ID) + "'";
                int[] RST = IClient.ExcuteCommands(sqls);
                if (RST[1] == 1)
                {
                    TreeNode delNode = treeView_Input.SelectedNode;
                    delNode.Remove();
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("删除成功！");
                    if (delNode.Nodes.ContainsKey(ViewID))
                    {
                        Dirty = false;
                        InputControl.Cell.New();
                    }
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("删除失败！");
                }
            }
            if (selection.TypeFlag == "@INPUT")
            {
                string ID = selection.ID;
                string[] sqls = new string[2];
                sqls[0] = "delete from SYS_NORM_COLREFS where TABLENAME IN (select TABLENAME from SYS_NORM_INPUT where id = '" + SqlText(ID) + "')";
                sqls[1] = "delete from SYS_NORM_INPUT where id = '" + SqlText(ID) + "'";
                int[] RST = IClient.ExcuteCommands(sqls);
                if (RST[1] == 1)
                {
                    treeView_Input.SelectedNode.Remove();
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("删除成功！");
                    // Deleting the form that is open blanks the sheet and drops its unsaved state.
                    if (ID == ViewID)
                    {
                        Dirty = false;
                        InputControl.Cell.New();
                    }
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("删除失败！");
                }
            }
        }
        /// <summary>
        /// Deletes a form with options chosen in DeleteInput. One option also removes the backend
        /// table definition (SYS_NORM_TABLES, SYS_NORM_COLUMNS, and the physical structure through
        /// NormAgent.DeleteTableStruct). The other removes every other form on the same table.
        /// Nodes that are not forms fall back to Delete. Either option needs a second confirmation.
        /// The affected rows are copied into a DataSet and written as XML under RECOVER\, named
        /// after the short date and eight GUID characters.
        /// </summary>
        private void AdvancedDel()
        {
            if (treeView_Input.SelectedNode == null) return;
            Selection selection = treeView_Input.SelectedNode.Tag as Selection;
            if (selection.TypeFlag != "@INPUT")
            {
                this.Delete();
                return;
            }
            if (selection.TypeFlag == "@INPUT")
            {
                DeleteInput deleteInput = new DeleteInput();
                deleteInput.ShowDialog();
                if (deleteInput.DialogResult != DialogResult.OK) return;
                bool DelFromInputTable = deleteInput.checkBox_DelTable.Checked;
                bool delAllSheet = deleteInput.checkBox_AllSameTblInput.Checked;
                if (DelFromInputTable||delAllSheet)
                {
                    if (MessageBoxs.ShowYesNoAskMessage("一旦删除不能恢复，您确定要删除吗？") != DialogResult.Yes)
                    {
                        return;
                    }
                }
                string ID = selection.ID;
                // The table name is read before deletion, because both options need it and the
                // form row is gone afterwards.
                string sqlexi = "select TABLENAME from SYS_NORM_INPUT where id = '" + SqlText(ID) + "'";
                object objexi = IClient.ExcuteScalar(sqlexi);
                if (objexi == null)
                {
                    MessageBoxs.ShowWarningMessage("无法删除！");
                    return;
                }
                string TableName = objexi.ToString();
                DataSet dataset = new DataSet();
                DataTable data1 = IClient.GetDataTable("select * from SYS_NORM_INPUT where id = '" + SqlText(ID) + "'");
                // A copy can join this DataSet, since a DataTable can belong to only one DataSet
                // at a time.
                dataset.Tables.Add(data1.Copy());
                string[] sqls = new string[2];
                sqls[0] = "delete from SYS_NORM_COLREFS where TABLENAME IN (select TABLENAME from SYS_NORM_INPUT where id = '" + SqlText(ID) + "')";
                sqls[1] = "delete from SYS_NORM_INPUT where id = '" + SqlText(ID) + "'";
                int[] RST = IClient.ExcuteCommands(sqls);
                string mess = "";
                int i = 0;
                if (RST[1] == 1)
                {
                    treeView_Input.SelectedNode.Remove();
                    // The tree node is removed as soon as the form row is deleted, before the
                    // optional steps run.
                    if (DelFromInputTable)
                    {
                        DataTable data2 = IClient.GetDataTable("select * from SYS_NORM_TABLES where TABLENAME = '" + SqlText(TableName) + "'");
                        dataset.Tables.Add(data2.Copy());
                        DataTable data3 = IClient.GetDataTable("select * from SYS_NORM_COLUMNS where TABLENAME = '" + SqlText(TableName) + "'");
                        dataset.Tables.Add(data3.Copy());
                        sqls = new string[2];
                        sqls[0] = "delete from SYS_NORM_TABLES where TABLENAME = '" + SqlText(TableName) + "'";
                        sqls[1] = "delete from SYS_NORM_COLUMNS where TABLENAME = '" + SqlText(TableName) + "'";
                        IClient.ExcuteCommands(sqls);
                        // A result of -1 from DeleteTableStruct is recorded as a backend failure.
                        // The rows already deleted stay deleted.
                        int a = Interfaces.NormAgent.DeleteTableStruct(TableName);
                        if (a == -1)
                        {
                            i++;
                            mess += i.ToString() + ". 后台指标删除失败！ \r\n";
                        }
                    }
                    // Removes every form that uses the same table, not just the selected one.
                    if (delAllSheet)
                    {
                        DataTable data4 = IClient.GetDataTable("select * from SYS_NORM_INPUT where TABLENAME = '" + SqlText(TableName) + "'");
                        dataset.Tables[0].Merge(data4);
                        sqls = new string[1];
                        sqls[0] = "delete from SYS_NORM_INPUT where TABLENAME = '" + SqlText(TableName) + "'";
                        RST = IClient.ExcuteCommands(sqls);
                        if(RST == null || RST[0]== -1)
                        {
                            i++;
                            mess += i.ToString() + ". 相关表单删除失败！ \r\n";
                        }
                    }
                    // AcceptChanges marks the copied rows as unchanged before they are serialised.
                    dataset.AcceptChanges();
                    string x = DataSetCoder.SerializeDataSetToXml(dataset);
                    DataUtility.SaveStringData("", "RECOVER\\" + DateTime.Today.Date.ToShortDateString() + "-" + Guid.NewGuid().ToString().Substring(0, 8) + ".xml", x, 10240, "utf-8");
                    // Failure lines are numbered as they are added, "1. …", "2. …". When there are
                    // none, the success text is shown instead.
                    if (mess == "") mess += "删除成功！\r\n";
                    MessageBoxs.ShowInfoMessage(mess);
                    if (ID == ViewID)
                    {
                        Dirty = false;
                        InputControl.Cell.New();
                    }
                }
                else
                {
                    MessageBoxs.ShowInfoMessage("删除失败！");
                }
            }

         
        }
        /// <summary>
        /// Deletes at table level, for callers that already know the table. It backs up the table's
        /// forms and removes their COLREFS, plus the form rows when DelFromInputTable is set. It
        /// then removes the table definition, its columns and the physical structure. It returns
        /// true with either a numbered failure list or the success text in mess, and false with a
        /// reason. Any exception gives false with a generic message.
        /// </summary>
        protected virtual bool AdvancedDel(string TableName,bool DelFromInputTable,bool delAllSheet,out string mess)
        {
            mess = "";
            try
            {
                DataSet dataset = new DataSet();
                DataTable data1 = IClient.GetDataTable("select * from SYS_NORM_INPUT where TableName= '" + SqlText(TableName) + "'");
                dataset.Tables.Add(data1.Copy());
                string[] sqls = new string[2];
                sqls[0] = "delete from SYS_NORM_COLREFS where TABLENAME = '" + SqlText(TableName) + "'";
                sqls[1] = "delete from SYS_NORM_INPUT where TABLENAME = '" + SqlText(TableName) + "'";
                // Without DelFromInputTable only the COLREFS delete runs, so the form rows stay.
                if(!DelFromInputTable)
                {
                    sqls = new string[1];
                    sqls[0] = "delete from SYS_NORM_COLREFS where TABLENAME = '" + SqlText(TableName) + "'";
                }
                int[] RST = IClient.ExcuteCommands(sqls);
                int i = 0;
                if (RST[0] == 1)
                {
                    DataTable data2 = IClient.GetDataTable("select * from SYS_NORM_TABLES where TABLENAME = '" + SqlText(TableName) + "'");
                    dataset.Tables.Add(data2.Copy());
                    DataTable data3 = IClient.GetDataTable("select * from SYS_NORM_COLUMNS where TABLENAME = '" + SqlText(TableName) + "'");
                    dataset.Tables.Add(data3.Copy());
                    sqls = new string[2];
                    sqls[0] = "delete from SYS_NORM_TABLES where TABLENAME = '" + SqlText(TableName) + "'";
                    sqls[1] = "delete from SYS_NORM_COLUMNS where TABLENAME = '" + SqlText(TableName) + "'";
                    IClient.ExcuteCommands(sqls);
                    int a = Interfaces.NormAgent.DeleteTableStruct(TableName);
                    if (a == -1)
                    {
                        i++;
                        mess += i.ToString() + ". 后台指标删除失败！ \r\n";
                    }
                    if (delAllSheet)
                    {
                        DataTable data4 = IClient.GetDataTable("select * from SYS_NORM_INPUT where TABLENAME = '" + SqlText(TableName) + "'");
                        data1.Merge(data4);
                        sqls = new string[1];
                        sqls[0] = "delete from SYS_NORM_INPUT where TABLENAME = '" + SqlText(TableName) + "'";
                        IClient.ExcuteCommands(sqls);
                        if (RST[0] == -1)
                        {
                            i++;
                            mess += i.ToString() + ". 相关表单删除失败！ \r\n";
                        }
                    }
                    dataset.AcceptChanges();
                    string x = DataSetCoder.SerializeDataSetToXml(dataset);
                    DataUtility.SaveStringData("", "RECOVER\\" + DateTime.Today.Date.ToShortDateString() + "-" + Guid.NewGuid().ToString().Substring(0, 8) + ".xml", x, 10240, "utf-8");
                    if (mess == "")
                        mess += "删除成功！\r\n";
                    return true;
                }
                else
                {
                    mess += "删除失败";
                    return false;
                }
            }
            catch
            {
                mess = "出现了异常!";
                return false;
            }
        }
#endregion
#endregion
#region 指标操作
        protected virtual void DelREF()
        {
            int rowNum = -1;
            int colNum = -1;
            if (HereViewType == ViewType.CELL)
            {
                rowNum = InputControl.Cell.CellActiveSheet.ActiveRowIndex;
                colNum = InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
            }
            if (HereViewType == ViewType.GRID)
            {
                rowNum = -1;
                colNum = InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
            }
            CellLoaderUtility.DeleteSpecialZone(InputControl.Cell.CellActiveSheet, "@NORMREF", rowNum, colNum);
        }

        protected virtual void SetREF()
        {
            int rowNum = -1;
            int colNum = -1;
            if (HereViewType == ViewType.CELL)
            {
                rowNum = InputControl.Cell.CellActiveSheet.ActiveRowIndex;
                colNum = InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
            }
            if (HereViewType == ViewType.GRID)
            {
                rowNum = -1;
                colNum = InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
            }
            TagerStruct normColumn = cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMCOLUMN");
            if (string.IsNullOrEmpty(normColumn.Content))
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("此处没有定义指标项，故不能设置参照。");
                return;
            }
            INormTager tager = new NormTager();
            tager.Deserialize(normColumn.Content);
            TagerStruct normRef = cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMREF");
            // Only the DESCRIPTION node of an existing reference is shown as its current text. The
            // full XML is passed along so the dialog can edit it.
            string reference = normRef.Content;
            string refDescription = "";
            if (!string.IsNullOrEmpty(reference))
            {
                refDescription = XmlCoder.GetFistNodeInnerText(reference, "DESCRIPTION");
            }
            // The dialog receives the open form's tables, ViewID and the field's COLNAME.
            AllREFSetDialog dialog = new AllREFSetDialog(NormTables, ViewID, tager.COLNAME, refDescription, reference);
            int activeRow = InputControl.Cell.CellActiveSheet.ActiveRowIndex;
            int activeColumn = InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
            // The dialog opens at the active cell's corner on screen. The rectangle is in the
            // spread's client space, and PointToScreen converts it.
            Rectangle rect = InputControl.Cell.Cell.GetCellRectangle(0, 0, activeRow, activeColumn);
            Point cellPoint = new Point(rect.X, rect.Y);
            Point screenPoint = InputControl.Cell.Cell.PointToScreen(cellPoint);
            BizCommon.SetWinFormPosition(dialog, screenPoint, false);
            dialog.ShowDialog();
            if (dialog.DialogResult != DialogResult.OK) return;
            // The dialog returns the whole reference XML in bet_Consult.Tag. SaveREF later reads
            // DOCUMENTTYPE, CONTENT and CODE from it, and ShowMarkProperty reads DESCRIPTION.
            string content = dialog.bet_Consult.Tag.ToString();
            cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMREF", content);
        }

        /// <summary>
        /// Routes a palette drop by the sheet's view. In CELL view only drops on a data cell count.
        /// In GRID view a drop on a column header or on any data cell targets that column. Other
        /// hit types, such as row headers, are ignored.
        /// </summary>
        private void AddNormColumn(HitTestInformation hInfo, string DispType)
        {
            TagerStruct[] tagers = cellUtility.GetSheeTagItems(InputControl.Cell.CellActiveSheet, "@TABLENAME");
            if (tagers.Length == 0)
            {
                MessageBoxs.ShowWarningMessage("表单有错误，无法设置");
                return;
            }
            string TableName = tagers[0].Content;
            tagers = cellUtility.GetSheeTagItems(InputControl.Cell.CellActiveSheet, "@VIEWTYPE");
            if (tagers.Length == 0)
            {
                MessageBoxs.ShowWarningMessage("表单有错误，无法设置");
                return;
            }
            string Vew = tagers[0].Content;
            // Read from the sheet tag rather than HereViewType, so the view recorded in the sheet
            // itself decides.
            ViewType view = (ViewType)Enum.Parse(typeof(ViewType), Vew);
            if (view == ViewType.CELL)
            {
                if (hInfo.Type == HitTestType.Viewport)
                {
                    AddCellNormColumn(hInfo, DispType, TableName, view);
                }
            }
            if (view == ViewType.GRID)
            {
                if (hInfo.Type == HitTestType.ColumnHeader)
                {
                    AddGridNormColumn(hInfo.HeaderInfo.Column, DispType, TableName, view);
                }
                else if (hInfo.Type == HitTestType.Viewport)
                {
                    AddGridNormColumn(hInfo.ViewportInfo.Column, DispType, TableName, view);
                }
            }
        }

        private void AddGridNormColumn(int colNum, string DispType, string TableName, ViewType View)
        {
            bool haveCaseNode = false;
            // Passing colNum - 1 checks the columns to the left. Dropping on column 3 needs fields
            // on columns 0, 1 and 2, while column 0 passes with nothing to check.
            bool haveBlank = CheckHaveBlankColumn(colNum - 1);
            if (!haveBlank)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("不得在空列后面添加列定义");
                return;
            }
            int rowNum = -1;
            TagerStruct haveNormColumn = cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMCOLUMN");
            if (!string.IsNullOrEmpty(haveNormColumn.Content))
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("该列上已经定义了内容，不能重复定义，请删除后再定义！");
                return;
            }
            // CODE is reserved before the dialog opens, so a cancelled dialog still uses up
            // nothing in the database; only this call computed it.
            string code = BizCommon.GetCodeColNextCode("SYS_NORM_COLUMNS", "CODE", "", ref haveCaseNode);
            string key1;
            // Same scheme as table names: COL_NRM_ plus the first eight characters of an
            // upper-cased GUID without dashes, repeated until SYS_NORM_COLUMNS has no such
            // COLNAME.
            while (true)
            {
                string key = Guid.NewGuid().ToString();
                key = key.ToUpper().Replace("-", "").Replace("_", "").Substring(0, 8);
                key1 = key;
                string COLNAME = "COL_NRM_" + key1;
                string sql = "select ID FROM SYS_NORM_COLUMNS where COLNAME = '" + SqlText(COLNAME) + "'";
                object obj = IClient.ExcuteScalar(sql);
                if (obj == null) break;
            }

            ColumnDialog columnDialog = new ColumnDialog();
            columnDialog.columnControl1.SetDragView(true);
            columnDialog.columnControl1.textBox_COLNAME.FirstValue = "COL_NRM_";
            columnDialog.columnControl1.textBox_COLNAME.FirstReadOnly = true;
            columnDialog.columnControl1.textBox_COLNAME.SecondValue = key1;
            columnDialog.columnControl1.textBox_DESCRIPTION.Text = "";
            columnDialog.columnControl1.LoadColTypes();
            columnDialog.columnControl1.SelectType(DispType);
            columnDialog.columnControl1.TableName = TableName;
            // The column's current header label becomes the proposed description.
            columnDialog.columnControl1.textBox_DESCRIPTION.Text = InputControl.Cell.CellActiveSheet.Columns[colNum].Label;
            // Header and data-zone options are enabled only for the FINANCE display type; for
            // other types they keep the dialog's defaults.
            if (DispType == "FINANCE")
            {
                columnDialog.columnControl1.checkBox_ShowHeader.Enabled = true;
                columnDialog.columnControl1.checkBox_ShowData.Enabled = true;
            }
            // The dialog calls dia_OKing on confirmation, with this TableName, so duplicates are
            // caught before any tag is written.
            columnDialog.OKing += new OK(dia_OKing);
            columnDialog.ShowDialog();
            if (columnDialog.DialogResult != DialogResult.OK) return;
            // In the dialog's type items, Value holds the display type, Code the column type and
            // Value1 the abstract type. Value1 must be a TypeClors key.
            Selection typeSelection = columnDialog.columnControl1.comboBox_DISPTYPE.SelectedItem as Selection;
            string disptype = typeSelection.Value;
            string coltype = typeSelection.Code;
            string abstracttype = typeSelection.Value1;
            Color cellBackColor = TypeClors[abstracttype];
            // Every field created here can be seen and edited by business users. NULLABLE follows
            // the checkbox, giving "NULL" or "NOT NULL".
            int canBizSee = 1;
            int canBizEdit = 1;
            string nullAble = "NULL";
            if (!columnDialog.columnControl1.checkBox_NULLABLE.Checked)
            {
                nullAble = "NOT NULL";
            }
            string CodeFml = "";
            // Each formula is empty unless the user picked one, in which case the ToString of the
            // button's Tag is kept.
            if (columnDialog.columnControl1.buttonEdit_CODEFML.Tag != null) CodeFml = columnDialog.columnControl1.buttonEdit_CODEFML.Tag.ToString();
            string RefFml = "";
            if (columnDialog.columnControl1.buttonEdit_REFFML.Tag != null) RefFml = columnDialog.columnControl1.buttonEdit_REFFML.Tag.ToString();
            string VerifyFml = "";
            if (columnDialog.columnControl1.buttonEdit_VERIFYFML.Tag != null) VerifyFml = columnDialog.columnControl1.buttonEdit_VERIFYFML.Tag.ToString();
            string ComputeFml = "";
            if (columnDialog.columnControl1.buttonEdit_COMPUTEFML.Tag != null) ComputeFml = columnDialog.columnControl1.buttonEdit_COMPUTEFML.Tag.ToString();
            NormTager normTager = new NormTager();

            string ID = Guid.NewGuid().ToString();
            normTager.CANBIZEDIT = canBizEdit;
            normTager.CANBIZSEE = canBizSee;
            normTager.CODE = code;
            normTager.CODEFML = CodeFml;
            normTager.COLLENGHT = (int)columnDialog.columnControl1.numericUpDown_COLLENGHT.Value;
            normTager.COLNAME = columnDialog.columnControl1.textBox_COLNAME.Text;
            // COLORDER stays 0 for every field placed here; the position is carried by X and Y
            // instead.
            normTager.COLORDER = 0;
            normTager.COLTYPE = coltype;
            normTager.COMPUTEFML = ComputeFml;
            normTager.DECIMALLEN = (int)columnDialog.columnControl1.numericUpDown_DECIMALLEN.Value;
            normTager.DEMOS = columnDialog.columnControl1.textBox_DEMOS.Text;
            normTager.DESCRIPTION = columnDialog.columnControl1.textBox_DESCRIPTION.Text;
            normTager.DISPTYPE = disptype;
            normTager.ID = ID;
            normTager.NULLABLE = nullAble;
            normTager.OPENTYPE = columnDialog.columnControl1.textBox_CurrencySy.Text;
            normTager.REFFML = RefFml;
            normTager.TABLENAME = TableName;
            normTager.VERIFYFML = VerifyFml;
            // X = -1 marks a whole-column field and Y is its column, matching the tag position.
            normTager.X = -1;
            normTager.Y = colNum;
            normTager.HAVEHEADER = 0;
            if (columnDialog.columnControl1.checkBox_ShowHeader.Checked)
            {
                normTager.HAVEHEADER = 1;
            }
            normTager.HAVEDATAZONE = 0;
            if (columnDialog.columnControl1.checkBox_ShowData.Checked)
            {
                normTager.HAVEDATAZONE = 1;
            }
            // The serialised tager is the only copy of the definition until Save writes
            // SYS_NORM_COLUMNS from the sheet's tags.
            string x = normTager.Serialize();
            InputControl.Cell.CellActiveSheet.Columns[colNum].Label = normTager.DESCRIPTION;
            InputControl.Cell.CellActiveSheet.Cells[0, colNum].BackColor = cellBackColor;
            cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMCOLUMN", x);
            NormTableStruct normTable = NormTables[TableName];
            // Dictionary.Add throws on a repeated key; dia_OKing has already checked both
            // dictionaries for this COLNAME and DESCRIPTION.
            normTable.Fields.Add(normTager.COLNAME, (INormTager)normTager);
            normTable.FieldDescriptions.Add(normTager.DESCRIPTION, (INormTager)normTager);
            normTable = AllNormTables[TableName];
            normTable.Fields.Add(normTager.COLNAME, (INormTager)normTager);
            normTable.FieldDescriptions.Add(normTager.DESCRIPTION, (INormTager)normTager);
            // The new field moves into the used submenu, and the sheet is marked for saving.
            LoadNormMenu(TableName);
            Dirty = true;
        }

        /// <summary>
        /// The CELL-view counterpart of AddGridNormColumn. The target is the cell dropped on,
        /// stored with X as the row and Y as the column, and there is no gap rule.
        /// </summary>
        private void AddCellNormColumn(HitTestInformation hInfo, string DispType, string TableName, ViewType View)
        {
            bool haveCaseNode = false;
            int rowNum = hInfo.ViewportInfo.Row;
            int colNum = hInfo.ViewportInfo.Column;
            TagerStruct haveNormColumn = cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMCOLUMN");
            if (!string.IsNullOrEmpty(haveNormColumn.Content))
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("该位置上已经定义了内容，不能重复定义，请删除后再定义！");
                return;
            }
            string code = BizCommon.GetCodeColNextCode("SYS_NORM_COLUMNS", "CODE", "", ref haveCaseNode);
            string key1;
            while (true)
            {
                string key = Guid.NewGuid().ToString();
                key = key.ToUpper().Replace("-", "").Replace("_", "").Substring(0, 8);
                key1 = key;
                string COLNAME = "COL_NRM_" + key1;
                string sql = "select ID FROM SYS_NORM_COLUMNS where COLNAME = '" + SqlText(COLNAME) + "'";
                object obj = IClient.ExcuteScalar(sql);
                if (obj == null) break;
            }

            ColumnDialog columnDialog = new ColumnDialog();
            columnDialog.columnControl1.SetDragView(true);
            columnDialog.columnControl1.textBox_COLNAME.FirstValue = "COL_NRM_";
            columnDialog.columnControl1.textBox_COLNAME.FirstReadOnly = true;
            columnDialog.columnControl1.textBox_COLNAME.SecondValue = key1;
            columnDialog.columnControl1.textBox_DESCRIPTION.Text = "";
            columnDialog.columnControl1.LoadColTypes();
            columnDialog.columnControl1.SelectType(DispType);
            if (DispType == "FINANCE")
            {
                columnDialog.columnControl1.checkBox_ShowHeader.Enabled = true;
                columnDialog.columnControl1.checkBox_ShowData.Enabled = true;
            }
            try
            {
                // The proposed description is the nearest non-empty text to the left in the same
                // row. For example, dropping on (2, 5) with (2, 4) empty and (2, 3) holding
                // "Amount" proposes "Amount"; column 0 gets nothing. Errors while reading cells
                // are swallowed and leave the description blank.
                if (View == ViewType.CELL)
                {
                    int leftCol = colNum - 1;
                    string leftText = "";
                    while (string.IsNullOrEmpty(leftText) && leftCol >= 0)
                    {
                        leftText = InputControl.Cell.CellActiveSheet.Cells[rowNum, leftCol].Text;
                        leftCol--;
                    }
                    columnDialog.columnControl1.textBox_DESCRIPTION.Text = leftText;
                }
            }
            catch
            {
            }
            // TableName is set on the dialog control so that dia_OKing can find the right
            // dictionaries.
            columnDialog.columnControl1.TableName = TableName;
            columnDialog.OKing += new OK(dia_OKing);
            columnDialog.ShowDialog();
            if (columnDialog.DialogResult != DialogResult.OK) return;
            Selection typeSelection = columnDialog.columnControl1.comboBox_DISPTYPE.SelectedItem as Selection;
            string disptype = typeSelection.Value;
            string coltype = typeSelection.Code;
            string abstracttype = typeSelection.Value1;
            Color cellBackColor = TypeClors[abstracttype];
            int canBizSee = 1;
            int canBizEdit = 1;
            string nullAble = "NULL";
            if (!columnDialog.columnControl1.checkBox_NULLABLE.Checked)
            {
                nullAble = "NOT NULL";
            }
            string CodeFml = "";
            if (columnDialog.columnControl1.buttonEdit_CODEFML.Tag != null) CodeFml = columnDialog.columnControl1.buttonEdit_CODEFML.Tag.ToString();
            string RefFml = "";
            if (columnDialog.columnControl1.buttonEdit_REFFML.Tag != null) RefFml = columnDialog.columnControl1.buttonEdit_REFFML.Tag.ToString();
            string VerifyFml = "";
            if (columnDialog.columnControl1.buttonEdit_VERIFYFML.Tag != null) VerifyFml = columnDialog.columnControl1.buttonEdit_VERIFYFML.Tag.ToString();
            string ComputeFml = "";
            if (columnDialog.columnControl1.buttonEdit_COMPUTEFML.Tag != null) ComputeFml = columnDialog.columnControl1.buttonEdit_COMPUTEFML.Tag.ToString();
            NormTager normTager = new NormTager();

            string ID = Guid.NewGuid().ToString();
            normTager.CANBIZEDIT = canBizEdit;
            normTager.CANBIZSEE = canBizSee;
            normTager.CODE = code;
            normTager.CODEFML = CodeFml;
            normTager.COLLENGHT = (int)columnDialog.columnControl1.numericUpDown_COLLENGHT.Value;
            normTager.COLNAME = columnDialog.columnControl1.textBox_COLNAME.Text;
            normTager.COLORDER = 0;
            normTager.COLTYPE = coltype;
            normTager.COMPUTEFML = ComputeFml;
            normTager.DECIMALLEN = (int)columnDialog.columnControl1.numericUpDown_DECIMALLEN.Value;
            normTager.DEMOS = columnDialog.columnControl1.textBox_DEMOS.Text;
            normTager.DESCRIPTION = columnDialog.columnControl1.textBox_DESCRIPTION.Text;
            normTager.DISPTYPE = disptype;
            normTager.ID = ID;
            normTager.NULLABLE = nullAble;
            normTager.OPENTYPE = columnDialog.columnControl1.textBox_CurrencySy.Text;
            normTager.REFFML = RefFml;
            normTager.TABLENAME = TableName;
            normTager.VERIFYFML = VerifyFml;
            normTager.X = rowNum;
            normTager.Y = colNum;
            normTager.HAVEHEADER = 0;
            if (columnDialog.columnControl1.checkBox_ShowHeader.Checked)
            {
                normTager.HAVEHEADER = 1;
            }
            normTager.HAVEDATAZONE = 0;
            if (columnDialog.columnControl1.checkBox_ShowData.Checked)
            {
                normTager.HAVEDATAZONE = 1;
            }
            string x = normTager.Serialize();
            InputControl.Cell.CellActiveSheet.Cells[rowNum, colNum].BackColor = cellBackColor;
            cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMCOLUMN", x);
            NormTableStruct normTable = NormTables[TableName];
            normTable.Fields.Add(normTager.COLNAME, (INormTager)normTager);
            normTable.FieldDescriptions.Add(normTager.DESCRIPTION, (INormTager)normTager);
            normTable = AllNormTables[TableName];
            normTable.Fields.Add(normTager.COLNAME, (INormTager)normTager);
            normTable.FieldDescriptions.Add(normTager.DESCRIPTION, (INormTager)normTager);
            LoadNormMenu(TableName);
            Dirty = true;
        }



        /// <summary>
        /// Runs when the column dialog is confirmed. It rejects, in this order: a COLNAME already
        /// on the sheet, a DESCRIPTION already on the sheet, a COLNAME already among the table's
        /// backend fields, and a DESCRIPTION already among them. The two backend cases point the
        /// user to the not-used submenu instead. Each conflict shows a warning, sets args.Handled
        /// and ends the check.
        /// </summary>
        void dia_OKing(OkCancalArgs args)
        {

            ColumnDialog dia = args.sender as ColumnDialog;
            string TableName = dia.columnControl1.TableName;
            string DESCRIPTION = dia.columnControl1.textBox_DESCRIPTION.Text;
            string COLNAME = dia.columnControl1.textBox_COLNAME.Text;
            // The sheet dictionaries and the backend dictionaries are both indexed by the dialog's
            // TableName, so that table must be present in both.
            NormTableStruct normTable = NormTables[TableName];
            bool have = normTable.Fields.ContainsKey(COLNAME);
            if (have)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("编码“" + COLNAME + "”已经拖放到了表格上，不允许添加相同的编码！");
                args.Handled = true;
                return;
            }
            have = normTable.FieldDescriptions.ContainsKey(DESCRIPTION);
            if (have)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("描述“" + DESCRIPTION + "”已经拖放到了表格上，不允许添加相同的描述！");
                args.Handled = true;
                return;
            }
            normTable = AllNormTables[TableName];
            have = normTable.Fields.ContainsKey(COLNAME);
            if (have)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("编码“" + COLNAME + "”已经存在于后台指标里，请通过右键菜单【使用现有指标】-->【未添加到表格】设置！");
                args.Handled = true;
                return;
            }
            have = normTable.FieldDescriptions.ContainsKey(DESCRIPTION);
            if (have)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("描述“" + DESCRIPTION + "”已经存在于后台指标里，请通过右键菜单【使用现有指标】-->【未添加到表格】设置！");
                args.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Places a field that is already defined at the active position, choosing the cell or
        /// column path from HereViewType.
        /// </summary>
        private void AddExitNorm(INormTager tager)
        {


            if (HereViewType == ViewType.CELL)
            {
                AddCellExitNorm(tager);
            }
            if (HereViewType == ViewType.GRID)
            {
                AddGridExitNorm(tager);
            }
        }


        /// <summary>
        /// Reuses a backend field on the active column. The colour comes from the first row of
        /// Cache.TableDictionary.Tables[2] with a matching DISPTYPE; with no match nothing is
        /// placed. Only NormTables gains the field, because AllNormTables already holds it. LoadREF
        /// then copies any stored reference for the field onto the column.
        /// </summary>
        private void AddGridExitNorm(INormTager tager)
        {
            string TableName = tager.TABLENAME;

            string DISPTYPE = tager.DISPTYPE;
            DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[2].Select("DISPTYPE = '" + DISPTYPE + "'");
            if (rows.Length == 0) return;

            string ABSTRACTTYPE = rows[0]["ABSTRACTTYPE"].ToString();
            Color cellBackColor = TypeClors[ABSTRACTTYPE];
            string x = tager.Serialize();



            int rowNum = -1;
            // Uses the active column, not a drop point, because this path starts from a menu
            // click.
            int colNum = InputControl.Cell.CellActiveSheet.ActiveColumnIndex;
            InputControl.Cell.CellActiveSheet.Cells[0, colNum].BackColor = cellBackColor;
            InputControl.Cell.CellActiveSheet.Columns[colNum].Label = tager.DESCRIPTION;
            cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMCOLUMN", x);
            NormTableStruct normTable = NormTables[TableName];
            // The menu lists only fields whose COLNAME is not yet on the sheet, so this Add does
            // not meet that COLNAME again.
            normTable.Fields.Add(tager.COLNAME, tager);
            normTable.FieldDescriptions.Add(tager.DESCRIPTION, tager);
            LoadNormMenu(TableName);
            LoadREF(rowNum, colNum, TableName, tager.COLNAME);
            this.Dirty = true;
        }

        void LoadREF(int rowNum, int colNum, string TableName, string ColName)
        {
            DataTable dataTable = IClient.GetDataTable("select * from SYS_NORM_COLREFS where  TABLENAME = '" + SqlText(TableName) + "' AND COLNAME = '" + SqlText(ColName) + "'");

            if (dataTable.Rows.Count == 0) return;
            string ID = dataTable.Rows[0]["ID"].ToString();
            bool haveFile = DataUtility.HaveTxtFile("SYS_NORM_COLREFS", "EXPRESSION", ID);

            if (!haveFile)
            {
                return;
            }
            string reference = DataUtility.GetTxtDatas("SYS_NORM_COLREFS", "ID", ID, "EXPRESSION", 1024 * 10);
            cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMREF", reference);
        }

        /// <summary>
        /// The CELL-view counterpart of AddGridExitNorm, using the active cell. Dirty is set first,
        /// so an early return for an unknown display type still marks the sheet unsaved.
        /// </summary>
        private void AddCellExitNorm(INormTager tager)
        {
            this.Dirty = true;
            string TableName = tager.TABLENAME;

            string DISPTYPE = tager.DISPTYPE;
            DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[2].Select("DISPTYPE = '" + DISPTYPE + "'");
            if (rows.Length == 0) return;

            string ABSTRACTTYPE = rows[0]["ABSTRACTTYPE"].ToString();
            Color cellBackColor = TypeClors[ABSTRACTTYPE];
            string x = tager.Serialize();



            int rowNum = InputControl.Cell.CellActiveSheet.ActiveRowIndex;
            int colNum = InputControl.Cell.CellActiveSheet.ActiveColumnIndex;



            InputControl.Cell.CellActiveSheet.Cells[rowNum, colNum].BackColor = cellBackColor;
            cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, rowNum, colNum, "@NORMCOLUMN", x);
            NormTableStruct normTable = NormTables[TableName];
            normTable.Fields.Add(tager.COLNAME, tager);
            normTable.FieldDescriptions.Add(tager.DESCRIPTION, tager);
            LoadNormMenu(TableName);


            LoadREF(rowNum, colNum, TableName, tager.COLNAME);
            this.Dirty = true;
        }
#endregion
#region 保存
        /// <summary>
        /// Saves the open form and shows the resulting message, as a warning on -1 and as
        /// information otherwise, and returns the result.
        /// </summary>
        private int Save()
        {
            string mess;
            int ret = Save(InputControl.Cell, ViewID, out mess);
            if (ret == -1)
            {
                MessageBoxs.ShowWarningMessage(mess);
            }
            else
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage(mess);
            }
            return ret;
        }

        protected virtual int Save(CellControl Cell, string SheetID, out string mess)
        {
            mess = "";
            string TableName = NormUtility.GetTableName(Cell.CellActiveSheet);
            if (string.IsNullOrEmpty(TableName))
            {
                mess += "表单有错误，无法保存";
                return -1;
            }

            string chkMess;
            // Check inspects the active sheet of the control being saved.
            if (!Check(Cell.CellActiveSheet, out chkMess))
            {
                mess += chkMess;
                return -1;
            }
            byte[] Content = Cell.CellData;
            if (Content == null)
            {
                mess += "内容为空，无法保存。";
                return -1;
            }
            // Returns 1 on success; any other value ends the save with the failure text.
            int ret = DataUtility.SaveBinaryData("SYS_NORM_INPUT", "ID", SheetID, "FILECONTENT", Content, 1024 * 10);
            if (ret == 1)
            {

                // Columns are saved before references, and references only when the columns step
                // did not return -1.
                int hava = SaveNormColumns(Cell.CellActiveSheet);
                if (hava != -1)
                {
                    SaveREF(Cell.CellActiveSheet);
                    mess += "保存成功！";
                }
                else
                {
                    mess += "表样保存成功，但后台对应的指标保存失败！";
                }
                return 1;
            }
            else
            {
                mess += "保存失败！";
                return -1;
            }
        }

        /// <summary>
        /// Returns true when every column from FromColumnIndex down to 0 holds a field, meaning no
        /// gap to the left. CELL view always passes. A negative start skips the loop and passes.
        /// </summary>
        private bool CheckHaveBlankColumn(int FromColumnIndex)
        {
            SheetView sheet = InputControl.Cell.Cell.ActiveSheet;
            ViewType view = NormUtility.GetViewType(sheet);
            if (view == ViewType.CELL) return true;
            for (int i = FromColumnIndex; i >= 0; i--)
            {
                if (i < 0) return true;
                bool have = NormUtility.HaveNormColumn(sheet, -1, i);
                if (!have) return false;
            }
            return true;
        }
        /// <summary>
        /// In GRID view, fields must fill the columns from 0 without gaps. The scan runs right to
        /// left: the first field found sets counter, and any empty column after that fails. Example
        /// with ColumnCount 5 and fields on 0, 1 and 3: column 4 is skipped, 3 sets counter, and 2
        /// is empty, so the check fails. Fields on 0, 1 and 2 pass. CELL view always passes.
        /// </summary>
        private bool Check(SheetView sheet, out string mess)
        {
            mess = "";
            ViewType view = NormUtility.GetViewType(sheet);
            if (view == ViewType.CELL) return true;
            int counter = -1;
            for (int i = sheet.ColumnCount - 1; i >= 0; i--)
            {
                int rowNum = -1;
                bool have = NormUtility.HaveNormColumn(sheet, rowNum, i);
                if (have)
                {
                    if (counter == -1)
                        counter = i;
                }
                if (counter == -1) continue;
                if (!have)
                {
                    mess = "GRID视图中间不得有空列";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Saves the references of the open sheet.
        /// </summary>
        protected virtual void SaveREF()
        {
            SaveREF(InputControl.Cell.CellActiveSheet);
        }

        protected virtual void SaveREF(SheetView sheet)
        {
            TagerStruct[] tagers = cellUtility.GetSheeTagItems(sheet, "@NORMREF");
            // An empty table with the COLREFS schema collects every row to be written.
            DataTable dataTableCols = IClient.GetDataTable("select * from SYS_NORM_COLREFS where 1<>1");
            string TableName = "";
            Dictionary<string, string> ContentS = new Dictionary<string, string>();
            for (int i = 0; i < tagers.Length; i++)
            {

                TagerStruct tager = tagers[i];
                string xml = tager.Content;
                string type = "";
                if (!string.IsNullOrEmpty(xml))
                {
                    type = XmlCoder.GetFistNodeInnerText(xml, "DOCUMENTTYPE");

                    string content = XmlCoder.GetFistNodeInnerText(xml, "CONTENT");
                    if (type == "REF_SHEET")
                    {

                        // DeSerializeLinkMark yields Tables[1] with the from and to table names,
                        // and Tables[0] with column pairs in which the ISCORECOL row names the
                        // linked pair; rs[0] requires at least one core row. For FROMTABLENAME
                        // BIZ_NRM_A and FROMCOL COL_NRM_X the expression is BIZ_NRM_A.COL_NRM_X,
                        // filed under TOTABLENAME and TOCOL.
                        DataSet dataset = NormUtility.DeSerializeLinkMark(content);
                        string FromTableName = dataset.Tables[1].Rows[0]["FROMTABLENAME"].ToString();
                        string ToTableName = dataset.Tables[1].Rows[0]["TOTABLENAME"].ToString();
                        string FromCol = "";
                        string ToCol = "";
                        DataRow[] rs = dataset.Tables[0].Select("ISCORECOL = true");
                        FromCol = rs[0]["FROMCOL"].ToString();
                        ToCol = rs[0]["TOCOL"].ToString();
                        string TABLENAME = ToTableName;
                        string COLNAME = ToCol;
                        string Expression = FromTableName + "." + FromCol;
                        TableName = TABLENAME;
                        DataTable dataTable = IClient.GetDataTable("select * from SYS_NORM_COLREFS where  TABLENAME = '" + SqlText(TABLENAME) + "' AND COLNAME = '" + SqlText(COLNAME) + "'");
                        DataRow dataRow = null;
                        // A missing row gets a new GUID; an existing row is updated in place, so
                        // its ID and any saved text stay linked.
                        if (dataTable.Rows.Count == 0)
                        {
                            dataRow = dataTable.NewRow();
                            dataRow["ID"] = Guid.NewGuid().ToString();
                            dataTable.Rows.Add(dataRow);
                        }
                        else
                        {
                            dataRow = dataTable.Rows[0];
                        }
                        dataRow["TABLENAME"] = TABLENAME;
                        dataRow["COLNAME"] = COLNAME;
                        dataRow["REFEDCOLEXP"] = Expression;
                        dataTableCols.Merge(dataTable);
                        string ID = dataRow["ID"].ToString();

                        // Pairs the row ID with the full XML, which is stored once the rows have
                        // been written.
                        ContentS.Add(ID, xml);

                    }
                    if (type == "REF_DICTIONARY")
                    {
                        string code = XmlCoder.GetFistNodeInnerText(xml, "CODE");
                        int rowNum = tager.X;
                        int colNum = tager.Y;
                        INormTager tag = NormUtility.GetTager(sheet, rowNum, colNum);
                        // When no field is tagged at the reference's position, the whole method
                        // returns here, before anything is written to the database.
                        if (tag == null) return;
                        string TABLENAME = tag.TABLENAME;
                        string COLNAME = tag.COLNAME;
                        TableName = TABLENAME;
                        DataTable dataTable = IClient.GetDataTable("select * from SYS_NORM_COLREFS where  TABLENAME = '" + SqlText(TABLENAME) + "' AND COLNAME = '" + SqlText(COLNAME) + "'");
                        DataRow dataRow = null;
                        if (dataTable.Rows.Count == 0)
                        {
                            dataRow = dataTable.NewRow();
                            dataRow["ID"] = Guid.NewGuid().ToString();
                            dataTable.Rows.Add(dataRow);
                        }
                        else
                        {
                            dataRow = dataTable.Rows[0];
                        }
                        dataRow["TABLENAME"] = TABLENAME;
                        dataRow["COLNAME"] = COLNAME;
                        dataRow["EXPRESSION"] = code;
                        dataTableCols.Merge(dataTable);
                        string ID = dataRow["ID"].ToString();

                        ContentS.Add(ID, xml);
                    }
                    if (type == "REF_GLOBLEFIELD")
                    {
                        string field = XmlCoder.GetFistNodeInnerText(xml, "CODE");
                        int rowNum = tager.X;
                        int colNum = tager.Y;
                        INormTager tag = NormUtility.GetTager(sheet, rowNum, colNum);
                        if (tag == null) return;
                        string TABLENAME = tag.TABLENAME;
                        string COLNAME = tag.COLNAME;
                        TableName = TABLENAME;
                        DataTable dataTable = IClient.GetDataTable("select * from SYS_NORM_COLREFS where  TABLENAME = '" + SqlText(TABLENAME) + "' AND COLNAME = '" + SqlText(COLNAME) + "'");
                        DataRow dataRow = null;
                        if (dataTable.Rows.Count == 0)
                        {
                            dataRow = dataTable.NewRow();
                            dataRow["ID"] = Guid.NewGuid().ToString();
                            dataTable.Rows.Add(dataRow);
                        }
                        else
                        {
                            dataRow = dataTable.Rows[0];
                        }
                        dataRow["TABLENAME"] = TABLENAME;
                        dataRow["COLNAME"] = COLNAME;
                        dataRow["GLOBLEFIELD"] = field;
                        dataTableCols.Merge(dataTable);
                        string ID = dataRow["ID"].ToString();

                        ContentS.Add(ID, xml);
                    }

                }
            }
            // The table's rows are replaced only when at least one reference was collected. The
            // delete uses the table name of the last reference handled.
            if (TableName != "" && dataTableCols.Rows.Count > 0)
            {
                IClient.ExcuteCommand("delete from SYS_NORM_COLREFS where TABLENAME = '" + SqlText(TableName) + "'");
                DataSet dataSet = new DataSet();
                DataTable insertCols = dataTableCols.Copy();
                // The rows were just deleted, so every row is written as a new one.
                insertCols.AcceptChanges();
                foreach (DataRow insertRow in insertCols.Rows) insertRow.SetAdded();
                dataSet.Tables.Add(insertCols);

                IClient.UpdateRows100(dataSet);
            }
            // Text is written per ID only after the rows exist.
            string[] keys = new string[ContentS.Count];
            ContentS.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                string ID = keys[i];
                string xml = ContentS[ID];

                DataUtility.SaveTextData("SYS_NORM_COLREFS", "ID", ID, "EXPRESSION", xml, 1024 * 10);
            }
        }

        /// <summary>
        /// Replaces the table's SYS_NORM_COLUMNS rows with one row per field tag on the sheet, so a
        /// field tagged in two cells produces two rows. Every row gets a new GUID, so IDs change on
        /// each save. The delete uses the table name of the last tag, which assumes all tags share
        /// one table. With no tags nothing is inserted. Returns the result of UpdateRows100, which
        /// Save compares with -1.
        /// </summary>
        private int SaveNormColumns(SheetView sheet)
        {
            List<INormTager> Cols = NormUtility.GetNormColumns(sheet);
            DataSet dataSet2 = IClient.GetDataSet("select * FROM SYS_NORM_COLUMNS WHERE 1<>1");
            string TableName = "";
            for (int i = 0; i < Cols.Count; i++)
            {
                DataRow dataRow2 = dataSet2.Tables[0].NewRow();

                INormTager tager = Cols[i];
                dataRow2["CANBIZEDIT"] = tager.CANBIZEDIT;
                dataRow2["CANBIZSEE"] = tager.CANBIZSEE;
                dataRow2["CODE"] = tager.CODE;
                dataRow2["CODEFML"] = tager.CODEFML;
                dataRow2["COLLENGHT"] = tager.COLLENGHT;
                dataRow2["COLNAME"] = tager.COLNAME;
                dataRow2["COLORDER"] = tager.COLORDER;
                dataRow2["COLTYPE"] = tager.COLTYPE;
                dataRow2["COMPUTEFML"] = tager.COMPUTEFML;
                dataRow2["DECIMALLEN"] = tager.DECIMALLEN;
                dataRow2["DEMOS"] = tager.DEMOS;
                dataRow2["DESCRIPTION"] = tager.DESCRIPTION;
                dataRow2["DISPTYPE"] = tager.DISPTYPE;
                string ID = Guid.NewGuid().ToString();
                dataRow2["ID"] = ID;
                dataRow2["NULLABLE"] = tager.NULLABLE;
                dataRow2["OPENTYPE"] = tager.OPENTYPE;
                dataRow2["REFFML"] = tager.REFFML;
                dataRow2["TABLENAME"] = tager.TABLENAME;
                dataRow2["VERIFYFML"] = tager.VERIFYFML;

                dataSet2.Tables[0].Rows.Add(dataRow2);
                TableName = tager.TABLENAME;
            }
            // The old rows are deleted before the new ones are inserted, so the table ends up
            // holding exactly the sheet's fields.
            string sql = "delete from SYS_NORM_COLUMNS where TABLENAME = '" + SqlText(TableName) + "'";
            IClient.ExcuteCommand(sql);
            return IClient.UpdateRows100(dataSet2);
        }

        /// <summary>
        /// Shows the selected form's ID, description, view type, folder ID, table name and notes in
        /// a text dialog. A row that no longer exists shows nothing.
        /// </summary>
        protected virtual void Property()
        {
            if (treeView_Input.SelectedNode == null) return;
            Selection selection = treeView_Input.SelectedNode.Tag as Selection;
            string ID = selection.ID;
            DataTable datatable = IClient.GetDataTable("select * from SYS_NORM_INPUT where id = '" + SqlText(ID) + "'");
            if (datatable.Rows.Count == 0) return;
            string Description = datatable.Rows[0]["DESCRIPTION"].ToString();
            string TableName = datatable.Rows[0]["TABLENAME"].ToString();
            string ViewType = datatable.Rows[0]["VIEWTYPE"].ToString();
            string Demos = datatable.Rows[0]["DEMOS"].ToString();
            string OFTYPE = datatable.Rows[0]["OFTYPE"].ToString();
            string message = "";
            message += "唯一标示：" + ID + "\r\n";
            message += "描述：" + Description + "\r\n";
            message += "类型：" + ViewType + "\r\n";
            message += "所在文件夹：" + OFTYPE + "\r\n";
            message += "后台指标集：" + TableName + "\r\n";
            message += "备注：" + Demos + "\r\n";
            MessageBoxs.ShowStringDialog(message);
        }
#endregion
#region 菜单点击
        /// <summary>
        /// Handles the sheet menu tags built in InputDesinerBaseControl.LoadMenu. Each match sets
        /// Handled, which stops that control's click handler before its own UseThisExcute. Tags
        /// that do not match fall through to it.
        /// </summary>
        protected virtual void InputControl_BeforeExcute(object sender, Cyroto.Interfaces.Interfaces.ExcuteActionArgs e)
        {
            if (e.TypeFalg == "@ADDELMARK")
            {
                AdvancedDelCell();
                e.Handled = true;
            }
            if (e.TypeFalg == "@MARKPROPERTY")
            {
                ShowMarkProperty();
                e.Handled = true;
            }
            if (e.TypeFalg == "@DELALLMARK")
            {
                BeforeDeleteMark();
                e.Handled = true;
            }
            if (e.TypeFalg == "@ADDREF")
            {
                SetREF();
                e.Handled = true;
            }
            if (e.TypeFalg == "@DELREF")
            {
                DelREF();
                e.Handled = true;
            }
            if (e.TypeFalg == "@CELLLICENSE")
            {
                CellLicenseToSheetView();
                e.Handled = true;
            }
            if (e.TypeFalg == "@SAVETODATABASEONE")
            {
                SaveToDataBaseOne();
                e.Handled = true;
            }
        }

        void Cell_DragDrop(object sender, DragEventArgs e)
        {
            Point cp = InputControl.Cell.Cell.PointToClient(new Point(e.X, e.Y));
            HitTestInformation hInfo = InputControl.Cell.Cell.HitTest(cp.X, cp.Y);
            object data = e.Data.GetData(typeof(TreeNode));
            if (data == null) return;
            TreeNode node = data as TreeNode;
            Selection selection = node.Tag as Selection;
            if (selection.TypeFlag == "@COL")
            {
                string DispType = selection.Value1;
                AddNormColumn(hInfo, DispType);
            }
        }

        void Cell_DragEnter(object sender, DragEventArgs e)
        {
            object data = e.Data.GetData(typeof(TreeNode));
            if (data == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            TreeNode node = data as TreeNode;
            Selection selection = node.Tag as Selection;
            if (selection.TypeFlag == "@COL")
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Runs before the cell control performs a row, column or file action. GRID sheets refuse
        /// row insertion and removal, and turn column insertion into appending one column at the
        /// end, which keeps fields contiguous from column 0. Otherwise the matching NormUtility
        /// refresh is called with the active position before the action goes ahead. Column removal
        /// is allowed in both views.
        /// </summary>
        void Cell_BeforeExcute(object sender, ExcuteActionArgs e)
        {
            SheetView sheet = InputControl.Cell.Cell.ActiveSheet;
            ViewType view = NormUtility.GetViewType(sheet);
            if (e.TypeFalg == "InsertRow")
            {
                if (view == ViewType.GRID)
                {
                    MessageBox.Show("GRID视图不允许插入行");
                    e.Handled = true;
                    return;
                }
                AddRow();
            }
            if (e.TypeFalg == "InserCol")
            {
                if (view == ViewType.GRID)
                {
                    MessageBox.Show("GRID视图不允许插入列，但系统给您在最后增加了一列。");
                    // The column is appended at the end and the control's own insertion is
                    // stopped, so no existing column shifts.
                    InputControl.Cell.Cell.ActiveSheet.ColumnCount += 1;
                    e.Handled = true;
                    return;
                }
                AddCol();
            }
            if (e.TypeFalg == "RemoveRow")
            {
                if (view == ViewType.GRID)
                {
                    MessageBox.Show("GRID视图不允许删除行");
                    e.Handled = true;
                    return;
                }
                RemoveRow();
            }
            if (e.TypeFalg == "RemoveCol")
            {
                RemoveCol();
            }
            // Open and LoadExcel are taken over by the importers, which create new forms instead
            // of replacing the open sheet.
            if (e.TypeFalg == "Open")
            {
                e.Handled = true;
                FromCyrotoCell();
            }
            if (e.TypeFalg == "LoadExcel")
            {
                e.Handled = true;
                FromExcel();
            }
        }
        void Cell_AfterExcute(object sender, ExcuteActionArgs e)
        {
            if (e.TypeFalg == "LoadExcel")
            {
                if (CopyTagers)
                {
                    InputControl.Cell.CellActiveSheet.Tag = CopiedTager;
                }
            }
        }

        bool CopyTagers = false;
        TagerStruct[] CopiedTagers = null;
        object CopiedTager;

        /// <summary>
        /// Every edit that the cell control reports marks the sheet unsaved.
        /// </summary>
        void Cell_DataDirty()
        {
            this.Dirty = true;
        }

        /// <summary>
        /// Hands the active row, the active column and the sheet to NormUtility.RefreshAfterAddRow.
        /// The three methods below follow the same pattern for their own edits.
        /// </summary>
        private void AddRow()
        {
            NormUtility.RefreshAfterAddRow(InputControl.Cell.Cell.ActiveSheet.ActiveRowIndex, InputControl.Cell.Cell.ActiveSheet.ActiveColumnIndex, InputControl.Cell.Cell.ActiveSheet);
        }


        private void AddCol()
        {
            NormUtility.RefreshAfterAddCol(InputControl.Cell.Cell.ActiveSheet.ActiveRowIndex, InputControl.Cell.Cell.ActiveSheet.ActiveColumnIndex, InputControl.Cell.Cell.ActiveSheet);
        }

        private void RemoveRow()
        {
            NormUtility.RefreshAfterRemoveRow(InputControl.Cell.Cell.ActiveSheet.ActiveRowIndex, InputControl.Cell.Cell.ActiveSheet.ActiveColumnIndex, InputControl.Cell.Cell.ActiveSheet);
        }



        private void RemoveCol()
        {
            NormUtility.RefreshAfterRemoveCol(InputControl.Cell.Cell.ActiveSheet.ActiveRowIndex, InputControl.Cell.Cell.ActiveSheet.ActiveColumnIndex, InputControl.Cell.Cell.ActiveSheet);
        }






        #region 授权操作

        /// <summary>
        /// Created on first use in CellLicenseTo and reused afterwards, so its state carries over
        /// between calls.
        /// </summary>
        AuthObjectDialog AuthObjectForm;

        /// <summary>
        /// Collects the field tagers under every selected range and passes them to the
        /// authorisation dialog. In GRID view the row is forced to -1, so each selected row of a
        /// column adds that column's tager again; a 3-row by 1-column selection adds it three
        /// times. Untagged cells are skipped. If nothing was collected, the dialog is not shown.
        /// </summary>
        protected void CellLicenseTo(MyCell fpSpread)
        {
            List<FarPoint.Win.Spread.Model.CellRange> cellIndex = fpSpread.Selections; // 获取选中区域
            if (cellIndex.Count == 0)
            {
                MessageBoxs.ShowInfoMessage("没有选中单元格！");
                return;
            }
            List<INormTager> Cells = new List<INormTager>();
            for (int i = 0; i < cellIndex.Count; i++)
            {
                int rowNum = 0;
                int colNum = 0;
                INormTager Tag = null;
                for (int j = 0; j < cellIndex[i].RowCount; j++)
                {
                    for (int k = 0; k < cellIndex[i].ColumnCount; k++)
                    {
                        rowNum = cellIndex[i].Row + j;
                        colNum = cellIndex[i].Column + k;
                        // The view is read per cell from the sheet's own tag, not from
                        // HereViewType.
                        switch (NormUtility.GetViewType(fpSpread.ActiveSheet))
                        {
                            case ViewType.GRID: rowNum = -1; break;
                            case ViewType.CELL: break;
                        }
                        if (NormUtility.HaveNormColumn(fpSpread.ActiveSheet, rowNum, colNum))
                        {
                            Tag = NormUtility.GetTager(fpSpread.ActiveSheet, rowNum, colNum);
                            if (Tag != null)
                            {
                                Cells.Add(Tag);
                            }
                        }
                    }
                }
            }
            if (Cells.Count == 0)
            {
                MessageBoxs.ShowInfoMessage("选中区域中没有要授权的单元格！");
                return;
            }
            if (AuthObjectForm == null) AuthObjectForm = new AuthObjectDialog();
            if (DialogResult.OK == AuthObjectForm.ShowDialog())
            {
                // Column rights are saved only when the dialog returns OK.
                AuthObjectForm.SaveColumnAuth(Cells);
            }

        }
        protected void CellLicenseToSheetView()
        {
            List<string> Tables = new List<string>();
            string TableName = NormUtility.GetTableName(InputControl.Cell.Cell.ActiveSheet);
            if (!string.IsNullOrEmpty(TableName))
            {
                Tables.Add(TableName);
                CellAuthForm frm = new CellAuthForm(Tables);
                frm.ShowDialog();
            }
            else
            {
                MessageBoxs.ShowMessage("请选择一个表单再进行单元格授权！");
            }

        }

#endregion



        #endregion


        /// <summary>
        /// Entry point for toolbar and tree menu tags. A BeforeExcute subscriber can take a message
        /// by setting Handled, which skips both the dispatch and AfterExcute. Each TypeFlag is
        /// compared in its own if, and the method always returns null.
        /// </summary>
        public override object InvokeMessage(Cyroto.Interfaces.CyrotoMessage Message)
        {
            Cyroto.Interfaces.Interfaces.ExcuteActionArgs actionArgs = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
            actionArgs.CurrentGuid = GUID;
            actionArgs.Sender = this;
            actionArgs.TypeFalg = Message.TypeFlag;
            this.OnBeforeExcute(this, actionArgs);
            if (actionArgs.Handled) return null;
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
            if (Message.TypeFlag == "@ADVANCEDDEL")
            {
                this.AdvancedDel();
            }
            if (Message.TypeFlag == "@ALLRELATIONSET")
            {
                this.AllSetSheetRelation();
            }
            if (Message.TypeFlag == "@PROPERTY")
            {
                this.Property();
            }
            if (Message.TypeFlag == "@OTHERPROPERTY")
            {
                this.OtherProperty();
            }
            if (Message.TypeFlag == "@TODATABASE")
            {
                this.SaveStructToDataBase();
            }

            if (Message.TypeFlag == "@FROMEXCEL")
            {
                this.FromExcel();
            }
            if (Message.TypeFlag == "@FROMYQUNCELL")
            {
                this.FromCyrotoCell();
            }

            if (Message.TypeFlag == "@CHECHSAME")
            {
                this.CHECHSAME();
            }
            if (Message.TypeFlag == "@CHECHCORRECT")
            {
                // @CHECHCORRECT checks every form; @CHECHCORRECTONE limits the check to the open
                // form's table.
                this.CHECHCORRECT(false);
            }
            if (Message.TypeFlag == "@CHECHCORRECTONE")
            {
                this.CHECHCORRECT(true);
            }
            if (Message.TypeFlag == "@GETCACHE")
            {
                this.GETCACHE();
            }
            actionArgs = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
            actionArgs.CurrentGuid = GUID;
            actionArgs.Sender = this;
            actionArgs.TypeFalg = Message.TypeFlag;
            this.OnAfterExcute(this, actionArgs);
            return null;
        }

        /// <summary>
        /// Reloads the local cache from the server. The tip closes on both the normal path and the
        /// exception path, and errors are not reported.
        /// </summary>
        private void GETCACHE()
        {
            try
            {
                ToolTipUtility.ShowTip("正在同步缓存，请稍后...");

                Cyroto.Services.Agent.LoadCacheFromServer();

                ToolTipUtility.CloseTip();
            }
            catch
            {
                ToolTipUtility.CloseTip();
            }
        }

        /// <summary>
        /// Checks that every field tagged on the chosen forms exists, by TABLENAME and COLNAME, in
        /// Cache.TableDictionary.Tables[1]. Answering Yes to the first prompt also rewrites
        /// SYS_NORM_COLUMNS and SYS_NORM_COLREFS from each failing form; No only reports; Cancel
        /// stops. Each form is opened through LoadInputView, so the last form checked stays on the
        /// sheet and any unsaved edits are replaced without a prompt. An error in one form is
        /// added to the report and the loop continues.
        /// </summary>
        private void CHECHCORRECT(bool OnlyOne)
        {

            bool Fix = false;
            System.Windows.Forms.DialogResult dr = MessageBoxs.ShowYesNoCancelAskMessage("如果发现问题，试图自动修复问题吗？");
            if (dr == System.Windows.Forms.DialogResult.Cancel) return;
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                Fix = true;
            }
            SaveStructDialog checkUpdateDialog = new SaveStructDialog();
            checkUpdateDialog.button_OK.Text = "确定(&O)";
            checkUpdateDialog.button_Cancel.Text = "取消(&C)";
            checkUpdateDialog.OKing += new OK(check_dia_OKing);
            checkUpdateDialog.Canceling += new Cyroto.Interfaces.Cancel(check_dia_Canceling);
            // Without OnlyOne the dialog lists all forms; with it, only forms on the open sheet's
            // table.
            if (!OnlyOne)
            {
                checkUpdateDialog.LoadInputViewCheckItems(null, "",true);
            }
            else
            {
                string TableName = NormUtility.GetTableName(InputControl.Cell.CellActiveSheet);
                checkUpdateDialog.LoadInputViewCheckItems(null, TableName, false);
            }
            checkUpdateDialog.checkBox_TableCreateOptions.Visible = false;
            checkUpdateDialog.ShowDialog();
            if (checkUpdateDialog.DialogResult != DialogResult.OK) return;

            List<HereCheckBox> selects = checkUpdateDialog.GetSelectedTbls();
            StringBuilder mess = new StringBuilder();
            int TotalCount = selects.Count;
            for (int i = 0; i < selects.Count; i++)
            {
                try
                {
                    int no = i + 1;
                    // Progress text such as 3/10 for the third of ten selected forms.
                    string notes = no.ToString() + "/" + TotalCount;
                    HereCheckBox checkBox = selects[i];
                    string ID = checkBox.ID;
                    ToolTipUtility.ShowTip(notes + ":    正在打开视图，请稍后...");
                    LoadInputView(ID);
                    ToolTipUtility.ShowTip(notes + ":    校验正确性，请稍后...");
                    List<INormTager> tagers = NormUtility.GetNormColumns(InputControl.Cell.CellActiveSheet);
                    DataTable dataTable = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1];
                    bool have = false;
                    for (int j = 0; j < tagers.Count; j++)
                    {
                        INormTager tager = tagers[j];
                        // The cache table is filtered in memory; a missing pair means the sheet
                        // has a field the cache does not know.
                        DataRow[] rows = dataTable.Select("TABLENAME = '" + tager.TABLENAME + "' AND COLNAME = '" + tager.COLNAME + "'");
                        if (rows.Length == 0)
                        {
                            string desc = checkBox.Text;
                            string err = "表单：" + desc + "【" + tager.TABLENAME + "】-->" + tager.DESCRIPTION + "【" + tager.COLNAME + "】在数据库不存在！请重新同步！";
                            mess.AppendLine(err);
                            have = true;
                        }
                    }
                    if (have)
                    {
                        mess.AppendLine("---------------------------------------------------\r\n");
                        Thread.Sleep(500);
                        if (Fix)
                        {            
                            // The repair writes the columns and then the references from the sheet
                            // that was just loaded, the same order Save uses.
                            SaveNormColumns(InputControl.Cell.CellActiveSheet);
                            SaveREF(InputControl.Cell.CellActiveSheet);
                        }
                    }
                    ToolTipUtility.CloseTip();
                }
                catch (Exception ex)
                {
                    ToolTipUtility.CloseTip();
                    mess.AppendLine("表单：" + selects[i].Text + " 校验出错：" + ex.Message);
                }
                Thread.Sleep(200);
            }
            // When a local cache is in use, a hint is appended to the report.
            if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.ISLocalCache)
            {
                mess.AppendLine("检查发现您使用的是本地缓存，如果经常出现不一致的问题，请不要用本地缓存!");
            }
            string str = mess.ToString();
            if (!string.IsNullOrEmpty(str))
            {
                MessageBoxs.ShowString(str);
            }
            else
            {
                MessageBoxs.ShowInfoMessage("所有表单都是指标项都是一致的！");
            }
        }

        /// <summary>
        /// Confirms by setting the form's DialogResult and marking the event handled;
        /// check_dia_Canceling does the same with Cancel.
        /// </summary>
        void check_dia_OKing(OkCancalArgs args)
        {
            System.Windows.Forms.Form frm = args.sender as System.Windows.Forms.Form;
            frm.DialogResult = DialogResult.OK;
            args.Handled = true;
        }

        void check_dia_Canceling(OkCancalArgs args)
        {
            System.Windows.Forms.Form frm = args.sender as System.Windows.Forms.Form;
            frm.DialogResult = DialogResult.Cancel;
            args.Handled = true;
        }

        /// <summary>
        /// Reports forms that share a table. All SYS_NORM_INPUT rows are read once, and for every
        /// table name with more than one row the IDs are gathered, each only once. Example: forms A
        /// and B on BIZ_NRM_1 and form C on BIZ_NRM_2 give a single block listing A and B. An empty
        /// report shows the all-unique message.
        /// </summary>
        private void CHECHSAME()
        {
            string sql = "select ID,TABLENAME,VIEWTYPE,DESCRIPTION from SYS_NORM_INPUT";
            DataSet data = IClient.GetDataSet(sql);
            Dictionary<string, System.Collections.Generic.List<string>> TblInputs = new Dictionary<string, List<string>>();
            for (int i = 0; i < data.Tables[0].Rows.Count; i++)
            {
                string ID = data.Tables[0].Rows[i]["ID"].ToString();
                string TABLENAME = data.Tables[0].Rows[i]["TABLENAME"].ToString();
                string VIEWTYPE = data.Tables[0].Rows[i]["VIEWTYPE"].ToString();
                string DESCRIPTION = data.Tables[0].Rows[i]["DESCRIPTION"].ToString();
                DataRow[] dataRows = data.Tables[0].Select("TABLENAME = '" + TABLENAME + "'");
                if (dataRows.Length > 1)
                {
                    for (int j = 0; j < dataRows.Length; j++)
                    {
                        string ID1 = dataRows[j]["ID"].ToString();
                        string TABLENAME1 = dataRows[j]["TABLENAME"].ToString();
                        string VIEWTYPE1 = dataRows[j]["VIEWTYPE"].ToString();
                        string DESCRIPTION1 = dataRows[j]["DESCRIPTION"].ToString();
                        if (TblInputs.ContainsKey(TABLENAME1))
                        {
                            List<string> l = TblInputs[TABLENAME1];
                            // Rows are visited once per sharing form, so the Contains check keeps
                            // each ID to a single entry.
                            if (!l.Contains(ID1))
                                l.Add(ID1);
                            TblInputs[TABLENAME1] = l;
                        }
                        else
                        {
                            List<string> l = new List<string>();
                            l.Add(ID1);
                            TblInputs.Add(TABLENAME1, l);
                        }
                    }
                }
            }
            StringBuilder sb = new StringBuilder();
            string[] keys = new string[TblInputs.Count];
            TblInputs.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                List<string> lis = TblInputs[keys[i]];
                for (int j = 0; j < lis.Count; j++)
                {
                    string ID = lis[j];
                    DataRow[] data2 = data.Tables[0].Select("ID = '" + ID + "'");
                    string mess = "";
                    if (data2.Length > 0)
                    {
                        mess = "表名称：" + data2[0]["TABLENAME"].ToString() + ",    视图类型："
                            + data2[0]["VIEWTYPE"].ToString() + ",    描述："
                            + data2[0]["DESCRIPTION"].ToString();
                    }
                    sb.AppendLine(mess);
                }
                sb.AppendLine("---------------------------------------\r\n");
            }
            string str = sb.ToString();
            if (!string.IsNullOrEmpty(str))
            {
                MessageBoxs.ShowString(str);
            }
            else
            {
                MessageBoxs.ShowInfoMessage("所有表单都是唯一的！");
            }
        }

        /// <summary>
        /// Imports a saved sheet file as a new form without touching the one that is open. The
        /// bytes are loaded into a separate CellControl, whose tags give the table name and view.
        /// The user edits the table name until it is BIZ_NRM_ plus a non-empty suffix. An existing
        /// table or form with that name asks whether to go on (Yes), enter another name (No) or
        /// stop (Cancel). A description and a folder are then chosen, the SYS_NORM_INPUT row and,
        /// for a new table, the SYS_NORM_TABLES row are inserted, and Save writes the sheet, its
        /// columns and its references.
        /// </summary>
        protected virtual void FromCyrotoCell()
        {
            MessageBoxs.ShowInfoMessage("温馨提示：从文件导入将产生新表单，不会覆盖现有已经打开的表单。");
            System.Windows.Forms.OpenFileDialog openFile = new System.Windows.Forms.OpenFileDialog();
            openFile.Filter = "CELL文件|*.CELL";
            if (openFile.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            byte[] xml = Cyroto.Common.Encoder.FileIO.ReadFileToBytes(openFile.FileName);
            CellControl cell = new CellControl();
            cell.CellData = xml;
            SheetView sheet = cell.CellActiveSheet;
            string SheetID = NormUtility.GetSheetID(sheet);
            string TableName = NormUtility.GetTableName(sheet).Trim().ToUpper();
            string tableDesc = "";
            string Demos = "";
            ViewType view = NormUtility.GetViewType(sheet);
            bool tableExists = false;


            // An existing table lends its description as the default shown in the dialog.
            if (string.IsNullOrEmpty(tableDesc) && !string.IsNullOrEmpty(TableName))
            {
                string sqlTbl = "select DESCRIPTION from SYS_NORM_TABLES where tablename = '" + SqlText(TableName) + "'";
                object tblObj = IClient.ExcuteScalar(sqlTbl);
                if (tblObj != null) tableDesc = tblObj.ToString();
            }

            while (true)
            {
                #region 表名设置
                string sourceTbl = TableName;
                string specialID = "";
                // The current suffix is proposed again: BIZ_NRM_AB12CD34 gives IndexOf 0 and
                // Substring(8, 8), which is AB12CD34. A name without the prefix gets eight GUID
                // characters instead.
                int index = sourceTbl.IndexOf("BIZ_NRM_");
                if (index != -1)
                {
                    specialID = sourceTbl.Substring(index + 8, sourceTbl.Length - index - 8);
                }
                else
                {
                    specialID = Guid.NewGuid().ToString().Substring(0, 8).ToUpper();
                }

                TableDialog dialog;
                while (true)
                {
                    dialog = new TableDialog();
                    dialog.tableControl1.ImportMode = true;
                    dialog.tableControl1.textBox_TableName.FirstValue = "BIZ_NRM_";
                    dialog.tableControl1.textBox_DESCRIPTION.Text = tableDesc;
                    dialog.tableControl1.textBox_TableName.FirstReadOnly = true;
                    dialog.tableControl1.textBox_TableName.SecondValue = specialID;
                    dialog.tableControl1.comboBox_ViewType.Text = view.ToString();
                    dialog.tableControl1.OriginalFirstTblName = dialog.tableControl1.textBox_TableName.FirstValue;
                    dialog.tableControl1.OriginalSecondTblName = dialog.tableControl1.textBox_TableName.SecondValue;
                    dialog.tableControl1.radioButton_NewTable.Checked = true;
                    dialog.tableControl1.radioButton_NewTable.Enabled = false;
                    dialog.tableControl1.radioButton_ExitTable.Enabled = false;
                    if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                    // The description is trimmed and upper-cased, like the table name.
                    tableDesc = dialog.tableControl1.textBox_DESCRIPTION.Text.Trim().ToUpper();
                    string newTableName = dialog.tableControl1.textBox_TableName.Text.Trim().ToUpper();
                    // Field tags carry their own TABLENAME, so a renamed table is written into
                    // every @NORMCOLUMN tag. SaveNormColumns then files the columns under the new
                    // name.
                    if (newTableName != TableName)
                    {
                        TableName = newTableName;
                        List<INormTager> Cols = NormUtility.GetNormColumns(sheet);
                        for (int i = 0; i < Cols.Count; i++)
                        {
                            INormTager tager = Cols[i];

                            int rowNum = tager.X;
                            int colNum = tager.Y;
                            tager.TABLENAME = newTableName;
                            string x = tager.Serialize();
                            cellUtility.AddSheetTagItem(sheet, rowNum, colNum, "@NORMCOLUMN", x);
                        }
                    }
                    Demos = dialog.tableControl1.textBox_DEMOS.Text;
                    // Accepts only names that start with BIZ_NRM_ and have a suffix: BIZ_NRM_
                    // alone is 8 characters long and XBIZ_NRM_1 does not start with the prefix, so
                    // both are asked again.
                    if (string.IsNullOrEmpty(TableName) || TableName.IndexOf("BIZ_NRM_") != 0 || TableName.Length == 8)
                    {
                        dialog.Text = "输入不符合格式，请重新输入";
                        continue;
                    }
                    break;
                }
                // A fresh SheetID is made on every pass, so the imported form never reuses the
                // file's own ID.
                SheetID = Guid.NewGuid().ToString();
                view = (ViewType)Enum.Parse(typeof(ViewType), dialog.tableControl1.comboBox_ViewType.Text.ToString());
                AddNewTags(sheet, view, TableName, SheetID);
                #endregion

                // Yes continues with the existing table, No goes back to the name dialog, and
                // Cancel ends the import.
                string sql = "select DESCRIPTION from SYS_NORM_TABLES where tablename = '" + SqlText(TableName) + "'";
                object obj = IClient.ExcuteScalar(sql);
                tableExists = obj != null;
                if (obj != null)
                {
                    DialogResult dr = MessageBoxs.ShowYesNoCancelAskMessage("编码：" + TableName + "【" + obj.ToString() + "】已经存在，是否继续？");
                    if (dr == DialogResult.No)
                    {
                        continue;
                    }
                    if (dr == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                string sqlExit = "select DESCRIPTION from SYS_NORM_INPUT where tablename = '" + SqlText(TableName) + "'";
                object objExit = IClient.ExcuteScalar(sqlExit);
                if (objExit != null)
                {
                    DialogResult dr = MessageBoxs.ShowYesNoCancelAskMessage("编码：" + TableName + "【" + objExit.ToString() + "】已经存在，是否继续？");
                    if (dr == DialogResult.No)
                    {
                        continue;
                    }
                    if (dr == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                break;
            }
            string xsql = "select ID,DESCRIPTION from SYS_NORM_INPUT where id = '" + SqlText(SheetID) + "'";
            DataSet dataSetx = IClient.GetDataSet(xsql);
            // If the new ID already belongs to a form, another ID is tagged and that form's
            // description is reused.
            if (dataSetx.Tables[0].Rows.Count > 0)
            {
                SheetID = Guid.NewGuid().ToString();
                tableDesc = dataSetx.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                AddNewTags(sheet, view, TableName, SheetID);
            }
            while (true)
            {

                // Asks until a description is given that is neither empty nor the prompt text
                // itself. The dialog's result is not checked, so closing it asks again.
                if (!string.IsNullOrEmpty(tableDesc)) break;
                NameDialog dlg = new NameDialog();
                dlg.HereValueType = Cyroto.Client.BizUI.NameDialog.ValueType.String;
                dlg.textBox_Desc.Text = "请输入表单描述";
                dlg.Text = "请输入表单描述";
                dlg.Description = "请输入表单描述";
                dlg.textBox_Desc.ImeMode = System.Windows.Forms.ImeMode.On;


                dlg.ShowDialog();
                string desc = dlg.textBox_Desc.Text.Trim().ToUpper();
                if (string.IsNullOrEmpty(desc) || desc == "请输入表单描述")
                {
                    dlg.Description = "输入不符，请重新输入:";
                    continue;
                }
                tableDesc = desc;
                break;
            }

            MessageBoxs.ShowInfoMessage("下面请选择放到哪个表单类型（文件夹）下");

            string ForlderID = "";
                TreeDialog dialog1 = new TreeDialog();
                dialog1.TreeName = "NORMINPUT";
                dialog1.TypeFlag = "@INPUTTYPE";
                dialog1.TypeFlagDesc = "表单类型（文件夹）";
                dialog1.ShowDialog();
                if (dialog1.DialogResult != DialogResult.OK) return;
                Selection selection = dialog1.ReturnSelection;
                ForlderID = selection.ID;
                string ofTypeDesc = dialog1.ReturnNode.Text;

                DataSet dataSet = IClient.GetDataSet("select ID,CODE,DESCRIPTION,TABLENAME,OFTYPE,DEMOS,VIEWTYPE FROM SYS_NORM_INPUT WHERE 1<>1");
                bool haveCaseNode = false;
                string code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUT", "CODE", "", ref haveCaseNode);
                DataRow dataRow = dataSet.Tables[0].NewRow();
      
                dataRow["ID"] = SheetID;
                dataRow["CODE"] = code;
                dataRow["DESCRIPTION"] = tableDesc;
                dataRow["TABLENAME"] = TableName;
                dataRow["OFTYPE"] = ForlderID;
                dataRow["DEMOS"] = Demos;
                dataRow["VIEWTYPE"] = view.ToString();
                dataSet.Tables[0].Rows.Add(dataRow);
                // The table row is inserted only after the form row succeeds, and only for a table
                // not yet filed. Save runs in either case, using the separate control and the new
                // SheetID.
                int rst = IClient.UpdateRows100(dataSet);

                if (rst == 1)
                {
                    DataSet dataSet2 = IClient.GetDataSet("select ID,DESCRIPTION,TABLENAME,TABLETYPE,OFTYPE,CANBIZSEE,DEMOS FROM SYS_NORM_TABLES WHERE 1<>1");
                    DataRow dataRow2 = dataSet2.Tables[0].NewRow();
                    string ID2 = Guid.NewGuid().ToString();
                    dataRow2["ID"] = ID2;
                    dataRow2["DESCRIPTION"] = tableDesc;
                    dataRow2["TABLENAME"] = TableName;
                    dataRow2["TABLETYPE"] = "BIZ";
                    dataRow2["OFTYPE"] = "000001";
                    dataRow2["CANBIZSEE"] = 1;
                    dataRow2["DEMOS"] = Demos;
                    dataSet2.Tables[0].Rows.Add(dataRow2);
                    if (!tableExists)
                    {
                        int rst2 = IClient.UpdateRows100(dataSet2);
                    }
                }
                else
                {
                    MessageBoxs.ShowWarningMessage("添加不成功！");
                }
                string m;
                int Save1 = Save(cell, SheetID, out m);
                if (Save1 == -1)
                {
                    
                    MessageBoxs.ShowWarningMessage(m);
                }
                else
                {
                    MessageBoxs.ShowInfoMessage("导入已经成功，您在类型\"" + ofTypeDesc + "\"下可以找到该表单。");
                }
        }

        /// <summary>
        /// 从EXCEL读取内容
        /// </summary>
        protected virtual void FromExcel()
        {
            // Turns each sheet chosen in ImportExcelDialog into a new form in the chosen folder.
            // For each result row, the named sheet is resized to ROWCOUNT and COLCOUNT, moved into
            // a fresh CellControl, tagged by AddNewTags, and saved with the same insert-then-Save
            // sequence as FromCyrotoCell. The summary is shown only if every Save succeeded;
            // otherwise all messages are shown together.
            MessageBoxs.ShowInfoMessage("温馨提示：从EXCEL文件导入将产生新表单，不会覆盖现有已经打开的表单。别忘了，在导入前要关闭EXCEL程序呀...");
            System.Windows.Forms.OpenFileDialog openFile = new System.Windows.Forms.OpenFileDialog();
            openFile.Filter = "EXCEL文件|*.XLS";
            if (openFile.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            FpSpread fp = new FpSpread();
            fp.OpenExcel(openFile.FileName);

            ImportExcelDialog dialog = new ImportExcelDialog();
            dialog.BindSheets(fp.Sheets);
            dialog.ShowDialog();
            if (dialog.DialogResult != System.Windows.Forms.DialogResult.OK) return;
            DataTable resultdata = dialog.Sheets;
            string ForlderID = dialog.ButtonEdit_OfForlder.Value.ToString();
            string ofTypeDesc = dialog.ButtonEdit_OfForlder.Text;

            // The progress bar must be registered in CustomCache under this key; the null cast
            // result is not checked.
            System.Windows.Forms.ToolStripProgressBar toolStripProgressBar = Cyroto.Common.ContextCache.Cache.CustomCache["IDE_SUBPROGRESSBAR"] as System.Windows.Forms.ToolStripProgressBar;
            toolStripProgressBar.Maximum = resultdata.Rows.Count;
            string messAll = "";
            bool All = true;
            for (int i = 0; i < resultdata.Rows.Count; i++)
            {
                toolStripProgressBar.Value = i + 1;
                DataRow row = resultdata.Rows[i];
                string SheetID = Guid.NewGuid().ToString();
                string SheetName = row["SHEETNAME"].ToString().Trim().ToUpper();
                string tableDesc = row["TBLDESC"].ToString().Trim().ToUpper();
                string TableName = row["TABLENAME"].ToString().Trim().ToUpper();
                // int.Parse throws on a non-numeric count, which ends the import partway through
                // the list.
                int rowcount = int.Parse(row["ROWCOUNT"].ToString().Trim().ToUpper());
                int colcount = int.Parse(row["COLCOUNT"].ToString().Trim().ToUpper());
                string viewtype = row["VIEWTYPE"].ToString().Trim().ToUpper();
                string demos = row["DESMOS"].ToString().Trim().ToUpper();
                // A sheet named in the dialog but not found in the workbook is skipped silently.
                SheetView sheet = GetSheet(fp.Sheets, SheetName);
                if (sheet == null) continue;
                sheet.RowCount = rowcount;
                sheet.ColumnCount = colcount;

                CellControl cell = new CellControl();
                // Clearing the sheets first leaves the new control holding only the imported
                // sheet, which is the one Save reads.
                cell.Cell.Sheets.Clear();
                cell.Cell.Sheets.Add(sheet);
                ViewType view = ViewType.CELL;
                // Any view text other than GRID becomes CELL.
                if (viewtype == "GRID") view = ViewType.GRID;
                AddNewTags(sheet, view, TableName, SheetID);



                string sql = "select DESCRIPTION from SYS_NORM_TABLES where tablename = '" + SqlText(TableName) + "'";
                object obj = IClient.ExcuteScalar(sql);
                // An existing table's description overrides the one typed in the dialog.
                if (obj != null) tableDesc = obj.ToString();


                DataSet dataSet = IClient.GetDataSet("select ID,CODE,DESCRIPTION,TABLENAME,OFTYPE,DEMOS,VIEWTYPE FROM SYS_NORM_INPUT WHERE 1<>1");
                bool haveCaseNode = false;
                string code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUT", "CODE", "", ref haveCaseNode);
                DataRow dataRow = dataSet.Tables[0].NewRow();

                dataRow["ID"] = SheetID;
                dataRow["CODE"] = code;
                dataRow["DESCRIPTION"] = tableDesc;
                dataRow["TABLENAME"] = TableName;
                dataRow["OFTYPE"] = ForlderID;
                dataRow["DEMOS"] = demos;
                dataRow["VIEWTYPE"] = view.ToString();
                dataSet.Tables[0].Rows.Add(dataRow);
                int rst = IClient.UpdateRows100(dataSet);

                if (rst == 1)
                {
                    DataSet dataSet2 = IClient.GetDataSet("select ID,DESCRIPTION,TABLENAME,TABLETYPE,OFTYPE,CANBIZSEE,DEMOS FROM SYS_NORM_TABLES WHERE 1<>1");
                    DataRow dataRow2 = dataSet2.Tables[0].NewRow();
                    string ID2 = Guid.NewGuid().ToString();
                    dataRow2["ID"] = ID2;
                    dataRow2["DESCRIPTION"] = tableDesc;
                    dataRow2["TABLENAME"] = TableName;
                    dataRow2["TABLETYPE"] = "BIZ";
                    dataRow2["OFTYPE"] = "000001";
                    dataRow2["CANBIZSEE"] = 1;
                    dataRow2["DEMOS"] = demos;
                    dataSet2.Tables[0].Rows.Add(dataRow2);
                    if (obj == null)
                    {
                        int rst2 = IClient.UpdateRows100(dataSet2);
                    }
                }
                else
                {
                    MessageBoxs.ShowWarningMessage("添加不成功！");
                }
                string mess;
                int Save1 = Save(cell, SheetID, out mess);
                // Every sheet's message is collected, but the list is shown only when some save
                // failed.
                messAll += mess + "\r\n";
                if (Save1 == -1)
                {
                    All = false;
                }
            }
            if (All)
            {
                MessageBoxs.ShowInfoMessage("导入完成，您可以在“" + ofTypeDesc + "”下找到这些表单");
            }
            else
            {
                MessageBoxs.ShowWarningMessage(messAll);
            }
            // Resets the bar for the next use.
            toolStripProgressBar.Value = 0;
        }


        /// <summary>
        /// 给SHEET添加属性，如CELL或GRID，表名及唯一标识
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="viewType"></param>
        /// <param name="TableName"></param>
        /// <param name="SheetID"></param>
        protected void AddNewTags(SheetView sheet, ViewType viewType, string TableName, string SheetID)
        {
            // Uses the same positions that LoadInputView reads: table name and view on (-1, -1),
            // sheet ID on cell (0, 0).
            cellUtility.AddSheetTagItem(sheet, -1, -1, "@TABLENAME", TableName);
            cellUtility.AddSheetTagItem(sheet, -1, -1, "@VIEWTYPE", viewType.ToString());
            cellUtility.AddSheetTagItem(sheet, 0, 0, "@SheetID", SheetID);
        }

        /// <summary>
        /// Returns the first sheet whose name matches after trimming and upper-casing both sides,
        /// or null when none matches.
        /// </summary>
        private SheetView GetSheet(SheetViewCollection Sheets, string SheetName)
        {
            for (int i = 0; i < Sheets.Count; i++)
            {
                if (Sheets[i].SheetName.ToUpper().Trim() == SheetName.ToUpper().Trim())
                {
                    return Sheets[i];
                }
            }
            return null;
        }

        private void OtherProperty()
        {
            Sheetproperty dialog = new Sheetproperty();
            bool OneToOne = NormUtility.IsOntToOne(InputControl.Cell.Cell.ActiveSheet);
            dialog.checkBox_OneToOne.Checked = OneToOne;
            dialog.ShowDialog();
            if (dialog.DialogResult != DialogResult.OK) return;
            bool ISOneToOne = dialog.checkBox_OneToOne.Checked;
            if (ISOneToOne)
            {
                cellUtility.AddSheetTagItem(InputControl.Cell.CellActiveSheet, -1, -1, "@ONETOONE", ISOneToOne.ToString());
            }
            else
            {
                cellUtility.RemoveSheetTagItem(InputControl.Cell.CellActiveSheet, -1, -1, "@ONETOONE");
            }

        }



        #region DICTIONARY

        #region 全指标设置
        void AllSetSheetRelation()
        {

            // All the work is done in NormUtility.SetAllSheetRelation; nothing on the open sheet
            // changes here.
            NormUtility.SetAllSheetRelation();
        }
        #endregion


        #endregion

        /// <summary>
        /// 显示参照
        /// </summary>
        public void Displays()
        {
            // While the toggle is checked, paints every @NORMREF position dark blue and saves its
            // original colour under a "row,column" key. GRID row -1 maps to row 0, where column
            // fields are painted, so a reference at (-1, 3) is saved under "0,3". Unchecking
            // restores the colours. NotInitFinished and InitFinished wrap the change on both
            // paths.
            SheetView sheet = InputControl.Cell.Cell.ActiveSheet;
            CellLoaderUtility.NotInitFinished(sheet);
            try
            {
                if (DisplayREFZon.Checked)
                {
                    // Colours from an earlier highlight are dropped before the new ones are
                    // recorded.
                    this.originalColors.Clear();

                    // The sheet index is saved so that ReCoverColor restores the sheet that was
                    // painted, even if another sheet is active by then.
                    originalSheetIndex = this.InputControl.Cell.Cell.ActiveSheetIndex;
                    TagerStruct[] tagers = cellUtility.GetSheeTagItems(sheet, "@NORMREF");
                    for (int i = 0; i < tagers.Length; i++)
                    {
                        TagerStruct tager = tagers[i];
                        int rowNum = tager.X;
                        if (rowNum == -1) rowNum = 0;
                        int colNum = tager.Y;
                        string key = rowNum.ToString() + "," + colNum.ToString();
                        this.originalColors.Add(key, sheet.Cells[rowNum, colNum].BackColor);
                        sheet.Cells[rowNum, colNum].BackColor = Color.DarkBlue;
                    }
                }
                else
                {
                    this.ReCoverColor();
                }
                CellLoaderUtility.InitFinished(sheet);
            }
            catch
            {
                CellLoaderUtility.InitFinished(sheet);
            }
        }


        /// <summary>
        /// 恢复原来的颜色
        /// </summary>
        private void ReCoverColor()
        {
            // Splits each key back into row and column, so "0,3" gives row 0 and column 3. Nothing
            // runs before the first highlight, because originalSheetIndex starts at -1. Errors are
            // swallowed.
            if (this.originalColors == null) return;
            if (this.originalSheetIndex == -1) return;
            SheetView activesheet = this.InputControl.Cell.Cell.Sheets[this.originalSheetIndex];
            try
            {
                string[] keys = new string[originalColors.Count];
                this.originalColors.Keys.CopyTo(keys, 0);
                for (int i = 0; i < keys.Length; i++)
                {
                    Color color = originalColors[keys[i]];
                    string[] pos = keys[i].Split(",".ToCharArray());
                    int rowNum = int.Parse(pos[0]);
                    int colNum = int.Parse(pos[1]);
                    if (rowNum == -1) rowNum = 0;
                    activesheet.Cells[rowNum, colNum].BackColor = color;
                }

            }
            catch { }
        }



        /// <summary>
        /// Original background colours of highlighted cells, keyed "row,column"; filled by Displays
        /// and read by ReCoverColor.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Color> originalColors = new Dictionary<string, Color>();
        /// <summary>
        /// 参照工作表
        /// </summary>
        protected int originalSheetIndex = -1;

        #region 其他处理，通常与数据相关
        /// <summary>
        /// Opens the structure dialog with check items for the open form's table; the dialog does
        /// the work.
        /// </summary>
        private void SaveStructToDataBase()
        {
            SaveStructDialog save = new SaveStructDialog();
            string TableName = NormUtility.GetTableName(InputControl.Cell.CellActiveSheet);
            save.LoadCheckItems(null, TableName, false);
            save.ShowDialog();
        }

        private void SaveToDataBaseOne()
        {
            SaveStructToDataBase();
            SaveStructDialog save;
            List<string> ids;
            string TableName;
        }

        void ShowMarkProperty()
        {
            TagerStruct[] tagers = cellUtility.GetSheeTagItems(InputControl.Cell.CellActiveSheet, "@VIEWTYPE");
            if (tagers.Length == 0)
            {
                return;
            }
            string Vew = tagers[0].Content;
            if (Vew.ToUpper().Trim() == "CELL")
            {
                CellShowCellProperty();
            }
            if (Vew.ToUpper().Trim() == "GRID")
            {
                GridShowCellProperty();
            }
        }
        #region 显示标记

        /// <summary>
        /// Lists every tag at the active cell by kind. Fields show their definition, references
        /// show their type and target, and time, dropdown and chart tags show only their position.
        /// Tags with no content are skipped, and the dialog opens even when the text is empty.
        /// </summary>
        protected virtual void CellShowCellProperty()
        {
            SheetView sheet = InputControl.Cell.CellActiveSheet;
            int rowNum = sheet.ActiveRowIndex;
            int colNum = sheet.ActiveColumnIndex;
            TagerStruct[] tagers = cellUtility.GetSheeTagItems(sheet, rowNum, colNum);
            string Mess = "";
            for (int i = 0; i < tagers.Length; i++)
            {
                if (string.IsNullOrEmpty(tagers[i].TypeFlag)) continue;
                string typeflag = tagers[i].TypeFlag;
                #region 一般指标
                if (typeflag == "@NORMCOLUMN")
                {
                    string content = tagers[i].Content;
                    if (string.IsNullOrEmpty(content)) continue;
                    NormTager tager = new NormTager();
                    tager.Deserialize(content);
                    Mess += "------------------------------------\r\n\r\n";
                    Mess += "定义类型：指标项【" + typeflag + "】\r\n";
                    Mess += "指标项:" + tager.DESCRIPTION + "【" + tager.COLNAME + "】\r\n";
                    Mess += "指标集:" + tager.TABLENAME + "\r\n";
                    Mess += "类型:" + tager.DISPTYPE + "【" + tager.COLTYPE + "】\r\n";
                    Mess += "长度:" + tager.COLLENGHT.ToString() + "\r\n";
                    Mess += "小数位数:" + tager.DECIMALLEN + "\r\n";
                    Mess += "可否编辑:" + tager.CANBIZEDIT.ToString() + "\r\n";
                    Mess += "备注:" + tager.DEMOS + "\r\n";
                    Mess += "横坐标:" + rowNum.ToString() + "\r\n";
                    Mess += "纵坐标:" + colNum.ToString() + "\r\n\r\n";
                }
                #endregion
                #region 参照
                if (typeflag == "@NORMREF")
                {
                    string content = tagers[i].Content;
                    if (string.IsNullOrEmpty(content)) continue;
                    Mess += "------------------------------------\r\n\r\n";
                    Mess += "定义类型：参照【" + XmlCoder.GetFistNodeInnerText(content, "DOCUMENTTYPE") + "】\r\n";
                    Mess += "参照对象:" + XmlCoder.GetFistNodeInnerText(content, "DESCRIPTION") + "【" + XmlCoder.GetFistNodeInnerText(content, "CODE") + "】\r\n";
                    Mess += "横坐标:" + rowNum.ToString() + "\r\n";
                    Mess += "纵坐标:" + colNum.ToString() + "\r\n\r\n";
                }
                #endregion
                #region 特殊时间
                if (typeflag == "@SPECIALTIMECELL")
                {
                    string content = tagers[i].Content;
                    if (string.IsNullOrEmpty(content)) continue;
                    Mess += "------------------------------------\r\n\r\n";
                    Mess += "定义类型：超级时间单元格\r\n";
                    Mess += "横坐标:" + rowNum.ToString() + "\r\n";
                    Mess += "纵坐标:" + colNum.ToString() + "\r\n\r\n";
                }
                #endregion
                #region 特殊下拉指标
                if (typeflag == "@SPECIALDOWNLISTCELL")
                {
                    string content = tagers[i].Content;
                    if (string.IsNullOrEmpty(content)) continue;
                    Mess += "------------------------------------\r\n\r\n";
                    Mess += "定义类型：下拉单元格\r\n";
                    Mess += "横坐标:" + rowNum.ToString() + "\r\n";
                    Mess += "纵坐标:" + colNum.ToString() + "\r\n\r\n";
                }
                #endregion
                #region 图表
                if (typeflag == "@CHARTWIZARD")
                {
                    string content = tagers[i].Content;
                    if (string.IsNullOrEmpty(content)) continue;
                    Mess += "------------------------------------\r\n\r\n";
                    Mess += "定义类型：图表\r\n";
                    Mess += "横坐标:" + rowNum.ToString() + "\r\n";
                    Mess += "纵坐标:" + colNum.ToString() + "\r\n\r\n";
                }
                #endregion
            }
            MessageBoxs.ShowStringDialog(Mess);
        }
        /// <summary>
        /// Reads the tags on the active column at row -1, so only fields and references are listed,
        /// with -1 as the row.
        /// </summary>
        protected virtual void GridShowCellProperty()
        {
            SheetView sheet = InputControl.Cell.CellActiveSheet;
            int rowNum = -1;
            int colNum = sheet.ActiveColumnIndex;
            TagerStruct[] tagers = cellUtility.GetSheeTagItems(sheet, rowNum, colNum);
            string Mess = "";
            for (int i = 0; i < tagers.Length; i++)
            {
                if (string.IsNullOrEmpty(tagers[i].TypeFlag)) continue;
                string typeflag = tagers[i].TypeFlag;
                #region 一般指标
                if (typeflag == "@NORMCOLUMN")
                {
                    string content = tagers[i].Content;
                    if (string.IsNullOrEmpty(content)) continue;
                    NormTager tager = new NormTager();
                    tager.Deserialize(content);
                    Mess += "------------------------------------\r\n\r\n";
                    Mess += "定义类型：指标项【" + typeflag + "】\r\n";
                    Mess += "指标项:" + tager.DESCRIPTION + "【" + tager.COLNAME + "】\r\n";
                    Mess += "指标集:" + tager.TABLENAME + "\r\n";
                    Mess += "类型:" + tager.DISPTYPE + "【" + tager.COLTYPE + "】\r\n";
                    Mess += "长度:" + tager.COLLENGHT.ToString() + "\r\n";
                    Mess += "小数位数:" + tager.DECIMALLEN + "\r\n";
                    Mess += "可否编辑:" + tager.CANBIZEDIT.ToString() + "\r\n";
                    Mess += "备注:" + tager.DEMOS + "\r\n";
                    Mess += "横坐标:" + rowNum.ToString() + "\r\n";
                    Mess += "纵坐标:" + colNum.ToString() + "\r\n\r\n";
                }
                #endregion
                #region 参照
                if (typeflag == "@NORMREF")
                {
                    string content = tagers[i].Content;
                    if (string.IsNullOrEmpty(content)) continue;
                    Mess += "------------------------------------\r\n\r\n";
                    Mess += "定义类型：参照【" + XmlCoder.GetFistNodeInnerText(content, "DOCUMENTTYPE") + "】\r\n";
                    Mess += "参照对象:" + XmlCoder.GetFistNodeInnerText(content, "DESCRIPTION") + "【" + XmlCoder.GetFistNodeInnerText(content, "CODE") + "】\r\n";
                    Mess += "横坐标:" + rowNum.ToString() + "\r\n";
                    Mess += "纵坐标:" + colNum.ToString() + "\r\n\r\n";
                }
                #endregion
            }
            MessageBoxs.ShowStringDialog(Mess);
        }


        #endregion
        #region 高级删除

        void AdvancedDelCell()
        {
            TagerStruct[] tagers = cellUtility.GetSheeTagItems(InputControl.Cell.CellActiveSheet, "@TABLENAME");
            if (tagers.Length == 0)
            {
                return;
            }
            string TableName = tagers[0].Content;
            tagers = cellUtility.GetSheeTagItems(InputControl.Cell.CellActiveSheet, "@VIEWTYPE");
            if (tagers.Length == 0)
            {
                return;
            }
            string Vew = tagers[0].Content;
            if (Vew.ToUpper().Trim() == "CELL")
            {
                CellAdvancedDelCell(TableName);
            }
            if (Vew.ToUpper().Trim() == "GRID")
            {
                GridAdvancedDelCell(TableName);
            }

        }

        /// <summary>
        /// Removes the fields in the selected columns and can also remove them from the backend:
        /// NormAgent.DeleteColStruct drops the physical column and its SYS_NORM_COLUMNS row is
        /// deleted. A deleted backend row also makes the later lookup drop the field from
        /// AllNormTables. Without backend deletion the field stays in AllNormTables and returns to
        /// the not-used submenu. Failures are listed as "1. …", "2. …" and shown at the end.
        /// </summary>
        private void GridAdvancedDelCell(string TableName)
        {
            DeleteInput deleteInput = new DeleteInput();
            deleteInput.checkBox_DelTable.Text = "同步删除后台指标";
            // The option that deletes forms sharing a table does not apply to single fields, so it
            // is hidden.
            deleteInput.checkBox_AllSameTblInput.Visible = false;
            deleteInput.ShowDialog();
            if (deleteInput.DialogResult != DialogResult.OK) return;
            bool delFromDatabase = deleteInput.checkBox_DelTable.Checked;
            if (delFromDatabase)
            {
                if (MessageBoxs.ShowYesNoAskMessage("一旦删除不能恢复，您确定要删除吗？") != DialogResult.Yes)
                {
                    return;
                }
            }
            int a, b, c, d;
            InputControl.Cell.GetSelection(out a, out b, out c, out d);
            string mess = "";
            int i = 0;
            // All the table's SYS_NORM_COLUMNS rows are read before any deletion and saved
            // afterwards as XML under RECOVER.
            DataSet dataSet = IClient.GetDataSet("select * from SYS_NORM_COLUMNS where TABLENAME = '" + SqlText(TableName) + "'");
         
            for (int j = b; j < b + d; j++)
            {
                TagerStruct tager = cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, -1, j, "@NORMCOLUMN");
                if (string.IsNullOrEmpty(tager.Content)) continue;
                InputControl.Cell.CellActiveSheet.Cells[0, j].BackColor = Color.White;
                NormTager tag = new NormTager();
                tag.Deserialize(tager.Content);
                string colname = tag.COLNAME;
                string description = tag.DESCRIPTION;
                NormTables[TableName].Fields.Remove(colname);
                NormTables[TableName].FieldDescriptions.Remove(description);
                if (delFromDatabase)
                {
                    // Each backend step is checked for -1 on its own, so a failed structure drop
                    // still lets the row delete run.
                    int n = Interfaces.NormAgent.DeleteColStruct(TableName, colname);
                    if (n == -1)
                    {
                        i++;
                        mess += i.ToString() + ". " + description + "后台指标基表字段删除失败 \r\n";
                    }
                    string sqlcol = "delete from SYS_NORM_COLUMNS where tablename = '" + SqlText(TableName) + "' AND COLNAME = '" + SqlText(colname) + "'";
                    n = IClient.ExcuteCommand(sqlcol);
                    if (n == -1)
                    {
                        i++;
                        mess += i.ToString() + ". " + description + "后台指标删除失败 \r\n";
                    }
                }
                // Runs after the optional backend delete, so the outcome of this lookup depends on
                // the option chosen above.
                string sql = "select ID from SYS_NORM_COLUMNS where COLNAME = '" + SqlText(colname) + "' AND TABLENAME = '" + SqlText(tag.TABLENAME) + "'";
                object obj = IClient.ExcuteScalar(sql);
                if (obj == null)
                {
                    AllNormTables[TableName].Fields.Remove(colname);
                    AllNormTables[TableName].FieldDescriptions.Remove(description);
                }
                cellUtility.RemoveSheetTagItems(InputControl.Cell.Cell.ActiveSheet, -1, j);
                sql = "delete from SYS_NORM_COLREFS where TABLENAME = '" + SqlText(TableName) + "' and COLNAME = '" + SqlText(colname) + "'";
                IClient.ExcuteCommand(sql);
            }
            string x = DataSetCoder.SerializeDataSetToXml(dataSet);
            DataUtility.SaveStringData("", "RECOVER\\" + DateTime.Today.Date.ToShortDateString() + "-" + Guid.NewGuid().ToString().Substring(0, 8) + ".xml", x, 10240, "utf-8");
            LoadNormMenu(TableName);
            Dirty = true;
            if (mess != "") MessageBoxs.ShowWarningMessage(mess);
        }


        /// <summary>
        /// Does the same as GridAdvancedDelCell for every cell of the selected block, rows a to
        /// a+c-1 and columns b to b+d-1. Tags are removed only from cells that hold a field.
        /// </summary>
        private void CellAdvancedDelCell(string TableName)
        {
            DeleteInput deleteInput = new DeleteInput();
            deleteInput.checkBox_DelTable.Text = "同步删除后台指标";
            deleteInput.checkBox_AllSameTblInput.Visible = false;
            deleteInput.ShowDialog();
            if (deleteInput.DialogResult != DialogResult.OK) return;
            bool delFromDatabase = deleteInput.checkBox_DelTable.Checked;
            if (delFromDatabase)
            {
                if (MessageBoxs.ShowYesNoAskMessage("一旦删除不能恢复，您确定要删除吗？") != DialogResult.Yes)
                {
                    return;
                }
            }
            int a, b, c, d;
            InputControl.Cell.GetSelection(out a, out b, out c, out d);
            string mess = "";
            int i = 0;
            DataSet dataSet = IClient.GetDataSet("select * from SYS_NORM_COLUMNS where TABLENAME = '" + SqlText(TableName) + "'");
            for (int m = a; m < a + c; m++)
            {
                for (int j = b; j < b + d; j++)
                {
                    TagerStruct tager = cellUtility.GetSheetTagItem(InputControl.Cell.CellActiveSheet, m, j, "@NORMCOLUMN");
                    if (string.IsNullOrEmpty(tager.Content)) continue;
                    InputControl.Cell.CellActiveSheet.Cells[m, j].BackColor = Color.White;
                    NormTager tag = new NormTager();
                    tag.Deserialize(tager.Content);
                    string colname = tag.COLNAME;
                    string description = tag.DESCRIPTION;
                    NormTables[TableName].Fields.Remove(colname);
                    NormTables[TableName].FieldDescriptions.Remove(description);
                    if (delFromDatabase)
                    {
                        int n = Interfaces.NormAgent.DeleteColStruct(TableName, colname);
                        if (n == -1)
                        {
                            i++;
                            mess += i.ToString() + ". " + description + "后台指标基表字段删除失败 \r\n";
                        }
                        string sqlcol = "delete from SYS_NORM_COLUMNS where tablename = '" + SqlText(TableName) + "' AND COLNAME = '" + SqlText(colname) + "'";
                        n = IClient.ExcuteCommand(sqlcol);
                        if (n == -1)
                        {
                            i++;
                            mess += i.ToString() + ". " + description + "后台指标删除失败 \r\n";
                        }
                    }
                    string sql = "select ID from SYS_NORM_COLUMNS where COLNAME = '" + SqlText(colname) + "' AND TABLENAME = '" + SqlText(tag.TABLENAME) + "'";
                    object obj = IClient.ExcuteScalar(sql);
                    if (obj == null)
                    {
                        AllNormTables[TableName].Fields.Remove(colname);
                        AllNormTables[TableName].FieldDescriptions.Remove(description);
                    }
                    cellUtility.RemoveSheetTagItems(InputControl.Cell.Cell.ActiveSheet, m, j);
                    sql = "delete from SYS_NORM_COLREFS where TABLENAME = '" + SqlText(TableName) + "' and COLNAME = '" + SqlText(colname) + "'";
                    IClient.ExcuteCommand(sql);
                }

            }
            string x = DataSetCoder.SerializeDataSetToXml(dataSet);
            DataUtility.SaveStringData("", "RECOVER\\" + DateTime.Today.Date.ToShortDateString() + "-" + Guid.NewGuid().ToString().Substring(0, 8) + ".xml", x, 10240, "utf-8");
            LoadNormMenu(TableName);
            Dirty = true;
            if (mess != "") MessageBoxs.ShowWarningMessage(mess);
        }
        #endregion
        
        #endregion


        /// <summary>
        /// Reports false while there are unsaved edits.
        /// </summary>
        public override bool VerifyClosing()
        {
            return !this.Dirty;
        }

        void AddTblOK(OkCancalArgs e)
        {

        }

        void AddTblItemChanged(object sender, Cyroto.Interfaces.Interfaces.EditorArgs e)
        {

        }


        /// <summary>
        /// Accepts every message.
        /// </summary>
        public override bool AuthMessage(CyrotoMessage Message)
        {
            return true;
        }


    }
}

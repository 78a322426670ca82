/*
 * A form for designing card layouts. The left tool panel holds two trees in tabs: stored cards and
 * business tables with their columns. Double-clicking a column adds an editor named "table.column"
 * below the existing ones. Double-clicking a card clears the editors and rebuilds them from the
 * XML stored in SYS_CARDINPUT.EXPRESSION, and Serialize and DeSerialize convert between that XML
 * and the editors' names and bounds. Saving either rewrites a stored card's EXPRESSION, or, once
 * New has set bln_New, collects card metadata in FormCardName and sends a fresh row built by
 * UpdateCardInpt. str_FlagTableName and the table prefix of the first editor's name are used to
 * warn, without blocking, when fields of different tables are mixed on one card.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Cyroto.Client;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit.ButtonEditors;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using System.Xml;
using Cyroto.Client.BizUIS;
using Hosting = Cyroto.Hosting;


namespace CardDesign
{
    /// <summary>
    /// Implements ICardDesigner on the host main form and relies on the inherited members form,
    /// Panel_Tool, MyMenuStrip, MyToolStrip, AddControl and DeleteControl, none of which this class
    /// defines.
    /// </summary>
    public class FormCardDesign : Hosting.frmMain, ICardDesigner
    {
        /// <summary>
        ///卡片选择树
        /// </summary>
        private TreeView  tv1 = new TreeView();
        /// <summary>
        /// 字段选择树
        /// </summary>
        private TreeView tv2 = new TreeView();
        /// <summary>
        /// Holds the card tree at tab index 0 and the business tree at index 1. The selected index
        /// decides whether New is enabled, and rename and delete act only while index 0 is
        /// selected.
        /// </summary>
        private TabControl tbC = new TabControl();
        /// <summary>
        /// Kept as a field rather than a local so that tbC_SelectedIndexChanged can enable and
        /// disable it after LoadToolBar has placed it.
        /// </summary>
        private ToolStripButton btn_New = new ToolStripButton(ToolText.New, Picture.New);
        /// <summary>
        /// 创建新文档
        /// </summary>
        private ToolStripMenuItem AddMenuItem = new ToolStripMenuItem();
        /// <summary>
        /// SaveCardView reads this flag to choose between rewriting the selected card's layout
        /// (false) and collecting metadata for a new card (true).
        /// </summary>
        private bool bln_New = false;
        /// <summary>
        /// Remembers the last table node clicked in the business tree, so that an empty canvas can
        /// be checked against the table the user picked before.
        /// </summary>
        private string str_FlagTableName = string.Empty;
        private System.ComponentModel.IContainer components = null;

        public FormCardDesign()
        {
            InitializeComponent();
            // Starts disabled because LoadControls selects the card-tree tab, and only switching
            // to the business-tree tab enables New.
            btn_New.Enabled = false;
        }
        /// <summary>
        /// Xml序列码
        /// </summary>
        /// <param name="str_xml"></param>
        public void DeSerialize(string str_xml)
        {
            // Each ITEM_ACTION element becomes one editor, in document order. When the list is
            // null or empty, the method returns and leaves the existing controls as they are.
            XmlNodeList xmlList = XmlCoder.GetNodeList(str_xml, "ITEM_ACTION");
            if (xmlList != null && xmlList.Count > 0)
            {
                for (int i = 0; i < xmlList.Count; i++)
                {
                    string str_Name = XmlCoder.GetFistNodeInnerText(xmlList[i].OuterXml, "TAG");
                    // Convert.ToInt32 throws FormatException when X, Y, W or H holds text that is
                    // not an integer, so one malformed element stops the rest from loading.
                    int int_x = Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xmlList[i].OuterXml, "X"));
                    int int_y = Convert.ToInt32( XmlCoder.GetFistNodeInnerText(xmlList[i].OuterXml, "Y"));
                    int int_Width = Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xmlList[i].OuterXml, "W"));
                    int int_Hight = Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xmlList[i].OuterXml, "H"));
                    BizEditor Editor = (BizEditor)AddControl(typeof(BizEditor));
                    // The TAG is used for both Name and ColExpression, so a round trip keeps the
                    // "table.column" form that AddControls creates and that the same-table checks
                    // split on '.'.
                    Editor.Name = str_Name;
                    Editor.ColExpression = str_Name;
                    // SetBounds takes left, top, width and height, matching the X, Y, W and H that
                    // Serialize writes from Left, Top, Width and Height.
                    Editor.SetBounds(int_x, int_y, int_Width, int_Hight);
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Xml序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        { 
            // Opens the root element with a fixed GLB_PROPERTIES block. DeSerialize reads only
            // ITEM_ACTION elements, so this block plays no part when a layout is reloaded.
            string str_xml = "<MARKER_INPUT> <GLB_PROPERTIES> <NAME></NAME>  <NAME></NAME> <VALUE></VALUE> <VALUE>CARDVIEW</VALUE> </GLB_PROPERTIES>";
            // Emits one ITEM_ACTION per control in collection order. For example, a control named
            // T.C at (260, 10) with size 100×20 gives TAG T.C, X 260, Y 10, W 100 and H 20.
            for (int i = 0; i < form.Controls.Count; i++)
            {
                // Y is the control's Top, the top edge that DeSerialize and the card runtime pass
                // to SetBounds.
                str_xml += "\r\n" + "<ITEM_ACTION> \r\n<TAG>" + form.Controls[i].Name + "</TAG>\r\n<X>" + form.Controls[i].Left + "</X>\r\n<Y>" + form.Controls[i].Top + "</Y>" + "\r\n<W>" + form.Controls[i].Width + "</W>\r\n<H>" + form.Controls[i].Height + "</H>\r\n\r\n</ITEM_ACTION> \r\n";
            }
            // Closes the root element opened in the header. Without it the stored expression would
            // not be a complete XML document when DeSerialize parses it.
            str_xml = str_xml + "\r\n</MARKER_INPUT>\r\n";
            return str_xml;

        }

        /// <summary>
        /// 加载树
        /// </summary>
        /// <param name="TreeName"></param>
        public void LoadListTree(string TreeName)
        {
            Cyroto.Client.BizUIS.BizUIS treeForm = new Cyroto.Client.BizUIS.BizUIS();
            // Fills the card tree with the tree named by TreeName. LoadUI passes CARDTREE.
            treeForm.LoadTrees(tv1, TreeName);
        }
        /// <summary>
        /// 加载表树
        /// </summary>
        /// <param name="TreeName"></param>
        public void LoadTblDictionaryTree(string TreeName)
        {
            Cyroto.Client.BizUI.BizTrees bizproject = new Cyroto.Client.BizUI.BizTrees();
            // Fills the business tree with table and column nodes. Later handlers read these
            // nodes' Selection tags for TypeFlag @TABLE or @COLUMN, Value3 and Value.
            bizproject.GetTableTypeTree(tv2);//加载数据字典
        }

        /// <summary>
        /// 加载界面
        /// </summary>
        public void LoadUI()
        {
            // Builds the tabbed tool panel first, then fills both trees. Each tree is already
            // docked in its tab page when its nodes arrive.
            LoadControls();
            LoadListTree("CARDTREE");
            LoadTblDictionaryTree("");
           
        }


        /// <summary>
        /// 加载布局控件
        /// </summary>
        protected virtual void LoadControls()
        {
            tv1.Dock = DockStyle.Fill;
            tv2.Dock = DockStyle.Fill;
            TabPage tbP = new TabPage();
            tbP.Dock = DockStyle.Fill;
            tbP.Text = "卡片树";
            tbP.Controls.Add(tv1);
            TabPage tbP1 = new TabPage();
            tbP1.Dock = DockStyle.Fill;
            tbP1.Text = "业务树";
            tbP1.Controls.Add(tv2);
            // Tabs sit at the bottom of the tool panel, and SelectedIndex 0 makes the card tree
            // the starting tab.
            tbC.Alignment = TabAlignment.Bottom;
            tbC.Controls.Add (tbP );
            tbC.Controls.Add (tbP1 );
            tbC.Dock = DockStyle.Fill;
            tbC.SelectedIndex = 0;
            Panel_Tool.Controls.Add(tbC);
        }
        /// <summary>
        /// 加载视图
        /// </summary>
        /// <param name="ViewID"></param>
        public void LoadView(string ViewID  )
        {
            // EscapeSql doubles single quotes in the ID so that it stays inside the quoted
            // literal.
            string str_sql = "SELECT EXPRESSION FROM SYS_CARDINPUT WHERE ID = '" + EscapeSql(ViewID) + "'";
            DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", str_sql) as DataTable;
            // Reads the first row's EXPRESSION, so the query must return at least one row for the
            // given ID.
            string str_xml = dt.Rows[0]["EXPRESSION"].ToString();
            // A card with an empty expression loads no editors. The caller has already cleared the
            // canvas, so the canvas stays empty.
            if (str_xml == null || str_xml == string.Empty)
            {
                return;
            }
            else
            {
                DeSerialize(str_xml);  
            }
        }

        /// <summary>
        /// 存储卡片视图
        /// </summary>
        public void SaveCardView()
        {
            // Chooses the save path from two inputs: whether a card node is selected and exists in
            // SYS_CARDINPUT, and bln_New. An existing selected card with bln_New false has its
            // EXPRESSION rewritten. Every path that has bln_New set collects metadata and adds a
            // new row instead.
            TreeNode node = tv1.SelectedNode;
            if (node == null)
            {
                if (bln_New)
                {
                    // An empty canvas is refused before the metadata dialog opens, because
                    // Serialize would produce a header with no ITEM_ACTION elements.
                    if (form.Controls.Count > 0)
                    {
                        FormCardName From = new FormCardName();
                        if (From.ShowDialog() == DialogResult.OK)
                        {
                            // The card name is upper-cased before it is stored as DESCRIPTION. The
                            // other dialog fields are passed through unchanged, and AddUpdate
                            // rejects an empty type.
                            string str_CareDec = From.txb_CardName.Text.ToUpper();
                            string str_value = From.btnEdit_Type.Text;
                            string str_Order = From.btnEdit_Order.Text;
                            string str_Col =  From.btnEdit_Col.Text;
                            string str_TreeName =From .btnEdit_TreeName.Text;
                            string str_Input = From.txb_Input.Text;
                            string str_Id = From.btnEdit_Id.Text ; 
                            AddUpdate(str_value, str_CareDec, str_Order, str_Col, str_TreeName, str_Input, str_Id);
                        }
                    }
                    else
                    {
                        FrameManager.ShowWarning("没有可保存的数据！");
                    }
                }
                else
                {
                    FrameManager.ShowWarning("您还没有提前点击新建！");
                }
            }
            else
            {
                Selection Selection1 = node.Tag as Selection;
                // Checks that the selected card still has a row, so a node that remains in the
                // tree after its row is deleted falls through to the new-card path.
                string str_sql = "SELECT  ID FROM SYS_CARDINPUT WHERE ID = '" + EscapeSql(Selection1.ID) + "' ";
                DataTable DataTable1 = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", str_sql) as DataTable;
                if (DataTable1.Rows.Count > 0)//视图存在
                {
                    // For example, after pressing New and then saving while a stored card is still
                    // selected, the else branch runs and a new card is added instead of
                    // overwriting the selected one.
                    if (!bln_New)
                    {
                        // Only @CARD nodes are rewritten here. Any other node type with bln_New
                        // false saves nothing and shows no message.
                        if (Selection1.TypeFlag.ToUpper() == "@CARD")
                        {
                            // Refreshes the canvas before Serialize reads each control's Left,
                            // Top, Width and Height.
                            form.Refresh();
                            string str = Serialize();
                            // Only EXPRESSION changes. The card's description, type and other
                            // metadata are left as stored and are edited through
                            // btn_NewNameDoc_Click.
                            string str_sql1 = "UPDATE  SYS_CARDINPUT SET EXPRESSION = '" +
                                EscapeSql(str) + "' WHERE ID = '" + EscapeSql(Selection1.ID) + "'";
                            object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", str_sql1);
                            // Success is judged by the command result's text being exactly "1".
                            // Any other result, including one of several rows, is reported as a
                            // failure.
                            if (obj.ToString() == "1")
                            {
                                FrameManager.ShowInformation("数据保存成功！");
                            }
                            else
                            {
                                FrameManager.ShowWarning("数据保存失败！");

                            }
                        }
                    }
                    else
                    {
                        if (bln_New)
                        {
                            if (form.Controls.Count > 0)
                            {
                                FormCardName From = new FormCardName();
                                if (From.ShowDialog() == DialogResult.OK)
                                {
                                    string str_CareDec = From.txb_CardName.Text.ToUpper();
                                    string str_value = From.btnEdit_Type.Text;
                                    string str_Order = From.btnEdit_Order.Text;
                                    string str_Col = From.btnEdit_Col.Text;
                                    string str_TreeName = From.btnEdit_TreeName.Text;
                                    string str_Input = From.txb_Input.Text;
                                    string str_Id = From.btnEdit_Id.Text ; 
                                    AddUpdate(str_value, str_CareDec, str_Order, str_Col, str_TreeName, str_Input, str_Id);
                                }
                            }
                            else
                            {
                                FrameManager.ShowWarning("没有可保存的数据！");
                            }
                        }
                        else
                        {
                            FrameManager.ShowWarning("您还没有提前点击新建！");
                        }
                    }

                }
                else //视图不存在
                {
                    // A selected node whose row no longer exists can only be saved as a new card,
                    // so it follows the same rules as having no node selected.
                    if (bln_New)
                    {
                        if (form.Controls.Count > 0)
                        {
                            FormCardName From = new FormCardName();
                            if (From.ShowDialog() == DialogResult.OK)
                            {
                                string str_CareDec = From.txb_CardName.Text.ToUpper();
                                string str_value = From.btnEdit_Type.Text;
                                string str_Order = From.btnEdit_Order.Text;
                                string str_Col = From.btnEdit_Col.Text;
                                string str_TreeName = From.btnEdit_TreeName.Text;
                                string str_Input = From.txb_Input.Text;
                                string str_Id = From.btnEdit_Id.Text ; 
                                AddUpdate(str_value, str_CareDec, str_Order, str_Col, str_TreeName, str_Input, str_Id);
                            }
                        }
                        else
                        {
                            FrameManager.ShowWarning("没有可保存的数据！");
                        }
                    }
                    else
                    {
                        FrameManager.ShowWarning("您还没有提前点击新建！");
                    }


                }
            }
        }
        /// <summary>
        /// 得到控件肚子的离卡片顶部的长度
        /// </summary>
        /// <returns></returns>
        public int GetNextY()
        {
            // Returns 10 for an empty canvas and the Bottom of the only control when there is one.
            int y = 10;
            if (form.Controls.Count == 1)
            {
                y = form.Controls[0].Bottom;
            }
            if (form.Controls.Count > 1 )
            {
                // Each pass resets y to control i's Bottom and then raises it to control i+1's
                // Bottom if that is larger, so only the last pass decides the result. With bottoms
                // 50, 120, 80 the result is 120. With 120, 50, 80 it is 80.
                for (int i = 0; i < form.Controls.Count - 1; i++)
                {
                    y =  form.Controls[i].Bottom;                   
                    if (y < form.Controls[i+1].Bottom)
                    {
                        y = form.Controls[i+1].Bottom  ;
                    }

                }
            }
            return y;
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so O'Neil becomes O''Neil inside a quoted SQL literal. A
            // null value becomes an empty string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }


        /// <summary>
        /// 加载主页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void frmMain_Load(object sender, EventArgs e)
        {
            // The base load runs first, then the tool panel, toolbar and menus are built. Tree and
            // tab events are hooked only after LoadUI has created and filled the trees.
            base.frmMain_Load(sender, e);
            LoadUI();
            LoadToolBar();
            LoadMainMenu();
            tv1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(tv1_NodeMouseDoubleClick);
            tv2.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(tv2_NodeMouseDoubleClick);
            tv2.NodeMouseClick += new TreeNodeMouseClickEventHandler(tv2_NodeMouseClick);
            tbC.SelectedIndexChanged += new EventHandler(tbC_SelectedIndexChanged ); 
           
        }

        private void tv2_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            if (node != null)
            {
                Selection Selection1 = node.Tag as Selection;
                // A single click on a column node does nothing here. Columns are added by
                // double-click, and only table nodes are checked on single click.
                if (Selection1.TypeFlag.ToUpper() != "@COLUMN")
                {
                    if (Selection1.TypeFlag.ToUpper() == "@TABLE")
                    {
                        // With an empty canvas, clicking any table other than the remembered one
                        // warns the user to press New. This includes the first click, while
                        // str_FlagTableName is still empty.
                        if (form.Controls.Count == 0)
                        {
                            if (str_FlagTableName ==string.Empty)
                            {
                                FrameManager.ShowWarning("您是要新建卡片吗，请点击新建按钮！");
                            }
                            else if (str_FlagTableName != Selection1.Text )
                            {
                                FrameManager.ShowWarning("您是要新建卡片吗，请点击新建按钮！");
                            }

                        }
                        // The clicked table becomes the remembered one even after a warning, so a
                        // second click on the same table with an empty canvas shows no warning.
                        str_FlagTableName = Selection1.Text ;
                        if ( form.Controls.Count>0)
                        {
                        // The first editor's name prefix before '.' is the canvas's table. A table
                        // click that differs from it only warns and leaves the canvas unchanged.
                        if ( str_FlagTableName !=form.Controls[0].Name.Split('.')[0])
                        {
                            FrameManager.ShowWarning("您不能把不同表里的字段建到同一张卡片中\r\n请您点击新建，然后操作！");
                        }
                        }

                    }                  

                }

            }


        }

        private void tv2_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            if (node != null)
            {
                Selection Selection1 = node.Tag as Selection;
                // Only column nodes add editors. Value3 is the table part of the new editor's
                // name, and Value is the column part.
                if (Selection1.TypeFlag.ToUpper() == "@COLUMN")
                {
                    if (form.Controls.Count > 0)
                    {
                        // A column from a different table than the first editor's is refused with
                        // a warning. A column from the same table goes on to AddControls'
                        // duplicate check.
                        if (Selection1.Value3 == form.Controls[0].Name.Split('.')[0])
                        {
                            AddControls(Selection1);
                        }
                        else
                        {
                            FrameManager.ShowWarning("您不能把不同表里的字段建到同一张卡片中\r\n请您点击新建，然后操作！");

                        }
                    }
                    // Runs only when the canvas was empty before this click, because the branch
                    // above never removes controls. Each double-click therefore takes at most one
                    // add path.
                    if (form.Controls.Count == 0)
                    {
                        AddControls(Selection1);
                    }

                }
            }
        }

        /// <summary>
        /// 加载编辑控件
        /// </summary>
        /// <param name="sel"></param>
        private void AddControls(Selection sel)
        {
            // Rejects a second editor for the same "table.column" key. WinForms'
            // ControlCollection.ContainsKey compares names case-insensitively.
            if (!form.Controls.ContainsKey (sel.Value3 + "." + sel.Value) )
            {
                // The next top edge is computed before the new editor is added, so GetNextY does
                // not count the new editor itself.
                int y = GetNextY();
                BizEditor Editor = (BizEditor)AddControl(typeof(BizEditor));
                Editor.Name = sel.Value3 + "." + sel.Value;
                Editor.ColExpression = sel.Value3 + "." + sel.Value;
                int int_y = 0;
                // On an empty canvas GetNextY returns 10 and the editor is placed at y 10.
                // Otherwise it goes 10 pixels below: a last bottom of 120 places it at y 130. A
                // single control whose Bottom is exactly 10 also gives y 10.
                if (y == 10)
                {
                    int_y = y;                
                }
                else
                {
                    int_y = y + 10;
                }
                // Every added editor uses x 260. Only the vertical position varies, so new fields
                // stack in one column.
                Editor.Location = new Point(260, int_y);
            }
            else
            {                
                FrameManager.ShowWarning("该字段窗体中已经存在！");
            }

        }

        /// <summary>
        /// 加载选择树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tv1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            if (node != null)
            {
                Selection Selection1 = node.Tag as Selection;
                // Only card nodes load a layout. Clearing first keeps the loaded editors from
                // merging with the current ones.
                if (Selection1.TypeFlag.ToUpper() == "@CARD")
                {
                    form.Controls.Clear();
                    LoadView(Selection1.ID);
                    // Leaves new-card mode, so the next save rewrites the loaded card's EXPRESSION
                    // instead of adding a new row.
                    bln_New = false;

                }
            }

        }

        /// <summary>
        /// 主菜单加载
        /// </summary>
        public void LoadMainMenu()
        {
            // Builds the File, Edit, Display, Window and Help menus in code. Most items forward to
            // the same handlers as the toolbar buttons, so both routes behave the same.
            ToolStripMenuItem mnuFile = new ToolStripMenuItem();     
            ToolStripMenuItem mnu_Exit = new ToolStripMenuItem();
            mnu_Exit.Name = "ExitMenuItem";
            mnu_Exit.Size = new System.Drawing.Size(152, 22);
            mnu_Exit.Text = "退出";
            mnu_Exit.Click += new System.EventHandler(ExitMenuItem_Click);

            mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mnu_Exit});
            mnuFile.Name = "FileToolStripMenuItem";
            mnuFile.Size = new System.Drawing.Size(41, 20);
            mnuFile.Text = "文件";
            mnuFile.Width = 75;

            ToolStripMenuItem mnuEdit = new ToolStripMenuItem();
            ToolStripMenuItem mnu_Save = new ToolStripMenuItem();
            ToolStripMenuItem mnu_Del = new ToolStripMenuItem();
            ToolStripMenuItem mnu_DelDoc = new ToolStripMenuItem();
            ToolStripMenuItem mnu_DocNewName = new ToolStripMenuItem();

            // Starts disabled like btn_New. tbC_SelectedIndexChanged enables both together when
            // the business-tree tab is selected.
            AddMenuItem.Enabled = false; 
            AddMenuItem.Name = "AddMenuItem";
            AddMenuItem.Size = new System.Drawing.Size(152, 22);
            AddMenuItem.Text = "新建";
            AddMenuItem.Click +=new EventHandler(AddMenuItem_Click);

            mnu_Save.Name = "SaveMenuItem";
            mnu_Save.Size = new System.Drawing.Size(152, 22);
            mnu_Save.Text = "保存";
            mnu_Save.Click += new System.EventHandler(SaveMenuItem_Click);

            mnu_Del.Name = "DelMenuItem";
            mnu_Del.Size = new System.Drawing.Size(152, 22);
            mnu_Del.Text = "删除";
            mnu_Del.Click += new System.EventHandler(DelMenuItem_Click);

            mnu_DelDoc.Name = "DelDoc";
            mnu_DelDoc.Size = new System.Drawing.Size(152, 22);
            mnu_DelDoc.Text = "删除文档";
            mnu_DelDoc.Click += new System.EventHandler(DelDoc_Click);

            mnu_DocNewName.Name = "DocNewName";
            mnu_DocNewName.Size = new System.Drawing.Size(152, 22);
            mnu_DocNewName.Text = "文档重命名";
            mnu_DocNewName.Click += new System.EventHandler(DocNewName_Click);


            mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            AddMenuItem,
            mnu_Save,
            mnu_Del,
            mnu_DelDoc});
            mnuEdit.Name = "EditToolStripMenuItem";
            mnuEdit.Size = new System.Drawing.Size(41, 20);
            mnuEdit.Text = "编辑";
            mnuEdit.Width = 75;


            ToolStripMenuItem mnuDisplay = new ToolStripMenuItem();
            ToolStripMenuItem mnu_SelectCard = new ToolStripMenuItem();
            ToolStripMenuItem mnu_SelectGrid = new ToolStripMenuItem();
            ToolStripMenuItem mnu_SelectTable = new ToolStripMenuItem();

            mnu_SelectCard.Name = "CardMenuItem";
            mnu_SelectCard.Size = new System.Drawing.Size(152, 22);
            mnu_SelectCard.Text = "卡片显示";
            mnu_SelectCard.Click +=new EventHandler(CardMenuItem_Click);

            mnu_SelectGrid.Name = "GridMenuItem";
            mnu_SelectGrid.Size = new System.Drawing.Size(152, 22);
            mnu_SelectGrid.Text = "表格显示";
            mnu_SelectGrid.Click += new EventHandler(GridMenuItem_Click);

            mnu_SelectTable.Name = "TableMenuItem";
            mnu_SelectTable.Size = new System.Drawing.Size(152, 22);
            mnu_SelectTable.Text = "单据显示";
            mnu_SelectTable.Click +=new EventHandler (TableMenuItem_Click);

            mnuDisplay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mnu_SelectCard,mnu_SelectCard , mnu_SelectTable});
            mnuDisplay.Name = "DisplayToolStripMenuItem";
            mnuDisplay.Size = new System.Drawing.Size(41, 20);
            mnuDisplay.Text = "显示";
            mnuDisplay.Width = 75;

            ToolStripMenuItem mnuWindows = new ToolStripMenuItem();
            ToolStripMenuItem mnu_SaveLayout = new ToolStripMenuItem();
            ToolStripMenuItem mnu_Refurbish = new ToolStripMenuItem();

            mnu_SaveLayout.Name = "SaveLayoutMenuItem";
            mnu_SaveLayout.Size = new System.Drawing.Size(152, 22);
            mnu_SaveLayout.Text = "保存布局";
            mnu_SaveLayout.Click +=new EventHandler (SaveLayoutMenuItem_Click);

            mnu_Refurbish.Name = "RefurbishLayoutMenuItem";
            mnu_Refurbish.Size = new System.Drawing.Size(152, 22);
            mnu_Refurbish.Text = "刷新布局";
            mnu_Refurbish.Click +=new EventHandler (RefurbishLayoutMenuItem_Click) ;

            mnuWindows.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mnu_SaveLayout,mnu_SaveLayout, mnu_Refurbish});
            mnuWindows.Name = "WindowToolStripMenuItem";
            mnuWindows.Size = new System.Drawing.Size(41, 20);
            mnuWindows.Text = "窗口";
            mnuWindows.Width = 75;


            ToolStripMenuItem mnuAbout = new ToolStripMenuItem();
            mnuAbout .Text = "帮助";
            mnuAbout.Width = 75;

            ToolStripMenuItem menuAboutMenu = new ToolStripMenuItem();
            menuAboutMenu .Text = "关于本软件";
            menuAboutMenu.Click +=new EventHandler(aboutMenu_Click);

            mnuAbout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { menuAboutMenu});

            // Adds the top-level menus in the order File, Edit, Display, Window, Help.
            MyMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mnuFile,
            mnuEdit,
            mnuDisplay,
            mnuWindows,
            mnuAbout});
           
            this.MyMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MyMenuStrip.Name = "MyMenuStrip";
            this.MyMenuStrip.Size = new System.Drawing.Size(292, 24);
            this.MyMenuStrip.TabIndex = 0;
            this.MyMenuStrip.Text = "MyMenuStrip";
        }

        /// <summary>
        /// 关于菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aboutMenu_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 刷新布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefurbishLayoutMenuItem_Click(object sender, EventArgs e)
        {
            // Delegates the refresh of the docked panel layout to the base form.
            base.RefreshDockWindow();
        }

        /// <summary>
        /// 保存布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveLayoutMenuItem_Click(object sender, EventArgs e)
        {
            // Delegates saving the docked panel layout to the base form.
            base.SaveDockWindow(); 
        }

        /// <summary>
        /// 单据显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TableMenuItem_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// 表格显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridMenuItem_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// 卡片显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CardMenuItem_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DelMenuItem_Click(object sender, EventArgs e)
        {
            // Removes the selected editor through the toolbar's delete handler. The card only
            // changes in the database on the next save.
            this.btn_Del_Click(sender, e);             
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
           // Uses the same save path as the toolbar button, which ends in SaveCardView.
           this.btn_Save_Click(sender, e);

        }

        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddMenuItem_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// 删除文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DelDoc_Click(object sender, EventArgs e)
        {
            // Forwards to the toolbar handler, which deletes the selected card's row after
            // confirmation.
            this.btn_DelDoc_Click(sender, e);
                  
        }

        /// <summary>
        /// 重命名文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DocNewName_Click(object sender, EventArgs e)
        {
           // Forwards to the toolbar handler that edits the selected card's metadata.
           this.btn_NewNameDoc_Click(sender, e);
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            this.btn_Quit_Click(sender, e);
        }

        /// <summary>
        /// Adds New, Save, Delete, Delete Document, Rename Document and Quit to the inherited
        /// toolbar, in that order. Captions, tooltips and images come from ToolText and Picture.
        /// </summary>
        private void LoadToolBar()
        {
            ToolStripSeparator mySeparator = new ToolStripSeparator();
            btn_New.ToolTipText = ToolText.New;
            btn_New.Click+=new EventHandler(btn_New_Click);
            this.MyToolStrip.Items.Add(btn_New);

            ToolStripButton btn_Save = new ToolStripButton(ToolText.Save,Picture.Save);
            btn_Save.ToolTipText = ToolText.Save;
            btn_Save.Click+=new EventHandler(btn_Save_Click);
            this.MyToolStrip.Items.Add(btn_Save);

            ToolStripButton btn_Del = new ToolStripButton(ToolText.Del, Picture.Del);
            btn_Del.ToolTipText = ToolText.Del;
            btn_Del.Click+=new EventHandler(btn_Del_Click);
            this.MyToolStrip.Items.Add(btn_Del);

            ToolStripButton btn_DelDoc = new ToolStripButton(ToolText.DelDoc, Picture.DelDoc);
            btn_DelDoc.ToolTipText = ToolText.DelDoc;
            btn_DelDoc.Click+= new EventHandler(btn_DelDoc_Click);
            this.MyToolStrip.Items.Add(btn_DelDoc);

            ToolStripButton btn_RenameDoc = new ToolStripButton(ToolText.NewNameDoc, Picture.NewNameDoc);
            btn_RenameDoc.ToolTipText = ToolText.NewNameDoc;
            btn_RenameDoc.Click +=new EventHandler(btn_NewNameDoc_Click);
            this.MyToolStrip.Items.Add(btn_RenameDoc);  

            ToolStripButton btn_Quit = new ToolStripButton(ToolText.Quit, Picture.Quit);
            btn_Quit.ToolTipText = ToolText.Quit;
            btn_Quit.Click+= new EventHandler(btn_Quit_Click);
            this.MyToolStrip.Items.Add(btn_Quit);

            
        }

        private void btn_New_Click(object sender, EventArgs e)
        {
            // New clears the canvas and sets bln_New. Saves keep taking the insert path until a
            // stored card is opened from the card tree, which sets it back to false.
            form.Controls.Clear();            
            bln_New = true;
        }


        private void btn_NewNameDoc_Click(object sender, EventArgs e)
        {
            // Acts only while the card-tree tab is selected and a @CARD node is chosen. In every
            // other case nothing happens.
            if (tbC.SelectedIndex == 0)
            {
                TreeNode node = tv1.SelectedNode;
                if (node != null)
                {
                    Selection Selection1 = node.Tag as Selection;
                    if (Selection1 != null)
                    {
                        if (Selection1.TypeFlag.ToUpper() == "@CARD")
                        {
                            // Loads the stored row so that the dialog opens showing the current
                            // type, order, relation column, tree name, input target and cell card
                            // view.
                            string str_sql = "SELECT * FROM SYS_CARDINPUT WHERE ID = '" + EscapeSql(Selection1.ID) + "'";
                            DataTable DataTable1 = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", str_sql) as DataTable;
                            FormCardName From = new FormCardName();
                            From.Text = "文档修改";
                            // The name field starts from the tree node's Description, while the
                            // other fields come from the database row.
                            From.txb_CardName.Text = Selection1.Description;
                            From.btnEdit_Type.Text = DataTable1.Rows[0]["TYPECODE"].ToString();
                            From.btnEdit_Order.Text = DataTable1.Rows[0]["SORDER"].ToString();
                            From.btnEdit_Col.Text = DataTable1.Rows[0]["RELATIONCOL"].ToString();
                            From.btnEdit_TreeName.Text = DataTable1.Rows[0]["TREENAME"].ToString();
                            From.txb_Input.Text = DataTable1.Rows[0]["INPUTTAGER"].ToString();
                            From.btnEdit_Id.Text = DataTable1.Rows[0]["CELLCARDVIEW"].ToString();
                            if (From.ShowDialog() == DialogResult.OK)
                            {
                                
                                // Rewrites every metadata column from the dialog, trimmed and
                                // upper-cased, and keeps the row's ID and EXPRESSION. For example,
                                // " ab " is stored as "AB".
                                string str = " UPDATE  SYS_CARDINPUT SET DESCRIPTION = '" +
                                    EscapeSql(From.txb_CardName.Text.Trim().ToUpper()) + "', TYPECODE = '" +
                                    EscapeSql(From.btnEdit_Type.Text.Trim().ToUpper()) + "', SORDER = '" +
                                    EscapeSql(From.btnEdit_Order.Text.Trim().ToUpper()) + "', RELATIONCOL = '" +
                                    EscapeSql(From.btnEdit_Col.Text.Trim().ToUpper()) + "', TREENAME = '" +
                                    EscapeSql(From.btnEdit_TreeName.Text.Trim().ToUpper()) + "', INPUTTAGER = '" +
                                    EscapeSql(From.txb_Input.Text.Trim().ToUpper()) + "', CELLCARDVIEW = '" +
                                    EscapeSql(From.btnEdit_Id.Text.Trim().ToUpper()) + "' WHERE ID = '" + EscapeSql(Selection1.ID) + "'";
                                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", str);
                                // As with the other commands, only a result whose text is "1"
                                // counts as success.
                                if (obj.ToString() == "1")
                                {
                                    FrameManager.ShowInformation("重名命操作成功！");
                                }
                                else
                                {
                                    FrameManager.ShowWarning("重名命操作失败！");
                                }

                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        }
        private void btn_DelDoc_Click(object sender, EventArgs e)
        {
            // Uses the same card-tree-tab and @CARD guards as rename.
            if (tbC.SelectedIndex == 0)
            {
                TreeNode node = tv1.SelectedNode;
                if (node != null)
                {
                    Selection Selection1 = node.Tag as Selection;
                    if (Selection1 != null)
                    {
                        if (Selection1.TypeFlag.ToUpper() == "@CARD")
                        {
                            // Asks for Yes/No confirmation first. Only Yes deletes the row, and
                            // the choice is kept in the form's DialogResult.
                            this.DialogResult = FrameManager.ShowQuestion ("删除","删除后无法恢复，您确定要删除吗？", MessageBoxButtons.YesNo);
                            if (this.DialogResult == DialogResult.Yes)
                            {
                                // Deletes only the database row by ID. The card tree's nodes and
                                // the editors on the canvas are left untouched.
                                string str = " DELETE FROM  SYS_CARDINPUT  WHERE ID = '" + EscapeSql(Selection1.ID) + "'";
                                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", str);
                                if (obj.ToString() == "1")
                                {
                                    FrameManager.ShowInformation("删除操作成功！");
                                }
                                else
                                {
                                    FrameManager.ShowWarning("删除操作失败！");
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        }
        private void btn_Save_Click(object sender, EventArgs e)
        {
            SaveCardView(); 
        }
        /// <summary>
        /// 文档更新
        /// </summary>
        private void AddUpdate(string str_value, string str_CareDec, string str_Order, string str_Col, string str_TreeName, string str_Input, string str_Id)
        {
            // An empty type stops the save with a warning, before any XML is built or any service
            // is called.
            if (str_value != string.Empty)
            {
                // Refreshes the canvas so that Serialize reads the editors' current bounds.
                form.Refresh();
                string str = Serialize();
                // Builds a one-row table holding the layout XML and the dialog metadata.
                DataTable dt = UpdateCardInpt(str, str_value, str_CareDec, str_Order, str_Col, str_TreeName, str_Input, str_Id);
                // Sends the whole table to the Update service. A result whose text is "1" is
                // reported as saved, and anything else as a failure.
                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);
                if (obj.ToString() == "1")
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
                FrameManager.ShowWarning ("您尚未选择对应的类型！");
            }

        }

        /// <summary>
        /// 更新表
        /// </summary>
        /// <param name="str"></param>
        /// <returns> </returns>
        private DataTable UpdateCardInpt(string str,  string str_value , string str_CareDec,  string  str_Order , string  str_Col, string str_TreeName,string str_Input ,string str_Id )
        {

            // The condition 1<>1 never matches a row, so the query returns the empty table with
            // the listed columns, ready for NewRow.
            string str_sql = "SELECT ID,DESCRIPTION,EXPRESSION,PARENTTYPE,TBLCLACODE,TYPECODE " +
                ",SORDER,SCTS,SCST,SCUS,TREENAME, INPUTTAGER, RELATIONCOL ,CELLCARDVIEW FROM SYS_CARDINPUT WHERE 1<>1 ";
            DataTable DataTable1 =  Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", str_sql) as DataTable;
            DataRow DataRoww = DataTable1.NewRow();
            // Each call produces a new ID from a fresh GUID, so AddUpdate always sends a new row,
            // even when a card is selected.
            DataRoww["ID"] = Guid.NewGuid().ToString();
            DataRoww["DESCRIPTION"] = str_CareDec;
            DataRoww["EXPRESSION"] = str;
            // PARENTTYPE and TBLCLACODE are always stored as empty strings.
            DataRoww["PARENTTYPE"] = "";
            DataRoww["TBLCLACODE"] = "";
            DataRoww["TYPECODE"] = str_value;
            // Stamps the row with the local time, the site from BizCommon.GetLocalSite and the
            // logged-in user's name.
            DataRoww["SCTS"] = DateTime.Now;
            DataRoww["SCST"] = BizCommon.GetLocalSite();
            DataRoww["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
            DataRoww["SORDER"] = str_Order;
            DataRoww["TREENAME"] = str_TreeName;
            DataRoww["INPUTTAGER"] = str_Input;
            DataRoww["RELATIONCOL"] = str_Col;
            DataRoww["CELLCARDVIEW"] = str_Id;
            // Adding the row gives it the Added state in the returned table.
            DataTable1.Rows.Add(DataRoww);
            return DataTable1;


        }


        private void btn_Del_Click(object sender, EventArgs e)
        {
            DeleteControl();
        }

        private void btn_Quit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tbC_SelectedIndexChanged(object sender, EventArgs e)
        {
            // New is enabled only on the business tree (index 1), where fields are picked for a
            // new card. On the card tree it is disabled.
            if (tbC.SelectedIndex == 1)
            {
                btn_New.Enabled = true; 
                this.AddMenuItem.Enabled = true;
            }
            else
            {
                btn_New.Enabled = false;
                this.AddMenuItem.Enabled = false;
            }

        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container when there is one, then lets the base
            // form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets sizes and positions for the inherited panels and the form, and assigns the form's
        /// GUID and caption. Layout is suspended while this runs and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlViewHost
            // 
            this.pnlViewHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlViewHost.Location = new System.Drawing.Point(154, 0);
            this.pnlViewHost.Size = new System.Drawing.Size(176, 298);
            // 
            // Panel_Tool
            // 
            this.Panel_Tool.Location = new System.Drawing.Point(0, 0);
            this.Panel_Tool.Size = new System.Drawing.Size(150, 270);
            // 
            // Panel_Property
            // 
            this.Panel_Property.Location = new System.Drawing.Point(0, 0);
            this.Panel_Property.Size = new System.Drawing.Size(150, 270);
            // 
            // containerControl
            // 
            this.containerControl.Size = new System.Drawing.Size(484, 298);
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            // 
            // FormCardDesign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 369);
            this.GUID = "9F9F6F6A-BC86-4f1c-BD2F-601F3C11D797";
            this.Name = "FormCardDesign";
            this.Text = "卡片设计";
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

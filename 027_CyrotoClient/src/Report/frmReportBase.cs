/*
 * Runs a two-pane browser over report folders and report definitions stored in the SYS_DOCTYPE and
 * SYS_RPT tables. The tree on the left holds folders, and the list on the right shows the selected
 * folder's subfolders and reports. Every change is sent through Agent.CallService, either as SQL
 * text or as a filled DataTable, and the panes are then patched by hand or rebuilt by calling
 * tvMain_AfterSelect. Each tree node and list item carries a Selection in its Tag, whose TypeFlag
 * separates folders (@TYPENODE), reports (@RPTNAME) and the root (@TOPNODE); folder Selections
 * point back at their TreeNode so list actions can update the tree. Copy and cut fill the shared
 * CopySelList and IsCut, and paste replays that list into the folder selected in the tree. Folder
 * nesting is carried by code prefixes: a folder's descendants are the SYS_DOCTYPE rows whose Code
 * starts with its Code, and a report belongs to the folder whose Code equals its TypeCode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using IS.VELVETO.WinUI.Docking;
using IS.VELVETO.WinUI.DataExpress.Editors;
using System.Data;
using Cyroto.Services;
using Cyroto.Bases;
using Cyroto.Client.BizUIS;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;
using Cyroto.Common.BizCommon;
using Cyroto.Bases;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUI;
using Cyroto.Client.Report.Properties;

namespace Cyroto.Client.Report
{
    public partial class frmReportBase : DockBase
	{
        #region const string和object
        /// <summary>
        /// Names of the folder table and the report table; several SQL strings in this class also
        /// spell these names out literally, so renaming a table means changing both places.
        /// </summary>
        protected const string TypeTable = "SYS_DOCTYPE";
        protected const string rptTable = "SYS_RPT";
        /// <summary>
        /// Clipboard of Selections, filled by the copy and cut handlers and read by paste. Each
        /// copy replaces it, and only cancel-copy leaves it empty. Its count decides whether paste
        /// and cancel-copy are enabled in both context menus.
        /// </summary>
        private List<Selection> CopySelList = new List<Selection>();
        /// <summary>
        /// True after a cut, so paste deletes each source right after copying it. Every copy
        /// handler resets it to false, which is why the cut handlers set it only after calling
        /// copy.
        /// </summary>
        private bool IsCut = false;
        /// <summary>
        /// Set by CopyDoc and CopyRpt from their start until the copy is fully written, so a cut
        /// paste keeps the source of a copy that failed.
        /// </summary>
        protected bool CopyFailed = false;
        protected const int CatImageIndex = 0;
        protected const int rptImageIndex = 1;
        /// <summary>
        /// Toolbar buttons built in code; InitToolBar wires each one to the same handler as its
        /// menu twin below, so a button and its menu item always do the same thing.
        /// </summary>
        protected ToolStripButton tOpen = new ToolStripButton("打开");
        protected ToolStripDropDownButton tAdd = new ToolStripDropDownButton("新建");
        protected ToolStripButton tAddFold = new ToolStripButton("文件夹");
        protected ToolStripButton tAddFile = new ToolStripButton("文件");
        protected ToolStripButton tDelete = new ToolStripButton("删除");
        protected ToolStripButton tRename = new ToolStripButton("重命名");

        protected ToolStripButton tCopy = new ToolStripButton("复制");
        protected ToolStripButton tPaste = new ToolStripButton("粘贴");
        protected ToolStripButton tCancelCopy = new ToolStripButton("撤消复制");
        protected ToolStripButton tCut = new ToolStripButton("剪切");

        /// <summary>
        /// Main menu items; InitMenu hooks them to the handlers the toolbar uses and nests them
        /// under File, Edit, Window and Help.
        /// </summary>
        protected ToolStripMenuItem mnuOpen = new ToolStripMenuItem("打开");
        protected ToolStripMenuItem mnuFile = new ToolStripMenuItem("文件");
        protected ToolStripMenuItem mnuEdit = new ToolStripMenuItem("编辑");
        protected ToolStripMenuItem mnuAdd = new ToolStripMenuItem("新建");
        protected ToolStripMenuItem mnuAddFold = new ToolStripMenuItem("文件夹");
        protected ToolStripMenuItem mnuAddFile = new ToolStripMenuItem("文件");
        protected ToolStripMenuItem mnuDelete = new ToolStripMenuItem("删除");
        protected ToolStripMenuItem mnuRename = new ToolStripMenuItem("重命名");

        protected ToolStripMenuItem mnuCopy = new ToolStripMenuItem("复制");
        protected ToolStripMenuItem mnuPaste = new ToolStripMenuItem("粘贴");
        protected ToolStripMenuItem mnuCancelCopy = new ToolStripMenuItem("撤消复制");
        protected ToolStripMenuItem mnuCut = new ToolStripMenuItem("剪切");

        protected ToolStripMenuItem mnuClose = new ToolStripMenuItem("关闭");
        protected ToolStripMenuItem mnuWindow = new ToolStripMenuItem("窗口");
        protected ToolStripMenuItem mnuHelp = new ToolStripMenuItem("帮助");
        protected ToolStripMenuItem mnuSaveWindow = new ToolStripMenuItem("保存窗口布局");
        protected ToolStripMenuItem mnuRefreshWindow = new ToolStripMenuItem("刷新窗口布局");
        protected ToolStripMenuItem mnuHelpContent = new ToolStripMenuItem("帮助目录");
        protected ToolStripMenuItem mnuAbout = new ToolStripMenuItem("关于");        
        #endregion
		public frmReportBase()
		{
			// InitializeComponent must run first because InitToolBar and InitMenu add items to
			// MyToolStrip and MyMenuStrip and read imageList1. Both are virtual and called from
			// the constructor, so an override runs before a derived class's own constructor body.
			InitializeComponent();
            
			//加载工具条认可菜单
            InitToolBar();
            InitMenu();
		}

        /// <summary>
        /// 初始化菜单
        /// </summary>
        protected virtual void InitMenu()
        {
            // Cut, copy, paste, rename and delete go to router handlers that pick the tree or list
            // version by which control has focus. Open acts on the list selection, and new folder
            // and new file act on the tree selection.
            mnuOpen.Click += new EventHandler(mnuItemOpen_Click);
            mnuAddFold.Click += new EventHandler(mnuItemNewCat_Click);
            mnuAddFile.Click += new EventHandler(mnuItemNewFile_Click);
            mnuDelete.Click += new EventHandler(mnuDelete_Click);
            mnuRename.Click += new EventHandler(mnuRename_Click);
            mnuCopy.Click += new EventHandler(mnuCopy_Click);
            mnuPaste.Click += new EventHandler(mnuPaste_Click);
            mnuCut.Click += new EventHandler(mnuCut_Click);
            mnuCancelCopy.Click += new EventHandler(mnuItemCancelCopy_Click);
            mnuClose.Click += new EventHandler(mnuClose_Click);

            // The new-folder and new-file items live in the 新建 submenu, mirroring the tAdd
            // drop-down on the toolbar.
            mnuAdd.DropDownItems.Add(mnuAddFold);
            mnuAdd.DropDownItems.Add(mnuAddFile);

            mnuFile.DropDownItems.Add(mnuOpen);
            mnuFile.DropDownItems.Add(new ToolStripSeparator());
            mnuFile.DropDownItems.Add(mnuAdd);
            mnuFile.DropDownItems.Add(new ToolStripSeparator());
            mnuFile.DropDownItems.Add(mnuDelete);
            mnuFile.DropDownItems.Add(mnuRename);
            mnuFile.DropDownItems.Add(new ToolStripSeparator());
            mnuFile.DropDownItems.Add(mnuClose);

            mnuEdit.DropDownItems.Add(mnuCut);
            mnuEdit.DropDownItems.Add(mnuCopy);
            mnuEdit.DropDownItems.Add(mnuPaste);
            mnuEdit.DropDownItems.Add(mnuCancelCopy);


            mnuWindow.DropDownItems.Add(mnuSaveWindow);
            mnuWindow.DropDownItems.Add(mnuRefreshWindow);

            mnuHelp.DropDownItems.Add(mnuHelpContent);
            mnuHelp.DropDownItems.Add(mnuAbout);

            // The four top-level menus are appended to MyMenuStrip in display order.
            MyMenuStrip.Items.Add(mnuFile);
            MyMenuStrip.Items.Add(mnuEdit);
            MyMenuStrip.Items.Add(mnuWindow);
            MyMenuStrip.Items.Add(mnuHelp);
        }

        private void mnuClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

		/// <summary>
		/// 初始化工具条对象
		/// </summary>
		protected virtual void InitToolBar()
		{            
			try
			{                
                // Each button shares its handler with the matching menu item from InitMenu.
                tOpen.Click += new EventHandler(mnuItemOpen_Click);
                tAddFold.Click += new EventHandler(mnuItemNewCat_Click);
                tAddFile.Click += new EventHandler(mnuItemNewFile_Click);
                tDelete.Click += new EventHandler(mnuDelete_Click);
                tRename.Click += new EventHandler(mnuRename_Click);
                tCopy.Click += new EventHandler(mnuCopy_Click);
                tPaste.Click += new EventHandler(mnuPaste_Click);
                tCut.Click += new EventHandler(mnuCut_Click);
                tCancelCopy.Click += new EventHandler(mnuItemCancelCopy_Click);

                tAdd.DropDownItems.Add(tAddFold);
                tAdd.DropDownItems.Add(tAddFile);

                MyToolStrip.Items.Add(tOpen);
                MyToolStrip.Items.Add(new ToolStripSeparator());
                MyToolStrip.Items.Add(tAdd);
                MyToolStrip.Items.Add(tDelete);
                MyToolStrip.Items.Add(new ToolStripSeparator());
                MyToolStrip.Items.Add(tRename);
                MyToolStrip.Items.Add(new ToolStripSeparator());
                MyToolStrip.Items.Add(tCut);
                MyToolStrip.Items.Add(tCopy);
                MyToolStrip.Items.Add(tPaste);
                MyToolStrip.Items.Add(tCancelCopy);

                // Every toolbar item, separators included, first gets image 0 with text and a
                // tooltip equal to its caption. The lines below then overwrite the image for most
                // buttons, so tOpen keeps image 0.
                foreach (ToolStripItem it in MyToolStrip.Items)
                {
                    it.Image = imageList1.Images[0];
                    it.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    it.ToolTipText = it.Text;
                    
                }

                // The drop-down children are not in MyToolStrip.Items, so they need their own
                // pass.
                foreach (ToolStripItem it in tAdd.DropDownItems)
                {
                    it.Image = imageList1.Images[0];
                    it.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    it.ToolTipText = it.Text;
                }
                // Indexes refer to imageList1 as filled by InitializeComponent, which holds
                // entries 0 to 21; an index past its end throws and lands in the catch below.
                tDelete.Image = this.imageList1.Images[6];
                tAdd.Image = this.imageList1.Images[15];
                tAddFold.Image = this.imageList1.Images[16];
                tAddFile.Image = this.imageList1.Images[1];
                tRename.Image = this.imageList1.Images[17];
                tCut.Image = this.imageList1.Images[18];
                tCopy.Image = this.imageList1.Images[19];
                tPaste.Image = this.imageList1.Images[20];
                tCancelCopy.Image = this.imageList1.Images[21];
			}
			catch(Exception e)
			{
				// A failure here only shows its message; the constructor still goes on to
				// InitMenu.
				MessageBox.Show (e.Message);
			}
        }

        /// <summary>
        /// 加载控件
        /// </summary>
        protected virtual void LoadControl()
        {
            BizTrees trees = new BizTrees();
            // BizTrees fills tvMain with the RPT document tree. TreeALLRptType_NodeMouseClick is
            // then detached from tvMain, if it was attached, so node clicks reach only this form's
            // own handlers.
            trees.GetDocTree(tvMain, "RPT");
            //去掉表格汇总的显示
            tvMain.NodeMouseClick -= trees.TreeALLRptType_NodeMouseClick;

            //处理好句图标
            if(tvMain.Nodes.Count > 0)
                RefreshImage(tvMain.Nodes[0]);
            // panel1, which holds the tree, becomes a dock content titled 工具 and is docked on the
            // left. Its close button is hidden, so the tree pane cannot be closed.
            Content ct = this.DockManager.Contents.Add(panel1, "工具", imageList1, 0);
            WindowContent wintC = this.DockManager.AddContentWithState(ct, IS.VELVETO.WinUI.Docking.State.DockLeft);

            ct.CloseButton = false;
            this.DockManager.BringAutoHideIntoView(ct);
            RefreshDockWindow();
        }

        /// <summary>
        /// 刷新树的图标
        /// </summary>
        /// <param name="in_Node"></param>
        protected virtual void RefreshImage(TreeNode in_Node)
        {
            // Only in_Node and its direct children are set; deeper nodes get their icons when
            // expanded, through tvMain_AfterExpand. Folders use index 16 unselected and 0
            // selected, and reports use 1 in both states, the same indexes the add and load code
            // uses.
            in_Node.ImageIndex = 16;
            in_Node.SelectedImageIndex = 0;
            foreach (TreeNode node in in_Node.Nodes)
            {
                // Every child must carry a Selection in Tag; a node with a null Tag makes sel
                // null, and reading TypeFlag then throws.
                Selection sel = (Selection)node.Tag;
                if (sel.TypeFlag == "@RPTNAME")
                {

                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                }
                else
                {
                    node.ImageIndex = 16;
                    node.SelectedImageIndex = 0;
                }
            }
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public string GetName(string Name)
        {
            try
            {
                // Shows frmRptName modally with Name prefilled. The entered text comes back only
                // when the dialog closes with OK; null means cancel or an error, and every caller
                // treats null as abort.
                frmRptName GetNameFrm = new frmRptName();
                GetNameFrm.Result = Name;
                GetNameFrm.ShowDialog();
                if (GetNameFrm.DialogResult == DialogResult.OK)
                {
                    return GetNameFrm.Result;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        public string GetName(string Name, ref string Code)
        {
            try
            {
                // Same as the one-argument form, but Code also round-trips. It is prefilled and
                // overwritten only on OK, so on cancel the caller's Code keeps its value.
                frmRptName GetNameFrm = new frmRptName();
                GetNameFrm.Result = Name;
                GetNameFrm.Code = Code;
                GetNameFrm.ShowDialog();
                if (GetNameFrm.DialogResult == DialogResult.OK)
                {
                    Code = GetNameFrm.Code;
                    return GetNameFrm.Result;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        public string GetName(string Name, ref string Code, ref string TreeName, ref string Tagers, ref string NSTSeled, ref string MSTTagers, ref string TopCode)
        {
            try
            {
                // Uses frmRptNameNew, which carries five more values besides the name. All six ref
                // values are sent in and copied back only on OK; on cancel or error every ref
                // argument keeps what the caller passed.
                frmRptNameNew GetNameFrm = new frmRptNameNew();
                GetNameFrm.Result = Name;
                GetNameFrm.Code = Code;
                GetNameFrm.TreeName = TreeName;
                GetNameFrm.Tagers = Tagers;
                GetNameFrm.NSTSeled = NSTSeled;
              
                GetNameFrm.MSTTagers = MSTTagers;

                GetNameFrm.TopCode = TopCode;

                GetNameFrm.ShowDialog();
                if (GetNameFrm.DialogResult == DialogResult.OK)
                {
                    Code = GetNameFrm.Code;
                    TreeName = GetNameFrm.TreeName;
                    Tagers = GetNameFrm.Tagers;
                    NSTSeled = GetNameFrm.NSTSeled;

                    MSTTagers = GetNameFrm.MSTTagers;

                    TopCode = GetNameFrm.TopCode;

                    return GetNameFrm.Result;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays one string literal when spliced between
        /// quotes into SQL text; for example ab'c becomes ab''c. Null comes back as null, which
        /// string concatenation then treats as empty.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 复制文档
        /// </summary>
        /// <param name="in_FromSel"></param>
        /// <param name="in_ToSel"></param>
        protected virtual void CopyDoc(Selection in_FromSel, Selection in_ToSel)
        {
            CopyFailed = true;
            try
            {
                // Reads the source folder and all its descendants, which are the rows whose Code
                // starts with the source Code. Ordering by Code puts the source row first and each
                // parent before its children. When no row matches, nothing is copied.
                string cmdText = "Select * from " + TypeTable + " where Code like '" + SqlText(in_FromSel.Code) + "%' order by Code";
                DataTable myTypeTable = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { cmdText }) as DataTable;
                if (myTypeTable.Rows.Count < 1) return;

                string ParentCode = in_ToSel.Code;
                bool UseParentCode = true;
                // A new code is fetched starting from the target folder's Code; the copy stops if
                // the flag is still true afterwards, which the code treats as failure.
                ParentCode = BizCommon.GetCodeColNextCode(TypeTable, "Code", ParentCode, ref UseParentCode);

                if(UseParentCode)
                {
                    MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // temp is the source folder's own Code as stored; Select throws if that row is
                // missing, and the exception ends up in the catch.
                string temp = myTypeTable.Select("Code='" + SqlText(in_FromSel.Code) + "'")[0]["Code"].ToString();
                //新类别
                for (int i = 0; i < myTypeTable.Rows.Count; i++)
                {
                    // Each copied folder row gets a fresh GUID ID.
                    string newID = System.Guid.NewGuid().ToString();
                    string code = myTypeTable.Rows[i]["Code"].ToString();
                    // The source prefix is swapped for the new code, and the tail that places the
                    // row under its parent is kept. Example: with source 0102 and new code 0307,
                    // row 0102 becomes 0307 and row 010205 becomes 030705, so the copied subtree
                    // keeps its shape.
                    if (code.Length > temp.Length)
                        code = ParentCode + code.Substring(temp.Length);
                    else
                        code = ParentCode;
                    // An empty DataTable with the table's columns is fetched for every row, filled
                    // with one new row and written through Update. A result other than 1 stops the
                    // copy, and the rows already written stay in place.
                    DataTable newTypeTable = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", new object[] { TypeTable }) as DataTable;
                    DataRow rw = newTypeTable.NewRow();
                    rw["ID"] = newID;
                    rw["Code"] = code;
                    rw["Description"] = myTypeTable.Rows[i]["Description"];
                    rw["SCDL"] = myTypeTable.Rows[i]["SCDL"];
                    newTypeTable.Rows.Add(rw);
                    object res = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { newTypeTable });
                    if ((int)res != 1)
                    {
                        MessageBox.Show("Error1", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Reports are looked up by the old folder code but written with the new one in
                    // TypeCode, so each copied report lands in the copied folder.
                    cmdText = "Select * from " + rptTable + " where TypeCode='" + SqlText(myTypeTable.Rows[i]["Code"].ToString()) + "'";
                    DataTable myRptTable = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { cmdText }) as DataTable;
                    if (myRptTable.Rows.Count < 1) continue;
                    //报表
                    for (int j = 0; j < myRptTable.Rows.Count; j++)
                    {
                        string rptID = System.Guid.NewGuid().ToString();
                        DataTable newRptTable = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", new object[] { rptTable }) as DataTable;
                        DataRow rptRw = newRptTable.NewRow();
                        rptRw["ID"] = rptID;
                        string rptCode = "";
                        bool result = true;
                        // Report codes are fetched from an empty start code, so they do not follow
                        // the folder code; the link to the folder is carried only by TypeCode.
                        rptCode = BizCommon.GetCodeColNextCode(rptTable, "Code", rptCode, ref result);
                        if (result)
                        {
                            MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        rptRw["Code"] = rptCode;
                        // rptCode gets the suffix Copy, so R01 becomes R01Copy; the settings
                        // columns below are carried over unchanged.
                        rptRw["rptCode"] = myRptTable.Rows[j]["rptCode"].ToString() + "Copy";
                        rptRw["Description"] = myRptTable.Rows[j]["Description"];
                        rptRw["TypeCode"] = code;
                        rptRw["Expression"] = myRptTable.Rows[j]["Expression"];
                        rptRw["SCDL"] = myRptTable.Rows[j]["SCDL"];
                        rptRw["TreeName"] = myRptTable.Rows[j]["TreeName"];
                        rptRw["TreeTagers"] = myRptTable.Rows[j]["TreeTagers"];
                        rptRw["RptTopCode"] = myRptTable.Rows[j]["RptTopCode"];
                        rptRw["TreeTopCode"] = myRptTable.Rows[j]["TreeTopCode"];

                        newRptTable.Rows.Add(rptRw);
                        res = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { newRptTable });
                        if ((int)res != 1)
                        {
                            MessageBox.Show("Error2", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // 本地模式下表样在 longdata 中，随新记录复制一份
                        Cyroto.Client.BizUIS.Classes.DataUtility.CopyFile(@"\longdata\" + rptTable + "_EXPRESSION_" + myRptTable.Rows[j]["ID"] + ".dat", @"\longdata\" + rptTable + "_EXPRESSION_" + rptID + ".dat");
                    }
                }
                CopyFailed = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 复制表格
        /// </summary>
        /// <param name="in_FromSel"></param>
        /// <param name="in_ToSel"></param>
        protected virtual void CopyRpt(Selection in_FromSel, Selection in_ToSel)
        {
            CopyFailed = true;
            try
            {
                // The copy is written in two steps. First comes a row with a fresh ID and Code,
                // the source rptCode plus Copy, the source Description and the target folder's
                // Code as TypeCode. Then a batch of UPDATEs pulls the remaining settings from the
                // source row by its ID.
                string newID = System.Guid.NewGuid().ToString();
                string ParentCode = "";
                bool result = true;
                ParentCode = BizCommon.GetCodeColNextCode(rptTable, "Code", ParentCode, ref result);
                if (result)
                {
                    MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DataTable rptTb = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", new object[] { rptTable }) as DataTable;
                DataRow rw = rptTb.NewRow();
                rw["ID"] = newID;
                rw["Code"] = ParentCode;
                // Value1 holds the source's RPTCODE as loaded into the list, so R01 becomes
                // R01Copy.
                rw["RPTCode"] = in_FromSel.Value1 + "Copy";
                rw["Description"] = in_FromSel.Description;
                rw["TypeCode"] = in_ToSel.Code;
                rptTb.Rows.Add(rw);
                object res = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { rptTb });
                if ((int)res != 1)
                {
                    MessageBox.Show("Error1", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The source ID goes into every subquery of the batch below; the new ID is a GUID
                // string and so contains no quotes.
                string fromID = SqlText(in_FromSel.ID);
                // The first statement copies Expression, SCDL, TreeName, TreeTagers, TreeTopCode,
                // TreeNSTSeled and MSTTagers in one UPDATE…FROM. The four after it each copy one
                // column together with SCDL again, and RptTopCode is set only by those four. The
                // statements are joined with line breaks into one command text.
                string sql = "Update SYS_RPT set SYS_RPT.Expression=a.Expression,SYS_RPT.SCDL=a.SCDL,SYS_RPT.TreeName=a.TreeName,SYS_RPT.TreeTagers=a.TreeTagers,SYS_RPT.TreeTopCode=a.TreeTopCode,SYS_RPT.TreeNSTSeled=a.TreeNSTSeled,SYS_RPT.MSTTagers=a.MSTTagers from (Select * from SYS_RPT where ID='" + fromID + "') a where SYS_RPT.ID='" + newID + "' \r\n ";
                sql += "Update SYS_RPT set TreeName=(Select TreeName from SYS_RPT where ID='" + fromID + "'), SCDL=(Select SCDL from SYS_RPT where ID='"+fromID+"') where ID='" + newID + "' \r\n ";
                sql += "Update SYS_RPT set TreeTagers=(Select TreeTagers from SYS_RPT where ID='" + fromID + "'), SCDL=(Select SCDL from SYS_RPT where ID='"+fromID+"') where ID='" + newID + "' \r\n ";
                sql += "Update SYS_RPT set RptTopCode=(Select RptTopCode from SYS_RPT where ID='" + fromID + "'), SCDL=(Select SCDL from SYS_RPT where ID='"+fromID+"') where ID='" + newID + "' \r\n ";
                sql += "Update SYS_RPT set TreeTopCode=(Select TreeTopCode from SYS_RPT where ID='" + fromID + "'), SCDL=(Select SCDL from SYS_RPT where ID='" + fromID + "') where ID='" + newID + "'";
                // The whole batch goes in one ExcuteCommand call, and only a result of 1 counts as
                // success.
                res = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sql });
                if ((int)res != 1)
                {
                    MessageBox.Show("写数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // 本地模式下表样在 longdata 中，随新记录复制一份
                Cyroto.Client.BizUIS.Classes.DataUtility.CopyFile(@"\longdata\" + rptTable + "_EXPRESSION_" + in_FromSel.ID + ".dat", @"\longdata\" + rptTable + "_EXPRESSION_" + newID + ".dat");
                CopyFailed = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 显示节点
        /// </summary>
        /// <param name="node"></param>
        protected virtual void ShowNodeView(TreeNode node)
        {
            //取所有的下一级
            ltvMain.Items.Clear();
            // Subfolders come from the child nodes already in the tree, not from the database, so
            // the list shows whatever the tree currently holds for this node.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                ListViewItem item = new ListViewItem(node.Nodes[i].Text, node.Nodes[i].ImageIndex);
                ltvMain.Items.Add(item);
                Selection sel = (Selection)node.Nodes[i].Tag;
                // The Selection is pointed back at its TreeNode so a double-click can navigate to
                // it, and a delete or rename from the list can update the tree.
                sel.Tag = node.Nodes[i];
                item.Tag = sel;
                // The second column shows Value1 and the third Value2, matching the file-number
                // and creation-time headers.
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, sel.Value1));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, sel.Value2));
            }

            //文件
            Selection selParent = (Selection)node.Tag;
            // A folder's reports are those whose TypeCode equals its Code exactly; reports in
            // deeper folders are not listed.
            string cmdText = "SELECT * FROM " + rptTable + " WHERE (TYPECODE = '" + SqlText(selParent.Code) + "')";
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { cmdText }) as DataSet;
            // Select with an empty filter returns every row of the first table.
            DataRow[] rwArray = ds.Tables[0].Select("");
            for (int i = 0; i < rwArray.Length; i++)
            {
                string Name = rwArray[i]["Description"].ToString();
                Selection sel = new Selection();
                // Report Selections take Value from the parent folder Code, Value1 from RPTCODE,
                // Value5 from EXPRESSION and Value2 from SCTS. Their Tag is left unset because
                // reports have no tree node.
                sel.TypeFlag = "@RPTNAME";
                sel.ID = rwArray[i]["ID"].ToString();
                sel.Code = rwArray[i]["CODE"].ToString();
                sel.Value = selParent.Code;
                sel.Value1 = rwArray[i]["RPTCODE"].ToString();
                sel.Description = rwArray[i]["Description"].ToString();
                sel.Value5 = rwArray[i]["EXPRESSION"].ToString();
                sel.Value2 = rwArray[i]["SCTS"].ToString();

                ListViewItem item = new ListViewItem(Name, 1);
                ltvMain.Items.Add(item);
                item.Tag = sel;
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, sel.Value1));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, sel.Value2));
            }
            // ShowPath reads tvMain.SelectedNode, so this must run while a node is selected.
            ShowPath();
        }
        /// <summary>
        /// 删除节点
        /// </summary>
        protected virtual void DeleteBySelection(Selection sel, ref int ForCyc)
        {
            try
            {
                string ID = sel.ID;
                // For a report, only its own row is deleted. For a folder, the command removes
                // every report filed under the folder or any descendant, then the folder rows
                // themselves, all between Begin Tran and Commit in one batch.
                string cmdText = "Begin Tran ";
                if (sel.TypeFlag == "@RPTNAME")
                {
                    cmdText += "\r\nDelete SYS_RPT where ID='" + SqlText(ID) + "'\r\n Commit";
                }
                else
                {
                    // Reports are deleted first because their subquery finds the folder codes in
                    // SYS_DOCTYPE, which the next statement empties. Code+'%' turns folder code
                    // 0102 into the pattern 0102%, which covers 0102, 010201 and deeper codes.
                    cmdText += "\r\nDelete SYS_RPT where TypeCode in (Select Code from SYS_DOCTYPE where Code like (select Code+'%' from SYS_DOCTYPE where ID='" + SqlText(ID) + "'))";
                    cmdText += "\r\nDelete SYS_DOCTYPE where Code like (Select Code+'%' from SYS_DOCTYPE where ID='" + SqlText(ID) + "')";
                    cmdText += "\r\n Commit";
                }
                // On a result other than 1, ForCyc becomes 2, which makes mnuItemDelete_Click
                // return, and the tree keeps the node; otherwise ForCyc keeps the caller's value.
                object res = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { cmdText });
                if ((int)res != 1)
                {
                    MessageBox.Show("删除数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ForCyc = 2;
                    return;
                }
                // Folder Selections point back at their TreeNode, so deleting a folder also drops
                // it from the tree; report Selections carry no node.
                if (sel.Tag != null)
                {
                    if (sel.Tag.GetType() == typeof(TreeNode))
                    {
                        TreeNode tNode = (TreeNode)sel.Tag;
                        tNode.Remove();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        public void ShowPath()
        {
            // Walks from the selected node up to the root, putting each parent's text and a
            // backslash in front. A node Monthly under Finance under Root gives
            // Root\Finance\Monthly. tvMain.SelectedNode must not be null.
            string path = tvMain.SelectedNode.Text;
            TreeNode nd = tvMain.SelectedNode.Parent;
            while (nd != null)
            {
                path = nd.Text + "\\" + path;
                nd = nd.Parent;
            }
            txtPath.Text = path;
        }

        /// <summary>
        /// 显示报表
        /// </summary>
        /// <param name="in_ID"></param>
        protected virtual void ShowReportEdit(string in_ID)
        {
            // Opens the editor for the report with ID in_ID without blocking, so several editors
            // can be open beside this form.
            frmReportEdit frm1= new frmReportEdit(in_ID,0); ;
            
            frm1.Show();
        }

    

        #region  事件
        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmReportBase_Load(object sender, EventArgs e)
        {
            // LoadControl fills and docks the tree before the list panel is set to fill the rest.
            // Selecting the first node then fires tvMain_AfterSelect, which fills the list and the
            // path box.
            LoadControl();

            panel3.Dock = DockStyle.Fill;
            panel3.BringToFront();
            if (tvMain.Nodes.Count > 0)
                tvMain.SelectedNode = tvMain.Nodes[0];

        }
        private void 调试ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens frmReportEdit without a report ID, non-modally.
            frmReportEdit frm1 = new frmReportEdit();
            frm1.Show();
        }
        private void 大图标ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These five handlers only switch the list's View; items, images and columns stay as
            // they are, and Details is the designer default.
            ltvMain.View = View.LargeIcon;
        }

        private void 小图标ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ltvMain.View = View.SmallIcon;
        }

        private void 列表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ltvMain.View = View.List;
        }

        private void 详细资料ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ltvMain.View = View.Details;
        }

        private void 标题ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ltvMain.View = View.Tile;
        }

        private void ltvMain_DoubleClick(object sender, EventArgs e)
        {
            // Does nothing without a selection; with several items selected, only the first
            // counts.
            if (ltvMain.SelectedItems.Count < 1) return;
            ListViewItem item = ltvMain.SelectedItems[0];
            Selection sel = (Selection)item.Tag;
            // A folder item selects its TreeNode, which fires tvMain_AfterSelect and moves the
            // list into that folder. A report item opens its editor, and any other flag does
            // nothing.
            if (sel.TypeFlag == "@TYPENODE")
            {
                TreeNode nd = (TreeNode)sel.Tag;
                tvMain.SelectedNode = nd;
            }
            else if (sel.TypeFlag == "@RPTNAME")
            {
                ShowReportEdit(sel.ID);
            }
        }

        protected virtual void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With nothing selected, the menu offers new and paste into the current folder. With a
            // selection, it offers cut, copy, delete and rename instead, so pasting from this menu
            // needs a click on empty space first.
            if (ltvMain.SelectedItems.Count < 1)
            {
                mnuItemCopy.Visible = false;
                mnuItemCut.Visible = false;
                mnuItemDelete.Visible = false;
                mnuItemRename.Visible = false;
                SepItem2.Visible = false;
                mnuItemNew.Visible = true;
                mnuItemPaste.Visible = true;
                SepItem1.Visible = true;
            }
            else
            {
                mnuItemCopy.Visible = true;
                mnuItemCut.Visible = true;
                mnuItemDelete.Visible = true;
                mnuItemRename.Visible = true;
                SepItem2.Visible = true;
                mnuItemNew.Visible = false;
                mnuItemPaste.Visible = false;
                SepItem1.Visible = false;
            }

            // Paste and cancel-copy are enabled only while CopySelList holds something.
            if (CopySelList.Count < 1)
            {
                mnuItemCancelCopy.Enabled = false;
                mnuItemPaste.Enabled = false;
            }
            else
            {
                mnuItemCancelCopy.Enabled = true;
                mnuItemPaste.Enabled = true;
            }
        }

        private void tvMain_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Children of a newly expanded node get their icons here, because RefreshImage covers
            // one level at a time.
            RefreshImage(e.Node);
        }
        protected virtual void tvMain_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selecting on every click, right-click included, makes tvMain.SelectedNode the
            // clicked node before a context menu's handlers read it; a TreeView does not select on
            // right-click by itself.
            tvMain.SelectedNode = e.Node;
        }
        private void ItemCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // A tree copy takes just the selected node's Selection and replaces whatever was
                // copied before.
                Selection sel = (Selection)tvMain.SelectedNode.Tag;
                CopySelList.Clear();
                CopySelList.Add(sel);
                IsCut = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void ItemPaste_Click(object sender, EventArgs e)
        {
            // Tree paste uses the list-paste logic, which already targets the folder selected in
            // the tree.
            mnuItemPaste_Click(sender, e);
        }
        private void ItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // The prompt names the node; any answer but Yes returns before anything is
                // deleted.
                if (MessageBox.Show("确认要删除" + tvMain.SelectedNode.Text + "吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes) { return; }

                Selection sel = (Selection)tvMain.SelectedNode.Tag;
                int ForCyc = -1;
                // DeleteBySelection shows its own error message and removes the tree node itself
                // through the Selection's Tag.
                DeleteBySelection(sel, ref ForCyc);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected virtual void ItemRename_Click(object sender, EventArgs e)
        {

            try
            {
                Selection sel = (Selection)tvMain.SelectedNode.Tag;
                string ID = sel.ID;
                string tbName = "";
                // The table is chosen by TypeFlag: reports are renamed in SYS_RPT and anything
                // else in SYS_DOCTYPE, both matched by ID.
                if (sel.TypeFlag == "@RPTNAME") tbName = rptTable;
                else tbName = TypeTable;
                string Name = GetName(sel.Description);
                if (Name == null) return;
                string cmdText = "Update " + tbName +
                    " Set Description='" + SqlText(Name) + "' where ID='" + SqlText(ID) + "'";
                object res = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { cmdText });
                if ((int)res != 1)
                {
                    MessageBox.Show("修改数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The node text changes only after the update returns 1.
                tvMain.SelectedNode.Text = Name;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void ItemCut_Click(object sender, EventArgs e)
        {
            // Copy runs first because it resets IsCut to false; setting the flag afterwards marks
            // this copy as a cut.
            ItemCopy_Click(sender, e);
            IsCut = true;
        }
        private void ltvMain_MouseClick(object sender, MouseEventArgs e)
        {
        }

        protected virtual void mnuItemNewCat_Click(object sender, EventArgs e)
        {
            try
            {
                // A null name means the dialog was cancelled, and nothing is created.
                string Name = GetName("");
                if (Name == null) return;
                string ID = System.Guid.NewGuid().ToString();
                Selection sel = (Selection)tvMain.SelectedNode.Tag;
                string Code = sel.Code;
                bool result = true;
                // tvMain_AfterSelect later finds this folder only if its Code starts with the
                // parent's Code and is one segment longer, so the code returned here has to keep
                // that shape. A true flag afterwards is treated as failure.
                Code = BizCommon.GetCodeColNextCode(TypeTable, "Code", Code, ref result);
                if (result)
                {
                    MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Only ID, Code and Description are written, and ID is a GUID string.
                string cmdText = "Insert Into SYS_DOCTYPE (ID,Code,Description) Values ('"
                + ID + "','" + SqlText(Code) + "','" + SqlText(Name) + "')";
                object res = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { cmdText });
                if ((int)res != 1)
                {
                    MessageBox.Show("写数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The tree node and list item are added directly instead of reloading, and they
                // share one Selection whose Tag points at the node, so a later rename or delete
                // from the list also updates the tree.
                TreeNode tNode = tvMain.SelectedNode.Nodes.Add(Name);
                tNode.ImageIndex = 16;
                tNode.SelectedImageIndex = 0;
                Selection selSub = new Selection();
                selSub.TypeFlag = "@TYPENODE";
                selSub.ID = ID;
                selSub.Code = Code;
                selSub.Description = Name;
                selSub.Tag = tNode;
                selSub.Value1 = "";
                // Value2 fills the creation-time column from the local clock; the inserted row's
                // own values are not read back.
                selSub.Value2 = DateTime.Now.ToString();
                tNode.Tag = selSub;

                ListViewItem lItem = new ListViewItem(Name, 16);
                ltvMain.Items.Add(lItem);
                lItem.SubItems.Add(new ListViewItem.ListViewSubItem(lItem, selSub.Value1));
                lItem.SubItems.Add(new ListViewItem.ListViewSubItem(lItem, selSub.Value2));
                lItem.Tag = selSub;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected virtual void mnuItemNewFile_Click(object sender, EventArgs e)
        {            
            try
            {
                string codeRPT = "";
                string tkName = "";
                string exName = "";
                string Remark = "";
                string rptTopCode = "";

                string nstSeled = "";

                // The locals map to the dialog by position: tkName to TreeName, exName to Tagers,
                // nstSeled to NSTSeled, Remark to MSTTagers and rptTopCode to TopCode. The insert
                // below stores them as TreeName, TreeTagers, TreeNSTSeled, MSTTagers and
                // TreeTopCode.
                string Name = GetName("",ref codeRPT,ref tkName,ref exName,ref nstSeled,ref Remark,ref rptTopCode);
                if (Name == null) return;
                string ID = System.Guid.NewGuid().ToString();
                Selection sel = (Selection)tvMain.SelectedNode.Tag;
                string Code = sel.Code;
                string ParentCode = "";
                bool result = true;
                // The report's own Code is fetched from an empty start code; the link to the
                // folder is TypeCode, set to the selected folder's Code.
                ParentCode = BizCommon.GetCodeColNextCode(rptTable, "Code", ParentCode, ref result);
                if (result)
                {
                    MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string cmdText = "Insert Into SYS_RPT (ID,Code,rptCode,Description,TypeCode,TreeName,TreeTagers,TreeTopCode,TreeNSTSeled,MSTTagers) Values ('"
                                + ID + "','" + SqlText(ParentCode) + "','" + SqlText(codeRPT) + "','" + SqlText(Name) + "','"+SqlText(Code)+"','"+SqlText(tkName)+"','"+SqlText(exName)+"','"+SqlText(rptTopCode)+"','"+SqlText(nstSeled)+"','"+SqlText(Remark)+"')";
                object res = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { cmdText });
                if ((int)res != 1)
                {
                    MessageBox.Show("写数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
               
                // Only a list item is added, matching how reports are loaded: reports live in the
                // list and never become tree nodes, so this Selection's Tag stays unset.
                Selection selSub = new Selection();
                selSub.TypeFlag = "@RPTNAME";
                selSub.ID = ID;
                selSub.Code = ParentCode;
                selSub.Description = Name;
                selSub.Value1 = codeRPT;
                selSub.Value = Code;
                selSub.Value2 = DateTime.Now.ToString();

                ListViewItem lItem = new ListViewItem(Name, 1);
                ltvMain.Items.Add(lItem);
                lItem.Tag = selSub;

                lItem.SubItems.Add(new ListViewItem.ListViewSubItem(lItem, selSub.Value1));
                lItem.SubItems.Add(new ListViewItem.ListViewSubItem(lItem, selSub.Value2));
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void mnuItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // One confirmation covers every selected item.
                if (MessageBox.Show("确认要删除吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes) { return; }
                // Each pass deletes the first selected item and then removes it from the list,
                // which shrinks SelectedItems, so the loop ends when nothing is left selected.
                // Indexing [0] rather than using foreach avoids changing the collection while
                // enumerating it. ForCyc 0 stops the loop, 1 retries the same first item, and 2
                // ends the handler with the failed item still listed.
                while (ltvMain.SelectedItems.Count > 0)
                {
                    Selection sel = (Selection)ltvMain.SelectedItems[0].Tag;
                    int ForCyc = -1;
                    DeleteBySelection(sel, ref ForCyc);
                    if (ForCyc == 0)
                        break;
                    else if (ForCyc == 1)
                        continue;
                    else if (ForCyc == 2)
                        return;
                    ltvMain.SelectedItems[0].Remove();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected virtual void mnuItemRename_Click(object sender, EventArgs e)
        {

            try
            {
                // Renames the first selected item only; with none selected, the index throws and
                // the catch shows the message.
                Selection sel = (Selection)ltvMain.SelectedItems[0].Tag;
                string ID = sel.ID;
                string tbName = "";
                if (sel.TypeFlag == "@RPTNAME") tbName = rptTable;
                else tbName = TypeTable;
                string Name = GetName(sel.Description);
                if (Name == null) return;
                string cmdText = "Update " + tbName +
                    " Set Description='" + SqlText(Name) + "' where ID='" + SqlText(ID) + "'";
                object res = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { cmdText });
                if ((int)res != 1)
                {
                    MessageBox.Show("修改数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                ltvMain.SelectedItems[0].Text = Name;
                // For a folder, the Selection points at its TreeNode, so the tree label is updated
                // too.
                if (sel.Tag != null)
                {
                    if (sel.Tag.GetType() == typeof(TreeNode))
                    {
                        TreeNode tNode = (TreeNode)sel.Tag;
                        tNode.Text = Name;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected virtual void tvMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // An error anywhere below is shown, leaving the tree and list as far as they got.
            try
            {
                //自己拼制数据
                TreeNode selNode = e.Node;
                // A real selection event on a node that already has children just lists what the
                // tree holds. Paste calls this with sender null to skip that shortcut, so the
                // children are cleared and read again from the database.
                if (selNode.Nodes.Count > 0 && sender!=null)
                {
                    ShowNodeView(selNode);
                    return;
                }
                Selection sel = (Selection)selNode.Tag;
                // The root is never cleared or queried; it only lists its existing child nodes.
                if (sel.TypeFlag != "@TOPNODE")
                {
                    selNode.Nodes.Clear();
                }
                else
                {
                    ShowNodeView(selNode);
                    return;
                }
                // After the clear, only folders go on to load; any other flag leaves the node
                // empty and the list unchanged.
                if (sel.TypeFlag != "@TYPENODE")
                {
                    return;
                }
                // Direct children are the folders whose Code starts with this Code and is exactly
                // one segment longer, with the segment length coming from BizCommon.GetCodeLength.
                // Example: with Code 0102 and a segment length of 2, Length is 6, so 010203
                // matches while 01020304 does not. DATALENGTH counts bytes, so it equals the
                // character count when the column stores one byte per character.
                int parentLength = sel.Code.Length;
                int codeLength = BizCommon.GetCodeLength(TypeTable, "CODE", 1);
                int Length = sel.Code.Length + codeLength;
                DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { "select * from SYS_DOCTYPE where datalength(CODE) = " + Length
                       + " and CODE like '" + SqlText(sel.Code) + "%' and ID IS NOT NULL" }) as DataSet;
                
                DataRow[] rwArray = ds.Tables[0].Select("");
                // The list is cleared here, after the folder query, and rebuilt with subfolders
                // first and reports after.
                ltvMain.Items.Clear();
                for (int i = 0; i < rwArray.Length; i++)
                {
                    string Name = rwArray[i]["DESCRIPTION"].ToString();
                    // New child nodes use index 16 and selected index 0 like the rest of the
                    // folder code, and each shares its Selection with its list item.
                    TreeNode tNode = new TreeNode(Name, 16, 0);
                    selNode.Nodes.Add(tNode);
                    Selection selSub = new Selection();
                    selSub.TypeFlag = "@TYPENODE";
                    selSub.ID = rwArray[i]["ID"].ToString();
                    selSub.Description = rwArray[i]["DESCRIPTION"].ToString();
                    selSub.Code = rwArray[i]["Code"].ToString();
                    selSub.Value1 = "";
                    selSub.Value2 = rwArray[i]["SCTS"].ToString();
                    selSub.Tag = tNode;
                    tNode.Tag = selSub;

                    ListViewItem lItem = new ListViewItem(Name, 16);
                    ltvMain.Items.Add(lItem);
                    lItem.Tag = selSub;

                    lItem.SubItems.Add(new ListViewItem.ListViewSubItem(lItem, selSub.Value1));
                    lItem.SubItems.Add(new ListViewItem.ListViewSubItem(lItem, selSub.Value2));
                }
                //取文件对象
                string cmdText = "SELECT * FROM " + rptTable + " WHERE (TYPECODE = '" + SqlText(sel.Code) + "')";
                // Reports filed directly under this folder by TypeCode are loaded the same way as
                // in ShowNodeView.
                DataSet dsRpt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { cmdText }) as DataSet;
                DataRow[] rptArray = dsRpt.Tables[0].Select("");
                for (int i = 0; i < rptArray.Length; i++)
                {
                    string Name = rptArray[i]["Description"].ToString();
                    Selection selSub = new Selection();
                    selSub.TypeFlag = "@RPTNAME";
                    selSub.ID = rptArray[i]["ID"].ToString();
                    selSub.Code = rptArray[i]["CODE"].ToString();
                    selSub.Value = sel.Code;
                    selSub.Value1 = rptArray[i]["RPTCODE"].ToString();
                    selSub.Description = rptArray[i]["Description"].ToString();
                    selSub.Value5 = rptArray[i]["EXPRESSION"].ToString();
                    selSub.Value2 = rptArray[i]["SCTS"].ToString();

                    ListViewItem lItem = new ListViewItem(Name, 1);
                    ltvMain.Items.Add(lItem);
                    lItem.Tag = selSub;

                    lItem.SubItems.Add(new ListViewItem.ListViewSubItem(lItem, selSub.Value1));
                    lItem.SubItems.Add(new ListViewItem.ListViewSubItem(lItem, selSub.Value2));
                }

                BizTrees bStR = new BizTrees();
                bStR.setNodeRpt(selNode, bStR._UserName);

                ShowPath();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void tbtnUp_Click(object sender, EventArgs e)
        {
            // At the root there is no parent and nothing happens; otherwise selecting the parent
            // fires tvMain_AfterSelect, which lists it.
            if (tvMain.SelectedNode.Parent != null)
            {
                tvMain.SelectedNode = tvMain.SelectedNode.Parent;
            }
        }
        private void mnuItemCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, the previous clipboard is kept; otherwise it is replaced
                // by all selected items, folders and reports mixed.
                if (ltvMain.SelectedItems.Count < 1) return;
                CopySelList.Clear();
                foreach (ListViewItem item in ltvMain.SelectedItems)
                {
                    Selection sel = (Selection)item.Tag;
                    CopySelList.Add(sel);
                }
                IsCut = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void mnuItemCut_Click(object sender, EventArgs e)
        {
            // Same order as the tree cut: copy first, then set IsCut.
            mnuItemCopy_Click(sender, e);
            IsCut = true;
        }
        private void mnuItemPaste_Click(object sender, EventArgs e)
        {
            try
            {
                // The target is always the folder selected in the tree, whichever pane started the
                // paste; a report target ends the paste at once.
                Selection sel = (Selection)tvMain.SelectedNode.Tag;
                if (sel.TypeFlag == "@RPTNAME") return;
                foreach (Selection selFrom in CopySelList)
                {
                    // A null entry or an unknown TypeFlag ends the whole paste, leaving later
                    // entries unpasted and skipping the reload below.
                    if (selFrom == null) return;
                    // A folder cut into itself or one of its subfolders would be deleted together
                    // with its copy, so that entry is not pasted.
                    if (IsCut && selFrom.TypeFlag == "@TYPENODE" && sel.Code != null && sel.Code.StartsWith(selFrom.Code))
                    {
                        MessageBox.Show("不能粘贴到剪切的目录或其下级目录中", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }
                    switch (selFrom.TypeFlag)
                    {
                        case "@TYPENODE": CopyDoc(selFrom, sel); break;
                        case "@RPTNAME": CopyRpt(selFrom, sel); break;
                        default: return;
                    }
                    //如果是剪切，删除源
                    if (IsCut && !CopyFailed)
                    {
                        // With IsCut set, the source is deleted right after a copy that was fully
                        // written, including its tree node if it has one; a failed copy keeps its
                        // source. The clipboard keeps its entries afterwards.
                        int ForCyc = -1;
                        DeleteBySelection(selFrom, ref ForCyc);
                    }
                }
                // Passing a null sender makes tvMain_AfterSelect reload the target from the
                // database even if it already has children, so the pasted items appear.
                tvMain_AfterSelect(null, new TreeViewEventArgs(tvMain.SelectedNode));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void mnuItemCancelCopy_Click(object sender, EventArgs e)
        {
            // Clears the clipboard and the cut flag, which disables paste and cancel-copy in both
            // context menus.
            CopySelList.Clear();
            IsCut = false;
        }
        private void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Same rule as the list menu, but paste is only touched while it is visible.
            if (CopySelList.Count < 1)
            {
                ItemCancelCopy.Enabled = false;
                if (ItemPaste.Visible) ItemPaste.Enabled = false;
            }
            else
            {
                ItemCancelCopy.Enabled = true;
                if (ItemPaste.Visible) ItemPaste.Enabled = true;
            }
        }
        private void mnuCut_Click(object sender, EventArgs e)
        {
            // Routes by focus: the tree version acts on tvMain.SelectedNode and the list version
            // on the selected list items. With neither control focused, nothing happens; the
            // routers below follow the same rule.
            if (tvMain.Focused)
            {
                ItemCut_Click(sender, e);
            }
            else if (ltvMain.Focused)
            {
                mnuItemCut_Click(sender, e);
            }
        }
        private void mnuPaste_Click(object sender, EventArgs e)
        {
            if (tvMain.Focused)
            {
                ItemPaste_Click(sender, e);
            }
            else if (ltvMain.Focused)
            {
                mnuItemPaste_Click(sender, e);
            }
        }
        private void mnuCopy_Click(object sender, EventArgs e)
        {
            if (tvMain.Focused)
            {
                ItemCopy_Click(sender, e);
            }
            else if (ltvMain.Focused)
            {
                mnuItemCopy_Click(sender, e);
            }
        }
        private void mnuRename_Click(object sender, EventArgs e)
        {
            if (tvMain.Focused)
            {
                ItemRename_Click(sender, e);
            }
            else if (ltvMain.Focused)
            {
                mnuItemRename_Click(sender, e);
            }
        }
        /// <summary>
        /// The tree version asks to delete the named node; the list version deletes every selected
        /// item after one confirmation.
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            if (tvMain.Focused)
            {
                ItemDelete_Click(sender, e);
            }
            else if (ltvMain.Focused)
            {
                mnuItemDelete_Click(sender, e);
            }
        }

        private void ltvMain_Click(object sender, EventArgs e)
        {
        }
        private void mnuItemOpen_Click(object sender, EventArgs e)
        {
            // Open reuses the double-click logic on the list's current selection.
            ltvMain_DoubleClick(ltvMain, new EventArgs());
        }
        private void ltvMain_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Each header click flips Sorting and marks the clicked header, so 名称 becomes 名称△ and
            // then 名称▽. ListView.Sorting orders items by their text, the first column, whichever
            // header was clicked, and marks on other headers are left as they are.
            switch (ltvMain.Sorting)
            {
                case System.Windows.Forms.SortOrder.Ascending:
                    ltvMain.Columns[e.Column].Text = ltvMain.Columns[e.Column].Text.Replace("△", "") + "▽";
                    ltvMain.Sorting = System.Windows.Forms.SortOrder.Descending;
                    break;
                case System.Windows.Forms.SortOrder.Descending:
                    ltvMain.Columns[e.Column].Text = ltvMain.Columns[e.Column].Text.Replace("▽", "") + "△";
                    ltvMain.Sorting = System.Windows.Forms.SortOrder.Ascending;
                    break;
                case System.Windows.Forms.SortOrder.None:
                    ltvMain.Columns[e.Column].Text = ltvMain.Columns[e.Column].Text.Replace("▽", "") + "△";
                    ltvMain.Sorting = System.Windows.Forms.SortOrder.Ascending;
                    break;
            }

        }

        private void 调试ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                // Runs only for a selected report item.
                if (ltvMain.SelectedItems.Count < 1) return;
                ListViewItem item = ltvMain.SelectedItems[0];
                Selection sel = (Selection)item.Tag;
                if (sel.TypeFlag == "@RPTNAME")
                {
                    DoReportDialog doFrm = new DoReportDialog();
                    IReportDialog RI = doFrm;
                    // The report's view is loaded by ID through the IReportDialog interface before
                    // any data is passed.
                    RI.LoadView(sel.ID);

                    string sql = "Select Name ,dbo.ReferTo('BIZ_PSN_BASEINFO','Sex',Sex) Sex from BIZ_PSN_BASEINFO";
                    DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sql }) as DataSet;
                    // The query's output columns get captions of the form table.column, here
                    // BIZ_PSN_BASEINFO.Name and BIZ_PSN_BASEINFO.Sex.
                    ds.Tables[0].Columns[0].Caption = "BIZ_PSN_BASEINFO.Name";
                    ds.Tables[0].Columns[1].Caption = "BIZ_PSN_BASEINFO.Sex";
                    // The three prompts are asked in turn, and the first Yes decides which call
                    // gets the data set; the mixed call receives it three times. Answering No to
                    // all three shows nothing.
                    if (MessageBox.Show("显示卡片?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        RI.ShowCellCard(ds);
                        return;
                    }
                    if (MessageBox.Show("显示花名册?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        RI.ShowCellList(ds);
                        return;
                    }
                    if (MessageBox.Show("显示混合?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        RI.ShowCell(ds, ds, ds);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion
    }
}

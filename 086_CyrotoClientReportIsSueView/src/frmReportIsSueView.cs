/*
 * Browses report categories (SYS_RPTTYPE) as a tree and their documents (SYS_DOC) as a list, and
 * overrides the base report form's handlers to add, rename, delete, copy and open them. Every tree
 * node and list item carries a Selection in its Tag, and its TypeFlag tells a category (TreeFlag),
 * a document ("@RPTNAME") and a top node ("@TOPNODE") apart. Category nesting lives in the Code
 * column: a child's code is its parent's code plus one more segment, so children are found by a
 * LIKE prefix plus a length test, and a document belongs to the category whose Code equals its
 * DocType. All database work goes through Agent.CallService with SQL text or DataTables, and a
 * returned int of exactly 1 is taken as success. Start records an optional start ID that
 * LoadControl later uses to root the tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Data;
using System.Runtime.Remoting;
using IS.VELVETO.WinUI;
using Cyroto.Client.BizUI;
using IS.VELVETO.WinUI.Docking;
using Cyroto.Common.BizCommon;
using Cyroto.Client.Report;
using Cyroto.Services;

namespace Cyroto.Client.ReportIsSueView
{
    public class frmReportIsSueView : Cyroto.Client.Report.frmReportBase
    {
        //'工作表
        private const string TreeTable = "SYS_RPTTYPE";
        //'单据表格
        private const string rptDataTable = "SYS_DOC";
        //'报表类型
        private const string TreeFlag = "@TYPENODE";

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only sizes, docking, image-list content and the title are set here; the tree, list,
        /// panels and image list are taken from the base form, not created here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReportIsSueView));
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvMain
            // 
            this.tvMain.LineColor = System.Drawing.Color.Black;
            this.tvMain.Size = new System.Drawing.Size(150, 342);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Size = new System.Drawing.Size(150, 342);
            // 
            // panel3
            // 
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(154, 0);
            this.panel3.Size = new System.Drawing.Size(706, 368);
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(706, 368);
            // 
            // ltvMain
            // 
            this.ltvMain.Size = new System.Drawing.Size(706, 340);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "RjjaTM7F_Udv9_uvLc_zdC4_wD8wRH8sTa8L.bmp");
            this.imageList1.Images.SetKeyName(1, "APPTL.ICO");
            this.imageList1.Images.SetKeyName(2, "OOFL.ICO");
            this.imageList1.Images.SetKeyName(3, "Dimension.ico");
            this.imageList1.Images.SetKeyName(4, "AFOvVm4B_T1Mh_IOcA_sYmn_P1CkmU2oOFHW.bmp");
            this.imageList1.Images.SetKeyName(5, "H7yIqXHe_QcDT_MnSB_U1KD_HQWK7XEBm3Tr.bmp");
            this.imageList1.Images.SetKeyName(6, "L4mnrLjA_NI5h_Jllj_Lr9x_zqwIOrWWfEpX.bmp");
            this.imageList1.Images.SetKeyName(7, "KNMobmC5_i9xS_kVuu_DhOp_J3Xp7OIng3vw.bmp");
            this.imageList1.Images.SetKeyName(8, "LGgsu1EP_VAhp_hp1D_BwRp_3aIXbqaUoPBw.bmp");
            this.imageList1.Images.SetKeyName(9, "LXKYreDi_jlCn_5klH_An3g_dIdxoIF7swq6.bmp");
            this.imageList1.Images.SetKeyName(10, "TYqVpxpi_yYiL_iZud_YyJk_NWLouYOQcZaN.bmp");
            this.imageList1.Images.SetKeyName(11, "ZaZyvGq7_cf6i_xnOl_tTpM_XoitUZW1luvv.bmp");
            this.imageList1.Images.SetKeyName(12, "FGTau2hV_rkLa_sEHu_pnar_NJdL3cIHDkQw.bmp");
            this.imageList1.Images.SetKeyName(13, "GCqvQKxG_5gv5_YSKk_54DK_v8VSrAL36zLu.bmp");
            this.imageList1.Images.SetKeyName(14, "MFMmgJGK_m9Wk_AWxD_1kl1_yjdJAbajvb63.bmp");
            this.imageList1.Images.SetKeyName(15, "New.ico");
            this.imageList1.Images.SetKeyName(16, "CLOSED.BMP");
            this.imageList1.Images.SetKeyName(17, "KpP93NeT_6d3a_X1Ka_iFiU_h9q3EfcGdSy6.bmp");
            this.imageList1.Images.SetKeyName(18, "BCItkyMz_TR3v_D8Ca_qPc8_X3lesdpJRzvk.bmp");
            this.imageList1.Images.SetKeyName(19, "W4jqggFQ_iLiW_RbC5_eyD3_XYdxVxlDHuzo.bmp");
            this.imageList1.Images.SetKeyName(20, "AiWNInr1_zf2B_ZSa5_LN4v_jA6woyUr3FOJ.bmp");
            this.imageList1.Images.SetKeyName(21, "ZvnLGTd6_JSD5_F1hl_qk81_R4CMXgJgflAH.bmp");
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.panel3, 0);
            // 
            // frmReportIsSueView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(860, 439);
            this.GUID = "2F18BB65-C2DC-4ce4-BD2D-0EEB9B9A9BC0";
            this.Name = "frmReportIsSueView";
            this.Text = "发布数据浏览";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;

        //保存窗口类
        private Cyroto.Client.Report.frmReportEdit dlg = null;

        //手动启动
        string startID = "";

        public frmReportIsSueView()
        {
            InitializeComponent();
            //'使菜单不显示
            mnuAddFile.Visible = false;
            // Documents can't be created from this window: the add-file menu entries and toolbar
            // button are hidden. Right-clicking the tree opens contextMenuStrip2.
            mnuItemNewFile.Visible = false;
            tAddFile.Visible = false;
            tvMain.ContextMenuStrip = this.contextMenuStrip2;
        }

        /// <summary>
        /// 1. LoadControl 过程初始化返回的树型结构图. 
        /// 2. 读结构节点的类型
        /// 3. 设置窗口
        /// </sumPermary> 
        protected override void LoadControl()
        {
            BizTrees bTrees = new BizTrees();
            // An empty startID loads the whole tree; otherwise GetDocTree_2 is also given the
            // start ID.
            if (startID == "")
            {
                bTrees.GetDocTree_2(tvMain);
            }
            else
            {
                bTrees.GetDocTree_2(tvMain, startID);
            }

            // The guard keeps RefreshImage from indexing into an empty tree.
            if (tvMain.Nodes.Count > 0)
                RefreshImage(tvMain.Nodes[0]);

            // panel1 holds the tree and is docked on the left as a content page. Its close button
            // is switched off, so the tree pane has no close button.
            System.Windows.Forms.Control ctrl = this.panel1;
            //工作树型图的窗口
            Content c1 = this.DockManager.Contents.Add(ctrl, "工具", this.imageList1, 0);
            WindowContent w1 = DockManager.AddContentWithState(c1, State.DockLeft);
            //'应用程序为删除该单元图标
            c1.CloseButton = false;

            this.DockManager.BringAutoHideIntoView(c1);

            this.RefreshDockWindow();
        }

        public override void Start(object[] args)
        {
            // The first argument becomes the start ID. It is stored before base.Start runs, so the
            // tree load uses it.
            if (args.Length > 0)
                startID = args[0].ToString();

            base.Start(args);
        }

        /// <summary>
        /// 重载新建结构点的事件.
        /// </summary>
        protected override void mnuItemNewCat_Click(object sender, System.EventArgs e)
        {
            try
            {
                // GetName returns null when no name is given, and nothing is written in that case.
                string tmpName = this.GetName("");

                if (tmpName == null)
                    return;

                string currNextNo;
                string strID = Guid.NewGuid().ToString();

                // With nothing selected, a new Selection stands in for the parent, and the node is
                // added at the tree's top level.
                Selection selc = new Selection();
                if (tvMain.SelectedNode != null)
                    selc = (Selection)tvMain.SelectedNode.Tag;

                string code = selc.Code;

                //'通知动态库，取新的code号
                bool retIsOk = true;

                // The new code is requested for SYS_RPTTYPE.Code from the parent's code. A true
                // retIsOk (no code to give) stops the insert before any row is written.
                code = BizCommon.GetCodeColNextCode(TreeTable, "Code",
                            code, ref retIsOk);

                if (retIsOk)
                {
                    MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // strID is a fresh GUID and needs no escaping. The code and the name have their
                // quotes doubled. SCTS is stamped with the local DateTime.Now.ToString() text.
                string nsql = "Insert Into SYS_RPTTYPE (ID,Code,Description,SCTS) Values ('"
                       + strID + "','" + (code ?? "").Replace("'", "''") + "','" + tmpName.Replace("'", "''") + "','" + DateTime.Now.ToString() + "')";
                object oRET;
                oRET = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { nsql });
                // Any result other than 1 aborts before the tree or the list changes.
                if (((int)oRET) != 1)
                {
                    MessageBox.Show("写数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //'现实新的树型节点和内容列表
                TreeNode p = null;
                //'是右击了树型节点还是右击了列表窗口
                if (tvMain.SelectedNode == null)
                    p = tvMain.Nodes.Add(tmpName);
                else
                    p = tvMain.SelectedNode.Nodes.Add(tmpName);

                // Image 0 marks category nodes here and in tvMain_AfterSelect.
                p.ImageIndex = 0;
                p.SelectedImageIndex = 0;
                // The Selection mirrors the inserted row. Its Tag points back at the tree node so
                // that delete and rename from the list can reach that node.
                Selection ns = new Selection();
                ns.TypeFlag = TreeFlag;
                ns.ID = strID;
                ns.Code = code;
                ns.Description = tmpName;
                ns.Tag = p;
                ns.Value1 = "";
                ns.Value2 = DateTime.Now.ToString();
                p.Tag = ns;

                // A matching list row is added at once, with Value1 and Value2 as its two extra
                // columns, so the list shows the new category without a reload.
                System.Windows.Forms.ListViewItem l1 = new System.Windows.Forms.ListViewItem(tmpName, 0);
                this.ltvMain.Items.Add(l1);
                l1.SubItems.Add(new ListViewItem.ListViewSubItem(l1, ns.Value1));
                l1.SubItems.Add(new ListViewItem.ListViewSubItem(l1, ns.Value2));
                l1.Tag = ns;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// 树型图上选中一行时，显示树型图节点. 
        /// </sumPermary> 
        protected override void tvMain_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                System.Windows.Forms.TreeNode selNode = e.Node;

                // A node that already has children is only re-listed from them, unless sender is
                // null; a null sender forces a reload from the database.
                if ((selNode.Nodes.Count > 0) & (sender != null))
                {
                    //'首先读类型，并判断是否已经读过，
                    this.ShowNodeView(selNode);
                    return;
                }

                Selection sel = (Selection)selNode.Tag;

                // @TOPNODE nodes keep their children and only list them. Every other node loses
                // its children before they are reloaded.
                if (sel.TypeFlag != "@TOPNODE")
                    //'清空TreeView节点的自结点
                    selNode.Nodes.Clear();
                else
                {
                    this.ShowNodeView(selNode);
                    return;
                }

                // Only category nodes go on to query the database; other node types end here with
                // their children cleared.
                if (sel.TypeFlag != TreeFlag)
                {
                    return;
                }

                //'确定这次所选取的节点的code长度.
                int lv1 = BizCommon.GetCodeLength("SYS_RPTTYPE", "CODE", 1);
                int len = sel.Code.Length;
                // lv2 is the datalength a direct child's code must have. For example, code "0103"
                // with an lv1 of 2 gives lv2 = 6, so the query returns only rows whose code starts
                // with "0103" and has a datalength of 6.
                int lv2 = sel.Code.Length + lv1 + 0;
                DataSet dst;
                dst = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] {
                "select * from  SYS_RPTTYPE where datalength(CODE) = " + lv2 +
                " and CODE like '" + sel.Code.Replace("'", "''") + "%' and ID IS NOT NULL"}) as DataSet;
                DataRow[] rows = dst.Tables[0].Select("");

                //'把当前节点下的内容列表清空
                ltvMain.Items.Clear();
                // The list is cleared once, then filled first with the child categories and then
                // with this category's documents.
                for (int j = 0; j <= rows.Length - 1; j++)
                {
                    //'创建新的下级树节点
                    string tmpText = rows[j]["Description"].ToString();
                    // Each child row becomes both a tree node and a list item that share one
                    // Selection, and the Selection's Tag points back at the node.
                    TreeNode p = new TreeNode(tmpText, 0, 0);
                    selNode.Nodes.Add(p);

                    Selection ns = new Selection();
                    ns.TypeFlag = TreeFlag;
                    ns.ID = rows[j]["ID"].ToString();
                    ns.Description = rows[j]["Description"].ToString();
                    ns.Code = rows[j]["Code"].ToString();
                    ns.Value1 = "";
                    ns.Value2 = rows[j]["SCTS"].ToString();
                    ns.Tag = p;
                    p.Tag = ns;
                    System.Windows.Forms.ListViewItem l1 = new System.Windows.Forms.ListViewItem(tmpText, 0);
                    this.ltvMain.Items.Add(l1);
                    l1.Tag = ns;
                    l1.SubItems.Add(new ListViewItem.ListViewSubItem(l1, ns.Value1));
                    l1.SubItems.Add(new ListViewItem.ListViewSubItem(l1, ns.Value2));
                }

                //'取本节点下模板记录文件名
                string strSql = "SELECT * FROM SYS_DOC WHERE (DocType = '" + sel.Code.Replace("'", "''") + "')";
                // Documents are linked by code, not by ID: a document row's DocType equals its
                // category's Code.
                dst = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                    new object[] { strSql }) as DataSet;
                rows = dst.Tables[0].Select("");

                //'把当前节点下的模版内容记录列表显示
                for (int j = 0; j <= rows.Length - 1; j++)
                {
                    string tmpText = rows[j]["Tille"].ToString();

                    Selection ns = new Selection();

                    // Document Selections get no Tag, because documents are never tree nodes.
                    // Deleting or renaming one therefore leaves the tree untouched. Value holds
                    // the owning category's code.
                    ns.TypeFlag = "@RPTNAME";
                    ns.ID = rows[j]["ID"].ToString();
                    ns.Code = rows[j]["CODE"].ToString();
                    ns.Value = sel.Code;
                    ns.Description = rows[j]["Tille"].ToString();

                    ns.Value2 = rows[j]["SCTS"].ToString();

                    // Image index 1 marks documents in the list.
                    System.Windows.Forms.ListViewItem l1 = new System.Windows.Forms.ListViewItem(tmpText, 1);
                    this.ltvMain.Items.Add(l1);
                    l1.Tag = ns;
                    l1.SubItems.Add(new ListViewItem.ListViewSubItem(l1, ns.Value1));
                    l1.SubItems.Add(new ListViewItem.ListViewSubItem(l1, ns.Value2));
                }

                //'当前的浏览模式
                BizTrees bTrees = new BizTrees();
                bTrees.setNodeRpt(selNode, bTrees._UserName);
                this.ShowPath();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// 树型图上当前节点下的内容列表视图. 
        /// </sumPermary> 
        protected override void ShowNodeView(System.Windows.Forms.TreeNode node)
        {
            //'把列表窗口清空
            this.ltvMain.Items.Clear();

            // The list is rebuilt from the node's existing children, reusing their text and image.
            // Each Selection.Tag is pointed back at its node so that later deletes and renames
            // from the list reach the tree.
            for (int i = 0; i <= node.Nodes.Count - 1; i++)
            {
                System.Windows.Forms.ListViewItem childItem = new System.Windows.Forms.ListViewItem(node.Nodes[i].Text, node.Nodes[i].ImageIndex);
                this.ltvMain.Items.Add(childItem);
                Selection childSelection = (Selection)node.Nodes[i].Tag;
                childSelection.Tag = node.Nodes[i];
                childItem.Tag = childSelection;
                childItem.SubItems.Add(new ListViewItem.ListViewSubItem(childItem, childSelection.Value1));
                childItem.SubItems.Add(new ListViewItem.ListViewSubItem(childItem, childSelection.Value2));
            }

            // The node's documents are fetched fresh by DocType, using the same query as in
            // tvMain_AfterSelect. A null Code becomes an empty literal and matches only an empty
            // DocType.
            Selection sel = (Selection)node.Tag;
            //'读子节点下的Sheet单页
            string strSql = "SELECT * FROM SYS_DOC WHERE (DocType = '" + (sel.Code ?? "").Replace("'", "''") + "')";
            DataSet dst;
            dst = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strSql }) as DataSet;
            DataRow[] rows = dst.Tables[0].Select("");

            for (int j = 0; j <= rows.Length - 1; j++)
            {
                string tmpText = rows[j]["Tille"].ToString();

                Selection ns = new Selection();

                ns.TypeFlag = "@RPTNAME";
                ns.ID = rows[j]["ID"].ToString();
                ns.Code = rows[j]["CODE"].ToString();
                ns.Value = sel.Code;
                ns.Description = rows[j]["Tille"].ToString();

                ns.Value2 = rows[j]["SCTS"].ToString();
                System.Windows.Forms.ListViewItem l1 = new System.Windows.Forms.ListViewItem(tmpText, 1);
                this.ltvMain.Items.Add(l1);
                l1.Tag = ns;
                l1.SubItems.Add(new ListViewItem.ListViewSubItem(l1, ns.Value1));
                l1.SubItems.Add(new ListViewItem.ListViewSubItem(l1, ns.Value2));
            }

            //'当前的浏览模式
            this.ShowPath();
        }
        /// <summary>
        /// 删除选定的结构点.
        /// </summary>
        protected override void DeleteBySelection(Selection sel, ref int ForCyc)
        {
            try
            {
                string ID = (sel.ID ?? "").Replace("'", "''");
                // The statements are sent as one Begin Tran … Commit batch, in a single
                // ExcuteCommand call.
                string nsql = "Begin Tran ";
                if (sel.TypeFlag=="@RPTNAME")
                {
                    // A document deletes only its own SYS_DOC row.
                    nsql = nsql + "\r\nDelete SYS_DOC where ID='" + ID + "'\r\n Commit";
                }
                else
                {
                    // A category removes the documents of itself and of every descendant, meaning
                    // every code that starts with its own. The documents go first because their
                    // subquery reads the SYS_RPTTYPE codes that the next statement deletes. For
                    // example, a category with code "01" removes "01", "0101" and "010203",
                    // together with their documents.
                    nsql = nsql + "\r\nDelete SYS_DOC where DocType in (Select Code from SYS_RPTTYPE where Code like (select Code+'%' from SYS_RPTTYPE where ID='" + ID + "'))";
                    nsql = nsql + "\r\nDelete SYS_RPTTYPE where Code like (Select Code+'%' from SYS_RPTTYPE where ID='" + ID + "')";
                    nsql = nsql + "\r\n Commit";
                }
                object oRET;
                oRET = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { nsql });
                // A result other than 1 is reported, and ForCyc is set to 2 and handed back to the
                // caller through the ref parameter.
                if (((int)oRET) != 1)
                {
                    MessageBox.Show("删除数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ForCyc = 2;
                    return;
                }

                // Only Selections whose Tag is a TreeNode, which are categories, have a tree node
                // to drop.
                if (sel.Tag != null)
                {
                    if (sel.Tag.GetType() == typeof(TreeNode))
                    {
                        TreeNode tn = (TreeNode)(sel.Tag);
                        tn.Remove();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 在树型图上重命名.
        /// </summary>
        protected override void ItemRename_Click(object sender, System.EventArgs e)
        {
            try
            {
                Selection sel = (Selection)tvMain.SelectedNode.Tag;

                string strID = sel.ID;

                //'得到用户修改的名称
                string tmpName = this.GetName(sel.Description);

                if (tmpName == null)
                    return;

                string nsql = "";
                // A document renames its Tille column; anything else renames the category's
                // Description. The node text changes only after the update returns 1.
                if (sel.TypeFlag == "@RPTNAME")
                {
                    nsql = "Update SYS_DOC Set Tille='" + tmpName.Replace("'", "''") + "' where ID='" + (strID ?? "").Replace("'", "''") + "'";
                }
                else
                {
                    nsql = "Update SYS_RPTTYPE Set Description='" + tmpName.Replace("'", "''") + "' where ID='" + (strID ?? "").Replace("'", "''") + "'";
                }
                object oRET;
                oRET = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { nsql });
                if (((int)oRET) != 1)
                {
                    MessageBox.Show("修改数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                //'树型结构改变名称
                tvMain.SelectedNode.Text = tmpName;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// 在列表上重命名.
        /// </summary>
        protected override void mnuItemRename_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Acts on the first selected list item.
                Selection sel = (Selection)ltvMain.SelectedItems[0].Tag;

                string strID = sel.ID;

                //'得到用户修改的名称
                string tmpName = this.GetName(sel.Description);

                if (tmpName == null)
                    return;

                string nsql = "";
                if (sel.TypeFlag == "@RPTNAME")
                {
                    nsql = "Update SYS_DOC Set Tille='" + tmpName.Replace("'", "''") + "' where ID='" + (strID ?? "").Replace("'", "''") + "'";
                }
                else
                {
                    nsql = "Update SYS_RPTTYPE Set Description='" + tmpName.Replace("'", "''") + "' where ID='" + (strID ?? "").Replace("'", "''") + "'";
                }
                object oRET;
                oRET = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { nsql });
                if (((int)oRET) != 1)
                {
                    MessageBox.Show("修改数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The list row is renamed first. A category's tree node, reached through Tag, gets
                // the same text so the tree and the list stay in step.
                ltvMain.SelectedItems[0].Text = tmpName;

                if (sel.Tag != null)
                {
                    if (sel.Tag.GetType() == typeof(TreeNode))
                    {
                        TreeNode tn = (TreeNode)(sel.Tag);
                        tn.Text = tmpName;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 拷贝结构树.包括更下级结构树和其第下级单据
        /// <param name="in_FromSel">要粘贴的结构树型图上的选中行Selection</param>
        /// <param name="in_ToSel">粘贴目标结构树型图上的选中行Selection</param>
        /// </sumPermary> 
        protected override void CopyDoc(Selection in_FromSel, Selection in_ToSel)
        {
            CopyFailed = true;
            try
            {
                // Reads the source category and all its descendants through the code prefix.
                // Ordering by Code puts each parent before its children.
                string strSql = "Select * from SYS_RPTTYPE where Code like '"
                       + (in_FromSel.Code ?? "").Replace("'", "''") + "%' order by Code";


                DataTable dtT;
                dtT = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;
                if (dtT.Rows.Count < 1)
                    return;

                string code = in_ToSel.Code;
                //'通知动态库，取新的code号
                bool retIsOk = true;

                // The copied root gets a new code under the target category's code, and every
                // copied descendant is re-based on it.
                code = BizCommon.GetCodeColNextCode(TreeTable, "Code",
                            code, ref retIsOk);

                if (retIsOk)
                {
                    MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // oldCode is the source root's own code, and its length is the prefix that gets
                // replaced in each copied row.
                string oldCode = dtT.Select("Code='" + in_FromSel.Code + "'")[0]["Code"].ToString();
                for (int k = 0; k <= dtT.Rows.Count - 1; k++)
                {
                    string strID = Guid.NewGuid().ToString();
                    string tCode = dtT.Rows[k]["Code"].ToString();
                    // For example, with source root "0102" and new code "0305", row "010207"
                    // becomes "0305" + "07" = "030507". The root itself is not longer than oldCode
                    // and becomes "0305".
                    if (tCode.Length > oldCode.Length)
                        tCode = code + tCode.Substring(oldCode.Length);
                    else
                        tCode = code;

                    DataTable dt;
                    // An empty SYS_RPTTYPE structure is fetched for each row, given one new row
                    // with a fresh GUID, and saved with Update. Only ID, Code and Description are
                    // filled.
                    dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", new object[] { TreeTable }) as DataTable;
                    DataRow dr = dt.NewRow();
                    dr["ID"] = strID;
                    dr["Code"] = tCode;
                    dr["Description"] = dtT.Rows[k]["Description"];
                    dt.Rows.Add(dr);

                    object objT;
                    objT = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
                    if (((int)objT) != 1)
                    {
                        MessageBox.Show("Error1", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    //操作表单
                    strSql = "Select * from SYS_DOC where DocType='" + dtT.Rows[k]["Code"].ToString().Replace("'", "''") + "'";
                    // The documents are looked up by the source category's original code, and each
                    // copy is given the new code as its DocType.
                    dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;
                    if (dt.Rows.Count < 1)
                        continue;
                    for (int j = 0; j <= dt.Rows.Count - 1; j++)
                    {
                        string rID = Guid.NewGuid().ToString();
                        DataTable dtSub;
                        dtSub = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", new object[] { rptDataTable }) as DataTable;
                        DataRow drSub = dtSub.NewRow();
                        drSub["ID"] = rID;

                        //'通知动态库，取新的code号
                        string tpoCode = "";
                        retIsOk = true;
                        // Each copied document draws its own code from an empty seed, so document
                        // codes do not follow the category code.
                        tpoCode = BizCommon.GetCodeColNextCode(rptDataTable, "Code",
                                    tpoCode, ref retIsOk);

                        if (retIsOk)
                        {
                            MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                            return;
                        }

                        drSub["Code"] = tpoCode;
                        drSub["Tille"] = dt.Rows[j]["Tille"];
                        drSub["DocType"] = tCode;
                        // The Expression content is copied from the fetched row, through the
                        // client.
                        drSub["Expression"] = dt.Rows[j]["Expression"];
                        dtSub.Rows.Add(drSub);

                        // Every row is saved in its own call, so an early return leaves the rows
                        // already written in place.
                        objT = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dtSub });
                        if (((int)objT) != 1)
                        {
                            MessageBox.Show("Error2", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }
                CopyFailed = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        //'复制单据
        protected override void CopyRpt(Selection in_FromSel, Selection in_ToSel)
        {
            CopyFailed = true;
            try
            {
                string strID = Guid.NewGuid().ToString();
                string tpoCode = "";
                bool retIsOk = true;
                // The copy gets a fresh ID and a new document code, keeps the source's Description
                // as its Tille, and is placed under the target's code.
                tpoCode = BizCommon.GetCodeColNextCode(rptDataTable, "Code", tpoCode, ref retIsOk);

                if (retIsOk)
                {
                    MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                DataTable dtSub;
                dtSub = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", new object[] { rptDataTable }) as DataTable;
                DataRow drSub = dtSub.NewRow();
                drSub["ID"] = strID;
                drSub["Code"] = tpoCode;
                drSub["Tille"] = in_FromSel.Description;
                drSub["DocType"] = in_ToSel.Code;
                // The row is saved with Update first, so the following UPDATE has a row with strID
                // to write into.
                dtSub.Rows.Add(drSub);

                object objT;
                objT = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dtSub });
                if (((int)objT) != 1)
                {
                    MessageBox.Show("Error1", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //'必须的，单据在数据库中的类型是image.
                string nsql = "Update SYS_DOC set Expression=(Select Expression from SYS_DOC where ID='"
                        + (in_FromSel.ID ?? "").Replace("'", "''") + "') where ID='" + strID + "'";

                // The subquery copies Expression from the source ID inside the database, so the
                // bytes are not loaded into this client for this step.
                objT = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { nsql });
                if (((int)objT) != 1)
                {
                    MessageBox.Show("写数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                CopyFailed = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        //'打开报表编辑窗口
        //'检索指定报表ID的报表单据的内容然后返回
        protected override void ShowReportEdit(string in_ID)
        {
            // The editor loads the document by ID in its constructor, and ShowDialog blocks this
            // window until the editor closes.
            using (FormReportEditor dlg = new FormReportEditor(in_ID))
            {
                dlg.ShowDialog();
            }
        }

        private void dlg_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Clears the stored edit-window field once that window has closed.
            this.dlg = null;
        }

    }
}

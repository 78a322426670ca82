namespace Cyroto.Client.Report
{
    partial class frmReportBase
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {            
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReportBase));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tvMain = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ltvMain = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemNewCat = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemNewFile = new System.Windows.Forms.ToolStripMenuItem();
            this.SepItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemCancelCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.SepItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.调试ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lblPath = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.大图标ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.小图标ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.列表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.详细资料ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.标题ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbtnUp = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemCancelCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.containerControl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // containerControl
            // 
            this.containerControl.Controls.Add(this.panel3);
            this.containerControl.Controls.Add(this.panel1);
            this.containerControl.Size = new System.Drawing.Size(860, 368);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tvMain);
            this.panel1.Location = new System.Drawing.Point(12, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(223, 344);
            this.panel1.TabIndex = 4;
            // 
            // tvMain
            // 
            this.tvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvMain.FullRowSelect = true;
            this.tvMain.HideSelection = false;
            this.tvMain.ImageIndex = 0;
            this.tvMain.ImageList = this.imageList1;
            this.tvMain.Location = new System.Drawing.Point(0, 0);
            this.tvMain.Name = "tvMain";
            this.tvMain.SelectedImageIndex = 0;
            this.tvMain.Size = new System.Drawing.Size(223, 344);
            this.tvMain.TabIndex = 0;
            this.tvMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMain_AfterSelect);
            this.tvMain.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvMain_NodeMouseClick);
            this.tvMain.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvMain_AfterExpand);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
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
            // panel3
            // 
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Location = new System.Drawing.Point(241, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(607, 344);
            this.panel3.TabIndex = 11;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ltvMain);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(607, 344);
            this.panel2.TabIndex = 3;
            // 
            // ltvMain
            // 
            this.ltvMain.AllowColumnReorder = true;
            this.ltvMain.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.ltvMain.ContextMenuStrip = this.contextMenuStrip1;
            this.ltvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ltvMain.FullRowSelect = true;
            this.ltvMain.HideSelection = false;
            this.ltvMain.LargeImageList = this.imageList1;
            this.ltvMain.Location = new System.Drawing.Point(0, 28);
            this.ltvMain.Name = "ltvMain";
            this.ltvMain.Scrollable = true;
            this.ltvMain.Size = new System.Drawing.Size(607, 316);
            this.ltvMain.SmallImageList = this.imageList1;
            this.ltvMain.StateImageList = this.imageList1;
            this.ltvMain.TabIndex = 0;
            this.ltvMain.UseCompatibleStateImageBehavior = false;
            this.ltvMain.View = System.Windows.Forms.View.Details;
            this.ltvMain.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ltvMain_MouseClick);
            this.ltvMain.DoubleClick += new System.EventHandler(this.ltvMain_DoubleClick);
            this.ltvMain.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ltvMain_ColumnClick);
            this.ltvMain.Click += new System.EventHandler(this.ltvMain_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "名称";
            this.columnHeader1.Width = 311;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "文件编号";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "创建时间";
            this.columnHeader3.Width = 200;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItemOpen,
            this.toolStripSeparator3,
            this.mnuItemNew,
            this.SepItem1,
            this.mnuItemCut,
            this.mnuItemCopy,
            this.mnuItemPaste,
            this.mnuItemCancelCopy,
            this.SepItem2,
            this.mnuItemDelete,
            this.mnuItemRename,
            this.调试ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip2";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 242);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // mnuItemOpen
            // 
            this.mnuItemOpen.Name = "mnuItemOpen";
            this.mnuItemOpen.Size = new System.Drawing.Size(152, 22);
            this.mnuItemOpen.Text = "打开";
            this.mnuItemOpen.Click += new System.EventHandler(this.mnuItemOpen_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
            // 
            // mnuItemNew
            // 
            this.mnuItemNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItemNewCat,
            this.mnuItemNewFile});
            this.mnuItemNew.Name = "mnuItemNew";
            this.mnuItemNew.Size = new System.Drawing.Size(152, 22);
            this.mnuItemNew.Text = "新建";
            // 
            // mnuItemNewCat
            // 
            this.mnuItemNewCat.Name = "mnuItemNewCat";
            this.mnuItemNewCat.Size = new System.Drawing.Size(110, 22);
            this.mnuItemNewCat.Text = "文件夹";
            this.mnuItemNewCat.Click += new System.EventHandler(this.mnuItemNewCat_Click);
            // 
            // mnuItemNewFile
            // 
            this.mnuItemNewFile.Name = "mnuItemNewFile";
            this.mnuItemNewFile.Size = new System.Drawing.Size(110, 22);
            this.mnuItemNewFile.Text = "文件";
            this.mnuItemNewFile.Click += new System.EventHandler(this.mnuItemNewFile_Click);
            // 
            // SepItem1
            // 
            this.SepItem1.Name = "SepItem1";
            this.SepItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // mnuItemCut
            // 
            this.mnuItemCut.Name = "mnuItemCut";
            this.mnuItemCut.Size = new System.Drawing.Size(152, 22);
            this.mnuItemCut.Text = "剪切";
            this.mnuItemCut.Click += new System.EventHandler(this.mnuItemCut_Click);
            // 
            // mnuItemCopy
            // 
            this.mnuItemCopy.Name = "mnuItemCopy";
            this.mnuItemCopy.Size = new System.Drawing.Size(152, 22);
            this.mnuItemCopy.Text = "复制";
            this.mnuItemCopy.Click += new System.EventHandler(this.mnuItemCopy_Click);
            // 
            // mnuItemPaste
            // 
            this.mnuItemPaste.Name = "mnuItemPaste";
            this.mnuItemPaste.Size = new System.Drawing.Size(152, 22);
            this.mnuItemPaste.Text = "粘贴";
            this.mnuItemPaste.Click += new System.EventHandler(this.mnuItemPaste_Click);
            // 
            // mnuItemCancelCopy
            // 
            this.mnuItemCancelCopy.Name = "mnuItemCancelCopy";
            this.mnuItemCancelCopy.Size = new System.Drawing.Size(152, 22);
            this.mnuItemCancelCopy.Text = "撤消复制";
            this.mnuItemCancelCopy.Click += new System.EventHandler(this.mnuItemCancelCopy_Click);
            // 
            // SepItem2
            // 
            this.SepItem2.Name = "SepItem2";
            this.SepItem2.Size = new System.Drawing.Size(149, 6);
            // 
            // mnuItemDelete
            // 
            this.mnuItemDelete.Name = "mnuItemDelete";
            this.mnuItemDelete.Size = new System.Drawing.Size(152, 22);
            this.mnuItemDelete.Text = "删除";
            this.mnuItemDelete.Click += new System.EventHandler(this.mnuItemDelete_Click);
            // 
            // mnuItemRename
            // 
            this.mnuItemRename.Name = "mnuItemRename";
            this.mnuItemRename.Size = new System.Drawing.Size(152, 22);
            this.mnuItemRename.Text = "重命名";
            this.mnuItemRename.Click += new System.EventHandler(this.mnuItemRename_Click);
            // 
            // 调试ToolStripMenuItem
            // 
            this.调试ToolStripMenuItem.Name = "调试ToolStripMenuItem";
            this.调试ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.调试ToolStripMenuItem.Text = "调试";
            this.调试ToolStripMenuItem.Click += new System.EventHandler(this.调试ToolStripMenuItem_Click_1);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(607, 28);
            this.panel4.TabIndex = 2;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.txtPath);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(128, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(479, 28);
            this.panel7.TabIndex = 6;
            // 
            // txtPath
            // 
            this.txtPath.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtPath.Location = new System.Drawing.Point(0, 7);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(479, 21);
            this.txtPath.TabIndex = 5;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.lblPath);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(90, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(38, 28);
            this.panel6.TabIndex = 5;
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(3, 10);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(29, 12);
            this.lblPath.TabIndex = 3;
            this.lblPath.Text = "路径";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.toolStrip1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(90, 28);
            this.panel5.TabIndex = 2;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.tbtnUp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(90, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.大图标ToolStripMenuItem,
            this.小图标ToolStripMenuItem,
            this.列表ToolStripMenuItem,
            this.详细资料ToolStripMenuItem,
            this.标题ToolStripMenuItem});
            this.toolStripDropDownButton1.Image = global::Cyroto.Client.Report.Properties.Resources.M4zJgmGb_hOKN_zYii_dDbj_zl4X7vRMcwI7;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(29, 22);
            this.toolStripDropDownButton1.Text = "查看";
            // 
            // 大图标ToolStripMenuItem
            // 
            this.大图标ToolStripMenuItem.Name = "大图标ToolStripMenuItem";
            this.大图标ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.大图标ToolStripMenuItem.Text = "大图标";
            this.大图标ToolStripMenuItem.Click += new System.EventHandler(this.大图标ToolStripMenuItem_Click);
            // 
            // 小图标ToolStripMenuItem
            // 
            this.小图标ToolStripMenuItem.Name = "小图标ToolStripMenuItem";
            this.小图标ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.小图标ToolStripMenuItem.Text = "小图标";
            this.小图标ToolStripMenuItem.Click += new System.EventHandler(this.小图标ToolStripMenuItem_Click);
            // 
            // 列表ToolStripMenuItem
            // 
            this.列表ToolStripMenuItem.Name = "列表ToolStripMenuItem";
            this.列表ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.列表ToolStripMenuItem.Text = "列表";
            this.列表ToolStripMenuItem.Click += new System.EventHandler(this.列表ToolStripMenuItem_Click);
            // 
            // 详细资料ToolStripMenuItem
            // 
            this.详细资料ToolStripMenuItem.Name = "详细资料ToolStripMenuItem";
            this.详细资料ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.详细资料ToolStripMenuItem.Text = "详细资料";
            this.详细资料ToolStripMenuItem.Click += new System.EventHandler(this.详细资料ToolStripMenuItem_Click);
            // 
            // 标题ToolStripMenuItem
            // 
            this.标题ToolStripMenuItem.Name = "标题ToolStripMenuItem";
            this.标题ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.标题ToolStripMenuItem.Text = "平铺";
            this.标题ToolStripMenuItem.Click += new System.EventHandler(this.标题ToolStripMenuItem_Click);
            // 
            // tbtnUp
            // 
            this.tbtnUp.Image = global::Cyroto.Client.Report.Properties.Resources.Up;
            this.tbtnUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnUp.Name = "tbtnUp";
            this.tbtnUp.Size = new System.Drawing.Size(51, 22);
            this.tbtnUp.Text = "向上";
            this.tbtnUp.Click += new System.EventHandler(this.tbtnUp_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemDelete,
            this.toolStripSeparator1,
            this.ItemCut,
            this.ItemCopy,
            this.ItemPaste,
            this.ItemCancelCopy,
            this.toolStripSeparator2,
            this.ItemRename});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(123, 148);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // ItemDelete
            // 
            this.ItemDelete.Name = "ItemDelete";
            this.ItemDelete.Size = new System.Drawing.Size(122, 22);
            this.ItemDelete.Text = "删除";
            this.ItemDelete.Click += new System.EventHandler(this.ItemDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(119, 6);
            // 
            // ItemCut
            // 
            this.ItemCut.Name = "ItemCut";
            this.ItemCut.Size = new System.Drawing.Size(122, 22);
            this.ItemCut.Text = "剪切";
            this.ItemCut.Click += new System.EventHandler(this.ItemCut_Click);
            // 
            // ItemCopy
            // 
            this.ItemCopy.Name = "ItemCopy";
            this.ItemCopy.Size = new System.Drawing.Size(122, 22);
            this.ItemCopy.Text = "复制";
            this.ItemCopy.Click += new System.EventHandler(this.ItemCopy_Click);
            // 
            // ItemPaste
            // 
            this.ItemPaste.Name = "ItemPaste";
            this.ItemPaste.Size = new System.Drawing.Size(122, 22);
            this.ItemPaste.Text = "粘贴";
            this.ItemPaste.Click += new System.EventHandler(this.ItemPaste_Click);
            // 
            // ItemCancelCopy
            // 
            this.ItemCancelCopy.Name = "ItemCancelCopy";
            this.ItemCancelCopy.Size = new System.Drawing.Size(122, 22);
            this.ItemCancelCopy.Text = "撤消复制";
            this.ItemCancelCopy.Click += new System.EventHandler(this.mnuItemCancelCopy_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(119, 6);
            // 
            // ItemRename
            // 
            this.ItemRename.Name = "ItemRename";
            this.ItemRename.Size = new System.Drawing.Size(122, 22);
            this.ItemRename.Text = "重命名";
            this.ItemRename.Click += new System.EventHandler(this.ItemRename_Click);
            // 
            // frmReportBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 439);
            this.Name = "frmReportBase";
            this.Text = "frmReportBase";
            this.Load += new System.EventHandler(this.frmReportBase_Load);
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.containerControl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

		protected System.Windows.Forms.TreeView tvMain;
		protected System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.Panel panel3;
		protected System.Windows.Forms.Panel panel2;
		protected  System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
		protected System.Windows.Forms.ToolStripMenuItem ItemDelete;
		protected System.Windows.Forms.ToolStripMenuItem ItemRename;
		protected System.Windows.Forms.ToolStripMenuItem ItemCopy;
		protected System.Windows.Forms.ToolStripMenuItem ItemPaste;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem 大图标ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 小图标ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 列表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 详细资料ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 标题ToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.TextBox txtPath;
        /// <summary>
        /// 列表的右键菜单容器
        /// </summary>
        protected System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// 新建按钮
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem mnuItemNew;
        /// <summary>
        /// 新建文件夹按钮
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem mnuItemNewCat;
        /// <summary>
        /// 建立新项按钮
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem mnuItemNewFile;
        /// <summary>
        /// 删除按钮
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem mnuItemDelete;
        /// <summary>
        /// 重命名按钮
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem mnuItemRename;
        /// <summary>
        /// 复制按钮
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem mnuItemCopy;
        /// <summary>
        /// 粘贴按钮
        /// </summary>
        protected System.Windows.Forms.ToolStripMenuItem mnuItemPaste;
        private System.Windows.Forms.ToolStripSeparator SepItem1;
        private System.Windows.Forms.ToolStripSeparator SepItem2;
        private System.Windows.Forms.ToolStripButton tbtnUp;
        private System.Windows.Forms.ToolStripMenuItem ItemCut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ItemCancelCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        protected System.Windows.Forms.ListView ltvMain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        protected System.Windows.Forms.ToolStripMenuItem mnuItemOpen;
        protected System.Windows.Forms.ToolStripMenuItem mnuItemCut;
        protected System.Windows.Forms.ToolStripMenuItem mnuItemCancelCopy;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        public System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem 调试ToolStripMenuItem;
    }
}

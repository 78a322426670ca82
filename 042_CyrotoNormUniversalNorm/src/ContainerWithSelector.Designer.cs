namespace Cyroto.Norm.UniversalNorm
{
    partial class ContainerWithSelector
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Splitter splitter_LeftMiddle;
        public Cyroto.UI.Controls.OvalTabDrawer ovalTabDrawer_TuoYuan;
        public Cyroto.UI.Controls.YaTabControl TabControl_Trees;
        public Cyroto.UI.Controls.YaTabPage tabPage_NaveTreePage;
        public Cyroto.UI.Controls.YaTabPage tabPage_ActiveTreePage;
        private System.Windows.Forms.Panel panel_LeftTop;
        private System.Windows.Forms.Panel panel_LeftBottom;
        public Cyroto.UI.Controls.YaTabControl TabControl_Datas;
        public Cyroto.UI.Controls.YaTabPage TabPage_ComboData;
        public Cyroto.UI.Controls.YaTabPage TabPage_DetailData;
        public Cyroto.UI.Controls.XlTabDrawer xlTabDrawer_TiXing;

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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContainerWithSelector));
            this.panel_LeftTop = new System.Windows.Forms.Panel();
            this.TabControl_Trees = new Cyroto.UI.Controls.YaTabControl();
            this.tabPage_NaveTreePage = new Cyroto.UI.Controls.YaTabPage();
            this.tabPage_ActiveTreePage = new Cyroto.UI.Controls.YaTabPage();
            this.xlTabDrawer_TiXing = new Cyroto.UI.Controls.XlTabDrawer();
            this.ovalTabDrawer_TuoYuan = new Cyroto.UI.Controls.OvalTabDrawer();
            this.splitter_LeftMiddle = new System.Windows.Forms.Splitter();
            this.panel_LeftBottom = new System.Windows.Forms.Panel();
            this.TabControl_Datas = new Cyroto.UI.Controls.YaTabControl();
            this.TabPage_ComboData = new Cyroto.UI.Controls.YaTabPage();
            this.TabPage_DetailData = new Cyroto.UI.Controls.YaTabPage();
            this.panel_LayoutLeft.SuspendLayout();
            this.Panel_Main.SuspendLayout();
            this.panel_LeftTop.SuspendLayout();
            this.TabControl_Trees.SuspendLayout();
            this.panel_LeftBottom.SuspendLayout();
            this.TabControl_Datas.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_LayoutMiddle
            // 
            this.panel_LayoutMiddle.Location = new System.Drawing.Point(220, 43);
            this.panel_LayoutMiddle.Size = new System.Drawing.Size(323, 379);
            // 
            // panel_LayoutRight
            // 
            this.panel_LayoutRight.Location = new System.Drawing.Point(551, 43);
            this.panel_LayoutRight.Size = new System.Drawing.Size(200, 379);
            // 
            // panel_LayoutLeft
            // 
            this.panel_LayoutLeft.Controls.Add(this.panel_LeftBottom);
            this.panel_LayoutLeft.Controls.Add(this.splitter_LeftMiddle);
            this.panel_LayoutLeft.Controls.Add(this.panel_LeftTop);
            this.panel_LayoutLeft.Location = new System.Drawing.Point(0, 43);
            this.panel_LayoutLeft.Size = new System.Drawing.Size(212, 379);
            this.panel_LayoutLeft.Controls.SetChildIndex(this.panel_LeftTop, 0);
            this.panel_LayoutLeft.Controls.SetChildIndex(this.splitter_LeftMiddle, 0);
            this.panel_LayoutLeft.Controls.SetChildIndex(this.panel_LeftBottom, 0);
            // 
            // imageList_2020
            // 
            this.imageList_2020.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_2020.ImageStream")));
            this.imageList_2020.Images.SetKeyName(0, "Select.bmp");
            this.imageList_2020.Images.SetKeyName(1, "Remove.bmp");
            // 
            // panel_LeftTop
            // 
            this.panel_LeftTop.Controls.Add(this.TabControl_Trees);
            this.panel_LeftTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_LeftTop.Location = new System.Drawing.Point(0, 3);
            this.panel_LeftTop.Name = "panel_LeftTop";
            this.panel_LeftTop.Size = new System.Drawing.Size(212, 200);
            this.panel_LeftTop.TabIndex = 2;
            // 
            // TabControl_Trees
            // 
            this.TabControl_Trees.ActiveColor = System.Drawing.SystemColors.Control;
            this.TabControl_Trees.BackColor = System.Drawing.SystemColors.Control;
            this.TabControl_Trees.BorderColor = System.Drawing.Color.Silver;
            this.TabControl_Trees.Controls.Add(this.tabPage_NaveTreePage);
            this.TabControl_Trees.Controls.Add(this.tabPage_ActiveTreePage);
            this.TabControl_Trees.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl_Trees.ImageIndex = -1;
            this.TabControl_Trees.ImageList = null;
            this.TabControl_Trees.InactiveColor = System.Drawing.SystemColors.Window;
            this.TabControl_Trees.Location = new System.Drawing.Point(0, 0);
            this.TabControl_Trees.Name = "TabControl_Trees";
            this.TabControl_Trees.ScrollButtonStyle = Cyroto.UI.Controls.YaScrollButtonStyle.TabEdit;
            this.TabControl_Trees.SelectedIndex = 0;
            this.TabControl_Trees.SelectedTab = this.tabPage_NaveTreePage;
            this.TabControl_Trees.Size = new System.Drawing.Size(212, 200);
            this.TabControl_Trees.TabDock = System.Windows.Forms.DockStyle.Left;
            this.TabControl_Trees.TabDrawer = this.xlTabDrawer_TiXing;
            this.TabControl_Trees.TabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TabControl_Trees.TabIndex = 0;
            this.TabControl_Trees.TabStyle = Cyroto.UI.Controls.TabStyle.Office;
            this.TabControl_Trees.TabChanged += new System.EventHandler(this.TabControl_Trees_TabChanged);
            // 
            // tabPage_NaveTreePage
            // 
            this.tabPage_NaveTreePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPage_NaveTreePage.ImageIndex = -1;
            this.tabPage_NaveTreePage.Location = new System.Drawing.Point(29, 4);
            this.tabPage_NaveTreePage.Name = "tabPage_NaveTreePage";
            this.tabPage_NaveTreePage.Size = new System.Drawing.Size(179, 192);
            this.tabPage_NaveTreePage.TabIndex = 0;
            this.tabPage_NaveTreePage.Text = "导航树";
            // 
            // tabPage_ActiveTreePage
            // 
            this.tabPage_ActiveTreePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPage_ActiveTreePage.ImageIndex = -1;
            this.tabPage_ActiveTreePage.Location = new System.Drawing.Point(29, 4);
            this.tabPage_ActiveTreePage.Name = "tabPage_ActiveTreePage";
            this.tabPage_ActiveTreePage.Size = new System.Drawing.Size(178, 192);
            this.tabPage_ActiveTreePage.TabIndex = 1;
            this.tabPage_ActiveTreePage.Text = "动态树";
            // 
            // splitter_LeftMiddle
            // 
            this.splitter_LeftMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter_LeftMiddle.Location = new System.Drawing.Point(0, 203);
            this.splitter_LeftMiddle.Name = "splitter_LeftMiddle";
            this.splitter_LeftMiddle.Size = new System.Drawing.Size(212, 3);
            this.splitter_LeftMiddle.TabIndex = 3;
            this.splitter_LeftMiddle.TabStop = false;
            // 
            // panel_LeftBottom
            // 
            this.panel_LeftBottom.BackColor = System.Drawing.SystemColors.Control;
            this.panel_LeftBottom.Controls.Add(this.TabControl_Datas);
            this.panel_LeftBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_LeftBottom.Location = new System.Drawing.Point(0, 206);
            this.panel_LeftBottom.Name = "panel_LeftBottom";
            this.panel_LeftBottom.Size = new System.Drawing.Size(212, 173);
            this.panel_LeftBottom.TabIndex = 4;
            // 
            // TabControl_Datas
            // 
            this.TabControl_Datas.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.TabControl_Datas.ActiveColor = System.Drawing.SystemColors.Control;
            this.TabControl_Datas.BackColor = System.Drawing.SystemColors.Control;
            this.TabControl_Datas.BorderColor = System.Drawing.Color.Silver;
            this.TabControl_Datas.Controls.Add(this.TabPage_ComboData);
            this.TabControl_Datas.Controls.Add(this.TabPage_DetailData);
            this.TabControl_Datas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl_Datas.ImageIndex = -1;
            this.TabControl_Datas.ImageList = null;
            this.TabControl_Datas.InactiveColor = System.Drawing.SystemColors.Window;
            this.TabControl_Datas.Location = new System.Drawing.Point(0, 0);
            this.TabControl_Datas.Name = "TabControl_Datas";
            this.TabControl_Datas.ScrollButtonStyle = Cyroto.UI.Controls.YaScrollButtonStyle.TabEdit;
            this.TabControl_Datas.SelectedIndex = 1;
            this.TabControl_Datas.SelectedTab = this.TabPage_DetailData;
            this.TabControl_Datas.Size = new System.Drawing.Size(212, 173);
            this.TabControl_Datas.TabDock = System.Windows.Forms.DockStyle.Left;
            this.TabControl_Datas.TabDrawer = this.xlTabDrawer_TiXing;
            this.TabControl_Datas.TabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TabControl_Datas.TabIndex = 3;
            this.TabControl_Datas.TabStyle = Cyroto.UI.Controls.TabStyle.Office;
            // 
            // TabPage_ComboData
            // 
            this.TabPage_ComboData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPage_ComboData.ImageIndex = -1;
            this.TabPage_ComboData.Location = new System.Drawing.Point(29, 4);
            this.TabPage_ComboData.Name = "TabPage_ComboData";
            this.TabPage_ComboData.Size = new System.Drawing.Size(178, 173);
            this.TabPage_ComboData.TabIndex = 0;
            this.TabPage_ComboData.Text = "汇总数据";
            // 
            // TabPage_DetailData
            // 
            this.TabPage_DetailData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPage_DetailData.ImageIndex = -1;
            this.TabPage_DetailData.Location = new System.Drawing.Point(29, 4);
            this.TabPage_DetailData.Name = "TabPage_DetailData";
            this.TabPage_DetailData.Size = new System.Drawing.Size(179, 165);
            this.TabPage_DetailData.TabIndex = 1;
            this.TabPage_DetailData.Text = "详细数据";
            // 
            // ContainerWithSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ContainerWithSelector";
            this.Size = new System.Drawing.Size(751, 471);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.panel_LayoutLeft.ResumeLayout(false);
            this.Panel_Main.ResumeLayout(false);
            this.panel_LeftTop.ResumeLayout(false);
            this.TabControl_Trees.ResumeLayout(false);
            this.panel_LeftBottom.ResumeLayout(false);
            this.TabControl_Datas.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}

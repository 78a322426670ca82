namespace Cyroto.Client.DicBrowser
{
    partial class frmDicBrowser
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSpell;
        private System.Windows.Forms.TextBox txtCurrentValue;
        private System.Windows.Forms.TreeView tvwDic;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.ImageList iml;
        private System.Windows.Forms.Button button1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDicBrowser));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSpell = new System.Windows.Forms.TextBox();
            this.txtCurrentValue = new System.Windows.Forms.TextBox();
            this.tvwDic = new System.Windows.Forms.TreeView();
            this.iml = new System.Windows.Forms.ImageList(this.components);
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加类别AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改类别MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除类别DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.添加字典项AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改字典项MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除字典项DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip_Weihu = new System.Windows.Forms.ToolTip(this.components);
            this.popMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "简拼(&S):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "当前值(&V):";
            // 
            // txtSpell
            // 
            this.txtSpell.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSpell.Location = new System.Drawing.Point(78, 9);
            this.txtSpell.Name = "txtSpell";
            this.txtSpell.Size = new System.Drawing.Size(124, 21);
            this.txtSpell.TabIndex = 2;
            this.toolTip_Weihu.SetToolTip(this.txtSpell, "在下面树上点击右键可以维护业务字典");
            this.txtSpell.TextChanged += new System.EventHandler(this.txtSpell_TextChanged);
            // 
            // txtCurrentValue
            // 
            this.txtCurrentValue.Enabled = false;
            this.txtCurrentValue.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtCurrentValue.Location = new System.Drawing.Point(78, 37);
            this.txtCurrentValue.Name = "txtCurrentValue";
            this.txtCurrentValue.Size = new System.Drawing.Size(124, 21);
            this.txtCurrentValue.TabIndex = 3;
            this.toolTip_Weihu.SetToolTip(this.txtCurrentValue, "在下面树上点击右键可以维护业务字典");
            // 
            // tvwDic
            // 
            this.tvwDic.ContextMenuStrip = this.popMenu;
            this.tvwDic.HideSelection = false;
            this.tvwDic.ImageIndex = 0;
            this.tvwDic.ImageList = this.iml;
            this.tvwDic.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tvwDic.Location = new System.Drawing.Point(14, 64);
            this.tvwDic.Name = "tvwDic";
            this.tvwDic.SelectedImageIndex = 0;
            this.tvwDic.Size = new System.Drawing.Size(188, 152);
            this.tvwDic.TabIndex = 4;
            this.toolTip_Weihu.SetToolTip(this.tvwDic, "点击右键可以维护业务字典");
            this.tvwDic.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwDic_NodeMouseDoubleClick);
            this.tvwDic.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwDic_AfterSelect);
            this.tvwDic.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwDic_NodeMouseClick);
            this.tvwDic.Click += new System.EventHandler(this.tvwDic_Click);
            // 
            // iml
            // 
            this.iml.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml.ImageStream")));
            this.iml.TransparentColor = System.Drawing.Color.Transparent;
            this.iml.Images.SetKeyName(0, "1.bmp");
            this.iml.Images.SetKeyName(1, "2.bmp");
            this.iml.Images.SetKeyName(2, "3.bmp");
            // 
            // cmdOk
            // 
            this.cmdOk.Location = new System.Drawing.Point(84, 226);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(56, 23);
            this.cmdOk.TabIndex = 5;
            this.cmdOk.Text = "确定(&O)";
            this.toolTip_Weihu.SetToolTip(this.cmdOk, "在上面树上点击右键可以维护业务字典");
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(146, 226);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(56, 23);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "取消(&C)";
            this.toolTip_Weihu.SetToolTip(this.cmdCancel, "在上面树上点击右键可以维护业务字典");
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 226);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(56, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "维护(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // popMenu
            // 
            this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加类别AToolStripMenuItem,
            this.修改类别MToolStripMenuItem,
            this.删除类别DToolStripMenuItem,
            this.toolStripMenuItem1,
            this.添加字典项AToolStripMenuItem,
            this.修改字典项MToolStripMenuItem,
            this.删除字典项DToolStripMenuItem});
            this.popMenu.Name = "popMenu";
            this.popMenu.Size = new System.Drawing.Size(171, 142);
            this.popMenu.Opening += new System.ComponentModel.CancelEventHandler(this.popMenu_Opening);
            // 
            // 添加类别AToolStripMenuItem
            // 
            this.添加类别AToolStripMenuItem.Name = "添加类别AToolStripMenuItem";
            this.添加类别AToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.添加类别AToolStripMenuItem.Text = "添加类别[&A]";
            this.添加类别AToolStripMenuItem.Visible = false;
            this.添加类别AToolStripMenuItem.Click += new System.EventHandler(this.添加类别AToolStripMenuItem_Click);
            // 
            // 修改类别MToolStripMenuItem
            // 
            this.修改类别MToolStripMenuItem.Name = "修改类别MToolStripMenuItem";
            this.修改类别MToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.修改类别MToolStripMenuItem.Text = "修改类别[&M]";
            this.修改类别MToolStripMenuItem.Visible = false;
            this.修改类别MToolStripMenuItem.Click += new System.EventHandler(this.修改类别MToolStripMenuItem_Click);
            // 
            // 删除类别DToolStripMenuItem
            // 
            this.删除类别DToolStripMenuItem.Name = "删除类别DToolStripMenuItem";
            this.删除类别DToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.删除类别DToolStripMenuItem.Text = "删除类别[&D]";
            this.删除类别DToolStripMenuItem.Visible = false;
            this.删除类别DToolStripMenuItem.Click += new System.EventHandler(this.删除类别DToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(167, 6);
            this.toolStripMenuItem1.Visible = false;
            // 
            // 添加字典项AToolStripMenuItem
            // 
            this.添加字典项AToolStripMenuItem.Name = "添加字典项AToolStripMenuItem";
            this.添加字典项AToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.添加字典项AToolStripMenuItem.Text = "添加字典项[&A]";
            this.添加字典项AToolStripMenuItem.Click += new System.EventHandler(this.添加字典项AToolStripMenuItem_Click);
            // 
            // 修改字典项MToolStripMenuItem
            // 
            this.修改字典项MToolStripMenuItem.Name = "修改字典项MToolStripMenuItem";
            this.修改字典项MToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.修改字典项MToolStripMenuItem.Text = "修改字典项[&M]";
            this.修改字典项MToolStripMenuItem.Click += new System.EventHandler(this.修改字典项MToolStripMenuItem_Click);
            // 
            // 删除字典项DToolStripMenuItem
            // 
            this.删除字典项DToolStripMenuItem.Name = "删除字典项DToolStripMenuItem";
            this.删除字典项DToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.删除字典项DToolStripMenuItem.Text = "删除字典项[&D]";
            this.删除字典项DToolStripMenuItem.Click += new System.EventHandler(this.删除字典项DToolStripMenuItem_Click);
            // 
            // frmDicBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 261);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.tvwDic);
            this.Controls.Add(this.txtCurrentValue);
            this.Controls.Add(this.txtSpell);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDicBrowser";
            this.Text = "字典浏览器";
            this.toolTip_Weihu.SetToolTip(this, "在树上点击右键可以维护业务字典");
            this.Load += new System.EventHandler(this.frmDicBrowser_Load);
            this.popMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip popMenu;
        private System.Windows.Forms.ToolStripMenuItem 添加类别AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 修改类别MToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除类别DToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 添加字典项AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 修改字典项MToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除字典项DToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip_Weihu;
    }
}

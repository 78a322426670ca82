using Cyroto.Client.Resources;
namespace Cyroto.Norm.UniversalNorm
{
	public partial class SubToolBar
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

		#region 组件设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要修改
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubToolBar));
            SheetSet sheetSet3 = new SheetSet();
            this.panel_DataViewtor = new System.Windows.Forms.Panel();
            this.dataViewNavigater_Nav = new Cyroto.Client.BizUI.DataViewNavigater();
            this.imageList_Navs = new System.Windows.Forms.ImageList(this.components);
            this.label_CurrentName = new System.Windows.Forms.Label();
            this.label_CuurentDetailTip = new System.Windows.Forms.Label();
            this.toolStrip_Tools = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Add = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_AddSub = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_OK = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_DEL = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ReFresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Undo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Redo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_SaveOut = new System.Windows.Forms.ToolStripDropDownButton();
            this.panel_ActiveCondition = new CyrotoPanel();
            this.panel_DataViewtor.SuspendLayout();
            this.toolStrip_Tools.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_DataViewtor
            // 
            this.panel_DataViewtor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(211)))), ((int)(((byte)(206)))));
            this.panel_DataViewtor.Controls.Add(this.dataViewNavigater_Nav);
            this.panel_DataViewtor.Controls.Add(this.label_CurrentName);
            this.panel_DataViewtor.Controls.Add(this.label_CuurentDetailTip);
            this.panel_DataViewtor.Location = new System.Drawing.Point(208, 8);
            this.panel_DataViewtor.Name = "panel_DataViewtor";
            this.panel_DataViewtor.Size = new System.Drawing.Size(291, 30);
            this.panel_DataViewtor.TabIndex = 4;
            // 
            // dataViewNavigater_Nav
            // 
            this.dataViewNavigater_Nav.BorderStyle = ((IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles)(((IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Sunken | IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.DrawTop) 
            | IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.DrawBottom)));
            this.dataViewNavigater_Nav.Buttons.Append.Hint = "跳转到XX记录";
            this.dataViewNavigater_Nav.Buttons.Append.ImageIndex = 2;
            this.dataViewNavigater_Nav.Buttons.CancelEdit.Hint = "取消编辑";
            this.dataViewNavigater_Nav.Buttons.CancelEdit.Visible = false;
            this.dataViewNavigater_Nav.Buttons.EndEdit.Hint = "结束编辑";
            this.dataViewNavigater_Nav.Buttons.EndEdit.Visible = false;
            this.dataViewNavigater_Nav.Buttons.First.Hint = "第一个";
            this.dataViewNavigater_Nav.Buttons.ImageList = this.imageList_Navs;
            this.dataViewNavigater_Nav.Buttons.Last.Hint = "最后一个";
            this.dataViewNavigater_Nav.Buttons.Next.Hint = "下一个";
            this.dataViewNavigater_Nav.Buttons.Next.ImageIndex = 1;
            this.dataViewNavigater_Nav.Buttons.NextPage.Hint = "下一页";
            this.dataViewNavigater_Nav.Buttons.NextPage.ImageIndex = 1;
            this.dataViewNavigater_Nav.Buttons.Prev.Hint = "前一个";
            this.dataViewNavigater_Nav.Buttons.Prev.ImageIndex = 0;
            this.dataViewNavigater_Nav.Buttons.PrevPage.Hint = "前一页";
            this.dataViewNavigater_Nav.Buttons.PrevPage.ImageIndex = 0;
            this.dataViewNavigater_Nav.Buttons.Remove.Hint = "移除";
            this.dataViewNavigater_Nav.Buttons.Remove.Visible = false;
            this.dataViewNavigater_Nav.ButtonStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.None;
            this.dataViewNavigater_Nav.Location = new System.Drawing.Point(0, 0);
            this.dataViewNavigater_Nav.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.dataViewNavigater_Nav.LookAndFeel.UseDefaultLookAndFeel = false;
            this.dataViewNavigater_Nav.Name = "dataViewNavigater_Nav";
            this.dataViewNavigater_Nav.Owner = null;
            this.dataViewNavigater_Nav.ShowToolTips = true;
            this.dataViewNavigater_Nav.Size = new System.Drawing.Size(152, 25);
            this.dataViewNavigater_Nav.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseFont, true, false, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Near, IS.VELVETO.WinUI.DataExpress.Common.VertAlignment.Near, null, System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(211)))), ((int)(((byte)(206))))), System.Drawing.SystemColors.ControlText);
            this.dataViewNavigater_Nav.TabIndex = 3;
            this.dataViewNavigater_Nav.Text = "dataViewNavigater1";
            this.dataViewNavigater_Nav.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.NavigatorButtonClickEventHandler(this.dataViewNavigater1_ButtonClick);
            // 
            // imageList_Navs
            // 
            this.imageList_Navs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_Navs.ImageStream")));
            this.imageList_Navs.TransparentColor = System.Drawing.Color.White;
            this.imageList_Navs.Images.SetKeyName(0, "Prev.bmp");
            this.imageList_Navs.Images.SetKeyName(1, "Next.bmp");
            this.imageList_Navs.Images.SetKeyName(2, "Redo.bmp");
            // 
            // label_CurrentName
            // 
            this.label_CurrentName.AutoSize = true;
            this.label_CurrentName.ForeColor = System.Drawing.Color.DarkGreen;
            this.label_CurrentName.Location = new System.Drawing.Point(246, 8);
            this.label_CurrentName.Name = "label_CurrentName";
            this.label_CurrentName.Size = new System.Drawing.Size(29, 12);
            this.label_CurrentName.TabIndex = 2;
            this.label_CurrentName.Text = "张三";
            // 
            // label_CuurentDetailTip
            // 
            this.label_CuurentDetailTip.AutoSize = true;
            this.label_CuurentDetailTip.ForeColor = System.Drawing.Color.DarkGreen;
            this.label_CuurentDetailTip.Location = new System.Drawing.Point(158, 8);
            this.label_CuurentDetailTip.Name = "label_CuurentDetailTip";
            this.label_CuurentDetailTip.Size = new System.Drawing.Size(59, 12);
            this.label_CuurentDetailTip.TabIndex = 1;
            this.label_CuurentDetailTip.Text = "n页/共N页";
            // 
            // toolStrip_Tools
            // 
            this.toolStrip_Tools.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(211)))), ((int)(((byte)(206)))));
            this.toolStrip_Tools.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.toolStrip_Tools.CanOverflow = false;
            this.toolStrip_Tools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_Tools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_Tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Add,
            this.toolStripButton_AddSub,
            this.toolStripButton_OK,
            this.toolStripButton3,
            this.toolStripButton_DEL,
            this.toolStripButton_ReFresh,
            this.toolStripSeparator1,
            this.toolStripButton_Undo,
            this.toolStripButton_Redo,
            this.toolStripSeparator2,
            this.toolStripButton_SaveOut});
            this.toolStrip_Tools.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip_Tools.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_Tools.Name = "toolStrip_Tools";
            this.toolStrip_Tools.Size = new System.Drawing.Size(397, 35);
            this.toolStrip_Tools.TabIndex = 3;
            this.toolStrip_Tools.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip_Tools_ItemClicked);
            // 
            // toolStripButton_Add
            // 
            this.toolStripButton_Add.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton_Add.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_Add.Name = "toolStripButton_Add";
            this.toolStripButton_Add.Size = new System.Drawing.Size(33, 32);
            this.toolStripButton_Add.Tag = "@ADD";
            this.toolStripButton_Add.Text = "添加";
            this.toolStripButton_Add.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_Add.ToolTipText = "在表单中添加新的记录";
            
            // 
            // toolStripButton_AddSub
            // 
            this.toolStripButton_AddSub.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton_AddSub.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_AddSub.Image")));
            this.toolStripButton_AddSub.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_AddSub.Name = "toolStripButton_AddSub";
            this.toolStripButton_AddSub.Size = new System.Drawing.Size(57, 32);
            this.toolStripButton_AddSub.Tag = "@ADDSUB";
            this.toolStripButton_AddSub.Text = "添加下级";
            this.toolStripButton_AddSub.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_AddSub.ToolTipText = "在表单当前记录之下添加下级新记录";
            // 
            // toolStripButton_OK
            // 
            this.toolStripButton_OK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton_OK.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_OK.Name = "toolStripButton_OK";
            this.toolStripButton_OK.Size = new System.Drawing.Size(81, 32);
            this.toolStripButton_OK.Tag = "@SAVE";
            this.toolStripButton_OK.Text = "保存记录生效";
            this.toolStripButton_OK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_OK.ToolTipText = "保存记录生效";
            this.toolStripButton_OK.Visible = false;
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(6, 35);
            // 
            // toolStripButton_DEL
            // 
            this.toolStripButton_DEL.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton_DEL.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_DEL.Image")));
            this.toolStripButton_DEL.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_DEL.Name = "toolStripButton_DEL";
            this.toolStripButton_DEL.Size = new System.Drawing.Size(33, 32);
            this.toolStripButton_DEL.Tag = "@DEL";
            this.toolStripButton_DEL.Text = "删除";
            this.toolStripButton_DEL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_DEL.ToolTipText = "删除当前记录";
            // 
            // toolStripButton_ReFresh
            // 
            this.toolStripButton_ReFresh.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton_ReFresh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_ReFresh.Image")));
            this.toolStripButton_ReFresh.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_ReFresh.Name = "toolStripButton_ReFresh";
            this.toolStripButton_ReFresh.Size = new System.Drawing.Size(33, 32);
            this.toolStripButton_ReFresh.Tag = "@REFRESH";
            this.toolStripButton_ReFresh.Text = "刷新";
            this.toolStripButton_ReFresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_ReFresh.ToolTipText = "刷新";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // toolStripButton_Undo
            // 
            this.toolStripButton_Undo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton_Undo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Undo.Image")));
            this.toolStripButton_Undo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Undo.Name = "toolStripButton_Undo";
            this.toolStripButton_Undo.Size = new System.Drawing.Size(33, 32);
            this.toolStripButton_Undo.Tag = "@Undo";
            this.toolStripButton_Undo.Text = "撤销";
            this.toolStripButton_Undo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_Undo.ToolTipText = "撤销上一个编辑";
            // 
            // toolStripButton_Redo
            // 
            this.toolStripButton_Redo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton_Redo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Redo.Image")));
            this.toolStripButton_Redo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Redo.Name = "toolStripButton_Redo";
            this.toolStripButton_Redo.Size = new System.Drawing.Size(33, 32);
            this.toolStripButton_Redo.Tag = "@Redo";
            this.toolStripButton_Redo.Text = "重复";
            this.toolStripButton_Redo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_Redo.ToolTipText = "恢复撤销的编辑";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 35);
            this.toolStripSeparator2.Visible = false;
            // 
            // toolStripButton_SaveOut
            // 
            this.toolStripButton_SaveOut.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton_SaveOut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_SaveOut.Image")));
            this.toolStripButton_SaveOut.ImageTransparentColor = System.Drawing.Color.Black;
            this.toolStripButton_SaveOut.Name = "toolStripButton_SaveOut";
            this.toolStripButton_SaveOut.Size = new System.Drawing.Size(42, 32);
            this.toolStripButton_SaveOut.Tag = "";
            this.toolStripButton_SaveOut.Text = "导出";
            this.toolStripButton_SaveOut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_SaveOut.ToolTipText = "导出";
            
            // 
            // panel_ActiveCondition
            // 
            this.panel_ActiveCondition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(211)))), ((int)(((byte)(206)))));
            this.panel_ActiveCondition.CrossFormulars = "";
            this.panel_ActiveCondition.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_ActiveCondition.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel_ActiveCondition.FrontIndex = -1;
            this.panel_ActiveCondition.GlobleRelationXML = "";
            this.panel_ActiveCondition.Location = new System.Drawing.Point(500, 8);
            this.panel_ActiveCondition.MarkSet = null;
            this.panel_ActiveCondition.Name = "panel_ActiveCondition";
            this.panel_ActiveCondition.Size = new System.Drawing.Size(209, 30);
            this.panel_ActiveCondition.TabIndex = 5;
            this.panel_ActiveCondition.TableName = "";
            this.panel_ActiveCondition.位置 = new System.Drawing.Point(500, 8);
            this.panel_ActiveCondition.停靠方式 = System.Windows.Forms.DockStyle.None;
            sheetSet3.Sheets = new SheetSetTager[0];
            this.panel_ActiveCondition.关联表单 = sheetSet3;
            this.panel_ActiveCondition.大小 = new System.Drawing.Size(209, 30);
            this.panel_ActiveCondition.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_ActiveCondition.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.panel_ActiveCondition.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.panel_ActiveCondition.描述 = "";
            this.panel_ActiveCondition.背景颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(211)))), ((int)(((byte)(206)))));
            this.panel_ActiveCondition.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // SubToolBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(211)))), ((int)(((byte)(206)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.panel_ActiveCondition);
            this.Controls.Add(this.panel_DataViewtor);
            this.Controls.Add(this.toolStrip_Tools);
            this.Name = "SubToolBar";
            this.Size = new System.Drawing.Size(714, 42);
            this.panel_DataViewtor.ResumeLayout(false);
            this.panel_DataViewtor.PerformLayout();
            this.toolStrip_Tools.ResumeLayout(false);
            this.toolStrip_Tools.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		protected CyrotoPanel panel_ActiveCondition;
        protected System.Windows.Forms.Panel panel_DataViewtor;
        protected System.Windows.Forms.Label label_CurrentName;
        private System.Windows.Forms.Label label_CuurentDetailTip;
        private System.Windows.Forms.ImageList imageList_Navs;
        public System.Windows.Forms.ToolStrip toolStrip_Tools;
        protected System.Windows.Forms.ToolStripButton toolStripButton_Add;
        private System.Windows.Forms.ToolStripButton toolStripButton_AddSub;
        protected System.Windows.Forms.ToolStripButton toolStripButton_OK;
        protected System.Windows.Forms.ToolStripSeparator toolStripButton3;
        protected System.Windows.Forms.ToolStripButton toolStripButton_DEL;
        protected System.Windows.Forms.ToolStripButton toolStripButton_ReFresh;
        protected System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton_Undo;
        private System.Windows.Forms.ToolStripButton toolStripButton_Redo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton_SaveOut;
        protected Cyroto.Client.BizUI.DataViewNavigater dataViewNavigater_Nav;
	}
}

namespace Cyroto.Norm.UniversalNorm
{
    partial class InputDesinerBaseControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.InputDesignerSplitContainer = new System.Windows.Forms.SplitContainer();
            this.panel_CellContainer = new System.Windows.Forms.Panel();
            this.ContextMenuStrip_Main = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.InputDesignerSplitContainer.Panel1.SuspendLayout();
            this.InputDesignerSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // InputDesignerSplitContainer
            // 
            this.InputDesignerSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputDesignerSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.InputDesignerSplitContainer.Name = "InputDesignerSplitContainer";
            this.InputDesignerSplitContainer.Panel1.Controls.Add(this.panel_CellContainer);
            this.InputDesignerSplitContainer.Size = new System.Drawing.Size(600, 400);
            this.InputDesignerSplitContainer.SplitterDistance = 420;
            this.InputDesignerSplitContainer.TabIndex = 0;
            // 
            // panel_CellContainer
            // 
            this.panel_CellContainer.Location = new System.Drawing.Point(0, 0);
            this.panel_CellContainer.Name = "panel_CellContainer";
            this.panel_CellContainer.Size = new System.Drawing.Size(420, 400);
            this.panel_CellContainer.TabIndex = 0;
            // 
            // ContextMenuStrip_Main
            // 
            this.ContextMenuStrip_Main.Name = "ContextMenuStrip_Main";
            this.ContextMenuStrip_Main.Size = new System.Drawing.Size(61, 4);
            // 
            // InputDesinerBaseControl
            // 
            this.ContextMenuStrip = this.ContextMenuStrip_Main;
            this.Controls.Add(this.InputDesignerSplitContainer);
            this.Name = "InputDesinerBaseControl";
            this.Size = new System.Drawing.Size(600, 400);
            this.InputDesignerSplitContainer.Panel1.ResumeLayout(false);
            this.InputDesignerSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.SplitContainer InputDesignerSplitContainer;
        public System.Windows.Forms.Panel panel_CellContainer;
        public System.Windows.Forms.ContextMenuStrip ContextMenuStrip_Main;
    }
}

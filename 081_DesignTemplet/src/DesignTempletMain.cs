/*
 * Template designer form built on MultiTempletBasicForm; its constructor lays out the inherited
 * tab pages, tree views and cell panel, adds a root tree node, and sets captions and a GUID.
 */
using System.Drawing;
using System.Windows.Forms;

using SheetDesign;

namespace DesignTemplet
{
	/// <summary>
	/// 模板设计器主类
	/// </summary>
	public class DesignTempletMain : MultiTempletBasicForm
	{
        #region 构造函数

        /// <summary>
        /// 模板设计器主类的构造函数
        /// </summary>
		public DesignTempletMain()
		{
			// Without this call, none of this form's sizes, captions or the root node are applied.
			InitializeComponent();
		}
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("本地站点", 0, 0);
            tabControl.SuspendLayout();
            TabPageLeft.SuspendLayout();
            TabPageRight.SuspendLayout();
            containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Size = new System.Drawing.Size(150, 342);
            // 
            // TabPageLeft
            // 
            TabPageLeft.Size = new System.Drawing.Size(142, 317);
            TabPageLeft.Text = "模板列表";
            // 
            // TabPageRight
            // 
            TabPageRight.Size = new System.Drawing.Size(142, 317);
            TabPageRight.Text = "Sheet列表";
            // 
            // panelCell
            // 
            panelCell.Dock = DockStyle.Fill;
            panelCell.Location = new System.Drawing.Point(154, 0);
            panelCell.Size = new System.Drawing.Size(519, 368);
            // 
            // TreeViewLeft
            // 
            TreeViewLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            TreeViewLeft.LineColor = Color.Black;
            TreeViewLeft.Location = new System.Drawing.Point(3, 3);
            treeNode3.ImageIndex = 0;
            treeNode3.Name = "";
            treeNode3.SelectedImageIndex = 0;
            treeNode3.Text = "本地站点";
            TreeViewLeft.Nodes.AddRange(new System.Windows.Forms.TreeNode[] { treeNode3 });
            TreeViewLeft.Size = new System.Drawing.Size(136, 311);
            // 
            // TreeViewRight
            // 
            TreeViewRight.Dock = System.Windows.Forms.DockStyle.Fill;
            TreeViewRight.LineColor = Color.Black;
            TreeViewRight.Location = new System.Drawing.Point(3, 3);
            TreeViewRight.Size = new System.Drawing.Size(136, 311);
            // 
            // containerControl
            // 
            containerControl.Controls.SetChildIndex(panelCell, 0);
            // 
            // DesignTempletMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(673, 439);
            this.GUID = "0079B301-1E1A-4f3a-92D8-38C4E70B40D1";
            this.LeftPageCaption = "模板列表";
            this.Name = "DesignTempletMain";
            this.RightPageCation = "Sheet列表";
            this.Text = "模板设置"; 
            tabControl.ResumeLayout(false);
            TabPageLeft.ResumeLayout(false);
            TabPageRight.ResumeLayout(false);
            containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}

/*
 * Lays out the inherited sheet-design form and adds two identical root nodes to the left tree.
 */
namespace DesignSheet
{
	using System.Windows.Forms;

	public class DesignSheetMain : SheetDesign.SingleSheetBasicForm
	{
		public DesignSheetMain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Layout is suspended on each container first, so the changes reflow once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl.SuspendLayout();
			this.TabPageLeft.SuspendLayout();
			this.TabPageRight.SuspendLayout();
			this.containerControl.SuspendLayout();
			this.SuspendLayout();

			this.panelCell.Location = new System.Drawing.Point(154, 0);
			this.panelCell.Size = new System.Drawing.Size(519, 368);
			
			TreeNode treeNode4 = new TreeNode("本地站点", 0, 0);
			treeNode4.ImageIndex = 0;
			treeNode4.Name = "";
			treeNode4.SelectedImageIndex = 0;
			treeNode4.Text = "本地站点";

			TreeNode treeNode5 = new TreeNode("本地站点", 0, 0);
			treeNode5.ImageIndex = 0;
			treeNode5.Name = "";
			treeNode5.SelectedImageIndex = 0;
			treeNode5.Text = "本地站点";

			this.TreeViewLeft.Nodes.AddRange(new TreeNode[] { treeNode4, treeNode5 });
			this.containerControl.Controls.SetChildIndex(this.panelCell, 0);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.ClientSize = new System.Drawing.Size(673, 439);
			this.GUID = "8D2E6F99-A68F-4df1-8359-60AAD24E9105";
			this.Name = "DesignSheetMain";
			this.Text = "表单编辑";
			this.tabControl.ResumeLayout(false);
			this.TabPageLeft.ResumeLayout(false);
			this.TabPageRight.ResumeLayout(false);
			this.containerControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

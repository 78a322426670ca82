/*
 * Chooses whom a record is sent to for approval. NormRuntimeBase fills treeView1 with the users
 * (LoadUsersTree) and preselects the default; after OK, SelectedNode is the chosen user node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 选择报送对象
    /// </summary>
    public class UsersForm : Cyroto.Bases.CyrotoForm
    {
        public TreeView treeView1;
        private Panel panel_Buttons;
        private Button button_OK;
        private Button button_Cancel;

        public UsersForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 选中的用户节点
        /// </summary>
        public TreeNode SelectedNode
        {
            // Reads the live selection, which is null if none; OK closes even then, since it only
            // sets DialogResult.
            get { return treeView1.SelectedNode; }
        }

        /// <summary>
        /// WinForms docks the last-added control first, so the panel takes the bottom 40 pixels and
        /// the tree fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new TreeView();
            this.panel_Buttons = new Panel();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.panel_Buttons.SuspendLayout();
            this.SuspendLayout();
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.button_OK.Text = "确定";
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(120, 8);
            this.button_Cancel.Text = "取消";
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(201, 8);
            this.panel_Buttons.Controls.Add(this.button_OK);
            this.panel_Buttons.Controls.Add(this.button_Cancel);
            this.panel_Buttons.Dock = DockStyle.Bottom;
            this.panel_Buttons.Height = 40;
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(290, 380);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.panel_Buttons);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择报送对象";
            this.panel_Buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Picks a stored tree: treeView_RelationTree lists the trees of the cached tree table (table 17 of
 * the table dictionary), each node named by TREENAME and shown by DESCRIPTION. OK needs a node.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 选择关联树
    /// </summary>
    public class TreeSetDialog : Cyroto.Bases.CyrotoForm
    {
        public TreeView treeView_RelationTree;
        private Button button_OK;
        private Button button_Cancel;

        public TreeSetDialog()
        {
            InitializeComponent();
            // The node's key is TREENAME and its text DESCRIPTION, so the chosen tree's name is
            // read from the node's Name.
            foreach (DataRow row in Cache.TableDictionary.Tables[17].Rows)
            {
                treeView_RelationTree.Nodes.Add(row["TREENAME"].ToString(), row["DESCRIPTION"].ToString());
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            treeView_RelationTree = new TreeView();
            treeView_RelationTree.HideSelection = false;
            treeView_RelationTree.Location = new Point(12, 12);
            treeView_RelationTree.Size = new Size(280, 300);
            button_OK = new Button();
            button_OK.Text = "确定";
            button_OK.Location = new Point(136, 322);
            button_OK.Click += new EventHandler(button_OK_Click);
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(217, 322);
            this.Controls.Add(treeView_RelationTree);
            this.Controls.Add(button_OK);
            this.Controls.Add(button_Cancel);

            this.AcceptButton = button_OK;
            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(304, button_OK.Bottom + 12);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择关联树";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds the node picked on OK so ShowDialog can restore it after closing.
        /// </summary>
        private TreeNode chosenTree;

        private void button_OK_Click(object sender, EventArgs e)
        {
            // With nothing selected the click does nothing and the dialog stays open.
            if (treeView_RelationTree.SelectedNode == null)
            {
                return;
            }
            chosenTree = treeView_RelationTree.SelectedNode;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 关闭后选中的树仍为所选（Mono 关闭对话框时清空树的选中节点，调用者随后读取它）
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // Because new hides the base method, the restore runs only through a TreeSetDialog
            // reference. On Cancel chosenTree stays null, or keeps a pick from an earlier showing.
            DialogResult result = base.ShowDialog();
            treeView_RelationTree.SelectedNode = chosenTree;
            return result;
        }
    }
}

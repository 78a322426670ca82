/*
 * Picker of a supervising unit (BIZ_RWY_JIANLI, tree JLDW). The modify button opens
 * frmUnit_Manage_JL and reloads.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;

namespace WelnoZo.FormFold
{
    /// <summary>
    /// 选择监理单位
    /// </summary>
    public class frmUnit_Select_JL : frmUnit_Select
    {
        /// <summary>
        /// Changing the table here points the inherited code at the supervising units.
        /// </summary>
        protected override string tblName
        {
            get { return "BIZ_RWY_JIANLI"; }
        }

        public frmUnit_Select_JL()
        {
            this.Text = "选择监理单位";
        }

        /// <summary>
        /// The tree is loaded from the JLDW key under the caption 监理单位, and the JL maintenance
        /// window is used instead of the base one.
        /// </summary>
        protected override void LoadTree()
        {
            try
            {
                BizUIS bz = new BizUIS();
                // Both views are cleared first, so reloading after maintenance starts from empty.
                this.ltvMain.Items.Clear();
                this.tvMain.Nodes.Clear();
                bz.LoadTrees(this.tvMain, "JLDW", "监理单位");
                // Removing before adding leaves a single AfterSelect handler across reloads.
                tvMain.AfterSelect -= new TreeViewEventHandler(this.tvMain_AfterSelect);
                tvMain.AfterSelect += new TreeViewEventHandler(this.tvMain_AfterSelect);
                // The list shares the tree's images, so an item's image index matches its node's.
                this.ltvMain.LargeImageList = tvMain.ImageList;
                this.ltvMain.SmallImageList = tvMain.ImageList;
                this.ltvMain.StateImageList = tvMain.ImageList;
                // Selecting the first root raises AfterSelect, so the handler runs for it at once.
                if (this.tvMain.Nodes.Count > 0)
                    this.tvMain.SelectedNode = this.tvMain.Nodes[0];
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected override void SetLayout()
        {
            // The base layout runs first. Only the column captions change.
            base.SetLayout();
            this.columnHeader1.Text = "监理单位名称";
            this.columnHeader3.Text = "监理单位编码";
        }

        protected override void btnModify_Click(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the maintenance window after it closes. LoadTree then
                // shows its changes.
                using (frmUnit_Manage_JL manageForm = new frmUnit_Manage_JL())
                    manageForm.ShowDialog();
                this.LoadTree();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}

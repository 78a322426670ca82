/*
 * Picker of a supervising unit's engineers (BIZ_RWY_JIANLIREN): the tree holds the people of the
 * unit whose code is in UnitCode (JLDWFZR key). The modify button opens frmFZR_Manage_JL and
 * reloads.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;

namespace WelnoZo.FormFold
{
    /// <summary>
    /// 选择监理工程师
    /// </summary>
    public class frmFZR_Select_JL : frmFZR_Select
    {
        protected override string tblName
        {
            get { return "BIZ_RWY_JIANLIREN"; }
        }

        public frmFZR_Select_JL()
        {
            this.Text = "选择监理工程师";
        }

        /// <summary>
        /// This mirrors frmFZR_Select.LoadTree with the JLDWFZR key. The caller must set UnitCode
        /// before loading.
        /// </summary>
        protected override void LoadTree()
        {
            try
            {
                BizUIS bz = new BizUIS();
                // Both views are cleared first, so a reload after maintenance does not duplicate
                // nodes or items.
                this.ltvMain.Items.Clear();
                this.tvMain.Nodes.Clear();
                bz.LoadTreesByTopCode(this.tvMain, "JLDWFZR", UnitCode);
                // Removing before adding keeps exactly one AfterSelect handler, however often
                // LoadTree runs.
                tvMain.AfterSelect -= new TreeViewEventHandler(this.tvMain_AfterSelect);
                tvMain.AfterSelect += new TreeViewEventHandler(this.tvMain_AfterSelect);
                // The list uses the tree's image list, so an image index means the same icon on
                // nodes and items.
                this.ltvMain.LargeImageList = tvMain.ImageList;
                this.ltvMain.SmallImageList = tvMain.ImageList;
                this.ltvMain.StateImageList = tvMain.ImageList;
                // Setting SelectedNode raises AfterSelect, so the handler runs for the first root
                // node.
                if (this.tvMain.Nodes.Count > 0)
                    this.tvMain.SelectedNode = this.tvMain.Nodes[0];
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected override void btnModify_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmFZR_Manage_JL manageForm = new frmFZR_Manage_JL())
                    manageForm.ShowDialog();
                // The tree is reloaded after the maintenance window closes, so its additions,
                // edits and deletions show here.
                this.LoadTree();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}

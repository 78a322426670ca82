/*
 * Picker of a construction unit's responsible person (BIZ_RWY_JIANSHE_FZR). Set UnitCode to the
 * unit's code before the window loads: the tree then holds only that unit's people
 * (LoadTreesByTopCode with the JSDWFZR key). The KC, SG and JL pickers derive from it and change
 * the table, tree and maintenance window. The modify button opens frmFZR_Manage and reloads.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;

namespace WelnoZo.FormFold
{
    /// <summary>
    /// 选择建设单位负责人
    /// </summary>
    public class frmFZR_Select : frmUnit_Select
    {
        private string _UnitCode;
        /// <summary>
        /// 所属单位编码
        /// </summary>
        public string UnitCode
        {
            get { return _UnitCode; }
            set { _UnitCode = value; }
        }

        protected override string tblName
        {
            get { return "BIZ_RWY_JIANSHE_FZR"; }
        }

        public frmFZR_Select()
        {
            this.Text = "选择建设单位负责人";
        }

        protected override void LoadTree()
        {
            try
            {
                BizUIS bz = new BizUIS();
                this.ltvMain.Items.Clear();
                this.tvMain.Nodes.Clear();
                bz.LoadTreesByTopCode(this.tvMain, "JSDWFZR", UnitCode);
                tvMain.AfterSelect -= new TreeViewEventHandler(this.tvMain_AfterSelect);
                tvMain.AfterSelect += new TreeViewEventHandler(this.tvMain_AfterSelect);
                this.ltvMain.LargeImageList = tvMain.ImageList;
                this.ltvMain.SmallImageList = tvMain.ImageList;
                this.ltvMain.StateImageList = tvMain.ImageList;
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
            base.SetLayout();
            this.columnHeader1.Text = "负责人名称";
            this.columnHeader3.Text = "负责人编码";
        }

        protected override void btnModify_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmFZR_Manage manageForm = new frmFZR_Manage())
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

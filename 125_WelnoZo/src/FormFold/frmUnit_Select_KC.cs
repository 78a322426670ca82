/*
 * Lets the user pick one survey and design unit. LoadTree fills the tree from the "KCSJDW"
 * category. Selecting a tree node runs the inherited tvMain_AfterSelect, which fills the list with
 * that node's children. OK stores the chosen item's Selection in Result. The maintenance button
 * opens the survey and design unit management dialog and then rebuilds the tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelnoZo.baseForm;

namespace WelnoZo.FormFold
{
    /// <summary>
    /// 选择勘察设计单位
    /// </summary>
    public partial class frmUnit_Select_KC : frmUnit_Select
    {
        /// <summary>
        /// 目标表名
        /// </summary>
        protected override string tblName
        {
            get
            {
                return "BIZ_RWY_KANCHASHEJI";
            }
        }

        /// <summary>
        /// 构造选择勘测设计单位
        /// </summary>
        public frmUnit_Select_KC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载树结构
        /// </summary>
        protected override void LoadTree()
        {
            try
            {
                //添加树栏
                Cyroto.Client.BizUIS.BizUIS ods = new Cyroto.Client.BizUIS.BizUIS();
                // Both controls are cleared first so that a reload after maintenance does not add
                // to the old entries.
                ltvMain.Items.Clear();
                tvMain.Nodes.Clear();
                ods.LoadTrees(tvMain, "KCSJDW", "勘察设计单位");             //载入勘察设计单位
                // Removing the handler before adding it keeps exactly one AfterSelect
                // subscription, however often LoadTree runs.
                tvMain.AfterSelect -= new TreeViewEventHandler(tvMain_AfterSelect);
                tvMain.AfterSelect += new TreeViewEventHandler(tvMain_AfterSelect);
                // The list shares the tree's image list because each list item reuses its child
                // node's ImageIndex.
                ltvMain.LargeImageList = tvMain.ImageList;
                ltvMain.SmallImageList = tvMain.ImageList;
                ltvMain.StateImageList = tvMain.ImageList;
                // The handler is attached first, so selecting the first root here raises
                // AfterSelect and the dialog opens with its list filled.
                if (tvMain.Nodes.Count > 0 )
                    tvMain.SelectedNode = tvMain.Nodes[0];
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        /// <summary>
        /// 设置基本信息
        /// </summary>
        protected override void SetLayout()
        {
            try
            {
                // With the middle column removed, the code that tvMain_AfterSelect adds as the
                // first subitem shows under columnHeader3.
                ltvMain.Columns.Remove(columnHeader2);
                columnHeader1.Text = "勘察设计单位名称";
                columnHeader3.Text = "勘察设计单位编码";

                toolStrip1.Visible = false;
                btnModify.Click += new EventHandler(btnModify_Click);
                btnOK.Click += new EventHandler(btnOK_Click);
                tvMain.ContextMenuStrip = null;
                ltvMain.ContextMenuStrip = null;
                tvMain.LabelEdit = false;
                ltvMain.LabelEdit = false;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        /// <summary>
        /// 确定执行操作
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (ltvMain.SelectedItems.Count < 1)
                {
                    MessageEx.InfoMsg("请选择一个勘察设计单位");
                    return;
                }
                // The Tag is the same Selection object as the Tag of the matching tree node.
                Result = (Cyroto.Client.Selection)this.ltvMain.SelectedItems[0].Tag;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        /// <summary>
        /// 维护按钮操作
        /// </summary>
        protected override void btnModify_Click(object sender, EventArgs e)
        {
            try
            {
                using (FormFold.frmUnit_Manage_KC dlg = new frmUnit_Manage_KC())
                {
                    dlg.ShowDialog();
                }
                // The reload picks up units changed in the dialog, and selection returns to the
                // first root.
                LoadTree();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}

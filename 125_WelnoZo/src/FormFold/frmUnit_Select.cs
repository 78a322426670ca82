/*
 * Base dialog for picking one construction unit. On the left is a category tree loaded from the
 * "JSDW" category. The list shows the direct children of the selected tree node, each with its
 * name and code. LoadTree and SetLayout wire up the handlers, and tvMain_AfterSelect refills the
 * list on each selection. OK or a double-click stores the chosen item's Selection in Result and
 * sets DialogResult.OK. The survey and design unit dialog overrides tblName, LoadTree, SetLayout
 * and both button handlers to change the category, captions and maintenance dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelnoZo.baseForm;

namespace WelnoZo.FormFold
{
    /// <summary>
    /// 选择建设单位界面基类
    /// </summary>
    public partial class frmUnit_Select : frmPrjType
    {
        /// <summary>
        /// Backing field for Result, which stays null until OK succeeds with an item selected.
        /// </summary>
        private Cyroto.Client.Selection _Result;

        /// <summary>
        /// 目标表名
        /// </summary>
        protected override string tblName
        {
            get
            {
                return "BIZ_RWY_JIANSHE";
            }
        }

        /// <summary>
        /// 选择结果
        /// </summary>
        public virtual Cyroto.Client.Selection Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        /// <summary>
        /// 构造 选择建设单位 界面
        /// </summary>
        public frmUnit_Select()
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
                ltvMain.Items.Clear();
                tvMain.Nodes.Clear();
                ods.LoadTrees(tvMain, "JSDW", "建设单位"); 
                // Removing the handler before adding it stops a second LoadTree call, such as the
                // one after maintenance, from adding a duplicate handler that would fill the list
                // twice.
                tvMain.AfterSelect -= new TreeViewEventHandler(tvMain_AfterSelect);
                tvMain.AfterSelect += new TreeViewEventHandler(tvMain_AfterSelect);
                ltvMain.LargeImageList = tvMain.ImageList;
                ltvMain.SmallImageList = tvMain.ImageList;
                ltvMain.StateImageList = tvMain.ImageList;
                // Selecting the first root raises AfterSelect, so the list opens showing that
                // root's children.
                if (tvMain.Nodes.Count > 0)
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
                // Once columnHeader2 is removed, the code subitem appears under columnHeader3 next
                // to the name.
                ltvMain.Columns.Remove(columnHeader2);
                columnHeader1.Text = "建设单位名称";
                columnHeader3.Text = "建设单位编码";

                toolStrip1.Visible = false;
                // These handlers are virtual, so when a subclass overrides them, its version runs
                // instead of this one.
                btnModify.Click += new EventHandler(btnModify_Click);
                btnOK.Click += new EventHandler(btnOK_Click);                
                // With context menus and label editing off, units can be changed only through the
                // maintenance dialog.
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
        protected virtual void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (ltvMain.SelectedItems.Count < 1)
                {
                    MessageEx.InfoMsg("请选择一个建设单位");
                    return;
                }
                // Only the first selected item is used, even when several are selected.
                Result = (Cyroto.Client.Selection)this.ltvMain.SelectedItems[0].Tag;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        /// <summary>
        /// 树状菜单被选择事件
        /// </summary>
        protected override void tvMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node == null) return;
                // Only direct children are listed. Deeper levels appear once their own parent node
                // is selected in the tree.
                ltvMain.Items.Clear();
                foreach (TreeNode nd in e.Node.Nodes)
                {
                    // A child whose Tag is not a Selection stops the fill with a warning, and the
                    // items added before it stay in the list.
                    Cyroto.Client.Selection BldSel = (Cyroto.Client.Selection)nd.Tag;
                    ListViewItem lv = ltvMain.Items.Add(nd.Text, nd.ImageIndex);
                    lv.SubItems.Add(BldSel.Code);
                    lv.Tag = nd.Tag;
                }
                SetButtonStatus();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// 编辑按钮不做处理
        /// </summary>
        protected override void tbtnEdit_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///  ltvMain双击
        /// </summary>
        protected override void ltvMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click takes the same path as OK, including the prompt when nothing is
            // selected.
            btnOK_Click(btnOK, new EventArgs());
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void dlgUnit_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 维护按钮操作
        /// </summary>
        protected virtual void btnModify_Click(object sender, EventArgs e)
        {
            try
            {
                using (FormFold.frmUnit_Manage dlg = new frmUnit_Manage())
                {
                    dlg.ShowDialog();
                }
                // The tree is rebuilt after the modal dialog closes, so the list shows entries
                // changed during maintenance.
                LoadTree();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}

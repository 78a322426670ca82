/*
 * Base of the HR record screens. Each screen names its table (whose NAME column holds the
 * employee code), its GUID and its columns; this list screen shows the departments with their
 * employees in the tree, and a double click on a node lists the rows of the employees whose code
 * starts with the node's code. Adding, editing and deleting come from ListMainForm; a new grid row takes
 * its employee from the node chosen, and one added with no node chosen is taken back. Like the other
 * ListMainForm screens, it builds its panes, menus and toolbar in OnLoad, once.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;

namespace Cyroto.Client.PersonParty
{
    public partial class frmPersonParty : ListMainForm
    {
        protected System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 树所在的面板
        /// </summary>
        protected Panel panel1;

        public frmPersonParty()
        {
            this.panel1 = new Panel();
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.treeView1.Parent.Controls.Add(this.panel1);
            this.panel1.Controls.Add(this.treeView1);
            this.SelectByColumn = "NAME";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadUI();
        }

        /// <summary>
        /// 新行的员工（NAME，037 的表格锁定该列）取自树上选中的节点：未选节点时加的行没有员工，撤下不存
        /// </summary>
        public override void gridView1_CellValueChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.CellValueChangedEventArgs e)
        {
            DataRow row = gridView1.GetDataRow(e.RowHandle);
            if (ClickedNode == null && row != null && row.RowState == DataRowState.Added && row.Table.Columns.Contains("NAME") && row["NAME"].ToString().Length == 0)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    if (row.RowState != DataRowState.Added) return;
                    row.Delete();
                    MessageBox.Show("请先在左边的树上选择员工！");
                }));
                return;
            }
            base.gridView1_CellValueChanged(sender, e);
        }

        /// <summary>
        /// 左边是部门及其人员
        /// </summary>
        public override void LoadLeftTree()
        {
            BizTrees trees = new BizTrees();
            trees._isDispPeople = true;
            trees.GetCodeStrucTree(treeView1, "BIZ_DEP_BASEINFO", "CODE", "NAME");
            InitTreeView(treeView1, new System.EventArgs());
        }
    }
}

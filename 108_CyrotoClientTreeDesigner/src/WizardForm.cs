/*
 * The wizard that builds the relation field (CONNECTFIELD) of a tree level: on the first page the
 * user picks the column of this level's table (TableNames) that holds the upper level's code, on
 * the second the code column of the upper level among the tables of the tree's other levels
 * (SYS_TREEITEMS of TreeName). Finish gives "table.column=uptable.upcolumn" in TableAndColName,
 * or only "table.column" when no upper column was picked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.NewBizUIS;
using IS.VELVETO.WinUI.Wizard;

namespace Cyroto.Client.TreeDesigner
{
    /// <summary>
    /// 关系字段向导
    /// </summary>
    public class WizardForm : Cyroto.Client.BizUI.UIBase.WizardBase
    {
        private TreeView treeColumn = new TreeView();
        private TreeView treeUpColumn = new TreeView();
        private string _TableNames = "";
        private string _TreeName = "";
        private string _TableAndColName = "";

        public WizardForm()
        {
            this.Text = "关系字段向导";
            this.Size = new System.Drawing.Size(420, 460);
            MyWizard.Pages.Add(NewPage("本级关系列", treeColumn));
            MyWizard.Pages.Add(NewPage("上级编码列", treeUpColumn));
            MyWizard.FinishButtonClick += new FinishClickHandle(MyWizard_FinishButtonClick);
        }

        private static WizardPage NewPage(string title, TreeView tree)
        {
            WizardPage page = new WizardPage();
            page.Title = title;
            Label label = new Label();
            label.Text = title + "：";
            label.Dock = DockStyle.Top;
            tree.Dock = DockStyle.Fill;
            tree.HideSelection = false;
            page.Controls.Add(tree);
            page.Controls.Add(label);
            return page;
        }

        /// <summary>
        /// 本级表名
        /// </summary>
        public string TableNames
        {
            get { return _TableNames; }
            set { _TableNames = value; }
        }

        /// <summary>
        /// 树名
        /// </summary>
        public string TreeName
        {
            get { return _TreeName; }
            set { _TreeName = value; }
        }

        /// <summary>
        /// 结果：表.列=上级表.上级列
        /// </summary>
        public string TableAndColName
        {
            get { return _TableAndColName; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadColumns(treeColumn, string.IsNullOrEmpty(_TableNames) ? null : new string[] { _TableNames });
            LoadColumns(treeUpColumn, UpTables());
        }

        private static void LoadColumns(TreeView tree, string[] tables)
        {
            ColumnsTree columns = new ColumnsTree();
            columns.SpecialTableNames = tables;
            columns.LoadTrees(tree);
        }

        /// <summary>
        /// 树中其他层的编码列所在的表
        /// </summary>
        private string[] UpTables()
        {
            List<string> tables = new List<string>();
            DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet",
                new object[] { "select CODECOL from SYS_TREEITEMS where TREENAME = @p0", new object[] { _TreeName ?? "" } }) as DataSet;
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    string col = row["CODECOL"].ToString();
                    if (col.IndexOf('.') > 0 && !tables.Contains(col.Substring(0, col.IndexOf('.'))))
                        tables.Add(col.Substring(0, col.IndexOf('.')));
                }
            }
            return tables.ToArray();
        }

        /// <summary>
        /// 选中的列节点的"表.列"，未选列时为空
        /// </summary>
        private static string ColumnOf(TreeView tree)
        {
            TreeNode node = tree.SelectedNode;
            if (node == null || node.Parent == null) return "";
            Selection col = node.Tag as Selection;
            Selection table = node.Parent.Tag as Selection;
            if (col == null || table == null || table.TypeFlag != "@TABLE") return "";
            return table.Value + "." + col.Value;
        }

        private void MyWizard_FinishButtonClick(object sender, EventArgs e)
        {
            string col = ColumnOf(treeColumn);
            if (col == "")
            {
                MessageBox.Show("请选择本级关系列");
                return;
            }
            string upCol = ColumnOf(treeUpColumn);
            _TableAndColName = upCol == "" ? col : col + "=" + upCol;
            this.DialogResult = DialogResult.OK;
        }
    }
}

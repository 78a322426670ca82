/*
 * Lets the user choose which work-structure nodes belong to one project's list by ticking a
 * checkbox tree. On load the tree is built first, then the project's stored list rows are fetched
 * into dt and each node whose key is found is pre-checked. Checking or unchecking a node cascades
 * to its whole subtree. On 完成 the tree is walked again: rows are added to dt for checked nodes and
 * marked deleted for unchecked ones, and then the whole table goes to the service in one update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client;
using Cyroto.Services;

namespace WorkListManage
{
    public partial class SelectForm : Form
    {
        /// <summary>
        /// Leaves prjCode null, so the load query matches OFPROJECT = '' unless PrjCode is set
        /// before the form loads.
        /// </summary>
        public SelectForm()
        {
            InitializeComponent();
        }
        public SelectForm(string Code)
        {
            InitializeComponent();
            this.prjCode = Code;
        }

        private string prjCode;
        /// <summary>
        /// Holds the project's list rows fetched on load. The tree walks add and delete rows here
        /// in memory, and SaveData sends those changes.
        /// </summary>
        private DataTable dt;

        /// <summary>
        /// 工程编号
        /// </summary>
        public string PrjCode
        {
            get { return prjCode; }
            set { prjCode = value; }
        }

        /// <summary>
        /// 给tree树的架构赋初始化checked状态
        /// </summary>
        void InitNodeCheckState()
        {
            //查询该工程已包含的清单
            string sql = @"select *  from BIZ_PRJ_WORKMANAG where OFPROJECT ='" + (this.prjCode ?? "").Replace("'", "''") + "' order by LISTCODE";
            //调用服务来查询数据库
            this.dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            //递归方法调用，判断节点是否在数据表中存在．（初始勾选不带动子节点，先移去联动事件）
            TreeView.AfterCheck -= new TreeViewEventHandler(TreeView_AfterCheck);
            SetNodeCheckState(TreeView.Nodes[0]);
            TreeView.AfterCheck += new TreeViewEventHandler(TreeView_AfterCheck);
        }

        /// <summary>
        /// 递归方法调用，判断节点是否在数据表中存在
        /// </summary>
        /// <param name="parentNode">父节点</param>
        void SetNodeCheckState(TreeNode parentNode)
        {
            if (parentNode == null || parentNode.Nodes.Count == 0) return;
            foreach (TreeNode node in parentNode.Nodes)
            {
                Cyroto.Client.Selection o = node.Tag as Selection;
                if (o == null || string.IsNullOrEmpty(o.Code)) break;
                //如果清单已存在，则checked状态=true;否则，不处理.
                string code = this.prjCode + o.Code;
                // The lookup key is the project code followed by the node code, e.g. project P01
                // and node A1 give MNGCODE = 'P01A1'.
                DataRow[] rows = this.dt.Select("MNGCODE = '" + code + "'");
                if (rows.Length == 1)
                {
                    node.Checked = true;
                }
                else 
                {
                    // With two or more matches the node stays unchecked. The first match is
                    // removed from the local table only, not marked deleted, and a warning is
                    // shown.
                    if (rows.Length > 1) 
                    {
                        dt.Rows.Remove(rows[0]);
                        MessageBox.Show("数据库出现冗余！");
                    }
                }
                SetNodeCheckState(node); //递归调用，判断节点是否在数据表中存在
            }
        }
        /// <summary>
        /// 从数据库中提取数据,初始化树
        /// </summary>
        void InitTreeView()
        {
            bizUIs = new Cyroto.Client.BizUIS.BizUIS();
            bizUIs.TopNodeText = "示例公司项目部";
            //加载项目树
            bizUIs.LoadTrees(this.TreeView, "WORKSTRUST");
            ExpandNode(this.TreeView.Nodes[0]);
            //展开所有节点
            TreeView.ExpandAll();

        }

        /// <summary>
        /// Passes every descendant, parent before its children, to the after-select handler as if
        /// it had been selected, so that handler has run over the whole tree before ExpandAll.
        /// </summary>
        void ExpandNode(TreeNode ParentNode)
        {
            foreach (TreeNode node in ParentNode.Nodes)
            {
                TreeViewEventArgs e1 = new TreeViewEventArgs(node, TreeViewAction.Unknown);
                bizUIs.SetTrees_AfterSelect(this.TreeView, e1);
                ExpandNode(node);
            }
        }

        Cyroto.Client.BizUIS.BizUIS bizUIs;
        //窗体启动时
        private void SelectForm_Load(object sender, EventArgs e)
        {
            // The tree must exist first, because InitNodeCheckState walks TreeView.Nodes[0].
            InitTreeView();//初始化树
            InitNodeCheckState();//赋初始化checked状态
        }
        //“完成”按钮，把勾选的清单保存到数据库
        private void toolStripOk_Click(object sender, EventArgs e)
        {
            //递归方法
            dealCheckNode(TreeView.Nodes[0]);
            //保存数据
            if (SaveData())
            {
                MessageBox.Show("保存成功!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("发生未知的错误，保存不成功!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// 保存数据到数据库
        /// </summary>
        /// <returns></returns>
        private bool SaveData()
        {
            // The whole table goes to the service in one call. The returned object is cast to int,
            // and a positive count is taken as success.
            int result = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", this.dt);
            //进行返回判断
            if (result > 0)
            {
                // Marks the sent rows unchanged and drops the deleted ones, so a later save does
                // not resend them. On failure the pending changes stay in dt.
                this.dt.AcceptChanges();
                return true;
            }
            else
                return false;
        }
        //递归方法
        private void dealCheckNode(TreeNode parentNode)
        {
            if (parentNode == null || parentNode.Nodes.Count == 0)
                return;
            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.Checked)
                {
                    //如果该节点有清单，则把清单填入数据表
                    AddNodeToDataTable(node);
                }
                else
                {
                    //如果该节点为空，且在数据库中已有存在，则把清单从数据库中删除
                    DeleteNodeFormDataTable(node); 
                }
                dealCheckNode(node);
            }
        }
        //把数据从数据库中删除
        private void DeleteNodeFormDataTable(TreeNode node)
        {
            Selection o = node.Tag as Selection;
            if (o == null || string.IsNullOrEmpty(o.Code)) return;
            DataRow[] rows = this.dt.Select("MNGCODE ='" + this.prjCode + o.Code + "'");
            foreach (DataRow row in rows)
            {
                // Delete only marks the row, or drops it outright if it was added since the last
                // AcceptChanges. The change then travels with the table in SaveData.
                row.Delete();
            }
        }

        //对节点进行数据的录入操作
        private void AddNodeToDataTable(TreeNode node)
        {
            Selection o = node.Tag as Selection;
            if (o == null || string.IsNullOrEmpty(o.Code))
                return;
            DataRow[] rows = this.dt.Select("MNGCODE='" + this.prjCode + o.Code + "'");
            // A row is created only when none matches, so ticking a node that already has a row
            // adds nothing.
            if (rows.Length == 0)
            {
                DataRow row = this.dt.NewRow();
                // ID gets a fresh GUID and LISTCODE gets the bare node code, e.g. node A1 in
                // project P01 gives LISTCODE 'A1' beside MNGCODE 'P01A1'.
                row["ID"] = System.Guid.NewGuid().ToString();
                row["MNGCODE"] = prjCode + o.Code;  //这里存放标志编码=工程编号＋工序署编号
                row["OFPROJECT"] = prjCode;
                row["LISTCODE"] = o.Code;
                row["LISTNAME"] = node.Text;

                this.dt.Rows.Add(row);
            }
        }
        //关闭窗口
        private void toolStripCancle_Click(object sender, EventArgs e)
        {
            Close();
        }
        //异级节点设置
        private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;     //当前点击的节点
            //设置子节点同父节点的值一致
            foreach (TreeNode n in node.Nodes)
            {
                // Setting Checked raises AfterCheck again for each child, so the change cascades
                // through the whole subtree, not just one level.
                n.Checked = node.Checked;
            }
        }
    }
}

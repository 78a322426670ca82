/*
 * The permission designer narrowed to a set of tables (AuthTables): the left tree lists the roles
 * and users rights are given to, the right grid the columns of those tables with "see" and "edit"
 * for the author selected. The rights are the column rows of SYS_TREEAUTH that the runtime reads
 * (AuthCommonRuntime.GetColumnAuth): tree B1EA3B17-..., tag @Column, LIKEAS TABLE.COLUMN, the
 * author in AUTHOBJ with ISROLE 1 for a role code and 0 for a user name. Save writes them back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;
using Cyroto.Services;

namespace Cyroto.Auths.NewAuthDesigner
{
    /// <summary>
    /// 权限设计
    /// </summary>
    public class AuthDesigner : Cyroto.Bases.ControlStandard
    {
        /// <summary>
        /// 权限模块
        /// </summary>
        [Flags]
        public enum AuthModuleEnum
        {
            /// <summary>
            /// Each value is a distinct power of two, so modules combine with |, e.g. CellAuth |
            /// ColAuth = 34.
            /// </summary>
            CrtAuth = 1,
            CellAuth = 2,
            StatuAuth = 4,
            RelationAuth = 8,
            RowAuth = 16,
            ColAuth = 32
        }

        /// <summary>
        /// Every right this designer reads or writes is filed under this TREENAME.
        /// </summary>
        private const string ColumnTree = "B1EA3B17-22B6-4E12-B0B3-32B2AECB756E";
        private readonly TreeView treeView_Authors = new TreeView();
        private readonly DataGridView grid_Rights = new DataGridView();
        /// <summary>
        /// Holds the rights of the author selected when LoadRights ran. Save edits this same set
        /// and writes it back.
        /// </summary>
        private DataSet rights;

        /// <summary>
        /// 授权的表
        /// </summary>
        public string[] AuthTables { get; set; }

        /// <summary>
        /// 加载时隐藏的权限模块（本设计器只有列的查看与修改权限）
        /// </summary>
        public AuthModuleEnum HideAuthModulesOnLoading { get; set; }

        public AuthDesigner()
        {
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.SplitterDistance = 160;
            treeView_Authors.Dock = DockStyle.Fill;
            treeView_Authors.HideSelection = false;
            // Each selection change rebuilds the grid from the database, so ticks left unsaved for
            // the previous author are lost.
            treeView_Authors.AfterSelect += delegate { LoadRights(); };
            grid_Rights.Dock = DockStyle.Fill;
            grid_Rights.AllowUserToAddRows = false;
            // Column 0 holds TABLE.COLUMN and is read-only. Columns 1 and 2 are the CANSEE and
            // CANEDIT checkboxes, in that order, which Save reads by index.
            grid_Rights.Columns.Add("LIKEAS", "字段");
            grid_Rights.Columns[0].ReadOnly = true;
            grid_Rights.Columns.Add(new DataGridViewCheckBoxColumn());
            grid_Rights.Columns[1].HeaderText = "查看";
            grid_Rights.Columns.Add(new DataGridViewCheckBoxColumn());
            grid_Rights.Columns[2].HeaderText = "修改";
            Button button_Save = new Button();
            button_Save.Text = "保存";
            button_Save.Dock = DockStyle.Bottom;
            button_Save.Click += delegate { Save(); };
            split.Panel1.Controls.Add(treeView_Authors);
            split.Panel2.Controls.Add(grid_Rights);
            split.Panel2.Controls.Add(button_Save);
            this.Panel_Main.Controls.Add(split);
            // The tree loads on Load rather than in the constructor, so a subclass's override of
            // LoadLeftTree runs once the control is fully built.
            this.Load += delegate { LoadLeftTree(treeView_Authors); };
        }

        /// <summary>
        /// 加载授权对象树：角色（Tag 为角色编码）与用户（Tag 为用户名）
        /// </summary>
        protected virtual void LoadLeftTree(TreeView AuthorsTree)
        {
            // Each leaf's Tag is {code, flag}: flag "1" for a role keyed by ROLECODE, "0" for a
            // user keyed by USERNAME. The two group nodes have no Tag, so selecting them shows an
            // empty grid.
            AuthorsTree.Nodes.Clear();
            TreeNode roles = AuthorsTree.Nodes.Add("角色");
            foreach (DataRow row in Cyroto.Client.DACClient.GetDataTable("select ROLECODE,ROLENAME from SYS_ROLES").Rows)
            {
                roles.Nodes.Add(row["ROLENAME"].ToString()).Tag = new string[] { row["ROLECODE"].ToString(), "1" };
            }
            TreeNode users = AuthorsTree.Nodes.Add("用户");
            foreach (DataRow row in Cyroto.Client.DACClient.GetDataTable("select USERNAME,TRUENAME from SYS_USERS").Rows)
            {
                users.Nodes.Add(row["USERNAME"] + " " + row["TRUENAME"]).Tag = new string[] { row["USERNAME"].ToString(), "0" };
            }
            AuthorsTree.ExpandAll();
        }

        /// <summary>
        /// 读出选中对象对各表列的权限
        /// </summary>
        private void LoadRights()
        {
            grid_Rights.Rows.Clear();
            // A group node, or any node without a string[] Tag, gives null and leaves the grid
            // cleared.
            string[] author = treeView_Authors.SelectedNode == null ? null : treeView_Authors.SelectedNode.Tag as string[];
            if (author == null || AuthTables == null) return;
            // One query fetches all column rights of this author under the column tree. The tag's
            // flag text becomes the integer ISROLE.
            rights = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet",
                "select * from SYS_TREEAUTH where TREENAME=@p0 and AUTHOBJ=@p1 and ISROLE=@p2 and TREETAGER='@Column'",
                new object[] { ColumnTree, author[0], int.Parse(author[1]) }) as DataSet;
            foreach (string table in AuthTables)
            {
                // The columns come from the second table of the cached dictionary. The table name
                // is quoted for the Select filter by doubling single quotes, e.g. O'X becomes
                // 'O''X'.
                foreach (DataRow col in Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + table.Replace("'", "''") + "'"))
                {
                    string likeAs = table + "." + col["COLNAME"];
                    DataRow right = Find(likeAs);
                    // A column with no stored row shows both boxes ticked, and so does a row
                    // holding 1. Any other stored value shows unticked.
                    grid_Rights.Rows.Add(likeAs, right == null || right["CANSEE"].ToString() == "1", right == null || right["CANEDIT"].ToString() == "1");
                }
            }
        }

        /// <summary>
        /// A case-insensitive linear search that returns the first match. Deleted rows are skipped
        /// because their field values can no longer be read as current.
        /// </summary>
        private DataRow Find(string LikeAs)
        {
            foreach (DataRow row in rights.Tables[0].Rows)
            {
                if (row.RowState != DataRowState.Deleted && string.Compare(row["LIKEAS"].ToString(), LikeAs, true) == 0) return row;
            }
            return null;
        }

        /// <summary>
        /// 保存选中对象的列权限
        /// </summary>
        private void Save()
        {
            string[] author = treeView_Authors.SelectedNode == null ? null : treeView_Authors.SelectedNode.Tag as string[];
            if (author == null || rights == null) return;
            // EndEdit commits a checkbox that is still being edited, so its new value is the one
            // read below.
            grid_Rights.EndEdit();
            foreach (DataGridViewRow gridRow in grid_Rights.Rows)
            {
                // Every grid row is written, so after a save each shown column has a row, created
                // on first save with the ticks as shown.
                string likeAs = gridRow.Cells[0].Value.ToString();
                DataRow right = Find(likeAs);
                if (right == null)
                {
                    right = rights.Tables[0].NewRow();
                    right["ID"] = Guid.NewGuid().ToString();
                    right["TREENAME"] = ColumnTree;
                    right["AUTHOBJ"] = author[0];
                    right["ISROLE"] = int.Parse(author[1]);
                    right["TREETAGER"] = "@Column";
                    right["LIKEAS"] = likeAs;
                    rights.Tables[0].Rows.Add(right);
                }
                // Cell values are compared with boxed true, so a null or false value stores 0.
                right["CANSEE"] = true.Equals(gridRow.Cells[1].Value) ? 1 : 0;
                right["CANEDIT"] = true.Equals(gridRow.Cells[2].Value) ? 1 : 0;
            }
            // Nothing is sent when no row changed. A result of zero or less counts as failure and
            // keeps the pending changes, so a retry sends them again.
            if (rights.GetChanges() != null && Cyroto.Client.DACClient.UpdateRows100(rights) <= 0)
            {
                MessageBoxs.ShowWarningMessage("保存不成功！");
                return;
            }
            // AcceptChanges marks all rows unchanged, so the next save sends only later edits.
            rights.AcceptChanges();
            MessageBoxs.ShowInfoMessage("保存成功！");
        }
    }
}

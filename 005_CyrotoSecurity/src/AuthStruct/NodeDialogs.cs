/*
 * The dialogs the organisation diagram (ExAddFlow) opens for a unit, department, position or role
 * node. Each asks for the name (a position also for leader or member, a role for its role type).
 * OK on a node that has no row yet takes the next code under the given upper code from
 * BizCommon and inserts the row (ID, code, name, ...) into the node's table; on a node that has
 * one it writes the new values to that row. The node then carries the row's ID, code and name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Services;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// 组织节点对话框
    /// </summary>
    public class NodeDialog : Form
    {
        /// <summary>
        /// 名称
        /// </summary>
        public TextBox textBox_Name = new TextBox();
        /// <summary>
        /// The node being edited; its Guid tells Save whether a row already exists, and after a
        /// successful save it receives the row's ID, code and name.
        /// </summary>
        protected ExNode Node;
        /// <summary>
        /// Parent code passed to BizCommon when a new code is taken; a null argument is kept as an
        /// empty string, and the unit and role dialogs pass an empty one.
        /// </summary>
        private string UpperCode;
        private string CodeColumn;
        private string NameColumn;
        /// <summary>
        /// 下一行输入项的位置
        /// </summary>
        protected int NextTop = 40;

        public NodeDialog(ExNode node, string upperCode, string codeColumn, string nameColumn, string caption)
        {
            Node = node;
            UpperCode = upperCode ?? "";
            CodeColumn = codeColumn;
            NameColumn = nameColumn;
            this.Text = caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            textBox_Name.Text = node.Text;
            AddRow("名称：", textBox_Name);
            // Buttons are placed on Load rather than here because subclass constructors still add
            // rows after this base constructor returns, and the buttons and client height must
            // follow the last row.
            this.Load += delegate { PlaceButtons(); };
        }

        /// <summary>
        /// 加一行输入项
        /// </summary>
        protected void AddRow(string caption, Control input)
        {
            Label label = new Label();
            label.Text = caption;
            // Rows are 30 pixels apart and sit just above NextTop: with NextTop at 40 the name row
            // gets its label at 11 and its input at 8, and a second row then gets 41 and 38.
            label.SetBounds(8, NextTop - 29, 70, 20);
            input.SetBounds(80, NextTop - 32, 205, 20);
            this.Controls.Add(label);
            this.Controls.Add(input);
            NextTop += 30;
        }

        private void PlaceButtons()
        {
            Button btnOK = new Button();
            btnOK.Text = "确定";
            // A unit has one row, so NextTop is 70, the buttons sit at 50 and the client area is
            // 85 high; a position or role has two rows and gets 80 and 115.
            btnOK.SetBounds(130, NextTop - 20, 75, 25);
            btnOK.Click += delegate
            {
                // An empty name keeps the dialog open, and so does a failed Save, because
                // DialogResult is set only when Save returns true.
                if (textBox_Name.Text.Trim() == "")
                    MessageEx.WaringMsg("请输入名称");
                else if (Save())
                    this.DialogResult = DialogResult.OK;
            };
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(212, NextTop - 20, 75, 25);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(300, NextTop + 15);
        }

        /// <summary>
        /// 把对话框的值写入行
        /// </summary>
        protected virtual void SetValues(DataRow row)
        {
            row[NameColumn] = textBox_Name.Text.Trim();
        }

        /// <summary>
        /// 新节点取编码并插入行，已有的节点修改其行
        /// </summary>
        private bool Save()
        {
            // A node with no Guid has no row yet and is inserted; otherwise its row is looked up
            // by ID and updated.
            bool isNew = string.IsNullOrEmpty(Node.Guid);
            string code = Node.Code;
            if (isNew)
            {
                // isError starts true, so the save stops unless the call clears it; an existing
                // node keeps its current code.
                bool isError = true;
                code = BizCommon.GetCodeColNextCode(Node.TableName, CodeColumn, UpperCode, ref isError);
                if (isError)
                {
                    MessageEx.WaringMsg("取编码错误");
                    return false;
                }
            }
            // For a new node the query is used only for the table's columns, from which NewRow
            // builds the row to insert.
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "select * from " + Node.TableName + " where ID = @p0", new object[] { isNew ? "" : Node.Guid } }) as DataSet;
            // A missing data set stops both cases; an empty result stops only an existing node,
            // whose row was not found by its ID.
            if (ds == null || (!isNew && ds.Tables[0].Rows.Count == 0))
            {
                MessageEx.WaringMsg("数据不存在");
                return false;
            }
            DataRow row;
            if (isNew)
            {
                row = ds.Tables[0].NewRow();
                // The new row gets a fresh GUID as its ID and the code taken above, and then
                // SetValues fills in the rest.
                row["ID"] = Guid.NewGuid().ToString();
                row[CodeColumn] = code;
                ds.Tables[0].Rows.Add(row);
            }
            else
                row = ds.Tables[0].Rows[0];
            SetValues(row);
            // When Update returns less than 1 the save counts as failed, and the node's ID, code
            // and name are left as they were.
            if (DACClient.Update(ds) < 1)
            {
                MessageEx.WaringMsg("增加数据错误");
                return false;
            }
            // The node takes the row's ID only after a successful write, so a node saved once is
            // treated as existing the next time.
            Node.Guid = row["ID"].ToString();
            Node.Code = code;
            Node.Name = Node.Text = textBox_Name.Text.Trim();
            return true;
        }
    }

    /// <summary>
    /// 单位
    /// </summary>
    public class frmUnit : NodeDialog
    {
        public frmUnit(AuthUnitControl_Unit node) : base(node, "", "Code", "Name", "单位") { }
    }

    /// <summary>
    /// 部门，编码在上级单位或部门的编码之下
    /// </summary>
    public class frmDept : NodeDialog
    {
        public frmDept(AuthUnitControl_Dept node, string UpperCode) : base(node, UpperCode, "Code", "Name", "部门") { }
    }

    /// <summary>
    /// 岗位，编码在上级岗位的编码之下
    /// </summary>
    public class frmPosition : NodeDialog
    {
        public CheckBox checkBox_Leader = new CheckBox();

        public frmPosition(AuthUnitControl_Position node, string UpperCode) : base(node, UpperCode, "PostCode", "Name", "岗位")
        {
            checkBox_Leader.Text = "负责人岗位";
            // The checkbox starts from the node's current ISLeader and is added as a second row
            // below the name.
            checkBox_Leader.Checked = node.ISLeader;
            AddRow("", checkBox_Leader);
        }

        protected override void SetValues(DataRow row)
        {
            base.SetValues(row);
            // The leader state is stored as 1 or 0, and the node's ISLeader is updated here,
            // before the row is written.
            row["IsLeader"] = checkBox_Leader.Checked ? 1 : 0;
            ((AuthUnitControl_Position)Node).ISLeader = checkBox_Leader.Checked;
        }
    }

    /// <summary>
    /// 角色，角色类型取自 SYS_ROLETYPE
    /// </summary>
    public class frmRole : NodeDialog
    {
        public ComboBox comboBox_RoleType = new ComboBox();

        public frmRole(AuthUnitControl_Role node) : base(node, "", "ROLECODE", "ROLENAME", "角色")
        {
            comboBox_RoleType.DropDownStyle = ComboBoxStyle.DropDownList;
            // Role types are read in ROLETYPE order; if the call returns no table, the list stays
            // empty.
            DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select ROLETYPE,DESCRIPTION from SYS_ROLETYPE order by ROLETYPE" }) as DataTable;
            if (dt != null)
            {
                foreach (DataRow r in dt.Rows)
                {
                    RoleType t = new RoleType();
                    t.TypeID = r["ROLETYPE"].ToString();
                    t.TypeName = r["DESCRIPTION"].ToString();
                    comboBox_RoleType.Items.Add(t);
                    // The item whose ROLETYPE equals the node's RoleType is preselected; if none
                    // matches, nothing is selected.
                    if (t.TypeID == node.RoleType) comboBox_RoleType.SelectedItem = t;
                }
            }
            AddRow("角色类型：", comboBox_RoleType);
        }

        protected override void SetValues(DataRow row)
        {
            base.SetValues(row);
            RoleType t = comboBox_RoleType.SelectedItem as RoleType;
            ((AuthUnitControl_Role)Node).RoleType = t == null ? "" : t.TypeID;
            // With no type selected, the node's RoleType becomes empty and the column gets DBNull.
            row["RoleType"] = t == null ? (object)DBNull.Value : t.TypeID;
        }
    }
}

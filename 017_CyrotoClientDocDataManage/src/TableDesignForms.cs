/*
 * The settings dialogs the resource manager's menus open: roles (SYS_ROLES) and users (SYS_USERS,
 * without their passwords); the sign levels (FormSignSet) are 097's. Each shows the rows
 * of its table in a grid where they are added, changed and deleted; "保存" writes the changes
 * back through the server's Update.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Services;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.Doc.DataManage
{
    /// <summary>
    /// 单表维护对话框
    /// </summary>
    public class TableDesignForm : Form
    {
        protected DataGridView grid = new DataGridView();
        protected DataTable table;
        private string sql;

        public TableDesignForm(string Title, string Sql)
        {
            sql = Sql;
            Text = Title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 400);
            grid.Dock = DockStyle.Fill;
            Button btnSave = new Button();
            btnSave.Text = "保存";
            btnSave.Dock = DockStyle.Bottom;
            btnSave.Click += new EventHandler(btnSave_Click);
            Controls.Add(grid);
            Controls.Add(btnSave);
            Load += new EventHandler(TableDesignForm_Load);
        }

        private void TableDesignForm_Load(object sender, EventArgs e)
        {
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sql }) as DataSet;
            table = ds.Tables[0];
            table.TableNewRow += delegate(object s, DataTableNewRowEventArgs args) { args.Row["ID"] = Guid.NewGuid().ToString(); };
            grid.DataSource = table;
            grid.Columns["ID"].Visible = false;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            grid.EndEdit();
            DataTable changes = table.GetChanges();
            if (changes == null)
                return;
            Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", changes);
            table.AcceptChanges();
            FrameManager.ShowInformation("保存成功");
        }
    }
}

namespace Cyroto.Client.RoleDesigner
{
    /// <summary>
    /// 角色设计
    /// </summary>
    public class frmRoleDesigner : Cyroto.Client.Doc.DataManage.TableDesignForm
    {
        public frmRoleDesigner()
            : base("角色设计", "select ID, ROLECODE, ROLENAME, ROLETYPE, OFPOST from SYS_ROLES order by ROLECODE")
        {
        }
    }
}

namespace Cyroto.Client.UserDesign
{
    /// <summary>
    /// 用户设计
    /// </summary>
    public class UserDesignForm : Cyroto.Client.Doc.DataManage.TableDesignForm
    {
        public UserDesignForm()
            : base("用户设计", "select ID, USERNAME, TRUENAME, USERROLE, ROLENAME, OFPOST, INVALIDDATE from SYS_USERS order by USERNAME")
        {
        }
    }
}

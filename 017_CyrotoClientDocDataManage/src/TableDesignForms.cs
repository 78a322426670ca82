/*
 * The settings dialogs the resource manager's menus open: roles (SYS_ROLES) and users (SYS_USERS,
 * their passwords hidden; a new user gets the empty password, as 005's NewUserDialog gives it, and
 * the table's default expiry where none is entered, which the login reads); the
 * sign levels (FormSignSet) are 097's. Each is one of 097's one-table dialogs (TableSetForm): the
 * rows of its table in a grid where they are added, changed and deleted; "保存" writes the changes
 * back through the server's Update.
 */
namespace Cyroto.Client.RoleDesigner
{
    /// <summary>
    /// 角色设计
    /// </summary>
    public class frmRoleDesigner : Cyroto.Projects.RailWay.TableSetForm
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
    public class UserDesignForm : Cyroto.Projects.RailWay.TableSetForm
    {
        public UserDesignForm()
            : base("用户设计", "select ID, USERNAME, TRUENAME, USERROLE, ROLENAME, OFPOST, INVALIDDATE, PASSWORD from SYS_USERS order by USERNAME")
        {
            Load += delegate { grid.Columns["PASSWORD"].Visible = false; };
        }

        protected override void NewRow(System.Data.DataRow row)
        {
            base.NewRow(row);
            row["PASSWORD"] = Cyroto.Common.Encoder.Encrypt.ComputePassword("");
            // 没填有效期的取表的默认有效期（005新建的用户不写这一列），登录时要读它
            if (row.IsNull("INVALIDDATE"))
                row["INVALIDDATE"] = new System.DateTime(2099, 12, 31);
        }
    }
}

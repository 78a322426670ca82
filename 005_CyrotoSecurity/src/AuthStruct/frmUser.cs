/*
 * The users of one role (SYS_USERS rows whose USERROLE is the role's code), opened from a role
 * node of the organisation diagram. Add opens frmUserSelect on the people of the role's
 * department (the TODEP of the position the role belongs to, SYS_ROLES.OFPOST), which adds the
 * chosen people to this grid; Delete removes the selected users.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Services;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// 角色的用户
    /// </summary>
    public class frmUser : Form
    {
        private string RoleCode;
        private GridControl UserGrid = new GridControl();

        public frmUser(string in_RoleCode)
        {
            RoleCode = in_RoleCode;
            this.Text = "角色用户";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new System.Drawing.Size(520, 360);
            ToolStrip tool = new ToolStrip();
            tool.Items.Add("添加", null, btnAdd_Click);
            tool.Items.Add("删除", null, delegate { UserGrid.DeleteData(); });
            UserGrid.Dock = DockStyle.Fill;
            this.Controls.Add(UserGrid);
            this.Controls.Add(tool);
            this.Load += frmUser_Load;
        }

        private void frmUser_Load(object sender, EventArgs e)
        {
            try
            {
                ColumViewStruct[] cols = new ColumViewStruct[3];
                string[] tags = { "SYS_USERS.USERNAME", "SYS_USERS.TRUENAME", "SYS_USERS.USERROLE" };
                for (int i = 0; i < cols.Length; i++)
                {
                    cols[i].TAG = tags[i];
                    cols[i].Y = i;
                    cols[i].W = 150;
                }
                UserGrid.DeSerialize(cols);
                UserGrid.BindData(Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                    "SELECT " + UserGrid.GetColSelectItems() + " FROM SYS_USERS WHERE USERROLE = @p0", new object[] { RoleCode } }) as DataSet);
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                object dept = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                    "SELECT BIZ_DEP_POSITION.TODEP FROM SYS_ROLES, BIZ_DEP_POSITION WHERE BIZ_DEP_POSITION.POSTCODE = SYS_ROLES.OFPOST AND SYS_ROLES.ROLECODE = @p0", new object[] { RoleCode } });
                DataTable t = ((DataSet)dept).Tables[0];
                frmUserSelect frm = new frmUserSelect(RoleCode, t.Rows.Count > 0 ? t.Rows[0][0].ToString() : "", UserGrid);
                frm.ShowDialog();
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }
    }
}

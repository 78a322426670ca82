/*
 * Lets the user pick people and assign them to one role, adding a row for each person to a grid
 * supplied by the caller. The constructor takes the role, the department and that target grid.
 * Load builds the picker grid, and the two filter buttons fill it with people who do not yet hold
 * the role, either from the department or from everywhere. OK writes every selected person into
 * the caller's grid, updates each one's password and then closes the dialog with DialogResult.OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Services;
using Cyroto.Common.Encoder;


namespace Cyroto.Security.AuthStruct
{
    public partial class frmUserSelect : Form
    {
        /// <summary>
        /// RoleID is written into Sys_Users.UserRole and also excludes people who already hold the
        /// role. DeptID is matched against BIZ_PSN_BASEINFO.OFDEP.
        /// </summary>
        string RoleID;
        string DeptID;

        /// <summary>
        /// The caller's grid receives one saved row per chosen person. The dialog only adds rows to
        /// it.
        /// </summary>
        GridControl ParaGrid;
        GridControl MainGrid;

        public frmUserSelect(string in_RoleID, string in_DeptID, GridControl in_Grid)
        {
            InitializeComponent();
            RoleID = in_RoleID;
            DeptID = in_DeptID;
            ParaGrid = in_Grid;
        }

        private void frmUserSelect_Load(object sender, EventArgs e)
        {
            try
            {
                // The picker grid is created here rather than in the designer and is loaded from a
                // fixed view. Until a filter button runs, it shows whatever that view loads.
                MainGrid = new GridControl();
                MainGrid.ViewID = "80c6eb91-ba67-4880-b79d-aec80e11f871";
                pnlGrid.Controls.Add(MainGrid);
                MainGrid.Dock = DockStyle.Fill;
                MainGrid.LoadView(MainGrid.ViewID);
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void btnDeptUser_Click(object sender, EventArgs e)
        {
            try
            {
                string sQuery;
                // This filter goes to the grid's SelectValue: people whose department equals
                // DeptID and whose code is not already a UserName under this role. Both values
                // pass through QuoteValue.
                sQuery = "BIZ_PSN_BASEINFO.OFDEP='" + SQL.QuoteValue(DeptID)
                    + "' and BIZ_PSN_BASEINFO.CODE not in (Select UserName from Sys_Users where UserRole='" + SQL.QuoteValue(RoleID)
                    + "') ";
                MainGrid.BindData(MainGrid.SelectValue(sQuery));
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void btnAllUser_Click(object sender, EventArgs e)
        {
            try
            {
                string sQuery;
                // Same as the department filter but without the OFDEP condition, so it lists every
                // person not yet assigned to the role.
                sQuery = "BIZ_PSN_BASEINFO.CODE not in (Select UserName from Sys_Users where UserRole='" + SQL.QuoteValue(RoleID)
                    + "') ";
                MainGrid.BindData(MainGrid.SelectValue(sQuery));
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                MainGrid.DialogSelect();
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {

                int[] iSelec;
                iSelec = MainGrid.Grid_View.GetSelectedRows();
                // With nothing selected, the user is told and the dialog stays open.
                if (iSelec == null || iSelec.Length < 1)
                {
                    MessageEx.InfoMsg("请至少选择一个用户");
                    return;
                }
                int iOd;
                DataRow r;
                string sUserName, sTrueName;
                foreach (int i in iSelec)
                {
                    iOd = i;
                    r = MainGrid.Grid_View.GetDataRow(iOd);
                    sUserName = r["Code"].ToString();
                    sTrueName = r["Name"].ToString();
                    DataRow rNew;

                    // The new row is filled while ParaGrid is in View state, and the state is
                    // switched to New just before SaveUpdate.
                    rNew = ParaGrid.New();
                    ParaGrid.NowEditState = Cyroto.Client.EditState.View;
                    rNew["UserRole"] = RoleID;
                    rNew["UserName"] = sUserName;
                    rNew["TrueName"] = sTrueName;

                    ParaGrid.NowEditState = Cyroto.Client.EditState.New;
                    ParaGrid.SaveUpdate();

                    string sSaveSql;
                    object obj;
                    // After the user row is saved, this command sets that user's Password column
                    // to the value returned by Encrypt.ComputePassword.
                    sSaveSql = "Update Sys_Users Set Password='"+Encrypt.ComputePassword("")
                        + "' where UserName='" + SQL.QuoteValue(sUserName)
                        + "' and UserRole='" + SQL.QuoteValue(RoleID)
                        + "' ";
                    obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sSaveSql });

                    // If a password update fails, the loop stops and the dialog stays open. Rows
                    // already saved for earlier people remain saved.
                    if ((int)obj != 1)
                    {
                        MessageEx.WaringMsg("保存密码错误");
                        return;
                    }
                }

                // Reached only when every selected person was saved and had the password updated.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }

    }
}

/*
 * Lists the work lists in BIZ_PRJ_WORKMANAG whose next report is due within their advance-notice
 * window, and lets the user compile a file for the selected list. On load, each returned row
 * becomes a list item with its project name looked up in BIZ_PRJ_REGISTER. Its Tag holds
 * "MNGCODE|OFPROJECT", which GetMNGCODE and GetPRJCode split apart again. Compiling opens a
 * DlgSave on BIZ_PRJ_FILES with preset values. After OK, the list's ALLFINISH is incremented and
 * the remaining-count column counts down, and the item is removed when the count reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client;
using Cyroto.Services;
using Cyroto.Client.BizUIS.Dialogs;


namespace FileManage
{
    public partial class FrmEdit : Form
    {
        public FrmEdit()
        {
            InitializeComponent();
        }

        private void FrmAudit_Load(object sender, EventArgs e)
        {
            // The next due date is FIRSTDATE + PERIOD * ALLFINISH, and a row is kept while that
            // date lies after now and no more than AHEADOF days away. With PERIOD 30, ALLFINISH 2
            // and AHEADOF 5, the due date is day 60, so the row shows from day 55 up to day 60.
            // Leave on day 57 is (57 + 5) / 30 - 2 = 2 - 2 = 0 under whole-number division.
            string commandStr = "select id,MNGCODE,OFPROJECT,LISTNUM,LISTNAME,FIRSTDATE," +
          "PERIOD,AHEADOF,LISTAMOUNT,ALLFINISH,(cast((getdate() - FirstDate) as int)" +
           " +AHEADOF)/PERIOD -ALLFINISH  as Leave from BIZ_PRJ_WORKMANAG " +
           " where 0<FIRSTDATE + PERIOD * ALLFINISH  - getdate() and FIRSTDATE + " +
            "PERIOD * ALLFINISH  - getdate() <= AHEADOF";

            DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", commandStr) as DataTable;
            // A failed or null query leaves the list empty.
            if (dt == null) return;

            foreach (DataRow row in dt.Rows)
            {
                // A computed Leave of 0 is shown as 1, so a due list counts at least one
                // outstanding copy and disappears after one compile.
                string listcout = int.Parse(row["Leave"].ToString()) == 0 ? "1" : row["Leave"].ToString();
                DataTable dttemp = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select PRJNAME from BIZ_PRJ_REGISTER where code = '" + row["OFPROJECT"].ToString().Replace("'", "''") + "'") as DataTable;
                // A project code with no BIZ_PRJ_REGISTER row is listed with an empty project name.
                string prjname = (dttemp != null && dttemp.Rows.Count > 0) ? (dttemp.Rows[0][0] as string ?? "") : "";

                ListViewItem item = new ListViewItem(prjname);
                item.SubItems.AddRange(new string[8] { row["LISTNUM"].ToString(), row["LISTNAME"].ToString(), 
                    row["FIRSTDATE"].ToString(),row["PERIOD"].ToString(), row["AHEADOF"].ToString(),
                    row["LISTAMOUNT"].ToString(), row["ALLFINISH"].ToString(), listcout });
                item.Tag = row["MNGCODE"].ToString() + "|" + row["OFPROJECT"].ToString();
                listView.Items.Add(item);
            }

        }

        private void btnAudit_Click(object sender, EventArgs e)
        {
            // Does nothing unless a row is selected.
            if (listView.SelectedItems.Count == 0) return;
            ListViewItem item = listView.SelectedItems[0];

            DlgSave dlg = new DlgSave();
            dlg.Text = "文件编制";
            dlg.TableName = "BIZ_PRJ_FILES";
            System.Collections.Specialized.StringCollection columns = new System.Collections.Specialized.StringCollection();
            columns.AddRange(new string[] 
            { "WORKLIST", "RELATEPRJ", "FILECODE", "FILENUM", "FILENAME", "RELATEFILE", 
                "ORGANIZEDEP", "ORGANIZER", "KEYWORD", "CONTENT", "OTHER", "SETDATE", "STATENOW" });
            dlg.DisplayColumns = columns;

            DataTable dt = new DataTable();
            dt.Columns.Add("ColName", typeof(string));
            dt.Columns.Add("DislayText", typeof(string));
            dt.Columns.Add("Value", typeof(string));

            DataRow row = dt.NewRow();
            // The display text and the stored value each come from a separate GetNextCode call.
            row.ItemArray = new string[] { "FILECODE", GetNextCode(""), GetNextCode("") };
            dt.Rows.Add(row);

            DataRow row1 = dt.NewRow();
            // WORKLIST displays the list name (sub-item 2) but stores the MNGCODE, and RELATEPRJ
            // below displays the project name but stores the project code.
            row1.ItemArray = new string[] { "WORKLIST", item.SubItems[2].Text,GetMNGCODE(item)};
            dt.Rows.Add(row1);

            DataRow row2 = dt.NewRow();
            row2.ItemArray = new string[] { "RELATEPRJ", item.Text,GetPRJCode(item)};
            dt.Rows.Add(row2);

            DataRow row3 = dt.NewRow();
            row3.ItemArray = new string[] { "STATENOW", "待审核","待审核"};
            dt.Rows.Add(row3);

            dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 7;
            // Only the standard button is shown, and it is keyed by the work list's MNGCODE.
            dlg.FileVisible = false;
            dlg.IsRunDialog = true;
            dlg.WorkList = GetMNGCODE(item);

            if (dlg.ShowDialogEx(dt) == DialogResult.OK)
            {
                // Sub-item 8 holds the remaining count written at load.
                int num = int.Parse(item.SubItems[8].Text);

                string sql = "update BIZ_PRJ_WORKMANAG set ALLFINISH = ALLFINISH +1 where MNGCODE='" + GetMNGCODE(item).Replace("'", "''") + "'";
                int changedRows = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
                // The displayed count drops only when the update changed a row, so the list stays
                // in step with the database.
                if (changedRows > 0)
                {
                    item.SubItems[8].Text = (--num).ToString();
                    if (num == 0)
                    {
                        listView.Items.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// The state flag returned through ref is discarded.
        /// </summary>
        private string GetNextCode(string Code)
        {
            bool state = false;
            return BizCommon.GetCodeColNextCode("BIZ_PRJ_FILES", "FILECODE", Code, ref state);

        }

        /// <summary>
        /// Relies on the Tag format set at load, in which the project code is the second part.
        /// </summary>
        private string GetPRJCode(ListViewItem item)
        {
           string tag = item.Tag as string;
           string[] tags = tag.Split('|');
           return tags[1];
        }
        private string GetMNGCODE(ListViewItem item)
        {
            string tag = item.Tag as string;
            string[] tags = tag.Split('|');
            return tags[0];
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

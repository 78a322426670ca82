/*
 * Lists the BIZ_PRJ_WORKMANAG records whose reports are overdue and lets the user record an
 * examination for one of them. On load, one query computes an overdue count for each record and a
 * second query looks up its project name. Each result becomes a ListViewItem whose sub-items hold
 * the visible columns and whose Tag is a TagWrapper carrying MNGCODE, OFPROJECT and FILESCORE. The
 * process button reads those sub-item positions and Tag fields back, shows a SaveDialog over
 * BIZ_PRJ_EXAMINE, and on OK increments LATENUM and lowers the displayed count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Services;
using Cyroto.Client.BizUIS.Dialogs;
using IS.VELVETO.WinUI.DataExpress;
using System.Collections.Specialized;
using FileManage;

namespace FileExaming
{
    public partial class FrmOutDate : Form
    {
        public FrmOutDate()
        {
            InitializeComponent();
        }

        private void btnAudit_Click(object sender, EventArgs e)
        {
            // MultiSelect is off in the designer, so index 0 is the only selected item.
            if (listView.SelectedItems.Count == 0) return;
            
            ListViewItem item = listView.SelectedItems[0];
            
            SaveDialog dlg = new SaveDialog();
            dlg.Text = "逾期未报";

            dlg.TableName = "BIZ_PRJ_EXAMINE";

            StringCollection columns = new StringCollection();
            columns.AddRange(new string[] { "WORKLIST", "LISTNUM",  "FILESCORE", "SCORECUT", "ISACCESS", "EXAMRESULT", "EXAMREASON", "EXAMDATE" });
            dlg.DisplayColumns = columns;

            // Each row gives the dialog, for one BIZ_PRJ_EXAMINE column, the text to show and the
            // value to store: WORKLIST shows the list name but stores the MNGCODE from the Tag,
            // FILESCORE uses the Tag's value1, and LISTNUM uses sub-item 1.
            DataTable datasource = new DataTable();
            datasource.Columns.Add("ColName", typeof( string));
            datasource.Columns.Add("DislayText", typeof(string));
            datasource.Columns.Add("Value", typeof(string));
            DataRow newRow = datasource.NewRow();
            newRow.ItemArray = new string[] { "WORKLIST", item.SubItems[2].Text, GetMNGCODE( item) };
            datasource.Rows.Add(newRow);

            newRow = datasource.NewRow();
            newRow.ItemArray = new string[] { "FILESCORE", GetFileCore(item), GetFileCore(item)};
            datasource.Rows.Add(newRow);

            newRow = datasource.NewRow();
            newRow.ItemArray = new string[] { "LISTNUM", item.SubItems[1].Text, item.SubItems[1].Text};
            datasource.Rows.Add(newRow);

            dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 6;
            dlg.IsRunDialog = true;
            StringCollection modifyColumns = new StringCollection();
            modifyColumns.AddRange( new string[]{"SCORECUT","SCORENOW","ISACCESS", "EXAMRESULT", "EXAMREASON","EXAMDATE" });

            if (dlg.ShowDialogEx(datasource) == DialogResult.OK)
            {
                // Sub-item 8 holds the overdue count written by FrmOutDate_Load; int.Parse throws
                // if it is not a whole number.
                int panxu = int.Parse(item.SubItems[8].Text);
                
                #region 执行逾期数加1
                string sql = "update BIZ_PRJ_WORKMANAG set LATENUM = LATENUM +1 where MNGCODE='" + (GetMNGCODE( item) ?? "").Replace("'", "''") + "'";
                int count = (int)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
                // The displayed count drops only when the service reports an updated row. A count
                // of 1 becomes 0 and the item is removed, just as the load query would no longer
                // return it.
                if (count > 0)
                {
                    item.SubItems[8].Text = --panxu + ""; //更新item数据显示

                    if (panxu == 0)  //如果合格，移除item
                    { 
                        listView.Items.Remove( item);
                    }
                }

                #endregion
            }
        }

        private string GetNextCode(string Code)
        {
            bool flag = false;
            return Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRJ_FILES", "FILECODE", Code, ref flag);
        }

        /// <summary>
        /// TagWrapper is a struct, so the is test checks the boxed Tag, and any other Tag gives
        /// null; GetMNGCODE and GetFileCore follow the same rule.
        /// </summary>
        private string GetPRJCode(ListViewItem  item)
        {
            if (item.Tag is TagWrapper)
            {
                return ((TagWrapper)item.Tag).OfProject;
            }
            return null;
        }

        private string GetMNGCODE(ListViewItem item)
        {
            if (item.Tag is TagWrapper)
            {
                return ((TagWrapper)item.Tag).WorkList;
            }
            return null;
        }

        private string GetFileCore(ListViewItem item)
        {
            if (item.Tag is TagWrapper)
            {
                return ((TagWrapper)item.Tag).value1;
            }
            return null;
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmOutDate_Load(object sender, EventArgs e)
        {
            // Leave counts the periods elapsed since FIRSTDATE, less finished (ALLFINISH) and
            // already-late (LATENUM) reports, and only a positive Leave is kept. Example:
            // FIRSTDATE 30 days ago, PERIOD 7, ALLFINISH 2, LATENUM 1 gives 30/7 = 4, then 4 - 2 -
            // 1 = 1. FIRSTDATE + 14 days is already past, so the record is listed.
            string sql = "select id,FILESCORE,MNGCODE,OFPROJECT,LISTNUM,LISTNAME,FIRSTDATE,PERIOD,AHEADOF,LISTAMOUNT,ALLFINISH,LATENUM,"
                         + "cast((getdate() - FirstDate) as int)/PERIOD -ALLFINISH-LATENUM  as Leave "
                         + "from BIZ_PRJ_WORKMANAG  "
                         + "where FIRSTDATE + PERIOD * ALLFINISH  - getdate() < 0 "
                         + "and cast((getdate() - FirstDate) as int)/PERIOD -ALLFINISH-LATENUM > 0";
            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            // The as cast gives null for any reply that is not a DataTable, leaving the list
            // empty.
            if (dt == null) return;
            foreach (DataRow row in dt.Rows)
            {
                string leave = (int.Parse(row["Leave"].ToString()) == 0) ? "1" : row["Leave"].ToString() ;

                DataTable r = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select PRJNAME from BIZ_PRJ_REGISTER where code = '" + row["OFPROJECT"].ToString().Replace("'", "''") + "'")
                as DataTable;
                // An OFPROJECT with no BIZ_PRJ_REGISTER row is listed with an empty project name.
                string prjname = (r != null && r.Rows.Count > 0) ? (r.Rows[0][0] as string ?? "") : "";
                ListViewItem item = new ListViewItem(prjname);
                // This order fixes the sub-item indices the process button uses: 0 project name, 1
                // LISTNUM, 2 LISTNAME, 8 the overdue count.
                item.SubItems.AddRange(new string[]{ row["LISTNUM"].ToString (),row["LISTNAME"].ToString (),row["FIRSTDATE"].ToString (),
                row["PERIOD"].ToString () ,row["AHEADOF"].ToString (),row["LISTAMOUNT"].ToString (),row["ALLFINISH"].ToString(),
                    leave});
                TagWrapper tag = new TagWrapper(row["MNGCODE"].ToString(), row["OFPROJECT"].ToString(), row["FILESCORE"].ToString(), null, null);
                item.Tag = tag;
                listView.Items.Add(item);
            }
        }
    }

    /// <summary>
    /// Value stored in each ListViewItem.Tag; FrmOutDate fills WorkList with MNGCODE and value1
    /// with FILESCORE.
    /// </summary>
    public struct TagWrapper
    {
        public string WorkList;
        public string OfProject;
        public string value1;
        public string value2;
        public string value3;

        public TagWrapper(string worklist, string ofproject, string v1, string v2, string v3)
        {
            WorkList = worklist;
            OfProject = ofproject;
            value1 = v1;
            value2 = v2;
            value3 = v3;
        }
    }
}

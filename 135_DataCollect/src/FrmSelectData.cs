/*
 * Lists the data records filled in on a form (the BIZ_CDR_PRJDATA rows whose cells in
 * BIZ_SYS_SHEETCELL belong to the template and sheet) so the user can tick those a summary
 * statistic runs over. OK raises selectChange with the ticked IDs joined by "|".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Services;

namespace DataCollect
{
    /// <summary>
    /// 选择统计数据记录
    /// </summary>
    public class FrmSelectData : Form
    {
        public event SelectedDataEventHandler selectChange;

        private CheckedListBox lst_Data = new CheckedListBox();
        private List<string> ids = new List<string>();
        private Button btn_Ok = new Button();
        private Button btn_Cancle = new Button();

        public FrmSelectData(string TmpID, string SheetID)
        {
            InitializeComponent();
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                "SELECT DISTINCT D.ID, D.DATANAME FROM BIZ_CDR_PRJDATA D, BIZ_SYS_SHEETCELL C"
                + " WHERE C.OFDATA = D.ID AND C.OFMODE = @p0 AND C.OFSHEET = @p1",
                new object[] { TmpID, SheetID }) as DataSet;
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    ids.Add(row["ID"].ToString());
                    lst_Data.Items.Add(row["DATANAME"].ToString());
                }
            }
        }

        private void InitializeComponent()
        {
            Panel bottom = new Panel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 36;
            btn_Ok.Text = "确定(&O)";
            btn_Ok.SetBounds(120, 6, 75, 23);
            btn_Ok.Click += new EventHandler(btn_Ok_Click);
            btn_Cancle.Text = "取消(&C)";
            btn_Cancle.DialogResult = DialogResult.Cancel;
            btn_Cancle.SetBounds(205, 6, 75, 23);
            bottom.Controls.AddRange(new Control[] { btn_Ok, btn_Cancle });
            lst_Data.CheckOnClick = true;
            lst_Data.Dock = DockStyle.Fill;
            this.Controls.Add(lst_Data);
            this.Controls.Add(bottom);
            this.CancelButton = btn_Cancle;
            this.ClientSize = new System.Drawing.Size(300, 360);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择统计数据";
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            List<string> selected = new List<string>();
            foreach (int i in lst_Data.CheckedIndices)
            {
                selected.Add(ids[i]);
            }
            if (selected.Count > 0 && selectChange != null)
            {
                selectChange(this, new SelectedDataEventArgs(string.Join("|", selected.ToArray())));
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}

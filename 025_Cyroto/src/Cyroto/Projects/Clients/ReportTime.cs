/*
 * The date dialog of the progress reports: the user picks the report date; ReturnValue is that
 * date. With CheckPerid (the default) the date must lie inside one of the plan periods
 * (BIZ_PRG_PLANMAIN STARTTM..ENDTM) of the contract PCTCODE of project PRJCODE, else the dialog
 * says so and stays open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Services;

namespace Cyroto.Projects.Clients
{
    /// <summary>
    /// 报表日期
    /// </summary>
    public class ReportTime : CyrotoForm
    {
        /// <summary>
        /// The picker holds the chosen value with its time of day; ReturnValue and the plan check
        /// both use only its Date part.
        /// </summary>
        private DateTimePicker Date_Report = new DateTimePicker();

        /// <summary>
        /// 是否检查日期在计划期内
        /// </summary>
        public bool CheckPerid = true;
        public string PRJCODE = "";
        public string PCTCODE = "";

        public ReportTime()
        {
            this.Text = "报表日期";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(260, 90);
            Label label = new Label();
            label.Text = "报表日期";
            label.SetBounds(12, 17, 60, 20);
            Date_Report.Format = DateTimePickerFormat.Short;
            Date_Report.SetBounds(80, 14, 168, 20);
            Button ok = new Button();
            ok.Text = "确定";
            ok.SetBounds(92, 55, 75, 25);
            // OK has no DialogResult of its own, so the dialog closes only when OK_Click sets one
            // after the check passes; Cancel closes at once with no check.
            ok.Click += new EventHandler(OK_Click);
            Button cancel = new Button();
            cancel.Text = "取消";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(173, 55, 75, 25);
            this.Controls.AddRange(new Control[] { label, Date_Report, ok, cancel });
            // With AcceptButton set, pressing Enter runs the same OK_Click check.
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        public override object ReturnValue
        {
            get { return Date_Report.Value.Date; }
            // The value must be a DateTime or the cast throws, and the picker throws when it lies
            // outside its MinDate..MaxDate.
            set { Date_Report.Value = (DateTime)value; }
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // When CheckPerid is false, the && stops here and no query is made.
            if (CheckPerid && !InPlanPeriod(Date_Report.Value.Date))
            {
                MessageBoxs.ShowWarningMessage("所选日期不在该合同的计划期内，请重新选择。");
                // Returning without setting DialogResult keeps the dialog open so the user can
                // pick again.
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 日期是否在合同某个计划的起止日期之间
        /// </summary>
        private bool InPlanPeriod(DateTime Day)
        {
            string sql = "select STARTTM,ENDTM FROM BIZ_PRG_PLANMAIN where OFPRJ = @p0 AND OFCONT = @p1";
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql, new object[] { PRJCODE, PCTCODE } }) as DataSet;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                DateTime start, end;
                // Both ends count, and only the date parts are compared, so an ENDTM with a time
                // of day still covers that whole day; a row whose STARTTM or ENDTM is null or
                // cannot be parsed is skipped.
                if (DateTime.TryParse(row["STARTTM"].ToString(), out start) && DateTime.TryParse(row["ENDTM"].ToString(), out end)
                    && start.Date <= Day && Day <= end.Date)
                {
                    // The first matching plan is enough, so overlapping plans do no harm.
                    return true;
                }
            }
            // A contract with no plan rows rejects every date while CheckPerid is true.
            return false;
        }
    }
}

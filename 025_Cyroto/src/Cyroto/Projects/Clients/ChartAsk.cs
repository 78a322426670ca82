/*
 * Fills the chart-type combo box from BIZ_CDR_PRJSHEET on Load, ordered by DISPORDER, and routes
 * OK and Cancel through before and after hooks, so a caller can veto closing or react once the
 * dialog has closed. Picking a chart type shows the start-date row only for one specific ID, and
 * moves the end-date row to fill the space. The download button opens a loader window for that
 * same table.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Interfaces;

namespace Cyroto.Projects.Clients
{
    public partial class ChartAsk : CyrotoForm
    {
        public ChartAsk()
        {
            InitializeComponent();
            this.Load += new EventHandler(ChartAsk_Load);
        }

        /// <summary>
        /// Binding on Load rather than in the constructor lets the virtual BidData run once
        /// construction has finished.
        /// </summary>
        private void ChartAsk_Load(object sender, EventArgs e)
        {
            BidData();
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        public virtual void BidData()
        {
            string sql = "select ID,MODE FROM BIZ_CDR_PRJSHEET ORDER BY DISPORDER";

            DataTable dt = DACClient.GetDataTable(sql);

            // The members are set before the source, so the selection change that binding raises
            // already sees the ID as the selected value.
            this.comboBox_ChartType.ValueMember = "ID";
            this.comboBox_ChartType.DisplayMember = "MODE";
            this.comboBox_ChartType.DataSource = dt;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // A handler that sets Handled here keeps the dialog open, and then the after-hook is
            // never raised.
            OkCancalArgs e1 = new OkCancalArgs();
            OnOKing(e1);
            if (e1.Handled) return;
            bool value = CheckOK();
            if (!value) return;

            this.DialogResult = DialogResult.OK;
            this.Close();

            // The after-hook gets a fresh args object and is raised only after Close, with
            // DialogResult already set.
            e1 = new OkCancalArgs();
            OnOKed(e1);
        }

        private bool CheckOK()
        {
            return true;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            OkCancalArgs e1 = new OkCancalArgs();
            OnCanceling(e1);
            if (e1.Handled) return;

            this.DialogResult = DialogResult.Cancel;
            this.Close();

            e1 = new OkCancalArgs();
            OnCanceled(e1);
        }

        private void comboBox_ChartType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For every ID except this one, the start row is hidden and the end row moves up into
            // its place.
            if (comboBox_ChartType.SelectedValue.ToString() != "48eefdcd-196a-481e-a6c2-0bc27a3830f9")
            {
                this.dateTimePicker_StartTime.Visible = false;
                this.label_start.Visible = false;
                this.dateTimePicker_EndTime.Top = this.dateTimePicker_StartTime.Top;
                this.label_end.Top = this.label_start.Top;
            }
            else
            {
                this.dateTimePicker_StartTime.Visible = true;
                this.label_start.Visible = true;
                // The end row goes 8 pixels below the start row: the start picker at Top 41 with
                // height 21 has Bottom 62, so the end picker lands at 70.
                this.dateTimePicker_EndTime.Top = this.dateTimePicker_StartTime.Bottom+8;
                this.label_end.Top = this.label_start.Bottom + 8;
            }
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        #region 图表资料下载
        private void button1_Click(object sender, EventArgs e)
        {
            AllDataDown();
        }
        private void AllDataDown()
        {
            System.Collections.Generic.Dictionary<string, Service.TableProperty> properts = new System.Collections.Generic.Dictionary<string, Service.TableProperty>();
            Service.TableProperty propert;

            propert = new Service.TableProperty();
            System.Collections.Generic.List<string> columns = new System.Collections.Generic.List<string>();
            columns.Add("EXPRESSION");
            // This condition asks for every row whose ID is not empty, and EXPRESSION is listed as
            // a long data column.
            propert.Condition = "ID<>''";
            propert.LongDataColumns = columns;
            // The dictionary is keyed by table name, so each table can be listed only once.
            properts.Add("BIZ_CDR_PRJSHEET", propert);


            Service.UpDownLoaderUI update = new Service.UpDownLoaderUI();
            update.DownLoad(properts, true);
            update.Show();
        }
        #endregion
    }
}

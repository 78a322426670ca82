/*
 * Converts the mined grid-column data of earlier versions ("转换挖掘数据"): rows still kept in
 * the BIZ_CDR_OUTVIEWDATA table are written, record by record, into the record's OUTVIEWDATA text
 * (BIZ_CDR_PRJDATA), merged with what that text already holds, and then deleted from the table,
 * which keeps the database small. The data manager opens it when a record still has such rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.Encoder;
using Cyroto.Projects.RailwayCell;

namespace Cyroto.Projects.RailWay.Dialog
{
    /// <summary>
    /// 转换挖掘数据
    /// </summary>
    public class ConverOutData : Form
    {
        private Label lblInfo = new Label();
        private ProgressBar bar = new ProgressBar();
        private Button btnConvert = new Button();

        public ConverOutData()
        {
            Text = "转换挖掘数据";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 110);
            lblInfo.Text = "把以前挖掘的数据从数据库转换到文件，提高数据库性能";
            lblInfo.SetBounds(12, 12, 336, 20);
            bar.SetBounds(12, 40, 336, 20);
            btnConvert.Text = "转换";
            btnConvert.SetBounds(192, 72, 75, 25);
            btnConvert.Click += new EventHandler(btnConvert_Click);
            Button btnClose = new Button();
            btnClose.Text = "关闭";
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.SetBounds(273, 72, 75, 25);
            Controls.AddRange(new Control[] { lblInfo, bar, btnConvert, btnClose });
            CancelButton = btnClose;
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            btnConvert.Enabled = false;
            int count = ConvertData();
            lblInfo.Text = "转换完成，共 " + count + " 条数据";
        }

        /// <summary>
        /// 逐条数据转换，返回转换的数据条数
        /// </summary>
        public int ConvertData()
        {
            DataTable ids = DACClient.GetDataTable("select distinct DATAID from BIZ_CDR_OUTVIEWDATA");
            bar.Maximum = ids.Rows.Count;
            bar.Value = 0;
            int count = 0;
            foreach (DataRow id in ids.Rows)
            {
                string dataId = id["DATAID"].ToString();
                bool have;
                DataSet ds = CellLoaderUtility.GetOutViewSet(dataId, out have);
                DataSet rows = DACClient.GetDataSet("select ID,COLNAME,COLVALUE,DATAID,OFMODE,OFSHEET,CELLROW,CELLCOLUMN,SCTS, SCUS,SCST,SCCT,SCAP from BIZ_CDR_OUTVIEWDATA where DATAID = '" + dataId.Replace("'", "''") + "'");
                ds.Merge(rows);
                if (DataUtility.SaveTextData("BIZ_CDR_PRJDATA", "ID", dataId, "OUTVIEWDATA", DataSetCoder.Serialize(ds), 10240) == 1
                    && DACClient.ExcuteCommand("delete from BIZ_CDR_OUTVIEWDATA where DATAID = '" + dataId.Replace("'", "''") + "'") >= 0)
                {
                    count++;
                }
                bar.Value++;
            }
            return count;
        }
    }
}

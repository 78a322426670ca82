/*
 * Opens a report editor for the report GUID given as the first start argument, then closes itself.
 * With null or empty arguments it only shows a warning and closes. The editor is shown
 * non-modally, so Start does not wait for it.
 */
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.ReportRunWithDB;

namespace CellCompute
{
    public class CellComputer : FormBase
    {
        public CellComputer()
        {
            this.GUID = "A678DD7D-C831-4786-9037-C680BBC993A5";
        }
        /// <summary>
        /// 业务运行入口
        /// </summary>
        /// <param name="args">
        ///     第1个参数为报表GUID。
        /// </param>
        public override void Start(object[] args)
        {
            string rptGUID ="";

            // Null and empty argument arrays get the same warning and close.
            if (args == null)
            {
                MessageBox.Show("该业务没有关联任何参数，无法运行。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;

            }
            if (args.Length == 0)
            {
                MessageBox.Show("该业务没有关联任何参数，无法运行。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;

            }
            rptGUID = args[0].ToString();


            this.Visible = false;

            frmReportEditWithDB dlg = new frmReportEditWithDB(rptGUID, 1);

            // Attached before Show, so the handler is in place whenever the editor closes.
            dlg.FormClosed += new FormClosedEventHandler(dlg_FormClosed);

            dlg.Show();

            this.Close();
        }


        void dlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Start has already called Close by the time the editor closes, so any exception
                // from this second call is discarded.
                this.Close();
            }
            catch { }
        }

    }
}

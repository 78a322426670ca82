/*
 * Maintenance window for one dictionary class, opened non-modally by frmDicBrowser. It lists the
 * SYS_DICTIONARY rows of the class in a grid; edits are written back when the window closes, and
 * the browser then reloads its cache.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client.DicDesigner
{
    public class frmDicDesigner : Form
    {
        private DataGridView grid = new DataGridView();
        private DataSet ds;

        public frmDicDesigner(string codeClass)
        {
            this.Text = "字典维护";
            this.Size = new System.Drawing.Size(640, 480);
            grid.Dock = DockStyle.Fill;
            this.Controls.Add(grid);
            ds = Cyroto.Client.DACClient.GetDataSet("select * from SYS_DICTIONARY");
            DataView dv = ds.Tables[0].DefaultView;
            dv.RowFilter = "CODECLASS = '" + (codeClass ?? "").Replace("'", "''") + "'";
            grid.DataSource = dv;
            this.FormClosing += delegate { grid.EndEdit(); Cyroto.Client.DACClient.Update(ds); };
        }
    }
}

/*
 * The attendance sheet (考勤表) window the personnel screens and FrmStartWork open as a dialog.
 * Nothing in this part reads or fills it: it is the empty window under that title.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ERPBOMS
{
    /// <summary>
    /// 考勤表
    /// </summary>
    public class FrmWork : Form
    {
        public FrmWork()
        {
            this.Text = "考勤表";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(640, 480);
        }
    }
}

/*
 * The cell-rights window of the form designer: hosts a CellAuthDesigner narrowed to the form's
 * tables.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 单元格权限
    /// </summary>
    public class CellAuthForm : Cyroto.Bases.CyrotoForm
    {
        public CellAuthDesigner AuthDesigner;

        public CellAuthForm(List<string> Tables)
        {
            AuthDesigner = new CellAuthDesigner(Tables);
            AuthDesigner.Dock = DockStyle.Fill;
            this.Controls.Add(AuthDesigner);
            this.ClientSize = new Size(640, 440);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "单元格权限";
        }
    }
}

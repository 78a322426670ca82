/*
 * Shows one card item in a property grid; edits go straight into the item, and OK only closes the
 * dialog.
 */
using System.Windows.Forms;
using Cyroto.Client.InputItems;

namespace Cyroto.Client.CardInputDesigner
{
    /// <summary>
    /// 编辑卡片项的编辑属性
    /// </summary>
    public class frmEditAuthor : Form
    {
        public frmEditAuthor(CardItem Item)
        {
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = Item;
            Button ok = new Button();
            ok.Text = "确定(O)";
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            // Added before the button, so the button claims the bottom edge first.
            Controls.Add(grid);
            Controls.Add(ok);
            AcceptButton = ok;
            Text = "编辑属性";
        }
    }
}

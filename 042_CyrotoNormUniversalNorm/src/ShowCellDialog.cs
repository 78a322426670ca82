/*
 * Shows a container's cell control full size so its cross formulas can be edited. InitControl moves
 * the control into the dialog (HereCell); the caller puts it back when the dialog closes. OK reads
 * the formulas of its sheets into Formulars.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Projects.RailwayCell;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 交叉公式
    /// </summary>
    public class ShowCellDialog : Cyroto.Bases.CyrotoForm
    {
        /// <summary>
        /// Stays null when InitControl got null, and the OK handler checks for that before reading
        /// any formulas.
        /// </summary>
        public CellControl HereCell;
        /// <summary>
        /// Set only when OK is clicked while a cell control is hosted, so it stays null after
        /// Cancel or when no control was given.
        /// </summary>
        public string Formulars;
        private Panel panel_Cell;
        private Button button_OK;
        private Button button_Cancel;

        public ShowCellDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding the control to panel_Cell takes it out of any container it had, because a
        /// WinForms control has one parent. Docking to fill lets it follow the panel, which is
        /// anchored on all sides.
        /// </summary>
        public void InitControl(CellControl Cell)
        {
            HereCell = Cell;
            if (Cell == null)
            {
                return;
            }
            Cell.Dock = DockStyle.Fill;
            panel_Cell.Controls.Add(Cell);
        }

        /// <summary>
        /// The client height follows the OK button: a default 23-pixel button at y 530 has Bottom
        /// 553, so the client area is 565 tall.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            panel_Cell = new Panel();
            panel_Cell.Location = new Point(0, 0);
            panel_Cell.Size = new Size(800, 520);
            panel_Cell.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            button_OK = new Button();
            button_OK.Text = "确定";
            button_OK.Location = new Point(638, 530);
            button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button_OK.Click += new EventHandler(button_OK_Click);
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(719, 530);
            button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Controls.Add(panel_Cell);
            this.Controls.Add(button_OK);
            this.Controls.Add(button_Cancel);

            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(800, button_OK.Bottom + 12);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "交叉公式";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// OK has no DialogResult of its own, so the formulas are read first; setting DialogResult
        /// afterwards closes the dialog.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            if (HereCell != null)
            {
                Formulars = CellLoaderUtility.GetFormular(HereCell.Cell.Sheets);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}

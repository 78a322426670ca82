/*
 * The formula designer of the report cell control: the formula of the active cell as text, with
 * the sheet's cell reference and the spread's functions to insert at the caret. It stays open
 * beside the sheet; the control puts the active cell's formula in Result as the selection moves,
 * and OK raises AfterOK so the control writes Result back into the active cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using FarPoint.Win.Spread;

namespace Cyroto.Client.ReportTools.JavaScript
{
    /// <summary>
    /// 公式与函数设计器
    /// </summary>
    public class FormularAndFunDesigner : Form
    {
        private static readonly string[] Functions = { "SUM", "AVERAGE", "COUNT", "MAX", "MIN", "ROUND", "ABS", "IF", "AND", "OR", "NOT", "LEFT", "RIGHT", "MID", "LEN", "TODAY" };

        private readonly SheetView Sheet;
        private readonly TextBox txtFormular = new TextBox();
        private readonly ListBox lstFunctions = new ListBox();

        public event AfterOKEventHandler AfterOK;

        public FormularAndFunDesigner(SheetView Sheet)
        {
            this.Sheet = Sheet;
            Button btnCell = new Button();
            Button btnOK = new Button();
            Button btnClose = new Button();
            this.txtFormular.Multiline = true;
            this.txtFormular.ScrollBars = ScrollBars.Vertical;
            this.txtFormular.Bounds = new Rectangle(8, 8, 260, 60);
            this.lstFunctions.Bounds = new Rectangle(8, 76, 260, 160);
            this.lstFunctions.Items.AddRange(Functions);
            this.lstFunctions.DoubleClick += delegate
            {
                if (lstFunctions.SelectedItem != null)
                    Insert(lstFunctions.SelectedItem + "()");
            };
            btnCell.Text = "当前单元格";
            btnCell.Bounds = new Rectangle(8, 244, 90, 23);
            btnCell.Click += new EventHandler(btnCell_Click);
            btnOK.Text = "确定";
            btnOK.Location = new Point(112, 244);
            btnOK.Click += delegate { if (AfterOK != null) AfterOK(this, new AfterOKEventArgs()); };
            btnClose.Text = "关闭";
            btnClose.Location = new Point(193, 244);
            btnClose.Click += delegate { this.Close(); };
            this.Controls.AddRange(new Control[] { this.txtFormular, this.lstFunctions, btnCell, btnOK, btnClose });
            this.ClientSize = new Size(276, 276);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "公式与函数";
        }

        /// <summary>
        /// 公式
        /// </summary>
        public string Result
        {
            get { return txtFormular.Text; }
            set { txtFormular.Text = value; }
        }

        /// <summary>
        /// 在光标处插入文本
        /// </summary>
        private void Insert(string Text)
        {
            txtFormular.SelectedText = Text;
            txtFormular.Focus();
        }

        /// <summary>
        /// 插入当前单元格的引用，如 B3
        /// </summary>
        private void btnCell_Click(object sender, EventArgs e)
        {
            Cell cell = Sheet.ActiveCell;
            Insert(cell.Column.Label + cell.Row.Label);
        }
    }
}

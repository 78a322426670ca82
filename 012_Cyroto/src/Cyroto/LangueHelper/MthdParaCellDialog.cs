/*
 * Shows a spreadsheet sheet in a dialog so the user can pick a cell, then reports the active
 * cell's address as its column label followed by its row label. The caller supplies the sheet
 * through CellSheet, which replaces the dialog's own placeholder sheet. OK and Cancel raise a
 * pre-event that can stop them by setting Handled; otherwise they close the form and raise a
 * post-event. ReturnValue is worked out each time it is read, not stored.
 */
namespace Cyroto.LangueHelper
{
    using FarPoint.Win.Spread;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Cyroto.Interfaces;

    public class MthdParaCellDialog : Form, ICustomerDialog
    {
        private IContainer components = null;
        private FpSpread fpSpread1;
        private SheetView fpSpread1_Sheet1;
        private Button button_Cancel;
        private Button button_OK;
        private GroupBox groupBox1;

        public event Cancel Canceled;

        public event Cancel Canceling;

        public event OK OKed;

        public event OK OKing;

        /// <summary>
        /// Any exception from the layout method is swallowed, leaving whatever controls were built
        /// before it.
        /// </summary>
        public MthdParaCellDialog()
        {
            try
            {
                this.InitializeComponent();
            }
            catch
            {
            }
        }

        private void OnOKed(Cyroto.Interfaces.OkCancalArgs args)
        {
            if (this.OKed != null)
            {
                this.OKed(args);
            }
        }

        private void OnCanceled(Cyroto.Interfaces.OkCancalArgs args)
        {
            if (this.Canceled != null)
            {
                this.Canceled(args);
            }
        }

        private void OnOKing(Cyroto.Interfaces.OkCancalArgs args)
        {
            if (this.OKing != null)
            {
                this.OKing(args);
            }
        }

        private void OnCanceling(Cyroto.Interfaces.OkCancalArgs args)
        {
            if (this.Canceling != null)
            {
                this.Canceling(args);
            }
        }

        /// <summary>
        /// Cancel does not touch ReturnValue, because that value always comes from the sheet's
        /// active cell.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            Cyroto.Interfaces.OkCancalArgs args = new Cyroto.Interfaces.OkCancalArgs();
            this.OnCanceling(args);
            if (!args.Handled)
            {
                base.DialogResult = DialogResult.Cancel;
                base.Close();
                args = new Cyroto.Interfaces.OkCancalArgs();
                this.OnCanceled(args);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            Cyroto.Interfaces.OkCancalArgs args = new Cyroto.Interfaces.OkCancalArgs();
            this.OnOKing(args);
            if (!args.Handled)
            {
                base.DialogResult = DialogResult.OK;
                base.Close();
                args = new Cyroto.Interfaces.OkCancalArgs();
                this.OnOKed(args);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a spread control that fills the group box and holds one placeholder sheet, which
        /// CellSheet later replaces.
        /// </summary>
        private void InitializeComponent()
        {
            TipAppearance appearance = new TipAppearance();
            this.button_Cancel = new Button();
            this.button_OK = new Button();
            this.groupBox1 = new GroupBox();
            this.fpSpread1 = new FpSpread();
            this.fpSpread1_Sheet1 = new SheetView();
            this.groupBox1.SuspendLayout();
            this.fpSpread1.BeginInit();
            this.fpSpread1_Sheet1.BeginInit();
            base.SuspendLayout();
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(0x179, 0x109);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(0x4b, 0x17);
            this.button_Cancel.TabIndex = 7;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            this.button_OK.Location = new Point(0x128, 0x109);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(0x4b, 0x17);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            this.groupBox1.Controls.Add(this.fpSpread1);
            this.groupBox1.Location = new Point(12, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(440, 0xfd);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.fpSpread1.About = "3.0.2003.2005";
            this.fpSpread1.AccessibleDescription = "";
            this.fpSpread1.Dock = DockStyle.Fill;
            this.fpSpread1.Location = new Point(3, 0x11);
            this.fpSpread1.Name = "fpSpread1";
            this.fpSpread1.Sheets.AddRange(new SheetView[] { this.fpSpread1_Sheet1 });
            this.fpSpread1.Size = new Size(0x1b2, 0xe9);
            this.fpSpread1.TabIndex = 0;
            appearance.BackColor = SystemColors.Info;
            appearance.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            appearance.ForeColor = SystemColors.InfoText;
            this.fpSpread1.TextTipAppearance = appearance;
            this.fpSpread1_Sheet1.Reset();
            this.fpSpread1_Sheet1.SheetName = "Sheet1";
            base.AcceptButton = this.button_OK;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.button_Cancel;
            this.button_Cancel.DialogResult = DialogResult.None;
            this.ClientSize = new Size(0x1d0, 0x126);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.button_Cancel);
            base.Controls.Add(this.button_OK);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ColumnsTreeDialog";
            this.Text = "对话框";
            base.Load += new EventHandler(this.TreeDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.fpSpread1.EndInit();
            this.fpSpread1_Sheet1.EndInit();
            base.ResumeLayout(false);
        }

        public void InitData()
        {
        }

        public void InitUI()
        {
        }

        private void TreeDialog_Load(object sender, EventArgs e)
        {
        }

        DialogResult ICustomerDialog.ShowDialog()
        {
            return this.ShowDialog();
        }

        /// <summary>
        /// The getter returns the active sheet, while the setter adds the given sheet before
        /// removing index 0, so the collection never goes empty: [Sheet1] becomes [Sheet1, value]
        /// and then [value]. Setting it a second time removes the sheet supplied the first time.
        /// </summary>
        public SheetView CellSheet
        {
            get
            {
                return this.fpSpread1.ActiveSheet;
            }
            set
            {
                this.fpSpread1.Sheets.Add(value);
                this.fpSpread1.Sheets.Remove(this.fpSpread1.Sheets[0]);
            }
        }

        DialogResult ICustomerDialog.DialogResult
        {
            get
            {
                return base.DialogResult;
            }
            set
            {
                base.DialogResult = value;
            }
        }

        /// <summary>
        /// Joins the active cell's column and row header labels, e.g. A and 3 give A3, and it does
        /// this even after a cancel; assigning a value has no effect.
        /// </summary>
        public object ReturnValue
        {
            get
            {
                return (this.CellSheet.ActiveCell.Column.Label + this.CellSheet.ActiveCell.Row.Label);
            }
            set
            {
            }
        }
    }
}

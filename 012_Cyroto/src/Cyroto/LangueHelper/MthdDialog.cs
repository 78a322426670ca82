/*
 * Shows one MthdItem editor for each PARAMETER node in the Parameter XML and, on OK, joins the
 * item values into call text of the form MthdName(arg1,arg2). The Load handler builds the items
 * and passes each one the dialog type and the cell sheet, so DialogType, CellSheet and Parameter
 * must be set before the form is shown. When an item gets focus, its parameter tip appears in the
 * tip label. OK and Cancel each raise a pre-event whose Handled flag can stop the action;
 * otherwise they set ReturnValue, close the form and raise a post-event.
 */
namespace Cyroto.LangueHelper
{
    using FarPoint.Win.Spread;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;
    using Cyroto.Client.NewBizUIS;
    using Cyroto.Common.ContextCache;
    using Cyroto.Common.Encoder;
    using Cyroto.Common.Split;
    using Cyroto.Interfaces;
    using FormularEditor;

    public class MthdDialog : Form, ICustomerDialog
    {
        /// <summary>
        /// Stored only here and handed to every MthdItem at load, so a sheet set after the form has
        /// loaded never reaches the items already built.
        /// </summary>
        private SheetView _CellSheet;
        private IContainer components = null;
        /// <summary>
        /// Defaults to COLUMNS, the mode in which the Load handler locks table-bound items and
        /// disables the first button of the others.
        /// </summary>
        private FormularDialogType _DialogType = FormularDialogType.COLUMNS;
        private string _MthdName = "";
        private string _Parameter = "";
        private Button button_Cancel;
        private Button button_OK;
        private Label label1;
        private Label label_MthdName;
        private Label label_ParaTip;
        public Label label_MthdTip;
        private Label label2;
        private GroupBox groupBox1;
        private Panel panel1;
        /// <summary>
        /// Null until OK stores the built call text or Cancel stores an empty string.
        /// </summary>
        protected object _ReturnValue;

        /// <summary>
        /// Canceling and OKing fire before the action and can stop it by setting Handled on their
        /// args; Canceled and OKed fire with fresh args after Close has been called.
        /// </summary>
        public event Cancel Canceled;

        public event Cancel Canceling;

        public event OK OKed;

        public event OK OKing;

        public MthdDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// MthdDesc only fills the name label, while Parameter is XML that stays unparsed until the
        /// Load handler runs.
        /// </summary>
        public MthdDialog(string MthdName, string MthdDesc, string Parameter)
        {
            this.InitializeComponent();
            this.MthdName = MthdName;
            this.Parameter = Parameter;
            this.MthdDesc = MthdDesc;
        }

        /// <summary>
        /// Raises OKed only when a handler is attached; the other three raisers follow the same
        /// pattern.
        /// </summary>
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

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            Cyroto.Interfaces.OkCancalArgs args = new Cyroto.Interfaces.OkCancalArgs();
            this.OnCanceling(args);
            if (!args.Handled)
            {
                // Clearing ReturnValue makes a caller that reads it after a cancel get an empty
                // string rather than text left from an earlier OK.
                this.ReturnValue = "";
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
                // Check returns true, so as written this never returns early.
                if (!this.Check())
                {
                    return;
                }
                string str = "";
                // Panel controls are visited in the order the Load handler added them, which is
                // parameter order; the cast assumes the panel holds only MthdItem controls.
                for (int i = 0; i < this.panel1.Controls.Count; i++)
                {
                    MthdItem item = (MthdItem) this.panel1.Controls[i];
                    string argument = "";
                    // Text and DateTime values get single quotes and all other values pass raw,
                    // e.g. Text abc becomes 'abc' and a number 5 stays 5.
                    if ((item.AbstractType == ColumnTypeCanViewEnum.Text.ToString()) || (item.AbstractType == ColumnTypeCanViewEnum.DateTime.ToString()))
                    {
                        argument = "'" + item.Value + "'";
                    }
                    else
                    {
                        argument = item.Value;
                    }
                    // A dot after the first character marks a possible table.column reference; a
                    // value with a leading or trailing dot such as .5 or 3. is skipped, and 3.5 is
                    // looked up as table 3, column 5, finds nothing and stays unchanged.
                    if (argument.TrimEnd('.').IndexOf('.') > 0)
                    {
                        char[] separator = new char[] { '.' };
                        string[] strArray = argument.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                        // The cache's second table is filtered on its tablename and colname
                        // columns.
                        DataTable table = Cache.TableDictionary.Tables[1];
                        // A quote that an earlier step may have added is stripped from the front
                        // of the table part and the end of the column part, so 'emp.salary' is
                        // looked up as EMP and SALARY.
                        string tableName = strArray[0].StartsWith("'") ? strArray[0].Substring(1).ToUpper().Trim() : strArray[0].ToUpper().Trim();
                        string columnName = strArray[1].EndsWith("'") ? strArray[1].Substring(0, strArray[1].Length - 1).ToUpper().Trim() : strArray[1].ToUpper().Trim();
                        // Doubling each single quote keeps the names valid as literals in the
                        // DataTable.Select expression.
                        string filterExpression = "tablename ='" + tableName.Replace("'", "''") + "' AND colname ='" + columnName.Replace("'", "''") + "'";
                        // Quotes are added only when the column exists and the value has no quote
                        // yet, so emp.salary becomes 'emp.salary' while an already quoted Text
                        // value is left as it is.
                        if ((table.Select(filterExpression).Length > 0) && (argument.IndexOf("'", 0) == -1))
                        {
                            argument = "'" + argument + "'";
                        }
                    }
                    str = str + argument + ",";
                }
                // Drops the trailing comma; with no items str stays empty and the result is
                // MthdName().
                if (str.Length > 0)
                {
                    str = str.Substring(0, str.Length - 1);
                }
                // Every single quote becomes a double quote, including apostrophes inside values,
                // so for SUM with items abc (Text) and 5, 'abc',5 becomes "abc",5 and the result
                // is SUM("abc",5).
                str = str.Replace("'", "\"");
                str = this.MthdName + "(" + str + ")";
                this.ReturnValue = str;
                base.DialogResult = DialogResult.OK;
                base.Close();
                args = new Cyroto.Interfaces.OkCancalArgs();
                this.OnOKed(args);
            }
        }

        public bool Check()
        {
            return true;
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
        /// Lays out the name label, a scrollable parameter panel inside a group box, the
        /// parameter-tip and help labels, and OK and Cancel; Enter and Esc map to OK and Cancel,
        /// and Load is wired to build the items.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label_MthdName = new Label();
            this.label2 = new Label();
            this.panel1 = new Panel();
            this.button_Cancel = new Button();
            this.button_OK = new Button();
            this.groupBox1 = new GroupBox();
            this.label_MthdTip = new Label();
            this.label_ParaTip = new Label();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.ForeColor = SystemColors.ControlDarkDark;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x4d, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "函数名称(&N):";
            this.label_MthdName.AutoSize = true;
            this.label_MthdName.Location = new Point(12, 30);
            this.label_MthdName.Name = "label_MthdName";
            this.label_MthdName.Size = new Size(0, 12);
            this.label_MthdName.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.ForeColor = SystemColors.ControlDarkDark;
            this.label2.Location = new Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x4d, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "参数列表(&L):";
            this.panel1.AutoScroll = true;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 0x11);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x24b, 0x74);
            this.panel1.TabIndex = 3;
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(0x214, 0x166);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(0x4b, 0x17);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            this.button_OK.Location = new Point(0x1c3, 0x166);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(0x4b, 0x17);
            this.button_OK.TabIndex = 4;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new Point(14, 0x4a);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x251, 0x88);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.label_MthdTip.BackColor = SystemColors.Control;
            this.label_MthdTip.BorderStyle = BorderStyle.FixedSingle;
            this.label_MthdTip.Location = new Point(12, 0xfe);
            this.label_MthdTip.Name = "label_MthdTip";
            this.label_MthdTip.Size = new Size(0x250, 0x65);
            this.label_MthdTip.TabIndex = 7;
            this.label_ParaTip.BackColor = SystemColors.Control;
            this.label_ParaTip.BorderStyle = BorderStyle.FixedSingle;
            this.label_ParaTip.ForeColor = Color.FromArgb(0, 0, 0x40);
            this.label_ParaTip.Location = new Point(12, 0xd5);
            this.label_ParaTip.Name = "label_ParaTip";
            this.label_ParaTip.Size = new Size(0x250, 0x1c);
            this.label_ParaTip.TabIndex = 8;
            base.AcceptButton = this.button_OK;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.button_Cancel;
            this.button_Cancel.DialogResult = DialogResult.None;
            this.ClientSize = new Size(0x26b, 0x189);
            base.Controls.Add(this.label_ParaTip);
            base.Controls.Add(this.label_MthdTip);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.button_Cancel);
            base.Controls.Add(this.button_OK);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label_MthdName);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "MthdDialog";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "函数";
            base.Load += new EventHandler(this.MthdDialog_Load);
            this.groupBox1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void InitData()
        {
        }

        public void InitUI()
        {
        }

        /// <summary>
        /// Shows the tip that the focused item supplies in its event args.
        /// </summary>
        private void item_ItemGetFocus(object sender, MthdItem.MethodEventArgs e)
        {
            this.label_ParaTip.Text = e.ParameterTip;
        }

        private void MthdDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            Cyroto.Interfaces.OkCancalArgs args = new Cyroto.Interfaces.OkCancalArgs();
            this.OnCanceling(args);
            if (!args.Handled)
            {
                this.ReturnValue = "";
                base.DialogResult = DialogResult.Cancel;
                base.Close();
                args = new Cyroto.Interfaces.OkCancalArgs();
                this.OnCanceled(args);
            }
        }

        /// <summary>
        /// Does nothing at design time, and leaves the panel empty when no node list comes back.
        /// </summary>
        private void MthdDialog_Load(object sender, EventArgs e)
        {
            if (!base.DesignMode)
            {
                XmlNodeList list = XmlCoder.GetNodeList(this.Parameter, "PARAMETER");
                if (list == null)
                {
                    return;
                }
                for (int i = 0; i < list.Count; i++)
                {
                    // Each node's OuterXml becomes the item's Parameter, after its focus handler,
                    // dialog type and cell sheet have been set.
                    string outerXml = list.Item(i).OuterXml;
                    MthdItem item = new MthdItem();
                    item.ItemGetFocus += new MthdItem.ItemGetFocusHandler(this.item_ItemGetFocus);
                    item.DialogType = this.DialogType;
                    item.CellSheet = this.CellSheet;
                    item.Parameter = outerXml;
                    // In COLUMNS mode an item with a table gets a read-only editor, and any other
                    // item has the editor's first button disabled.
                    if (this.DialogType == FormularDialogType.COLUMNS)
                    {
                        if (item.HaveTable)
                        {
                            item.buttonEdit1.Properties.ReadOnly = true;
                        }
                        else if ((this.DialogType == FormularDialogType.COLUMNS) && (item.buttonEdit1.Properties.Buttons.Count > 0))
                        {
                            item.buttonEdit1.Properties.Buttons[0].Enabled = false;
                        }
                    }
                    // Items stack downward from y = 8, e.g. with a height of 30 the third item (i
                    // = 2) sits at y = 68; the panel scrolls when the stack grows taller than the
                    // panel.
                    item.Location = new Point(8, (i * item.Height) + 8);
                    item.Width = this.panel1.Width - 40;
                    this.panel1.Controls.Add(item);
                }
            }
        }

        /// <summary>
        /// The explicit interface call forwards to the modal Form.ShowDialog.
        /// </summary>
        DialogResult ICustomerDialog.ShowDialog()
        {
            return this.ShowDialog();
        }

        public FormularDialogType DialogType
        {
            get
            {
                return this._DialogType;
            }
            set
            {
                this._DialogType = value;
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
        /// Backed by the name label's text, not by a field.
        /// </summary>
        public string MthdDesc
        {
            get
            {
                return this.label_MthdName.Text;
            }
            set
            {
                this.label_MthdName.Text = value;
            }
        }

        public string MthdName
        {
            get
            {
                return this._MthdName;
            }
            set
            {
                this._MthdName = value;
            }
        }

        public virtual object ReturnValue
        {
            get
            {
                return this._ReturnValue;
            }
            set
            {
                this._ReturnValue = value;
            }
        }

        public string Parameter
        {
            get
            {
                return this._Parameter;
            }
            set
            {
                this._Parameter = value;
            }
        }

        /// <summary>
        /// Backed by the help label, so setting it shows the text on the form.
        /// </summary>
        public string HelpInfo
        {
            get
            {
                return this.label_MthdTip.Text;
            }
            set
            {
                this.label_MthdTip.Text = value;
            }
        }

        public SheetView CellSheet
        {
            get
            {
                return _CellSheet;
            }
            set
            {
                _CellSheet = value;
            }
        }
    }
}

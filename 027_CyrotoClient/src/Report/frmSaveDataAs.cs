/*
 * Collects naming and classification details for a report sheet, then saves them as one new data
 * record plus, optionally, one row per sheet cell. The constructor fetches the next free code
 * before the form is shown. On save, the five required fields are checked in order, a record row
 * is built on an empty table from the service, and it is written in one Update call. The new
 * record's GUID is then used as the parent key for every cell row, so the cell writes must follow
 * a successful record write.
 */
namespace Cyroto.Client.Report
{
    using IS.VELVETO.WinUI.DataExpress.Editors;
    using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Cyroto.Client.BizUI;
    using Cyroto.Client.BizUI.CellDialogs.ElriRo;
    using Cyroto.Client.BizUI.CellDialogs.ZhanYB;
    using Cyroto.Client.BizUI.TreeListEdit;
    using Cyroto.Services;
    using FarPoint.Win.Spread;

    public class frmSaveDataAs : Form
    {
        private const string TreeTable = "BIZ_OTH_MODEDATATREE";
        private const string rptDataTable = "BIZ_OTH_MODEDATA";
        private const string rptRowColDataTable = "BIZ_OTH_MODECELL";
        private Button btnCancel;
        private Button btnSave;
        public BizCommonButtonEditor btEditCreateUnit;
        public BizCommonButtonEditor btEditFold;
        public BizCommonButtonEditor btEditModeType;
        public BizCommonButtonEditor btEditUseMode;
        private IContainer components = null;
        /// <summary>
        /// Opaque bytes from the caller, stored unchanged in the record's Expression column.
        /// </summary>
        private byte[] Expression;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private SheetView sheet;
        /// <summary>
        /// Only its Sum panel's visibility is read here; it decides whether cell contents are saved
        /// at all.
        /// </summary>
        private Cyroto.Client.BizUI.SheetTag shtTag;
        private string TypeID;
        private TextBox txtCode;
        private TextBox txtMemo;
        private TextBox txtName;

        /// <summary>
        /// Builds the controls only; no code is fetched and no sheet is attached.
        /// </summary>
        public frmSaveDataAs()
        {
            this.InitializeComponent();
        }

        public frmSaveDataAs(SheetView in_sheet, string in_TypeID, byte[] in_Exp, Cyroto.Client.BizUI.SheetTag in_shtTag)
        {
            this.components = null;
            this.InitializeComponent();
            this.sheet = in_sheet;
            this.TypeID = in_TypeID;
            this.Expression = in_Exp;
            this.shtTag = in_shtTag;
            string nextcode = "";
            bool ret = true;
            // A true ret is treated as failure: a message is shown and the form is closed.
            // Otherwise the fetched code fills the read-only code box.
            nextcode = BizCommon.GetCodeColNextCode("BIZ_OTH_MODEDATA", "Code", nextcode, ref ret);
            if (ret)
            {
                MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Load += delegate { this.Close(); };
            }
            else
            {
                this.txtCode.Text = nextcode;
            }
        }

        /// <summary>
        /// Doubles each single quote so text such as O'Neil stays inside one SQL string literal as
        /// O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Saves on the Save button; any exception, such as a failed cast of a service result, ends
        /// in a message box rather than propagating.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string name = this.txtName.Text;
                string strOFTree = Convert.ToString(this.btEditFold.Value);
                string modeType = Convert.ToString(this.btEditModeType.Value);
                string useModule = Convert.ToString(this.btEditUseMode.Value);
                string createUnit = Convert.ToString(this.btEditCreateUnit.Value);
                // Checks run in screen order, and only the first empty field is reported and
                // focused before returning without saving.
                if (string.IsNullOrEmpty(name))
                {
                    MessageBox.Show("请输入名称", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.txtName.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(strOFTree))
                {
                    MessageBox.Show("请选择数据表目录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.btEditFold.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(modeType))
                {
                    MessageBox.Show("请选择模板类别", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.btEditModeType.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(useModule))
                {
                    MessageBox.Show("请选择应用模块", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.btEditUseMode.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(createUnit))
                {
                    MessageBox.Show("请选择创建单位", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.btEditCreateUnit.Focus();
                    return;
                }
                // This GUID is the record's ID and is repeated in every cell row's OFData column,
                // linking cells to the record.
                string id = Guid.NewGuid().ToString();
                // The service returns an empty table with the record table's columns, so NewRow
                // gets the right schema.
                DataTable table = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", new object[] { "BIZ_OTH_MODEDATA" }) as DataTable;
                DataRow row = table.NewRow();
                row["OFTree"] = strOFTree;
                row["Code"] = this.txtCode.Text;
                row["DataName"] = name;
                row["ModeType"] = modeType;
                row["UseModule"] = useModule;
                row["OFDep"] = createUnit;
                row["NewDate"] = DateTime.Now.ToString();
                row["Other"] = this.txtMemo.Text;
                row["OFMode"] = this.TypeID;
                row["SCTS"] = DateTime.Now.ToString();
                row["ID"] = id;
                row["Expression"] = this.Expression;
                table.Rows.Add(row);
                // Update is expected to report exactly one affected row; any other count shows the
                // write error and leaves the dialog open.
                if (((int) Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { table })) == 1)
                {
                    int col;
                    int rowIndex;
                    if (this.shtTag.Sum.Visible)
                    {
                        // One step per cell: a 3-row, 4-column sheet gives a maximum of 12 and 12
                        // inserts, taken column by column.
                        base.Enabled = false;
                        clsProgress.MaxValue = this.sheet.ColumnCount * this.sheet.RowCount;
                        clsProgress.value = 0;
                        for (col = 0; col < this.sheet.ColumnCount; col++)
                        {
                            for (rowIndex = 0; rowIndex < this.sheet.RowCount; rowIndex++)
                            {
                                clsProgress.value++;
                                // Lets the form repaint and the progress display update during the
                                // long loop of service calls.
                                Application.DoEvents();
                                // Row and column are zero-based indexes; the cell's displayed Text
                                // is stored, not its value, and each cell row gets its own GUID.
                                string sqlString = "Insert Into BIZ_OTH_MODECELL (OFMode,OFData,CellRow,CellColumn,Content,ID,SCTS) Values ('" + SqlText(this.TypeID) + "','" + id + "','" + rowIndex.ToString() + "','" + col.ToString() + "','" + SqlText(this.sheet.Cells[rowIndex, col].Text) + "','" + Guid.NewGuid().ToString() + "','" + DateTime.Now.ToString() + "')";
                                if (((int) Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sqlString })) != 1)
                                {
                                    base.Enabled = true;
                                    Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "Delete From BIZ_OTH_MODECELL Where OFData='" + id + "'" });
                                    Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "Delete From BIZ_OTH_MODEDATA Where ID='" + id + "'" });
                                    MessageBox.Show("写行列数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    // Removes the record row and the cells written so far, then
                                    // returns without setting DialogResult, so the dialog stays open.
                                    return;
                                }
                            }
                        }
                        base.Enabled = true;
                    }
                    // Setting DialogResult closes a modally shown form and tells the caller the
                    // save succeeded; it is reached when the record write succeeds and either
                    // every cell insert succeeds or cells are not saved.
                    base.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("写数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception exception)
            {
                base.Enabled = true;
                MessageBox.Show(exception.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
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
        /// Each picker's TableNameAndColName ties it to a column of the record table. Cancel
        /// carries DialogResult.Cancel and is the form's CancelButton, so Esc or the button closes
        /// the dialog without saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ButtonEdit.ValueObject val2 = new ButtonEdit.ValueObject();
            ButtonEdit.ValueObject val3 = new ButtonEdit.ValueObject();
            ButtonEdit.ValueObject val4 = new ButtonEdit.ValueObject();
            ButtonEdit.ValueObject val5 = new ButtonEdit.ValueObject();
            this.label1 = new Label();
            this.txtCode = new TextBox();
            this.txtName = new TextBox();
            this.label2 = new Label();
            this.btEditFold = new BizCommonButtonEditor(this.components);
            this.label3 = new Label();
            this.label4 = new Label();
            this.btEditModeType = new BizCommonButtonEditor(this.components);
            this.label5 = new Label();
            this.btEditUseMode = new BizCommonButtonEditor(this.components);
            this.label6 = new Label();
            this.btEditCreateUnit = new BizCommonButtonEditor(this.components);
            this.txtMemo = new TextBox();
            this.label7 = new Label();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize) this.btEditFold.Properties).BeginInit();
            ((ISupportInitialize) this.btEditModeType.Properties).BeginInit();
            ((ISupportInitialize) this.btEditUseMode.Properties).BeginInit();
            ((ISupportInitialize) this.btEditCreateUnit.Properties).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x17, 0x11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x1d, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "编码";
            this.txtCode.Location = new Point(0x5e, 14);
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new Size(250, 0x15);
            this.txtCode.TabIndex = 1;
            this.txtName.Location = new Point(0x5e, 0x29);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(250, 0x15);
            this.txtName.TabIndex = 3;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x17, 0x2c);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1d, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "名称";
            this.btEditFold.ColRefExpression = "";
            this.btEditFold.DisplayText = "";
            val2.DisplayText = "";
            val2.EditValue = "";
            this.btEditFold.EditValue = val2;
            this.btEditFold.InitGuid = false;
            this.btEditFold.Location = new Point(0x5e, 0x44);
            this.btEditFold.Name = "btEditFold";
            this.btEditFold.NotInitButtons = false;
            this.btEditFold.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.btEditFold.Size = new Size(250, 0x13);
            this.btEditFold.TabIndex = 12;
            this.btEditFold.TableNameAndColName = "BIZ_OTH_MODEDATA|OFTREE";
            this.btEditFold.ToolTip = "请输入查询条件";
            this.btEditFold.UpLevelCode = "";
            this.btEditFold.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.btEditFold.Value = "";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x17, 0x49);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x41, 12);
            this.label3.TabIndex = 13;
            this.label3.Text = "数据表目录";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x17, 0x62);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x35, 12);
            this.label4.TabIndex = 15;
            this.label4.Text = "模板类别";
            this.btEditModeType.ColRefExpression = "";
            this.btEditModeType.DisplayText = "";
            val3.DisplayText = "";
            val3.EditValue = "";
            this.btEditModeType.EditValue = val3;
            this.btEditModeType.InitGuid = false;
            this.btEditModeType.Location = new Point(0x5e, 0x5d);
            this.btEditModeType.Name = "btEditModeType";
            this.btEditModeType.NotInitButtons = false;
            this.btEditModeType.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.btEditModeType.Size = new Size(250, 0x13);
            this.btEditModeType.TabIndex = 14;
            this.btEditModeType.TableNameAndColName = "BIZ_OTH_MODEDATA|MODETYPE";
            this.btEditModeType.ToolTip = "请输入查询条件";
            this.btEditModeType.UpLevelCode = "";
            this.btEditModeType.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.btEditModeType.Value = "";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0x17, 0x7b);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x35, 12);
            this.label5.TabIndex = 0x11;
            this.label5.Text = "应用模块";
            this.btEditUseMode.ColRefExpression = "";
            this.btEditUseMode.DisplayText = "";
            val4.DisplayText = "";
            val4.EditValue = "";
            this.btEditUseMode.EditValue = val4;
            this.btEditUseMode.InitGuid = false;
            this.btEditUseMode.Location = new Point(0x5e, 0x76);
            this.btEditUseMode.Name = "btEditUseMode";
            this.btEditUseMode.NotInitButtons = false;
            this.btEditUseMode.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.btEditUseMode.Size = new Size(250, 0x13);
            this.btEditUseMode.TabIndex = 0x10;
            this.btEditUseMode.TableNameAndColName = "BIZ_OTH_MODEDATA|USEMODULE";
            this.btEditUseMode.ToolTip = "请输入查询条件";
            this.btEditUseMode.UpLevelCode = "";
            this.btEditUseMode.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.btEditUseMode.Value = "";
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0x17, 0x94);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x35, 12);
            this.label6.TabIndex = 0x13;
            this.label6.Text = "创建单位";
            this.btEditCreateUnit.ColRefExpression = "";
            this.btEditCreateUnit.DisplayText = "";
            val5.DisplayText = "";
            val5.EditValue = "";
            this.btEditCreateUnit.EditValue = val5;
            this.btEditCreateUnit.InitGuid = false;
            this.btEditCreateUnit.Location = new Point(0x5e, 0x8f);
            this.btEditCreateUnit.Name = "btEditCreateUnit";
            this.btEditCreateUnit.NotInitButtons = false;
            this.btEditCreateUnit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.btEditCreateUnit.Size = new Size(250, 0x13);
            this.btEditCreateUnit.TabIndex = 0x12;
            this.btEditCreateUnit.TableNameAndColName = "BIZ_OTH_MODEDATA|OFDEP";
            this.btEditCreateUnit.ToolTip = "请输入查询条件";
            this.btEditCreateUnit.UpLevelCode = "";
            this.btEditCreateUnit.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.btEditCreateUnit.Value = "";
            this.txtMemo.Location = new Point(0x5e, 0xa8);
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new Size(250, 0x15);
            this.txtMemo.TabIndex = 0x15;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(0x17, 0xab);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x1d, 12);
            this.label7.TabIndex = 20;
            this.label7.Text = "备注";
            this.btnSave.Location = new Point(0xbb, 0xce);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(0x4b, 0x17);
            this.btnSave.TabIndex = 0x16;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0x10d, 0xce);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 0x17;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0x164, 0xea);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.txtMemo);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.btEditCreateUnit);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.btEditUseMode);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.btEditModeType);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.btEditFold);
            base.Controls.Add(this.txtName);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.txtCode);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSaveDataAs";
            this.Text = "保存报表数据";
            ((ISupportInitialize) this.btEditFold.Properties).EndInit();
            ((ISupportInitialize) this.btEditModeType.Properties).EndInit();
            ((ISupportInitialize) this.btEditUseMode.Properties).EndInit();
            ((ISupportInitialize) this.btEditCreateUnit.Properties).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}

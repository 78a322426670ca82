/*
 * The column dialog of the data-dictionary editor (TargetForm): the column's name, description,
 * type (the names of BizCommon.GetColTypes), length and decimals, its lookup expression (typed in
 * a ConsultForm, kept in DICT) and, for a 编码 column, its code scheme (the lengths of the levels,
 * e.g. "2,2,3", kept as the column's SYS_CODECOL row in DESIGN for the server to save). The two
 * buttons show 已设计 when something is set; only the one that fits the type is enabled.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.Target;
using Cyroto.Services;

namespace Cyroto.Client.BesidesTarget
{
    /// <summary>
    /// 指标（列）设计
    /// </summary>
    public class SonTargetForm : Form
    {
        /// <summary>
        /// These are public so the editor can preset the column's values before showing the dialog
        /// and read them back after OK.
        /// </summary>
        public TextBox txt_Code = new TextBox();
        public TextBox txt_Desc = new TextBox();
        public ComboBox cmb_Type = new ComboBox();
        public NumericUpDown nud_Length = new NumericUpDown();
        public NumericUpDown nud_Digit = new NumericUpDown();
        public Button bet_Consult = new Button();
        public Button bet_CodeProject = new Button();
        /// <summary>
        /// 列所在的表
        /// </summary>
        public string tablename = "";
        /// <summary>
        /// 参照表达式（本次设计的，没有设计为空）
        /// </summary>
        public string DICT = "";
        /// <summary>
        /// 编码方案（SYS_CODECOL 中该列的行），没有设计为空
        /// </summary>
        public DataTable DESIGN;

        public SonTargetForm()
        {
            this.Text = "指标";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(300, 265);
            // Length is capped at 8000 and decimals at 38. Both start at the NumericUpDown minimum
            // of 0.
            nud_Length.Maximum = 8000;
            nud_Digit.Maximum = 38;
            // Only column 1 of each type row, the type name, is kept. That is why the selection is
            // matched by text later.
            foreach (DataRow row in BizCommon.GetColTypes().Rows)
                cmb_Type.Items.Add(row[1].ToString());
            // Setting cmb_Type.Text from outside also runs this handler, so preset types enable
            // the right button.
            cmb_Type.TextChanged += cmb_Type_TextChanged;
            string[] captions = { "名称：", "描述：", "类型：", "长度：", "小数位：", "参照：", "编码方案：" };
            Control[] inputs = { txt_Code, txt_Desc, cmb_Type, nud_Length, nud_Digit, bet_Consult, bet_CodeProject };
            // Each caption and its input share a row 30 pixels below the one before. The input
            // sits at y = 8 + 30i and the label 3 pixels lower, e.g. the 编码方案 button (i = 6) at y
            // = 188, just above the OK row at 230.
            for (int i = 0; i < inputs.Length; i++)
            {
                Label label = new Label();
                label.Text = captions[i];
                label.SetBounds(8, 11 + i * 30, 70, 20);
                inputs[i].SetBounds(80, 8 + i * 30, 205, 22);
                this.Controls.Add(label);
                this.Controls.Add(inputs[i]);
            }
            bet_Consult.Click += bet_Consult_Click;
            bet_CodeProject.Click += bet_CodeProject_Click;

            Button btnOK = new Button();
            btnOK.Text = "确定";
            btnOK.SetBounds(130, 230, 75, 25);
            btnOK.Click += btnOK_Click;
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(212, 230, 75, 25);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        // the typed or set type selects its item; a 编码 column has a code scheme, others a lookup
        private void cmb_Type_TextChanged(object sender, EventArgs e)
        {
            // FindStringExact ignores case and returns -1 when no type matches, which clears the
            // selection. Setting SelectedIndex changes Text and re-enters this handler; on that
            // second pass the index already matches, so the recursion stops.
            int i = cmb_Type.FindStringExact(cmb_Type.Text);
            if (i != cmb_Type.SelectedIndex) cmb_Type.SelectedIndex = i;
            // After any type change exactly one of the two buttons is enabled: 编码 enables the code
            // scheme, and every other text, unmatched text included, enables the lookup.
            bet_CodeProject.Enabled = cmb_Type.Text == "编码";
            bet_Consult.Enabled = !bet_CodeProject.Enabled;
        }

        private void bet_Consult_Click(object sender, EventArgs e)
        {
            ConsultForm frm = new ConsultForm();
            // A lookup already designed in this dialog is reopened. Otherwise the column's stored
            // expression, looked up by table and trimmed name, seeds the editor.
            frm.CODE = DICT != "" ? DICT : Cyroto.Client.BizCommon.GetColRefExpression(tablename, txt_Code.Text.Trim());
            if (frm.ShowDialog() != DialogResult.OK) return;
            // Confirming an empty expression clears DICT and the caption, which means no lookup
            // design.
            DICT = frm.CODE;
            bet_Consult.Text = DICT == "" ? "" : "已设计";
        }

        private void bet_CodeProject_Click(object sender, EventArgs e)
        {
            string colname = txt_Code.Text.Trim();
            if (colname == "")
            {
                FrameManager.ShowWarning("请先输入名称！");
                return;
            }
            // Reads this column's existing SYS_CODECOL row, with @p0 and @p1 bound to the table
            // and the trimmed name.
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "select * from SYS_CODECOL where TABLENAME = @p0 and COLNAME = @p1", new object[] { tablename, colname } }) as DataSet;
            DataTable table = ds.Tables[0];
            TextDialog dlg = new TextDialog();
            dlg.Text = "各级编码长度（如 2,2,3）";
            // Shows the stored CODELEVEL for editing, or an empty string when the column has no
            // row yet.
            dlg.ReturnValue = table.Rows.Count > 0 ? table.Rows[0]["CODELEVEL"].ToString() : "";
            if (dlg.ShowDialog() != DialogResult.OK) return;
            // Empty pieces are dropped, so "2,,3" leaves 2 and 3. Each remaining piece must parse
            // as an integer of at least 1; otherwise nothing is stored.
            string[] levels = dlg.ReturnValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string level in levels)
            {
                int n;
                if (!int.TryParse(level.Trim(), out n) || n < 1)
                {
                    FrameManager.ShowWarning("各级编码长度须为正整数，以逗号分隔！");
                    return;
                }
            }
            // Empty input, or input of only commas, leaves DESIGN and the caption as they were.
            if (levels.Length == 0) return;
            // The existing row is updated in place, or a new one is added. Either way DESIGN
            // carries it as a modified or added row for the server to save.
            DataRow row;
            if (table.Rows.Count > 0)
                row = table.Rows[0];
            else
            {
                row = table.NewRow();
                row["ID"] = Guid.NewGuid().ToString();
                row["TABLENAME"] = tablename;
                row["COLNAME"] = colname;
                table.Rows.Add(row);
            }
            // For input "2,,3" this stores CODELEVEL "2,3" and TOTALLEVEL "2".
            row["CODELEVEL"] = string.Join(",", levels);
            row["TOTALLEVEL"] = levels.Length.ToString();
            // Every scheme designed here is written with ISEQUAL 0 and ISTEN 1.
            row["ISEQUAL"] = 0;
            row["ISTEN"] = 1;
            DESIGN = table;
            bet_CodeProject.Text = "已设计";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The type must be a list item, because typed text that matched nothing leaves
            // SelectedItem null. DICT and DESIGN are not checked, so both may stay unset.
            if (txt_Code.Text.Trim() == "" || cmb_Type.SelectedItem == null)
            {
                FrameManager.ShowWarning("请输入名称并选择类型！");
                return;
            }
            // Setting DialogResult closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}

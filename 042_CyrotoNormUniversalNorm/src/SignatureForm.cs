/*
 * Signs a field by a user: comboBox1 lists the users of the cached user table (table 35 of the table
 * dictionary) by TRUENAME, textBox1 takes the password. SelectedValue is the USERNAME of the user
 * named in comboBox1, for the caller's login check.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 用户签名
    /// </summary>
    public class SignatureForm : Cyroto.Bases.CyrotoForm
    {
        /// <summary>
        /// The combo box is editable by default, so a typed name works as well as a picked one;
        /// SelectedValue looks up its text.
        /// </summary>
        public ComboBox comboBox1;
        public TextBox textBox1;
        private Button button_OK;
        private Button button_Cancel;

        public SignatureForm()
        {
            InitializeComponent();
            // Only names are listed, in table order, and a name on several rows is listed once per
            // row.
            foreach (DataRow row in Cache.TableDictionary.Tables[35].Rows)
            {
                comboBox1.Items.Add(row["TRUENAME"].ToString());
            }
        }

        /// <summary>
        /// 所选用户的登录名
        /// </summary>
        public string SelectedValue
        {
            get
            {
                // Apostrophes are doubled so a name containing one stays inside the quoted filter
                // literal. With duplicate TRUENAME rows the first match wins, and no match gives
                // an empty string.
                DataRow[] rows = Cache.TableDictionary.Tables[35].Select("TRUENAME = '" + comboBox1.Text.Replace("'", "''") + "'");
                return rows.Length == 0 ? "" : rows[0]["USERNAME"].ToString();
            }
        }

        /// <summary>
        /// OK closes with no check here; the height is 76 + 23 + 12 = 111.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            Label label1 = new Label();
            label1.Text = "用户";
            label1.Location = new Point(12, 15);
            label1.Size = new Size(60, 20);
            comboBox1 = new ComboBox();
            comboBox1.Location = new Point(75, 12);
            comboBox1.Width = 200;
            Label label2 = new Label();
            label2.Text = "密码";
            label2.Location = new Point(12, 43);
            label2.Size = new Size(60, 20);
            textBox1 = new TextBox();
            textBox1.PasswordChar = '*';
            textBox1.Location = new Point(75, 40);
            textBox1.Width = 200;
            button_OK = new Button();
            button_OK.Text = "确定";
            button_OK.DialogResult = DialogResult.OK;
            button_OK.Location = new Point(119, 76);
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(200, 76);
            this.Controls.Add(label1);
            this.Controls.Add(comboBox1);
            this.Controls.Add(label2);
            this.Controls.Add(textBox1);
            this.Controls.Add(button_OK);
            this.Controls.Add(button_Cancel);

            this.AcceptButton = button_OK;
            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(287, button_OK.Bottom + 12);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "签名";
            this.ResumeLayout(false);
        }
    }
}

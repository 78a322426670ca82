/*
 * Asks for a new name and description when a copied column (or table) would clash. Both must be
 * filled in; given the target table's columns, the name must not be one of its COLNAME values.
 * After OK, sColname and sDesc hold the entries.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client.BesidesTarget
{
    /// <summary>
    /// 重命名
    /// </summary>
    public class UpdataName : Form
    {
        /// <summary>
        /// These are public so a caller can change the prompt and the name caption.
        /// </summary>
        public Label lb_Text;
        public Label lb_Colname;
        public TextBox txb_Colname;
        public TextBox txb_Desc;
        /// <summary>
        /// 新列名
        /// </summary>
        public string sColname = "";
        /// <summary>
        /// 新描述
        /// </summary>
        public string sDesc = "";
        /// <summary>
        /// Holds the target table's columns. It is null after the parameterless constructor, and
        /// then the new name is checked against nothing.
        /// </summary>
        private DataTable _TableColumns;

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public UpdataName()
        {
            this.lb_Text = new Label();
            this.lb_Colname = new Label();
            Label lb_Desc = new Label();
            this.txb_Colname = new TextBox();
            this.txb_Desc = new TextBox();
            Button btnOK = new Button();
            Button btnCancel = new Button();
            this.lb_Text.SetBounds(12, 12, 300, 20);
            // This prompt is also the message shown when either box is left empty.
            this.lb_Text.Text = "列名已存在，请输入新的列名及描述，均不能为空！";
            this.lb_Colname.SetBounds(12, 43, 60, 20);
            this.lb_Colname.Text = "列名";
            this.txb_Colname.SetBounds(76, 40, 236, 21);
            lb_Desc.SetBounds(12, 71, 60, 20);
            lb_Desc.Text = "描述";
            this.txb_Desc.SetBounds(76, 68, 236, 21);
            btnOK.SetBounds(156, 100, 75, 23);
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.SetBounds(237, 100, 75, 23);
            btnCancel.Text = "取消";
            // Cancel closes the dialog without touching sColname or sDesc.
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { this.lb_Text, this.lb_Colname, this.txb_Colname, lb_Desc, this.txb_Desc, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 135);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "重命名";
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="tablecolumns">目标表的列</param>
        public UpdataName(DataTable tablecolumns)
            : this()
        {
            // The constructor chains to the parameterless one first, so all controls exist before
            // the columns are stored.
            _TableColumns = tablecolumns;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = this.txb_Colname.Text.Trim();
            string desc = this.txb_Desc.Text.Trim();
            // Both entries are trimmed first, so text made only of spaces counts as empty.
            if (name == "" || desc == "")
            {
                MessageBox.Show(this.lb_Text.Text, "提示");
                return;
            }
            if (_TableColumns != null)
            {
                foreach (DataRow row in _TableColumns.Rows)
                {
                    // Names are compared ignoring case, so "Code" clashes with an existing "CODE".
                    // Every row needs a COLNAME column, and DBNull converts to an empty string.
                    if (string.Equals(Convert.ToString(row["COLNAME"]), name, StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBox.Show("列名已存在！", "提示");
                        return;
                    }
                }
            }
            // The outputs are set only after every check passes. Setting DialogResult then closes
            // the modal dialog.
            sColname = name;
            sDesc = desc;
            this.DialogResult = DialogResult.OK;
        }
    }
}

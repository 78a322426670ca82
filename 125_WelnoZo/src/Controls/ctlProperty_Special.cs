/*
 * Property panel of a specialty work (BIZ_RWY_SPECIAL): name, code and remarks.
 */
using WelnoZo.Controls.CommonCtlEx;

namespace WelnoZo.Controls
{
    /// <summary>
    /// 专业工程
    /// </summary>
    public class ctlProperty_Special : ctlBase_Property
    {
        public ctlProperty_Special()
        {
            // Rows are stacked in call order, so these three calls fix the row order. Only the
            // name row sets RefreshNodeText, and only the code row is read-only.
            AddText("专业工程名称", "Description", false).UserOperator.RefreshNodeText = true;
            AddText("编号", "Code", true);
            AddText("备注", "Memo", false);
            this.Name = "ctlProperty_Special";
            this.Size = new System.Drawing.Size(469, 80);
            this.TableName = "BIZ_RWY_SPECIAL";
        }

        private TextBoxEx AddText(string caption, string colName, bool readOnly)
        {
            // Each call adds one label and one edit, so Controls.Count / 2 is the number of rows
            // already added. For example, the third call sees 4 controls and puts its row at 11 +
            // 20 × 2 = 51. Any other control in the panel would shift this.
            int top = 11 + 20 * (Controls.Count / 2);
            System.Windows.Forms.TextBox label = new System.Windows.Forms.TextBox();
            label.BackColor = System.Drawing.SystemColors.Control;
            label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            label.ReadOnly = true;
            label.TabStop = false;
            label.Text = caption;
            label.SetBounds(12, top, 135, 21);
            TextBoxEx edit = new TextBoxEx();
            edit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            edit.ReadOnly = readOnly;
            // The label spans x 12 to 147 and the edit starts at 146. They overlap by one pixel,
            // so their single borders meet as one line.
            edit.SetBounds(146, top, 311, 21);
            edit.UserOperator.IDColName = "ID";
            edit.UserOperator.ModifyColName = colName;
            this.Controls.Add(label);
            this.Controls.Add(edit);
            return edit;
        }
    }
}

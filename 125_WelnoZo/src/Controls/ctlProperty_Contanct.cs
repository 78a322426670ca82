/*
 * Property panel of a contract section (BIZ_RWY_CONTANCT): name, code, the construction unit and
 * its responsible person, the supervising unit and its chief engineer, chainage and remarks. The
 * unit and person boxes open their pickers; the person picker is narrowed to the unit chosen
 * beside it, and the box keeps the picked row's ID in its column.
 */
using WelnoZo.Controls.CommonCtlEx;

namespace WelnoZo.Controls
{
    /// <summary>
    /// 合同段
    /// </summary>
    public class ctlProperty_Contanct : ctlBase_Property
    {
        public ctlProperty_Contanct()
        {
            TextBoxEx txtName = AddText("合同段名称", "Description", false);
            txtName.UserOperator.RefreshNodeText = true;
            AddText("编号", "Code", true);
            ButtonEdit_OnlyForPrj txtSG = AddPicker("施工单位", "SGDW", ButtonEdit_OnlyForPrj.ShowTypes.SG, "BIZ_RWY_SHIGONG", null);
            AddPicker("施工单位负责人", "SGDWFZR", ButtonEdit_OnlyForPrj.ShowTypes.SGR, "BIZ_RWY_SHIGONGREN", txtSG);
            ButtonEdit_OnlyForPrj txtJL = AddPicker("监理单位", "JLDW", ButtonEdit_OnlyForPrj.ShowTypes.JL, "BIZ_RWY_JIANLI", null);
            AddPicker("总监理工程师", "ZJLGCS", ButtonEdit_OnlyForPrj.ShowTypes.JLR, "BIZ_RWY_JIANLIREN", txtJL);
            AddText("里程桩号", "LCZH", false);
            AddText("备注", "Memo", false);
            this.Name = "ctlProperty_Contanct";
            this.Size = new System.Drawing.Size(469, 20 * Controls.Count / 2 + 20);
            this.TableName = "BIZ_RWY_CONTANCT";
        }

        /// <summary>
        /// 左边的标题框和右边的输入框,一行一个字段
        /// </summary>
        private T AddRow<T>(string caption, string colName, T edit) where T : System.Windows.Forms.TextBox, clsInterface
        {
            int top = 11 + 20 * (Controls.Count / 2);
            System.Windows.Forms.TextBox label = new System.Windows.Forms.TextBox();
            label.BackColor = System.Drawing.SystemColors.Control;
            label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            label.ReadOnly = true;
            label.TabStop = false;
            label.Text = caption;
            label.SetBounds(12, top, 135, 21);
            edit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            edit.SetBounds(146, top, 311, 21);
            edit.UserOperator.IDColName = "ID";
            edit.UserOperator.ModifyColName = colName;
            this.Controls.Add(label);
            this.Controls.Add(edit);
            return edit;
        }

        private TextBoxEx AddText(string caption, string colName, bool readOnly)
        {
            TextBoxEx edit = new TextBoxEx();
            edit.ReadOnly = readOnly;
            return AddRow(caption, colName, edit);
        }

        private ButtonEdit_OnlyForPrj AddPicker(string caption, string colName, ButtonEdit_OnlyForPrj.ShowTypes type, string table, ButtonEdit_OnlyForPrj unit)
        {
            ButtonEdit_OnlyForPrj edit = new ButtonEdit_OnlyForPrj();
            edit.ShowType = type;
            edit.RelationEdit = unit;
            edit.UserOperator.RelationTable = table;
            edit.UserOperator.RelationField = "ID";
            edit.UserOperator.RelationField_Description = "Description";
            return AddRow(caption, colName, edit);
        }
    }
}

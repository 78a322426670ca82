/*
 * The one dialog AuthStructDesigner uses to name a unit, department, position or role. Show(TypeFlag)
 * shows only the fields of that kind: units and departments share textBox_UnitName, positions have
 * textBox_PositonName and the leader/member choice, roles have textBox_RoleName and the role type
 * (filled from SYS_ROLETYPE). InitAuthUnit loads an existing object's values before editing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Services;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// 组织要素（单位、部门、岗位、角色）编辑对话框
    /// </summary>
    public class AuthUnitForm : Form
    {
        public TextBox textBox_UnitName = new TextBox();
        public TextBox textBox_PositonName = new TextBox();
        public TextBox textBox_RoleName = new TextBox();
        public RadioButton radioButton_Leader = new RadioButton();
        public RadioButton radioButton_Member = new RadioButton();
        /// <summary>
        /// 角色类型，项为 RoleType
        /// </summary>
        public ComboBox comboBox1 = new ComboBox();
        /// <summary>
        /// The three panels share the same bounds, 300 by 70 from the top-left corner, so they
        /// overlap. Show makes at most one of them visible.
        /// </summary>
        private Panel panelUnit = new Panel();
        private Panel panelPosition = new Panel();
        private Panel panelRole = new Panel();

        /// <summary>
        /// 编辑角色时读取的角色类型框，与新建时的 comboBox1 是同一个控件
        /// </summary>
        public ComboBox RoleTypeComboBox
        {
            get { return comboBox1; }
        }

        public AuthUnitForm()
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // The panels use the top 70 pixels. The buttons sit at y 80 and are 25 high, so they
            // end at 105, inside the 120-high client area.
            this.ClientSize = new Size(300, 120);

            AddRow(panelUnit, "名称：", textBox_UnitName, 0);
            AddRow(panelPosition, "岗位名称：", textBox_PositonName, 0);
            radioButton_Leader.Text = "领导岗位";
            radioButton_Leader.SetBounds(80, 36, 90, 20);
            radioButton_Member.Text = "普通岗位";
            radioButton_Member.SetBounds(180, 36, 90, 20);
            // Member starts checked, so a new position counts as non-leader unless the user picks
            // Leader. The two buttons share panelPosition, so checking one clears the other.
            radioButton_Member.Checked = true;
            panelPosition.Controls.Add(radioButton_Leader);
            panelPosition.Controls.Add(radioButton_Member);
            AddRow(panelRole, "角色名称：", textBox_RoleName, 0);
            // DropDownList blocks free typing, so the selection can only be one of the RoleType
            // items that LoadRoleTypes added.
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            // An offset of 34 puts this row below the name row: the label lands at 45 and the
            // combo at 42. At 20 high, the combo ends at 62, inside the 70-high panel.
            AddRow(panelRole, "角色类型：", comboBox1, 34);
            foreach (Panel p in new Panel[] { panelUnit, panelPosition, panelRole })
            {
                p.SetBounds(0, 0, 300, 70);
                this.Controls.Add(p);
            }

            Button btnOK = new Button();
            btnOK.Text = "确定";
            // Setting DialogResult makes either button close the modal dialog, and ShowDialog
            // returns that value. AcceptButton and CancelButton map Enter and Esc to the two
            // buttons.
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(130, 80, 75, 25);
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(212, 80, 75, 25);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private static void AddRow(Panel panel, string caption, Control input, int top)
        {
            Label label = new Label();
            label.Text = caption;
            // The label sits 3 pixels below its input so their text lines up. For example, top 0
            // gives the label y 11 and the input y 8.
            label.SetBounds(8, top + 11, 70, 20);
            input.SetBounds(80, top + 8, 205, 20);
            panel.Controls.Add(label);
            panel.Controls.Add(input);
        }

        /// <summary>
        /// 装入角色类型（SYS_ROLETYPE）
        /// </summary>
        private void LoadRoleTypes()
        {
            // The list is cleared first so a repeated load does not duplicate entries.
            comboBox1.Items.Clear();
            DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select ROLETYPE,DESCRIPTION from SYS_ROLETYPE order by ROLETYPE" }) as DataTable;
            // A null result leaves the list empty, so the role type cannot be chosen.
            if (dt == null) return;
            foreach (DataRow r in dt.Rows)
            {
                RoleType t = new RoleType();
                t.TypeID = r["ROLETYPE"].ToString();
                t.TypeName = r["DESCRIPTION"].ToString();
                comboBox1.Items.Add(t);
            }
        }

        /// <summary>
        /// 把已有要素的值装入对话框
        /// </summary>
        public void InitAuthUnit(string TypeFlag, AuthObject Auth)
        {
            // The flag is matched case-insensitively. Any flag outside the four kinds leaves every
            // field untouched.
            switch (TypeFlag.ToLower())
            {
                case "@unit":
                case "@dep":
                    textBox_UnitName.Text = Auth.Text;
                    break;
                case "@position":
                    textBox_PositonName.Text = Auth.Text;
                    Position pos = Auth as Position;
                    // A non-Position object leaves the radio buttons at their current state.
                    if (pos != null)
                    {
                        radioButton_Leader.Checked = pos.IsLeader;
                        radioButton_Member.Checked = !pos.IsLeader;
                    }
                    break;
                case "@role":
                    textBox_RoleName.Text = Auth.Text;
                    // Types are loaded before the match below, because the selection must come
                    // from the items in the list. That load also leaves Count above zero when
                    // there are types, so the later Show does not reload them and lose the
                    // selection.
                    LoadRoleTypes();
                    Role role = Auth as Role;
                    if (role != null && role.RoleType != null)
                    {
                        foreach (RoleType t in comboBox1.Items)
                        {
                            // Items are matched on TypeID rather than by reference. If nothing
                            // matches, no item is selected. If several items match, the last one
                            // wins.
                            if (t.TypeID == role.RoleType.TypeID) comboBox1.SelectedItem = t;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 按要素类型显示对应的输入项并以模式对话框打开
        /// </summary>
        public DialogResult Show(string TypeFlag)
        {
            string flag = TypeFlag.ToLower();
            // Units and departments share one panel. An unrecognised flag hides all three panels
            // and leaves only the buttons.
            panelUnit.Visible = flag == "@unit" || flag == "@dep";
            panelPosition.Visible = flag == "@position";
            panelRole.Visible = flag == "@role";
            if (flag == "@role" && comboBox1.Items.Count == 0) LoadRoleTypes();
            // The result is OK or Cancel from the buttons, and closing the window from its title
            // bar also gives Cancel.
            return this.ShowDialog();
        }
    }
}

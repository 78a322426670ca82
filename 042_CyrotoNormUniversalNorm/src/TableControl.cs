/*
 * Provides a panel for defining an indicator table: a two-part code, a description, notes, a view
 * type, and a choice between a new table and an existing one. On load it fills the existing-table
 * dropdown from SYS_NORM_TABLES. The radio buttons enable or disable that dropdown. Picking an
 * entry splits its code into the two name boxes and locks the second part, and clearing the pick
 * restores OriginalFirstTblName and OriginalSecondTblName. Check validates the entries and,
 * outside import mode on the new-table path, queries the database to reject a duplicate code or
 * description.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Cyroto.Client;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class TableControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// When true, Check skips both database uniqueness queries.
        /// </summary>
        private bool _ImportMode = false;
        public TableControl()
        {
            InitializeComponent();
            Load += new EventHandler(ColumnControl_Load);
        }

        private void ColumnControl_Load(object sender, EventArgs e)
        {
            // Skipped in the designer so that no database query runs at design time.
            if (!this.DesignMode)
            {
                LoadTables();
            }
            // Focus always lands on the second part of the code box, even in design mode.
            textBox_TableName.textBox_Second.Select();
        }

        private void LoadTables()
        {
            // All rows are loaded, in no defined order. The dropdown is filled only here, once per
            // load.
            string sSQL = "select ID,TABLENAME,DESCRIPTION FROM SYS_NORM_TABLES";
            System.Data.DataTable dt = DACClient.GetDataTable(sSQL);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string ID = dt.Rows[i]["ID"].ToString();
                string CODE = dt.Rows[i]["TABLENAME"].ToString();
                string TEXT = dt.Rows[i]["DESCRIPTION"].ToString();


                Selection sc = new Selection();
                sc.Text = TEXT;
                sc.ID = ID;
                sc.Code = CODE;

                this.buttonEdit_ExitTable.Properties.Items.Add(sc);
            }
        }

        public bool ImportMode
        {
            get { return _ImportMode; }
            set { _ImportMode = value; }
        }

        /// <summary>
        /// Collects every failure rather than stopping at the first one, and numbers each message.
        /// ErrMessage is always assigned, and the return value is false when any check failed.
        /// </summary>
        public bool Check(out string ErrMessage)
        {
            
            ErrMessage = "";
            bool ReturnValue = true;

            int iCountError = 0;

            // Only the second part of the code is required here. The first part is not checked.
            if (textBox_TableName.SecondValue =="")
            {
                iCountError++;
                ErrMessage = ErrMessage + iCountError.ToString() + ". 编码不得为空，如果您不确定用什么样的编码，就是用系统提供的默认编码 ";
                ReturnValue = false;
            }


            if (textBox_DESCRIPTION.Text =="")
            {
                iCountError++;
                // Only the first message lacks a leading line break. For example, with the code
                // filled in but the description empty, ErrMessage is "\r\n1. …".
                ErrMessage = ErrMessage + "\r\n" + iCountError.ToString() + ". 描述不得为空 ";
                ReturnValue = false;
            }

            // Both uniqueness queries run only when the existing-table dropdown's
            // Properties.Enabled is false and the panel is not in import mode. Any non-null scalar
            // result counts as a match.
            if (!ImportMode)
            {
                if (this.buttonEdit_ExitTable.Properties.Enabled==false)
                {
                    // Single quotes are doubled so that a value containing ' stays inside the SQL
                    // string literal.
                    string sSQL = "select ID FROM SYS_NORM_TABLES where TABLENAME = '" + (textBox_TableName.Text ?? "").Replace("'", "''") + "'";
                    object ow = DACClient.ExcuteScalar(sSQL);
                    if (ow != null)
                    {
                        iCountError++;
                        ErrMessage = ErrMessage + "\r\n" + iCountError.ToString() + ". 编码已经存在，必须重新设置 ";
                        ReturnValue = false;
                    }
                }
            }

            if (!ImportMode)
            {
                if (this.buttonEdit_ExitTable.Properties.Enabled == false)
                {
                    string sSQL = "select ID FROM SYS_NORM_TABLES where DESCRIPTION = '" + textBox_DESCRIPTION.Text.Replace("'", "''") + "'";
                    object ow = DACClient.ExcuteScalar(sSQL);
                    if (ow != null)
                    {
                        iCountError++;
                        ErrMessage = ErrMessage + "\r\n" + iCountError.ToString() + ". 您输入的描述值“" + textBox_DESCRIPTION.Text + "”已经存在于后台指标中，您需要重新输入或者请您使用现有指标 ";
                        ReturnValue = false;
                    }
                }
            }


            // When the dropdown is enabled, an entry must be selected; index -1 means nothing is
            // chosen.
            if (this.buttonEdit_ExitTable.Properties.Enabled)
            {
                if (this.buttonEdit_ExitTable.SelectedIndex == -1)
                {
                    iCountError++;
                    ErrMessage = ErrMessage + "\r\n" + iCountError.ToString() + ". 请您选择现有的指标集 ";
                    ReturnValue = false;
                }

            }

            if (this.comboBox_ViewType.SelectedIndex == -1 )
            {
                iCountError++;
                ErrMessage = ErrMessage + "\r\n" + iCountError.ToString() + ". 请您选择视图类型 ";
                ReturnValue = false;
            }


            return ReturnValue;
        }

        #region 控件产生的事件处理

        private void comboBox_DISPTYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clearing the selection to -1 raises SelectedIndexChanged whenever an entry was selected,
        /// which restores the original code parts.
        /// </summary>
        private void radioButton_NewTable_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.RadioButton rb = sender as System.Windows.Forms.RadioButton;
            if (rb.Checked )
            {
                this.buttonEdit_ExitTable.Enabled = false;
                this.buttonEdit_ExitTable.SelectedIndex = -1;
            }

        }

        private void radioButton_ExitTable_CheckedChanged(object sender, EventArgs e)
        {
            
            System.Windows.Forms.RadioButton rb = sender as System.Windows.Forms.RadioButton;
            if (rb.Checked)
            {
                this.buttonEdit_ExitTable.Enabled = true;
            }
        }

        private void comboBox_Position_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Plus)
            {
                TableNodeEdit edit = new TableNodeEdit();
                edit.ShowDialog();
            }
        }

        /// <summary>
        /// Index -1 puts back the code saved in OriginalFirstTblName and OriginalSecondTblName and
        /// makes the second part editable again.
        /// </summary>
        private void buttonEdit_ExitTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.buttonEdit_ExitTable.SelectedIndex == -1)
            {
                textBox_TableName.textBox_First.Text = this.OriginalFirstTblName;
                textBox_TableName.textBox_Second.Text = this.OriginalSecondTblName;

                textBox_TableName.SecondReadOnly = false;

            }
            else
            {
                if (this.buttonEdit_ExitTable.Properties.Enabled == true)
                {
                    Selection se = this.buttonEdit_ExitTable.SelectedItem as Selection;
                    string strCODE = se.Code;

                    // The first eight characters go to the first box and the rest to the second.
                    // For example, a ten-character code ABCDEFGHXY yields ABCDEFGH and XY.
                    string code_First = strCODE.Substring(0, 8);
                    string code_Second = strCODE.Substring(8, strCODE.Length - 8);

                    textBox_TableName.textBox_First.Text = code_First;
                    textBox_TableName.textBox_Second.Text = code_Second;

                    textBox_TableName.SecondReadOnly = true;
                }


            }
        }
        #endregion
    }
}

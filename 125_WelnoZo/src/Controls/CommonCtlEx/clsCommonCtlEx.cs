/*
 * The operator behind each extended input control (TextBoxEx, DateTimePickerEx, ComboBoxEx and the
 * button edits): it ties the control to one column (ModifyColName) of the record that RelationNode's
 * Selection names in TableName (keyed by IDColName). ShowValue reads the column into the control;
 * a change the user makes is written back by UpdateValue, after the UpdateMsg question if there is
 * one. A lookup column holds the picked Selection's ID or Code (RelationType); RelationTable,
 * RelationField and RelationField_Description turn the stored value back into a Selection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.Controls.CommonCtlEx
{
    /// <summary>
    /// 扩展控件的数据操作
    /// </summary>
    public class clsCommonCtlEx
    {
        /// <summary>
        /// 字段中保存的是选择项的ID还是编号
        /// </summary>
        public enum RelationTypes
        {
            /// <summary>
            /// The numeric values are 1 and 2; ID is the default (see _RelationType).
            /// </summary>
            ID = 1,
            Code = 2
        }

        /// <summary>
        /// Owner is null when the parameterless constructor is used; Bound is then false, so
        /// ShowValue and UpdateValue do nothing.
        /// </summary>
        private readonly clsInterface Owner;
        /// <summary>
        /// 正在显示数据库中的值,此时的变化不回写
        /// </summary>
        private bool Showing = false;

        public clsCommonCtlEx()
        {
        }

        public clsCommonCtlEx(clsInterface owner)
        {
            Owner = owner;
            // 用户的修改在各控件各自的时机回写
            if (owner is ComboBox)
                ((ComboBox)owner).SelectionChangeCommitted += new EventHandler(Owner_Changed);
            else if (owner is DateTimePicker)
                ((DateTimePicker)owner).ValueChanged += new EventHandler(Owner_Changed);
            else if (owner is TextBox)
            {
                // 只读的框只由程序(选择对话框)赋值,值一变就保存;可输入的框在离开时保存
                ((TextBox)owner).TextChanged += delegate (object sender, EventArgs e)
                {
                    if (((TextBox)owner).ReadOnly) Owner_Changed(sender, e);
                };
                ((TextBox)owner).Validated += delegate (object sender, EventArgs e)
                {
                    // Modified is set only by typing, not by code such as ShowValue, so a loaded
                    // value is not saved. Clearing it keeps a second Validated without new typing
                    // from writing again.
                    if (!((TextBox)owner).Modified) return;
                    ((TextBox)owner).Modified = false;
                    Owner_Changed(sender, e);
                };
            }
        }

        #region 属性
        /// <summary>
        /// 最近一次从数据库读出或写入的值
        /// </summary>
        public Selection ControlValue { get; set; }
        /// <summary>
        /// 主键字段名
        /// </summary>
        public string IDColName { get; set; }
        /// <summary>
        /// 对应的字段名
        /// </summary>
        public string ModifyColName { get; set; }
        /// <summary>
        /// 修改后是否同步节点文字
        /// </summary>
        public bool RefreshNodeText { get; set; }
        /// <summary>
        /// 关联表中与保存值对应的字段
        /// </summary>
        public string RelationField { get; set; }
        /// <summary>
        /// 关联表中的显示字段
        /// </summary>
        public string RelationField_Description { get; set; }
        /// <summary>
        /// 当前记录所在的树节点
        /// </summary>
        [Browsable(false)]
        public TreeNode RelationNode { get; set; }
        /// <summary>
        /// 关联表
        /// </summary>
        public string RelationTable { get; set; }
        private RelationTypes _RelationType = RelationTypes.ID;
        public RelationTypes RelationType
        {
            get { return _RelationType; }
            set { _RelationType = value; }
        }
        /// <summary>
        /// 对应的表名
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// 修改前的确认提示
        /// </summary>
        public string UpdateMsg { get; set; }
        #endregion

        /// <summary>
        /// 绑定了记录和字段才读写
        /// </summary>
        private bool Bound
        {
            get
            {
                // RelationTable and the relation fields are optional; only the record key, table
                // and column are required.
                return Owner != null && RelationNode != null && RelationNode.Tag is Selection
                    && !string.IsNullOrEmpty(TableName) && !string.IsNullOrEmpty(IDColName)
                    && !string.IsNullOrEmpty(ModifyColName);
            }
        }

        private string RecordCondition
        {
            // Builds for example "ID='12' " from the node's Selection ID passed through SQL.Quote;
            // UpdateValue and ExecSql use it as the where clause.
            get { return IDColName + "='" + SQL.Quote(((Selection)RelationNode.Tag).ID) + "' "; }
        }

        private void Owner_Changed(object sender, EventArgs e)
        {
            // Setting the control in ShowValue fires the same change events. Without this check,
            // every load would be written straight back.
            if (!Showing)
                UpdateValue();
        }

        /// <summary>
        /// 读出字段值显示到控件
        /// </summary>
        public void ShowValue()
        {
            if (!Bound) return;
            try
            {
                DataSet ds = SQL.GetDataSet("Select " + ModifyColName + " from " + TableName + " where " + RecordCondition);
                // Only the first column of the first row is used. If no row matches, the control
                // is left unchanged. Errors are shown as a warning and not rethrown.
                if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) return;
                ShowValue(GetSelection(Convert.ToString(ds.Tables[0].Rows[0][0])));
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void ShowValue(Selection value)
        {
            // Showing is reset in finally, so a setter that throws does not leave change saving
            // switched off.
            Showing = true;
            try
            {
                ControlValue = value;
                Owner.ValueEx = value;
            }
            finally
            {
                Showing = false;
            }
        }

        /// <summary>
        /// 字段中保存的值转成选择项:有关联表时从关联表取编号与名称
        /// </summary>
        private Selection GetSelection(string value)
        {
            Selection sel = new Selection();
            sel.ID = value;
            sel.Code = value;
            sel.Description = value;
            // With no RelationTable or an empty value, ID, Code and Description all hold the
            // stored text.
            if (string.IsNullOrEmpty(RelationTable) || string.IsNullOrEmpty(value)) return sel;

            // With RelationType Code, no RelationField and stored value "A01", the lookup is where
            // Code='A01'. ID and Code are replaced only if the related table has those columns;
            // Description only if RelationField_Description is set. No match keeps the raw text.
            string field = string.IsNullOrEmpty(RelationField) ? (RelationType == RelationTypes.Code ? "Code" : "ID") : RelationField;
            DataSet ds = SQL.GetDataSet("Select * from " + RelationTable + " where " + field + "='" + SQL.Quote(value) + "' ");
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) return sel;
            DataRow dr = ds.Tables[0].Rows[0];
            if (dr.Table.Columns.Contains("ID")) sel.ID = Convert.ToString(dr["ID"]);
            if (dr.Table.Columns.Contains("Code")) sel.Code = Convert.ToString(dr["Code"]);
            if (!string.IsNullOrEmpty(RelationField_Description))
                sel.Description = Convert.ToString(dr[RelationField_Description]);
            return sel;
        }

        /// <summary>
        /// 把控件的值写回字段
        /// </summary>
        public bool UpdateValue()
        {
            if (!Bound) return false;
            try
            {
                Selection value = Owner.ValueEx;
                // Only the stored key is compared: with RelationType ID, picking a row whose ID
                // equals the last shown ID writes nothing and returns true. When ControlValue is
                // null, any non-null key is written.
                string v = RelationType == RelationTypes.Code ? value.Code : value.ID;
                string old = ControlValue == null ? null : (RelationType == RelationTypes.Code ? ControlValue.Code : ControlValue.ID);
                if (v == old) return true;

                // The restore goes through ShowValue, so putting the old value back is not itself
                // saved.
                if (!string.IsNullOrEmpty(UpdateMsg) && MessageEx.AskMsg(UpdateMsg) != DialogResult.OK)
                {
                    // 放弃修改:恢复原来的值
                    ShowValue(ControlValue);
                    return false;
                }

                // A null key is written as SQL NULL rather than an empty string.
                string sql = "Update " + TableName + " Set " + ModifyColName + "="
                    + (v == null ? "NULL" : "'" + SQL.Quote(v) + "'") + " where " + RecordCondition;
                // If the write fails, ControlValue keeps the old value while the control shows the
                // new one, so the next change is compared against the old value.
                if (!SQL.ExecSql(sql, SQL.ExecType.Modify, TableName, RecordCondition))
                    return false;

                // ControlValue changes only after a successful write; that keeps the comparison
                // above and the restore on refusal correct.
                ControlValue = value;
                if (RefreshNodeText)
                {
                    // Both the node text and its Selection's Description change, so the tree and
                    // later reads of the tag agree.
                    RelationNode.Text = value.Description;
                    ((Selection)RelationNode.Tag).Description = value.Description;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions, including ones from the confirmation or the write, become a warning
                // and a false result.
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
        }
    }
}

/*
 * A check list of columns to show on a node. CheckSelected tells whether the choice is made: a column
 * is ticked, or none is offered (SetupWizard asks it before leaving its resource page and offers none).
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm.Controls
{
    /// <summary>
    /// 选择显示字段
    /// </summary>
    public class SelectColumnsCtrl : UserControl
    {
        private CheckedListBox checkedListBox_Columns;

        public SelectColumnsCtrl()
        {
            this.checkedListBox_Columns = new CheckedListBox();
            this.checkedListBox_Columns.Dock = DockStyle.Fill;
            this.checkedListBox_Columns.CheckOnClick = true;
            this.Controls.Add(this.checkedListBox_Columns);
        }

        /// <summary>
        /// 是否选择了字段
        /// </summary>
        public bool CheckSelected()
        {
            return checkedListBox_Columns.Items.Count == 0 || checkedListBox_Columns.CheckedItems.Count > 0;
        }
    }
}

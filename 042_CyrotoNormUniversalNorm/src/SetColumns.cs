/*
 * Chooses which columns of a grid view show: every column is listed with its caption, ticked when
 * visible, and OK shows the ticked ones and hides the rest.
 */
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 设置显示列
    /// </summary>
    public class SetColumns : NormDialog
    {
        private readonly GridView view;
        private CheckedListBox checkedListBox_Columns;

        public SetColumns(GridView View)
        {
            view = View;
            this.Text = "设置显示列";
            this.ClientSize = new System.Drawing.Size(360, 300);
            checkedListBox_Columns = AddRow("显示列", new CheckedListBox(), 230);
            checkedListBox_Columns.CheckOnClick = true;
            checkedListBox_Columns.DisplayMember = "Caption";
            foreach (GridColumn column in view.Columns)
            {
                checkedListBox_Columns.Items.Add(column, column.Visible);
            }
        }

        protected override bool CheckOK()
        {
            for (int i = 0; i < checkedListBox_Columns.Items.Count; i++)
            {
                ((GridColumn)checkedListBox_Columns.Items[i]).Visible = checkedListBox_Columns.GetItemChecked(i);
            }
            return true;
        }
    }
}

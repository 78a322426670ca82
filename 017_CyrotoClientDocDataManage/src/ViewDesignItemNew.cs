/*
 * Lets a view column pick its template cell: the template editor opens modally for the item's
 * mode, and its active position becomes the column's cell reference.
 */
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using DataManager;

namespace Cyroto.Client.Doc.DataManage
{
    public class ViewDesignItemNew : DataManager.ViewDesignItem
    {
        #region ViewDesignItem 成员

        public override void CellXY_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            TemplateEditor editor = new TemplateEditor();
            editor.OpenTemplate(this.ModeID);
            editor.SetDialogToolBar();
            editor.ShowDialog();

            this.SheetID = editor.CurrentSheetID;
            // Stored as row,column,sheet, the same form the designer rebuilds when it loads saved
            // cells.
            this.CellXY.Text = editor.Cell.CellActiveSheet.ActiveRowIndex.ToString() + ","
                + editor.Cell.CellActiveSheet.ActiveColumnIndex.ToString() + ","
                + this.SheetID;
            editor.Dispose();
        }

        #endregion
    }
}

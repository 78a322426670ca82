/*
 * Lets a view column pick its template cell: the template editor opens modally for the item's
 * mode, and on OK its active position becomes the column's cell reference.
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
            // Cancelling or closing the editor keeps the column's sheet and cell.
            if (editor.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                editor.Dispose();
                return;
            }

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

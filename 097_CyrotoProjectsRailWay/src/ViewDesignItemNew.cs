/*
 * Lets a designer row pick its template cell by opening the template designer as a modal dialog
 * for the row's ModeID, with its close, new and save tools turned off. On OK, the chosen sheet
 * becomes SheetID and CellXY gets the active position.
 */
#region Including Files
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress;


using Cyroto.Client.NewBizUIS;
using Cyroto.Common.Encoder;

using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Projects.RailwayCell;
#endregion

namespace Cyroto.Projects.RailWay
{
    public class ViewDesignItemNew : ViewDesignItem
    {
        public override void CellXY_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
        {
            TempateDesignControl dlg =new TempateDesignControl();	
			dlg.SetToolEnabled("@CLOSE",false,false);
			dlg.SetToolEnabled("@NEW",false,false);
			dlg.SetToolEnabled("@SAVE",false,false);
			dlg.SetToolEnabled("@SAVESHEET",false,false);
			dlg.OpenTemplate(ModeID);
			
			DialogResult dr=dlg.ShowDialog();
			
			if (dr != DialogResult.OK)
			{
				dlg.Dispose();
				return;
			}
			
			SheetID=dlg.ActiveSheetID;
            // For example, row 3 and column 5 on sheet S give "3,5,S", the same row,column,sheet
            // form the loader in ViewDesignerNew writes.
            CellXY.Text=((dlg.Cell.CellActiveSheet.ActiveRowIndex).ToString()+","+(dlg.Cell.CellActiveSheet.ActiveColumnIndex).ToString()+","+SheetID);
            dlg.Dispose();
        }

        public ViewDesignItemNew()
            : base()
        {

        }

    }
}

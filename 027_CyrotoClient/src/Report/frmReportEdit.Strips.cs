/*
 * The editor's menus and buttons on the panel's own strips: InitMenu and InitToolBar wire and fill
 * mnuFile … mnuHelp and the t* buttons, and these put them on MenuStrip_Main and ToolStrip_Main
 * when the panel first loads.
 */
using System.Windows.Forms;

namespace Cyroto.Client.Report
{
    public partial class frmReportEdit
    {
        protected override void LoadMenu()
        {
            MenuStrip_Main.Items.AddRange(new ToolStripItem[] { mnuFile, mnuEdit, mnuWindow, mnuHelp });
        }

        protected override void LoadTool()
        {
            ToolStrip_Main.Items.AddRange(new ToolStripItem[] { tSave, tSaveAs, tIsSue, new ToolStripSeparator(),
                tAction, tSuperAction, tFormula, tClearCellDefine, tClearSheetDefine, new ToolStripSeparator(),
                tSetGlobCondition, tDelGlobCondition, tSort, tSetCondition, tDelCondition });
        }
    }
}

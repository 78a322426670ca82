/*
 * Opens a form's sheet into the designer and runs a command tag: BeforeExcute first, so that the
 * host (InputDesigner) can handle it; an unhandled tag is done here by UseThisExcute, then
 * AfterExcute follows. The view items of the sheet menu switch the form between its row (CELL)
 * and list (GRID) views through the sheet's @VIEWTYPE tag.
 */
using FarPoint.Win.Spread;
using Cyroto.Client.BizUIS;
using Cyroto.Interfaces.Interfaces;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class InputDesinerBaseControl
    {
        /// <summary>
        /// 打开表单（SYS_NORM_INPUT 中的表样）
        /// </summary>
        public void OpenSheet(string ID)
        {
            NormUtility.OpenSheet(cell, ID);
        }

        /// <summary>
        /// 执行命令：先交宿主处理，未处理的由本控件执行
        /// </summary>
        public void CyrotoDo(string TypeFlag)
        {
            ExcuteActionArgs actionArgs = new ExcuteActionArgs();
            actionArgs.CurrentGuid = GUID;
            actionArgs.Sender = this;
            actionArgs.TypeFalg = TypeFlag;
            this.OnBeforeExcute(this, actionArgs);
            if (actionArgs.Handled) return;
            this.UseThisExcute(TypeFlag);
            actionArgs = new ExcuteActionArgs();
            actionArgs.CurrentGuid = GUID;
            actionArgs.Sender = this;
            actionArgs.TypeFalg = TypeFlag;
            this.OnAfterExcute(this, actionArgs);
        }

        /// <summary>
        /// 本控件自己执行宿主未处理的命令
        /// </summary>
        protected virtual void UseThisExcute(string TypeFlag)
        {
            SheetView sheet = cell.CellActiveSheet;
            if (sheet == null) return;
            if (TypeFlag == "@ROWVIEW")
                cellUtility.AddSheetTagItem(sheet, -1, -1, "@VIEWTYPE", ViewType.CELL.ToString());
            else if (TypeFlag == "@GRIDVIEW")
                cellUtility.AddSheetTagItem(sheet, -1, -1, "@VIEWTYPE", ViewType.GRID.ToString());
        }
    }
}

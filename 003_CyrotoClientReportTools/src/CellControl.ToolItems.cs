/*
 * The save button of the control's first tool strip, for screens that hide it or its strip
 * (t_Save), and the printing of every sheet of the control (PrintAll).
 */
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace Cyroto.Client.BizUI
{
    public partial class CellControl
    {
        /// <summary>
        /// 保存按钮
        /// </summary>
        public ToolStripItem t_Save
        {
            get { return toolStrip1.Items[0]; }
        }

        /// <summary>
        /// 打印所有表单
        /// </summary>
        public virtual void PrintAll()
        {
            foreach (SheetView sheet in Cell.Sheets)
            {
                sheet.PrintInfo.Preview = false;
                Cell.PrintSheet(sheet);
            }
        }
    }
}

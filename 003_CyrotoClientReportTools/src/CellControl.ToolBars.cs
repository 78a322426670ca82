/*
 * The two tool strips over the spreadsheet: the top one of sheet and file commands (save, clear,
 * new and delete sheet, open, Excel import), which the norm designers (042) also reach as
 * TabControl to hide it when they bring their own, and the middle one of row, column and formula
 * commands.
 */
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    public partial class CellControl
    {
        /// <summary>
        /// 表单与文件操作工具条
        /// </summary>
        public ToolStrip TabControl
        {
            get { return this.toolStrip1; }
        }

        /// <summary>
        /// 是否显示表单与文件操作工具条
        /// </summary>
        public bool ShowTopToolBar
        {
            get { return this.toolStrip1.Visible; }
            set { this.toolStrip1.Visible = value; }
        }

        /// <summary>
        /// 是否显示行列与公式工具条
        /// </summary>
        public bool ShowMiddleToolBar
        {
            get { return this.toolStrip2.Visible; }
            set { this.toolStrip2.Visible = value; }
        }
    }
}

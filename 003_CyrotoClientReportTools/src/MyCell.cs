/*
 * The spread inside CellControl: a tree grid that also reports each key it is given (KeyInputed),
 * with its context menu (Menu): new sheet, grid view, row and column submenus; screens add theirs.
 */
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    public class MyCell : Lesson3.TreeGrid
    {
        public delegate void KeyInput(Keys keyData);

        public event KeyInput KeyInputed;

        /// <summary>
        /// 表格右键菜单
        /// </summary>
        public CellMenu Menu = new CellMenu();

        public MyCell()
        {
            this.ContextMenuStrip = Menu;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (KeyInputed != null)
            {
                KeyInputed(keyData);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    public class CellMenu : ContextMenuStrip
    {
        public ToolStripMenuItem NewMenuSplitItem = new ToolStripMenuItem("新建表单");
        public ToolStripMenuItem GridView = new ToolStripMenuItem("GRID视图");
        public ToolStripMenuItem RowMenu = new ToolStripMenuItem("行");
        public ToolStripMenuItem ColumnMenu = new ToolStripMenuItem("列");

        public CellMenu()
        {
            this.Items.Add(NewMenuSplitItem);
            this.Items.Add(GridView);
            this.Items.Add(RowMenu);
            this.Items.Add(ColumnMenu);
        }

        /// <summary>
        /// 加入一个指标子菜单
        /// </summary>
        public ToolStripMenuItem LoadNormMenu(string Text)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Text);
            this.Items.Add(item);
            return item;
        }
    }
}

/*
 * Hosts the report designer's spreadsheet: a CellControl filling the control, whose sheet menu is
 * ContextMenuStrip_Main. ReLoadContextMenu rebuilds the report items of that menu: it first raises
 * BeforeLoadContextMenu with the menu as sender, and adds the default items (mark properties,
 * delete marks, cell condition, save-back setup) only when no handler set Handled. A click sends
 * the item's Tag through BeforeExcute, where ReportDesigner handles it, then AfterExcute.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Interfaces.Interfaces;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 报表设计表格
    /// </summary>
    public class RPTDesignerBaseControl : Cyroto.Bases.ControlBases.ControlBase
    {
        private readonly CellControl cell;
        private readonly List<ToolStripItem> reportItems = new List<ToolStripItem>();

        /// <summary>
        /// 加载右键菜单之前（Handled 为 true 时不加默认菜单）
        /// </summary>
        public event ToolItemsLoadHandler BeforeLoadContextMenu;

        public RPTDesignerBaseControl()
        {
            cell = new CellControl();
            cell.Dock = DockStyle.Fill;
            this.Controls.Add(cell);
            ReLoadContextMenu();
        }

        /// <summary>
        /// 设计中的表格
        /// </summary>
        public CellControl Cell
        {
            get { return cell; }
        }

        /// <summary>
        /// 表格右键菜单
        /// </summary>
        public ContextMenuStrip ContextMenuStrip_Main
        {
            get { return cell.Cell.Menu; }
        }

        /// <summary>
        /// 重新加载右键菜单
        /// </summary>
        public void ReLoadContextMenu()
        {
            foreach (ToolStripItem item in reportItems)
            {
                ContextMenuStrip_Main.Items.Remove(item);
            }
            reportItems.Clear();
            ContextMenuArgs args = new ContextMenuArgs();
            args.CurSheet = cell.CellActiveSheet;
            args.Owner = this;
            if (BeforeLoadContextMenu != null)
            {
                BeforeLoadContextMenu(ContextMenuStrip_Main, args);
            }
            if (args.Handled) return;
            reportItems.Add(new ToolStripSeparator());
            AddItem("指标设置和参照信息", "@MARKPROPERTY");
            AddItem("删除定义", "@DELALLMARK");
            AddItem("单元格条件", "@CELLCONDITION");
            AddItem("回写设置", "@SAVERPTSET");
            ContextMenuStrip_Main.Items.AddRange(reportItems.ToArray());
        }

        private void AddItem(string Text, string Tag)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Text);
            item.Tag = Tag;
            item.Click += new EventHandler(item_Click);
            reportItems.Add(item);
        }

        private void item_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            ExcuteActionArgs actionArgs = new ExcuteActionArgs();
            actionArgs.CurrentGuid = GUID;
            actionArgs.Sender = this;
            actionArgs.TypeFalg = item.Tag.ToString();
            this.OnBeforeExcute(this, actionArgs);
            if (actionArgs.Handled) return;
            actionArgs = new ExcuteActionArgs();
            actionArgs.CurrentGuid = GUID;
            actionArgs.Sender = this;
            actionArgs.TypeFalg = item.Tag.ToString();
            this.OnAfterExcute(this, actionArgs);
        }
    }
}

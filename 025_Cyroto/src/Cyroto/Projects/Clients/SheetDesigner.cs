/*
 * Uses the base spreadsheet design control with its main menu strip and toolbar hidden, and fills
 * its context menu with entries for setting and removing time, drop-down and chart cells. LoadUI
 * and LoadContextMenu are overrides, so the base class decides when each one runs. The menu items
 * built here have only text and a Tag string, and no click handlers are attached in this class.
 */
using System.Windows.Forms;

using Cyroto.Bases;

using Cyroto.Client.InputItems;
using Cyroto.Controls;
using Cyroto.Common.BizCommon;



using Cyroto.Projects.RailWay;
using FarPoint.Excel;
using System.Xml.Serialization;

namespace Cyroto.Projects.Clients
{
    public class SheetDesigner : SheetDesignControl
    {
        public SheetDesigner()
            : base()
        {
        }

        /// <summary>
        /// base.LoadUI runs first, so the two Visible = false settings are applied after anything
        /// the base sets on these strips.
        /// </summary>
        protected override void LoadUI()
        {
            base.LoadUI();
            this.MenuStrip_Main.Visible = false;
            this.ToolStrip_Main.Visible = false;
        }

        /// <summary>
        /// base.LoadContextMenu is not called, so this method adds none of the base's items. Three
        /// groups follow one pattern: a parent item with no Tag, then a set child and a delete
        /// child that differ only in text and Tag string.
        /// </summary>
        protected override void LoadContextMenu()
        {
            System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1.Text = "时间单元格";
            this.ContextMenuStrip_Main.Items.Add(toolStripMenuItem1);
            System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem11.Text = "设置时间单元格";
            toolStripMenuItem11.Tag = "@ADDSPECIALTIMEZONE";
            toolStripMenuItem1.DropDownItems.Add(toolStripMenuItem11);
            // Reassigning the variable after Add leaves the earlier item in DropDownItems, because
            // the collection holds its own reference to it.
            toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem11.Text = "删除时间单元格";
            toolStripMenuItem11.Tag = "@DELTIMEZONE";
            toolStripMenuItem1.DropDownItems.Add(toolStripMenuItem11);


            toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1.Text = "下拉单元格";
            this.ContextMenuStrip_Main.Items.Add(toolStripMenuItem1);
            toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem11.Text = "设置下拉单元格";
            toolStripMenuItem11.Tag = "@ADDSPECIALLISTZONE";
            toolStripMenuItem1.DropDownItems.Add(toolStripMenuItem11);
            toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem11.Text = "删除下拉单元格";
            toolStripMenuItem11.Tag = "@DELLISTZONE";
            toolStripMenuItem1.DropDownItems.Add(toolStripMenuItem11);

            toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1.Text = "图表单元格";
            this.ContextMenuStrip_Main.Items.Add(toolStripMenuItem1);
            toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem11.Text = "设置图表单元格";
            toolStripMenuItem11.Tag = "@ADDSPECIALCHARTZONE";
            toolStripMenuItem1.DropDownItems.Add(toolStripMenuItem11);
            toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem11.Text = "删除图表单元格";
            toolStripMenuItem11.Tag = "@DELSPECIALCHARTZONE";
            toolStripMenuItem1.DropDownItems.Add(toolStripMenuItem11);
            // The separator sets the delete-all item apart from the three groups. Unlike the group
            // parents, that top-level item carries its own Tag.
            this.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1.Text = "删除所有定义";
            toolStripMenuItem1.Tag = "@DELALLMARK";
            this.ContextMenuStrip_Main.Items.Add(toolStripMenuItem1);
        }
    }
}

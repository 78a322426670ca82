/*
 * Changes the text and icon of the add, add-sub and delete buttons of a data-entry layout: one row
 * per button of the main toolbar and of each sub-sheet toolbar. OK writes all rows, the images as
 * base64 PNG, into the ICONEDITINFO of the layout's SYS_NORM_INPUTRUN row in the structure
 * NormUtility.GetIconEditStruct gives (table MAIN, and SUB keyed by sheet ID).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Cyroto.Bases.ClassBases;
using Cyroto.Client.Controls.Tab;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.Encoder;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 界面图标文本设置
    /// </summary>
    public class IconEditSetDialog : NormDialog
    {
        private readonly string viewID;
        private readonly DataGridView grid = new DataGridView();
        private readonly List<ToolStripButton> buttons = new List<ToolStripButton>();
        private readonly List<string> sheetIDs = new List<string>();
        private readonly List<Image> images = new List<Image>();

        public IconEditSetDialog(List<ToolStripButton> MainButtons, Dictionary<FATabStripItem, List<ToolStripButton>> SubButtons, string ViewID)
        {
            viewID = ViewID;
            this.Text = "界面图标文本设置";
            this.ClientSize = new Size(480, 360);
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.RowTemplate.Height = 36;
            grid.Columns.Add("SHEET", "表单");
            grid.Columns.Add("TEXT", "文字");
            grid.Columns.Add(new DataGridViewImageColumn());
            grid.Columns[2].HeaderText = "图标（双击更换）";
            grid.Columns[0].ReadOnly = grid.Columns[2].ReadOnly = true;
            AddButtons("主表", null, MainButtons);
            foreach (KeyValuePair<FATabStripItem, List<ToolStripButton>> pair in SubButtons)
            {
                AddButtons(pair.Key.Title, NormUtility.GetSheetID(pair.Key.Tag as SheetView), pair.Value);
            }
            grid.CellDoubleClick += new DataGridViewCellEventHandler(grid_CellDoubleClick);
            panel_Body.Controls.Add(grid);
        }

        private void AddButtons(string Sheet, string SheetID, List<ToolStripButton> Buttons)
        {
            foreach (ToolStripButton btn in Buttons)
            {
                string tag = Convert.ToString(btn.Tag);
                if (tag != "@ADD" && tag != "@ADDSUB" && tag != "@DEL") continue;
                buttons.Add(btn);
                sheetIDs.Add(SheetID);
                images.Add(btn.Image);
                grid.Rows.Add(Sheet, btn.Text, btn.Image);
            }
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != 2) return;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "图片|*.png;*.bmp;*.jpg;*.gif;*.ico";
                if (dlg.ShowDialog() != DialogResult.OK) return;
                images[e.RowIndex] = Images.GetImage(dlg.FileName);
                grid.Rows[e.RowIndex].Cells[2].Value = images[e.RowIndex];
            }
        }

        protected override bool CheckOK()
        {
            this.Validate();
            DataSet editSet = NormUtility.GetIconEditStruct();
            for (int i = 0; i < buttons.Count; i++)
            {
                string text = Convert.ToString(grid.Rows[i].Cells[1].Value);
                string image = images[i] == null ? "" : Convert.ToBase64String(Images.SaveImage(images[i], ImageFormat.Png));
                if (sheetIDs[i] == null)
                    editSet.Tables["MAIN"].Rows.Add(image, text, buttons[i].Tag.ToString());
                else
                    editSet.Tables["SUB"].Rows.Add(sheetIDs[i], image, text, buttons[i].Tag.ToString());
            }
            byte[] data = System.Text.Encoding.UTF8.GetBytes(NormUtility.Serialize(editSet));
            if (DataUtility.SaveBinaryData("SYS_NORM_INPUTRUN", "ID", viewID, "ICONEDITINFO", data, 1024 * 10) != 1)
            {
                MessageBoxs.ShowWarningMessage("保存不成功！");
                return false;
            }
            return true;
        }
    }
}

/*
 * The sort settings of a report section: columns picked from the data-dictionary tree, each
 * ascending or descending, in order. Result is the list as an ORDER BY clause without the
 * keywords, for example "BIZ_PSN_BASEINFO.CODE,BIZ_PSN_BASEINFO.NAME Desc".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.Report
{
    /// <summary>
    /// 排序设置
    /// </summary>
    public class frmOrderBySet : Form
    {
        private readonly TreeView tvColumns = new TreeView();
        /// <summary>
        /// Holds one finished clause piece per sort column, in the order added, so Result only has
        /// to join them.
        /// </summary>
        private readonly ListBox lstOrder = new ListBox();

        public frmOrderBySet()
        {
            this.tvColumns.Bounds = new Rectangle(12, 12, 240, 300);
            this.lstOrder.Bounds = new Rectangle(340, 12, 240, 300);
            Button btnAsc = new Button();
            Button btnDesc = new Button();
            Button btnRemove = new Button();
            Button btnOK = new Button();
            Button btnCancel = new Button();
            btnAsc.Text = "升序 >";
            btnDesc.Text = "降序 >";
            btnRemove.Text = "< 移除";
            btnAsc.SetBounds(259, 100, 75, 23);
            btnDesc.SetBounds(259, 130, 75, 23);
            btnRemove.SetBounds(259, 160, 75, 23);
            // Ascending adds no suffix, because ascending is SQL's default order; descending
            // appends " Desc".
            btnAsc.Click += delegate { AddColumn(""); };
            btnDesc.Click += delegate { AddColumn(" Desc"); };
            btnRemove.Click += delegate
            {
                // With nothing selected, SelectedIndex is -1 and RemoveAt would throw, so the
                // click is ignored.
                if (lstOrder.SelectedIndex >= 0)
                    lstOrder.Items.RemoveAt(lstOrder.SelectedIndex);
            };
            btnOK.Text = "确定";
            // OK and Cancel close the dialog through DialogResult only; the caller reads Result
            // afterwards.
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(424, 320, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(505, 320, 75, 23);
            this.Controls.AddRange(new Control[] { this.tvColumns, btnAsc, btnDesc, btnRemove, this.lstOrder, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(592, 355);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "排序设置";
            // Fills the tree with the dictionary's tables and columns; AddColumn accepts only the
            // column nodes.
            new BizTrees().GetTableTypeTree(this.tvColumns);
        }

        /// <summary>
        /// 把树上选中的列加到排序列表
        /// </summary>
        private void AddColumn(string Direction)
        {
            // Table nodes and nodes without a Selection tag are ignored without a message.
            Selection sel = tvColumns.SelectedNode == null ? null : tvColumns.SelectedNode.Tag as Selection;
            if (sel == null || sel.TypeFlag != "@COLUMN")
                return;
            // Value3 "BIZ_PSN_BASEINFO", Value "NAME" and the descending suffix give
            // "BIZ_PSN_BASEINFO.NAME Desc". Adding the same column twice gives two entries.
            lstOrder.Items.Add(sel.Value3 + "." + sel.Value + Direction);
        }

        /// <summary>
        /// 排序条件
        /// </summary>
        public string Result
        {
            get
            {
                List<string> items = new List<string>();
                foreach (object item in lstOrder.Items)
                    items.Add(item.ToString());
                // An empty list gives an empty string; two entries give, for example, "A.X,B.Y
                // Desc".
                return string.Join(",", items.ToArray());
            }
        }
    }
}

/*
 * One row of the view designer: the display name, the column name behind it, whether the value
 * comes from a sheet cell or a column, its data type, and for a cell item the "row,column,sheet"
 * position. Entering the row raises ItemActived with the row's Name so the designer can make it
 * current. Subclasses pick the cell through CellXY_ButtonClick. ViewDesigner lists these rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;

namespace DataManager
{
    /// <summary>
    /// 视图设计项
    /// </summary>
    public class ViewDesignItem : UserControl
    {
        /// <summary>
        /// 设计项激活事件
        /// </summary>
        public delegate void ItemActivedHandler(string name);
        public event ItemActivedHandler ItemActived;

        /// <summary>
        /// 显示名称
        /// </summary>
        public TextBox ColName;
        /// <summary>
        /// 来源类型：0 单元格，1 字段
        /// </summary>
        public ComboBox ColType;
        /// <summary>
        /// 数据类型：0 字符，1 日期，2 数值
        /// </summary>
        public ComboBox ColDataType;
        /// <summary>
        /// 单元格位置（行,列,表单）
        /// </summary>
        public ButtonEdit CellXY;

        /// <summary>
        /// 模板ID
        /// </summary>
        public string ModeID = "";
        /// <summary>
        /// 表单ID
        /// </summary>
        public string SheetID = "";
        /// <summary>
        /// 列名
        /// </summary>
        public string ColumnName = "";

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public ViewDesignItem()
        {
            this.ColName = new TextBox();
            this.ColType = new ComboBox();
            this.ColDataType = new ComboBox();
            this.CellXY = new ButtonEdit();
            this.ColName.SetBounds(0, 2, 120, 21);
            this.ColType.SetBounds(126, 2, 70, 21);
            this.ColType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ColType.Items.AddRange(new object[] { "单元格", "字段" });
            this.ColType.SelectedIndex = 0;
            this.ColDataType.SetBounds(202, 2, 70, 21);
            this.ColDataType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ColDataType.Items.AddRange(new object[] { "字符", "日期", "数值" });
            this.ColDataType.SelectedIndex = 0;
            this.CellXY.SetBounds(278, 2, 140, 21);
            this.CellXY.Properties.Buttons.Add(new EditorButton());
            this.CellXY.ButtonClick += new ButtonPressedEventHandler(CellXY_ButtonClick);
            this.Controls.AddRange(new Control[] { this.ColName, this.ColType, this.ColDataType, this.CellXY });
            this.Size = new Size(424, 26);
            this.Enter += new EventHandler(ViewDesignItem_Enter);
        }

        private void ViewDesignItem_Enter(object sender, EventArgs e)
        {
            if (ItemActived != null)
                ItemActived(this.Name);
        }

        /// <summary>
        /// 选择单元格；基类按输入的位置取值
        /// </summary>
        public virtual void CellXY_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }
    }
}

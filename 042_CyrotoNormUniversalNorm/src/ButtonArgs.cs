/*
 * Event data for button actions: sheet, owner, sender, cell, dialog result and Button, all public
 * fields left null or default until the raiser sets them, plus two click delegates.
 */
using System;
using FarPoint.Win.Spread;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 按钮传入参数
    /// </summary>
    public class ButtonArgs:EventArgs
    {
        /// <summary>
        /// 表格指针
        /// </summary>
        public SheetView CurSheet;
        /// <summary>
        /// 事件触发对象
        /// </summary>
        public Object Owner;
        /// <summary>
        /// 事件触发的对象
        /// </summary>
        public Object Sender;
        /// <summary>
        /// 单元格
        /// </summary>
        public Cell CurCell;
        /// <summary>
        /// 对话框窗口
        /// </summary>
        public DialogResult DialogResult;
        /// <summary>
        /// 按扭
        /// </summary>
        public Button Button;
        public string TypeFlag;
        public Control Ctl;
        public SubToolBar Container;
        public SheetView BindSheet;
        public object CellValue;
        public string REFFormular;
        public string REFType;
        public string TableName;
        public string ColName;
        public string DispType;
        public bool Handled;
    }

    /// <summary>
    /// This delegate passes the Button itself as sender, while ButtonClickHandler takes a plain
    /// object with SubToolBarArgs.
    /// </summary>
    public delegate void NormButtonClickHandler(Button b, ButtonArgs e);

    /// <summary>
    /// 工具栏按钮点击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ButtonClickHandler(object sender, SubToolBarArgs e);
}

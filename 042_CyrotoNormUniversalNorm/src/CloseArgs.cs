using System;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 调用对话框关闭时参数
    /// </summary>
    public class ShowDialogArgs:EventArgs
    {
        /// <summary>
        /// 来源表
        /// </summary>
        public string TableName;
        /// <summary>
        /// 主键
        /// </summary>
        public object PrimaryKey;
        /// <summary>
        /// 结果
        /// </summary>
        public System.Windows.Forms.DialogResult DialogResult;
        /// <summary>
        /// 行索引
        /// </summary>
        public int Index;
        public System.Windows.Forms.Form Dialog;
        public bool Handled;
    }
    /// <summary>
    /// 子窗口结束事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ShowDialogHandler(object sender, ShowDialogArgs e);
}

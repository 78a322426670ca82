using System;

namespace Cyroto.Norm.UniversalNorm.Controls
{
    /// <summary>
    /// 保存文件对话框关闭事件
    /// </summary>
    public delegate void SaveFileDiaHander(System.Object sender, System.EventArgs e);
}

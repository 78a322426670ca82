/*
 * The event an input picker (such as a dictionary picker) raises when the user has chosen a
 * code: the handler receives the chosen code.
 */
using System;

namespace Cyroto.Client.InputItems
{
    /// <summary>
    /// 录入选择参数
    /// </summary>
    public partial class InputEventArgs : EventArgs
    {
        /// <summary>
        /// 选中的编码
        /// </summary>
        public string SelectedCode;
    }

    public delegate void InPutWayHandler(object sender, InputEventArgs e);
}

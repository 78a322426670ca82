using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 保存完成后的事件参数
    /// </summary>
    public class AfterSaveArgs : EventArgs
    {
        /// <summary>
        /// 调用该参数的对象
        /// </summary>
        public Object Owner;

        /// <summary>
        /// 变化表集合
        /// </summary>
        public Dictionary<string, DataTable> Changes;

        /// <summary>
        /// 保存后返回结果
        /// </summary>
        public DialogResult SaveResult;
    }
}

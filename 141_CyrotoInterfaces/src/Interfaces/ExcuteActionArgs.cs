/*
 * Event arguments of the designers and runtimes: an action about to run or just run (its type
 * flag, the screen's GUID, the sender; Handled stops it), an editor value change, and a progress
 * step of an upload or download.
 */
using System.Collections.Generic;

namespace Cyroto.Interfaces.Interfaces
{
    /// <summary>
    /// 动作执行参数
    /// </summary>
    public class ExcuteActionArgs
    {
        public object Sender;
        public string CurrentGuid;
        public string TypeFalg;
        public bool Handled;
    }

    public delegate void ExcuteAction(object sender, ExcuteActionArgs e);

    /// <summary>
    /// 编辑器值变化参数
    /// </summary>
    public class EditorArgs
    {
        public object Editor;
        public object CurrentValue;
        public Dictionary<string, object> Properties = new Dictionary<string, object>();
    }

    public delegate void ValueChangedHandler(object sender, EditorArgs e);

    /// <summary>
    /// 进度参数
    /// </summary>
    public class ProgressArgs
    {
    }
}

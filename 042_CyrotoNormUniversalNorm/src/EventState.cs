namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 事件控制
    /// </summary>
    public enum EventState : byte
    { 
        /// <summary>
        /// 控件事件激活
        /// </summary>
        Activated,
        /// <summary>
        /// 控件事件暂定
        /// </summary>
        Suspended 
    }
}

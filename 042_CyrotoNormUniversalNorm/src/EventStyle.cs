namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 事件作用范围
    /// </summary>
    public enum EventStyle { SystemDefined, UserDefined }
}

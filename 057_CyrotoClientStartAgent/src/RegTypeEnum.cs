namespace Cyroto.Client.StartAgent
{
    /// <summary>
    /// 注册的信使类型
    /// </summary>
    public enum RegTypeEnum
    {
        /// <summary>
        /// 试用注册
        /// </summary>
        TRYREG = 0,

        /// <summary>
        /// 续费注册
        /// </summary>
        REREG = 1
    }
}

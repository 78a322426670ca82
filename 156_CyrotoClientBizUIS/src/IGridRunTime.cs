/*
 * The marker interface of the list (tree and grid) runtime screens, beside those of
 * RunTimeInterfaces.cs. The platform creates these screens by name and sets them up through their
 * own members, so no caller reaches them through the interface: it is empty.
 */
namespace Cyroto.Client.BizUIS
{
    /// <summary>
    /// 列表运行时
    /// </summary>
    public interface IGridRunTime
    {
    }
}

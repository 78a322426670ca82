/*
 * The marker interfaces of the designer and runtime screens (card, cell, list and grid-grid).
 * The platform creates these screens by name and sets them up through their own members, so no
 * caller reaches them through the interface: each one is empty.
 */
namespace Cyroto.Client.BizUIS
{
    /// <summary>
    /// 卡片运行时
    /// </summary>
    public interface ICardRunTime
    {
    }
    /// <summary>
    /// 单元格运行时
    /// </summary>
    public interface ICellRunTime
    {
    }
    /// <summary>
    /// 卡片大表设计器
    /// </summary>
    public interface ICardGridDesigner
    {
    }
    /// <summary>
    /// 列表设计器
    /// </summary>
    public interface IGridDesigner
    {
    }
    /// <summary>
    /// 卡片设计器
    /// </summary>
    public interface ICardDesigner
    {
    }
    /// <summary>
    /// 主从表运行时
    /// </summary>
    public interface IGridGridRuntime
    {
    }
    /// <summary>
    /// 单元格设计器
    /// </summary>
    public interface ICellDesigner
    {
    }
}

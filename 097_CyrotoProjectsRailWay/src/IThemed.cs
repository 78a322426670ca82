/*
 * Declares an internal interface with one read-write IsRendered flag.
 */
namespace Cyroto.Projects.RailWay
{
    internal interface IThemed
    {
        //整个菜单已经被主题化？这个属性不是用来检查是否主题化，而是用来告诉菜单其内容已经主题化，所以菜单需要重绘。
        bool IsRendered { get; set; }
    }
}

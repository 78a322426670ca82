/*
 * One row of the view designer (ViewDesigner): the railway view designer's row (010's
 * ViewDesignItem), under the name this part's designer and 017's ViewDesignItemNew use.
 */
namespace DataManager
{
    /// <summary>
    /// 视图设计项
    /// </summary>
    public class ViewDesignItem : Cyroto.Projects.RailWay.ViewDesignItem
    {
    }
}

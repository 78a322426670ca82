/*
 * The delegates of the before and after events that bracket new, modify and delete on a
 * voucher (list document) screen. A handler is given the model's ID and the values of the item
 * concerned; a before handler sets Handled to stop the operation.
 */
using Cyroto.Interfaces;

namespace Cyroto.Client.BizUIS
{
    /// <summary>
    /// 新增前
    /// </summary>
    public delegate void BeforeNew(string ModelID, ValueItemArgs e);
    /// <summary>
    /// 修改前
    /// </summary>
    public delegate void BeforeModify(string ModelID, ValueItemArgs e);
    /// <summary>
    /// 删除前
    /// </summary>
    public delegate void BeforeDelete(string ModelID, ValueItemArgs e);
    /// <summary>
    /// 新增后
    /// </summary>
    public delegate void AfterNew(string ModelID, ValueItemArgs e);
    /// <summary>
    /// 修改后
    /// </summary>
    public delegate void AfterModify(string ModelID, ValueItemArgs e);
    /// <summary>
    /// 删除后
    /// </summary>
    public delegate void AfterDelete(string ModelID, ValueItemArgs e);
}

/*
 * Declares IListManage, whose single member hands a DataSet to an implementer.
 */
using System;

using System.Data;


namespace Cyroto.Projects.Progress
{
    /// <summary>
    /// 产品列表管理
    /// </summary>
    public interface IListManage
    {
        void InitData(DataSet d);

    }
}

/*
 * Pairs a table name, TblName, with a reference column, ColName; a default instance holds two
 * nulls.
 */
using System;

namespace Cyroto.Norm.UniversalNorm.Controls
{
    public struct TreeTableStruc
    {
        /// <summary>
        /// 表名
        /// </summary>
        public String TblName;
        /// <summary>
        /// 参照字段
        /// </summary>
        public String ColName;
    }
}

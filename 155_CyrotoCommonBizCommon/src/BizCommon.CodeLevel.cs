/*
 * The code level of a code column named as one "Table.Column" string, as the organisation
 * screens (005) name BIZ_DEP_BASEINFO.Code.
 */
using System;

namespace Cyroto.Client
{
    public static partial class BizCommon
    {
        /// <summary>
        /// "表.列" 编码列中编码所在级次；IsErr 返回是否取不到级次（非编码列或长度不合级次）
        /// </summary>
        public static int GetCodeLevel(string TableColumn, string Code, ref bool IsErr)
        {
            string[] names = TableColumn.Split('.');
            bool isLastLevel = false;
            int level = GetCodeLevel(names[0], names.Length > 1 ? names[1] : "", Code, ref isLastLevel);
            IsErr = level < 0;
            return level;
        }
    }
}

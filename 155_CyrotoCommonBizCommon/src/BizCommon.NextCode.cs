/*
 * The next code under a parent for callers that do not ask whether the parent is already at the
 * last level: an empty answer then tells them no code could be had.
 */
namespace Cyroto.Client
{
    public static partial class BizCommon
    {
        /// <summary>
        /// ParentCode 下的下一个编码，取不到时返回空
        /// </summary>
        public static string GetCodeColNextCode(string TableName, string ColName, string ParentCode)
        {
            bool isLastLevel = false;
            return GetCodeColNextCode(TableName, ColName, ParentCode, ref isLastLevel);
        }
    }
}

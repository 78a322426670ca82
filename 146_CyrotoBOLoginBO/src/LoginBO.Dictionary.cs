/*
 * The dictionary editor's service: adds, renames and deletes the entries of SYS_DICTIONARY. An
 * entry belongs to a class (CODECLASS); deleting an entry also deletes the entries whose code
 * starts with its code.
 */
namespace Cyroto.BO
{
    public partial class LoginBO
    {
        /// <summary>
        /// 添加字典项（类别下的第一级，没有上级编码：PARENTCODE 为空值，字典对话框按此列出第一级）
        /// </summary>
        public int InsertDic(string CanAnyLevel, string Code, string CodeClass, string Description, string ID, string Length, string QuickInput)
        {
            return InsertDic(CanAnyLevel, Code, CodeClass, Description, ID, Length, null, QuickInput);
        }
        /// <summary>
        /// 添加字典项（ParentCode 下）
        /// </summary>
        public int InsertDic(string CanAnyLevel, string Code, string CodeClass, string Description, string ID, string Length, string ParentCode, string QuickInput)
        {
            return Run("insert into SYS_DICTIONARY (ID, CODE, CODECLASS, DESCRIPTION, LENGTH, PARENTCODE, QUICKINPUT, CANANYLEVEL) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                ID, Code, CodeClass, Description, Length, ParentCode, QuickInput, CanAnyLevel);
        }
        /// <summary>
        /// 修改字典项的描述和快速输入码
        /// </summary>
        public int UpdateDic(string Description, string ID, string QuickInput)
        {
            return Run("update SYS_DICTIONARY set DESCRIPTION = @p0, QUICKINPUT = @p2 where ID = @p1", Description, ID, QuickInput);
        }
        /// <summary>
        /// 删除字典类别
        /// </summary>
        public int DeleteDic(string CodeClass)
        {
            return Run("delete from SYS_DICTIONARY where CODECLASS = @p0", CodeClass);
        }
        /// <summary>
        /// 删除字典项及其下级
        /// </summary>
        public int DeleteDic(string Code, string CodeClass, string Length)
        {
            return Run("delete from SYS_DICTIONARY where CODECLASS = @p1 and CODE like @p0 || '%'", Code, CodeClass);
        }
    }
}

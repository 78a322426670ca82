/*
 * The small types the list screens share: the commands a list screen answers (IDataForm), the
 * add/edit dialog's marker (IAddOrUpdateForm) and the argument that hands it to the Init and
 * Closed hooks, the argument of an editor's value change, a column in the column selector, and
 * the column display types that BizCommon.GetColDispType names.
 */
using System;

namespace Cyroto.Client.BizUI.TreeListEdit
{
    /// <summary>
    /// 列表窗体的命令
    /// </summary>
    public interface IDataForm
    {
        void LoadAll();
        void DeleteData();
        void CloseWindow();
        void UpdateData();
        void SaveLayout();
        void RefreshLayout();
        void SaveExcel();
        void ShowSingleSelectFrm();
        void ShowAbout();
        void ShowAdd();
    }

    /// <summary>
    /// 新增或修改窗体
    /// </summary>
    public interface IAddOrUpdateForm
    {
    }

    public class AddOrUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// 新增或修改用的窗体
        /// </summary>
        public IAddOrUpdateForm Form;
    }

    public class EditorValueChangedArg : EventArgs
    {
        public Type EditorType;
        public string ColumnName;
    }

    /// <summary>
    /// 列选择中的一列
    /// </summary>
    public class ColObj
    {
        public string ColName;
        public string ColDes;

        public override string ToString()
        {
            return ColDes;
        }
    }

    /// <summary>
    /// 行中一个大数据列的值，按 ID 列单独保存
    /// </summary>
    public class RowProValue
    {
        public string ColumnName;
        public string DispType;
        public object DataValue;
        public string IDColumnName;
        public string IDValue;

        public RowProValue(string ColumnName, string DispType, object DataValue, string IDColumnName, string IDValue)
        {
            this.ColumnName = ColumnName;
            this.DispType = DispType;
            this.DataValue = DataValue;
            this.IDColumnName = IDColumnName;
            this.IDValue = IDValue;
        }
    }
}

namespace Cyroto.Client
{
    /// <summary>
    /// 数据列的显示类型
    /// </summary>
    public enum ColTypesEnum
    {
        文本,
        数字,
        日期,
        日期时间,
        日期型,
        布尔,
        /// <summary>
        /// 布尔（SYS_COLUMNS.DISPTYPE 的 BOOL；编辑器按布尔给出是否选择）
        /// </summary>
        Bool = 布尔,
        勾选框,
        文本框,
        图片,
        附件,
        引用,
        引用日期,
        唯一编码,
        GUID码,
        /// <summary>
        /// GUID码（SYS_COLUMNS.DISPTYPE 的 GUID，标识列；编辑器给出新的 GUID，新增后再给一个）
        /// </summary>
        GUID = GUID码,
        短编码,
        自动编排,
        末级流水编码文本,
        当前用户代码,
        当前用户名称或者姓名,
        UserCode,
        RoleCode,
        Lable,
        ColName,
        ColRelationc,
        /// <summary>
        /// 图片（SYS_COLUMNS.DISPTYPE 的 PICTURE，二进制列；编辑器按图片给出选择、察看、删除）
        /// </summary>
        PICTURE = 图片,
        /// <summary>
        /// 附件（SYS_COLUMNS.DISPTYPE 的 BIGBINARY，文件列；编辑器选择任意文件）
        /// </summary>
        BIGBINARY = 附件,
        /// <summary>
        /// 唯一编码（SYS_COLUMNS.DISPTYPE 的 CODE，编码列；新增后 FrmInsertOrUpdate 给出下一个编码）
        /// </summary>
        CODE = 唯一编码,
    }
}

/*
 * Declares the contract for a list-document screen. It covers three groups of members: screen
 * setup (left tree, menus, toolbar, context menus and the cell layout), business operations, and
 * notifications. The Can checks and the save and delete methods all take the ID held in a tree
 * node's tag. Cells can be read by grid coordinate or by table and column name, and GetVoucherData
 * returns the main and child tables together. The SelectVouchers overloads narrow the result step
 * by step: all lists, a free condition, a list type with a contract section, and then a single
 * list number. Before and after events bracket new, modify and delete.
 */
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;

namespace CALVOZA
{
    /// <summary>
    /// The interface holds no state. Any data that LoadCell, the cell getters and GetVoucherData
    /// share lives in the implementing class.
    /// </summary>
    public interface IBizVoucher
    {
        #region 菜单设置与响应
        /// <summary>
        /// 加载左侧树
        /// </summary>
        void LoadLeftTree();
        /// <summary>
        /// 设置主菜单
        /// </summary>
        void SetMainMenu();
        /// <summary>
        /// 设置工具栏
        /// </summary>
        void SetToolBar();
        /// <summary>
        /// 设置左侧右键菜单
        /// </summary>
        void SetLeftTreeContextMenu();
        /// <summary>
        /// Sets the context menu for the main area. It is the counterpart of
        /// SetLeftTreeContextMenu, which serves the left tree.
        /// </summary>
        void SetMainContextmenu();
        /// <summary>
        /// 载入表格定义
        /// </summary>
        void LoadCell();
        #endregion

        #region 业务方法
        /// <summary>
        /// 可以新增
        /// </summary>
        /// <returns></returns>
        bool CanNewVoucher();
        /// <summary>
        /// 可以修改
        /// </summary>
        /// <param name="ID">树节点TAG的值</param>
        /// <returns></returns>
        bool CanModifyVoucher(string ID);
        /// <summary>
        /// 可以删除
        /// </summary>
        /// <param name="ID">树节点TAG的值</param>
        /// <returns></returns>
        bool CanDeleteVoucher(string ID);
        /// <summary>
        /// 保存新增
        /// </summary>
        /// <param name="ID">树节点TAG的值</param>
        /// <returns></returns>
        bool SaveNewVoucher(string ID);
        /// <summary>
        /// 保存修改
        /// </summary>
        /// <param name="ID">树节点TAG的值</param>
        /// <returns></returns>
        bool SaveUpdateVoucher(string ID);

        /// <summary>
        /// Deletes the list with the given tree node tag ID, the same key that CanDeleteVoucher is
        /// given.
        /// </summary>
        bool DeleteVoucher(string ID);

        /// <summary>
        /// 取得指定坐标表格的Mark值
        /// </summary>
        string GetCellMark(int x,int y);

        /// <summary>
        /// 获取指定坐标表格的值
        /// </summary>
        object GetCellValue(int x, int y);

        /// <summary>
        /// 获取指定表、字段的值
        /// </summary>
        object GetCellValue(string TableName,string ColName);

        /// <summary>
        /// 获取主表、子表等所有的核心数据
        /// </summary>
        /// <returns></returns>
        DataSet GetVoucherData();
        /// <summary>
        /// 新增清单
        /// </summary>
        /// <param name="ListType">清单类型</param>
        /// <param name="ContractNum">合同段编号</param>
        /// <param name="ListNum">标段号</param>
        /// <returns></returns>
        string AddNewVoucher(string ListType, string ContractNum, string ListNum);
        /// <summary>
        /// 打开指定ID的清单
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        DataSet OpenVoucher(string ID);
        /// <summary>
        /// 查找所有清单
        /// </summary>
        /// <returns></returns>
        DataSet SelectVouchers();
        /// <summary>
        /// 通过条件查找清单
        /// </summary>
        /// <param name="Condition"></param>
        /// <returns></returns>
        DataSet SelectVouchers(string Condition);
        /// <summary>
        /// 查找指定清单类型的特定合同段的清单
        /// </summary>
        /// <param name="ListType"></param>
        /// <param name="ContractNum"></param>
        /// <returns></returns>
        DataSet SelectVouchers(string ListType, string ContractNum);
        /// <summary>
        /// 查找指定清单类型的特定合同段的特定清单
        /// </summary>
        /// <param name="ListType"></param>
        /// <param name="ContractNum"></param>
        /// <param name="ListNum"></param>
        /// <returns></returns>
        DataSet SelectVouchers(string ListType, string ContractNum, string ListNum);
        /// <summary>
        /// 树节点双击响应
        /// </summary>
        void OnMouseDoubleClicked(TreeNode Node);
        /// <summary>
        /// 工具栏按钮点击的响应函数
        /// </summary>
        void OnClicked(string Tager);
        /// <summary>
        /// 单元格值发生改变时的响应函数
        /// </summary>
        void OnCellChanged();
        /// <summary>
        /// 单元格值改变后的响应函数
        /// </summary>
        void OnCellValueChanged();
        #endregion

        #region 事件
        /// <summary>
        /// Each operation has a before event and an after event, declared with their own delegate
        /// types, starting here with the event for adding a new list.
        /// </summary>
        event BeforeNew BeforeNewVoucher;
        event BeforeModify BeforeModifyVoucher;
        event BeforeDelete BeforeDeleteVoucher;
        /// <summary>
        /// The after events mirror the three before events above, in the same order of new, modify
        /// and delete.
        /// </summary>
        event AfterNew AfterNewVoucher;
        event AfterModify AfterModifyVoucher;
        event AfterDelete AfterDeleteVoucher;
        #endregion;
    }
}

/*
 * Defines the contract for add-ins that run after a spreadsheet cell edit. AddInArgs bundles the
 * spread, sheet, table-to-sheet relations, input flags, relation trees, edit status, ids, the
 * changed cell and its value, reference-formula details and the toolbar, and AddInBase.AddIn
 * receives it. Handled and the return value of AddIn let an add-in tell the caller that the change
 * is dealt with or that later processing should stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Cyroto.Client.BizUI;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 附加处理参数
    /// </summary>
    public class AddInArgs : EventArgs
    {
        /// <summary>
        /// 修改是否已经处理完毕。
        /// </summary>
        public bool Handled = false;

        /// <summary>
        /// 在菜单或者右键菜单选择状态下，记录当前被选中的单元格。
        /// </summary>
        public FpSpread ActiveCell;
        public SheetView sheet;

        /// <summary>
        /// 在分表情况下，为sheetView进行编辑。
        /// </summary>
        public Dictionary<SheetView, String> SheetViewTableRelations;

        /// <summary>
        /// 在分表情况下，为sheetView进行编辑。
        /// </summary>
        public Dictionary<String, List<SheetView>> TableSheetViewRelations;

        /// <summary>
        /// 分表情况下，输入状态的工作表以及输入状态。
        /// </summary>
        public Dictionary<SheetView, InputFlag> SheetInputFlag;

        /// <summary>
        /// 主表格的TreeView形式。
        /// </summary>
        public TreeView TableRelationTree;

        /// <summary>
        /// 增加主子表之后，所有表格之间的关系。
        /// </summary>
        public TreeView AllTableRelationTree;

        public CellControl MainCell;

        public CellControl SubCell;

        /// <summary>
        /// 新录入(AddNew)还是修改(Modify)<br/>
        /// </summary>
        public EditStatus DataEditStatus;

        public Object Sender;

        /// <summary>
        /// 自定义键值对，存储数据信息，如文件地址。
        /// </summary>
        public Hashtable CustomDic;

        public String DataID;

        public String ViewID;

        public String BizID;

        public String GUID;

        /// <summary>
        /// 存在分表机制时，输入元数据。 
        /// <para>
        /// SupertableTagIHaveHeader.HAVEDATAZONE == InputFlag.SENDATAHEADER | SupertableTagIHaveHeader.HAVEDATAZONE == InputFlag.CHILDDATAHEADER
        /// </para>
        /// </summary>
        public InputFlag flag;

        /// <summary>
        /// 当前改变的Cell
        /// </summary>
        public Cell ChangedCell;

        public String FilterWhere;

        public object CellValue;// 单元格现有的值

        #region 读取REFFormular
        /// <summary>
        /// These five fields describe the field whose reference formula is being read.
        /// </summary>
        public string TableName;

        public string ColName;

        public string REFFormular;

        public string REFType;

        public string DispType;
        #endregion

        public SubToolBar Tool;

        /// <summary>
        /// 初始化Dictionary
        /// </summary>
        public AddInArgs()
        {
            // Only these four collections are created here. Every other reference field starts
            // null and Handled starts false, so an add-in must check any field the caller may not
            // have set.
            CustomDic = new Hashtable();
            // SheetViewTableRelations and TableSheetViewRelations map in opposite directions: one
            // sheet to one table name, and one table name to a list of sheets. Both must be
            // updated together to stay consistent.
            SheetViewTableRelations = new Dictionary<SheetView, String>();
            TableSheetViewRelations = new Dictionary<String, List<SheetView>>();
            SheetInputFlag = new Dictionary<SheetView, InputFlag>();
        }
    }

    public abstract class AddInBase
    {
        /// <summary>
        /// 在单元格修改结束之后，设置特殊的修改行为。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns>返回是否中断单元格更改的后续活动。</returns>
        public abstract bool AddIn(Object sender, AddInArgs e);
    }
}

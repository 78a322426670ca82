/*
 * Exports a grid bound to a DataTable, writing reference columns as their display texts instead of
 * stored codes. For each row, LoadRowData asks BizCommon for every visible column's display kind
 * and reference type, writes picture columns as raw cell data and all others as strings, then
 * applies the cell style. Reference types and looked-up texts are cached in two hashtables that
 * live as long as this link, so each column and each distinct value is resolved once per export
 * object.
 */
using System.Data;
using System.Collections;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExport;
using IS.VELVETO.WinUI.DataExpress.Grid.Export;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using Cyroto.Common.BizCommon;


namespace Cyroto.Client.BizUI.TreeListEdit
{
    /// <summary>
    /// 表格导出代理(此类实现概述：主要负责单元格输出数据表的简略内容)
    /// </summary>
    public class MyGridViewExportLink : GridViewExportLink
    {
        #region  数据申明

        /// <summary>
        /// Maps column name to BizCommon.RefType, filled on the first row that reaches each column.
        /// </summary>
        Hashtable refTypeTable = new Hashtable();//键值表
        /// <summary>
        /// Maps "column|value" to its looked-up text; for a STATUS column holding "1" the key is
        /// "STATUS|1", so later rows with the same value skip GetTextFromValue.
        /// </summary>
        Hashtable textValueTable = new Hashtable();
        #endregion
        #region  构造函数

        public MyGridViewExportLink(IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.BaseView view, IS.VELVETO.WinUI.DataExport.IExportProvider provider)
            : base(view, provider)
        {

        }
        #endregion
        /// <summary>
        /// Writes nothing unless the grid's data source is a DataTable, because its TableName is
        /// the key for all BizCommon lookups.
        /// </summary>
        protected override void LoadRowData(int level, int row, int handle)//行级
        {
            object source = this.View.GridControl.DataSource;
            if (source == null)
                return;
            DataTable dt = source as DataTable;
            if (dt == null)
            {
                return;
            }
            string tableName = dt.TableName;
            if (!this.ExportCellsAsDisplayText)
            {
                base.LoadRowData(level, row, handle);
                return;
            }
            for (int i = 0; i < this.View.VisibleColumns.Count; i++)
            {
                // With ExportCellsAsDisplayText off, the base export writes the row instead.
                if (this.ExportCellsAsDisplayText)
                {
                    GridColumn column = View.GetVisibleColumn(i);
                    string colName = column.FieldName;

                    string dispType = BizCommon.GetColDispType(tableName, colName);
                    // The display kind is fetched for every cell without caching; only the literal
                    // "PICTURE" takes the raw-data path.
                    if (dispType != "PICTURE")
                    {
                        
                        if (!refTypeTable.ContainsKey(colName))//第一次取值
                        {
                            BizCommon.RefType refType = BizCommon.GetRefType(tableName, colName);
                            refTypeTable.Add(colName, refType);
                        }
                        BizCommon.RefType coltype = (BizCommon.RefType)refTypeTable[colName];
                        object rcv = View.GetRowCellValue(handle, column); ;
                        
                        // A null value falls back to the grid's own display text, and continue
                        // skips the style step for that cell.
                        if (rcv == null)
                        {
                            Provider.SetCellString((level + i), row, View.GetRowCellDisplayText(handle, View.GetVisibleColumn(i)));
                            continue;//后面不执行，直接进入i++进程
                        }
                       
                        string curValue = rcv.ToString();//单元格的当前值

                        if (coltype != BizCommon.RefType.None)
                        {
                            if (!textValueTable.ContainsKey(colName + "|" + curValue))//以前没有取值对比过
                            {
                                //找文本
                                string text = BizCommon.GetTextFromValue(tableName, colName, curValue);
                                textValueTable.Add(colName + "|" + curValue, text);//对比值有效                        
                                Provider.SetCellString((level + i), row, text);
                            }
                            else
                            {
                                string text = textValueTable[colName + "|" + curValue].ToString();//对比值不存在
                                Provider.SetCellString((level + i), row, text);
                            }
                        }
                        else
                        {
                            Provider.SetCellString((level + i), row, curValue);
                        }
                    }
                    else//图象列输出，雷同自动计算，取值方法不同(如下面的图片则没有找键值的过程。)
                    {
                        
                        Provider.SetCellData((level + i), row, View.GetRowCellValue(handle, View.GetVisibleColumn(i)));
                                                                                                      
                    }

                    // When a master view exports details without detail buttons, the first cell is
                    // merged over two columns and level grows by one, shifting the rest right:
                    // with level 0, column 0 spans 0 and 1 and column 1 is written at 1 + 1 = 2.
                    if (i == 0 && this.isMasterView && this.ExportDetails && !this.View.IsShowDetailButtons)
                    {
                        Provider.SetCellStyleAndUnion((level + i), row, 2, 1, GetDataRowCellStyle(handle, View.GetVisibleColumn(i)));
                        level++;
                    }
                    else
                    {
                        Provider.SetCellStyle((level + i), row, GetDataRowCellStyle(handle, View.GetVisibleColumn(i)));
                    }
                }
            }
        }
    }
}

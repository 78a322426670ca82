/*
 * The list-input grid: a data grid (Grid_Control / Grid_View) that shows one table's columns as
 * laid out by a list view (SYS_LISTINPUT.EXPRESSION: one ITEM_ACTION per column, TAG "TABLE.COLUMN",
 * Y its place, W its width, 0 hiding it). LoadView reads the view and its settings (tree, input target, relation column,
 * order, card and cell views); SelectValue queries the table; New and DeleteData (also its right-click menu's 新增 and 删除) add and remove rows
 * and a cell edit changes one (a file column, DISPTYPE BIGBINARY, picks its file with a button). Each of these raises its Before/After events with a DataArgs (a
 * handler stops a Before step with Handled) and, with AutoSave, writes the table back at once.
 * The data columns are captioned "TABLE.COLUMN", the key the card dialogs use. The card and cell
 * views named by the list view open through Agent.OpenRuntime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Cyroto.Client.BizUI;
using Cyroto.Common.Encoder;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using static Cyroto.Common.ContextCache.ClientLoginInfos;

namespace Cyroto.Client.BizUIS.Controls
{
    /// <summary>
    /// 列视图结构：TAG 为 表.列，Y 为列的次序，W 为列宽（0 为隐藏），Value 为列值
    /// </summary>
    public struct ColumViewStruct
    {
        /// <summary>
        /// TAG is "TABLE.COLUMN". The part before the first dot of the first column (after sorting)
        /// sets TableName, and the part after it is matched against grid field names.
        /// </summary>
        public string TAG;
        public int X;
        /// <summary>
        /// Y is the sort key that orders the columns in DeSerialize.
        /// </summary>
        public int Y;
        /// <summary>
        /// W is the column width that SetValues applies; 0 or less hides the column.
        /// </summary>
        public int W;
        public int H;
        public object Value;
    }

    /// <summary>
    /// 列表录入控件
    /// </summary>
    public partial class GridControl : UserControl
    {
        /// <summary>
        /// All five events share the (sender, DataArgs) shape. A handler of a Before event sets
        /// Handled to stop that step.
        /// </summary>
        public delegate void DataBeforeAddHandler(object sender, DataArgs args);
        public delegate void DataAddedHandler(object sender, DataArgs args);
        public delegate void DataBeforeChangeHandler(object sender, DataArgs args);
        public delegate void DataAfterChangedHandler(object sender, DataArgs args);
        public delegate void DataBeforeDeleteHandler(object sender, DataArgs args);

        /// <summary>
        /// 新增之前
        /// </summary>
        public event DataBeforeAddHandler DataBeforeAdd;
        /// <summary>
        /// 新增之后，args.NowRow 为新行
        /// </summary>
        public event DataAddedHandler DataAdded;
        /// <summary>
        /// 修改之前，Handled 为真时撤销修改
        /// </summary>
        public event DataBeforeChangeHandler DataBeforeChange;
        /// <summary>
        /// 修改之后
        /// </summary>
        public event DataAfterChangedHandler DataAfterChanged;
        /// <summary>
        /// 删除之前，args.SelectedRows 为选中的行
        /// </summary>
        public event DataBeforeDeleteHandler DataBeforeDelete;

        /// <summary>
        /// 视图ID（SYS_LISTINPUT.ID）
        /// </summary>
        public string ViewID { get; set; } = "";
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; } = "";
        /// <summary>
        /// 填报树名称
        /// </summary>
        public string TreeName { get; set; } = "";
        /// <summary>
        /// 填报对象（树节点类型）
        /// </summary>
        public string InputTager { get; set; } = "";
        /// <summary>
        /// 与树节点关联的列
        /// </summary>
        public string RelationCol { get; set; } = "";
        /// <summary>
        /// 排序列及排序方式
        /// </summary>
        public string SelectOrder { get; set; } = "";
        /// <summary>
        /// 卡片视图ID
        /// </summary>
        public string CardID { get; set; } = "";
        /// <summary>
        /// 单元格卡片视图ID
        /// </summary>
        public string CellCardID { get; set; } = "";
        /// <summary>
        /// 单元格列表视图ID
        /// </summary>
        public string CellListID { get; set; } = "";
        /// <summary>
        /// 修改后立即保存
        /// </summary>
        public bool AutoSave { get; set; } = true;
        /// <summary>
        /// 编辑状态
        /// </summary>
        public EditState NowEditState { get; set; } = EditState.Browse;
        /// <summary>
        /// 由调用者控制列权限
        /// </summary>
        public bool CustomControlAuth { get; set; }
        /// <summary>
        /// 不为列绑定编辑器
        /// </summary>
        public bool NotBindEditor { get; set; }
        /// <summary>
        /// 绑定的数据
        /// </summary>
        [Browsable(false)]
        public DataSet GridData { get; set; }

        /// <summary>
        /// The backing field for ReadOnlyMode, which New and DeleteData check.
        /// </summary>
        private bool _ReadOnlyMode;
        /// <summary>
        /// 只读
        /// </summary>
        public bool ReadOnlyMode
        {
            get { return _ReadOnlyMode; }
            // Setting ReadOnlyMode also switches the view's Editable option, so users cannot edit
            // cells while the control refuses New and DeleteData.
            set { _ReadOnlyMode = value; Grid_View.OptionsBehavior.Editable = !value; }
        }

        /// <summary>
        /// 表格
        /// </summary>
        public IS.VELVETO.WinUI.DataExpress.Grid.GridControl Grid_Control;
        /// <summary>
        /// 表格视图
        /// </summary>
        public GridView Grid_View;

        // the view's columns, in their order
        private readonly List<ColumViewStruct> _Columns = new List<ColumViewStruct>();

        public GridControl()
        {
            // The inner grid and its view are created here, so Grid_View exists before
            // ReadOnlyMode or any load touches it.
            Grid_Control = new IS.VELVETO.WinUI.DataExpress.Grid.GridControl();
            Grid_View = new GridView();
            Grid_Control.MainView = Grid_View;
            Grid_Control.Dock = DockStyle.Fill;
            // Every cell edit goes through Grid_View_CellValueChanged, which raises the change
            // events and autosaves.
            Grid_View.CellValueChanged += Grid_View_CellValueChanged;
            Controls.Add(Grid_Control);
            //右键菜单：新增、删除（界面按角色禁用其中的项）
            ContextMenuStrip = new ContextMenuStrip();
            // The menu items call the same New and DeleteData, so the Before events and the
            // ReadOnlyMode check apply to them too.
            ContextMenuStrip.Items.Add("新增", null, delegate { New(); });
            ContextMenuStrip.Items.Add("删除", null, delegate { DeleteData(); });
            // The same menu is set on the inner grid, because the grid fills the whole control and
            // receives the clicks.
            Grid_Control.ContextMenuStrip = ContextMenuStrip;
        }

        /// <summary>
        /// 载入列表视图及其设置
        /// </summary>
        public void LoadView(string ViewID)
        {
            this.ViewID = ViewID;
            // The list view row is read by ViewID, passed as parameter @p0.
            DataSet ds = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "SELECT EXPRESSION, TREENAME, INPUTTAGER, RELATIONCOL, SORDER, CARDVIEW, CELLCARDVIEW, CELLLISTVIEW FROM SYS_LISTINPUT WHERE ID = @p0",
                new object[] { ViewID } }) as DataSet;
            // An unknown ViewID leaves the earlier settings and columns as they were.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            DataRow row = ds.Tables[0].Rows[0];
            TreeName = row["TREENAME"].ToString();
            InputTager = row["INPUTTAGER"].ToString();
            RelationCol = row["RELATIONCOL"].ToString();
            SelectOrder = row["SORDER"].ToString();
            CardID = row["CARDVIEW"].ToString();
            CellCardID = row["CELLCARDVIEW"].ToString();
            CellListID = row["CELLLISTVIEW"].ToString();
            // DeSerialize runs last: it sets TableName and binds an empty table with the view's
            // columns.
            DeSerialize(row["EXPRESSION"].ToString());
        }

        /// <summary>
        /// 按视图表达式设置列（按 Y 排序），并绑定空表以显示列
        /// </summary>
        public void DeSerialize(string XmlExpression)
        {
            XmlNodeList nodes = XmlCoder.GetNodeList(XmlExpression, "ITEM_ACTION");
            // An expression with no ITEM_ACTION changes nothing.
            if (nodes == null || nodes.Count == 0) return;
            // One struct is built per ITEM_ACTION, in document order; they are sorted by Y later.
            ColumViewStruct[] items = new ColumViewStruct[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
            {
                string xml = nodes[i].OuterXml;
                items[i].TAG = XmlCoder.GetFistNodeInnerText(xml, "TAG").Trim();
                items[i].X = Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xml, "X"));
                items[i].Y = Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xml, "Y"));
                items[i].W = Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xml, "W"));
                items[i].H = Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xml, "H"));
            }
            DeSerialize(items);
        }

        /// <summary>
        /// 按列视图结构设置列（按 Y 排序），并绑定空表以显示列
        /// </summary>
        public void DeSerialize(ColumViewStruct[] ViewStructs)
        {
            // Null or empty input keeps the current layout.
            if (ViewStructs == null || ViewStructs.Length == 0) return;
            _Columns.Clear();
            _Columns.AddRange(ViewStructs);
            // The columns are sorted by Y. List.Sort is not stable, so the relative order of
            // columns with equal Y is not fixed.
            _Columns.Sort(delegate(ColumViewStruct a, ColumViewStruct b) { return a.Y.CompareTo(b.Y); });
            // TableName comes from the column with the smallest Y.
            TableName = _Columns[0].TAG.Split('.')[0];
            // The old grid columns are cleared before the new table is bound.
            Grid_View.Columns.Clear();
            // WHERE 1<>1 returns no rows but does return the column schema, so the grid shows its
            // columns with no data.
            SetValues(DACClient.GetDataSet("SELECT " + GetColSelectItems() + " FROM " + TableName + " WHERE 1<>1"));
        }

        /// <summary>
        /// 查询列表（"TABLE.COLUMN,..."，总含行的 ID），无视图时为 *
        /// </summary>
        public string GetColSelectItems()
        {
            // With no view loaded, the query list is "*".
            if (_Columns.Count == 0) return "*";
            List<string> tags = new List<string>();
            foreach (ColumViewStruct col in _Columns) tags.Add(col.TAG);
            // TABLE.ID is put first when no tag matches it (ignoring case), so rows carry their ID
            // for New, edits and SaveCellUpdateBySql. For example, tags T.NAME and T.AGE give
            // "T.ID,T.NAME,T.AGE".
            if (!tags.Exists(delegate(string t) { return t.ToUpper() == TableName.ToUpper() + ".ID"; }))
                tags.Insert(0, TableName + ".ID");
            return string.Join(",", tags.ToArray());
        }

        /// <summary>
        /// 查询列表
        /// </summary>
        public string SelectColumns
        {
            get { return GetColSelectItems(); }
        }

        /// <summary>
        /// 按条件查询表的数据
        /// </summary>
        public DataSet SelectValue(string Condition)
        {
            // Condition and SelectOrder are appended verbatim. An empty or blank Condition selects
            // all rows.
            string sql = "SELECT " + GetColSelectItems() + " FROM " + TableName;
            if (Condition != null && Condition.Trim() != "") sql += " WHERE " + Condition;
            if (SelectOrder.Trim() != "") sql += " ORDER BY " + SelectOrder;
            return DACClient.GetDataSet(sql);
        }

        /// <summary>
        /// 无条件查询全部数据
        /// </summary>
        public DataSet SelectAll()
        {
            return SelectValue("");
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        public void SetValues(DataSet ds)
        {
            // GridData is stored even when it is null. A null DataSet or one without tables binds
            // nothing, which clears the grid.
            GridData = ds;
            DataTable table = ds == null || ds.Tables.Count == 0 ? null : ds.Tables[0];
            if (table != null && TableName != "")
                foreach (DataColumn col in table.Columns)
                    if (col.Caption == col.ColumnName) col.Caption = TableName.ToUpper() + "." + col.ColumnName;
            Grid_Control.DataSource = table;
            if (!NotBindEditor && TableName != "")
            {
                // Columns whose display type is BIGBINARY are gathered first and then given the
                // file editor.
                List<GridColumn> files = new List<GridColumn>();
                foreach (GridColumn col in Grid_View.Columns)
                    if (BizCommon.GetColDispType(TableName, col.FieldName) == "BIGBINARY") files.Add(col);
                foreach (GridColumn col in files) col.ColumnEdit = FileEditor();
            }
            // Without a view, every column keeps the grid's default visibility and width.
            if (_Columns.Count == 0) return;
            foreach (GridColumn col in Grid_View.Columns)
            {
                // A grid column is matched to a view column by the part after the dot,
                // case-sensitively. Columns not in the view, such as an added ID, get -1.
                int i = _Columns.FindIndex(delegate(ColumViewStruct v) { return v.TAG.Substring(v.TAG.IndexOf('.') + 1) == col.FieldName; });
                // Columns missing from the view, and view columns with W 0, are hidden. Visible
                // columns take W as their width.
                col.Visible = i >= 0 && _Columns[i].W > 0;
                if (col.Visible) col.Width = _Columns[i].W;
            }
        }

        /// <summary>
        /// 文件列（BIGBINARY）的编辑器：选择任意文件，存为文件名、扩展名和内容，同记录对话框的文件编辑器
        /// </summary>
        private static RepositoryItemButtonEdit FileEditor()
        {
            RepositoryItemButtonEdit item = new RepositoryItemButtonEdit();
            item.ButtonClick += delegate(object sender, ButtonPressedEventArgs e)
            {
                // The dialog accepts any file. Cancel leaves the cell as it was.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "所有文件(*.*)|*.*";
                if (dlg.ShowDialog() != DialogResult.OK) return;
                // The file's name, extension and bytes go into one Hashtable. It is serialized to
                // bytes as the cell value, and the file name is the shown text.
                Hashtable file = new Hashtable();
                file["FileName"] = Path.GetFileName(dlg.FileName);
                file["Extension"] = Path.GetExtension(dlg.FileName);
                file["FileData"] = File.ReadAllBytes(dlg.FileName);
                ((ButtonEdit)sender).SetValue(file["FileName"].ToString(), Serialize.SerializeToBytes(file));
            };
            return item;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData(DataSet ds)
        {
            SetValues(ds);
        }

        /// <summary>
        /// 新增一行，返回新行；还没有载入数据时先载入视图各列的空表
        /// </summary>
        public DataRow New()
        {
            // When nothing is bound yet, the empty table of the view's columns is loaded first, so
            // a row can be added to a fresh grid.
            if (!ReadOnlyMode && (GridData == null || GridData.Tables.Count == 0) && TableName != "")
                SetValues(DACClient.GetDataSet("SELECT " + GetColSelectItems() + " FROM " + TableName + " WHERE 1<>1"));
            // New returns null in read-only mode or when no table could be loaded.
            if (ReadOnlyMode || GridData == null || GridData.Tables.Count == 0) return null;
            DataArgs args = new DataArgs();
            if (DataBeforeAdd != null) DataBeforeAdd(this, args);
            // A DataBeforeAdd handler that sets Handled cancels the add before any row exists.
            if (args.Handled) return null;
            DataTable table = GridData.Tables[0];
            DataRow row = table.NewRow();
            // A table with an ID column gets a new GUID, which becomes args.ID.
            if (table.Columns.Contains("ID")) row["ID"] = Guid.NewGuid().ToString();
            table.Rows.Add(row);
            NowEditState = EditState.EditNew;
            args.NowRow = row;
            args.ID = table.Columns.Contains("ID") ? row["ID"].ToString() : "";
            // With AutoSave on, the row is written at once, before DataAdded is raised. Without
            // it, the row stays pending until SaveUpdate.
            Save();
            Grid_View.FocusedRowHandle = table.Rows.IndexOf(row);
            // DataAdded gets the same args as DataBeforeAdd, now with NowRow and ID filled in.
            if (DataAdded != null) DataAdded(this, args);
            return row;
        }

        /// <summary>
        /// 删除选中的行
        /// </summary>
        public void DeleteData()
        {
            if (ReadOnlyMode || GridData == null) return;
            DataArgs args = new DataArgs();
            // The handles of the selected rows are passed to DataBeforeDelete. A handler may
            // change them or set Handled to cancel.
            args.SelectedRows = Grid_View.GetSelectedRows();
            if (DataBeforeDelete != null) DataBeforeDelete(this, args);
            if (args.Handled) return;
            DeleteRows(args.SelectedRows);
        }

        /// <summary>
        /// 删除选中的行，不触发事件
        /// </summary>
        public void DeleteSilence()
        {
            if (GridData == null) return;
            DeleteRows(Grid_View.GetSelectedRows());
        }

        /// <summary>
        /// DeleteData and DeleteSilence share this step; only DeleteData raises DataBeforeDelete
        /// and checks ReadOnlyMode.
        /// </summary>
        private void DeleteRows(int[] handles)
        {
            // All handles are turned into rows before any row is deleted. Handles with no data row
            // are skipped.
            List<DataRow> rows = new List<DataRow>();
            foreach (int handle in handles)
            {
                DataRow row = Grid_View.GetDataRow(handle);
                if (row != null) rows.Add(row);
            }
            // Delete marks the rows as deleted (rows not yet saved are dropped), and Save sends
            // this to the server when AutoSave is on.
            foreach (DataRow row in rows) row.Delete();
            Save();
        }

        /// <summary>
        /// 保存修改
        /// </summary>
        public void SaveUpdate()
        {
            // Open cell editing is ended first, so a value still in the editor reaches the DataRow
            // before the update.
            EndCellEdit();
            if (GridData == null || GridData.Tables.Count == 0) return;
            // The table is named after TableName before DACClient.Update. An empty TableName keeps
            // the current name.
            if (TableName != "") GridData.Tables[0].TableName = TableName;
            DACClient.Update(GridData);
            // AcceptChanges marks every row unchanged and drops deleted rows, so the next save
            // starts from this state.
            GridData.AcceptChanges();
        }

        /// <summary>
        /// 设列为只读
        /// </summary>
        public void SetColReadOnly(GridColumn Column)
        {
            // The ReadOnly flag is added while the column's other options are kept. A null column
            // is ignored.
            if (Column != null) Column.Options |= ColumnOptions.ReadOnly;
        }

        /// <summary>
        /// 结束单元格编辑
        /// </summary>
        public void EndCellEdit()
        {
            Grid_View.CloseEditor();
            Grid_View.UpdateCurrentRow();
        }

        /// <summary>
        /// 将一列（表.列）的值写入 ID 所指的行
        /// </summary>
        public void SaveCellUpdateBySql(string ColExp, object Value, string ID)
        {
            // The first part of ColExp is the table and the last part is the column. The server
            // row is looked up by its ID.
            string[] parts = ColExp.Split('.');
            DataSet ds = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "SELECT * FROM " + parts[0] + " WHERE ID = @p0", new object[] { ID } }) as DataSet;
            // When no row matches, nothing is written and the grid is not touched.
            if (ds == null || ds.Tables[0].Rows.Count == 0) return;
            ds.Tables[0].Rows[0][parts[parts.Length - 1]] = Value ?? DBNull.Value;
            DACClient.Update(ds);
            if (GridData == null || GridData.Tables.Count == 0) return;
            DataTable table = GridData.Tables[0];
            string col = parts[parts.Length - 1];
            if (!table.Columns.Contains("ID") || !table.Columns.Contains(col)) return;
            // The grid's own copy of the row is found by ID, with quotes doubled. Each match gets
            // the same value and AcceptChanges, so it matches the server without counting as a
            // pending change.
            foreach (DataRow row in table.Select("ID = '" + ID.Replace("'", "''") + "'"))
            {
                row[col] = Value ?? DBNull.Value;
                row.AcceptChanges();
            }
        }

        /// <summary>
        /// 列（表.列 或 列名）对应的表格列，没有为空
        /// </summary>
        public GridColumn GetColumn(string ColExpression)
        {
            // The text after the first dot is used, trimmed, so "T.NAME" and "NAME" both find
            // field NAME.
            return Grid_View.Columns.ColumnByFieldName(ColExpression.Substring(ColExpression.IndexOf('.') + 1).Trim());
        }

        /// <summary>
        /// 设列为只读
        /// </summary>
        public void SetColReadOnly(string ColExpression)
        {
            SetColReadOnly(GetColumn(ColExpression));
        }

        /// <summary>
        /// 隐藏列
        /// </summary>
        public void SetColUnVisible(GridColumn Column)
        {
            if (Column != null) Column.Visible = false;
        }

        /// <summary>
        /// 隐藏列
        /// </summary>
        public void SetColUnVisible(string ColExpression)
        {
            SetColUnVisible(GetColumn(ColExpression));
        }

        /// <summary>
        /// 以列描述为列标题，只读时各列只读
        /// </summary>
        public void SetGridEditor()
        {
            foreach (GridColumn col in Grid_View.Columns)
            {
                // Each caption is replaced by the column's description, which overrides the
                // "TABLE.COLUMN" caption set in SetValues.
                col.Caption = BizCommon.GetColDesc(TableName, col.FieldName);
                if (ReadOnlyMode) SetColReadOnly(col);
            }
        }

        /// <summary>
        /// 新行的初值：ID 为新 GUID，日期为当前时间，数值为 0，SCUS 为当前用户
        /// </summary>
        public void InitData(DataRow dr)
        {
            // Columns are checked by name first (ID, then SCUS), then by type. Primitive and
            // decimal columns get 0, and other columns such as strings are left as they are.
            foreach (DataColumn col in dr.Table.Columns)
            {
                string name = col.ColumnName.ToUpper();
                if (name == "ID") dr[col] = Guid.NewGuid().ToString();
                else if (name == "SCUS") dr[col] = ClientLoginInfo.UserName;
                else if (col.DataType == typeof(DateTime)) dr[col] = DateTime.Now;
                else if (col.DataType.IsPrimitive || col.DataType == typeof(decimal)) dr[col] = 0;
            }
        }

        /// <summary>
        /// 保存新增的行
        /// </summary>
        public void SaveNew()
        {
            // SaveNew does the same save as SaveUpdate and then sets the state to Update.
            SaveUpdate();
            NowEditState = EditState.Update;
        }

        /// <summary>
        /// 将值写入当前行的列并保存
        /// </summary>
        public void SaveCellUpdate(GridColumn Column, object Value)
        {
            // The value goes into the focused row. With no focused row, or a null column, nothing
            // is written.
            DataRow row = Grid_View.GetDataRow(Grid_View.FocusedRowHandle);
            if (row == null || Column == null) return;
            // Null is stored as DBNull. SaveUpdate writes the change at once, whatever AutoSave
            // is.
            row[Column.FieldName] = Value ?? DBNull.Value;
            SaveUpdate();
        }

        /// <summary>
        /// 将值写入当前行的列（表.列）并保存
        /// </summary>
        public void SaveCellUpdate(string ColExpression, object Value)
        {
            SaveCellUpdate(GetColumn(ColExpression), Value);
        }

        /// <summary>
        /// 输入查询条件并按条件查询
        /// </summary>
        public void DialogSelect()
        {
            TextDialog dlg = new TextDialog();
            dlg.Text = "查询条件";
            // The entered text becomes SelectValue's condition as it is. Cancel leaves the shown
            // data unchanged.
            if (dlg.ShowDialog() == DialogResult.OK) BindData(SelectValue(dlg.ReturnValue));
        }

        /// <summary>
        /// 打开卡片视图
        /// </summary>
        public void ShowCard()
        {
            // The IDs here come from LoadView and are empty until a view has been loaded.
            Services.Agent.OpenRuntime(CardID);
        }

        /// <summary>
        /// 打开单元格卡片视图
        /// </summary>
        public void ShowCellCard()
        {
            Services.Agent.OpenRuntime(CellCardID);
        }

        /// <summary>
        /// 打开单元格列表视图
        /// </summary>
        public void ShowCellList()
        {
            Services.Agent.OpenRuntime(CellListID);
        }

        private void Grid_View_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            DataRow row = Grid_View.GetDataRow(e.RowHandle);
            if (row == null || e.Column == null) return;
            DataArgs args = new DataArgs();
            args.NowRow = row;
            args.ID = row.Table.Columns.Contains("ID") ? row["ID"].ToString() : "";
            // ColExp is built as TableName plus the field name, which is the same "TABLE.COLUMN"
            // form as the captions.
            args.ColExp = TableName + "." + e.Column.FieldName;
            args.NowValue = e.Value;
            if (DataBeforeChange != null) DataBeforeChange(this, args);
            if (args.Handled)
            {
                // RejectChanges brings the whole row back to its last accepted values, not just
                // the edited cell.
                row.RejectChanges();
                return;
            }
            // The row is saved before DataAfterChanged is raised, so handlers see it already
            // written when AutoSave is on.
            Save();
            if (DataAfterChanged != null) DataAfterChanged(this, args);
        }

        // writes the changed rows back when AutoSave is on
        private void Save()
        {
            // With AutoSave off, changes stay pending until SaveUpdate or SaveNew is called.
            if (AutoSave) SaveUpdate();
        }
    }
}

/*
 * The cell card: a sheet (CellControl) whose cells hold the columns of one table row. The view is a
 * designed sheet (SYS_CELLINPUT.EXPRESSION, the sheet XML that 053's cell designer saves): a cell bound
 * to a column carries a tag @TBLCOL "TABLE.COLUMN" (row X, column Y) in the sheet's DesignTager.
 * LoadView reads the view and its settings and starts CellData as the empty table of the view's
 * columns; BindData/SetValue show a row in the cells; New clears them for a new row (a new ID),
 * SaveNew inserts it, SaveUpdate writes the cells back to the row with that ID (inserts it after New, as the
 * runtime's 保存 calls only SaveUpdate) and DeleteData deletes it.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.BizUIS.Controls
{
    /// <summary>
    /// 表格录入控件
    /// </summary>
    public class CellInputControl : UserControl
    {
        public string ViewID { get; set; } = "";
        public string TableName { get; set; } = "";
        public string TreeName { get; set; } = "";
        public string InputTager { get; set; } = "";
        public string RelationCol { get; set; } = "";
        public string SelectOrder { get; set; } = "";
        /// <summary>
        /// Browse at first and after DeleteData, Update once a row is shown or saved, Insert after
        /// New; SaveUpdate inserts rather than updates only while this is Insert.
        /// </summary>
        public EditState NowEditState { get; set; } = EditState.Browse;
        /// <summary>
        /// 当前数据集（第一张表）
        /// </summary>
        public DataSet CellData { get; set; }
        public CellControl Cell { get; set; }

        /// <summary>
        /// Key of the row in the cells: the bound row's ID column, or a new GUID string after New;
        /// SaveUpdate and DeleteData find the row by it.
        /// </summary>
        public string ID { get; set; } = "";
        // "TABLE.COLUMN" -> {row, col} of its cell
        private Hashtable items = new Hashtable();
        private ArrayList al = new ArrayList();

        public CellInputControl()
        {
            Cell = new CellControl();
            Cell.Dock = DockStyle.Fill;
            Controls.Add(Cell);
        }

        /// <summary>
        /// 载入视图及其设置
        /// </summary>
        public void LoadView(string ViewID)
        {
            this.ViewID = ViewID;
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "SELECT EXPRESSION, TREENAME, INPUTTAGER, RELATIONCOL, SORDER FROM SYS_CELLINPUT WHERE ID = @p0",
                new object[] { ViewID } }) as DataSet;
            // No view row leaves the earlier settings, sheet and CellData as they were.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            DataRow row = ds.Tables[0].Rows[0];
            TreeName = row["TREENAME"].ToString();
            InputTager = row["INPUTTAGER"].ToString();
            RelationCol = row["RELATIONCOL"].ToString();
            SelectOrder = row["SORDER"].ToString();
            DeSerialize(row["EXPRESSION"].ToString());
            // With tags "T.A" and "T.B" this runs "SELECT ID,T.A,T.B FROM T WHERE 1<>1": no rows,
            // only the columns, so CellData starts empty but shaped like the view.
            if (al.Count > 0)
                CellData = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                    "SELECT ID," + GetColSelectItems() + " FROM " + TableName + " WHERE 1<>1", new object[0] }) as DataSet;
        }

        /// <summary>
        /// 载入表单，按其 @TBLCOL 标记定位各列的单元格
        /// </summary>
        public void DeSerialize(string XmlExpression)
        {
            Cell.XmlDocument = XmlExpression;
            DesignTager tager = new DesignTager();
            // The cell tags live in the active sheet's Tag as a serialized tagger, so the sheet
            // XML must be loaded first.
            tager.Deserialize(Cell.CellActiveSheet.Tag as string);
            items.Clear();
            al.Clear();
            foreach (TagerStruct tag in tager.GetTagers("@TBLCOL"))
            {
                // X is used as the row and Y as the column when the cell is looked up.
                items[tag.Content] = new int[] { tag.X, tag.Y };
                al.Add(tag.Content);
            }
            // The table is taken from the first tag only, e.g. "BIZ_A.NAME" gives "BIZ_A".
            if (al.Count > 0)
                TableName = al[0].ToString().Split('.')[0];
        }

        /// <summary>
        /// 各列作为列表布局（供表格显示）
        /// </summary>
        public string GridSerialize()
        {
            string xml = "<MARKER_INPUT>";
            for (int i = 0; i < al.Count; i++)
                xml += "<ITEM_ACTION><TAG>" + al[i] + "</TAG><X>0</X><Y>" + i + "</Y><W>100</W><H>0</H></ITEM_ACTION>";
            return xml + "</MARKER_INPUT>";
        }

        /// <summary>
        /// 查询列表（"TABLE.COLUMN,..."），无视图时为 *
        /// </summary>
        public string GetColSelectItems()
        {
            return al.Count == 0 ? "*" : string.Join(",", (string[])al.ToArray(typeof(string)));
        }

        /// <summary>
        /// 表的全部行
        /// </summary>
        public DataSet SelectAll()
        {
            // SelectOrder is appended as given, e.g. "NAME DESC" gives "... ORDER BY NAME DESC";
            // the result also replaces CellData.
            string sql = "SELECT * FROM " + TableName + (SelectOrder == "" ? "" : " ORDER BY " + SelectOrder);
            CellData = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql, new object[0] }) as DataSet;
            return CellData;
        }

        /// <summary>
        /// 在单元格中显示数据集的第一行
        /// </summary>
        public void BindData(DataSet ds)
        {
            CellData = ds;
            SetValue(0);
        }

        public void SetValue(int CellRowIndex)
        {
            // A missing data set or an index outside the first table's rows does nothing, so the
            // cells and ID stay as they were.
            if (CellData != null && CellData.Tables.Count > 0 && CellRowIndex >= 0 && CellRowIndex < CellData.Tables[0].Rows.Count)
                SetValue(CellData.Tables[0].Rows[CellRowIndex]);
        }

        public void SetValue(DataRow CellRow)
        {
            foreach (string tag in al)
            {
                string col = Column(tag);
                // A tagged column the row lacks is shown as null, clearing its cell instead of
                // keeping the old value.
                SetItemValue(tag, CellRow.Table.Columns.Contains(col) ? CellRow[col] : null, null);
            }
            // Without an ID column the ID becomes "", which SaveUpdate would then look up.
            ID = CellRow.Table.Columns.Contains("ID") ? CellRow["ID"].ToString() : "";
            NowEditState = EditState.Update;
        }

        /// <summary>
        /// 清空单元格；有行时显示该行
        /// </summary>
        public void InitData(DataRow dr)
        {
            foreach (string tag in al)
                SetItemValue(tag, null, null);
            if (dr != null) SetValue(dr);
        }

        /// <summary>
        /// 新增：清空单元格，生成新ID，返回新的空行
        /// </summary>
        public DataRow New()
        {
            // Clearing first means the returned row carries empty values and only the new ID.
            InitData(null);
            ID = Guid.NewGuid().ToString();
            NowEditState = EditState.Insert;
            // The new row is built from the cells, so its columns are ID plus each tagged column.
            DataTable table = GetInputValues().Tables[0];
            return table.Rows[0];
        }

        /// <summary>
        /// 设置一列的值（单元格显示值本身）
        /// </summary>
        public void SetItemValue(string ColExpression, object Value, string DispText)
        {
            foreach (string tag in al)
                if (Column(tag).ToUpper() == Column(ColExpression.Trim()).ToUpper())
                {
                    int[] rc = (int[])items[tag];
                    FarPoint.Win.Spread.Cell cell = Cell.CellActiveSheet.Cells[rc[0], rc[1]];
                    // DBNull is stored as null so an empty database value shows as an empty cell.
                    cell.Value = Value == DBNull.Value ? null : Value;
                }
        }

        /// <summary>
        /// 一列的值及显示文本
        /// </summary>
        public object GetItemValue(string ColExpression, out string DispText)
        {
            DispText = "";
            foreach (string tag in al)
                if (Column(tag).ToUpper() == Column(ColExpression.Trim()).ToUpper())
                {
                    int[] rc = (int[])items[tag];
                    FarPoint.Win.Spread.Cell cell = Cell.CellActiveSheet.Cells[rc[0], rc[1]];
                    DispText = cell.Text;
                    return cell.Value;
                }
            return null;
        }

        /// <summary>
        /// 单元格的值（一个表，一行）
        /// </summary>
        public DataSet GetInputValues()
        {
            DataTable table = new DataTable(TableName);
            table.Columns.Add("ID", typeof(object));
            DataRow row = table.NewRow();
            table.Rows.Add(row);
            row["ID"] = ID;
            foreach (string tag in al)
            {
                string col = Column(tag);
                // A column named by two tags is added once and takes the value of the later tag.
                if (!table.Columns.Contains(col)) table.Columns.Add(col, typeof(object));
                string text;
                // An empty cell (null) is stored as DBNull so the row can go to a typed table.
                row[col] = GetItemValue(tag, out text) ?? DBNull.Value;
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        /// <summary>
        /// 选择一行显示（数据集第一行）
        /// </summary>
        public void DialogSelect()
        {
            BindData(SelectAll());
        }

        public void SaveNew()
        {
            // The WHERE 1<>1 query returns the table's columns without rows; Save adds one new row
            // under the current ID.
            Save(Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "SELECT * FROM " + TableName + " WHERE 1<>1", new object[0] }) as DataSet, true);
        }

        /// <summary>
        /// 保存：新增的行（New 之后）插入，其余写回该ID的行
        /// </summary>
        public void SaveUpdate()
        {
            // After New the new GUID matches no row, so the state decides: Insert adds the row,
            // otherwise the found row is overwritten and a missing row means nothing is saved.
            Save(Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "SELECT * FROM " + TableName + " WHERE ID = @p0", new object[] { ID } }) as DataSet, NowEditState == EditState.Insert);
        }

        /// <summary>
        /// 删除当前行
        /// </summary>
        public void DeleteData()
        {
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "SELECT * FROM " + TableName + " WHERE ID = @p0", new object[] { ID } }) as DataSet;
            // An ID with no row in the table returns without clearing the cells or changing the
            // state.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            ds.Tables[0].Rows[0].Delete();
            // The row is only marked deleted here; the delete reaches the database through this
            // update.
            DACClient.Update(ds);
            InitData(null);
            NowEditState = EditState.Browse;
        }

        // writes the cells into the new or the found row and sends it to the server
        private void Save(DataSet ds, bool IsNew)
        {
            if (ds == null || ds.Tables.Count == 0) return;
            DataTable table = ds.Tables[0];
            DataRow row;
            if (IsNew)
            {
                row = table.NewRow();
                // ID is set only on a new row; the loop below never writes ID, so an existing row
                // keeps its key.
                if (table.Columns.Contains("ID")) row["ID"] = ID;
                table.Rows.Add(row);
            }
            else if (table.Rows.Count > 0)
                row = table.Rows[0];
            else
                return;
            foreach (string tag in al)
            {
                string col = Column(tag), text;
                object value = GetItemValue(tag, out text);
                if (table.Columns.Contains(col) && col.ToUpper() != "ID")
                    row[col] = value == null || value.ToString() == "" ? DBNull.Value : value;
            }
            DACClient.Update(ds);
            // After the first save the row exists, so a later SaveUpdate updates it rather than
            // inserting it again.
            NowEditState = EditState.Update;
        }

        // "TABLE.COLUMN" -> "COLUMN"
        private static string Column(string Tag)
        {
            // "T_PSN.NAME" gives "NAME"; a tag with no dot gives IndexOf -1, Substring(0), the
            // whole tag.
            return Tag.Substring(Tag.IndexOf('.') + 1);
        }
    }
}

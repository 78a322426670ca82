/*
 * The personnel screens' service. Pay calculation reads the tables kept as "other data"
 * (BIZ_OTH_MODEDATA by CODE, its cells in BIZ_OTH_MODECELL by row and column) and the
 * qualification allowance of an employee (BIZ_PSN_SPVSQUALINFO by NAME, priced in
 * BIZ_OTH_QUALIFICATION). A person (BIZ_PSN_BASEINFO, by CODE) is linked to the rows of other
 * tables whose column refers to BIZ_PSN_BASEINFO.CODE in SYS_COLREFS. The person query limits the
 * rows by the current user's row rights (SYS_ROWAUTH). The pay report's column designer saves its columns
 * (BIZ_OTH_RPTCOLS) as columns of the pay table BIZ_GZ, each listed in BIZ_GZ_COLS.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cyroto.Common.ContextCache;
using Cyroto.Data.DataBase;

namespace Cyroto.BO
{
    public partial class LoginBO
    {
        /// <summary>
        /// 其它数据中编码为 Code 的表格：单元格按行号、列号排成的表
        /// </summary>
        public DataTable GetOthData(string Code)
        {
            // Query logs any exception and returns null, so null here means the query failed. An
            // unknown Code gives an empty table, because the subquery yields no ID and the
            // comparison matches no cell.
            DataTable cells = Query("select CELLROW, CELLCOLUMN, CONTENT from BIZ_OTH_MODECELL where OFDATA = (select ID from BIZ_OTH_MODEDATA where CODE = @p0)", Code);
            if (cells == null)
            {
                return null;
            }
            // The grid grows to fit the largest row and column indexes seen, and the columns keep
            // the DataTable's default names. For example, a single cell at CELLROW 2 and
            // CELLCOLUMN 1 gives 3 rows and 2 columns, with only [2][1] set and every other slot
            // DBNull.
            DataTable dt = new DataTable("BIZ_OTH_MODECELL");
            foreach (DataRow cell in cells.Rows)
            {
                int row = Convert.ToInt32(cell["CELLROW"]);
                int col = Convert.ToInt32(cell["CELLCOLUMN"]);
                while (dt.Columns.Count <= col)
                {
                    dt.Columns.Add();
                }
                while (dt.Rows.Count <= row)
                {
                    dt.Rows.Add(dt.NewRow());
                }
                // A later cell with the same row and column overwrites an earlier one.
                dt.Rows[row][col] = cell["CONTENT"];
            }
            return dt;
        }
        /// <summary>
        /// 资质津贴：最高的资质价格全额，其余各按一半计；没有资质为 0
        /// </summary>
        public decimal GetQualPrice(string Name)
        {
            // Prices are sorted in descending order, so index 0 is the highest and gets the full
            // amount. For example, prices 300, 200 and 100 give 300 + 100 + 50 = 450. A failed
            // query (null) gives 0, the same as having no qualification.
            DataTable dt = Query("select BIZ_OTH_QUALIFICATION.QUALPRICE from BIZ_PSN_SPVSQUALINFO,BIZ_OTH_QUALIFICATION where BIZ_PSN_SPVSQUALINFO.NAME = @p0 and BIZ_OTH_QUALIFICATION.QUALCODE = BIZ_PSN_SPVSQUALINFO.QUALNAME order by BIZ_OTH_QUALIFICATION.QUALPRICE desc", Name);
            decimal price = 0;
            for (int i = 0; dt != null && i < dt.Rows.Count; i++)
            {
                decimal p = Convert.ToDecimal(dt.Rows[i][0]);
                price += i == 0 ? p : p / 2;
            }
            return price;
        }
        /// <summary>
        /// 按当前用户对表的行权限查询 Columns 列；结果各列的标题为 Columns 中对应的"表.列"。
        /// Extra 未用（调用方都传空）
        /// </summary>
        public DataTable GetDataWithRowAuth(string TableName, string Columns, string Where, string OrderBy, string Extra)
        {
            // Each SYS_ROWAUTH row for the current user and this table, with the table name
            // compared case-insensitively, holds one SQL condition. All of them are ANDed onto
            // Where, so more rules narrow the result. A null result means the rights query itself
            // failed.
            DataTable auth = Query("select EXPRESSION from SYS_ROWAUTH where USERNAME = @p0 and upper(UNAUTBL) = upper(@p1)", ServerLoginInfos.ServerLoginInfo.UserName, TableName);
            if (auth == null)
            {
                return null;
            }
            // Where goes inside parentheses and must be a non-empty condition, because "where ()"
            // is not valid SQL.
            string sql = "select " + Columns + " from " + TableName + " where (" + Where + ")";
            foreach (DataRow row in auth.Rows)
            {
                sql += " and (" + row[0] + ")";
            }
            DataTable dt = GetDataTable(OrderBy == "" ? sql : sql + " order by " + OrderBy);
            // Captions are set only when the comma split gives exactly as many parts as the result
            // has columns. For example, "A.NAME, A.CODE" gives the captions "A.NAME" and "A.CODE".
            // With "*", or with an expression that contains a comma, the counts differ and the
            // default captions stay.
            string[] captions = Columns.Split(',');
            for (int i = 0; dt != null && captions.Length == dt.Columns.Count && i < captions.Length; i++)
            {
                dt.Columns[i].Caption = captions[i].Trim();
            }
            return dt;
        }
        /// <summary>
        /// 保存工资报表的列设计（BIZ_OTH_RPTCOLS 的行，含标为删除的行）：新列加到工资表 BIZ_GZ（类型"数字"为金额列，如同所带的金额列从 0 起：重算的公式逐个解析其金额），
        /// 改名的列在 BIZ_GZ 中随之改名，删去的列从 BIZ_GZ 删去；BIZ_GZ_COLS 照此登记各列（ID 同设计行）
        /// </summary>
        public int SaveTblStruct(DataTable Cols)
        {
            try
            {
                DataService ds = DataServer;
                // 空列名 SQL Server 不收，SQLite 却会加一个无名的列；先查过各行，拒收时什么也不改
                foreach (DataRow row in Cols.Rows)
                    if ((row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified) && row["COLNAME"].ToString() == "")
                        return -1;
                // An exception at any row skips ds.Update(Cols), so Cols keeps its row states, and
                // the catch logs and returns -1.
                foreach (DataRow row in Cols.Rows)
                {
                    if (row.RowState == DataRowState.Unchanged)
                        continue;
                    bool added = row.RowState == DataRowState.Added;
                    // 不经 增加、直接在设计器新行中键入的行没有 ID
                    if (added && row["ID"].ToString() == "")
                        row["ID"] = Guid.NewGuid().ToString();
                    // Deleted rows expose only their Original version and added rows have none, so
                    // old is the name before editing, or null for a new row.
                    string old = added ? null : row["COLNAME", DataRowVersion.Original].ToString();
                    // The structure of BIZ_GZ is read again for each row, so a column added or
                    // renamed by an earlier row is seen by later ones.
                    DataColumnCollection gz = ds.GetTableStruct("BIZ_GZ").Columns;
                    // The BIZ_GZ_COLS entry is always removed first and written again below, so an
                    // edit becomes delete-then-insert by ID. A deleted row is removed under its
                    // Original ID.
                    ds.ExcuteCommand("delete from BIZ_GZ_COLS where ID = @p0", new object[] { row["ID", added ? DataRowVersion.Current : DataRowVersion.Original] });
                    if (row.RowState == DataRowState.Deleted)
                    {
                        // A deleted design row drops its pay column only if BIZ_GZ still has a
                        // column under the original name.
                        if (gz.Contains(old))
                            ds.ExcuteCommand("alter table [BIZ_GZ] drop column [" + old + "]");
                        continue;
                    }
                    string name = row["COLNAME"].ToString();
                    // Nothing is altered when BIZ_GZ already has a column with this name, whether
                    // the name is unchanged or matches another column. Otherwise an edited row
                    // whose old column exists is renamed, for example from 奖金 to 绩效. An added row,
                    // or one whose old column is gone, gets a new column: "数字" makes DECIMAL(18,4)
                    // DEFAULT 0 and any other type makes NVARCHAR(255).
                    if (!gz.Contains(name))
                        ds.ExcuteCommand(old != null && gz.Contains(old) ? "alter table [BIZ_GZ] rename column [" + old + "] to [" + name + "]"
                            : "alter table [BIZ_GZ] add [" + name + "] " + (row["COLTYPE"].ToString() == "数字" ? "DECIMAL(18,4) DEFAULT 0" : "NVARCHAR(255)"));
                    ds.ExcuteCommand("insert into BIZ_GZ_COLS (ID, COLNAME, COLORDER, COLTYPE) values (@p0, @p1, @p2, @p3)", new object[] { row["ID"], name, row["COLORDER"], row["COLTYPE"] });
                }
                // The design rows are saved only after every BIZ_GZ change and BIZ_GZ_COLS entry
                // has gone through.
                ds.Update(Cols);
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "SaveTblStruct", ex);
                return -1;
            }
        }
        /// <summary>
        /// 别的表中是否有引用该人员编码的数据
        /// </summary>
        public bool DelePSNiFlag(string Code)
        {
            // The first referencing table with a matching row ends the search with true.
            // Exceptions from DataServer are not caught here.
            foreach (string[] r in PersonRefs())
            {
                if (DataServer.GetDataTable("select " + r[1] + " from " + r[0] + " where " + r[1] + " = @p0", new object[] { Code }).Rows.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 删除人员及别的表中引用其编码的数据
        /// </summary>
        public int DeleAllPSNName(string Code)
        {
            // References are deleted before the person row. The first negative Run result returns
            // -1 and leaves the deletes already done in place.
            foreach (string[] r in PersonRefs())
            {
                if (Run("delete from " + r[0] + " where " + r[1] + " = @p0", Code) < 0)
                {
                    return -1;
                }
            }
            return Run("delete from BIZ_PSN_BASEINFO where CODE = @p0", Code) < 0 ? -1 : 1;
        }
        /// <summary>
        /// 参照人员编码的表和列
        /// </summary>
        private List<string[]> PersonRefs()
        {
            List<string[]> refs = new List<string[]>();
            // Each entry is {table, column} for a column whose SYS_COLREFS target is
            // BIZ_PSN_BASEINFO.CODE, in any letter case. BIZ_PSN_BASEINFO itself is excluded, so
            // the person row is deleted only by DeleAllPSNName's final statement.
            foreach (DataRow row in DataServer.GetDataTable("select TABLENAME, COLNAME from SYS_COLREFS where upper(REFEDCOLEXP) = 'BIZ_PSN_BASEINFO.CODE' and upper(TABLENAME) <> 'BIZ_PSN_BASEINFO'").Rows)
            {
                refs.Add(new string[] { row[0].ToString(), row[1].ToString() });
            }
            return refs;
        }
    }
}

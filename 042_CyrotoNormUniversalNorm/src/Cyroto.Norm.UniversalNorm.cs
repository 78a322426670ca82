/*
 * Helpers for report forms built on FarPoint Spread sheets. They read and write condition tags on
 * cells, build column lists and WHERE clauses for data binding, and fill cells from scalar
 * queries. They also switch chart redrawing on and off, number auto-numbered columns, and keep a
 * shared dictionary of global values. ParseCondition replaces fixed date and login placeholders,
 * then bracketed cell, tree-node and global references, so GlobleValues must be filled before
 * conditions that use globals are parsed. Database access goes through DACClient, and column
 * metadata comes from the cached table dictionary: table 1 holds column definitions and table 38
 * holds code data.
 */
namespace Cyroto.Norm.UniversalNorm
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using FarPoint.Win.Spread;
    using Cyroto.Auths.Runtime;
    using Cyroto.Client;
    using Cyroto.Client.BizUI;
    using Cyroto.Client.BizUIS;
    using Cyroto.Common.Encoder;
    using Cyroto.Common.ContextCache;
    using Cyroto.Common.Split;
    using Cyroto.Interfaces;

    public partial class NormUtility
    {
        /// <summary>
        /// Gets an instance from the given assembly and class through Agent.GetCellMthdInstance. It
        /// then calls the public method on it that takes (object, AddInArgs), using the name
        /// "AddIn" when MethodName is empty. The result is false when DLL or Class is empty or the
        /// instance is not an AddInBase. It is also false when anything throws, which covers a
        /// missing method (GetMethod returns null, so Invoke fails) and a return value that is not
        /// a bool (the cast fails).
        /// </summary>
        public static bool InvokeAddIn(string DLL, string Class, string MethodName, object sender, AddInArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(DLL) || string.IsNullOrEmpty(Class))
                {
                    return false;
                }
                if (string.IsNullOrEmpty(MethodName))
                {
                    MethodName = "AddIn";
                }
                // The AddInBase check comes before reflection, so an instance of any other type is
                // rejected without any call being made.
                object addIn = Cyroto.Services.Agent.GetCellMthdInstance(DLL, Class);
                if (!(addIn is AddInBase))
                {
                    return false;
                }
                Type type = addIn.GetType();
                return (bool) type.GetMethod(MethodName, new Type[] { typeof(object), typeof(AddInArgs) }).Invoke(addIn, new object[] { sender, e });
            }
            catch
            {
                return false;
            }
        }

        #region 报表条件数据结构

        /// <summary>
        /// 取得单元格的条件内容
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowNum"></param>
        /// <param name="colNum"></param>
        /// <returns></returns>
        public static string GetRPTConditon(SheetView sheet, int rowNum, int colNum)
        {
            // The condition is stored in the cell's tag under the @CELLCONDITION item. The code
            // and description getters below parse this text as a serialized condition data set.
            TagerStruct conditon = cellUtility.GetSheetTagItem(sheet, rowNum, colNum, "@CELLCONDITION");

            return conditon.Content;
        }

        /// <summary>
        /// 设置单元格标签对应的内容
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowNum"></param>
        /// <param name="colNum"></param>
        /// <returns></returns>
        public static void SetRPTConditon(SheetView sheet, int rowNum, int colNum, string Value)
        {
            // Stores Value under the @CELLCONDITION tag item that GetRPTConditon reads back. The
            // getters deserialize it into the GetRPTConditionStruct schema.
            cellUtility.AddSheetTagItem(sheet, rowNum, colNum, "@CELLCONDITION", Value);
        }

        /// <summary>
        /// 取得条件内容。 返回报表条件数据集结构
        /// </summary>
        /// <returns></returns>
        public static DataSet GetRPTConditionStruct()
        {
            // Builds the empty schema used to read a stored condition. Table 0, "CODE", holds the
            // WHERE expression and table 1, "DESCRIPTION", holds its display text. Each has one
            // string column, VALUE, and only the first row of each is read.
            DataSet conditionDS = new DataSet("CONDITION");
            DataTable mainTB = new DataTable("CODE");
            mainTB.Columns.Add(new DataColumn("VALUE", typeof(string)));
            conditionDS.Tables.Add(mainTB);

            mainTB = new DataTable("DESCRIPTION");
            mainTB.Columns.Add(new DataColumn("VALUE", typeof(string)));
            conditionDS.Tables.Add(mainTB);

            return conditionDS;
        }

        /// <summary>
        /// 取得条件代码
        /// </summary>
        /// <returns></returns>
        public static string GetRPTConditionCode(SheetView sheet, int rowNum, int colNum)
        {
            string contion = GetRPTConditon(sheet, rowNum, colNum);
            if (string.IsNullOrEmpty(contion))
            {
                return "";
            }

            DataSet conditionDS = GetRPTConditionStruct();
            // DeSerialize fills the empty schema from the stored text. A null result, fewer than
            // two tables or no CODE row all yield "".
            conditionDS = DeSerialize(conditionDS, contion);
            if ((conditionDS != null) && (conditionDS.Tables.Count >= 2) && (conditionDS.Tables[0].Rows.Count > 0))
            {
                return conditionDS.Tables[0].Rows[0][0].ToString();
            }
            return "";
        }

        /// <summary>
        /// 取得条件显示描述
        /// </summary>
        /// <returns></returns>
        public static string GetRPTConditionDescription(SheetView sheet, int rowNum, int colNum)
        {
            string contion = GetRPTConditon(sheet, rowNum, colNum);
            if (string.IsNullOrEmpty(contion))
            {
                return "";
            }

            DataSet conditionDS = GetRPTConditionStruct();
            conditionDS = DeSerialize(conditionDS, contion);
            // This getter also requires a CODE row, so a description stored without a code still
            // yields "".
            if ((conditionDS != null) && (conditionDS.Tables.Count >= 2) && (conditionDS.Tables[0].Rows.Count > 0) && (conditionDS.Tables[1].Rows.Count > 0))
            {
                return conditionDS.Tables[1].Rows[0][0].ToString();
            }
            return "";
        }
        #endregion

        #region  数据绑定查询语句解析
        /// <summary>
        /// 取得查询语句
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="Cols"></param>
        /// <returns></returns>
        public static string GetSelectStr(string TableName, List<IRPTTager> Cols)
        {
            string tableName = TableName;
            List<IRPTTager> listCols = Cols;

            #region 去掉重复的列
            // Builds the comma-separated column list for a SELECT. Each tag's Content is kept in
            // order with duplicates dropped, and then the table's ID, SYSTEM_DEFAULT_NORM_CODE and
            // SCPT columns are added if they are not already there. Example: table T with tags
            // "T.A", "T.B", "T.A" gives "T.A,T.B,T.ID,T.SYSTEM_DEFAULT_NORM_CODE,T.SCPT".
            List<string> slistCol = new List<string>();

            for (int i = 0; i < listCols.Count; i++)
            {
                string col;

                col = listCols[i].Content;

                if (!slistCol.Contains(col))
                    slistCol.Add(col);
            }
            #endregion

            #region 要查询主键列
            IRPTTager irpt = new RPTTager();
            irpt.TypeFlag = "@COLUMN";
            irpt.Content = tableName + ".ID";
            // listCols is the caller's own list, so the three built-in @COLUMN tags are appended
            // to Cols as well, and every call appends three more.
            listCols.Add(irpt);
            if (!slistCol.Contains(irpt.Content))
                slistCol.Add(irpt.Content);
            #endregion

            #region 要查询默认内置列
            irpt = new RPTTager();
            irpt.TypeFlag = "@COLUMN";
            irpt.Content = tableName + ".SYSTEM_DEFAULT_NORM_CODE";
            listCols.Add(irpt);
            if (!slistCol.Contains(irpt.Content))
                slistCol.Add(irpt.Content);
            #endregion

            #region 要查询安全策略组列
            irpt = new RPTTager();
            irpt.TypeFlag = "@COLUMN";
            irpt.Content = tableName + ".SCPT";
            listCols.Add(irpt);
            if (!slistCol.Contains(irpt.Content))
                slistCol.Add(irpt.Content);
            #endregion

            string cols = "";
            for (int i = 0; i < slistCol.Count; i++)
            {
                cols = cols + slistCol[i] + ",";
            }
            // TrimEnd drops the trailing comma. With no input tags the result still lists the
            // three built-in columns.
            cols = cols.Trim().TrimEnd(",".ToCharArray());//去掉逗号后返回

            return cols;

        }
        /// <summary>
        /// 解析查询语句
        /// </summary>
        /// <param name="ConExp"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public static string ParseCondition(int CellX, int CellY, string ConExp, SheetView sheet, TreeNode Node, int AddRows)
        {
            #region  设置用户变量数据
            // First phase: every occurrence of each fixed placeholder is replaced. The date
            // placeholders cover today and the first and last day of the current week, month,
            // quarter and year, formatted by TransDate. The others are the login's user name, role
            // code, first position and first department.
            string s_today = TransDate(DateTime.Today);
            ConExp = ConExp.Replace("@VALUE_TODAY", s_today);

            s_today = TransDate(GetFirstDayOfWeek(DateTime.Today));
            ConExp = ConExp.Replace("@VALUE_MONDAY", s_today);

            s_today = TransDate(GetLastDayOfWeek(DateTime.Today));
            ConExp = ConExp.Replace("@VALUE_SUNDAY", s_today);

            s_today = TransDate(GetFirstDayOfMonth(DateTime.Today));
            ConExp = ConExp.Replace("@VALUE_FIRSTOFMONTH", s_today);

            s_today = TransDate(GetLastDayOfMonth(DateTime.Today));
            ConExp = ConExp.Replace("@VALUE_LASTOFMONTH", s_today);

            s_today = TransDate(GetFirstDayOfQuarter(DateTime.Today));
            ConExp = ConExp.Replace("@VALUE_FIRSTOFQUARTER", s_today);

            s_today = TransDate(GetLastDayOfQuarter(DateTime.Today));
            ConExp = ConExp.Replace("@VALUE_LASTOFQUARTER", s_today);

            s_today = TransDate(GetFirstDayOfYear(DateTime.Today));
            ConExp = ConExp.Replace("@VALUE_FIRSTOFYEAR", s_today);

            s_today = TransDate(GetLastDayOfYear(DateTime.Today));
            ConExp = ConExp.Replace("@VALUE_LASTOFYEAR", s_today);


            string user = ClientLoginInfos.ClientLoginInfo.UserName;
            // QuoteSqlValue only doubles single quotes, so the value is inserted without
            // surrounding quotes. A null user name comes back as null, and string.Replace with a
            // null replacement removes the placeholder.
            ConExp = ConExp.Replace("@VALUE_USERS", QuoteSqlValue(user));

            string userRole = ClientLoginInfos.ClientLoginInfo.UserRoleCode;
            ConExp = ConExp.Replace("@VALUE_ROLE", QuoteSqlValue(userRole));

            string userPost = "";
            // Only the first position and the first department returned are used. When none is
            // found the placeholder becomes an empty string.
            AuthUnitStruct[] position = AuthCommonRuntime.GetPosition(user);
            if ((position != null) && (position.Length > 0))
            {
                userPost = position[0].AuthActor;
            }
            ConExp = ConExp.Replace("@VALUE_POST", QuoteSqlValue(userPost));

            string userDepart = "";
            AuthUnitStruct[] dep = AuthCommonRuntime.GetDepartment(user);
            if ((dep != null) && (dep.Length > 0))
            {
                userDepart = dep[0].AuthActor;
            }
            ConExp = ConExp.Replace("@VALUE_DEP", QuoteSqlValue(userDepart));

            #endregion

            #region 解析查询条件

            // Second phase: each segment between 【 and 】 is a reference. @CELL_r_c reads the sheet
            // cell, @TREE_name reads a field of Node through GetNodeText, and @GLOBLEFIELD_key
            // reads GlobleValues. The whole bracketed token is then replaced by the value with its
            // quotes doubled.
            string[] conditions = Spliter.SplitString(ConExp, "【", "】");
            for (int i = 0; i < conditions.Length; i++)
            {
                #region 取得加入后的源数据
                string condition = conditions[i];
                // A segment no longer found in the expression is skipped. This happens, for
                // example, when an identical token was already replaced by an earlier iteration,
                // since Replace changes every occurrence.
                int k = ConExp.IndexOf(condition);
                if (k == -1)
                    continue;
                if (condition.StartsWith("@CELL_"))//取得单元格的值
                {
                    // The cell reference gives a row offset and a column offset separated by "_",
                    // and both must parse as integers. Otherwise the token is left as it is.
                    string content = condition.Substring(6, condition.Length - 6);
                    if (content.IndexOf("_") != -1)
                    {
                        string[] XYs = Spliter.SplitString(content, "_");
                        if (XYs.Length == 2)
                        {
                            int X;
                            int Y;
                            bool convet;
                            convet = int.TryParse(XYs[0], out X);
                            if (!convet)
                            {
                                continue;
                            }
                            convet = int.TryParse(XYs[1], out Y);
                            if (!convet)
                            {
                                continue;
                            }
                            // Trace with CellX 3, CellY 2, AddRows 5 and token 【@CELL_1_-1】: X = 1
                            // + 5 + 3 = 9 and Y = -1 + 2 = 1, so cell (9,1) is read. AddRows is
                            // added only when it is positive.
                            if (AddRows > 0)
                            {
                                X = X + AddRows;
                            }
                            X = CellX + X;
                            Y = CellY + Y;
                            // When the cell lies beyond the sheet's row or column count, the token
                            // stays unreplaced. An empty cell gives an empty string.
                            if ((sheet.RowCount >= (X + 1)) && (sheet.ColumnCount >= (Y + 1)))
                            {
                                object obj = sheet.Cells[X, Y].Value;
                                string content2 = "";
                                if (obj != null)
                                {
                                    content2 = obj.ToString();
                                }
                                ConExp = ConExp.Replace("【" + condition + "】", QuoteSqlValue(content2));
                            }
                        }
                    }
                }
                if (condition.StartsWith("@TREE_"))// 取得树感知节点值
                {
                    string content = condition.Substring(6, condition.Length - 6);
                    // Without a node, @TREE_ tokens stay in the expression.
                    if (!object.ReferenceEquals(Node, null))
                    {
                        string value = Cyroto.Client.BizCommon.GetNodeText(Node, content);
                        ConExp = ConExp.Replace("【" + condition + "】", QuoteSqlValue(value));
                    }
                }
                // A global key missing from GlobleValues is substituted as an empty string, so the
                // token is always replaced.
                string G = "@GLOBLEFIELD_";
                if (condition.StartsWith(G))// 取得全局变量内容
                {
                    string content = condition.Substring(G.Length, condition.Length - G.Length);

                    string value = "";
                    if (GlobleValues.ContainsKey(content))
                    {
                        value = GlobleValues[content].ToString();
                    }
                    ConExp = ConExp.Replace("【" + condition + "】", QuoteSqlValue(value));
                }
                #endregion
            }
            #endregion

            return ConExp;
        }
        /// <summary>
        /// 绑定查询条件位置的单元格的值。
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="cols"></param>
        public static void BindConditionCell(SheetView sheet,string tableName, TreeNode node, List<IRPTTager> cols, int AddRows)
        {
            // For each bound tag, the row is shifted by AddRows when positive, and that cell's
            // condition code is read and parsed. The method then runs SELECT Content FROM
            // tableName WHERE condition as a scalar query and writes the result back into the same
            // cell.
            for (int i = 0; i < cols.Count; i++)
            {
                int X = cols[i].X;
                int Y = cols[i].Y;
                if (AddRows > 0)
                {
                    X = X + AddRows;
                }
                string bindCol = cols[i].Content;
                string bindConditon = GetRPTConditionCode(sheet, X, Y);

                #region 解析查询条件
                // ParseCondition receives the already shifted X together with AddRows, so a
                // @CELL_r_c reference resolves to the tag row plus twice AddRows plus r. Example:
                // tag row 2, AddRows 3 and @CELL_1_0 give row 1 + 3 + 5 = 9.
                bindConditon = ParseCondition(X, Y, bindConditon, sheet, node, AddRows);
                #endregion

                string strSQL = "SELECT " + bindCol + " FROM " + tableName + " WHERE " + bindConditon + "";
                object result = DACClient.ExcuteScalar(strSQL);
                // A null scalar is stored as DBNull, so a query with no matching row clears the
                // cell.
                if (result == null)
                {
                    result = DBNull.Value;
                }

                // The query still runs when the shifted cell lies outside the sheet; only the
                // write is skipped.
                if ((sheet.RowCount >= (X + 1)) && (sheet.ColumnCount >= (Y + 1)))
                {
                    sheet.Cells[X, Y].Value = result;
                }
            }
        }
        #endregion

        #region 锁定图表边框

        /// <summary>
        /// Applies the sheet overload to each sheet of the control. An exception stops the loop
        /// silently, leaving later sheets unchanged.
        /// </summary>
        public static void LockChart(CellControl Cell)
        {
            try
            {
                for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                {
                    LockChart(Cell.Cell.Sheets[i]);
                }

            }
            catch
            { }
        }

        public static void LockChart(SheetView sheet)
        {
            try
            {
                int ActiveRow = sheet.ActiveRowIndex;
                int ActiveCol = sheet.ActiveColumnIndex;

                string tagType = "@CHARTWIZARD";
                TagerStruct[] tagers = cellUtility.GetSheeTagItems(sheet, tagType);
                for (int k = 0; k < tagers.Length; k++)
                {
                    if (tagers[k].Content == "")
                        continue;
                    int X = tagers[k].X;
                    int Y = tagers[k].Y;
                    if (sheet.Cells[X, Y].CellType is ChartTypeNew)
                    {
                        ChartTypeNew chartType = sheet.Cells[X, Y].CellType as ChartTypeNew;
                        if (object.ReferenceEquals(chartType, null))
                        {
                            continue;
                        }
                        chartType.chartForm.IsReDraw = false;
                    }
                }
            }
            catch
            { }
        }

        public static void UnLockChart(CellControl Cell)
        {
            try
            {
                for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                {
                    UnLockChart(Cell.Cell.Sheets[i]);
                }

            }
            catch
            { }
        }

        /// <summary>
        /// Same tag and type checks as LockChart(SheetView), but sets IsReDraw to true. It does not
        /// force a draw the way ReDrawChart does.
        /// </summary>
        public static void UnLockChart(SheetView sheet)
        {
            try
            {
                int ActiveRow = sheet.ActiveRowIndex;
                int ActiveCol = sheet.ActiveColumnIndex;

                string tagType = "@CHARTWIZARD";
                TagerStruct[] tagers = cellUtility.GetSheeTagItems(sheet, tagType);
                for (int k = 0; k < tagers.Length; k++)
                {
                    if (tagers[k].Content == "")
                        continue;
                    int X = tagers[k].X;
                    int Y = tagers[k].Y;
                    if (sheet.Cells[X, Y].CellType is ChartTypeNew)
                    {
                        ChartTypeNew chartType = sheet.Cells[X, Y].CellType as ChartTypeNew;
                        if (object.ReferenceEquals(chartType, null))
                        {
                            continue;
                        }
                        chartType.chartForm.IsReDraw = true;
                    }
                }
            }
            catch
            { }
        }
        #endregion

        /// <summary>
        /// 刷新图表
        /// </summary>
        /// <param name="cell"></param>
        public static void RefreshCell(CellControl Cell)
        {
            // Makes each sheet active in turn, pausing 10 ms before each one, and runs the sheet
            // refresh on it. It then restores the sheet that was active at the start. The restore
            // is inside the try, so an exception leaves a different sheet active.
            try
            {
                SheetView activeSheet = Cell.Cell.ActiveSheet;
                for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                {
                    System.Threading.Thread.Sleep(10);

                    Cell.Cell.ActiveSheet = Cell.Cell.Sheets[i];
                    RefreshCell(Cell.Cell.Sheets[i]);
                 
                }
                Cell.Cell.ActiveSheet = activeSheet;

            }
            catch
            { }
        }

        public static void RefreshCell(SheetView sheet)
        {
            try
            {
                int ActiveRow = sheet.ActiveRowIndex;
                int ActiveCol = sheet.ActiveColumnIndex;

                string tagType = "@CHARTWIZARD";
                TagerStruct[] tagers = cellUtility.GetSheeTagItems(sheet, tagType);
                for (int k = 0; k < tagers.Length; k++)
                {
                    if (tagers[k].Content == "")
                        continue;
                    int X = tagers[k].X;
                    int Y = tagers[k].Y;
                    sheet.SetActiveCell(X, Y);
                }
                sheet.SetActiveCell(ActiveRow, ActiveCol);
            }
            catch
            { }
        }

        /// <summary>
        /// Sheets are processed without being made active, unlike RefreshCell(CellControl).
        /// </summary>
        public static void ReDrawChart(CellControl Cell)
        {
            try
            {
                for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                {
                    ReDrawChart(Cell.Cell.Sheets[i]);
                }

            }
            catch
            { }
        }

        /// <summary>
        /// For each chart cell, re-enables redraw, calls ForceDraw and activates the cell. It then
        /// restores the saved active cell.
        /// </summary>
        public static void ReDrawChart(SheetView sheet)
        {
            try
            {
                int ActiveRow = sheet.ActiveRowIndex;
                int ActiveCol = sheet.ActiveColumnIndex;

                string tagType = "@CHARTWIZARD";
                TagerStruct[] tagers = cellUtility.GetSheeTagItems(sheet, tagType);
                for (int k = 0; k < tagers.Length; k++)
                {
                    if (tagers[k].Content == "")
                        continue;
                    int X = tagers[k].X;
                    int Y = tagers[k].Y;
                    if (sheet.Cells[X, Y].CellType is ChartTypeNew)
                    {
                        ChartTypeNew chartType = sheet.Cells[X, Y].CellType as ChartTypeNew;
                        if (object.ReferenceEquals(chartType, null))
                        {
                            continue;
                        }
                        chartType.chartForm.IsReDraw = true;
                        chartType.chartForm.ForceDraw();
                        sheet.SetActiveCell(X, Y);
                    }
                }
                sheet.SetActiveCell(ActiveRow, ActiveCol);
            }
            catch
            { }
        }

        #region 自动赋值

        /// <summary>
        /// Doubles each single quote so the text can sit inside a single-quoted SQL literal, for
        /// example O'Brien becomes O''Brien. No surrounding quotes are added, and null stays null.
        /// </summary>
        private static string QuoteSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 取得系统自动计算的下一个值
        /// </summary>
        /// <param name="colName"></param>
        /// <returns></returns>
        public static int GetAutoNextValue(string TableName, string ColName)
        {
            // Returns MAX(column) + 1 when the column's display type, trimmed and upper-cased, is
            // AUTONUM, and 1 otherwise. For example, a maximum of 41 gives 42. Any failure also
            // yields 1, including an empty table whose MAX is DBNull, since Convert.ToInt32 throws
            // on DBNull.
            int ret = 1;
            try
            {
                string dispType = Cyroto.Client.BizCommon.GetColDispType(TableName, ColName).ToUpper().Trim();
                if (dispType.Equals("AUTONUM"))
                {
                    string strSQL2 = "select  Max(" + ColName + ") as step from " + TableName + " ";
                    DataTable result = DACClient.GetDataTable(strSQL2);
                    // The alias is "step" but the lookup uses "Step". DataRow column lookup falls
                    // back to a case-insensitive match, so both name the same column.
                    int maxRet = Convert.ToInt32(result.Rows[0]["Step"]);
                    ret = maxRet + 1;
                }
            }
            catch
            {
                ret = 1;
            }

            return ret;
        }

        /// <summary>
        /// Like GetAutoNextValue, but leaves the row whose id equals ID out of the maximum, so a
        /// row being renumbered ignores its own value. Example: the row holds 42 and the next
        /// highest is 17, so the result is 18.
        /// </summary>
        public static int GetAutoNextValueWithoutIDRow(string TableName, string ColName, string ID)
        {
            int ret = 1;
            try
            {
                string dispType = Cyroto.Client.BizCommon.GetColDispType(TableName, ColName).ToUpper().Trim();
                if (dispType.Equals("AUTONUM"))
                {
                    string strSQL2 = "select  Max(" + ColName + ") as step from " + TableName + " where id <>'" + QuoteSqlValue(ID) + "' ";
                    DataTable result = DACClient.GetDataTable(strSQL2);
                    int maxRet = Convert.ToInt32(result.Rows[0]["Step"]);
                    ret = maxRet + 1;
                }
            }
            catch
            {
                ret = 1;
            }

            return ret;
        }

        /// <summary>
        /// Takes the maximum before the row is changed, then loads the row by ID, writes the new
        /// value into ColName and saves through UpdateRows100. If no row has that ID, Rows[0]
        /// throws and the exception is swallowed, so nothing is written.
        /// </summary>
        public static void SetAutoNextValueWithoutIDRow(string TableName, string ColName, string ID)
        {
            try
            {
                int IDValue = GetAutoNextValueWithoutIDRow(TableName, ColName, ID);

                DataSet dsRet = DACClient.GetDataSet("select * FROM " + TableName + " WHERE ID='" + QuoteSqlValue(ID) + "'");
                DataRow witerRow = dsRet.Tables[0].Rows[0];
                witerRow[ColName] = IDValue;
                int irw = DACClient.UpdateRows100(dsRet);
                dsRet.AcceptChanges();
            }
            catch
            { }
        }

        /// <summary>
        /// Looks up every AUTONUM column of the table in the cached column definitions and
        /// renumbers each one for the row. Each column costs one query and one update.
        /// </summary>
        public static void SetAutoNextValueWithoutIDRow(string TableName, string ID)
        {
            try
            {
                string expr = "TABLENAME = '" + TableName + "' and DISPTYPE='AUTONUM'";
                DataRow[] autoNumRows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select(expr);
                if ((autoNumRows != null) && (autoNumRows.Length > 0))
                {
                    foreach (DataRow row in autoNumRows)
                    {
                        SetAutoNextValueWithoutIDRow(TableName, row["COLNAME"].ToString(), ID);
                    }
                }
            }
            catch
            { }
        }

        #endregion

        /// <summary>
        /// 取得图标编辑结构的数据集
        /// </summary>
        /// <returns></returns>
        public static DataSet GetIconEditStruct()
        {
            // Empty schema for icon editing. MAIN holds image content, description and value, and
            // SUB has the same fields plus a leading SHEETID column.
            DataSet ds = new DataSet("IconEditStruct");
            DataTable mainTB = new DataTable("MAIN");
            ds.Tables.Add(mainTB);
            mainTB.Columns.Add(new DataColumn("IMAGECONTENT", typeof(string)));
            mainTB.Columns.Add(new DataColumn("DESCRIPTION", typeof(string)));
            mainTB.Columns.Add(new DataColumn("VALUE", typeof(string)));

            DataTable subTB = new DataTable("SUB");
            ds.Tables.Add(subTB);
            subTB.Columns.Add(new DataColumn("SHEETID", typeof(string)));
            subTB.Columns.Add(new DataColumn("IMAGECONTENT", typeof(string)));
            subTB.Columns.Add(new DataColumn("DESCRIPTION", typeof(string)));
            subTB.Columns.Add(new DataColumn("VALUE", typeof(string)));

            return ds;
        }

        #region 关联全局变量
        /// <summary>
        /// Schema for mapping fields to globals: each row of T1 maps a source key, FROMKey, to a
        /// global name, TOKey. SetTreeGlobleValue reads "FromKey", which resolves to FROMKey
        /// through the case-insensitive column lookup.
        /// </summary>
        public static DataSet GetGlobleFieldStruct()
        {
            DataSet ds = new DataSet("D1");
            DataTable mainTB = new DataTable("T1");
            ds.Tables.Add(mainTB);
            mainTB.Columns.Add(new DataColumn("FROMKey", typeof(string)));
            mainTB.Columns.Add(new DataColumn("TOKey", typeof(string)));

            return ds;
        }
        /// <summary>
        /// Writes a global value into the cell of ColName on the active row. This happens only when
        /// HaveGlobleREF links the column to a global and that global exists in GlobleValues. A
        /// missing table name, link or cell returns quietly, and an exception while assigning the
        /// value is ignored.
        /// </summary>
        public static void SetGlobleColValue(SheetView sheet, string ColName)
        {
            string tableName = GetTableName(sheet);

            if (string.IsNullOrEmpty(tableName))
            {
                return;
            }

            string _globleAssign;
            bool haveGlobal = HaveGlobleREF(tableName, ColName, out _globleAssign);
            if (!haveGlobal)
            {
                return;
            }

            Cell cell = GetCellByColName(sheet, sheet.ActiveRowIndex, ColName);
            if (object.ReferenceEquals(cell, null))
            {
                return;
            }

            if (GlobleValues.ContainsKey(_globleAssign))
            {
                object value = GlobleValues[_globleAssign];
                try
                {
                    cell.Value = value;
                }
                catch
                { }
            }

        }
        /// <summary>
        /// Makes two passes over the table's columns. First it gathers the linked globals whose
        /// code row has field type 000001 and asks the user for them in a single dialog. Then it
        /// fills every column from GlobleValues. Asking first means the answers are already stored
        /// when the second pass reads them.
        /// </summary>
        public static void SetGlobleColValue(SheetView sheet)
        {
            string tableName = GetTableName(sheet);
            if (string.IsNullOrEmpty(tableName))
            {
                return;
            }
            DataTable colretTB = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1];//数据表的列定义
            DataRow[] ColRetRows = colretTB.Select("TABLENAME = '" + tableName + "'");

            DataTable codetypeTB = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[38];//编码表数据

            //取得需要更新全局变量的列表
            List<string> askListG = new List<string>();

            for (int i = 0; i < ColRetRows.Length; i++)
            {
                string colName = ColRetRows[i]["COLNAME"].ToString();
                string _globleAssign;
                bool haveGlobal = HaveGlobleREF(tableName, colName, out _globleAssign);
                if (!haveGlobal || string.IsNullOrEmpty(_globleAssign))
                {
                    continue;
                }

                // A global with no code row, or with any field type other than 000001, is not
                // asked for. Its column is still filled in the second pass if a value already
                // exists.
                DataRow[] globleRows = codetypeTB.Select("COL_NRM_DETAILNAME = '" + _globleAssign + "'");
                if (globleRows.Length == 0)
                {
                    continue;
                }

                string FileTypeCode = globleRows[0]["COL_NRM_FILEDTYPE"].ToString();
                if (FileTypeCode == "000001")
                {
                    askListG.Add(_globleAssign);
                }

            }

            if (askListG.Count > 0)
            {
                SetAskGlobleValue(askListG);
            }

            for (int i = 0; i < ColRetRows.Length; i++)
            {
                string colName = ColRetRows[i]["COLNAME"].ToString();
                SetGlobleColValue(sheet, colName);

            }
        }

        ///<summary>
        ///设置列的全局变量值
        ///</summary>
        ///<param name="TableName">表名称</param>
        ///<param name="ColName">列名称</param>
        ///<param name="ID">ID值</param>
        public static void SetGlobleColValue(string TableName, string ColName, string ID)
        {
            #region 验证
            // Database version of the sheet overload. It loads ID and the column for the row whose
            // id equals ID, converts the global to the column's data type with Convert.ChangeType,
            // and saves the row. Conversion and query errors are swallowed, and nothing happens
            // when no row matches.
            string tableName = TableName;
            if (string.IsNullOrEmpty(tableName))
            {
                return;
            }

            string _globleAssign;
            bool haveGlobal = HaveGlobleREF(tableName, ColName, out _globleAssign);
            if (!haveGlobal)
            {
                return;
            }
            #endregion
            if (GlobleValues.ContainsKey(_globleAssign))
            {
                object value = GlobleValues[_globleAssign];
                try
                {
                    DataSet ds = DACClient.GetDataSet("select ID," + ColName + " from " + TableName + " where id = '" + QuoteSqlValue(ID) + "'");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        Type type = ds.Tables[0].Columns[ColName].DataType;
                        object o = Convert.ChangeType(value,type);
                        ds.Tables[0].Rows[0][ColName] = o;
                        DACClient.UpdateRows100(ds);
                    }
                }
                catch
                { }
            }

        }

        /// <summary>
        /// Row version of SetGlobleColValue(SheetView). It asks for globals of field type 000001
        /// first, then writes each linked column of the row with that ID, using one query and
        /// update per column.
        /// </summary>
        public static void SetGlobleColValue(string TableName, string ID)
        {
            string tableName = TableName;
            if (string.IsNullOrEmpty(tableName))
            {
                return;
            }
            DataTable colretTB = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1];//数据表的列定义
            DataRow[] ColRetRows = colretTB.Select("TABLENAME = '" + tableName + "'");

            DataTable codetypeTB = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[38];//编码表数据

            //取得需要更新全局变量的列表
            List<string> askListG = new List<string>();

            for (int i = 0; i < ColRetRows.Length; i++)
            {
                string colName = ColRetRows[i]["COLNAME"].ToString();
                string _globleAssign;
                bool haveGlobal = HaveGlobleREF(tableName, colName, out _globleAssign);
                if (!haveGlobal || string.IsNullOrEmpty(_globleAssign))
                {
                    continue;
                }

                DataRow[] globleRows = codetypeTB.Select("COL_NRM_DETAILNAME = '" + _globleAssign + "'");
                if (globleRows.Length == 0)
                {
                    continue;
                }

                string FileTypeCode = globleRows[0]["COL_NRM_FILEDTYPE"].ToString();
                if (FileTypeCode == "000001")
                {
                    askListG.Add(_globleAssign);
                }

            }

            if (askListG.Count > 0)
            {
                SetAskGlobleValue(askListG);
            }

            for (int i = 0; i < ColRetRows.Length; i++)
            {
                string colName = ColRetRows[i]["COLNAME"].ToString();
                SetGlobleColValue(TableName,colName, ID);

            }
        }

        /// <summary>
        /// Process-wide store read and written by every global-value method here, keyed by global
        /// field name. It is created on first read, and setting it to null makes the next read
        /// create a new empty dictionary.
        /// </summary>
        public static Dictionary<string, object> GlobleValues
        {
            get
            {
                if (_GlobleValues == null)
                {
                    _GlobleValues = new Dictionary<string, object>();
                }
                return _GlobleValues;
            }
            set { _GlobleValues = value; }
        }

        /// <summary>
        /// 向全局变量指定树节点表字段值
        /// </summary>
        /// <param name="Tree"></param>
        public static void SetTreeGlobleValue(TreeView Tree)
        {
            // For a CyrotoTreeView with a selected node, deserializes its GlobleRelationXML into
            // the mapping schema. For each row it reads the node's code for "@" + FromKey and
            // stores it under the TOKey name, overwriting any earlier value. Any other tree type,
            // no selection or empty XML leaves GlobleValues unchanged.
            if ((Tree == null) || object.ReferenceEquals(Tree.SelectedNode, null))
            {
                return;
            }
            if (!(Tree is CyrotoTreeView))
            {
                return;
            }
            CyrotoTreeView tree = Tree as CyrotoTreeView;

            string s = tree.GlobleRelationXML;
            //向全局变量赋值
            if (!string.IsNullOrEmpty(s))
            {
                DataSet conds = GetGlobleFieldStruct();
                conds = DataSetCoder.DeSerialize(conds, s);
                for (int i = 0; i < conds.Tables[0].Rows.Count; i++)
                {
                    string gField = conds.Tables[0].Rows[i]["TOKey"].ToString();
                    string fField = conds.Tables[0].Rows[i]["FromKey"].ToString();
                    string _fField = "@" + fField;
                    string value = Cyroto.Client.BizCommon.GetNodeCode(Tree.SelectedNode, _fField);
                    if (GlobleValues.ContainsKey(gField))
                    {
                        GlobleValues[gField] = value;
                    }
                    else
                    {
                        GlobleValues.Add(gField, value);
                    }
                }
            }

        }

        /// <summary>
        /// For each code row of field type 000003, turns the COL_NRM_CURRENTDATA token into a
        /// runtime value. The values are the user name, role code, first position, first
        /// department, current time, today, the month number or the year. Any other token stores
        /// DBNull, and existing entries are overwritten.
        /// </summary>
        public static void SetContextGlobleValue()
        {
            DataTable coddtypeTB = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[38];//编码表数据
            DataRow[] codeRows = coddtypeTB.Select("COL_NRM_FILEDTYPE = '000003'");
            for (int i = 0; i < codeRows.Length; i++)
            {
                string fieldName = codeRows[i]["COL_NRM_DETAILNAME"].ToString();
                string field = codeRows[i]["COL_NRM_CURRENTDATA"].ToString();

                object value = DBNull.Value;
                if (field == "@USER")
                {
                    value = ClientLoginInfos.ClientLoginInfo.UserName;
                }
                if (field == "@ROLE")
                {
                    value = ClientLoginInfos.ClientLoginInfo.UserRoleCode;
                }

                AuthUnitStruct[] authArry;
                if (field == "@POSITION")
                {
                    authArry = AuthCommonRuntime.GetPosition(ClientLoginInfos.ClientLoginInfo.UserName);
                    // Without a position or department the value stays DBNull.
                    if (authArry.Length > 0)
                    {
                        value = authArry[0].AuthActor;
                    }
                }

                if (field == "@DEP")
                {
                    authArry = AuthCommonRuntime.GetDepartment(ClientLoginInfos.ClientLoginInfo.UserName);
                    if (authArry.Length > 0)
                    {
                        value = authArry[0].AuthActor;
                    }
                }
                if (field == "@NOW")
                {
                    value = DateTime.Now;
                }

                if (field == "@TODAY")
                {
                    value = DateTime.Today;
                }

                if (field == "@THISMONTH")
                {
                    value = DateTime.Today.Month;
                }

                if (field == "@THISYEAY")
                {
                    value = DateTime.Today.Year;
                }

                //向全局变量赋值
                if (GlobleValues.ContainsKey(fieldName))
                {
                    GlobleValues[fieldName] = value;
                }
                else
                {
                    GlobleValues.Add(fieldName, value);
                }
            }
        }

        /// <summary>
        /// Shows the modal global-value form for the given names. On OK it copies every returned
        /// pair into GlobleValues, overwriting existing keys. Any other result changes nothing.
        /// RetunValue is read before the form is disposed.
        /// </summary>
        public static void SetAskGlobleValue(List<string> GlobleFields)
        {
            UserGlobalForm form = new UserGlobalForm();
            form.PlatFieldName = GlobleFields;
            form.ShowDialog();
            if (form.DialogResult != DialogResult.OK)
            {
                form.Dispose();
                return;
            }
            else
            {
                Dictionary<string, object> dics = form.RetunValue;
                form.Dispose();
                string[] keys = new string[dics.Count];
                dics.Keys.CopyTo(keys, 0);
                for (int i = 0; i < keys.Length; i++)
                {
                    string tField = keys[i];

                    //向全局变量赋值
                    if (GlobleValues.ContainsKey(tField))
                    {
                        GlobleValues[tField] = dics[tField];
                    }
                    else
                    {
                        GlobleValues.Add(tField, dics[tField]);
                    }
                }
            }
        }

        /// <summary>
        /// For each code row of field type 000004, stores the COL_NRM_CURRENTDATA text itself as
        /// the global value. Rows of type 000003 instead name a runtime token.
        /// </summary>
        public static void SetStaticGlobleValue()
        {
            DataTable coddtypeTB = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[38];//编码表数据
            DataRow[] codeRows = coddtypeTB.Select("COL_NRM_FILEDTYPE = '000004'");
            for (int i = 0; i < codeRows.Length; i++)
            {
                string fieldName = codeRows[i]["COL_NRM_DETAILNAME"].ToString();
                string field = codeRows[i]["COL_NRM_CURRENTDATA"].ToString();

                object value = field;
                //向全局变量赋值
                if (GlobleValues.ContainsKey(fieldName))
                {
                    GlobleValues[fieldName] = value;
                }
                else
                {
                    GlobleValues.Add(fieldName, value);
                }
            }
        }
        #endregion

    }
}

/*
 * Fetches the lowest N values of a field, ascending, for rows matching a key. The first value is
 * returned and each later one is written into the cells below an anchor cell on the sheet.
 * Evaluate stores the anchor position from args[5] and N from args[6] before the base formula
 * calls QueryTbl, so those fields must be set first. Missing rows are padded with blanks so all N
 * cells are written, and a query failure returns an empty string.
 */
using System;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using System.Data;

namespace Cyroto.Client
{
    /// <summary>
    /// 根据选取数据表和字段信息,返回字段计算后的最小值,按具体数据类型判断 
    /// </summary>
    public class GetMinByFieldMut : BaseFormular
    {
        /// <summary>
        /// Anchor row and column and the number of values to fetch, filled by Evaluate for
        /// QueryTbl.
        /// </summary>
        private int iRow;
        private int iCol;
        private int iRecordNum;

        public override string Name
        {
            get { return "GetMinByFieldMut"; }
        }

        public override object Evaluate(object[] args)
        {
            object[] tempArgs = new object[5] { args[0], args[1], args[2], args[3], args[4] };
            Cell cell = Sheet.Cells[args[5].ToString()];
            iCol = cell.Column.Index;
            iRow = cell.Row.Index;
            iRecordNum = Convert.ToInt32(args[6]);
            return base.Evaluate(tempArgs);
        }

        public override object QueryTbl(object sValue, string KeyField, string FindField, string sTableName, string CalFunc)
        {
            object obj = null;
            string parentTable = FindField.Substring(FindField.IndexOf(".") + 1);
            // Builds table.column directly instead of going through GetFieldByRefer.
            string QueryString = sTableName.Trim() + "." + parentTable.Trim();
            try
            {
                string sSQL = QueryString;

                sSQL = Computer.GetData(sSQL, " " + KeyField + "='" + Convert.ToString(sValue).Replace("'", "''") + "' ", " " + CalFunc + " Asc ", "", 0);

                if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    // Limits the result to N rows with Top, or with Limit on SQLite. Example: N =
                    // 4 produces "select Top 4 ".
                    sSQL = sSQL.Replace("select", "select Top " + iRecordNum.ToString() + " ");
                }
                else
                {
                    sSQL = sSQL + " Limit " + iRecordNum.ToString() + " ";
                }
                obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sSQL);
            }
            catch
            {
                return "";
            }
            DataTable dt = new DataTable();
            // A missing result gets a fresh one-column table so padding and the row 0 read still
            // work.
            if (obj == null)
            {
                dt.Rows.Clear();
                dt.Columns.Clear();
                dt.Columns.Add("Field");

            }
            else
                dt = obj as DataTable;

            int iCount = dt.Rows.Count;
            // Adds blank rows until there are N. Example: two rows returned with N = 5 adds three.
            while (iCount < iRecordNum)
            {
                DataRow drow = dt.NewRow();
                string sColType = dt.Columns[0].DataType.FullName;
                // DateTime columns reject an empty string, so DBNull is used as the blank.
                if (sColType == "System.DateTime")
                    drow[0] = DBNull.Value;
                else
                    drow[0] = "";
                dt.Rows.Add(drow);
                iCount++;
            }

            // Rows from index 1 onward are written below the anchor; row 0 is the value of the
            // formula itself.
            for (int i = 1; i < dt.Rows.Count; i++)
            {
                Sheet.Cells[iRow + i, iCol].Value = BizCommon.GetReferValue(sTableName.Trim(), parentTable.Trim(), dt.Rows[i][0]);
            }
            return BizCommon.GetReferValue(sTableName.Trim(), parentTable.Trim(), dt.Rows[0][0]);

        }
    }
}

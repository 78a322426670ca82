/*
 * The reference function of the database, dbo.ReferTo(table, column, value), that the cell
 * formulas (FormularBase.GetFieldByRefer) and report items put into their SQL for a column with a
 * reference (SYS_COLREFS): it returns the display text of the value. A dictionary reference
 * (EXPRESSION of DOCUMENTTYPE REF_DICTIONARY) reads SYS_DICTIONARY by its CODE class; a table
 * reference reads the display column of the referenced table, taken from the expression's CONTENT
 * data set (table 1: source table; table 0: ISCORECOL 1 is the code column, the first other row
 * the display column) or else from REFEDCOLEXP ("table.column", display column DESCRIPTION).
 * Without a reference, or with no match, the value itself comes back. SQLite functions see no
 * connection, so the function reads through a second connection to the file of the DataService
 * that last made a connection on this thread.
 */
using System;
using System.Data;
using Cyroto.Common.Encoder;
using Mono.Data.Sqlite;

namespace Cyroto.Data.DataBase
{
    public partial class DataService
    {
        [ThreadStatic]
        private static string _OpenedConnectionString;

        [SqliteFunction(Name = "REFERTO", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class ReferToFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                string value = Convert.ToString(args[2]);
                if (value == "" || _OpenedConnectionString == null)
                    return args[2];
                using (SqliteConnection cn = new SqliteConnection(_OpenedConnectionString))
                {
                    cn.Open();
                    DataTable refs = Query(cn, "select EXPRESSION, REFEDCOLEXP from SYS_COLREFS where upper(TABLENAME) = upper(@p0) and upper(COLNAME) = upper(@p1)", args[0], args[1]);
                    if (refs.Rows.Count == 0)
                        return args[2];
                    string exp = Convert.ToString(refs.Rows[0]["EXPRESSION"]);
                    string refCol = Convert.ToString(refs.Rows[0]["REFEDCOLEXP"]);
                    string docType = exp.Trim() == "" ? "" : XmlCoder.GetFistNodeInnerText(exp, "DOCUMENTTYPE").Trim().ToUpper();
                    DataTable text = null;
                    if (docType == "REF_DICTIONARY")
                        text = Query(cn, "select DESCRIPTION from SYS_DICTIONARY where CODECLASS = @p0 and CODE = @p1", XmlCoder.GetFistNodeInnerText(exp, "CODE").Trim(), value);
                    else
                    {
                        string refTable = "", codeCol = "", textCol = "";
                        string content = exp.Trim() == "" ? "" : XmlCoder.GetFistNodeInnerText(exp, "CONTENT");
                        if (content.Trim() != "")
                        {
                            DataSet ds = DataSetCoder.DeSerializeDataSetFromXml(content);
                            if (ds.Tables.Count < 2 || ds.Tables[1].Rows.Count == 0)
                                return args[2];
                            refTable = ds.Tables[1].Rows[0][0].ToString();
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                string core = row["ISCORECOL"].ToString().ToUpper();
                                if (core == "1" || core == "TRUE")
                                    codeCol = row["FROMCOL"].ToString();
                                else if (textCol == "")
                                    textCol = row["FROMCOL"].ToString();
                            }
                        }
                        else if (refCol.IndexOf('.') > 0)
                        {
                            refTable = refCol.Substring(0, refCol.IndexOf('.'));
                            codeCol = refCol.Substring(refCol.IndexOf('.') + 1);
                            textCol = "DESCRIPTION";
                        }
                        if (refTable == "" || codeCol == "")
                            return args[2];
                        text = Query(cn, "select " + (textCol == "" ? codeCol : textCol) + " from " + refTable + " where " + codeCol + " = @p0", value);
                    }
                    return text.Rows.Count > 0 && !(text.Rows[0][0] is DBNull) ? text.Rows[0][0] : args[2];
                }
            }

            private static DataTable Query(SqliteConnection cn, string sql, params object[] values)
            {
                using (SqliteCommand cmd = new SqliteCommand(sql, cn))
                {
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
                    DataTable dt = new DataTable();
                    new SqliteDataAdapter(cmd).Fill(dt);
                    return dt;
                }
            }
        }
    }
}

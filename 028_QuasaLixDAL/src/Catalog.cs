/*
 * Reads catalog rows from GWB_CATALOG and turns each into a CatalogInfo, resolving the action,
 * link target, order number and a ready-made opening anchor tag for every row. Every public method
 * builds its SQL text, opens a reader through a new DataService, maps rows through the same
 * ordinal-based steps, then closes the reader and connection while ignoring any error from that
 * cleanup. The child-catalog queries also drop every catalog listed in GWB_NAVAUTH for the
 * logged-in user's role code or user name. Building each row's link issues one more query per row
 * through Sort.GetSort, keyed by the row's ParentID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QuasaLix.Model;
using System.Data.SqlClient;
using QuasaLix.DBUtility;

namespace QuasaLix.DAL
{
    /// <summary>
    /// Catalog 的摘要说明
    /// </summary>
    public class Catalog
    {
        /// <summary>
        /// Every method reads the result by column position, so the order here is fixed: 0 ID, 1
        /// ParentID, 2 CatalogName, 3 MyAction, 4 CUSTOMURL, 5 Mytarget, 6 ordernum.
        /// </summary>
        private string SQL_SELECT_CATALOG = "SELECT ID,ParentID,CatalogName,MyAction,CUSTOMURL,Mytarget,ordernum FROM GWB_CATALOG";

        /// <summary>
        /// These defaults are read from appSettings when the instance is created, and a missing key
        /// leaves the field null: DefaultSort stands in for an empty parent ID, DefaultTarget for a
        /// short Mytarget and DefaultViewMod for a null MyAction.
        /// </summary>
        private string DEFAULTCATALOG = System.Configuration.ConfigurationSettings.AppSettings["DefaultSort"];
        private string DEFAULTTARGET = System.Configuration.ConfigurationSettings.AppSettings["DefaultTarget"];
        private string DEFAULTVIEWMOD = System.Configuration.ConfigurationSettings.AppSettings["DefaultViewMod"];

        /// <summary>
        /// Builds a subquery of the NAVLINK values granted to the current login: rows with ISROLE =
        /// 1 match the user's role code and rows with ISROLE = 0 match the user's name. Callers put
        /// it after NOT IN, so those catalogs are left out of the result. It is rebuilt on every
        /// read, so it always follows the current login context.
        /// </summary>
        private string SubSele
        {
            get
            {
                string str = "(select NAVLINK from GWB_NAVAUTH  where (ISROLE = 1 AND AUTHOBJ = '" + EscapeSql(Cyroto.Common.ContextCache.
                    ServerLoginInfos.ServerLoginInfo.UserRoleCode) +
                    "') OR (ISROLE = 0 AND AUTHOBJ = '" + EscapeSql(Cyroto.Common.ContextCache.ServerLoginInfos.
                    ServerLoginInfo.UserName) + "'))";
                return str;
            }
        }
        /// <summary>
        /// 获取所有目录
        /// </summary>
        public IList<CatalogInfo> GetCatalogs()
        {
            IList<CatalogInfo> list = new List<CatalogInfo>();
            // This overload has no WHERE or ORDER BY, so it returns every catalog, including ones
            // the navigation filter would hide, in whatever order the database gives.
            DataService ds = new DataService();
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(SQL_SELECT_CATALOG))
            {
                while (reader.Read())
                {
                    // A null or empty MyAction becomes MyActionEnum.Page; any other text must
                    // exactly match an enum member name, or Enum.Parse throws and the whole list
                    // is lost.
                    MyActionEnum action = reader.GetValue(3) == System.DBNull.Value || string.IsNullOrEmpty(reader.GetString(3)) ?
                        MyActionEnum.Page : (MyActionEnum)Enum.Parse(typeof(MyActionEnum), reader.GetString(3));
                    string target = GetURLTarget(reader);
                    string url = GetCustomURL(reader);

                    // A null ordernum becomes 0, so such rows sort ahead of any row with a
                    // positive number.
                    int OrderNum = reader.GetValue(6) == System.DBNull.Value ? 0 : reader.GetInt32(6);
                    CatalogInfo entity = new CatalogInfo(reader.GetString(0), reader.GetString(1), reader.GetString(2), action,
                        url, target, OrderNum);
                    list.Add(entity);
                }
                // The reader and connection are closed here, and any error this raises is
                // swallowed so that it cannot hide the list already built; the using block then
                // disposes the reader again.
                try
                {
                    reader.Close();
                    reader.Dispose();
                    if (ds.DataServer.Connection != null)
                        if (ds.DataServer.Connection.State != System.Data.ConnectionState.Closed)
                            ds.DataServer.Connection.Close();
                }
                catch
                { };
            }
            return list;
        }
        /// <summary>
        /// 根据父类ID获取目录
        /// </summary>
        public IList<CatalogInfo> GetCatalogs(string parentID)
        {
            // A null or empty parent ID falls back to the configured DefaultSort, so a call
            // without a parent lists that top-level branch.
            string QueryID = string.IsNullOrEmpty(parentID) ? DEFAULTCATALOG : parentID;
            // Children of the parent, minus the catalogs excluded by SubSele, ordered by ordernum
            // from low to high.
            string sql = SQL_SELECT_CATALOG + " where ParentID ='" + EscapeSql(QueryID) + "' AND ID NOT IN "+SubSele +" order by ordernum asc";

            DataService ds = new DataService();
            IList<CatalogInfo> list = new List<CatalogInfo>();
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(sql))
            {
                while (reader.Read())
                {
                    string url = GetCustomURL(reader);
                    MyActionEnum action = reader.GetValue(3) != System.DBNull.Value && ! string.IsNullOrEmpty(
                        reader.GetString(3)) ?
                        (MyActionEnum)Enum.Parse(typeof(MyActionEnum), reader.GetString(3)) : MyActionEnum.Page;
                    string target = GetURLTarget(reader);
                    int OrderNum = reader.GetValue(6) == System.DBNull.Value ? 0 : reader.GetInt32(6);
                    CatalogInfo entity = new CatalogInfo(reader.GetString(0), reader.GetString(1),
                        reader.GetString(2), action, url, target, OrderNum);
                    list.Add(entity);
                }
                try
                {
                    reader.Close();
                    reader.Dispose();
                    if (ds.DataServer.Connection != null)
                        if (ds.DataServer.Connection.State != System.Data.ConnectionState.Closed)
                            ds.DataServer.Connection.Close();
                }
                catch
                { };
            }
            return list;
        }
        /// <summary>
        /// 根据结点id获取目录实体
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>目录实体</returns>
        public CatalogInfo GetCatalog(string id)
        {
            // Looks up one catalog by ID; no navigation filter is applied here, unlike the child
            // queries.
            string sql = SQL_SELECT_CATALOG + " where ID ='" + EscapeSql(id) + "' order by ordernum asc";
            DataService ds = new DataService();
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(sql))
            {
                // Only the first matching row is used; the same cleanup runs on both the found and
                // the not-found path before returning.
                if (reader.Read())
                {
                    MyActionEnum action = reader.GetValue(3) != System.DBNull.Value && ! string.IsNullOrEmpty(
                        reader.GetString(3)) ?
                        (MyActionEnum)Enum.Parse(typeof(MyActionEnum), reader.GetString(3)) : MyActionEnum.Page;
                    string target = GetURLTarget(reader);
                    string url = GetCustomURL(reader);
                    int OrderNum = reader.GetValue(6) == System.DBNull.Value ? 0 : reader.GetInt32(6);
                    CatalogInfo entity = new CatalogInfo(reader.GetString(0), reader.GetString(1), reader.GetString(2), action,
                        url, target, OrderNum);
                    try
                    {
                        reader.Close();
                        reader.Dispose();
                        if (ds.DataServer.Connection != null)
                            if (ds.DataServer.Connection.State != System.Data.ConnectionState.Closed)
                                ds.DataServer.Connection.Close();
                    }
                    catch
                    { };
                    return entity;

                }
                try
                {
                    reader.Close();
                    reader.Dispose();
                    if (ds.DataServer.Connection != null)
                        if (ds.DataServer.Connection.State != System.Data.ConnectionState.Closed)
                            ds.DataServer.Connection.Close();
                }
                catch
                { };
                // When no row matches, the caller gets an empty CatalogInfo rather than null.
                return new CatalogInfo();
            }

        }
        /// <summary>
        /// 根据主要类别获取下层目录第一个目录的实体
        /// </summary>
        /// <param name="code">主要类别ID</param>
        /// <returns>目录实体</returns>
        public CatalogInfo GetSortTopCatalog(string code)
        {
            // TOP 1 without an ORDER BY, so which permitted child counts as first is left to the
            // database, not to ordernum.
            string sql = "SELECT top 1 ID,ParentID,CatalogName,MyAction,CUSTOMURL,Mytarget,ordernum FROM GWB_CATALOG" + 
                " where ParentID='" + EscapeSql(code) + "' AND ID NOT IN "+SubSele;

            DataService ds = new DataService();
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(sql))
            {
                if (reader.Read())
                {
                    MyActionEnum action = reader.GetValue(3) != System.DBNull.Value && !string.IsNullOrEmpty(
                        reader.GetString(3)) ?
                        (MyActionEnum)Enum.Parse(typeof(MyActionEnum), reader.GetString(3)) : MyActionEnum.Page;
                    string target = GetURLTarget(reader);
                    string url = GetCustomURL(reader);
                    int OrderNum = reader.GetValue(6) == System.DBNull.Value ? 0 : reader.GetInt32(6);
                    CatalogInfo entity = new CatalogInfo(reader.GetString(0), reader.GetString(1), reader.GetString(2), action,
                        url, target,OrderNum);
                    try
                    {
                        reader.Close();
                        reader.Dispose();
                        if (ds.DataServer.Connection != null)
                            if (ds.DataServer.Connection.State != System.Data.ConnectionState.Closed)
                                ds.DataServer.Connection.Close();
                    }
                    catch
                    { };
                    return entity;
                }
                try
                {
                    reader.Close();
                    reader.Dispose();
                    if (ds.DataServer.Connection != null)
                        if (ds.DataServer.Connection.State != System.Data.ConnectionState.Closed)
                            ds.DataServer.Connection.Close();
                }
                catch
                { };
                return new CatalogInfo();
            }
        }

        /// <summary>
        /// Mytarget is kept only when it is non-null and at least four characters long; for example
        /// "_top" is kept, while "" or "ab" is replaced by DefaultTarget.
        /// </summary>
        private string GetURLTarget(SqlDataReader reader)
        {
            return (reader.GetValue(5) != System.DBNull.Value && reader.GetString(5).Length >= 4) ?
                    reader.GetString(5) : DEFAULTTARGET;
        }
        private string GetCustomURL(SqlDataReader reader)
        {
            // Uses the same four-character rule as GetURLTarget, so the anchor's Target matches
            // the entity's target value.
            string framTarget = (reader.GetValue(5) != System.DBNull.Value && !string.IsNullOrEmpty(reader.GetString(5))
                && reader.GetString(5).Length >= 4) ?
                    reader.GetString(5) : DEFAULTTARGET;

            Sort s = new Sort();

            // Runs a separate query for each row to find the sort whose code equals this row's
            // ParentID; its Code goes into the default link.
            SortInfo sortInfo = s.GetSort(reader.GetString(1));
            // The MyAction column doubles as the view mode; only a null value falls back to
            // DefaultViewMod, while an empty string is passed through as is.
            string viewMod = reader.GetValue(3) == System.DBNull.Value ? DEFAULTVIEWMOD : reader.GetString(3);
            // A CUSTOMURL of at least three characters becomes the href directly, XML-escaped;
            // otherwise the link points to Formindex.aspx with sort, catalogID and viewMod in the
            // query string. Either way only the opening anchor tag is returned, with no link text
            // or closing tag.
            string customUrl = reader.GetValue(4) != System.DBNull.Value && !string.IsNullOrEmpty(reader.GetString(4)) && reader.GetString(4).Length >= 3 ?
                "<a href='" + System.Security.SecurityElement.Escape(reader.GetString(4)) + "' Target = '" + System.Security.SecurityElement.Escape(framTarget) + "' >" :
                string.Format("<a href='Formindex.aspx?sort={0}&catalogID={1}&viewMod={2}' Target='" + System.Security.SecurityElement.Escape(framTarget) + "'>",
                sortInfo.Code, reader.GetString(0), viewMod);
            return customUrl;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null stays null, and string concatenation then adds nothing in
        /// its place.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}

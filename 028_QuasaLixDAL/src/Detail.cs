/*
 * Reads detail rows from GWB_DETAIL and shapes them into DetailInfo entries with a short content
 * preview, an image tag, an anchor tag, a short date, an order number and a tag value. Rows whose
 * title and content are both null are skipped by ReadNextRow in every list and single-item read.
 * Queries are built by hand and stored in the shared SQL_select field before each run, so one
 * instance keeps the text of its last query. Lists can be read by catalog, a page at a time by
 * catalog or by tag, or merged across every tag found in a catalog; GetTopTagDetails combines
 * GetAllTagsByCatalogID with GetDetailsByTagID for that.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QuasaLix.Model;
using QuasaLix.DBUtility;
using System.Data.SqlClient;
using System.Collections.Specialized;

namespace QuasaLix.DAL
{
    /// <summary>
    /// Detail 的摘要说明
    /// </summary>
    public class Detail
    {
        /// <summary>
        /// Every anchor built by GetCustomURL opens in a new window; unlike in the catalog reader,
        /// no setting can change this.
        /// </summary>
        private string DEFAULTTARGET = "_blank";

        /// <summary>
        /// Each query method overwrites this field before it runs; the readers depend on the column
        /// order 0 id, 1 CATALOGID, 2 TITLE, 3 CONTENT, 4 picture, 5 customUrl, 6 SCTS, 7 orderNum,
        /// 8 OFTAG.
        /// </summary>
        private string SQL_select = "select id, CATALOGID, TITLE, CONTENT,picture,customUrl,SCTS,orderNum,OFTAG from GWB_DETAIL";
        public IList<DetailInfo> GetDetailsByCatalogID(string CatalogID)
        {
            IList<DetailInfo> list = new List<DetailInfo>();

            // All details of one catalog, highest orderNum first, with no paging.
            SQL_select = "select id, CATALOGID, TITLE, CONTENT,picture,customUrl,SCTS,orderNum,OFTAG from GWB_DETAIL where CatalogID='" + EscapeSql(CatalogID) + "' order by orderNum desc";


            DataService ds = new DataService();
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(SQL_select ))
            {
                // ReadNextRow moves past rows whose TITLE and CONTENT are both null, so those
                // never reach the list.
                while (ReadNextRow(reader))
                {
                    // A DBNull picture converts to an empty string, so it yields no tag, as does
                    // any value of three characters or fewer; a longer value is HTML-encoded into
                    // an img src.
                    string pictureUrl = reader.GetValue(4).ToString().Length > 3 ?
                        string.Format("<img src='{0}'>", System.Net.WebUtility.HtmlEncode(reader.GetValue(4).ToString())) : "";
                    // Long content is cut for the list view: a 300-character body becomes its
                    // first 225 characters plus six dots, while a 225-character body is kept
                    // whole.
                    string detailContent = reader.GetValue(3) != System.DBNull.Value ?
                        reader.GetString(3).Length > 225 ? reader.GetString(3).Substring(0, 225) + "......" :
                        reader.GetString(3) : "";

                    string customUrl = GetCustomURL(reader);

                    // SCTS is read with no null check, so every listed row is expected to carry a
                    // timestamp; the date is formatted with the current culture's short pattern.
                    string date = reader.GetDateTime(6).ToShortDateString();
                    int orderNum = reader.GetValue(7) != System.DBNull.Value ? reader.GetInt32(7) : 0;
                    string tag = GetOfTag(reader);
                    DetailInfo entity = new DetailInfo(reader.GetString(0), reader.GetString(1), GetTitle(reader), 
                        detailContent, pictureUrl, customUrl, date, orderNum,tag);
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

        public IList<DetailInfo> GetDetailsByCatalogID(string CatalogID,int PageNum,int PageSize)
        {
            IList<DetailInfo> list = new List<DetailInfo>();

            // Paging skips the first PageSize * PageNum ids of the catalog, in id order, and takes
            // the next PageSize; with PageSize 10 and PageNum 2 it skips 20 ids and returns ids 21
            // to 30, and PageNum 0 gives the first page. Rows dropped by ReadNextRow make a page
            // shorter than PageSize.
            SQL_select = "select top " + PageSize + " id, CATALOGID, TITLE, CONTENT,picture,customUrl,SCTS,orderNum,OFTAG from GWB_DETAIL where id not in (select top " +
                PageSize * PageNum + " id from GWB_DETAIL where catalogID='" + EscapeSql(CatalogID) + "' order by id) and catalogID='" + EscapeSql(CatalogID) + "' order by id";

            DataService ds = new DataService();
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(SQL_select))
            {
                while (ReadNextRow(reader))
                {
                    string pictureUrl = reader.GetValue(4).ToString().Length > 3 ?
                        string.Format("<img src='{0}'>", System.Net.WebUtility.HtmlEncode(reader.GetValue(4).ToString())) : "";
                    string content = reader.GetValue(3) != System.DBNull.Value ?
                        reader.GetString(3).Length > 225 ? reader.GetString(3).Substring(0, 225) + "......" :
                        reader.GetString(3) : "";
                    string customUrl = GetCustomURL(reader);

                    string date = reader.GetDateTime(6).ToShortDateString();
                    string tag = GetOfTag(reader);
                    int orderNum = reader.GetValue(7) != System.DBNull.Value ? reader.GetInt32(7) : 0;
                    DetailInfo entity = new DetailInfo(reader.GetString(0), reader.GetString(1), GetTitle(reader), 
                        content, pictureUrl, customUrl, date, orderNum,tag);
                    list.Add(entity);
                }
                if (ds.DataServer.Connection != null)
                    if (ds.DataServer.Connection.State != System.Data.ConnectionState.Closed)
                        ds.DataServer.Connection.Close();
            }
            return list;
        }


        public IList<DetailInfo> GetDetailsByTagID(string tagID, int pageNum, int PageSize)
        {
            IList<DetailInfo> list = new List<DetailInfo>();

            // The same id-ordered paging as the catalog overload, applied to rows whose OFTAG
            // equals tagID.
            SQL_select = "select top " + PageSize + " id, CATALOGID, TITLE, CONTENT,picture,customUrl,SCTS,orderNum,OFTAG from GWB_DETAIL where id not in (select top " +
                PageSize * pageNum + " id from GWB_DETAIL where oftag='" + EscapeSql(tagID) + "' order by id) and oftag ='" + EscapeSql(tagID) +"' order by id";

            DataService ds = new DataService();
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(SQL_select))
            {
                while (ReadNextRow(reader))
                {
                    string pictureUrl = reader.GetValue(4).ToString().Length > 3 ?
                        string.Format("<img src='{0}'>", System.Net.WebUtility.HtmlEncode(reader.GetValue(4).ToString())) : "";
                    string content = reader.GetValue(3) != System.DBNull.Value ?
                        reader.GetString(3).Length > 225 ? reader.GetString(3).Substring(0, 225) + "......" :
                        reader.GetString(3) : "";
                    string customUrl = GetCustomURL(reader);

                    string date = reader.GetDateTime(6).ToShortDateString();
                    string tag = GetOfTag(reader);
                    int orderNum = reader.GetValue(7) != System.DBNull.Value ? reader.GetInt32(7) : 0;
                    DetailInfo entity = new DetailInfo(reader.GetString(0), reader.GetString(1), GetTitle(reader),
                        content, pictureUrl, customUrl, date, orderNum, tag);
                    list.Add(entity);
                }
                if (ds.DataServer.Connection != null)
                    if (ds.DataServer.Connection.State != System.Data.ConnectionState.Closed)
                        ds.DataServer.Connection.Close();
            }
            return list;
        }





        public StringCollection GetAllTagsByCatalogID(string CatalogID)
        {

            // DISTINCT returns each tag value once, so the tag list has no repeats.
            string sql = "select distinct oftag from GWB_DETAIL where CatalogID='" + EscapeSql(CatalogID) + "'";

            DataService ds = new DataService();
            StringCollection taglist = new StringCollection();
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(sql))
            {
                while (reader.Read())
                {
                    // Null and empty tags are skipped, so untagged details add no entry.
                    if (reader.GetValue(0) != System.DBNull.Value && !string.IsNullOrEmpty(reader.GetString(0)))
                        taglist.Add(reader.GetString(0));
                    else continue;
                }
            }
            return taglist;
        }

        public IList<DetailInfo> GetTopTagDetails(string catalogid,int pageNum, int PageSize)
        {
            // Takes one page of each distinct tag in the catalog and appends them in tag order;
            // with three tags and PageSize 5 the result holds up to 15 entries. Each detail row
            // carries a single OFTAG, so no row appears twice.
            StringCollection tagIDs = GetAllTagsByCatalogID(catalogid);

            IList<DetailInfo> list = new List<DetailInfo>();
            foreach (string tagID in tagIDs)
            {
                IList<DetailInfo> templist = GetDetailsByTagID(tagID, pageNum, PageSize);
                foreach (DetailInfo e in templist)
                {
                    list.Add(e);
                }
            }

            return list;

        }

        

        public string GetTagName(string TagID)
        {
            string SQL_SELECT_TAG = "select TAGNAME from GWB_DETAILTAG where ID='" + EscapeSql(TagID) + "'";
            DataService ds = new DataService();
            string tag = null;
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(SQL_SELECT_TAG))
            {
                while (reader.Read())
                {
                    // Every row overwrites the previous one, so the last row wins; with no match
                    // the method returns null, and a null TAGNAME gives an empty string.
                    tag = reader.GetValue(0) == System.DBNull.Value ? "" : reader.GetString(0);
                    
                }
                
            }
            return tag;
        }

        public DetailInfo GetDetail(string ID)
        {
            SQL_select = "select id, CATALOGID, TITLE, CONTENT,picture,customUrl,SCTS,orderNum,OFTAG from GWB_DETAIL where ID='" + EscapeSql(ID) + "' order by ordernum desc";


            DataService ds = new DataService();
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(SQL_select))
            {
                if (ReadNextRow(reader))
                {
                    string pictureUrl = reader.GetValue(4).ToString().Length > 3 ?
                        string.Format("<img src='{0}'>", System.Net.WebUtility.HtmlEncode(reader.GetValue(4).ToString())) : "";
                    // Unlike the list methods, the single-item read keeps the full content with no
                    // 225-character cut.
                    string content = reader.GetValue(3) != System.DBNull.Value ?
                        reader.GetString(3) : "";
                    string customUrl = GetCustomURL(reader);
                    string date = reader.GetDateTime(6).ToShortDateString();

                    string tag =GetOfTag(reader);
                    int orderNum = reader.GetValue(7) != System.DBNull.Value ? reader.GetInt32(7) : 0;
                    DetailInfo entity = new DetailInfo(reader.GetString(0), reader.GetString(1), GetTitle(reader),
                        content, pictureUrl, customUrl, date, orderNum,tag);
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
                // A missing ID, or one whose row has both title and content null, gives an empty
                // DetailInfo rather than null.
                return new DetailInfo();
            }

        }
        private string GetCustomURL(SqlDataReader reader)
        {
            // Any non-null customUrl is used as the href, XML-escaped, even when it is empty;
            // otherwise the link goes to Detail.aspx with the row's id. Only the opening anchor
            // tag is returned.
            string customUrl = reader.GetValue(5) != System.DBNull.Value ?
                "<a href='" + System.Security.SecurityElement.Escape(reader.GetString(5))+"' Target = '"+ DEFAULTTARGET +"' >" :
                string.Format("<a href='Detail.aspx?id={0}' Target='" + DEFAULTTARGET + "'>", reader.GetString(0));
            return customUrl;
        }
        private string GetTitle(SqlDataReader reader)
        {
            // A null TITLE is replaced by a fixed placeholder title, so list entries always show
            // some text.
            return reader.GetValue(2) == System.DBNull.Value ? "无标题" : reader.GetString(2);
        }
        private string GetContent(SqlDataReader reader)
        {
            return reader.GetValue(3) == System.DBNull.Value ? "" : reader.GetString(3);
        }
        private string GetOfTag(SqlDataReader reader)
        {
            // A null OFTAG becomes an empty string.
            return reader.GetValue(8) == System.DBNull.Value ? "" : reader.GetString(8);
        }

        /// <summary>
        /// 读到下一条标题或内容不为空的记录，没有时返回 false
        /// </summary>
        private bool ReadNextRow(SqlDataReader reader)
        {
            // Keeps reading until it finds a row with a non-null TITLE or CONTENT and leaves the
            // reader on that row; it returns false once rows run out.
            while (reader.Read())
            {
                if (reader.GetValue(2) != System.DBNull.Value || reader.GetValue(3) != System.DBNull.Value)
                    return true;
            }
            return false;
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so the value stays inside its quoted SQL literal; null stays
            // null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}

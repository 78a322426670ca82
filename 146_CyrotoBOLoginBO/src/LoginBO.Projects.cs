/*
 * The project tree of the document screens. A project (BIZ_CDR_PRJITEM, by CODE) holds units and
 * contract sections, both registered in BIZ_CDR_CTDEP (OFPRJ, ATDEP, CTNUM); a contract section
 * itself is a row of BIZ_MSP_SUBSCT. Under a contract section lie the project divisions of
 * BIZ_CDS_PRJSORT (OFPRJITEM, OFDEP, CTNUM, hierarchical CODE, name PRJSORT; BIZ_CDR_CTITEM links
 * each to its contract section), under a division the template uses of BIZ_CDR_PRJMODEUSE and
 * the data of BIZ_CDR_PRJDATA, whose cells and views hang on the data row's ID. Templates
 * (BIZ_CDR_PRJMODE) and sheets (BIZ_CDR_PRJSHEET) are public (SCDF 1) or private to a project and
 * contract section (SCDF 2); a template lists its sheets' IDs in SHEETID, separated by '|'.
 */
using System;
using System.Data;
using Cyroto.Data.DataBase;

namespace Cyroto.BO
{
    public partial class LoginBO
    {
        #region 工程划分
        /// <summary>
        /// 添加工程划分；SiteType（记入 SCDL）为 1 时是公共的（管理员建），0 时是自己的；本站点的行 SCSV 为 0
        /// </summary>
        public int AddRowPrjSort(string ID, string Code, string PrjSort, string Site, int SiteType, int DispOrder)
        {
            // Empty strings are passed for project, unit and contract section, so those columns
            // are stored as "" rather than NULL. No BIZ_CDR_CTITEM link is made.
            return AddRowPrjSort(ID, Code, PrjSort, Site, SiteType, DispOrder, "", "", "");
        }
        /// <summary>
        /// 在工程、单位、合同段下添加工程划分，并记入合同段的工程划分
        /// </summary>
        public int AddRowPrjSort(string ID, string Code, string PrjSort, string Site, int SiteType, int DispOrder, string PrjCode, string DepCode, string CTNum)
        {
            // The arguments map to @p0..@p8 by position, with Site going to SCST and SiteType to
            // SCDL. This insert and the link below are separate, so if the link fails the division
            // row stays and -1 is returned.
            if (Run("insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT, SCST, SCSV, SCDL, DISPORDER, OFPRJITEM, OFDEP, CTNUM) values (@p0, @p1, @p2, @p3, 0, @p4, @p5, @p6, @p7, @p8)",
                ID, Code, PrjSort, Site, SiteType, DispOrder, PrjCode, DepCode, CTNum) < 0)
            {
                return -1;
            }
            // The link to the contract section is made only when CTNum is neither null nor empty.
            if (!string.IsNullOrEmpty(CTNum) && Run("insert into BIZ_CDR_CTITEM (ID, CTNUM, PRJSORT) values (@p0, @p1, @p2)", Guid.NewGuid().ToString(), CTNum, Code) < 0)
            {
                return -1;
            }
            return 1;
        }
        /// <summary>
        /// 同上；同一上级 ParentCode（第一级为空）下名称已存在时返回 -2。CTCode 是建第一级时的合同段编码，同 CTNum
        /// </summary>
        public int AddRowPrjSort(string ID, string Code, string PrjSort, string Site, int SiteType, int DispOrder, string PrjCode, string DepCode, string CTNum, string CTCode, string ParentCode)
        {
            // A sibling has the same project, unit, contract section and name, a CODE of the same
            // length as Code (the same level) and a CODE starting with ParentCode. For example,
            // Code "010203" with ParentCode "0102" finds six-character codes under 0102. An empty
            // ParentCode matches every code of that length, which is the first level.
            DataTable dt = Query("select ID from BIZ_CDS_PRJSORT where OFPRJITEM = @p0 and OFDEP = @p1 and CTNUM = @p2 and PRJSORT = @p3 and length(CODE) = length(@p4) and CODE like @p5 || '%'",
                PrjCode, DepCode, CTNum, PrjSort, Code, ParentCode);
            if (dt == null)
            {
                return -1;
            }
            if (dt.Rows.Count > 0)
            {
                return -2;
            }
            return AddRowPrjSort(ID, Code, PrjSort, Site, SiteType, DispOrder, PrjCode, DepCode, CTNum);
        }
        /// <summary>
        /// 修改工程划分的名称和顺序
        /// </summary>
        public int UpdateRowPrjSort(string ID, string PrjSort, int DispOrder)
        {
            // Any non-negative Run result gives 1, so an ID that matches no row also returns 1.
            return Run("update BIZ_CDS_PRJSORT set PRJSORT = @p1, DISPORDER = @p2 where ID = @p0", ID, PrjSort, DispOrder) < 0 ? -1 : 1;
        }
        /// <summary>
        /// 同上；同一合同段下已有同名的工程划分时返回 2
        /// </summary>
        public int UpdateRowPrjSort(string ID, string PrjSort, int DispOrder, string PrjCode, string DepCode, string CTNum)
        {
            // ID <> @p4 leaves the row itself out, so keeping its own name is no clash. Unlike the
            // add check, the name is checked across the whole contract section regardless of
            // level.
            DataTable dt = Query("select ID from BIZ_CDS_PRJSORT where OFPRJITEM = @p0 and OFDEP = @p1 and CTNUM = @p2 and PRJSORT = @p3 and ID <> @p4", PrjCode, DepCode, CTNum, PrjSort, ID);
            if (dt == null)
            {
                return -1;
            }
            return dt.Rows.Count > 0 ? 2 : UpdateRowPrjSort(ID, PrjSort, DispOrder);
        }
        /// <summary>
        /// 删除工程划分及其下级、模板使用实例和数据
        /// </summary>
        public int DeletePrjSort(string PrjCode, string DepCode, string CTNum, string Code)
        {
            // Code acts as a prefix, so every division whose code starts with it goes as well.
            // BIZ_CDR_CTDEP registrations stay, because SortCode is given.
            return DeleteUnder(PrjCode, DepCode, CTNum, Code);
        }
        /// <summary>
        /// 把工程划分复制为编码 NewCode 的一行；NewName 为空时保留原名称
        /// </summary>
        public int PastePrjSortNode(string ID, string NewCode, string NewName)
        {
            // CopyRow takes column-name/value pairs, so the copy gets either only a new CODE or
            // also a new PRJSORT. Unlike NewPastePrjSortNode, no contract-section link is made.
            return (NewName == "" ? CopyRow("BIZ_CDS_PRJSORT", ID, "CODE", NewCode) : CopyRow("BIZ_CDS_PRJSORT", ID, "CODE", NewCode, "PRJSORT", NewName)) == null ? -1 : 1;
        }
        /// <summary>
        /// 把编码为 Code 的工程划分复制为编码 NewCode 的一行（NewName 为空时保留原名称），
        /// 并记入合同段 CTCode 的工程划分；返回新行的 ID
        /// </summary>
        public string NewPastePrjSortNode(string Code, string NewCode, string NewName, string CTCode)
        {
            // The source is looked up by CODE alone across all projects. If several rows share the
            // code, the first row returned is copied.
            DataTable dt = Query("select ID from BIZ_CDS_PRJSORT where CODE = @p0", Code);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            string id = dt.Rows[0][0].ToString();
            string newID = NewName == "" ? CopyRow("BIZ_CDS_PRJSORT", id, "CODE", NewCode) : CopyRow("BIZ_CDS_PRJSORT", id, "CODE", NewCode, "PRJSORT", NewName);
            // The copy and the link are separate steps. If the link insert fails, the copied row
            // stays and null is returned.
            if (newID == null || Run("insert into BIZ_CDR_CTITEM (ID, CTNUM, PRJSORT) values (@p0, @p1, @p2)", Guid.NewGuid().ToString(), CTCode, NewCode) < 0)
            {
                return null;
            }
            return newID;
        }
        #endregion

        #region 工程、单位、合同段
        /// <summary>
        /// 删除工程及其下的全部数据
        /// </summary>
        public int DeleteProject(string PrjCode)
        {
            // The project row and all its unit relations go first. DeleteUnder, given only
            // PrjCode, then clears every division, template use and data row filed under the
            // project, along with all of its BIZ_CDR_CTDEP registrations.
            if (Run("delete from BIZ_CDR_PRJITEM where CODE = @p0", PrjCode) < 0 || Run("delete from BIZ_DEPRELATION where OFPRJ = @p0", PrjCode) < 0)
            {
                return -1;
            }
            return DeleteUnder(PrjCode, null, null, null);
        }
        /// <summary>
        /// 删除工程中的单位及其下的全部数据
        /// </summary>
        public int DeleteUnits(string PrjCode, string DepCode)
        {
            // The unit's relations are removed whether it is the upper or the lower side, within
            // this project only.
            if (Run("delete from BIZ_DEPRELATION where OFPRJ = @p0 and (UPPERDEP = @p1 or LOWERDEP = @p1)", PrjCode, DepCode) < 0)
            {
                return -1;
            }
            return DeleteUnder(PrjCode, DepCode, null, null);
        }
        /// <summary>
        /// 删除工程中的合同段及其下的全部数据
        /// </summary>
        public int DeleteCompacts(string PrjCode, string CTNum)
        {
            // A null DepCode removes the contract section's data under every unit of the project.
            return DeleteUnder(PrjCode, null, CTNum, null);
        }
        /// <summary>
        /// 删除工程中某单位的合同段及其下的全部数据
        /// </summary>
        public int DeleteCompacts(string PrjCode, string DepCode, string CTNum)
        {
            return DeleteUnder(PrjCode, DepCode, CTNum, null);
        }
        /// <summary>
        /// 在工程的单位下新建合同段（ISOld 为真时用已有的合同段 Code），并记入选定的工程划分
        /// </summary>
        public int InsertComPact(string[] PrjSorts, string PrjCode, string DepCode, bool ISOld, string ID, string Name, string Price, string Code, string PegFrom, string PegTo)
        {
            // A new contract section row stores Code as both CODE and CTCTNUM (@p1 is used twice).
            // With ISOld true, this step is skipped and only the registration and links are
            // written.
            if (!ISOld && Run("insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTNUM, CTCTENGN, CTCTPRICE, PEGFROM, PEGTO, OFPRJ, CONSTDEP) values (@p0, @p1, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                ID, Code, Name, Price, PegFrom, PegTo, PrjCode, DepCode) < 0)
            {
                return -1;
            }
            if (Run("insert into BIZ_CDR_CTDEP (ID, OFPRJ, ATDEP, CTNUM) values (@p0, @p1, @p2, @p3)", Guid.NewGuid().ToString(), PrjCode, DepCode, Code) < 0)
            {
                return -1;
            }
            // A null PrjSorts array is treated as empty, leaving the contract section registered
            // without divisions.
            foreach (string sort in PrjSorts ?? new string[0])
            {
                if (Run("insert into BIZ_CDR_CTITEM (ID, CTNUM, PRJSORT) values (@p0, @p1, @p2)", Guid.NewGuid().ToString(), Code, sort) < 0)
                {
                    return -1;
                }
            }
            return 1;
        }
        /// <summary>
        /// 删除工程（单位、合同段、工程划分编码前缀为 null 时不限）下的数据及其单元格、签名、视图，
        /// 模板使用实例和工程划分；不限工程划分时也删除单位、合同段的登记
        /// </summary>
        private int DeleteUnder(string PrjCode, string DepCode, string CTNum, string SortCode)
        {
            // A null argument makes "@pN is null" true and switches that filter off. SortCode
            // works as a code prefix, and {0} becomes the column holding the division code:
            // PRJSORT in the data and template-use tables, CODE in the division table. For
            // example, DeleteUnits(P, D) runs with p0=P, p1=D and p2=p3=null, which selects every
            // row of P under D.
            string where = " where OFPRJITEM = @p0 and (@p1 is null or OFDEP = @p1) and (@p2 is null or CTNUM = @p2) and (@p3 is null or {0} like @p3 || '%')";
            string data = "select ID from BIZ_CDR_PRJDATA" + string.Format(where, "PRJSORT");
            // Order matters: cells, signatures and views find their rows through the subquery on
            // BIZ_CDR_PRJDATA, so they must be deleted before the data rows. Contract-section
            // links are removed only when CTNum is given, because CTNUM = NULL matches no row. The
            // null entry skips the BIZ_CDR_CTDEP delete when SortCode is given.
            string[] sqls = {
                "delete from BIZ_SYS_SHEETCELL where OFDATA in (" + data + ")",
                "delete from BIZ_CDR_DATASIGN where OFDATA in (" + data + ")",
                "delete from BIZ_CDR_OUTVIEWDATA where DATAID in (" + data + ")",
                "delete from BIZ_CDR_PRJDATA" + string.Format(where, "PRJSORT"),
                "delete from BIZ_CDR_PRJMODEUSE" + string.Format(where, "PRJSORT"),
                "delete from BIZ_CDS_PRJSORT" + string.Format(where, "CODE"),
                "delete from BIZ_CDR_CTITEM where CTNUM = @p2 and (@p3 is null or PRJSORT like @p3 || '%')",
                SortCode == null ? "delete from BIZ_CDR_CTDEP where OFPRJ = @p0 and (@p1 is null or ATDEP = @p1) and (@p2 is null or CTNUM = @p2)" : null };
            foreach (string sql in sqls)
            {
                // All four values are passed to every statement, even those that use fewer. The
                // first failure returns -1, and the deletes already run stay done.
                if (sql != null && Run(sql, PrjCode, DepCode, CTNum, SortCode) < 0)
                {
                    return -1;
                }
            }
            return 1;
        }
        #endregion

        #region 表单、模板、数据
        /// <summary>
        /// 删除表单；有模板用到它时返回 -2
        /// </summary>
        public int DeleteSheet(string SheetID)
        {
            // SHEETID is wrapped in '|' on both ends so an ID matches only as a whole item. For
            // example, "A|B2" becomes "|A|B2|", which contains "|B2|" but not "|B|".
            DataTable dt = Query("select ID from BIZ_CDR_PRJMODE where '|' || SHEETID || '|' like @p0", "%|" + SheetID + "|%");
            if (dt == null)
            {
                return -1;
            }
            if (dt.Rows.Count > 0)
            {
                return -2;
            }
            return Run("delete from BIZ_CDR_PRJSHEET where ID = @p0", SheetID) < 0 ? -1 : 1;
        }
        /// <summary>
        /// 把表单复制为名为 NewName 的公有（1）或某工程合同段私有（2）表单；名称已存在时返回 2
        /// </summary>
        public int PasteSheet(string SheetID, int PublicOrPrivate, string PrjCode, string DepCode, string CTNum, string NewName)
        {
            // The new name is checked against all sheets, public and private alike, by their MODE
            // column.
            DataTable dt = Query("select ID from BIZ_CDR_PRJSHEET where MODE = @p0", NewName);
            if (dt == null)
            {
                return -1;
            }
            if (dt.Rows.Count > 0)
            {
                return 2;
            }
            // The project, unit and contract section are written even for a public copy (SCDF 1),
            // taking whatever values the caller passed.
            return CopyRow("BIZ_CDR_PRJSHEET", SheetID, "MODE", NewName, "SCDF", PublicOrPrivate, "OFPRJ", PrjCode, "OFDEP", DepCode, "OFCTNUM", CTNum) == null ? -1 : 1;
        }
        /// <summary>
        /// 把模板复制为名为 NewName 的公有（1）或某工程合同段私有（2）模板；名称已存在时返回 2
        /// </summary>
        public int PasteTemplate(string TemplateID, int PublicOrPrivate, string PrjCode, string DepCode, string CTNum, string NewName)
        {
            DataTable dt = Query("select ID from BIZ_CDR_PRJMODE where MODE = @p0", NewName);
            if (dt == null)
            {
                return -1;
            }
            if (dt.Rows.Count > 0)
            {
                return 2;
            }
            // The template table names its owner columns OFPRJITEM and CTNUM, where the sheet
            // table uses OFPRJ and OFCTNUM.
            return CopyRow("BIZ_CDR_PRJMODE", TemplateID, "MODE", NewName, "SCDF", PublicOrPrivate, "OFPRJITEM", PrjCode, "OFDEP", DepCode, "CTNUM", CTNum) == null ? -1 : 1;
        }
        /// <summary>
        /// 把模板使用实例复制到工程划分 PrjSortCode 下，返回新实例的 ID
        /// </summary>
        public string PasteTemplate(string TemplateID, string PrjSortCode)
        {
            // TemplateID here is the ID of a BIZ_CDR_PRJMODEUSE row, not a template. The result is
            // null when the copy fails.
            return CopyRow("BIZ_CDR_PRJMODEUSE", TemplateID, "PRJSORT", PrjSortCode);
        }
        /// <summary>
        /// 把一条数据复制为编码 NewCode 的一条
        /// </summary>
        public int PasteTemplet(string DataID, string NewCode)
        {
            return CopyRow("BIZ_CDR_PRJDATA", DataID, "CODE", NewCode) == null ? -1 : 1;
        }
        /// <summary>
        /// 同 PasteTemplet（铁路工程的数据）
        /// </summary>
        public int PasteTemplet_RWY(string DataID, string NewCode)
        {
            return PasteTemplet(DataID, NewCode);
        }
        /// <summary>
        /// 清空一行的大数据列：DataType 为 txt 时置为空文本，否则置为零长度的二进制
        /// </summary>
        public int SetDataZero(string TableName, string ColName, string ID, string DataType)
        {
            // Any DataType other than exactly "txt" writes a zero-length byte array rather than
            // NULL. Run's result is returned unchanged.
            return Run("update " + TableName + " set " + ColName + " = @p1 where ID = @p0", ID, DataType == "txt" ? (object)"" : new byte[0]);
        }
        #endregion

        /// <summary>
        /// 带参数查询，异常时记录并返回 null
        /// </summary>
        private DataTable Query(string sql, params object[] Param)
        {
            try
            {
                // Param fills @p0, @p1, … by position. Callers read null as failure and an empty
                // table as no match; the SQL text is logged as the message.
                return DataServer.GetDataTable(sql, Param);
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), sql, ex);
                return null;
            }
        }
        /// <summary>
        /// 复制表中 ID 为 ID 的行为新行（新 ID），Values 依次为要改的列名和值；返回新行的 ID，失败时为 null
        /// </summary>
        private string CopyRow(string TableName, string ID, params object[] Values)
        {
            try
            {
                DataService ds = DataServer;
                // Values must alternate column name and value, for example "CODE", "0102",
                // "PRJSORT", "桥梁". A missing source row returns null without logging, and the new
                // ID is read after Update has stored the row.
                DataTable dt = ds.GetDataTable("select * from " + TableName + " where ID = @p0", new object[] { ID });
                if (dt.Rows.Count == 0)
                {
                    return null;
                }
                DataRow row = AddCopy(dt, dt.Rows[0], Values);
                ds.Update(dt);
                return row["ID"].ToString();
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "CopyRow:" + TableName, ex);
                return null;
            }
        }
    }
}

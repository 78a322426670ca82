/*
 * Fills a drawing-check statistics sheet for one project, department, CT code and work-stage
 * prefix. Every input comes from the event's value dictionary; unless FlagStatistic holds text,
 * BIZ_CDR_PRJDATA is queried twice, once under the caller's condition and once under the end-time
 * clause. Each result is reduced to grouped rows whose codes are swapped for names and whose
 * counts come from DataTable.Compute over the detail rows. Totals and percentages then go into
 * sheet rows 12 to 53 by the template IDs listed in column 23, with unclaimed templates summed
 * into row 49, while a borderless progress window tracks the steps.
 */
using System;
using System.Collections.Generic;
using Cyroto.Bases;
using Cyroto.Interfaces;
using Cyroto.Client;
using System.Windows.Forms;
using FarPoint.Win;
using FarPoint.Win.Spread;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Data;
using System.Drawing;
using System.Threading;
using FarPoint.Win.Spread.CellType;
namespace Cyroto.Projects.RailWay
{
    public partial class DataManager : ControlStandard
    {
        #region 计算报表
        /// <summary>
        /// Doubles each single quote so a value stays inside one quoted literal, e.g. a'b becomes
        /// a''b; null is returned unchanged. Doubling is also the quote escape in DataTable filter
        /// expressions, so the same helper serves the Select calls further down.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// ModelID is only passed on to DifferGradeStic. e.ItemValues must be a
        /// Dictionary&lt;string, object&gt; holding SHEET, ProjectCode, DepartmentCode, CTCode,
        /// NoTimeWhere, Conditon, TheEndTime, DateTimeB, DateTimeE, PrjSortCode, UseInstanceID and
        /// TemplateID; a missing key throws KeyNotFoundException, which one of the two catch blocks
        /// turns into a message box.
        /// </summary>
        public virtual void ComputeOtherRPT(string ModelID, ValueItemArgs e)
        {
            try
            {
                // The as-cast turns a non-string value into null, and null is not equal to
                // String.Empty, so only an exact empty string reaches the statistics below; null
                // or any text goes to DifferGradeStic. A missing key throws and lands in the outer
                // catch.
                string str = ((Dictionary<string, Object>)e.ItemValues)["FlagStatistic"] as string;
                if (str != String.Empty)//按照等级进行计算的 处理方式不一样
                {
                    DifferGradeStic(ModelID, e);//按照图纸等级进行计算

                }
                else
                {
                    #region 其他统计
                    //有进度显示
                    ProgressBar progressBar = new ProgressBar();
                    // The window takes the bar's 300 by 24 size and has no border or control box,
                    // so the user cannot close it; both exit paths of the inner try close it.
                    progressBar.Size = new Size(300, 24);
                    Form parentForm = new Form()
                    {
                      Size = progressBar.Size ,
                      Text = "进度显示" ,
                      ControlBox =false,//设置控制面板
                      FormBorderStyle = FormBorderStyle.None ,
                   };
                   parentForm.Controls.Add(progressBar);
                    progressBar.Dock = DockStyle.Fill;
                    parentForm.StartPosition = FormStartPosition.CenterScreen;
                    // Show returns at once, so all the statistics below run on the calling thread
                    // while the window is open; it is made topmost only after being shown.
                    parentForm.Show();
                    parentForm.TopMost = true;
                    try
                    {
                        // Blocks the calling thread for 100 ms after the window appears and before
                        // any query runs.
                        System.Threading.Thread.Sleep(100);
                        // The bar is stepped to 10, 30, 40, 50, 60, 70, 80, 90 and 100 as each
                        // stage finishes, and reset to 0 just before the window closes.
                        progressBar.Maximum = 100;
                        // SHEET is the FarPoint sheet every result is written into. If it is
                        // absent the read throws; if it is not a SheetView, View is null and the
                        // first write through it throws into the inner catch.
                        SheetView View = ((Dictionary<string, Object>)e.ItemValues)["SHEET"] as SheetView;
                        string pCode = ((Dictionary<string, Object>)e.ItemValues)["ProjectCode"] as string;
                        string dCode = ((Dictionary<string, Object>)e.ItemValues)["DepartmentCode"] as string;
                        // CTCode, held in occCode, is the CT code both filtered on and looked up
                        // by name below.
                        string occCode = ((Dictionary<string, Object>)e.ItemValues)["CTCode"] as string; ;
                        string noTimeWhere = ((Dictionary<string, Object>)e.ItemValues)["NoTimeWhere"] as string;
                        string conditon = ((Dictionary<string, Object>)e.ItemValues)["Conditon"] as string;
                        string theEndTime = ((Dictionary<string, Object>)e.ItemValues)["TheEndTime"] as string;
                        // flag stays empty for the whole method, so GroupCols, NullSelect,
                        // DataRowssrr, DataTables, HereWhere and SortMethod are all called with an
                        // empty string.
                        string flag = string.Empty;
                        // Both dates go through ToString and Convert.ToDateTime, so they are
                        // parsed with the current culture. A null value throws
                        // NullReferenceException and unparsable text FormatException; either is
                        // caught below, which closes the progress window.
                        DateTime datetimeb = Convert.ToDateTime(((Dictionary<string, Object>)e.ItemValues)["DateTimeB"].ToString());//查询统计的起始年月份
                        DateTime datetimee = Convert.ToDateTime(((Dictionary<string, Object>)e.ItemValues)["DateTimeE"].ToString());
                        TimeSpan interval = datetimee - datetimeb;
                        string prjSort = ((Dictionary<string, Object>)e.ItemValues)["PrjSortCode"] as string;//工作阶段
                        string prjname = "";
                        string CTCode = "";
                        string dcode = "";
                        // Each of the three lookups escapes its code into the quoted literal and
                        // leaves the name as an empty string when the query returns null.
                        object scalar = DACClient.ExcuteScalar("select prjname from BIZ_CDR_PRJITEM where code = '" + EscapeSqlText(pCode) + "'");
                        if (scalar != null)
                        {
                            prjname = scalar.ToString();
                        }
                        scalar = DACClient.ExcuteScalar("select CTCTENGN from BIZ_MSP_SUBSCT where code = '" + EscapeSqlText(occCode) + "'");
                        if (scalar != null)
                        {
                            CTCode = scalar.ToString();
                        }
                        scalar = DACClient.ExcuteScalar("select DEPNAME from BIZ_CDR_ORGINFO where code = '" + EscapeSqlText(dCode) + "'");
                        if (scalar != null)
                        {
                            dcode = scalar.ToString();
                        }
                        // UseInstanceID and TemplateID have to be present keys too; a missing one
                        // throws into the inner catch after the three lookups have already run.
                        string useInstanceID = ((Dictionary<string, Object>)e.ItemValues)["UseInstanceID"] as string;
                        string templeteID = ((Dictionary<string, Object>)e.ItemValues)["TemplateID"] as string;//模板数据项统计
                        // Base select over the drawing records. strModel is built from this text
                        // before strNoDFT is reassigned, so both queries share the same column
                        // list.
                        string strNoDFT = " select DATANAME, TRYTYPE, DELEGATEDATE,NEWDATE, REPORTDATE, ISCORRECT, PRJMODE, PRJSORT, ID, SCPT,OFDEP,OFPRJITEM,CTNUM FROM BIZ_CDR_PRJDATA";// BIZ_CDR_PRJDATA
                        string whereSql = string.Empty;
                        string nextSort = string.Empty;
                        // Drops the last six characters of the work-stage code to get the prefix
                        // used with LIKE. For example 001002003 becomes 001, so LIKE '001%'
                        // matches that stage and every code under the same parent; a code of six
                        // characters or fewer is used whole, and a null code throws into the inner
                        // catch.
                        if (prjSort.Length > 6)
                            nextSort = prjSort.Substring(0, prjSort.Length - 6);
                        else
                            nextSort = prjSort;
                        // Only when the caller gave no NoTimeWhere is the project, department, CT
                        // and stage filter built here, and the same filter is then appended to
                        // conditon, joined with AND when conditon already has text. A supplied
                        // NoTimeWhere leaves conditon exactly as passed.
                        if (string.IsNullOrEmpty(noTimeWhere))
                        {
                            noTimeWhere = " OFPRJITEM = '" + EscapeSqlText(pCode) + "' AND OFDEP = '" + EscapeSqlText(dCode) + "' AND CTNUM = '" + EscapeSqlText(occCode) + "' AND PRJSORT like  '" + EscapeSqlText(nextSort) + "%'";
                            conditon = (string.IsNullOrWhiteSpace(conditon) ? "" : conditon + " AND ") + "OFPRJITEM = '" + EscapeSqlText(pCode) + "' AND OFDEP = '" + EscapeSqlText(dCode) + "' AND CTNUM = '" + EscapeSqlText(occCode) + "' AND PRJSORT like '" + EscapeSqlText(nextSort) + "%'";
                        }
                        // whereSql is empty before this line, so it becomes the base filter plus
                        // the exclusion of eight fixed PRJMODE values and of rows whose OTHER is
                        // '1'; rows with OTHER null are kept.
                        whereSql = whereSql + noTimeWhere + " AND prjmode <> '72d8b1c3-950b-43bf-9a69-02e44d84e21e' and prjmode <> '64b3b18b-b7c9-489e-b376-8fc0dfc444de' and  prjmode <> '6c569398-1ae4-4b95-a534-c9a8e5f41144' and  prjmode <> '3ce24a14-d9ab-4535-94db-3869ff89313e' and  prjmode <> 'ff97e4d6-02f1-4a89-b7c6-698651f0cf9a' and  prjmode <> '5098b439-ee3b-4ef3-a452-0e039f458353' and  prjmode <> '5bcfea34-48d6-45b7-ba75-d54313ad66f8' and  prjmode <> '28e7f274-0d3d-439c-ba8a-4d33bbc46486' AND (OTHER IS NULL OR OTHER <> '1')";
                        // theEndTime is appended with no joining keyword, so it has to be empty or
                        // begin with its own AND; a null value adds nothing, because string
                        // concatenation treats null as empty. This line must read strNoDFT before
                        // the next line rewrites it.
                        string strModel = strNoDFT + " where " + whereSql + theEndTime;
                        // The condition query: the same filter plus conditon, which is skipped
                        // when blank or whitespace.
                        strNoDFT = strNoDFT + " where " + whereSql + (string.IsNullOrWhiteSpace(conditon) ? "" : " and " + conditon);
                        // dsNoDFT feeds the in-side tables (inTable and inTableOut) and dsModel
                        // the out-side ones (outTable and outTableOut) used from here on.
                        DataSet dsNoDFT = DACClient.GetDataSet(strNoDFT);
                        DataSet dsModel = DACClient.GetDataSet(strModel);
                        progressBar.Value = 10;
                        // Records the ID of each row as the query returned it, before
                        // LoadOutDataNotBind is run on the set.
                        List<String> listNoDflData = new List<string>();
                        for (int i = 0; i < dsNoDFT.Tables[0].Rows.Count; i++)
                        {
                            listNoDflData.Add(dsNoDFT.Tables[0].Rows[i]["ID"].ToString());
                        }
                        this.LoadOutDataNotBind(dsNoDFT);
                       
                        List<String> listModelData = new List<string>();
                        for (int i = 0; i < dsModel.Tables[0].Rows.Count; i++)
                        {
                            listModelData.Add(dsModel.Tables[0].Rows[i]["ID"].ToString());
                        }
                        // The out-side set gets the same LoadOutDataNotBind pass as the in-side
                        // set, after its IDs are recorded.
                        this.LoadOutDataNotBind(dsModel);//进行标志位转换
                        
                        progressBar.Value = 30;
                        // The column names returned by GroupCols decide which columns survive in
                        // the grouped copies built below.
                        string[] ColsGroup = GroupCols(flag);
                        string strNull = NullSelect(flag);
                        // The sets are passed by ref, so DataRowssrr can replace them; everything
                        // after this reads dsNoDFT and dsModel afresh.
                        DataRow[] rowsDft = DataRowssrr(flag, ref dsNoDFT, strNull);
                        DataRow[] rowsModel = DataRowssrr(flag, ref dsModel, strNull);
                        progressBar.Value = 40;
                        #region 赋值集合
                        //赋值部分
                        dsModel.AcceptChanges();
                        // Commits pending changes on both sets, so every row of the copies taken
                        // next starts as Unchanged and a later Delete only marks it until
                        // AcceptChanges removes it.
                        dsNoDFT.AcceptChanges();
                        // inTableOut is a copy cut down to the grouping columns, one report line
                        // per row; the detail table itself stays whole for the Compute calls
                        // further down.
                        DataTable inTableOut = dsNoDFT.Tables[0].Copy();
                        // Walks the columns from the end because each Remove shifts the indexes of
                        // the columns after it; a forward loop would skip the column following
                        // each removed one.
                        for (int i = inTableOut.Columns.Count - 1; i >= 0; i--)
                        {
                            string colName = inTableOut.Columns[i].ColumnName;
                            if (!this.Contains(ColsGroup, colName))
                                inTableOut.Columns.Remove(colName);
                        }
                        // After DataTables the copy must have an ISDEL column, since the filter
                        // below names it and DataTable.Select throws EvaluateException on an
                        // unknown column.
                        DataTables(flag, ref inTableOut);
                        // Rows flagged ISDEL are marked Deleted and then dropped by AcceptChanges.
                        // Without that step the index loops below would still count them, and
                        // reading a Deleted row throws DeletedRowInaccessibleException.
                        DataRow[] deleteRows = inTableOut.Select("ISDEL = true");
                        for (int i = deleteRows.Length - 1; i >= 0; i--)
                        {
                            deleteRows[i].Delete();
                        }
                        inTableOut.AcceptChanges();
                        // Same reduction for the out side: copy, keep the grouping columns, run
                        // DataTables and drop the ISDEL rows.
                        DataTable outTableOut = dsModel.Tables[0].Copy();
                        for (int i = outTableOut.Columns.Count - 1; i >= 0; i--)
                        {
                            string colName = outTableOut.Columns[i].ColumnName;
                            if (!this.Contains(ColsGroup, colName))
                                outTableOut.Columns.Remove(colName);
                        }
                        DataTables(flag, ref outTableOut);
                        DataRow[] modelClearRows = outTableOut.Select("ISDEL = true");
                        for (int i = modelClearRows.Length - 1; i >= 0; i--)
                        {
                            modelClearRows[i].Delete();
                        }
                        // From here inTableOut and outTableOut hold only the kept grouped rows.
                        outTableOut.AcceptChanges();
                        progressBar.Value = 50;
                        #region 查询赋值

                        // Four distinct value lists for the in side, one per code column, each
                        // shaped for a SQL IN clause.
                        string cellstr = "";
                        string cellstrt = "";
                        string cellstre = "";
                        string cellstrst = "";
                        // The code columns still hold codes at this point; the name replacement
                        // happens in a later loop.
                        for (int i = 0; i < inTableOut.Rows.Count; i++)
                        {
                            string prjModel = inTableOut.Rows[i]["PRJMODE"].ToString();
                            string outaDD3 = inTableOut.Rows[i]["CTNUM"].ToString();
                            string outaDD6 = inTableOut.Rows[i]["OFPRJITEM"].ToString();
                            string outaDD7 = inTableOut.Rows[i]["OFDEP"].ToString();
                            // A value is added only if its quoted form followed by a comma is not
                            // already present. For modes A, B, A the list grows to 'A','B', and
                            // the trim below turns it into 'A','B'.
                            if (!cellstr.Contains("'" + EscapeSqlText(prjModel) + "',"))
                            {
                                cellstr += "'" + EscapeSqlText(prjModel) + "',";
                            }
                            if (!cellstrt.Contains("'" + EscapeSqlText(outaDD3) + "',"))
                            {
                                cellstrt += "'" + EscapeSqlText(outaDD3) + "',";
                            }
                            if (!cellstre.Contains("'" + EscapeSqlText(outaDD6) + "',"))
                            {
                                cellstre += "'" + EscapeSqlText(outaDD6) + "',";
                            }
                            if (!cellstrst.Contains("'" + EscapeSqlText(outaDD7) + "',"))
                            {
                                cellstrst += "'" + EscapeSqlText(outaDD7) + "',";
                            }
                        }
                        // Trim then TrimEnd removes the trailing comma; a table with no rows
                        // leaves an empty string here.
                        cellstr = cellstr.Trim().TrimEnd(",".ToCharArray());
                        cellstrt = cellstrt.Trim().TrimEnd(",".ToCharArray());
                        cellstre = cellstre.Trim().TrimEnd(",".ToCharArray());
                        cellstrst = cellstrst.Trim().TrimEnd(",".ToCharArray());
                        string mdSQL = "";
                        string mdSQLt = "";
                        string mdSQLst = "";
                        string mdSQLe = "";
                        // Builds the same four lists from the out-side grouped rows.
                        for (int i = 0; i < outTableOut.Rows.Count; i++)
                        {
                            string prjModel = outTableOut.Rows[i]["PRJMODE"].ToString();
                            string outaDD3 = outTableOut.Rows[i]["CTNUM"].ToString();
                            string outaDD6 = outTableOut.Rows[i]["OFPRJITEM"].ToString();
                            string outaDD7 = outTableOut.Rows[i]["OFDEP"].ToString();
                            if (!mdSQL.Contains("'" + EscapeSqlText(prjModel) + "',"))
                            {
                                mdSQL += "'" + EscapeSqlText(prjModel) + "',";
                            }
                            if (!mdSQLt.Contains("'" + EscapeSqlText(outaDD3) + "',"))
                            {
                                mdSQLt += "'" + EscapeSqlText(outaDD3) + "',";
                            }
                            if (!mdSQLe.Contains("'" + EscapeSqlText(outaDD6) + "',"))
                            {
                                mdSQLe += "'" + EscapeSqlText(outaDD6) + "',";
                            }
                            if (!mdSQLst.Contains("'" + EscapeSqlText(outaDD7) + "',"))
                            {
                                mdSQLst += "'" + EscapeSqlText(outaDD7) + "',";
                            }
                        }
                        mdSQL = mdSQL.Trim().TrimEnd(",".ToCharArray());
                        mdSQLt = mdSQLt.Trim().TrimEnd(",".ToCharArray());
                        mdSQLe = mdSQLe.Trim().TrimEnd(",".ToCharArray());
                        mdSQLst = mdSQLst.Trim().TrimEnd(",".ToCharArray());
                        progressBar.Value = 60;
                        // An empty list is replaced by NULL, so the query becomes IN (NULL), which
                        // matches no row, instead of the invalid IN ().
                        string ms = "select ID,MODE from BIZ_CDR_PRJMODE where id in (" + (cellstr == "" ? "NULL" : cellstr) + ")";
                        DataSet msds = DACClient.GetDataSet(ms);

                        // Name lookups for the CT, project and department codes of the in side,
                        // each keyed by CODE.
                        string mscott = "select ID,CODE,CTCTENGN from BIZ_MSP_SUBSCT where CODE in (" + (cellstrt == "" ? "NULL" : cellstrt) + ")";
                        DataSet mssct = DACClient.GetDataSet(mscott);
                        string principal = "select ID,CODE,PRJNAME from BIZ_CDR_PRJITEM where CODE in (" + (cellstre == "" ? "NULL" : cellstre) + ")";
                        DataSet principalds = DACClient.GetDataSet(principal);
                        string deppt = "select ID,CODE,DEPNAME from BIZ_CDR_ORGINFO where CODE in (" + (cellstrst == "" ? "NULL" : cellstrst) + ")";
                        DataSet dep = DACClient.GetDataSet(deppt);

                        // The same four lookups, fed by the out-side lists.
                        string msno = "select ID,MODE from BIZ_CDR_PRJMODE where id in (" + (mdSQL == "" ? "NULL" : mdSQL) + ")";
                        DataSet msdsno = DACClient.GetDataSet(msno);
                        string mscottno = "select ID,CODE,CTCTENGN from BIZ_MSP_SUBSCT where CODE in (" + (mdSQLt == "" ? "NULL" : mdSQLt) + ")";
                        DataSet mssctno = DACClient.GetDataSet(mscottno);
                        string principalno = "select ID,CODE,PRJNAME from BIZ_CDR_PRJITEM where CODE in (" + (mdSQLe == "" ? "NULL" : mdSQLe) + ")";
                        DataSet principalsno = DACClient.GetDataSet(principalno);
                        string deppno = "select ID,CODE,DEPNAME from BIZ_CDR_ORGINFO where CODE in (" + (mdSQLst == "" ? "NULL" : mdSQLst) + ")";
                        DataSet depno = DACClient.GetDataSet(deppno);

                        // inTable and outTable are the full detail tables after the earlier
                        // helpers; the counts below are aggregated over them and written into the
                        // grouped copies.
                        DataTable inTable = dsNoDFT.Tables[0];
                        DataTable outTable = dsModel.Tables[0];
                        progressBar.Value = 70;
                        // For each in-side report line, replaces codes with names and fills the
                        // seven count columns.
                        for (int i = 0; i < inTableOut.Rows.Count; i++)
                        {

                            // The four codes are read before any replacement, so the lookups and
                            // the prjModel passed to HereWhere use the original values.
                            string prjModel = inTableOut.Rows[i]["PRJMODE"].ToString();
                            string outaDD3 = inTableOut.Rows[i]["CTNUM"].ToString();
                            string outaDD6 = inTableOut.Rows[i]["OFPRJITEM"].ToString();
                            string outaDD7 = inTableOut.Rows[i]["OFDEP"].ToString();
                            // TEMPLATENAME gets the mode name while PRJMODE keeps the ID that the
                            // sheet matching uses later; with no match TEMPLATENAME is left as it
                            // was.
                            DataRow[] row = msds.Tables[0].Select("ID = '" + EscapeSqlText(prjModel) + "'");
                            if (row.Length > 0)
                            {
                                string TEMPLATENAME = row[0]["MODE"].ToString();
                                inTableOut.Rows[i]["TEMPLATENAME"] = TEMPLATENAME;
                            }
                            // CTNUM is overwritten in place with the CT name when a lookup matches
                            // and keeps the code otherwise; OFPRJITEM and OFDEP follow the same
                            // rule, so HereWhere and the sheet loops see names from here on.
                            row = mssct.Tables[0].Select("CODE = '" + EscapeSqlText(outaDD3) + "'");
                            if (row.Length > 0)
                            {
                                string SYS_COL_DFT_MODEL = row[0]["CTCTENGN"].ToString();
                                inTableOut.Rows[i]["CTNUM"] = SYS_COL_DFT_MODEL;
                            }
                            // Project code becomes the project name when BIZ_CDR_PRJITEM has it.
                            row = principalds.Tables[0].Select("CODE = '" + EscapeSqlText(outaDD6) + "'");
                            if (row.Length > 0)
                            {
                                string SYS_COL_DFT_MODEL = row[0]["PRJNAME"].ToString();
                                inTableOut.Rows[i]["OFPRJITEM"] = SYS_COL_DFT_MODEL;
                            }
                            // Department code becomes the department name when BIZ_CDR_ORGINFO has
                            // it.
                            row = dep.Tables[0].Select("CODE = '" + EscapeSqlText(outaDD7) + "'");
                            if (row.Length > 0)
                            {
                                string SYS_COL_DFT_MODEL = row[0]["DEPNAME"].ToString();
                                inTableOut.Rows[i]["OFDEP"] = SYS_COL_DFT_MODEL;
                            }
                            // HereWhere builds the filter that picks this line's detail rows; it
                            // is called after the replacements above, with the row as it now
                            // stands.
                            string sql = HereWhere(flag, inTableOut, i, prjModel);
                            string sqlString = sql + " AND TRYTYPE <> '03' ";
                            // SUM over no matching rows gives DBNull, whose text is empty, so the
                            // check below writes "0". TRYTYPE '03' is left out of this total.
                            object obj = inTable.Compute("SUM(SYS_COL_DFT_INNUM)", sqlString);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    inTableOut.Rows[i]["INNUM"] = "0";
                                else
                                    inTableOut.Rows[i]["INNUM"] = obj;
                            }
                            else
                            {
                                inTableOut.Rows[i]["INNUM"] = "0";
                            }
                            //自校交付图纸数量
                            string Sqlstring = sql + "AND TRYTYPE = '01' and " + conditon;
                            obj = inTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    inTableOut.Rows[i]["SELFNUM"] = "0";
                                else
                                    inTableOut.Rows[i]["SELFNUM"] = obj;
                            }
                            else
                            {
                                inTableOut.Rows[i]["SELFNUM"] = "0";
                            }
                            //自校修改份数
                            Sqlstring = sql + "AND TRYTYPE = '01' AND ISCORRECT = 1 and " + conditon;
                            // Same filter as SELFNUM plus ISCORRECT = 1, so SELFCORRECT counts a
                            // subset of SELFNUM's rows.
                            obj = inTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    inTableOut.Rows[i]["SELFCORRECT"] = "0";
                                else
                                    inTableOut.Rows[i]["SELFCORRECT"] = obj;
                            }
                            else
                            {
                                inTableOut.Rows[i]["SELFCORRECT"] = "0";
                            }
                            //互校未交付图纸数量
                            Sqlstring = sql + "AND TRYTYPE = '02' and " + conditon;
                            obj = inTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    inTableOut.Rows[i]["SEENUM"] = "0";
                                else
                                    inTableOut.Rows[i]["SEENUM"] = obj;
                            }
                            else
                            {
                                inTableOut.Rows[i]["SEENUM"] = "0";
                            }
                            //互校修改份数
                            Sqlstring = sql + "AND TRYTYPE = '02' AND ISCORRECT = 1  and " + conditon;
                            obj = inTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    inTableOut.Rows[i]["SEECORRECT"] = "0";
                                else
                                    inTableOut.Rows[i]["SEECORRECT"] = obj;
                            }
                            else
                            {
                                inTableOut.Rows[i]["SEECORRECT"] = "0";
                            }
                            //抽校交付图纸份数
                            Sqlstring = sql + "AND TRYTYPE = '03'  and " + conditon;
                            obj = inTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    inTableOut.Rows[i]["TWONUM"] = "0";
                                else
                                    inTableOut.Rows[i]["TWONUM"] = obj;
                            }
                            else
                            {
                                inTableOut.Rows[i]["TWONUM"] = "0";
                            }
                            //抽校修改份数
                            Sqlstring = sql + "AND TRYTYPE = '03' AND ISCORRECT = 1  and " + conditon;
                            obj = inTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    inTableOut.Rows[i]["TWOCORRECT"] = "0";
                                else
                                    inTableOut.Rows[i]["TWOCORRECT"] = obj;
                            }
                            else
                            {
                                inTableOut.Rows[i]["TWOCORRECT"] = "0";
                            }
                        }
                        // Same pass for the out side, writing the Z-suffixed count columns; the
                        // filters here carry only the HereWhere text and the TRYTYPE test, without
                        // conditon.
                        for (int i = 0; i < outTableOut.Rows.Count; i++)
                        {
                            string prjModel = outTableOut.Rows[i]["PRJMODE"].ToString();
                            string outaDD3 = outTableOut.Rows[i]["CTNUM"].ToString();
                            string outaDD6 = outTableOut.Rows[i]["OFPRJITEM"].ToString();
                            string outaDD7 = outTableOut.Rows[i]["OFDEP"].ToString();
                            string prModle = outTableOut.Rows[i]["prjmode"].ToString().Trim();
                            DataRow[] row = msdsno.Tables[0].Select("ID = '" + EscapeSqlText(prjModel) + "'");
                            if (row.Length > 0)
                            {
                                string TEMPLATENAME = row[0]["MODE"].ToString();
                                outTableOut.Rows[i]["TEMPLATENAME"] = TEMPLATENAME;
                            }
                            row = mssctno.Tables[0].Select("CODE = '" + EscapeSqlText(outaDD3) + "'");
                            if (row.Length > 0)
                            {
                                string SYS_COL_DFT_MODEL = row[0]["CTCTENGN"].ToString();
                                outTableOut.Rows[i]["CTNUM"] = SYS_COL_DFT_MODEL;
                            }
                            row = principalsno.Tables[0].Select("CODE = '" + EscapeSqlText(outaDD6) + "'");
                            if (row.Length > 0)
                            {
                                string SYS_COL_DFT_MODEL = row[0]["PRJNAME"].ToString();
                                outTableOut.Rows[i]["OFPRJITEM"] = SYS_COL_DFT_MODEL;
                            }
                            row = depno.Tables[0].Select("CODE = '" + EscapeSqlText(outaDD7) + "'");
                            if (row.Length > 0)
                            {
                                string SYS_COL_DFT_MODEL = row[0]["DEPNAME"].ToString();
                                outTableOut.Rows[i]["OFDEP"] = SYS_COL_DFT_MODEL;
                            }
                            string sql = HereWhere(flag, outTableOut, i, prjModel);
                            string sqlString = sql + " AND TRYTYPE <> '03' ";
                            // Out-side total over outTable, with the same exclusion of TRYTYPE
                            // '03'.
                            object obj = outTable.Compute("SUM(SYS_COL_DFT_INNUM)", sqlString);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    outTableOut.Rows[i]["INNUM"] = "0";
                                else
                                    outTableOut.Rows[i]["INNUM"] = obj;
                            }
                            else
                            {
                                outTableOut.Rows[i]["INNUM"] = "0";
                            }
                            //自校交付图纸数量
                            string Sqlstring = sql + "AND TRYTYPE = '01'  ";
                            // Without conditon, these counts cover every detail row of the
                            // end-time query that HereWhere assigns to this line.
                            obj = outTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    outTableOut.Rows[i]["SELFNUMZ"] = "0";
                                else
                                    outTableOut.Rows[i]["SELFNUMZ"] = obj;
                            }
                            else
                            {
                                inTableOut.Rows[i]["SELFNUMZ"] = "0";
                            }
                            //自校修改份数
                            Sqlstring = sql + "AND TRYTYPE = '01' AND ISCORRECT = 1 ";
                            obj = outTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    outTableOut.Rows[i]["SELFCORRECTZ"] = "0";
                                else
                                    outTableOut.Rows[i]["SELFCORRECTZ"] = obj;
                            }
                            else
                            {
                                outTableOut.Rows[i]["SELFCORRECTZ"] = "0";
                            }
                            //互校未交付图纸数量
                            Sqlstring = sql + "AND TRYTYPE = '02' ";
                            obj = outTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    outTableOut.Rows[i]["SEENUMZ"] = "0";
                                else
                                    outTableOut.Rows[i]["SEENUMZ"] = obj;
                            }
                            else
                            {
                                outTableOut.Rows[i]["SEENUMZ"] = "0";
                            }
                            //互校修改份数
                            Sqlstring = sql + "AND TRYTYPE = '02' AND ISCORRECT = 1 ";
                            obj = outTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    outTableOut.Rows[i]["SEECORRECTZ"] = "0";
                                else
                                    outTableOut.Rows[i]["SEECORRECTZ"] = obj;
                            }
                            else
                            {
                                outTableOut.Rows[i]["SEECORRECTZ"] = "0";
                            }
                            //抽校交付图纸份数
                            Sqlstring = sql + "AND TRYTYPE = '03'";
                            obj = outTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    outTableOut.Rows[i]["TWONUMZ"] = "0";
                                else
                                    outTableOut.Rows[i]["TWONUMZ"] = obj;
                            }
                            else
                            {
                                outTableOut.Rows[i]["TWONUMZ"] = "0";
                            }
                            //抽校修改份数
                            Sqlstring = sql + "AND TRYTYPE = '03' AND ISCORRECT = 1  ";
                            obj = outTable.Compute("COUNT(ID)", Sqlstring);
                            if (obj != null)
                            {
                                if (obj.ToString().Trim() == string.Empty)
                                    outTableOut.Rows[i]["TWOCORRECTZ"] = "0";
                                else
                                    outTableOut.Rows[i]["TWOCORRECTZ"] = obj;
                            }
                            else
                            {
                                outTableOut.Rows[i]["TWOCORRECTZ"] = "0";
                            }
                        }
                        #endregion
                        // Column 4 is collapsed to zero width here and also hidden at the end.
                        progressBar.Value = 80;
                        View.Columns[4].Width = 0;
                        progressBar.Value = 90;

                        #endregion
                        string ctCodes = "";
                        string prjItemCodes = "";
                        string depCodes = "";
                        // Both views use the order from SortMethod; the in-side view drives the
                        // sheet, and the out-side view goes to SummationMethod for each matched
                        // row.
                        DataView displayTableView = new DataView(inTableOut);
                        string sortExpress = SortMethod(flag);
                        displayTableView.Sort = sortExpress;
                        DataView displaydataView = new DataView(outTableOut);
                        displaydataView.Sort = sortExpress;
                        List<string> templateList = new List<string>();
                        #region 求出版次专业号规则外的数据
                        // templateList starts with every distinct trimmed PRJMODE of the in side.
                        // Templates claimed by a sheet row are removed as they are matched, and
                        // whatever is left after the sheet loop is summed into row 49.
                        for (int j = 0; j < displayTableView.Count; j++)
                        {
                            if (!templateList.Contains(displayTableView[j]["PRJMODE"].ToString().Trim()))
                            {
                                templateList.Add(displayTableView[j]["PRJMODE"].ToString().Trim());
                            }
                        }
                        #endregion
                        // Sheet row indexes 12 to 53 are scanned; column 23 of each holds the
                        // template IDs for that line, separated by '|'.
                        for (int i = 12; i < 54; i++)
                        {
                            string cellTemplaes = View.Cells[i, 23].Text.Trim();

                            // Split never yields an empty array: an empty cell gives one empty
                            // entry, which goes to the single-template branch and matches only
                            // rows whose PRJMODE is blank.
                            string[] cellTemplate = cellTemplaes.Split('|');
                            // Several IDs: every in-side row of every listed template is added
                            // into one set of totals for this sheet row, so an ID listed twice is
                            // added twice.
                            if (cellTemplate.Length > 1)
                            {
                                int keyIndex = i;
                                // Seven in-side sums (in-number, self, self-correct, see,
                                // see-correct, two, two-correct) and their seven counterparts from
                                // SummationMethod.
                                float inNumber = 0, selfMakeNumber = 0, selfMakeNumberC = 0, seeMakeNumber = 0, seeMakeNumberC = 0,
                                   twoMakeNumber = 0, twoMakeNumberC = 0, inNumbers = 0, selfMakeNumbers = 0, selfMakeNumberCs = 0,
                                   seeMakeNumbers = 0, seeMakeNumberCs = 0, twoMakeNumbers = 0, twoMakeNumberCs = 0;
                                // Set once any listed template matches; a line whose IDs match
                                // nothing is left untouched.
                                bool selectFlag = false;
                                for (int q = 0; q < cellTemplate.Length; q++)
                                {
                                    for (int j = 0; j < displayTableView.Count; j++)
                                    {
                                        DataRowView inRowView = displayTableView[j];
                                        // Both sides are trimmed before comparing, so stray spaces
                                        // in the sheet cell or the data do not block a match.
                                        if (cellTemplate[q].Trim() == inRowView["PRJMODE"].ToString().Trim())
                                        {
                                            selectFlag = true;
                                            // Removing the template here keeps it out of the
                                            // leftover total for row 49.
                                            templateList.Remove(inRowView["PRJMODE"].ToString().Trim());
                                            string templateName = inRowView["TEMPLATENAME"].ToString();


                                            string modelNumber = "0";
                                            string outAddNumber = "0";

                                            string INNUM = inRowView["INNUM"].ToString();
                                            // INNUM is summed as a float and later written as the
                                            // float's text in column 15, without the whole-number
                                            // rule the other sums need.
                                            inNumber += float.Parse(INNUM);
                                            string SELFNUM = inRowView["SELFNUM"].ToString();
                                            selfMakeNumber += float.Parse(SELFNUM);
                                            string SELFCORRECT = inRowView["SELFCORRECT"].ToString();
                                            selfMakeNumberC += float.Parse(SELFCORRECT);
                                            string SEENUM = inRowView["SEENUM"].ToString();
                                            seeMakeNumber += float.Parse(SEENUM);
                                            string SEECORRECT = inRowView["SEECORRECT"].ToString();
                                            seeMakeNumberC += float.Parse(SEECORRECT);
                                            string TWONUM = inRowView["TWONUM"].ToString();
                                            twoMakeNumber += float.Parse(TWONUM);
                                            string TWOCORRECT = inRowView["TWOCORRECT"].ToString();
                                            twoMakeNumberC += float.Parse(TWOCORRECT);
                                            string occCodeCell = inRowView["CTNUM"].ToString();
                                            string prjItemCell = inRowView["OFPRJITEM"].ToString();
                                            string depCell = inRowView["OFDEP"].ToString();
                                            string outaDD3 = inRowView["id"].ToString();
                                            string outaDD6 = inRowView["PRJMODE"].ToString();
                                            // SummationMethod must return at least seven numeric
                                            // strings: index 0 is added to the in-number sum, and
                                            // 1 to 6 to the self, self-correct, see, see-correct,
                                            // two and two-correct sums in that order.
                                            string[] bendDateNum = SummationMethod(displaydataView, templateName, occCodeCell, prjItemCell, depCell, outaDD3, outaDD6);
                                            string aDD1 = bendDateNum[0];
                                            inNumbers += float.Parse(aDD1);
                                            string aDD2 = bendDateNum[1];
                                            selfMakeNumbers += float.Parse(aDD2);
                                            string aDD3 = bendDateNum[2];
                                            selfMakeNumberCs += float.Parse(aDD3);
                                            string aDD4 = bendDateNum[3];
                                            seeMakeNumbers += float.Parse(aDD4);
                                            string aDD5 = bendDateNum[4];
                                            seeMakeNumberCs += float.Parse(aDD5);
                                            string aDD6 = bendDateNum[5];
                                            twoMakeNumbers += float.Parse(aDD6);
                                            string aDD7 = bendDateNum[6];
                                            twoMakeNumberCs += float.Parse(aDD7);
                                            if (modelNumber == "未填")
                                            {
                                                modelNumber = "";
                                            }
                                            if (outAddNumber == "未填")
                                            {
                                                outAddNumber = "";
                                            }

                                            #region 记录代号
                                            // Collects each distinct CT, project and department
                                            // value, by now a name where a lookup matched, as a
                                            // comma-ended list; A, B, A gives A,B, which is
                                            // trimmed later, and only the CT list reaches the
                                            // sheet.
                                            if (!ctCodes.Contains(occCodeCell + ","))
                                                ctCodes = ctCodes + occCodeCell + ",";
                                            if (!prjItemCodes.Contains(prjItemCell + ","))
                                                prjItemCodes = prjItemCodes + prjItemCell + ",";
                                            if (!depCodes.Contains(depCell + ","))
                                                depCodes = depCodes + depCell + ",";
                                            #endregion
                                        }
                                    }

                                }
                                // Writes the combined line. int.Parse of each float's text needs
                                // the sum to be a whole number; the in-side counts come from
                                // COUNT, and SummationMethod's values must be whole as well, or
                                // the report ends in the inner catch.
                                if (selectFlag)
                                {
                                    // Columns 7 and 14 both get self plus see. Percents takes that
                                    // total first and the part second for columns 8, 10 and 13,
                                    // while column 12 pairs the two-check count with its corrected
                                    // count; e.g. self 4 and see 6 give 10 in column 7 and 6 in
                                    // column 9.
                                    int VSM2 = int.Parse(selfMakeNumber.ToString()) + int.Parse(seeMakeNumber.ToString());
                                    View.Cells[keyIndex, 7].Text = VSM2.ToString();
                                    int VSN2 = int.Parse(selfMakeNumberC.ToString()) + int.Parse(seeMakeNumberC.ToString());
                                    View.Cells[keyIndex, 8].Text = Percents(VSM2.ToString(), VSN2.ToString());
                                    View.Cells[keyIndex, 9].Text = seeMakeNumber.ToString();
                                    View.Cells[keyIndex, 10].Text = Percents(VSM2.ToString(), seeMakeNumber.ToString());
                                    View.Cells[keyIndex, 11].Text = twoMakeNumber.ToString();
                                    View.Cells[keyIndex, 12].Text = Percents(twoMakeNumber.ToString(), twoMakeNumberC.ToString());
                                    View.Cells[keyIndex, 13].Text = Percents(VSM2.ToString(), twoMakeNumber.ToString());
                                    View.Cells[keyIndex, 14].Text = VSM2.ToString();
                                    View.Cells[keyIndex, 15].Text = inNumber.ToString();
                                    // Columns 16 to 25 repeat the layout for the out-side sums,
                                    // skipping 23, under the same whole-number rule.
                                    int VSM3 = int.Parse(selfMakeNumbers.ToString()) + int.Parse(seeMakeNumbers.ToString());
                                    View.Cells[keyIndex, 16].Text = VSM3.ToString();
                                    int VSN3 = int.Parse(selfMakeNumberCs.ToString()) + int.Parse(seeMakeNumberCs.ToString());
                                    View.Cells[keyIndex, 17].Text = Percents(VSM3.ToString(), VSN3.ToString());
                                    View.Cells[keyIndex, 18].Text = seeMakeNumbers.ToString();
                                    View.Cells[keyIndex, 19].Text = Percents(VSM3.ToString(), seeMakeNumbers.ToString());
                                    View.Cells[keyIndex, 20].Text = twoMakeNumbers.ToString();
                                    View.Cells[keyIndex, 21].Text = Percents(twoMakeNumbers.ToString(), twoMakeNumberCs.ToString());
                                    View.Cells[keyIndex, 22].Text = Percents(VSM3.ToString(), twoMakeNumbers.ToString());
                                    View.Cells[keyIndex, 24].Text = VSM3.ToString();
                                    View.Cells[keyIndex, 25].Text = inNumbers.ToString();
                                    // Zero width on column 23 keeps the template IDs out of view;
                                    // the column is also hidden at the end.
                                    View.Columns[23].Width = 0;

                                }
                            }
                            else
                            {
                                // A single ID is handled here, and only the first in-side row with
                                // that PRJMODE is written, since the loop breaks after it.
                                if (cellTemplate.Length > 0)
                                {
                                    for (int j = 0; j < displayTableView.Count; j++)
                                    {
                                        int keyIndex = i;
                                        DataRowView inRowView = displayTableView[j];
                                        if (cellTemplate[0].Trim() == inRowView["PRJMODE"].ToString().Trim())
                                        {
                                            templateList.Remove(inRowView["PRJMODE"].ToString().Trim());
                                            string templateName = inRowView["TEMPLATENAME"].ToString();


                                            string modelNumber = "0";
                                            // If the view has no SYS_COL_DFT_MODEL column the
                                            // indexer throws and the value stays "0";
                                            // SYS_COL_DFT_OUTADD below is handled the same way.
                                            try
                                            {
                                                modelNumber = inRowView["SYS_COL_DFT_MODEL"].ToString();
                                            }
                                            catch { }
                                            string outAddNumber = "0";
                                            try
                                            {
                                                outAddNumber = inRowView["SYS_COL_DFT_OUTADD"].ToString();
                                            }
                                            catch { }
                                            // The strings are written to the sheet as they stand;
                                            // int.Parse on SELFNUM, SEENUM, the corrected counts
                                            // and the SummationMethod values needs whole-number
                                            // text, and a failure ends the whole report in the
                                            // inner catch.
                                            string INNUM = inRowView["INNUM"].ToString();
                                            string SELFNUM = inRowView["SELFNUM"].ToString();
                                            string SELFCORRECT = inRowView["SELFCORRECT"].ToString();
                                            string SEENUM = inRowView["SEENUM"].ToString();
                                            string SEECORRECT = inRowView["SEECORRECT"].ToString();
                                            string TWONUM = inRowView["TWONUM"].ToString();
                                            string TWOCORRECT = inRowView["TWOCORRECT"].ToString();
                                            string occCodeCell = inRowView["CTNUM"].ToString();
                                            string prjItemCell = inRowView["OFPRJITEM"].ToString();
                                            string depCell = inRowView["OFDEP"].ToString();
                                            string outaDD3 = inRowView["id"].ToString();
                                            string outaDD6 = inRowView["PRJMODE"].ToString();
                                            string[] bendDateNum = SummationMethod(displaydataView, templateName, occCodeCell, prjItemCell, depCell, outaDD3, outaDD6);
                                            string aDD1 = bendDateNum[0];
                                            string aDD2 = bendDateNum[1];
                                            string aDD3 = bendDateNum[2];
                                            string aDD4 = bendDateNum[3];
                                            string aDD5 = bendDateNum[4];
                                            string aDD6 = bendDateNum[5];
                                            string aDD7 = bendDateNum[6];
                                            if (modelNumber == "未填")
                                            {
                                                modelNumber = "";
                                            }
                                            if (outAddNumber == "未填")
                                            {
                                                outAddNumber = "";
                                            }

                                            #region 记录代号
                                            if (!ctCodes.Contains(occCodeCell + ","))
                                                ctCodes = ctCodes + occCodeCell + ",";
                                            if (!prjItemCodes.Contains(prjItemCell + ","))
                                                prjItemCodes = prjItemCodes + prjItemCell + ",";
                                            if (!depCodes.Contains(depCell + ","))
                                                depCodes = depCodes + depCell + ",";
                                            #endregion

                                            // Same column layout as the multi-template branch,
                                            // computed from this one row; e.g. SELFNUM 4 and
                                            // SEENUM 6 put 10 in columns 7 and 14 and 6 in column
                                            // 9.
                                            int VSM = int.Parse(SELFNUM) + int.Parse(SEENUM);
                                            View.Cells[keyIndex, 7].Text = VSM.ToString();
                                            int VSN = int.Parse(SELFCORRECT) + int.Parse(SEECORRECT);
                                            View.Cells[keyIndex, 8].Text = Percents(VSM.ToString(), VSN.ToString());
                                            View.Cells[keyIndex, 9].Text = SEENUM;
                                            View.Cells[keyIndex, 10].Text = Percents(VSM.ToString(), SEENUM);
                                            View.Cells[keyIndex, 11].Text = TWONUM;
                                            View.Cells[keyIndex, 12].Text = Percents(TWONUM, TWOCORRECT);
                                            View.Cells[keyIndex, 13].Text = Percents(VSM.ToString(), TWONUM);
                                            View.Cells[keyIndex, 14].Text = VSM.ToString();
                                            View.Cells[keyIndex, 15].Text = INNUM;
                                            // Out-side values come straight from SummationMethod's
                                            // strings: aDD2 plus aDD4 in columns 16 and 24, aDD4
                                            // in 18, aDD6 in 20 and aDD1 in 25.
                                            int VSM3 = int.Parse(aDD2) + int.Parse(aDD4);
                                            View.Cells[keyIndex, 16].Text = VSM3.ToString();
                                            int VSN3 = int.Parse(aDD3) + int.Parse(aDD5);
                                            View.Cells[keyIndex, 17].Text = Percents(VSM3.ToString(), VSN3.ToString());
                                            View.Cells[keyIndex, 18].Text = aDD4;
                                            View.Cells[keyIndex, 19].Text = Percents(VSM3.ToString(), aDD4);
                                            View.Cells[keyIndex, 20].Text = aDD6;
                                            View.Cells[keyIndex, 21].Text = Percents(aDD6, aDD7);
                                            View.Cells[keyIndex, 22].Text = Percents(VSM3.ToString(), aDD6);
                                            View.Cells[keyIndex, 24].Text = VSM3.ToString();
                                            View.Cells[keyIndex, 25].Text = aDD1;
                                            View.Columns[23].Width = 0;

                                            // Stops at the first match, so only one row per
                                            // template feeds this sheet line.
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    continue;
                                }



                            }
                        }
                        #region

                        // Running totals for the templates no sheet row claimed. They are not
                        // reset between templates, so after the last one row 49 holds the sum over
                        // all of them.
                        float INNUMA = 0, SELFNUMA = 0, SELFCORRECTA = 0, SEENUMA = 0, SEECORRECTA = 0, TWONUMA = 0, TWOCORRECTA = 0;
                        float A1 = 0, A2 = 0, A3 = 0, A4 = 0, A5 = 0, A6 = 0, A7 = 0;
                        bool selectFlag2 = false;
                        // Row 49 lies inside the 12 to 53 range scanned above, so when leftovers
                        // exist this block overwrites whatever that scan wrote there.
                        if (templateList.Count > 0)
                        {
                            for (int i = 0; i < templateList.Count; i++)
                            {
                                for (int j = 0; j < displayTableView.Count; j++)
                                {
                                    DataRowView inRowView = displayTableView[j];
                                    // Every in-side row of a leftover template is added, not only
                                    // the first one.
                                    if (templateList[i].Trim() == inRowView["PRJMODE"].ToString().Trim())
                                    {
                                        selectFlag2 = true;
                                        string templateName = inRowView["TEMPLATENAME"].ToString();


                                        string modelNumber = "0";
                                        try
                                        {
                                            modelNumber = inRowView["SYS_COL_DFT_MODEL"].ToString();
                                        }
                                        catch { }
                                        string outAddNumber = "0";
                                        try
                                        {
                                            outAddNumber = inRowView["SYS_COL_DFT_OUTADD"].ToString();
                                        }
                                        catch { }
                                        string INNUM = inRowView["INNUM"].ToString();
                                        // Each leftover row's values are added into the running
                                        // totals before row 49 is written.
                                        INNUMA += float.Parse(INNUM);
                                        string SELFNUM = inRowView["SELFNUM"].ToString();
                                        SELFNUMA += float.Parse(SELFNUM);
                                        string SELFCORRECT = inRowView["SELFCORRECT"].ToString();
                                        SELFCORRECTA += float.Parse(SELFCORRECT);
                                        string SEENUM = inRowView["SEENUM"].ToString();
                                        SEENUMA += float.Parse(SEENUM);
                                        string SEECORRECT = inRowView["SEECORRECT"].ToString();
                                        SEECORRECTA += float.Parse(SEECORRECT);
                                        string TWONUM = inRowView["TWONUM"].ToString();
                                        TWONUMA += float.Parse(TWONUM);
                                        string TWOCORRECT = inRowView["TWOCORRECT"].ToString();
                                        TWOCORRECTA += float.Parse(TWOCORRECT);
                                        string occCodeCell = inRowView["CTNUM"].ToString();
                                        string prjItemCell = inRowView["OFPRJITEM"].ToString();
                                        string depCell = inRowView["OFDEP"].ToString();
                                        string outaDD3 = inRowView["id"].ToString();
                                        string outaDD6 = inRowView["PRJMODE"].ToString();
                                        // SummationMethod is called once per matching row, with
                                        // the out-side view in the same sort order as above.
                                        string[] bendDateNum = SummationMethod(displaydataView, templateName, occCodeCell, prjItemCell, depCell, outaDD3, outaDD6);
                                        string aDD1 = bendDateNum[0];
                                        A1 += float.Parse(aDD1);
                                        string aDD2 = bendDateNum[1];
                                        A2 += float.Parse(aDD2);
                                        string aDD3 = bendDateNum[2];
                                        A3 += float.Parse(aDD3);
                                        string aDD4 = bendDateNum[3];
                                        A4 += float.Parse(aDD4);
                                        string aDD5 = bendDateNum[4];
                                        A5 += float.Parse(aDD5);
                                        string aDD6 = bendDateNum[5];
                                        A6 += float.Parse(aDD6);
                                        string aDD7 = bendDateNum[6];
                                        A7 += float.Parse(aDD7);
                                        if (modelNumber == "未填")
                                        {
                                            modelNumber = "";
                                        }
                                        if (outAddNumber == "未填")
                                        {
                                            outAddNumber = "";
                                        }

                                        #region 记录代号
                                        if (!ctCodes.Contains(occCodeCell + ","))
                                            ctCodes = ctCodes + occCodeCell + ",";
                                        if (!prjItemCodes.Contains(prjItemCell + ","))
                                            prjItemCodes = prjItemCodes + prjItemCell + ",";
                                        if (!depCodes.Contains(depCell + ","))
                                            depCodes = depCodes + depCell + ",";
                                        #endregion
                                    }
                                }
                                // selectFlag2 stays true once set, so row 49 is rewritten after
                                // each leftover template with the totals so far, and only the last
                                // write remains.
                                if (selectFlag2)
                                {
                                    // Same layout and whole-number rule as the sheet lines above,
                                    // fixed to row 49.
                                    int VSM2 = int.Parse(SELFNUMA.ToString()) + int.Parse(SEENUMA.ToString());
                                    View.Cells[49, 7].Text = VSM2.ToString();
                                    int VSN2 = int.Parse(SELFCORRECTA.ToString()) + int.Parse(SEECORRECTA.ToString());
                                    View.Cells[49, 8].Text = Percents(VSM2.ToString(), VSN2.ToString());
                                    View.Cells[49, 9].Text = SEENUMA.ToString();
                                    View.Cells[49, 10].Text = Percents(VSM2.ToString(), SEENUMA.ToString());
                                    View.Cells[49, 11].Text = TWONUMA.ToString();
                                    View.Cells[49, 12].Text = Percents(TWONUMA.ToString(), TWOCORRECTA.ToString());
                                    View.Cells[49, 13].Text = Percents(VSM2.ToString(), TWONUMA.ToString());
                                    View.Cells[49, 14].Text = VSM2.ToString();
                                    View.Cells[49, 15].Text = INNUMA.ToString();
                                    int VSM3 = int.Parse(A2.ToString()) + int.Parse(A4.ToString());
                                    View.Cells[49, 16].Text = VSM3.ToString();
                                    int VSN3 = int.Parse(A3.ToString()) + int.Parse(A5.ToString());
                                    View.Cells[49, 17].Text = Percents(VSM3.ToString(), VSN3.ToString());
                                    View.Cells[49, 18].Text = A4.ToString();
                                    View.Cells[49, 19].Text = Percents(VSM3.ToString(), A4.ToString());
                                    View.Cells[49, 20].Text = A6.ToString();
                                    View.Cells[49, 21].Text = Percents(A6.ToString(), A7.ToString());
                                    View.Cells[49, 22].Text = Percents(VSM3.ToString(), A6.ToString());
                                    View.Cells[49, 24].Text = VSM3.ToString();
                                    View.Cells[49, 25].Text = A1.ToString();
                                    View.Columns[23].Width = 0;

                                }
                            }
                        }

                        #endregion
                        progressBar.Value = 100;
                        //求该项目专业
                        ctCodes = ctCodes.Trim().TrimEnd(",".ToCharArray());
                        // Trailing commas are removed from all three lists, but only the CT list
                        // is written to the sheet.
                        depCodes = depCodes.Trim().TrimEnd(",".ToCharArray());
                        prjItemCodes = prjItemCodes.Trim().TrimEnd(",".ToCharArray());
                        // Cells addressed by name get the start and end dates as short date
                        // strings of the current culture.
                        View.Cells["v3"].Text = datetimeb.ToShortDateString();
                        View.Cells["z3"].Text = datetimee.ToShortDateString();
                        // Row 2, column 17 receives the CT names collected from every matched
                        // line, e.g. A,B.
                        View.Cells[2, 17].Text = ctCodes;
                        // Rows 54 and 55 are hidden after the data is written.
                        View.Rows[54].Visible = false;
                        View.Rows[55].Visible = false;
                        // Columns 3, 4, 5 and 23 are hidden; 4 and 23 had only been set to zero
                        // width before.
                        View.Columns[3].Visible = false;
                        View.Columns[4].Visible = false;
                        View.Columns[5].Visible = false;
                        View.Columns[23].Visible = false;

                        // Cell l3 gets the fixed text 一级 on this path.
                        View.Cells["l3"].Text = "一级";
                        // Resets the bar, closes the window and forces a garbage collection; the
                        // catch below repeats the close and collection, so an error in this block
                        // also closes the window.
                        progressBar.Value = 0;
                        parentForm.Close();
                        GC.Collect();
                    }
                    catch (Exception ex)
                    {
                        // A failure at any step after the window is shown ends here: the window
                        // closes and the message text is shown, and sheet cells already written
                        // keep their new text.
                        parentForm.Close();
                        GC.Collect();
                        MessageBox.Show(ex.Message);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Reports failures outside the inner try: the dictionary cast and the
                // FlagStatistic read, the work in DifferGradeStic and the progress window setup.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}

/*
 * Merges every weekly report that matches a project, department, contract section, unit level and
 * exact start and end dates into one FarPoint sheet, then fills header cells and hides helper rows
 * and columns. RPTWheek is a thread entry that unpacks an RPTThreadParameter and calls
 * DifferWGradeStic. That method builds the selection query, loads each report's cell XML into a
 * table and folds its values into the sheet cell by cell. The sheet itself carries the running
 * totals between reports, so each report's result depends on everything merged before it. A cached
 * ToolStripProgressBar advances twice per report and is hidden at the end.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Cyroto.Bases;
using Cyroto.Interfaces;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Classes;

namespace Cyroto.Projects.RailWay
{
    public partial class DataManager : ControlStandard
    {
        /// <summary>
        /// 全线汇总，分级里程碑
        /// </summary>
        /// <param name="e"></param>
        private void DifferWGradeStic(string ModelID, ValueItemArgs e)
        {
            // Key under which a shared progress bar is stored in Cache.CustomCache; when it is
            // present, that bar is shown and widened so merge progress is visible.
            string toolName = "RPTRUNTIMEMAINPROGRASSBAR";
            ToolStripProgressBar toolStripProgressBar1 = null;

            if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(toolName))
            {
                toolStripProgressBar1 = (Cyroto.Common.ContextCache.Cache.CustomCache[toolName]) as ToolStripProgressBar;
                toolStripProgressBar1.Visible = true;
                toolStripProgressBar1.Width = 300;
            }
            else
            {
                // Without a cached bar, a fresh one is created that is not attached to any strip,
                // so the Maximum and Value updates below still run but nothing is displayed.
                toolStripProgressBar1 = new ToolStripProgressBar();
            }
            // Any exception from here on ends the merge with a message box of the exception text
            // and hides the bar; cells already written stay as they are. Causes include a missing
            // ItemValues key, an unparsable date or a non-numeric cell in a summed column.
            try
            {
                // e.ItemValues is the only input: SHEET is the target sheet, which both receives
                // the result and holds the running totals, and the remaining keys carry the
                // selection criteria.
                FarPoint.Win.Spread.SheetView sheetView = e.ItemValues["SHEET"] as FarPoint.Win.Spread.SheetView;
                string ProjectCode = e.ItemValues["ProjectCode"] as string;
                string DepartmentCode = e.ItemValues["DepartmentCode"] as string;
                string CTCode = e.ItemValues["CTCode"] as string;
                string where = e.ItemValues["NoTimeWhere"] as string;
                string TheEndTime = e.ItemValues["TheEndTime"] as string;

                // Dates are round-tripped through ToString and Convert.ToDateTime, then reduced to
                // ToShortDateString text, which follows the current culture; that text is what the
                // query matches exactly against stored 起始时间 and 截止时间 values.
                DateTime DateTimeB = Convert.ToDateTime(e.ItemValues["DateTimeB"].ToString());
                DateTime DateTimeE = Convert.ToDateTime(e.ItemValues["DateTimeE"].ToString());
                string strB = DateTimeB.ToShortDateString();
                string strE = DateTimeE.ToShortDateString();
                string PrjSortCode = e.ItemValues["PrjSortCode"] as string;

                TimeSpan Ts = DateTimeE - DateTimeB;

                string flagstatistic = e.ItemValues["FlagStatistic"] as string;

                string projcetName = "";
                string ctName = "";
                string depName = "";
                //项目
                object o = DACClient.ExcuteScalar("select prjname from BIZ_CDR_PRJITEM where code = '" + EscapeSqlValue(ProjectCode) + "'");
                if (o != null)
                {
                    projcetName = o.ToString();
                }
                //标段
                o = DACClient.ExcuteScalar("select CTCTENGN from BIZ_MSP_SUBSCT where code = '" + EscapeSqlValue(CTCode) + "'");
                if (o != null)
                {
                    ctName = o.ToString();
                }
                //单位
                o = DACClient.ExcuteScalar("select DEPNAME from BIZ_CDR_ORGINFO where code = '" + EscapeSqlValue(DepartmentCode) + "'");
                if (o != null)
                {
                    depName = o.ToString();
                }

                // Header cells: c3 gets the section name and c5 and h5 the short start and end
                // dates, while m3 joins the raw DateTimeB and DateTimeE strings with 至, so m3
                // keeps the caller's original formatting.
                sheetView.Cells["c3"].Text = ctName;
                sheetView.Cells["c5"].Text = DateTimeB.ToShortDateString();
                sheetView.Cells["h5"].Text = DateTimeE.ToShortDateString();
                sheetView.Cells["m3"].Text = (e.ItemValues["DateTimeB"] as string) + "至" + e.ItemValues["DateTimeE"];
                //进度类型的前3位用来筛选数据库中的单位级别，后3位用来筛选里程碑类型
                string PrjSortCodeTWO = string.Empty;

                // Everything except the last six characters is kept as the PRJSORT prefix: for
                // example, the 9-character code "ABC123456" becomes "ABC", while a code of six
                // characters or fewer is used whole. A null PrjSortCode throws here.
                if (PrjSortCode.Length > 6)
                    PrjSortCodeTWO = PrjSortCode.Substring(0, PrjSortCode.Length - 6);
                else
                    PrjSortCodeTWO = PrjSortCode;


                string where1 = string.Empty;
                string Statistics = string.Empty;
                string Statisticss = string.Empty;
                

                // The flag sets two labels: Statisticss is the unit level matched in the query,
                // and Statistics is the label written to l5 after the merge, left empty for C, tjw
                // and jlw. A, B, C and jl1w leave where1 empty and use the default query; an
                // unrecognised flag leaves Statisticss empty, so the level filter matches an empty
                // COLVALUE.
                if (flagstatistic.Trim()=="A")
                {
                    Statisticss = "一级";
                    Statistics = "二级";
                }
                else if (flagstatistic.Trim() == "B")
                {
                    Statisticss = "二级";
                    Statistics = "三级";
                }
                else if (flagstatistic.Trim() == "C")
                {
                    Statisticss = "三级";
                }
                else if (flagstatistic.Trim() == "jl1w")
                {
                    Statisticss = "一级";
                    Statistics = "二级";
                }
                else if (flagstatistic.Trim() == "jl2w")
                {
                    Statisticss = "二级";
                    Statistics = "三级";
                    // jl2w adds a fourth condition: the report's 标段 value must equal ctName, the
                    // looked-up section name rather than the code.
                    where1 = " select DATANAME, TRYTYPE, DELEGATEDATE," +
                 "NEWDATE, REPORTDATE, ISCORRECT,   PRJMODE, PRJSORT, ID, SCPT,OFDEP,OFPRJITEM,CTNUM " +
                 "FROM BIZ_CDR_PRJDATA  where   PRJMODE = '64b3b18b-b7c9-489e-b376-8fc0dfc444de' " +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '单位级别') " +
                 " AND (COLVALUE = '" + Statisticss + "')) ) " +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '起始时间') " +
                 " AND (COLVALUE = '" + strB + "')))" +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '截止时间') " +
                 " AND COLVALUE = '" + strE + "') ) " +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '标段') " +
                 " AND COLVALUE = '" + EscapeSqlValue(ctName) + "') )";
                }
                else if (flagstatistic.Trim() == "tjw")
                {
                    Statisticss = "三级";
                    // tjw selects third-level reports whose 标段 value starts with TJ, regardless of
                    // which section was chosen.
                    where1 = " select DATANAME, TRYTYPE, DELEGATEDATE," +
                 "NEWDATE, REPORTDATE, ISCORRECT,   PRJMODE, PRJSORT, ID, SCPT,OFDEP,OFPRJITEM,CTNUM " +
                 "FROM BIZ_CDR_PRJDATA  where   PRJMODE = '64b3b18b-b7c9-489e-b376-8fc0dfc444de' " +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '单位级别') " +
                 " AND (COLVALUE = '" + Statisticss + "')) ) " +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '起始时间') " +
                 " AND (COLVALUE = '" + strB + "')))" +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '截止时间') " +
                 " AND COLVALUE = '" + strE + "'))  " +
                  "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '标段') " +
                 " AND (COLVALUE LIKE 'TJ%')) )";
                }
                else if (flagstatistic.Trim() == "jlw")
                {
                    Statisticss = "三级";
                    // jlw matches tjw except that 标段 must start with JL.
                    where1 = " select DATANAME, TRYTYPE, DELEGATEDATE," +
                 "NEWDATE, REPORTDATE, ISCORRECT,   PRJMODE, PRJSORT, ID, SCPT,OFDEP,OFPRJITEM,CTNUM " +
                 "FROM BIZ_CDR_PRJDATA  where   PRJMODE = '64b3b18b-b7c9-489e-b376-8fc0dfc444de' " +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '单位级别') " +
                 " AND (COLVALUE = '" + Statisticss + "')) ) " +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '起始时间') " +
                 " AND (COLVALUE = '" + strB + "')))" +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '截止时间') " +
                 " AND COLVALUE = '" + strE + "') ) " +
                 "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '标段') " +
                 " AND (COLVALUE LIKE 'JL%')) )";
                }
               


                // Default query for the flags that set none: only the level condition and the
                // exact start and end date conditions, with no 标段 filter. Each condition is a
                // separate IN subquery on BIZ_CDR_OUTVIEWDATA, because those values are stored as
                // name/value rows keyed by DATAID.
                if (where1 == string.Empty)
                {
                    where1 = " select DATANAME, TRYTYPE, DELEGATEDATE," +
                    "NEWDATE, REPORTDATE, ISCORRECT,   PRJMODE, PRJSORT, ID, SCPT,OFDEP,OFPRJITEM,CTNUM " +
                    "FROM BIZ_CDR_PRJDATA  where   PRJMODE = '64b3b18b-b7c9-489e-b376-8fc0dfc444de' " +
                    "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '单位级别') " +
                    " AND (COLVALUE = '" + Statisticss + "')) ) " +
                    "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '起始时间') " +
                    " AND (COLVALUE = '" + strB + "')))" +
                    "AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '截止时间') " +
                    " AND COLVALUE = '" + strE + "'))  ";
                }

                // When NoTimeWhere is supplied, it replaces this whole project, department,
                // contract and sort-prefix filter instead of being added to it.
                if (string.IsNullOrEmpty(where))
                {
                    where = " OFPRJITEM = '" + EscapeSqlValue(ProjectCode) + "' AND OFDEP = '" + EscapeSqlValue(DepartmentCode) +
                            "' AND CTNUM = '" + EscapeSqlValue(CTCode) + "' AND PRJSORT like '" + EscapeSqlValue(PrjSortCodeTWO) + "%'";
                }
                string sql = string.Empty;
                // The extra filter is appended with " and " after the closing parenthesis of the
                // last level or date subquery, forming one WHERE clause.
                sql = sql + where1 + " and " + where;

                //支持sqlite，需要进行特殊处理
                if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.DataAdapterType.ToLower() == "sqlite")
                {
                    // For SQLite logins, where the adapter type is compared case-insensitively,
                    // the statement is prefixed with #HANDLED# before it goes to DACClient.
                    sql = "#HANDLED# " + sql;
                }
                DataTable dt = DACClient.GetDataTable(sql);

                // A null table ends the method here without hiding the progress bar or showing any
                // message.
                if (dt == null) return;
                int Count = dt.Rows.Count;
                if (Count == 0)
                {
                    toolStripProgressBar1.Maximum = 0;
                    toolStripProgressBar1.Value = 0;
                }
                // There are two steps per report: one after its XML is loaded and one after its
                // cells are merged. With zero rows the loop is skipped, and the success message
                // still appears.
                toolStripProgressBar1.Maximum = Count * 2;
                toolStripProgressBar1.Value = 0;
                // Reports are merged in the order the query returns them; that order decides which
                // report gets the final rounding and how the weighted prices accumulate.
                for (int i = 0; i < Count; i++)//从数据字典表中取出的每一个数据模板
                {
                    string ID = dt.Rows[i]["id"].ToString().Trim();
                    // Reads the report's stored CONTENT text for this ID and turns it into a table
                    // of cells; the Select calls below rely on it having CELLROW, CELLCOLUMN,
                    // CELLTYPE and CONTENT columns.
                    string ContentFromXml = DataUtility.GetTxtDatas("BIZ_CDR_PRJDATA", "", ID, "CONTENT", 1024 * 10);
                    DataTable dt1 = GetDataTableFromDataXML(ContentFromXml);

                    toolStripProgressBar1.Value += 1;
                    // Pauses 50 ms per report, so a merge of n reports takes at least n × 50 ms.
                    System.Threading.Thread.Sleep(50);
                    // The merged area is rows 8 to 49 and columns 5 to 18. Columns are visited
                    // left to right within a row, so when a price or percentage column is reached,
                    // the quantity columns it reads from the sheet already include this report.
                    for (int j = 8; j <50; j++)
                    {
                        for (int k = 5; k < 19; k++)
                        {
                            string content = string.Empty;

                            // content1 is the sheet's current value: the total of all reports
                            // merged so far, or whatever the template held if this is the first
                            // report.
                            string content1 = sheetView.Cells[j, k].Text.Trim();//财务合同等的，前一次合并就代表着前一个报表的累积值。

                            DataRow[] foundRows;
                            // Row and column numbers are compared as quoted strings, and only
                            // @DataZone cells count, so a cell of another type is treated as
                            // empty.
                            foundRows = dt1.Select("CELLROW = '" + j + "' AND CELLCOLUMN = '" + k + "' AND CELLTYPE = '@DataZone'"); //在dt1里面找到当前的单元格的数据内容
                            if (foundRows.Length > 0)
                            {
                                content = foundRows[0]["CONTENT"].ToString();
                            }

                            // Columns 6, 10, 13 and 17 hold a unit price, recomputed as a
                            // quantity-weighted average using the quantity column just to its
                            // left.
                            if (k == 6 || k == 10 || k == 13 || k == 17)
                            {
                                if (content != "")
                                {
                                    if (content1 != "")
                                    {
                                        //计算前一个的合同数，x为上一次的。此处有两个报表。x代表上一个。
                                        int x = k - 1;//此处x为同行单价基本的上一次单元格数据，对于任何k有单价的部分，x均为k-1，
                                        foundRows = dt1.Select("CELLROW = '" + j + "' AND CELLCOLUMN = '" + x + "' AND CELLTYPE = '@DataZone'");//在dt1里面找到当前的单元格的数据内容
                                        string Old = string.Empty;//单价的上一次数据
                                        if (foundRows.Length > 0)
                                        {
                                            Old = foundRows[0]["CONTENT"].ToString();
                                        }

                                        string hetongshuliangNow = sheetView.Cells[j, k - 1].Text.Trim();//此处为考虑k==13的情况，在前台不仅不计算合同总额还计算了报价拉，所以要进行上面的筛选

                                        // Only the exact text "0" short-circuits to a zero price;
                                        // any other value goes through the weighted formula below.
                                        if (hetongshuliangNow == "0")
                                        {
                                            sheetView.Cells[j, k].Text = "0";
                                        }
                                        else
                                        {
                                            try
                                            {
                                                float a = 0;
                                                // Old is this report's quantity and content its
                                                // price; the merged quantity minus Old is the
                                                // earlier quantity, priced at the earlier price
                                                // content1. Example: earlier 100 at 50, this report
                                                // 20 at 60, merged quantity 120 gives (20×60 +
                                                // 100×50) / 120 = 51.67.
                                                a = (float.Parse(Old) * float.Parse(content) + (float.Parse(hetongshuliangNow) - float.Parse(Old)) * float.Parse(content1)) / float.Parse(hetongshuliangNow);
                                                double price = a;
                                                // Intermediate results keep their fractions, so
                                                // 51.67 stays 51.67; only the last report's result
                                                // is rounded and cast to an integer, giving 52.
                                                // Math.Round uses banker's rounding, so 37.5 gives
                                                // 38 and 36.5 gives 36.
                                                if (i == Count - 1)
                                                    price = System.Math.Round(price);
                                                int wholePrice = (int)(price);//只有本次的最后一个结果需要四舍五入  
                                                sheetView.Cells[j, k].Text = i == Count - 1 ? wholePrice.ToString() : price.ToString();
                                            }
                                            catch
                                            {
                                                // A blank or non-numeric operand makes float.Parse
                                                // throw, and the cell keeps the price merged so far
                                                // instead of stopping the merge.
                                                sheetView.Cells[j, k].Text = content1;
                                            }
                                          

                                        }

                                    }
                                    else
                                    {
                                        // The sheet cell was blank, so this report's value is
                                        // taken as is, without averaging.
                                        sheetView.Cells[j, k].Text = content;
                                    }
                                }
                                else
                                {
                                    // Only the first report writes "0" into cells it does not
                                    // fill, clearing template text; later reports leave such cells
                                    // untouched.
                                    if (i == 0)
                                    {
                                        sheetView.Cells[j, k].Text = "0";
                                    }
                                }
                            }

                            else if (k == 8 || k == 15)
                            {
                                // Columns 8 and 15 are completion percentages, built from the
                                // total three columns to the left (5 or 12) and the completed
                                // amount one column to the left (7 or 14).
                                if (content != "")
                                {
                                    if (content1 != "")
                                    {
                                        //计算前一个的合同数，x为上一次的。此处有两个报表。x代表上一个。
                                        int x = k - 1;//此处x为同行单价基本的上一次单元格数据，对于任何k有单价的部分，x均为k-1，
                                        foundRows = dt1.Select("CELLROW = '" + j + "' AND CELLCOLUMN = '" + x + "' AND CELLTYPE = '@DataZone'");//在dt1里面找到当前的单元格的数据内容
                                        string Old = string.Empty;//合同数量的本次数据
                                        if (foundRows.Length > 0)
                                        {
                                            Old = foundRows[0]["CONTENT"].ToString();
                                        }

                                        int y = k - 3;
                                        foundRows = dt1.Select("CELLROW = '" + j + "' AND CELLCOLUMN = '" + y + "' AND CELLTYPE = '@DataZone'");//在dt1里面找到当前的单元格的数据内容
                                        string Chengzhangshu = string.Empty;//总数里面送本次情况
                                        if (foundRows.Length > 0)
                                        {
                                            Chengzhangshu = foundRows[0]["CONTENT"].ToString();
                                        }

                                        string done = sheetView.Cells[j, k - 1].Text.Trim();//本次数据
                                        string total = sheetView.Cells[j, k - 3].Text.Trim();//总数数据
                                        // The zero shortcut applies when the merged total reads
                                        // exactly "0".
                                        if (total == "0")
                                        {
                                            sheetView.Cells[j, k].Text = "0";
                                        }
                                        else
                                        {
                                            try
                                            {
                                                float a = 0;
                                                // done and total are the sheet's merged values, which
                                                // already include this report's values.
                                                // Example: sheet column 7 = 40 and sheet column 5 =
                                                // 140 give 40 / 140 × 100 = 28.57, stored
                                                // as 28, or as 29 on the last report.
                                                a = float.Parse(done) / float.Parse(total) * 100;//完成比率计算
                                                double percent = a;
                                                if (i == Count - 1)
                                                    percent = System.Math.Round(percent);
                                                int wholePercent = (int)(percent);//只有本次的最后一个结果需要四舍五入  
                                                sheetView.Cells[j, k].Text = wholePercent.ToString();
                                            }
                                            catch
                                            {
                                                // Parse failures give "0" here too, and the merge
                                                // continues.
                                                sheetView.Cells[j, k].Text = "0";
                                            }
                                            

                                        }
                                    }
                                    else
                                    {
                                        sheetView.Cells[j, k].Text = content;
                                    }
                                }
                                else
                                {
                                    if (i == 0)
                                    {
                                        sheetView.Cells[j, k].Text = "0";
                                    }

                                }
                            }
                            else if (k == 11 || k == 18)
                            {
                                // Columns 11 and 18 are percentages read only from the sheet: the
                                // merged value two columns to the left (9 or 16) over the merged
                                // total six columns to the left (5 or 12). This report's own
                                // values enter only through those merged cells.
                                if (content != "")
                                {
                                    if (content1 != "")
                                    {

                                        string done = sheetView.Cells[j, k - 2].Text.Trim();//本次数据
                                        string total = sheetView.Cells[j, k - 6].Text.Trim();//总数数据
                                        if (total == "0")
                                        {
                                            sheetView.Cells[j, k].Text = "0";
                                        }
                                        else
                                        {
                                            try
                                            {
                                                float ratio = 0;
                                                // Example: column 9 = 45 and column 5 = 120 give
                                                // 37.5, stored as 37 before the last report and as
                                                // 38 on it.
                                                ratio = float.Parse(done) / (float.Parse(total)) * 100;//完成比率计算
                                                double percent = ratio;
                                                if (i == Count - 1)
                                                    percent = System.Math.Round(percent);
                                                int wholePercent = (int)(percent);//只有本次的最后一个结果需要四舍五入  
                                                sheetView.Cells[j, k].Text = wholePercent.ToString();
                                            }
                                            catch
                                            {
                                                sheetView.Cells[j, k].Text = "0";
                                            }
                                            


                                        }
                                    }
                                    else
                                    {
                                        sheetView.Cells[j, k].Text = content;
                                    }
                                }
                                else
                                {
                                    if (i == 0)
                                    {
                                        sheetView.Cells[j, k].Text = "0";
                                    }
                                }
                            

                        }


                            else
                            {
                                // All other columns (5, 7, 9, 12, 14, 16) are plain quantities,
                                // added as doubles, so "12.5" plus "7" writes "19.5". Unlike the
                                // price and percentage columns, a non-numeric value here is not
                                // caught locally and aborts the whole merge through the outer
                                // catch.
                                if (content != "")
                                {
                                    if (content1 != "")
                                    {
                                        sheetView.Cells[j, k].Text = (double.Parse(content) + double.Parse(content1)).ToString();
                                    }
                                    else
                                    {
                                        sheetView.Cells[j, k].Text = content;
                                    }
                                }
                                else
                                {
                                    if (i == 0)
                                    {
                                        sheetView.Cells[j, k].Text = "0";
                                    }

                                }
                            }




                        }

                    }
                    toolStripProgressBar1.Value += 1;
                    // A full garbage collection is forced after every report.
                    System.GC.Collect();
                }

                // Rows 50 to 52 and columns 0, 3 and 4 are hidden once merging is done.
                sheetView.Rows[50].Visible = false;
                sheetView.Rows[51].Visible = false;
                sheetView.Rows[52].Visible = false;
                sheetView.Columns[0].Visible = false;
                sheetView.Columns[3].Visible = false;
                sheetView.Columns[4].Visible = false;






                // C4 repeats the section name. j5 is cleared only when no level label was chosen,
                // and l5 always receives Statistics, even when it is empty.
                sheetView.Cells["C4"].Text = ctName;
                if (Statistics == string.Empty)
                {
                    sheetView.Cells["j5"].Text = "";
                }
                sheetView.Cells["l5"].Text = Statistics;
                toolStripProgressBar1.Visible = false;
                System.GC.Collect();
                // The success message appears for every run that reaches this point, including one
                // that matched no reports.
                Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("周报合并成功完成！");
        
            }
            catch (Exception x)
            {
                // The exception text is shown raw; the bar is hidden, but cells written before the
                // failure keep their partial merge.
                MessageBox.Show(x.ToString());
                toolStripProgressBar1.Visible = false;
                System.GC.Collect();
            }

        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, turning a'b
        /// into a''b. Null passes through as null, which concatenates as an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Thread entry point: it expects an RPTThreadParameter in bb and forwards its ModelID and
        /// e to DifferGradeStic. A wrong or null argument, or any exception escaping that call,
        /// shows the 多线程失败！ warning.
        /// </summary>
        private void RPTMonth(object bb)
        {
            try
            {
                RPTThreadParameter RptPar = (RPTThreadParameter)bb;
                DifferGradeStic(RptPar.ModelID, RptPar.e);
            }
            catch
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("多线程失败！");
            }
        }
        /// <summary>
        /// Works like RPTMonth but forwards to DifferWGradeStic; since that method catches its own
        /// exceptions, this warning mostly appears when bb is not a usable RPTThreadParameter.
        /// </summary>
        private void RPTWheek(object bb)
        {
            try
            {
                RPTThreadParameter RptPar = (RPTThreadParameter)bb;
                DifferWGradeStic(RptPar.ModelID, RptPar.e);
            }
            catch
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("多线程失败！");
            }
        }
    }
}

/*
 * Merges monthly report records into a FarPoint sheet and supplies helpers for a pass-rate
 * comparison. DifferGradeStic reads its inputs from the ValueItemArgs item values and looks up
 * display names. It then selects stored records whose outer view data match a unit level, the
 * start and end dates and, for some flags, a contract section. Each record's cell content is
 * folded into rows 12 to 53 and columns 7 to 25 of the sheet: counts are summed and rates are
 * recomputed from the totals already written. A progress bar, taken from the custom cache when
 * present, advances twice per record. The remaining private helpers return fixed column lists,
 * fixed or empty clauses, test frequencies, seven looked-up values and integer percentages.
 */
using System;
using System.Data;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Common.BizCommon;
using FarPoint.Win.Spread;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Classes;
using System.Windows.Forms;
using ClassBases = Cyroto.Bases.ClassBases;
using ContextCache = Cyroto.Common.ContextCache;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 报表合并
    /// </summary>
    public partial class DataManager : ControlStandard
    {
        #region 站前工程,,相同等级的合并计算报表
        #region 1级以上月报统计(铁路局)
        /// <summary>
        /// Reads SHEET as a SheetView together with codes, flags and dates from e.ItemValues. A
        /// null FlagStatistic or PrjSortCode, a null sheet, or a date that does not convert throws
        /// inside the try and ends in the warning shown by the catch.
        /// </summary>
        private void DifferGradeStic(string ModelID, Cyroto.Interfaces.ValueItemArgs e)
        {
            string barid = "RPTRUNTIMEMAINPROGRASSBAR";

            ToolStripProgressBar pgbar = null;

            // The bar kept in the custom cache under this key is shown 300 pixels wide. Without
            // one, a new bar is created that is not added to anything here, so the progress
            // updates below run but nothing shows. If the cached object is not a
            // ToolStripProgressBar, the as cast gives null and the next line throws before the
            // try, so the exception reaches the caller.
            if (ContextCache.Cache.CustomCache.ContainsKey(barid))
            {
                pgbar = ContextCache.Cache.CustomCache[barid] as ToolStripProgressBar;
                pgbar.Visible = true;
                pgbar.Width = 300;
            }
            else
            {
                pgbar = new ToolStripProgressBar();
            }
            try
            {
                SheetView sv = e.ItemValues["SHEET"] as SheetView;

                //根据传过来的参数获数据  项目编码
                string ProjectCode = e.ItemValues["ProjectCode"] as string;
                string DepartmentCode = e.ItemValues["DepartmentCode"] as string;
                string CTCode = e.ItemValues["CTCode"] as string;
                string NoTimeWhere = e.ItemValues["NoTimeWhere"] as string;
                string Conditon = e.ItemValues["Conditon"] as string;
                string TheEndTime = e.ItemValues["TheEndTime"] as string;
                string FlagStatistic = e.ItemValues["FlagStatistic"] as string;

                // Both dates become short date strings in the current culture, and the queries
                // below compare them as text with the stored 起始时间 and 截止时间 values. A record
                // matches only if it was stored in the same format.
                DateTime DateTimeB = Convert.ToDateTime(e.ItemValues["DateTimeB"].ToString());
                DateTime DateTimeE = Convert.ToDateTime(e.ItemValues["DateTimeE"].ToString());

                string DateB = DateTimeB.ToShortDateString();
                string DateE = DateTimeE.ToShortDateString();
                TimeSpan tsss = DateTimeE - DateTimeB;

                //隧道、路基各自的月报统计
                string PrjSortCode = e.ItemValues["PrjSortCode"] as string;
                string PrjItemName = "";  //项目自编码
                string Ctenngn = "";   //标段
                string DepName = "";   //责任单位

                //取出项目的自编码
                object obj = DACClient.ExcuteScalar("select prjname from BIZ_CDR_PRJITEM where code = '" + EscapeSqlText(ProjectCode) + "'");
                // Each of the three lookups leaves its name empty when the scalar result is null.
                // The CTCTENGN name is used both in the jl2m filter and in the sheet header.
                if (obj != null)
                {
                    PrjItemName = obj.ToString(); //设置栏位
                }
                //取出标段的英文名称
                obj = DACClient.ExcuteScalar("select CTCTENGN from BIZ_MSP_SUBSCT where code = '" + EscapeSqlText(CTCode) + "'");
                if (obj != null)
                {
                    Ctenngn = obj.ToString();
                }
                //取出部门的名称
                obj = DACClient.ExcuteScalar("select DEPNAME from BIZ_CDR_ORGINFO where code = '" + EscapeSqlText(DepartmentCode) + "'");
                if (obj != null)
                {
                    DepName = obj.ToString(); //设置栏位
                }

                string useInstanceID = e.ItemValues["UseInstanceID"] as string;
                string templateID = e.ItemValues["TemplateID"] as string;

                //查询  范围
                string whereSQL = string.Empty;
                string whereSQL1 = string.Empty;
                string TongJi = string.Empty;
                string flag = string.Empty;
                // FlagStatistic picks the unit level to match (flag) and the label for the header
                // (TongJi). A and jl1m give 一级 and 二级, B and jl2m give 二级 and 三级, and C, tjm and
                // jlm give 三级 with no label. Any other value leaves both empty, so only records
                // whose 单位级别 value is empty match.
                if (FlagStatistic.Trim() == "A")
                {
                    flag = "一级";
                    TongJi = "二级";
                }
                else if (FlagStatistic.Trim() == "B")
                {
                    flag = "二级";
                    TongJi = "三级";
                }
                else if (FlagStatistic.Trim() == "C")
                {
                    flag = "三级";
                }
                else if (FlagStatistic.Trim() == "jl1m") //梁场月报
                {
                    flag = "一级";
                    TongJi = "二级";
                }
                else if (FlagStatistic.Trim() == "jl2m") //梁场月报
                {
                    flag = "二级";
                    TongJi = "三级";

                    // jl2m adds one condition to the base query: the 标段 value must equal the
                    // contract's CTCTENGN name looked up above.
                    whereSQL1 = @" select DATANAME, TRYTYPE, DELEGATEDATE,NEWDATE, REPORTDATE, ISCORRECT,   PRJMODE, PRJSORT, ID, SCPT,OFDEP,OFPRJITEM,CTNUM FROM BIZ_CDR_PRJDATA  where   PRJMODE = '72d8b1c3-950b-43bf-9a69-02e44d84e21e' AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '单位级别')  AND (COLVALUE = '" + flag + "')) ) AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '起始时间')  AND (COLVALUE = '" + DateB + "')))AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '截止时间')  AND COLVALUE = '" + DateE + "'))  AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '标段')  AND COLVALUE = '" + EscapeSqlText(Ctenngn) + "') )";
                }
                else if (FlagStatistic.Trim() == "tjm") //隧道月报
                {
                    flag = "三级";

                    // tjm accepts any 标段 value beginning with TJ rather than the looked-up
                    // contract, and jlm below does the same for JL.
                    whereSQL1 = @" select DATANAME, TRYTYPE, DELEGATEDATE,NEWDATE, REPORTDATE, ISCORRECT,   PRJMODE, PRJSORT, ID, SCPT,OFDEP,OFPRJITEM,CTNUM FROM BIZ_CDR_PRJDATA  where   PRJMODE = '72d8b1c3-950b-43bf-9a69-02e44d84e21e' AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '单位级别')  AND (COLVALUE = '" + flag + "')) ) AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '起始时间')  AND (COLVALUE = '" + DateB + "')))AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '截止时间')  AND COLVALUE = '" + DateE + "') ) AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '标段')  AND (COLVALUE LIKE 'TJ%')) )";
                }
                else if (FlagStatistic.Trim() == "jlm") //路基月报
                {
                    flag = "三级";

                    whereSQL1 = @" select DATANAME, TRYTYPE, DELEGATEDATE,NEWDATE, REPORTDATE, ISCORRECT,   PRJMODE, PRJSORT, ID, SCPT,OFDEP,OFPRJITEM,CTNUM FROM BIZ_CDR_PRJDATA  where   PRJMODE = '72d8b1c3-950b-43bf-9a69-02e44d84e21e' AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '单位级别')  AND (COLVALUE = '" + flag + "')) ) AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '起始时间')  AND (COLVALUE = '" + DateB + "')))AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '截止时间')  AND COLVALUE = '" + DateE + "') ) AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '标段')  AND (COLVALUE LIKE 'JL%')) )";
                }


                // Flags without a query of their own (A, B, C, jl1m and unknown values) use the
                // base query, which has the same fixed PRJMODE, level and both dates but no
                // contract section condition.
                if (whereSQL1 == string.Empty)
                {
                    whereSQL1 = @" select DATANAME, TRYTYPE, DELEGATEDATE,NEWDATE, REPORTDATE, ISCORRECT,  PRJMODE, PRJSORT, ID, SCPT,OFDEP,OFPRJITEM,CTNUM FROM BIZ_CDR_PRJDATA  where  PRJMODE = '72d8b1c3-950b-43bf-9a69-02e44d84e21e' AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '单位级别')  AND (COLVALUE = '" + flag + "')) ) AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '起始时间')  AND (COLVALUE = '" + DateB + "')))AND  (ID IN (SELECT  DATAID  FROM   BIZ_CDR_OUTVIEWDATA  WHERE (COLNAME = '截止时间')  AND COLVALUE = '" + DateE + "'))  ";
                }

                // A sort code longer than six characters loses its last six, so PRJSORT LIKE
                // ShortName% takes in every sort code with that prefix. For example, A01B02C03 (9
                // characters) gives A01, while a code of six or fewer characters is used whole.
                string ShortName = string.Empty;
                if (PrjSortCode.Length > 6) ShortName = PrjSortCode.Substring(0, PrjSortCode.Length - 6);
                else ShortName = PrjSortCode;
                // A NoTimeWhere passed in replaces the whole default filter on project,
                // department, contract and sort code. It is appended after "and", so it must be a
                // complete condition.
                if (string.IsNullOrEmpty(NoTimeWhere))
                    NoTimeWhere = " OFPRJITEM = '" + EscapeSqlText(ProjectCode) + "' AND OFDEP = '" + EscapeSqlText(DepartmentCode) + "' AND CTNUM = '" + EscapeSqlText(CTCode) + "' AND PRJSORT like  '" + EscapeSqlText(ShortName) + "%'";
                whereSQL = whereSQL1 + " and " + NoTimeWhere;

                // The #HANDLED# marker is prefixed only when the adapter type is sqlite, in any
                // letter case.
                if (ClientLoginInfos.ClientLoginInfo.DataAdapterType.ToLower() == "sqlite")
                {
                    whereSQL = "#HANDLED# " + whereSQL;
                }

                //读取数据
                DataTable sourceTable = DACClient.GetDataTable(whereSQL);
                // A null table returns at once with no message.
                if (sourceTable == null) return;
                int rowCount = sourceTable.Rows.Count;
                // With no rows the loop below does not run, yet the rows and columns are still
                // hidden, the header cells are written and success is reported.
                if (rowCount == 0)
                {
                    pgbar.Maximum = 0;
                    pgbar.Value = 0;
                }
                // The bar advances twice per record, after the record's content is read and after
                // its cells are merged, so Maximum is twice the row count; 5 records run it from 0
                // to 10.
                pgbar.Maximum = rowCount * 2;
                pgbar.Value = 0;
                CellControl cct = new CellControl();

                for (int i = 0; i < rowCount; i++)
                {
                    // Column "id" finds the selected ID column because DataTable column lookup
                    // ignores case when only one column matches.
                    string id = sourceTable.Rows[i]["id"].ToString().Trim();
                    // Each record's cell content is read from its CONTENT text and turned into a
                    // table. The Select filters below expect that table to have CELLROW,
                    // CELLCOLUMN, CELLTYPE and CONTENT columns.
                    string xml0 = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas("BIZ_CDR_PRJDATA", "", id, "CONTENT", 10240);
                    DataTable sourceTable0 = GetDataTableFromDataXML(xml0);

                    pgbar.Value += 1;
                    // Adds 50 milliseconds per record on the calling thread; 20 records add one
                    // second.
                    System.Threading.Thread.Sleep(50);

                    //累加12行至54行
                    for (int j = 12; j < 54; j++)
                    {
                        // Columns run in ascending order within each row, so every rate column
                        // below reads count columns that were already updated for this record.
                        for (int k = 7; k < 26; k++)
                        {
                            string sourceValue = string.Empty;
                            // The sheet value is the running result of earlier records, or the
                            // template's own text before the first record.
                            string sheetValue = sv.Cells[j, k].Text.Trim();
                            //取得数据
                            DataRow[] sourceRows0 = sourceTable0.Select("CELLROW = '" + j + "' AND CELLCOLUMN = '" + k + "' AND CELLTYPE = '@DataZone'");
                            //有数据则读取,为数量
                            if (sourceRows0.Length > 0)
                            {
                                sourceValue = sourceRows0[0]["CONTENT"].ToString();
                            }
                            ////单独处理   完交工合同,支座安装合格率,完交工数量   

                            if (k == 23) continue;

                            // Column 23 is skipped above and never read or written. Columns 8, 12,
                            // 17 and 21 hold rates weighted by the count one column to the left.
                            // That count was summed just before, so sheetCount is the new total
                            // and sheetCount minus sourceCount is the earlier total. For example,
                            // 10 earlier at 90 plus this record's 5 at 96 gives (5*96 + 10*90)/15
                            // = 92.
                            if (k == 8 || k == 12 || k == 17 || k == 21)//保证率,合格率
                            {
                                if (sourceValue != "")
                                {
                                    if (sheetValue != "")
                                    {
                                        int c = k - 1;
                                        DataRow[] sourceRows2 = sourceTable0.Select("CELLROW = '" + j + "' AND CELLCOLUMN = '" + c + "' AND CELLTYPE = '@DataZone'");
                                        string sourceCount = string.Empty;
                                        if (sourceRows2.Length > 0)
                                        {
                                            sourceCount = sourceRows2[0]["CONTENT"].ToString();
                                        }
                                        string sheetCount = sv.Cells[j, k - 1].Text.Trim();

                                        // A count cell that reads exactly 0 sets the rate to 0
                                        // without dividing.
                                        if (sheetCount == "0") sv.Cells[j, k].Text = "0";
                                        else
                                        {
                                            try
                                            {
                                                float a = (float.Parse(sourceCount) * (float.Parse(sourceValue)) + (float.Parse(sheetCount) - float.Parse(sourceCount)) * (float.Parse(sheetValue))) / (float.Parse(sheetCount));
                                                double rate = a;
                                                // Only the last record rounds and writes an integer.
                                                // Earlier records write the full double text, which
                                                // the next record parses back as its sheetValue.
                                                if (i == rowCount - 1)//在最后一行进行四舍五入
                                                {
                                                    rate = Math.Round(rate);
                                                }
                                                int wholeRate = (int)rate;
                                                sv.Cells[j, k].Text = i == rowCount - 1 ? wholeRate.ToString() : rate.ToString();
                                            }
                                            catch
                                            {
                                                // A parse failure, such as an empty source count,
                                                // keeps the earlier sheet value.
                                                sv.Cells[j, k].Text = sheetValue;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sv.Cells[j, k].Text = sourceValue;
                                    }
                                }
                                else
                                {
                                    // When this record has no value, the first record overwrites
                                    // the cell with 0 and later records leave it unchanged.
                                    if (i == 0)
                                    {
                                        sv.Cells[j, k].Text = "0";

                                    }
                                }
                            }
                            else
                            {
                                // Columns 10 and 19 are recomputed from sheet totals: passed
                                // (column k-1) over completed (column k-3), times 100. Both totals
                                // were already summed for this record.
                                if (k == 10 || k == 19) //评定合格率
                                {
                                    if (sourceValue != "")
                                    {
                                        if (sheetValue != "")
                                        {
                                            int c = k - 1;
                                            DataRow[] sourceRows2 = sourceTable0.Select("CELLROW = '" + j + "' AND CELLCOLUMN = '" + c + "' AND CELLTYPE = '@DataZone'");
                                            string sourcePassed = string.Empty;
                                            if (sourceRows2.Length > 0)
                                            {
                                                sourcePassed = sourceRows2[0]["CONTENT"].ToString();
                                            }
                                            int completedCol = k - 3;//完交工数量
                                            DataRow[] sourceRows3 = sourceTable0.Select("CELLROW = '" + j + "' AND CELLCOLUMN = '" + completedCol + "' AND CELLTYPE = '@DataZone'");
                                            string sourceCompleted = string.Empty;
                                            if (sourceRows3.Length > 0)
                                            {
                                                sourceCompleted = sourceRows3[0]["CONTENT"].ToString();
                                            }
                                            string sheetPassed = sv.Cells[j, k - 1].Text.Trim();//合格数量

                                            string sheetCompleted = sv.Cells[j, k - 3].Text.Trim();//合格数量
                                            if (sheetCompleted == "0") sv.Cells[j, k].Text = "0";
                                            else
                                            {
                                                try
                                                {
                                                    // For example, 45 passed of 47 completed gives
                                                    // 95.74. The int cast truncates this to 95 on
                                                    // earlier records, while the last record rounds
                                                    // first and writes 96.
                                                    float a = (float.Parse(sheetPassed)) / (float.Parse(sheetCompleted)) * 100;
                                                    double rate = a;
                                                    if (i == rowCount - 1)//在最后一行进行四舍五入
                                                    {
                                                        rate = Math.Round(rate);
                                                    }
                                                    int wholeRate = (int)rate;
                                                    sv.Cells[j, k].Text = wholeRate.ToString();
                                                }
                                                catch
                                                {
                                                    // Any parse failure, such as an empty total, writes
                                                    // 0 here, whereas the weighted rates above keep the
                                                    // old value.
                                                    sv.Cells[j, k].Text = "0";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            sv.Cells[j, k].Text = sourceValue;
                                        }
                                    }
                                    else
                                    {
                                        if (i == 0)
                                        {
                                            sv.Cells[j, k].Text = "0";
                                        }
                                    }
                                }
                                else if (k == 13 || k == 22)//支座安装合格率
                                {
                                    // Columns 13 and 22 divide passed in column k-2 (11 or 20) by
                                    // completed in column k-6 (7 or 16), both summed sheet totals.
                                    // Rounding and the 0 on failure follow columns 10 and 19.
                                    if (sourceValue != "")
                                    {
                                        if (sheetValue != "")
                                        {
                                            string sheetPassed = sv.Cells[j, k - 2].Text.Trim();//合格数量
                                            string sheetCompleted = sv.Cells[j, k - 6].Text.Trim();//完交工数量
                                            if (sheetCompleted == "0") sv.Cells[j, k].Text = "0";
                                            else
                                            {
                                                try
                                                {
                                                    float a = (float.Parse(sheetPassed)) / (float.Parse(sheetCompleted)) * 100;
                                                    double rate = a;
                                                    if (i == rowCount - 1)//在最后一行进行四舍五入
                                                    {
                                                        rate = Math.Round(rate);
                                                    }
                                                    int wholeRate = (int)rate;
                                                    sv.Cells[j, k].Text = wholeRate.ToString();
                                                }
                                                catch
                                                {
                                                    sv.Cells[j, k].Text = "0";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            sv.Cells[j, k].Text = sourceValue;
                                        }
                                    }
                                    else
                                    {
                                        if (i == 0)
                                        {
                                            sv.Cells[j, k].Text = "0";
                                        }
                                    }
                                }
                                else////累加   完交工合同数量
                                {
                                    // Every other column is summed as doubles. A value that does
                                    // not parse throws to the outer catch, which stops the whole
                                    // merge and leaves the cells merged so far in the sheet.
                                    if (sourceValue != "")
                                    {
                                        if (sheetValue != "")
                                        {
                                            // For example, a sheet value of 4.5 and a source value
                                            // of 3 give 7.5.
                                            sv.Cells[j, k].Text = (double.Parse(sourceValue) + double.Parse(sheetValue)).ToString();
                                        }
                                        else
                                        {
                                            sv.Cells[j, k].Text = sourceValue;
                                        }
                                    }
                                    else
                                    {
                                        if (i == 0)
                                        {
                                            sv.Cells[j, k].Text = "0";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    pgbar.Value += 1;
                    // Forces a full collection after each record, before the next record's content
                    // is loaded.
                    GC.Collect();
                }
                // Rows 54 and 55 and columns 3, 4, 5 and 23 are hidden only when the merge
                // completes; the catch leaves them as they were.
                sv.Rows[54].Visible = false;
                sv.Rows[55].Visible = false;
                sv.Columns[3].Visible = false;
                sv.Columns[4].Visible = false;
                sv.Columns[5].Visible = false;
                sv.Columns[23].Visible = false;
                // The date range goes into the cells addressed as v3 and z3, and the contract name
                // goes into row 2, column 17.
                sv.Cells["v3"].Text = DateB;
                sv.Cells["z3"].Text = DateE;
                sv.Cells[2, 17].Text = Ctenngn;
                // With no level label (C, tjm, jlm or an unknown flag), j3 is cleared and l3 is
                // set to empty.
                if (TongJi == string.Empty)
                {
                    sv.Cells["j3"].Text = "";
                }
                sv.Cells["l3"].Text = TongJi;
                pgbar.Visible = false;
                GC.Collect();
                ClassBases.MessageBoxs.ShowInfoMessage("月报合并成功完成！");
            }
            catch (Exception)
            {
                // Any exception inside the try ends here, and the sheet keeps whatever cells were
                // already changed.
                MessageBox.Show("多表间计算出错，请重新操作！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                pgbar.Visible = false;
                GC.Collect();
            }
        }

        #endregion
        #endregion
        #region 合格率比较
        #region <获取如果是以group方式进行分组的情况下，获取分组列>
        /// <summary>
        /// Returns the same five grouping columns whatever strFlag is.
        /// </summary>
        private string[] GroupCols(string strFlag)
        {
            string[] listArry = null;
            try
            {
                listArry = new string[] { "ID", "PRJMODE", "CTNUM", "OFDEP", "OFPRJITEM" };
                return listArry;
            }
            catch
            {
                return listArry;
            }
        }
        #endregion
        #region <定义where语句>
        /// <summary>
        /// Returns an empty string for every strFlag.
        /// </summary>
        private string NullSelect(string strFlag)
        {
            string NullSelect = string.Empty;
            try
            {
                return NullSelect;
            }
            catch
            {
                return NullSelect;
            }
        }
        #endregion
        #region <获取未设置Group属性情况下,DataRow[]形式的数据集>
        /// <summary>
        /// Returns all rows of IDSet's first table, whatever strFlag and nullSelect are. A null set
        /// or a set with no table gives null instead of throwing.
        /// </summary>
        private DataRow[] DataRowssrr(string strFlag, ref DataSet IDSet, string nullSelect)
        {
            DataRow[] listDataRow = null;
            try
            {
                listDataRow = IDSet.Tables[0].Select();
                return listDataRow;
            }
            catch
            {
                return listDataRow;
            }
        }
        #endregion
        #region <数据集表得到处理，按照条件合并>
        /// <summary>
        /// Adds fifteen columns before the try: ISDEL, seven doubles and seven strings. A second
        /// call on the same table therefore throws DuplicateNameException to the caller.
        /// </summary>
        private void DataTables(string strFlag, ref DataTable t)
        {
            t.Columns.Add(new DataColumn("ISDEL", typeof(bool)));
            t.Columns.Add(new DataColumn("INNUM", typeof(double)));
            t.Columns.Add(new DataColumn("SELFNUM", typeof(double)));
            t.Columns.Add(new DataColumn("SELFCORRECT", typeof(double)));
            t.Columns.Add(new DataColumn("SEENUM", typeof(double)));
            t.Columns.Add(new DataColumn("SEECORRECT", typeof(double)));
            t.Columns.Add(new DataColumn("TWONUM", typeof(double)));
            t.Columns.Add(new DataColumn("TWOCORRECT", typeof(double)));

            t.Columns.Add(new DataColumn("TEMPLATENAME", typeof(string)));
            t.Columns.Add(new DataColumn("SELFNUMZ", typeof(string)));
            t.Columns.Add(new DataColumn("SELFCORRECTZ", typeof(string)));
            t.Columns.Add(new DataColumn("SEENUMZ", typeof(string)));
            t.Columns.Add(new DataColumn("SEECORRECTZ", typeof(string)));
            t.Columns.Add(new DataColumn("TWONUMZ", typeof(string)));
            t.Columns.Add(new DataColumn("TWOCORRECTZ", typeof(string)));

            try
            {
                // Flags every row whose PRJMODE already appeared in an earlier row. For PRJMODE
                // values A, B, A, A, the last two rows get ISDEL true, while first occurrences
                // keep ISDEL as DBNull rather than false. Pairwise comparison takes n(n-1)/2
                // checks, and any exception is swallowed with the flags set so far kept.
                for (int i = 0; i < t.Rows.Count; i++)
                {
                    string currentProjectMode = t.Rows[i]["PRJMODE"].ToString();
                    for (int j = i + 1; j < t.Rows.Count; j++)
                    {
                        string otherProjectMode = t.Rows[j]["PRJMODE"].ToString();
                        if (currentProjectMode == otherProjectMode)
                        {
                            t.Rows[j]["ISDEL"] = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
        #region <定义默认情况下的where句条件>
        /// <summary>
        /// Only template0 shapes the clause: T gives " PRJMODE = 'T'" with a leading space,
        /// whatever strFlag, t and i are.
        /// </summary>
        private string HereWhere(string strFlag, DataTable t, int i, string template0)
        {
            string whereClause = string.Empty;
            try
            {
                whereClause = " PRJMODE = '" + template0 + "'";
                return whereClause;
            }
            catch
            {
                return whereClause;
            }
        }
        #endregion
        #region <获得排序条件>
        /// <summary>
        /// Only strFlag "0" gives a sort by CTNUM and then TEMPLATENAME. Every other value,
        /// including null, gives an empty string.
        /// </summary>
        private string SortMethod(string strFlag)
        {
            string sortcondition = string.Empty;
            try
            {
                if (strFlag == "0")
                {
                    sortcondition = "CTNUM ASC ,TEMPLATENAME ASC ";
                    return sortcondition;
                }
                return sortcondition;
            }
            catch
            {
                return sortcondition;
            }
        }
        #endregion
        #region <得到检测频率>
        /// <summary>
        /// 得到检测频率
        /// </summary>
        /// <param name="TestName"></param>
        /// <returns></returns>
        private string Frequency(string TestName)
        {
            // Checks run in order, and a later match overwrites an earlier one, so a name
            // containing both 水泥 and 外加剂 gets 50t. A name with no keyword gives an empty string,
            // and a null name throws.
            string Frequency = string.Empty;
            if (TestName.Contains("水泥")) Frequency = "500t";
            if (TestName.Contains("粗骨料") || TestName.Contains("细骨料")) Frequency = "600t";
            if (TestName.Contains("外加剂")) Frequency = "50t";
            if (TestName.Contains("粉煤灰") || TestName.Contains("矿粉")) Frequency = "120t";
            if (TestName.Contains("钢筋原材") || TestName.Contains("钢筋工艺")) Frequency = "60t";
            if (TestName.Contains("焊接钢筋")) Frequency = "200个";
            if (TestName.Contains("钢铰线")) Frequency = "30t";
            return Frequency;
        }
        #endregion
        #region <得到总的数据> [不同级别不同项目不同部门不同标段的情况下]
        /// <summary>
        /// 得到总的数据
        /// </summary>
        /// <param name="viewZ"></param>
        /// <param name="TEMPLATENAME"></param>
        /// <param name="CTNUM"></param>
        /// <param name="OFPRJITEM"></param>
        /// <param name="OFDEP"></param>
        /// <returns></returns>
        private string[] SummationMethod(DataView viewZ, string TEMPLATENAME, string CTNUM, string OFPRJITEM, string OFDEP, string Id, string Prjmode)
        {
            // Returns seven strings from the first row in viewZ whose CTNUM, OFPRJITEM, OFDEP,
            // TEMPLATENAME and PRJMODE all equal the arguments: INNUM, then the six Z columns in
            // the order shown.
            string[] nums = new string[7];
            try
            {
                bool flagF = false;
                for (int i = 0; i < viewZ.Count; i++)
                {
                    DataRowView dtRowV = viewZ[i];
                    string CTNUM1 = dtRowV["CTNUM"].ToString();
                    string OFPRJITEM1 = dtRowV["OFPRJITEM"].ToString();
                    string OFDEP1 = dtRowV["OFDEP"].ToString();
                    string TEMPLATENAME1 = dtRowV["TEMPLATENAME"].ToString();
                    string PRJMODE = dtRowV["PRJMODE"].ToString();

                    if (CTNUM1 == CTNUM && OFPRJITEM1 == OFPRJITEM && OFDEP1 == OFDEP && TEMPLATENAME1 == TEMPLATENAME && PRJMODE == Prjmode)
                    {
                        flagF = true;
                        // DBNull gives an empty string from ToString, so it falls to "0" like an
                        // empty value.
                        if (dtRowV["INNUM"] != null && dtRowV["INNUM"].ToString() != string.Empty)
                        {
                            nums[0] = dtRowV["INNUM"].ToString();
                        }
                        else { nums[0] = "0"; }
                        if (dtRowV["SELFNUMZ"] != null && dtRowV["SELFNUMZ"].ToString() != string.Empty)
                        {
                            nums[1] = dtRowV["SELFNUMZ"].ToString();
                        }
                        else { nums[1] = "0"; }
                        if (dtRowV["SELFCORRECTZ"] != null && dtRowV["SELFCORRECTZ"].ToString() != string.Empty)
                        {
                            nums[2] = dtRowV["SELFCORRECTZ"].ToString();
                        }
                        else { nums[2] = "0"; }
                        if (dtRowV["SEENUMZ"] != null && dtRowV["SEENUMZ"].ToString() != string.Empty)
                        {
                            nums[3] = dtRowV["SEENUMZ"].ToString();
                        }
                        else { nums[3] = "0"; }
                        if (dtRowV["SEECORRECTZ"] != null && dtRowV["SEECORRECTZ"].ToString() != string.Empty)
                        {
                            nums[4] = dtRowV["SEECORRECTZ"].ToString();
                        }
                        else { nums[4] = "0"; }
                        if (dtRowV["TWONUMZ"] != null && dtRowV["TWONUMZ"].ToString() != string.Empty)
                        {
                            nums[5] = dtRowV["TWONUMZ"].ToString();
                        }
                        else { nums[5] = "0"; }
                        if (dtRowV["TWOCORRECTZ"] != null && dtRowV["TWOCORRECTZ"].ToString() != string.Empty)
                        {
                            nums[6] = dtRowV["TWOCORRECTZ"].ToString();
                        }
                        else { nums[6] = "0"; }
                        return nums;
                    }
                }
                // No matching row gives seven zeros, and so does any exception, such as a column
                // missing from the view.
                if (!flagF)
                {
                    for (int i = 0; i < 7; i++)
                    {
                        nums[i] = "0";
                    }
                }
                return nums;
            }
            catch
            {
                for (int i = 0; i < 7; i++)
                {
                    nums[i] = "0";
                }
                return nums;
            }
        }
        #endregion
        #region <得到相除得到的百分比>
        /// <summary>
        /// 得到相除得到的百分比
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private string Percents(string a, string b)
        {
            // a is the denominator and b the numerator, so Percents("40", "38") gives 95. A zero
            // or empty a, or an empty or zero b, returns "0" before dividing. Non-numeric or null
            // input reaches the catch and also gives "0". Halfway results round to the even
            // integer, as Math.Round does by default.
            try
            {
                string percent = "0";
                if (a.Trim() == "0" || a == "" || b == "")
                {
                    return "0";
                }
                if (b.Trim() == "0")
                {
                    return "0";
                }
                float rate = float.Parse(b) / float.Parse(a) * 100;
                double rounded = Math.Round((double)rate);
                percent = ((int)rounded).ToString();
                return percent;
            }
            catch
            {
                return "0";
            }
        }
        #endregion
        #region <方法重载>
        /// <summary>
        /// Compares each entry with keyName after trimming and upper-casing both, and stops at the
        /// first match. An empty array gives false. A null entry reached before a match, or a null
        /// keyName with a non-empty array, throws.
        /// </summary>
        private bool Contains(string[] groupCols, string keyName)
        {
            bool boo = false;
            foreach (string objValue in groupCols)
            {
                if (objValue.ToUpper().Trim().Equals(keyName.ToUpper().Trim()))
                {
                    boo = true;
                    break;
                }
            }
            return boo;
        }
        #endregion
        #endregion
    }
}

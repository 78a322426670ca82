/*
 * Fills a weekly inspection statistics spreadsheet from grouped counts in BIZ_CDR_PRJDATA, or
 * hands the request to DifferWGradeStic when the caller sets a statistics flag. The sheet-filling
 * path reads its scope and SQL fragments from the caller's ItemValues dictionary and writes header
 * cells. It then runs two GROUP BY queries and matches each template row's prjmode ids, held in
 * column 0, against the modes found. Each matched row gets counts and Percents results. Modes no
 * row claims are summed into one totals row, and the sheet is recalculated. A separate helper
 * flattens cell XML under a DataRoot element into a row-per-cell DataTable.
 */
using Cyroto.Interfaces;
using Cyroto.Bases;
using System.Data;
using Cyroto.Client;
using System;
using System.Xml;
using System.Collections.Generic;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using FarPoint.Win.Spread;
using CG.Animation;
using Cyroto.Client.BizUIS;

namespace Cyroto.Projects.RailWay
{
    public partial class DataManager : Cyroto.Bases.ControlStandard
    {
        #region 模板独立配置接口
        /// <summary>
        /// 周报统计
        /// </summary>
        /// <param name="ModelID"></param>
        /// <param name="e"></param>
        public virtual void dataEditor_NewWeekReport(string ModelID, ValueItemArgs e)
        {
            //在业务项目下建立本方法，不可传递给底层
            #region 分布统计
            try
            {
                #region 分布统计
                // The flag chooses between two reports. Any value other than the empty string,
                // including null since null != string.Empty, goes to DifferWGradeStic. Only an
                // empty string falls through to the sheet-filling branch below. A missing key
                // throws KeyNotFoundException from the dictionary indexer, and the catch below
                // rethrows it.
                string FlagStatistic = (e.ItemValues as Dictionary<string, object>)["FlagStatistic"] as string;
                if (FlagStatistic != string.Empty)
                {
                    // ModelID and the arguments are passed on unchanged, and nothing else in this
                    // method runs on this path.
                    DifferWGradeStic(ModelID, e);
                }
                #endregion
                #region 外观元素统计
                else
                {
                    #region 页脚信息
                    //定义模板的页脚 —— 注意该处的页脚是表格的最后几行，并不是打印页面那种页脚
                    SheetView Sheet = (e.ItemValues as Dictionary<string, object>)["SHEET"] as SheetView;
                    // Every value comes from the caller's dictionary. Each "as string" yields null
                    // when the stored value is not a string, and the "?? \"\"" below turns a null
                    // code into an empty string before it is quoted into SQL.
                    string projectCode = (e.ItemValues as Dictionary<string, object>)["ProjectCode"] as string; ;
                    string deptCode = (e.ItemValues as Dictionary<string, object>)["DepartmentCode"] as string;
                    string contractCode = (e.ItemValues as Dictionary<string, object>)["CTCode"] as string;
                    // NoTimeWhere, Conditon and TheEndTime are SQL fragments spliced into the
                    // queries below as received. Only the codes assembled in this method have
                    // their single quotes doubled.
                    string strNoTimeWhere = (e.ItemValues as Dictionary<string, object>)["NoTimeWhere"] as string;
                    string strConditon = (e.ItemValues as Dictionary<string, object>)["Conditon"] as string;
                    string strTheEndTime = (e.ItemValues as Dictionary<string, object>)["TheEndTime"]as string;
                    // Both dates are parsed from the values' ToString text, so text
                    // Convert.ToDateTime cannot read throws FormatException before any cell is
                    // written. A null value throws NullReferenceException on ToString.
                    DateTime b_date = Convert.ToDateTime((e.ItemValues as Dictionary<string, object>)["DateTimeB"].ToString());
                    DateTime c_date = Convert.ToDateTime((e.ItemValues as Dictionary<string, object>)["DateTimeE"].ToString());
                    string prjsortSelect = (e.ItemValues as Dictionary<string, object>)["PrjSortCode"] as string;
                    TimeSpan ts = c_date - b_date;
                    string prjname = "";
                    string ctname = "";
                    // Doubling single quotes keeps a code such as O'B inside the literal as
                    // 'O''B'. ExcuteScalar's result is checked for null so that an unknown code
                    // leaves the name empty instead of failing.
                    object prjnameobj = DACClient.ExcuteScalar("select prjname from BIZ_CDR_PRJITEM where code = '" + (projectCode ?? "").Replace("'", "''") + "'");
                    if (prjnameobj != null)
                    {
                        prjname = prjnameobj.ToString();
                    }
                    // The same object variable is reused for the contract name lookup in
                    // BIZ_MSP_SUBSCT. Its text ends up in both C3 and C4.
                    prjnameobj = DACClient.ExcuteScalar("select CTCTENGN from BIZ_MSP_SUBSCT where code = '" + (contractCode ?? "").Replace("'", "''") + "'");
                    if (prjnameobj != null)
                    {
                        ctname = prjnameobj.ToString();
                    }
                    //监理合同号【外已经得到了】
                    Sheet.Cells["c3"].Text = ctname;

                    //统计起始日期
                    Sheet.Cells["c5"].Text = b_date.ToShortDateString();
                    // Both dates print in the current culture's short date form. M3 below instead
                    // uses the dictionary values as they arrived.
                    Sheet.Cells["h5"].Text = c_date.ToShortDateString();
                    // Writes the begin and end values joined by 至 into M3. Each operand goes
                    // through "as string", so values that are not strings contribute nothing to
                    // the text.
                    Sheet.Cells["m3"].Text = (e.ItemValues as Dictionary<string, object>)["DateTimeB"] as string + "至" + (e.ItemValues as Dictionary<string, object>)["DateTimeE"] as string;//201122-10周报
                    #endregion

                    #region 监理项目统计部分
                    //-----------------------监理项目统计部分---------------------
                    //得到监理项目
                    string prjsorts = string.Empty;
                    // The last six characters of the sort code are dropped to form a LIKE prefix.
                    // For example, the 10-character code 0102030405 becomes 0102, and PRJSORT like
                    // '0102%' then matches every sort beneath it. Codes of six characters or fewer
                    // are used whole, and a null code throws NullReferenceException on Length.
                    if (prjsortSelect.Length > 6)
                        prjsorts = prjsortSelect.Substring(0, prjsortSelect.Length - 6);
                    else
                        prjsorts = prjsortSelect;

                    string strGetPrjMode = "select distinct prjmode from BIZ_CDR_PRJDATA ";
                    #region 前置条件
                    // When the caller supplies no scope, the default is project, department,
                    // contract and sort prefix, with no date condition. Later queries reuse
                    // strNoTimeWhere, so this default also reaches the second dataset.
                    if (string.IsNullOrEmpty(strNoTimeWhere))
                    {
                        strNoTimeWhere = " OFPRJITEM = '" + (projectCode ?? "").Replace("'", "''") + "' AND OFDEP = '" + (deptCode ?? "").Replace("'", "''") + "' AND CTNUM = '" + (contractCode ?? "").Replace("'", "''") + "' AND PRJSORT like '" + prjsorts.Replace("'", "''") + "%'";
                    }
                    #endregion
                    #region 条件不为空分析此处有问题
                    //加上条件不为空
                    strConditon = string.IsNullOrWhiteSpace(strConditon) ? strNoTimeWhere : strConditon + " AND " + strNoTimeWhere;
                    #endregion

                    // Appends exclusions for eight fixed prjmode identifiers and for records whose
                    // OTHER is '1'. OTHER IS NULL is listed separately because NULL <> '1' is not
                    // true in SQL, so those rows would otherwise drop out. Every query below
                    // inherits this condition, either directly or through the prjmode subquery.
                    strConditon = strConditon + " AND prjmode <> '6c569398-1ae4-4b95-a534-c9a8e5f41144'and PrjMode <> '64b3b18b-b7c9-489e-b376-8fc0dfc444de'"
                        + "  and  PrjMode <> '72d8b1c3-950b-43bf-9a69-02e44d84e21e' and  PrjMode <> '3ce24a14-d9ab-4535-94db-3869ff89313e' and "
                        + " PrjMode <> 'ff97e4d6-02f1-4a89-b7c6-698651f0cf9a' and  prjmode <> '5098b439-ee3b-4ef3-a452-0e039f458353' "
                        + " and  prjmode <> '5bcfea34-48d6-45b7-ba75-d54313ad66f8' and  prjmode <> '28e7f274-0d3d-439c-ba8a-4d33bbc46486' AND (OTHER IS NULL OR OTHER <> '1')";
                    // The exclusions appended above always make the condition non-empty, so the
                    // distinct-mode query is filtered by it.
                    if (!string.IsNullOrEmpty(strConditon))
                    {
                        // The parentheses keep any OR in the caller's fragment inside the filter.
                        // Without them, an OR could escape the AND chain once this text is
                        // embedded as a subquery later.
                        strGetPrjMode = strGetPrjMode + " where (" + strConditon + ")";
                    }
                    // dsPrjMode has one row per distinct prjmode in scope. It drives both the
                    // template row matching and the leftover totals further down.
                    DataSet dsPrjMode = DACClient.GetDataSet(strGetPrjMode);
                    if (dsPrjMode.Tables[0].Rows.Count == 0)
                    {
                        // With nothing in scope the method returns here. The header cells written
                        // above stay filled, and every statistic cell keeps its template contents.
                        return;
                    }

                    // The mode query is reused as an IN subquery, so names are fetched only for
                    // modes that actually have data in scope.
                    string strModeNames = "select ID,MODE from BIZ_CDR_PRJMODE where id in (" + strGetPrjMode + ")";
                    DataSet dsModeNames = DACClient.GetDataSet(strModeNames);

                    //统计[巡查数据表的]（word标准）
                    //计算合格问题数、缺陷数、缺陷整改率
                    string countPrjDataRpt = "";
                    if (!string.IsNullOrEmpty(strConditon))
                    {
                        // The first dataset counts rows per prjmode, TRYTYPE and ISCORRECT under
                        // the full combined condition, including any time filter the caller put
                        // into Conditon. Every later Compute call sums NUM over one mode and one
                        // TRYTYPE, optionally limited to rows with ISCORRECT = 1.
                        countPrjDataRpt = "select prjmode,TRYTYPE,ISCORRECT ,count(ID) AS NUM  from BIZ_CDR_PRJDATA Where ("
                            + strConditon + ") AND prjmode  IN (" + strGetPrjMode + ") GROUP BY prjmode,TRYTYPE,ISCORRECT  ";
                    }
                    else
                    {
                        countPrjDataRpt = "select prjmode,TRYTYPE,ISCORRECT ,count(ID) AS NUM  from BIZ_CDR_PRJDATA Where "
                             + " prjmode  IN (" + strGetPrjMode + ") GROUP BY prjmode,TRYTYPE,ISCORRECT  ";
                    }
                    DataSet dsPrjData = DACClient.GetDataSet(countPrjDataRpt);

                    //整改[履职记录表]情况（word标准）
                    string countPrjMngReformRpt = "";
                    // By this point strNoTimeWhere has been filled from the defaults if it was
                    // empty, so the second scope starts from the date-free filter rather than the
                    // combined condition.
                    if (String.IsNullOrEmpty(strNoTimeWhere))
                    {
                        countPrjMngReformRpt = " OFPRJITEM = '" + (projectCode ?? "").Replace("'", "''") + "' AND OFDEP = '" + (deptCode ?? "").Replace("'", "''") + "' AND CTNUM = '" + (contractCode ?? "").Replace("'", "''") + "' AND PRJSORT like  '" + prjsorts.Replace("'", "''") + "%'";
                    }
                    else
                    {
                        countPrjMngReformRpt = strNoTimeWhere;
                    }
                    // The end-time fragment is appended without a joining AND, so the caller must
                    // supply it with its own leading " AND ..." or leave it empty. A null string
                    // concatenates as empty in C#.
                    countPrjMngReformRpt = countPrjMngReformRpt + " AND (OTHER IS NULL OR OTHER <> '1')" + strTheEndTime;
                    // The second dataset has the same grouping as the first, but it is bounded by
                    // the end-time fragment instead of Conditon. The eight prjmode exclusions
                    // still apply because prjmode must be IN the filtered mode subquery.
                    string morewheremodereport =
                     "select prjmode,ISCORRECT ,TRYTYPE,count(ID) AS NUM  from BIZ_CDR_PRJDATA  where ( "
                     + countPrjMngReformRpt + ") AND prjmode  IN (" + strGetPrjMode + ")"
                     + " GROUP BY prjmode,TRYTYPE,ISCORRECT ";
                    // Both datasets stay in memory. The rest of the method reads them only through
                    // DataTable.Compute, so no further database calls occur after this one.
                    DataSet morewheremodedsPrjData = DACClient.GetDataSet(morewheremodereport);
                    #region 外观 
                    // C4 gets the same contract name as C3 above.
                    Sheet.Cells["C4"].Text = ctname;
                    //序列号变为0宽度从第8行开始
                    Sheet.Columns[0].Visible = false;
                    // Setting the width to 0 hides column 4 without removing it, so the column
                    // indexes used below stay valid. Both column 0 and column 4 are hidden again
                    // at the end.
                    Sheet.Columns[4].Width = 0f;
                    Sheet.Rows[7].Visible = true;
                    Sheet.Rows[9].Visible = true;
                    #endregion
                    //定义专业工程类别的变量
                    List<string> lstPrjMode = new List<string>();
                    //将所有的专业工程类别拷入集合中
                    for (int i = 0; i < dsPrjMode.Tables[0].Rows.Count; i++)
                    {
                        // Mode values are trimmed before they are stored. The list tracks modes
                        // not yet claimed by a template row, and whatever remains after the row
                        // scan is summed into the totals row.
                        if (!lstPrjMode.Contains(dsPrjMode.Tables[0].Rows[i]["PRJMODE"].ToString().Trim()))
                        {
                            lstPrjMode.Add(dsPrjMode.Tables[0].Rows[i]["prjmode"].ToString().Trim());
                        }
                    }
                    // Rows 8 through 45 of the template carry prjmode identifiers in column 0,
                    // which is hidden above. A cell holding a|b merges modes a and b into one row,
                    // while a cell with a single id fills that row from that mode alone.
                    int iRow = 8;
                    for (int i = 8; i < 46; i++)
                    {
                        var strCtName = Sheet.Cells[i, 0].Text.Trim();
                        // Split always returns at least one element. An empty cell therefore gives
                        // one empty string, which matches no mode and leaves the row untouched.
                        string[] arrCtName = strCtName.Split('|');
                        if (arrCtName.Length > 1)
                        {
                            // These twelve accumulators are reset for every template row. They
                            // collect sums across all modes listed in the row's cell, so a merged
                            // row shows the combined counts.
                            float fOldProblem = 0;
                            float fOldImproved = 0;
                            float fOldNotImproved = 0;
                            float fYqccProblem = 0;
                            float fYqccImproved = 0;
                            float fYqccNotImproved = 0;

                            float ftotal2 = 0;
                            float ftotal2ok = 0;

                            float freform2 = 0;
                            float freform2ok = 0;

                            float reformoldprj = 0;
                            float reformimproved = 0;
                            iRow = i;

                            // This stays false when none of the cell's ids has data in scope. In
                            // that case nothing is written and the row keeps its template
                            // contents.
                            bool blnSelected = false;//判断是否被执行
                            for (int j = 0; j < arrCtName.Length; j++)
                            {
                                for (int m = 0; m < dsPrjMode.Tables[0].Rows.Count; m++)
                                {
                                    // The dataset value is compared untrimmed against the trimmed
                                    // cell part. Padding in the database value would therefore
                                    // prevent a match.
                                    var strPrjMode = dsPrjMode.Tables[0].Rows[m]["prjmode"].ToString();
                                    if (arrCtName[j].Trim() == strPrjMode)//准备就是原问题
                                    {
                                        // Removing the mode keeps it out of the leftover totals. A
                                        // mode named in two template rows is counted in both rows,
                                        // but it is removed from the list only once.
                                        lstPrjMode.Remove(strPrjMode);
                                        blnSelected = true;
                                        #region 判断设置
                                        //判断还是否可展开
                                        var strPrjModeName = "";
                                        DataRow[] drPrjModeName = dsModeNames.Tables[0].Select("ID = '" + strPrjMode + "'");
                                        if (drPrjModeName.Length != 0)
                                        {
                                            strPrjModeName = drPrjModeName[0]["MODE"].ToString();
                                        }
                                        #endregion

                                        #region 统计数据得到并置值
                                        //原问题合计
                                        string old_problem = "0";
                                        // DataTable.Compute returns DBNull when no row matches the
                                        // filter. DBNull's ToString is the empty string, which is
                                        // why each result is checked for empty and replaced by "0"
                                        // before float.Parse.
                                        object objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01'");
                                        if (objValueOldProblem != null)
                                        {
                                            old_problem = objValueOldProblem.ToString();
                                            if (old_problem.Trim() == string.Empty)
                                            {
                                                old_problem = "0";
                                            }
                                            // Example: a mode with TRYTYPE 01 groups of 3
                                            // corrected and 2 not corrected sums to 5. That 5 is
                                            // added to fOldProblem, and the next lookup adds 3 to
                                            // fOldImproved.
                                            fOldProblem = fOldProblem + float.Parse(old_problem);
                                        }
                                        //累计原问题已整改数
                                        string old_improved = "0";
                                        // This lookup is limited to rows with ISCORRECT = 1, so it
                                        // is a part of the TRYTYPE 01 total above. The pairs below
                                        // follow the same pattern for TRYTYPE 02 and 03.
                                        objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            old_improved = objValueOldProblem.ToString();
                                            if (old_improved.Trim() == string.Empty)
                                            {
                                                old_improved = "0";
                                            }
                                            fOldImproved = fOldImproved + float.Parse(old_improved);
                                        }
                                        //累计原问题未整改数
                                        string old_notimproved = "0";
                                        // TRYTYPE 02 rows from the first dataset. Their sum later
                                        // joins the TRYTYPE 01 sum to form the found-problem count
                                        // in column 5.
                                        objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02'");
                                        if (objValueOldProblem != null)
                                        {
                                            old_notimproved = objValueOldProblem.ToString();
                                            if (old_notimproved.Trim() == string.Empty)
                                            {
                                                old_notimproved = "0";
                                            }
                                            fOldNotImproved = fOldNotImproved + float.Parse(old_notimproved);
                                        }
                                        //累计原问题不合格数
                                        string old_notok = "0";
                                        objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            old_notok = objValueOldProblem.ToString();
                                            if (old_notok.Trim() == string.Empty)
                                            {
                                                old_notok = "0";
                                            }
                                            fYqccProblem = fYqccProblem + float.Parse(old_notok);
                                        }
                                        //累计原问题复查通过数
                                        string old_retotalok = "0";
                                        // The TRYTYPE 03 total goes to column 9 and is the base
                                        // for the rate in column 10.
                                        objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03'");
                                        if (objValueOldProblem != null)
                                        {
                                            old_retotalok = objValueOldProblem.ToString();
                                            if (old_retotalok.Trim() == string.Empty)
                                            {
                                                old_retotalok = "0";
                                            }
                                            fYqccImproved = fYqccImproved + float.Parse(old_retotalok);
                                        }
                                        //累计原问题复查未通过数
                                        string old_retotalokque = "0";
                                        objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            old_retotalokque = objValueOldProblem.ToString();
                                            if (old_retotalokque.Trim() == string.Empty)
                                            {
                                                old_retotalokque = "0";
                                            }
                                            fYqccNotImproved = fYqccNotImproved + float.Parse(old_retotalokque);
                                        }
                                        //其他巡查与复查情况
                                        //其他巡查问题
                                        string oldmodeone = "0";
                                        // From here on, the six lookups read the second dataset,
                                        // which is bounded by the end-time fragment. They feed
                                        // columns 12 to 18 through the same TRYTYPE 01/02/03
                                        // split.
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01'");
                                        if (objValueOldProblem != null)
                                        {
                                            oldmodeone = objValueOldProblem.ToString();
                                            if (oldmodeone.Trim() == string.Empty)
                                            {
                                                oldmodeone = "0";
                                            }
                                            ftotal2 = ftotal2 + float.Parse(oldmodeone);
                                        }
                                        //已整改问题
                                        string reformprj = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            reformprj = objValueOldProblem.ToString();
                                            if (reformprj.Trim() == string.Empty)
                                            {
                                                reformprj = "0";
                                            }
                                            ftotal2ok = ftotal2ok + float.Parse(reformprj);
                                        }
                                        //通知整改问题数
                                        string ycccProblem = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02'");
                                        if (objValueOldProblem != null)
                                        {
                                            ycccProblem = objValueOldProblem.ToString();
                                            if (ycccProblem.Trim() == string.Empty)
                                            {
                                                ycccProblem = "0";
                                            }
                                            freform2 = freform2 + float.Parse(ycccProblem);
                                        }
                                        //已整改
                                        string ycccImproved = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            ycccImproved = objValueOldProblem.ToString();
                                            if (ycccImproved.Trim() == string.Empty)
                                            {
                                                ycccImproved = "0";
                                            }
                                            freform2ok = freform2ok + float.Parse(ycccImproved);
                                        }
                                        //是否复查
                                        string moreyqccProblem = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03'");
                                        if (objValueOldProblem != null)
                                        {
                                            moreyqccProblem = objValueOldProblem.ToString();
                                            if (moreyqccProblem.Trim() == string.Empty)
                                            {
                                                moreyqccProblem = "0";
                                            }
                                            reformoldprj = reformoldprj + float.Parse(moreyqccProblem);
                                        }
                                        string moreyqccImproved = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            moreyqccImproved = objValueOldProblem.ToString();
                                            if (moreyqccImproved.Trim() == string.Empty)
                                            {
                                                moreyqccImproved = "0";
                                            }
                                            reformimproved = reformimproved + float.Parse(moreyqccImproved);
                                        }
                                        #endregion
                                        if (old_problem == "")
                                        {
                                            old_problem = "0";
                                        }
                                        if (old_improved == "")
                                        {
                                            old_improved = "0";
                                        }
                                        if (old_notimproved == "")
                                        {
                                            old_notimproved = "0";
                                        }
                                        if (old_notok == "")
                                        {
                                            old_notok = "0";
                                        }
                                        if (old_retotalok == "")
                                        {
                                            old_retotalok = "0";
                                        }
                                        if (old_retotalokque == "")
                                        {
                                            old_retotalokque = "0";
                                        }
                                        if (oldmodeone == "")
                                        {
                                            oldmodeone = "0";
                                        }
                                        if (reformprj == "")
                                        {
                                            reformprj = "0";
                                        }
                                        if (ycccProblem == "")
                                        {
                                            ycccProblem = "0";
                                        }
                                        if (ycccImproved == "")
                                        {
                                            ycccImproved = "0";
                                        }
                                        if (moreyqccProblem == "")
                                        {
                                            moreyqccProblem = "0";
                                        }
                                        if (moreyqccImproved == "")
                                        {
                                            moreyqccImproved = "0";
                                        }
                                        // break leaves only the dataset loop. The next id in the
                                        // cell is still processed, and for each id the first
                                        // matching dataset row is the one used.
                                        break;
                                    }
                                }
                            }
                            // Columns 5 to 18 are written only when at least one listed id
                            // matched.
                            if (blnSelected == true)
                            {
                                //计算指标
                                int j = iRow + 1;//得到页面的行
                                //发现问题数（已整改问题数+未整改问题数=发现问题数）
                                int gfoad = int.Parse(fOldNotImproved.ToString()) + int.Parse(fOldProblem.ToString());
                                Sheet.Cells[iRow, 5].Text = gfoad.ToString();
                                //已整改问题数
                                int ftotalok = int.Parse(fOldImproved.ToString()) + int.Parse(fYqccProblem.ToString());
                                // Percents receives the base count first and the part second.
                                // Continuing the example, with 3 corrected TRYTYPE 01 rows and 1
                                // corrected TRYTYPE 02 row, it gets "10" and "4" here.
                                Sheet.Cells[iRow, 6].Text = Percents(gfoad.ToString(), ftotalok.ToString());
                                //未整改问题数
                                Sheet.Cells[iRow, 7].Text = fOldNotImproved.ToString();
                                Sheet.Cells[iRow, 8].Text = Percents(gfoad.ToString(), fOldNotImproved.ToString());
                                //通知整改问题数
                                Sheet.Cells[iRow, 9].Text = fYqccImproved.ToString();
                                // Column 10 pairs the TRYTYPE 03 total with its corrected part,
                                // while column 11 relates that same total to the column-5 count.
                                Sheet.Cells[iRow, 10].Text = Percents(fYqccImproved.ToString(), fYqccNotImproved.ToString());
                                Sheet.Cells[iRow, 11].Text = Percents(gfoad.ToString(), fYqccImproved.ToString());
                                //复查问题数（合格数+未合格数＝复查问题数）
                                int goffoad = int.Parse(ftotal2.ToString()) + int.Parse(freform2.ToString());
                                Sheet.Cells[iRow, 12].Text = goffoad.ToString();
                                //已整改问题数
                                int njfs = int.Parse(freform2ok.ToString()) + int.Parse(ftotal2ok.ToString());
                                Sheet.Cells[iRow, 13].Text = Percents(goffoad.ToString(), njfs.ToString());
                                //未整改问题数
                                Sheet.Cells[iRow, 14].Text = freform2.ToString();
                                Sheet.Cells[iRow, 15].Text = Percents(goffoad.ToString(), freform2.ToString());

                                // Columns 16 to 18 repeat for the second dataset's TRYTYPE 03 what
                                // columns 9 to 11 do for the first.
                                Sheet.Cells[iRow, 16].Text = reformoldprj.ToString();
                                Sheet.Cells[iRow, 17].Text = Percents(reformoldprj.ToString(), reformimproved.ToString());
                                Sheet.Cells[iRow, 18].Text = Percents(goffoad.ToString(), reformoldprj.ToString());
                            }
                        }
                        else
                        {
                            // This is the single-id case. Only the first element is used, and the
                            // same twelve lookups run for that one mode, with no accumulation
                            // across ids.
                            if (arrCtName.Length > 0)
                            {
                                iRow = i;
                                for (int m = 0; m < dsPrjMode.Tables[0].Rows.Count; m++)
                                {
                                    var strPrjMode = dsPrjMode.Tables[0].Rows[m]["prjmode"].ToString();
                                    // The first dataset row equal to the trimmed id is used, and
                                    // the break after the writes ends the search.
                                    if (arrCtName[0].Trim() == strPrjMode)//准备就是原问题
                                    {
                                        lstPrjMode.Remove(strPrjMode);
                                        //判断还是否可展开
                                        var strPrjModeName = "";
                                        DataRow[] drPrjModeName = dsModeNames.Tables[0].Select("ID = '" + strPrjMode + "'");
                                        if (drPrjModeName.Length != 0)
                                        {
                                            strPrjModeName = drPrjModeName[0]["MODE"].ToString();
                                        }
                                        //原问题合计
                                        string old_problem = "0";
                                        // In this branch the raw Compute text is kept as a string
                                        // and written straight into the count cells. An empty
                                        // result becomes "0" only through the checks that follow
                                        // all twelve lookups.
                                        object objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01'");
                                        if (objValueOldProblem != null)
                                        {
                                            old_problem = objValueOldProblem.ToString();
                                        }
                                        //累计原问题已整改数
                                        string old_improved = "0";
                                        objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            old_improved = objValueOldProblem.ToString();
                                        }
                                        //累计原问题未整改数
                                        string old_notimproved = "0";
                                        objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02'");
                                        if (objValueOldProblem != null)
                                        {
                                            old_notimproved = objValueOldProblem.ToString();
                                        }
                                        //累计原问题不合格数
                                        string old_notok = "0";
                                        objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            old_notok = objValueOldProblem.ToString();
                                        }
                                        //累计原问题复查通过数
                                        string old_retotalok = "0";
                                        objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03'");
                                        if (objValueOldProblem != null)
                                        {
                                            old_retotalok = objValueOldProblem.ToString();
                                        }
                                        //累计原问题复查未通过数
                                        string old_retotalokque = "0";
                                        objValueOldProblem = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            old_retotalokque = objValueOldProblem.ToString();
                                        }
                                        //其他巡查与复查情况
                                        //其他巡查问题
                                        string oldmodeone = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01'");
                                        if (objValueOldProblem != null)
                                        {
                                            oldmodeone = objValueOldProblem.ToString();
                                        }
                                        //已整改问题
                                        string reformprj = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            reformprj = objValueOldProblem.ToString();
                                        }
                                        //通知整改问题数
                                        string ycccProblem = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02'");
                                        if (objValueOldProblem != null)
                                        {
                                            ycccProblem = objValueOldProblem.ToString();
                                        }
                                        //已整改
                                        string ycccImproved = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            ycccImproved = objValueOldProblem.ToString();
                                        }
                                        //是否复查
                                        string moreyqccProblem = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03'");
                                        if (objValueOldProblem != null)
                                        {
                                            moreyqccProblem = objValueOldProblem.ToString();
                                        }
                                        string moreyqccImproved = "0";
                                        objValueOldProblem = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03' AND ISCORRECT = 1");
                                        if (objValueOldProblem != null)
                                        {
                                            moreyqccImproved = objValueOldProblem.ToString();
                                        }
                                        // These replacements must run before int.Parse and before
                                        // the strings reach the sheet. Without them, a TRYTYPE
                                        // with no rows would throw FormatException or leave a
                                        // blank count cell.
                                        if (old_problem == "")
                                        {
                                            old_problem = "0";
                                        }
                                        if (old_improved == "")
                                        {
                                            old_improved = "0";
                                        }
                                        if (old_notimproved == "")
                                        {
                                            old_notimproved = "0";
                                        }
                                        if (old_notok == "")
                                        {
                                            old_notok = "0";
                                        }
                                        if (old_retotalok == "")
                                        {
                                            old_retotalok = "0";
                                        }
                                        if (old_retotalokque == "")
                                        {
                                            old_retotalokque = "0";
                                        }
                                        if (oldmodeone == "")
                                        {
                                            oldmodeone = "0";
                                        }
                                        if (reformprj == "")
                                        {
                                            reformprj = "0";
                                        }
                                        if (ycccProblem == "")
                                        {
                                            ycccProblem = "0";
                                        }
                                        if (ycccImproved == "")
                                        {
                                            ycccImproved = "0";
                                        }
                                        if (moreyqccProblem == "")
                                        {
                                            moreyqccProblem = "0";
                                        }
                                        if (moreyqccImproved == "")
                                        {
                                            moreyqccImproved = "0";
                                        }
                                        //计算指标
                                        int j = iRow + 1;//得到页面的行数
                                        //发现问题数（已整改问题数+未整改问题数=发现问题数）
                                        int gfoad = int.Parse(old_notimproved) + int.Parse(old_problem);
                                        Sheet.Cells[iRow, 5].Text = gfoad.ToString();
                                        //已整改问题数
                                        int ftotalok = int.Parse(old_notok) + int.Parse(old_improved);
                                        Sheet.Cells[iRow, 6].Text = Percents(gfoad.ToString(), ftotalok.ToString());
                                        //未整改问题数
                                        Sheet.Cells[iRow, 7].Text = old_notimproved;
                                        Sheet.Cells[iRow, 8].Text = Percents(gfoad.ToString(), old_notimproved);
                                        //通知整改问题数
                                        Sheet.Cells[iRow, 9].Text = old_retotalok;
                                        Sheet.Cells[iRow, 10].Text = Percents(old_retotalok, old_retotalokque);
                                        Sheet.Cells[iRow, 11].Text = Percents(gfoad.ToString(), old_retotalok);
                                        //复查问题数（合格数+未合格数＝复查问题数）
                                        int goffoad = int.Parse(ycccProblem) + int.Parse(oldmodeone);
                                        Sheet.Cells[iRow, 12].Text = goffoad.ToString();
                                        //已整改问题数
                                        int njfs = int.Parse(reformprj) + int.Parse(ycccImproved);
                                        Sheet.Cells[iRow, 13].Text = Percents(goffoad.ToString(), njfs.ToString());
                                        //未整改问题数
                                        Sheet.Cells[iRow, 14].Text = ycccProblem;
                                        Sheet.Cells[iRow, 15].Text = Percents(goffoad.ToString(), ycccProblem);

                                        Sheet.Cells[iRow, 16].Text = moreyqccProblem;
                                        Sheet.Cells[iRow, 17].Text = Percents(moreyqccProblem, moreyqccImproved);
                                        Sheet.Cells[iRow, 18].Text = Percents(goffoad.ToString(), moreyqccProblem);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    #region 综合考虑合计
                    //最后一行数据计算
                    float ftotalall = 0, ftotalokall = 0, ycallccimp = 0, ycallcccrieed = 0;
                    float ftotalallpz = 0, ftotalokallmerge = 0, ycallccimppz = 0, ycallcccriedpz = 0;
                    float ycallreform = 0, ycallreformok = 0, ycallrecheck = 0, ycallrecheckok = 0;

                    // The totals go to row 45 (46 minus one, applied before writing). Row 45 is
                    // also the last row the template scan covers, so when leftover modes exist
                    // these writes replace whatever the scan placed there.
                    int iCountRow = 46;
                    bool blnSelected2 = false;//判断是否被执行
                    // Only modes still in lstPrjMode are summed here, meaning modes that no cell
                    // in rows 8 to 45 named. Modes already shown in template rows are not counted
                    // again.
                    for (int j = 0; j < lstPrjMode.Count; j++)
                    {
                        for (int m = 0; m < dsPrjMode.Tables[0].Rows.Count; m++)
                        {
                            var strPrjMode = dsPrjMode.Tables[0].Rows[m]["prjmode"].ToString();
                            // Entries in lstPrjMode were trimmed when added, while the dataset
                            // value is compared untrimmed, as in the row scan.
                            if (lstPrjMode[j].Trim() == strPrjMode)//准备就是原问题
                            {
                                blnSelected2 = true;
                                //判断还是否可展开
                                string strPrjModeName = "";
                                DataRow[] drPrjModeName = dsModeNames.Tables[0].Select("ID = '" + strPrjMode + "'");
                                if (drPrjModeName.Length != 0)
                                {
                                    strPrjModeName = drPrjModeName[0]["MODE"].ToString();
                                }
                                //原问题合计
                                string strNameCensus = "0";
                                // The same DBNull-to-"0" handling as in the row scan applies
                                // before each float.Parse adds to the running totals.
                                object objValueNameCensus = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01'");
                                if (objValueNameCensus != null)
                                {
                                    strNameCensus = objValueNameCensus.ToString();
                                    if (strNameCensus.Trim() == string.Empty)
                                    {
                                        strNameCensus = "0";
                                    }
                                    ftotalall = ftotalall + float.Parse(strNameCensus);
                                }
                                //累计原问题已整改数
                                string strNameCompleted = "0";
                                objValueNameCensus = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01' AND ISCORRECT = 1");
                                if (objValueNameCensus != null)
                                {
                                    strNameCompleted = objValueNameCensus.ToString();
                                    if (strNameCompleted.Trim() == string.Empty)
                                    {
                                        strNameCompleted = "0";
                                    }
                                    ftotalokall = ftotalokall + float.Parse(strNameCompleted);
                                }
                                //累计原问题未整改数
                                string strNameCensusSC = "0";
                                objValueNameCensus = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02'");
                                if (objValueNameCensus != null)
                                {
                                    strNameCensusSC = objValueNameCensus.ToString();
                                    if (strNameCensusSC.Trim() == string.Empty)
                                    {
                                        strNameCensusSC = "0";
                                    }
                                    ycallccimp = ycallccimp + float.Parse(strNameCensusSC);
                                }
                                //累计原问题不合格数
                                string strNameCompletedSC = "0";
                                objValueNameCensus = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02' AND ISCORRECT = 1");
                                if (objValueNameCensus != null)
                                {
                                    strNameCompletedSC = objValueNameCensus.ToString();
                                    if (strNameCompletedSC.Trim() == string.Empty)
                                    {
                                        strNameCompletedSC = "0";
                                    }
                                    ycallcccrieed = ycallcccrieed + float.Parse(strNameCompletedSC);
                                }
                                //累计原问题复查通过数
                                string strNamePrevisionCensus = "0";
                                objValueNameCensus = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03'");
                                if (objValueNameCensus != null)
                                {
                                    strNamePrevisionCensus = objValueNameCensus.ToString();
                                    if (strNamePrevisionCensus.Trim() == string.Empty)
                                    {
                                        strNamePrevisionCensus = "0";
                                    }
                                    ycallccimppz = ycallccimppz + float.Parse(strNamePrevisionCensus);
                                }
                                //累计原问题复查未通过数
                                string strNamePrevisionCompleted = "0";
                                objValueNameCensus = dsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03' AND ISCORRECT = 1");
                                if (objValueNameCensus != null)
                                {
                                    strNamePrevisionCompleted = objValueNameCensus.ToString();
                                    if (strNamePrevisionCompleted.Trim() == string.Empty)
                                    {
                                        strNamePrevisionCompleted = "0";
                                    }
                                    ycallcccriedpz = ycallcccriedpz + float.Parse(strNamePrevisionCompleted);
                                }
                                //其他巡查与复查情况
                                //其他巡查问题
                                string strResultCensus = "0";
                                // This switches to the second dataset for the totals that feed
                                // columns 12 to 18.
                                object objValueResultCensus = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01'");
                                if (objValueResultCensus != null)
                                {
                                    strResultCensus = objValueResultCensus.ToString();
                                    if (strResultCensus.Trim() == string.Empty)
                                    {
                                        strResultCensus = "0";
                                    }
                                    ftotalallpz = ftotalallpz + float.Parse(strResultCensus);
                                }
                                //已整改问题
                                string reformprj = "0";
                                objValueResultCensus = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '01' AND ISCORRECT = 1");
                                if (objValueResultCensus != null)
                                {
                                    reformprj = objValueResultCensus.ToString();
                                    if (reformprj.Trim() == string.Empty)
                                    {
                                        reformprj = "0";
                                    }
                                    ftotalokallmerge = ftotalokallmerge + float.Parse(reformprj);
                                }
                                //通知整改问题数
                                string ycccProblem = "0";
                                objValueResultCensus = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02'");
                                if (objValueResultCensus != null)
                                {
                                    ycccProblem = objValueResultCensus.ToString();
                                    if (ycccProblem.Trim() == string.Empty)
                                    {
                                        ycccProblem = "0";
                                    }
                                    ycallreform = ycallreform + float.Parse(ycccProblem);
                                }
                                //已整改
                                string ycccImproved = "0";
                                objValueResultCensus = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '02' AND ISCORRECT = 1");
                                if (objValueResultCensus != null)
                                {
                                    ycccImproved = objValueResultCensus.ToString();
                                    if (ycccImproved.Trim() == string.Empty)
                                    {
                                        ycccImproved = "0";
                                    }
                                    ycallreformok = ycallreformok + float.Parse(ycccImproved);
                                }
                                //是否复查
                                string moreyqccProblem = "0";
                                objValueResultCensus = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03'");
                                if (objValueResultCensus != null)
                                {
                                    moreyqccProblem = objValueResultCensus.ToString();
                                    if (moreyqccProblem.Trim() == string.Empty)
                                    {
                                        moreyqccProblem = "0";
                                    }
                                    ycallrecheck = ycallrecheck + float.Parse(moreyqccProblem);
                                }
                                string moreyqccImproved = "0";
                                objValueResultCensus = morewheremodedsPrjData.Tables[0].Compute("sum(NUM)", "prjmode = '" + strPrjMode + "' AND TRYTYPE = '03' AND ISCORRECT = 1");
                                if (objValueResultCensus != null)
                                {
                                    moreyqccImproved = objValueResultCensus.ToString();
                                    if (moreyqccImproved.Trim() == string.Empty)
                                    {
                                        moreyqccImproved = "0";
                                    }
                                    ycallrecheckok = ycallrecheckok + float.Parse(moreyqccImproved);
                                }
                                if (strNameCensus == "")
                                {
                                    strNameCensus = "0";
                                }
                                if (strNameCompleted == "")
                                {
                                    strNameCompleted = "0";
                                }
                                if (strNameCensusSC == "")
                                {
                                    strNameCensusSC = "0";
                                }
                                if (strNameCompletedSC == "")
                                {
                                    strNameCompletedSC = "0";
                                }
                                if (strNamePrevisionCensus == "")
                                {
                                    strNamePrevisionCensus = "0";
                                }
                                if (strNamePrevisionCompleted == "")
                                {
                                    strNamePrevisionCompleted = "0";
                                }
                                if (strResultCensus == "")
                                {
                                    strResultCensus = "0";
                                }
                                if (reformprj == "")
                                {
                                    reformprj = "0";
                                }
                                if (ycccProblem == "")
                                {
                                    ycccProblem = "0";
                                }
                                if (ycccImproved == "")
                                {
                                    ycccImproved = "0";
                                }
                                if (moreyqccProblem == "")
                                {
                                    moreyqccProblem = "0";
                                }
                                if (moreyqccImproved == "")
                                {
                                    moreyqccImproved = "0";
                                }

                                // break moves on to the next leftover mode. Each leftover is
                                // therefore added once even if the dataset listed it more than
                                // once.
                                break;
                            }
                        }
                    }
                    // If every mode in scope found a template row, blnSelected2 stays false and
                    // row 45 keeps whatever the scan wrote there.
                    if (blnSelected2 == true)
                    {
                        //计算指标
                        int j = iCountRow + 1;//得到页面的行数
                        iCountRow = iCountRow - 1;
                        //发现问题数（已整改问题数+未整改问题数=发现问题数）
                        int gfoad = int.Parse(ycallccimp.ToString()) + int.Parse(ftotalall.ToString());
                        Sheet.Cells[iCountRow, 5].Text = gfoad.ToString();
                        //已整改问题数
                        int totalokload = int.Parse(ftotalokall.ToString()) + int.Parse(ycallcccrieed.ToString());
                        Sheet.Cells[iCountRow, 6].Text = Percents(gfoad.ToString(), totalokload.ToString());
                        //未整改问题数
                        Sheet.Cells[iCountRow, 7].Text = ycallccimp.ToString();
                        Sheet.Cells[iCountRow, 8].Text = Percents(gfoad.ToString(), ycallccimp.ToString());
                        //通知整改问题数
                        Sheet.Cells[iCountRow, 9].Text = ycallccimppz.ToString();
                        // Column 10 of the totals row uses the TRYTYPE 03 total as its base,
                        // matching the per-row layout.
                        Sheet.Cells[iCountRow, 10].Text = Percents(ycallccimppz.ToString(), ycallcccriedpz.ToString());
                        Sheet.Cells[iCountRow, 11].Text = Percents(gfoad.ToString(), ycallccimppz.ToString());
                        //复查问题数（合格数+未合格数＝复查问题数）
                        int goffoad = int.Parse(ycallreform.ToString()) + int.Parse(ftotalallpz.ToString());
                        Sheet.Cells[iCountRow, 12].Text = goffoad.ToString();
                        //已整改问题数
                        int njfs = int.Parse(ftotalokallmerge.ToString()) + int.Parse(ycallreformok.ToString());
                        Sheet.Cells[iCountRow, 13].Text = Percents(goffoad.ToString(), njfs.ToString());
                        //未整改问题数
                        Sheet.Cells[iCountRow, 14].Text = ycallreform.ToString();
                        Sheet.Cells[iCountRow, 15].Text = Percents(goffoad.ToString(), ycallreform.ToString());

                        Sheet.Cells[iCountRow, 16].Text = ycallrecheck.ToString();
                        Sheet.Cells[iCountRow, 17].Text = Percents(ycallrecheck.ToString(), ycallrecheckok.ToString());
                        Sheet.Cells[iCountRow, 18].Text = Percents(goffoad.ToString(), ycallrecheck.ToString());
                    }
                    #endregion
                    #region 重算和设置
                    // RecalculateAll re-evaluates any template formulas now that the cell texts
                    // have changed. The visibility settings that follow do not depend on it.
                    Sheet.RecalculateAll();
                    Sheet.Rows[7].Visible = true;
                    // L5 always receives the same fixed text, whatever the scope.
                    Sheet.Cells["l5"].Text = "一级";
                    // Rows 50 to 52 and columns 0, 3 and 4 are hidden after all values are
                    // written. The ids in column 0 therefore stay in the sheet but are not
                    // displayed.
                    Sheet.Rows[50].Visible = false;
                    Sheet.Rows[51].Visible = false;
                    Sheet.Rows[52].Visible = false;
                    Sheet.Columns[0].Visible = false;
                    Sheet.Columns[3].Visible = false;
                    Sheet.Columns[4].Visible = false;
                    #endregion
                    #endregion
                }
                #endregion
            }
            catch
            {
                // The bare throw passes any exception, such as a missing key or a parse failure,
                // to the caller with its original stack trace. Cells written before the failure
                // keep their new text.
                throw;
            }
            #endregion
        }
        #endregion
        /// <summary>
        /// 将WorkBook格式的XML数据转换为数据表
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        private DataTable GetDataTableFromDataXML(string strData)
        {
            // The result has one row per cell element that has both an X and a Y attribute. The
            // text columns keep the attribute text as it was found.
            DataTable table = new DataTable();
            table.Columns.Add("SheetID", typeof(string));
            table.Columns.Add("CELLROW", typeof(string));
            table.Columns.Add("CELLCOLUMN", typeof(string));
            table.Columns.Add("CONTENT", typeof(string));
            table.Columns.Add("CELLTYPE", typeof(string));
            table.Columns.Add("id", typeof(int));
            // Rows are numbered by the auto-increment id. The default seed of 0 and step 1 give
            // the first added row 0, then 1, and so on, in document order.
            table.Columns["id"].AutoIncrement = true;
            table.Columns["id"].AutoIncrementStep = 1;
            strData = strData.Trim();
            // Any text before the first < and after the last > is cut away. For example,
            // "junk<DataRoot/>\r\n" becomes "<DataRoot/>". Input with no < gives -1, which makes
            // Substring throw ArgumentOutOfRangeException.
            int firstIndex = strData.IndexOf("<");
            strData = strData.Substring(firstIndex, strData.Length - firstIndex);
            strData = strData.Trim();
            int endIndex = strData.LastIndexOf(">");
            strData = strData.Substring(0, endIndex + 1);
            XmlDocument xmlDoc = new XmlDocument();
            // A null XmlResolver stops LoadXml from fetching external DTDs or entities named in
            // the input.
            xmlDoc.XmlResolver = null;
            // LoadXml runs outside the try block, so malformed XML reaches the caller as an
            // XmlException instead of producing an empty table.
            xmlDoc.LoadXml(strData);
            try
            {
                // The children of DataRoot are treated as sheets, and each sheet's children as
                // cells. A missing DataRoot makes SelectSingleNode return null, and the resulting
                // exception is swallowed below, so the table comes back empty.
                XmlNodeList sheetNodes = xmlDoc.SelectSingleNode("DataRoot").ChildNodes;
                foreach (XmlNode node in sheetNodes)
                {
                    // The cast assumes every child is an element. A comment or text node throws
                    // InvalidCastException, which ends the walk in the outer catch and returns
                    // only the rows added before it.
                    XmlElement sheetNode = (XmlElement)node;
                    XmlNodeList rowNodes = sheetNode.ChildNodes;
                    foreach (XmlNode node1 in rowNodes)
                    {
                        XmlElement rowNode = (XmlElement)node1;
                        // GetAttribute returns an empty string for a missing attribute. Checking
                        // for empty therefore skips cells that lack a row or column position.
                        string cellRow = rowNode.GetAttribute("X");
                        string cellColumn = rowNode.GetAttribute("Y");
                        if (string.IsNullOrEmpty(cellRow) || string.IsNullOrEmpty(cellColumn))
                        {
                            continue;
                        }
                        DataRow row = table.NewRow();
                        // The sheet element's Value attribute becomes the SheetID of each of its
                        // cells, or an empty string if that attribute is absent.
                        row["SheetID"] = sheetNode.GetAttribute("Value");
                        row["CELLROW"] = cellRow;
                        row["CELLCOLUMN"] = cellColumn;
                        row["CONTENT"] = rowNode.GetAttribute("CONTENT");
                        // A cell with no CONTENTTYPE, or an empty one, is recorded as @DataZone.
                        string cellType = "@DataZone";
                        try
                        {
                            if (rowNode.HasAttribute("CONTENTTYPE"))
                            {
                                string strType = rowNode.GetAttribute("CONTENTTYPE");
                                if (!string.IsNullOrEmpty(strType))
                                {
                                    cellType = strType;
                                }
                            }
                        }
                        catch
                        { }
                        row["CELLTYPE"] = cellType;
                        table.Rows.Add(row);
                    }
                }
                // AcceptChanges marks the rows as unchanged. If the walk fails before this point,
                // the rows already added are returned still in the Added state.
                table.AcceptChanges();
            }
            catch
            {
            }
            // The table is returned whether the walk completed, stopped part way through, or added
            // nothing.
            return table;
        }
    }
}

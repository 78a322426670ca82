/*
 * Pages the project-data grid of DataManager and runs the common data actions around it. FirstPage
 * builds a filter from the mode ID, a caller condition and one-shot query flags, stores it in
 * allWhere, counts matching rows to get AllPageCount and then clears the flags. NextPage,
 * PreviewPage, FirstPage(), LastPage and Gotopage set CurrentPageIndex and reload through
 * GetDataSelectSQL with that saved filter. SetPageNum and SetGotopageItem keep the page label, the
 * page combo box and the navigation buttons in step with those counters. Query dialogs, creating a
 * sheet or report from the selected tree node, deleting selected rows with their linked records,
 * and resolving referenced values for grid cells share the same data-access and cache helpers, and
 * LoadTool builds the toolbar these methods drive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Cyroto.Client;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS;
using Cyroto.Common.BizCommon;
using Cyroto.Projects.RailwayCell;
using Cyroto.Client.Resources;
using Cyroto.Interfaces;
using Cyroto.Common.Split;
using Cyroto.Services;

using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using System.Data;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExpress;
using Cyroto.Client.BizUI;

using ContextCache = Cyroto.Common.ContextCache;
using static Cyroto.Common.ContextCache.ClientLoginInfos;

/******工程数据管理界面中公共功能操作的管理类，在各个分项工程管理界面的数据管理界面中，会有一些公共的操作，比如
 * 全刷新，单刷新，新建，修改，删除，查看图层，与资源管理器的链接。这个类中封装了这些公共功能****/

namespace Cyroto.Projects.RailWay
{
    public partial class DataManager : ControlStandard
    {     
        #region 工程数据管理界面实现的定义

        #region 分页查询部分

        /// <summary>
        /// 根据当前编辑的工程模式或者数据作为主键来刷新工程数据
        /// UseModeID为操作的模式ID
        /// </summary>
        public string GetDataSelectSQL(string UseModeID,int NumPertime,int CurrentPageIndex,string Where,out string FilterWhere)
        {
            // FilterWhere is assigned up front because an out parameter must be set; it is
            // replaced by the full filter before returning.
            FilterWhere = Where;
            string strRetKey = "";
            string DataWhere = Where;
            string strSelect = "";
            // Paging is split by database: SQLite pages with LIMIT, other databases with TOP N
            // plus an ID NOT IN subquery. The @FIELD token stays in the returned text as is.
            if (ClientLoginInfo.DataBaseType.ToUpper() == "SQLITE")
            {
                strSelect = "select @FIELD from BIZ_CDR_PRJDATA ";
            }
            else
            {
                strSelect = "select  top " + NumPertime.ToString() + " @FIELD from BIZ_CDR_PRJDATA ";
            }
            string ptWhere = "";
            if (!string.IsNullOrEmpty(UseModeID))
            {
                // Single quotes in the mode ID are doubled so the value stays inside its string
                // literal; Where is inserted as given, so callers pass ready-made SQL.
                ptWhere = " SCPT = '" + UseModeID.Replace("'", "''") + "'";
            }
            // Combines mode and caller condition: both give "SCPT = 'm' AND (w)", only one gives
            // that one, and neither gives "(1=1)", so the later " and ..." clauses always have
            // something to attach to.
            if (!string.IsNullOrEmpty(DataWhere) && !string.IsNullOrEmpty(ptWhere))
            {
                ptWhere = ptWhere + " AND (" + DataWhere + ")";
            }
            else if (!string.IsNullOrEmpty(DataWhere) && string.IsNullOrEmpty(ptWhere))
            {
                ptWhere = DataWhere;
            }
            if (string.IsNullOrEmpty(ptWhere))
            {
                ptWhere = "(1=1)";
            }
            // The query flags are set by the query methods just before FirstPage and cleared at
            // its end, so their clauses land only in the filter saved to allWhere and are not
            // appended again on later pages.
            if (bln_SelectData)
            {
                // The general data query excludes eight fixed mode IDs, seven of which are the
                // ones the dedicated flags below select one at a time.
                ptWhere += " and  prjmode <> '6c569398-1ae4-4b95-a534-c9a8e5f41144' and  PrjMode <> '64b3b18b-b7c9-489e-b376-8fc0dfc444de'  and  PrjMode <> '72d8b1c3-950b-43bf-9a69-02e44d84e21e' and  PrjMode <> '3ce24a14-d9ab-4535-94db-3869ff89313e' and  PrjMode <> 'ff97e4d6-02f1-4a89-b7c6-698651f0cf9a' and  prjmode <> '5098b439-ee3b-4ef3-a452-0e039f458353' and  prjmode <> '5bcfea34-48d6-45b7-ba75-d54313ad66f8' and  prjmode <> '28e7f274-0d3d-439c-ba8a-4d33bbc46486' ";
            }
            if (blnLaboratory)
            {
                // Each dedicated flag narrows the filter to one fixed prjmode value; if more than
                // one flag is set, their equality clauses are ANDed together.
                ptWhere += " and  prjmode = '28e7f274-0d3d-439c-ba8a-4d33bbc46486'";
            }
            if (blnMix)
            {
                ptWhere += " and  prjmode = '5bcfea34-48d6-45b7-ba75-d54313ad66f8'";
            }
            if (blnInstrument)
            {
                ptWhere += " and  prjmode = 'ff97e4d6-02f1-4a89-b7c6-698651f0cf9a'";
            }
            if (blnMixingStation)
            {
                ptWhere += " and  prjmode = '5098b439-ee3b-4ef3-a452-0e039f458353'";
            }
            if (blnSelectMonthReport)
            {
                ptWhere += " and  prjmode = '72d8b1c3-950b-43bf-9a69-02e44d84e21e'";
            }
            if (blnSelectWeekReport)
            {
                ptWhere += " and  prjmode = '64b3b18b-b7c9-489e-b376-8fc0dfc444de'";
            }
            if (bln_SelectPersonnel)
            {
                ptWhere += " and  PrjMode = '3ce24a14-d9ab-4535-94db-3869ff89313e'";
            }
            // n is the number of rows on earlier pages: page 3 with 20 rows per page gives n = 40,
            // and page 1 gives n = 0.
            int n = (CurrentPageIndex - 1) * NumPertime;
            string strTopser = "";
            if (ClientLoginInfo.DataBaseType.ToUpper() == "SQLITE")
            {
                strTopser = "select ID from BIZ_CDR_PRJDATA ";
            }
            else
            {
                // On page 1 this is "top 0", so the subquery returns no IDs and the NOT IN
                // excludes nothing.
                strTopser = "select  top " + n.ToString() + " ID from BIZ_CDR_PRJDATA ";
            }
            string dataWhere = "";
            if (ClientLoginInfo.DataBaseType.ToUpper() == "SQLITE")
            {
                // The inner query uses the same filter and order as the outer one, so the skipped
                // IDs are the rows of earlier pages. For page 3 of 20 on SQLite, the inner "limit
                // 40" skips 40 rows and the outer "limit 20" takes rows 41 to 60.
                dataWhere = " ID NOT IN (" + strTopser + " where " + ptWhere + order + " limit " + n.ToString() + ")";
            }
            else
            {
                dataWhere = " ID NOT IN (" + strTopser + " where " + ptWhere + order + ")";
            }
            if (ClientLoginInfo.DataBaseType.ToUpper() == "SQLITE")
            {
                // The page query is the filter, AND the NOT IN skip, then the order. It is capped
                // at NumPertime rows by LIMIT here and by TOP in strSelect on other databases.
                strRetKey = strSelect + " where " + ptWhere + " AND " + dataWhere + order + " limit " + NumPertime.ToString();
            }
            else
            {
                strRetKey = strSelect + " where " + ptWhere + " AND " + dataWhere + order;
            }
            // The returned filter already holds the mode clause and any flag clauses, so page
            // calls can pass it back with an empty mode ID and get the same rows.
            FilterWhere = ptWhere;
            return strRetKey;
        }

        /// <summary>
        /// 工程数据管理加载，该类全部工程数据管理的数据刷新统一处理如下：
        /// 1、根据条件返回表达式
        /// 2、table中显示的数据可通过查询BIZ_CDR_PRJDATA来获取
        /// 3、第一次文件管理界面加载的时候，初始化显示该模式下的第一页的N条数据
        /// UseModeID:当前工程管理界面模式值
        /// Where：数据显示界面中需要定义的条件值
        /// </summary>
        public virtual void FirstPage(string UseModeID, string where)
        {
            // The mode and condition are stored and the page is reset to 1 before the SQL is
            // built, because GetDataSelectSQL uses CurrentPageIndex for the skip count.
            this.UseModeID = UseModeID;//重新赋值
            this.where = @where; //重新赋值 
            this.CurrentPageIndex = 1;//转到第一页
            string filterWhere = "";
            string strsql = GetDataSelectSQL(UseModeID, NumPertime, CurrentPageIndex, @where, out filterWhere);
            this.allWhere = filterWhere; //翻页沿用此条件，下面清除的查询标志已含在其中
            this.OpenAllData(strsql);

            // The count uses the same saved filter, so AllPageCount matches the rows the page
            // queries walk through.
            string strall = "select count(id) from biz_cdr_prjdata where " + filterWhere;
            object objall = DACClient.ExcuteScalar(strall);

            // A null count leaves AllPageCount and the page label as they were after the previous
            // load.
            if (objall != null)
            {
                // SQLite gives count() as a long, which does not unbox as int.
                int countRecord = Convert.ToInt32(objall);
                int totalPage = 0;//总页数
                // The page count is the ceiling of rows divided by NumPertime, which must be
                // nonzero. For example, 45 rows at 20 per page give 2 whole pages plus a remainder
                // of 5, so 3 pages; 40 rows give exactly 2.
                totalPage = countRecord / this.NumPertime;
                int lastPage = countRecord % this.NumPertime;
                if (lastPage != 0)
                {
                    totalPage++;
                }
                this.AllPageCount = totalPage;
                this.SetPageNum(totalPage, CurrentPageIndex);
            }
            this.SetGotopageItem();//在组合框中选中当前页

            // The flags are cleared only after the filter has been built and saved, so they act on
            // this load and, through allWhere, on the pages after it.
            bln_SelectData = false;  //只要是普通的点击工程数据管理界面，那么就表示资料查询就是失效
            blnLaboratory = false; //是否为工地试验室综合查询
            blnInstrument = false; //是否为仪器设备查询
            blnMix = false; //是否为配合比查询
            blnMixingStation = false; //是否为拌合站查询
            blnSelectWeekReport = false; //是否为周报查询
            blnSelectMonthReport = false; //是否为月报查询
            bln_SelectPersonnel = false; //是否为工地试验室人员查询
        }

        /// <summary>
        /// 在组合框中选中当前页
        /// </summary>
        private void SetGotopageItem()
        {
            // Combo items are the page numbers 1..N in order, so page p sits at index p-1.
            // Selection is skipped when the list is shorter than the current page, as with zero
            // pages.
            int a = CurrentPageIndex - 1;
            if (a >= 0 && Tool_GotoPage.Items.Count >= this.CurrentPageIndex)
            {
                Tool_GotoPage.SelectedIndex = a;
            }
        }

        /// <summary>
        /// 专项检验试验中的数据刷新，只mode和where的形式有些不一样
        /// </summary>
        public virtual void FirstPageSpecialties(string UseModeID, string where,string strOutdata )
        {
            this.FirstPage(UseModeID, where);
        }

        /// <summary>
        /// 设置总页数以及当前页数的显示
        /// 添加组合框中的选择
        /// </summary>
        protected virtual void SetPageNum(int totalPage, int currentNum)
        {
            // num2 starts from the CurrentPageIndex field, not from currentNum. With zero pages it
            // is forced to the total, so the label reads "0/0".
            int num1 = totalPage;
            int num2 = this.CurrentPageIndex;
            if (num1 <= 0)
            {
                num2 = num1;
            }
            this.Tool_Label.Text = num2 + "/" + num1;//设置当前页数

            // The combo is refilled only when its item count differs from the page total, so
            // paging within the same result keeps the list.
            if (Tool_GotoPage.Items.Count != num1)
            {
                Tool_GotoPage.Items.Clear();
                for (int i = 1; i <= num1; i++)
                {
                    Tool_GotoPage.Items.Add(i.ToString());
                }
            }
            // Jumping is offered only when there are at least two pages.
            if (num1 > 1)
            {
                Tool_GotoPage.Enabled = true;
                this.Goto.Enabled = true;
            }
            else
            {
                Tool_GotoPage.Enabled = false;
                this.Goto.Enabled = false;
            }
            // Button states follow currentNum. On page 1, First and Previous are off, and Next and
            // Last are on only when a second page exists. On the last page, Next and Last are off,
            // and First and Previous come on when there is more than one page. In between, all
            // four are on.
            if (currentNum <= 1)
            {
                this.Tool_First.Enabled = false;
                this.Tool_Preview.Enabled = false;
                this.Tool_Last.Enabled = num1 > 1;
                this.Tool_Next.Enabled = num1 > 1;
            }
            else if (currentNum >= num1)
            {
                this.Tool_Last.Enabled = false;
                this.Tool_Next.Enabled = false;
                if (num1 > 1)
                {
                    this.Tool_First.Enabled = true;
                    this.Tool_Preview.Enabled = true;
                }               
            }
            else
            {
                this.Tool_First.Enabled = true;
                this.Tool_Preview.Enabled = true;
                this.Tool_Last.Enabled = true;
                this.Tool_Next.Enabled = true;
            }
        }

        /// <summary>
        /// 加载下一页数据
        /// </summary>
        protected virtual void NextPage()
        {
            // The index advances only when the Next button is enabled and a later page exists;
            // otherwise the current page is reloaded unchanged.
            if (Tool_Next.Enabled == true)
            {
                if (this.CurrentPageIndex < this.AllPageCount)
                {
                    this.CurrentPageIndex = this.CurrentPageIndex + 1;
                }
            }
            string filterWhere = "";
            // An empty mode ID with allWhere as the condition reuses the saved filter as is, since
            // the mode clause and flag clauses are already part of it.
            string strsql = GetDataSelectSQL("", this.NumPertime, this.CurrentPageIndex, this.allWhere, out filterWhere);
            this.OpenAllData(strsql);
            this.SetPageNum(this.AllPageCount, this.CurrentPageIndex);
            this.SetGotopageItem();
        }
       
     
        /// <summary>
        /// 加载上一页数据
        /// </summary>
        protected virtual void PreviewPage()
        {
            // Mirrors NextPage: it steps back only while above page 1, and otherwise reloads the
            // current page.
            if (Tool_Preview.Enabled == true)
            {
                if (this.CurrentPageIndex > 1)
                {
                    this.CurrentPageIndex = this.CurrentPageIndex - 1;
                }
            }
            string filterWhere = "";
            string strsql = GetDataSelectSQL("", this.NumPertime, this.CurrentPageIndex, this.allWhere, out filterWhere);
            this.OpenAllData(strsql);
            this.SetPageNum(this.AllPageCount, this.CurrentPageIndex);
            this.SetGotopageItem();
        }

        /// <summary>
        /// 加载第一页数据
        /// </summary>
        protected virtual void FirstPage()
        {
            // Unlike FirstPage(string, string), this keeps allWhere and AllPageCount and does no
            // recount.
            this.CurrentPageIndex = 1;
            string filterWhere = "";
            string strsql = GetDataSelectSQL("", this.NumPertime, this.CurrentPageIndex, this.allWhere, out filterWhere);
            this.OpenAllData(strsql);
            this.SetPageNum(this.AllPageCount, this.CurrentPageIndex);

            this.SetGotopageItem();
        }

        //跳转到指定页
        private void Gotopage(int PageNum)
        {
            // The target page is read from the combo text, not the PageNum argument. Empty or
            // non-numeric text, or a number outside 1..AllPageCount, returns without loading.
            if (string.IsNullOrEmpty(Tool_GotoPage.Text))
            {
                return;
            }
            else
            {
                int TP;
                bool chck = int.TryParse(this.Tool_GotoPage.Text, out TP);
                if (!chck)
                {
                    return;
                }
            }
          
            int NP = Convert.ToInt32(this.Tool_GotoPage.Text);
            if (NP < 1)
            {
                return;
            }
            if (NP > AllPageCount)
            {
                return;
            }
            this.CurrentPageIndex = NP;
            string filterWhere = "";
            string strsql = GetDataSelectSQL("", this.NumPertime, this.CurrentPageIndex, this.allWhere, out filterWhere);
            this.OpenAllData(strsql);
            this.SetPageNum(this.AllPageCount, this.CurrentPageIndex);

            this.SetGotopageItem();
        }

      


        /// <summary>
        /// 加载最后一页数据
        /// </summary>
        protected virtual void LastPage()
        {
            // It jumps to the stored page total without recounting, so the last page number is the
            // one from the latest FirstPage(string, string).
            this.CurrentPageIndex = this.AllPageCount;
            string filterWhere = "";
            string strsql = GetDataSelectSQL("", this.NumPertime, this.CurrentPageIndex, this.allWhere, out filterWhere);
            this.OpenAllData(strsql);
            this.SetPageNum(this.AllPageCount, this.CurrentPageIndex);
            this.SetGotopageItem();
        }

        #endregion

        /// <summary>
        /// 资料查询
        /// </summary>
        public virtual void SelectData()
        {
            // The dialog's ReturnValue is used as a ready SQL condition.
            FormSelect fom = new FormSelect();
            fom.Text = "资料查询";
            if (fom.ShowDialog() == DialogResult.OK)
            {
                string tempwhere = fom.ReturnValue;
                // An empty condition becomes "1 <>1", which matches no row, so confirming an empty
                // query shows an empty list instead of all data.
                if (tempwhere == "")
                {
                    tempwhere += "1 <>1";
                }
                // The flag is set before FirstPage so GetDataSelectSQL adds the mode exclusions;
                // FirstPage clears it afterwards.
                bln_SelectData = true; //确定为资料查询
                this.FirstPage("", tempwhere);
            }
        }

        /// <summary>
        /// 工地试验室人员查询
        /// </summary>
        public virtual void SelectPersonnel()
        {
            FormSelectPersonnel frm = new FormSelectPersonnel();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                string tempwhere = frm.ReturnValue.Trim();
                string outtestdata = frm.strOutviewdata.Trim();
                // With no condition, the result depends on strOutviewdata: none gives "1 <> 1" and
                // no rows, while any value gives "1 = 1", so the personnel mode filter alone
                // decides.
                if (tempwhere == string.Empty)
                {
                    if (outtestdata == string.Empty)
                    {
                        tempwhere += "1 <> 1";
                    }
                    else
                    {
                        tempwhere += "1 = 1";
                    }
                }
                bln_SelectPersonnel = true;
                this.FirstPageSpecialties("", tempwhere,outtestdata);
            }
        }

        /// <summary>
        /// 工地试验室综合信息查询
        /// </summary>
        public virtual void LaboratoryInstrument()
        {
            FormLaboratoryInstrument fm = new FormLaboratoryInstrument();
            // The flags are set before this call and here only pick the dialog title; if several
            // are set, the last matching check wins.
            if (blnLaboratory)
                fm.Text = "试验室综合查询";
            if (blnInstrument)
                fm.Text = "仪器设备查询";
            if (blnMix)
                fm.Text = "配合比查询";
            if (blnMixingStation)
                fm.Text = "拌合站查询";
            if (blnSelectWeekReport)
                fm.Text = "周报查询";
            if (blnSelectMonthReport)
                fm.Text = "月报查询";
            if (fm.ShowDialog() == DialogResult.OK)
            {
                string where = fm.ReturnValue;
                // An empty condition becomes "1 <>1", so no rows are shown. The flags stay set so
                // FirstPage adds its mode clause and then clears them.
                if (where == "")
                {
                    where += "1 <>1";
                }
                this.FirstPage("", where);
            }
            else
            {
                //取消查询时清除调用前立起的查询标志，否则其后的列表仍按它筛选
                blnLaboratory = blnInstrument = blnMix = blnMixingStation = blnSelectWeekReport = blnSelectMonthReport = false;
            }
        }

        /// <summary>
        /// This custom-draw handler replaces stored values with display text for columns marked as
        /// referenced; any failure leaves the grid's default text.
        /// </summary>
        public void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                // Null or DBNull cells are shown blank and need no lookup.
                if (e.CellValue == null || e.CellValue == DBNull.Value)
                {
                    e.DisplayText = "";
                    return;
                }

                string FieldName = e.Column.FieldName;
                // The grid source must be a DataTable whose columns carry a TYPEFLAG extended
                // property; a missing one throws, and the outer catch swallows the exception.
                DataTable subBillTable = (DataTable)gridControl1.DataSource;
                DataColumn col = subBillTable.Columns[FieldName];
                string TypeFlag = col.ExtendedProperties["TYPEFLAG"].ToString();

                // Only columns flagged @TRUECOL are translated; all others keep their default
                // text.
                if (TypeFlag != "@TRUECOL")
                {
                    return;
                }

                string Exp = col.ExtendedProperties["EXP"].ToString();
                // EXP is split on "." into table name and column code, so "T.C" gives table T and
                // column C.
                string[] strs = Cyroto.Common.Split.Spliter.SplitString(Exp, ".");
                string tableName = strs[0];
                string colCode = strs[1];

                // Cache keys join table, column and value: table T, column C and value 5 give
                // "T_C_5" for the text and "T_C_REF" for the column's reference type.
                string cacheKey = tableName + "_" + colCode + "_" + e.CellValue.ToString();
                string refTypeCode = tableName + "_" + colCode + "_REF";

                try
                {
                    string dispType = Cyroto.Client.BizCommon.GetColDispType(tableName, colCode);
                    // Picture and bool columns keep their own drawing; big binary columns show a
                    // fixed label instead of their content.
                    if (dispType == "PICTURE" || dispType == "BOOL")
                    {
                        return;
                    }
                    else if (dispType == "BIGBINARY")
                    {
                        if (e.CellValue == null || e.CellValue == DBNull.Value)
                        {
                            e.DisplayText = "";
                        }
                        else
                        {
                            e.DisplayText = "二进制文件";
                        }
                        return;
                    }

                    // The reference type is looked up once per table and column and kept in the
                    // shared CustomCache for later cells.
                    if (!ContextCache.Cache.CustomCache.ContainsKey(refTypeCode))
                    {
                        Cyroto.Client.BizCommon.RefType rft = Cyroto.Client.BizCommon.GetRefType(tableName, colCode);
                        ContextCache.Cache.CustomCache.Add(refTypeCode, rft);
                    }

                    Cyroto.Client.BizCommon.RefType refType = (Cyroto.Client.BizCommon.RefType)ContextCache.Cache.CustomCache[refTypeCode];

                    // Local references keep the cell's default text.
                    if (refType == Cyroto.Client.BizCommon.RefType.RefLocal)
                    {
                        return;
                    }

                    // Resolved text is cached per value, so each distinct value calls
                    // GetTextFromValue at most once while its cache entry exists.
                    if (!ContextCache.Cache.CustomCache.ContainsKey(cacheKey))
                    {
                        string strRealValue = Cyroto.Client.BizCommon.GetTextFromValue(tableName, colCode, e.CellValue);
                        ContextCache.Cache.CustomCache.Add(cacheKey, strRealValue);
                        e.DisplayText = strRealValue;
                    }
                    else
                    {
                        e.DisplayText = ContextCache.Cache.CustomCache[cacheKey].ToString();
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        //新增一个工程数据
        public virtual void New()
        {
            System.Windows.Forms.TreeNode tn = this.MainListTree.SelectedNode;
            // Any exception during creation is caught and dropped without a message.
            try
            {
                if (tn == null)
                {
                    return;
                }

                Selection sn = tn.Tag as Selection;

                // A new record needs a tree node tagged with a Selection whose TypeFlag is
                // @TEMPLET; any other node gives a warning and nothing is created.
                if (sn == null || sn.TypeFlag != "@TEMPLET")
                {
                    MessageBoxs.ShowWarningMessage("请选择对应的单位工程划分下的实例。");
                    return;
                }
                String SelNodeID = sn.ID;
                String NodeFlowReTree = tn.Text;

                // Codes of the surrounding nodes tagged @PRJ, @DEP, @PCT and @PRJSORT are
                // collected from the tree and passed to the sheet or report loader.
                string strPunNode = Cyroto.Client.BizCommon.GetNodeCode(tn, "@PRJ");
                string strDepNode = Cyroto.Client.BizCommon.GetNodeCode(tn, "@DEP");
                string strPntNode = Cyroto.Client.BizCommon.GetNodeCode(tn, "@PCT");
                string strParSortNode = Cyroto.Client.BizCommon.GetNodeCode(tn, "@PRJSORT");

                // The new data record's ID is generated here and handed to the loader.
                string strdataID = Guid.NewGuid().ToString();

                //得到模式编码
                string strsql = " select  PRJMODE from  BIZ_CDR_PRJMODEUSE where  ID = '" + (SelNodeID ?? "").Replace("'", "''") + "'";

                // The selection's mode is read from BIZ_CDR_PRJMODEUSE. A missing or empty value
                // stops creation; otherwise it overwrites the UseModeID field.
                object objMODE = DACClient.ExcuteScalar(strsql);
                if (objMODE == null || objMODE.ToString() == "")
                {
                    this.ShowWarningMessage("相关数据已经意外删除,不能新建数据!");
                    return;
                }
                else
                {
                    UseModeID = objMODE.ToString();
                }

                //获得数据模式类型： 如果是填写报表分为1，否则都是表格类型分为0
                string strSqlAttr = " select VIEWDLL, VIEWCLASS,VIEWTYPE from BIZ_CDR_PRJMODE where ID = '" + UseModeID.Replace("'", "''") + "'";

                string BODllName = "CYROTO.BO.BoBase.dll";
                string BOMName = "GetDataTable";
                // The mode's view settings come back as a DataTable from the data service, and
                // only VIEWTYPE is used below.
                DataTable dataAttr = (DataTable)Agent.CallService(BODllName, BOMName, new object[] { strSqlAttr });

                //模式与DLL绑定，如果没有完成绑定则出错
                if (dataAttr.Rows.Count == 0)
                {
                    MessageBoxs.ShowWarningMessage("相关数据已经意外删除，无法打开表格！");
                    return;
                }

                // VIEWTYPE "1" takes the statistical report path; any other value, including
                // empty, takes the sheet path.
                string strTableType = dataAttr.Rows[0]["VIEWTYPE"].ToString();

                if (strTableType != "1") //操作非统计报表进入if语句
                {
                    // A level of -1 means the user's role has no signature level, and then the
                    // sheet is not opened.
                    int level = Cyroto.Client.BizCommon.GetUserSignLevel(ClientLoginInfo.UserName);
                    if (level == -1)
                    {
                        MessageBoxs.ShowWarningMessage("该用户所属角色还没有设置签名级别，请设置当前用户所属角色的签名级别。");
                        return;
                    }

                    // The selected node is stored under ZLGLMAINTREENODE in the shared cache,
                    // added the first time and overwritten after that.
                    if (!ContextCache.Cache.CustomCache.ContainsKey("ZLGLMAINTREENODE"))
                    {
                        ContextCache.Cache.CustomCache.Add("ZLGLMAINTREENODE", tn);
                    }
                    else
                    {
                        ContextCache.Cache.CustomCache["ZLGLMAINTREENODE"] = tn;
                    }

                    //使用模式类型来加载CELL数据
                    CellLoaderUtility.NewSheetData(SelNodeID, UseModeID, strdataID, strPunNode, strDepNode, strPntNode, strParSortNode,NodeFlowReTree);
                }
                else //操作统计报表进入else语句
                {                   
                    //新建报表
                    FormSelect fom = new FormSelect();
                    fom.Text = "统计报表";
                    fom.txb_Name.Enabled = false;
                    fom.blnFlge = true; //当前窗口为统计报表窗口
                    if (fom.ShowDialog() == DialogResult.OK)
                    {
                        if (!ContextCache.Cache.CustomCache.ContainsKey("ZLGLMAINTREENODE"))
                        {
                            ContextCache.Cache.CustomCache.Add("ZLGLMAINTREENODE", tn);
                        }
                        else
                        {
                            ContextCache.Cache.CustomCache["ZLGLMAINTREENODE"] = tn;
                        }
                        string time = fom.ReturnValue;
                        string NoTimeWhere = fom.NoTimeWhere;
                        // Only the text before the first space of the start and end values is
                        // kept, so "x y" gives "x".
                        string kz = fom.strBing.Split(' ')[0].ToString();
                        string kw = fom.strEnding.Split(' ')[0].ToString();
                        string TheEndTime = fom.TheEndTime;
                        List<string> listStr = new List<string>();

                        CellLoaderUtility.NewRunReport(SelNodeID, UseModeID, strdataID, strPunNode, strDepNode,
                           strPntNode, strParSortNode, NodeFlowReTree, time, NoTimeWhere, kz, kw, TheEndTime, listStr,FlagStatistic);
                    }
                    // FlagStatistic is cleared whether or not the dialog was confirmed.
                    FlagStatistic = string.Empty;
                }
            }
            catch (System.Exception ep)
            {
            }
            return;
        }

        /// <summary>
        /// 新建前事件，在这个类中主要控制几个统计报表的挂起处理
        /// </summary>
        /// <param name="ModelID">模式ID</param>
        public virtual void DataEditor_BeforeNewData(string ModelID, ValueItemArgs e)
        {
            // This public entry forwards to the overridable handler.
            dataEditor_BeforeNewData(ModelID, e);
        }
        protected virtual void dataEditor_BeforeNewData(string ModelID, ValueItemArgs e)
        {
            // The event is marked handled for every mode ID, including IDs not matched below, for
            // which nothing else happens.
            e.Handled = true;
            if (ModelID == "64b3b18b-b7c9-489e-b376-8fc0dfc444de") //周报
            {
                dataEditor_NewWeekReport(ModelID, e);
            }
            else if (ModelID == "6c569398-1ae4-4b95-a534-c9a8e5f41144")
            {
                // Each of these fixed mode IDs is sent to its own report builder.
                dataEditor_NewCompareReport(ModelID, e);
            }
            else if (ModelID == "72d8b1c3-950b-43bf-9a69-02e44d84e21e")
            {
                ComputeOtherRPT(ModelID, e);
            }
        }

        //删除工程数据时做其他关联处理
        public void Delete()
        {
            // Confirmation is asked before the selection is checked, so the question appears even
            // when no row is selected.
            if (MessageBoxs.ShowAskMessage("您确定要删除选定行吗？") != DialogResult.Yes)
            {
                return;
            }

            if (gridView1.GetSelectedRows() == null || gridView1.GetSelectedRows().Length == 0)
            {
                return;
            }
            try
            {
                int[] ks = gridView1.GetSelectedRows();
                for (int i = 0; i < ks.Length; i++)
                {
                    // GetSelectedRows returns row handles, and each one is mapped to its DataRow
                    // to read the ID.
                    DataRow dr = gridView1.GetDataRow(ks[i]);
                    string ID = dr["ID"].ToString();
                    // Quotes in the ID are doubled for the SQL literals, while the raw ID is
                    // passed to the service call.
                    string safeID = ID.Replace("'", "''");
                    // The data row and its sheet cells, signatures and outview data are removed
                    // together in one ExcuteCommands call per selected row.
                    string[] sql = {
                        "delete from BIZ_CDR_PRJDATA where ID='"+safeID+"'",
                        "delete from BIZ_SYS_SHEETCELL where OFDATA='"+safeID+"'",
                        "delete from BIZ_CDR_DATASIGN where OFDATA='"+safeID+"'",
                        "delete from BIZ_CDR_OUTVIEWDATA where DATAID='"+safeID+"'"
                    };
                    int[] res = DACClient.ExcuteCommands(sql);

                    //对图形数据进行单独处理
                    string BODllName = "Cyroto.BO.LoginBO.dll";
                    string BOMName = "SetDataZero";
                    // The CONTENT field of the row is handled separately by the SetDataZero
                    // service, with the "txt" argument.
                    Agent.CallService(BODllName, BOMName, new object[] { "BIZ_CDR_PRJDATA", "CONTENT", ID, "txt" });
                }

                //按行号从大到小删除界面中的行
                ks = IntArray(ks);
                for (int i = 0; i < ks.Length; i++)
                {
                    gridView1.DeleteRow(ks[i]);
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        private int[] IntArray(int[] ks)
        {
            // Swaps larger values toward the front in place and returns the same array: [1,3,2]
            // becomes [3,1,2] at i=1, then [3,2,1] at i=2.
            for (int i = 1; i < ks.Length; i++)         //****核心算法:外层循环控制次数
            {
                for (int j = 0; j < ks.Length - 1; j++)    //                                  ***内层循环控制  
                {
                    if (ks[i] > ks[j])
                    {
                        w = ks[j];  //临时变量
                        ks[j] = ks[i];
                        ks[i] = w;
                    }
                }
            }
            return ks;
        }
        #endregion

        #region 工具条中的一些定义

        #region 工具条处理
        /// <summary>
        /// 工具栏的设置
        /// </summary>
        protected override void LoadTool()
        {
            #region 首页

            // Items are added in the order First, Previous, Next, Last, jump caption, page combo,
            // jump button, page label and separator, which is their order on the toolbar.
            Tool_First = new System.Windows.Forms.ToolStripButton();
            Tool_First.Tag = "@FIRSTPAGE";
            Tool_First.Text = "第一页";
            Tool_First.ToolTipText = "读取第一页数据";
            Tool_First.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            Tool_First.Image = IcoResource.First;
            Tool_First.ImageTransparentColor = Color.White;
            this.ToolStrip_Main.Items.Add(Tool_First);

            #endregion

            #region 上一页

            Tool_Preview = new System.Windows.Forms.ToolStripButton();
            Tool_Preview.Tag = "@PREVIEWPAGE";
            Tool_Preview.Text = "上一页";
            Tool_Preview.ToolTipText = "读取上一页数据";
            Tool_Preview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            Tool_Preview.Image = IcoResource.Undo;
            Tool_Preview.ImageTransparentColor = Color.White;
            this.ToolStrip_Main.Items.Add(Tool_Preview);

            #endregion

            #region 下一页

            // Tool_Next is configured here but not created, unlike First, Previous and Last, so it
            // must already exist.
            Tool_Next.Tag = "@NEXTPAGE";
            Tool_Next.Text = "下一页";
            Tool_Next.ToolTipText = "读取下一页数据";
            Tool_Next.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            Tool_Next.Image = IcoResource.Redo;
            Tool_Next.ImageTransparentColor = Color.White;
            this.ToolStrip_Main.Items.Add(Tool_Next);

            #endregion

            #region 最后一页

            Tool_Last = new System.Windows.Forms.ToolStripButton();
            Tool_Last.Tag = "@LASTPAGE";
            Tool_Last.Text = "最末页";
            Tool_Last.ToolTipText = "读取最末页数据";

            Tool_Last.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            Tool_Last.Image = IcoResource.Last;
            Tool_Last.ImageTransparentColor = Color.White;
            this.ToolStrip_Main.Items.Add(Tool_Last);
            #endregion


            #region 跳转

            // The jump caption is disabled and serves only as a label.
            Tool_GotopageInfo.AutoSize = true;
            Tool_GotopageInfo.Text = "跳转页数";
            Tool_GotopageInfo.ToolTipText = "指定跳转页数";
            Tool_GotopageInfo.Enabled = false;
            ToolStrip_Main.Items.Add(this.Tool_GotopageInfo);

            #endregion

            #region 页码数量组合框

            this.Tool_GotoPage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.Tool_GotoPage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.Tool_GotoPage.DropDownHeight = 46;
            // DropDown style lets the user type a page number as well as pick one.
            this.Tool_GotoPage.DropDownStyle = ComboBoxStyle.DropDown;
            this.Tool_GotoPage.DropDownWidth = 10;
            this.Tool_GotoPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Tool_GotoPage.IntegralHeight = true;
            this.Tool_GotoPage.MaxDropDownItems = 100;
            this.Tool_GotoPage.Name = "Tool_GotoPage";
            this.Tool_GotoPage.SelectedIndex = -1;
            this.Tool_GotoPage.SelectedItem = null;
            this.Tool_GotoPage.SelectedText = "";
            this.Tool_GotoPage.SelectionLength = 0;
            this.Tool_GotoPage.SelectionStart = 0;
            this.Tool_GotoPage.Size = new System.Drawing.Size(50, 22);
           
            // Sorting stays off because the items are number strings. Sorted as text, "10" would
            // come before "2", and index p-1 in SetGotopageItem would no longer be page p.
            this.Tool_GotoPage.Sorted = false;

            ToolStrip_Main.Items.Add(this.Tool_GotoPage);

            #endregion

            #region 实现跳转的按钮 
            
            // The jump button runs b_Click, which reads the combo text.
            this.Goto.Click += new EventHandler(b_Click);
            Goto.ToolTipText = "跳转到";
            this.Goto.Image = IcoResource.Redo;
            ToolStrip_Main.Items.Add(Goto);

            #endregion
               
            // All navigation starts disabled; SetPageNum enables it after the first load.
            Tool_Preview.Enabled = false;
            Tool_Next.Enabled = false;
            Tool_First.Enabled = false;
            Tool_Last.Enabled = false;
            Tool_GotoPage.Enabled = false;
            Tool_Label.AutoSize = true;
            ToolStrip_Main.Items.Add(Tool_Label);
            ToolStrip_Main.Items.Add(new ToolStripSeparator());

        }

        #endregion
        private void b_Click(object sender, EventArgs e)
        {

            int TP;
            // Non-numeric input gets a warning. The upper bound is the item count, which
            // SetPageNum keeps equal to the page total.
            bool chck = int.TryParse(this.Tool_GotoPage.Text, out TP);
            if (!chck)
            {
                MessageBoxs.ShowWarningMessage("请输入数字");
                return;
            }
            else
            {
                if (TP > this.Tool_GotoPage.Items.Count)
                {
                    MessageBoxs.ShowWarningMessage("您输入的数字不得超过:" + this.Tool_GotoPage.Items.Count);
                    return;             
                }
                else
                {
                    try
                    {
                        int page = TP;
                        // Gotopage rechecks the range, including the lower bound of 1. Any
                        // exception from loading the page is dropped here.
                        this.Gotopage(page);//跳转到相应的页数
                    }
                    catch
                    {

                    }
                }
            }

        }


        #region" 动态add编辑框自动弹出效果 "
        private void Tool_GotoPage_DropDownClosed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 页数编辑框，文本改变就触发
        /// </summary>
        private void Tool_GotoPage_TextChanged(object sender, EventArgs e)
        {
        }
      
        #endregion

        #endregion
    } 
}

/*
 * Drives the progress-tracking screen. Selecting a tree node records the project and contract
 * section codes and, for a leaf work item, its code, then passes the node to OpenPlanData.
 * Switching tabs sets which toolbar commands are enabled. For the plan detail, progress input and
 * review tabs it also loads the grid for the plan focused on the plan tab, unless that grid
 * already holds it. Edits mark the current tab in the shared Dirty map and flag the edited grid
 * row. ListPRGSet builds the weekly report table from several service queries, while LoadSubTree
 * and GetConstructList shape the work-item hierarchy by code prefix.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Client.Controls.Tab;
using Cyroto.Services;
using Cyroto.Common.Split;
using C1.Win.C1FlexGrid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;
namespace Cyroto.Projects.Clients
{
    public partial class PRGManage : ControlStandard
    {
        #region 树处理相关函数
        /// <summary>
        /// Recursively adds child nodes under MyNode. Children are rows whose CODE starts with the
        /// parent's code and whose length is exactly the one BizCommon.GetCodeLength gives for the
        /// next level (Offset + 1), so deeper descendants are not attached directly. Each child
        /// carries a Selection with its code, unit code, unit name and level, and is registered in
        /// TreeNodes by ID. Dictionary.Add throws if an ID appears twice.
        /// </summary>
        protected virtual void LoadSubTree(TreeNode MyNode, DataSet d, ref Dictionary<string,TreeNode> TreeNodes)
        {
            Selection Sel = MyNode.Tag as Selection;
            int Position = Sel.Offset;
            int Offset = Sel.Offset + 1;//长度
            string Code = Sel.Value;
            int codelength = BizCommon.GetCodeLength("BIZ_PRG_PARTLIST", "CODE", Offset);
            // Example: parent code "01" with a next-level length of 4 selects "0101" and "0102"
            // but not "010101", which is picked up when the recursion reaches "0101".
            DataRow[] MyRows = d.Tables[0].Select("LEN(CODE)=" + codelength + " AND CODE LIKE '" + Code + "%'");
            for (int i = 0; i < MyRows.Length; i++)
            {
                #region 设置子节点的数据
                string gc = MyRows[i]["DESCRIPTION"].ToString();
                string ncode = MyRows[i]["CODE"].ToString();
                string unitcode = MyRows[i]["NOCODE"].ToString();
                string unitname = MyRows[i]["UNITNAME"].ToString();
                string id = MyRows[i]["ID"].ToString();
                TreeNode tn = new TreeNode(gc);
                tn.Name = id; //ID
                Selection sSel = new Selection();
                sSel.ID = id;
                sSel.Text = gc;
                sSel.Description = gc;
                sSel.Value = ncode;
                sSel.Value1 = unitcode;
                sSel.Value2 = unitname;
                sSel.Offset = Offset;
                tn.Tag = sSel;
                #endregion
                MyNode.Nodes.Add(tn);
                // Registering before recursing means the whole subtree is in TreeNodes once the
                // outermost call returns.
                TreeNodes.Add(id, tn);
                LoadSubTree(tn, d, ref TreeNodes);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match by linear scan; an empty array always gives false.
        /// </summary>
        private bool HaveString(string[] ss, string str)
        {
            for (int i = 0; i < ss.Length; i++)
            {
                if (ss[i] == str)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the path of Node below its nearest upper node. It walks the FullPath segments
        /// from the last one backwards, prepending each, until a segment's text equals the text of
        /// any node in UpperNodes. Matching is by display text, so a lower node whose text equals
        /// an upper node's text also ends the walk.
        /// </summary>
        protected virtual string GetParentPath(TreeNode[] UpperNodes, TreeNode Node)
        {
            string[] UpperString = new string[UpperNodes.Length];
            for (int i = 0; i < UpperNodes.Length; i++)
            {
                UpperString[i] = UpperNodes[i].Text;
            }
            string[] segments=Spliter.SplitString(Node.FullPath, "\\");
            string path = "";
            // Example: if the split gives ["Project", "Section", "A", "B"] and an upper node is
            // titled "Section", path becomes "B\" and then "A\B\", and the walk stops at
            // "Section".
            for (int i = segments.Length - 1; i >= 0; i--)
            {
                if (HaveString(UpperString, segments[i]))
                {
                    break;
                }
                else
                {
                    path = segments[i] + "\\" + path;
                }
            }
            // Removes the trailing backslash left by the prepend step, so the example yields
            // "A\B". If no segment matches an upper node, the whole path is returned.
            path = path.TrimEnd("\\".ToCharArray());
            return path;
        }
        #endregion

        #region Excel处理函数
        //合并
        public virtual void Merge(FarPoint.Win.Spread.SheetView sheet, int Row, int Col, int RowCount, int ColCount)
        {
            //将单元格合并
            sheet.Models.Span.Add(Row, Col, RowCount, ColCount);
        }


        #endregion

        #region 数据处理函数
        private static string SqlValue(string value)
        {
            // Doubles single quotes so the value can sit inside a quoted SQL literal; null passes
            // through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取所有的建筑物
        /// </summary>
        /// <param name="prj">OFPRJ</param>
        /// <param name="pct">OFCONT</param>
        /// <returns></returns>
        protected virtual DataSet GetConstructList(string prj, string pct)
        {
            // Only parts with an empty or null NOCODE are fetched, ordered by CODE.
            string str = "select ID,CODE,DESCRIPTION FROM BIZ_PRG_PARTLIST where OFPRJ = '" + SqlValue(prj) + "' AND OFCONT = '" + SqlValue(pct) + "' AND  (NOCODE= '' OR NOCODE IS NULL)  ORDER BY CODE";
            object s = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", str);
            DataSet list = s as DataSet;
            // Walks backwards and removes every row whose code is a prefix of another row's code,
            // leaving only the deepest entries. Backward iteration keeps the indexes of unvisited
            // rows valid, and AcceptChanges after each Delete takes the row out of the table at
            // once. Example: "01", "0101" and "0102" leave "0101" and "0102", because "01" matches
            // three rows.
            for (int i = list.Tables[0].Rows.Count - 1; i >= 0; i--)
            {
                string code = list.Tables[0].Rows[i]["CODE"].ToString();
                DataRow[] dr = list.Tables[0].Select("CODE LIKE '" + code + "%'");
                if (dr.Length > 1)
                {
                    list.Tables[0].Rows[i].Delete();
                    list.AcceptChanges();
                }
            }
            list.AcceptChanges();
            return list;
        }

        /// <summary>
        /// 专门统计进工计划专用
        /// </summary>
        /// <param name="prj">工程</param>
        /// <param name="pct">合同标段</param>
        /// <param name="ExportDate">导出日期</param>
        /// <param name="lst">建筑物</param>
        /// <returns></returns>
        protected virtual DataSet ListPRGSet(string prj, string pct, DateTime ExportDate, string lst)
        {
            // Only the date part is kept, so a plan whose ENDTM is that day at midnight still
            // covers the export day.
            ExportDate = ExportDate.Date;

            string startstr = "";
            string endstr = "";
            string pid = "";


            string str;

            //计划头
            str = "select ID,STARTTM,ENDTM,OFCONT FROM BIZ_PRG_PLANMAIN where OFPRJ = '" + SqlValue(prj) + "' ORDER BY STARTTM";
            object s = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", str);
            DataSet planmain = s as DataSet;
            // Filters the plan headers in memory for a plan in the given section whose STARTTM to
            // ENDTM range contains the export date. The first match in query order, ordered by
            // STARTTM, is used. When no plan covers the date the method returns null, so callers
            // must handle a null DataSet.
            DataRow[] PlanRows = planmain.Tables[0].Select("STARTTM <='" + ExportDate + "' AND ENDTM >= '" + ExportDate + "' AND OFCONT = '" + pct + "'");
            if (PlanRows.Length == 0)
            {
                return null;
            }
            // A parse failure is swallowed and leaves the remaining strings empty. pid is assigned
            // last, so it stays empty whenever either date fails to parse.
            try
            {
                startstr = DateTime.Parse(PlanRows[0]["STARTTM"].ToString()).ToShortDateString();
                endstr = DateTime.Parse(PlanRows[0]["ENDTM"].ToString()).ToShortDateString();
                pid = PlanRows[0]["ID"].ToString();
            }
            catch { }
            string startdate = startstr;
            string enddate = endstr;

            //累计统计
            str = "select ID,CODE,DESCRIPTION,NOCODE,SANCTIONNUM  AS ORIGINALNUM,UNITNAME,PRICE FROM BIZ_PRG_PARTLIST where OFPRJ = '" + SqlValue(prj) + "' AND OFCONT = '" + SqlValue(pct) + "' AND CODE LIKE '" + SqlValue(lst) + "%' ORDER BY CODE";
            // The part list's SANCTIONNUM is read as ORIGINALNUM, the base for the completion
            // percentage; every part under the code prefix lst is included.
            s = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", str);
            DataSet partlist = s as DataSet;//建筑物

            //计划明细
            str = "select OFSUBCT,STRENGTHNUM,VERIFYNUM,APPROVENUM,SANCTIONNUM FROM BIZ_PRG_MPLAN where OFPRJ = '" + SqlValue(prj) + "' AND OFCT = '" + SqlValue(pct) + "' AND OFSUBCT LIKE '" + SqlValue(lst) + "%' AND OFPLAN = '" + SqlValue(pid) + "' ORDER BY OFSUBCT";
            // Planned quantities of the covering plan pid, one row per item code under lst.
            s = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", str);
            DataSet mplan = s as DataSet;

            //本周完成
            str = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + SqlValue(prj) + "' AND OFCT = '" + SqlValue(pct) + "' AND STARTTM >= '" + startdate + "' AND STARTTM <= '" + enddate + "' AND OFSUBCT LIKE '" + SqlValue(lst) + "%' AND OFPLAN  = '" + SqlValue(pid) + "' GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
            // This week's completion sums BIZ_PRG_PRG quantities per item whose STARTTM lies
            // between the plan's start and end dates and which belong to that plan.
            s = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", str);
            DataSet prgweek = s as DataSet;

            //统计累计
            str = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + SqlValue(prj) + "' AND OFCT = '" + SqlValue(pct) + "' AND OFSUBCT LIKE '" + SqlValue(lst) + "%' GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
            // Cumulative completion sums every recorded quantity per item, regardless of plan or
            // date.
            s = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", str);
            DataSet prg = s as DataSet;

            //下周计划
            DataRow[] prgplanRows = planmain.Tables[0].Select("STARTTM >'" + enddate + "' AND OFCONT = '" + pct + "'", "STARTTM");
            string nextid = "";
            if (prgplanRows.Length == 0)
            {
                // Without a later plan, a freshly generated GUID is used as the plan ID, so the
                // query below returns no rows in practice and NEXTWEEK stays empty.
                nextid = Guid.NewGuid().ToString();
            }
            else
            {
                nextid = prgplanRows[0]["ID"].ToString();
            }
            str = "select ID,OFSUBCT,SANCTIONNUM,NOCODE FROM BIZ_PRG_MPLAN where OFPRJ = '" + SqlValue(prj) + "' AND OFCT = '" + SqlValue(pct) + "' AND OFSUBCT LIKE '" + SqlValue(lst) + "%' AND OFPLAN = '" + SqlValue(nextid) + "'";
            s = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", str);
            DataSet prgnextplan = s as DataSet;


            // Report columns filled below; any cell that is never assigned stays DBNull.
            partlist.Tables[0].Columns.Add(new DataColumn("THWEEKPLN", typeof(decimal)));
            partlist.Tables[0].Columns.Add(new DataColumn("THWEEKFNSH", typeof(decimal)));
            partlist.Tables[0].Columns.Add(new DataColumn("TOTALNUM", typeof(decimal)));
            partlist.Tables[0].Columns.Add(new DataColumn("PERCENT", typeof(decimal)));
            partlist.Tables[0].Columns.Add(new DataColumn("NEXTWEEK", typeof(decimal)));
            ///////////去单位工程
            for (int i = partlist.Tables[0].Rows.Count - 1; i >= 0; i--)
            {
                string code = partlist.Tables[0].Rows[i]["CODE"].ToString();
                DataRow[] dr = partlist.Tables[0].Select("CODE LIKE '" + code + "%'");
                if (dr.Length > 1)
                {
                    dr[0].Delete();
                }
            }
            // Commits the deletions made in the loop above before the figures are filled.
            partlist.AcceptChanges();
            // Rows whose code is still a prefix of another row's code are parents and are skipped,
            // so only leaf items receive figures.
            for (int i = partlist.Tables[0].Rows.Count - 1; i >= 0; i--)
            {
                string code = partlist.Tables[0].Rows[i]["CODE"].ToString();
                string OriginalNum = partlist.Tables[0].Rows[i]["ORIGINALNUM"].ToString();
                //判断是不是有子节点的工程
                DataRow[] dr = partlist.Tables[0].Select("CODE LIKE '" + code + "%'");
                if (dr.Length > 1)
                {
                    continue;
                }
                //计划明细
                DataRow[] CurrRows = mplan.Tables[0].Select("OFSUBCT = '" + code + "'");
                // Matching is by exact OFSUBCT = CODE, and only the first matching row is used.
                if (CurrRows.Length > 0)
                    partlist.Tables[0].Rows[i]["THWEEKPLN"] = CurrRows[0]["SANCTIONNUM"];

                //本周完成
                CurrRows = prgweek.Tables[0].Select("OFSUBCT = '" + code + "'");
                if (CurrRows.Length > 0)
                    partlist.Tables[0].Rows[i]["THWEEKFNSH"] = CurrRows[0]["SANCTIONNUM"];

                //累计
                CurrRows = prg.Tables[0].Select("OFSUBCT = '" + code + "'");
                // prgnum starts as the integer 0, whose text "0" makes the percentage test below
                // fail when the item has no completion yet. Once a sum is found, prgnum holds it
                // as it comes; a null sum is DBNull, whose empty text also fails the test.
                object prgnum = 0;
                if (CurrRows.Length > 0)
                {
                    prgnum = CurrRows[0]["SANCTIONNUM"];
                    partlist.Tables[0].Rows[i]["TOTALNUM"] = prgnum;
                }
                // The text checks skip empty bases and a literal "0". The double check below
                // catches zero written another way, such as "0.00", before the decimal division
                // would throw DivideByZeroException.
                if (OriginalNum.Trim() != "0" && OriginalNum.Trim() != "" && prgnum.ToString() != "" && prgnum.ToString() != "0")//累计进度
                {
                    double originalnum = double.Parse(OriginalNum);
                    if (originalnum != 0)
                    {
                        // Example: TOTALNUM 45 and ORIGINALNUM 120 give 37.5, which formats with ".##"
                        // as "37.5". The format drops the leading zero, so 0.5 becomes ".5", and 0.004
                        // formats to an empty string that is replaced by "0".
                        decimal p = decimal.Parse(prgnum.ToString()) / decimal.Parse(OriginalNum) * 100;
                        string ps = p.ToString(".##");
                        if (ps == "")
                        {
                            ps = "0";
                        }
                        // The string is converted to the column's decimal type on assignment.
                        partlist.Tables[0].Rows[i]["PERCENT"] = ps;
                    }
                }

                //下周计划
                CurrRows = prgnextplan.Tables[0].Select("OFSUBCT = '" + code + "'");
                if (CurrRows.Length > 0)
                    partlist.Tables[0].Rows[i]["NEXTWEEK"] = CurrRows[0]["SANCTIONNUM"];
            }
            // Returns the part list with the five report columns added; parent rows keep DBNull
            // figures.
            partlist.AcceptChanges();
            return partlist;
        }
        #endregion

        #region 用户事件处理
        /// <summary>
        /// Sets both flags of each toolbar command for the selected tab, relabels the refresh
        /// command, and then loads data for the detail tabs.
        /// </summary>
        protected virtual void tab_TabStripItemSelectionChanged(TabStripItemChangedEventArgs e)
        {
            //修改按钮的状态
            if (e.Item == TabPage_PlanMain)
            {
                // Adding a plan needs a non-empty pct, which tree selection stores.
                if (pct != "")
                {
                    this.SetToolItemEnable("@ADDPLN", true, true);
                }
                else
                {
                    this.SetToolItemEnable("@ADDPLN", false, false);
                }
                // Deleting needs a focused row in the main plan grid; a negative handle means no
                // row has focus.
                if (this.Grid_MainPlan.Grid_View.FocusedRowHandle >= 0)
                {
                    this.SetToolItemEnable("@DEL", true, true);
                }
                else
                {
                    this.SetToolItemEnable("@DEL", false, false);
                }

                this.SetToolItemEnable("@SAVE", false, false);
                this.SetToolItemEnable("@SAVEALL", false, false);
                this.SetToolItemEnable("@REFRESH", false, false);
                this.SetToolItemEnable("@PRINTPREVIEW", false, false);
                this.SetToolItemEnable("@PRINT", false, false);
                this.SetToolItemEnable("@PRINTALL", false, false);
                this.SetToolItemEnable("@PRINTSET", false, false);
                this.SetToolItemEnable("@ALLGOOD",false,false);
            }
            else if (e.Item == TabPage_PlanSub)
            {
                this.SetToolItemEnable("@ADDPLN", false, false);
                this.SetToolItemEnable("@DEL", false, false);
                this.SetToolItemEnable("@SAVE", true, true);
                this.SetToolItemEnable("@SAVEALL", true, true);
                this.SetToolItemEnable("@REFRESH", true, true);
                this.SetToolItemEnable("@PRINTPREVIEW", false, false);
                this.SetToolItemEnable("@PRINT", false, false);
                this.SetToolItemEnable("@PRINTALL", false, false);
                this.SetToolItemEnable("@PRINTSET", false, false);
                this.SetToolItemEnable("@ALLGOOD", true, true);
            }
            else if (e.Item == TabPage_PRGInput)
            {
                this.SetToolItemEnable("@ADDPLN", false, false);
                this.SetToolItemEnable("@DEL", false, false);
                this.SetToolItemEnable("@SAVE", true, true);
                this.SetToolItemEnable("@SAVEALL", true, true);
                this.SetToolItemEnable("@REFRESH", true, true);
                this.SetToolItemEnable("@PRINTPREVIEW", false, false);
                this.SetToolItemEnable("@PRINT", false, false);
                this.SetToolItemEnable("@PRINTALL", false, false);
                this.SetToolItemEnable("@PRINTSET", false, false);
                this.SetToolItemEnable("@ALLGOOD", false, false);
            }
            else if (e.Item == TabPage_PRGCheck)
            {
                this.SetToolItemEnable("@ADDPLN", false, false);
                this.SetToolItemEnable("@DEL", false, false);
                this.SetToolItemEnable("@SAVE", true, true);
                this.SetToolItemEnable("@SAVEALL", true, true);
                this.SetToolItemEnable("@REFRESH", true, true);
                this.SetToolItemEnable("@PRINTPREVIEW", false, false);
                this.SetToolItemEnable("@PRINT", false, false);
                this.SetToolItemEnable("@PRINTALL", false, false);
                this.SetToolItemEnable("@PRINTSET", false, false);
                this.SetToolItemEnable("@ALLGOOD", true, true);
            }
            else if (e.Item == TabPage_PRGSub)
            {
                this.SetToolItemEnable("@ADDPLN", false, false);
                this.SetToolItemEnable("@DEL", false, false);
                this.SetToolItemEnable("@SAVE", false, false);
                this.SetToolItemEnable("@SAVEALL", false, false);
                this.SetToolItemEnable("@REFRESH", true, true);
                this.SetToolItemEnable("@PRINTPREVIEW", false, false);
                this.SetToolItemEnable("@PRINT", false, false);
                this.SetToolItemEnable("@PRINTALL", false, false);
                this.SetToolItemEnable("@PRINTSET", false, false);
                this.SetToolItemEnable("@ALLGOOD", false, false);
            }
            else if (e.Item == TabPage_Report ||e.Item==TabPage_Chart)
            {
                this.SetToolItemEnable("@ADDPLN", false, false);
                this.SetToolItemEnable("@DEL", false, false);
                this.SetToolItemEnable("@SAVE", false, false);
                this.SetToolItemEnable("@SAVEALL", false, false);
                this.SetToolItemEnable("@REFRESH", true, true);
                this.SetToolItemEnable("@PRINTPREVIEW", true, true);
                this.SetToolItemEnable("@PRINT", true, true);
                this.SetToolItemEnable("@PRINTALL", true, true);
                this.SetToolItemEnable("@PRINTSET", true, true);
                this.SetToolItemEnable("@ALLGOOD", false, false);
            }

            //刷新处理
            if (e.Item == TabPage_Report)
            {
                // On the report tab the refresh command reads "输出报表" in the toolbar, menu and
                // context menu, and every other tab restores "刷新", so the label never carries over
                // between tabs. Items that are not found are skipped.
                ToolStripItem item = base.GetToolItem(this.ToolStrip_Main, "@REFRESH");
                if (item != null)
                {
                    item.Text = "输出报表";
                }
                item = base.GetToolItem(this.MenuStrip_Main, "@REFRESH");
                if (item != null)
                {
                    item.Text = "输出报表";
                }
                item = base.GetToolItem(this.ContextMenuStrip_Main, "@REFRESH");
                if (item != null)
                {
                    item.Text = "输出报表";
                }
            }
            else
            {
                ToolStripItem item = base.GetToolItem(this.ToolStrip_Main, "@REFRESH");
                if (item != null)
                {
                    item.Text = "刷新";
                }
                item = base.GetToolItem(this.MenuStrip_Main, "@REFRESH");
                if (item != null)
                {
                    item.Text = "刷新";
                }
                item = base.GetToolItem(this.ContextMenuStrip_Main, "@REFRESH");
                if (item != null)
                {
                    item.Text = "刷新";
                }
            }
            //计划明细处理
            if (e.Item == TabPage_PlanSub)
            {
                // Plan details belong to the plan focused on the plan tab, so loading needs a
                // focused row with a non-empty ID.
                if (Grid_MainPlan.Grid_View.RowCount == 0)
                {
                    this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再设置计划明细");
                    return;
                }
                if (Grid_MainPlan.Grid_View.FocusedRowHandle < 0)
                {
                    this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再设置计划明细");
                    return;
                }
                DataRow dr = Grid_MainPlan.Grid_View.GetDataRow(Grid_MainPlan.Grid_View.FocusedRowHandle);
                string startdate = dr["STARTTM"].ToString();
                string id = dr["ID"].ToString();
                if (id == "")
                {
                    return;
                }
                // A grid whose Tag already equals the plan's ID is left as it is, so switching
                // tabs back and forth does not reload it. LoadSubPlan runs only for a different
                // plan or an untagged grid.
                if (Grid_SubPlan.Tag is string)
                {
                    if (Grid_SubPlan.Tag.ToString() == id)
                    {
                        return;
                    }
                }
                //打开时的预操作
                LoadSubPlan();
            }
            //进度录入处理
            else if (e.Item == TabPage_PRGInput)
            {
                // Same guards as the plan detail tab, checked against Grid_PRGInput's Tag.
                if (Grid_MainPlan.Grid_View.RowCount == 0)
                {
                    this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再录入进度");
                    return;
                }
                if (Grid_MainPlan.Grid_View.FocusedRowHandle < 0)
                {
                    this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再录入进度");
                    return;
                }
                DataRow dr = Grid_MainPlan.Grid_View.GetDataRow(Grid_MainPlan.Grid_View.FocusedRowHandle);
                string startdate = dr["STARTTM"].ToString();
                string id = dr["ID"].ToString();
                if (id == "")
                {
                    return;
                }
                if (Grid_PRGInput.Tag is string)
                {
                    if (Grid_PRGInput.Tag.ToString() == id)
                    {
                        return;
                    }
                }
                //打开时的预操作
                LoadProgressInput();
            }
            else if (e.Item == TabPage_PRGCheck)
            {
                // Same guards for the review tab, checked against Grid_CheckInput's Tag.
                if (Grid_MainPlan.Grid_View.RowCount == 0)
                {
                    this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再录入进度");
                    return;
                }
                if (Grid_MainPlan.Grid_View.FocusedRowHandle < 0)
                {
                    this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再录入进度");
                    return;
                }
                DataRow dr = Grid_MainPlan.Grid_View.GetDataRow(Grid_MainPlan.Grid_View.FocusedRowHandle);
                string startdate = dr["STARTTM"].ToString();
                string id = dr["ID"].ToString();
                if (id == "")
                {
                    return;
                }
                if (Grid_CheckInput.Tag is string)
                {
                    if (Grid_CheckInput.Tag.ToString() == id)
                    {
                        return;
                    }
                }
                //打开时的预操作
                LoadProgressCheck();
            }
            else if (e.Item == TabPage_PRGSub)
            {
                // The history tab needs a leaf work-item code in EndPlst, which tree and grid
                // selection set. Grid_PRGDetail is reloaded only when its Tag differs from that
                // code.
                if (string.IsNullOrEmpty(EndPlst))
                {
                    this.ShowWarningMessage("请在右边的树上或者“计划明细”中或者“进度录入”中或者“进度审查”中选择特定的明细指标，然后输出特定指标的历史明细。");
                    return;
                }
                if (Grid_PRGDetail.Tag is string)
                {
                    if (Grid_PRGDetail.Tag.ToString() == this.EndPlst)
                    {
                        return;
                    }
                }
                LoadProgress(EndPlst);
            }
        }


        /// <summary>
        /// Updates action states and checks the JDGL permission on every node except the first root
        /// node. It then stores the project and section codes used by later queries.
        /// </summary>
        protected virtual void TreeView_List_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.SetActionEnable(e.Node);
            
            if (e.Node != this.TreeView_List.Nodes[0])
            {
                if (!Cyroto.Auths.Runtime.AuthCommonRuntime.NodeHaveAuth("JDGL", e.Node))
                {
                    // Without permission the method returns before prj, pct and EndPlst are
                    // updated, so they keep the previous node's values.
                    this.SetNoAuth();
                    return;
                }
            }
            prj = BizCommon.GetNodeCode(e.Node, "@PRJ");
            pct = BizCommon.GetNodeCode(e.Node, "@PCT");

            #region 明细指标项
            if (e.Node.Tag is Selection)
            {
                Selection Sel = e.Node.Tag as Selection;
                // EndPlst holds a code only for a childless node flagged "@LST". Any other node
                // with a Selection tag clears it, while a node without one leaves it unchanged.
                if (Sel.TypeFlag == "@LST" && e.Node.Nodes.Count == 0)
                {
                    this.EndPlst = Sel.Value;
                }
                else
                {
                    this.EndPlst = "";
                }
            }
            #endregion

            OpenPlanData(e.Node);
        }


        protected virtual void PRGManage_Load(object sender, EventArgs e)
        {
            // Builds the tree when the control loads, so TreeName must be set before this point.
            LoadTree();
        }

        /// <summary>
        /// Selection handler shared by the plan detail, progress input and review grids. Column 1
        /// of the top selected row holds an item code, and EndPlst takes it only if it is in that
        /// grid's leaf-code set, so selecting a parent row never changes the history target.
        /// </summary>
        protected virtual void Grid_SubPlan_SelChange(object sender, EventArgs e)
        {
            
            C1FlexGrid _Grid = (sender as C1FlexGrid);
            if (_Grid == null)
            {
                return;
            }
            if (!_Grid.Selection.IsValid)
            {
                return;
            }
            object obj = _Grid.GetData(_Grid.Selection.r1, 1);
            if (obj != null)
            {
                if (_Grid == this.Grid_SubPlan)
                {
                    //是叶子节点
                    if (this.DetailCodes.Contains(obj.ToString()))
                    {
                        this.EndPlst = obj.ToString();
                    }
                }
                if (_Grid == this.Grid_PRGInput)
                {
                    //是叶子节点
                    if (this.InputDetailCodes.Contains(obj.ToString()))
                    {
                        this.EndPlst = obj.ToString();
                    }
                }
                if (_Grid == this.Grid_CheckInput)
                {
                    //是叶子节点
                    if (this.InputCheckDetailCodes.Contains(obj.ToString()))
                    {
                        this.EndPlst = obj.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 数据改变的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Grid_SubPlan_ChangeEdit(object sender, EventArgs e)
        {
            // Each editable tab has its own Dirty key, added on the first edit and set true
            // afterwards. The edited row's UserData is set to true so the changed rows can be told
            // apart.
            if (tab.SelectedItem == TabPage_PlanSub)
            {
                if (!Dirty.ContainsKey("PLANSUB"))
                {
                    Dirty.Add("PLANSUB", true);
                }
                else
                {
                    Dirty["PLANSUB"] = true;
                }
                Grid_SubPlan.Rows[Grid_SubPlan.Selection.r1].UserData = true;
            }
            else if (tab.SelectedItem == TabPage_PRGInput)
            {
                if (!Dirty.ContainsKey("PRGINPUT"))
                {
                    Dirty.Add("PRGINPUT", true);
                }
                else
                {
                    Dirty["PRGINPUT"] = true;
                }
                Grid_PRGInput.Rows[Grid_PRGInput.Selection.r1].UserData = true;
            }
            else if (tab.SelectedItem == TabPage_PRGCheck)
            {
                if (!Dirty.ContainsKey("PRGINPUTCHECK"))
                {
                    Dirty.Add("PRGINPUTCHECK", true);
                }
                else
                {
                    Dirty["PRGINPUTCHECK"] = true;
                }
                Grid_CheckInput.Rows[Grid_CheckInput.Selection.r1].UserData = true;
            }
        }

        /// <summary>
        /// 主计划双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Grid_Control_DoubleClick(object sender, EventArgs e)
        {
            // Converts the screen mouse position to grid coordinates to test whether the
            // double-click landed on a row; clicks on headers or empty space open nothing.
            GridHitInfo ghi = Grid_MainPlan.Grid_View.CalcHitInfo(Grid_MainPlan.Grid_Control.PointToClient(Control.MousePosition));
            if (ghi.InRow || ghi.InRowCell)
            {
                // Opens the dialog for the focused row, using the plan column layout from
                // GetPlanMainCols.
                OpenRowDialog(Grid_MainPlan, GetPlanMainCols(), Grid_MainPlan.Grid_View.GetDataRow(Grid_MainPlan.Grid_View.FocusedRowHandle), null);
            }
        }
        #endregion

        #region 加载函数

        protected virtual void LoadTree()
        {
            Cyroto.Client.BizUIS.BizUIS bizUIS = new Cyroto.Client.BizUIS.BizUIS();
            bizUIS.LoadTrees(this.TreeView_List, this.TreeName);
           
            // Removing the handler before adding it keeps a single subscription if LoadTree runs
            // more than once, so one selection never triggers OpenPlanData twice.
            this.TreeView_List.AfterSelect -= TreeView_List_AfterSelect;
            this.TreeView_List.AfterSelect += TreeView_List_AfterSelect;
        }

        #endregion

        /// <summary>
        /// Name of the tree definition that LoadTree passes to BizUIS.LoadTrees.
        /// </summary>
        public string TreeName
        {
            get
            {
                return _TreeName;
            }
            set
            {
                _TreeName = value;
            }
        }
    }
}

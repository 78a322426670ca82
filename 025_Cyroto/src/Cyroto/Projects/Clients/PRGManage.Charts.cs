/*
 * Builds one of three production-rate reports on the active sheet of ChartSheetDesigner: one row
 * per contract section with weekly, cumulative and next-week amounts; one row per section for a
 * single bill item; or one row per bill-structure node for a bill item. Each Load method runs the
 * same pipeline: query the base rows, sum detail data for each row, turn missing sums into 0,
 * clone the template row at sheet row 4 once per result row, write the values, then stretch the
 * data area of every tagged chart to the new row count and redraw it. The methods share mainBar
 * and subBar for progress and use the prj and pct fields as query filters. Each call inserts rows
 * below row 4, so each one expects a freshly loaded template.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Common.Encoder;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Services;
using FarPoint.Win.Spread;
using Cyroto.Client.BizUIS;
using Cyroto.Common.BizCommon;


namespace Cyroto.Projects.Clients
{
    public partial class PRGManage : ControlStandard
	{
        /// <summary>
        /// Doubles every single quote so a value can sit inside a single-quoted literal, both in
        /// the SQL sent to the service and in DataTable.Select filters; for example it's becomes
        /// it''s. A null value yields an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

		/// <summary>
		/// Builds the per-contract-section report for the week of ExportDate. Each section row gets
		/// its this-week, cumulative, next-week and changed amounts from the section's detail set,
		/// then PERCENT = TOTALNUM / CHANGEDPRC * 100, so TOTALNUM 250 and CHANGEDPRC 1000 give 25.
		/// </summary>
		protected virtual void LoadPctSumChart(DateTime ExportDate)
        {//按合同段生产率统计
            mainBar.Maximum = 100;
            mainBar.Value = 5;

            String StartDate = "";
            String EndDate = "";

            mainBar.Value = 15;
            //初始化生产率统计表
            String comstr = "select ID,CODE,CTCTENGN,CONSTDEP,round(CTCTPRICE/10000,2) as CTCTPRICE,round(CHANGEDPRC/10000,2) as CHANGEDPRC FROM BIZ_MSP_SUBSCT where OFPRJ = '" + EscapeSqlValue(prj) + "' ORDER BY CODE";
            // The service returns object, and the as cast assumes it is a DataSet with one table.
            // The four columns added here start as DBNull until the summing loop fills them.
            // CTCTPRICE and CHANGEDPRC are divided by 10000 and rounded to two places in SQL.
            object obj = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { comstr });
            DataSet Result = obj as DataSet;
            Result.Tables[0].Columns.Add(new DataColumn("THISWEEK", typeof(Decimal)));
            Result.Tables[0].Columns.Add(new DataColumn("TOTALNUM", typeof(Decimal)));
            Result.Tables[0].Columns.Add(new DataColumn("NEXTWEEK", typeof(Decimal)));
            Result.Tables[0].Columns.Add(new DataColumn("PERCENT", typeof(Decimal)));

            //获取组织机构名称
            comstr = "select ID,CODE,NAME FROM BIZ_DEP_BASEINFO";
            // The whole department table is loaded once, so CONSTDEP codes can later be swapped
            // for names by an in-memory Select rather than one query per row.
            obj = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { comstr });
            DataSet bizDep = obj as DataSet;

            mainBar.Value = 25;

            #region 汇总
            subBar.Maximum = Result.Tables[0].Rows.Count;
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;

                DataRow row = Result.Tables[0].Rows[i];
                String CODE = row["CODE"].ToString();
                // Detail is fetched per section code with an empty last argument. Every sum below
                // reads only this set, so a section without detail keeps DBNull in its computed
                // columns.
                DataSet Detail = ListPRGSetByDate(prj, CODE, ExportDate, "");
                //本周
                try
                {
                    // Each sum is formatted with ".##", which rounds to two decimals and drops a
                    // zero integer part, so 12.345 becomes 12.35 and 0.5 becomes .5; the string is
                    // converted back when stored in the Decimal column. A sum of 0 formats as an
                    // empty string, the store throws, the empty catch swallows it and the cell
                    // stays DBNull until the zero-fill loop below.
                    obj = Compute(Detail, "THWEEKFNSH", "PRICE");
                    if (obj != null)
                    {
                        String num = Decimal.Parse(obj.ToString()).ToString(".##");
                        row["THISWEEK"] = num;
                    }
                }
                catch { }

                //累计
                try
                {
                    obj = Compute(Detail, "TOTALNUM", "PRICE");
                    if (obj != null)
                    {
                        String num = Decimal.Parse(obj.ToString()).ToString(".##");
                        row["TOTALNUM"] = num;
                    }
                }
                catch { }
                //下周
                try
                {
                    obj = Compute(Detail, "NEXTWEEK", "PRICE");
                    if (obj != null)
                    {
                        String num = Decimal.Parse(obj.ToString()).ToString(".##");
                        row["NEXTWEEK"] = num;
                    }
                }
                catch { }


                //已变更
                try
                {
                    // This overwrites the CHANGEDPRC read from SQL with the detail-based amount
                    // whenever that amount is non-null and non-zero. Otherwise the SQL figure
                    // stays, and the percentage divides by it.
                    obj = Compute(Detail, "ORIGINALNUM", "PRICE");
                    if (obj != null)
                    {
                        String num = Decimal.Parse(obj.ToString()).ToString(".##");
                        row["CHANGEDPRC"] = num;
                    }
                }
                catch { }

                //百分比
                try
                {
                    // Any failure leaves PERCENT as DBNull: a missing TOTALNUM or CHANGEDPRC makes
                    // Parse throw, and a zero CHANGEDPRC throws DivideByZeroException. Example:
                    // 300 / 1200 * 100 = 25.
                    Decimal sum = Decimal.Parse(row["TOTALNUM"].ToString());
                    Decimal ctctprice = Decimal.Parse(row["CHANGEDPRC"].ToString()); ;
                    String num = (sum / ctctprice * 100).ToString(".##");
                    row["PERCENT"] = num;
                }
                catch { }
            }
            subBar.Value = 0;
            #endregion
            mainBar.Value = 35;

            #region 将数据库中的NULL值转换为0
            // DBNull.ToString() returns an empty string, so this turns every unfilled computed
            // cell into 0 before it reaches the sheet. CHANGEDPRC is not checked here, so a
            // section whose price was null in SQL and had no detail amount stays empty.
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                if (Result.Tables[0].Rows[i]["THISWEEK"].ToString() == "")
                {
                    Result.Tables[0].Rows[i]["THISWEEK"] = 0;
                }
                if (Result.Tables[0].Rows[i]["TOTALNUM"].ToString() == "")
                {
                    Result.Tables[0].Rows[i]["TOTALNUM"] = 0;
                }
                if (Result.Tables[0].Rows[i]["NEXTWEEK"].ToString() == "")
                {
                    Result.Tables[0].Rows[i]["NEXTWEEK"] = 0;
                }
                if (Result.Tables[0].Rows[i]["PERCENT"].ToString() == "")
                {
                    Result.Tables[0].Rows[i]["PERCENT"] = 0;
                }
            }
            #endregion

            #region 增加行
            // The template keeps one styled data row at index 4. Inserting n rows at index 5 and
            // copying the first nine columns of row 4 onto each gives n + 1 styled rows. With n =
            // 3, rows 4 to 7 are styled, data fills rows 4 to 6, and row 7 is hidden later.
            // Everything below, including the charts, moves down by n.
            ChartSheetDesigner.Cell.Cell.ActiveSheet.AddRows(5, Result.Tables[0].Rows.Count);
            subBar.Maximum = Result.Tables[0].Rows.Count;
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                ChartSheetDesigner.Cell.Cell.ActiveSheet.CopyRange(4, 0, i + 1 + 4, 0, 1, 9, false);
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4 + i + 1].Height = ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4].Height;
            }
            #endregion

            mainBar.Value = 65;
            #region 向单元格中传值
            subBar.Maximum = Result.Tables[0].Rows.Count;
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                // Column 3 is CONSTDEP. It is replaced in the DataTable by the department NAME
                // when a matching CODE exists; otherwise the raw code is written.
                String code = Result.Tables[0].Rows[i][3].ToString();
                DataRow[] row = bizDep.Tables[0].Select("CODE = '" + EscapeSqlValue(code) + "'");
                if (row.Length > 0)
                {
                    Result.Tables[0].Rows[i][3] = row[0]["NAME"].ToString();
                }
                // Result column j goes to sheet column j - 2, skipping ID and CODE: CTCTENGN to 0,
                // CONSTDEP to 1, CTCTPRICE to 2, CHANGEDPRC to 3, THISWEEK to 4, TOTALNUM to 5,
                // NEXTWEEK to 6 and PERCENT to 7.
                for (int j = 2; j < Result.Tables[0].Columns.Count; j++)
                {
                    ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, j - 2].Value = Result.Tables[0].Rows[i][j];
                }
            }
            subBar.Value = 0;
            #endregion
            mainBar.Value = 75;

            // Row 4 + n is the spare styled row left by the copy loop, and a zero height hides it.
            // With no result rows, this hides the template row itself.
            ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4 + Result.Tables[0].Rows.Count].Height = 0;
            ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells["B1"].Value = BizCommon.GetNodeText(TreeView_List.SelectedNode, "@PRJ");      //工程名称
            ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells["B3"].Value = StartDate + " - " + EndDate;      //周次起始/终止日期

            #region Chart的重绘所有内容
            // The bar is filled and then reset at once, so no progress shows while the charts
            // redraw.
            mainBar.Value = 100;

            mainBar.Value = 0;
            SheetView sheetView = ChartSheetDesigner.Cell.Cell.ActiveSheet;
            String tag = "@CHARTWIZARD";
            // Each tagged item with content marks a chart cell. Its row X is shifted by n because
            // the inserted rows pushed the chart down. Cells whose type does not implement
            // IReDraw, or whose chart has an empty DataArea, are skipped.
            TagerStruct[] items = cellUtility.GetSheeTagItems(sheetView, tag);
            for (int k = 0; k < items.Length; k++)
            {
                if (items[k].Content == "")
                {
                    continue;
                }
                int i = items[k].X + Result.Tables[0].Rows.Count;
                int j = items[k].Y;
                Cell c = sheetView.Cells[i, j];
                if (!(c.CellType is IReDraw))
                {
                    continue;
                }
                ChartTypeNew chart = c.CellType as ChartTypeNew;
                String chartDataArea = chart.chartForm.DataArea;
                if (chartDataArea == "")
                {
                    continue;
                }
                // DataArea is split on colons. The first three parts are kept and the fourth is
                // replaced by the row count, so with 12 rows p0:p1:p2:p3 becomes p0:p1:p2:12 and
                // the chart spans exactly the written rows. A DataArea with fewer than three parts
                // throws here.
                String[] areaInfo = chartDataArea.Split(":".ToCharArray());
                chartDataArea = areaInfo[0] + ":" + areaInfo[1] + ":" + areaInfo[2] + ":" + Result.Tables[0].Rows.Count.ToString();
                chart.chartForm.DataArea = chartDataArea;
                IReDraw reDraw = c.CellType as IReDraw;
                reDraw.ReDraw();
                // Activating each chart cell after its redraw leaves the last processed chart as
                // the sheet's active cell.
                sheetView.SetActiveCell(i, j);
            }
            #endregion
        }

        /// <summary>
        /// Builds the per-section report for one bill item, NoCode. Each section row gets the sums
        /// of ORIGINALNUM and TOTALNUM from its detail rows for that item and ExportDate, and
        /// PERCENT = TOTALNUM / ORIGINALNUM * 100. Description and NoCode are only written to the
        /// sheet, with the same values on every row.
        /// </summary>
        protected virtual void LoadListSumChart(DateTime ExportDate, String NoCode, String Description)
        {//按清单生产率统计
            mainBar.Maximum = 100;
            mainBar.Value = 5;

            String StartDate = "";
            String EndDate = "";

            mainBar.Value = 15;
            //初始化生产率统计表
            String comstr = "select ID,CODE,CTCTENGN,CONSTDEP FROM BIZ_MSP_SUBSCT where OFPRJ = '" + EscapeSqlValue(prj) + "' ORDER BY CODE";
            // Result columns end up as ID 0, CODE 1, CTCTENGN 2, CONSTDEP 3, ORIGINALNUM 4,
            // TOTALNUM 5 and PERCENT 6. The cell writes below use these positions, so adding a
            // column to the query shifts them.
            object obj = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { comstr });
            DataSet Result = obj as DataSet;
            Result.Tables[0].Columns.Add(new DataColumn("ORIGINALNUM", typeof(Decimal)));
            Result.Tables[0].Columns.Add(new DataColumn("TOTALNUM", typeof(Decimal)));
            Result.Tables[0].Columns.Add(new DataColumn("PERCENT", typeof(Decimal)));

            //获取组织机构名称
            comstr = "select ID,CODE,NAME FROM BIZ_DEP_BASEINFO";
            obj = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { comstr });
            DataSet bizDep = obj as DataSet;

            mainBar.Value = 25;

            #region 汇总
            subBar.Maximum = Result.Tables[0].Rows.Count;
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;

                DataRow row = Result.Tables[0].Rows[i];
                String CODE = row["CODE"].ToString();
                DataSet Detail = ListPRGSetByDateAndNoCode(prj, CODE, ExportDate, NoCode);

                //已变更
                try
                {
                    // SUM over no rows gives DBNull, whose empty string makes Parse throw, so the
                    // cell stays DBNull. A Detail without an ORIGINALNUM column makes Compute
                    // throw, with the same result.
                    obj = Detail.Tables[0].Compute("SUM(ORIGINALNUM)", "");
                    if (obj != null)
                    {
                        String num = Decimal.Parse(obj.ToString()).ToString(".##");
                        row["ORIGINALNUM"] = num;
                    }
                }
                catch { }

                //累计
                try
                {
                    obj = Detail.Tables[0].Compute("SUM(TOTALNUM)", "");
                    if (obj != null)
                    {
                        String num = Decimal.Parse(obj.ToString()).ToString(".##");
                        row["TOTALNUM"] = num;
                    }
                }
                catch { }

                //百分比
                try
                {
                    // Here ORIGINALNUM is the base: TOTALNUM 80 over ORIGINALNUM 200 gives 40. A
                    // zero or missing ORIGINALNUM leaves PERCENT null, and it later becomes 0.
                    Decimal sum = Decimal.Parse(row["TOTALNUM"].ToString());
                    Decimal ctctprice = Decimal.Parse(row["ORIGINALNUM"].ToString()); ;
                    String num = (sum / ctctprice * 100).ToString(".##");
                    row["PERCENT"] = num;
                }
                catch { }
            }
            subBar.Value = 0;
            #endregion
            mainBar.Value = 35;

            #region 将数据库中的NULL值转换为0
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                if (Result.Tables[0].Rows[i]["ORIGINALNUM"].ToString() == "")
                {
                    Result.Tables[0].Rows[i]["ORIGINALNUM"] = 0;
                }
                if (Result.Tables[0].Rows[i]["TOTALNUM"].ToString() == "")
                {
                    Result.Tables[0].Rows[i]["TOTALNUM"] = 0;
                }
                if (Result.Tables[0].Rows[i]["PERCENT"].ToString() == "")
                {
                    Result.Tables[0].Rows[i]["PERCENT"] = 0;
                }
            }
            #endregion

            #region 增加行
            // This uses the same row cloning as the section report, so it also needs the styled
            // row at index 4 of a fresh template.
            ChartSheetDesigner.Cell.Cell.ActiveSheet.AddRows(5, Result.Tables[0].Rows.Count);
            subBar.Maximum = Result.Tables[0].Rows.Count;
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                ChartSheetDesigner.Cell.Cell.ActiveSheet.CopyRange(4, 0, i + 1 + 4, 0, 1, 9, false);
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4 + i + 1].Height = ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4].Height;
            }
            #endregion

            mainBar.Value = 65;
            #region 向单元格中传值
            subBar.Maximum = Result.Tables[0].Rows.Count;
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                String code = Result.Tables[0].Rows[i][3].ToString();
                DataRow[] row = bizDep.Tables[0].Select("CODE = '" + EscapeSqlValue(code) + "'");
                if (row.Length > 0)
                {
                    Result.Tables[0].Rows[i][3] = row[0]["NAME"].ToString();
                }
                // Sheet columns are 0 CTCTENGN, 1 department name, 2 Description, 3 NoCode, 4
                // ORIGINALNUM, 5 TOTALNUM and 7 PERCENT. Column 6 is never written and keeps
                // whatever the copied template row holds.
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 0].Value = Result.Tables[0].Rows[i][2];

                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 1].Value = Result.Tables[0].Rows[i][3];
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 2].Value = Description;
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 3].Value = NoCode;

                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 4].Value = Result.Tables[0].Rows[i][4];
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 5].Value = Result.Tables[0].Rows[i][5];

                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 7].Value = Result.Tables[0].Rows[i][6];
            }
            subBar.Value = 0;
            #endregion
            mainBar.Value = 75;

            // Hides the spare styled row left after the last data row.
            ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4 + Result.Tables[0].Rows.Count].Height = 0;
            ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells["B1"].Value = BizCommon.GetNodeText(TreeView_List.SelectedNode, "@PRJ");      //工程名称
            ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells["B3"].Value = StartDate + " - " + EndDate;      //周次起始/终止日期

            #region Chart的重绘所有内容
            mainBar.Value = 100;

            mainBar.Value = 0;
            SheetView sheetView = ChartSheetDesigner.Cell.Cell.ActiveSheet;
            String tag = "@CHARTWIZARD";
            // Chart redraw matches the section report: tagged chart rows shift by the row count,
            // and the fourth part of each DataArea becomes that count.
            TagerStruct[] items = cellUtility.GetSheeTagItems(sheetView, tag);
            for (int k = 0; k < items.Length; k++)
            {
                if (items[k].Content == "")
                {
                    continue;
                }
                int i = items[k].X + Result.Tables[0].Rows.Count;
                int j = items[k].Y;
                Cell c = sheetView.Cells[i, j];
                if (!(c.CellType is IReDraw))
                {
                    continue;
                }
                ChartTypeNew chart = c.CellType as ChartTypeNew;
                String chartDataArea = chart.chartForm.DataArea;
                if (chartDataArea == "")
                {
                    continue;
                }
                String[] areaInfo = chartDataArea.Split(":".ToCharArray());
                chartDataArea = areaInfo[0] + ":" + areaInfo[1] + ":" + areaInfo[2] + ":" + Result.Tables[0].Rows.Count.ToString();
                chart.chartForm.DataArea = chartDataArea;
                IReDraw reDraw = c.CellType as IReDraw;
                reDraw.ReDraw();
                sheetView.SetActiveCell(i, j);
            }
            #endregion
        }

        /// <summary>
        /// Builds the report per bill-structure node for bill item NoCode, filtered by prj and pct.
        /// Rows come from the nodes that LoadTree puts in referenceDictionary, not straight from
        /// the query. Each node's detail is fetched by project, contract, date, item and node code,
        /// and percentages use ORIGINALNUM as the base.
        /// </summary>
        protected virtual void LoadListStructChart(DateTime ExportDate, String NoCode, String Description)
        {//按清单结构生产率统计
            mainBar.Maximum = 100;
            mainBar.Value = 5;

            String StartDate = "";
            String EndDate = "";

            mainBar.Value = 15;
            //按清单结构统计表
            String comstr = "select ID,CODE,NOCODE,DESCRIPTION,UNITNAME FROM BIZ_PRG_PARTLIST where OFPRJ = '" + EscapeSqlValue(prj) + "'" + " AND OFCONT = '" + EscapeSqlValue(pct) + "' ORDER BY CODE";
            // Unlike the other two reports, this query goes through DACClient and also filters on
            // OFCONT = pct.
            DataSet bizPartList = DACClient.GetDataSet(comstr);

            TreeView lTree = new TreeView();
            Dictionary<String, TreeNode> codeDictionary;
            Dictionary<String, TreeNode> referenceDictionary;
            Dictionary<String, TreeNode> depCodeDictionary;
            // LoadTree fills the local lTree and the three dictionaries from bizPartList. The
            // report rows are then taken from referenceDictionary.
            LoadTree(lTree, bizPartList, out codeDictionary, out referenceDictionary, out depCodeDictionary);

            // Clone copies the schema of the part list without its rows, so Result starts empty,
            // with ID, CODE, NOCODE, DESCRIPTION and UNITNAME plus the three Decimal columns added
            // next.
            DataSet Result = bizPartList.Clone();  //工程量统计表
            Result.Tables[0].Columns.Add(new DataColumn("ORIGINALNUM", typeof(Decimal)));
            Result.Tables[0].Columns.Add(new DataColumn("TOTALNUM", typeof(Decimal)));
            Result.Tables[0].Columns.Add(new DataColumn("PERCENT", typeof(Decimal)));

            // One row is added per referenceDictionary value, in that dictionary's enumeration
            // order rather than the query's ORDER BY CODE. Each node's Tag must be a Selection:
            // Value becomes CODE, Value1 NOCODE, Description DESCRIPTION and Value2 UNITNAME.
            TreeNode[] tempNodes = new TreeNode[referenceDictionary.Values.Count];
            referenceDictionary.Values.CopyTo(tempNodes, 0);
            for (int j = 0; j < tempNodes.Length; j++)
            {
                Selection temp = tempNodes[j].Tag as Selection;
                String ID = temp.ID;
                String Value = temp.Value;
                String Descr = temp.Description;
                String Value1 = temp.Value1;
                String Value2 = temp.Value2;
                DataRow row = Result.Tables[0].NewRow();
                row["ID"] = ID;
                row["CODE"] = Value;
                row["NOCODE"] = Value1;
                row["DESCRIPTION"] = Descr;
                row["UNITNAME"] = Value2;
                Result.Tables[0].Rows.Add(row);
            }

            mainBar.Value = 25;
            #region 累计
            subBar.Maximum = Result.Tables[0].Rows.Count;
            for (int j = 0; j < Result.Tables[0].Rows.Count; j++)
            {
                subBar.Value = j + 1;

                DataRow row = Result.Tables[0].Rows[j];
                String CODE = row["CODE"].ToString();
                // Detail is filtered by the node's CODE, so each row sums only its own node's
                // entries. A node without entries keeps null sums, which end as 0.
                DataSet Detail = ListPRGSetByDateAndCodeAndNoCode(prj, pct, ExportDate, NoCode, CODE);
                Object obj = null;

                //已变更
                try
                {
                    obj = Detail.Tables[0].Compute("SUM(ORIGINALNUM)", "");
                    if (obj != null)
                    {
                        String num = Decimal.Parse(obj.ToString()).ToString(".##");
                        row["ORIGINALNUM"] = num;
                    }
                }
                catch { }

                //累计
                try
                {
                    obj = Detail.Tables[0].Compute("SUM(TOTALNUM)", "");
                    if (obj != null)
                    {
                        String num = Decimal.Parse(obj.ToString()).ToString(".##");
                        row["TOTALNUM"] = num;
                    }
                }
                catch { }

                //百分比
                try
                {
                    // PERCENT = TOTALNUM / ORIGINALNUM * 100; for example, 45 over 60 gives 75.
                    Decimal sum = Decimal.Parse(row["TOTALNUM"].ToString());
                    Decimal ctctprice = Decimal.Parse(row["ORIGINALNUM"].ToString()); ;
                    String num = (sum / ctctprice * 100).ToString(".##");
                    row["PERCENT"] = num;
                }
                catch { }
            }
            subBar.Value = 0;
            #endregion
            mainBar.Value = 35;

            #region 将数据库中的NULL值转换为0
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                if (Result.Tables[0].Rows[i]["ORIGINALNUM"].ToString() == "")
                {
                    Result.Tables[0].Rows[i]["ORIGINALNUM"] = 0;
                }
                if (Result.Tables[0].Rows[i]["TOTALNUM"].ToString() == "")
                {
                    Result.Tables[0].Rows[i]["TOTALNUM"] = 0;
                }
                if (Result.Tables[0].Rows[i]["PERCENT"].ToString() == "")
                {
                    Result.Tables[0].Rows[i]["PERCENT"] = 0;
                }
            }
            #endregion

            #region 增加行
            ChartSheetDesigner.Cell.Cell.ActiveSheet.AddRows(5, Result.Tables[0].Rows.Count);
            subBar.Maximum = Result.Tables[0].Rows.Count;
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                ChartSheetDesigner.Cell.Cell.ActiveSheet.CopyRange(4, 0, i + 1 + 4, 0, 1, 9, false);
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4 + i + 1].Height = ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4].Height;
            }
            #endregion
            mainBar.Value = 65;
            #region 向单元格中传值
            subBar.Maximum = Result.Tables[0].Rows.Count;
            for (int i = 0; i < Result.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                String code = Result.Tables[0].Rows[i][3].ToString();
                // Column 0 gets the contract text of the selected tree node on every row, and
                // column 1 gets the node DESCRIPTION. Values here are read by column name, so this
                // mapping does not depend on column order. Column 6 is left to the template.
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 0].Value = BizCommon.GetNodeText(TreeView_List.SelectedNode, "@PCT");    //标段
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 1].Value = Result.Tables[0].Rows[i]["DESCRIPTION"]; //子结构名称
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 2].Value = Description;
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 3].Value = NoCode;

                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 4].Value = Result.Tables[0].Rows[i]["ORIGINALNUM"]; //已变更
                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 5].Value = Result.Tables[0].Rows[i]["TOTALNUM"]; //已完成

                ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[i + 4, 7].Value = Result.Tables[0].Rows[i]["PERCENT"]; //完成百分比 
            }
            subBar.Value = 0;
            #endregion
            mainBar.Value = 75;

            // Hides the spare styled row left after the last node row.
            ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4 + Result.Tables[0].Rows.Count].Height = 0;
            ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells["B1"].Value = BizCommon.GetNodeText(TreeView_List.SelectedNode, "@PRJ");      //工程名称
            ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells["B3"].Value = StartDate + " - " + EndDate;      //周次起始/终止日期

            #region Chart的重绘所有内容
            mainBar.Value = 100;

            mainBar.Value = 0;
            SheetView sheetView = ChartSheetDesigner.Cell.Cell.ActiveSheet;
            String tag = "@CHARTWIZARD";
            // Charts are redrawn as in the other reports, with their data areas set to the number
            // of structure nodes.
            TagerStruct[] items = cellUtility.GetSheeTagItems(sheetView, tag);
            for (int k = 0; k < items.Length; k++)
            {
                if (items[k].Content == "")
                {
                    continue;
                }
                int i = items[k].X + Result.Tables[0].Rows.Count;
                int j = items[k].Y;
                Cell c = sheetView.Cells[i, j];
                if (!(c.CellType is IReDraw))
                {
                    continue;
                }
                ChartTypeNew chart = c.CellType as ChartTypeNew;
                String chartDataArea = chart.chartForm.DataArea;
                if (chartDataArea == "")
                {
                    continue;
                }
                String[] areaInfo = chartDataArea.Split(":".ToCharArray());
                chartDataArea = areaInfo[0] + ":" + areaInfo[1] + ":" + areaInfo[2] + ":" + Result.Tables[0].Rows.Count.ToString();
                chart.chartForm.DataArea = chartDataArea;
                IReDraw reDraw = c.CellType as IReDraw;
                reDraw.ReDraw();
                sheetView.SetActiveCell(i, j);
            }
            #endregion
        }
    }
}

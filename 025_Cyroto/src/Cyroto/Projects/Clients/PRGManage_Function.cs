/*
 * Extends the production-plan form with printing and report export. The print methods act on
 * whichever tab is selected, report or chart. They change the active sheet's PrintInfo before
 * printing, so those settings stay on that sheet between calls. SetActionEnable switches the
 * add-plan toolbar item on or off from the tree selection and the selected tab. The export methods
 * load a stored spreadsheet template into Spread_Report and query the server through the
 * GetDataSet service for the project in prj. They add computed figure columns to the returned
 * table, turn the template's sample row into one row per record, write the values, and report
 * progress on mainBar and subBar.
 */
#region Namespace

using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Client.Controls.Tab;
using Cyroto.Client;

using Cyroto.Client.BizUIS.Classes;

using System.IO;
using Cyroto.Client.BizUI;
#endregion
namespace Cyroto.Projects.Clients
{
    /// <summary>
    /// 生产计划管理
    /// </summary>
    public partial class PRGManage
    { 

        #region 打印预览
        /// <summary>
        /// 打印预览
        /// </summary>
        protected virtual void PrintPreview()
        {
            // Only one tab can be selected, so at most one of the two branches runs; with any
            // other tab selected nothing is printed.
            if (tab.SelectedItem == this.TabPage_Report)
            {
                // Preview and ShowPrintDialog are stored on the sheet's PrintInfo, so they stay
                // set for later prints of this sheet until something changes them.
                Spread_Report.ActiveSheet.PrintInfo.Preview = true;
                Spread_Report.ActiveSheet.PrintInfo.ShowPrintDialog = true;
                Spread_Report.PrintSheet(Spread_Report.ActiveSheet);
            }
            if (tab.SelectedItem == this.TabPage_Chart)
            {
                // The chart tab prints through the spread control nested in ChartSheetDesigner, in
                // the same steps as the report branch.
                ChartSheetDesigner.Cell.Cell.ActiveSheet.PrintInfo.Preview = true;
                ChartSheetDesigner.Cell.Cell.ActiveSheet.PrintInfo.ShowPrintDialog = true;
                ChartSheetDesigner.Cell.Cell.PrintSheet(ChartSheetDesigner.Cell.Cell.ActiveSheet);
            }
        }
        #endregion

        #region 打印操作
        /// <summary>
        /// 打印操作
        /// </summary>
        protected virtual void Print()
        {
            // Preview is turned off so the sheet goes straight to the printer; ShowPrintDialog is
            // not touched, so if PrintPreview set it earlier the print dialog still appears.
            if (tab.SelectedItem == this.TabPage_Report)
            {
                Spread_Report.ActiveSheet.PrintInfo.Preview = false;
                Spread_Report.PrintSheet(Spread_Report.ActiveSheet);
            }
            if (tab.SelectedItem == this.TabPage_Chart)
            {
                ChartSheetDesigner.Cell.Cell.ActiveSheet.PrintInfo.Preview = false;
                ChartSheetDesigner.Cell.Cell.PrintSheet(ChartSheetDesigner.Cell.Cell.ActiveSheet);
            }

        }
        #endregion

        #region PrintAll 打印所有
        /// <summary>
        /// PrintAll 打印所有表格
        /// </summary>
        protected virtual void PrintAll()
        {
            int i;
            // Every sheet of the selected tab's control is printed in index order, each with
            // whatever PrintInfo it already holds, so flags left by PrintPreview or PrintSet apply
            // per sheet.
            if (tab.SelectedItem == this.TabPage_Report)
            {
                for (i = 0; i < Spread_Report.Sheets.Count; i++)
                {
                    Spread_Report.PrintSheet(i);
                }
            }
            if (tab.SelectedItem == this.TabPage_Chart)
            {
                for (i = 0; i < ChartSheetDesigner.Cell.Cell.Sheets.Count; i++)
                {
                    ChartSheetDesigner.Cell.Cell.PrintSheet(i);
                }
            }
        }
        #endregion

        #region PrintSet 打印设置
        /// <summary>
        /// PrintSet 打印设置
        /// </summary>
        protected virtual void PrintSet()
        {
             // The dialog edits the active sheet's PrintInfo, and the result is written back only
             // when the dialog closes with OK; any other result returns and keeps the old
             // settings.
             Cyroto.Client.BizUI.PrintInfoDialog dialog;
            if (tab.SelectedItem == this.TabPage_Report)
            {

                dialog = new Cyroto.Client.BizUI.PrintInfoDialog();
                dialog.sheet = Spread_Report.ActiveSheet;

                dialog.PrintSet = Spread_Report.ActiveSheet.PrintInfo;
                dialog.ShowDialog();
                if (dialog.DialogResult != System.Windows.Forms.DialogResult.OK) { dialog.Dispose(); return; }
                Spread_Report.ActiveSheet.PrintInfo = dialog.PrintSet;
                dialog.Dispose();

            }
            if (tab.SelectedItem == this.TabPage_Chart)
            {

                dialog = new Cyroto.Client.BizUI.PrintInfoDialog();
                dialog.sheet = ChartSheetDesigner.Cell.Cell.ActiveSheet;

                dialog.PrintSet = ChartSheetDesigner.Cell.Cell.ActiveSheet.PrintInfo;
                dialog.ShowDialog();
                if (dialog.DialogResult != System.Windows.Forms.DialogResult.OK) { dialog.Dispose(); return; }
                ChartSheetDesigner.Cell.Cell.ActiveSheet.PrintInfo = dialog.PrintSet;
                dialog.Dispose();

            }
        }
        #endregion
        #region SetActionEnables 设置工具条
        protected virtual void SetActionEnable(System.Windows.Forms.TreeNode SelectionNode)
        {
            // With no node selected the add-plan item is switched off.
            if (SelectionNode == null)
            { this.SetToolItemEnable("@ADDPLN", false,false); return; }
            // A node whose Tag is not a Selection returns without touching the toolbar, so the
            // item keeps the state set for the previously selected node.
            if (!(SelectionNode.Tag is Cyroto.Client.Selection))
            { return; }
            Cyroto.Client.Selection OSelection = SelectionNode.Tag as Cyroto.Client.Selection;
            // Add-plan is enabled only for nodes whose TypeFlag is "@PCT" while TabPage_PlanMain
            // is selected; every other case disables it.
            if (OSelection.TypeFlag != "@PCT")
            {
                this.SetToolItemEnable("@ADDPLN", false, false);
            }
            else
            {
                if (tab.SelectedItem == TabPage_PlanMain)
                {
                    this.SetToolItemEnable("@ADDPLN", true, true);
                }
                else
                {
                    this.SetToolItemEnable("@ADDPLN", false,false);
                }
            }
        }
        #endregion 

        #region SQL 文本转义
        #endregion

        #region 导出周生产计划
        #region ExportRPT_001 导出周生产计划

        /// <summary>
        /// Builds the weekly output-value sheet from SQL sums per subsection code, using the plan
        /// period that contains ExportDate and matching plans to the subsection through OFCONT.
        /// </summary>
        protected virtual void ExportRPT_001_Old(DateTime ExportDate)
        {
            //获取Excel表格
            string sWeek = "";
            string eWeek = "";
            // Loads the RPT-001 template bytes; OpenXml then replaces whatever Spread_Report held,
            // so any earlier report is discarded.
            byte[] file = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", "RPT-001", "EXPRESSION", 1024 * 10);
            System.IO.MemoryStream stream = new System.IO.MemoryStream(file);
            stream.Position = 0;
            FarPoint.Win.Spread.Model.SpreadSerializer.OpenXml(this.Spread_Report, stream);
            stream.Close();

            //本周完成
            string getSubsctSQLStr = "select ID,CODE,CTCTENGN,CONSTDEP,round(CTCTPRICE/10000,2) as CTCTPRICE,round(CHANGEDPRC/10000,2) as CHANGEDPRC FROM BIZ_MSP_SUBSCT where OFPRJ = '" + EscapeSqlText(prj) + "' ORDER BY CODE";
            // Prices are divided by 10000 and rounded to two places in SQL, e.g. a CHANGEDPRC of
            // 1234567 becomes 123.46. The column order ID, CODE, CTCTENGN, CONSTDEP, CTCTPRICE,
            // CHANGEDPRC matters because the sheet is later filled by column index.
            object service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
            System.Data.DataSet SpltDst = service as System.Data.DataSet;
            //查询此项目部门
            getSubsctSQLStr = "select ID,CODE,NAME FROM BIZ_DEP_BASEINFO";
            service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
            System.Data.DataSet Dst1 = service as System.Data.DataSet;
            //查询此项目月计划
            getSubsctSQLStr = "select ID,STARTTM,ENDTM,OFCONT FROM BIZ_PRG_PLANMAIN where OFPRJ = '" + EscapeSqlText(prj) + "' ORDER BY STARTTM";
            // Plans come back ordered by STARTTM, so the first match of each later Select is the
            // earliest matching plan.
            service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
            System.Data.DataSet MPlanDst = service as System.Data.DataSet;

            // Dst is the same table object as SpltDst, not a copy, so the columns added next and
            // the values written in the loop land in one table.
            System.Data.DataSet Dst = SpltDst;
            // The four added columns follow the six queried ones, giving indexes 6 to 9 for
            // THISWEEK, TOTALNUM, NEXTWEEK and PERCENT.
            SpltDst.Tables[0].Columns.Add(new DataColumn("THISWEEK", typeof(decimal)));
            SpltDst.Tables[0].Columns.Add(new DataColumn("TOTALNUM", typeof(decimal)));
            SpltDst.Tables[0].Columns.Add(new DataColumn("NEXTWEEK", typeof(decimal)));
            SpltDst.Tables[0].Columns.Add(new DataColumn("PERCENT", typeof(decimal)));
            for (int i = 0; i < Dst.Tables[0].Rows.Count; i++)
            {
                string code = Dst.Tables[0].Rows[i]["CODE"].ToString();
                string orpic = Dst.Tables[0].Rows[i]["CHANGEDPRC"].ToString();
                //获取本月计划
                System.Data.DataRow[] rows = MPlanDst.Tables[0].Select("STARTTM <='" + ExportDate + "' AND ENDTM >= '" + ExportDate + "' AND OFCONT = '" + code + "'");
                // A subsection with no plan whose STARTTM to ENDTM span covers ExportDate gets no
                // figures, and its added columns stay null.
                if (rows.Length == 0)
                { continue; }
                string prgid = rows[0]["ID"].ToString();
                // sWeek and eWeek are shared across iterations: a failed parse keeps the previous
                // subsection's period, and the last period parsed is what ends up in cell B3.
                try
                {
                    sWeek = DateTime.Parse(rows[0]["STARTTM"].ToString()).ToShortDateString();
                    eWeek = DateTime.Parse(rows[0]["ENDTM"].ToString()).ToShortDateString();
                }
                catch
                { }
                // A SUM over no matching rows returns one row holding a null, which ToString turns
                // into an empty string, so the empty check leaves THISWEEK null instead of storing
                // a blank.
                getSubsctSQLStr = "select round(sum(SANCTIONNUM*PRICE)/10000,2) FROM BIZ_PRG_PRG where OFPRJ = '" + EscapeSqlText(prj) + "' AND OFCT = '" + EscapeSqlText(code) + "' AND OFPLAN = '" + EscapeSqlText(prgid) + "'";
                service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
                System.Data.DataSet Dst_1 = service as System.Data.DataSet;
                if (Dst_1.Tables[0].Rows.Count > 0)
                {
                    object obj = Dst_1.Tables[0].Rows[0][0].ToString();
                    if (obj.ToString() != "")
                    {
                        Dst.Tables[0].Rows[i]["THISWEEK"] = obj;
                    }
                }
                //累计完成
                getSubsctSQLStr = "select round(sum(SANCTIONNUM*PRICE)/10000,2) FROM BIZ_PRG_PRG where OFPRJ = '" + EscapeSqlText(prj) + "' AND OFCT = '" + EscapeSqlText(code) + "'";
                service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
                System.Data.DataSet Dst_2 = service as System.Data.DataSet;
                // tnum carries the cumulative total into the percentage below and stays 0 when no
                // progress rows exist.
                double tnum = 0.0;
                if (Dst_2.Tables[0].Rows.Count > 0)
                {
                    object obj = Dst_2.Tables[0].Rows[0][0].ToString();
                    if (obj.ToString() != "")
                    {
                        tnum = double.Parse(obj.ToString());
                        Dst.Tables[0].Rows[i]["TOTALNUM"] = obj;
                    }
                }
                //施工进度
                if ((orpic.Trim() != "") && (orpic.Trim() != "0"))
                {
                    // PERCENT is the cumulative total divided by CHANGEDPRC, times 100, e.g. 45.5
                    // / 182 * 100 = 25. A text such as "0.00" passes the string checks but parses
                    // to zero, and the continue then also skips the next-week lookup for that row.
                    try
                    {
                        if (double.Parse(orpic) == 0.0)
                        { continue; }
                        double per = tnum / double.Parse(orpic) * 100;
                        decimal perc = 0;
                        // The ".##" format gives an empty string for zero, so perc then stays 0; a
                        // value such as 0.5 formats as ".5", which decimal.Parse accepts.
                        if (per.ToString(".##") != "")
                        {
                            perc = decimal.Parse(per.ToString(".##"));
                        }
                        Dst.Tables[0].Rows[i]["PERCENT"] = perc;
                    }
                    catch
                    {
                        // Any parse failure stores 0 instead of leaving PERCENT null.
                        Dst.Tables[0].Rows[i]["PERCENT"] = 0;
                    }
                }
                //查询下周计划
                rows = MPlanDst.Tables[0].Select("STARTTM >'" + eWeek + "' AND OFCONT = '" + code + "'", "STARTTM");
                if (rows.Length == 0)
                { continue; }
                string nprgid = rows[0]["ID"].ToString();
                getSubsctSQLStr = "select round(sum(SANCTIONNUM*PRICE)/10000,2) FROM BIZ_PRG_MPLAN where OFPRJ = '" + EscapeSqlText(prj) + "' AND OFCT = '" + EscapeSqlText(code) + "' AND OFPLAN = '" + EscapeSqlText(nprgid) + "'";
                service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
                System.Data.DataSet Dst_3 = service as System.Data.DataSet;
                if (Dst_3.Tables[0].Rows.Count > 0)
                {
                    object obj = Dst_3.Tables[0].Rows[0][0].ToString();
                    if (obj.ToString() != "")
                    {
                        Dst.Tables[0].Rows[i]["NEXTWEEK"] = obj;
                    }
                }
            }
            // Zero-based row 4 of the template is the sample data row. The code inserts n rows
            // after it and gives each a copy of its first nine cells and its height, so n records
            // get n+1 formatted rows.
            this.Spread_Report.ActiveSheet.AddRows(5, Dst.Tables[0].Rows.Count);
            for (int i = 0; i < Dst.Tables[0].Rows.Count; i++)
            {
                this.Spread_Report.ActiveSheet.CopyRange(4, 0, i + 1 + 4, 0, 1, 9, false);
                //复制行高
                this.Spread_Report.ActiveSheet.Rows[4 + i + 1].Height = this.Spread_Report.ActiveSheet.Rows[4].Height;
            }
            for (int i = 0; i < Dst.Tables[0].Rows.Count; i++)
            {
                // Column 3 holds the CONSTDEP code, which is replaced by the department NAME when
                // BIZ_DEP_BASEINFO has that code; otherwise the code itself is shown.
                string ofct = Dst.Tables[0].Rows[i][3].ToString();
                System.Data.DataRow[] rows = Dst1.Tables[0].Select("CODE = '" + ofct + "'");
                if (rows.Length > 0)
                {
                    Dst.Tables[0].Rows[i][3] = rows[0]["NAME"].ToString();
                }
                // Table columns from index 2 onward go to sheet columns shifted left by two, so ID
                // and CODE are not written: CTCTENGN lands in column 0 and PERCENT in column 7.
                for (int j = 2; j < Dst.Tables[0].Columns.Count; j++)
                {
                    this.Spread_Report.ActiveSheet.Cells[i + 4, j - 2].Value = Dst.Tables[0].Rows[i][j];
                }
            }
            // Data fills rows 4 to 3+n, leaving the last copied row unused; setting its height to
            // 0 hides it, and with no records this hides the template row itself.
            this.Spread_Report.ActiveSheet.Rows[4 + Dst.Tables[0].Rows.Count].Height = 0;
            // B1 shows the selected tree node's project text and B3 the plan period as sWeek -
            // eWeek.
            this.Spread_Report.ActiveSheet.Cells["B1"].Value = BizCommon.GetNodeText(this.TreeView_List.SelectedNode, "@PRJ");
            this.Spread_Report.ActiveSheet.Cells["B3"].Value = sWeek + " - " + eWeek;
        }

        #endregion 
        /// <summary>
        /// Fills the same weekly output-value sheet as ExportRPT_001_Old. It takes each
        /// subsection's progress rows from ListPRGSet and sums price-weighted quantities with
        /// Compute, instead of running an SQL sum for each figure.
        /// </summary>
        protected virtual void ExportRPT_001(DateTime ExportDate)
        {
            // mainBar tracks the overall stages from 0 to 100 and subBar the rows of the current
            // loop; subBar goes back to 0 when a loop finishes.
            mainBar.Maximum = 100;
            mainBar.Value = 5;
            //获取Excel表格
            string sWeek = "";
            string eWeek = "";
            byte[] file = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", "RPT-001", "EXPRESSION", 1024 * 10);
            mainBar.Value = 10;
            System.IO.MemoryStream stream = new System.IO.MemoryStream(file);
            stream.Position = 0;
            FarPoint.Win.Spread.Model.SpreadSerializer.OpenXml(this.Spread_Report, stream);
            stream.Close();
            mainBar.Value = 15;
            string getSubsctSQLStr = "select ID,CODE,CTCTENGN,CONSTDEP,round(CTCTPRICE/10000,2) as CTCTPRICE,round(CHANGEDPRC/10000,2) as CHANGEDPRC FROM BIZ_MSP_SUBSCT where OFPRJ = '" + EscapeSqlText(prj) + "' ORDER BY CODE";
            object service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
            System.Data.DataSet ct = service as System.Data.DataSet;
            // The added columns sit at indexes 6 to 9, after the six queried columns, and the
            // column-offset fill below relies on that.
            ct.Tables[0].Columns.Add(new DataColumn("THISWEEK",typeof(decimal)));
            ct.Tables[0].Columns.Add(new DataColumn("TOTALNUM",typeof(decimal)));
            ct.Tables[0].Columns.Add(new DataColumn("NEXTWEEK",typeof(decimal)));
            ct.Tables[0].Columns.Add(new DataColumn("PERCENT",typeof(decimal)));
            
            //查询此项目部门
            getSubsctSQLStr = "select ID,CODE,NAME FROM BIZ_DEP_BASEINFO";
            service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
            System.Data.DataSet dp = service as System.Data.DataSet;
            mainBar.Value = 25;
            subBar.Maximum = ct.Tables[0].Rows.Count;
            for (int i = 0; i < ct.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                System.Data.DataRow dr = ct.Tables[0].Rows[i];
                string code = dr["CODE"].ToString();
                // Each of the five blocks below has its own try, so a failure in one figure leaves
                // that column null without stopping the others.
                System.Data.DataSet prgSet = ListPRGSet(prj, code, ExportDate, "");
                try
                {
                    // Compute yields DBNull, not null, when no row could be summed; decimal.Parse
                    // then throws on the empty text, and the catch leaves the column null.
                    object obj = Compute(prgSet, "THWEEKFNSH", "PRICE");
                    if (obj != null)
                    {
                        // The decimal column converts the ".##" string on assignment, e.g.
                        // 1234.567 is stored as 1234.57. A zero sum formats as an empty string,
                        // the assignment throws, and the column stays null.
                        object formattedSum = decimal.Parse(obj.ToString()).ToString(".##");
                        dr["THISWEEK"] = formattedSum;
                    }
                }
                catch
                { }
                try
                {
                    object obj = Compute(prgSet, "TOTALNUM", "PRICE");
                    if (obj != null)
                    {
                        object formattedSum = decimal.Parse(obj.ToString()).ToString(".##");
                        dr["TOTALNUM"] = formattedSum;
                    }
                }
                catch
                { }
                try
                {
                    object obj = Compute(prgSet, "NEXTWEEK", "PRICE");
                    if (obj != null)
                    {
                        object formattedSum = decimal.Parse(obj.ToString()).ToString(".##");
                        dr["NEXTWEEK"] = formattedSum;
                    }
                }
                catch
                { }
                try
                {
                    // When the ORIGINALNUM total can be computed, it overwrites the CHANGEDPRC
                    // value read from BIZ_MSP_SUBSCT and becomes the base of the percentage.
                    object obj = Compute(prgSet, "ORIGINALNUM", "PRICE");
                    if (obj != null)
                    {
                        object formattedSum = decimal.Parse(obj.ToString()).ToString(".##");
                        dr["CHANGEDPRC"] = formattedSum;
                    }
                }
                catch
                { }
                try
                {
                    // PERCENT is TOTALNUM / CHANGEDPRC * 100, e.g. 30 / 120 * 100 = 25; a null in
                    // either column or a zero CHANGEDPRC throws and leaves PERCENT null.
                    decimal TOTALNUM = decimal.Parse(dr["TOTALNUM"].ToString());
                    decimal CHANGEDPRC = decimal.Parse(dr["CHANGEDPRC"].ToString());
                    object per = (TOTALNUM / CHANGEDPRC * 100).ToString(".##");
                    dr["PERCENT"] = per;
                }
                catch 
                { }
            }
            subBar.Value = 0;
            mainBar.Value = 35;
            // Same row layout as the other exports: n rows are inserted after template row 4 and
            // each is given a copy of that row's formatting and height.
            this.Spread_Report.ActiveSheet.AddRows(5, ct.Tables[0].Rows.Count);
            subBar.Maximum = ct.Tables[0].Rows.Count;
            for (int i = 0; i < ct.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                this.Spread_Report.ActiveSheet.CopyRange(4, 0, i + 1 + 4, 0, 1, 9, false);
                //复制行高
                this.Spread_Report.ActiveSheet.Rows[4 + i + 1].Height = this.Spread_Report.ActiveSheet.Rows[4].Height;
            }
            mainBar.Value = 65;
            subBar.Maximum = ct.Tables[0].Rows.Count;
            for (int i = 0; i < ct.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                // Column 3 is CONSTDEP; when a department with that code exists, its NAME replaces
                // the code before the row is written.
                string ofct = ct.Tables[0].Rows[i][3].ToString();
                System.Data.DataRow[] rows = dp.Tables[0].Select("CODE = '" + ofct + "'");
                if (rows.Length > 0)
                {
                    ct.Tables[0].Rows[i][3] = rows[0]["NAME"].ToString();
                }
                for (int j = 2; j < ct.Tables[0].Columns.Count; j++)
                {
                    // Each sheet column is the table column minus two, so columns 0 to 7 receive
                    // CTCTENGN, department, CTCTPRICE, CHANGEDPRC, THISWEEK, TOTALNUM, NEXTWEEK
                    // and PERCENT.
                    this.Spread_Report.ActiveSheet.Cells[i + 4, j - 2].Value = ct.Tables[0].Rows[i][j];
                }
            }
            subBar.Value = 0;
            mainBar.Value = 75;
            // Hides the spare copied row below the data, or the template row when there were no
            // records.
            this.Spread_Report.ActiveSheet.Rows[4 + ct.Tables[0].Rows.Count].Height = 0;
            this.Spread_Report.ActiveSheet.Cells["B1"].Value = BizCommon.GetNodeText(this.TreeView_List.SelectedNode, "@PRJ");
            this.Spread_Report.ActiveSheet.Cells["B3"].Value = sWeek + " - " + eWeek;
            // Setting 100 and then 0 resets the bar for the next export.
            mainBar.Value = 100;
            mainBar.Value = 0;
        }

        /// <summary>
        /// Sums col1 times col2 over the first table of Dst, rounding each product to two places
        /// first, e.g. rows (2, 10.1234) and (1.5, 3) give 20.25 + 4.5 = 24.75.
        /// </summary>
        private object Compute(System.Data.DataSet Dst,string col1,string col2)
        {
            System.Data.DataTable tab = new DataTable();
            tab.Columns.Add(new DataColumn("N", typeof(decimal)));
            // The catch skips rows that fail, such as non-numeric text or a missing column; an
            // empty cell counts as 0.
            for (int i = 0; i < Dst.Tables[0].Rows.Count; i++)
            {
                try
                {
                    string C1 = Dst.Tables[0].Rows[i][col1].ToString();
                    string C2 = Dst.Tables[0].Rows[i][col2].ToString();
                    decimal c1 = 0;
                    decimal c2 = 0;
                    if (C1 != "")
                    {
                        c1 = decimal.Parse(C1);
                    }
                    if (C2 != "")
                    {
                        c2 = decimal.Parse(C2);
                    }
                    decimal product = c1 * c2;
                    // A zero product formats as an empty string, which the decimal column rejects,
                    // so zero rows are dropped without changing the sum.
                    string str = product.ToString(".##");
                    DataRow dr = tab.NewRow();
                    dr[0] = str;
                    tab.Rows.Add(dr);
                }
                catch
                { }
            }
            // SUM over a table with no rows returns DBNull.Value, which callers see as a non-null
            // object.
            return tab.Compute("SUM(N)", "");
        }
        #endregion 

        #region 导出周完成情况
        /// <summary>
        /// Builds the weekly quantity-completion sheet from the project's part list. It computes
        /// figures only for leaf NOCODE entries and writes parent entries as label rows.
        /// </summary>
        protected virtual void ExportRPT_002(DateTime ExportDate)
        {
            // Dropping the time part makes the plan-period comparison treat ExportDate as midnight
            // of that day.
            ExportDate = ExportDate.Date;
            mainBar.Maximum = 100;
            mainBar.Value = 5;
            //获取Excel表格
            string sWeek = "";
            string eWeek = "";
            byte[] file = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", "RPT-002", "EXPRESSION", 1024 * 10);
            mainBar.Value = 10;
            System.IO.MemoryStream stream = new System.IO.MemoryStream(file);
            stream.Position = 0;
            FarPoint.Win.Spread.Model.SpreadSerializer.OpenXml(this.Spread_Report, stream);
            stream.Close();
            mainBar.Value = 15;
            //显示数据
            string getSubsctSQLStr = "select NOCODE,DESCRIPTION,UNITNAME,SUM(SANCTIONNUM) AS SANCTIONNUM FROM BIZ_PRG_PARTLIST where OFPRJ = '" + EscapeSqlText(prj) + "' AND NOCODE <> '' AND NOCODE IS NOT NULL " +
                " GROUP BY NOCODE,DESCRIPTION,UNITNAME ORDER BY NOCODE,DESCRIPTION,UNITNAME ";
            // Rows are grouped by NOCODE, DESCRIPTION and UNITNAME, so SANCTIONNUM is the planned
            // total per group, and ordering by NOCODE puts each code before the longer codes that
            // extend it.
            object service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
            System.Data.DataSet Dst = service as System.Data.DataSet;
            mainBar.Value = 25;
            getSubsctSQLStr = "select ID,STARTTM,ENDTM,OFCONT FROM BIZ_PRG_PLANMAIN where OFPRJ = '" + EscapeSqlText(prj) + "' ORDER BY STARTTM";
            service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
            System.Data.DataSet MPlanDst = service as System.Data.DataSet;
            // The added columns take indexes 4 to 7 after NOCODE, DESCRIPTION, UNITNAME and
            // SANCTIONNUM, matching the eight sheet columns written later.
            Dst.Tables[0].Columns.Add(new DataColumn("THISWEEK",typeof(decimal)));
            Dst.Tables[0].Columns.Add(new DataColumn("TOTALNUM", typeof(decimal)));
            Dst.Tables[0].Columns.Add(new DataColumn("NEXTWEEK", typeof(decimal)));
            Dst.Tables[0].Columns.Add(new DataColumn("PERCENT", typeof(decimal)));
            mainBar.Value = 35;
            subBar.Maximum = Dst.Tables[0].Rows.Count;
            // deledRow collects the NOCODE values treated as leaves; the fill loop writes full
            // rows only for those.
            System.Collections.Specialized.StringCollection deledRow = new System.Collections.Specialized.StringCollection();
            for (int i = 0; i < Dst.Tables[0].Rows.Count; i++)
            {
                //无限极数据
                subBar.Value = i + 1;
                string nocode = Dst.Tables[0].Rows[i]["NOCODE"].ToString();
                // A code counts as a parent when any other row's NOCODE starts with it. With 01,
                // 0101 and 0102, "01" matches three rows and is skipped, while "0101" matches only
                // itself and is processed.
                System.Data.DataRow[] sub = Dst.Tables[0].Select("NOCODE LIKE '" + nocode + "%'");
                if (sub.Length > 1)
                {
                    continue;
                }
                if (!deledRow.Contains(nocode))
                {
                    deledRow.Add(nocode);
                }
                // ofct holds this row's planned SANCTIONNUM, the base of the percentage.
                string ofct = Dst.Tables[0].Rows[i]["SANCTIONNUM"].ToString();
                // The period lookup here does not filter on OFCONT and takes the earliest project
                // plan that covers ExportDate. A leaf without such a plan stays in deledRow and is
                // written with empty figures.
                System.Data.DataRow[] rows = MPlanDst.Tables[0].Select("STARTTM <='" + ExportDate + "' AND ENDTM >= '" + ExportDate + "'");
                if (rows.Length == 0)
                { continue; }
                try
                {
                    sWeek = DateTime.Parse(rows[0]["STARTTM"].ToString()).ToShortDateString();
                    eWeek = DateTime.Parse(rows[0]["ENDTM"].ToString()).ToShortDateString();
                }
                catch
                { }
                // THISWEEK sums progress quantities for this code whose STARTTM falls between the
                // period's short-date strings.
                getSubsctSQLStr = "select sum(SANCTIONNUM) FROM BIZ_PRG_PRG where OFPRJ = '" + EscapeSqlText(prj) + "' AND  STARTTM >= '" + EscapeSqlText(sWeek) + "' AND  STARTTM <= '" + EscapeSqlText(eWeek) + "' AND NOCODE = '" + EscapeSqlText(nocode) + "'";

                service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
                System.Data.DataSet Dst_1 = service as System.Data.DataSet;
                if (Dst_1.Tables[0].Rows.Count > 0)
                {
                    object obj = Dst_1.Tables[0].Rows[0][0].ToString();
                    if (obj.ToString() != "")
                    {
                        Dst.Tables[0].Rows[i]["THISWEEK"] = obj;
                    }
                }
                //累计完成
                getSubsctSQLStr = "select sum(SANCTIONNUM) FROM BIZ_PRG_PRG where OFPRJ = '" + EscapeSqlText(prj) + "' AND NOCODE = '" + EscapeSqlText(nocode) + "'";
                service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
                System.Data.DataSet Dst_2 = service as System.Data.DataSet;
                // tnum is the cumulative quantity used for the percentage and stays 0 when nothing
                // was recorded.
                double tnum = 0.0;
                if (Dst_2.Tables[0].Rows.Count > 0)
                {
                    object obj = Dst_2.Tables[0].Rows[0][0].ToString();
                    if (obj.ToString() != "")
                    {
                        tnum = double.Parse(obj.ToString());
                        Dst.Tables[0].Rows[i]["TOTALNUM"] = obj;
                    }
                }
                //施工进度
                if ((ofct.Trim() != "") && (ofct.Trim() != "0"))
                {
                    // PERCENT is cumulative over planned quantity times 100, e.g. 45 / 180 * 100 =
                    // 25. A zero plan hits the continue and so skips the next-week figure, and a
                    // parse failure stores 0.
                    try
                    {
                        if (double.Parse(ofct) == 0.0)
                        { continue; }
                        double per = tnum / double.Parse(ofct) * 100;
                        decimal perc = 0;
                        if (per.ToString(".##") != "")
                        {
                            perc = decimal.Parse(per.ToString(".##"));
                        }
                        Dst.Tables[0].Rows[i]["PERCENT"] = perc;
                    }
                    catch
                    {
                        Dst.Tables[0].Rows[i]["PERCENT"] = 0;
                    }
                }
                //查询下周计划
                rows = MPlanDst.Tables[0].Select("STARTTM >'" + eWeek + "'", "STARTTM");
                if (rows.Length == 0)
                { continue; }
                string nprgid = rows[0]["ID"].ToString();
                string nsWeek = rows[0]["STARTTM"].ToString();
                string neWeek = rows[0]["ENDTM"].ToString();
                getSubsctSQLStr = "select sum(SANCTIONNUM) FROM BIZ_PRG_MPLAN where OFPRJ = '" + EscapeSqlText(prj) + "' AND NOCODE = '" + EscapeSqlText(nocode) + "' AND OFPLAN IN " +
                                  "(select ID from BIZ_PRG_PLANMAIN where OFPRJ = '" + EscapeSqlText(prj) + "' AND STARTTM >= '" + EscapeSqlText(nsWeek) + "' AND  ENDTM <='" + EscapeSqlText(neWeek) + "')";
                service = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getSubsctSQLStr });
                System.Data.DataSet Dst_3 = service as System.Data.DataSet;
                if (Dst_3.Tables[0].Rows.Count > 0)
                {
                    object obj = Dst_3.Tables[0].Rows[0][0].ToString();
                    if (obj.ToString() != "")
                    {
                        Dst.Tables[0].Rows[i]["NEXTWEEK"] = obj;
                    }
                }
            }
            subBar.Value = 0;
            mainBar.Value = 45;
            // Same layout step as the other exports: rows are inserted after template row 4 and
            // given its first nine cells and its height.
            this.Spread_Report.ActiveSheet.AddRows(5, Dst.Tables[0].Rows.Count);
            subBar.Maximum = Dst.Tables[0].Rows.Count;
            for (int i = 0; i < Dst.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                this.Spread_Report.ActiveSheet.CopyRange(4, 0, i + 1 + 4, 0, 1, 9, false);
                //复制行高
                this.Spread_Report.ActiveSheet.Rows[4 + i + 1].Height = this.Spread_Report.ActiveSheet.Rows[4].Height;
            }
            subBar.Value = 0;
            mainBar.Value = 55;
            subBar.Maximum = Dst.Tables[0].Rows.Count;
            for (int i = 0; i < Dst.Tables[0].Rows.Count; i++)
            {
                subBar.Value = i + 1;
                string nocode = Dst.Tables[0].Rows[i]["NOCODE"].ToString();
                // k is a one-based running number that takes the place of NOCODE in column 0 of
                // the sheet.
                int k = i + 1;
                // Parent codes get only the number and DESCRIPTION; column 7 is emptied and
                // switched to a text cell, so the template's cell there shows nothing.
                if (!deledRow.Contains(nocode))
                {
                    for (int j = 0; j <= 1; j++)
                    {
                        if (j == 0)
                        {
                            this.Spread_Report.ActiveSheet.Cells[i + 4, j].Value = k;
                        }
                        else
                        {
                            this.Spread_Report.ActiveSheet.Cells[i + 4, j].Value = Dst.Tables[0].Rows[i][j];
                        }
                    }
                    this.Spread_Report.ActiveSheet.Cells[i + 4, 7].Value = System.DBNull.Value;
                    this.Spread_Report.ActiveSheet.Cells[i + 4, 7].CellType = new FarPoint.Win.Spread.CellType.TextCellType();
                }
                else
                {
                    // Leaf rows copy table columns 1 to 7, DESCRIPTION through PERCENT, into the
                    // same sheet columns after the running number.
                    for (int j = 0; j < Dst.Tables[0].Columns.Count; j++)
                    {
                        if (j == 0)
                        {
                            this.Spread_Report.ActiveSheet.Cells[i + 4, j].Value = k;
                        }
                        else
                        {
                            this.Spread_Report.ActiveSheet.Cells[i + 4, j].Value = Dst.Tables[0].Rows[i][j];
                        }
                    }
                }
            }
            subBar.Value = 0;
            mainBar.Value = 75;
            // Hides the spare copied row, then writes the project text to B1, the sheet title to
            // F1 and the last period parsed in the loop to B3.
            this.Spread_Report.ActiveSheet.Rows[4 + Dst.Tables[0].Rows.Count].Height = 0;
            this.Spread_Report.ActiveSheet.Cells["B1"].Value = BizCommon.GetNodeText(this.TreeView_List.SelectedNode, "@PRJ");
            this.Spread_Report.ActiveSheet.Cells["F1"].Value = "周工程量完成情况";
            this.Spread_Report.ActiveSheet.Cells["B3"].Value = sWeek + " - " + eWeek;
            mainBar.Value = 100;
            mainBar.Value = 0;
        }

        #endregion 
    }
}

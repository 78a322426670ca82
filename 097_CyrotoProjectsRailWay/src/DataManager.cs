/*
 * Builds a comparison report on a spreadsheet sheet from project test records in BIZ_CDR_PRJDATA.
 * The caller passes the sheet and the filter values in a dictionary. The method writes a week or
 * month label and the date range into the header, then runs four queries: the distinct project
 * modes, their names, counts per mode and trial type, and reported counts split by correctness. It
 * then copies the template row once per mode, fills one row per mode and hides the template copy
 * that is left over at the end.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

namespace Cyroto.Projects.RailWay
{
    public partial class DataManager:Cyroto.Bases.ControlStandard
    {
        /// <summary>
        /// Grid control and its view, protected so derived controls can reach them.
        /// </summary>
        protected IS.VELVETO.WinUI.DataExpress.Grid.GridControl gridControl1;
        protected IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView gridView1;
        protected System.Data.DataSet _GridViewSet;
        private System.Windows.Forms.ToolStripMenuItem thisRPT;
        protected System.Windows.Forms.Panel LeftPanel;
        protected System.Windows.Forms.Panel RightPanel;
        protected System.Windows.Forms.Panel MiddlePanel;
        private Cyroto.Client.BizUIS.BizUIS LeftBizLoadTree;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null is passed through, and concatenating it yields an empty
        /// literal ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 比较报告
        /// </summary>
        /// <param name="ModelID"></param>
        /// <param name="e"></param>
        public virtual void dataEditor_NewCompareReport(string ModelID, Cyroto.Interfaces.ValueItemArgs e)
        {
            // Every key is read straight from e.ItemValues, so a missing key throws, and a value
            // of the wrong type becomes null through the "as" casts.
            FarPoint.Win.Spread.SheetView ssheetView1 = ((System.Collections.Generic.Dictionary<string, object>)e.ItemValues)["SHEET"] as FarPoint.Win.Spread.SheetView;
            string Code = ((Dictionary<string, object>)e.ItemValues)["ProjectCode"] as string; //检测项目
            string DepartMent = ((Dictionary<string, object>)e.ItemValues)["DepartmentCode"] as string;
            string CT = ((Dictionary<string, object>)e.ItemValues)["CTCode"] as string;
            string Cond = ((Dictionary<string, object>)e.ItemValues)["Conditon"] as string;
            // Both dates round-trip through ToString, so a value that does not parse as a date
            // throws before anything is written to the sheet.
            DateTime DTB = Convert.ToDateTime(((Dictionary<string, object>)e.ItemValues)["DateTimeB"].ToString());  //开始日期
            DateTime DTE = Convert.ToDateTime(((Dictionary<string, object>)e.ItemValues)["DateTimeE"].ToString());  //结束日期
            // Spans of more than seven whole days get the month label, so 1st to 31st (30 days) is
            // monthly and 1st to 8th (7 days) is weekly.
            if ((DTE - DTB).Days > 7)
            {
                ssheetView1.Cells["g2"].Text = "月报";
            }
            else
            {
                ssheetView1.Cells["g2"].Text = "周报";
            }
            // The raw dictionary values are written, not the parsed dates, so the header shows the
            // dates exactly as the caller supplied them.
            ssheetView1.Cells["I2"].Text = ((Dictionary<string, object>)e.ItemValues)["DateTimeB"] as string;  //开始日期

            ssheetView1.Cells["L2"].Text = ((Dictionary<string, object>)e.ItemValues)["DateTimeE"] as string; //结束日期
            String StrSQL = "select distinct prjmode from BIZ_CDR_PRJDATA ";
            // A caller-supplied condition replaces the project, department and CT filter entirely;
            // only when it is empty is that filter built from the three codes.
            if (String.IsNullOrEmpty(Cond))
                Cond = " OFPRJITEM = '" + EscapeSqlLiteral(Code) + "' AND OFDEP = '" + EscapeSqlLiteral(DepartMent) + "' AND CTNUM = '" + EscapeSqlLiteral(CT) + "'";
            // Always appended, so Cond is never empty after this line; it excludes eight fixed
            // prjmode values and any row whose OTHER is '1'.
            Cond += " AND prjmode <> '6c569398-1ae4-4b95-a534-c9a8e5f41144'and PrjMode <> '64b3b18b-b7c9-489e-b376-8fc0dfc444de'  and  PrjMode <> '72d8b1c3-950b-43bf-9a69-02e44d84e21e' and  PrjMode <> '3ce24a14-d9ab-4535-94db-3869ff89313e' and  PrjMode <> 'ff97e4d6-02f1-4a89-b7c6-698651f0cf9a' and  prjmode <> '5098b439-ee3b-4ef3-a452-0e039f458353' and  prjmode <> '5bcfea34-48d6-45b7-ba75-d54313ad66f8' and  prjmode <> '28e7f274-0d3d-439c-ba8a-4d33bbc46486' AND (OTHER IS NULL OR OTHER <> '1')";
            //过滤掉功能性试验组车推车
            if (!String.IsNullOrEmpty(Cond))
            {
                StrSQL += " where (" + Cond + ")";
            }
            // One row per distinct mode that passes the filter; each such row becomes one line of
            // the report.
            System.Data.DataSet ds = Cyroto.Client.DACClient.GetDataSet(StrSQL);
            if (ds.Tables[0].Rows.Count == 0)
            {
                // With no matching modes the sheet keeps only the header cells written above and
                // its single template row.
                return;
            }
            // Reuses the mode query as a subquery to fetch the display name (MODE) of each mode
            // ID.
            String StrSQLPT = "select ID,MODE from BIZ_CDR_PRJMODE where id in (" + StrSQL + ")";
            System.Data.DataSet dsPT = Cyroto.Client.DACClient.GetDataSet(StrSQLPT);

            String strEx = "";
            if (!String.IsNullOrEmpty(Cond))
            {
                // Counts all matching records per mode and trial type; these feed the count
                // columns.
                strEx = "select prjmode,TRYTYPE ,count(ID) AS NUM  from BIZ_CDR_PRJDATA Where (" + Cond + ") " + " AND prjmode  IN (" + StrSQL + ") " + "GROUP BY prjmode,TRYTYPE  ";
            }
            else
            {
                strEx = "select prjmode,TRYTYPE ,count(ID) AS NUM  from BIZ_CDR_PRJDATA Where  prjmode  IN (" + StrSQL + ") " + "GROUP BY prjmode,TRYTYPE  ";
            }
            System.Data.DataSet dsEx = Cyroto.Client.DACClient.GetDataSet(strEx);
            String strOHaveResult = "";
            if (!String.IsNullOrEmpty(Cond))
            {
                // Counts only records with a non-empty REPORTDATE, also grouped by ISCORRECT so
                // the sums below can be narrowed to ISCORRECT = 1.
                strOHaveResult = "select prjmode,TRYTYPE ,count(ID) AS NUM,ISCORRECT  from BIZ_CDR_PRJDATA Where "
                    + " REPORTDATE <> '' AND REPORTDATE IS NOT NULL " + " AND (" + Cond + ") " + " AND prjmode  IN (" + StrSQL + ") " + "GROUP BY prjmode,TRYTYPE,ISCORRECT  ";
            }
            else
            {
                strOHaveResult = "select prjmode,TRYTYPE ,count(ID) AS NUM,ISCORRECT  from BIZ_CDR_PRJDATA Where "
                  + " REPORTDATE <> '' AND REPORTDATE IS NOT NULL " + " AND "
                  + " prjmode  IN (" + StrSQL + ") " + "GROUP BY prjmode,TRYTYPE,ISCORRECT  ";
            }
            System.Data.DataSet dsOHaveResult = Cyroto.Client.DACClient.GetDataSet(strOHaveResult);

            // Inserts one row per mode after the template at row 5; with 3 modes, rows 6 to 8 are
            // inserted and each receives a copy of the template.
            ssheetView1.AddRows(6, ds.Tables[0].Rows.Count);
            for (Int32 i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Copies template row 5 across all columns into the inserted row, keeping its
                // formatting and height.
                ssheetView1.CopyRange(5, 0, 5 + i + 1, 0, 1, ssheetView1.ColumnCount, false);          // 复制模板
                ssheetView1.Rows[5 + i + 1].Height = ssheetView1.Rows[5].Height;       // 设置行高
            }
            for (Int32 i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                String prtID = ds.Tables[0].Rows[i]["prjmode"].ToString();
                String prjName = "";
                // If the ID has no match in the name table, the name cell is left empty.
                System.Data.DataRow[] drPTS = dsPT.Tables[0].Select("ID = '" + prtID + "'");
                if (drPTS.Length != 0)
                {
                    prjName = drPTS[0]["MODE"].ToString();
                }
                //01  02 03 
                String type01 = "";
                // Compute returns DBNull when no row matches; its ToString is an empty string,
                // which the block further down turns into "0".
                Object valdb = dsEx.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "' AND TRYTYPE = '01'");
                if (valdb != null)
                {
                    type01 = valdb.ToString();
                }
                String type02 = "";
                valdb = dsEx.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "' AND TRYTYPE = '02'");
                if (valdb != null)
                {
                    type02 = valdb.ToString();
                }
                String type03 = "";
                valdb = dsEx.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "' AND TRYTYPE = '03'");
                if (valdb != null)
                {
                    type03 = valdb.ToString();
                }
                String typesum = "";
                // Sums every trial type of the mode, not just 01 to 03.
                valdb = dsEx.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "'");
                if (valdb != null)
                {
                    typesum = valdb.ToString();
                }
                String haveresult01 = "";
                valdb = dsOHaveResult.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "' AND TRYTYPE = '01'");
                if (valdb != null)
                {
                    haveresult01 = valdb.ToString();
                }
                String haveresult01_CE = "";
                // Same filter narrowed to records marked correct, giving the numerator of the
                // ratio shown in column 9.
                valdb = dsOHaveResult.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "' AND TRYTYPE = '01' AND ISCORRECT =1 ");
                if (valdb != null)
                {
                    haveresult01_CE = valdb.ToString();
                }
                String haveresult02 = "";
                valdb = dsOHaveResult.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "' AND TRYTYPE = '02'");
                if (valdb != null)
                {
                    haveresult02 = valdb.ToString();
                }
                String haveresult02_CE = "";
                valdb = dsOHaveResult.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "' AND TRYTYPE = '02' AND ISCORRECT =1 ");
                if (valdb != null)
                {
                    haveresult02_CE = valdb.ToString();
                }
                String haveresult03 = "";
                valdb = dsOHaveResult.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "' AND TRYTYPE = '03'");
                if (valdb != null)
                {
                    haveresult03 = valdb.ToString();
                }
                String haveresult03_CE = "";
                valdb = dsOHaveResult.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "' AND TRYTYPE = '03' AND ISCORRECT =1 ");
                if (valdb != null)
                {
                    haveresult03_CE = valdb.ToString();
                }
                String haveresultsum = "";
                valdb = dsOHaveResult.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "'");
                if (valdb != null)
                {
                    haveresultsum = valdb.ToString();
                }
                String haveresultsum_CE = "";
                valdb = dsOHaveResult.Tables[0].Compute("sum(NUM)", "prjmode = '" + prtID + "' AND ISCORRECT =1 ");
                if (valdb != null)
                {
                    haveresultsum_CE = valdb.ToString();
                }
                // Turns every missing sum into "0" so each cell shows a number.
                if (type01 == "")
                    type01 = "0";
                if (type02 == "")
                    type02 = "0";
                if (type03 == "")
                    type03 = "0";
                if (typesum == "")
                    typesum = "0";
                if (haveresult01 == "")
                    haveresult01 = "0";
                if (haveresult01_CE == "")
                    haveresult01_CE = "0";
                if (haveresult02 == "")
                    haveresult02 = "0";
                if (haveresult02_CE == "")
                    haveresult02_CE = "0";
                if (haveresult03 == "")
                    haveresult03 = "0";
                if (haveresult03_CE == "")
                    haveresult03_CE = "0";
                if (haveresultsum == "")
                    haveresultsum = "0";
                if (haveresultsum_CE == "")
                    haveresultsum_CE = "0";
                // Report rows are numbered from 1 while the loop index starts at 0.
                Int32 x = i + 1;
                // Data fills rows 5 up to 4 + count, starting on the template row itself; with 3
                // modes that is rows 5, 6 and 7.
                ssheetView1.Cells[5 + i, 1].Text = x.ToString();
                ssheetView1.Cells[5 + i, 2].Text = prjName;
                ssheetView1.Cells[5 + i, 5].Text = type01;
                ssheetView1.Cells[5 + i, 6].Text = type02;
                ssheetView1.Cells[5 + i, 7].Text = type03;
                ssheetView1.Cells[5 + i, 8].Text = typesum;
                // Columns 9 to 11 show correct over reported per trial type, for example "2/5";
                // columns 12 and 13 give the totals separately.
                ssheetView1.Cells[5 + i, 9].Text = haveresult01_CE + "/" + haveresult01;
                ssheetView1.Cells[5 + i, 10].Text = haveresult02_CE + "/" + haveresult02;
                ssheetView1.Cells[5 + i, 11].Text = haveresult03_CE + "/" + haveresult03;
                ssheetView1.Cells[5 + i, 12].Text = haveresultsum;
                ssheetView1.Cells[5 + i, 13].Text = haveresultsum_CE;
            }
            // The last copy, at row 5 + count (row 8 with 3 modes), is never filled because
            // filling starts on the template row, so it is hidden.
            ssheetView1.Rows[5 + ds.Tables[0].Rows.Count].Visible = false;
            // Recalculates the sheet so any template formulas reflect the values just written.
            ssheetView1.RecalculateAll();
        }
    }
}

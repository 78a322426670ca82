/*
 * Shows one month of the biz_gz payroll rows in a spread grid, where they can be edited,
 * recalculated, printed, exported and locked. On load, SetView creates the grid's only sheet; a
 * condition dialog then picks the year and month into iYear and iMonth. InitData fills the shared
 * field dt for that month and binds its DefaultView to the sheet. If the month has no rows,
 * InitData first copies them from the previous month. Every toolbar handler reads iYear and iMonth
 * and the service agent's GetDataTable and Update calls. Many handlers then reload dt, rebind it
 * and reapply the same column widths and visibility rules. A row in biz_oth_paylock for the month
 * hides the editing buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using System.Runtime.InteropServices;
using ERPBOMS;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Cyroto.Client.BizUI;
using Cyroto.Common.BizCommon;
using Cyroto.Client.Report;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using Cyroto.Common.Encoder;
using ICSharpCode.TextEditor.Actions;

namespace ERPBOMS
{
    public partial class FrmReport : System.Windows.Forms.Form
    {
        public GridControl gridControl1;

        private IS.VELVETO.WinUI.DataExpress.Grid.GridControl gridControl;
        IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Holds the current month's biz_gz rows; handlers replace it on each reload. Its
        /// DefaultView is the grid's data source, so the department filter set from the tree acts
        /// on what the grid shows.
        /// </summary>
        public System.Data.DataTable dt;
        private System.Windows.Forms.DataGridView dgvRpt = null;
        private System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
        private System.Windows.Forms.Form frmFormula = new System.Windows.Forms.Form();
        private string SelectItems = "";
        
        /// <summary>
        /// Gets the FORMULA text of the first biz_oth_formula row during load, or stays empty when
        /// that table has no rows.
        /// </summary>
        public string sRule; 
        
        #region UI设计部分
        private System.Windows.Forms.Button cmdUpdate;
        private System.Windows.Forms.Button cmdDel;
        private System.Windows.Forms.Button cmdAdd;
        private System.Windows.Forms.ToolStrip toolStrip1;
        protected System.Windows.Forms.ToolStripButton tb_Save;
        protected System.Windows.Forms.ToolStripButton tb_Calu;
        protected System.Windows.Forms.ToolStripButton tb_print;
        protected System.Windows.Forms.ToolStripButton tb_privew;
        protected System.Windows.Forms.ToolStripButton tb_export;
        protected System.Windows.Forms.ToolStripButton tb_exit;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.ToolStripButton toolStripButton1;
        protected System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        
        /// <summary>
        /// Year and month of the report, defaulting to the current date until the condition dialog
        /// overwrites them; every query, save and lock in this form is keyed on these two values.
        /// </summary>
        protected int iYear = System.DateTime.Now.Year;  

        protected int iMonth = System.DateTime.Now.Month;  

        protected System.Windows.Forms.ToolStripButton toolStripButton3;

        protected System.Windows.Forms.ToolStripButton toolStripButton4;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

        protected System.Windows.Forms.ToolStripButton toolStripButton2;

        /// <summary>
        /// Tracks whether the freeze button has frozen columns, so the same button toggles between
        /// freezing and unfreezing.
        /// </summary>
        private bool isFro = false;

        private System.Windows.Forms.SplitContainer splitContainer1;

        /// <summary>
        /// Created and added by SetView; the designer adds no sheets, so Sheets[0] and ActiveSheet
        /// elsewhere refer to this sheet once SetView has run.
        /// </summary>
        protected FarPoint.Win.Spread.SheetView fpGridSheetView;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_Date;
        protected System.Windows.Forms.ToolStripButton tb_import;

        private System.Drawing.Graphics g = null;

        /// <summary>
        /// Pay categories and their formulas loaded at form load; tb_Calu reloads the categories
        /// and uses its own local formula table per category.
        /// </summary>
        private DataTable dtPAYSort = null;
        private DataTable dtFLA = null;
        /// <summary>
        /// Department code chosen by the last tree double-click, or empty when the chosen node has
        /// an empty code.
        /// </summary>
        private string CurrentDepCode = "";
        /// <summary>
        /// Spreadsheet column indexes found while importing attendance. -1 means a column was not
        /// found, and the import then skips that field. As fields they keep their values from an
        /// earlier import when a later file lacks a header.
        /// </summary>
        private int ItemCol = 0;
        private int NameCol = 0;
        private int HolidayCol = -1;
        private int FeastCol = -1;
        private int NightCol = -1;
        protected FarPoint.Win.Spread.FpSpread fpGrid;
        private System.Windows.Forms.TreeView treeView1;

        protected System.Windows.Forms.ToolStripButton lockToolStripButton;
        protected System.Windows.Forms.ToolStripButton unlockToolStripButton;
        private System.Windows.Forms.ToolStripButton orderToolStripButton;
        private System.Windows.Forms.ToolStripButton OthMonthToolStripButton;

        #endregion

        /// <summary>
        /// InitializeComponent runs inside a try whose catch is empty, so a failure while building
        /// the controls still returns a form; the title set here is later reset by the load
        /// handler.
        /// </summary>
        public FrmReport()
        {

            try
            {
                InitializeComponent();
                this.Text = "工资报表";
            }
            catch
            { 
            }
        }
        /// <summary>
        /// Builds a separate grid control bound to a new view, docks it to fill the form and brings
        /// it in front of the other controls.
        /// </summary>
        private void InitGridControl()
        {
            try
            {
                gridControl = new GridControl();
                gridView1 = new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView();

                gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
                //
                // gridControl
                //
                this.gridControl.EmbeddedNavigator.Name = "";
                this.gridControl.Location = new System.Drawing.Point(0, 96);
                this.gridControl.MainView = this.gridView1;
                this.gridControl.Name = "gridControl";
                this.gridControl.Size = new System.Drawing.Size(645, 308);
                this.gridControl.TabIndex = 10;
                this.gridControl.Text = "gridControl2";
                // 
                // gridView1
                // 
                this.gridView1.Name = "gridView1";
                this.gridView1.UserColumnFilter = null;

                 this.Controls.Add(this.gridControl);
                this.gridControl.Dock = DockStyle.Fill;
                this.gridControl.BringToFront();
            }
            catch
            {
            }
        }



        /// <summary>
        /// Load runs in a fixed order: SetView must come before InitData, because InitData assigns
        /// the sheet's DataSource. Any exception resets the cursor and closes the form without a
        /// message.
        /// </summary>
        public virtual void frmReport_Load(object sender, System.EventArgs e)
        {

            try
            {
                SetView();
                if (this.DesignMode)
                {
                    return;
                }

                // The user named lead with role 002 loses save, formula, recalculate and
                // staff-refresh before any data loads.
                if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName == "lead" && Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleCode == "002")
                {
                    this.tb_Save.Visible = false;
                    this.toolStripButton1.Visible = false;
                    this.tb_Calu.Visible = false;
                    this.toolStripButton2.Visible = false;
                }
                lbl_Date.Text = "";
                FrmReportCond frmCond = new FrmReportCond();
                // Cancelling the condition dialog closes the form; otherwise the chosen year and
                // month are parsed and that month is loaded.
                if (frmCond.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    iYear = System.Convert.ToInt32(frmCond.dud_Year.Text);
                    iMonth = System.Convert.ToInt32(frmCond.cmb_Month.Text);
                    InitData(iYear, iMonth);
                }
                else
                {
                    Close();
                    this.Cursor = Cursors.Default;
                }
                this.Cursor = Cursors.WaitCursor;
                this.Text += " [正在调数据请稍等...]";
                ToolStripButton tbDesign = new ToolStripButton("报表设计");
                tbDesign.ToolTipText = "报表设计";
                tbDesign.Click += new EventHandler(ToolBtnReportDesign_Click);
                toolStrip1.Items.Add(tbDesign);

                SizeF s;
                // Each width is twice the label's measured width, for example a label measuring 40
                // units becomes 80 wide. Key and code columns are hidden and the name and project
                // columns locked, and the same chain is repeated after every reload.
                foreach (FarPoint.Win.Spread.Column c in fpGrid.ActiveSheet.Columns)
                {
                    s = this.CreateGraphics().MeasureString(c.Label, this.Font);
                    c.Width = s.Width * 2;
                    if (c.DataField == "id")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "年")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "月")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "人员编码")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "机构编码")
                    {
                        c.Visible = false;
                    }

                    else if (c.DataField == "姓名")
                    {
                        c.Locked = true;
                    }
                    else if (c.DataField == "工程项目")
                    {
                        c.Locked = true;
                    }
                    else if (c.DataField == "改税后应发金额") { continue; }
                    else if (c.DataField == "PAYTYPE") { c.Visible = false;  continue; }

                }

                Cyroto.Client.BizUIS.BizUIS tree1 = new Cyroto.Client.BizUIS.BizUIS();
                // Fills the tree with department nodes; removing the handler before adding it
                // keeps exactly one double-click subscription.
                tree1.LoadTrees(treeView1, "DEP");
                treeView1.NodeMouseDoubleClick -= new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
                treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);

                //初始化系数规则查询
                sRule = "";
                // Ensures biz_oth_formula holds a row. When it is empty, a row with a new GUID and
                // the empty rule is added and saved, so later loads read that row instead.
                DataTable formulas = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_formula" }) as DataTable;
                if (formulas.Rows.Count > 0)
                {
                    sRule = formulas.Rows[0]["FORMULA"].ToString();
                }
                else
                {
                    DataRow dr = formulas.NewRow();
                    dr["ID"] = Guid.NewGuid();
                    dr["FORMULA"] = sRule;
                    formulas.Rows.Add(dr);
                    object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { formulas }); 
                }
                this.Cursor = Cursors.Default;
                this.Text = "工资报表";
                lbl_Date.Text = iYear.ToString() + "年" + iMonth.ToString() + "月";
                this.dtPAYSort = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_paysort" }) as DataTable;
                this.dtFLA = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_payformula " }) as DataTable;
                // Any biz_oth_paylock row for the chosen year and month marks the month as locked
                // and hides every editing button, including refresh order.
                DataTable payLocks = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_paylock where year = " + iYear.ToString() + " and month = " + iMonth.ToString() }) as System.Data.DataTable;
                if (payLocks != null)
                {
                    if (payLocks.Rows.Count > 0)
                    {
                        this.tb_Save.Visible = false;
                        this.toolStripButton1.Visible = false;
                        this.tb_Calu.Visible = false;
                        this.toolStripButton2.Visible = false;
                        this.tb_import.Visible = false;
                        this.lockToolStripButton.Visible = false;
                        this.orderToolStripButton.Visible = false;
                    }
                }
            }
            catch (System.Exception)
            {
                this.Cursor = Cursors.Default;
                Close();
            }

        }
       
        /// <summary>
        /// Double-clicking a department filters the bound view by code prefix: code 01 keeps rows
        /// whose 机构编码 starts with 01, such as 0101 and 0102. A node with an empty code clears the
        /// filter, and column widths are then recomputed.
        /// </summary>
        protected virtual void treeView1_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            Cyroto.Client.Selection sel = (Cyroto.Client.Selection)e.Node.Tag;
            if (sel != null)
            {
                if (sel.Code.Length > 0)
                {
                    this.dt.DefaultView.RowFilter = "机构编码 like '" + sel.Code + "%'";
                    CurrentDepCode = sel.Code;
                }
                else
                {
                    this.dt.DefaultView.RowFilter = "";
                    CurrentDepCode = "";
                }
            }
            SizeF s;
            foreach (FarPoint.Win.Spread.Column c in fpGrid.ActiveSheet.Columns)
            {
                s = this.CreateGraphics().MeasureString(c.Label, this.Font);
                c.Width = s.Width * 2;
            }
        }
      
        /// <summary>
        /// Opens the report design dialog modally; any exception from it is swallowed.
        /// </summary>
        private void ToolBtnReportDesign_Click(object sender, EventArgs e)
        {
            try
            {
                frmReportDesign frmDesign = new frmReportDesign();
                frmDesign.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads one month into dt and binds it. When biz_gz has no rows for that year and month,
        /// the previous month's rows are copied first, with month 1 of year Y copying month 12 of
        /// Y-1. When the previous month is empty too, nothing is copied and the grid shows no rows.
        /// </summary>
        protected virtual void InitData(int iYear,int iMonth)
        {
            //检测数据中是否存在该年和月份的数据
            string strsql = "select id from biz_gz where 年='"+ iYear.ToString() +"' and 月='" + iMonth.ToString() + "' order by 部门_编号,序号";
            dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                new object[] { strsql }) as System.Data.DataTable;
            //如果不存在该年的该月份记录，则把上个月的该记录复制至该月份。
            if (dt.Rows.Count == 0)
            {
                int iLastYear = iYear;
                int iLastMonth = iMonth;
                if (iMonth == 1)
                {
                    iLastYear = iYear - 1;
                    iLastMonth = 12;
                }
                else
                {
                    iLastMonth = iMonth - 1;
                }
                // The copy runs as four statements: select into a temporary table, drop its id, 年
                // and 月 columns, and insert it back with a new id and the new year and month in
                // front. The insert is positional, so biz_gz must begin with id, 年, 月 and its
                // other columns must follow in the temporary table's order.
                string[] sql = new string[4];
                sql[0] = "select * into gz_temp from biz_gz where 年 = " + iLastYear + " and 月 = " + iLastMonth + " ";
                sql[1] = "alter table gz_temp drop column 年,月,id";
                sql[2] = "insert into biz_gz select newid()," + iYear.ToString() + "," + iMonth.ToString() + ",* from gz_temp";
                sql[3] = "drop table gz_temp";
                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[]{sql});
            }
            strsql = "select * from biz_gz where 年='" + iYear.ToString() + "' and 月='" + iMonth.ToString() + "' order by 部门_编号,序号";
            dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                new object[] { strsql }) as System.Data.DataTable;
            // Binding the DefaultView rather than the table lets the tree's RowFilter control
            // which rows the grid shows.
            fpGridSheetView.DataSource = dt.DefaultView;
        }
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {


        }
        private void cmdDel_Click(object sender, System.EventArgs e)
        {


        }
        private void cmdUpdate_Click(object sender, System.EventArgs e)
        {


        }

        /// <summary>
        /// Creates the sheet, adds it to the spread and resets it inside BeginInit and EndInit.
        /// Each call adds one more sheet, and the load handler calls it once.
        /// </summary>
        private void SetView()
        {
            fpGridSheetView = new FarPoint.Win.Spread.SheetView();

            ((System.ComponentModel.ISupportInitialize)(this.fpGridSheetView)).BeginInit();

            this.fpGrid.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpGridSheetView});
            fpGridSheetView.Reset();
            // initialize the sheet
            fpGridSheetView.SheetName = "Sheet1";
            fpGridSheetView.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            fpGridSheetView.RowHeader.Columns.Default.Resizable = false;
            fpGridSheetView.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            ((System.ComponentModel.ISupportInitialize)(this.fpGridSheetView)).EndInit();
        }


        /// <summary>
        /// Stores the chosen node's code in RelCol and closes the helper form frm.
        /// </summary>
        private void tvwUnit_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            Cyroto.Client.Selection sel = (Cyroto.Client.Selection)e.Node.Tag;
            RelCol = sel.Code;
            frm.Close();
        }
        string RelCol = null;

        /// <summary>
        /// Save handler. Nothing is sent when dt has no changes. On a reply of "1", AcceptChanges
        /// marks the rows unchanged, so a second click with no edits returns early.
        /// </summary>
        protected virtual void toolStripButton1_Click(object sender, System.EventArgs e)
        {
            // Adds 1 to the progress bar's Step a hundred times, raising it by 100 in total; the
            // bar itself is hidden in the designer.
            for (int i = 0; i < 100; i++)
            {
                this.toolStripProgressBar1.Step += 1;
            } 

            DataTable newDt = dt.GetChanges();
            if (newDt == null) { return; }
            
            // The whole table is passed to Update, not only the result of GetChanges; a reply
            // other than "1" is treated as failure.
            object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
            if (obj.ToString() == "1")
            {
                MessageBox.Show("报表保存成功！");
                dt.AcceptChanges();
            }
            else
            {
                MessageBox.Show("报表保存失败！");
            }

            SizeF s;
            // Starts at column 1, so column 0 keeps its current width.
            for (int i = 1; i < fpGrid.ActiveSheet.Columns.Count; i++)
            {
                s = this.CreateGraphics().MeasureString(fpGrid.ActiveSheet.Columns[i].Label, this.Font);
                fpGrid.ActiveSheet.Columns[i].Width = s.Width * 2; ;
            }

        }

        

        /// <summary>
        /// Recalculates every pay category in order. It saves the current edits first, then
        /// evaluates each category's formulas over that category's rows for the month and saves the
        /// results. It then reloads the month and reapplies the column rules, and any exception
        /// only restores the cursor.
        /// </summary>
        private void tb_Calu_Click(object sender, System.EventArgs e)
        {
            string strNull = "";
            try
            {
                object obj;
                //数值列中的空值置为0
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    Type colType = dt.Columns[i].DataType;
                    if (colType == typeof(short) || colType == typeof(int) || colType == typeof(long)
                        || colType == typeof(float) || colType == typeof(decimal) || colType == typeof(double))
                    {
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {
                            if (dt.Rows[k][i] == DBNull.Value)
                            {
                                dt.Rows[k][i] = 0;
                            }
                        }
                    }
                }
        //保存工资表

                obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
                if (obj.ToString() == "1")
                {

                    this.dt.AcceptChanges();
                }

                Expression.Expression eParser = new Expression.Expression();
                this.Cursor = Cursors.WaitCursor;

                dtPAYSort = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_paysort" }) as System.Data.DataTable;

                for (int j = 0; j < dtPAYSort.Rows.Count; j++)
                {
                    string sFormula = "";
                    // The category ID is used inside a quoted SQL literal, so each single quote is
                    // doubled first.
                    string payType = dtPAYSort.Rows[j]["ID"].ToString().Replace("'", "''");
                    DataTable dtFLA = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_payformula where paytype = '" + payType + "' order by disporder" }) as System.Data.DataTable;
                    for (int i = 0; i < dtFLA.Rows.Count; i++)
                    {
                        // Only formulas whose XML has a non-empty MARKER node contribute; each
                        // contributes that node's text after a newline and a tab, in disporder
                        // order.
                        if (XmlCoder.GetFistNodeInnerText(dtFLA.Rows[i]["FORMULA"].ToString(), "MARKER") != "" && XmlCoder.GetFistNodeInnerText(dtFLA.Rows[i]["FORMULA"].ToString(), "MARKER") != null && XmlCoder.GetFistNodeInnerText(dtFLA.Rows[i]["FORMULA"].ToString(), "MARKER").Length > 0)
                        sFormula += "\n\t" + XmlCoder.GetFistNodeInnerText(dtFLA.Rows[i]["FORMULA"].ToString(), "MARKER");
                    }
                    // Categories whose joined text is not longer than 4 characters are skipped.
                    // For example, one MARKER of a+b gives a newline, a tab and a+b, 5 characters
                    // in all, and is evaluated.
                    if (sFormula.Length > 4)//操作表达式为“\n\t”4个字符
                    {
                        string sql = "select * from biz_gz where 年 = '" + iYear.ToString() + "' and 月 = '" + iMonth.ToString() + "' and paytype = '" + payType + "' order by 序号";
                        DataTable dtY = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as System.Data.DataTable;

                        // Calculate works on this category's rows in dtY; its string result is
                        // only shown to the user when the save that follows fails.
                        strNull = eParser.Calculate(dtY, sFormula);

                        obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dtY });
                        if (obj.ToString() == "1")
                        {
                            dtY.AcceptChanges();
                        }
                        else
                        {
                            // When a category's save fails, any text from Calculate is shown, and
                            // the user is then asked whether to stop. Yes returns at once, leaving
                            // the later categories uncalculated and the grid not reloaded.
                            if (strNull.Length > 0)
                            {                                
                                MessageBox.Show("在计算 " + dtPAYSort.Rows[j]["SORTNAME"].ToString() +" 类别时失败！遇到该错误！" + strNull, "提示");
                            }                            
                            if (MessageBox.Show("在计算 " + dtPAYSort.Rows[j]["SORTNAME"].ToString() + " 类别时失败！是否退出？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                this.Cursor = Cursors.Default;
                                return;
                            }
                        }                        
                    }
                }
                this.Cursor = Cursors.Default;
                MessageBox.Show("计算完毕！","提示");
                // Reloads the month, so the grid shows the values saved by each category's update,
                // then reapplies widths, hidden columns and locked columns.
                InitData(iYear, iMonth);
                SizeF s;
                foreach (FarPoint.Win.Spread.Column c in fpGrid.ActiveSheet.Columns)
                {
                    s = this.CreateGraphics().MeasureString(c.Label, this.Font);
                    c.Width = s.Width * 2;
                    if (c.DataField == "id")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "年")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "月")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "人员编码")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "机构编码")
                    {
                        c.Visible = false;
                    }

                    else if (c.DataField == "姓名")
                    {
                        c.Locked = true;
                    }
                    else if (c.DataField == "工程项目")
                    {
                        c.Locked = true;
                    }
                    else if (c.DataField == "改税后应发金额") { continue; }
                    else if (c.DataField == "PAYTYPE") { c.Visible = false; continue; }
                }
            }
            catch (System.Exception)
            {
                this.Cursor = Cursors.Default;
            }

        }

        private void Test(DataTable dt, string sRule)
        {
          
        }

        /// <summary>
        /// Opens the formula setting dialog modally; nothing here reloads the grid or the formulas
        /// afterwards.
        /// </summary>
        private void toolStripButton1_Click_1(object sender, System.EventArgs e)
        {
            FrmExpression frm = new FrmExpression();
            frm.ShowDialog();
        }

        private void tb_exit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Freezing keeps every column up to and including the active one: with the active column
        /// at index 3, FrozenColumnCount becomes 4. A second click sets it back to 0.
        /// </summary>
        private void toolStripButton3_Click(object sender, System.EventArgs e)
        {
            if (isFro == false)
            {
                fpGrid.Sheets[0].FrozenColumnCount = fpGrid.Sheets[0].ActiveColumn.Index + 1;
                toolStripButton3.Text = "取消冻结";
                isFro = true;
            }
            else
            {
                fpGrid.Sheets[0].FrozenColumnCount = 0;
                toolStripButton3.Text = "冻结";
                isFro = false;
            }
        }

        /// <summary>
        /// Brings the month's rows in line with the staff table. It adds wage staff (iswage = 1)
        /// who have no row this month, deletes rows whose 人员编码 is no longer wage staff, copies each
        /// remaining person's department, project and paytype, and then reloads the grid. The steps
        /// save separately and exceptions are swallowed, so a failure part way keeps the steps
        /// already saved.
        /// </summary>
        private void toolStripButton2_Click(object sender, System.EventArgs e)
        {
            try
            {
                string sql = "select code,name,personid,ofdep,(select name from biz_dep_baseinfo where code = biz_psn_baseinfo.ofdep) as item from biz_psn_baseinfo where code not in(select 人员编码 from biz_gz where 年 = " + iYear.ToString() + " and 月 = " + iMonth.ToString() + ") and iswage = 1 order by code";
                DataTable dtUninitpsn = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as System.Data.DataTable;

                
                sql = "select * from biz_gz where 年 = " + iYear.ToString() + " and 月 = " + iMonth.ToString();
                DataTable dtGZ = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as System.Data.DataTable;
                int iMaWeigh = dtGZ.Rows.Count;

                for (int i = 0; i < dtUninitpsn.Rows.Count; i++)
                {
                    DataRow dr = dtGZ.NewRow();
                    dr["id"] = System.Guid.NewGuid();
                    // New people are numbered after the current row count: with 10 rows and 3 new
                    // people, 序号 becomes 11, 12 and 13, stored as text.
                    dr["序号"] = (iMaWeigh + i + 1).ToString();
                    dr["姓名"] = dtUninitpsn.Rows[i]["name"].ToString();
                    dr["工程项目"] = dtUninitpsn.Rows[i]["item"].ToString();
                    dr["人员编码"] = dtUninitpsn.Rows[i]["code"].ToString();
                    dr["身份证号"] = dtUninitpsn.Rows[i]["personid"].ToString();
                    dr["机构编码"] = dtUninitpsn.Rows[i]["ofdep"].ToString();
                    dr["年"] = iYear;
                    dr["月"] = iMonth;
                    
                    dtGZ.Rows.Add(dr);
                }

                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dtGZ });


                //在工资表中删除已经不存在的人员数据。
                sql = "delete from biz_gz where 年 = " + iYear.ToString() + " and 月 = " + iMonth.ToString() + " and 人员编码 in (select 人员编码 from biz_gz where 人员编码 not in (select code from biz_psn_baseinfo where iswage = 1)  and 年 = " + iYear.ToString() + " and 月 = " + iMonth.ToString() + ")";
                obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sql });



                sql = "select * from biz_gz where 年 = " + iYear.ToString() + " and 月 = " + iMonth.ToString();
                dtGZ = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as System.Data.DataTable;
                string strsqlall = "select oftype,code,ofdep, '部门' = (select simpname from biz_dep_baseinfo where code = biz_psn_baseinfo.ofdep) from biz_psn_baseinfo";
                DataTable dtpPsn = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strsqlall }) as System.Data.DataTable;
                for (int i = 0; i < dtGZ.Rows.Count; i++)
                {
                    // Looks up each row's person by code; a row with no matching person keeps its
                    // current 机构编码, 工程项目 and paytype.
                    DataRow[] drp = dtpPsn.Select("code = '" + dtGZ.Rows[i]["人员编码"].ToString() + "'");
                    if(drp != null)
                    {
                        if(drp.Length > 0)
                        {
                            dtGZ.Rows[i]["机构编码"] = drp[0]["ofdep"].ToString();
                            dtGZ.Rows[i]["工程项目"] = drp[0]["部门"].ToString();
                            dtGZ.Rows[i]["paytype"] = drp[0]["oftype"].ToString();
                        }
                    }
                }


                obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dtGZ });
                
                // Reloads the month in department and sequence order and rebinds it, which drops
                // any department filter set earlier from the tree.
                string strsql = "select * from biz_gz where 年=" + iYear.ToString() + " and 月=" + iMonth.ToString() + " order by 部门_编号,序号";
                dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                new object[] { strsql }) as System.Data.DataTable;
                fpGridSheetView.DataSource = dt.DefaultView;
            }
            catch (System.Exception)
            {

            }
        }


        /// <summary>
        /// Print and preview both print sheet index 0; only the Preview flag differs.
        /// </summary>
        private void tb_print_Click(object sender, System.EventArgs e)
        {
            fpGridSheetView.PrintInfo.Preview = false;
            fpGrid.PrintSheet(0);
        }

        private void tb_privew_Click(object sender, System.EventArgs e)
        {
            fpGridSheetView.PrintInfo.Preview = true;
            fpGrid.PrintSheet(0);
        }

        /// <summary>
        /// Imports attendance from the 考勤 sheet of a chosen Excel file. Row index 1 holds the
        /// headers, and the data starts at index 2. Each grid row is matched to a sheet row by both
        /// 姓名 and 工程项目, and the matched values are saved and reloaded.
        /// </summary>
        private void tb_import_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "Excel 文件 (*.xls)|*.xls";
            DialogResult r = openFileDialog1.ShowDialog();
            if (r == DialogResult.OK)
            {

                string filePath = null;
                filePath = openFileDialog1.FileName;
                FarPoint.Win.Spread.SheetView sheetView1 = new FarPoint.Win.Spread.SheetView();
                sheetView1.OpenExcel(filePath, "考勤");
                for (int i = 0 ; i < sheetView1.Columns.Count; i++)
                {

                    if (sheetView1.Cells[1, i].Text == "项目")
                    {
                        ItemCol = i;
                    }
                    if (sheetView1.Cells[1, i].Text == "姓名")
                    {
                        NameCol = i;
                    }
                    // The overtime block starts at the header built from iMonth and 月考勤实际加班. From
                    // there the scan goes right for the holiday, festival and night columns, and
                    // it stops at the night column.
                    if (sheetView1.Cells[1, i].Text == iMonth.ToString() + "月考勤实际加班")
                    {
                        for (int j = i; j < sheetView1.Columns.Count; j++)
                        {
                            if (sheetView1.Cells[1, j].Text == "项目同意报假日加班")
                            {
                                HolidayCol = j;
                            } 
                            if (sheetView1.Cells[1, j].Text == "节日加班天数")
                            {
                                FeastCol = j;
                            }
                            else if(sheetView1.Cells[1, j].Text == "夜间补贴天数")
                            {
                                NightCol = j;
                                break;
                            }
                            
                        }
                    }
                }
                
                DataTable dtImport = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", 
                    new object[] { "select id,姓名,工程项目,事假_天数,假日加班天数,节日加班天数,夜间值班天数 from biz_gz where 年 = '" + iYear.ToString() + "' and 月 = '" + iMonth.ToString() + "' order by 序号" }) as System.Data.DataTable;
                // When the month has no rows, nothing is imported and no message is shown.
                if (dtImport.Rows.Count > 0)
                {
                    for (int i = 0; i < dtImport.Rows.Count; i++)
                    {
                        // Each grid row scans the sheet from the top. The scan ends at the first
                        // matching row or at a row whose first cell is 合   计, so a person below
                        // that total row is never matched.
                        for (int j = 2; j < sheetView1.Rows.Count; j++)
                        {
                            try
                            {
                                if (dtImport.Rows[i]["姓名"].ToString() == sheetView1.Cells[j, NameCol].Text && dtImport.Rows[i]["工程项目"].ToString() == sheetView1.Cells[j, ItemCol].Text)
                                {
                                    if (HolidayCol > -1)
                                    {
                                        if (sheetView1.Cells[j, HolidayCol].Text != null)
                                        {
                                            if (sheetView1.Cells[j, HolidayCol].Text != "")
                                            {
                                                // A non-negative holiday value is stored as 假日加班天数.
                                                // A negative one goes to 事假_天数 as its absolute
                                                // value, so -2 stores 2 and leaves 假日加班天数 as it was.
                                                // An empty cell stores 0.
                                                if (int.Parse(sheetView1.Cells[j, HolidayCol].Text) >= 0)
                                                {
                                                    dtImport.Rows[i]["假日加班天数"] = int.Parse(sheetView1.Cells[j, HolidayCol].Text);
                                                }
                                                else
                                                {
                                                    dtImport.Rows[i]["事假_天数"] = Math.Abs(int.Parse(sheetView1.Cells[j, HolidayCol].Text));
                                                }
                                            }
                                            else
                                            {
                                                dtImport.Rows[i]["假日加班天数"] = 0;
                                            }
                                        }
                                    }
                                    // The festival column is read only when the computer's current
                                    // month is 3 or 11, whatever month the report shows.
                                    if (System.DateTime.Now.Month == 3 || System.DateTime.Now.Month == 11)
                                    {
                                        if (FeastCol > -1)
                                        {
                                            dtImport.Rows[i]["节日加班天数"] = int.Parse(sheetView1.Cells[j, FeastCol].Text);
                                        }
                                    }
                                    if (NightCol > -1)
                                    {
                                        dtImport.Rows[i]["夜间值班天数"] = int.Parse(sheetView1.Cells[j, NightCol].Text);
                                    }
                                    break;

                                }
                                else if (sheetView1.Cells[j, 0].Text == "合   计")
                                { break; }
                            }
                            catch (Exception)
                            {
                                // A cell that fails to parse shows a message naming the person.
                                // The scan then moves on to the next sheet row, and values already
                                // set for that grid row stay.
                                MessageBox.Show(dtImport.Rows[i]["姓名"].ToString() + ";" + dtImport.Rows[i]["工程项目"].ToString() + " 导入错误！", "提示");
                            }
                        }
                    }


                    // Saves only the columns selected into dtImport; a reply other than "1"
                    // returns without reloading the grid.
                    object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dtImport });
                    if (obj.ToString() == "1")
                    {
                        MessageBox.Show("导入成功!","提示");
                        string strsql = "select * from biz_gz where 年=" + iYear.ToString() + " and 月=" + iMonth.ToString() + " order by 部门_编号,序号";
                        dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                        new object[] { strsql }) as System.Data.DataTable;
                        fpGridSheetView.DataSource = dt.DefaultView;

                        fpGrid.Refresh();
                        SizeF s;
                        for (int i = 1; i < fpGrid.ActiveSheet.Columns.Count; i++)
                        {
                            s = this.CreateGraphics().MeasureString(fpGrid.ActiveSheet.Columns[i].Label, this.Font);
                            fpGrid.ActiveSheet.Columns[i].Width = s.Width * 2; ;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
           }
        }
     
        /// <summary>
        /// Saves the whole spread to the chosen .xls file with no extra save flags.
        /// </summary>
        private void tb_export_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Excel 文件 (*.xls)|*.xls";
            DialogResult r = saveFileDialog1.ShowDialog();
            if (r == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                fpGrid.SaveExcel(path, FarPoint.Excel.ExcelSaveFlags.NoFlagsSet);
            } 
        }

        private void treeView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// The list gets one item per column, in column order, so item i matches column i. On OK,
        /// each column from index 1 takes its item's checked state, and column 0 keeps its
        /// visibility.
        /// </summary>
        private void toolStripButton4_Click(object sender, System.EventArgs e)
        {
            FrmColSet frmSet = new FrmColSet();
            for (int i = 0; i < fpGrid.ActiveSheet.Columns.Count; i++)
            {
                frmSet.listView1.Items.Add(fpGrid.ActiveSheet.Columns[i].Label);
            }
            if (frmSet.ShowDialog() == DialogResult.OK)
            {
                for (int i = 1; i < fpGrid.ActiveSheet.Columns.Count; i++)
                {
                    fpGrid.ActiveSheet.Columns[i].Visible = frmSet.listView1.Items[i].Checked;
                    SizeF s = this.CreateGraphics().MeasureString(fpGrid.ActiveSheet.Columns[i].Label, this.Font);
                    fpGrid.ActiveSheet.Columns[i].Width = s.Width * 2; ;
                }
            }
        }

        private void FrmReport_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Edits the active sheet's print settings in a dialog; they are copied back only when the
        /// dialog returns OK.
        /// </summary>
        private void toolStripButton5_Click(object sender, System.EventArgs e)
        {
            Cyroto.Client.BizUI.PrintInfoDialog diag = new Cyroto.Client.BizUI.PrintInfoDialog();
            diag.sheet = fpGrid.ActiveSheet;
            diag.PrintSet = fpGrid.ActiveSheet.PrintInfo;
            diag.ShowDialog();
            if (diag.DialogResult != DialogResult.OK){return;}
            fpGrid.ActiveSheet.PrintInfo = diag.PrintSet;
        }

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        /// <summary>
        /// Locks the current month by inserting a biz_oth_paylock row with a new id and the year
        /// and month. A second lock of the same month is refused. The local dt here holds only the
        /// lock rows, not the payroll.
        /// </summary>
        private void lockToolStripButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("您确定要封账吗？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_paylock where year = " + iYear.ToString() + " and month = " + iMonth.ToString() }) as System.Data.DataTable;
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        MessageBox.Show("当前月已经封账！", "提示");
                        return;
                    }

                    DataRow dr = dt.NewRow();
                    dr["id"] = System.Guid.NewGuid();
                    dr["YEAR"] = iYear;
                    dr["MONTH"] = iMonth;
                    dt.Rows.Add(dr);

                    object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
                    if (obj.ToString() == "1")
                    {
                        dt.AcceptChanges();
                        MessageBox.Show("封账成功！", "提示");
                        // After a successful lock, six editing buttons are hidden; the refresh
                        // order button stays visible until the month is loaded again.
                        this.tb_Save.Visible = false;
                        this.toolStripButton1.Visible = false;
                        this.tb_Calu.Visible = false;
                        this.toolStripButton2.Visible = false;
                        this.tb_import.Visible = false;
                        this.lockToolStripButton.Visible = false;

                    }
                }

            }
        }

        /// <summary>
        /// Only changes button visibility: save is shown again, and the other editing buttons stay
        /// hidden. The lock row is not removed, so the next load of this month hides save again.
        /// </summary>
        private void unlockToolStripButton_Click(object sender, EventArgs e)
        {
            MessageBox.Show("反封账后可以手动修改工资表中的数值并保存，下次打开时当前月还是封账状态！", "提示");
            this.tb_Save.Visible = true;
            this.toolStripButton1.Visible = false;
            this.tb_Calu.Visible = false;
            this.toolStripButton2.Visible = false;
            this.tb_import.Visible = false;
            this.lockToolStripButton.Visible = false;
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reloads the month in department and sequence order, which also copies the previous month
        /// when this month has no rows, then reapplies the column rules.
        /// </summary>
        private void orderToolStripButton_Click(object sender, System.EventArgs e)
        {
            
            InitData(iYear, iMonth);
            SizeF s;
            foreach (FarPoint.Win.Spread.Column c in fpGrid.ActiveSheet.Columns)
            {
                s = this.CreateGraphics().MeasureString(c.Label, this.Font);
                c.Width = s.Width * 2;
                if (c.DataField == "id")
                {
                    c.Visible = false;
                }
                else if (c.DataField == "年")
                {
                    c.Visible = false;
                }
                else if (c.DataField == "月")
                {
                    c.Visible = false;
                }
                else if (c.DataField == "人员编码")
                {
                    c.Visible = false;
                }
                else if (c.DataField == "机构编码")
                {
                    c.Visible = false;
                }

                else if (c.DataField == "姓名")
                {
                    c.Locked = true;
                }
                else if (c.DataField == "工程项目")
                {
                    c.Locked = true;
                }
                else if (c.DataField == "改税后应发金额") { continue; }
                else if (c.DataField == "PAYTYPE") { c.Visible = false; continue; }
            }
        }

        /// <summary>
        /// Switches to another year and month without closing the form. Cancelling the dialog keeps
        /// the current month, but the column rules and lock check still run for it. Exceptions are
        /// shown in a message box.
        /// </summary>
        private void OthMonthToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                lbl_Date.Text = "";
                FrmReportCond frmCond = new FrmReportCond();
                if (frmCond.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    iYear = System.Convert.ToInt32(frmCond.dud_Year.Text);
                    iMonth = System.Convert.ToInt32(frmCond.cmb_Month.Text);
                    InitData(iYear, iMonth);
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
                this.Cursor = Cursors.WaitCursor;
                this.Text += " [正在调数据请稍等...]";
                SizeF s;
                foreach (FarPoint.Win.Spread.Column c in fpGrid.ActiveSheet.Columns)
                {
                    s = this.CreateGraphics().MeasureString(c.Label, this.Font);
                    c.Width = s.Width * 2;
                    if (c.DataField == "id")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "年")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "月")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "人员编码")
                    {
                        c.Visible = false;
                    }
                    else if (c.DataField == "机构编码")
                    {
                        c.Visible = false;
                    }

                    else if (c.DataField == "姓名")
                    {
                        c.Locked = true;
                    }
                    else if (c.DataField == "工程项目")
                    {
                        c.Locked = true;
                    }
                    else if (c.DataField == "改税后应发金额") { continue; }
                    else if (c.DataField == "PAYTYPE") { c.Visible = false; continue; }
                }
                this.Cursor = Cursors.Default;
                lbl_Date.Text = iYear.ToString() + "年" + iMonth.ToString() + "月";
                // A locked month hides the editing buttons. An unlocked month shows them again,
                // except that the lead user with role 002 still does not get save, formula,
                // recalculate and staff refresh.
                DataTable payLocks = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_paylock where year = " + iYear.ToString() + " and month = " + iMonth.ToString() }) as System.Data.DataTable;
                if (payLocks != null)
                {
                    if (payLocks.Rows.Count > 0)
                    {
                        this.tb_Save.Visible = false;
                        this.toolStripButton1.Visible = false;
                        this.tb_Calu.Visible = false;
                        this.toolStripButton2.Visible = false;
                        this.tb_import.Visible = false;
                        this.lockToolStripButton.Visible = false;
                        this.orderToolStripButton.Visible = false;
                    }
                    else
                    {
                        // 领导角色（lead/002）如载入时一样看不到保存、计算和初始化
                        bool lead = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName == "lead" && Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleCode == "002";
                        this.tb_Save.Visible = !lead;
                        this.toolStripButton1.Visible = !lead;
                        this.tb_Calu.Visible = !lead;
                        this.toolStripButton2.Visible = !lead;
                        this.tb_import.Visible = true;
                        this.lockToolStripButton.Visible = true;
                        this.orderToolStripButton.Visible = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(exp.Message, "提示");
            }
        }

    }

}

/*
 * Fills and computes each employee's monthly pay record in BIZ_PSN_PAYSTRUCT, then approves and
 * pays out records. pRefresh and Compute make the same pass over every pay row. Each looks up the
 * employee's position row and the two GetOthData grade tables, plus attendance and social
 * insurance for the row's year and month. The results go into the shared string fields, and an
 * UPDATE is built from those fields. pRefresh writes back only the looked-up values, while Compute
 * derives wages, leave deduction, overtime and tax and writes the totals. pAuditing saves through
 * the base form, and pPayOut copies approved rows into BIZ_PSN_PAYOUT and flags them as recorded.
 */
using System;
using System.Data;
using System.Globalization;
using Cyroto.Client.PersonParty;

namespace Cyroto.Client.PersonPayStruct
{
    public partial class frmPersonPayStruct : frmPersonParty
    {
        #region private
        /// <summary>
        /// Numeric values held as text, shared by pRefresh and Compute and overwritten for each
        /// employee in turn. Between calls they keep whatever the last processed employee produced.
        /// Every one of them later passes through SqlNumber or float.Parse, so each must stay
        /// parseable numeric text.
        /// </summary>
        String WAGETABLE = "0";//工资档案
        String WAGEGRADE = "0";
        String POSTGRADE = "0";
        String GCMATTER = "0";
        String HOLIWORK = "0";//休假
        String FESTWORK = "0";
        String EXTENDWORK = "0";
        String NIGHTWORK = "0";
        String LEAVEDAY = "0";
        String ILLDAYIN3 = "0";
        String LEAVEPDAY = "0";
        String ISURBASE = "0";
        String MEDIBASE = "0";
        String AGEDCUT = "0";
        String JOBLESSCUT = "0";
        String MEDICCUT = "0";
        String HOUSECUT = "0";
        String INSURCUT = "0";
        String BASEWAGE = "9";
        String POSTADD = "0";
        String POSTFIX = "0";
        String POSTEXAM = "0";
        String ADDWORKBASE = "0";
        String ADDWORKFEE = "0";
        String LEAVECUT = "0";
        String APARTWAGE = "0";
        String WAGE = "0";
        String TAXRATE = "0";
        /// <summary>
        /// Scratch buffer for the UPDATE statement built for the current employee; it is reassigned
        /// on every loop pass and never read afterwards.
        /// </summary>
        String SQL = "";
        #endregion
        #region

        /// <summary>
        /// 构造函数
        /// </summary>
        public frmPersonPayStruct()
        {
            // Sets the caption, the form GUID and TableName = BIZ_PSN_PAYSTRUCT, which names the
            // table this form edits.
            InitializeComponent();
        }

        /// <summary>
        /// 窗体装载 
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Refreshing runs before base.OnLoad, so the pay rows already hold the current
            // position, attendance and insurance values when the base form's load logic runs.
            pRefresh();
            base.OnLoad(e);

            // 设置显示字段
            System.Collections.Specialized.StringCollection lstDisplayColumns = new System.Collections.Specialized.StringCollection();
            //View显示顺序
            lstDisplayColumns.Add("RECNUM");
            lstDisplayColumns.Add("NAME");
            lstDisplayColumns.Add("ID");
            lstDisplayColumns.Add("WAGEGRADE");
            lstDisplayColumns.Add("POSTGRADE");
            lstDisplayColumns.Add("WAGETABLE");
            lstDisplayColumns.Add("GCMATTER");
            lstDisplayColumns.Add("BASEWAGE");
            lstDisplayColumns.Add("POSTADD");
            lstDisplayColumns.Add("POSTFIX");
            lstDisplayColumns.Add("POSTEXAM");
            lstDisplayColumns.Add("PROJPOST");
            lstDisplayColumns.Add("BASEPOST");
            lstDisplayColumns.Add("QUALIADD");
            lstDisplayColumns.Add("QUALIFCT");
            lstDisplayColumns.Add("BENEFIT");
            lstDisplayColumns.Add("FULLWAGE");
            lstDisplayColumns.Add("HOLIWORK");
            lstDisplayColumns.Add("FESTWORK");
            lstDisplayColumns.Add("EXTENDWORK");
            lstDisplayColumns.Add("NIGHTWORK");
            lstDisplayColumns.Add("ADDWORKBASE");
            lstDisplayColumns.Add("NIGHTBASE");
            lstDisplayColumns.Add("FIXADDWAGE");
            lstDisplayColumns.Add("EXAMCUT");
            lstDisplayColumns.Add("FULLWAGEEND");
            lstDisplayColumns.Add("APARTWAGE");
            lstDisplayColumns.Add("WAGE");
            lstDisplayColumns.Add("REWARD");
            lstDisplayColumns.Add("ADDWORKFEE");
            lstDisplayColumns.Add("MEALADD");
            lstDisplayColumns.Add("LEAVEDAY");
            lstDisplayColumns.Add("ILLDAYIN3");
            lstDisplayColumns.Add("LEAVEPDAY");
            lstDisplayColumns.Add("LEAVECUT");
            lstDisplayColumns.Add("AGEDCUT");
            lstDisplayColumns.Add("JOBLESSCUT");
            lstDisplayColumns.Add("MEDICCUT");
            lstDisplayColumns.Add("HOUSECUT");
            lstDisplayColumns.Add("ISURBASE");
            lstDisplayColumns.Add("MEDIBASE");
            lstDisplayColumns.Add("INSURADD");
            lstDisplayColumns.Add("INSURCUT");
            lstDisplayColumns.Add("OTHERADD");
            lstDisplayColumns.Add("SHOULDWAGE");
            lstDisplayColumns.Add("SHOULDWAGEONLY");
            lstDisplayColumns.Add("TAXBASE");
            lstDisplayColumns.Add("SHOULDTAX");
            lstDisplayColumns.Add("TAXRATE");
            lstDisplayColumns.Add("TAX");
            lstDisplayColumns.Add("REWARDTAX");
            lstDisplayColumns.Add("FULLCUT");
            lstDisplayColumns.Add("REALWAGE");

            // The strings are BIZ_PSN_PAYSTRUCT column names, including those written by pRefresh
            // and Compute, and the order of the Add calls is the order the view shows them in; ID
            // is the key a grid edit is saved by. The list is assigned after base.OnLoad has run.
            this.DisplayColumns = lstDisplayColumns;
        }

        private void btn_Click(object sender, EventArgs e)
        {
            // Compute writes its totals straight to the database, so BindGrid must follow to
            // re-read the table and show them.
            Compute();
            this.BindGrid();
        }

        private void btn1_Click(object sender, EventArgs e)
        {
            // Rewrites only the looked-up columns; the derived totals keep their old values until
            // Compute runs again.
            pRefresh();
            this.BindGrid();
        }

        private void btn2_Click(object sender, EventArgs e)
        {
            // Saves the grid's edits, for example an approval flag, through the base form.
            pAuditing();
        }

        private void btn3_Click(object sender, EventArgs e)
        {
            // Not followed by a rebind, so the IFRECORD flags set during payout appear only after
            // the grid is next bound.
            pPayOut();
        }
        #endregion
        #region pfunction
        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        private static String SqlQuote(String value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL or DataTable.Select
            // literal: a'b becomes a''b. Null becomes an empty literal.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 将数值字符串转换为SQL数值文本
        /// </summary>
        private static String SqlNumber(String value)
        {
            // Parses with the current culture and prints with the invariant one, so a decimal
            // comma becomes a point in the SQL text; "1234,5" under a comma culture gives 1234.5.
            // Empty or non-numeric text throws FormatException, which ends the whole pass in the
            // caller's catch.
            return Decimal.Parse(value, NumberStyles.Float, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 显示该单位所有人的基本工资信息
        /// </summary>
        private void pRefresh()
        {
            // Any exception anywhere in the pass is swallowed silently. Rows already updated stay
            // updated, and later employees are skipped without a message.
            try
            {
                //获取薪资表中人员个数，当没有人员时跳出。
                Object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetNumData", "BIZ_PSN_PAYSTRUCT");
                // A result that is not a DataTable throws InvalidCastException here, while a null
                // one just ends the refresh.
                DataTable Strucdt = (DataTable)obj;
                if (Strucdt == null)
                    return;
                if (Strucdt.Rows.Count == 0)
                    return;

                String Name = "";
                String Date = "";

                // Each pay row is one employee for the month in its YEARMONTH. The employee's NAME
                // is the key used in every lookup below.
                for (int i = 0; i < Strucdt.Rows.Count; i++)//遍历每个人
                {
                    Name = Strucdt.Rows[i]["NAME"].ToString();
                    Date = Strucdt.Rows[i]["YEARMONTH"].ToString();
                    DataTable dt = null;
                    // The whole position table is fetched again on every pass and then filtered in
                    // memory by name. When several rows share the name, only the first is used.
                    dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetNumData", "BIZ_PSN_POSTPOSIT") as DataTable;
                    DataRow[] drs = dt.Select("NAME = '" + SqlQuote(Name) + "'");
                    if (drs.Length > 0)
                    {
                        // SHELF, WAGECLASS, POSTGRADE and POSTSTATE must hold integer text for the
                        // int.Parse index lookups below. Non-integer text such as "2.0" throws
                        // FormatException.
                        WAGETABLE = drs[0]["SHELF"].ToString();
                        WAGEGRADE = drs[0]["WAGECLASS"].ToString();
                        POSTGRADE = drs[0]["POSTGRADE"].ToString();
                        GCMATTER = drs[0]["POSTSTATE"].ToString();

                        DataTable dt2 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetOthData", "00000001") as DataTable;
                        // The table is indexed by grade minus one, column 0: WAGECLASS 3 reads
                        // Rows[2][0]. A grade of 0, or one beyond the row count, throws and ends
                        // the pass.
                        BASEWAGE = dt2.Rows[int.Parse(WAGEGRADE) - 1][0].ToString();

                        dt2 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetOthData", "00000002") as DataTable;
                        // Row index comes from POSTGRADE and column index from SHELF, both
                        // one-based: POSTGRADE 5 and SHELF 2 read Rows[4][1].
                        POSTADD = dt2.Rows[int.Parse(POSTGRADE) - 1][int.Parse(WAGETABLE) - 1].ToString();
                    }
                    else
                    {
                        // With no position row only these four are reset; BASEWAGE and POSTADD are
                        // not assigned on this path.
                        WAGETABLE = "0";
                        WAGEGRADE = "0";
                        POSTGRADE = "0";
                        GCMATTER = "0";
                    }
                    dt = null;
                    drs = null;
                    //考勤记录
                    dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                        "select * from BIZ_PSN_ATTENDANCE where NAME = '" + SqlQuote(Name) + "' and (" +
                              "      YEAR(YEARMONTH) = YEAR('" + SqlQuote(Date) + "') and " +
                              "      MONTH(YEARMONTH) = MONTH('" + SqlQuote(Date) + "'))") as DataTable;
                    // The query already filters by name and by the year and month of YEARMONTH, so
                    // Select("") returns every fetched row and the first one is used. With no
                    // attendance row all seven values become 0.
                    drs = dt.Select("");
                    if (drs.Length > 0)
                    {
                        HOLIWORK = drs[0]["HOLIADD"].ToString();
                        FESTWORK = drs[0]["FESADD"].ToString();
                        EXTENDWORK = drs[0]["EXTADD"].ToString();
                        NIGHTWORK = drs[0]["NIG"].ToString();
                        LEAVEDAY = drs[0]["REASONLEAVE"].ToString();
                        ILLDAYIN3 = drs[0]["SICKLEAVE"].ToString();
                        LEAVEPDAY = drs[0]["LEAVEPOST"].ToString();
                    }
                    else
                    {
                        HOLIWORK = "0";
                        FESTWORK = "0";
                        EXTENDWORK = "0";
                        NIGHTWORK = "0";
                        LEAVEDAY = "0";
                        ILLDAYIN3 = "0";
                        LEAVEPDAY = "0";
                    }
                    dt = null;
                    drs = null;

                    // Insurance rows match on INSURDATE rather than YEARMONTH, but within the same
                    // year and month of the pay row's date.
                    dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                        "select * from BIZ_PSN_SOCIALINSUR where NAME = '" + SqlQuote(Name) + "' and (" +
                        "YEAR(INSURDATE) = YEAR('" + SqlQuote(Date) + "') and " +
                        "MONTH(INSURDATE) = MONTH('" + SqlQuote(Date) + "'))") as DataTable;
                    // Only the first matching insurance row is read; with none, the bases and
                    // every personal deduction become 0.
                    drs = dt.Select("");
                    if (drs.Length > 0)
                    {
                        ISURBASE = drs[0]["INSURBASE"].ToString();
                        MEDIBASE = drs[0]["MEDIBASE"].ToString();
                        AGEDCUT = drs[0]["AGEDPSNCUT"].ToString();
                        JOBLESSCUT = drs[0]["JOBLESSPSNCUT"].ToString();
                        MEDICCUT = drs[0]["MEDIPSNCUT"].ToString();
                        HOUSECUT = drs[0]["HOUSEPSNCUT"].ToString();
                        INSURCUT = drs[0]["PSNCUT"].ToString();
                    }
                    else
                    {
                        ISURBASE = "0";
                        MEDIBASE = "0";
                        AGEDCUT = "0";
                        JOBLESSCUT = "0";
                        MEDICCUT = "0";
                        HOUSECUT = "0";
                        INSURCUT = "0";
                    }
                    // Writes back only the looked-up inputs, keyed by the pay row's ID. The
                    // derived totals are left for Compute to fill in.
                    SQL = "update BIZ_PSN_PAYSTRUCT set " +
                                        "WAGETABLE = " + SqlNumber(WAGETABLE) + "," +
                                        "WAGEGRADE = " + SqlNumber(WAGEGRADE) + "," +
                                        "POSTGRADE = " + SqlNumber(POSTGRADE) + "," +
                                        "GCMATTER = " + SqlNumber(GCMATTER) + "," +
                                        "BASEWAGE = " + SqlNumber(BASEWAGE) + "," +
                                        "POSTADD = " + SqlNumber(POSTADD) + "," +
                                        "HOLIWORK = " + SqlNumber(HOLIWORK) + "," +
                                        "FESTWORK = " + SqlNumber(FESTWORK) + "," +
                                        "EXTENDWORK = " + SqlNumber(EXTENDWORK) + "," +
                                        "NIGHTWORK = " + SqlNumber(NIGHTWORK) + "," +
                                        "LEAVEDAY = " + SqlNumber(LEAVEDAY) + "," +
                                        "ILLDAYIN3 = " + SqlNumber(ILLDAYIN3) + "," +
                                        "LEAVEPDAY = " + SqlNumber(LEAVEPDAY) + "," +
                                        "ISURBASE = " + SqlNumber(ISURBASE) + "," +
                                        "MEDIBASE = " + SqlNumber(MEDIBASE) + "," +
                                        "AGEDCUT = " + SqlNumber(AGEDCUT) + "," +
                                        "JOBLESSCUT = " + SqlNumber(JOBLESSCUT) + "," +
                                        "MEDICCUT = " + SqlNumber(MEDICCUT) + "," +
                                        "HOUSECUT = " + SqlNumber(HOUSECUT) + "," +
                                        "INSURCUT = " + SqlNumber(INSURCUT) +
                                        " where ID = '" + SqlQuote(Strucdt.Rows[i]["ID"].ToString()) + "'";

                    // The command's result is not checked; the loop moves on to the next employee
                    // either way.
                    obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", SQL);

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 计算所有工资
        /// </summary>
        private void Compute()
        {
            #region 计算所有人工资
            // Any exception stops the calculation silently, and employees already updated keep
            // their new totals.
            try
            {
                // 对一个单位所有人的薪资表进行刷新
                //获取薪资表中人员个数，当没有人员时跳出。
                Object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetNumData", "BIZ_PSN_PAYSTRUCT");
                DataTable Strucdt = (DataTable)obj;
                if (Strucdt == null)
                    return;
                if (Strucdt.Rows.Count == 0)
                    return;

                String Name = "";
                String Date = "";
                DataTable dt;
                DataRow[] drs;
                DataTable dt2;
                for (int i = 0; i < Strucdt.Rows.Count; i++)//遍历每个人
                {

                    // The lookups repeat pRefresh's steps so the calculation uses current values,
                    // but the looked-up columns themselves are written only by pRefresh.
                    Name = Strucdt.Rows[i]["NAME"].ToString();
                    Date = Strucdt.Rows[i]["YEARMONTH"].ToString();
                    dt = null;
                    dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetNumData", "BIZ_PSN_POSTPOSIT") as DataTable;
                    drs = dt.Select("NAME = '" + SqlQuote(Name) + "'");
                    if (drs.Length > 0)
                    {
                        WAGETABLE = drs[0]["SHELF"].ToString();
                        WAGEGRADE = drs[0]["WAGECLASS"].ToString();
                        POSTGRADE = drs[0]["POSTGRADE"].ToString();
                        GCMATTER = drs[0]["POSTSTATE"].ToString();

                        dt2 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetOthData", "00000001") as DataTable;
                        BASEWAGE = dt2.Rows[int.Parse(WAGEGRADE) - 1][0].ToString();

                        dt2 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetOthData", "00000002") as DataTable;
                        POSTADD = dt2.Rows[int.Parse(POSTGRADE) - 1][int.Parse(WAGETABLE) - 1].ToString();
                    }
                    else
                    {
                        WAGETABLE = "0";
                        WAGEGRADE = "0";
                        POSTGRADE = "0";
                        GCMATTER = "0";
                    }
                    dt = null;
                    drs = null;
                    //考勤记录
                    dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                        "select * from BIZ_PSN_ATTENDANCE where NAME = '" + SqlQuote(Name) + "' and (" +
                              "      YEAR(YEARMONTH) = YEAR('" + SqlQuote(Date) + "') and " +
                              "      MONTH(YEARMONTH) = MONTH('" + SqlQuote(Date) + "'))") as DataTable;
                    drs = dt.Select("");
                    if (drs.Length > 0)
                    {
                        HOLIWORK = drs[0]["HOLIADD"].ToString();
                        FESTWORK = drs[0]["FESADD"].ToString();
                        EXTENDWORK = drs[0]["EXTADD"].ToString();
                        NIGHTWORK = drs[0]["NIG"].ToString();
                        LEAVEDAY = drs[0]["REASONLEAVE"].ToString();
                        ILLDAYIN3 = drs[0]["SICKLEAVE"].ToString();
                        LEAVEPDAY = drs[0]["LEAVEPOST"].ToString();
                    }
                    else
                    {
                        HOLIWORK = "0";
                        FESTWORK = "0";
                        EXTENDWORK = "0";
                        NIGHTWORK = "0";
                        LEAVEDAY = "0";
                        ILLDAYIN3 = "0";
                        LEAVEPDAY = "0";
                    }
                    dt = null;
                    drs = null;

                    dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                        "select * from BIZ_PSN_SOCIALINSUR where NAME = '" + SqlQuote(Name) + "' and (" +
                        "YEAR(INSURDATE) = YEAR('" + SqlQuote(Date) + "') and " +
                        "MONTH(INSURDATE) = MONTH('" + SqlQuote(Date) + "'))") as DataTable;
                    drs = dt.Select("");
                    if (drs.Length > 0)
                    {
                        ISURBASE = drs[0]["INSURBASE"].ToString();
                        MEDIBASE = drs[0]["MEDIBASE"].ToString();
                        AGEDCUT = drs[0]["AGEDPSNCUT"].ToString();
                        JOBLESSCUT = drs[0]["JOBLESSPSNCUT"].ToString();
                        MEDICCUT = drs[0]["MEDIPSNCUT"].ToString();
                        HOUSECUT = drs[0]["HOUSEPSNCUT"].ToString();
                        INSURCUT = drs[0]["PSNCUT"].ToString();
                    }
                    else
                    {
                        ISURBASE = "0";
                        MEDIBASE = "0";
                        AGEDCUT = "0";
                        JOBLESSCUT = "0";
                        MEDICCUT = "0";
                        HOUSECUT = "0";
                        INSURCUT = "0";
                    }

                    // The looked-up post amount is split 70/30 between two columns: POSTADD 1000
                    // gives POSTFIX 700 and POSTEXAM 300.
                    POSTFIX = (float.Parse(POSTADD) * 0.7).ToString();//固定岗位工资计算
                    POSTEXAM = (float.Parse(POSTADD) - float.Parse(POSTFIX)).ToString();//考核岗位工资计算
                    String QUALIFY = "0";
                    // Returns the qualification amount for the employee by name; a null result
                    // leaves it at 0.
                    obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetQualPrice", Name);//资质津贴计算
                    if (obj != null)
                    {
                        QUALIFY = obj.ToString();
                    }
                    // Sums base wage, post amount, qualification amount and the row's own BENEFIT:
                    // 2000 + 1000 + 200 + 300 gives 3500.
                    String FULLWAGE = (float.Parse(BASEWAGE) + float.Parse(POSTADD)
                                    + float.Parse(QUALIFY) + float.Parse(Strucdt.Rows[i]["BENEFIT"].ToString())).ToString();//应发工资计算
                    // Takes the row's EXAMCUT off the gross; this value is stored in the
                    // FULLWAGEEND column, not in FULLCUT.
                    String FULLCUT = (float.Parse(FULLWAGE) - float.Parse(Strucdt.Rows[i]["EXAMCUT"].ToString())).ToString();//扣除考核岗位工资后的总工资
                    // Requiring WORKDAY > 0 keeps the divisions below away from division by zero;
                    // with no leave days the deduction is 0.
                    if (float.Parse(Strucdt.Rows[i]["WORKDAY"].ToString()) > 0 && float.Parse(LEAVEDAY) > 0)//当月工作天数与休假天数都大于0时
                    {
                        // The deduction is the daily share of the gross times the leave days:
                        // FULLWAGE 3000 over WORKDAY 20 with LEAVEDAY 2 gives 300.
                        LEAVECUT = (float.Parse(FULLWAGE) / float.Parse(Strucdt.Rows[i]["WORKDAY"].ToString()) * float.Parse(LEAVEDAY)).ToString();//计算 休假天数 * 工资
                        if (float.Parse(LEAVEPDAY) > 0)
                        {
                            // When LEAVEPOST days exist, the daily share of base, qualification
                            // and benefit times those days is taken back off. With 1000 + 200 +
                            // 200 = 1400 over 20 days and 1 day, 300 becomes 230.
                            LEAVECUT = (float.Parse(LEAVECUT) - (float.Parse(BASEWAGE) + float.Parse(QUALIFY)
                                        + float.Parse(Strucdt.Rows[i]["BENEFIT"].ToString()))
                                        / float.Parse(Strucdt.Rows[i]["WORKDAY"].ToString())
                                        * float.Parse(LEAVEPDAY)).ToString();
                        }
                    }
                    else
                    {
                        LEAVECUT = "0";
                    }
                    // The wage after exam and leave deductions: 3500 minus 300 gives 3200.
                    APARTWAGE = (float.Parse(FULLCUT) - float.Parse(LEAVECUT)).ToString();
                    // A value of exactly 2000 passes through unchanged; anything above loses a
                    // flat 800, so 2500 gives WAGE 1700.
                    if (float.Parse(APARTWAGE) <= 2000)
                    {
                        WAGE = float.Parse(APARTWAGE).ToString();
                    }
                    else
                    {
                        WAGE = (float.Parse(APARTWAGE) - 800).ToString();
                    }
                    // The position lookup's POSTGRADE is 0 when no position row exists, so such
                    // employees never enter this block.
                    if (int.Parse(POSTGRADE) > 4)//岗位级别>4时有加班统计
                    {
                        // Overtime is paid from BASEWAGE alone, divided by the row's WORKDAY to
                        // give a daily rate.
                        ADDWORKBASE = BASEWAGE;//加班工资基数=基本工资
                        if (float.Parse(Strucdt.Rows[i]["WORKDAY"].ToString()) > 0)
                        {
                            ADDWORKFEE = "0";//初始化加班费为0
                            if (float.Parse(HOLIWORK) > 0)//月休假加班时间>0
                            {
                                // The rates are 2x for HOLIWORK, 3x for FESTWORK and 1.5x for
                                // EXTENDWORK on the daily base. Base 2000 over 20 days gives 100,
                                // so 1, 1 and 2 units give 200 + 300 + 300 = 800.
                                ADDWORKFEE = (float.Parse(ADDWORKBASE) / float.Parse(Strucdt.Rows[i]["WORKDAY"].ToString()) * 2 * float.Parse(HOLIWORK)).ToString();
                            }

                            if (float.Parse(FESTWORK) > 0)//月节日加班时间>0
                            {
                                ADDWORKFEE = (float.Parse(ADDWORKFEE) + float.Parse(ADDWORKBASE) / float.Parse(Strucdt.Rows[i]["WORKDAY"].ToString()) * 3 * float.Parse(FESTWORK)).ToString();
                            }

                            if (float.Parse(EXTENDWORK) > 0)//月延时加班时间>0
                            {
                                ADDWORKFEE = (float.Parse(ADDWORKFEE) + float.Parse(ADDWORKBASE) / float.Parse(Strucdt.Rows[i]["WORKDAY"].ToString()) * 1.5 * float.Parse(EXTENDWORK)).ToString();
                            }
                            // Adds NIGHTBASE times the pay row's own NIGHTWORK column, not the
                            // attendance value read earlier, plus FIXADDWAGE. With 20 x 3 + 100,
                            // 800 becomes 960.
                            ADDWORKFEE = (float.Parse(ADDWORKFEE) + float.Parse(Strucdt.Rows[i]["NIGHTBASE"].ToString()) * float.Parse(Strucdt.Rows[i]["NIGHTWORK"].ToString()) + float.Parse(Strucdt.Rows[i]["FIXADDWAGE"].ToString())).ToString();
                        }
                    }

                    // Adds overtime, the meal allowance and the reward to WAGE, then subtracts the
                    // insurance deduction and OTHERADD, all read from the pay row or the lookups.
                    String SHOULDWAGE = (float.Parse(WAGE) + float.Parse(ADDWORKFEE) + float.Parse(Strucdt.Rows[i]["MEALADD"].ToString()) + float.Parse(Strucdt.Rows[i]["REWARD"].ToString()) - float.Parse(INSURCUT) - float.Parse(Strucdt.Rows[i]["OTHERADD"].ToString())).ToString();//实发工资
                    // The same total without the reward; tax below is computed on this figure, not
                    // on the figure including the reward.
                    String SHOULDWAGEONLY = (float.Parse(SHOULDWAGE) - float.Parse(Strucdt.Rows[i]["REWARD"].ToString())).ToString();//应发工资
                    String TAXBASE = Strucdt.Rows[i]["TAXBASE"].ToString();//税基
                    String TAX = "0";
                    // The taxable amount is the wage without reward minus the row's TAXBASE: 4000
                    // minus 2000 gives 2000.
                    String SHOULDTAX = (float.Parse(SHOULDWAGEONLY) - float.Parse(TAXBASE)).ToString();//应发税
                    float SHOULDTAXFLOAT = float.Parse(SHOULDTAX);
                    // The first branch whose upper bound holds picks the rate and the subtracted
                    // amount. For 2000, the <= 2000 branch gives 2000 x 0.1 - 25 = 175 and TAXRATE
                    // 0.1. Negative amounts fall into the first branch and give negative TAX.
                    if (SHOULDTAXFLOAT <= 500)
                    {
                        TAXRATE = "0.05";
                        TAX = (SHOULDTAXFLOAT * 0.05).ToString();
                    }
                    else if (SHOULDTAXFLOAT > 500 && SHOULDTAXFLOAT <= 2000)
                    {
                        TAXRATE = "0.1";
                        TAX = (SHOULDTAXFLOAT * 0.1 - 25).ToString();
                    }
                    else if (SHOULDTAXFLOAT > 2000 && SHOULDTAXFLOAT <= 5000)
                    {
                        TAXRATE = "0.15";
                        TAX = (SHOULDTAXFLOAT * 0.15 - 125).ToString();
                    }
                    else if (SHOULDTAXFLOAT > 5000 && SHOULDTAXFLOAT <= 20000)
                    {
                        TAXRATE = "0.20";
                        TAX = (SHOULDTAXFLOAT * 0.20 - 375).ToString();
                    }
                    else if (SHOULDTAXFLOAT > 20000 && SHOULDTAXFLOAT <= 40000)
                    {
                        TAXRATE = "0.25";
                        TAX = (SHOULDTAXFLOAT * 0.25 - 1375).ToString();
                    }
                    else if (SHOULDTAXFLOAT > 40000 && SHOULDTAXFLOAT <= 60000)
                    {
                        TAXRATE = "0.30";
                        TAX = (SHOULDTAXFLOAT * 0.30 - 3375).ToString();
                    }
                    else if (SHOULDTAXFLOAT > 60000 && SHOULDTAXFLOAT <= 80000)
                    {
                        TAXRATE = "0.35";
                        TAX = (SHOULDTAXFLOAT * 0.35 - 6375).ToString();
                    }
                    else if (SHOULDTAXFLOAT > 80000 && SHOULDTAXFLOAT <= 100000)
                    {
                        TAXRATE = "0.40";
                        TAX = (SHOULDTAXFLOAT * 0.40).ToString();
                    }
                    else if (SHOULDTAXFLOAT > 89625)
                    {
                        TAXRATE = "0.45";
                        TAX = (SHOULDTAXFLOAT * 0.45 - 15375).ToString();
                    }

                    // A negative taxable amount is stored as 0 with rate 0. TAX keeps its negative
                    // value from the first branch until it is clamped further down.
                    if (float.Parse(SHOULDTAX) < 0)
                    {
                        SHOULDTAX = "0";
                        TAXRATE = "0";
                    }

                    // A flat 30 applies only when the row's REWARD is at least 1000; otherwise it
                    // stays 0.
                    String REWARDTAX = "0";//个税
                    if (float.Parse(Strucdt.Rows[i]["REWARD"].ToString()) >= 1000)
                    {
                        REWARDTAX = "30";
                    }

                    // REALWAGE starts from SHOULDWAGE and is reduced only by a positive TAX. A
                    // negative TAX from a negative taxable amount therefore leaves it unchanged.
                    String REALWAGE = SHOULDWAGE;//实发工资
                    if (float.Parse(TAX) > 0)
                    {
                        REALWAGE = (float.Parse(SHOULDWAGE) - float.Parse(TAX)).ToString();
                    }
                    if (float.Parse(REWARDTAX) > 0)
                    {
                        REALWAGE = (float.Parse(REALWAGE) - float.Parse(REWARDTAX) - float.Parse(Strucdt.Rows[i]["FULLCUT"].ToString())).ToString();
                    }
                    // Clamping happens after REALWAGE has used TAX, so it changes only the stored
                    // TAX column: a taxable amount of -200 gives TAX -10, which is saved as 0.
                    if (float.Parse(TAX) < 0)
                    {
                        TAX = "0";
                    }
                    if (float.Parse(REWARDTAX) < 0)
                    {
                        REWARDTAX = "0";
                    }
                    // Writes the derived totals keyed by the pay row's ID. FULLCUT goes to the
                    // FULLWAGEEND column, and QUALIFY goes to QUALIADD.
                    SQL = "update BIZ_PSN_PAYSTRUCT set " +
                          "QUALIADD = " + SqlNumber(QUALIFY) + "," +
                          "FULLWAGE = " + SqlNumber(FULLWAGE) + "," +
                          "FULLWAGEEND = " + SqlNumber(FULLCUT) + "," +
                          "SHOULDWAGE = " + SqlNumber(SHOULDWAGE) + "," +
                          "SHOULDWAGEONLY = " + SqlNumber(SHOULDWAGEONLY) + "," +
                          "TAXBASE = " + SqlNumber(TAXBASE) + "," +
                          "SHOULDTAX = " + SqlNumber(SHOULDTAX) + "," +
                          "TAX = " + SqlNumber(TAX) + "," +
                          "REWARDTAX = " + SqlNumber(REWARDTAX) + "," +
                          "REALWAGE =  " + SqlNumber(REALWAGE) + "," +
                          "APARTWAGE = " + SqlNumber(APARTWAGE) + "," +
                          "WAGE = " + SqlNumber(WAGE) + "," +
                          "LEAVECUT = " + SqlNumber(LEAVECUT) + "," +
                          "POSTFIX = " + SqlNumber(POSTFIX) + "," +
                          "POSTEXAM = " + SqlNumber(POSTEXAM) + "," +
                          "ADDWORKBASE = " + SqlNumber(ADDWORKBASE) + "," +
                          "ADDWORKFEE = " + SqlNumber(ADDWORKFEE) + "," +
                          "TAXRATE = " + SqlNumber(TAXRATE) +
                          " where ID = '" + SqlQuote(Strucdt.Rows[i]["ID"].ToString()) + "'";
                    // As in pRefresh, the update's result is ignored and the loop continues with
                    // the next employee.
                    obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", SQL);

                }
            }
            catch (Exception)
            {
            }
            #endregion
        }


        private void pAuditing()
        {
            try
            {
                // Persists the grid's pending edits through the base form. Exceptions are
                // swallowed, so a failed save shows nothing to the user.
                base.SaveData();
            }
            catch (Exception)
            {
            }
        }
        private void pPayOut()
        {
            try
            {
                // Only rows whose IFAPPROVED equals 1 are paid out.
                String Sql = "select * from BIZ_PSN_PAYSTRUCT where IFAPPROVED = " + 1 + "";
                DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql) as DataTable;
                //查询数据库中存在的的符合条件的人员信息
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //sql开始
                    //插入发放历史记录表
                    String ID = Guid.NewGuid().ToString();
                    // Identity, sex, nation, bank and remark fields are written as empty text or
                    // 0. Only the name, net wage, record number and month come from the pay row.
                    String IDNUM = "";
                    String NAME = dt.Rows[i]["NAME"].ToString();
                    String SEX = "";
                    String NATION = "";
                    // Convert.ToDecimal parses with the current culture; an empty REALWAGE throws
                    // and stops every remaining payout.
                    Decimal REALWAGE = Convert.ToDecimal(dt.Rows[i]["REALWAGE"].ToString());
                    String BANKNAME = "";
                    Decimal BANKNUMBER = 0;
                    Decimal CARDNUMBER = 0;
                    String REMARKS = "";
                    // RECNUM must be integer text; otherwise int.Parse throws and the loop ends.
                    int RECNUMHIS = int.Parse(dt.Rows[i]["RECNUM"].ToString());
                    String YEARMONTH = dt.Rows[i]["YEARMONTH"].ToString();
                    // The INSERT lists no columns, so the values must follow BIZ_PSN_PAYOUT's
                    // column order exactly. A new Guid gives every history row a fresh ID.
                    String SQL = "insert into BIZ_PSN_PAYOUT values ('" +
                        ID + "','" + IDNUM + "','" + SqlQuote(NAME) + "','" + SEX + 
                        "','" + NATION + "'," + REALWAGE + ",'" + BANKNAME + 
                        "'," + BANKNUMBER + "," + CARDNUMBER + ",'" + REMARKS + 
                        "'," + RECNUMHIS + ",'" + SqlQuote(YEARMONTH) + "')";
                    // IFRECORD is set below only when the insert call returns a value that
                    // converts to 1; any other result leaves the pay row unflagged.
                    Object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", SQL);
                    //标志位的判断
                    if (Convert.ToInt32(obj) == 1)
                    {
                        // Despite the variable name, this is the pay row's ID, which is the key
                        // the flag update matches on.
                        String RECNUM = dt.Rows[i]["ID"].ToString();
                        String Sql2 = "update BIZ_PSN_PAYSTRUCT set " +
                            "IFRECORD = " + 1 + " where ID = '" + SqlQuote(RECNUM) + "'";
                        obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", Sql2);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}

/*
 * Shows a test report dialog that counts records in biz_cdr_prjdata per PRJMODE and writes the
 * counts as formatted text into a RichTextBox. The caller passes a SQL filter and a SelectType.
 * Clicking the statistics button optionally logs in to the remote server, then runs ComputeTotal
 * or ComputeTimeCompare according to that type. Both methods run two grouped count queries against
 * the database chosen by the checkbox, merge the second result into the first by PRJMODE,
 * translate each PRJMODE through BIZ_CDR_PRJMODE and replace the report text. The save button
 * writes whatever the box holds to an RTF file, and one cached bold font serves every heading
 * until the form is disposed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.BizCommon;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Cyroto.Common.Encoder;

namespace Cyroto.Projects.RailWay.Dialog
{
    public class TryReport : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// SQL boolean expression spliced verbatim, wrapped in parentheses, into each count query's
        /// WHERE clause; when null or empty, both compute methods return without touching the
        /// report.
        /// </summary>
        private string Condition = "";

        /// <summary>
        /// Chooses which report the OK button builds: Total runs ComputeTotal and TimeCompare runs
        /// ComputeTimeCompare. Any other value, including the default None, makes the button do
        /// nothing beyond the optional remote login.
        /// </summary>
        private SelectType Action = SelectType.None;

        /// <summary>
        /// Read at click time and again inside each compute method: checked means log in remotely
        /// and query through GetDataSetRemote, unchecked means GetDataSet against the local
        /// database. It starts checked.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox_ISServer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RichTextBox richTextBox_Report;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Save;

        DateTime FirstStartTime;
        /// <summary>
        /// End of the first period; ComputeTimeCompare counts records dated on or before it as the
        /// earlier cumulative total.
        /// </summary>
        DateTime FirstEndTime;
        DateTime SecondStartTime;
        /// <summary>
        /// End of the second period; records dated on or before it form the later cumulative total.
        /// </summary>
        DateTime SecondEndTime;
        /// <summary>
        /// Cached bold font, created on first use by BoldFont and disposed together with the form.
        /// </summary>
        Font boldFont;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            // Released after base.Dispose, so the controls that used it for their formatted
            // selections are already torn down.
            if (disposing && boldFont != null)
            {
                boldFont.Dispose();
            }
        }

        // 报表标题用的粗体字，各次统计共用一个：RichTextBox 留用设给它的字体，窗口释放时才释放
        private Font BoldFont()
        {
            // Built from the report box's font name and size on the first call only; later changes
            // to that box's font are not picked up, because the cached instance is reused.
            if (boldFont == null)
                boldFont = new Font(this.richTextBox_Report.Font.Name, this.richTextBox_Report.Font.Size, FontStyle.Bold);
            return boldFont;
        }

        private void InitializeComponent()
        {
            this.checkBox_ISServer = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.richTextBox_Report = new System.Windows.Forms.RichTextBox();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Save = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();

            this.checkBox_ISServer.AutoSize = true;
            this.checkBox_ISServer.Checked = true;
            this.checkBox_ISServer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ISServer.Location = new System.Drawing.Point(6, 0);
            this.checkBox_ISServer.Name = "checkBox_ISServer";
            this.checkBox_ISServer.Size = new System.Drawing.Size(108, 16);
            this.checkBox_ISServer.TabIndex = 0;
            this.checkBox_ISServer.Text = "统计远程服务器";
            this.checkBox_ISServer.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.richTextBox_Report);
            this.groupBox1.Controls.Add(this.checkBox_ISServer);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(693, 352);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // richTextBox_Report
            // 
            this.richTextBox_Report.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox_Report.Location = new System.Drawing.Point(3, 17);
            this.richTextBox_Report.Name = "richTextBox_Report";
            this.richTextBox_Report.Size = new System.Drawing.Size(687, 332);
            this.richTextBox_Report.TabIndex = 1;
            this.richTextBox_Report.Text = "";
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(627, 370);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "关闭(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(546, 370);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 3;
            this.button_OK.Text = "统计(&S)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(12, 370);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(75, 23);
            this.button_Save.TabIndex = 4;
            this.button_Save.Text = "保存(&S)";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // TryReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 405);
            this.Controls.Add(this.button_Save);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.groupBox1);
            this.Name = "TryReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "试验报告";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the controls before storing the filter and report kind. With this overload, the
        /// four period dates keep their default DateTime value.
        /// </summary>
        public TryReport(string condition,SelectType action)
        {
            InitializeComponent();
            Condition = condition;
            Action = action;
        }

        /// <summary>
        /// Chains to the two-argument constructor, so controls, filter and kind are set before the
        /// period bounds are stored.
        /// </summary>
        public TryReport(string condition, SelectType action,DateTime _FirstStartTime,DateTime _FirstEndTime,DateTime _SecondStartTime,DateTime _SecondEndTime)
            : this(condition, action)
        {
            FirstStartTime = _FirstStartTime;
            FirstEndTime = _FirstEndTime;
            SecondStartTime = _SecondStartTime;
            SecondEndTime = _SecondEndTime;
        }

        /// <summary>
        /// RichTextBox.SaveFile with only a path writes rich text format, so the bold and colored
        /// headings survive. Cancelling the dialog writes nothing.
        /// </summary>
        private void button_Save_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = "RTF文件(*.rtf)|*.rtf";
            if (sf.ShowDialog() == DialogResult.OK)
            {
                richTextBox_Report.SaveFile(sf.FileName);
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Remote login happens before any query. On failure a warning is shown and neither
            // report runs, so the previous report text stays in place.
            if (this.checkBox_ISServer.Checked)
            {
                // 登录远程web服务
                string appKey = "<remote-password>";
                try
                {
                    // If reading the configured remote password throws, the exception is ignored
                    // and login is tried with the initial value of appKey.
                    appKey = ClientConfig.GetRemotePassWord(ClientLoginInfos.ClientLoginInfo.AppKey);
                }
                catch
                {
                }
                bool b = Agent.LoginRemoteServer("Downloader", appKey);
                if (!b)
                {
                    System.Windows.Forms.MessageBox.Show("无法登录到远程服务器,无法远程操作！", "提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Two separate checks rather than else-if; since Action holds a single value, at most
            // one report runs per click.
            if (Action == SelectType.Total)
            {
                ComputeTotal();
            }

            if (Action == SelectType.TimeCompare)
            {
                ComputeTimeCompare();
            }
        }

        private void ComputeTimeCompare()
        {
            // An empty filter aborts silently and leaves the report box unchanged.
            if (string.IsNullOrEmpty(Condition))
            {
                return;
            }

            // A record's effective date is REPORTDATE when filled, otherwise NEWDATE, and the
            // record counts when that date is on or before FirstEndTime. The bound is text from
            // ToShortDateString, so the match depends on the current culture's short date format
            // and on how the columns store dates.
            string FirstDateCondition = "(REPORTDATE IS NOT NULL AND REPORTDATE <> '' AND REPORTDATE <= '" + FirstEndTime.ToShortDateString() + "') OR ((REPORTDATE IS NULL OR REPORTDATE = '') AND NEWDATE <= '" + FirstEndTime.ToShortDateString() + "')";
            string FirstCondition = "(" + Condition + ") AND (" + FirstDateCondition + ")";

            // Counts per PRJMODE up to the first end date. The GOODNUM alias is shared with the
            // total report; here it means the earlier cumulative count.
            string FirstSql = "select count(PRJMODE) AS GOODNUM,PRJMODE FROM biz_cdr_prjdata where " + FirstCondition + " GROUP BY PRJMODE ";
            DataSet FirstResult = null;
            if (this.checkBox_ISServer.Checked)
            {
                FirstResult = DACClient.GetDataSetRemote(FirstSql);
            }
            else
            {
                FirstResult = DACClient.GetDataSet(FirstSql);
            }


            string LastDateCondition = "(REPORTDATE IS NOT NULL AND REPORTDATE <> '' AND REPORTDATE <= '" + SecondEndTime.ToShortDateString() + "') OR ((REPORTDATE IS NULL OR REPORTDATE = '') AND NEWDATE <= '" + SecondEndTime.ToShortDateString() + "')";
            string LastCondition = "(" + Condition + ") AND (" + LastDateCondition + ")";

            // Same count up to SecondEndTime under the NOTGOODNUM alias, giving the later
            // cumulative count per PRJMODE.
            string LastSql = "select count(PRJMODE) AS NOTGOODNUM,PRJMODE FROM biz_cdr_prjdata where " + LastCondition + " GROUP BY PRJMODE ";
            DataSet LastResult = null;
            if (this.checkBox_ISServer.Checked)
            {
                LastResult = DACClient.GetDataSetRemote(LastSql);
            }
            else
            {
                LastResult = DACClient.GetDataSet(LastSql);
            }


            // A null from either query shows a warning and ends without changing the report.
            if (FirstResult == null || LastResult == null)
            {
                MessageBoxs.ShowWarningMessage("出现异常，无法统计");
            }
            else
            {
                //获取试验种类结果集
                string LeiXingCondition = Condition;
                // Loads every mode row, unfiltered, so PRJMODE values can be shown by their MODE
                // name.
                string LeiXingSql = "select ID,MODE FROM BIZ_CDR_PRJMODE ";
                DataSet LeiXingResult = null;
                if (this.checkBox_ISServer.Checked)
                {
                    LeiXingResult = DACClient.GetDataSetRemote(LeiXingSql);
                }
                else
                {
                    LeiXingResult = DACClient.GetDataSet(LeiXingSql);
                }

                if (LeiXingResult == null)
                {
                    MessageBoxs.ShowWarningMessage("出现异常，无法统计");
                }
                else
                {
                    // Receives the later count merged from LastResult; the merge below treats
                    // FirstResult as the master table that drives the report loop.
                    FirstResult.Tables[0].Columns.Add(new DataColumn("NOTGOODNUM", typeof(int)));
                    FirstResult.Tables[0].Columns.Add(new DataColumn("MODENAME", typeof(string)));

                    // For each mode in the later result, copy its count into the matching earlier
                    // row, or append a new row whose GOODNUM stays DBNull. Example: earlier {A:5}
                    // and later {A:8, B:2} give A with 5 and 8, and B with null and 2.
                    for (int i = 0; i < LastResult.Tables[0].Rows.Count; i++)
                    {
                        string LastNum_String = LastResult.Tables[0].Rows[i]["NOTGOODNUM"].ToString();
                        int LastNum = 0;
                        bool b = Int32.TryParse(LastNum_String, out LastNum);
                        if (!b)
                        {
                            LastNum = 0;
                        }

                        string PRJMODE = LastResult.Tables[0].Rows[i]["PRJMODE"].ToString();
                        // Only the first match is updated; GROUP BY makes PRJMODE unique within
                        // the earlier result.
                        DataRow[] FirstRows = FirstResult.Tables[0].Select("PRJMODE = '" + PRJMODE + "'");
                        if (FirstRows.Length > 0)
                        {
                            FirstRows[0]["NOTGOODNUM"] = LastNum;
                        }
                        else
                        {
                            DataRow newRow = FirstResult.Tables[0].NewRow();
                            newRow["PRJMODE"] = PRJMODE;
                            newRow["NOTGOODNUM"] = LastNum;
                            FirstResult.Tables[0].Rows.Add(newRow);
                        }
                    }

                    FirstResult.AcceptChanges();

                    //输出报表

                    string InfoTitle = "";
                    if (this.checkBox_ISServer.Checked)
                    {
                        InfoTitle = "远程数据报告";
                    }
                    else
                    {
                        InfoTitle = "本地数据报告";
                    }


                    string Title = "\r\n-------------" + DateTime.Now.ToString() + "----" + InfoTitle + "-------------\r\n\r\n";

                    // Assigning Text replaces any earlier report, including its formatting, so
                    // each run starts with just this heading.
                    this.richTextBox_Report.Text = Title;

                    for (int i = 0; i < FirstResult.Tables[0].Rows.Count; i++)
                    {
                        string PRJMODE = FirstResult.Tables[0].Rows[i]["PRJMODE"].ToString();
                        string FirstNum_String = FirstResult.Tables[0].Rows[i]["GOODNUM"].ToString();
                        int FirstNum = 0;
                        // A DBNull count, which appears for modes found by only one query,
                        // converts to an empty string, fails TryParse and is reported as 0. In the
                        // example above, B shows 0 for the earlier period.
                        bool b = Int32.TryParse(FirstNum_String, out FirstNum);
                        if (!b)
                        {
                            FirstNum = 0;
                        }

                        string LastNum_String = FirstResult.Tables[0].Rows[i]["NOTGOODNUM"].ToString();
                        int LastNum = 0;
                        b = Int32.TryParse(LastNum_String, out LastNum);
                        if (!b)
                        {
                            LastNum = 0;
                        }

                        string pModeName = PRJMODE;
                        // Looks the mode up by ID; when no row matches, the raw PRJMODE value is
                        // printed instead of a name.
                        DataRow[] LeiXingRows = LeiXingResult.Tables[0].Select("ID = '" + PRJMODE + "'");
                        if (LeiXingRows.Length > 0)
                        {
                            pModeName = LeiXingRows[0]["MODE"].ToString();
                        }

                        string MODENAME = "试验种类：" + pModeName + " ";


                        // Appends the heading, selects exactly its characters back from the end
                        // and styles them bold dark blue. It then puts the caret at the end with
                        // the normal font and black, so the following AppendText comes out plain.
                        this.richTextBox_Report.AppendText(MODENAME);
                        this.richTextBox_Report.SelectionStart = this.richTextBox_Report.Text.Length - MODENAME.Length;
                        this.richTextBox_Report.SelectionLength = MODENAME.Length;
                        this.richTextBox_Report.SelectionFont = BoldFont();
                        this.richTextBox_Report.SelectionColor = Color.DarkBlue;
                        this.richTextBox_Report.SelectionStart = this.richTextBox_Report.Text.Length;
                        this.richTextBox_Report.SelectionLength = 0;
                        this.richTextBox_Report.SelectionFont = this.richTextBox_Report.Font;
                        this.richTextBox_Report.SelectionColor = Color.Black;

                        // Growth over the period is the later count minus the earlier count, e.g.
                        // 8 − 5 = 3 for mode A. The result is negative when the second end date
                        // precedes the first and fewer rows qualify.
                        int CHAJUNUM = LastNum - FirstNum;

                        string TOTAL = "";
                        string TOTAL1 = "上期末数量：" + FirstNum.ToString() + " ";
                        string TOTAL2 = "本期末数量：" + LastNum.ToString() + " ";
                        string TOTAL3 = "本期数量：" + CHAJUNUM.ToString() + " ";
                        this.richTextBox_Report.AppendText(TOTAL1 + TOTAL2 + TOTAL3 +  "\r\n");
                    }

                    // The closing note is appended after all modes and styled bold red by
                    // selecting its own length back from the end of the text.
                    string Info = "注意：如果试验名称不能正确显示（比如显示乱码或者编码），那您需要上传或者下载模板。\r\n";
                    this.richTextBox_Report.AppendText(Info);
                    this.richTextBox_Report.SelectionStart = this.richTextBox_Report.Text.Length - Info.Length;
                    this.richTextBox_Report.SelectionLength = Info.Length;
                    this.richTextBox_Report.SelectionFont = BoldFont();
                    this.richTextBox_Report.SelectionColor = Color.Red;

                    this.richTextBox_Report.AppendText("\r\n------------------------------------------------------------\r\n\r\n");


                }

            }

        }

        private void ComputeTotal()
        {
            if (string.IsNullOrEmpty(Condition))
            {
                return;
            }


            // Complete records have TRYTYPE, REPORTDATE and NEWDATE all non-null and non-empty.
            // The second query's condition is the exact negation, so a mode's two counts add up to
            // all its records matching the filter.
            string FirstCondition = "(" + Condition + ") AND (TRYTYPE IS NOT NULL AND TRYTYPE <> '' AND REPORTDATE IS NOT NULL AND REPORTDATE <> '' AND NEWDATE IS NOT NULL AND NEWDATE <> '')";
            // count(PRJMODE) skips null values, so rows whose PRJMODE is null add nothing to
            // either count.
            string FirstSql = "select count(PRJMODE) AS GOODNUM,PRJMODE FROM biz_cdr_prjdata where " + FirstCondition + " GROUP BY PRJMODE ";
            DataSet FirstResult = null;
            if (this.checkBox_ISServer.Checked)
            {
                FirstResult = DACClient.GetDataSetRemote(FirstSql);
            }
            else
            {
                FirstResult = DACClient.GetDataSet(FirstSql);
            }

            string LastCondition = "(" + Condition + ") AND (TRYTYPE IS NULL OR TRYTYPE = '' OR REPORTDATE IS NULL OR REPORTDATE = '' OR NEWDATE IS NULL OR NEWDATE = '')";
            string LastSql = "select count(PRJMODE) AS NOTGOODNUM,PRJMODE FROM biz_cdr_prjdata where " + LastCondition + " GROUP BY PRJMODE ";
            DataSet LastResult = null;
            if (this.checkBox_ISServer.Checked)
            {
                LastResult = DACClient.GetDataSetRemote(LastSql);
            }
            else
            {
                LastResult = DACClient.GetDataSet(LastSql);
            }


            // A null from either query shows a warning and leaves the previous report untouched.
            if (FirstResult == null || LastResult == null)
            {
                MessageBoxs.ShowWarningMessage("出现异常，无法统计");
            }
            else
            {
                //获取试验种类结果集
                string LeiXingCondition = Condition;
                string LeiXingSql = "select ID,MODE FROM BIZ_CDR_PRJMODE "; 
                DataSet LeiXingResult = null;
                if (this.checkBox_ISServer.Checked)
                {
                    LeiXingResult = DACClient.GetDataSetRemote(LeiXingSql);
                }
                else
                {
                    LeiXingResult = DACClient.GetDataSet(LeiXingSql);
                }

                if (LeiXingResult == null)
                {
                    MessageBoxs.ShowWarningMessage("出现异常，无法统计");
                }
                else
                {
                    // Same merge as in ComputeTimeCompare: incomplete counts are copied onto the
                    // complete-count rows by PRJMODE. Modes that have only incomplete records are
                    // appended with a null complete count, which later prints as 0.
                    FirstResult.Tables[0].Columns.Add(new DataColumn("NOTGOODNUM", typeof(int)));
                    FirstResult.Tables[0].Columns.Add(new DataColumn("MODENAME", typeof(string)));

                    for (int i = 0; i < LastResult.Tables[0].Rows.Count; i++)
                    {
                        string LastNum_String = LastResult.Tables[0].Rows[i]["NOTGOODNUM"].ToString();
                        int LastNum = 0;
                        bool b = Int32.TryParse(LastNum_String, out LastNum);
                        if (!b)
                        {
                            LastNum = 0;
                        }

                        string PRJMODE = LastResult.Tables[0].Rows[i]["PRJMODE"].ToString();
                        DataRow[] FirstRows = FirstResult.Tables[0].Select("PRJMODE = '" + PRJMODE + "'");
                        if (FirstRows.Length > 0)
                        {
                            FirstRows[0]["NOTGOODNUM"] = LastNum;
                        }
                        else
                        {
                            DataRow newRow = FirstResult.Tables[0].NewRow();
                            newRow["PRJMODE"] = PRJMODE;
                            newRow["NOTGOODNUM"] = LastNum;
                            FirstResult.Tables[0].Rows.Add(newRow);
                        }
                    }

                    FirstResult.AcceptChanges();

                    //输出报表

                    string InfoTitle = "";
                    if (this.checkBox_ISServer.Checked)
                    {
                        InfoTitle = "远程数据报告";
                    }
                    else
                    {
                        InfoTitle = "本地数据报告";
                    }


                    string Title = "\r\n-------------" + DateTime.Now.ToString() + "----" + InfoTitle + "-------------\r\n\r\n";

                    this.richTextBox_Report.Text = Title;

                    for (int i = 0; i < FirstResult.Tables[0].Rows.Count; i++)
                    {
                        string PRJMODE = FirstResult.Tables[0].Rows[i]["PRJMODE"].ToString();
                        string FirstNum_String = FirstResult.Tables[0].Rows[i]["GOODNUM"].ToString();
                        int FirstNum = 0;
                        bool b = Int32.TryParse(FirstNum_String, out FirstNum);
                        if (!b)
                        {
                            FirstNum = 0;
                        }

                        string LastNum_String = FirstResult.Tables[0].Rows[i]["NOTGOODNUM"].ToString();
                        int LastNum = 0;
                        b = Int32.TryParse(LastNum_String, out LastNum);
                        if (!b)
                        {
                            LastNum = 0;
                        }

                        string pModeName = PRJMODE;
                        DataRow[] LeiXingRows = LeiXingResult.Tables[0].Select("ID = '" + PRJMODE + "'");
                        if (LeiXingRows.Length > 0)
                        {
                            pModeName = LeiXingRows[0]["MODE"].ToString();
                        }

                        string MODENAME = "试验种类：" + pModeName + " ";


                        this.richTextBox_Report.AppendText(MODENAME);
                        this.richTextBox_Report.SelectionStart = this.richTextBox_Report.Text.Length - MODENAME.Length;
                        this.richTextBox_Report.SelectionLength = MODENAME.Length;
                        this.richTextBox_Report.SelectionFont = BoldFont();
                        this.richTextBox_Report.SelectionColor = Color.DarkBlue;
                        this.richTextBox_Report.SelectionStart = this.richTextBox_Report.Text.Length;
                        this.richTextBox_Report.SelectionLength = 0;
                        this.richTextBox_Report.SelectionFont = this.richTextBox_Report.Font;
                        this.richTextBox_Report.SelectionColor = Color.Black;

                        // Example: 7 complete and 2 incomplete records give 总数 9; a side with no
                        // records counts as 0.
                        int TOTALNUM = FirstNum + LastNum;

                        string TOTAL = "总数:" + TOTALNUM.ToString() + " ";
                        string TOTAL1 = "填写正确的数量：" + FirstNum.ToString() + " ";
                        string TOTAL2 = "填写错误的数量：" + LastNum.ToString() + " ";
                        this.richTextBox_Report.AppendText(TOTAL + TOTAL1 + TOTAL2 + "\r\n");
                    }

                    // Same red bold footnote as the time comparison report, selected back from the
                    // end of the text after appending.
                    string Info = "注意：如果试验名称不能正确显示（比如显示乱码或者编码），那您需要上传或者下载模板。\r\n";
                    this.richTextBox_Report.AppendText(Info);
                    this.richTextBox_Report.SelectionStart = this.richTextBox_Report.Text.Length - Info.Length;
                    this.richTextBox_Report.SelectionLength = Info.Length;
                    this.richTextBox_Report.SelectionFont = BoldFont();
                    this.richTextBox_Report.SelectionColor = Color.Red;

                    this.richTextBox_Report.AppendText("\r\n------------------------------------------------------------\r\n\r\n");


                }
            }
        }

    }
}

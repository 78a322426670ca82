/*
 * Lets the user tick data tables, then rebuilds each table's database structure and reloads the
 * client cache, logging progress in the report box. Tables come from SYS_NORM_TABLES through
 * LoadCheckItems, or from SYS_NORM_INPUT through LoadInputViewCheckItems. The OK path runs Check,
 * then the OnOKing hooks, then StartSave, whose new thread hands Start to the UI thread, then the
 * OnOKed hooks.
 * StartFromOut is the unattended path: it ticks every table, forces drop-and-rebuild mode, runs
 * Start on the caller's thread and closes. The ShowMessage flag is shared with the checkbox
 * handler, and it must be cleared before the checkbox is set in code so that no warning pops up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Bases;
using ClassBases = Cyroto.Bases.ClassBases;
using Cyroto.Norm.UniversalNorm.Interfaces;
using System.Threading;
using Cyroto.Client;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class SaveStructDialog : CyrotoForm
    {

        Thread th = null;
        /// <summary>
        /// While true, ticking the drop-and-rebuild checkbox shows a warning box. StartFromOut sets
        /// it to false before checking the box itself.
        /// </summary>
        private Boolean ShowMessage = true;

        public SaveStructDialog()
        {
            this.InitializeComponent();
            NormUtility.PublicToolTipController.SetToolTip(this.checkBox_TableCreateOptions,
                "先将数据库对象删除，然后再新建，不保留以前已经录入的数据，但可以大幅度提高数据库同步的效率");
            NormUtility.PublicToolTipController.SetToolTip(this.checkedListBox_Tbls, "点击右键可以“全选”、“反选”、“全不选”");
        }

        /// <summary>
        /// A handler of OnCanceling that sets Handled stops the close entirely. OnCanceled is
        /// raised after Close, so its Handled value changes nothing.
        /// </summary>
        protected virtual void button_Cancel_Click(object sender, EventArgs e)
        {
            Cyroto.Interfaces.OkCancalArgs args = new Cyroto.Interfaces.OkCancalArgs();
            args.sender = this;
            this.OnCanceling(args);
            if (args.Handled)
            {
                return;
            }
            if (this.th != null)
            {
                // Aborts the thread held in th when there is one, before the dialog closes.
                this.th.Abort();
            }
            base.DialogResult = DialogResult.Cancel;
            this.Close();
            args = new Cyroto.Interfaces.OkCancalArgs();
            args.sender = this;
            this.OnCanceled(args);
            if (args.Handled)
            {
                return;
            }
        }

        /// <summary>
        /// Order matters: validation first, then OnOKing, which can veto the run, then the sync.
        /// StartSave returns as soon as the thread starts, so OnOKed fires before the tables are
        /// synced.
        /// </summary>
        protected virtual void button_OK_Click(object sender, EventArgs e)
        {
            string ErrMessage = "";
            if (!this.Check(out ErrMessage))
            {
                ClassBases.MessageBoxs.ShowWarningMessage(ErrMessage);
                return;
            }

            Cyroto.Interfaces.OkCancalArgs args = new Cyroto.Interfaces.OkCancalArgs();
            args.sender = this;
            this.OnOKing(args);
            if (args.Handled)
            {
                return;
            }
            this.StartSave();
            args = new Cyroto.Interfaces.OkCancalArgs();
            args.sender = this;
            this.OnOKed(args);
            if (args.Handled)
            {
                return;
            }
        }

        private void SaveStructDialog_Load(object sender, EventArgs e)
        {
                    
        }

        /// <summary>
        /// 执行
        /// </summary>
        public void StartSave()
        {
            ThreadStart ts = new ThreadStart(this.Start);
            this.th = new Thread(ts);
            this.th.Start();
        }
        /// <summary>
        /// Passing null with SelectedAll true loads every SYS_NORM_TABLES row already ticked.
        /// ShowMessage is cleared before Checked is set, so the CheckedChanged handler stays
        /// silent. The checkbox is then disabled, so drop-and-rebuild mode cannot be turned off.
        /// Start runs synchronously here, so Close only happens after every table and the cache
        /// reload finish.
        /// </summary>
        public void StartFromOut()
        {
            this.LoadCheckItems(null, "", true);
            this.Show();
            this.TopMost = true;
            this.ShowMessage = false;
            this.checkBox_TableCreateOptions.Checked = true;
            this.checkBox_TableCreateOptions.Enabled = false;         
            this.Start();
            this.Close();
        }
        /// <summary>
        /// 执行
        /// </summary>
        private void Start()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.Start));
                return;
            }
            try
            {
                // Disabling the close box and both buttons keeps the dialog from being closed or
                // restarted mid-run. Both exit paths turn them back on.
                this.ControlBox = false;
                this.button_OK.Enabled = false;
                this.button_Cancel.Enabled = false;
                this.textBox_Info.Clear();
                List<HereCheckBox> tbls = this.GetSelectedTbls();
                // The bar counts tables: with three selected it shows 1, 2, 3, then resets to 0
                // after the loop.
                this.progressBar_Main.Maximum = tbls.Count;
                Boolean StateOk = true;
                for (int i = 0; i < tbls.Count; i++)
                {
                    // The timing starts before the optional delete step, so the reported
                    // milliseconds include both dropping and re-syncing.
                    DateTime start = DateTime.Now;
                    this.progressBar_Main.Value = i + 1;
                    HereCheckBox chk = tbls[i];
                    string TableName = chk.Value;
                    string Description = chk.Text;
                    string tips = Description + "【" + TableName + "】";
                    this.label_Now.Text = (tips + " 可能比较耗时，请稍后...\r\n");
                    // In drop-and-rebuild mode, the table's metadata rows are cleared from six
                    // system tables, and the table is dropped, in one ExcuteCommands call. Two of
                    // those system tables key on TBLNAME instead of TABLENAME. SaveTableStruct
                    // then builds the table fresh.
                    if (this.checkBox_TableCreateOptions.Checked)
                    {
                        this.textBox_Info.AppendText("正在删除旧的" + tips + "...\r\n");
                        string QuotedName = (TableName ?? "").Replace("'", "''");
                        string[] commands = new string[] { "delete from SYS_TABLES where TABLENAME = '" + QuotedName + "'",
                    "delete from SYS_COLUMNS where TABLENAME = '" + QuotedName + "'",
                    "delete from SYS_COLREFS where TABLENAME = '" + QuotedName + "'",
                    "delete from SYS_CODECOL where TABLENAME = '" + QuotedName + "'",
                    "delete from SYS_VERIFY where TBLNAME = '" + QuotedName + "'",
                    "delete from SYS_TBLFML where TBLNAME = '" + QuotedName + "'",
                    "drop table " + TableName
                };
                        DACClient.ExcuteCommands(commands);
                        textBox_Info.AppendText("正在同步" + tips + "...\r\n");
                    }

                    int result = NormAgent.SaveTableStruct(TableName);
                    DateTime end = DateTime.Now;
                    TimeSpan ts = end - start;
                    int ms = (int)ts.TotalMilliseconds;
                    // Only -1 counts as failure. Any other return value is logged as success. One
                    // failure marks the whole run failed but does not stop the remaining tables.
                    if (result == -1)
                    {
                        this.textBox_Info.AppendText(tips + "同步失败！耗时:" + ms.ToString() + "毫秒" + "\r\n");
                        StateOk = false;
                    }
                    else
                    {
                        this.textBox_Info.AppendText(tips + "同步成功！耗时:" + ms.ToString() + "毫秒" + "\r\n");
                    }
                }
                this.label_Now.Text = ("");
                this.progressBar_Main.Value = 0;
                string msg = "";
                // The cache is reloaded on both outcomes. On failure the full report text also
                // appears in a message box. On success msg stays empty, so only a blank line is
                // appended.
                if (StateOk)
                {
                    this.textBox_Info.AppendText("正在同步缓存，请稍后...\r\n");
                    Cyroto.Services.Agent.LoadCacheFromServer();
                    this.textBox_Info.AppendText("同步缓存成功\r\n");

                    this.textBox_Info.AppendText("同步到数据库全部成功！\r\n");
                }
                else
                {
                    Cyroto.Services.Agent.LoadCacheFromServer();
                    msg = "同步到数据库没有全部成功，有失败的情况，具体参见以上报告！";
                    ClassBases.MessageBoxs.ShowString(this.textBox_Info.Text);
                }
                this.textBox_Info.AppendText(msg + "\r\n");
                this.ControlBox = true;
                this.button_OK.Enabled = true;
                this.button_Cancel.Enabled = true;
            }
            catch 
            {
                ClassBases.MessageBoxs.ShowWarningMessage("同步过程中出现异常。");
                this.ControlBox = true;
                this.button_OK.Enabled = true;
                this.button_Cancel.Enabled = true;
            }
        }
        /// <summary>
        /// 获得选择的表格
        /// </summary>
        /// <returns></returns>
        public virtual List<HereCheckBox> GetSelectedTbls()
        {
            // Reads the live tick state from the list control, in display order, not each item's
            // Checked property. That property only seeds the initial tick when the item is added.
            List<HereCheckBox> list = new List<HereCheckBox>();
            for (int i = 0; i < this.checkedListBox_Tbls.Items.Count; i++)
            {
                bool b = this.checkedListBox_Tbls.GetItemChecked(i);
                if (b)
                {
                    HereCheckBox CheckBox = this.checkedListBox_Tbls.Items[i] as HereCheckBox;
                    list.Add(CheckBox);
                }
            }
            return list;
        }

        /// <summary>
        /// As written it always returns true with an empty message, so button_OK_Click always goes
        /// on to the OnOKing hooks.
        /// </summary>
        public Boolean Check(out string ErrMessage)
        {
            ErrMessage = "";
            Boolean flag = true;
            int checkedItemsCount = 0;
            return flag;
        }

        #region Excute
        private void contextMenuStrip_Checks_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The Tag strings are set on the menu items in the designer. An item without a Tag is
            // ignored.
            object tager = e.ClickedItem.Tag;
            if (tager == null)
            {
                return;
            }
            string tager1 = tager.ToString();
            this.Excute(tager1);
        }

        /// <summary>
        /// Matches the tag exactly. An unknown tag changes nothing.
        /// </summary>
        private void Excute(string tager)
        {
            if (tager == "@SELECTALL")
            {
                this.SelectAll();
            }
            if (tager == "@SELECTNONE")
            {
                this.SelectNone();
            }
            if (tager == "@REVERSELECT")
            {
                this.ReverSelect();
            }
        }

        private void ReverSelect()
        {
            for (int i = 0; i < this.checkedListBox_Tbls.Items.Count; i++)
            {
                Boolean b = this.checkedListBox_Tbls.GetItemChecked(i);
                this.checkedListBox_Tbls.SetItemChecked(i, !b);
            }
        }

        private void SelectNone()
        {
            for (int i = 0; i < this.checkedListBox_Tbls.Items.Count; i++)
            {
                this.checkedListBox_Tbls.SetItemChecked(i, false);
            }
        }

        private void SelectAll()
        {
            for (int i = 0; i < this.checkedListBox_Tbls.Items.Count; i++)
            {
                this.checkedListBox_Tbls.SetItemChecked(i, true);
            }
        }
        #endregion
        /// <summary>
        /// A null or empty tbls loads every table, and blank names are skipped. For example,
        /// ["A","B"] builds " TABLENAME = 'A' OR  TABLENAME = 'B' OR ". Trim and TrimEnd of the
        /// characters O and R leave "TABLENAME = 'A' OR  TABLENAME = 'B' ". The trimming stops at
        /// the closing quote before the space. If every name is blank, the filter stays empty and
        /// no where clause is added.
        /// </summary>
        public virtual void LoadCheckItems(List<string> tbls, string SelectedTableName, bool SelectedAll)
        {
            this.checkedListBox_Tbls.Items.Clear();
            string filter = "";
            if (tbls != null && tbls.Count > 0)
            {
                for (int i = 0; i < tbls.Count; i++)
                {
                    string tbl = tbls[i];
                    if (string.IsNullOrEmpty(tbl))
                    {
                        continue;
                    }
                    filter = filter + " TABLENAME = '" + tbl.Replace("'", "''") + "' OR ";
                }
                filter = filter.Trim().TrimEnd("OR".ToCharArray());
            }
            string SQL = "select TABLENAME,DESCRIPTION from SYS_NORM_TABLES";
            if (!string.IsNullOrEmpty(filter))
            {
                SQL = SQL + " where " + filter;
            }
            SQL = SQL + " ORDER BY TABLENAME,DESCRIPTION ";
            DataTable tb = DACClient.GetDataTable(SQL);
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                string TableName = tb.Rows[i]["TABLENAME"].ToString();
                string Description = tb.Rows[i]["DESCRIPTION"].ToString();
                HereCheckBox chk = new HereCheckBox();
                chk.Text = Description;
                chk.Value = TableName;
                // An item is ticked when SelectedAll is set or when its name matches
                // SelectedTableName, ignoring case and surrounding spaces. SelectedTableName must
                // not be null, because it is trimmed unconditionally.
                if (SelectedAll)
                {
                    chk.Checked = true;
                }
                if (TableName.Trim().ToUpper() == SelectedTableName.Trim().ToUpper())
                {
                    chk.Checked = true;
                }
                this.checkedListBox_Tbls.Items.Add(chk, chk.Checked);
            }
        }

        /// <summary>
        /// Works like LoadCheckItems but filters SYS_NORM_INPUT by ID and stores the row ID on each
        /// item. Preselection still compares TABLENAME, so several input rows sharing one table
        /// name are all ticked.
        /// </summary>
        public virtual void LoadInputViewCheckItems(List<string> ids, string SelectedTableName, bool SelectedAll)
        {
            this.checkedListBox_Tbls.Items.Clear();
            string filter = "";
            if (ids != null && ids.Count > 0)
            {
                for (int i = 0; i < ids.Count; i++)
                {
                    string tbl = ids[i];
                    if (string.IsNullOrEmpty(tbl))
                    {
                        continue;
                    }
                    filter = filter + " ID = '" + tbl.Replace("'", "''") + "' OR ";
                }
                filter = filter.Trim().TrimEnd("OR".ToCharArray());
            }
            string SQL = "select ID,TABLENAME,DESCRIPTION from SYS_NORM_INPUT";
            if (!string.IsNullOrEmpty(filter))
            {
                SQL = SQL + " where " + filter;
            }
            SQL = SQL + " ORDER BY TABLENAME,DESCRIPTION ";
            DataTable tb = DACClient.GetDataTable(SQL);
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                string ID = tb.Rows[i]["ID"].ToString();
                string TableName = tb.Rows[i]["TABLENAME"].ToString();
                string Description = tb.Rows[i]["DESCRIPTION"].ToString();
                HereCheckBox chk = new HereCheckBox();
                chk.ID = ID;
                chk.Text = Description;
                // Value holds the table name that Start syncs, and Text is the description shown
                // in its log lines.
                chk.Value = TableName;
                if (SelectedAll)
                {
                    chk.Checked = true;
                }
                if (TableName.Trim().ToUpper() == SelectedTableName.Trim().ToUpper())
                {
                    chk.Checked = true;
                }
                this.checkedListBox_Tbls.Items.Add(chk, chk.Checked);
            }
        }

        private void checkBox_TableCreateOptions_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            // Warns only when the box becomes checked and ShowMessage is true. Unchecking is
            // silent.
            if (chk.Checked)
            {
                if (this.ShowMessage)
                {
                    ClassBases.MessageBoxs.ShowWarningMessage("先将数据库对象删除，然后再新建，不保留以前已经录入的数据，但可以大幅度提高数据库同步的效率");
                }
            }
        }
    }
}

/*
 * Builds a filter as a vertical stack of NormCardItem condition rows inside panel_Container and
 * turns that stack into a query or a saved condition set. Setting TableName fills the column list
 * from the cached dictionary and reloads the saved condition sets for that table. Add creates one
 * row at a time. The SQL getter hands the rows to NormUtility.GetSQL, and Mark serializes them
 * into a two-table DataSet string. Both setters rebuild the rows from such a string by calling
 * Add, so TableName must be set before either is assigned. A saved set is a row in cached table 14
 * (ID, TBLNAME, EXPRESSION, SCSV) plus text data stored under the same ID, which holds its Mark
 * string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Cyroto.Common.Split;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using Cyroto.Bases.ClassBases;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Bases;
using Cyroto.Interfaces;
using Cyroto.Client.InputItems;
using Cyroto.Client.BizUI;
using ContextCache = Cyroto.Common.ContextCache;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 筛选窗口
    /// </summary>
    public partial class FilterForm : CyrotoForm
    {
        /// <summary>
        /// Starts empty; Add compares against this value to decide whether the existing rows belong
        /// to another table and must be cleared.
        /// </summary>
        private string _TableName = "";
        private string _ColoumnName = "";

        /// <summary>
        /// 当前焦点控件
        /// </summary>
        internal NormCardItem CurrentControl;
        /// <summary>
        /// 项间隔高度
        /// </summary>
        int ItemSepHeight = 0;
        /// <summary>
        /// 当前显示次数
        /// </summary>
        int showTime = 0;
        /// <summary>
        /// 模式
        /// </summary>
        public bool _ISDialog = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FilterForm()
        {
            // This call must come first, because the tooltips below attach to controls that
            // InitializeComponent creates.
            InitializeComponent();
            NormUtility.PublicToolTipController.SetToolTip(comboBox_Columns, "此处是可用的指标项列表，点击右边下箭头按钮可以把本列表中的指标项添加到下面条件列表中");
            NormUtility.PublicToolTipController.SetToolTip(button_Add, "点击此按钮可以把左边列表中的指标项添加到下面条件列表中");
            NormUtility.PublicToolTipController.SetToolTip(panel_Container, "此处是查询条件列表，操作完成后，将根据此处的条件查询或者统计数据");
            NormUtility.PublicToolTipController.SetToolTip(comboBox_Conditions, "此处是已经保存的条件元列表，点击右边上箭头按钮可以把条件元添加到上面的条件列表区域并转换为条件");
            NormUtility.PublicToolTipController.SetToolTip(button_Save,"点击此处按钮将把条件当作条件元保存起来，以供日后使用");
            NormUtility.PublicToolTipController.SetToolTip(button_Delete,"点击此处按钮将把当前的条件元删除掉");
            NormUtility.PublicToolTipController.SetToolTip(checkBox_Default,"选中后下次打开本窗口时将默认加载当前的条件元");
            // FilterForm_Load is virtual and empty here, so hooking Load in the constructor gives
            // subclasses a place to run first-load work by overriding it.
            this.Load += new EventHandler(FilterForm_Load);
        }

        /// <summary>
        /// 被显示模式
        /// </summary>
        public bool ISDialog
        {
            get { return _ISDialog; }
            set { _ISDialog = value; }
        }

        /// <summary>
        /// 第一次加载窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void FilterForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 选择默认条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void comboBox_Conditions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the Default checkbox in step with the SCSV flag of the newly selected saved
            // set.
            CheckDefault();
        }
        /// <summary>
        /// 窗口失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void FilterForm_LostFocus(object sender, EventArgs e)
        {
            // Close goes through FilterForm_FormClosing, so in non-dialog mode this only hides the
            // window.
            this.Close();
        }

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void FilterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // In non-dialog mode the close is cancelled and the window hidden, so the same
            // instance and its condition rows survive to be shown again. Hiding raises
            // VisibleChanged, which stops the timer. In dialog mode the close goes ahead normally.
            if (this.ISDialog == false)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }

        /// <summary>
        /// 取消按钮，用于移除控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void button_Cancel_Click(object sender, EventArgs e)
        {
            // The button is hidden by the designer; while enabled it removes the row that last had
            // focus.
            DelItem();
        }

        /// <summary>
        /// 删除当前选择项
        /// </summary>
        private void DelItem()
        {
            // CurrentControl is null when no row has been focused yet, or right after a removal.
            if (CurrentControl == null) return;
            // Guards against a CurrentControl that Clear or a table switch has already taken out
            // of the panel.
            if (panel_Container.Controls.Contains(CurrentControl))
            {
                panel_Container.Controls.Remove(CurrentControl);
                CurrentControl = null;
                // Closes the gap left by the removed row.
                ReLocation();
            }
        }

        /// <summary>
        /// OK按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void button_OK_Click(object sender, EventArgs e)
        {
            string msg;
            // Validation runs before any event is raised; on failure the message is shown and
            // nothing else happens.
            if (Check(out msg) == false) { MessageBoxs.ShowWarningMessage(msg); return; }
            OkCancalArgs args = new OkCancalArgs();
            args.sender = this;
            // Subscribers can veto the OK by setting Handled; in that case the form stays open and
            // OKed is not raised.
            this.OnOKing(args);
            if (args.Handled) return;
            // In non-dialog mode Close is cancelled by FilterForm_FormClosing and the form is only
            // hidden, but DialogResult is still set.
            this.DialogResult = DialogResult.OK;
            this.Close();
            // OKed gets its own args object, raised after the close or hide has happened.
            args = new OkCancalArgs();
            args.sender = this;
            this.OnOKed(args);
            if (args.Handled) { }
        }

        /// <summary>
        /// 数据校验
        /// </summary>
        /// <param name="ErrMessage">错误信息</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool Check(out string ErrMessage)
        {
            ErrMessage = "";
            return true;
        }

        /// <summary>
        /// 查看父窗口
        /// </summary>
        /// <param name="c">当前控件</param>
        /// <param name="ctrls">记录父控件的数组，递归调用此方法</param>
        protected virtual void GetParent(Control c, List<NormCardItem> ctrls)
        {
            // Walks up the Parent chain and stops at the first NormCardItem, so at most one entry
            // is added. It adds nothing when the top of the chain is reached without finding one.
            if (c is NormCardItem)
            {
                NormCardItem n = c as NormCardItem;
                ctrls.Add(n);
            }
            else
            {
                if (c.Parent != null)
                {
                    this.GetParent(c.Parent, ctrls);
                }
            }
        }

        /// <summary>
        /// 获取焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void item_GotFocus(object sender, EventArgs e)
        {
            // A sender that is not a NormCardItem sets CurrentControl to null.
            CurrentControl = sender as NormCardItem;
        }

        /// <summary>
        /// 获取焦点，内部控件获取焦点，当前列设置为相应的项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void buttonEdit_Editor_GotFocus(object sender, EventArgs e)
        {
            // Focus usually lands on an item's inner TextEditor or ComboEditor rather than on the
            // item itself, so the owning row is found by walking up the parents.
            Control ctrl = sender as Control;
            NormCardItem item = GetParent(ctrl);
            // When no owning row is found, the previous CurrentControl is kept.
            if (item != null)
            {
                CurrentControl = item;
            }
        }

        /// <summary>
        /// 获取确定焦点定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void FilterForm_VisibleChanged(object sender, EventArgs e)
        {
            // Dialog mode skips both the TopMost setting and the timer.
            if (this.ISDialog) return;
            if (this.Visible)
            {
                // Keeps the floating filter window in front of other windows while it is shown.
                this.TopMost = true;
                // Restarts the tick count on every show, so each show gets the full three ticks.
                showTime = 0;
                timer1.Start();
            }
            else
            {
                showTime = 0;
                timer1.Stop();
            }
        }
        /// <summary>
        /// 定时器超时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void timer1_Tick(object sender, EventArgs e)
        {
            // At the designer's 500 ms interval, the third tick arrives about 1.5 s after showing
            // and the timer stops itself.
            showTime++;
            if (showTime >= 3) { showTime = 0; timer1.Stop(); }
        }

        /// <summary>
        /// 保存条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void button_Save_Click(object sender, EventArgs e)
        {
            SaveCondition();
        }

        /// <summary>
        /// 设置用户查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void checkBox_Default_CheckedChanged(object sender, EventArgs e)
        {
            // Also fires when CheckDefault changes Checked from code, not only on user clicks.
            CheckBox chk = (CheckBox)sender;
            SetDefaultConditon(chk.Checked);
        }

        /// <summary>
        /// 加载用户条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void button_Load_Click(object sender, EventArgs e)
        {
            LoadCondition();
        }

        /// <summary>
        /// 删除条件元
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void button1_Click(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// 添加条件列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void button_Add_Click(object sender, EventArgs e)
        {
            // SelectedValue is null when the list has no data source or nothing is selected.
            if (comboBox_Columns.SelectedValue == null) return;
            // ValueMember is COLNAME, so this is the column name, while the list shows
            // DESCRIPTION.
            string ColoumnName = comboBox_Columns.SelectedValue.ToString();
            // Passes the current TableName, so Add never clears the existing rows on this path.
            Add(this.TableName, ColoumnName);
        }

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get { return _TableName; }
            set 
            {
                // Assigned before loading, because LoadCols and InitConditions both filter on
                // this.TableName.
                _TableName = value;
                //将表名列出来
                if (!string.IsNullOrEmpty(value))
                {
                    LoadCols();
                    InitConditions();
                }
            }
        }

        /// <summary>
        /// 列名
        /// </summary>
        public string ColoumnName
        {
            get { return _ColoumnName; }
            set { _ColoumnName = value; }
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            // DelItem's Contains check covers a CurrentControl that still points at a row removed
            // here.
            panel_Container.Controls.Clear();
        }

        /// <summary>
        /// 加载项列表
        /// </summary>
        private void LoadCols()
        {
            try
            {
                try
                {
                    // Resetting is wrapped in its own try so that a failure here does not stop the
                    // reload below.
                    comboBox_Columns.DataSource = null;
                    comboBox_Columns.Items.Clear();
                    comboBox_Columns.Text = "";
                }
                catch { }
                // Picks the rows of cached table 1 whose TABLENAME matches, sorted by DESCRIPTION
                // for display.
                DataRow[] rows = ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + this.TableName + "'", "DESCRIPTION");
                // Clone copies only the schema and ImportRow copies each row, so the combo binds
                // to a separate table, not to the cache itself.
                DataTable dt = ContextCache.Cache.TableDictionary.Tables[1].Clone();
                for(int i = 0; i < rows.Length; i++)
                {
                    dt.ImportRow(rows[i]);
                }
                comboBox_Columns.DataSource = dt;
                comboBox_Columns.DisplayMember = "DESCRIPTION";
                comboBox_Columns.ValueMember = "COLNAME";
            }
            catch { }
        }

        /// <summary>
        /// 添加项
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ColName">列名</param>
        /// <returns></returns>
        public virtual NormCardItem Add(string TableName, string ColName)
        {
            // Switching tables drops every row, and the TableName setter then reloads both lists
            // for the new table.
            if (this.TableName != TableName)
            {
                //如果加入的项中，表名与当前表名不一样，那么当前所有的项清空
                panel_Container.Controls.Clear();
                this.TableName = TableName;
            }
            bool MyFlag = false;
            string ColType;
            // Rows are found by control Name. A second row for the same column is allowed only for
            // numeric and date types, for example a lower and an upper bound; for any other type
            // Add returns null.
            if (panel_Container.Controls.ContainsKey(TableName + "." + ColName))
            {
                ColType = BizCommon.GetColDispType(TableName, ColName);
                if (ColType != "LONG" && ColType != "INT" && ColType != "SHORT" && ColType != "DECIMAL" && ColType != "CURRENCY" && ColType != "DATE" && ColType != "DATETIME") return null;
                MyFlag = true;
            }
            //创建一个新项NormCardItem
            NormCardItem item = new NormCardItem();
            //有删除功能
            item.ShowDelButton = true;
            //删除按钮
            item.ButtonClicked += new NormButtonClickHandler(item_ButtonClicked);
            // The item raises these around any dialog it opens; the handlers below adjust the
            // dialog's TopMost.
            item.BeforeShowDialog += new ShowDialogHandler(item_BeforeShowDialog);
            item.AfterShowDialog += new ShowDialogHandler(item_AfterShowDialog);
            //属性赋值
            if (!MyFlag)
            {
                item.Name = TableName + "." + ColName;
            }
            else
            {
                // A repeat of INT column T.C is named "T.C_" plus a new GUID, which keeps names
                // unique while ContainsKey still finds the first row under the plain "T.C".
                item.Name = TableName + "." + ColName + "_" + Guid.NewGuid().ToString();
            }
            //显示标签
            item.HideLabel = false;
            //绑定列
            item.BindColumns = TableName + "." + ColName;
            //如果字段类型是数字或者日期，那么设置条件元件类型为条件和日期
            if (item.DispType=="CURRENCY" || item.DispType == "INT" || item.DispType == "SHORT"
                || item.DispType=="LONG" || item.DispType=="DECIMAL" || item.DispType=="DATE" || item.DispType=="DATETIME")
            {
                item.ShowComboBox = true;
            }
            else
            {
                item.ShowComboBox = true;
            }
            //设置显示宽度
            item.Width = panel_Container.Width - 32;
            //设置显示位置
            item.Location = new System.Drawing.Point(4, panel_Container.Controls.Count * (item.Height + ItemSepHeight));
            //设置获取焦点时间
            item.GotFocus += new EventHandler(item_GotFocus);
            // Clicking into a row's text or compare editor routes through
            // buttonEdit_Editor_GotFocus, which makes that row CurrentControl.
            item.TextEditor.GotFocus += new EventHandler(buttonEdit_Editor_GotFocus);
            item.ComboEditor.GotFocus += new EventHandler(buttonEdit_Editor_GotFocus);
            //将项加到容器中
            panel_Container.Controls.Add(item);

            string TipStr = "输入比较符号,比如等于、大于、小于等";
            // Date and datetime rows get a longer tip that also mentions dynamic periods.
            if (item.DispType == "DATE" || item.DispType == "DATETIME")
            {
                TipStr = "输入比较符号,比如等于、大于、小于等，还可以输入动态条件，比如本月、本季度等";
            }
            NormUtility.PublicToolTipController.SetToolTip(item.comboBoxCompare,TipStr);
            NormUtility.PublicToolTipController.SetToolTip(item.DelButton, "点击此处移除本项条件");
            return item;
        }
        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="b"></param>
        /// <param name="e"></param>
        void item_ButtonClicked(Button b, ButtonArgs e)
        {
            // Only the "@CANCEL" flag is acted on; other flags are ignored here.
            if (e.TypeFlag == "@CANCEL")
            {
                NormCardItem owner = GetParent(b);
                if (owner != null) CurrentControl = owner;
                this.DelItem();
            }
        }

        /// <summary>
        /// Returns the dialog to normal stacking once it has closed.
        /// </summary>
        void item_AfterShowDialog(object sender, ShowDialogArgs e)
        {
            if (e.Dialog != null)
            {
                e.Dialog.TopMost = false;
            }
        }

        void item_BeforeShowDialog(object sender, ShowDialogArgs e)
        {
            // The filter window can itself be TopMost, so a dialog opened from a row is raised
            // too, keeping it from opening behind the filter.
            if (e.Dialog != null)
            {
                e.Dialog.TopMost = true;
            }
        }

        /// <summary>
        /// 重定位
        /// </summary>
        private void ReLocation()
        {
            // Recomputes every Top from the row's position in the panel's control order. With rows
            // of height h, removing the second of three moves the third from 2h up to h.
            for (int i = 0; i < panel_Container.Controls.Count; i++)
            {
                Control item = panel_Container.Controls[i];
                item.Top = i * (item.Height + ItemSepHeight);
            }
        }

        /// <summary>
        /// 查找控件所在的项
        /// </summary>
        /// <param name="c">当前控件</param>
        /// <returns>找到的项，没有则返回null</returns>
        private NormCardItem GetParent(Control c)
        {
            // Wraps the recursive overload and returns its single result, or null when the control
            // sits in no row.
            List<NormCardItem> ctrls = new List<NormCardItem>();
            GetParent(c, ctrls);
            if (ctrls.Count > 0)
            {
                return ctrls[0];
            }
            return null;
        }

        /// <summary>
        /// 查询字符串
        /// </summary>
        public string SQL
        {
            get 
            {
                List<NormCardItem> Parms = new List<NormCardItem>();
                // Collects the rows in panel order, skipping any other control, and lets
                // NormUtility.GetSQL build the query text from them.
                for (int i = 0; i < panel_Container.Controls.Count; i++)
                {
                    Control item = panel_Container.Controls[i];
                    if (!(item is NormCardItem)) continue;
                    NormCardItem nitem = item as NormCardItem;
                    Parms.Add(nitem);
                }
                return NormUtility.GetSQL(Parms, true);
            }
            set
            {
                // The setter does not take query text; it expects the serialized condition format
                // that Mark produces, which is what LoadCondition feeds it.
                try
                {
                    //如果没有项列表，直接返回
                    if (comboBox_Columns.Items.Count == 0) return;
                    // With the column-list check above, nothing is loaded unless TableName was set
                    // first and the list is filled.
                    if (string.IsNullOrEmpty(value)) return;
                    // Starts from the empty condition schema: table 0 holds the header row, and
                    // table 1 holds one row per condition.
                    DataSet ds = NormUtility.GetConditionStruct();
                    ds = NormUtility.DeSerialize(ds, value);
                    if (ds == null || ds.Tables.Count == 0) return;
                    // Existing rows are replaced, not merged.
                    panel_Container.Controls.Clear();
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        DataRow row = ds.Tables[1].Rows[i];
                        string colExp = row["COLEXP"].ToString();
                        string compare = row["COMPARE"].ToString();
                        string val = row["VALUE"].ToString();
                        // COLEXP has the form "TABLE.COLUMN"; an entry with fewer than two parts
                        // is skipped.
                        string[] colExps = Spliter.SplitString(colExp, ".");
                        if (colExps.Length < 2) continue;
                        // If the entry names a table other than the current one, Add clears the
                        // rows built so far and reloads both lists for that table.
                        NormCardItem item = Add(colExps[0], colExps[1]);
                        if (!string.IsNullOrEmpty(val))
                        {
                            item.SetValue(val);
                        }
                        // The compare is assigned only after LoadCompares, so that SelectedValue
                        // is matched against the loaded list.
                        item.LoadCompares();
                        item.comboBoxCompare.SelectedValue = compare;
                    }
                }
                catch { }
            }
        }


        /// <summary>
        /// 查询条件标记
        /// 使用形式：
        /// 条件值：0:1表格=SYS_TBLMETA3|1表格COLLISTSQL4SELECT COLNAME,COLDESC FROM SYS_TBLMETA WHERE TABLENAME = 'PART'5SYS_TBLMETA5
        /// |1COLNAME1用户名(LOGINNAME)1
        /// |2COMPARE1包含1
        /// |3VALUE1SA3
        /// |4ANDOR1AND4
        /// |0
        /// </summary>
        public string Mark
        {
            get
            {
                // Builds the same two-table structure the setters read: a header row whose CODE
                // holds the current SQL text, then one child row per condition.
                DataSet ds = NormUtility.GetConditionStruct();
                DataRow main = ds.Tables[0].NewRow();
                main["CODE"] = this.SQL;
                ds.Tables[0].Rows.Add(main);
                for (int i = 0; i < panel_Container.Controls.Count; i++)
                {
                    Control item = panel_Container.Controls[i];
                    if (!(item is NormCardItem)) continue;
                    NormCardItem nitem = item as NormCardItem;
                    string colName = nitem.BindColumns;
                    string compare = "";
                    // An unselected compare is stored as an empty string.
                    if (nitem.comboBoxCompare.SelectedValue != null)
                    {
                        compare = nitem.comboBoxCompare.SelectedValue.ToString();
                    }
                    object val = nitem.GetValue();
                    string v = "";
                    // A row with no value is stored with compare "IS NULL" and an empty VALUE,
                    // whatever compare was chosen.
                    if (val == null)
                    {
                        compare = "IS NULL";
                    }
                    else
                    {
                        v = val.ToString();
                    }
                    DataRow child = ds.Tables[1].NewRow();
                    child["COLEXP"] = colName;
                    child["COMPARE"] = compare;
                    child["VALUE"] = v;
                    // Every condition is joined with AND; the setters never read this column back.
                    child["ANDOR"] = "AND";
                    ds.Tables[1].Rows.Add(child);
                }
                return NormUtility.Serialize(ds);
            }
            set
            {
                // Works the same way as the SQL setter; the CODE in the header row is ignored, and
                // the rows are rebuilt only from table 1.
                try
                {
                    //如果没有项列表，直接返回
                    if (comboBox_Columns.Items.Count == 0) return;
                    if (string.IsNullOrEmpty(value)) return;
                    DataSet ds = NormUtility.GetConditionStruct();
                    ds = NormUtility.DeSerialize(ds, value);
                    if (ds == null || ds.Tables.Count == 0) return;
                    panel_Container.Controls.Clear();
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        DataRow row = ds.Tables[1].Rows[i];
                        string colExp = row["COLEXP"].ToString();
                        string compare = row["COMPARE"].ToString();
                        string val = row["VALUE"].ToString();
                        string[] colExps = Spliter.SplitString(colExp, ".");
                        if (colExps.Length < 2) continue;
                        NormCardItem item = Add(colExps[0], colExps[1]);
                        if (!string.IsNullOrEmpty(val))
                        {
                            item.SetValue(val);
                        }
                        item.LoadCompares();
                        item.comboBoxCompare.SelectedValue = compare;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// 用户条件元件
        /// </summary>
        protected virtual void InitConditions()
        {
            //初始化条件元列表
            try
            {
                try
                {
                    // Same reset, then filtered-copy binding as LoadCols, applied to the saved
                    // sets in cached table 14.
                    comboBox_Conditions.DataSource = null;
                    comboBox_Conditions.Items.Clear();
                    comboBox_Conditions.Text = "";
                }
                catch { }
                DataTable dt = ContextCache.Cache.TableDictionary.Tables[14].Clone();
                DataRow[] rows = ContextCache.Cache.TableDictionary.Tables[14].Select("TBLNAME = '" + this.TableName + "'");
                for (int i = 0; i < rows.Length; i++)
                {
                    dt.ImportRow(rows[i]);
                }
                comboBox_Conditions.DataSource = dt;
                // Shows the name the user gave each set and keeps its ID as the value used by
                // load, delete and default.
                comboBox_Conditions.DisplayMember = "EXPRESSION";
                comboBox_Conditions.ValueMember = "ID";
                // Syncs the checkbox with whichever set ends up selected once the data source is
                // bound.
                CheckDefault();
            }
            catch { }
        }

        /// <summary>
        /// 保存条件
        /// </summary>
        protected virtual void SaveCondition()
        {
            // Asks for a name for the set in a modal, TopMost dialog; anything but OK aborts
            // before anything is stored.
            NameDialog frm = new NameDialog();
            frm.Text = "条件元";
            frm.Description = "名称";
            frm.HereValueType = NameDialog.ValueType.StringType;
            frm.TopMost = true;
            frm.ShowDialog();
            if (frm.DialogResult != DialogResult.OK) return;
            // One new GUID links the dictionary row to the text data holding the serialized
            // conditions.
            string id = Guid.NewGuid().ToString();
            string v = frm.Value.ToString();
            // The conditions are captured before any list is reloaded.
            string mark = this.Mark;
            DataRow row = ContextCache.Cache.TableDictionary.Tables[14].NewRow();
            row["ID"] = id;
            row["TBLNAME"] = this.TableName;
            row["EXPRESSION"] = v;
            ContextCache.Cache.TableDictionary.Tables[14].Rows.Add(row);
            // GetChanges collects every pending change in cached table 14, and they are sent
            // together as a copy; -1 from UpdateRows100 means failure.
            DataTable dt = ContextCache.Cache.TableDictionary.Tables[14].GetChanges();
            DataSet ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            int iRet = DACClient.UpdateRows100(ds);
            if (iRet == -1) { ContextCache.Cache.TableDictionary.Tables[14].Rows.Remove(row); MessageBoxs.ShowWarningMessage("保存失败！"); return; }
            // Accepting here keeps this row out of the next GetChanges, so later saves do not send
            // it again.
            ContextCache.Cache.TableDictionary.Tables[14].AcceptChanges();
            // Stores the Mark string as text data under this table, keyed by column ID with value
            // id, in field EXPRESSION.
            iRet = DataUtility.SaveTextData(this.TableName, "ID", id, "EXPRESSION", mark, 10240);
            if (iRet != -1)
            {
                MessageBoxs.ShowInfoMessage("保存成功！");
                // Reloads the list and selects the new set, which raises SelectedIndexChanged and
                // syncs the checkbox.
                this.InitConditions();
                comboBox_Conditions.SelectedValue = id;
            }
            else
            {
                MessageBoxs.ShowWarningMessage("保存失败！");
            }
        }

        /// <summary>
        /// SQL字符串常量转义
        /// </summary>
        /// <param name="s">原始文本</param>
        /// <returns>转义后的文本</returns>
        private static string SqlText(string s)
        {
            // Doubles single quotes so text stays inside a SQL string literal: O'Neil becomes
            // O''Neil, and null becomes an empty string.
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// 设定查询条件
        /// </summary>
        /// <param name="b">设定标记，如果为True 表示作为初始查询条件，如果为False,表示不作为初始查询条件</param>
        protected virtual void SetDefaultConditon(bool b)
        {
            // Nothing happens when no saved set is selected.
            if (comboBox_Conditions.SelectedValue == null) return;
            int Flag = 0;
            if (b)
            {
                Flag = 1;
            }
            string rowID = comboBox_Conditions.SelectedValue.ToString();
            // Checking the box first clears SCSV for every set of this table, so at most one set
            // per table is the default. Example: with three sets where the second is default,
            // checking the third sets all three to 0, then the third to 1.
            if (b)
            {
                string SQL = "update SYS_TBLFML set SCSV = 0 where TBLNAME = '" + SqlText(this.TableName) + "'";
                int OperResult = DACClient.ExcuteCommand(SQL);
            }
            // Unchecking only writes 0 to the selected set.
            string SQL2 = "update SYS_TBLFML set SCSV = " + Flag + " where id = '" + SqlText(rowID) + "'";
            int OperResult2 = DACClient.ExcuteCommand(SQL2);
            // The cache is mirrored only when the second update succeeds; the result of the first
            // update is not checked.
            if (OperResult2 != -1)
            {
                if (b)
                {
                    DataRow[] myrows = ContextCache.Cache.TableDictionary.Tables[14].Select("TBLNAME = '" + this.TableName + "'");
                    for (int i = 0; i < myrows.Length; i++)
                    {
                        myrows[i]["SCSV"] = 0;
                    }
                }
                DataRow[] rows = ContextCache.Cache.TableDictionary.Tables[14].Select("ID = '" + rowID + "'");
                if (rows.Length > 0)
                {
                    rows[0]["SCSV"] = Flag;
                }
                // Accepting the SCSV edits keeps them out of the pending changes that
                // SaveCondition sends with GetChanges.
                ContextCache.Cache.TableDictionary.Tables[14].AcceptChanges();
            }
        }

        /// <summary>
        /// 加载查询条件
        /// </summary>
        private void LoadCondition()
        {
            if (comboBox_Conditions.SelectedValue == null) return;
            string rowID = comboBox_Conditions.SelectedValue.ToString();
            // Returns silently when no stored text exists for the selected set.
            bool FileIsExist = DataUtility.HaveTxtFile(this.TableName, "EXPRESSION", rowID);
            if (!FileIsExist) return;
            string v = DataUtility.GetTxtDatas(this.TableName, "ID", rowID, "EXPRESSION", 10240);
            // Assigning to SQL rebuilds the rows from the stored serialized conditions.
            SQL = v;
        }

        /// <summary>
        /// 删除查询条件
        /// </summary>
        private void Delete()
        {
            if (comboBox_Conditions.SelectedValue == null) return;
            string rowID = comboBox_Conditions.SelectedValue.ToString();
            // Rows are first marked deleted in the cache; DataTable.Select skips deleted rows, so
            // InitConditions no longer lists them.
            DataRow[] rows = ContextCache.Cache.TableDictionary.Tables[14].Select("ID = '" + rowID + "'");
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].Delete();
            }
            // Single quotes in the ID are doubled by SqlText before it goes into the statement.
            string SQL = "delete from  SYS_TBLFML  where ID = '" + SqlText(rowID) + "'";
            int OperResult = DACClient.ExcuteCommand(SQL);
            if (OperResult != -1)
            {
                ContextCache.Cache.TableDictionary.Tables[14].AcceptChanges();
                MessageBoxs.ShowInfoMessage("删除成功！");
                // The list is reloaded only on success.
                this.InitConditions();
            }
            else
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    rows[i].RejectChanges();
                }
                MessageBoxs.ShowWarningMessage("删除失败！");
            }
        }

        /// <summary>
        /// 检查是否是默认
        /// </summary>
        private void CheckDefault()
        {
            if (comboBox_Conditions.SelectedValue == null) return;
            string ID = comboBox_Conditions.SelectedValue.ToString();
            // When no cached row has this ID, the checkbox keeps its current state.
            DataRow[] rows = ContextCache.Cache.TableDictionary.Tables[14].Select("ID = '" + ID + "'");
            if (rows.Length > 0)
            {
                string TMP = rows[0]["SCSV"].ToString();
                // Only an SCSV of "1" counts as the default. Changing Checked here raises
                // CheckedChanged, which writes the same flag back through SetDefaultConditon.
                if (TMP == "1")
                {
                    checkBox_Default.Checked = true;
                }
                else
                {
                    checkBox_Default.Checked = false;
                }
            }
        }
    }
}

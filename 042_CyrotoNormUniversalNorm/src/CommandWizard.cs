/*
 * Guides the user through defining a command on the first page, building an ordered list of
 * actions in a list view on the second, and writing both into the shared dataset on Finish. Table
 * 1 of the dataset holds one row per command, keyed by ID. Table 2 holds action rows that point
 * back to their command through COMMID. Edit mode starts when a caller passes an existing command
 * row: the Load handler copies its fields into the controls and records CommandID, and leaving the
 * info page then fills the list from table 2, filtered by that ID. Until Finish, the list view is
 * the only working copy of the actions. Add and Modi open an ActionItem dialog and copy its fields
 * into subitems 0 to 4 (type, order, repeat count, description, parameters).
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using IS.VELVETO.WinUI.Wizard;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;

#endregion Imports

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Relies on the MyWizard control from WizardBase; InitializeComponent registers the three
    /// pages with it in the order info, actions, finish.
    /// </summary>
    public class CommandWizard : WizardBase
    {
        #region Init the componets

        private WizardPage wizardPage_Info;
        private WizardPage wizardPage_Actions;
        private WizardPage wizardPage_Finish;
        private Panel panel2;
        private Label label3;
        private Label label4;
        private Panel panel1;
        private Label label2;
        private Label label1;
        private Panel panel3;
        private Label label5;
        private Label label6;
        private TextBox textBox_Name;
        private Label label26;
        private TextBox textBox_ToolTip;
        private Label label25;
        private ComboBox comboBox_Type;
        private Label label7;
        private GroupBox groupBox1;
        /// <summary>
        /// Declared public. Every subitem index used by the handlers (0 type, 1 order, 2 repeat
        /// count, 3 description, 4 parameters) depends on the column order set in
        /// InitializeComponent.
        /// </summary>
        public ListView listView_List;
        private Button button_GoDown;
        private Button button_GoUpper;
        private ColumnHeader columnHeader_Type;
        private ColumnHeader columnHeader_Level;
        private ColumnHeader columnHeader_Help;
        private ColumnHeader columnHeader_Paras;
        private ContextMenuStrip contextMenuStrip_Edit;
        private ToolStripMenuItem 增加AToolStripMenuItem;
        private ToolStripMenuItem 修改MToolStripMenuItem;
        private ToolStripMenuItem 删除DToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem 信息VToolStripMenuItem;
        private ColumnHeader columnHeader_Round;
        private Label label_CommTypeTip;
        private IContainer components = null;

        #endregion Init the componets

        #region Fields

        /// <summary>
        /// Must hold at least three tables by the time Finish runs: table 1 is used as the command
        /// table and table 2 as the action table.
        /// </summary>
        private DataSet _MarkSet;
        private DataRow _CurrentCommand;
        /// <summary>
        /// An empty value means a new command, and Finish then generates a GUID. LoadActions
        /// returns early while it is empty, so a new command starts with an empty action list.
        /// </summary>
        private String _CommandID = "";
        /// <summary>
        /// Only passed on to each ActionItem dialog; this class never reads its contents.
        /// </summary>
        private List<String> _Tables;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The type combo is filled before SelectedIndexChanged is subscribed, so LoadCommandTypes
        /// calls the tip handler itself to show the first type's help text.
        /// </summary>
        public CommandWizard()
        {
            InitializeComponent();
            LoadCommandTypes();
            comboBox_Type.SelectedIndexChanged += new EventHandler(comboBox_Type_SelectedIndexChanged);
        }

        /// <summary>
        /// Only stores the dataset and table list; the controls are filled later, in Load and when
        /// leaving the info page.
        /// </summary>
        public CommandWizard(DataSet MarkSet, List<String> Tbls)
            : this()
        {
            this.MarkSet = MarkSet;
            Tables = Tbls;
        }
        /// <summary>
        /// Passing an existing command row puts the wizard in edit mode; the Load handler only
        /// reads that row.
        /// </summary>
        public CommandWizard(DataSet MarkSet, List<String> Tbls, DataRow CurrentCommand)
            : this(MarkSet, Tbls)
        {
            CurrentCommandRow = CurrentCommand; //2010-04-20 当前选择的行
        }

        #endregion Constructors

        #region  Properties

        public DataSet MarkSet
        {
            get { return _MarkSet; }
            set { _MarkSet = value; }
        }
        public DataRow CurrentCommandRow
        {
            get { return _CurrentCommand; }
            set { _CurrentCommand = value; }
        }
        //命令的ID
        public String CommandID
        {
            get { return _CommandID; }
            set { _CommandID = value; }
        }
        //表名列表
        public List<String> Tables
        {
            get { return _Tables; }
            set { _Tables = value; }
        }

        #endregion  Properties

        #region  Event Handler
        /// <summary>
        /// 窗体载入事件
        /// </summary>
        private void CommandWizard_Load(object sender, EventArgs e)
        {
            // Without a current row, the controls keep the defaults from LoadCommandTypes and
            // CommandID stays empty.
            if (CurrentCommandRow != null) 
            {
                LoadCommandInfo(CurrentCommandRow);
                // This happens only in edit mode; when a new command is created the order column
                // stays visible.
                listView_List.Columns[1].Width = 0;//设置顺序列为不可见
            }
        }


        #region 完成
        //2010-03-12修改
        private void MyWizard_FinishButtonClick(object sender, EventArgs e)
        {
            //设置完成按钮后的动作
            DialogResult = DialogResult.OK;
            DataSet markSet = MarkSet;
            // A new command gets its GUID only here, so the command row and the action rows
            // written below share the same ID.
            if (String.IsNullOrEmpty(CommandID))
            { 
                CommandID = Guid.NewGuid().ToString();//获取一个新的ID
            }
            // The lookup decides between updating the existing command row in place and appending
            // a new one. An ID set by LoadCommandInfo normally finds its row, while a freshly
            // generated GUID finds none.
            DataRow[] rows = markSet.Tables[1].Select("ID = '" + CommandID + "'");//获得当前命令信息
            DataRow ThisRow;
            if (rows.Length == 0)
            {
                 ThisRow= markSet.Tables[1].NewRow();
                 ThisRow["ID"] = CommandID;
                 ThisRow["COMMNAME"] = textBox_Name.Text;
                 // SelectedValue comes from the VALUE column of the type table, for example
                 // CUSTOM, not from the displayed name.
                 ThisRow["COMMTYPE"] = comboBox_Type.SelectedValue.ToString();
                 ThisRow["DEMOS"] = textBox_ToolTip.Text;
                 markSet.Tables[1].Rows.Add(ThisRow);

            }
            else
            {
                 ThisRow = rows[0];
                 ThisRow["COMMNAME"] = textBox_Name.Text;
                 ThisRow["COMMTYPE"] = comboBox_Type.SelectedValue.ToString();
                 ThisRow["DEMOS"] = textBox_ToolTip.Text;
            }
            //写入动作信息
            foreach (DataRow oldRow in markSet.Tables[2].Select("COMMID = '" + CommandID + "'"))//清空当前命令在动作表中已有的数据
            {
                markSet.Tables[2].Rows.Remove(oldRow);
            }
            // List position, not subitem 1, becomes INDEX. If the second of two items was moved
            // up, it is written with INDEX 0 and the other item with INDEX 1.
            for (int i = 0; i < listView_List.Items.Count;i++ )
            {
                ThisRow = markSet.Tables[2].NewRow();
                ThisRow["COMMNAME"] = textBox_Name.Text;
                ThisRow["INDEX"] = i;
                // Subitem 1 holds only the displayed order and is never written; the other four
                // subitems map onto ACTIONTYPE, ROUND, DEMOS and EXPRESSION.
                ThisRow["ACTIONTYPE"] = listView_List.Items[i].SubItems[0].Text;
                ThisRow["EXPRESSION"] = listView_List.Items[i].SubItems[4].Text;
                ThisRow["ROUND"] = listView_List.Items[i].SubItems[2].Text;
                ThisRow["DEMOS"] = listView_List.Items[i].SubItems[3].Text;
                ThisRow["COMMID"] = CommandID;
                // Every action gets a new GUID on each Finish, so the ID that LoadActions stored
                // in the item Tag is not reused.
                ThisRow["ID"] = Guid.NewGuid().ToString();
                markSet.Tables[2].Rows.Add(ThisRow);
            }
        }
        #endregion

        /// <summary>
        /// 点击取消按钮时进行的事件
        /// </summary>
        private void MyWizard_CloseFromCancel(object sender, CancelEventArgs e)
        {
            // Lets the caller tell a cancelled wizard from a finished one, since Finish sets OK.
            DialogResult = DialogResult.Cancel; //2010-04-28
        }

        #endregion  Event Handler

        #region 自定义函数

        #region 界面部分

        /// <summary>
        /// 工具提示相关代码
        /// </summary>
        private void comboBox_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            TipUserCommandType();
        }

        /// <summary>
        /// 基本信息窗体下一步时进行的事件
        /// </summary>
        private void wizardPage_Info_CloseFromNext(object sender, PageEventArgs e)
        {
            string CheckMess;
            if (!Check(out CheckMess))//验证基本信息窗体中的内容是否符合要求
            {
                // Setting e.Page back to the info page keeps the wizard there, and the warning
                // lists every failed check with a running number.
                e.Page = wizardPage_Info;
                MessageBoxs.ShowWarningMessage(CheckMess);
            }
            else if (MarkSet != null && MarkSet.Tables.Count > 1)
            {
                // This runs on every pass through the page. For an existing command, going back
                // and forward again reloads the list from table 2 and discards list edits made in
                // between.
                LoadActions(MarkSet.Tables[2]);
            }
        }

        /// <summary>
        /// 输入合法性验证
        /// </summary>
        /// <returns></returns>
        private bool Check(out string mess)
        {
            // Checks accumulate in one message. With no type and no name, for example, the result
            // is false and the text holds item 1 for the type and item 2 for the name.
            mess = "";
            int i = 0;
            bool values = true;
            if (comboBox_Type.SelectedIndex == -1)
            {
                i++;
                mess += i.ToString() + ". 请选择命令类型；";
                values = false;
            }
            // Only an exactly empty name fails; a name made of spaces passes.
            if (textBox_Name.Text == "")
            {
                i++;
                mess += i.ToString() + ". 请输入命令名称；";
                values = false;
            }
            return values;
        }

        /// <summary>
        /// 动作信息窗体下一步时进行的事件
        /// </summary>
        private void wizardPage_Actions_CloseFromNext(object sender, PageEventArgs e)
        {
            //如果未设定任何动作则给出提示
            if (listView_List.Items.Count == 0)
            {
                // Any answer other than Yes keeps the wizard on the actions page, so a command can
                // be finished with no actions only after explicit confirmation.
                DialogResult showDialog = MessageBoxs.ShowYesNoAskMessage("如果不设置命令的动作，该命令将不支持任何操作，您确实要继续吗？");
                if (showDialog != DialogResult.Yes)
                {
                    e.Page = wizardPage_Actions;
                }
            }
        }

        /// <summary>
        /// 编辑菜单时事件
        /// </summary>
        private void contextMenuStrip_Edit_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a Tag, such as the separator, do nothing. The other menu items carry
            // @ADD, @MODI, @DEL or @INFO, and Excute dispatches them, ignoring any other tag.
            object tager = e.ClickedItem.Tag;
            if (tager == null) return;
            string Tager = tager.ToString();
            Excute(Tager);
        }

        /// <summary>
        /// 判断执行菜单项的行为
        /// </summary>
        private void Excute(string tager)
        {
            if (tager == "@ADD")
            {
                Add();
            }
            else if (tager == "@MODI")
            {
                Modi();
            }
            else if (tager == "@DEL")
            {
                Del();
            }
            else if (tager == "@INFO")
            {
                Info();
            }
        }

        /// <summary>
        /// 向上调整动作顺序
        /// </summary>
        private void button_GoUpper_Click(object sender, EventArgs e)
        {
            //如果列表中的已有动作数量小于2
            if (listView_List.Items.Count <= 1) return;
            //如果没有选中的项
            if (listView_List.SelectedItems.Count == 0) return;

            // Moving the first item up gives newIndex -1, which is clamped to 0, so the item is
            // removed and put back where it was.
            int index = listView_List.SelectedItems[0].Index;
            int newIndex = index - 1;
            if (newIndex < 0)
            {
                newIndex = 0;
            }
            ListViewItem listViewItem = listView_List.SelectedItems[0];
            listView_List.Items.Remove(listViewItem);
            listView_List.Items.Insert(newIndex, listViewItem);
            // Reselecting the item lets repeated clicks keep moving the same item.
            listViewItem.Selected = true;

        }

        /// <summary>
        /// 向下调整动作顺序
        /// </summary>
        private void button_GoDown_Click(object sender, EventArgs e)
        {
            //如果列表中的已有动作数量小于2
            if (listView_List.Items.Count <= 1) return;
            //如果没有选中的项
            if (listView_List.SelectedItems.Count == 0) return;

            int index = listView_List.SelectedItems[0].Index;
            // For the middle case, index 0 of [A,B,C] gives newIndex 1; after Remove the list is
            // [B,C], and inserting at 1 gives [B,A,C].
            int newIndex = index + 1;
            // For the last item, newIndex is clamped to Count-1. After Remove the list is one
            // shorter, so inserting at that index puts the item back at the end.
            if (newIndex > listView_List.Items.Count - 1)
            {
                newIndex = listView_List.Items.Count - 1;
            }
            ListViewItem listViewItem = listView_List.SelectedItems[0];
            listView_List.Items.Remove(listViewItem);
            listView_List.Items.Insert(newIndex, listViewItem);
            listViewItem.Selected = true;

        }

        /// <summary>
        /// 双击表格中的行时出现编辑窗体
        /// </summary>
        private void listView_List_DoubleClick(object sender, EventArgs e)
        {
            // Edits the selected row; with no selection, Modi returns without opening a dialog.
            Modi();
        }
        #endregion 界面部分
        #region 命令信息

        /// <summary>
        /// 根据选择的命令类型显示提示信息
        /// </summary>
        private void TipUserCommandType()
        {
            // The combo is bound to the table built in LoadCommandTypes. The tip label shows the
            // HELP text of the row whose VALUE matches the selection, and keeps its old text if no
            // row matches.
            DataTable tab = comboBox_Type.DataSource as DataTable;
            if (tab == null) return;
            if (comboBox_Type.SelectedValue == null) return;
            string value = comboBox_Type.SelectedValue.ToString();
            DataRow[] rows = tab.Select("VALUE = '" + value + "'");
            if (rows.Length > 0)
            {
                string help = rows[0]["HELP"].ToString();
                label_CommTypeTip.Text = help;
            }
        }

        /// <summary>
        /// 加载命令类型
        /// </summary>
        private void LoadCommandTypes()
        {
            // Only one type is defined. Its VALUE is what Finish stores in COMMTYPE and what
            // LoadCommandInfo selects by.
            DataTable tab = new DataTable();
            tab.Columns.Add(new DataColumn("NAME", typeof(string)));
            tab.Columns.Add(new DataColumn("VALUE", typeof(string)));
            tab.Columns.Add(new DataColumn("HELP", typeof(string)));
            DataRow row = tab.NewRow();
            row["NAME"] = "用户命令";
            row["VALUE"] = "CUSTOM";
            row["HELP"] = "通过用户点击菜单或者工具栏按钮执行";
            tab.Rows.Add(row);

            tab.AcceptChanges();
            comboBox_Type.DataSource = tab;
            comboBox_Type.DisplayMember = "NAME";
            comboBox_Type.ValueMember = "VALUE";
            // Selecting index 0 here means the type check in Check passes unless the selection is
            // cleared.
            comboBox_Type.SelectedIndex = 0;
            comboBox_Type_SelectedIndexChanged(comboBox_Type, new EventArgs());
        }
        /// <summary>
        /// 根据表格中双击的行加载命令信息
        /// </summary>
        public void LoadCommandInfo(DataRow CommInfoRow)
        {
            if (CommInfoRow == null) return;

            DataRow row = CommInfoRow;

            string commId = row["ID"].ToString();
            string commName = row["COMMNAME"].ToString();
            string commType = row["COMMTYPE"].ToString();
            string commLevel = row["COMMLEVEL"].ToString();
            string commDemo = row["DEMOS"].ToString();

            textBox_Name.Text = commName;
            textBox_ToolTip.Text = commDemo;
            comboBox_Type.SelectedValue = commType;
            // Setting CommandID makes LoadActions and Finish target this command rather than a new
            // one.
            CommandID = commId;
        }

        //读取动作信息到列表中(2010-03-12修改)
        public void LoadActions(DataTable ActionTable)
        {
            DataTable returnTable = ActionTable;
            if (returnTable == null)  return ;//判断是否为空
            if (String.IsNullOrEmpty(CommandID)) return;
            // Rows are sorted by INDEX so the list follows the stored order; actions stored with
            // INDEX 2, 0, 1 are listed as 0, 1, 2.
            DataRow[] rows = returnTable.Select("COMMID = '" + CommandID + "'", "INDEX");
            listView_List.Items.Clear();
            for (int i = 0; i < rows.Length; i++)
            {
                string type = rows[i]["ACTIONTYPE"].ToString();
                string level = rows[i]["INDEX"].ToString();
                string script = rows[i]["EXPRESSION"].ToString();
                string excuteTimes = rows[i]["ROUND"].ToString();
                string toolTip = rows[i]["DEMOS"].ToString();
                string id = rows[i]["ID"].ToString();
                // Subitem order must match the column headers and the indices read by Finish and
                // Modi; the trailing 0 is the image index.
                ListViewItem one = new ListViewItem(new string[] { type, level, excuteTimes, toolTip, script }, 0);
                one.ToolTipText = toolTip;
                one.Tag = id;
                listView_List.Items.Add(one);
            }

        }

        #endregion 命令信息

        #region 动作相关代码
        //添加动作
        private void Add()
        {
            // The dialog receives the wizard's dataset and table list, and any result other than
            // OK adds nothing.
            ActionItem item = new ActionItem(MarkSet, Tables);//打开动作的表达式设置窗体2010-04-20
            item.ShowDialog();
            if (item.DialogResult != DialogResult.OK)
            {
                return;
            }
            List<string> parItem = new List<string>();
            parItem.Add(item.comboBox_Type.SelectedValue.ToString());
            // The current item count becomes the displayed order, so the third added item shows 2.
            parItem.Add(listView_List.Items.Count.ToString());
            parItem.Add(item.numericUpDown_ExcuteTimes.Value.ToString());
            parItem.Add(item.textBox_ToolTip.Text);
            parItem.Add(item.buttonEdit_Para.Text);

            ListViewItem listViewItem = new ListViewItem(parItem.ToArray(), 0);
            listView_List.Items.Add(listViewItem);
        }

        //修改动作
        private void Modi()
        {
            // Editing needs both a selected row and a dataset; without either, nothing happens.
            if (listView_List.SelectedItems.Count == 0)
            {
                return;
            }
            if (MarkSet == null)
            {
                return;
            }
            ListViewItem listViewItem = listView_List.SelectedItems[0];
            ActionItem item = new ActionItem(MarkSet, Tables);//2010-04-20把MarketTables传递下去
            // The dialog is filled from the row's subitems before it is shown, so cancelling
            // leaves the row untouched.
            item.comboBox_Type.SelectedValue = listViewItem.SubItems[0].Text;
            item.numericUpDown_ExcuteTimes.Value = int.Parse(listViewItem.SubItems[2].Text);
            item.textBox_ToolTip.Text = listViewItem.SubItems[3].Text;
            item.buttonEdit_Para.Text = listViewItem.SubItems[4].Text;
            item.ShowDialog();
            if (item.DialogResult != DialogResult.OK)
            {
                return;
            }
            // Subitem 1, the order, is left as it was; only the four editable fields are copied
            // back.
            listViewItem.SubItems[0].Text = item.comboBox_Type.SelectedValue.ToString();
            listViewItem.SubItems[2].Text = item.numericUpDown_ExcuteTimes.Value.ToString();
            listViewItem.SubItems[3].Text = item.textBox_ToolTip.Text;
            listViewItem.SubItems[4].Text = item.buttonEdit_Para.Text;
        }

        //删除动作
        private void Del()
        {
            if (listView_List.SelectedItems.Count == 0)
                return;
            // Only the first selected item is removed. Finish numbers INDEX by list position, so a
            // removal leaves no gap in the stored order.
            listView_List.Items.Remove(listView_List.SelectedItems[0]);
        }

        //显示信息
        private void Info()
        {
        }

        #endregion 动作相关代码

        #endregion 自定义函数

        /// <summary>
        /// 释放空间
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, which InitializeComponent creates with it as its
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.wizardPage_Info = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.label_CommTypeTip = new System.Windows.Forms.Label();
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.textBox_ToolTip = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.comboBox_Type = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.wizardPage_Actions = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listView_List = new System.Windows.Forms.ListView();
            this.columnHeader_Type = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Level = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Round = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Help = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Paras = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip_Edit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.增加AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.信息VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button_GoDown = new System.Windows.Forms.Button();
            this.button_GoUpper = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.wizardPage_Finish = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.MyWizard.SuspendLayout();
            this.wizardPage_Info.SuspendLayout();
            this.panel1.SuspendLayout();
            this.wizardPage_Actions.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.contextMenuStrip_Edit.SuspendLayout();
            this.panel2.SuspendLayout();
            this.wizardPage_Finish.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // MyWizard
            // 
            this.MyWizard.Controls.Add(this.wizardPage_Actions);
            this.MyWizard.Controls.Add(this.wizardPage_Finish);
            this.MyWizard.Controls.Add(this.wizardPage_Info);
            this.MyWizard.Pages.AddRange(new IS.VELVETO.WinUI.Wizard.WizardPage[] {
            this.wizardPage_Info,
            this.wizardPage_Actions,
            this.wizardPage_Finish});
            this.MyWizard.Size = new System.Drawing.Size(609, 337);
            this.MyWizard.CloseFromCancel += new CancelEventHandler(this.MyWizard_CloseFromCancel);
            this.MyWizard.FinishButtonClick += new IS.VELVETO.WinUI.Wizard.FinishClickHandle(this.MyWizard_FinishButtonClick);
            // 
            // wizardPage_Info
            // 
            this.wizardPage_Info.Controls.Add(this.label_CommTypeTip);
            this.wizardPage_Info.Controls.Add(this.textBox_Name);
            this.wizardPage_Info.Controls.Add(this.label26);
            this.wizardPage_Info.Controls.Add(this.textBox_ToolTip);
            this.wizardPage_Info.Controls.Add(this.label25);
            this.wizardPage_Info.Controls.Add(this.comboBox_Type);
            this.wizardPage_Info.Controls.Add(this.label7);
            this.wizardPage_Info.Controls.Add(this.panel1);
            this.wizardPage_Info.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage_Info.IsFinishPage = false;
            this.wizardPage_Info.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_Info.Name = "wizardPage_Info";
            this.wizardPage_Info.Size = new System.Drawing.Size(609, 289);
            this.wizardPage_Info.TabIndex = 1;
            this.wizardPage_Info.CloseFromNext += new IS.VELVETO.WinUI.Wizard.PageEventHandler(this.wizardPage_Info_CloseFromNext);
            // 
            // label_CommTypeTip
            // 
            this.label_CommTypeTip.Location = new System.Drawing.Point(104, 247);
            this.label_CommTypeTip.Name = "label_CommTypeTip";
            this.label_CommTypeTip.Size = new System.Drawing.Size(493, 33);
            this.label_CommTypeTip.TabIndex = 23;
            // 
            // textBox_Name
            // 
            this.textBox_Name.Location = new System.Drawing.Point(107, 82);
            this.textBox_Name.Name = "textBox_Name";
            this.textBox_Name.Size = new System.Drawing.Size(490, 21);
            this.textBox_Name.TabIndex = 22;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(12, 85);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(70, 13);
            this.label26.TabIndex = 21;
            this.label26.Text = "命令名称(&N:";
            // 
            // textBox_ToolTip
            // 
            this.textBox_ToolTip.Location = new System.Drawing.Point(107, 136);
            this.textBox_ToolTip.Multiline = true;
            this.textBox_ToolTip.Name = "textBox_ToolTip";
            this.textBox_ToolTip.Size = new System.Drawing.Size(490, 97);
            this.textBox_ToolTip.TabIndex = 20;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(12, 136);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(74, 13);
            this.label25.TabIndex = 19;
            this.label25.Text = "命令描述(&D):";
            // 
            // comboBox_Type
            // 
            this.comboBox_Type.FormattingEnabled = true;
            this.comboBox_Type.Location = new System.Drawing.Point(107, 109);
            this.comboBox_Type.Name = "comboBox_Type";
            this.comboBox_Type.Size = new System.Drawing.Size(490, 21);
            this.comboBox_Type.TabIndex = 18;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 112);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(73, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "命令类型(&T):";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(609, 64);
            this.panel1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(187, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "设置命令的名称、类型和描述信息";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "属性信息";
            // 
            // wizardPage_Actions
            // 
            this.wizardPage_Actions.Controls.Add(this.groupBox1);
            this.wizardPage_Actions.Controls.Add(this.panel2);
            this.wizardPage_Actions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage_Actions.IsFinishPage = false;
            this.wizardPage_Actions.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_Actions.Name = "wizardPage_Actions";
            this.wizardPage_Actions.Size = new System.Drawing.Size(609, 289);
            this.wizardPage_Actions.TabIndex = 2;
            this.wizardPage_Actions.CloseFromNext += new IS.VELVETO.WinUI.Wizard.PageEventHandler(this.wizardPage_Actions_CloseFromNext);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listView_List);
            this.groupBox1.Controls.Add(this.button_GoDown);
            this.groupBox1.Controls.Add(this.button_GoUpper);
            this.groupBox1.Location = new System.Drawing.Point(0, 61);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(606, 226);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "动作列表（右键菜单：增、删、改命令）：";
            // 
            // listView_List
            // 
            this.listView_List.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Type,
            this.columnHeader_Level,
            this.columnHeader_Round,
            this.columnHeader_Help,
            this.columnHeader_Paras});
            this.listView_List.ContextMenuStrip = this.contextMenuStrip_Edit;
            this.listView_List.FullRowSelect = true;
            this.listView_List.HideSelection = false;
            this.listView_List.Location = new System.Drawing.Point(6, 20);
            this.listView_List.Name = "listView_List";
            this.listView_List.ShowItemToolTips = true;
            this.listView_List.Size = new System.Drawing.Size(564, 200);
            this.listView_List.TabIndex = 2;
            this.listView_List.UseCompatibleStateImageBehavior = false;
            this.listView_List.View = System.Windows.Forms.View.Details;
            this.listView_List.DoubleClick += new System.EventHandler(this.listView_List_DoubleClick);
            // 
            // columnHeader_Type
            // 
            this.columnHeader_Type.Text = "类型";
            // 
            // columnHeader_Level
            // 
            this.columnHeader_Level.Text = "顺序";
            // 
            // columnHeader_Round
            // 
            this.columnHeader_Round.Text = "执行次数";
            this.columnHeader_Round.Width = 62;
            // 
            // columnHeader_Help
            // 
            this.columnHeader_Help.Text = "描述";
            this.columnHeader_Help.Width = 162;
            // 
            // columnHeader_Paras
            // 
            this.columnHeader_Paras.Text = "参数";
            this.columnHeader_Paras.Width = 192;
            // 
            // contextMenuStrip_Edit
            // 
            this.contextMenuStrip_Edit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.增加AToolStripMenuItem,
            this.修改MToolStripMenuItem,
            this.删除DToolStripMenuItem,
            this.toolStripMenuItem1,
            this.信息VToolStripMenuItem});
            this.contextMenuStrip_Edit.Name = "contextMenuStrip_Edit";
            this.contextMenuStrip_Edit.Size = new System.Drawing.Size(126, 98);
            this.contextMenuStrip_Edit.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip_Edit_ItemClicked);
            // 
            // 增加AToolStripMenuItem
            // 
            this.增加AToolStripMenuItem.Name = "增加AToolStripMenuItem";
            this.增加AToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.增加AToolStripMenuItem.Tag = "@ADD";
            this.增加AToolStripMenuItem.Text = "增加(&A)";
            // 
            // 修改MToolStripMenuItem
            // 
            this.修改MToolStripMenuItem.Name = "修改MToolStripMenuItem";
            this.修改MToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.修改MToolStripMenuItem.Tag = "@MODI";
            this.修改MToolStripMenuItem.Text = "修改(&M)";
            // 
            // 删除DToolStripMenuItem
            // 
            this.删除DToolStripMenuItem.Name = "删除DToolStripMenuItem";
            this.删除DToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.删除DToolStripMenuItem.Tag = "@DEL";
            this.删除DToolStripMenuItem.Text = "删除(&D)";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(122, 6);
            // 
            // 信息VToolStripMenuItem
            // 
            this.信息VToolStripMenuItem.Name = "信息VToolStripMenuItem";
            this.信息VToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.信息VToolStripMenuItem.Tag = "@INFO";
            this.信息VToolStripMenuItem.Text = "信息(&V)";
            // 
            // button_GoDown
            // 
            this.button_GoDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_GoDown.Location = new System.Drawing.Point(576, 125);
            this.button_GoDown.Name = "button_GoDown";
            this.button_GoDown.Size = new System.Drawing.Size(24, 64);
            this.button_GoDown.TabIndex = 13;
            this.button_GoDown.Text = "向下 ▽";
            this.button_GoDown.UseVisualStyleBackColor = true;
            this.button_GoDown.Click += new System.EventHandler(this.button_GoDown_Click);
            // 
            // button_GoUpper
            // 
            this.button_GoUpper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_GoUpper.Location = new System.Drawing.Point(576, 34);
            this.button_GoUpper.Name = "button_GoUpper";
            this.button_GoUpper.Size = new System.Drawing.Size(24, 64);
            this.button_GoUpper.TabIndex = 12;
            this.button_GoUpper.Text = "△ 向上";
            this.button_GoUpper.UseVisualStyleBackColor = true;
            this.button_GoUpper.Click += new System.EventHandler(this.button_GoUpper_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(609, 64);
            this.panel2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(139, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "设置命令执行的动作序列";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(12, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 14);
            this.label4.TabIndex = 0;
            this.label4.Text = "命令动作";
            // 
            // wizardPage_Finish
            // 
            this.wizardPage_Finish.Controls.Add(this.panel3);
            this.wizardPage_Finish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage_Finish.IsFinishPage = false;
            this.wizardPage_Finish.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_Finish.Name = "wizardPage_Finish";
            this.wizardPage_Finish.Size = new System.Drawing.Size(609, 289);
            this.wizardPage_Finish.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(609, 64);
            this.panel3.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(127, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "单击完成按钮完成设计";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(12, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 14);
            this.label6.TabIndex = 0;
            this.label6.Text = "完成";
            // 
            // CommandWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 340);
            this.Name = "CommandWizard";
            this.Text = "命令向导";
            this.Load += new System.EventHandler(this.CommandWizard_Load);
            this.Controls.SetChildIndex(this.MyWizard, 0);
            this.MyWizard.ResumeLayout(false);
            this.wizardPage_Info.ResumeLayout(false);
            this.wizardPage_Info.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.wizardPage_Actions.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.contextMenuStrip_Edit.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.wizardPage_Finish.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Windows 窗体设计器生成的代码
    }
}

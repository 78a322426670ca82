/*
 * Hosts a form-catalogue tree beside a two-tab designer. The condition tab has an editable text
 * box and a read-only XML text box. The rule tab sets up a single run or a daily, weekly or
 * monthly schedule. On load, InitControl runs first: its checked and selected-index assignments
 * fire the change handlers that decide which rule controls are enabled and how the rule panels are
 * stacked. LoadBiaoDanTree then fills the tree and tints form nodes through the nodes-added event.
 * Toolbar buttons from LoadTool carry tag strings that InvokeMessage switches on and that the
 * tab-change handler uses to enable one tab's buttons. The screen starts its TipEngine on load: a
 * rule saved on the rule tab puts its event (with the condition text as its reminder) in the event
 * list and the engine's queue, and the engine hands due events back to ShowTips.
 */
using Cyroto.Bases;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyroto.Interfaces;
using Cyroto.Client.BizUIS;
using System.Xml;
using Cyroto.Controls;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 事件监控界面：条件设计器与启动规则。
    /// </summary>
    public class EventsMonitor : ControlStandard
    {
        #region 窗体变量声明

        private Cyroto.Client.Controls.Tab.SmartTabControl smartTabControl1;
		private Cyroto.Client.Controls.Tab.FATabStripItem ConditionDesigner;
		private Cyroto.Client.Controls.Tab.FATabStripItem RuleDesigner;
		private System.Windows.Forms.TreeView treeView_EventList;
		private System.Windows.Forms.TreeView treeView_Tables;
		private System.Windows.Forms.TextBox textBox_XML;
		private System.Windows.Forms.TextBox textBox_Content;
		private Cyroto.Controls.CollapsibleSplitter collapsibleSplitter1;
		private Cyroto.Controls.CollapsibleSplitter collapsibleSplitter2;
		private Cyroto.Controls.CollapsibleSplitter collapsibleSplitter3;
		private System.Windows.Forms.Panel DetailPanel;
		private System.Windows.Forms.Panel EventInfo;
		private System.Windows.Forms.Panel EngineInfo;
        private System.ComponentModel.IContainer components = null;
        #endregion

        private static object syncObj = new object();

        /// <summary>
        /// 提醒引擎
        /// </summary>
        private TipEngine m_TipEngine;

        /// <summary>
        /// 新建或修改中的事件
        /// </summary>
        private TipEvent m_TipEvent;
        
        public EventsMonitor()
        {
			// 该调用是 Windows 窗体设计器所必需的。
			InitializeComponent();
        }

        /// <summary>
        /// Index 0 plans a single run at OnceDate and OnceTime, and index 1 a repeating run;
        /// RuleType_SelectedIndexChanged enables controls from this index.
        /// </summary>
        private System.Windows.Forms.ComboBox RuleType;
        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.ToolTip toolTip1;

		private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Indices 0, 1 and 2 show InfoPerDay, InfoPerWeek and InfoPerMonth; the three panels sit
		/// at nearly the same spot, so only the visible one is seen.
		/// </summary>
		private System.Windows.Forms.ComboBox ExecuteType;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox RuleInfo;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// ExecuteInterval and DayOnlyOnce share DayOnlyOnce_CheckedChanged, which enables either
		/// the once-a-day time or the interval count, unit and time window.
		/// </summary>
		private System.Windows.Forms.RadioButton ExecuteInterval;
		private System.Windows.Forms.RadioButton DayOnlyOnce;
		private System.Windows.Forms.DateTimePicker dateTime_DayOnlyOnce;
		private System.Windows.Forms.ComboBox TimeUnit;
		private System.Windows.Forms.NumericUpDown DayNumber;
		private System.Windows.Forms.DateTimePicker StartDate;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.DateTimePicker FinishDate;
		/// <summary>
		/// Both finish-date radios share HaveFinishDate_CheckedChanged; FinishDate is editable only
		/// while HaveFinishDate is checked in a repeating rule.
		/// </summary>
		private System.Windows.Forms.RadioButton NoFinishDate;
		private System.Windows.Forms.RadioButton HaveFinishDate;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.DateTimePicker FinishTime;
		private System.Windows.Forms.DateTimePicker StartTime;
		private System.Windows.Forms.Panel InfoPerMonth;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.NumericUpDown MonthInterval1;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox OneWeekDay;
		private System.Windows.Forms.ComboBox OneWeek;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.NumericUpDown MonthInterval0;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown OneDay;
		/// <summary>
		/// Both month radios share MonthExeInterval0_CheckedChanged. The 0 radio pairs with OneDay
		/// and MonthInterval0, and the 1 radio with OneWeek, OneWeekDay and MonthInterval1.
		/// </summary>
		private System.Windows.Forms.RadioButton MonthExeInterval1;
		private System.Windows.Forms.RadioButton MonthExeInterval0;
		private System.Windows.Forms.Panel InfoPerWeek;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.NumericUpDown WeekInterval;
		private System.Windows.Forms.CheckBox Saturday;
		private System.Windows.Forms.CheckBox Thursday;
		private System.Windows.Forms.CheckBox Tuesday;
		private System.Windows.Forms.CheckBox Friday;
		private System.Windows.Forms.CheckBox Wednesday;
		private System.Windows.Forms.CheckBox Monday;
		private System.Windows.Forms.CheckBox Sunday;
		private System.Windows.Forms.Panel InfoPerDay;
		private System.Windows.Forms.NumericUpDown DayInterval;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.DateTimePicker OnceTime;
		private System.Windows.Forms.DateTimePicker OnceDate;
		private System.Windows.Forms.Panel panel3;
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposing components also disposes toolTip1, which InitializeComponent created
            // inside that container.
            if( disposing )
            {
                // 关闭界面时停止提醒引擎
                if (m_TipEngine != null) m_TipEngine.Stop();
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.treeView_EventList = new System.Windows.Forms.TreeView();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.collapsibleSplitter1 = new Cyroto.Controls.CollapsibleSplitter();
			this.DetailPanel = new System.Windows.Forms.Panel();
			this.EventInfo = new System.Windows.Forms.Panel();
			this.smartTabControl1 = new Cyroto.Client.Controls.Tab.SmartTabControl();
			this.ConditionDesigner = new Cyroto.Client.Controls.Tab.FATabStripItem();
			this.textBox_Content = new System.Windows.Forms.TextBox();
			this.collapsibleSplitter3 = new Cyroto.Controls.CollapsibleSplitter();
			this.textBox_XML = new System.Windows.Forms.TextBox();
			this.collapsibleSplitter2 = new Cyroto.Controls.CollapsibleSplitter();
			this.treeView_Tables = new System.Windows.Forms.TreeView();
			this.RuleDesigner = new Cyroto.Client.Controls.Tab.FATabStripItem();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.RuleInfo = new System.Windows.Forms.TextBox();
			this.InfoPerMonth = new System.Windows.Forms.Panel();
			this.label15 = new System.Windows.Forms.Label();
			this.MonthInterval1 = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.OneWeekDay = new System.Windows.Forms.ComboBox();
			this.OneWeek = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.MonthInterval0 = new System.Windows.Forms.NumericUpDown();
			this.label12 = new System.Windows.Forms.Label();
			this.OneDay = new System.Windows.Forms.NumericUpDown();
			this.MonthExeInterval1 = new System.Windows.Forms.RadioButton();
			this.MonthExeInterval0 = new System.Windows.Forms.RadioButton();
			this.OnceTime = new System.Windows.Forms.DateTimePicker();
			this.OnceDate = new System.Windows.Forms.DateTimePicker();
			this.InfoPerDay = new System.Windows.Forms.Panel();
			this.label19 = new System.Windows.Forms.Label();
			this.DayInterval = new System.Windows.Forms.NumericUpDown();
			this.label18 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label20 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.NoFinishDate = new System.Windows.Forms.RadioButton();
			this.HaveFinishDate = new System.Windows.Forms.RadioButton();
			this.FinishDate = new System.Windows.Forms.DateTimePicker();
			this.StartDate = new System.Windows.Forms.DateTimePicker();
			this.label8 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.FinishTime = new System.Windows.Forms.DateTimePicker();
			this.StartTime = new System.Windows.Forms.DateTimePicker();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.TimeUnit = new System.Windows.Forms.ComboBox();
			this.DayNumber = new System.Windows.Forms.NumericUpDown();
			this.dateTime_DayOnlyOnce = new System.Windows.Forms.DateTimePicker();
			this.ExecuteInterval = new System.Windows.Forms.RadioButton();
			this.DayOnlyOnce = new System.Windows.Forms.RadioButton();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this.ExecuteType = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.RuleType = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.InfoPerWeek = new System.Windows.Forms.Panel();
			this.Sunday = new System.Windows.Forms.CheckBox();
			this.Saturday = new System.Windows.Forms.CheckBox();
			this.Thursday = new System.Windows.Forms.CheckBox();
			this.Tuesday = new System.Windows.Forms.CheckBox();
			this.Friday = new System.Windows.Forms.CheckBox();
			this.Wednesday = new System.Windows.Forms.CheckBox();
			this.Monday = new System.Windows.Forms.CheckBox();
			this.label17 = new System.Windows.Forms.Label();
			this.WeekInterval = new System.Windows.Forms.NumericUpDown();
			this.label16 = new System.Windows.Forms.Label();
			this.EngineInfo = new System.Windows.Forms.Panel();
			this.Panel_Main.SuspendLayout();
			this.DetailPanel.SuspendLayout();
			this.EventInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.smartTabControl1)).BeginInit();
			this.smartTabControl1.SuspendLayout();
			this.ConditionDesigner.SuspendLayout();
			this.RuleDesigner.SuspendLayout();
			this.panel3.SuspendLayout();
			this.InfoPerMonth.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.MonthInterval1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MonthInterval0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.OneDay)).BeginInit();
			this.InfoPerDay.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DayInterval)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DayNumber)).BeginInit();
			this.InfoPerWeek.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.WeekInterval)).BeginInit();
			this.SuspendLayout();
			// 
			// Panel_Main
			// 
			this.Panel_Main.Controls.Add(this.DetailPanel);
			this.Panel_Main.Controls.Add(this.collapsibleSplitter1);
			this.Panel_Main.Controls.Add(this.treeView_EventList);
			this.Panel_Main.Size = new System.Drawing.Size(700, 501);
			// 
			// treeView_EventList
			// 
			this.treeView_EventList.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeView_EventList.Location = new System.Drawing.Point(0, 0);
			this.treeView_EventList.Name = "treeView_EventList";
			this.treeView_EventList.Size = new System.Drawing.Size(165, 501);
			this.treeView_EventList.TabIndex = 4;
			this.treeView_EventList.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			this.treeView_EventList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_Tables_NodeMouseClick);
			// 
			// collapsibleSplitter1
			// 
			this.collapsibleSplitter1.AnimationDelay = 20;
			this.collapsibleSplitter1.AnimationStep = 20;
			this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.collapsibleSplitter1.ControlToHide = this.treeView_EventList;
			this.collapsibleSplitter1.ExpandParentForm = false;
			this.collapsibleSplitter1.Location = new System.Drawing.Point(165, 0);
			this.collapsibleSplitter1.Name = "collapsibleSplitter1";
			this.collapsibleSplitter1.TabIndex = 9;
			this.collapsibleSplitter1.TabStop = false;
			this.collapsibleSplitter1.UseAnimations = false;
			this.collapsibleSplitter1.VisualStyle = Cyroto.Controls.VisualStyles.VS2005;
			// 
			// DetailPanel
			// 
			this.DetailPanel.Controls.Add(this.EventInfo);
			this.DetailPanel.Controls.Add(this.EngineInfo);
			this.DetailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DetailPanel.Location = new System.Drawing.Point(173, 0);
			this.DetailPanel.Name = "DetailPanel";
			this.DetailPanel.Size = new System.Drawing.Size(527, 501);
			this.DetailPanel.TabIndex = 10;
			// 
			// EventInfo
			// 
			this.EventInfo.Controls.Add(this.smartTabControl1);
			this.EventInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EventInfo.Location = new System.Drawing.Point(0, 0);
			this.EventInfo.Name = "EventInfo";
			this.EventInfo.Size = new System.Drawing.Size(527, 501);
			this.EventInfo.TabIndex = 0;
			// 
			// smartTabControl1
			// 
			this.smartTabControl1.AlwaysShowClose = false;
			this.smartTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.smartTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.smartTabControl1.Items.AddRange(new Cyroto.Client.Controls.Tab.FATabStripItem[] {
            this.ConditionDesigner,
            this.RuleDesigner});
			this.smartTabControl1.Location = new System.Drawing.Point(0, 0);
			this.smartTabControl1.MinimumSize = new System.Drawing.Size(527, 501);
			this.smartTabControl1.Name = "smartTabControl1";
			this.smartTabControl1.SelectedItem = this.ConditionDesigner;
			this.smartTabControl1.Size = new System.Drawing.Size(527, 501);
			this.smartTabControl1.TabIndex = 0;
			this.smartTabControl1.TabStripItemSelectionChanged += new Cyroto.Client.Controls.Tab.TabStripItemChangedHandler(this.smartTabControl1_TabStripItemSelectionChanged);
			// 
			// ConditionDesigner
			// 
			this.ConditionDesigner.CanClose = false;
			this.ConditionDesigner.Controls.Add(this.textBox_Content);
			this.ConditionDesigner.Controls.Add(this.collapsibleSplitter3);
			this.ConditionDesigner.Controls.Add(this.textBox_XML);
			this.ConditionDesigner.Controls.Add(this.collapsibleSplitter2);
			this.ConditionDesigner.Controls.Add(this.treeView_Tables);
			this.ConditionDesigner.IsDrawn = true;
			this.ConditionDesigner.Name = "ConditionDesigner";
			this.ConditionDesigner.Selected = true;
			this.ConditionDesigner.TabIndex = 0;
			this.ConditionDesigner.Title = "条件设计器";
			// 
			// textBox_Content
			// 
			this.textBox_Content.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_Content.HideSelection = false;
			this.textBox_Content.Location = new System.Drawing.Point(147, 0);
			this.textBox_Content.Multiline = true;
			this.textBox_Content.Name = "textBox_Content";
			this.textBox_Content.Size = new System.Drawing.Size(378, 344);
			this.textBox_Content.TabIndex = 2;
			this.textBox_Content.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			// 
			// collapsibleSplitter3
			// 
			this.collapsibleSplitter3.AnimationDelay = 20;
			this.collapsibleSplitter3.AnimationStep = 20;
			this.collapsibleSplitter3.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.collapsibleSplitter3.ControlToHide = this.textBox_XML;
			this.collapsibleSplitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.collapsibleSplitter3.ExpandParentForm = false;
			this.collapsibleSplitter3.Location = new System.Drawing.Point(147, 344);
			this.collapsibleSplitter3.MinExtra = 10;
			this.collapsibleSplitter3.MinSize = 10;
			this.collapsibleSplitter3.Name = "collapsibleSplitter3";
			this.collapsibleSplitter3.TabIndex = 3;
			this.collapsibleSplitter3.TabStop = false;
			this.collapsibleSplitter3.UseAnimations = false;
			this.collapsibleSplitter3.VisualStyle = Cyroto.Controls.VisualStyles.VS2003;
			// 
			// textBox_XML
			// 
			this.textBox_XML.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.textBox_XML.HideSelection = false;
			this.textBox_XML.Location = new System.Drawing.Point(147, 352);
			this.textBox_XML.Multiline = true;
			this.textBox_XML.Name = "textBox_XML";
			this.textBox_XML.ReadOnly = true;
			this.textBox_XML.Size = new System.Drawing.Size(378, 128);
			this.textBox_XML.TabIndex = 4;
			this.textBox_XML.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			// 
			// collapsibleSplitter2
			// 
			this.collapsibleSplitter2.AnimationDelay = 20;
			this.collapsibleSplitter2.AnimationStep = 20;
			this.collapsibleSplitter2.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.collapsibleSplitter2.ControlToHide = this.treeView_Tables;
			this.collapsibleSplitter2.ExpandParentForm = false;
			this.collapsibleSplitter2.Location = new System.Drawing.Point(139, 0);
			this.collapsibleSplitter2.MinExtra = 10;
			this.collapsibleSplitter2.MinSize = 10;
			this.collapsibleSplitter2.Name = "collapsibleSplitter2";
			this.collapsibleSplitter2.TabIndex = 1;
			this.collapsibleSplitter2.TabStop = false;
			this.collapsibleSplitter2.UseAnimations = false;
			this.collapsibleSplitter2.VisualStyle = Cyroto.Controls.VisualStyles.VS2003;
			// 
			// treeView_Tables
			// 
			this.treeView_Tables.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeView_Tables.Location = new System.Drawing.Point(0, 0);
			this.treeView_Tables.Name = "treeView_Tables";
			this.treeView_Tables.Size = new System.Drawing.Size(139, 480);
			this.treeView_Tables.TabIndex = 0;
			this.treeView_Tables.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			// 
			// RuleDesigner
			// 
			this.RuleDesigner.CanClose = false;
			this.RuleDesigner.Controls.Add(this.panel3);
			this.RuleDesigner.Controls.Add(this.InfoPerMonth);
			this.RuleDesigner.Controls.Add(this.OnceTime);
			this.RuleDesigner.Controls.Add(this.OnceDate);
			this.RuleDesigner.Controls.Add(this.InfoPerDay);
			this.RuleDesigner.Controls.Add(this.label22);
			this.RuleDesigner.Controls.Add(this.label21);
			this.RuleDesigner.Controls.Add(this.groupBox6);
			this.RuleDesigner.Controls.Add(this.label20);
			this.RuleDesigner.Controls.Add(this.panel2);
			this.RuleDesigner.Controls.Add(this.panel1);
			this.RuleDesigner.Controls.Add(this.groupBox5);
			this.RuleDesigner.Controls.Add(this.label9);
			this.RuleDesigner.Controls.Add(this.ExecuteType);
			this.RuleDesigner.Controls.Add(this.label6);
			this.RuleDesigner.Controls.Add(this.groupBox4);
			this.RuleDesigner.Controls.Add(this.groupBox3);
			this.RuleDesigner.Controls.Add(this.label5);
			this.RuleDesigner.Controls.Add(this.label4);
			this.RuleDesigner.Controls.Add(this.groupBox2);
			this.RuleDesigner.Controls.Add(this.label3);
			this.RuleDesigner.Controls.Add(this.RuleType);
			this.RuleDesigner.Controls.Add(this.label2);
			this.RuleDesigner.Controls.Add(this.groupBox1);
			this.RuleDesigner.Controls.Add(this.label1);
			this.RuleDesigner.Controls.Add(this.InfoPerWeek);
			this.RuleDesigner.IsDrawn = true;
			this.RuleDesigner.Name = "RuleDesigner";
			this.RuleDesigner.TabIndex = 1;
			this.RuleDesigner.Title = "启动规则";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label7);
			this.panel3.Controls.Add(this.RuleInfo);
			this.panel3.Location = new System.Drawing.Point(19, 401);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(482, 64);
			this.panel3.TabIndex = 44;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 5);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(43, 13);
			this.label7.TabIndex = 12;
			this.label7.Text = "说明：";
			// 
			// RuleInfo
			// 
			this.RuleInfo.Location = new System.Drawing.Point(86, 3);
			this.RuleInfo.Multiline = true;
			this.RuleInfo.Name = "RuleInfo";
			this.RuleInfo.ReadOnly = true;
			this.RuleInfo.Size = new System.Drawing.Size(393, 59);
			this.RuleInfo.TabIndex = 13;
			// 
			// InfoPerMonth
			// 
			this.InfoPerMonth.Controls.Add(this.label15);
			this.InfoPerMonth.Controls.Add(this.MonthInterval1);
			this.InfoPerMonth.Controls.Add(this.label14);
			this.InfoPerMonth.Controls.Add(this.OneWeekDay);
			this.InfoPerMonth.Controls.Add(this.OneWeek);
			this.InfoPerMonth.Controls.Add(this.label13);
			this.InfoPerMonth.Controls.Add(this.MonthInterval0);
			this.InfoPerMonth.Controls.Add(this.label12);
			this.InfoPerMonth.Controls.Add(this.OneDay);
			this.InfoPerMonth.Controls.Add(this.MonthExeInterval1);
			this.InfoPerMonth.Controls.Add(this.MonthExeInterval0);
			this.InfoPerMonth.Location = new System.Drawing.Point(25, 144);
			this.InfoPerMonth.Name = "InfoPerMonth";
			this.InfoPerMonth.Size = new System.Drawing.Size(454, 52);
			this.InfoPerMonth.TabIndex = 31;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(400, 34);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(31, 13);
			this.label15.TabIndex = 52;
			this.label15.Text = "个月";
			// 
			// MonthInterval1
			// 
			this.MonthInterval1.Location = new System.Drawing.Point(311, 30);
			this.MonthInterval1.Name = "MonthInterval1";
			this.MonthInterval1.Size = new System.Drawing.Size(83, 21);
			this.MonthInterval1.TabIndex = 51;
			this.MonthInterval1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(279, 34);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(26, 13);
			this.label14.TabIndex = 50;
			this.label14.Text = "- 每";
			// 
			// OneWeekDay
			// 
			this.OneWeekDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OneWeekDay.FormattingEnabled = true;
			this.OneWeekDay.Items.AddRange(new object[] {
            "星期一",
            "星期二",
            "星期三",
            "星期四",
            "星期五",
            "星期六",
            "星期日"});
			this.OneWeekDay.Location = new System.Drawing.Point(185, 29);
			this.OneWeekDay.Name = "OneWeekDay";
			this.OneWeekDay.Size = new System.Drawing.Size(88, 21);
			this.OneWeekDay.TabIndex = 49;
			// 
			// OneWeek
			// 
			this.OneWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OneWeek.FormattingEnabled = true;
			this.OneWeek.Items.AddRange(new object[] {
            "第一周",
            "第二周",
            "第三周",
            "第四周",
            "最后一周"});
			this.OneWeek.Location = new System.Drawing.Point(82, 29);
			this.OneWeek.Name = "OneWeek";
			this.OneWeek.Size = new System.Drawing.Size(97, 21);
			this.OneWeek.TabIndex = 48;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(297, 7);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(31, 13);
			this.label13.TabIndex = 47;
			this.label13.Text = "个月";
			// 
			// MonthInterval0
			// 
			this.MonthInterval0.Location = new System.Drawing.Point(208, 3);
			this.MonthInterval0.Name = "MonthInterval0";
			this.MonthInterval0.Size = new System.Drawing.Size(83, 21);
			this.MonthInterval0.TabIndex = 46;
			this.MonthInterval0.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(160, 7);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(41, 13);
			this.label12.TabIndex = 45;
			this.label12.Text = "天 - 每";
			// 
			// OneDay
			// 
			this.OneDay.Location = new System.Drawing.Point(82, 2);
			this.OneDay.Name = "OneDay";
			this.OneDay.Size = new System.Drawing.Size(65, 21);
			this.OneDay.TabIndex = 44;
			this.OneDay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// MonthExeInterval1
			// 
			this.MonthExeInterval1.AutoSize = true;
			this.MonthExeInterval1.Location = new System.Drawing.Point(3, 31);
			this.MonthExeInterval1.Name = "MonthExeInterval1";
			this.MonthExeInterval1.Size = new System.Drawing.Size(37, 17);
			this.MonthExeInterval1.TabIndex = 43;
			this.MonthExeInterval1.Text = "在";
			this.MonthExeInterval1.UseVisualStyleBackColor = true;
			this.MonthExeInterval1.CheckedChanged += new System.EventHandler(this.MonthExeInterval0_CheckedChanged);
			// 
			// MonthExeInterval0
			// 
			this.MonthExeInterval0.AutoSize = true;
			this.MonthExeInterval0.Location = new System.Drawing.Point(3, 6);
			this.MonthExeInterval0.Name = "MonthExeInterval0";
			this.MonthExeInterval0.Size = new System.Drawing.Size(37, 17);
			this.MonthExeInterval0.TabIndex = 42;
			this.MonthExeInterval0.Text = "第";
			this.MonthExeInterval0.UseVisualStyleBackColor = true;
			this.MonthExeInterval0.CheckedChanged += new System.EventHandler(this.MonthExeInterval0_CheckedChanged);
			// 
			// OnceTime
			// 
			this.OnceTime.CustomFormat = "";
			this.OnceTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.OnceTime.Location = new System.Drawing.Point(279, 74);
			this.OnceTime.Name = "OnceTime";
			this.OnceTime.ShowUpDown = true;
			this.OnceTime.Size = new System.Drawing.Size(119, 21);
			this.OnceTime.TabIndex = 43;
			// 
			// OnceDate
			// 
			this.OnceDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.OnceDate.Location = new System.Drawing.Point(87, 73);
			this.OnceDate.Name = "OnceDate";
			this.OnceDate.Size = new System.Drawing.Size(117, 21);
			this.OnceDate.TabIndex = 42;
			// 
			// InfoPerDay
			// 
			this.InfoPerDay.Controls.Add(this.label19);
			this.InfoPerDay.Controls.Add(this.DayInterval);
			this.InfoPerDay.Controls.Add(this.label18);
			this.InfoPerDay.Location = new System.Drawing.Point(25, 143);
			this.InfoPerDay.Name = "InfoPerDay";
			this.InfoPerDay.Size = new System.Drawing.Size(275, 30);
			this.InfoPerDay.TabIndex = 33;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(217, 9);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(19, 13);
			this.label19.TabIndex = 2;
			this.label19.Text = "天";
			// 
			// DayInterval
			// 
			this.DayInterval.Location = new System.Drawing.Point(83, 4);
			this.DayInterval.Name = "DayInterval";
			this.DayInterval.Size = new System.Drawing.Size(128, 21);
			this.DayInterval.TabIndex = 1;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(1, 9);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(67, 13);
			this.label18.TabIndex = 0;
			this.label18.Text = "执行间隔：";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(230, 77);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(43, 13);
			this.label22.TabIndex = 41;
			this.label22.Text = "时间：";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(29, 77);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(43, 13);
			this.label21.TabIndex = 38;
			this.label21.Text = "日期：";
			// 
			// groupBox6
			// 
			this.groupBox6.Location = new System.Drawing.Point(76, 54);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(433, 8);
			this.groupBox6.TabIndex = 37;
			this.groupBox6.TabStop = false;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(15, 54);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(55, 13);
			this.label20.TabIndex = 36;
			this.label20.Text = "执行一次";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.NoFinishDate);
			this.panel2.Controls.Add(this.HaveFinishDate);
			this.panel2.Controls.Add(this.FinishDate);
			this.panel2.Controls.Add(this.StartDate);
			this.panel2.Controls.Add(this.label8);
			this.panel2.Location = new System.Drawing.Point(24, 336);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(477, 47);
			this.panel2.TabIndex = 35;
			// 
			// NoFinishDate
			// 
			this.NoFinishDate.AutoSize = true;
			this.NoFinishDate.Location = new System.Drawing.Point(245, 28);
			this.NoFinishDate.Name = "NoFinishDate";
			this.NoFinishDate.Size = new System.Drawing.Size(85, 17);
			this.NoFinishDate.TabIndex = 24;
			this.NoFinishDate.Text = "无结束日期";
			this.NoFinishDate.UseVisualStyleBackColor = true;
			this.NoFinishDate.CheckedChanged += new System.EventHandler(this.HaveFinishDate_CheckedChanged);
			// 
			// HaveFinishDate
			// 
			this.HaveFinishDate.AutoSize = true;
			this.HaveFinishDate.Location = new System.Drawing.Point(245, 4);
			this.HaveFinishDate.Name = "HaveFinishDate";
			this.HaveFinishDate.Size = new System.Drawing.Size(85, 17);
			this.HaveFinishDate.TabIndex = 23;
			this.HaveFinishDate.Text = "结束日期：";
			this.HaveFinishDate.UseVisualStyleBackColor = true;
			this.HaveFinishDate.CheckedChanged += new System.EventHandler(this.HaveFinishDate_CheckedChanged);
			// 
			// FinishDate
			// 
			this.FinishDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.FinishDate.Location = new System.Drawing.Point(332, 2);
			this.FinishDate.Name = "FinishDate";
			this.FinishDate.Size = new System.Drawing.Size(111, 21);
			this.FinishDate.TabIndex = 22;
			// 
			// StartDate
			// 
			this.StartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.StartDate.Location = new System.Drawing.Point(83, 2);
			this.StartDate.Name = "StartDate";
			this.StartDate.Size = new System.Drawing.Size(111, 21);
			this.StartDate.TabIndex = 20;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(2, 6);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(67, 13);
			this.label8.TabIndex = 19;
			this.label8.Text = "开始日期：";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.FinishTime);
			this.panel1.Controls.Add(this.StartTime);
			this.panel1.Controls.Add(this.label11);
			this.panel1.Controls.Add(this.label10);
			this.panel1.Controls.Add(this.TimeUnit);
			this.panel1.Controls.Add(this.DayNumber);
			this.panel1.Controls.Add(this.dateTime_DayOnlyOnce);
			this.panel1.Controls.Add(this.ExecuteInterval);
			this.panel1.Controls.Add(this.DayOnlyOnce);
			this.panel1.Location = new System.Drawing.Point(23, 239);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(478, 78);
			this.panel1.TabIndex = 34;
			// 
			// FinishTime
			// 
			this.FinishTime.CustomFormat = "";
			this.FinishTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.FinishTime.Location = new System.Drawing.Point(366, 54);
			this.FinishTime.Name = "FinishTime";
			this.FinishTime.ShowUpDown = true;
			this.FinishTime.Size = new System.Drawing.Size(112, 21);
			this.FinishTime.TabIndex = 30;
			this.FinishTime.Value = new System.DateTime(2008, 12, 17, 23, 59, 0, 0);
			// 
			// StartTime
			// 
			this.StartTime.CustomFormat = "";
			this.StartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.StartTime.Location = new System.Drawing.Point(366, 28);
			this.StartTime.Name = "StartTime";
			this.StartTime.ShowUpDown = true;
			this.StartTime.Size = new System.Drawing.Size(112, 21);
			this.StartTime.TabIndex = 29;
			this.StartTime.Value = new System.DateTime(2008, 12, 17, 0, 0, 0, 0);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(296, 56);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(67, 13);
			this.label11.TabIndex = 28;
			this.label11.Text = "结束时间：";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(296, 32);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(67, 13);
			this.label10.TabIndex = 27;
			this.label10.Text = "开始时间：";
			// 
			// TimeUnit
			// 
			this.TimeUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TimeUnit.FormattingEnabled = true;
			this.TimeUnit.Items.AddRange(new object[] {
            "小时",
            "分钟",
            "秒"});
			this.TimeUnit.Location = new System.Drawing.Point(198, 28);
			this.TimeUnit.Name = "TimeUnit";
			this.TimeUnit.Size = new System.Drawing.Size(75, 21);
			this.TimeUnit.TabIndex = 18;
			// 
			// DayNumber
			// 
			this.DayNumber.Location = new System.Drawing.Point(82, 28);
			this.DayNumber.Name = "DayNumber";
			this.DayNumber.Size = new System.Drawing.Size(110, 21);
			this.DayNumber.TabIndex = 17;
			// 
			// dateTime_DayOnlyOnce
			// 
			this.dateTime_DayOnlyOnce.CustomFormat = "";
			this.dateTime_DayOnlyOnce.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dateTime_DayOnlyOnce.Location = new System.Drawing.Point(143, 1);
			this.dateTime_DayOnlyOnce.Name = "dateTime_DayOnlyOnce";
			this.dateTime_DayOnlyOnce.ShowUpDown = true;
			this.dateTime_DayOnlyOnce.Size = new System.Drawing.Size(111, 21);
			this.dateTime_DayOnlyOnce.TabIndex = 16;
			// 
			// ExecuteInterval
			// 
			this.ExecuteInterval.AutoSize = true;
			this.ExecuteInterval.Location = new System.Drawing.Point(4, 31);
			this.ExecuteInterval.Name = "ExecuteInterval";
			this.ExecuteInterval.Size = new System.Drawing.Size(85, 17);
			this.ExecuteInterval.TabIndex = 15;
			this.ExecuteInterval.Text = "执行间隔：";
			this.ExecuteInterval.UseVisualStyleBackColor = true;
			this.ExecuteInterval.CheckedChanged += new System.EventHandler(this.DayOnlyOnce_CheckedChanged);
			// 
			// DayOnlyOnce
			// 
			this.DayOnlyOnce.AutoSize = true;
			this.DayOnlyOnce.Location = new System.Drawing.Point(4, 5);
			this.DayOnlyOnce.Name = "DayOnlyOnce";
			this.DayOnlyOnce.Size = new System.Drawing.Size(133, 17);
			this.DayOnlyOnce.TabIndex = 14;
			this.DayOnlyOnce.Text = "执行一次，时间为：";
			this.DayOnlyOnce.UseVisualStyleBackColor = true;
			this.DayOnlyOnce.CheckedChanged += new System.EventHandler(this.DayOnlyOnce_CheckedChanged);
			// 
			// groupBox5
			// 
			this.groupBox5.Location = new System.Drawing.Point(87, 222);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(423, 8);
			this.groupBox5.TabIndex = 26;
			this.groupBox5.TabStop = false;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(14, 222);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(67, 13);
			this.label9.TabIndex = 25;
			this.label9.Text = "每天的时间";
			// 
			// ExecuteType
			// 
			this.ExecuteType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ExecuteType.FormattingEnabled = true;
			this.ExecuteType.Items.AddRange(new object[] {
            "每天",
            "每周",
            "每月"});
			this.ExecuteType.Location = new System.Drawing.Point(108, 118);
			this.ExecuteType.Name = "ExecuteType";
			this.ExecuteType.Size = new System.Drawing.Size(186, 21);
			this.ExecuteType.TabIndex = 11;
			this.ExecuteType.SelectedIndexChanged += new System.EventHandler(this.ExecuteType_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(27, 122);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(43, 13);
			this.label6.TabIndex = 10;
			this.label6.Text = "执行：";
			// 
			// groupBox4
			// 
			this.groupBox4.Location = new System.Drawing.Point(57, 387);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(453, 8);
			this.groupBox4.TabIndex = 9;
			this.groupBox4.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(76, 319);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(434, 8);
			this.groupBox3.TabIndex = 8;
			this.groupBox3.TabStop = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 386);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(31, 13);
			this.label5.TabIndex = 7;
			this.label5.Text = "摘要";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(15, 319);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(55, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "持续时间";
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(87, 101);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(423, 8);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(14, 101);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(67, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "指定哪一天";
			// 
			// RuleType
			// 
			this.RuleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RuleType.FormattingEnabled = true;
			this.RuleType.Items.AddRange(new object[] {
            "执行一次",
            "重复执行"});
			this.RuleType.Location = new System.Drawing.Point(210, 27);
			this.RuleType.Name = "RuleType";
			this.RuleType.Size = new System.Drawing.Size(186, 21);
			this.RuleType.TabIndex = 3;
			this.RuleType.SelectedIndexChanged += new System.EventHandler(this.RuleType_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(27, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "规则的类型：";
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(55, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(455, 8);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(31, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "类型";
			// 
			// InfoPerWeek
			// 
			this.InfoPerWeek.Controls.Add(this.Sunday);
			this.InfoPerWeek.Controls.Add(this.Saturday);
			this.InfoPerWeek.Controls.Add(this.Thursday);
			this.InfoPerWeek.Controls.Add(this.Tuesday);
			this.InfoPerWeek.Controls.Add(this.Friday);
			this.InfoPerWeek.Controls.Add(this.Wednesday);
			this.InfoPerWeek.Controls.Add(this.Monday);
			this.InfoPerWeek.Controls.Add(this.label17);
			this.InfoPerWeek.Controls.Add(this.WeekInterval);
			this.InfoPerWeek.Controls.Add(this.label16);
			this.InfoPerWeek.Location = new System.Drawing.Point(25, 144);
			this.InfoPerWeek.Name = "InfoPerWeek";
			this.InfoPerWeek.Size = new System.Drawing.Size(476, 74);
			this.InfoPerWeek.TabIndex = 32;
			// 
			// Sunday
			// 
			this.Sunday.AutoSize = true;
			this.Sunday.Checked = true;
			this.Sunday.CheckState = System.Windows.Forms.CheckState.Checked;
			this.Sunday.Location = new System.Drawing.Point(379, 55);
			this.Sunday.Name = "Sunday";
			this.Sunday.Size = new System.Drawing.Size(62, 17);
			this.Sunday.TabIndex = 9;
			this.Sunday.Text = "星期日";
			this.Sunday.UseVisualStyleBackColor = true;
			// 
			// Saturday
			// 
			this.Saturday.AutoSize = true;
			this.Saturday.Location = new System.Drawing.Point(379, 33);
			this.Saturday.Name = "Saturday";
			this.Saturday.Size = new System.Drawing.Size(62, 17);
			this.Saturday.TabIndex = 8;
			this.Saturday.Text = "星期六";
			this.Saturday.UseVisualStyleBackColor = true;
			// 
			// Thursday
			// 
			this.Thursday.AutoSize = true;
			this.Thursday.Location = new System.Drawing.Point(168, 55);
			this.Thursday.Name = "Thursday";
			this.Thursday.Size = new System.Drawing.Size(62, 17);
			this.Thursday.TabIndex = 7;
			this.Thursday.Text = "星期四";
			this.Thursday.UseVisualStyleBackColor = true;
			// 
			// Tuesday
			// 
			this.Tuesday.AutoSize = true;
			this.Tuesday.Location = new System.Drawing.Point(82, 55);
			this.Tuesday.Name = "Tuesday";
			this.Tuesday.Size = new System.Drawing.Size(62, 17);
			this.Tuesday.TabIndex = 6;
			this.Tuesday.Text = "星期二";
			this.Tuesday.UseVisualStyleBackColor = true;
			// 
			// Friday
			// 
			this.Friday.AutoSize = true;
			this.Friday.Location = new System.Drawing.Point(253, 33);
			this.Friday.Name = "Friday";
			this.Friday.Size = new System.Drawing.Size(62, 17);
			this.Friday.TabIndex = 5;
			this.Friday.Text = "星期五";
			this.Friday.UseVisualStyleBackColor = true;
			// 
			// Wednesday
			// 
			this.Wednesday.AutoSize = true;
			this.Wednesday.Location = new System.Drawing.Point(168, 33);
			this.Wednesday.Name = "Wednesday";
			this.Wednesday.Size = new System.Drawing.Size(62, 17);
			this.Wednesday.TabIndex = 4;
			this.Wednesday.Text = "星期三";
			this.Wednesday.UseVisualStyleBackColor = true;
			// 
			// Monday
			// 
			this.Monday.AutoSize = true;
			this.Monday.Location = new System.Drawing.Point(82, 33);
			this.Monday.Name = "Monday";
			this.Monday.Size = new System.Drawing.Size(62, 17);
			this.Monday.TabIndex = 3;
			this.Monday.Text = "星期一";
			this.Monday.UseVisualStyleBackColor = true;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(157, 7);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(43, 13);
			this.label17.TabIndex = 2;
			this.label17.Text = "周，在";
			// 
			// WeekInterval
			// 
			this.WeekInterval.Location = new System.Drawing.Point(83, 3);
			this.WeekInterval.Name = "WeekInterval";
			this.WeekInterval.Size = new System.Drawing.Size(67, 21);
			this.WeekInterval.TabIndex = 1;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(3, 5);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(67, 13);
			this.label16.TabIndex = 0;
			this.label16.Text = "执行间隔：";
			// 
			// EngineInfo
			// 
			this.EngineInfo.Location = new System.Drawing.Point(191, 12);
			this.EngineInfo.Name = "EngineInfo";
			this.EngineInfo.Size = new System.Drawing.Size(185, 152);
			this.EngineInfo.TabIndex = 1;
			// 
			// EventsMonitor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "EventsMonitor";
			this.Size = new System.Drawing.Size(700, 550);
			this.Load += new System.EventHandler(this.EventsMonitor_Load);
			this.Resize += new System.EventHandler(this.EventsMonitor_Resize);
			this.Controls.SetChildIndex(this.Panel_Main, 0);
			this.Panel_Main.ResumeLayout(false);
			this.DetailPanel.ResumeLayout(false);
			this.EventInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.smartTabControl1)).EndInit();
			this.smartTabControl1.ResumeLayout(false);
			this.ConditionDesigner.ResumeLayout(false);
			this.ConditionDesigner.PerformLayout();
			this.RuleDesigner.ResumeLayout(false);
			this.RuleDesigner.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.InfoPerMonth.ResumeLayout(false);
			this.InfoPerMonth.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.MonthInterval1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MonthInterval0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.OneDay)).EndInit();
			this.InfoPerDay.ResumeLayout(false);
			this.InfoPerDay.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DayInterval)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DayNumber)).EndInit();
			this.InfoPerWeek.ResumeLayout(false);
			this.InfoPerWeek.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.WeekInterval)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion
        /// <summary>
		/// 处理消息代表
		/// </summary>
		/// <param name="Message">消息字符串</param>
		public override object InvokeMessage(CyrotoMessage Message)
		{
			try
			{
				#region 3种标志
				#region 界面部分
				// The flag is upper-cased, so toolbar tags such as @SaveCondition reach these
				// upper-case cases.
				switch(Message.TypeFlag.ToUpper())
				{
					case "@NEWCONDITION":
					{
						break;
					}
					case "@EDITCONDITION":
					{
						break;
					}
					case "@SAVECONDITION":
					{
						// LoadBiaoDanTree set LocalStartPath to the application's startup folder,
						// so the file lands beside the executable, and each save replaces the
						// previous file.
						string file_path = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath + @"\" + "BiaoDanConditon.xml";
						this.SaveAsXml(file_path);
						MessageBox.Show("保存成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
						break;
					}
					case "@NEWRULE":
					{
						// 新的用户事件，保存规则时加入事件列表
						m_TipEvent = new TipEvent();
						m_TipEvent.EventType = EventStyle.UserDefined;
						RuleInfo.Text = "";
						break;
					}
					case "@EDITRULE":
					{
						// 修改事件列表中选中的事件（未选时出错）
						m_TipEvent = (TipEvent)treeView_EventList.SelectedNode.Tag;
						textBox_Content.Text = m_TipEvent.Conditions[0].Content;
						RuleInfo.Text = m_TipEvent.TipRule.GetExplainInfo();
						break;
					}
					case "@SAVERULE":
					{
						// 规则推算出时间后才交给事件（未新建或修改事件时出错）；条件的内容即提醒的内容
						TipRule rule = new TipRule(m_TipEvent);
						if (RuleType.SelectedIndex == 1)
							rule.FrequencyType = GetFrequencyType(rule);
						else
							rule.ExecuteTime = OnceDate.Value.Date.Add(OnceTime.Value.TimeOfDay);
						m_TipEvent.TipRule = rule;
						m_TipEvent.Conditions.Clear();
						m_TipEvent.Conditions.Add(new Condition(textBox_Content.Text));
						System.Windows.Forms.TreeNode node = null;
						foreach (System.Windows.Forms.TreeNode item in treeView_EventList.Nodes)
							if (item.Tag == m_TipEvent) node = item;
						if (node == null) node = treeView_EventList.Nodes.Add("");
						node.Tag = m_TipEvent;
						node.Text = rule.ExecuteTime.ToString("yyyy-MM-dd HH:mm:ss") + " " + textBox_Content.Text;
						RuleInfo.Text = rule.GetExplainInfo();
						// 放入引擎队列，重新定时
						m_TipEngine.TipEventEnqueue(m_TipEvent);
						m_TipEngine.Start();
						break;
					}
				}
				#endregion
				#endregion
			}
			catch(Exception)
			{
				// Any exception, from the file write or elsewhere, ends in this message box and a
				// null result, and base.InvokeMessage is not called.
				MessageBox.Show("Cyroto.Norm.UniversalNorm.EventsMonitor:InvokeMessage","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return null;
			}
			// Reached after every case, handled or not, so the base class also sees each message.
			return base.InvokeMessage (Message);
		}		

		/// <summary>
		/// 装载工具栏的代表函数
		/// </summary>
		protected override void LoadTool()
		{
            // Each Tag is the message flag InvokeMessage switches on and the key SetToolItemEnable
            // uses when tabs change; the buttons appear in the order added.
            System.Windows.Forms.ToolStripButton button;
			button = new System.Windows.Forms.ToolStripButton();
			button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
			button.Image = Cyroto.Client.Resources.IcoResource.New;
			button.ImageTransparentColor = System.Drawing.Color.White;
			button.Text = "新建条件";
			button.Tag = "@NewCondition";
			button.ToolTipText = "新建表单条件";
			this.ToolStrip_Main.Items.Add(button);
			button = new System.Windows.Forms.ToolStripButton();
			button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
			button.Image = Cyroto.Client.Resources.IcoResource.ControlPanel;
			button.Text = "修改条件";
			button.Tag = "@EditCondition";
			button.ToolTipText = "修改表单条件";
			this.ToolStrip_Main.Items.Add(button);
			button = new System.Windows.Forms.ToolStripButton();
			button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
			button.Image = Cyroto.Client.Resources.IcoResource.save;
			button.Text = "保存条件";
			button.Tag = "@SaveCondition";
			button.ToolTipText = "保存表单条件";
			this.ToolStrip_Main.Items.Add(button);
			button = new System.Windows.Forms.ToolStripButton();
			button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
			button.Image = Cyroto.Client.Resources.IcoResource.New;
			button.ImageTransparentColor = System.Drawing.Color.White;
			button.Text = "新建规则";
			button.Tag = "@NewRule";
			button.ToolTipText = "新建表单条件";
			this.ToolStrip_Main.Items.Add(button);
			button = new System.Windows.Forms.ToolStripButton();
			button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
			button.Image = Cyroto.Client.Resources.IcoResource.ControlPanel;
			button.Text = "修改规则";
			button.Tag = "@EditRule";
			button.ToolTipText = "修改启动规则";
			this.ToolStrip_Main.Items.Add(button);
			button = new System.Windows.Forms.ToolStripButton();
			button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
			button.Image = Cyroto.Client.Resources.IcoResource.save;
			button.Text = "保存规则";
			button.Tag = "@SaveRule";
			button.ToolTipText = "保存启动规则";
			this.ToolStrip_Main.Items.Add(button);
			this.ToolStrip_Main.Items.Add(new System.Windows.Forms.ToolStripSeparator());
		}

        #region 3大函数组,处理基教工具栏,菜单,右键菜单,及树形菜单

        private void EventsMonitor_Load(object sender, System.EventArgs e)
        {
            // Skipped in the designer so no login or tree loading runs there.
            if(!this.DesignMode)
            {
				// InitControl runs before the tree loads, so the rule controls and toolbar state
				// are set even if loading throws.
				InitControl();
				// 提醒引擎随界面启动
				m_TipEngine = new TipEngine(this);
				m_TipEngine.Start();
				LoadBiaoDanTree();
            }
        }
		private void InitControl()
		{
			// Each assignment raises the control's change handler. The radio buttons and
			// ExecuteType are set before RuleType, so RuleType_SelectedIndexChanged reads their
			// final states when it sets enablement.
			this.MonthExeInterval0.Checked = true;
			this.DayOnlyOnce.Checked = true;
			this.NoFinishDate.Checked = true;
			// Moving from no selection to 0 runs ExecuteType_SelectedIndexChanged, which shows
			// InfoPerDay and restacks the lower panels.
			this.ExecuteType.SelectedIndex = 0;
			this.RuleType.SelectedIndex = 0;
			// ConditionDesigner is already selected by InitializeComponent, so clearing first
			// makes the next assignment a change that raises TabStripItemSelectionChanged and sets
			// the toolbar buttons for the condition tab.
			this.smartTabControl1.SelectedItem = null;
			this.smartTabControl1.SelectedItem = this.ConditionDesigner;
		}
        /// <summary>
        /// 装载表单树
        /// </summary>
        private void LoadBiaoDanTree()
		{
			// The @SAVECONDITION case builds its file path from this value.
			Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath = System.Windows.Forms.Application.StartupPath;
			// Runs on every load, before the tree loader is created.
			Cyroto.Services.Agent.LoginProcess("GCZL","developer", "<PASSWORD>", false, string.Empty);
            Cyroto.Client.BizUIS.BizUIS biz_uis = new Cyroto.Client.BizUIS.BizUIS();
            // Subscribed before LoadTrees so the nodes added during loading are tinted.
            biz_uis.TreeNodesAddedRemoved += new BizUIS.TreeNodesAddedRemovedHandler(Biz_UIS_TreeNodesAddedRemoved);
            biz_uis.LoadTrees(treeView_Tables, "NORMINPUTRUN", "表单目录");
            // TopNode is null when nothing was loaded, so only a filled tree is expanded.
            if (treeView_Tables.TopNode != null) treeView_Tables.TopNode.Expand();
        }

        private void Biz_UIS_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
            // Only additions and other non-removal events are handled; each node's Tag holds a
            // Selection whose flag marks whether the node is a form.
            if (NodesArgs.NodesAddedRemovedType != BizUIS.TreeNodesAddedRemovedType.NodeRemoved)
            {
                if (NodesArgs != null && NodesArgs.Nodes.Count > 0)
                {
                    foreach (System.Windows.Forms.TreeNode Node in NodesArgs.Nodes.Values)
                    {
                        Cyroto.Client.Selection sel = Node.Tag as Cyroto.Client.Selection;
                        // Only @INPUT nodes (in any letter case) are tinted: pink when
                        // ConditonExist reports a condition, white otherwise, so a node that loses
                        // its condition is reset.
                        if (sel.TypeFlag.ToUpper() == "@INPUT")
                            if (this.ConditonExist(Node))
                                Node.BackColor = System.Drawing.Color.LightPink;
                            else
                                Node.BackColor = System.Drawing.Color.White;
                    }
                }
            }
        }
        private void treeView_Tables_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
        }
        /// <summary>
        /// 由重复执行的设置生成每天、每周或每月的启动方式，并推算其第一次执行时间
        /// </summary>
        private FrequencyType GetFrequencyType(TipRule rule)
        {
            EveryDay frequency;
            switch (ExecuteType.SelectedIndex)
            {
                case 1:
                    EveryWeek everyWeek = new EveryWeek(rule);
                    System.Windows.Forms.CheckBox[] days = { Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday };
                    for (int i = 0; i < days.Length; i++)
                        if (days[i].Checked) everyWeek.WeekOfDay |= (byte)(1 << i);
                    everyWeek.TipsInterval = TimeSpan.FromDays(7 * (int)WeekInterval.Value);
                    frequency = everyWeek;
                    break;
                case 2:
                    EveryMonth everyMonth = new EveryMonth(rule);
                    if (MonthExeInterval0.Checked)
                    {
                        everyMonth.Day = (byte)OneDay.Value;
                        everyMonth.TipsInterval = TimeSpan.FromDays((int)MonthInterval0.Value);
                    }
                    else
                    {
                        // OneWeekDay自星期一起，WeekOfDay取DayOfWeek的值
                        everyMonth.Week = (byte)OneWeek.SelectedIndex;
                        everyMonth.WeekOfDay = (byte)((OneWeekDay.SelectedIndex + 1) % 7);
                        everyMonth.TipsInterval = TimeSpan.FromDays((int)MonthInterval1.Value);
                    }
                    frequency = everyMonth;
                    break;
                default:
                    frequency = new EveryDay(rule);
                    frequency.TipsInterval = TimeSpan.FromDays((int)DayInterval.Value);
                    break;
            }
            frequency.LaunchDate = StartDate.Value.Date;
            frequency.HaveFinishDate = HaveFinishDate.Checked;
            frequency.FinishDate = FinishDate.Value.Date;
            frequency.EveryDayStyle = DayOnlyOnce.Checked ? TipStyle.OnlyOnce : TipStyle.Repeat;
            frequency.DayLaunchTime = DayOnlyOnce.Checked ? dateTime_DayOnlyOnce.Value : StartTime.Value;
            frequency.DayFinishTime = FinishTime.Value;
            // 执行间隔的单位：小时、分钟、秒
            if (ExecuteInterval.Checked)
                frequency.DayInterval = TimeSpan.FromSeconds((int)DayNumber.Value * new int[] { 3600, 60, 1 }[TimeUnit.SelectedIndex]);
            frequency.UpdateExecuteTime();
            return frequency;
        }

        /// <summary>
        /// 引擎的到时提醒：在界面线程逐个显示事件的内容和规则
        /// </summary>
        internal void ShowTips(TipEvent[] tipEvents)
        {
            if (!this.IsHandleCreated) return;
            this.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate
            {
                foreach (TipEvent tipEvent in tipEvents)
                    MessageBox.Show(tipEvent.Conditions[0].Content + "\r\n" + tipEvent.TipRule.GetExplainInfo(), "事件提醒", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }));
        }

        private bool ConditonExist(System.Windows.Forms.TreeNode Node)
        {
            return false;
        }

        #region XML设计
        public void SaveAsXml(string filename)
        {
            SaveAsXml(filename, System.Text.Encoding.Unicode);
        }
        public void SaveAsXml(string filename, System.Text.Encoding encoding)
        {
            // FileMode.Create makes a new file or truncates an existing one, and the finally block
            // closes it even when writing throws.
            System.IO.FileStream file = new System.IO.FileStream(filename, System.IO.FileMode.Create);
            try
            {
                SaveAsXml(file, encoding);
            }
            finally
            {
                file.Close();
            }
        }
        public void SaveAsXml(System.IO.Stream stream, System.Text.Encoding encoding)
        {
        }
        public void LoadFromXml(string filename)
        {
            // FileMode.Open throws if the file is missing; the stream is closed in finally
            // whatever the read does.
            System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Open);
            try
            {
                LoadFromXml(stream);
            }
            finally
            {
                stream.Close();
            }
        }
        public void LoadFromXml(System.IO.Stream stream)
        {
        }
        /// <summary>
        /// Reads one node and then skips any end-element nodes, so the reader stops on the next
        /// start element, text or whitespace node, or at end of input.
        /// </summary>
        private void MoveToNextElement(System.Xml.XmlTextReader xmlIn)
        {
            xmlIn.Read();
            while (xmlIn.NodeType == System.Xml.XmlNodeType.EndElement)
                xmlIn.Read();
        }
        #endregion
        #endregion

        private void Control_MouseEnter(object sender, System.EventArgs e)
		{
			// The tooltip is cleared and restyled as an info balloon on every mouse entry before
			// its text is chosen.
			toolTip1.RemoveAll();
			toolTip1.IsBalloon = true;
			toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			toolTip1.ToolTipTitle = "提示";
			toolTip1.UseAnimation = true;
			toolTip1.UseFading = true;
			// The sender is matched to a control by comparing hash codes; a sender matching none
			// of the three controls gets no tooltip text.
			if (sender.GetHashCode() == textBox_Content.GetHashCode())
			{
				toolTip1.SetToolTip(textBox_Content, "表单的条件");
			}
			else if (sender.GetHashCode() == textBox_XML.GetHashCode())
			{
				toolTip1.SetToolTip(textBox_XML, "表单条件的XML");
			}
			else if (sender.GetHashCode() == treeView_Tables.GetHashCode())
			{
				toolTip1.SetToolTip(treeView_Tables, "表单目录");
			}
		}

		private void EventsMonitor_Resize(object sender, System.EventArgs e)
		{
		}

		private void RuleType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 enables only the single-run date and time, and index 1 enables the repeating
			// controls; with no selection (-1) both groups are disabled.
			label20.Enabled = RuleType.SelectedIndex == 0;
			label21.Enabled = RuleType.SelectedIndex == 0;
			label22.Enabled = RuleType.SelectedIndex == 0;
			OnceDate.Enabled = RuleType.SelectedIndex == 0;
			OnceTime.Enabled = RuleType.SelectedIndex == 0;

			label3.Enabled = RuleType.SelectedIndex == 1;
			label6.Enabled = RuleType.SelectedIndex == 1;
			ExecuteType.Enabled = RuleType.SelectedIndex == 1;
			InfoPerDay.Enabled = RuleType.SelectedIndex == 1;
			InfoPerMonth.Enabled = RuleType.SelectedIndex == 1;
			InfoPerWeek.Enabled = RuleType.SelectedIndex == 1;
			label9.Enabled = RuleType.SelectedIndex == 1;
			DayOnlyOnce.Enabled = RuleType.SelectedIndex == 1;
			dateTime_DayOnlyOnce.Enabled = RuleType.SelectedIndex == 1;
			ExecuteInterval.Enabled = RuleType.SelectedIndex == 1;
			DayNumber.Enabled = RuleType.SelectedIndex == 1;
			TimeUnit.Enabled = RuleType.SelectedIndex == 1;
			label10.Enabled = RuleType.SelectedIndex == 1;
			label11.Enabled = RuleType.SelectedIndex == 1;
			StartTime.Enabled = RuleType.SelectedIndex == 1;
			FinishTime.Enabled = RuleType.SelectedIndex == 1;
			label4.Enabled = RuleType.SelectedIndex == 1;
			label8.Enabled = RuleType.SelectedIndex == 1;
			StartDate.Enabled = RuleType.SelectedIndex == 1;
			FinishDate.Enabled = RuleType.SelectedIndex == 1;
			HaveFinishDate.Enabled = RuleType.SelectedIndex == 1;
			NoFinishDate.Enabled = RuleType.SelectedIndex == 1;
			// These later lines override the blanket assignments above for controls that also
			// depend on a radio button. They must come after them, or DayNumber, for example,
			// would stay enabled while DayOnlyOnce is checked.
			OneDay.Enabled = MonthExeInterval0.Checked && RuleType.SelectedIndex == 1;
			MonthInterval0.Enabled = MonthExeInterval0.Checked && RuleType.SelectedIndex == 1;
			OneWeek.Enabled = MonthExeInterval1.Checked && RuleType.SelectedIndex == 1;
			OneWeekDay.Enabled = MonthExeInterval1.Checked && RuleType.SelectedIndex == 1;
			MonthInterval1.Enabled = MonthExeInterval1.Checked && RuleType.SelectedIndex == 1;
			dateTime_DayOnlyOnce.Enabled = DayOnlyOnce.Checked && RuleType.SelectedIndex == 1;
			DayNumber.Enabled = ExecuteInterval.Checked && RuleType.SelectedIndex == 1;
			TimeUnit.Enabled = ExecuteInterval.Checked && RuleType.SelectedIndex == 1;
			StartTime.Enabled = ExecuteInterval.Checked && RuleType.SelectedIndex == 1;
			FinishTime.Enabled = ExecuteInterval.Checked && RuleType.SelectedIndex == 1;
			FinishDate.Enabled = HaveFinishDate.Checked && RuleType.SelectedIndex == 1;
		}

		private void ExecuteType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Exactly one panel is visible for indices 0 to 2; with -1 all three are hidden and
			// the switch leaves label9 where it is.
			InfoPerDay.Visible = ExecuteType.SelectedIndex == 0;
			InfoPerWeek.Visible = ExecuteType.SelectedIndex == 1;
			InfoPerMonth.Visible = ExecuteType.SelectedIndex == 2;
			switch(ExecuteType.SelectedIndex)
			{
				case 0:
					label9.Top = InfoPerDay.Top + InfoPerDay.Height + 2;
					break;
				case 1:
					label9.Top = InfoPerWeek.Top + InfoPerWeek.Height + 2;
					break;
				case 2:
					label9.Top = InfoPerMonth.Top + InfoPerMonth.Height + 2;
					break;
			}
			// Everything below is stacked from label9 downward with 2 or 4 pixel gaps. For the
			// daily panel (Top 143, Height 30), label9 goes to 175. With label heights of 13,
			// panel1 then goes to 192, label4 to 272, panel2 to 287, label5 to 336 and panel3 to
			// 351.
			groupBox5.Top = label9.Top;
			panel1.Top = label9.Top + label9.Height + 4;
			label4.Top = panel1.Top + panel1.Height + 2;
			groupBox3.Top = label4.Top;
			panel2.Top = label4.Top + label4.Height + 2;
			label5.Top = panel2.Top + panel2.Height + 2;
			groupBox4.Top = label5.Top;
			panel3.Top = label5.Top + label5.Height + 2;
		}

		private void MonthExeInterval0_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radios raise this handler when one is checked and the other cleared, so both
			// groups are recomputed each time. RuleType index 1 is still required, so the month
			// fields stay disabled for a single-run rule.
			OneDay.Enabled = MonthExeInterval0.Checked && RuleType.SelectedIndex == 1;
			MonthInterval0.Enabled = MonthExeInterval0.Checked && RuleType.SelectedIndex == 1;
			OneWeek.Enabled = MonthExeInterval1.Checked && RuleType.SelectedIndex == 1;
			OneWeekDay.Enabled = MonthExeInterval1.Checked && RuleType.SelectedIndex == 1;
			MonthInterval1.Enabled = MonthExeInterval1.Checked && RuleType.SelectedIndex == 1;
		}

		private void DayOnlyOnce_CheckedChanged(object sender, System.EventArgs e)
		{
			// The same pattern applies to the time of day: the single time versus the interval
			// count, unit and time window.
			dateTime_DayOnlyOnce.Enabled = DayOnlyOnce.Checked && RuleType.SelectedIndex == 1;
			DayNumber.Enabled = ExecuteInterval.Checked && RuleType.SelectedIndex == 1;
			TimeUnit.Enabled = ExecuteInterval.Checked && RuleType.SelectedIndex == 1;
			StartTime.Enabled = ExecuteInterval.Checked && RuleType.SelectedIndex == 1;
			FinishTime.Enabled = ExecuteInterval.Checked && RuleType.SelectedIndex == 1;
		}

		private void HaveFinishDate_CheckedChanged(object sender, System.EventArgs e)
		{
			// Wired to both finish-date radios; FinishDate follows HaveFinishDate and stays
			// disabled for a single-run rule.
			FinishDate.Enabled = HaveFinishDate.Checked && RuleType.SelectedIndex == 1;
		}

		private void smartTabControl1_TabStripItemSelectionChanged(Cyroto.Client.Controls.Tab.TabStripItemChangedEventArgs e)
		{
			// Buttons are matched to the selected tab by its Title text, so renaming a tab title
			// in InitializeComponent would stop these comparisons from matching.
			this.SetToolItemEnable("@NewCondition", true, e.Item.Title == "条件设计器");
			this.SetToolItemEnable("@EditCondition", true, e.Item.Title == "条件设计器");
			this.SetToolItemEnable("@SaveCondition", true, e.Item.Title == "条件设计器");
			this.SetToolItemEnable("@NewRule", true, e.Item.Title == "启动规则");
			this.SetToolItemEnable("@EditRule", true, e.Item.Title == "启动规则");
			this.SetToolItemEnable("@SaveRule", true, e.Item.Title == "启动规则");
		}
	}
}

namespace Cyroto.Norm.UniversalNorm
{
    partial class NewEventForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            SheetSet sheetSet1 = new SheetSet();
            SheetSet sheetSet2 = new SheetSet();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewEventForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TabControl_LeftList = new Cyroto.UI.Controls.YaTabControl();
            this.TabPage_CommPage = new Cyroto.UI.Controls.YaTabPage();
            this.treeView_Commands = new System.Windows.Forms.TreeView();
            this.TabPage_ResourcePage = new Cyroto.UI.Controls.YaTabPage();
            this.treeView_Resources = new System.Windows.Forms.TreeView();
            this.xlTabDrawer_TiXing = new Cyroto.UI.Controls.XlTabDrawer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.TabControl_CommProperties = new Cyroto.UI.Controls.YaTabControl();
            this.TabPage_CommPreCondition = new Cyroto.UI.Controls.YaTabPage();
            this.panel_PreConContainer = new CyrotoPanel();
            this.TabPage_CommProperty = new Cyroto.UI.Controls.YaTabPage();
            this.label_CommTypeTip = new System.Windows.Forms.Label();
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.textBox_ToolTip = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.comboBox_Type = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.TabPage_CommEndEvent = new Cyroto.UI.Controls.YaTabPage();
            this.panel_EndEventContainer = new CyrotoPanel();
            this.TabPage_CommEventProperty = new Cyroto.UI.Controls.YaTabPage();
            this.label_ActionTypeTip = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDown_ExcuteTimes = new System.Windows.Forms.NumericUpDown();
            this.textBox_ActionName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_ActionType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TabPage_CommEventParameters = new Cyroto.UI.Controls.YaTabPage();
            this.panel_MessageContainer = new System.Windows.Forms.Panel();
            this.textBox_Content = new System.Windows.Forms.TextBox();
            this.label_Content = new System.Windows.Forms.Label();
            this.panel_FlowCantainer = new System.Windows.Forms.Panel();
            this.buttonEdit_Ref = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.FlowControl = new Cyroto.Client.TableRelation.TableFlow();
            this.radioButton_Relation = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.radioButton_Action = new System.Windows.Forms.RadioButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.toolStrip_Tools = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_AddCommand = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_AddPara = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Del = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_AddPreCondition = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_AddEndEvent = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.groupBox1.SuspendLayout();
            this.TabControl_LeftList.SuspendLayout();
            this.TabPage_CommPage.SuspendLayout();
            this.TabPage_ResourcePage.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.TabControl_CommProperties.SuspendLayout();
            this.TabPage_CommPreCondition.SuspendLayout();
            this.TabPage_CommProperty.SuspendLayout();
            this.TabPage_CommEndEvent.SuspendLayout();
            this.TabPage_CommEventProperty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ExcuteTimes)).BeginInit();
            this.TabPage_CommEventParameters.SuspendLayout();
            this.panel_MessageContainer.SuspendLayout();
            this.panel_FlowCantainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Ref.Properties)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.toolStrip_Tools.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TabControl_LeftList);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 414);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "命令";
            // 
            // TabControl_LeftList
            // 
            this.TabControl_LeftList.ActiveColor = System.Drawing.SystemColors.Control;
            this.TabControl_LeftList.BackColor = System.Drawing.SystemColors.Control;
            this.TabControl_LeftList.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.TabControl_LeftList.Controls.Add(this.TabPage_CommPage);
            this.TabControl_LeftList.Controls.Add(this.TabPage_ResourcePage);
            this.TabControl_LeftList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl_LeftList.ImageIndex = -1;
            this.TabControl_LeftList.ImageList = null;
            this.TabControl_LeftList.InactiveColor = System.Drawing.SystemColors.Window;
            this.TabControl_LeftList.Location = new System.Drawing.Point(3, 17);
            this.TabControl_LeftList.Name = "TabControl_LeftList";
            this.TabControl_LeftList.ScrollButtonStyle = Cyroto.UI.Controls.YaScrollButtonStyle.Always;
            this.TabControl_LeftList.SelectedIndex = 0;
            this.TabControl_LeftList.SelectedTab = this.TabPage_CommPage;
            this.TabControl_LeftList.Size = new System.Drawing.Size(194, 394);
            this.TabControl_LeftList.TabDock = System.Windows.Forms.DockStyle.Left;
            this.TabControl_LeftList.TabDrawer = this.xlTabDrawer_TiXing;
            this.TabControl_LeftList.TabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TabControl_LeftList.TabIndex = 0;
            this.TabControl_LeftList.TabStyle = Cyroto.UI.Controls.TabStyle.Normal;
            // 
            // TabPage_CommPage
            // 
            this.TabPage_CommPage.Controls.Add(this.treeView_Commands);
            this.TabPage_CommPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPage_CommPage.ImageIndex = -1;
            this.TabPage_CommPage.Location = new System.Drawing.Point(29, 4);
            this.TabPage_CommPage.Name = "TabPage_CommPage";
            this.TabPage_CommPage.Size = new System.Drawing.Size(161, 386);
            this.TabPage_CommPage.TabIndex = 0;
            this.TabPage_CommPage.Text = "命令列表";
            // 
            // treeView_Commands
            // 
            this.treeView_Commands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Commands.HideSelection = false;
            this.treeView_Commands.LabelEdit = true;
            this.treeView_Commands.Location = new System.Drawing.Point(0, 0);
            this.treeView_Commands.Name = "treeView_Commands";
            this.treeView_Commands.Size = new System.Drawing.Size(161, 386);
            this.treeView_Commands.TabIndex = 0;
            this.treeView_Commands.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_Commands_AfterSelect);
            this.treeView_Commands.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_Commands_BeforeSelect);
            // 
            // TabPage_ResourcePage
            // 
            this.TabPage_ResourcePage.Controls.Add(this.treeView_Resources);
            this.TabPage_ResourcePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPage_ResourcePage.ImageIndex = -1;
            this.TabPage_ResourcePage.Location = new System.Drawing.Point(29, 4);
            this.TabPage_ResourcePage.Name = "TabPage_ResourcePage";
            this.TabPage_ResourcePage.Size = new System.Drawing.Size(161, 328);
            this.TabPage_ResourcePage.TabIndex = 1;
            this.TabPage_ResourcePage.Text = "可用资源";
            // 
            // treeView_Resources
            // 
            this.treeView_Resources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Resources.HideSelection = false;
            this.treeView_Resources.Location = new System.Drawing.Point(0, 0);
            this.treeView_Resources.Name = "treeView_Resources";
            this.treeView_Resources.Size = new System.Drawing.Size(161, 328);
            this.treeView_Resources.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(12, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(841, 414);
            this.panel1.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.TabControl_CommProperties);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(204, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(637, 414);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "参数";
            // 
            // TabControl_CommProperties
            // 
            this.TabControl_CommProperties.ActiveColor = System.Drawing.SystemColors.Control;
            this.TabControl_CommProperties.BackColor = System.Drawing.SystemColors.Control;
            this.TabControl_CommProperties.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.TabControl_CommProperties.Controls.Add(this.TabPage_CommPreCondition);
            this.TabControl_CommProperties.Controls.Add(this.TabPage_CommProperty);
            this.TabControl_CommProperties.Controls.Add(this.TabPage_CommEndEvent);
            this.TabControl_CommProperties.Controls.Add(this.TabPage_CommEventProperty);
            this.TabControl_CommProperties.Controls.Add(this.TabPage_CommEventParameters);
            this.TabControl_CommProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl_CommProperties.ImageIndex = -1;
            this.TabControl_CommProperties.ImageList = null;
            this.TabControl_CommProperties.InactiveColor = System.Drawing.SystemColors.Window;
            this.TabControl_CommProperties.Location = new System.Drawing.Point(3, 17);
            this.TabControl_CommProperties.Name = "TabControl_CommProperties";
            this.TabControl_CommProperties.ScrollButtonStyle = Cyroto.UI.Controls.YaScrollButtonStyle.Always;
            this.TabControl_CommProperties.SelectedIndex = 3;
            this.TabControl_CommProperties.SelectedTab = this.TabPage_CommEventProperty;
            this.TabControl_CommProperties.Size = new System.Drawing.Size(631, 394);
            this.TabControl_CommProperties.TabDock = System.Windows.Forms.DockStyle.Top;
            this.TabControl_CommProperties.TabDrawer = this.xlTabDrawer_TiXing;
            this.TabControl_CommProperties.TabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TabControl_CommProperties.TabIndex = 1;
            this.TabControl_CommProperties.TabStyle = Cyroto.UI.Controls.TabStyle.Normal;
            this.TabControl_CommProperties.TabChanging += new Cyroto.UI.Controls.TabChangingEventHandler(this.TabControl_CommProperties_TabChanging);
            // 
            // TabPage_CommPreCondition
            // 
            this.TabPage_CommPreCondition.Controls.Add(this.panel_PreConContainer);
            this.TabPage_CommPreCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPage_CommPreCondition.ImageIndex = -1;
            this.TabPage_CommPreCondition.Location = new System.Drawing.Point(4, 29);
            this.TabPage_CommPreCondition.Name = "TabPage_CommPreCondition";
            this.TabPage_CommPreCondition.Size = new System.Drawing.Size(623, 361);
            this.TabPage_CommPreCondition.TabIndex = 0;
            this.TabPage_CommPreCondition.Text = "先决条件";
            // 
            // panel_PreConContainer
            // 
            this.panel_PreConContainer.BackColor = System.Drawing.SystemColors.Control;
            this.panel_PreConContainer.CrossFormulars = "";
            this.panel_PreConContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_PreConContainer.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_PreConContainer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel_PreConContainer.FrontIndex = -1;
            this.panel_PreConContainer.Location = new System.Drawing.Point(0, 0);
            this.panel_PreConContainer.MarkSet = null;
            this.panel_PreConContainer.Name = "panel_PreConContainer";
            this.panel_PreConContainer.Size = new System.Drawing.Size(623, 361);
            this.panel_PreConContainer.TabIndex = 0;
            this.panel_PreConContainer.TableName = "";
            this.panel_PreConContainer.位置 = new System.Drawing.Point(0, 0);
            this.panel_PreConContainer.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet1.Sheets = new SheetSetTager[0];
            this.panel_PreConContainer.关联表单 = sheetSet1;
            this.panel_PreConContainer.大小 = new System.Drawing.Size(623, 361);
            this.panel_PreConContainer.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_PreConContainer.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.panel_PreConContainer.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.panel_PreConContainer.描述 = "";
            this.panel_PreConContainer.背景颜色 = System.Drawing.SystemColors.Control;
            this.panel_PreConContainer.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // TabPage_CommProperty
            // 
            this.TabPage_CommProperty.Controls.Add(this.label_CommTypeTip);
            this.TabPage_CommProperty.Controls.Add(this.textBox_Name);
            this.TabPage_CommProperty.Controls.Add(this.label26);
            this.TabPage_CommProperty.Controls.Add(this.textBox_ToolTip);
            this.TabPage_CommProperty.Controls.Add(this.label25);
            this.TabPage_CommProperty.Controls.Add(this.comboBox_Type);
            this.TabPage_CommProperty.Controls.Add(this.label7);
            this.TabPage_CommProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPage_CommProperty.ImageIndex = -1;
            this.TabPage_CommProperty.Location = new System.Drawing.Point(4, 29);
            this.TabPage_CommProperty.Name = "TabPage_CommProperty";
            this.TabPage_CommProperty.Size = new System.Drawing.Size(623, 361);
            this.TabPage_CommProperty.TabIndex = 1;
            this.TabPage_CommProperty.Text = "命令属性";
            // 
            // label_CommTypeTip
            // 
            this.label_CommTypeTip.Location = new System.Drawing.Point(98, 177);
            this.label_CommTypeTip.Name = "label_CommTypeTip";
            this.label_CommTypeTip.Size = new System.Drawing.Size(509, 168);
            this.label_CommTypeTip.TabIndex = 30;
            // 
            // textBox_Name
            // 
            this.textBox_Name.Location = new System.Drawing.Point(101, 12);
            this.textBox_Name.Name = "textBox_Name";
            this.textBox_Name.Size = new System.Drawing.Size(506, 21);
            this.textBox_Name.TabIndex = 29;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 15);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(71, 12);
            this.label26.TabIndex = 28;
            this.label26.Text = "命令名称(&N:";
            // 
            // textBox_ToolTip
            // 
            this.textBox_ToolTip.Location = new System.Drawing.Point(101, 66);
            this.textBox_ToolTip.Multiline = true;
            this.textBox_ToolTip.Name = "textBox_ToolTip";
            this.textBox_ToolTip.Size = new System.Drawing.Size(506, 97);
            this.textBox_ToolTip.TabIndex = 27;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 66);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(77, 12);
            this.label25.TabIndex = 26;
            this.label25.Text = "命令描述(&D):";
            // 
            // comboBox_Type
            // 
            this.comboBox_Type.FormattingEnabled = true;
            this.comboBox_Type.Location = new System.Drawing.Point(101, 39);
            this.comboBox_Type.Name = "comboBox_Type";
            this.comboBox_Type.Size = new System.Drawing.Size(506, 20);
            this.comboBox_Type.TabIndex = 25;
            this.comboBox_Type.SelectedIndexChanged += new System.EventHandler(this.comboBox_Type_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 42);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 24;
            this.label7.Text = "命令类型(&T):";
            // 
            // TabPage_CommEndEvent
            // 
            this.TabPage_CommEndEvent.Controls.Add(this.panel_EndEventContainer);
            this.TabPage_CommEndEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPage_CommEndEvent.ImageIndex = -1;
            this.TabPage_CommEndEvent.Location = new System.Drawing.Point(4, 29);
            this.TabPage_CommEndEvent.Name = "TabPage_CommEndEvent";
            this.TabPage_CommEndEvent.Size = new System.Drawing.Size(623, 361);
            this.TabPage_CommEndEvent.TabIndex = 2;
            this.TabPage_CommEndEvent.Text = "结束后事件";
            // 
            // panel_EndEventContainer
            // 
            this.panel_EndEventContainer.BackColor = System.Drawing.SystemColors.Control;
            this.panel_EndEventContainer.CrossFormulars = "";
            this.panel_EndEventContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_EndEventContainer.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_EndEventContainer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel_EndEventContainer.FrontIndex = -1;
            this.panel_EndEventContainer.Location = new System.Drawing.Point(0, 0);
            this.panel_EndEventContainer.MarkSet = null;
            this.panel_EndEventContainer.Name = "panel_EndEventContainer";
            this.panel_EndEventContainer.Size = new System.Drawing.Size(623, 361);
            this.panel_EndEventContainer.TabIndex = 1;
            this.panel_EndEventContainer.TableName = "";
            this.panel_EndEventContainer.位置 = new System.Drawing.Point(0, 0);
            this.panel_EndEventContainer.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet2.Sheets = new SheetSetTager[0];
            this.panel_EndEventContainer.关联表单 = sheetSet2;
            this.panel_EndEventContainer.大小 = new System.Drawing.Size(623, 361);
            this.panel_EndEventContainer.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_EndEventContainer.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.panel_EndEventContainer.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.panel_EndEventContainer.描述 = "";
            this.panel_EndEventContainer.背景颜色 = System.Drawing.SystemColors.Control;
            this.panel_EndEventContainer.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // TabPage_CommEventProperty
            // 
            this.TabPage_CommEventProperty.Controls.Add(this.label_ActionTypeTip);
            this.TabPage_CommEventProperty.Controls.Add(this.label2);
            this.TabPage_CommEventProperty.Controls.Add(this.numericUpDown_ExcuteTimes);
            this.TabPage_CommEventProperty.Controls.Add(this.textBox_ActionName);
            this.TabPage_CommEventProperty.Controls.Add(this.label1);
            this.TabPage_CommEventProperty.Controls.Add(this.comboBox_ActionType);
            this.TabPage_CommEventProperty.Controls.Add(this.label3);
            this.TabPage_CommEventProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPage_CommEventProperty.ImageIndex = -1;
            this.TabPage_CommEventProperty.Location = new System.Drawing.Point(4, 29);
            this.TabPage_CommEventProperty.Name = "TabPage_CommEventProperty";
            this.TabPage_CommEventProperty.Size = new System.Drawing.Size(623, 361);
            this.TabPage_CommEventProperty.TabIndex = 3;
            this.TabPage_CommEventProperty.Text = "事件属性";
            // 
            // label_ActionTypeTip
            // 
            this.label_ActionTypeTip.Location = new System.Drawing.Point(102, 99);
            this.label_ActionTypeTip.Name = "label_ActionTypeTip";
            this.label_ActionTypeTip.Size = new System.Drawing.Size(505, 243);
            this.label_ActionTypeTip.TabIndex = 41;
            this.label_ActionTypeTip.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 36;
            this.label2.Text = "执行次数(&N):";
            // 
            // numericUpDown_ExcuteTimes
            // 
            this.numericUpDown_ExcuteTimes.Enabled = false;
            this.numericUpDown_ExcuteTimes.Location = new System.Drawing.Point(102, 65);
            this.numericUpDown_ExcuteTimes.Name = "numericUpDown_ExcuteTimes";
            this.numericUpDown_ExcuteTimes.Size = new System.Drawing.Size(505, 21);
            this.numericUpDown_ExcuteTimes.TabIndex = 35;
            this.numericUpDown_ExcuteTimes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // textBox_ActionName
            // 
            this.textBox_ActionName.Location = new System.Drawing.Point(102, 38);
            this.textBox_ActionName.Name = "textBox_ActionName";
            this.textBox_ActionName.Size = new System.Drawing.Size(505, 21);
            this.textBox_ActionName.TabIndex = 34;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 33;
            this.label1.Text = "动作描述(&D):";
            // 
            // comboBox_ActionType
            // 
            this.comboBox_ActionType.FormattingEnabled = true;
            this.comboBox_ActionType.Location = new System.Drawing.Point(102, 12);
            this.comboBox_ActionType.Name = "comboBox_ActionType";
            this.comboBox_ActionType.Size = new System.Drawing.Size(505, 20);
            this.comboBox_ActionType.TabIndex = 32;
            this.comboBox_ActionType.SelectedIndexChanged += new System.EventHandler(this.comboBox_ActionType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 31;
            this.label3.Text = "动作类型(&T):";
            // 
            // TabPage_CommEventParameters
            // 
            this.TabPage_CommEventParameters.Controls.Add(this.panel_MessageContainer);
            this.TabPage_CommEventParameters.Controls.Add(this.panel_FlowCantainer);
            this.TabPage_CommEventParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPage_CommEventParameters.ImageIndex = -1;
            this.TabPage_CommEventParameters.Location = new System.Drawing.Point(4, 29);
            this.TabPage_CommEventParameters.Name = "TabPage_CommEventParameters";
            this.TabPage_CommEventParameters.Size = new System.Drawing.Size(623, 361);
            this.TabPage_CommEventParameters.TabIndex = 4;
            this.TabPage_CommEventParameters.Text = "事件参数";
            // 
            // panel_MessageContainer
            // 
            this.panel_MessageContainer.Controls.Add(this.textBox_Content);
            this.panel_MessageContainer.Controls.Add(this.label_Content);
            this.panel_MessageContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_MessageContainer.Location = new System.Drawing.Point(0, 0);
            this.panel_MessageContainer.Name = "panel_MessageContainer";
            this.panel_MessageContainer.Size = new System.Drawing.Size(623, 361);
            this.panel_MessageContainer.TabIndex = 25;
            this.panel_MessageContainer.Visible = false;
            // 
            // textBox_Content
            // 
            this.textBox_Content.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Content.Location = new System.Drawing.Point(98, 11);
            this.textBox_Content.Multiline = true;
            this.textBox_Content.Name = "textBox_Content";
            this.textBox_Content.Size = new System.Drawing.Size(516, 331);
            this.textBox_Content.TabIndex = 42;
            // 
            // label_Content
            // 
            this.label_Content.AutoSize = true;
            this.label_Content.Location = new System.Drawing.Point(3, 14);
            this.label_Content.Name = "label_Content";
            this.label_Content.Size = new System.Drawing.Size(77, 12);
            this.label_Content.TabIndex = 41;
            this.label_Content.Text = "动作内容(&C):";
            // 
            // panel_FlowCantainer
            // 
            this.panel_FlowCantainer.Controls.Add(this.buttonEdit_Ref);
            this.panel_FlowCantainer.Controls.Add(this.groupBox3);
            this.panel_FlowCantainer.Controls.Add(this.radioButton_Relation);
            this.panel_FlowCantainer.Controls.Add(this.label4);
            this.panel_FlowCantainer.Controls.Add(this.radioButton_Action);
            this.panel_FlowCantainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_FlowCantainer.Location = new System.Drawing.Point(0, 0);
            this.panel_FlowCantainer.Name = "panel_FlowCantainer";
            this.panel_FlowCantainer.Size = new System.Drawing.Size(623, 361);
            this.panel_FlowCantainer.TabIndex = 24;
            // 
            // buttonEdit_Ref
            // 
            this.buttonEdit_Ref.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit_Ref.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.buttonEdit_Ref.EditValue = valueObject1;
            this.buttonEdit_Ref.Location = new System.Drawing.Point(84, 3);
            this.buttonEdit_Ref.Name = "buttonEdit_Ref";
            this.buttonEdit_Ref.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.buttonEdit_Ref.Size = new System.Drawing.Size(367, 21);
            this.buttonEdit_Ref.TabIndex = 19;
            this.buttonEdit_Ref.ToolTip = "选择参照对象";
            this.buttonEdit_Ref.Value = "";
            this.buttonEdit_Ref.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_Ref_ButtonClick);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.FlowControl);
            this.groupBox3.Location = new System.Drawing.Point(3, 22);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(617, 336);
            this.groupBox3.TabIndex = 21;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "动作视图";
            // 
            // FlowControl
            // 
            this.FlowControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowControl.FieldHeight = 24;
            this.FlowControl.Location = new System.Drawing.Point(3, 17);
            this.FlowControl.Name = "FlowControl";
            this.FlowControl.Size = new System.Drawing.Size(611, 316);
            this.FlowControl.TabIndex = 1;
            // 
            // radioButton_Relation
            // 
            this.radioButton_Relation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButton_Relation.AutoSize = true;
            this.radioButton_Relation.Location = new System.Drawing.Point(557, 5);
            this.radioButton_Relation.Name = "radioButton_Relation";
            this.radioButton_Relation.Size = new System.Drawing.Size(71, 16);
            this.radioButton_Relation.TabIndex = 23;
            this.radioButton_Relation.Text = "设置关系";
            this.radioButton_Relation.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "目标表单(&T):";
            // 
            // radioButton_Action
            // 
            this.radioButton_Action.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButton_Action.AutoSize = true;
            this.radioButton_Action.Checked = true;
            this.radioButton_Action.Location = new System.Drawing.Point(468, 5);
            this.radioButton_Action.Name = "radioButton_Action";
            this.radioButton_Action.Size = new System.Drawing.Size(71, 16);
            this.radioButton_Action.TabIndex = 22;
            this.radioButton_Action.TabStop = true;
            this.radioButton_Action.Text = "设置操作";
            this.radioButton_Action.UseVisualStyleBackColor = true;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(200, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 414);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(697, 448);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 13;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(778, 448);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 12;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // toolStrip_Tools
            // 
            this.toolStrip_Tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_AddCommand,
            this.toolStripButton_AddPara,
            this.toolStripButton_Del,
            this.toolStripSplitButton1,
            this.toolStripButton_AddPreCondition,
            this.toolStripButton_AddEndEvent,
            this.toolStripSeparator1});
            this.toolStrip_Tools.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_Tools.Name = "toolStrip_Tools";
            this.toolStrip_Tools.Size = new System.Drawing.Size(865, 39);
            this.toolStrip_Tools.TabIndex = 14;
            this.toolStrip_Tools.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip_Tools_ItemClicked);
            // 
            // toolStripButton_AddCommand
            // 
            this.toolStripButton_AddCommand.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_AddCommand.Image")));
            this.toolStripButton_AddCommand.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_AddCommand.Name = "toolStripButton_AddCommand";
            this.toolStripButton_AddCommand.Size = new System.Drawing.Size(72, 36);
            this.toolStripButton_AddCommand.Tag = "@ADDCOMM";
            this.toolStripButton_AddCommand.Text = "增加命令";
            this.toolStripButton_AddCommand.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripButton_AddPara
            // 
            this.toolStripButton_AddPara.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_AddPara.Image")));
            this.toolStripButton_AddPara.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_AddPara.Name = "toolStripButton_AddPara";
            this.toolStripButton_AddPara.Size = new System.Drawing.Size(72, 36);
            this.toolStripButton_AddPara.Tag = "@ADDPARA";
            this.toolStripButton_AddPara.Text = "增加参数";
            this.toolStripButton_AddPara.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripButton_Del
            // 
            this.toolStripButton_Del.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Del.Image")));
            this.toolStripButton_Del.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_Del.Name = "toolStripButton_Del";
            this.toolStripButton_Del.Size = new System.Drawing.Size(42, 36);
            this.toolStripButton_Del.Tag = "@DELNODE";
            this.toolStripButton_Del.Text = "删除";
            this.toolStripButton_Del.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton_AddPreCondition
            // 
            this.toolStripButton_AddPreCondition.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_AddPreCondition.Image")));
            this.toolStripButton_AddPreCondition.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_AddPreCondition.Name = "toolStripButton_AddPreCondition";
            this.toolStripButton_AddPreCondition.Size = new System.Drawing.Size(87, 36);
            this.toolStripButton_AddPreCondition.Tag = "@ADDPRECONDITION";
            this.toolStripButton_AddPreCondition.Text = "执行前条件";
            this.toolStripButton_AddPreCondition.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripButton_AddEndEvent
            // 
            this.toolStripButton_AddEndEvent.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_AddEndEvent.Image")));
            this.toolStripButton_AddEndEvent.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_AddEndEvent.Name = "toolStripButton_AddEndEvent";
            this.toolStripButton_AddEndEvent.Size = new System.Drawing.Size(87, 36);
            this.toolStripButton_AddEndEvent.Tag = "@ADDENDEVENT";
            this.toolStripButton_AddEndEvent.Text = "完成后事件";
            this.toolStripButton_AddEndEvent.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // NewEventForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 483);
            this.Controls.Add(this.toolStrip_Tools);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.panel1);
            this.Name = "NewEventForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.NewEventForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.TabControl_LeftList.ResumeLayout(false);
            this.TabPage_CommPage.ResumeLayout(false);
            this.TabPage_ResourcePage.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.TabControl_CommProperties.ResumeLayout(false);
            this.TabPage_CommPreCondition.ResumeLayout(false);
            this.TabPage_CommProperty.ResumeLayout(false);
            this.TabPage_CommProperty.PerformLayout();
            this.TabPage_CommEndEvent.ResumeLayout(false);
            this.TabPage_CommEventProperty.ResumeLayout(false);
            this.TabPage_CommEventProperty.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ExcuteTimes)).EndInit();
            this.TabPage_CommEventParameters.ResumeLayout(false);
            this.panel_MessageContainer.ResumeLayout(false);
            this.panel_MessageContainer.PerformLayout();
            this.panel_FlowCantainer.ResumeLayout(false);
            this.panel_FlowCantainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Ref.Properties)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.toolStrip_Tools.ResumeLayout(false);
            this.toolStrip_Tools.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Splitter splitter1;
        private Cyroto.UI.Controls.YaTabControl TabControl_LeftList;
        private Cyroto.UI.Controls.YaTabPage TabPage_CommPage;
        private Cyroto.UI.Controls.YaTabPage TabPage_ResourcePage;
        public Cyroto.UI.Controls.XlTabDrawer xlTabDrawer_TiXing;
        private Cyroto.UI.Controls.YaTabControl TabControl_CommProperties;
        private Cyroto.UI.Controls.YaTabPage TabPage_CommPreCondition;
        private Cyroto.UI.Controls.YaTabPage TabPage_CommProperty;
        private Cyroto.UI.Controls.YaTabPage TabPage_CommEndEvent;
        private Cyroto.UI.Controls.YaTabPage TabPage_CommEventProperty;
        private Cyroto.UI.Controls.YaTabPage TabPage_CommEventParameters;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.TreeView treeView_Commands;
        private System.Windows.Forms.TreeView treeView_Resources;
        private System.Windows.Forms.ToolStrip toolStrip_Tools;
        private System.Windows.Forms.ToolStripButton toolStripButton_AddCommand;
        private System.Windows.Forms.ToolStripButton toolStripButton_AddPara;
        private System.Windows.Forms.ToolStripSeparator toolStripSplitButton1;
        private CyrotoPanel panel_PreConContainer;
        private System.Windows.Forms.Label label_CommTypeTip;
        private System.Windows.Forms.TextBox textBox_Name;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox textBox_ToolTip;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox comboBox_Type;
        private System.Windows.Forms.Label label7;
        private CyrotoPanel panel_EndEventContainer;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.NumericUpDown numericUpDown_ExcuteTimes;
        public System.Windows.Forms.TextBox textBox_ActionName;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox comboBox_ActionType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripButton toolStripButton_AddPreCondition;
        private System.Windows.Forms.ToolStripButton toolStripButton_AddEndEvent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton_Del;
        private System.Windows.Forms.Panel panel_FlowCantainer;
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit_Ref;
        private System.Windows.Forms.GroupBox groupBox3;
        public Cyroto.Client.TableRelation.TableFlow FlowControl;
        private System.Windows.Forms.RadioButton radioButton_Relation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButton_Action;
        private System.Windows.Forms.Panel panel_MessageContainer;
        public System.Windows.Forms.TextBox textBox_Content;
        private System.Windows.Forms.Label label_Content;
        private System.Windows.Forms.Label label_ActionTypeTip;
    }
}

/*
 * Shows a dialog that keeps a list of product setups in memory, lets the user edit the selected
 * one through bound editors, and saves both the setup list and the list view's column layout. On
 * load the setups are fetched through the service agent, the column layout is read from
 * SystemInfo.xml (or six default columns are used), and each setup becomes a list view row whose
 * Tag is the setup object itself, so every editor handler changes the shared list directly.
 * Selecting a row copies its values into the editors, and checking a row makes it the active setup
 * and writes its settings to an encrypted per-AppKey config file. Loading modules replaces the
 * process-wide ClientLoginInfo, which later service calls read. On closing, the highlighted row is
 * made active, its module keys are published, and the layout, the setup list and the active config
 * are all saved.
 */
namespace Cyroto.Client.StartAgent
{
    using Cyroto.Common.ContextCache;
    using Cyroto.Common.Encoder;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    public class SystemList : Form
    {
        private const int Height0 = 0x1b1;
        private const int Height1 = 0x279;
        private IContainer components = null;
        /// <summary>
        /// Master list of column captions. A caption's position here is the Index written to
        /// SystemInfo.xml and read back by LoadFromXml, so reordering or inserting entries changes
        /// what saved layouts mean. The first six entries form the default layout.
        /// </summary>
        private List<string> ColumnsText = new List<string>();
        private CheckedListBox checkedListBox1;
        /// <summary>
        /// Setups as loaded by LoadPruductsFromXml. Each list view row's Tag points at one of these
        /// same objects, so edits made through a row's Tag change this list, which
        /// SavePruductsAsXml writes out.
        /// </summary>
        private List<Cyroto.Common.ContextCache.PruductInfo> PruductsInfo = new List<Cyroto.Common.ContextCache.PruductInfo>();
        private bool pruductsLoadFailed = false;
        private ComboBox cBox_Adapter;
        private ComboBox cBox_DatabaseType;
        private CheckBox Check_IsAttachFile;
        private CheckBox Check_IsCsVersion;
        private CheckBox Check_IsLocalCache;
        private CheckBox Check_IsLocalDll;
        private CheckBox Check_IsLocalService;
        private CheckBox Check_IsWindowsTrust;
        private Button Btn_Add;
        private Button Btn_Close;
        private Button Btn_Delete;
        private Button button1;
        private Button button2;
        private ContextMenuStrip contextMenuStrip1;
        private DateTimePicker dateTime_CreateDate;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox_Bottom;
        private GroupBox groupBox_Middle;
        private Label label1;
        private Label label10;
        private Label label13;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label_LoadTip;
        private ListView listView1;
        /// <summary>
        /// Field initializers run before the constructor body, so these paths use
        /// ClientLoginInfo.LocalStartPath as it stood before SetDefaultServiceContext resets it to
        /// the startup folder.
        /// </summary>
        private string ConfigFileName = (ClientLoginInfos.ClientLoginInfo.LocalStartPath + @"\PruductsInfo.xml");
        private string LocalXmlFileName = (ClientLoginInfos.ClientLoginInfo.LocalStartPath + @"\SystemInfo.xml");
        private string ServiceFileName;
        /// <summary>
        /// Filled by SetDefaultServiceContext from the first configured app key. It names the
        /// per-key folders under cfg and is passed to the connection test.
        /// </summary>
        private string _AppKey = "";
        private Button BtnOK;
        private Button BtnTest;
        /// <summary>
        /// AdterTypes and DataBaseTypes turn the integer stored in ConnectionInfo (a combo box
        /// SelectedIndex) back into a type key, and TypesDesc turns that key into the caption shown
        /// in the list. All three are filled by LoadTypeDic.
        /// </summary>
        private Dictionary<int, string> AdterTypes;
        private Dictionary<int, string> DataBaseTypes;
        private Dictionary<string, string> TypesDesc;
        private TextBox T_HttpRoot;
        private TextBox tBox_Creator;
        private TextBox tBox_DataInstance;
        private TextBox tBox_DataPath;
        private TextBox tBox_DataSource;
        private TextBox tBox_Password;
        private TextBox tBox_PruductName;
        private TextBox tBox_UserName;

        public SystemList()
        {
            // LoadTypeDic binds the combo boxes, so it has to run after the controls exist and
            // before any code reads their selection.
            this.InitializeComponent();
            this.LoadTypeDic();
            // button1 uses a symbol font. Its caption flips between two glyphs in button1_Click to
            // show whether the database section is expanded.
            this.button1.Text = ((char) 200).ToString();
            // Adding and deleting are allowed only outside runtime mode and while the database
            // section is shown. The designer starts that section hidden, so both buttons start
            // disabled.
            this.Btn_Add.Enabled = !ClientLoginInfos.ClientLoginInfo.ISRuntime && this.groupBox_Bottom.Visible;
            this.Btn_Delete.Enabled = !ClientLoginInfos.ClientLoginInfo.ISRuntime && this.groupBox_Bottom.Visible;
            this.button1.Enabled = !ClientLoginInfos.ClientLoginInfo.ISRuntime;
            // These captions are also the keys passed to PruductInfo.GetValue and the Names given
            // to row sub-items, so they must match the strings tested in the editor handlers.
            this.ColumnsText.Add("产品名称");
            this.ColumnsText.Add("创建者");
            this.ColumnsText.Add("创建日期");
            this.ColumnsText.Add("适配器");
            this.ColumnsText.Add("数据库类型");
            this.ColumnsText.Add("数据实例");
            this.ColumnsText.Add("数据源");
            this.ColumnsText.Add("网络地址");
            this.ColumnsText.Add("数据路径");
            this.ColumnsText.Add("集成windows安全");
            this.ColumnsText.Add("附加文件");
            this.ColumnsText.Add("使用本地缓存");
            this.ColumnsText.Add("本地服务");
            // Publishes a local default context to the shared ClientLoginInfo before the form
            // loads any setups.
            this.SetDefaultServiceContext();
        }

        public string AppKey
        {
            get
            {
                return this._AppKey;
            }
            set
            {
                this._AppKey = value;
            }
        }

        /// <summary>
        /// Read straight from the check box, so it reflects the editor rather than any stored
        /// setup.
        /// </summary>
        public bool IsLocalService
        {
            get
            {
                return this.Check_IsLocalService.Checked;
            }
        }

        public string NetworkServiceAddress
        {
            get
            {
                return this.T_HttpRoot.Text;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. The database group sits at y 330, just below the
        /// 330-pixel-high client area, so it stays out of view until button1 enlarges the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.tBox_PruductName = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dateTime_CreateDate = new System.Windows.Forms.DateTimePicker();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tBox_Creator = new System.Windows.Forms.TextBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.groupBox_Bottom = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Check_IsLocalService = new System.Windows.Forms.CheckBox();
            this.T_HttpRoot = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cBox_DatabaseType = new System.Windows.Forms.ComboBox();
            this.cBox_Adapter = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.Check_IsLocalCache = new System.Windows.Forms.CheckBox();
            this.Check_IsLocalDll = new System.Windows.Forms.CheckBox();
            this.Check_IsCsVersion = new System.Windows.Forms.CheckBox();
            this.Check_IsAttachFile = new System.Windows.Forms.CheckBox();
            this.Check_IsWindowsTrust = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tBox_DataInstance = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tBox_Password = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tBox_UserName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tBox_DataPath = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tBox_DataSource = new System.Windows.Forms.TextBox();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnTest = new System.Windows.Forms.Button();
            this.Btn_Delete = new System.Windows.Forms.Button();
            this.Btn_Add = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Btn_Close = new System.Windows.Forms.Button();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label_LoadTip = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox_Middle = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox_Bottom.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox_Middle.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "产品名称";
            // 
            // tBox_PruductName
            // 
            this.tBox_PruductName.Location = new System.Drawing.Point(84, 27);
            this.tBox_PruductName.Name = "tBox_PruductName";
            this.tBox_PruductName.Size = new System.Drawing.Size(152, 21);
            this.tBox_PruductName.TabIndex = 1;
            this.tBox_PruductName.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dateTime_CreateDate);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.tBox_Creator);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tBox_PruductName);
            this.groupBox1.Location = new System.Drawing.Point(10, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(256, 143);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "产品信息";
            // 
            // dateTime_CreateDate
            // 
            this.dateTime_CreateDate.Location = new System.Drawing.Point(85, 111);
            this.dateTime_CreateDate.Name = "dateTime_CreateDate";
            this.dateTime_CreateDate.Size = new System.Drawing.Size(152, 21);
            this.dateTime_CreateDate.TabIndex = 3;
            this.dateTime_CreateDate.ValueChanged += new System.EventHandler(this.DateTime_ValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(22, 115);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 9;
            this.label10.Text = "创建日期";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(22, 73);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 7;
            this.label9.Text = "创 建 者";
            // 
            // tBox_Creator
            // 
            this.tBox_Creator.Location = new System.Drawing.Point(84, 69);
            this.tBox_Creator.Name = "tBox_Creator";
            this.tBox_Creator.Size = new System.Drawing.Size(152, 21);
            this.tBox_Creator.TabIndex = 2;
            this.tBox_Creator.Text = "示例公司";
            this.tBox_Creator.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(3, 17);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(509, 116);
            this.listView1.TabIndex = 5;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
            this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.Click += new System.EventHandler(this.listView1_Click);
            // 
            // groupBox_Bottom
            // 
            this.groupBox_Bottom.Controls.Add(this.groupBox2);
            this.groupBox_Bottom.Controls.Add(this.Check_IsLocalService);
            this.groupBox_Bottom.Controls.Add(this.T_HttpRoot);
            this.groupBox_Bottom.Controls.Add(this.label2);
            this.groupBox_Bottom.Controls.Add(this.cBox_DatabaseType);
            this.groupBox_Bottom.Controls.Add(this.cBox_Adapter);
            this.groupBox_Bottom.Controls.Add(this.groupBox3);
            this.groupBox_Bottom.Controls.Add(this.Check_IsLocalCache);
            this.groupBox_Bottom.Controls.Add(this.Check_IsLocalDll);
            this.groupBox_Bottom.Controls.Add(this.Check_IsCsVersion);
            this.groupBox_Bottom.Controls.Add(this.Check_IsAttachFile);
            this.groupBox_Bottom.Controls.Add(this.Check_IsWindowsTrust);
            this.groupBox_Bottom.Controls.Add(this.label13);
            this.groupBox_Bottom.Controls.Add(this.tBox_DataInstance);
            this.groupBox_Bottom.Controls.Add(this.label4);
            this.groupBox_Bottom.Controls.Add(this.tBox_Password);
            this.groupBox_Bottom.Controls.Add(this.label5);
            this.groupBox_Bottom.Controls.Add(this.tBox_UserName);
            this.groupBox_Bottom.Controls.Add(this.label6);
            this.groupBox_Bottom.Controls.Add(this.tBox_DataPath);
            this.groupBox_Bottom.Controls.Add(this.label8);
            this.groupBox_Bottom.Controls.Add(this.label7);
            this.groupBox_Bottom.Controls.Add(this.label3);
            this.groupBox_Bottom.Controls.Add(this.tBox_DataSource);
            this.groupBox_Bottom.Location = new System.Drawing.Point(9, 330);
            this.groupBox_Bottom.Name = "groupBox_Bottom";
            this.groupBox_Bottom.Size = new System.Drawing.Size(516, 242);
            this.groupBox_Bottom.TabIndex = 8;
            this.groupBox_Bottom.TabStop = false;
            this.groupBox_Bottom.Text = "数据库信息";
            this.groupBox_Bottom.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(16, 182);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(482, 3);
            this.groupBox2.TabIndex = 40;
            this.groupBox2.TabStop = false;
            // 
            // Check_IsLocalService
            // 
            this.Check_IsLocalService.AutoSize = true;
            this.Check_IsLocalService.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Check_IsLocalService.Location = new System.Drawing.Point(24, 191);
            this.Check_IsLocalService.Name = "Check_IsLocalService";
            this.Check_IsLocalService.Size = new System.Drawing.Size(102, 17);
            this.Check_IsLocalService.TabIndex = 37;
            this.Check_IsLocalService.Text = "使用本地服务";
            this.Check_IsLocalService.UseVisualStyleBackColor = true;
            this.Check_IsLocalService.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // T_HttpRoot
            // 
            this.T_HttpRoot.Location = new System.Drawing.Point(105, 211);
            this.T_HttpRoot.Name = "T_HttpRoot";
            this.T_HttpRoot.Size = new System.Drawing.Size(272, 21);
            this.T_HttpRoot.TabIndex = 38;
            this.T_HttpRoot.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 215);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 39;
            this.label2.Text = "网络服务(&A):";
            // 
            // cBox_DatabaseType
            // 
            this.cBox_DatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBox_DatabaseType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cBox_DatabaseType.FormattingEnabled = true;
            this.cBox_DatabaseType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cBox_DatabaseType.Location = new System.Drawing.Point(88, 46);
            this.cBox_DatabaseType.MaxDropDownItems = 5;
            this.cBox_DatabaseType.Name = "cBox_DatabaseType";
            this.cBox_DatabaseType.Size = new System.Drawing.Size(149, 20);
            this.cBox_DatabaseType.Sorted = true;
            this.cBox_DatabaseType.TabIndex = 6;
            this.cBox_DatabaseType.SelectedIndexChanged += new System.EventHandler(this.ComboBox__SelectedIndexChanged);
            // 
            // cBox_Adapter
            // 
            this.cBox_Adapter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBox_Adapter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cBox_Adapter.FormattingEnabled = true;
            this.cBox_Adapter.Location = new System.Drawing.Point(88, 20);
            this.cBox_Adapter.MaxDropDownItems = 5;
            this.cBox_Adapter.Name = "cBox_Adapter";
            this.cBox_Adapter.Size = new System.Drawing.Size(149, 20);
            this.cBox_Adapter.Sorted = true;
            this.cBox_Adapter.TabIndex = 5;
            this.cBox_Adapter.SelectedIndexChanged += new System.EventHandler(this.ComboBox__SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(16, 124);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(483, 3);
            this.groupBox3.TabIndex = 36;
            this.groupBox3.TabStop = false;
            // 
            // Check_IsLocalCache
            // 
            this.Check_IsLocalCache.AutoSize = true;
            this.Check_IsLocalCache.Location = new System.Drawing.Point(193, 160);
            this.Check_IsLocalCache.Name = "Check_IsLocalCache";
            this.Check_IsLocalCache.Size = new System.Drawing.Size(96, 16);
            this.Check_IsLocalCache.TabIndex = 13;
            this.Check_IsLocalCache.Text = "使用本地缓存";
            this.Check_IsLocalCache.UseVisualStyleBackColor = true;
            this.Check_IsLocalCache.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // Check_IsLocalDll
            // 
            this.Check_IsLocalDll.AutoSize = true;
            this.Check_IsLocalDll.Checked = true;
            this.Check_IsLocalDll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_IsLocalDll.Enabled = false;
            this.Check_IsLocalDll.Location = new System.Drawing.Point(105, 160);
            this.Check_IsLocalDll.Name = "Check_IsLocalDll";
            this.Check_IsLocalDll.Size = new System.Drawing.Size(84, 16);
            this.Check_IsLocalDll.TabIndex = 15;
            this.Check_IsLocalDll.Text = "本地程序集";
            this.Check_IsLocalDll.UseVisualStyleBackColor = true;
            this.Check_IsLocalDll.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // Check_IsCsVersion
            // 
            this.Check_IsCsVersion.AutoSize = true;
            this.Check_IsCsVersion.Checked = true;
            this.Check_IsCsVersion.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Check_IsCsVersion.Enabled = false;
            this.Check_IsCsVersion.Location = new System.Drawing.Point(24, 160);
            this.Check_IsCsVersion.Name = "Check_IsCsVersion";
            this.Check_IsCsVersion.Size = new System.Drawing.Size(66, 16);
            this.Check_IsCsVersion.TabIndex = 14;
            this.Check_IsCsVersion.Text = "C/S版本";
            this.Check_IsCsVersion.UseVisualStyleBackColor = true;
            this.Check_IsCsVersion.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // Check_IsAttachFile
            // 
            this.Check_IsAttachFile.AutoSize = true;
            this.Check_IsAttachFile.Location = new System.Drawing.Point(177, 102);
            this.Check_IsAttachFile.Name = "Check_IsAttachFile";
            this.Check_IsAttachFile.Size = new System.Drawing.Size(96, 16);
            this.Check_IsAttachFile.TabIndex = 12;
            this.Check_IsAttachFile.Text = "是否附加文件";
            this.Check_IsAttachFile.UseVisualStyleBackColor = true;
            this.Check_IsAttachFile.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // Check_IsWindowsTrust
            // 
            this.Check_IsWindowsTrust.AutoSize = true;
            this.Check_IsWindowsTrust.Location = new System.Drawing.Point(24, 102);
            this.Check_IsWindowsTrust.Name = "Check_IsWindowsTrust";
            this.Check_IsWindowsTrust.Size = new System.Drawing.Size(138, 16);
            this.Check_IsWindowsTrust.TabIndex = 11;
            this.Check_IsWindowsTrust.Text = "是否集成Windows安全";
            this.Check_IsWindowsTrust.UseVisualStyleBackColor = true;
            this.Check_IsWindowsTrust.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(240, 21);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 25;
            this.label13.Text = "数据实例";
            // 
            // tBox_DataInstance
            // 
            this.tBox_DataInstance.Location = new System.Drawing.Point(303, 18);
            this.tBox_DataInstance.Name = "tBox_DataInstance";
            this.tBox_DataInstance.Size = new System.Drawing.Size(185, 21);
            this.tBox_DataInstance.TabIndex = 8;
            this.tBox_DataInstance.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(240, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 23;
            this.label4.Text = "密    码";
            // 
            // tBox_Password
            // 
            this.tBox_Password.Location = new System.Drawing.Point(303, 70);
            this.tBox_Password.Name = "tBox_Password";
            this.tBox_Password.PasswordChar = '*';
            this.tBox_Password.Size = new System.Drawing.Size(185, 21);
            this.tBox_Password.TabIndex = 10;
            this.tBox_Password.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(240, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "用 户 名";
            // 
            // tBox_UserName
            // 
            this.tBox_UserName.Location = new System.Drawing.Point(303, 45);
            this.tBox_UserName.Name = "tBox_UserName";
            this.tBox_UserName.Size = new System.Drawing.Size(185, 21);
            this.tBox_UserName.TabIndex = 9;
            this.tBox_UserName.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 136);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 19;
            this.label6.Text = "数据路径";
            // 
            // tBox_DataPath
            // 
            this.tBox_DataPath.Location = new System.Drawing.Point(87, 133);
            this.tBox_DataPath.Name = "tBox_DataPath";
            this.tBox_DataPath.Size = new System.Drawing.Size(401, 21);
            this.tBox_DataPath.TabIndex = 18;
            this.tBox_DataPath.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(22, 49);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 17;
            this.label8.Text = "类    型";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(23, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 15;
            this.label7.Text = "适 配 器";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "数 据 源";
            // 
            // tBox_DataSource
            // 
            this.tBox_DataSource.Location = new System.Drawing.Point(88, 72);
            this.tBox_DataSource.Name = "tBox_DataSource";
            this.tBox_DataSource.Size = new System.Drawing.Size(149, 21);
            this.tBox_DataSource.TabIndex = 7;
            this.tBox_DataSource.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // BtnOK
            // 
            this.BtnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BtnOK.Location = new System.Drawing.Point(379, 301);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(68, 23);
            this.BtnOK.TabIndex = 6;
            this.BtnOK.Text = "选定";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Visible = false;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnTest
            // 
            this.BtnTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BtnTest.Location = new System.Drawing.Point(298, 301);
            this.BtnTest.Name = "BtnTest";
            this.BtnTest.Size = new System.Drawing.Size(75, 23);
            this.BtnTest.TabIndex = 11;
            this.BtnTest.Text = "测试连接";
            this.BtnTest.UseVisualStyleBackColor = true;
            this.BtnTest.Click += new System.EventHandler(this.BtnTest_Click);
            // 
            // Btn_Delete
            // 
            this.Btn_Delete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Btn_Delete.Location = new System.Drawing.Point(77, 299);
            this.Btn_Delete.Name = "Btn_Delete";
            this.Btn_Delete.Size = new System.Drawing.Size(62, 23);
            this.Btn_Delete.TabIndex = 9;
            this.Btn_Delete.Text = "删除";
            this.Btn_Delete.UseVisualStyleBackColor = true;
            this.Btn_Delete.Click += new System.EventHandler(this.Btn_Delete_Click);
            // 
            // Btn_Add
            // 
            this.Btn_Add.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Btn_Add.Location = new System.Drawing.Point(9, 299);
            this.Btn_Add.Name = "Btn_Add";
            this.Btn_Add.Size = new System.Drawing.Size(62, 23);
            this.Btn_Add.TabIndex = 8;
            this.Btn_Add.Text = "新建";
            this.Btn_Add.UseVisualStyleBackColor = true;
            this.Btn_Add.Click += new System.EventHandler(this.Btn_Add_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // Btn_Close
            // 
            this.Btn_Close.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Btn_Close.Location = new System.Drawing.Point(453, 301);
            this.Btn_Close.Name = "Btn_Close";
            this.Btn_Close.Size = new System.Drawing.Size(71, 23);
            this.Btn_Close.TabIndex = 7;
            this.Btn_Close.Text = "关闭";
            this.Btn_Close.UseVisualStyleBackColor = true;
            this.Btn_Close.Click += new System.EventHandler(this.Btn_Close_Click);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(3, 14);
            this.checkedListBox1.MultiColumn = true;
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(250, 84);
            this.checkedListBox1.Sorted = true;
            this.checkedListBox1.TabIndex = 4;
            this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label_LoadTip);
            this.groupBox4.Controls.Add(this.button2);
            this.groupBox4.Controls.Add(this.checkedListBox1);
            this.groupBox4.Location = new System.Drawing.Point(269, 8);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(256, 143);
            this.groupBox4.TabIndex = 25;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "模块列表";
            // 
            // label_LoadTip
            // 
            this.label_LoadTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_LoadTip.ForeColor = System.Drawing.Color.Red;
            this.label_LoadTip.Location = new System.Drawing.Point(8, 111);
            this.label_LoadTip.Name = "label_LoadTip";
            this.label_LoadTip.Size = new System.Drawing.Size(116, 20);
            this.label_LoadTip.TabIndex = 8;
            this.label_LoadTip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button2.Location = new System.Drawing.Point(180, 109);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(68, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "显示";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button1.Font = new System.Drawing.Font("Wingdings 3", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.button1.Location = new System.Drawing.Point(145, 299);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(39, 23);
            this.button1.TabIndex = 10;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox_Middle
            // 
            this.groupBox_Middle.Controls.Add(this.listView1);
            this.groupBox_Middle.Location = new System.Drawing.Point(10, 157);
            this.groupBox_Middle.Name = "groupBox_Middle";
            this.groupBox_Middle.Size = new System.Drawing.Size(515, 136);
            this.groupBox_Middle.TabIndex = 26;
            this.groupBox_Middle.TabStop = false;
            this.groupBox_Middle.Text = "套列表";
            // 
            // SystemList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(531, 330);
            this.Controls.Add(this.groupBox_Middle);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Btn_Close);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.Btn_Delete);
            this.Controls.Add(this.groupBox_Bottom);
            this.Controls.Add(this.Btn_Add);
            this.Controls.Add(this.BtnTest);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择套";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SystemList_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SystemList_FormClosing);
            this.Load += new System.EventHandler(this.SystemList_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox_Bottom.ResumeLayout(false);
            this.groupBox_Bottom.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox_Middle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the lookup tables and binds both combo boxes to two-row tables whose display
        /// column is the caption and whose value column is the type key. Row order must match the
        /// dictionary keys 0 and 1, because setups store the combo's SelectedIndex and readers map
        /// that index back through AdterTypes or DataBaseTypes. For example, index 1 in
        /// cBox_Adapter is the sqlclient row, and AdterTypes[1] is sqlclient.
        /// </summary>
        private void LoadTypeDic()
        {
            this.TypesDesc = new Dictionary<string, string>();
            this.TypesDesc.Add("SQLITE", "轻量级数据库");
            this.TypesDesc.Add("sqlclient", "微软适配器");
            this.TypesDesc.Add("mssqlserver2k5", "微软数据库");
            this.AdterTypes = new Dictionary<int, string>();
            this.DataBaseTypes = new Dictionary<int, string>();
            this.AdterTypes.Add(0, "SQLITE");
            this.AdterTypes.Add(1, "sqlclient");
            this.DataBaseTypes.Add(0, "SQLITE");
            this.DataBaseTypes.Add(1, "mssqlserver2k5");
            DataTable table = new DataTable();
            table.Columns.Add("NAME");
            table.Columns.Add("VALUE");
            DataRow row = table.NewRow();
            row["NAME"] = "轻量级数据库";
            row["VALUE"] = "SQLITE";
            table.Rows.Add(row);
            row = table.NewRow();
            row["NAME"] = "微软适配器";
            row["VALUE"] = "sqlclient";
            table.Rows.Add(row);
            this.cBox_Adapter.DataSource = table;
            this.cBox_Adapter.DisplayMember = "NAME";
            this.cBox_Adapter.ValueMember = "VALUE";
            table = new DataTable();
            table.Columns.Add("NAME");
            table.Columns.Add("VALUE");
            row = table.NewRow();
            row["NAME"] = "轻量级数据库";
            row["VALUE"] = "SQLITE";
            table.Rows.Add(row);
            row = table.NewRow();
            row["NAME"] = "微软数据库";
            row["VALUE"] = "mssqlserver2k5";
            table.Rows.Add(row);
            this.cBox_DatabaseType.DataSource = table;
            this.cBox_DatabaseType.DisplayMember = "NAME";
            this.cBox_DatabaseType.ValueMember = "VALUE";
        }

        /// <summary>
        /// Order matters here: setups must be loaded and the columns built before LoadPruductsInfo
        /// creates one sub-item per column.
        /// </summary>
        private void SystemList_Load(object sender, EventArgs e)
        {
            this.LoadPruductsFromXml();
            this.LoadFromXml();
            this.LoadPruductsInfo();
        }

        /// <summary>
        /// Rebuilds every row from PruductsInfo with one sub-item per current column. Each sub-item
        /// is named after its column caption, so the editor handlers can find it with
        /// SubItems[caption].
        /// </summary>
        private void LoadPruductsInfo()
        {
            listView1.SuspendLayout();
            listView1.Items.Clear();
            Cyroto.Common.ContextCache.PruductInfo selectedProduct = null;
            ListViewItem selectedItem = null;
            foreach (Cyroto.Common.ContextCache.PruductInfo product in this.PruductsInfo)
            {
                var item = new ListViewItem();
                this.listView1.Items.Add(item);
                item.Tag = product;
                if (product.Selected)
                {
                    selectedProduct = product;
                    selectedItem = item;
                }
                bool isFirst = true;
                foreach (ColumnHeader columnHeader in this.listView1.Columns)
                {
                    string value = string.Empty;
                    // GetValue returns the adapter and the database type as their stored integer,
                    // so those two columns are translated. For example, a value of 1 in the
                    // adapter column becomes AdterTypes[1], sqlclient, and TypesDesc then gives
                    // its caption.
                    product.GetValue(columnHeader.Text, out value);
                    if (columnHeader.Text == "适配器")
                    {
                        value = this.TypesDesc[AdterTypes[Convert.ToInt16(value)]];
                    }
                    else if (columnHeader.Text == "数据库类型")
                    {
                        value = this.TypesDesc[DataBaseTypes[Convert.ToInt16(value)]];
                    }
                    // A new ListViewItem already owns sub-item 0, so the first column fills that
                    // one and later columns append.
                    if (isFirst)
                    {
                        item.SubItems[0].Text = value;
                        item.SubItems[0].Name = columnHeader.Text;
                        isFirst = false;
                    }
                    else
                    {
                        item.SubItems.Add(value);
                        item.SubItems[item.SubItems.Count - 1].Name = columnHeader.Text;
                    }
                }
            }
            this.listView1.ResumeLayout(true);
            if (this.listView1.Items.Count > 0)
            {
                this.listView1.RedrawItems(0, this.listView1.Items.Count - 1, true);
            }
            // If several setups are marked Selected, the last one wins. Selecting the row fires
            // listView1_SelectedIndexChanged, which loads the editors and checks the row. Checking
            // the row fires listView1_ItemChecked, which rewrites the active config file.
            if (selectedProduct != null && selectedItem != null)
            {
                this.listView1.HideSelection = false;
                this.listView1.Focus();
                selectedItem.Selected = true;
                selectedItem.Checked = selectedProduct.Selected;
            }
        }

        /// <summary>
        /// 寻找指定的列头
        /// </summary>
        /// <param name="Caption"></param>
        /// <returns></returns>
        private ColumnHeader FindColumnByText(string Caption)
        {
            // Matches the caption without regard to case and returns the first match, or null when
            // the column is hidden.
            ColumnHeader foundColumn = null;
            foreach (ColumnHeader columnHeader in this.listView1.Columns)
            {
                if (string.Compare(columnHeader.Text, Caption, true) == 0)
                {
                    foundColumn = columnHeader;
                    break;
                }
            }
            return foundColumn;
        }

        /// <summary>
        /// 寻找指定的列头
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        private ColumnHeader FindColumnByKey(string Key)
        {
            ColumnHeader foundColumn = null;
            foreach (ColumnHeader columnHeader in this.listView1.Columns)
            {
                if (string.Compare(columnHeader.Name, Key, true) == 0)
                {
                    foundColumn = columnHeader;
                    break;
                }
            }
            return foundColumn;
        }

        /// <summary>
        /// Toggles a column from the right-click menu, which listView1_MouseClick builds with one
        /// entry per ColumnsText caption and checks for visible columns. The product name column
        /// cannot be toggled.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripMenuItem menuItem = e.ClickedItem as ToolStripMenuItem;
            if (menuItem != null && menuItem.Text != "产品名称")
            {
                // Counts checked entries before the clicked one to get its zero-based
                // position among visible columns. For example, with the first three entries
                // checked and the third one clicked, index is 2.
                int index = 0;
                foreach (ToolStripMenuItem item in this.contextMenuStrip1.Items)
                {
                    if (item.Text == e.ClickedItem.Text)
                    {
                        break;
                    }
                    if (item.Checked)
                    {
                        index++;
                    }
                }

                // The menu state is flipped before it is used, so an entry that was checked
                // becomes unchecked and its column is removed.
                menuItem.Checked = !menuItem.Checked;
                if (!menuItem.Checked)
                {
                    this.listView1.Columns.RemoveAt(index);
                }
                else
                {
                    ColumnHeader columnHeader = new ColumnHeader();
                    columnHeader.Text = menuItem.Text;
                    this.listView1.Columns.Insert(index, columnHeader);
                }
                // The new layout is written to SystemInfo.xml immediately, not only on close.
                this.SaveAsXml(this.LocalXmlFileName);
            }
            // Rows are rebuilt because their sub-items follow the old column set. This also runs
            // when the product name entry is clicked.
            this.LoadPruductsInfo();
        }

        /// <summary>
        /// Saves the current column layout encoded as UTF-16 (Encoding.Unicode).
        /// </summary>
        public void SaveAsXml(string filename)
        {
            this.SaveAsXml(filename, Encoding.Unicode, this.listView1.Columns);
        }

        public void SaveAsXml(string filename, Encoding encoding, ListView.ColumnHeaderCollection Columns)
        {
            // FileMode.Create truncates an existing file, and the stream is closed even if writing
            // throws.
            FileStream output = new FileStream(filename, FileMode.Create);
            try
            {
                this.SaveAsXml(output, encoding, Columns);
            }
            finally
            {
                output.Close();
            }
        }

        /// <summary>
        /// Writes a ColumnsInfo root with a Count attribute and one ColumnN element per column,
        /// holding the column's index in ColumnsText and its width. For example, a product name
        /// column 100 wide followed by a data source column 80 wide gives Column0 with Index 0 and
        /// Width 100, and Column1 with Index 6 and Width 80.
        /// </summary>
        public void SaveAsXml(Stream stream, Encoding encoding, ListView.ColumnHeaderCollection Columns)
        {
            XmlTextWriter textWriter = new XmlTextWriter(stream, encoding);
            textWriter.Formatting = Formatting.Indented;
            textWriter.WriteStartDocument();
            textWriter.WriteStartElement("ColumnsInfo");
            textWriter.WriteAttributeString("Count", Columns.Count.ToString());
            foreach (ColumnHeader columnHeader in this.listView1.Columns)
            {
                textWriter.WriteStartElement("Column" + Columns.IndexOf(columnHeader).ToString());
                // A caption that is not in ColumnsText gets Index -1, which LoadFromXml turns into
                // the caption Column-1.
                textWriter.WriteAttributeString("Index", ColumnsText.IndexOf(columnHeader.Text).ToString());
                textWriter.WriteAttributeString("Width", columnHeader.Width.ToString());
                textWriter.WriteEndElement();
            }
            textWriter.WriteEndElement();
            textWriter.WriteEndDocument();
            textWriter.Close();
        }

        public void LoadFromXml(string filename)
        {
            // FileMode.Open throws when the file is missing. The parameterless LoadFromXml catches
            // that and falls back to the default columns.
            FileStream input = new FileStream(filename, FileMode.Open);
            try
            {
                this.LoadFromXml(input);
            }
            finally
            {
                input.Close();
            }
        }

        /// <summary>
        /// Rebuilds the columns from a layout written by SaveAsXml. Elements must appear as
        /// Column0, Column1 and so on, in order, or an ArgumentException is thrown after the old
        /// columns have already been cleared.
        /// </summary>
        public void LoadFromXml(Stream stream)
        {
            XmlTextReader textReader = new XmlTextReader(stream);
            // With no resolver set, external entities and DTDs are not fetched while reading.
            textReader.XmlResolver = null;
            textReader.WhitespaceHandling = WhitespaceHandling.None;
            textReader.MoveToContent();
            if (textReader.Name != "ColumnsInfo")
                throw new ArgumentException("LoadFromXml.InvalidXmlFormat");
            // Convert.ToInt16 of a missing attribute (null) gives 0. So a missing Count loads no
            // columns, a missing Index gives the product name caption, and a missing Width gives
            // 0. Values above 32767 throw.
            int ColumnsCount = Convert.ToInt16(textReader.GetAttribute("Count"));

            //清空Listview中的列
            this.listView1.SuspendLayout();
            this.listView1.Columns.Clear();

            for (int i = 0; i < ColumnsCount; i++)
            {
                this.MoveToNextElement(textReader);
                if (textReader.Name != ("Column" + i.ToString()))
                    throw new ArgumentException("LoadFromXml.InvalidXmlFormat");
                ColumnHeader columnHeader = new ColumnHeader();
                int Index = Convert.ToInt16(textReader.GetAttribute("Index"));
                // Indexes outside ColumnsText still produce a column, captioned Column plus the
                // number, for example Column13.
                if (Index >= 0 && Index < ColumnsText.Count)
                {
                    columnHeader.Text = ColumnsText[Index];
                }
                else
                {
                    columnHeader.Text = "Column" + Index.ToString();
                }
                columnHeader.Width = Convert.ToInt16(textReader.GetAttribute("Width"));
                this.listView1.Columns.Add(columnHeader);
            }
            textReader.Close();
            this.listView1.ResumeLayout();
        }

        /// <summary>
        /// 从文件中加载列信息
        /// </summary>
        public void LoadFromXml()
        {
            // Any failure, such as a missing file or a malformed layout, leaves the first six
            // captions of ColumnsText as the columns, from product name through data instance.
            try
            {
                this.LoadFromXml(LocalXmlFileName);
            }
            catch
            {
                this.listView1.SuspendLayout();
                this.listView1.Columns.Clear();
                for (int i = 0; i < 6; i++)
                {
                    ColumnHeader columnHeader = new ColumnHeader();
                    columnHeader.Text = this.ColumnsText[i];
                    this.listView1.Columns.Add(columnHeader);
                }
                this.listView1.ResumeLayout();
            }
        }

        /// <summary>
        /// Advances one node and skips end tags, so the reader lands on the next start element.
        /// With whitespace handling turned off, no text nodes sit in between.
        /// </summary>
        private void MoveToNextElement(XmlTextReader xmlIn)
        {
            xmlIn.Read();
            while (xmlIn.NodeType == XmlNodeType.EndElement)
                xmlIn.Read();
        }

        /// <summary>
        /// 将产品列表保存为xml文件
        /// </summary>
        public void SavePruductsAsXml()
        {
            // Saves through the service agent, calling an assembly and method by name with
            // ConfigFileName and the full list. Nothing is saved when an existing list could not be
            // loaded, and any exception is shown in a message box.
            if (this.pruductsLoadFailed)
                return;
            try
            {
                string DllName = "Cyroto.Client.NewPlatFormBO.dll";
                string DllMethod = "SaveAsXml";
                object[] param = new object[] { this.ConfigFileName, this.PruductsInfo };
                Cyroto.Services.Agent.CallService(DllName, DllMethod, param);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads through the service agent. If the result is not a list of setups, an empty list is
        /// used. If an exception is thrown, the list keeps its previous contents, which start
        /// empty; when the file exists, the error is shown and the list is not saved afterwards.
        /// </summary>
        public void LoadPruductsFromXml()
        {
            try
            {
                string DllName = "Cyroto.Client.NewPlatFormBO.dll";
                string DllMethod = "LoadFromXml";
                object[] param = new object[] { this.ConfigFileName };
                this.PruductsInfo = Cyroto.Services.Agent.CallService(DllName, DllMethod, param) as List<Cyroto.Common.ContextCache.PruductInfo>;
                if (this.PruductsInfo == null)
                    this.PruductsInfo = new List<Cyroto.Common.ContextCache.PruductInfo>();
            }
            catch (Exception ex)
            {
                if (System.IO.File.Exists(this.ConfigFileName))
                {
                    this.pruductsLoadFailed = true;
                    MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void LoadServiceFromXml(string filename)
        {
            FileStream input = new FileStream(filename, FileMode.Open);
            try
            {
                this.LoadServiceFromXml(input);
            }
            finally
            {
                input.Close();
            }
        }

        /// <summary>
        /// Reads a ServiceInfo root element and copies its IsLocalService and NetworkServiceAddress
        /// attributes into the shared ClientLoginInfo. Convert.ToBoolean of a missing attribute
        /// gives false, and a missing address is stored as null.
        /// </summary>
        public void LoadServiceFromXml(Stream stream)
        {
            XmlTextReader textReader = new XmlTextReader(stream);
            textReader.XmlResolver = null;
            textReader.WhitespaceHandling = WhitespaceHandling.None;
            textReader.MoveToContent();
            if (textReader.Name != "ServiceInfo")
                throw new ArgumentException("LoadFromXml.InvalidXmlFormat");
            ClientLoginInfos.ClientLoginInfo.ISLocalService = Convert.ToBoolean(textReader.GetAttribute("IsLocalService"));
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = textReader.GetAttribute("NetworkServiceAddress");
            textReader.Close();
        }

        /// <summary>
        /// A left click selects a setup only when it lands in a 16 by 16 square starting 5 pixels
        /// into the row, where the check box is drawn. For a row whose bounds start at (0, 20),
        /// that square runs from (5, 20) to (21, 36). A right click on a row opens the column menu.
        /// </summary>
        private void listView1_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = this.listView1.GetItemAt(e.X, e.Y);
            if (item == null)
                return;
            Rectangle bounds = this.listView1.GetItemRect(item.Index);
            Rectangle rect = new Rectangle(bounds.X + 5, bounds.Y, 16, 0x10);
            if ((e.Button == MouseButtons.Left) && rect.Contains(e.X, e.Y))
            {
                item.Selected = true;
                this.SelectListViewItem(item);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // The menu is rebuilt on each right click so its check marks match the columns
                // currently shown.
                this.contextMenuStrip1.Items.Clear();
                foreach (string columnText in this.ColumnsText)
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(columnText);
                    ColumnHeader foundColumn = this.FindColumnByText(columnText);
                    if (foundColumn != null)
                    {
                        menuItem.Checked = true;
                        menuItem.Tag = foundColumn.Name;
                    }
                    this.contextMenuStrip1.Items.Add(menuItem);
                }
                this.contextMenuStrip1.Show(Control.MousePosition);
            }
        }

        /// <summary>
        /// Makes the given row the only checked one and mirrors that onto each setup's Selected
        /// flag, which LoadPruductsInfo uses to restore the choice. Checking a row fires
        /// listView1_ItemChecked, so the active config is rewritten.
        /// </summary>
        private void SelectListViewItem(ListViewItem Item)
        {
            foreach (ListViewItem item in listView1.Items)
            {
                item.Checked = item == Item;
                Cyroto.Common.ContextCache.PruductInfo Product = item.Tag as Cyroto.Common.ContextCache.PruductInfo;
                if (Product != null)
                    Product.Selected = item.Checked;
            }
        }

        /// <summary>
        /// The button is hidden, but SystemList_FormClosing calls this handler so the highlighted
        /// row becomes the active setup on close.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            if (this.listView1.SelectedItems.Count == 0)
                return;
            this.SelectListViewItem(this.listView1.SelectedItems[0]);
        }

        private void Btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Creates a new setup from the editors. It validates the input, copies the database
        /// template to the target path, builds the setup objects, appends a row, saves the list and
        /// then loads the setup's modules.
        /// </summary>
        private void Btn_Add_Click(object sender, EventArgs e)
        {
            if (this.tBox_PruductName.Text.Trim().Length == 0)
            {
                MessageBox.Show("请输入产品的名称。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.tBox_PruductName.SelectAll();
                this.tBox_PruductName.Focus();
                return;
            }
            // A network address is required only when the setup does not use the local service.
            if ((this.T_HttpRoot.Text.Trim().Length == 0) && !this.IsLocalService)
            {
                MessageBox.Show("请输入网络服务的地址。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.T_HttpRoot.SelectAll();
                this.T_HttpRoot.Focus();
                return;
            }
            // A blank data source falls back to the product name as the target file name.
            string DataSource = this.tBox_DataSource.Text.Trim();
            if (DataSource.Trim().Length == 0)
                DataSource = this.tBox_PruductName.Text.Trim();

            //数据库模板
            string Tmp_Data_PathName = ClientLoginInfos.ClientLoginInfo.LocalStartPath + "\\Module\\CyrotoModule.db";
            if (!System.IO.File.Exists(Tmp_Data_PathName))
            {
                MessageBox.Show("数据库模板不存在,创建数据库失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            //将数据库模板复制到新的路径
            string pruduct_name = DataSource;
            // %app_path% is replaced with LocalStartPath, so %app_path%\Data\a.db with a start
            // path of C:\App resolves to C:\App\Data\a.db.
            pruduct_name = pruduct_name.Replace("%app_path%", ClientLoginInfos.ClientLoginInfo.LocalStartPath);
            // If the user declines to overwrite, the existing file is kept and the setup is still
            // created.
            if (System.IO.File.Exists(pruduct_name))
            {
                if (DialogResult.Yes == MessageBox.Show("数据文件已存在，是否覆盖？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                    System.IO.File.Copy(Tmp_Data_PathName, pruduct_name, true);
                }
            }
            else
            {
                System.IO.File.Copy(Tmp_Data_PathName, pruduct_name);
            }

            Cyroto.Common.ContextCache.PruductInfo info = new Cyroto.Common.ContextCache.PruductInfo();
            Cyroto.Common.ContextCache.ConnectionInfo ConnectionInfo = new Cyroto.Common.ContextCache.ConnectionInfo();
            info.ConnectionInfo = ConnectionInfo;
            Cyroto.Common.ContextCache.PruductGenerateInfo PruductGenerateInfo = new Cyroto.Common.ContextCache.PruductGenerateInfo();
            info.PruductGenerateInfo = PruductGenerateInfo;

            PruductGenerateInfo.PruductName = this.tBox_PruductName.Text.Trim();
            PruductGenerateInfo.PruductCreator = this.tBox_Creator.Text.Trim();
            PruductGenerateInfo.CreateDate = this.dateTime_CreateDate.Value;

            // The combo's SelectedIndex is stored, not its key. LoadTypeDic keeps row order
            // aligned with the dictionary keys so that this index can be mapped back.
            ConnectionInfo.Adapter = this.cBox_Adapter.SelectedIndex;
            ConnectionInfo.DatabaseType = this.cBox_DatabaseType.SelectedIndex;
            ConnectionInfo.DataInstance = this.tBox_DataInstance.Text.Trim();
            ConnectionInfo.DataPath = this.tBox_DataPath.Text.Trim();
            // The unresolved text is stored, so %app_path% stays in the setting and is resolved
            // again when the setup is deleted.
            ConnectionInfo.DataSource = DataSource;
            ConnectionInfo.UserName = this.tBox_UserName.Text.Trim();
            ConnectionInfo.Password = this.tBox_Password.Text.Trim();
            ConnectionInfo.WebpageAddress = this.NetworkServiceAddress;
            ConnectionInfo.IsAttachFile = this.Check_IsAttachFile.Checked;
            ConnectionInfo.IsWindowsTrust = this.Check_IsWindowsTrust.Checked;
            ConnectionInfo.IsLocalCache = this.Check_IsLocalCache.Checked;
            ConnectionInfo.IsCsVersion = this.Check_IsCsVersion.Checked;
            ConnectionInfo.IsLocalAssembly = this.Check_IsLocalDll.Checked;

            ConnectionInfo.IsLocalService = this.IsLocalService;
            info.ModuleList = new List<ModuleInfo>();
            // The modules checked in the list at this moment become the new setup's module list.
            foreach (ModuleInfo item in this.checkedListBox1.CheckedItems)
            {
                info.ModuleList.Add(item);
            }
            this.PruductsInfo.Add(info);

            var item1 = new ListViewItem();

            item1.Tag = info;
            bool isFirst = true;
            foreach (ColumnHeader columnHeader in this.listView1.Columns)
            {
                string value = string.Empty;
                info.GetValue(columnHeader.Text, out value);
                if (columnHeader.Text == "适配器")
                {
                    value = this.cBox_Adapter.GetItemText(this.cBox_Adapter.Items[Convert.ToInt16(value)]);
                }
                else if (columnHeader.Text == "数据库类型")
                {
                    value = this.cBox_DatabaseType.GetItemText(this.cBox_DatabaseType.Items[Convert.ToInt16(value)]);
                }
                if (isFirst)
                {
                    item1.SubItems[0].Text = value;
                    item1.SubItems[0].Name = columnHeader.Text;
                    isFirst = false;
                }
                else
                {
                    item1.SubItems.Add(value);
                    item1.SubItems[item1.SubItems.Count - 1].Name = columnHeader.Text;
                }
            }
            // The row is added after it is filled. The list is saved before ShowModuleList
            // replaces the shared ClientLoginInfo with this setup's context.
            this.listView1.Items.Add(item1);
            this.SavePruductsAsXml();
            this.ShowModuleList(item1);
            // Selecting the row last fires listView1_SelectedIndexChanged, which reloads the
            // editors from the new setup and re-checks its modules in the freshly loaded list.
            item1.Selected = true;
        }

        /// <summary>
        /// Asks for confirmation through a dialog that also reports whether to keep the database
        /// file. On confirmation it removes the row and the setup, then saves the list.
        /// </summary>
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            if (this.listView1.SelectedItems.Count == 0)
                return;
            Cyroto.Common.ContextCache.PruductInfo Product = this.listView1.SelectedItems[0].Tag as Cyroto.Common.ContextCache.PruductInfo;
            CyrotoMessageBox Msg = new CyrotoMessageBox(Product.PruductGenerateInfo.PruductName);
            if (DialogResult.Yes == Msg.ShowDialog())
            {
                // The row is removed before the editors are cleared. With no row selected, the
                // change handlers return early and do not write blanks into the removed setup.
                this.listView1.Items.Remove(this.listView1.SelectedItems[0]);
                string targetFileName = Product.ConnectionInfo.DataSource;
                targetFileName = targetFileName.Replace("%app_path%", ClientLoginInfos.ClientLoginInfo.LocalStartPath);
                // The data file is deleted only when it exists and the dialog's RreserveDatabase
                // is false. %app_path% is resolved the same way as in Btn_Add_Click.
                if (System.IO.File.Exists(targetFileName) && !Msg.RreserveDatabase)
                    System.IO.File.Delete(targetFileName);
                this.PruductsInfo.Remove(Product);
                this.SavePruductsAsXml();
                this.tBox_PruductName.Text = string.Empty;
                this.tBox_Creator.Text = string.Empty;
                this.tBox_DataInstance.Text = string.Empty;
                this.tBox_DataSource.Text = string.Empty;
                this.tBox_UserName.Text = string.Empty;
                this.tBox_Password.Text = string.Empty;
                this.Check_IsAttachFile.Checked = false;
                this.Check_IsWindowsTrust.Checked = false;
                this.Check_IsLocalCache.Checked = false;
                this.checkedListBox1.Items.Clear();
            }
        }

        /// <summary>
        /// Copies the selected setup into the editors and checks its modules, then makes the row
        /// the only checked one. Each assignment fires the matching change handler, which writes
        /// the same value back into the setup.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listView1.SelectedItems.Count == 0)
                return;
            var item = this.listView1.SelectedItems[0].Tag as Cyroto.Common.ContextCache.PruductInfo;
            if (item != null)
            {
                Cyroto.Common.ContextCache.ConnectionInfo connection = item.ConnectionInfo;
                var generate_code = item.PruductGenerateInfo;
                tBox_PruductName.Text = generate_code.PruductName;
                tBox_Creator.Text = generate_code.PruductCreator;
                dateTime_CreateDate.Value = generate_code.CreateDate;
                int adapter = connection.Adapter;
                string text = "";
                // An adapter number with no dictionary entry shows a warning, and the selection is
                // set to an empty value instead.
                if (this.AdterTypes.ContainsKey(adapter))
                {
                    text = this.AdterTypes[adapter];
                }
                else
                {
                    MessageBox.Show("数据库适配器类型不存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                this.cBox_Adapter.SelectedValue = text;
                int databaseType = connection.DatabaseType;
                string DataType = "";
                if (this.DataBaseTypes.ContainsKey(databaseType))
                {
                    DataType = this.DataBaseTypes[databaseType];
                }
                else
                {
                    MessageBox.Show("数据库类型不存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                this.cBox_DatabaseType.SelectedValue = DataType;
                this.tBox_DataInstance.Text = connection.DataInstance;
                this.tBox_DataSource.Text = connection.DataSource;
                this.tBox_DataPath.Text = connection.DataPath;
                this.tBox_UserName.Text = connection.UserName;
                this.tBox_Password.Text = connection.Password;
                this.T_HttpRoot.Text = connection.WebpageAddress;
                this.Check_IsAttachFile.Checked = connection.IsAttachFile;
                this.Check_IsWindowsTrust.Checked = connection.IsWindowsTrust;
                this.Check_IsLocalCache.Checked = connection.IsLocalCache;
                this.Check_IsCsVersion.Checked = connection.IsCsVersion;
                this.Check_IsLocalDll.Checked = connection.IsLocalAssembly;
                this.Check_IsLocalService.Checked = connection.IsLocalService;
                if (item.ModuleList == null)
                    item.ModuleList = new List<Cyroto.Common.ContextCache.ModuleInfo>();
                // Earlier check marks are cleared, then modules are matched by ModuleKey against
                // whatever the module list currently holds. A setup whose modules are not loaded
                // yet gets no check marks.
                for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
                    this.checkedListBox1.SetItemChecked(i, false);
                for (int i = 0; i < item.ModuleList.Count; i++)
                {
                    Cyroto.Common.ContextCache.ModuleInfo Type = item.ModuleList[i];
                    int index = IndexOfModuleInfo(Type, this.checkedListBox1.Items);
                    if (index != -1)
                        this.checkedListBox1.SetItemChecked(index, true);
                }
            }
            // Clearing the other rows first keeps a single checked row. Checking the selected row
            // fires listView1_ItemChecked, which rewrites the active config from the editors just
            // filled.
            for (int i = 0; i < this.listView1.Items.Count; i++)
            {
                this.listView1.Items[i].Checked = false;
            }
            this.listView1.SelectedItems[0].Checked = true;
        }

        /// <summary>
        /// Returns the index of the last item with the same ModuleKey, or -1 when none matches.
        /// </summary>
        private int IndexOfModuleInfo(Cyroto.Common.ContextCache.ModuleInfo moduleInfo, CheckedListBox.ObjectCollection Items)
        {
            int Index = -1;
            for (int i = 0; i < Items.Count; i++)
            {
                Cyroto.Common.ContextCache.ModuleInfo item = Items[i] as Cyroto.Common.ContextCache.ModuleInfo;
                if (item.ModuleKey == moduleInfo.ModuleKey)
                {
                    Index = i;
                }
            }
            return Index;
        }

        /// <summary>
        /// Sets the shared ClientLoginInfo to a local default: the first configured AppKey, the
        /// local service turned on, the startup folder as start path, and no network address.
        /// </summary>
        public void SetDefaultServiceContext()
        {
            this.AppKey = Cyroto.ClientConfig.GetFirstAppKey();
            ClientLoginInfos.ClientLoginInfo.AppKey = this.AppKey;
            ClientLoginInfos.ClientLoginInfo.ISSCLocal = true;
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = Application.StartupPath;
            ClientLoginInfos.ClientLoginInfo.ISLocalService = true;
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = string.Empty;
        }

        /// <summary>
        /// Writes the checked setup as the active configuration for AppKey. It does nothing when no
        /// row is checked.
        /// </summary>
        private void SaveActivePruductInfoAsXml()
        {
            if(listView1.CheckedItems.Count<=0)
            {
                return;
            }
            var PruductInfo = this.listView1.CheckedItems[0].Tag as Cyroto.Common.ContextCache.PruductInfo;

            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("name", typeof(string)));
            dt.Columns.Add(new DataColumn("value", typeof(string)));
            ds.Tables.Add(dt);
            // With a start path of C:\App and an AppKey of K1, this is
            // C:\App\cfg\MainConfig\K1\mainConfig.cfg.
            string cfgFile = ClientLoginInfos.ClientLoginInfo.LocalStartPath + "\\cfg\\MainConfig\\" + this.AppKey + "\\mainConfig.cfg";
            // The adapter and database type keys, the service address and the local-service flag
            // come from the editors rather than from the setup. Callers must therefore load the
            // checked setup into the editors first. The other values come from the setup itself.
            DataSetCoder.SetProperty(ref ds, 0, "name", "DataAdapterType", "value", this.cBox_Adapter.SelectedValue.ToString());
            DataSetCoder.SetProperty(ref ds, 0, "name", "DataBaseType", "value", this.cBox_DatabaseType.SelectedValue.ToString());
            DataSetCoder.SetProperty(ref ds, 0, "name", "ISIntegrated", "value", PruductInfo.ConnectionInfo.IsWindowsTrust.ToString());
            DataSetCoder.SetProperty(ref ds, 0, "name", "DataSource", "value", PruductInfo.ConnectionInfo.DataSource);
            DataSetCoder.SetProperty(ref ds, 0, "name", "Instance", "value", PruductInfo.ConnectionInfo.DataInstance);
            DataSetCoder.SetProperty(ref ds, 0, "name", "UserName", "value", PruductInfo.ConnectionInfo.UserName);
            DataSetCoder.SetProperty(ref ds, 0, "name", "Password", "value", PruductInfo.ConnectionInfo.Password);
            DataSetCoder.SetProperty(ref ds, 0, "name", "ISAttach", "value", PruductInfo.ConnectionInfo.IsAttachFile.ToString());
            DataSetCoder.SetProperty(ref ds, 0, "name", "AppRoot", "value", PruductInfo.ConnectionInfo.DataPath);
            DataSetCoder.SetProperty(ref ds, 0, "name", "HttpRoot", "value", this.NetworkServiceAddress);
            // ISSCLocal comes from the shared ClientLoginInfo, as the last context left it.
            DataSetCoder.SetProperty(ref ds, 0, "name", "ISSCLocal", "value", ClientLoginInfos.ClientLoginInfo.ISSCLocal.ToString());
            DataSetCoder.SetProperty(ref ds, 0, "name", "ISLocalDll", "value", PruductInfo.ConnectionInfo.IsLocalAssembly.ToString());
            DataSetCoder.SetProperty(ref ds, 0, "name", "ISLocalCache", "value", PruductInfo.ConnectionInfo.IsLocalCache.ToString());
            DataSetCoder.SetProperty(ref ds, 0, "name", "ISLocalService", "value", this.IsLocalService.ToString());
            ds.AcceptChanges();
            // DataSetCoder compresses and encrypts the table before it is written.
            DataSetCoder.SaveEncryAndCompressDataSetToFile(cfgFile, ds);

            // The product name goes to a second per-AppKey file as UTF-8 text.
            cfgFile = ClientLoginInfos.ClientLoginInfo.LocalStartPath + "\\cfg\\AppName\\" + this.AppKey + "\\AppName.cfg";
            Cyroto.Common.Encoder.FileIO.WriteFile(PruductInfo.PruductGenerateInfo.PruductName, "utf-8", cfgFile);
        }

        private void SystemList_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Runs the connection test on a new thread so the dialog stays responsive while the
        /// service is contacted.
        /// </summary>
        private void BtnTest_Click(object sender, EventArgs e)
        {
            Thread threadChecked = new Thread(this.Check);
            threadChecked.Start();
        }

        /// <summary>
        /// Rebuilds the local context for AppKey, gets the service URL from ClientConfig and stores
        /// it in the shared NetworkStartPath, then checks a fixed user with the remote password.
        /// The address comes from ClientConfig for AppKey, not from T_HttpRoot.
        /// </summary>
        private void Check()
        {
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = Application.StartupPath;
            ClientConfig.SetLocalDefaultContext(this.AppKey);
          
            string Url = ClientConfig.SetHttpUrl(this.AppKey);
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Url;
            try
            {
                string password = ClientConfig.GetRemotePassWord(this.AppKey);
                // Any exception from the password lookup or from the check is reported as a failed
                // test.
                bool isPass = Cyroto.Services.Agent.CheckUser(this.AppKey, "DownLoader", password, false, Url);
                TimeForm frm2 = new TimeForm();
                frm2.ShowDialog("消息", isPass ? "测试连接成功！" : "测试连接失败！", MessageBoxButtons.OK, MessageBoxIcon.Warning, 60);
            }
            catch
            {
                TimeForm frm2 = new TimeForm();
                frm2.ShowDialog("消息", "测试连接失败！", MessageBoxButtons.OK, MessageBoxIcon.Warning, 60);
            }
        }

        /// <summary>
        /// Only a newly checked row triggers a save. Unchecking the other rows does not.
        /// </summary>
        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item.Checked )
            {
                SaveActivePruductInfoAsXml();
            }
        }

        /// <summary>
        /// A double click anywhere on a row makes it the active setup.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = this.listView1.GetItemAt(e.X, e.Y);
            if (item == null)
                return;
            this.SelectListViewItem(item);
        }

        /// <summary>
        /// Builds a new AppContext from the setup and installs it as the shared ClientLoginInfo. It
        /// then loads the top-level module folders from that setup's database into the module list.
        /// An empty data path falls back to the startup folder.
        /// </summary>
        private void ShowModuleList(ListViewItem Item)
        {
            Cyroto.Common.ContextCache.PruductInfo product = Item.Tag as Cyroto.Common.ContextCache.PruductInfo;

            string DataAdapterType = this.AdterTypes[product.ConnectionInfo.Adapter];
            string DataBaseType = this.DataBaseTypes[product.ConnectionInfo.DatabaseType];
            Cyroto.Common.ContextCache.AppContext Context = new Cyroto.Common.ContextCache.AppContext();
            Context.DataAdapterType = DataAdapterType;
            Context.DataBaseType = DataBaseType;
            Context.DataSource = product.ConnectionInfo.DataSource;
            Context.DataInstance = product.ConnectionInfo.DataInstance;
            Context.DataAppRoot = product.ConnectionInfo.DataPath;
            Context.DataUserName = product.ConnectionInfo.UserName;
            Context.DataPassword = product.ConnectionInfo.Password;
            Context.DataISIntegrated = product.ConnectionInfo.IsWindowsTrust.ToString();
            Context.DataISAttach = product.ConnectionInfo.IsAttachFile.ToString();
            Context.ISLocalCache = product.ConnectionInfo.IsLocalCache;
            Context.ISLocalDll = product.ConnectionInfo.IsLocalAssembly;
            Context.ISLocalService = product.ConnectionInfo.IsLocalService;
            Context.AppKey = this.AppKey;
            Context.NetworkStartPath = product.ConnectionInfo.WebpageAddress;
            Context.LocalStartPath = Application.StartupPath;
            Context.ISSCLocal = true;
            if (string.IsNullOrEmpty(Context.DataAppRoot))
            {
                Context.DataAppRoot = Context.LocalStartPath;
            }
            // Replacing the shared context sends the service call below, and later ones, to this
            // setup's database.
            ClientLoginInfos.ClientLoginInfo = Context;
            StringBuilder sb = new StringBuilder();
            // SQLite uses length() and the Microsoft adapter uses Len(). Both queries pick rows
            // whose CODE is four characters long.
            if (DataAdapterType.Trim().ToLower() != "sqlite")
            {
                sb.Append("select ID,Name from SYS_SOLFORLDR where Len(CODE) = 4");
            }
            else
            {
                sb.Append("select ID,Name from SYS_SOLFORLDR where length(CODE) = 4");
            }
            try
            {
                checkedListBox1.Items.Clear();
                string DllName = "Cyroto.BO.LoginBO.dll";
                string DllMethod = "GetDataTable";
                object[] param = new object[] { sb.ToString() };
                // Each returned row becomes a ModuleInfo with Name as its name and ID as its key.
                // A null result leaves the list empty.
                DataTable dataTable = Cyroto.Services.Agent.CallService(DllName, DllMethod, param) as DataTable;
                if (dataTable != null)
                {
                    foreach (DataRow item in dataTable.Rows)
                    {
                        ModuleInfo moduleInfo = new ModuleInfo();
                        moduleInfo.ModuleName = item["Name"].ToString();
                        moduleInfo.ModuleKey = item["ID"].ToString();
                        this.checkedListBox1.Items.Add(moduleInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Keeps the selected setup's module list in step with the clicked entry. A checked entry
        /// is added if its key is absent, and an unchecked entry is removed.
        /// </summary>
        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listView1.SelectedItems.Count == 0)
                return;
            Cyroto.Common.ContextCache.PruductInfo product = this.listView1.SelectedItems[0].Tag as Cyroto.Common.ContextCache.PruductInfo;

            if (product.ModuleList == null)
                product.ModuleList = new List<Cyroto.Common.ContextCache.ModuleInfo>();
            Cyroto.Common.ContextCache.ModuleInfo moduleInfo = this.checkedListBox1.Items[this.checkedListBox1.SelectedIndex] as Cyroto.Common.ContextCache.ModuleInfo;
            if (CheckState.Checked == this.checkedListBox1.GetItemCheckState(this.checkedListBox1.SelectedIndex))
            {
                if (this.IndexOfModuleInfo(moduleInfo, product.ModuleList) == -1)
                {
                    product.ModuleList.Add(moduleInfo);
                }
            }
            else
            {
                int Index = this.IndexOfModuleInfo(moduleInfo, product.ModuleList);
                if (Index != -1)
                {
                    product.ModuleList.RemoveAt(Index);
                }
            }
        }

        /// <summary>
        /// The same last-match lookup by ModuleKey, run over a setup's module list.
        /// </summary>
        private int IndexOfModuleInfo(Cyroto.Common.ContextCache.ModuleInfo moduleInfo, List<Cyroto.Common.ContextCache.ModuleInfo> ModuleList)
        {
            int Index = -1;
            for (int i = 0; i < ModuleList.Count; i++)
            {
                if (ModuleList[i].ModuleKey == moduleInfo.ModuleKey)
                {
                    Index = i;
                }
            }
            return Index;
        }

        private bool AdvancedMode
        {
            get
            {
                return (this.Height == Height1);
            }
        }

        private void setHeight(bool IsAdvancedMode)
        {
            if (IsAdvancedMode)
            {
                this.Height = SystemList.Height1;
            }
            else
            {
                this.Height = SystemList.Height0;
            }
        }

        /// <summary>
        /// Shows or hides the database section and sizes the form to fit. At design scale the
        /// section ends at 572, so the form becomes 604 high. When collapsed, the add button ends
        /// at 322 and the form becomes 354 high.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!this.groupBox_Bottom.Visible)
            {
                this.groupBox_Bottom.Visible = true;
                this.Height = groupBox_Bottom.Bottom + 32;
                this.button1.Text = ((char)199).ToString();
            }
            else
            {
                this.groupBox_Bottom.Visible = false;
                this.Height = Btn_Add.Bottom + 32;
                this.button1.Text = ((char)200).ToString();
            }
            // Re-evaluated after each toggle, so add and delete work only while the section is
            // open.
            this.Btn_Add.Enabled = !ClientLoginInfos.ClientLoginInfo.ISRuntime && this.groupBox_Bottom.Visible;
            this.Btn_Delete.Enabled = !ClientLoginInfos.ClientLoginInfo.ISRuntime && this.groupBox_Bottom.Visible;
        }

        private void listView1_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Loads the modules of the selected setup. Refresh paints the loading text at once,
        /// because ShowModuleList runs on the UI thread and would otherwise hold off painting until
        /// it finishes.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (this.listView1.SelectedItems.Count == 0)
                return;
            this.label_LoadTip.ForeColor = Color.Black;
            this.label_LoadTip.BackColor = Color.Gray;
            this.label_LoadTip.TextAlign = ContentAlignment.MiddleCenter;
            this.label_LoadTip.Text = "加载中...";
            this.label_LoadTip.Refresh();
            this.ShowModuleList(this.listView1.SelectedItems[0]);
            this.label_LoadTip.ForeColor = Color.Black;
            this.label_LoadTip.BackColor = Color.Gray;
            this.label_LoadTip.Text = "完成";
        }

        /// <summary>
        /// Shared handler for all text editors. It writes the edited value into the selected setup
        /// and, when the column is shown, into the row's sub-item named after that column. Changes
        /// stay in memory until the list is saved on add, delete or close.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            var tBox = sender as System.Windows.Forms.TextBox;
            if (this.listView1.SelectedItems.Count == 0)
                return;
            var product = this.listView1.SelectedItems[0].Tag as Cyroto.Common.ContextCache.PruductInfo;
            var item = this.listView1.SelectedItems[0];
            if (tBox == this.tBox_Creator)
            {
                product.PruductGenerateInfo.PruductCreator = this.tBox_Creator.Text;
                if (FindColumnByText("创建者") != null && item.SubItems.ContainsKey("创建者"))
                {
                    item.SubItems["创建者"].Text = this.tBox_Creator.Text;
                }
            }
            else if (tBox == this.tBox_DataInstance)
            {
                product.ConnectionInfo.DataInstance = this.tBox_DataInstance.Text;
                if (FindColumnByText("数据实例") != null && item.SubItems.ContainsKey("数据实例"))
                {
                    item.SubItems["数据实例"].Text = this.tBox_DataInstance.Text;
                }
            }
            else if (tBox == this.tBox_DataPath)
            {
                product.ConnectionInfo.DataPath = this.tBox_DataPath.Text;
                if (FindColumnByText("数据路径") != null && item.SubItems.ContainsKey("数据路径"))
                {
                    item.SubItems["数据路径"].Text = this.tBox_DataPath.Text;
                }
            }
            else if (tBox == this.tBox_DataSource)
            {
                product.ConnectionInfo.DataSource = this.tBox_DataSource.Text;
                if (FindColumnByText("数据源") != null && item.SubItems.ContainsKey("数据源"))
                {
                    item.SubItems["数据源"].Text = this.tBox_DataSource.Text;
                }
            }
            else if (tBox == this.tBox_Password)
            {
                // User name and password have no column to update.
                product.ConnectionInfo.Password = this.tBox_Password.Text;
            }
            else if (tBox == this.tBox_PruductName)
            {
                product.PruductGenerateInfo.PruductName = this.tBox_PruductName.Text;
                if (FindColumnByText("产品名称") != null && item.SubItems.ContainsKey("产品名称"))
                {
                    item.SubItems["产品名称"].Text = this.tBox_PruductName.Text;
                }
            }
            else if (tBox == this.tBox_UserName)
            {
                product.ConnectionInfo.UserName = this.tBox_UserName.Text;
            }
            else if (tBox == this.T_HttpRoot)
            {
                product.ConnectionInfo.WebpageAddress = this.T_HttpRoot.Text;
                if (FindColumnByText("网络地址") != null && item.SubItems.ContainsKey("网络地址"))
                {
                    item.SubItems["网络地址"].Text = this.T_HttpRoot.Text;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for the creation date. The sub-item shows DateTime.ToString in
        /// the current culture.
        /// </summary>
        private void DateTime_ValueChanged(object sender, EventArgs e)
        {
            var tBox = sender as System.Windows.Forms.DateTimePicker;
            if (this.listView1.SelectedItems.Count == 0)
                return;
            var product = this.listView1.SelectedItems[0].Tag as Cyroto.Common.ContextCache.PruductInfo;
            var item = this.listView1.SelectedItems[0];
            if (tBox == this.dateTime_CreateDate)
            {
                product.PruductGenerateInfo.CreateDate = this.dateTime_CreateDate.Value;
                if (FindColumnByText("创建日期") != null && item.SubItems.ContainsKey("创建日期"))
                {
                    item.SubItems["创建日期"].Text = this.dateTime_CreateDate.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for check boxes. Shown columns display 是 or 否.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var tBox = sender as System.Windows.Forms.CheckBox;
            if (this.listView1.SelectedItems.Count == 0)
                return;
            var product = this.listView1.SelectedItems[0].Tag as Cyroto.Common.ContextCache.PruductInfo;
            var item = this.listView1.SelectedItems[0];
            if (tBox == this.Check_IsAttachFile)
            {
                product.ConnectionInfo.IsAttachFile = this.Check_IsAttachFile.Checked;
                if (FindColumnByText("附加文件") != null && item.SubItems.ContainsKey("附加文件"))
                {
                    item.SubItems["附加文件"].Text = this.Check_IsAttachFile.Checked ? "是" : "否";
                }
            }
            else if (tBox == this.Check_IsCsVersion)
            {
                product.ConnectionInfo.IsCsVersion = this.Check_IsCsVersion.Checked;
            }
            else if (tBox == this.Check_IsLocalCache)
            {
                product.ConnectionInfo.IsLocalCache = this.Check_IsLocalCache.Checked;
                if (FindColumnByText("使用本地缓存") != null && item.SubItems.ContainsKey("使用本地缓存"))
                {
                    item.SubItems["使用本地缓存"].Text = this.Check_IsLocalCache.Checked ? "是" : "否";
                }
            }
            else if (tBox == this.Check_IsLocalDll)
            {
                product.ConnectionInfo.IsLocalAssembly = this.Check_IsLocalDll.Checked;
            }
            else if (tBox == this.Check_IsWindowsTrust)
            {
                product.ConnectionInfo.IsWindowsTrust = this.Check_IsWindowsTrust.Checked;
                if (FindColumnByText("集成windows安全") != null && item.SubItems.ContainsKey("集成windows安全"))
                {
                    item.SubItems["集成windows安全"].Text = this.Check_IsWindowsTrust.Checked ? "是" : "否";
                }
            }
            else if (tBox == this.Check_IsLocalService)
            {
                product.ConnectionInfo.IsLocalService = this.Check_IsLocalService.Checked;
                if (FindColumnByText("本地服务") != null && item.SubItems.ContainsKey("本地服务"))
                {
                    item.SubItems["本地服务"].Text = this.Check_IsLocalService.Checked ? "是" : "否";
                }
                // The address box is disabled while the local service is used, matching the check
                // in Btn_Add_Click.
                this.T_HttpRoot.Enabled = !this.Check_IsLocalService.Checked;
            }
        }

        /// <summary>
        /// Stores the combo's SelectedIndex and shows its caption through the lookup tables. For
        /// cBox_DatabaseType at index 1, this is DataBaseTypes[1], mssqlserver2k5, followed by its
        /// TypesDesc caption.
        /// </summary>
        private void ComboBox__SelectedIndexChanged(object sender, EventArgs e)
        {
            var tBox = sender as System.Windows.Forms.ComboBox;
            // While LoadTypeDic binds the combos, no row is selected yet, so the handler returns
            // here.
            if (this.listView1.SelectedItems.Count == 0)
                return;
            var product = this.listView1.SelectedItems[0].Tag as Cyroto.Common.ContextCache.PruductInfo;
            var item = this.listView1.SelectedItems[0];
            if (tBox == this.cBox_Adapter)
            {
                product.ConnectionInfo.Adapter = this.cBox_Adapter.SelectedIndex;
                if (FindColumnByText("适配器") != null && item.SubItems.ContainsKey("适配器"))
                {
                    item.SubItems["适配器"].Text = this.TypesDesc[this.AdterTypes[this.cBox_Adapter.SelectedIndex]];
                }
            }
            else if (tBox == this.cBox_DatabaseType)
            {
                product.ConnectionInfo.DatabaseType = this.cBox_DatabaseType.SelectedIndex;
                if (FindColumnByText("数据库类型") != null && item.SubItems.ContainsKey("数据库类型"))
                {
                    item.SubItems["数据库类型"].Text = this.TypesDesc[this.DataBaseTypes[this.cBox_DatabaseType.SelectedIndex]];
                }
            }
        }

        /// <summary>
        /// Order matters here. BtnOK_Click first makes the highlighted row the checked one. The
        /// checked setup's module keys are then published as SolutionTopNode, or an empty list when
        /// nothing is checked. Only after that are the layout, the setup list and the active config
        /// saved.
        /// </summary>
        private void SystemList_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.BtnOK_Click(this.BtnOK, new EventArgs());
            if (this.listView1.CheckedItems.Count > 0)
            {
                var ProductInfo = this.listView1.CheckedItems[0].Tag as Cyroto.Common.ContextCache.PruductInfo;
                List<string> list = new List<string>();
                foreach (var item in ProductInfo.ModuleList)
                {
                    list.Add(item.ModuleKey);
                }
                ClientLoginInfos.ClientLoginInfo.SolutionTopNode = list;
            }
            else
            {
                ClientLoginInfos.ClientLoginInfo.SolutionTopNode = new List<string>();
            }
            this.SaveAsXml(this.LocalXmlFileName);
            this.SavePruductsAsXml();
            this.SaveActivePruductInfoAsXml();
        }
    }
}

/*
 * Runs a wizard that builds a deployment solution. The user picks new or existing, enters the
 * database and product details, arranges folders and resources into a tree, sets the shortcut and
 * icon, and chooses a .yso file name. The Mark property is the one bridge between the controls and
 * the saved XML DataSet: its getter reads every control and the navigation tree, and its setter
 * fills them again from an opened file. SaveSolution writes Mark to the chosen path. Excute then
 * exports the configuration, database files and table data into the Setup folder, and Package
 * bundles that folder into an .exe or .bak next to the solution file.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Client;

//展开和关闭折叠加载表单 

//业务UI节点树管理
using Cyroto.Client.BizUIS;

//各种数据输入控件
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.Wizard;

using PackageTool;
using System.Text.RegularExpressions;
using System.Threading;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Wizard form whose pages are wired through CloseFromNext, CloseFromBack and ShowFromNext
    /// handlers. A handler that sets e.Page to a page keeps the user on that page or sends them to
    /// it.
    /// </summary>
    public class SetupWizard : Cyroto.Client.BizUI.UIBase.WizardBase
    {
        #region 设计时变量
        private System.ComponentModel.IContainer components = null;
        private IS.VELVETO.WinUI.Wizard.WizardPage wizardPage_FileName;
        private IS.VELVETO.WinUI.Wizard.WizardPage wizardPage_SelectResources;
        private IS.VELVETO.WinUI.Wizard.WizardPage wizardPage_SelectDataBase;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private IS.VELVETO.WinUI.Wizard.WizardPage wizardPage_Finished;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBox_DataBase;
        private Label label7;
        private WizardPage wizardPage_EditType;
        private WizardPage wizardPage_ShortCut;
        private Panel panel6;
        private Label label12;
        private Label label13;
        private Panel panel5;
        private Label label10;
        private Label label11;
        private Label label14;
        private ButtonEdit buttonEdit_SolusionName;
        private RadioButton radioButton_Exit;
        private RadioButton radioButton_New;
        private ButtonEdit buttonEdit_FileName;
        private Label label15;
        private Label label16;
        private ComboBox comboBox_ClientTrees;
        private GroupBox groupBox2;
        private TreeView treeView_NavTree;
        private GroupBox groupBox1;
        private TreeView treeView_Resources;
        private CheckBox checkBox_Desktop;
        private Label label17;
        private Label label18;
        private CheckBox checkBox_ShortCut;
        private CheckBox checkBox_StartMenu;
        private PictureBox pictureBox_ICO;
        private ButtonEdit buttonEdit_IcoFileName;
        private TextBox textBox_ShorCutName;
        private Label label19;
        private Panel panel7;
        private ContextMenuStrip contextMenuStrip_Nav;
        private ToolStripMenuItem 添加AToolStripMenuItem;
        private ToolStripMenuItem 修改MToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private Panel panel8;
        private RadioButton radioButton_Bak;
        private RadioButton radioButton_Exe;
        private Button button_Excute;
        private Label label21;
        private Label label20;
        private ProgressBar progressBar_Sub;
        private ProgressBar progressBar_Main;
        private TextBox textBox_Developer;
        private Label label24;
        private TextBox textBox_ParogramName;
        private Label label23;
        private TextBox textBox_Address;
        private Label label27;
        private TextBox textBox_Web;
        private Label label26;
        private TextBox textBox_Telephone;
        private Label label25;
        /// <summary>
        /// Version spinner with one decimal place. The designer value built from {10,0,0,65536} is
        /// 10 with a scale of 1, which is 1.0. Mark stores it with decimal.ToString and the setter
        /// reads it back with decimal.Parse.
        /// </summary>
        private NumericUpDown numericUpDown_Version;
        private Label label22;
        private Label label29;
        private Label label28;
        private Label label32;
        private Label label31;
        private Label label30;
        private ComboBox comboBox_VersionType;
        private TextBox textBox_ProgramType;
        private CheckBox checkBox_Reg;
        private TextBox textBox_ProgramPrice;
        private TextBox textBox_RegPeriod;
        # endregion 设计时变量

        /// <summary>
        /// 选择字段和字段类型
        /// </summary>
        private Cyroto.Norm.UniversalNorm.Controls.SelectColumnsCtrl ColumnsCtrl;
        //拖放需要处理的节点配置
        private Dictionary<string, string> TreeAssTagers;
        //拖放需要处理的节点配置
        private Dictionary<string, string> TreeDragTagers;
        //快捷方式图标
        private Icon AssIcon;

        #region 外部接口

        # region 临时变量
        /// <summary>
        /// 部署方案的GUID
        /// </summary>
        public string PackageID = "";
        #endregion
        # endregion

        /// <summary>
        /// Disposes the designer container only when disposing is true, then lets the base wizard
        /// release its own resources.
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
        /// <summary>
        /// Designer layout. The order of MyWizard.Pages sets the navigation: EditType,
        /// SelectDataBase, SelectResources, ShortCut, FileName, Finished. The order of Controls.Add
        /// does not affect navigation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject3 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.wizardPage_SelectDataBase = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.textBox_RegPeriod = new System.Windows.Forms.TextBox();
            this.textBox_ProgramPrice = new System.Windows.Forms.TextBox();
            this.checkBox_Reg = new System.Windows.Forms.CheckBox();
            this.comboBox_VersionType = new System.Windows.Forms.ComboBox();
            this.textBox_ProgramType = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.textBox_Address = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.textBox_Web = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.textBox_Telephone = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.numericUpDown_Version = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.textBox_Developer = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.textBox_ParogramName = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.comboBox_DataBase = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.wizardPage_SelectResources = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.treeView_NavTree = new System.Windows.Forms.TreeView();
            this.contextMenuStrip_Nav = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.修改MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.treeView_Resources = new System.Windows.Forms.TreeView();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBox_ClientTrees = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.wizardPage_FileName = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.label15 = new System.Windows.Forms.Label();
            this.buttonEdit_FileName = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.wizardPage_Finished = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.progressBar_Sub = new System.Windows.Forms.ProgressBar();
            this.progressBar_Main = new System.Windows.Forms.ProgressBar();
            this.panel8 = new System.Windows.Forms.Panel();
            this.button_Excute = new System.Windows.Forms.Button();
            this.radioButton_Bak = new System.Windows.Forms.RadioButton();
            this.radioButton_Exe = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.wizardPage_EditType = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.panel7 = new System.Windows.Forms.Panel();
            this.radioButton_New = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.radioButton_Exit = new System.Windows.Forms.RadioButton();
            this.buttonEdit_SolusionName = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.wizardPage_ShortCut = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.checkBox_ShortCut = new System.Windows.Forms.CheckBox();
            this.checkBox_StartMenu = new System.Windows.Forms.CheckBox();
            this.checkBox_Desktop = new System.Windows.Forms.CheckBox();
            this.textBox_ShorCutName = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.pictureBox_ICO = new System.Windows.Forms.PictureBox();
            this.buttonEdit_IcoFileName = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.label18 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.MyWizard.SuspendLayout();
            this.wizardPage_SelectDataBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Version)).BeginInit();
            this.panel1.SuspendLayout();
            this.wizardPage_SelectResources.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.contextMenuStrip_Nav.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.wizardPage_FileName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_FileName.Properties)).BeginInit();
            this.panel3.SuspendLayout();
            this.wizardPage_Finished.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel4.SuspendLayout();
            this.wizardPage_EditType.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_SolusionName.Properties)).BeginInit();
            this.panel5.SuspendLayout();
            this.wizardPage_ShortCut.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ICO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_IcoFileName.Properties)).BeginInit();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // MyWizard
            // 
            this.MyWizard.Controls.Add(this.wizardPage_SelectResources);
            this.MyWizard.Controls.Add(this.wizardPage_SelectDataBase);
            this.MyWizard.Controls.Add(this.wizardPage_EditType);
            this.MyWizard.Controls.Add(this.wizardPage_Finished);
            this.MyWizard.Controls.Add(this.wizardPage_FileName);
            this.MyWizard.Controls.Add(this.wizardPage_ShortCut);
            this.MyWizard.Pages.AddRange(new IS.VELVETO.WinUI.Wizard.WizardPage[] {
            this.wizardPage_EditType,
            this.wizardPage_SelectDataBase,
            this.wizardPage_SelectResources,
            this.wizardPage_ShortCut,
            this.wizardPage_FileName,
            this.wizardPage_Finished});
            this.MyWizard.Size = new System.Drawing.Size(636, 337);
            // 
            // wizardPage_SelectDataBase
            // 
            this.wizardPage_SelectDataBase.Controls.Add(this.textBox_RegPeriod);
            this.wizardPage_SelectDataBase.Controls.Add(this.textBox_ProgramPrice);
            this.wizardPage_SelectDataBase.Controls.Add(this.checkBox_Reg);
            this.wizardPage_SelectDataBase.Controls.Add(this.comboBox_VersionType);
            this.wizardPage_SelectDataBase.Controls.Add(this.textBox_ProgramType);
            this.wizardPage_SelectDataBase.Controls.Add(this.label32);
            this.wizardPage_SelectDataBase.Controls.Add(this.label31);
            this.wizardPage_SelectDataBase.Controls.Add(this.label30);
            this.wizardPage_SelectDataBase.Controls.Add(this.label29);
            this.wizardPage_SelectDataBase.Controls.Add(this.label28);
            this.wizardPage_SelectDataBase.Controls.Add(this.textBox_Address);
            this.wizardPage_SelectDataBase.Controls.Add(this.label27);
            this.wizardPage_SelectDataBase.Controls.Add(this.textBox_Web);
            this.wizardPage_SelectDataBase.Controls.Add(this.label26);
            this.wizardPage_SelectDataBase.Controls.Add(this.textBox_Telephone);
            this.wizardPage_SelectDataBase.Controls.Add(this.label25);
            this.wizardPage_SelectDataBase.Controls.Add(this.numericUpDown_Version);
            this.wizardPage_SelectDataBase.Controls.Add(this.label22);
            this.wizardPage_SelectDataBase.Controls.Add(this.textBox_Developer);
            this.wizardPage_SelectDataBase.Controls.Add(this.label24);
            this.wizardPage_SelectDataBase.Controls.Add(this.textBox_ParogramName);
            this.wizardPage_SelectDataBase.Controls.Add(this.label23);
            this.wizardPage_SelectDataBase.Controls.Add(this.comboBox_DataBase);
            this.wizardPage_SelectDataBase.Controls.Add(this.label7);
            this.wizardPage_SelectDataBase.Controls.Add(this.panel1);
            this.wizardPage_SelectDataBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage_SelectDataBase.IsFinishPage = false;
            this.wizardPage_SelectDataBase.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_SelectDataBase.Name = "wizardPage_SelectDataBase";
            this.wizardPage_SelectDataBase.Size = new System.Drawing.Size(636, 289);
            this.wizardPage_SelectDataBase.TabIndex = 1;
            this.wizardPage_SelectDataBase.CloseFromNext += new IS.VELVETO.WinUI.Wizard.PageEventHandler(this.wizardPage_SelectDataBase_CloseFromNext);
            // 
            // textBox_RegPeriod
            // 
            this.textBox_RegPeriod.Location = new System.Drawing.Point(372, 201);
            this.textBox_RegPeriod.Name = "textBox_RegPeriod";
            this.textBox_RegPeriod.Size = new System.Drawing.Size(173, 21);
            this.textBox_RegPeriod.TabIndex = 28;
            // 
            // textBox_ProgramPrice
            // 
            this.textBox_ProgramPrice.Location = new System.Drawing.Point(92, 228);
            this.textBox_ProgramPrice.Name = "textBox_ProgramPrice";
            this.textBox_ProgramPrice.Size = new System.Drawing.Size(452, 21);
            this.textBox_ProgramPrice.TabIndex = 27;
            // 
            // checkBox_Reg
            // 
            this.checkBox_Reg.AutoSize = true;
            this.checkBox_Reg.Location = new System.Drawing.Point(112, 200);
            this.checkBox_Reg.Name = "checkBox_Reg";
            this.checkBox_Reg.Size = new System.Drawing.Size(74, 17);
            this.checkBox_Reg.TabIndex = 26;
            this.checkBox_Reg.Text = "需要注册";
            this.checkBox_Reg.UseVisualStyleBackColor = true;
            // 
            // comboBox_VersionType
            // 
            this.comboBox_VersionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_VersionType.Location = new System.Drawing.Point(93, 132);
            this.comboBox_VersionType.Name = "comboBox_VersionType";
            this.comboBox_VersionType.Size = new System.Drawing.Size(171, 21);
            this.comboBox_VersionType.TabIndex = 25;
            // 
            // textBox_ProgramType
            // 
            this.textBox_ProgramType.Location = new System.Drawing.Point(372, 75);
            this.textBox_ProgramType.Name = "textBox_ProgramType";
            this.textBox_ProgramType.Size = new System.Drawing.Size(172, 21);
            this.textBox_ProgramType.TabIndex = 24;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(12, 231);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(55, 13);
            this.label32.TabIndex = 23;
            this.label32.Text = "价格(元):";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(269, 78);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(73, 13);
            this.label31.TabIndex = 22;
            this.label31.Text = "程序标记(&P):";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(269, 204);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(103, 13);
            this.label30.TabIndex = 21;
            this.label30.Text = "注册有效期限(天):";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(9, 204);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(97, 13);
            this.label29.TabIndex = 20;
            this.label29.Text = "是否需要注册(&T):";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(9, 138);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(73, 13);
            this.label28.TabIndex = 19;
            this.label28.Text = "版本类型(&T):";
            // 
            // textBox_Address
            // 
            this.textBox_Address.Location = new System.Drawing.Point(93, 258);
            this.textBox_Address.Name = "textBox_Address";
            this.textBox_Address.Size = new System.Drawing.Size(452, 21);
            this.textBox_Address.TabIndex = 18;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(12, 258);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(74, 13);
            this.label27.TabIndex = 17;
            this.label27.Text = "联系地址(&A):";
            // 
            // textBox_Web
            // 
            this.textBox_Web.Location = new System.Drawing.Point(93, 165);
            this.textBox_Web.Name = "textBox_Web";
            this.textBox_Web.Size = new System.Drawing.Size(172, 21);
            this.textBox_Web.TabIndex = 16;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(9, 168);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(77, 13);
            this.label26.TabIndex = 15;
            this.label26.Text = "服务网址(&W):";
            // 
            // textBox_Telephone
            // 
            this.textBox_Telephone.Location = new System.Drawing.Point(373, 165);
            this.textBox_Telephone.Name = "textBox_Telephone";
            this.textBox_Telephone.Size = new System.Drawing.Size(172, 21);
            this.textBox_Telephone.TabIndex = 14;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(270, 171);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(73, 13);
            this.label25.TabIndex = 13;
            this.label25.Text = "服务电话(&T):";
            // 
            // numericUpDown_Version
            // 
            this.numericUpDown_Version.DecimalPlaces = 1;
            this.numericUpDown_Version.Location = new System.Drawing.Point(373, 133);
            this.numericUpDown_Version.Name = "numericUpDown_Version";
            this.numericUpDown_Version.Size = new System.Drawing.Size(172, 21);
            this.numericUpDown_Version.TabIndex = 12;
            this.numericUpDown_Version.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(269, 138);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(61, 13);
            this.label22.TabIndex = 11;
            this.label22.Text = "版本号(&V):";
            // 
            // textBox_Developer
            // 
            this.textBox_Developer.Location = new System.Drawing.Point(92, 102);
            this.textBox_Developer.Name = "textBox_Developer";
            this.textBox_Developer.Size = new System.Drawing.Size(172, 21);
            this.textBox_Developer.TabIndex = 6;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(9, 108);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(62, 13);
            this.label24.TabIndex = 5;
            this.label24.Text = "开发商(&D):";
            // 
            // textBox_ParogramName
            // 
            this.textBox_ParogramName.Location = new System.Drawing.Point(92, 75);
            this.textBox_ParogramName.Name = "textBox_ParogramName";
            this.textBox_ParogramName.Size = new System.Drawing.Size(172, 21);
            this.textBox_ParogramName.TabIndex = 4;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(9, 78);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(74, 13);
            this.label23.TabIndex = 3;
            this.label23.Text = "程序名称(&N):";
            // 
            // comboBox_DataBase
            // 
            this.comboBox_DataBase.FormattingEnabled = true;
            this.comboBox_DataBase.Location = new System.Drawing.Point(372, 102);
            this.comboBox_DataBase.Name = "comboBox_DataBase";
            this.comboBox_DataBase.Size = new System.Drawing.Size(172, 21);
            this.comboBox_DataBase.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(270, 110);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(85, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "数据库类型(&T):";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(636, 64);
            this.panel1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "选择您要使用的数据库";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "选择数据库";
            // 
            // wizardPage_SelectResources
            // 
            this.wizardPage_SelectResources.Controls.Add(this.groupBox2);
            this.wizardPage_SelectResources.Controls.Add(this.groupBox1);
            this.wizardPage_SelectResources.Controls.Add(this.panel2);
            this.wizardPage_SelectResources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage_SelectResources.IsFinishPage = false;
            this.wizardPage_SelectResources.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_SelectResources.Name = "wizardPage_SelectResources";
            this.wizardPage_SelectResources.Size = new System.Drawing.Size(636, 289);
            this.wizardPage_SelectResources.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.treeView_NavTree);
            this.groupBox2.Location = new System.Drawing.Point(0, 73);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(315, 216);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "安装列表";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 19);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(295, 13);
            this.label17.TabIndex = 5;
            this.label17.Text = "点击右设计文件夹，然后从右边拖放资源到文件夹下。";
            // 
            // treeView_NavTree
            // 
            this.treeView_NavTree.ContextMenuStrip = this.contextMenuStrip_Nav;
            this.treeView_NavTree.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.treeView_NavTree.LabelEdit = true;
            this.treeView_NavTree.Location = new System.Drawing.Point(3, 46);
            this.treeView_NavTree.Name = "treeView_NavTree";
            this.treeView_NavTree.Size = new System.Drawing.Size(309, 167);
            this.treeView_NavTree.TabIndex = 4;
            this.treeView_NavTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_NavTree_AfterLabelEdit);
            // 
            // contextMenuStrip_Nav
            // 
            this.contextMenuStrip_Nav.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加AToolStripMenuItem,
            this.toolStripMenuItem1,
            this.修改MToolStripMenuItem});
            this.contextMenuStrip_Nav.Name = "contextMenuStrip_Nav";
            this.contextMenuStrip_Nav.Size = new System.Drawing.Size(149, 54);
            // 
            // 添加AToolStripMenuItem
            // 
            this.添加AToolStripMenuItem.Name = "添加AToolStripMenuItem";
            this.添加AToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.添加AToolStripMenuItem.Text = "添加文件夹[&A]";
            this.添加AToolStripMenuItem.Click += new System.EventHandler(this.添加AToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(145, 6);
            // 
            // 修改MToolStripMenuItem
            // 
            this.修改MToolStripMenuItem.Name = "修改MToolStripMenuItem";
            this.修改MToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.修改MToolStripMenuItem.Text = "删除[&D]";
            this.修改MToolStripMenuItem.Click += new System.EventHandler(this.修改MToolStripMenuItem_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.treeView_Resources);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.comboBox_ClientTrees);
            this.groupBox1.Location = new System.Drawing.Point(321, 73);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(312, 216);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "可用资源";
            // 
            // treeView_Resources
            // 
            this.treeView_Resources.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.treeView_Resources.Location = new System.Drawing.Point(3, 46);
            this.treeView_Resources.Name = "treeView_Resources";
            this.treeView_Resources.Size = new System.Drawing.Size(306, 167);
            this.treeView_Resources.TabIndex = 4;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(86, 13);
            this.label16.TabIndex = 2;
            this.label16.Text = "运行时资源(&R):";
            // 
            // comboBox_ClientTrees
            // 
            this.comboBox_ClientTrees.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ClientTrees.FormattingEnabled = true;
            this.comboBox_ClientTrees.Location = new System.Drawing.Point(98, 19);
            this.comboBox_ClientTrees.Name = "comboBox_ClientTrees";
            this.comboBox_ClientTrees.Size = new System.Drawing.Size(211, 21);
            this.comboBox_ClientTrees.TabIndex = 3;
            this.comboBox_ClientTrees.SelectedIndexChanged += new System.EventHandler(this.comboBox_ClientTrees_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(636, 64);
            this.panel2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(621, 27);
            this.label3.TabIndex = 1;
            this.label3.Text = "设置在运行时如何显示您设计的内容";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(12, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 14);
            this.label4.TabIndex = 0;
            this.label4.Text = "设计运行模块";
            // 
            // wizardPage_FileName
            // 
            this.wizardPage_FileName.Controls.Add(this.label15);
            this.wizardPage_FileName.Controls.Add(this.buttonEdit_FileName);
            this.wizardPage_FileName.Controls.Add(this.panel3);
            this.wizardPage_FileName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage_FileName.IsFinishPage = false;
            this.wizardPage_FileName.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_FileName.Name = "wizardPage_FileName";
            this.wizardPage_FileName.Size = new System.Drawing.Size(636, 289);
            this.wizardPage_FileName.TabIndex = 3;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(76, 124);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(57, 13);
            this.label15.TabIndex = 6;
            this.label15.Text = "文件名(&F)";
            // 
            // buttonEdit_FileName
            // 
            this.buttonEdit_FileName.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.buttonEdit_FileName.EditValue = valueObject1;
            this.buttonEdit_FileName.Location = new System.Drawing.Point(76, 160);
            this.buttonEdit_FileName.Name = "buttonEdit_FileName";
            this.buttonEdit_FileName.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.buttonEdit_FileName.Size = new System.Drawing.Size(267, 20);
            this.buttonEdit_FileName.TabIndex = 5;
            this.buttonEdit_FileName.Value = "";
            this.buttonEdit_FileName.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_FileName_ButtonClick);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(636, 64);
            this.panel3.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(621, 27);
            this.label5.TabIndex = 1;
            this.label5.Text = "输入安装文件的名称";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(12, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 14);
            this.label6.TabIndex = 0;
            this.label6.Text = "设置文件名称";
            // 
            // wizardPage_Finished
            // 
            this.wizardPage_Finished.Controls.Add(this.label21);
            this.wizardPage_Finished.Controls.Add(this.label20);
            this.wizardPage_Finished.Controls.Add(this.progressBar_Sub);
            this.wizardPage_Finished.Controls.Add(this.progressBar_Main);
            this.wizardPage_Finished.Controls.Add(this.panel8);
            this.wizardPage_Finished.Controls.Add(this.panel4);
            this.wizardPage_Finished.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage_Finished.IsFinishPage = false;
            this.wizardPage_Finished.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_Finished.Name = "wizardPage_Finished";
            this.wizardPage_Finished.Size = new System.Drawing.Size(620, 318);
            this.wizardPage_Finished.TabIndex = 4;
            this.wizardPage_Finished.CloseFromBack += new IS.VELVETO.WinUI.Wizard.PageEventHandler(this.wizardPage_Finished_CloseFromBack);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(44, 244);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(43, 13);
            this.label21.TabIndex = 8;
            this.label21.Text = "子进度";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(44, 205);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(43, 13);
            this.label20.TabIndex = 7;
            this.label20.Text = "主进度";
            // 
            // progressBar_Sub
            // 
            this.progressBar_Sub.Location = new System.Drawing.Point(47, 260);
            this.progressBar_Sub.Name = "progressBar_Sub";
            this.progressBar_Sub.Size = new System.Drawing.Size(589, 15);
            this.progressBar_Sub.TabIndex = 6;
            // 
            // progressBar_Main
            // 
            this.progressBar_Main.Location = new System.Drawing.Point(47, 221);
            this.progressBar_Main.Name = "progressBar_Main";
            this.progressBar_Main.Size = new System.Drawing.Size(589, 15);
            this.progressBar_Main.TabIndex = 5;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.button_Excute);
            this.panel8.Controls.Add(this.radioButton_Bak);
            this.panel8.Controls.Add(this.radioButton_Exe);
            this.panel8.Location = new System.Drawing.Point(15, 70);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(618, 121);
            this.panel8.TabIndex = 4;
            // 
            // button_Excute
            // 
            this.button_Excute.Location = new System.Drawing.Point(29, 86);
            this.button_Excute.Name = "button_Excute";
            this.button_Excute.Size = new System.Drawing.Size(75, 23);
            this.button_Excute.TabIndex = 5;
            this.button_Excute.Text = "生成(&E)";
            this.button_Excute.UseVisualStyleBackColor = true;
            this.button_Excute.Click += new System.EventHandler(this.button_Excute_Click);
            // 
            // radioButton_Bak
            // 
            this.radioButton_Bak.AutoSize = true;
            this.radioButton_Bak.Location = new System.Drawing.Point(29, 54);
            this.radioButton_Bak.Name = "radioButton_Bak";
            this.radioButton_Bak.Size = new System.Drawing.Size(150, 17);
            this.radioButton_Bak.TabIndex = 1;
            this.radioButton_Bak.Text = "生成备份模块（*.BAK）";
            this.radioButton_Bak.UseVisualStyleBackColor = true;
            // 
            // radioButton_Exe
            // 
            this.radioButton_Exe.AutoSize = true;
            this.radioButton_Exe.Checked = true;
            this.radioButton_Exe.Location = new System.Drawing.Point(29, 20);
            this.radioButton_Exe.Name = "radioButton_Exe";
            this.radioButton_Exe.Size = new System.Drawing.Size(149, 17);
            this.radioButton_Exe.TabIndex = 0;
            this.radioButton_Exe.TabStop = true;
            this.radioButton_Exe.Text = "生成安装文件（*.EXE）";
            this.radioButton_Exe.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label8);
            this.panel4.Controls.Add(this.label9);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(620, 64);
            this.panel4.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 31);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(621, 27);
            this.label8.TabIndex = 1;
            this.label8.Text = "点击生成按钮生成文件；点击完成按钮，结束本次操作";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(12, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(37, 14);
            this.label9.TabIndex = 0;
            this.label9.Text = "完成";
            // 
            // wizardPage_EditType
            // 
            this.wizardPage_EditType.Controls.Add(this.panel7);
            this.wizardPage_EditType.Controls.Add(this.panel5);
            this.wizardPage_EditType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage_EditType.IsFinishPage = false;
            this.wizardPage_EditType.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_EditType.Name = "wizardPage_EditType";
            this.wizardPage_EditType.Size = new System.Drawing.Size(636, 289);
            this.wizardPage_EditType.TabIndex = 5;
            this.wizardPage_EditType.CloseFromNext += new IS.VELVETO.WinUI.Wizard.PageEventHandler(this.wizardPage_EditType_CloseFromNext);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.radioButton_New);
            this.panel7.Controls.Add(this.label14);
            this.panel7.Controls.Add(this.radioButton_Exit);
            this.panel7.Controls.Add(this.buttonEdit_SolusionName);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 64);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(636, 225);
            this.panel7.TabIndex = 6;
            // 
            // radioButton_New
            // 
            this.radioButton_New.AutoSize = true;
            this.radioButton_New.Checked = true;
            this.radioButton_New.Location = new System.Drawing.Point(76, 27);
            this.radioButton_New.Name = "radioButton_New";
            this.radioButton_New.Size = new System.Drawing.Size(97, 17);
            this.radioButton_New.TabIndex = 2;
            this.radioButton_New.TabStop = true;
            this.radioButton_New.Text = "新建部署方案";
            this.radioButton_New.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(53, 57);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(0, 13);
            this.label14.TabIndex = 5;
            // 
            // radioButton_Exit
            // 
            this.radioButton_Exit.AutoSize = true;
            this.radioButton_Exit.Location = new System.Drawing.Point(76, 61);
            this.radioButton_Exit.Name = "radioButton_Exit";
            this.radioButton_Exit.Size = new System.Drawing.Size(121, 17);
            this.radioButton_Exit.TabIndex = 3;
            this.radioButton_Exit.Text = "编辑现有部署方案";
            this.radioButton_Exit.UseVisualStyleBackColor = true;
            this.radioButton_Exit.CheckedChanged += new System.EventHandler(this.radioButton_Exit_CheckedChanged);
            // 
            // buttonEdit_SolusionName
            // 
            this.buttonEdit_SolusionName.DisplayText = "";
            valueObject2.DisplayText = "";
            valueObject2.EditValue = "";
            this.buttonEdit_SolusionName.EditValue = valueObject2;
            this.buttonEdit_SolusionName.Location = new System.Drawing.Point(76, 96);
            this.buttonEdit_SolusionName.Name = "buttonEdit_SolusionName";
            this.buttonEdit_SolusionName.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.buttonEdit_SolusionName.Properties.Enabled = false;
            this.buttonEdit_SolusionName.Size = new System.Drawing.Size(267, 20);
            this.buttonEdit_SolusionName.TabIndex = 4;
            this.buttonEdit_SolusionName.Value = "";
            this.buttonEdit_SolusionName.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_SolusionName_ButtonClick);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.label10);
            this.panel5.Controls.Add(this.label11);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(636, 64);
            this.panel5.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 31);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(271, 13);
            this.label10.TabIndex = 1;
            this.label10.Text = "您是新建一个部署方案还是编辑现有的部署方案？";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(12, 9);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(67, 14);
            this.label11.TabIndex = 0;
            this.label11.Text = "向导类型";
            // 
            // wizardPage_ShortCut
            // 
            this.wizardPage_ShortCut.Controls.Add(this.checkBox_ShortCut);
            this.wizardPage_ShortCut.Controls.Add(this.checkBox_StartMenu);
            this.wizardPage_ShortCut.Controls.Add(this.checkBox_Desktop);
            this.wizardPage_ShortCut.Controls.Add(this.textBox_ShorCutName);
            this.wizardPage_ShortCut.Controls.Add(this.label19);
            this.wizardPage_ShortCut.Controls.Add(this.pictureBox_ICO);
            this.wizardPage_ShortCut.Controls.Add(this.buttonEdit_IcoFileName);
            this.wizardPage_ShortCut.Controls.Add(this.label18);
            this.wizardPage_ShortCut.Controls.Add(this.panel6);
            this.wizardPage_ShortCut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage_ShortCut.IsFinishPage = false;
            this.wizardPage_ShortCut.Location = new System.Drawing.Point(0, 0);
            this.wizardPage_ShortCut.Name = "wizardPage_ShortCut";
            this.wizardPage_ShortCut.Size = new System.Drawing.Size(636, 289);
            this.wizardPage_ShortCut.TabIndex = 6;
            // 
            // checkBox_ShortCut
            // 
            this.checkBox_ShortCut.AutoSize = true;
            this.checkBox_ShortCut.Location = new System.Drawing.Point(15, 138);
            this.checkBox_ShortCut.Name = "checkBox_ShortCut";
            this.checkBox_ShortCut.Size = new System.Drawing.Size(122, 17);
            this.checkBox_ShortCut.TabIndex = 7;
            this.checkBox_ShortCut.Text = "快速启动快捷方式";
            this.checkBox_ShortCut.UseVisualStyleBackColor = true;
            // 
            // checkBox_StartMenu
            // 
            this.checkBox_StartMenu.AutoSize = true;
            this.checkBox_StartMenu.Location = new System.Drawing.Point(15, 108);
            this.checkBox_StartMenu.Name = "checkBox_StartMenu";
            this.checkBox_StartMenu.Size = new System.Drawing.Size(122, 17);
            this.checkBox_StartMenu.TabIndex = 6;
            this.checkBox_StartMenu.Text = "开始菜单快捷方式";
            this.checkBox_StartMenu.UseVisualStyleBackColor = true;
            // 
            // checkBox_Desktop
            // 
            this.checkBox_Desktop.AutoSize = true;
            this.checkBox_Desktop.Checked = true;
            this.checkBox_Desktop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Desktop.Enabled = false;
            this.checkBox_Desktop.Location = new System.Drawing.Point(15, 78);
            this.checkBox_Desktop.Name = "checkBox_Desktop";
            this.checkBox_Desktop.Size = new System.Drawing.Size(98, 17);
            this.checkBox_Desktop.TabIndex = 5;
            this.checkBox_Desktop.Text = "桌面快捷方式";
            this.checkBox_Desktop.UseVisualStyleBackColor = true;
            // 
            // textBox_ShorCutName
            // 
            this.textBox_ShorCutName.Location = new System.Drawing.Point(350, 102);
            this.textBox_ShorCutName.Name = "textBox_ShorCutName";
            this.textBox_ShorCutName.Size = new System.Drawing.Size(267, 21);
            this.textBox_ShorCutName.TabIndex = 12;
            this.textBox_ShorCutName.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_ShorCutName_Validating);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(347, 78);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(98, 13);
            this.label19.TabIndex = 11;
            this.label19.Text = "快捷方式名称(&N):";
            // 
            // pictureBox_ICO
            // 
            this.pictureBox_ICO.Location = new System.Drawing.Point(350, 194);
            this.pictureBox_ICO.Name = "pictureBox_ICO";
            this.pictureBox_ICO.Size = new System.Drawing.Size(32, 32);
            this.pictureBox_ICO.TabIndex = 10;
            this.pictureBox_ICO.TabStop = false;
            this.pictureBox_ICO.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_ICO_Paint);
            // 
            // buttonEdit_IcoFileName
            // 
            this.buttonEdit_IcoFileName.DisplayText = "";
            valueObject3.DisplayText = "";
            valueObject3.EditValue = "";
            this.buttonEdit_IcoFileName.EditValue = valueObject3;
            this.buttonEdit_IcoFileName.Location = new System.Drawing.Point(350, 167);
            this.buttonEdit_IcoFileName.Name = "buttonEdit_IcoFileName";
            this.buttonEdit_IcoFileName.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.buttonEdit_IcoFileName.Properties.ReadOnly = true;
            this.buttonEdit_IcoFileName.Size = new System.Drawing.Size(267, 20);
            this.buttonEdit_IcoFileName.TabIndex = 9;
            this.buttonEdit_IcoFileName.Value = "";
            this.buttonEdit_IcoFileName.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_IcoFileName_ButtonClick);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(347, 142);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(71, 13);
            this.label18.TabIndex = 8;
            this.label18.Text = "图标文件(&I):";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label12);
            this.panel6.Controls.Add(this.label13);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(636, 64);
            this.panel6.TabIndex = 4;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(12, 31);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(621, 27);
            this.label12.TabIndex = 1;
            this.label12.Text = "设置桌面快捷方式和开始菜单快捷方式";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label13.Location = new System.Drawing.Point(12, 9);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(67, 14);
            this.label13.TabIndex = 0;
            this.label13.Text = "快捷方式";
            // 
            // SetupWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 340);
            this.Name = "SetupWizard";
            this.ShowInTaskbar = false;
            this.Text = "部署向导";
            this.Controls.SetChildIndex(this.MyWizard, 0);
            this.MyWizard.ResumeLayout(false);
            this.wizardPage_SelectDataBase.ResumeLayout(false);
            this.wizardPage_SelectDataBase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Version)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.wizardPage_SelectResources.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.contextMenuStrip_Nav.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.wizardPage_FileName.ResumeLayout(false);
            this.wizardPage_FileName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_FileName.Properties)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.wizardPage_Finished.ResumeLayout(false);
            this.wizardPage_Finished.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.wizardPage_EditType.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_SolusionName.Properties)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.wizardPage_ShortCut.ResumeLayout(false);
            this.wizardPage_ShortCut.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ICO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_IcoFileName.Properties)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public SetupWizard()
        {
            // Must run first so every control field exists before the constructor below attaches
            // handlers to them.
            InitializeComponent();

            BizCommon.TitleImage(this);
            // This control is only queried by the SelectResources next-check through
            // CheckSelected.
            ColumnsCtrl = new Cyroto.Norm.UniversalNorm.Controls.SelectColumnsCtrl();

            //加载数据表
            this.Load += new EventHandler(TreeWizard_Load);
            //完成
            this.MyWizard.FinishButtonClick += new IS.VELVETO.WinUI.Wizard.FinishClickHandle(MyWizard_FinishButtonClick);
            //取消
            this.MyWizard.CloseFromCancel += new CancelEventHandler(MyWizard_CloseFromCancel);
            //选择表单显示
            this.wizardPage_SelectDataBase.ShowFromBack += new EventHandler(wizardPage_SelectTbl_ShowFromBack);
            //选择表单验证
            this.wizardPage_SelectDataBase.CloseFromNext += new IS.VELVETO.WinUI.Wizard.PageEventHandler(wizardPage_SelectTbl_CloseFromNext);

            //选择列显示
            this.wizardPage_SelectResources.ShowFromNext += new EventHandler(wizardPage_SelectField_ShowFromNext);
            //选择列验证
            this.wizardPage_SelectResources.CloseFromNext += new IS.VELVETO.WinUI.Wizard.PageEventHandler(wizardPage_SelectField_CloseFromNext);

            //树名称验证
            this.wizardPage_FileName.CloseFromNext += new IS.VELVETO.WinUI.Wizard.PageEventHandler(wizardPage_TreeName_CloseFromNext);

            // SelectResources now has two CloseFromNext handlers, the ColumnsCtrl check and the
            // empty-tree check. Either one can send e.Page back to this page.
            this.wizardPage_SelectResources.CloseFromNext += new IS.VELVETO.WinUI.Wizard.PageEventHandler(wizardPage_SelectResources_CloseFromNext);
            // The shortcut page validates the shortcut name and, in edit mode, jumps past the
            // FileName page.
            this.wizardPage_ShortCut.CloseFromNext+=new IS.VELVETO.WinUI.Wizard.PageEventHandler(wizardPage_ShortCut_CloseFromNext);
            // Both trees accept drops. Only the navigation tree does any work on drop; the
            // resource tree just reports Copy on DragEnter.
            treeView_NavTree.AllowDrop = true;
            treeView_Resources.AllowDrop = true;
            // Resource nodes start a Copy drag and navigation nodes start a Move drag.
            // treeView_NavTree_DragDrop tells the two apart by the source node's TreeView.
            this.treeView_Resources.ItemDrag += new ItemDragEventHandler(treeView_Resources_ItemDrag);
            this.treeView_NavTree.ItemDrag += new ItemDragEventHandler(treeView_NavTree_ItemDrag);
            this.treeView_NavTree.DragDrop += new DragEventHandler(treeView_NavTree_DragDrop);
            this.treeView_Resources.DragEnter += new DragEventHandler(treeView_Resources_DragEnter);
            this.treeView_NavTree.DragEnter += new DragEventHandler(treeView_NavTree_DragEnter);
            // Both maps are keyed by the RSTREENAME of SYS_NORM_SETUP and filled in InitColumns
            // during Load.
            TreeAssTagers = new Dictionary<string, string>();
            TreeDragTagers = new Dictionary<string, string>();
            this.ShowInTaskbar = true;
            // Default icon, so Mark always has an icon to Base64-encode even if the user never
            // picks a .ico file.
            AssIcon = Resources.Resource_Norm.FormIco;
            // Forces pictureBox_ICO_Paint to draw the default icon.
            pictureBox_ICO.Invalidate();
        }

        /// <summary>
        /// 选择字段
        /// </summary>
        private void wizardPage_SelectField_ShowFromNext(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills the version-type list. Every row is inserted at index 0, so the final order is the
        /// reverse of insertion: 试用版 "0", 标准版 "1", 专业版 "2", 网络版 "3". The value strings are what
        /// Mark stores as VERSIONTYPE and what the setter assigns back through SelectedValue.
        /// </summary>
        private void InitVerType()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("TypeName", typeof(string));
            dt.Columns.Add("TypeValue", typeof(string));
            DataRow dr = dt.NewRow();
            dr["TypeName"] = "网络版";
            dr["TypeValue"] = "3";
            dt.Rows.InsertAt(dr, 0);
            dr = dt.NewRow();
            dr["TypeName"] = "专业版";
            dr["TypeValue"] = "2";
            dt.Rows.InsertAt(dr, 0);
            dr = dt.NewRow();
            dr["TypeName"] = "标准版";
            dr["TypeValue"] = "1";
            dt.Rows.InsertAt(dr, 0);
            dr = dt.NewRow();
            dr["TypeName"] = "试用版";
            dr["TypeValue"] = "0";
            dt.Rows.InsertAt(dr, 0);
            comboBox_VersionType.DataSource = dt;
            comboBox_VersionType.DisplayMember = "TypeName";
            comboBox_VersionType.ValueMember = "TypeValue";
        }

        /// <summary>
        /// Binds the two fixed database choices and the resource-tree list, then builds the two
        /// flag maps from the same SYS_NORM_SETUP rows.
        /// </summary>
        private void InitColumns()
        {
            DataTable dt = new DataTable("SYS_DATABASETYPE");
            dt.Columns.Add("DESCRIPTION");
            dt.Columns.Add("CODE");
            DataRow dr = dt.NewRow();
            dr["DESCRIPTION"] = "微软SQL2005";
            dr["CODE"] = "SQL2005";
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["DESCRIPTION"] = "轻量级数据库";
            dr["CODE"] = "SQLLITE";
            dt.Rows.Add(dr);
            // Only the codes SQL2005 and SQLLITE exist. Excute tests for "SQL2005" and treats any
            // other value as SQLLITE.
            comboBox_DataBase.DataSource = dt;
            comboBox_DataBase.DisplayMember = "DESCRIPTION";
            comboBox_DataBase.ValueMember = "CODE";
            string sql = "select RSTREENAME ,DESCRIPTION,ASSTYPEFLAG,DARGTYPEFLAG from SYS_NORM_SETUP";
            // DACClient returns the resource-tree rows. The same DataTable becomes the combo
            // source and the input for both maps below.
            dt = DACClient.GetDataTable(sql);
            this.comboBox_ClientTrees.DataSource = dt;
            this.comboBox_ClientTrees.DisplayMember = "DESCRIPTION";
            this.comboBox_ClientTrees.ValueMember = "RSTREENAME";
            // The handler is called explicitly after choosing the first row, so treeView_Resources
            // is filled as soon as the form loads. With no rows the resource tree stays empty.
            if (comboBox_ClientTrees.Items.Count > 0)
            {
                comboBox_ClientTrees.SelectedIndex = 0;
                comboBox_ClientTrees_SelectedIndexChanged(this.comboBox_ClientTrees, new EventArgs());
            }
            // Maps each resource tree to its ASSTYPEFLAG string. When the same RSTREENAME appears
            // twice, the first row wins.
            TreeAssTagers.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string RESOURCETYPE = dt.Rows[i]["RSTREENAME"].ToString();
                string ASSTYPEFLAG = dt.Rows[i]["ASSTYPEFLAG"].ToString();

                if (!TreeAssTagers.ContainsKey(RESOURCETYPE))
                {
                    TreeAssTagers.Add(RESOURCETYPE, ASSTYPEFLAG);
                }
            }
            // Maps each resource tree to its DARGTYPEFLAG, a "TYPEFLAG:TABLE.COLUMN" string.
            // treeView_Resources_ItemDrag uses the part before the colon to decide which nodes may
            // be dragged.
            TreeDragTagers.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string RESOURCETYPE = dt.Rows[i]["RSTREENAME"].ToString();
                string ASSTYPEFLAG = dt.Rows[i]["DARGTYPEFLAG"].ToString();

                if (!TreeDragTagers.ContainsKey(RESOURCETYPE))
                {
                    TreeDragTagers.Add(RESOURCETYPE, ASSTYPEFLAG);
                }
            }
        }

        /// <summary>
        /// 选择字段表单关闭
        /// </summary>
        private void wizardPage_SelectField_CloseFromNext(object sender, PageEventArgs e)
        {
            // If the selection control reports nothing chosen, a warning is shown and e.Page keeps
            // the wizard on the resources page.
            bool hasSelected = ColumnsCtrl.CheckSelected();
            if (!hasSelected)
            {
                MessageBoxs.ShowWarningMessage("请选择节点显示的内容");
                e.Page = this.wizardPage_SelectResources;
            }
        }

        /// <summary>
        /// 选择表单关闭
        /// </summary>
        private void wizardPage_SelectTbl_CloseFromNext(object sender, PageEventArgs e)
        {
            // Runs alongside wizardPage_SelectDataBase_CloseFromNext, which the designer attached
            // to the same event. CheckCanCloseSelectTbl returns true, so this branch does not
            // redirect.
            if (!CheckCanCloseSelectTbl())
            {
                MessageBoxs.ShowWarningMessage("请选择一个或者有关系的多个表单!");
                e.Page = this.wizardPage_SelectDataBase;
            }
        }

        /// <summary>
        /// 验证能否选择表单
        /// </summary>
        /// <returns></returns>
        private bool CheckCanCloseSelectTbl()
        {
            // Returns true on every call.
            return true;
        }

        /// <summary>
        /// 选择表单显示
        /// </summary>
        private void wizardPage_SelectTbl_ShowFromBack(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 树名称关闭
        /// </summary>
        private void wizardPage_TreeName_CloseFromNext(object sender, PageEventArgs e)
        {
        }

        /// <summary>
        /// 完成
        /// </summary>
        private void MyWizard_FinishButtonClick(object sender, EventArgs e)
        {
            // Writes the solution file before closing. Closing without a chosen path still goes
            // through FileIO.WriteFile.
            SaveSolution();
            this.Close();
        }

        /// <summary>
        /// Serialises the current wizard state through Mark and writes it as UTF-8. Reading Mark
        /// also creates PackageID when it is still empty.
        /// </summary>
        private void SaveSolution()
        {
            string SolutionStr = Mark;
            string Path = "";
            // In edit mode the opened .yso file is overwritten in place. Otherwise the path comes
            // from the FileName page, which edit mode skips.
            if (radioButton_Exit.Checked)
            {
                Path = buttonEdit_SolusionName.Text;
            }
            else
            {
                Path = buttonEdit_FileName.Text;
            }
            Cyroto.Common.Encoder.FileIO.WriteFile(SolutionStr, "utf-8", Path);
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void MyWizard_CloseFromCancel(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Reports Cancel to the caller that showed this form as a dialog.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 系统参数向导加载
        /// </summary>
        private void TreeWizard_Load(object sender, System.EventArgs e)
        {

            // Load order matters. InitColumns fills the combos and flag maps before InitVerType,
            // and the tree root created below must exist before the Mark setter can run, because
            // the setter clears Nodes[0].
            LoadTbls();
            InitColumns();
            InitVerType();
            treeView_NavTree.Nodes.Clear();
            // Image indexes used across the file: 0 is a folder node, 1 is a content node, 2 is
            // the root.
            ImageList list = new ImageList();
            list.Images.Add(Cyroto.Client.Resources.IcoResource.Forlder);
            list.Images.Add(Cyroto.Client.Resources.IcoResource.IDCard);
            list.Images.Add(Cyroto.Client.Resources.IcoResource.server);
            treeView_NavTree.ImageList = list;
            // The single root node. Its TypeFlag is "@TOPNODE", which AddInputType, the delete
            // handler and the drop handler check to block content directly under it and to block
            // deleting or moving it.
            TreeNode root = new TreeNode("模块列表", 2, 2);
            treeView_NavTree.Nodes.Add(root);
            Selection seclect = new Selection();
            seclect.Text = root.Text;
            seclect.TypeFlag = "@TOPNODE";
            root.Tag = seclect;
        }

        private void LoadTbls()
        {
        }

        private void treeView_RelationTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
        }

        private void CheckTopCount(TreeNode treeNode)
        {
        }

        /// <summary>
        /// Unchecks every sibling of the given node, so at most one node per level stays checked. A
        /// top-level node with no Parent is left alone.
        /// </summary>
        private void CheckSameLevelCount(TreeNode treeNode)
        {
            //说明选择几个顶级就 checked几个顶级 不是去 checked它的所有下级节点
            if (treeNode.Parent == null)
            {
            }
            else
            {
                for (int i = 0; i < treeNode.Parent.Nodes.Count; i++)
                {
                    TreeNode node = treeNode.Parent.Nodes[i];

                    // The node that was just checked is skipped so it keeps its own state.
                    if (node == treeNode) continue;
                    if (node.Checked)
                    {
                        node.Checked = false;
                    }
                }
            }
        }

        private void UnCheckParentNode(TreeNode treeNode)
        {
            int i = 0;
        }

        private void CheckParentNode(TreeNode treeNode)
        {
        }

        /// <summary>
        /// Returns true with an empty ErrMessage on every call.
        /// </summary>
        public bool Check(out string ErrMessage)
        {
            ErrMessage = "";
            bool chk = true;

            int Top1Count = 0;

            return chk;
        }

        /// <summary>
        /// 创建树
        /// </summary>
        private void CreateTree()
        {
           
        }

        #region 针对部署方案的代码
        /// <summary>
        /// Going Back from Finished in edit mode returns to ShortCut, so the FileName page is
        /// skipped in both directions.
        /// </summary>
        private void wizardPage_Finished_CloseFromBack(object sender, PageEventArgs e)
        {
            if (radioButton_Exit.Checked)
            {
                e.Page = wizardPage_ShortCut;
            }
        }

        /// <summary>
        /// The solution-file picker is enabled only while "edit existing" is selected, because only
        /// that mode reads a .yso file.
        /// </summary>
        private void radioButton_Exit_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (!rb.Checked)
            {
                buttonEdit_SolusionName.Properties.Enabled = false;
            }
            else
            {
                buttonEdit_SolusionName.Properties.Enabled = true;
            }
        }

        /// <summary>
        /// Edit mode needs a browsed file before it can go on. New mode gets a fresh PackageID
        /// here, while edit mode keeps the GUID that the Mark setter loaded from the file.
        /// </summary>
        private void wizardPage_EditType_CloseFromNext(object sender, PageEventArgs e)
        {
            if (radioButton_Exit.Checked)
            {
                if (buttonEdit_SolusionName.Text == "")
                {
                    MessageBoxs.ShowWarningMessage("请浏览部署方案文件");
                    e.Page = wizardPage_EditType;
                }
            }
            // Runs after the edit check. Returning from a later page and pressing Next again in
            // new mode replaces the PackageID with another new GUID.
            if (radioButton_New.Checked)
            {
                PackageID = System.Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Blocks moving on while the navigation tree has no nodes at all.
        /// </summary>
        private void wizardPage_SelectResources_CloseFromNext(object sender, PageEventArgs e)
        {
            if (treeView_NavTree.Nodes.Count == 0)
            {
                MessageBoxs.ShowWarningMessage("请设置安装列表");
                e.Page = wizardPage_SelectResources;
            }
        }

        /// <summary>
        /// An empty shortcut name keeps the user on this page. In edit mode the second assignment
        /// below sets e.Page to Finished and replaces that redirect.
        /// </summary>
        private void wizardPage_ShortCut_CloseFromNext(object sender, PageEventArgs e)
        {
            if (textBox_ShorCutName.Text == "")
            {
                MessageBoxs.ShowWarningMessage("请设置快捷方式的名称");
                e.Page = wizardPage_ShortCut;
            }
            if (radioButton_Exit.Checked)
            {
                e.Page = wizardPage_Finished;
            }
        }

        /// <summary>
        /// Choosing a .yso file reads it as UTF-8 and hands it to the Mark setter, which rebuilds
        /// every control and the navigation tree from its DataSet.
        /// </summary>
        private void buttonEdit_SolusionName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "部署方案文件|*.yso";
            if (open.ShowDialog() == DialogResult.OK)
            {
                buttonEdit_SolusionName.Text = open.FileName;
                string Str = FileIO.ReadFileToString(open.FileName, "utf-8");
                this.Mark = Str;
            }
        }

        /// <summary>
        /// Keeps the user on the database page until a database type is selected.
        /// </summary>
        private void wizardPage_SelectDataBase_CloseFromNext(object sender, PageEventArgs e)
        {
            if (comboBox_DataBase.SelectedIndex == -1)
            {
                MessageBoxs.ShowWarningMessage("请选择数据库类型");
                e.Page = wizardPage_SelectDataBase;
            }
        }

        /// <summary>
        /// A new BizUIS loads the resource tree named by the combo's value into treeView_Resources.
        /// It returns early while SelectedValue is null, for example during data binding.
        /// </summary>
        private void comboBox_ClientTrees_SelectedIndexChanged(object sender, EventArgs e)
        {
            BizUIS uis = new BizUIS();
            if (comboBox_ClientTrees.SelectedValue == null)
            {
                return;
            }
            string ClientTrees = comboBox_ClientTrees.SelectedValue.ToString();
            uis.LoadTrees(this.treeView_Resources, ClientTrees);
            uis.NoDelete = false;
        }

        protected virtual void biz_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
        }

        /// <summary>
        /// The chosen .ico file supplies AssIcon through Icon.ExtractAssociatedIcon. Mark later
        /// saves that icon as Base64 in the ICON property.
        /// </summary>
        private void buttonEdit_IcoFileName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "图标文件|*.ico";
            if (open.ShowDialog() == DialogResult.OK)
            {
                buttonEdit_IcoFileName.Text = open.FileName;
                this.AssIcon = Icon.ExtractAssociatedIcon(open.FileName);
                pictureBox_ICO.Invalidate();
            }
        }

        /// <summary>
        /// Rejects shortcut names that contain any of the listed punctuation. For example "My App"
        /// and "My_App" pass, because space and underscore are not in the set, while "A/B" fails.
        /// Setting e.Cancel keeps focus in the box until the name is changed.
        /// </summary>
        private void textBox_ShorCutName_Validating(object sender, CancelEventArgs e)
        {
            Regex reg = new Regex(@"[~`!@#$%^&*()\-+={}\[\]:;'<>,./?\\|""]+");
            if (reg.IsMatch(textBox_ShorCutName.Text))
            {
                MessageBoxs.ShowWarningMessage("不得出现非法字符：[~`!@#$%^&*()\\-+={}[]:;'<>,./?\\|\"]+");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Picks the target .yso path for a new solution. SaveSolution writes there, and Package
        /// puts the .exe or .bak beside it with the same base name.
        /// </summary>
        private void buttonEdit_FileName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            SaveFileDialog open = new SaveFileDialog();
            open.Filter = "部署文件|*.yso";
            if (open.ShowDialog() == DialogResult.OK)
            {
                buttonEdit_FileName.Text = open.FileName;
            }
        }

        /// <summary>
        /// Draws AssIcon at the top-left of the 32×32 box. Any exception from DrawIcon, such as a
        /// null icon, is swallowed so painting never fails.
        /// </summary>
        private void pictureBox_ICO_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.DrawIcon(AssIcon, 0, 0);
            }
            catch
            {
            }
        }
        #endregion

        #region 打包
        /// <summary>
        /// Runs the whole export and packaging on the UI thread, which reads the controls and
        /// moves the progress bars.
        /// </summary>
        private void button_Excute_Click(object sender, EventArgs e)
        {
            Excute();
        }

        #endregion

        /// <summary>
        /// Works out the next hierarchical code among nodes of one TypeFlag. Each level adds four
        /// digits, so a top-level folder is "0002" and its child is "00020001".
        /// </summary>
        public string GetSolTreeNextCode(TreeView Tree, string UpperCode, string TypeFlag)
        {

            List<TreeNode> SonNodes;

            // Top level: takes the largest four-character code among all nodes with this flag
            // anywhere in the tree, adds one and pads to four digits. For example, codes 0001 and
            // 0003 give 0004. With no such nodes the result is 0001.
            if (string.IsNullOrEmpty(UpperCode))
            {

                SonNodes = NormUtility.GetNodesByTypeFlag(Tree, TypeFlag);
                string Code1 = "0001";
                for (int i = 0; i < SonNodes.Count; i++)
                {
                    TreeNode SonNode = SonNodes[i];
                    Selection Value1 = SonNode.Tag as Selection;
                    string SonCode = Value1.Code;
                    // Longer codes belong to nested nodes and are ignored, so only top-level
                    // numbers count.
                    if (SonCode.Length != 4)
                    {
                        continue;
                    }
                    if (int.Parse(SonCode) > int.Parse(Code1))
                    { Code1 = SonCode; }
                }
                // The increment applies whenever any node of this flag exists. If all of them are
                // nested, the result is 0002.
                if (SonNodes.Count > 0)
                {
                    int temp = int.Parse(Code1);
                    temp = temp + 1;
                    string newCode = temp.ToString();
                    while (newCode.Length < 4)
                    {
                        newCode = "0" + newCode;
                    }
                    Code1 = newCode;
                }

                return Code1;

            }
            else
            {
                // Nested level: finds the node whose Code equals UpperCode. The caller must pass
                // the code of an existing node with this flag, because UpNode is used after the
                // loop without a check.
                SonNodes = NormUtility.GetNodesByTypeFlag(Tree, TypeFlag);
                TreeNode UpNode = null;
                for (int i = 0; i < SonNodes.Count; i++)
                {
                    Selection Value1 = SonNodes[i].Tag as Selection;
                    string SonCode = Value1.Code;
                    if (SonCode == UpperCode)
                    { UpNode = SonNodes[i]; break; }
                }

                string Code = "0001";
                if (UpNode != null)
                {
                    for (int i = 0; i < UpNode.Nodes.Count; i++)
                    {
                        TreeNode SonNode = UpNode.Nodes[i];
                        Selection Value1 = SonNode.Tag as Selection;
                        if (Value1.TypeFlag != TypeFlag)
                        {
                            continue;
                        }
                        string SonCode = Value1.Code;
                        // Removes the parent prefix to get the child's own number. For example,
                        // with parent 0002, child 00020003 gives suffix 0003, and the largest
                        // suffix wins.
                        int Index = SonCode.IndexOf(UpperCode);
                        if (Index >= 0)
                        {
                            SonCode = SonCode.Substring(Index + UpperCode.Length);
                        }
                        if (long.Parse(SonCode) > long.Parse(Code))
                        {
                            Code = SonCode;
                        }
                    }
                    // With children present the largest suffix is incremented. With parent 0002
                    // and children 00020001 and 00020003 the result is 00020004. Children of
                    // another flag still count, so a parent holding only content gets suffix 0002.
                    if (UpNode.Nodes.Count > 0)
                    {
                        int temp = int.Parse(Code);
                        temp = temp + 1;
                        string newCode = temp.ToString();
                        while (newCode.Length < 4)
                        {
                            newCode = "0" + newCode;
                        }
                        Code = newCode;
                    }
                }
                Selection UpNodeValue = UpNode.Tag as Selection;
                // The parent code is prefixed, so the returned code is always the parent code plus
                // four digits.
                Code = UpNodeValue.Code + Code;
                return Code;
            }
        }

        #region tree菜单
        /// <summary>
        /// 添加文件夹
        /// </summary>
        private void 添加AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddInputType();
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        private void 修改MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ignores an empty selection, an untagged node and the root. Removing a folder also
            // removes everything under it from the tree, and so from the next Mark read.
            if (treeView_NavTree.SelectedNode == null || treeView_NavTree.SelectedNode.Tag == null || treeView_NavTree.SelectedNode == treeView_NavTree.Nodes[0])
            {
                return;

            }
            treeView_NavTree.SelectedNode.Remove();
        }

        /// <summary>
        /// 添加文件夹
        /// </summary>
        private void AddInputType()
        {
            // Adds "新建文件夹" under the selected root or folder. A content node as the target is
            // silently ignored.
            if (treeView_NavTree.SelectedNode == null)
            {
                MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            else
            {
                if (treeView_NavTree.SelectedNode.Tag == null)
                {
                    return;
                }
                int sonTableCount = treeView_NavTree.SelectedNode.Nodes.Count;
                Selection SelectNode = treeView_NavTree.SelectedNode.Tag as Selection;
                string code = "";
                string order = "1";
                // Under the root the folder gets the next top-level code, and its order is the
                // child count plus one. For example, two existing children give order "3".
                if (SelectNode.TypeFlag == "@TOPNODE")
                {
                    code = GetSolTreeNextCode(treeView_NavTree, "", "@SOLFORLDR");
                    if (sonTableCount == 0)
                    {
                        order = "1";
                    }
                    else
                    {
                        order = (sonTableCount + 1).ToString();
                    }

                }
                else if (SelectNode.TypeFlag == "@SOLFORLDR")
                {
                    // Under a folder the code nests under the parent's code, and the order is the
                    // parent's Value5 text followed by the new position. For example, parent "2"
                    // with one child gives "22".
                    code = GetSolTreeNextCode(treeView_NavTree, SelectNode.Code, "@SOLFORLDR");
                    if (sonTableCount == 0)
                    {
                        order = SelectNode.Value5 + "1";
                    }
                    else
                    {
                        order = SelectNode.Value5 + (sonTableCount + 1).ToString();
                    }
                }
                else
                {
                    return;
                }
                string text1 = "新建文件夹";
                TreeNode node1 = new TreeNode(text1, 0, 0);
                Selection Value1 = new Selection();
                Value1.Text = text1;
                Value1.TypeFlag = "@SOLFORLDR";
                // Each folder gets its own GUID, which Mark writes into the ID column of the
                // folder table.
                Value1.ID = Guid.NewGuid().ToString();
                Value1.Code = code;
                Value1.Value5 = order;
                node1.Tag = Value1;
                treeView_NavTree.SelectedNode.Nodes.Add(node1);
            }
        }

        /// <summary>
        /// 编辑节点名称
        /// </summary>
        private void treeView_NavTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null Label (edit cancelled) or an empty one cancels the edit, so a node never ends
            // up with a blank name.
            if (string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
                return;
            }
            ModifyNode(e);
        }

        /// <summary>
        /// Applies a rename. Mark reads TreeNode.Text, not Selection.Text, for the DESCRIPTION
        /// column, so the new name is what gets saved even though Value1.Text keeps the old one.
        /// </summary>
        private void ModifyNode(NodeLabelEditEventArgs e)
        {
            TreeNode SelectedNode = e.Node;
            if (SelectedNode == null)
            {
                MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再修改节点。");
                return;
            }
            if (SelectedNode.Tag == null) return;
            Selection Value1 = SelectedNode.Tag as Selection;

            string id = Value1.ID;
            // Root renames return here without touching Text.
            if (Value1.TypeFlag == "@TOPNODE")
            {
                return;
            }

            SelectedNode.Text = e.Label;

        }
        #endregion

        #region 拖放
        /// <summary>
        /// Handles drops on the navigation tree. A node from this tree is moved by copying it and
        /// removing the original. A node from the resource tree is added as content after its type
        /// is looked up in the database.
        /// </summary>
        private void treeView_NavTree_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                Point pt;
                TreeNode DestinationNode;
                pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                // Finds the node under the drop point. A drop on empty space gives null and does
                // nothing.
                DestinationNode = ((TreeView)sender).GetNodeAt(pt);
                TreeNode NewNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                if (NewNode == null || DestinationNode == null) { return; }
                // Internal move: the dragged node belongs to the navigation tree itself.
                if (NewNode.TreeView == this.treeView_NavTree)
                {
                    Selection DestinationNodeValue = DestinationNode.Tag as Selection;
                    Selection NewNodeValue = NewNode.Tag as Selection;
                    // The root can never be moved.
                    if (NewNodeValue.TypeFlag == "@TOPNODE") { return; }

                    // Moving content: it may not sit directly under the root. Dropping it on
                    // another content node places it in that node's folder.
                    if (NewNodeValue.TypeFlag == "@SOLCONTENT")
                    {
                        if (DestinationNodeValue.TypeFlag == "@TOPNODE")
                        {
                            MessageBoxs.ShowWarningMessage("请将内容拖入到顶级节点对应的文件夹下,顶级节点下不允许直接加载内容！");
                            return;
                        }
                        TreeNode ParentNode = DestinationNode;
                        if (DestinationNodeValue.TypeFlag == "@SOLCONTENT")
                        {
                            ParentNode = DestinationNode.Parent;
                        }
                        Selection ParentValue = ParentNode.Tag as Selection;
                        TreeNode InputToNode = new TreeNode(NewNode.Text, 1, 1);
                        Selection Value1 = new Selection();
                        Value1.TypeFlag = NewNodeValue.TypeFlag;
                        Value1.Flag = NewNodeValue.Flag;
                        // Value1 of a content node holds its folder's code. Mark writes it to
                        // OFFORLDER, and LoadContent uses that column to put content back under
                        // the folder.
                        Value1.Value1 = ParentValue.Code;
                        Value1.Code = NewNodeValue.Code;
                        Value1.Text = InputToNode.Text;
                        Value1.ID = NewNodeValue.ID;


                        ///受SQL2005 CTE语法限制，只能以:+索引排序
                        if (ParentNode == NewNode.Parent && DestinationNodeValue.TypeFlag == "@SOLCONTENT")
                        {
                            Value1.Value5 = DestinationNodeValue.Value5;
                            DestinationNodeValue.Value5 = NewNodeValue.Value5;
                        }
                        else
                        {
                            // Into another folder the order becomes the folder's Value5 plus the
                            // position. For example, folder "1" with two children gives "13".
                            if (ParentNode.Nodes.Count == 0)
                            {
                                Value1.Value5 = ParentValue.Value5 + "1";
                            }
                            else
                            {
                                Value1.Value5 = ParentValue.Value5 + (ParentNode.Nodes.Count + 1).ToString();
                            }
                        }
                        InputToNode.Tag = Value1;
                        ParentNode.Nodes.Add(InputToNode);
                    }
                    else
                    {

                        // A folder dropped onto itself or one of its subfolders stays where it is.
                        for (TreeNode p = DestinationNode; p != null; p = p.Parent)
                        {
                            if (p == NewNode)
                            {
                                return;
                            }
                        }
                        // Moving a folder onto the root gives it a new top-level code and appends
                        // it. DragSameFolder copies its whole subtree with fresh codes.
                        if (DestinationNodeValue.TypeFlag == "@TOPNODE")
                        {

                            int sonCount = DestinationNode.Nodes.Count;
                            string code = GetSolTreeNextCode(treeView_NavTree, "", "@SOLFORLDR");
                            string order = (sonCount + 1).ToString();
                            DragSameFolder(NewNode, DestinationNode, code, order);
                        }
                        else
                        {
                            // Moving a folder onto another folder, or onto content whose folder is
                            // then used, nests the copy under that folder with a code built on the
                            // folder's code.
                            TreeNode ParentNode = DestinationNode;
                            if (DestinationNodeValue.TypeFlag == "@SOLCONTENT")
                            {
                                ParentNode = DestinationNode.Parent;
                            }
                            int sonCount = ParentNode.Nodes.Count;
                            Selection ParentValue = ParentNode.Tag as Selection;
                            string code = GetSolTreeNextCode(treeView_NavTree, ParentValue.Code, "@SOLFORLDR");
                            string order = (sonCount + 1).ToString();
                            DragSameFolder(NewNode, ParentNode, code, order);
                        }
                    }

                    // Removing the original happens only after the copy has been added, so codes
                    // worked out during the copy still see the source nodes.
                    NewNode.Remove();
                    this.treeView_NavTree.Refresh();
                }
                else
                {
                    // External drop from the resource tree. The target must be a folder, or
                    // content whose parent folder is then used.
                    Selection DestinationNodeValue = DestinationNode.Tag as Selection;
                    if (DestinationNodeValue.TypeFlag == "@TOPNODE")
                    {
                        MessageBoxs.ShowWarningMessage("请在顶级节点下建文件夹后，然后在文件夹下添加内容");
                        return;
                    }
                    TreeNode ParentNode = DestinationNode;
                    if (DestinationNodeValue.TypeFlag == "@SOLCONTENT")
                    {
                        ParentNode = DestinationNode.Parent;
                    }

                    Selection ParentValue = ParentNode.Tag as Selection;
                    string BizUIName = comboBox_ClientTrees.SelectedValue.ToString();
                    Selection NewNodeValue = NewNode.Tag as Selection;
                    // Single quotes are doubled before being placed in the SQL literal. The LIKE
                    // pattern finds the row whose DARGTYPEFLAG starts with the dragged node's
                    // TypeFlag followed by a colon.
                    string sql = "select ASSTYPEFLAG,DARGTYPEFLAG from SYS_NORM_SETUP where RSTREENAME='" + BizUIName.Replace("'", "''") + "' and DARGTYPEFLAG like '" + NewNodeValue.TypeFlag.Replace("'", "''") + ":%'";
                    DataTable dt = DACClient.GetDataTable(sql);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string ASSTYPEFLAG = dt.Rows[0]["ASSTYPEFLAG"].ToString();

                        //取出关联树的所有预定义的关联关系,后面根据业务数据流的类型判断该用什么场景自动加载
                        Dictionary<string, string> AssTypeList = new Dictionary<string, string>();
                        // Parses the tree's "VIEWTYPE=FLAG;…" pairs so the content's view type can
                        // be mapped to the content flag saved in TYPEFLAG.
                        GetAssTypeList(ASSTYPEFLAG, out AssTypeList);

                        string DARGTYPEFLAG = dt.Rows[0]["DARGTYPEFLAG"].ToString();
                        if (!string.IsNullOrEmpty(DARGTYPEFLAG))
                        {
                            // Takes the text after "TYPEFLAG:". For example, "X:T.VIEWTYPE" with
                            // flag X gives "T.VIEWTYPE", and the table name is the part before the
                            // dot, here T.
                            string TableColumn = DARGTYPEFLAG.Substring(DARGTYPEFLAG.IndexOf(NewNodeValue.TypeFlag + ":") + NewNodeValue.TypeFlag.Length + 1);
                            StringBuilder GetVIEWTYPE = new StringBuilder();
                            GetVIEWTYPE.Append(" Select ");
                            GetVIEWTYPE.Append(TableColumn);
                            GetVIEWTYPE.Append(" From ");
                            GetVIEWTYPE.Append(TableColumn.Substring(0, TableColumn.IndexOf('.')));
                            // Builds a query like "Select T.VIEWTYPE From T Where id='…'". The
                            // column part must come back under the name VIEWTYPE, because the
                            // result is read by that name below.
                            GetVIEWTYPE.Append(" Where id='" + (NewNodeValue.ID ?? "").Replace("'", "''") + "'");
                            DataTable dt1 = DACClient.GetDataTable(GetVIEWTYPE.ToString());
                            if (dt1 != null && dt1.Rows.Count > 0)
                            {
                                string VIEWTYPE = dt1.Rows[0]["VIEWTYPE"].ToString().ToUpper();
                                // An empty view type becomes "EMPTY", the same key GetAssTypeList
                                // gives a pair with nothing left of '='.
                                string VIEWTYPE1 = string.IsNullOrEmpty(VIEWTYPE) ? "EMPTY" : VIEWTYPE;
                                TreeNode InputToNode = new TreeNode(NewNode.Text, 1, 1);
                                Selection Value1 = new Selection();
                                Value1.TypeFlag = "@SOLCONTENT";
                                string AssNodeType;
                                //还要知道往那种类型的原始录入数据流里加载

                                AssTypeList.TryGetValue(VIEWTYPE1, out AssNodeType);

                                Value1.Flag = AssNodeType;
                                Value1.Value1 = ParentValue.Code;
                                // Content codes are numbered across the whole tree at the top
                                // level, as the next four-digit code among all content nodes. They
                                // are not nested under the folder.
                                Value1.Code = GetSolTreeNextCode(treeView_NavTree, "", "@SOLCONTENT");
                                Value1.Text = InputToNode.Text;
                                Value1.ID = NewNodeValue.ID;
                                // In an empty folder the order is the folder's Value5 plus "1".
                                // Otherwise it is the last child's Value5 read as a number plus
                                // one, so "13" becomes "14".
                                if (ParentNode.Nodes.Count == 0)
                                {
                                    Value1.Value5 = ParentValue.Value5 + "1";
                                }
                                else
                                {
                                    Selection PrevNodeValue = ParentNode.LastNode.Tag as Selection;
                                    Value1.Value5 = (int.Parse(PrevNodeValue.Value5) + 1).ToString();
                                }
                                InputToNode.Tag = Value1;
                                ParentNode.Nodes.Add(InputToNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies a folder node under DestinationNode with a new GUID and the given Code and
        /// OrderIndex, then recurses. Subfolders get codes nested under the new code, and content
        /// nodes are re-pointed at the new folder.
        /// </summary>
        private void DragSameFolder(TreeNode NewNode, TreeNode DestinationNode, string Code, string OrderIndex)
        {
            Selection NewNodeValue = NewNode.Tag as Selection;
            TreeNode InputToNode = new TreeNode(NewNodeValue.Text, 0, 0);
            Selection Value1 = new Selection();
            Value1.Text = NewNodeValue.Text;
            Value1.ID = Guid.NewGuid().ToString();
            Value1.Code = Code;
            Value1.TypeFlag = NewNodeValue.TypeFlag;
            Value1.Value5 = OrderIndex;
            InputToNode.Tag = Value1;
            DestinationNode.Nodes.Add(InputToNode);
            if (NewNode.Nodes.Count > 0)
            {
                foreach (TreeNode node in NewNode.Nodes)
                {
                    Selection dablenodeValue = node.Tag as Selection;
                    string nodeTypeFlag = dablenodeValue.TypeFlag;
                    // Subfolder: its code is worked out against the live tree, which now holds the
                    // new copy. Its order is the parent's order text plus its position, so parent
                    // "2" gives "21", "22", and so on.
                    if (dablenodeValue.TypeFlag.ToUpper().Trim() == "@SOLFORLDR")
                    {
                        string childcode = GetSolTreeNextCode(this.treeView_NavTree, Value1.Code, "@SOLFORLDR");
                        string childOrder = Value1.Value5 + (InputToNode.Nodes.Count + 1);
                        DragSameFolder(node, InputToNode, childcode, childOrder);
                    }
                    else
                    {

                        // Content keeps its Code and Flag. Its folder link Value1 becomes the new
                        // folder's code, and its ID is kept.
                        TreeNode InputToNode1 = new TreeNode(dablenodeValue.Text, 1, 1);
                        Selection Value2 = new Selection();
                        Value2.Text = dablenodeValue.Text;
                        Value2.TypeFlag = dablenodeValue.TypeFlag;
                        Value2.Flag = dablenodeValue.Flag;
                        Value2.Value1 = Code;
                        Value2.Code = dablenodeValue.Code;
                        Value2.ID = dablenodeValue.ID;
                        Value2.Value5 = Value1.Value5 + (InputToNode.Nodes.Count + 1);
                        InputToNode1.Tag = Value2;
                        InputToNode.Nodes.Add(InputToNode1);
                    }
                }
            }
        }

        private void GetAssTypeList(string AssTypeFlag, out Dictionary<string, string> AssTypeList)
        {

            Dictionary<string, string> AssTypeList1 = new Dictionary<string, string>();
            char[] charSeparator = new char[] { ';' };
            string[] assTypeFlags = AssTypeFlag.Split(charSeparator, StringSplitOptions.RemoveEmptyEntries);
            foreach (string tem in assTypeFlags)
            {
                string flagValue = tem.Substring(tem.IndexOf('=') + 1).ToUpper().Trim();
                string flagKey = tem.Substring(0, tem.IndexOf('=')).ToUpper().Trim();
                flagKey = string.IsNullOrEmpty(flagKey) ? "EMPTY" : flagKey;
                if (!AssTypeList1.ContainsKey(flagKey))
                {
                    AssTypeList1.Add(flagKey, flagValue);
                }
            }

            AssTypeList = AssTypeList1;

        }

        private void treeView_NavTree_ItemDrag(object sender, ItemDragEventArgs e)
        {

            // Starts the drag from the form with Move. DragEnter and DragDrop on the navigation
            // tree then treat it as an internal move.
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Only resource nodes whose TypeFlag equals the part of the current tree's DARGTYPEFLAG
        /// before the first ':' may be dragged. For example, "X:T.VIEWTYPE" allows nodes with flag
        /// X. Trees with no entry in the map allow no drag.
        /// </summary>
        private void treeView_Resources_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (this.comboBox_ClientTrees.SelectedValue == null) return;
            string bizuiName = this.comboBox_ClientTrees.SelectedValue.ToString();
            if (!this.TreeDragTagers.ContainsKey(bizuiName)) return;
            string assFlag = this.TreeDragTagers[bizuiName];
            TreeNode node = e.Item as TreeNode;
            if (node == null) return;
            Selection Value1 = node.Tag as Selection;
            if (Value1.TypeFlag == assFlag.Substring(0, assFlag.IndexOf(':')))
            {
                node.TreeView.DoDragDrop(e.Item, DragDropEffects.Copy);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Sets the drop effect by source: Move for the tree's own nodes, Copy for resource nodes.
        /// WinForms only raises DragDrop when Effect is set to something other than None.
        /// </summary>
        private void treeView_NavTree_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeNode NewNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                if (NewNode.TreeView == this.treeView_NavTree)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// Accepts any drag over the resource tree as Copy. That tree has no DragDrop handler, so
        /// nothing happens on drop.
        /// </summary>
        private void treeView_Resources_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }
        #endregion
        #region 关于方案操作
        /// <summary>
        /// 方案XML文本的操作：索引为0 -方案树 索引为1 -方案主表 索引为2方案明细类型
        /// </summary>
        /// <returns></returns>
        public string Mark
        {
            // Builds a fresh settings DataSet on every read. Table 0 holds NAME/VALUE properties,
            // table 1 holds folders, table 2 holds folder contents. Each read queries the database
            // for some content rows, and a read while PackageID is empty assigns a new GUID.
            get
            {
                DataSet Configdata = NormUtility.GetSetupStruct();
                string databaseType = "";
                if (comboBox_DataBase.SelectedValue != null)
                {
                    databaseType = comboBox_DataBase.SelectedValue.ToString();
                }

                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "DATABASETYPE", "VALUE", databaseType);

                #region 快捷方式

                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "ISDESCK", "VALUE", checkBox_Desktop.Checked.ToString());
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "ISSTARTMENU", "VALUE", checkBox_StartMenu.Checked.ToString());
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "ISSHORTCHUT", "VALUE", checkBox_ShortCut.Checked.ToString());
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "SHORTCUTNAME", "VALUE", textBox_ShorCutName.Text);
                // With no icon the byte array stays empty, and ICON is saved as an empty Base64
                // string.
                byte[] c = new byte[] { };
                if (AssIcon != null)
                {
                    MemoryStream f = new MemoryStream();
                    AssIcon.Save(f);
                    c = f.ToArray();
                    f.Close();
                }
                string b = Convert.ToBase64String(c);
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "ICON", "VALUE", b);
                #endregion

                // Every folder at every depth becomes one row in table 1. Code carries the nesting
                // and ORDERINDEX carries the sort key that LoadForders uses.
                List<TreeNode> SonNodes = NormUtility.GetNodesByTypeFlag(treeView_NavTree, "@SOLFORLDR");
                for (int i = 0; i < SonNodes.Count; i++)
                {
                    TreeNode SonNode = SonNodes[i];
                    Selection Value1 = SonNode.Tag as Selection;
                    DataRow Docrow = Configdata.Tables[1].NewRow();
                    Docrow["ID"] = Value1.ID;
                    Docrow["CODE"] = Value1.Code;
                    Docrow["DESCRIPTION"] = SonNode.Text;
                    Docrow["ORDERINDEX"] = Value1.Value5;
                    Configdata.Tables[1].Rows.Add(Docrow);
                }
                // A fixed folder row with code and order 9999 is always appended. LoadForders
                // skips its ID, and the two fixed content rows below point at it through OFFORLDER
                // 9999.
                DataRow Docrow1 = Configdata.Tables[1].NewRow();
                Docrow1["ID"] = "5D50A9EF-DB59-4741-A948-A1EBEF0BFF7C";
                Docrow1["CODE"] = "9999";
                Docrow1["DESCRIPTION"] = "权限策略";
                Docrow1["ORDERINDEX"] = "9999";
                Configdata.Tables[1].Rows.Add(Docrow1);

                // Every content node becomes one row in table 2, linked to its folder by
                // OFFORLDER, which is the folder code held in Value1.
                List<TreeNode> SonNodes1 = NormUtility.GetNodesByTypeFlag(treeView_NavTree, "@SOLCONTENT");
                for (int i = 0; i < SonNodes1.Count; i++)
                {
                    TreeNode SonNode = SonNodes1[i];
                    Selection Value1 = SonNode.Tag as Selection;
                    DataRow Docrow = Configdata.Tables[2].NewRow();
                    Docrow["ID"] = Value1.ID;
                    Docrow["CODE"] = Value1.Code;
                    Docrow["DESCRIPTION"] = SonNode.Text;
                    Docrow["OFFORLDER"] = Value1.Value1;
                    Docrow["TYPEFLAG"] = Value1.Flag;
                    Docrow["ORDERINDEX"] = Value1.Value5;
                    // Only content whose Flag is "@MAINSUBINPUTRUN" looks up SCDL in
                    // SYS_SOLFORDERTYPE. Every other row, and any failed lookup, stores "0".
                    if (Value1.Flag == ("@MAINSUBINPUTRUN"))
                    {
                        try
                        {
                            string sql = "select SCDL from SYS_SOLFORDERTYPE where typefalg='" + Value1.Flag + "' ";
                            DataTable t = DACClient.GetDataTable(sql);
                            if (t.Rows.Count > 0 && t != null)
                            {
                                Docrow["SCDL"] = t.Rows[0]["SCDL"].ToString();
                            }
                            else
                            {
                                Docrow["SCDL"] = "0";
                            }
                        }
                        catch
                        {
                            Docrow["SCDL"] = "0";
                        }
                    }
                    else
                    {
                        Docrow["SCDL"] = "0";
                    }
                    Configdata.Tables[2].Rows.Add(Docrow);

                }
                // Two fixed content rows are always added under folder 9999, with orders 998 and
                // 999.
                DataRow Docrow2 = Configdata.Tables[2].NewRow();
                Docrow2["ID"] = "8F3DC658-03A9-4a52-9CCC-3C0A2BF33059";
                Docrow2["CODE"] = "0998";
                Docrow2["DESCRIPTION"] = "权限结构";
                Docrow2["OFFORLDER"] = "9999";
                Docrow2["TYPEFLAG"] = "@TREEAUTHSTRUCT";
                Docrow2["SCDL"] = "0";
                Docrow2["ORDERINDEX"] = "998";
                Configdata.Tables[2].Rows.Add(Docrow2);

                Docrow2 = Configdata.Tables[2].NewRow();
                Docrow2["ID"] = "6D9FF3AF-E86E-4c1b-AB25-4D6BD925C0DF";
                Docrow2["CODE"] = "0999";
                Docrow2["DESCRIPTION"] = "权限模型";
                Docrow2["OFFORLDER"] = "9999";
                Docrow2["TYPEFLAG"] = "@NewAuthModule";
                Docrow2["SCDL"] = "0";
                Docrow2["ORDERINDEX"] = "999";
                Configdata.Tables[2].Rows.Add(Docrow2);

                // Guarantees the saved solution always carries a GUID, even if the EditType page
                // never assigned one.
                if (string.IsNullOrEmpty(PackageID))
                {
                    PackageID = Guid.NewGuid().ToString();
                }
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "GUID", "VALUE", PackageID);

                string versionType = "";
                if (comboBox_VersionType.SelectedValue != null)
                {
                    versionType = comboBox_VersionType.SelectedValue.ToString();
                }

                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "VERSIONTYPE", "VALUE", versionType);

                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "VERSION", "VALUE", numericUpDown_Version.Value.ToString());
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "PROGRAMNAME", "VALUE", textBox_ParogramName.Text);
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "PROGRAMTYPE", "VALUE", textBox_ProgramType.Text);
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "DEVELOPER", "VALUE", textBox_Developer.Text);
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "WEB", "VALUE", textBox_Web.Text);
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "PHONE", "VALUE", textBox_Telephone.Text);
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "ADDRESS", "VALUE", textBox_Address.Text);

                // The registration flag is stored as "1" or "0". The setter turns any non-zero
                // number back into checked.
                string reg=checkBox_Reg.Checked ? "1" : "0";

                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "PROGRAMREG", "VALUE", reg);
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "PROGRAMREGPERIOD", "VALUE", textBox_RegPeriod.Text);
                DataSetCoder.SetProperty(ref Configdata, 0, "NAME", "PROGRAMPRICE", "VALUE",textBox_ProgramPrice.Text);
                // Marks all rows unchanged before serialising the DataSet with DataSetCoder.
                Configdata.AcceptChanges();

                return DataSetCoder.SerializeDataSetToXml(Configdata);
            }
            set
            {
                // An empty string changes nothing. Any other value must be XML produced by the
                // getter, and the tree root created in Load must already exist.
                if (string.IsNullOrEmpty(value)) return;
                DataSet dataset = DataSetCoder.DeSerializeDataSetFromXml(value);

                //部署方案,给变量赋值
                string databaseType = DataSetCoder.GetProperty(dataset, 0, "NAME", "DATABASETYPE", "VALUE").ToString();
                this.comboBox_DataBase.SelectedValue = databaseType;

                #region 快捷方式的值
                // The shortcut flags were written with bool.ToString, so bool.Parse reads back
                // "True" or "False".
                bool IsDesk = bool.Parse(DataSetCoder.GetProperty(dataset, 0, "NAME", "ISDESCK", "VALUE").ToString());
                this.checkBox_Desktop.Checked = IsDesk;
                IsDesk = bool.Parse(DataSetCoder.GetProperty(dataset, 0, "NAME", "ISSTARTMENU", "VALUE").ToString());
                this.checkBox_StartMenu.Checked = IsDesk;
                IsDesk = bool.Parse(DataSetCoder.GetProperty(dataset, 0, "NAME", "ISSHORTCHUT", "VALUE").ToString());
                this.checkBox_ShortCut.Checked = IsDesk;
                string ShortCutName = DataSetCoder.GetProperty(dataset, 0, "NAME", "SHORTCUTNAME", "VALUE").ToString();
                this.textBox_ShorCutName.Text = ShortCutName;
                ShortCutName = DataSetCoder.GetProperty(dataset, 0, "NAME", "ICON", "VALUE").ToString();
                // The Base64 icon is decoded and written to a temporary file, because the Icon
                // constructor takes a file path; an empty value (no icon) keeps the file's
                // associated icon.
                byte[] b = Convert.FromBase64String(ShortCutName);
                string c = Path.GetTempFileName();
                FileIO.WriteFile(b, c);
                this.AssIcon = b.Length > 0 ? new Icon(c) : Icon.ExtractAssociatedIcon(c);
                File.Delete(c);
                pictureBox_ICO.Invalidate();
                #endregion

                // Clears only the root's children, then rebuilds folders and their content
                // recursively from tables 1 and 2.
                treeView_NavTree.Nodes[0].Nodes.Clear();
                LoadForders(dataset, null);

                #region 注册部分
                // GUID, version and program details are each read inside try/catch. When any of
                // them fails to read or parse, the control keeps its current value.
                string packageGuid;
                //扩展成部署安装包用GUID作为识别
                try
                {
                    packageGuid = DataSetCoder.GetProperty(dataset, 0, "NAME", "GUID", "VALUE").ToString();
                    this.PackageID = packageGuid;
                 }
                catch
                {

                }

                string versionType = DataSetCoder.GetProperty(dataset, 0, "NAME", "VERSIONTYPE", "VALUE").ToString();
                this.comboBox_VersionType.SelectedValue = versionType;

                try
                {
                    string version = DataSetCoder.GetProperty(dataset, 0, "NAME", "VERSION", "VALUE").ToString();
                    decimal num = decimal.Parse(version);
                    this.numericUpDown_Version.Value = num;
                }
                catch
                {

                }
                //版本6 注册数据
                try
                {
                    this.textBox_ParogramName.Text = DataSetCoder.GetProperty(dataset, 0, "NAME", "PROGRAMNAME", "VALUE").ToString();
                    this.textBox_ProgramType.Text = DataSetCoder.GetProperty(dataset, 0, "NAME", "PROGRAMTYPE", "VALUE").ToString();
                    this.textBox_Developer.Text = DataSetCoder.GetProperty(dataset, 0, "NAME", "DEVELOPER", "VALUE").ToString();
                    this.textBox_Web.Text = DataSetCoder.GetProperty(dataset, 0, "NAME", "WEB", "VALUE").ToString();
                    this.textBox_Telephone.Text = DataSetCoder.GetProperty(dataset, 0, "NAME", "PHONE", "VALUE").ToString();
                    this.textBox_Address.Text = DataSetCoder.GetProperty(dataset, 0, "NAME", "ADDRESS", "VALUE").ToString();
                }
                catch
                {

                }
                // The registration flag, period and price are read without try/catch.
                int reg = int.Parse(DataSetCoder.GetProperty(dataset, 0, "NAME", "PROGRAMREG", "VALUE").ToString());
                this.checkBox_Reg.Checked = reg == 0?false:true;
                this.textBox_RegPeriod.Text = DataSetCoder.GetProperty(dataset, 0, "NAME", "PROGRAMREGPERIOD", "VALUE").ToString();
                this.textBox_ProgramPrice.Text = DataSetCoder.GetProperty(dataset, 0, "NAME", "PROGRAMPRICE", "VALUE").ToString();
                #endregion
            }
        }

        /// <summary>
        /// Rebuilds folder nodes. A null parent selects four-character codes, the top level. A
        /// given parent selects codes four characters longer that start with its code, each sorted
        /// by ORDERINDEX.
        /// </summary>
        private void LoadForders(DataSet d, TreeNode ParentNode)
        {
            DataTable dt = d.Tables[1];
            if (ParentNode == null)
            {
                string filter = "Len" + "(CODE)=4";
                DataRow[] child = dt.Select(filter, "ORDERINDEX");
                for (int i = 0; i < child.Length; i++)
                {
                    string id = child[i]["ID"].ToString();
                    // Skips the fixed folder row the getter always appends, so it never appears in
                    // the tree. Its fixed content rows are skipped too, because LoadContent is
                    // never called for it.
                    if (id == ("5D50A9EF-DB59-4741-A948-A1EBEF0BFF7C"))
                    {
                        continue;
                    }

                    string code = child[i]["CODE"].ToString();
                    string desc = child[i]["DESCRIPTION"].ToString();
                    string order = child[i]["ORDERINDEX"].ToString();
                    TreeNode node = new TreeNode(desc, 0, 0);
                    Selection Value1 = new Selection();
                    Value1.Text = desc;
                    Value1.TypeFlag = "@SOLFORLDR";
                    Value1.ID = id;
                    Value1.Code = code;
                    Value1.Value5 = order;
                    node.Tag = Value1;
                    treeView_NavTree.Nodes[0].Nodes.Add(node);
                    // Recursion goes depth-first. Each folder loads its subfolders first and then
                    // its content nodes.
                    LoadForders(d, node);
                    LoadContent(d, node);
                }
            }
            else
            {
                Selection PNodeValue = ParentNode.Tag as Selection;
                string pcode = PNodeValue.Code;
                int plen = pcode.Length + 4;
                // For parent 0002 this selects codes of length 8 that start with "0002", for
                // example 00020001.
                string filter = "Len" + "(CODE)=" + plen + "AND " + " CODE LIKE '" + pcode + "%'";
                DataRow[] child = dt.Select(filter, "ORDERINDEX");
                for (int i = 0; i < child.Length; i++)
                {
                    string id = child[i]["ID"].ToString();
                    string code = child[i]["CODE"].ToString();
                    string desc = child[i]["DESCRIPTION"].ToString();
                    string order = child[i]["ORDERINDEX"].ToString();
                    TreeNode node = new TreeNode(desc, 0, 0);
                    Selection Value1 = new Selection();
                    Value1.Text = desc;
                    Value1.TypeFlag = "@SOLFORLDR";
                    Value1.ID = id;
                    Value1.Code = code;
                    Value1.Value5 = order;
                    node.Tag = Value1;
                    ParentNode.Nodes.Add(node);
                    LoadForders(d, node);
                    LoadContent(d, node);
                }
            }
        }

        /// <summary>
        /// Adds content nodes whose OFFORLDER equals the folder's code, sorted by ORDERINDEX. Their
        /// saved ID, Code, Flag and order are restored unchanged.
        /// </summary>
        private void LoadContent(DataSet d, TreeNode ParentNode)
        {

            if (ParentNode == null)
            {
                return;
            }

            DataTable dt1 = d.Tables[2];
            Selection PNodeValue = ParentNode.Tag as Selection;
            string pcode = PNodeValue.Code;
            DataRow[] child = dt1.Select("OFFORLDER = '" + pcode + "'", "ORDERINDEX");
            for (int i = 0; i < child.Length; i++)
            {
                string id = child[i]["ID"].ToString();
                string code = child[i]["CODE"].ToString();
                string desc = child[i]["DESCRIPTION"].ToString();
                string pcode1 = child[i]["OFFORLDER"].ToString();
                string comflag = child[i]["TYPEFLAG"].ToString();
                string order = child[i]["ORDERINDEX"].ToString();
                TreeNode node = new TreeNode(desc, 1, 1);
                Selection Value1 = new Selection();
                Value1.TypeFlag = "@SOLCONTENT";
                Value1.Flag = comflag;
                Value1.Value1 = pcode;
                Value1.Code = code;
                Value1.Text = desc;
                Value1.ID = id;
                Value1.Value5 = order;
                node.Tag = Value1;
                ParentNode.Nodes.Add(node);
            }
        }
        #endregion
        /// <summary>
        /// Runs on the UI thread. It picks the solution path the same way SaveSolution does and
        /// passes the chosen output type, .exe or .bak.
        /// </summary>
        private void Excute()
        {
            string SolutionPath = "";
            if (radioButton_Exit.Checked)
            {
                SolutionPath = buttonEdit_SolusionName.Text;
            }
            else
            {
                SolutionPath = buttonEdit_FileName.Text;
            }
            Excute(SolutionPath, radioButton_Exe.Checked);
        }

        private void Excute(string SolutionPath,bool IsExe)
        {
            // Writes the .yso first, and only then stages files under the Setup folder. The main
            // progress bar moves through 20, 50, 70, 80 and 100.
            SaveSolution();
            progressBar_Main.Maximum = 100;
            #region  拷贝 系统配置
            // The solution XML is written again into the Setup folder's SCRIPT directory,
            // replacing any earlier copy, so the package carries the current settings.
            string scriptPath = Application.StartupPath + @"\Setup\system\SCRIPT\C39C666A-A016-41FF-A967-BA597D66C05E.xml";
            if (File.Exists(scriptPath))
            {
                try
                {
                    File.Delete(scriptPath);
                }
                catch
                { }
            }
            
            Cyroto.Common.Encoder.FileIO.WriteFile(Mark, "utf-8", scriptPath);
            progressBar_Main.Value = 20;
            string mainConfigPath = "";
            // Chooses the main configuration and database file folders by database type. Any value
            // other than SQL2005 uses the SQLLITE folders, and a null selection fails on ToString.
            if (comboBox_DataBase.SelectedValue.ToString() == "SQL2005")
            {
                mainConfigPath = Application.StartupPath + @"\Configs\MainConfig\SQL2005\MainConfig.cfg";
            }
            else
            {
                mainConfigPath = Application.StartupPath + @"\Configs\MainConfig\SQLLITE\MainConfig.cfg";
            }
            string mainConfigPath1 = Application.StartupPath + @"\Setup\system\MainConfig\MainConfig.cfg";
            File.Copy(mainConfigPath, mainConfigPath1, true);
            progressBar_Main.Value = 50;
            string dataBasePath = "";
            if (comboBox_DataBase.SelectedValue.ToString() == "SQL2005")
            {
                dataBasePath = Application.StartupPath + @"\Configs\MainConfig\SQL2005\DataBase";
            }
            else
            {
                dataBasePath = Application.StartupPath + @"\Configs\MainConfig\SQLLITE\DataBase";
            }
            // Every file in the chosen DataBase folder is copied flat into Setup\data, overwriting
            // files with the same name.
            string[] All = Directory.GetFiles(dataBasePath);
            for (int i = 0; i < All.Length; i++)
            {
                string path = All[i];
                string fileName = Path.GetFileName(path);
                string path1 = Application.StartupPath + @"\Setup\data\" + fileName;
                File.Copy(path, path1, true);
            }
            progressBar_Main.Value = 70;

            // NORMTABLES is deleted and recreated, so tables from an earlier run never remain in
            // the package.
            string norm = Application.StartupPath + @"\Setup\system\NORMTABLES";
            if (Directory.Exists(norm))
            {
                Directory.Delete(norm, true);
            }

            Directory.CreateDirectory(norm);
            string sql = "select * from SYS_NORM_SETUPTBLS ";
            DataTable dt = DACClient.GetDataTable(sql);
            Dictionary<string, List<LongColItem>> dic = new Dictionary<string, List<LongColItem>>();
            // Groups SYS_NORM_SETUPTBLS rows by TBLNAME into lists of long columns. A row with an
            // empty LONGCOL still registers its table for export. For example, rows (A,""),
            // (A,"C1") and (B,"") give A→[C1] and B→[].
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                DataRow tem = dt.Rows[j];
                string tblname = tem["TBLNAME"].ToString();
                string longColName = tem["LONGCOL"].ToString();
                bool IsBinary = false;
                // ISBINARY "1" sends the column through the binary API. Any other value uses the
                // text API.
                string Isbinary = tem["ISBINARY"].ToString();
                if (Isbinary == "1")
                {
                    IsBinary = true;
                }
                if (dic.ContainsKey(tblname))
                {
                    if (!string.IsNullOrEmpty(longColName))
                    {

                        List<LongColItem> tem1 = dic[tblname];
                        LongColItem tem2 = new LongColItem();
                        tem2.Col = longColName;
                        tem2.IsBinary = IsBinary;
                        tem1.Add(tem2);
                        dic[tblname] = tem1;
                    }
                    
                }
                else
                {
                    List<LongColItem> tem1 = new List<LongColItem>();
                    if (!string.IsNullOrEmpty(longColName))
                    {
                        LongColItem tem2 = new LongColItem();
                        tem2.Col = longColName;
                        tem2.IsBinary = IsBinary;
                        tem1.Add(tem2);
                    }
                    dic.Add(tblname, tem1);
                }
            }
            string[] keys = new string[dic.Keys.Count];
            dic.Keys.CopyTo(keys, 0);
            for (int j = 0; j < keys.Length; j++)
            {
                string tblname = keys[j];
                // Each table is dumped in full as DataSet XML into "<table>.tbl".
                DataSet returndata = DACClient.GetDataSet("select * from " + tblname);
                string xml = DataSetCoder.SerializeDataSetToXml(returndata);
                string tblpath = norm + @"\" + tblname + ".tbl";
                FileIO.WriteFile(xml, "utf-8", tblpath);

                if (dic.ContainsKey(tblname))
                {
                    List<LongColItem> temCols = dic[tblname];
                    for (int i = 0; i < temCols.Count; i++)
                    {
                        LongColItem tem = temCols[i];
                        string longColName = tem.Col;
                        bool IsBinary = tem.IsBinary;
                        if (string.IsNullOrEmpty(longColName))
                        {
                            continue;
                        }
                        // The sub progress bar counts rows for each long column and resets to 0
                        // after each column.
                        progressBar_Sub.Maximum = returndata.Tables[0].Rows.Count;
                        for (int k = 0; k < returndata.Tables[0].Rows.Count; k++)
                        {
                            progressBar_Sub.Value = k+1;
                            // Each row needs an ID column. Only rows that DataUtility reports as
                            // having stored data produce a file, named "<table>_<column>_<id>"
                            // with .dat for binary data or .txt for text.
                            string id = returndata.Tables[0].Rows[k]["ID"].ToString();
                            if (IsBinary)
                            {
                                bool exists = Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile(tblname, longColName, id);
                                if (exists)
                                {
                                    byte[] b = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData(tblname, "ID", id, longColName, 10240);
                                    string fileName = tblname + "_" + longColName + "_" + id + ".dat";
                                    string filepath = norm + @"\" + fileName;
                                    FileIO.WriteFile(b, filepath);
                                }
                            }
                            else
                            {
                                bool exists = Cyroto.Client.BizUIS.Classes.DataUtility.HaveTxtFile(tblname, longColName, id);
                                if (exists)
                                {
                                    string bstr = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas(tblname, "ID", id, longColName, 10240);
                                    string fileName = tblname + "_" + longColName + "_" + id + ".txt";
                                    string filepath = norm + @"\" + fileName;
                                    FileIO.WriteFile(bstr, "utf-8", filepath);
                                }
                            }
                        }
                        progressBar_Sub.Value = 0;
                    }
                }
            }

            progressBar_Main.Value = 80;
            # endregion

            // Packaging runs only after every staging step has finished.
            Package(SolutionPath,IsExe);
            if (progressBar_Main.Value == 0) return;

            progressBar_Main.Value = 100;
            string mark = "打包完成!";
            if (!IsExe) mark = "备份完成";
            MessageBoxs.ShowInfoMessage(mark);
        }

        /// <summary>
        /// Packs the whole Setup folder into a file next to the solution. Demo.yso in folder X
        /// gives X\Demo.exe, or X\Demo.bak when IsExe is false.
        /// </summary>
        private void Package(string SolutionPath, bool IsExe)
        {
            string creatRepertory = Application.StartupPath + @"\Setup";
            string soulutionRepertory = Path.GetDirectoryName(SolutionPath);
            string soulutionName = Path.GetFileNameWithoutExtension(SolutionPath);
            string extName = ".exe";
            if(!IsExe)
                extName=".bak";
            // Trailing backslashes are trimmed before one is added, so the folder and the name are
            // always joined by exactly one.
            string outfile = soulutionRepertory.TrimEnd("\\".ToCharArray()) + "\\" + soulutionName + extName;
            // An existing output file is deleted first. If that fails, a warning is shown, both
            // bars are reset and packaging stops.
            if (File.Exists(outfile))
            {
                try
                {
                    File.Delete(outfile);
                }
                catch
                {
                    MessageBoxs.ShowWarningMessage("文件“" + outfile + "”已存在，无法删除，请手动删除该文件后再重新操作。目前操作已经中止。");
                    this.progressBar_Main.Value = 0;
                    this.progressBar_Sub.Value = 0;
                    return;
                }
            }
            // For .exe output, SetupTool.exe is copied to the output path first, and packaging
            // then writes to that same path.
            if (IsExe)
            {
                #region  根据部署包情况 确定让临时安装包启动那里
                string tempExePath = Application.StartupPath + @"\SetupTool.exe";
                File.Copy(tempExePath, outfile);
                #endregion
            }

            #region 打包部署文件
            DnsFile f = new DnsFile();
            f.Encordering += new EncoderHandler(f_Encordering);
            // Package metadata: the version spinner value, the solution's PackageID, and a new
            // UpdateGuid on every run.
            f.PackageSysInfo = new SystemInfo();
            f.PackageSysInfo.Vision = this.numericUpDown_Version.Value.ToString();
            f.PackageSysInfo.Guid = PackageID;
            f.PackageSysInfo.UpdateGuid = System.Guid.NewGuid().ToString();
            // Lists every file under Setup, including subfolders, with its last-write time for the
            // package index.
            string[] Files = Directory.GetFiles(creatRepertory, "*.*", SearchOption.AllDirectories);
            PackageTool.FileInfo[] fileinfos = new PackageTool.FileInfo[Files.Length];
            for (int i = 0; i < Files.Length; i++)
            {
                fileinfos[i] = new PackageTool.FileInfo();
                fileinfos[i].FileName = Files[i];
                System.IO.FileInfo fi = new System.IO.FileInfo(fileinfos[i].FileName);
                fileinfos[i].FileLastTime = fi.LastWriteTime.ToString();
            }
            f.FileInfos = fileinfos;
            f.Package(outfile, creatRepertory);
            #endregion
        }

        /// <summary>
        /// Maps the packer's progress onto the sub progress bar, scaled 0 to 100.
        /// </summary>
        void f_Encordering(EncoderProgress e)
        {
            progressBar_Sub.Maximum = 100;
            progressBar_Sub.Value = e.MainProgress;
        }

    }
}

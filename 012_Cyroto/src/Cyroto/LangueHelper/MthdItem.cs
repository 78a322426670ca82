/*
 * Represents one method parameter as a row: a label shows the description and a button editor
 * holds the value that Value returns. Assigning Parameter parses the parameter's XML, and its
 * PTYPE, assigned to ParaType, decides what the button does. A type containing ALL sets a column
 * data-type filter; a listed customer type loads a custom dialog; any other type is matched
 * against the column display types. Pressing the button opens the column, cell or custom picker
 * named by DialogType and writes its result into the editor, and focus raises ItemGetFocus.
 */
using Cyroto.LangueHelper.FormularEditor;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Interfaces;
using System.Windows;
using System.Data;


namespace Cyroto.LangueHelper
{
    public class MthdItem : UserControl,IColumnFliter    
    {
        #region ItemGetFocus

        /// <summary>
        /// Handlers always receive the editor as sender, even when the row itself got focus.
        /// </summary>
        public delegate void ItemGetFocusHandler(object sender, MethodEventArgs e);
        /// <summary>
        /// A plain carrier for the focused parameter's type, description and help text; it does not
        /// derive from EventArgs.
        /// </summary>
        public class MethodEventArgs
        {
            private string _ParameterType = "";
            private string _ParameterDescription = "";

            private string _ParameterTip = "";

            public MethodEventArgs()
            {                
            }
                       
            public string ParameterType
            {
                set { _ParameterType = value; }
                get { return _ParameterType; }
            }

            public string ParameterDescription
            {
                set { _ParameterDescription = value; }
                get { return _ParameterDescription; }
            }

            public string ParameterTip
            {
                set { _ParameterTip = value; }
                get { return _ParameterTip; }
            }

        }
        public event ItemGetFocusHandler ItemGetFocus;
        public void OnItemGetFocus(object sender, MethodEventArgs e)
        {
            if (ItemGetFocus != null)
            {
                ItemGetFocus(sender, e);
            }         
        }

        #endregion

        private System.Windows.Forms.Label label1;
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit1;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 对话框类型
        /// </summary>
        private FormularDialogType _DialogType = FormularDialogType.COLUMNS;
        /// <summary>
        /// The sheet handed to the cell picker; it is used only when DialogType is CELL.
        /// </summary>
        private FarPoint.Win.Spread.SheetView _CellSheet;

        /// <summary>
        /// Set by ParaType's setter for customer types. It is null when the loaded object does not
        /// implement ICustomerDialog, and then the button press does nothing.
        /// </summary>
        private ICustomerDialog _CustomerDialog;

        /// <summary>
        /// 对话框类型
        /// </summary>
        public FormularDialogType DialogType
        {
            get { return _DialogType; }
            set { _DialogType = value; }
        }

        public FarPoint.Win.Spread.SheetView CellSheet
        {
            get { return _CellSheet; }
            set { _CellSheet = value; }
        }
        private ICustomerDialog CustomerDialog
        {
            get { return _CustomerDialog; }
            set { _CustomerDialog = value; }
        }
        

        /// <summary>
        /// 给实例使用的参数 
        /// </summary>
        public string Value
        {
            get
            {
                return buttonEdit1.Text;
            }
        }

        

        private string _ParameterTip = "";

        /// <summary>
        /// 挂起
        /// </summary>
        public string ParameterTip
        {
            set { _ParameterTip = value; }
            get { return _ParameterTip; }
        }

        
        /// <summary>
        /// Filled from SYS_MTHDPARATYPE when Parameter is assigned; it keeps its previous value
        /// when no row matches.
        /// </summary>
        private string _AbstractType = "";

        /// <summary>
        /// 挂起
        /// </summary>
        public string AbstractType
        {
            set { _AbstractType = value; }
            get { return _AbstractType; }
        }

        /// <summary>
        /// Set from PBUTTON; the value false also removes the editor's buttons.
        /// </summary>
        private bool _HaveButton = true;

        /// <summary>
        /// 挂起
        /// </summary>
        public bool HaveButton
        {
            set { _HaveButton = value; }
            get { return _HaveButton; }
        }

        /// <summary>
        /// Set from PTABLE: an empty, 0 or unparsable value gives false, and any other integer
        /// gives true.
        /// </summary>
        private bool _HaveTable = false;

        /// <summary>
        /// 挂起
        /// </summary>
        public bool HaveTable
        {
            set { _HaveTable = value; }
            get { return _HaveTable; }
        }

        private string _Parameter = "";
        public string Parameter
        {
            // All steps share one outer try, so an exception at any step silently skips the rest.
            // For example, a failing service call leaves the description, help text and flags from
            // an earlier assignment.
            set{
                try
                {
                    _Parameter = value;
                    try
                    {
                        // Assigning ParaType runs its setter, which picks the filter or custom
                        // dialog. Here it gets the untrimmed PTYPE, and it runs again with the
                        // trimmed text below. If the read fails, a message box shows the exception
                        // and ParaType keeps its previous value.
                        ParaType = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(_Parameter, "PTYPE");
                    }
                    catch (Exception ex)
                    {
                        string message;
                        message = ex.ToString();
                        MessageBox.Show(ex.ToString());
                    }

                    // A type containing a parenthesis is treated as a fixed system value: the row
                    // is disabled and the editor shows the type text itself. The label text set
                    // here is replaced when PDESC is read further down.
                    int indexsys = ParaType.IndexOf("(");
                    if (indexsys!=-1)
                    {
                        ParaDesc = "系统设定值";
                        this.Enabled = false;
                        this.buttonEdit1.Properties.Enabled = false;
                        buttonEdit1.Text = ParaType;
                    }
                    ParaType = ParaType.Trim();


                    if(!string.IsNullOrEmpty(ParaType))
                    {
                        // Single quotes are doubled so that a type such as O'X stays one string
                        // literal; only the first matching row is used.
                        string sql = "select top 1 ABSTRACTTYPE from SYS_MTHDPARATYPE where PARATYPE like '" + ParaType.Replace("'", "''") + "'";
                        DataTable dtMthdPara = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
                        if(dtMthdPara!=null)
                        {
                            if(dtMthdPara.Rows.Count>0)
                            {
                                this.AbstractType = dtMthdPara.Rows[0]["ABSTRACTTYPE"].ToString();
                            }
                        }
                    }

                    

                    ParaDesc = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(_Parameter, "PDESC");
                    _ParameterTip = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(_Parameter, "PHELP");
                    string pButton = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(_Parameter, "PBUTTON");
                    // int.Parse throws on an empty or non-numeric PBUTTON, which leaves HaveButton
                    // and the buttons as they were. A value of 0 clears the buttons, and any other
                    // number keeps them.
                    try
                    {
                        int button = int.Parse(pButton);
                        if(button==0)
                        {
                            HaveButton=false;
                        }
                        else
                        {
                            HaveButton=true;
                        }
                        if (HaveButton == false)
                        {
                            buttonEdit1.Properties.Buttons.Clear();
                        }
                    }
                    catch
                    {

                    }



                    // PTABLE "1" or "5" gives true, "0" or "" gives false, and "x" throws and also
                    // gives false.
                    try
                    {
                        string pTable = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(_Parameter, "PTABLE");
                        if (pTable != "")
                        {
                            int boolTable = int.Parse(pTable);
                            if (boolTable == 0)
                            {
                                HaveTable = false;
                            }
                            else
                            {
                                HaveTable = true;
                            }
                        }
                        else
                        {
                            HaveTable=false;
                        }

                    }
                    catch
                    {
                        HaveTable=false;
                    }
                    
                }
                
                catch
                {

                }
            
            }
            get {
                return _Parameter;
            }
        }

        /// <summary>
        /// Focus handlers are attached in the Load handler rather than here, so they stay off in
        /// the designer.
        /// </summary>
        public MthdItem()
        {
            InitializeComponent();
            this.Load += new EventHandler(MthdItem_Load);
        }
        /// <summary>
        /// 参数类型
        /// </summary>
        private String _ParaType = "";
        /// <summary>
        /// 参数类型
        /// </summary>
        public String ParaType
        {
            // The ALL check is a substring search, so any type with ALL anywhere in it takes the
            // first branch and is never looked up as a customer type. DialogType changes only for
            // customer types; otherwise it keeps its previous value, which is COLUMNS by default.
            set {
                _ParaType = value;

              if(_ParaType.IndexOf("ALL") != -1)
              {
                  SetColumnTypeFliter(_ParaType);
              }
              else
              {
                // Customer types come from the cached dictionary table at index 24, matched by
                // exact PARATYPE with ISCUSTOMER equal to 1; quotes are doubled for the filter
                // expression.
                DataTable dtType = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[24];
                DataRow[] drType = dtType.Select("PARATYPE = '" + _ParaType.Replace("'", "''") + "' AND ISCUSTOMER = 1");
                if (drType.Length > 0)
                {
                    string strDllName = drType[0]["CUSTOMERDLL"].ToString();
                    string strclassName = drType[0]["CUSTOMERCLASS"].ToString();
                    // The instance is created from the row's CUSTOMERDLL and CUSTOMERCLASS names
                    // and is reused for every later button press.
                    object ojb = Cyroto.Services.Agent.GetCellMthdInstance(strDllName, strclassName);
                    DialogType = FormularDialogType.CUSTOMERDIALOG;
                    CustomerDialog = ojb as ICustomerDialog;
                }
                else
                {
                    SetColumnDispTypeFliter(_ParaType);
                }
              }
              
            
            }
            get {
                return _ParaType;
            }
        }

        /// <summary>
        /// "ALL" alone selects ALLDATATYPE. Otherwise the text after the ALL prefix must equal a
        /// member name, so a member N is chosen by ALLN. With no match, the filter keeps its
        /// previous value.
        /// </summary>
        private void SetColumnTypeFliter(String ParaType)
        {
            
            if (ParaType =="ALL")
            {
                ColumnTypeCanView = ColumnTypeCanViewEnum.ALLDATATYPE;
            }
            else
            {
                string[] strArray = Enum.GetNames(typeof(ColumnTypeCanViewEnum));
                for (int i = 0; i < strArray.Length; i++)
                {
                    string temp = "ALL" + strArray[i];
                    if (temp == ParaType)
                    {
                        ColumnTypeCanView = (ColumnTypeCanViewEnum)Enum.Parse(typeof(ColumnTypeCanViewEnum), strArray[i]);
                        return;
                    }
                }
            }
            
        }

        /// <summary>
        /// Needs an exact, case-sensitive match with a member name. An unmatched type leaves the
        /// filter unchanged, and the column picker opens with that unchanged filter.
        /// </summary>
        private void SetColumnDispTypeFliter(String ParaType)
        {            
            string[] strArray = Enum.GetNames(typeof(ColumnDispTypeCanViewEnum));
            for (int i = 0; i < strArray.Length; i++)
            {
                string temp = strArray[i];
                if (temp == ParaType)
                {
                    ColumnDispTypeCanView = (ColumnDispTypeCanViewEnum)Enum.Parse(typeof(ColumnDispTypeCanViewEnum), strArray[i]);
                    return;
                }
            }
            
        }

        /// <summary>
        /// The description is held only in the label text, so reading it returns whatever the label
        /// currently shows.
        /// </summary>
        public String ParaDesc
        {
            set
            {
                label1.Text = value;
            }
            get
            {
                return label1.Text;
            }
        }

        /// <summary>
        /// The picker is chosen by DialogType at the moment of the press; a DialogType outside the
        /// three cases does nothing.
        /// </summary>
        private void buttonEdit1_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
        {
            switch (DialogType)
            {
                case (FormularDialogType.CELL): ShowMthdParaCellDialog();
                    break;
                case (FormularDialogType.COLUMNS): ShowMthdParaColDialog();
                    break;
                case (FormularDialogType.CUSTOMERDIALOG):ShowCustomerDialog();
                    break;            
            }            
        }

        /// <summary>
        /// Copies this row's filters into the column picker, places the picker next to the editor
        /// and waits for it. On OK, the selected tree node's table code and the Value of its
        /// Selection tag are joined with a dot, so table code T1 and value NAME give T1.NAME.
        /// </summary>
        public virtual void ShowMthdParaColDialog()
        {
            using (MthdParaColDialog dialog = new MthdParaColDialog())
            {
                dialog.ColumnDispTypeCanView = this.ColumnDispTypeCanView;
                dialog.ColumnTypeCanView = this.ColumnTypeCanView;
                dialog.MainTableName = this.MainTableName;
                dialog.OnlyOpenedTable = this.OnlyOpenedTable;
                dialog.SpecialTableNames = this.SpecialTableNames;
                dialog.TableCanView = this.TableCanView;

                Cyroto.Client.BizCommon.SetWinFormPosition(dialog, this.buttonEdit1, false);
                dialog.ShowDialog();
                if (dialog.DialogResult != DialogResult.OK)
                {
                    return;
                }
                System.Windows.Forms.TreeNode tnSelected = dialog.ReturnValue as System.Windows.Forms.TreeNode;
                Cyroto.Client.Selection sele = tnSelected.Tag as Cyroto.Client.Selection;
                string TableNode = Cyroto.Client.BizCommon.GetNodeCode(tnSelected, "@TABLE");
                string strRst = TableNode + "." + sele.Value;
                this.buttonEdit1.Text = strRst;
            }
        }

        
        /// <summary>
        /// The sheet must be set through CellSheet beforehand; the picker's ReturnValue is written
        /// into the editor as text.
        /// </summary>
        public virtual void ShowMthdParaCellDialog()
        {
            using (MthdParaCellDialog dialog = new MthdParaCellDialog())
            {
                dialog.CellSheet = this.CellSheet;
                dialog.ShowDialog();            
                if (dialog.DialogResult != DialogResult.OK)
                {
                    return;
                }
                string strRst = dialog.ReturnValue.ToString();
                this.buttonEdit1.Text = strRst;
            }
        }

        /// <summary>
        /// InitUI and InitData run on every press, before the dialog is shown. The result replaces
        /// the editor text only when the dialog returns OK.
        /// </summary>
        public virtual void ShowCustomerDialog()
        {
            if (CustomerDialog != null)
            {
                CustomerDialog.InitUI();
                CustomerDialog.InitData();

                CustomerDialog.ShowDialog();
                if (CustomerDialog.DialogResult != DialogResult.OK)
                {
                    return;
                }
                string strRst = CustomerDialog.ReturnValue.ToString();
                this.buttonEdit1.Text = strRst;                
            }
        }

        private void buttonEdit1_EditValueChanged(object sender, EventArgs e)
        {
            
        }



        /// <summary>
        /// Copies the current type, description and help text into a new args object on each focus.
        /// </summary>
        private void MthdItem_GotFocus(object sender, EventArgs e)
        {
            MethodEventArgs eventArgs = new MethodEventArgs();
            eventArgs.ParameterType = this.ParaType;
            eventArgs.ParameterDescription = this.ParaDesc;
            eventArgs.ParameterTip = this.ParameterTip;

            OnItemGetFocus(this.buttonEdit1,eventArgs);
        }

        /// <summary>
        /// Focus is hooked only at run time; the row and its editor share one handler.
        /// </summary>
        private void MthdItem_Load(object sender, EventArgs e)
        {
            if (this.DesignMode == true)
                return;

            this.GotFocus += new EventHandler(MthdItem_GotFocus);
            this.buttonEdit1.GotFocus += new EventHandler(MthdItem_GotFocus);
        }


        /// <summary>
        /// These filter settings are set either by ParaType or by the caller, and are copied into
        /// the column picker when it opens.
        /// </summary>
        protected ColumnDispTypeCanViewEnum _ColumnDispTypeCanView;

        public ColumnDispTypeCanViewEnum ColumnDispTypeCanView
        {
            set { _ColumnDispTypeCanView = value; }
            get { return _ColumnDispTypeCanView; }
        }

        protected ColumnTypeCanViewEnum _ColumnTypeCanView;

        public ColumnTypeCanViewEnum ColumnTypeCanView
        {
            set { _ColumnTypeCanView = value; }
            get { return _ColumnTypeCanView; }
        }

        protected string _MainTableName;

        public string MainTableName
        {
            set { _MainTableName = value; }
            get { return _MainTableName; }
        }

        protected bool _OnlyOpenedTable = false;

        public bool OnlyOpenedTable
        {
            set { _OnlyOpenedTable = value; }
            get { return _OnlyOpenedTable; }
        }

        protected string[] _SpecialTableNames;

        public string[] SpecialTableNames
        {
            set { _SpecialTableNames = value; }
            get { return _SpecialTableNames; }
        }

        protected TableCanViewEnum _TableCanView;

        public TableCanViewEnum TableCanView
        {
            set { _TableCanView = value; }
            get { return _TableCanView; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the label and a button editor with one button; a PBUTTON of 0 later removes that
        /// button.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.buttonEdit1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // buttonEdit1
            // 
            this.buttonEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit1.DisplayText = "";
            this.buttonEdit1.EditValue = "";
            this.buttonEdit1.Location = new System.Drawing.Point(112, 0);
            this.buttonEdit1.Name = "buttonEdit1";
            this.buttonEdit1.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.buttonEdit1.Size = new System.Drawing.Size(189, 21);
            this.buttonEdit1.TabIndex = 1;
            this.buttonEdit1.Value = "";
            this.buttonEdit1.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit1_ButtonClick);
            this.buttonEdit1.EditValueChanged += new System.EventHandler(this.buttonEdit1_EditValueChanged);
            // 
            // MthdItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonEdit1);
            this.Controls.Add(this.label1);
            this.Name = "MthdItem";
            this.Size = new System.Drawing.Size(301, 20);
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}

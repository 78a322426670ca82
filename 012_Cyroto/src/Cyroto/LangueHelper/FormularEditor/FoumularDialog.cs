/*
 * Hosts a condition editor inside a fixed dialog and exchanges the condition with callers as a
 * small XML text. A caller sets the filter properties and ReturnValue before showing the dialog.
 * ReturnValue's setter only stores the CODE and MARKER texts. The Load handler then builds the
 * editor, copies every filter setting onto it and applies the stored texts. On OK or Cancel, the
 * -ing event can keep the dialog open by setting Handled; otherwise the dialog closes and the -ed
 * event follows, and reading ReturnValue wraps the editor's current code and description in a
 * CONDITION document.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Cyroto.Interfaces;
using IS.VELVETO.UI.Dialogs.BizControls;

namespace Cyroto.LangueHelper.FormularEditor
{
    public class FoumularDialog : System.Windows.Forms.Form, ICustomerDialog, IColumnFliter 
    {
        private Button button_Cancel;
        private Button button_OK;
        private Panel panel1;

        /// <summary>
        /// Releases the designer container; the editor built by InitUI sits in panel1, so it goes
        /// away with the form's child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the two buttons and the empty bordered panel are built here; the condition editor
        /// itself is created later by InitUI.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(545, 391);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 9;
            this.button_Cancel.Text = "取消(C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(464, 391);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 8;
            this.button_OK.Text = "确定(O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(608, 365);
            this.panel1.TabIndex = 10;
            // 
            // FoumularDialog
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ClientSize = new System.Drawing.Size(632, 426);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FoumularDialog";
            this.Text = "公式设计器";
            this.Load += new System.EventHandler(this.FoumularDialog_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public FoumularDialog()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            
        }

        /// <summary>
        /// Creates a new editor, docks it to fill panel1 and then loads the texts stored by
        /// ReturnValue's setter. It is called from the Load handler, so those texts must be
        /// assigned before the dialog is shown. Each call adds another editor to the panel and
        /// repoints the field at the newest one.
        /// </summary>
        public void InitUI()
        {
            this.conditionCtrl1 = new IS.VELVETO.UI.Dialogs.BizControls.ConditionCtrl();
            this.conditionCtrl1.CodeText = "";
            this.conditionCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conditionCtrl1.Location = new System.Drawing.Point(0, 0);
            this.conditionCtrl1.MainTableName = null;
            this.conditionCtrl1.MarkerText = "";
            this.conditionCtrl1.Name = "conditionCtrl1";
            this.conditionCtrl1.OnlyOpenedTable = false;
            this.conditionCtrl1.Size = new System.Drawing.Size(540, 278);
            this.conditionCtrl1.SpecialTableNames = null;
            this.conditionCtrl1.TabIndex = 0;
            this.panel1.Controls.Add(conditionCtrl1);
            // Code and description are applied after the control is in the panel, overwriting the
            // empty defaults set just above.
            conditionCtrl1.Select();
            conditionCtrl1.CodeText = Treecode;
            conditionCtrl1.CodeDesciption = Treedesc;
        }

        /// <summary>
        /// Null until InitUI runs, so reading ReturnValue before the dialog has loaded falls into
        /// its catch and returns an empty string.
        /// </summary>
        private IS.VELVETO.UI.Dialogs.BizControls.ConditionCtrl conditionCtrl1;
        /// <summary>
        /// Condition code and description taken from a value assigned to ReturnValue, held until
        /// InitUI hands them to the editor.
        /// </summary>
        private string Treecode = "";
        private string Treedesc = "";
        private FormularDialogType _DialogType = FormularDialogType.COLUMNS;
        private FarPoint.Win.Spread.SheetView _CellSheet;

        /// <summary>
        /// Part of the dialog interface; nothing is loaded here, since all setup happens in the
        /// Load handler.
        /// </summary>
        public void InitData()
        {

        }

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

        /// <summary>
        /// Raised only after OK has set the dialog result and closed the form.
        /// </summary>
        public event OK OKed;//定义一个事件，
        private void OnOKed(OkCancalArgs args)
        {
            if (OKed != null)//判断该事件是否已经注册了事件处理程序
            {
                OKed(args);//调用事件处理程序
            }
        }

        public event Cancel Canceled;//定义一个事件，
        private void OnCanceled(OkCancalArgs args)
        {
            if (Canceled != null)//判断该事件是否已经注册了事件处理程序
            {
                Canceled(args);//调用事件处理程序
            }
        }

        /// <summary>
        /// Raised first on OK; a handler that sets Handled keeps the dialog open and OKed is never
        /// raised.
        /// </summary>
        public event OK OKing;//定义一个事件，
        private void OnOKing(OkCancalArgs args)
        {
            if (OKing != null)//判断该事件是否已经注册了事件处理程序
            {
                OKing(args);//调用事件处理程序
            }
        }

        /// <summary>
        /// Raised first on Cancel; setting Handled keeps the dialog open and Canceled is never
        /// raised.
        /// </summary>
        public event Cancel Canceling;//定义一个事件，
        private void OnCanceling(OkCancalArgs args)
        {
            if (Canceling != null)//判断该事件是否已经注册了事件处理程序
            {
                Canceling(args);//调用事件处理程序
            }
        }

        /// <summary>
        /// Copied to the editor once, in the Load handler; changing it after the dialog has loaded
        /// does not reach the editor.
        /// </summary>
        private bool _SQLMethd = false;

        /// <summary>
        /// 是否已SQLFunction 严格区分大小写
        /// </summary>
        public bool SQLMethd
        {
            set { _SQLMethd = value; }
            get { return _SQLMethd; }
        }

        /// <summary>
        /// 返回值内容
        /// </summary>
        public object ReturnValue
        {
            // Builds a fresh document on each read: a declaration, then a CONDITION root holding
            // CODE, MARKER, DOCTYPE fixed to FORMULAR and VERSION fixed to 1.0. For code A>1 and
            // description d the result is <?xml version="1.0"
            // encoding="utf-8"?><CONDITION><CODE>A&gt;1</CODE><MARKER>d</MARKER><DOCTYPE>FORMULAR</DOCTYPE><VERSION>1.0</VERSION></CONDITION>.
            // Any exception yields an empty string.
            get {
                try
                {
                    string code =  conditionCtrl1.CodeText; //系统编码
                    string Marker =  conditionCtrl1.CodeDesciption; //系统描述
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    
                    System.Xml.XmlDeclaration xmlnode = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                    
                    xmlDoc.AppendChild(xmlnode);
                    
                    System.Xml.XmlElement root = xmlDoc.CreateElement("CONDITION");
                    
                    xmlDoc.AppendChild(root);
                    
                    System.Xml.XmlElement xe0 = xmlDoc.CreateElement("CODE");
                    xe0.InnerText = code;
                    root.AppendChild(xe0);

                    xe0 = xmlDoc.CreateElement("MARKER");
                    xe0.InnerText = Marker;
                    root.AppendChild(xe0);

                    xe0 = xmlDoc.CreateElement("DOCTYPE");
                    xe0.InnerText = "FORMULAR";
                    root.AppendChild(xe0);

                    xe0 = xmlDoc.CreateElement("VERSION");
                    xe0.InnerText = "1.0";
                    root.AppendChild(xe0);

                    return xmlDoc.OuterXml;                    
                }
                catch
                {
                    return "";
                }
            
            }
            // Only the first CODE and MARKER elements are read, and other elements are ignored. A
            // null value throws at ToString inside the try, which leaves the previous code and
            // description in place.
            set {
                try
                {
                    string strInfo = value.ToString();
                    Treecode = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(strInfo, "CODE");
                    Treedesc = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(strInfo, "MARKER");
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// These filter settings are only stored here and are copied to the editor once, in the
        /// Load handler.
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

        /// <summary>
        /// Order matters: OKing can veto, then the result is set and the form closed, and OKed runs
        /// only after the close.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            OkCancalArgs okcancelargs = new OkCancalArgs();
            OnOKing(okcancelargs);
            if (okcancelargs.Handled == true)
            {
                return;
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();

            okcancelargs = new OkCancalArgs();

            OnOKed(okcancelargs);
            if (okcancelargs.Handled == true)
            {
                return;
            }

        }

        /// <summary>
        /// Mirrors the OK path with Canceling and Canceled. The Esc key also reaches this handler,
        /// because button_Cancel is the form's CancelButton.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            OkCancalArgs okcancelargs = new OkCancalArgs();
            OnCanceling(okcancelargs);
            if (okcancelargs.Handled == true)
            {
                return;
            }
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
            okcancelargs = new OkCancalArgs();

            OnCanceled(okcancelargs);
            if (okcancelargs.Handled == true)
            {
                return;
            }
        }

        /// <summary>
        /// Does nothing in the designer. The editor receives the dialog's settings before its own
        /// InitUI runs, so they are in place when it sets itself up. Any exception is caught and
        /// leaves the panel as far as setup got.
        /// </summary>
        private void FoumularDialog_Load(object sender, EventArgs e)
        {
            if (this.DesignMode == true)
                return;
           
            try
            {
               
                InitUI();
                conditionCtrl1.DialogType = this.DialogType;
                conditionCtrl1.CellSheet = this.CellSheet;
                conditionCtrl1.ColumnDispTypeCanView = this.ColumnDispTypeCanView;
                conditionCtrl1.ColumnTypeCanView = this.ColumnTypeCanView;
                conditionCtrl1.MainTableName = this.MainTableName;
                conditionCtrl1.OnlyOpenedTable = this.OnlyOpenedTable;
                conditionCtrl1.SpecialTableNames = this.SpecialTableNames;
                conditionCtrl1.TableCanView = this.TableCanView;                      
                conditionCtrl1.SQLMethd = this.SQLMethd;
                conditionCtrl1.InitUI();
            
            }
            catch
            {

            }
        }

        #region ICustomerDialog 成员

        /// <summary>
        /// These explicit interface members forward to the Form's own ShowDialog and DialogResult.
        /// </summary>
        DialogResult ICustomerDialog.ShowDialog()
        {
            return this.ShowDialog();
        }

        DialogResult ICustomerDialog.DialogResult
        {
            set
            {
                this.DialogResult = value;
            }
            get
            {
                return this.DialogResult;
            }
        }        

        #endregion
    }
}

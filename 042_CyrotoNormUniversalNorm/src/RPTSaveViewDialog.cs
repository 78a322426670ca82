/*
 * Hosts an RPTSaveDesigner that fills panel_Container and stores a report template ID and a target
 * table name for it. Init must run after those two values are set: it passes the table name to the
 * designer, builds the toolbar, loads the template by ID, shows the save view and sets the
 * relation note, in that order. The public LoadRPT, ViewRPTNorm, ViewRPTNormSave, LoadToolBar and
 * RPTSaveStructs members forward straight to the designer. OK and Cancel raise before and after
 * events, and a handler that sets Handled in the before event keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.RelationalModel;
using Cyroto.Bases;
using Cyroto.Interfaces;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using FarPoint.Win.Spread.Model;
using Cyroto.Common.Encoder;
using Cyroto.Client;

namespace Cyroto.Norm.UniversalNorm
{
    public class RPTSaveViewDialog : CyrotoForm
    {
        public Panel panel_Container;
        public Button button_OK;
        public Button button_Cancel;
        /// <summary>
        /// Created in the parameterless constructor, so every constructor path has it before Init
        /// runs.
        /// </summary>
        public RPTSaveDesigner HereRPTSaveDesigner;
        //原始报表模板ID
        public string ViewID
        {
            get
            {
                return _ViewID;
            }
            set
            {
                _ViewID = value;
            }
        }

        //要保存的目的表名称
        public string SaveToTableName
        {
            get
            {
                return _SaveToTableName;
            }
            set
            {
                _SaveToTableName = value;
            }
        }
        /// <summary>
        /// Both values stay empty until set, and reach the designer only through Init.
        /// </summary>
        private string _ViewID = "";
        private string _SaveToTableName = "";


        public RPTSaveViewDialog()
        {
            InitializeComponent();
            HereRPTSaveDesigner = new RPTSaveDesigner();
            panel_Container.Controls.Add(HereRPTSaveDesigner);
            HereRPTSaveDesigner.Dock = DockStyle.Fill;
            this.Load += new EventHandler(RPTSaveViewDialog_Load);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the designer exists before these values are
        /// stored.
        /// </summary>
        public RPTSaveViewDialog(string SaveToTableName , string ViewID):this()
        {
            this.SaveToTableName = SaveToTableName;
            this.ViewID = ViewID;
        }

        private void RPTSaveViewDialog_Load(object sender, EventArgs e)
        {
            
        }

        private void InitializeComponent()
        {
            this.panel_Container = new System.Windows.Forms.Panel();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panel_Container
            // 
            this.panel_Container.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Container.Location = new System.Drawing.Point(18, 18);
            this.panel_Container.Name = "panel_Container";
            this.panel_Container.Size = new System.Drawing.Size(597, 327);
            this.panel_Container.TabIndex = 12;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(449, 357);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 11;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.button_Cancel.Location = new System.Drawing.Point(530, 357);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 10;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // RPTSaveViewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(632, 392);
            this.Controls.Add(this.panel_Container);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Name = "RPTSaveViewDialog";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// If an OnCanceling handler sets Handled, the dialog stays open; otherwise it closes with
        /// Cancel and then raises OnCanceled.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            OkCancalArgs okcancelargs = new OkCancalArgs();
            okcancelargs.sender = this;
            OnCanceling(okcancelargs);
            if (okcancelargs.Handled == true)
                return;
            DialogResult = DialogResult.Cancel;
            Close();
            okcancelargs = new OkCancalArgs();
            okcancelargs.sender = this;
            OnCanceled(okcancelargs);
            if (okcancelargs.Handled == true)
                return;
        }

        /// <summary>
        /// A failed Check shows its message and keeps the dialog open. Otherwise it goes through
        /// the same OKing and OKed pattern as Cancel, closing with OK in between.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            string ErrMessage;

            if (!Check(out ErrMessage))
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(ErrMessage);
                return;
            }
            OkCancalArgs okcancelargs = new OkCancalArgs();
            okcancelargs.sender = this;
            OnOKing(okcancelargs);
            if (okcancelargs.Handled == true)
                return;
            DialogResult = DialogResult.OK;
            Close();
            okcancelargs = new OkCancalArgs();
            okcancelargs.sender = this;
            OnOKed(okcancelargs);
            if (okcancelargs.Handled == true)
                return;
        }

        //检查数据
        public bool Check(out string ErrMessage)
        {
            ErrMessage = "";
            return true;
        }


        #region "基于新设计器 的调用方式"

        //RPT 规则
        public void LoadRPT(string ViewID)
        {
            HereRPTSaveDesigner.LoadRPT(ViewID);
        }


        /// <summary>
        /// Read straight from the designer at each access.
        /// </summary>
        public TagerStruct[] RPTSaveStructs 
        {
            get 
            {
                return HereRPTSaveDesigner.RPTSaveStructs;            
            }
        }

        public void ViewRPTNormSave()
        {
            HereRPTSaveDesigner.ViewRPTNormSave();
        }

        public void ViewRPTNorm()
        {
            HereRPTSaveDesigner.ViewRPTNorm();
        }
        public void LoadToolBar()
        {
            HereRPTSaveDesigner.LoadToolBar();
        }

        #endregion


        /// <summary>
        /// The table name has to reach the designer before the template loads and the save view is
        /// shown.
        /// </summary>
        public void Init()
        {
            HereRPTSaveDesigner.SaveToTableName = this.SaveToTableName;
            LoadToolBar();
            LoadRPT(this.ViewID);
            ViewRPTNormSave();
            HereRPTSaveDesigner.SetRelationNote();
        }
    }
}

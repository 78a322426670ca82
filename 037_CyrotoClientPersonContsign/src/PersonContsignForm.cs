/*
 * Shows labour contract signing records from the BIZ_PSN_CONTSIGN table in the grid inherited from
 * frmPersonParty. The designer code sets the layout, table name and title. On load, the form first
 * runs the base load, then chooses which fields the grid shows, and then locks the first column.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using System.Collections.Specialized;
using Cyroto.Client.PersonParty;

namespace Cyroto.Client.PersonContsign
{
    public class PersonContsignForm : frmPersonParty
    {
        /// <summary>
        /// 资源清理
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonContsignForm));
            this.pnlViewHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Tool
            // 
            this.Panel_Tool.Location = new System.Drawing.Point(0, 0);
            this.Panel_Tool.Size = new System.Drawing.Size(150, 353);
            // 
            // Panel_Property
            // 
            this.Panel_Property.Location = new System.Drawing.Point(0, 0);
            this.Panel_Property.Size = new System.Drawing.Size(150, 353);
            // 
            // pnlViewHost
            // 
            this.pnlViewHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlViewHost.Location = new System.Drawing.Point(154, 0);
            this.pnlViewHost.Size = new System.Drawing.Size(394, 379);
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.gridControl1.Size = new System.Drawing.Size(394, 379);
            // 
            // gridView1
            // 
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.Images.SetKeyName(0, "1.bmp");
            this.imlTree.Images.SetKeyName(1, "2.bmp");
            this.imlTree.Images.SetKeyName(2, "3.bmp");
            this.imlTree.Images.SetKeyName(3, "Bf9iUz45_Jhix_flbW_4H9g_l3qFenphGIY4.bmp");
            this.imlTree.Images.SetKeyName(4, "BLEWroe9_xnRs_ynKZ_xdmu_loUneSoxZLLX.bmp");
            this.imlTree.Images.SetKeyName(5, "Lp2IyLAc_IQWj_h81m_N6UA_yAhaHuqEmroH.bmp");
            this.imlTree.Images.SetKeyName(6, "LIUuBqYE_bVDA_TqJU_qGy5_TV2vuh6ti5PK.bmp");
            this.imlTree.Images.SetKeyName(7, "UxAjsWW1_HlvI_JZk4_UCw7_WCDkBJnSvbN2.bmp");
            this.imlTree.Images.SetKeyName(8, "Yayw9sLz_DWwI_QyCu_VhTj_OOU6Ta4qbT2Z.bmp");
            // 
            // styleController1
            // 
            this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            // 
            // PersonContsignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "8e726bfb-07f1-44b2-b768-ce1e93976bf7";
            this.Name = "PersonContsignForm";
            this.TableName = "BIZ_PSN_CONTSIGN";
            this.Text = "劳动合同签订";
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.pnlViewHost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Stays null unless designer components are added, which is why Dispose checks it before
        /// disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PersonContsignForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Fields are added in the order the grid should show them, spelled exactly as the
            // table's field names.
            StringCollection strCol = new StringCollection();
            strCol.Add("NAME");
            strCol.Add("ID");
            strCol.Add("CONTNAME");
            strCol.Add("CONTNUM");
            strCol.Add("CONTTYPE");
            strCol.Add("CONTTERM");
            strCol.Add("BIGENTIME");
            strCol.Add("ENDDATE");
            strCol.Add("SIGNDATE");
            strCol.Add("CONSULT");
            strCol.Add("CONTWAGE");
            strCol.Add("TRAILTIME");
            strCol.Add("TRAILBEGIN");
            strCol.Add("TRAILEND");
            strCol.Add("TRAILWAGE");
            strCol.Add("TRAILSIGN");
            strCol.Add("SECRETNUM");
            strCol.Add("SECRETAGREE");
            strCol.Add("SECRETDATE");
            strCol.Add("POSTNUM");
            strCol.Add("POSTAGREE");
            strCol.Add("POSTDATE");
            strCol.Add("CONTSTATE");
            strCol.Add("OTHER");
            strCol.Add("CONTCODE");
            strCol.Add("RECNUM");
            // The whole list is built first and then assigned once to DisplayColumns.
            this.DisplayColumns = strCol;

            // Assumes the grid already has at least one column by this point.
            gridView1.Columns[0].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.TextEditorDisabled | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.Disabled;
        }
    }
}

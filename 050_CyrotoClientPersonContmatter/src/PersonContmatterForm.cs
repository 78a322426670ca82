/*
 * Lays the dispute screen over the base party form: InitializeComponent sets the table, title and
 * grid look, then OnLoad picks the fields to show and locks the first grid column.
 */
using IS.VELVETO.WinUI.DataExpress.Common;
using System;
using System.Collections.Specialized;

namespace Cyroto.Client.PersonContmatter
{
    public class PersonContmatterForm : PersonParty.frmPersonParty
    {
        private System.ComponentModel.IContainer components = null;

        public PersonContmatterForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit Dispose; on the finalizer path
            // `disposing` is false.
            if (disposing == true && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonContmatterForm));
            pnlViewHost.SuspendLayout();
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
            // gridControl1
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
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "bd219482-7d47-40e4-80cf-d32f7876e272";
            this.Name = "PersonContmatterForm";
            this.TableName = "BIZ_PSN_CONTMATTER";
            this.Text = "劳动争议记录";
            this.Controls.SetChildIndex(this.containerControl, 0);
            pnlViewHost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Field names must match BIZ_PSN_CONTMATTER exactly as spelled, MATTEEND included.
            StringCollection lst = new StringCollection();
            lst.Add("NAME");
            lst.Add("ID");
            lst.Add("CONTNUM");
            lst.Add("RECNUM");
            lst.Add("MATTERUP");
            lst.Add("MATTERREASON");
            lst.Add("MATTERORG");
            lst.Add("MATTERBEGIN");
            lst.Add("MATTEEND");
            lst.Add("MATTERRESULT");
            lst.Add("OTHER");
            this.DisplayColumns = lst;
            // The two flags are OR-combined, so column 0 still takes focus while edits stay
            // blocked.
            this.gridView1.Columns[0].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanFocused| IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.ReadOnly;
        }
    }
}

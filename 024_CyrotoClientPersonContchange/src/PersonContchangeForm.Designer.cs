namespace Cyroto.Client.PersonContchange
{
    partial class PersonContchangeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonContchangeForm));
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
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.gridControl1.Size = new System.Drawing.Size(394, 379);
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
            // PersonContchangeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "95fabf0d-4ac6-4fdb-ae21-9e6b1d405b55";
            this.Name = "PersonContchangeForm";
            this.TableName = "BIZ_PSN_CONTCHANGE";
            this.Text = "劳动合同变更";
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.pnlViewHost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

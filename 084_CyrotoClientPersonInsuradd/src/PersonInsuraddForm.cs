/*
 * Shows the social insurance back-payment records of table BIZ_PSN_INSURADD in a grid on a form
 * derived from frmPersonParty. The constructor lays out the inherited panels, grid and image list
 * through InitializeComponent. When the form loads, OnLoad runs the inherited load first. It then
 * passes the base form an ordered list of field names through DisplayColumns and makes the first
 * grid column read-only and fixed. Dispose releases the designer container before disposing the
 * base form.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using Cyroto.Client.BizUI;
using Cyroto.Client.PersonParty;

namespace Cyroto.Client.PersonInsuradd
{
    public partial class PersonInsuraddForm : frmPersonParty
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #region constructor
        public PersonInsuraddForm()
            : base()
        {
            // Sets the table name, window title and grid options before the form is shown, so they
            // are already in place when OnLoad runs.
            InitializeComponent();
        }
        #endregion



        #region overrides
        /// <summary>
        /// 界面载入事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The inherited load runs before the column settings below are applied.
            base.OnLoad(e);

            // The order of the Add calls gives the order of the names, from NAME first to RECNUM
            // last.
            StringCollection totalFields = new StringCollection();
            totalFields.Add("NAME");
            totalFields.Add("ID");
            totalFields.Add("INSURADDDATE");
            totalFields.Add("BREAKBEGIN");
            totalFields.Add("BREAKEND");
            totalFields.Add("BREAKBASE");
            totalFields.Add("BREAKMONTH");
            totalFields.Add("BREAKREASON");
            totalFields.Add("CONTINUEREAS");
            totalFields.Add("AGEDCOM");
            totalFields.Add("AGEDCOMTO");
            totalFields.Add("AGEDPSN");
            totalFields.Add("JOBLSCOM");
            totalFields.Add("JOBLSPSN");
            totalFields.Add("INJURCOM");
            totalFields.Add("BORNCOM");
            totalFields.Add("MEDIPSN");
            totalFields.Add("MEDIBIGPSN");
            totalFields.Add("MEDICOM");
            totalFields.Add("MEDIBIGCOM");
            totalFields.Add("CONTINUEREAS2");
            totalFields.Add("AGEDFINE");
            totalFields.Add("JOBLSFINE");
            totalFields.Add("INJURFINE");
            totalFields.Add("BORNFINE");
            totalFields.Add("INSURADDSUM");
            totalFields.Add("RECNUM");
            this.DisplayColumns = totalFields;



            // Only the first grid column changes, and both flags are combined with a bitwise OR.
            this.gridView1.Columns[0].Options = ColumnOptions.Readonly | ColumnOptions.Fixed;


        }



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, and only when it is not null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both cases, so the base form always gets to clean up.
            base.Dispose(disposing);
        }
        #endregion





        #region 本类自身代码生成的代码

        #region 组件设计器生成的代码
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonInsuraddForm));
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
            // pnl_View_Host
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
            this.GUID = "07bdb867-df0e-4fb0-a3cd-0b122e89e850";
            this.Name = "PersonInsuraddForm";
            this.TableName = "BIZ_PSN_INSURADD";
            this.Text = "员工社保补缴";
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

        #endregion 本类自身代码生成的代码

    }

}

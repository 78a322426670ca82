/*
 * Configures a personnel-record window for the BIZ_PSN_SPVSQUAL table and chooses which of its
 * columns the inherited form should display. The constructor runs the designer setup, which sets
 * the table name, window title, grid look and multi-row selection. The column list is built later,
 * in OnLoad, after the base form has finished its own loading. Disposal releases the designer
 * container before the base form's resources.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.PersonParty;

namespace Cyroto.Client.PsnSpvsqual
{
    /// <summary>
    /// All data access and grid behaviour come from frmPersonParty; this class only supplies the
    /// table name and the column selection.
    /// </summary>
    public class PsnSpvsqualForm : frmPersonParty
    {
        // 监理资格信息表
        private System.ComponentModel.IContainer components = null;
        public PsnSpvsqualForm()
            : base()
        {
            // Must run in the constructor so that TableName and the grid options are set before
            // OnLoad reads them.
            InitializeComponent();
        }

        /// <summary>
        /// Builds the column list on every load and replaces any earlier DisplayColumns value.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Called first so that the base form is loaded before the column list is assigned.
            base.OnLoad(e);
            // Any exception while building or assigning the list is caught and ignored, so the
            // window still opens with the base form's default columns.
            try
            {
                StringCollection strCol1 = new StringCollection();
                strCol1.Add("NAME");
                strCol1.Add("ID");
                strCol1.Add("IFJIANJIAN");
                strCol1.Add("JIANJMAJOR");
                strCol1.Add("JIANJNUM");
                strCol1.Add("JIANJREGTIME");
                strCol1.Add("JIANJDEP");
                strCol1.Add("JIANJREGADD");
                strCol1.Add("JIANJCAPADD");
                strCol1.Add("IFJIAOJIAN");
                strCol1.Add("JIAOJNUM");
                strCol1.Add("JIAOJREGDATE");
                strCol1.Add("JIAOJDEP");
                strCol1.Add("JIAOJCAPADD");
                strCol1.Add("IFJIAOZHUANJ");
                strCol1.Add("JIAOZJDEP");
                strCol1.Add("IFSHENGZJ");
                strCol1.Add("SHENGZJREGDATE");
                strCol1.Add("SHENGZJDEP");
                strCol1.Add("SHENGZJNUM");
                strCol1.Add("SHENGZJCAPADD");
                strCol1.Add("JIAOZJREGDATE");
                strCol1.Add("JIAOZJNUM");
                strCol1.Add("RECNUM");
                strCol1.Add("IFJSBZJIA");
                strCol1.Add("JSBZJMAJOR");
                strCol1.Add("JSBZJREGADD");
                strCol1.Add("JSBZJCAPADD");
                strCol1.Add("JSBZJDATE");
                strCol1.Add("JSBZJNUM");
                strCol1.Add("IFZXS");
                strCol1.Add("ZXSADD");
                strCol1.Add("ZXSDATE");
                strCol1.Add("ZXSMAJOR");
                strCol1.Add("ZXSNUM");
                strCol1.Add("IFJTBZJ");
                strCol1.Add("JTBZJADD");
                strCol1.Add("JTBZJNUM");
                strCol1.Add("JTBZJMAJOR");
                strCol1.Add("JTBZJDATE");
                strCol1.Add("IFSYGCS");
                strCol1.Add("SYGCSADD");
                strCol1.Add("SYGCSMAJOR");
                strCol1.Add("SYGCSNUM");
                strCol1.Add("SYGCSDATE");
                strCol1.Add("IFJTBZJ2");
                strCol1.Add("JTBZJ2ADD");
                strCol1.Add("JTBZJ2MAJOR");
                strCol1.Add("JTBZJ2NUM");
                strCol1.Add("JTBZJ2DATE");     
                // The list order is the order in which the names are handed to the base form.
                DisplayColumns = strCol1;
            }
            catch
            {
            }
        }
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs only for an explicit dispose; finalizer calls skip the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PsnSpvsqualForm));
            this.pnlViewHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Blue;
            // 
            // gridView1
            // 
            this.gridView1.OptionsSelection.MultiSelect = true;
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
            this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Blue;
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            // 
            // PsnSpvsqualForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "4261d400-464b-4a65-97e4-84235f426db3";
            this.Name = "PsnSpvsqualForm";
            this.TableName = "BIZ_PSN_SPVSQUAL";
            this.Text = "监理资格信息表";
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

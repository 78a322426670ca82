namespace Cyroto.Client.ReportRunWithDB
{
    partial class frmReportRunWithDB
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReportRunWithDB));
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Location = new System.Drawing.Point(154, 0);
            this.panel3.Size = new System.Drawing.Size(669, 463);
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(669, 463);
            // 
            // ltvMain
            // 
            this.ltvMain.Size = new System.Drawing.Size(669, 435);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "RjjaTM7F_Udv9_uvLc_zdC4_wD8wRH8sTa8L.bmp");
            this.imageList1.Images.SetKeyName(1, "APPTL.ICO");
            this.imageList1.Images.SetKeyName(2, "OOFL.ICO");
            this.imageList1.Images.SetKeyName(3, "Dimension.ico");
            this.imageList1.Images.SetKeyName(4, "AFOvVm4B_T1Mh_IOcA_sYmn_P1CkmU2oOFHW.bmp");
            this.imageList1.Images.SetKeyName(5, "H7yIqXHe_QcDT_MnSB_U1KD_HQWK7XEBm3Tr.bmp");
            this.imageList1.Images.SetKeyName(6, "L4mnrLjA_NI5h_Jllj_Lr9x_zqwIOrWWfEpX.bmp");
            this.imageList1.Images.SetKeyName(7, "KNMobmC5_i9xS_kVuu_DhOp_J3Xp7OIng3vw.bmp");
            this.imageList1.Images.SetKeyName(8, "LGgsu1EP_VAhp_hp1D_BwRp_3aIXbqaUoPBw.bmp");
            this.imageList1.Images.SetKeyName(9, "LXKYreDi_jlCn_5klH_An3g_dIdxoIF7swq6.bmp");
            this.imageList1.Images.SetKeyName(10, "TYqVpxpi_yYiL_iZud_YyJk_NWLouYOQcZaN.bmp");
            this.imageList1.Images.SetKeyName(11, "ZaZyvGq7_cf6i_xnOl_tTpM_XoitUZW1luvv.bmp");
            this.imageList1.Images.SetKeyName(12, "FGTau2hV_rkLa_sEHu_pnar_NJdL3cIHDkQw.bmp");
            this.imageList1.Images.SetKeyName(13, "GCqvQKxG_5gv5_YSKk_54DK_v8VSrAL36zLu.bmp");
            this.imageList1.Images.SetKeyName(14, "MFMmgJGK_m9Wk_AWxD_1kl1_yjdJAbajvb63.bmp");
            this.imageList1.Images.SetKeyName(15, "New.ico");
            this.imageList1.Images.SetKeyName(16, "CLOSED.BMP");
            this.imageList1.Images.SetKeyName(17, "KpP93NeT_6d3a_X1Ka_iFiU_h9q3EfcGdSy6.bmp");
            this.imageList1.Images.SetKeyName(18, "BCItkyMz_TR3v_D8Ca_qPc8_X3lesdpJRzvk.bmp");
            this.imageList1.Images.SetKeyName(19, "W4jqggFQ_iLiW_RbC5_eyD3_XYdxVxlDHuzo.bmp");
            this.imageList1.Images.SetKeyName(20, "AiWNInr1_zf2B_ZSa5_LN4v_jA6woyUr3FOJ.bmp");
            this.imageList1.Images.SetKeyName(21, "ZvnLGTd6_JSD5_F1hl_qk81_R4CMXgJgflAH.bmp");
            // 
            // containerControl
            // 
            this.containerControl.Location = new System.Drawing.Point(3, 49);
            this.containerControl.Size = new System.Drawing.Size(823, 463);
            this.containerControl.Controls.SetChildIndex(this.panel3, 0);
            // 
            // frmReportRunWithDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(826, 534);
            this.GUID = "1E8843E7-B43D-44f5-B625-D243772EF571";
            this.Name = "frmReportRunWithDB";
            this.Text = "报表录入运行";
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

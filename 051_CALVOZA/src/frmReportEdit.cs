/*
 * Opens the report editor with chapter headings enabled. The parameterised constructor records
 * which report to open and how before creating the form, and loading marks the report's table
 * header as chapter-based.
 */
using System;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUI.UIBase;
using System.IO;
using Cyroto.Client.BizUIS;
using Cyroto.Common.Encoder;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using System.Resources;
using FarPoint.Win.Spread;

namespace CALVOZA
{
    public partial class frmReportEdit : Cyroto.Client.Report.frmReportEdit
    {
        private System.ComponentModel.IContainer components = null;

        public frmReportEdit()
        {
            GUID = "";
        }
        public frmReportEdit(string in_ID,int in_OpenType)
        {
            this.OpenID = in_ID;
            this.OpenType = in_OpenType;
            this.Create();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The flag is set only after the base load has run; shtTag must hold a clsReport or
            // the cast throws.
            base.OnLoad(e);
            ((clsReport)this.shtTag).TableHeader.isChapter = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "frmReportEdit";
            this.Text = "frmReportEdit";
            this.Load += new System.EventHandler(this.frmReportEdit_Load);
            this.ResumeLayout(false);
        }
    }
}

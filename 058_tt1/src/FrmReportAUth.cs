/*
 * Window holding one docked ReprotEditAuth control, opened maximized, that sets FrmMain.Report to
 * false when it starts closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace tt1
{
    public class FrmReportAuth : Form
    {
        private ReprotEditAuth reprotEditAuth1;
        private System.ComponentModel.IContainer components = null;

        public FrmReportAuth()
        {
            // InitializeComponent sets the control's ButtonEnabled to true, but the control's own
            // load override sets it to false when it runs outside the designer.
            InitializeComponent();
            this.WindowState = FormWindowState.Maximized;
        }

        private void FrmRepootAuth_FormClosing(object sender, FormClosingEventArgs e)
        {
            FrmMain.Report = false;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmReportAuth));
            this.reprotEditAuth1 = new ReprotEditAuth();
            this.SuspendLayout();
            // 
            // reprotEditAuth1
            // 
            this.reprotEditAuth1.BizID = "";
            this.reprotEditAuth1.ButtonEnabled = true;
            this.reprotEditAuth1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reprotEditAuth1.GUID = "";
            this.reprotEditAuth1.IDE = false;
            this.reprotEditAuth1.Location = new System.Drawing.Point(0, 0);
            this.reprotEditAuth1.MinimumSize = new System.Drawing.Size(188, 100);
            this.reprotEditAuth1.Name = "reprotEditAuth1";
            this.reprotEditAuth1.ProDefaultValues = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("reprotEditAuth1.ProDefaultValues")));
            this.reprotEditAuth1.PublicActions = ((System.Collections.Generic.Dictionary<string, string>)(resources.GetObject("reprotEditAuth1.PublicActions")));
            this.reprotEditAuth1.PublicProperties = ((System.Collections.Generic.Dictionary<string, System.Type>)(resources.GetObject("reprotEditAuth1.PublicProperties")));
            this.reprotEditAuth1.Size = new System.Drawing.Size(364, 283);
            this.reprotEditAuth1.TabIndex = 0;
            this.reprotEditAuth1.TreeDesciption = "";
            this.reprotEditAuth1.TreeName = "";
            this.reprotEditAuth1.UIType = 1;
            // 
            // FrmRepootAuth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 283);
            this.Controls.Add(this.reprotEditAuth1);
            this.Name = "FrmRepootAuth";
            this.Text = "报表编辑";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmRepootAuth_FormClosing);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Window holding a single ErpAssetsauth control docked to fill it, opened maximized, that sets the
 * static FrmMain.AssetsAuth flag back to false when it starts closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace tt1
{
    public class FrmAssetsAuth : Form
    {
        private ErpAssetsauth erpAssetsauth1;
        private System.ComponentModel.IContainer components = null;

        public FrmAssetsAuth()
        {
            InitializeComponent();
            // Maximizing after InitializeComponent means the designer's 353x272 size applies only
            // when the window is restored.
            this.WindowState = FormWindowState.Maximized;
        }

        private void FrmAssetsAuth_FormClosing(object sender, FormClosingEventArgs e)
        {
            FrmMain.AssetsAuth = false;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAssetsAuth));
            this.erpAssetsauth1 = new ErpAssetsauth();
            this.SuspendLayout();
            // 
            // erpAssetsauth1
            // 
            this.erpAssetsauth1.BizID = "";
            this.erpAssetsauth1.ButtonEnabled = true;
            this.erpAssetsauth1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.erpAssetsauth1.GUID = "";
            this.erpAssetsauth1.IDE = false;
            this.erpAssetsauth1.Location = new System.Drawing.Point(0, 0);
            this.erpAssetsauth1.MinimumSize = new System.Drawing.Size(188, 100);
            this.erpAssetsauth1.Name = "erpAssetsauth1";
            this.erpAssetsauth1.ProDefaultValues = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("erpAssetsauth1.ProDefaultValues")));
            this.erpAssetsauth1.PublicActions = ((System.Collections.Generic.Dictionary<string, string>)(resources.GetObject("erpAssetsauth1.PublicActions")));
            this.erpAssetsauth1.PublicProperties = ((System.Collections.Generic.Dictionary<string, System.Type>)(resources.GetObject("erpAssetsauth1.PublicProperties")));
            this.erpAssetsauth1.Size = new System.Drawing.Size(353, 272);
            this.erpAssetsauth1.TabIndex = 0;
            this.erpAssetsauth1.TreeDesciption = "";
            this.erpAssetsauth1.TreeName = "";
            this.erpAssetsauth1.UIType = 1;
            // 
            // FrmAssetsAuth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 272);
            this.Controls.Add(this.erpAssetsauth1);
            this.Name = "FrmAssetsAuth";
            this.Text = "资产基本信息设定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmAssetsAuth_FormClosing);
            this.ResumeLayout(false);
        }
    }
}

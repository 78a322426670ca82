/*
 * Same layout as FrmHuman, but tied to FrmMain.Project: a docked HumanControlauth built with a
 * different caption and code, opened maximized, with its flag reset to false on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace tt1
{
    public class FrmProject : Form
    {
        private HumanControlauth humanControlauth1;
        private System.ComponentModel.IContainer components = null;

        public FrmProject()
        {
            InitializeComponent();
            // Set after InitializeComponent, so the 393x329 designer size applies only when the
            // window is restored.
            this.WindowState = FormWindowState.Maximized;
        }

        private void FrmProject_FormClosing(object sender, FormClosingEventArgs e)
        {
            FrmMain.Project = false;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmProject));
            this.humanControlauth1 = new HumanControlauth("项目权限设定", "0004");
            this.SuspendLayout();
            // 
            // humanControlauth1
            // 
            this.humanControlauth1.BizID = "";
            this.humanControlauth1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.humanControlauth1.GUID = "";
            this.humanControlauth1.IDE = false;
            this.humanControlauth1.Location = new System.Drawing.Point(0, 0);
            this.humanControlauth1.MinimumSize = new System.Drawing.Size(188, 100);
            this.humanControlauth1.Name = "humanControlauth1";
            this.humanControlauth1.ProDefaultValues = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("humanControlauth1.ProDefaultValues")));
            this.humanControlauth1.PublicActions = ((System.Collections.Generic.Dictionary<string, string>)(resources.GetObject("humanControlauth1.PublicActions")));
            this.humanControlauth1.PublicProperties = ((System.Collections.Generic.Dictionary<string, System.Type>)(resources.GetObject("humanControlauth1.PublicProperties")));
            this.humanControlauth1.Size = new System.Drawing.Size(393, 329);
            this.humanControlauth1.TabIndex = 0;
            this.humanControlauth1.TreeDesciption = "";
            this.humanControlauth1.TreeName = "";
            // 
            // FrmProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 329);
            this.Controls.Add(this.humanControlauth1);
            this.Name = "FrmProject";
            this.Text = "项目权限设定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmProject_FormClosing);
            this.ResumeLayout(false);
        }
    }
}

/*
 * A window that fills itself with a DepControlauth built with the flag "DEP", so that control
 * names its right tree with that flag when it loads. The control's dictionary properties are read
 * from this form's resource file, and closing the window sets FrmMain.dep to false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Auths.AuthDesigner;

namespace tt1
{
    public class FrmDep : Form
    {
        private System.ComponentModel.IContainer components = null;

        public FrmDep()
        {
            InitializeComponent();
            // Maximizing after InitializeComponent overrides the manual start position and the
            // fixed 415 by 332 client size set there.
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// FrmMain.dep is static, so this reset is seen by every reader of that flag, whichever
        /// FrmDep instance closes.
        /// </summary>
        private void FrmDep_FormClosing(object sender, FormClosingEventArgs e)
        {
            FrmMain.dep = false;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDep));
            this.depControlauth1 = new tt1.DepControlauth("DEP", "部门授权");
            this.SuspendLayout();
            // 
            // depControlauth1
            // 
            this.depControlauth1.BizID = "";
            this.depControlauth1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.depControlauth1.GUID = "";
            this.depControlauth1.IDE = false;
            this.depControlauth1.Location = new System.Drawing.Point(0, 0);
            this.depControlauth1.MinimumSize = new System.Drawing.Size(188, 100);
            this.depControlauth1.Name = "depControlauth1";
            this.depControlauth1.ProDefaultValues = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("depControlauth1.ProDefaultValues")));
            this.depControlauth1.PublicActions = ((System.Collections.Generic.Dictionary<string, string>)(resources.GetObject("depControlauth1.PublicActions")));
            this.depControlauth1.PublicProperties = ((System.Collections.Generic.Dictionary<string, System.Type>)(resources.GetObject("depControlauth1.PublicProperties")));
            this.depControlauth1.Size = new System.Drawing.Size(415, 332);
            this.depControlauth1.TabIndex = 0;
            this.depControlauth1.TreeDesciption = "";
            this.depControlauth1.TreeName = "";
            // 
            // FrmDep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 332);
            this.Controls.Add(this.depControlauth1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmDep";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "部门设置信息";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDep_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private DepControlauth depControlauth1;



    }
}

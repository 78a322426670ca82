/*
 * A maximized window that fills itself with a HumanControlauth built with the code "0002", which
 * that control passes as the top code when it loads ERPTREE nodes. The control's dictionaries are
 * read from the form's resources, and closing the window sets FrmMain.Finance to false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Auths.AuthDesigner;
namespace tt1
{
    public class FrmFinance : Form
    {
        private System.ComponentModel.IContainer components = null;

        public FrmFinance()
        {
            InitializeComponent();
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// The static flag is cleared on FormClosing, before the form is disposed.
        /// </summary>
        private void FrmFinance_FormClosing(object sender, FormClosingEventArgs e)
        {
            FrmMain.Finance = false;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFinance));
            this.humanControlauth1 = new tt1.HumanControlauth("财务权限设定", "0002");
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
            this.humanControlauth1.Size = new System.Drawing.Size(427, 352);
            this.humanControlauth1.TabIndex = 0;
            this.humanControlauth1.TreeDesciption = "";
            this.humanControlauth1.TreeName = "";
            // 
            // FrmFinance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 352);
            this.Controls.Add(this.humanControlauth1);
            this.Name = "FrmFinance";
            this.Text = "财务权限设定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmFinance_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private HumanControlauth humanControlauth1;

    }
}

/*
 * Fills a maximized window with an ErpCommandsauth set to UIType 1 with buttons enabled, unlike
 * the other forms, which host tree designers. Its dictionary properties come from this form's
 * resource file, and closing the window sets FrmMain.Person to false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Auths.AuthDesigner;
using Cyroto.Client.BizUIS;
namespace tt1
{
    public class FrmPersonMessage : Form
    {
        private System.ComponentModel.IContainer components = null;

        public FrmPersonMessage()
        {
            InitializeComponent();
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Clears the static FrmMain.Person flag when this window starts closing.
        /// </summary>
        private void FrmPersonMessage_FormClosing(object sender, FormClosingEventArgs e)
        {
            FrmMain.Person   = false;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPersonMessage));
            this.erpCommandsauth1 = new tt1.ErpCommandsauth();
            this.SuspendLayout();
            // 
            // erpCommandsauth1
            // 
            this.erpCommandsauth1.BizID = "";
            this.erpCommandsauth1.ButtonEnabled = true;
            this.erpCommandsauth1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.erpCommandsauth1.GUID = "";
            this.erpCommandsauth1.IDE = false;
            this.erpCommandsauth1.Location = new System.Drawing.Point(0, 0);
            this.erpCommandsauth1.MinimumSize = new System.Drawing.Size(188, 100);
            this.erpCommandsauth1.Name = "erpCommandsauth1";
            this.erpCommandsauth1.ProDefaultValues = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("erpCommandsauth1.ProDefaultValues")));
            this.erpCommandsauth1.PublicActions = ((System.Collections.Generic.Dictionary<string, string>)(resources.GetObject("erpCommandsauth1.PublicActions")));
            this.erpCommandsauth1.PublicProperties = ((System.Collections.Generic.Dictionary<string, System.Type>)(resources.GetObject("erpCommandsauth1.PublicProperties")));
            this.erpCommandsauth1.Size = new System.Drawing.Size(380, 295);
            this.erpCommandsauth1.TabIndex = 0;
            this.erpCommandsauth1.TreeDesciption = "";
            this.erpCommandsauth1.TreeName = "";
            this.erpCommandsauth1.UIType = 1;
            // 
            // FrmPersonMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 295);
            this.Controls.Add(this.erpCommandsauth1);
            this.Name = "FrmPersonMessage";
            this.Text = "人员基本信息";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPersonMessage_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private tt1.ErpCommandsauth erpCommandsauth1;

   


    }
}

/*
 * Entry dialog for supervising engineers: a dlgFZR with its own caption and layout, pointed at
 * BIZ_RWY_JIANLIREN, the table that frmFZR_Manage_JL edits. Each constructor lets the base take
 * the tree, list and optional code first, and then applies this layout.
 */
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.FormFold
{
    public class dlgFZR_JL : dlgFZR
    {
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
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(28, 58);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(28, 19);
            // 
            // groupBox1
            // 
            this.groupBox1.Size = new System.Drawing.Size(409, 85);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(409, 85);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 85);
            this.panel2.Size = new System.Drawing.Size(409, 38);
            // 
            // dlgFZR_JL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 123);
            this.Name = "dlgFZR_JL";
            this.Text = "监理工程师";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        protected override string tblName
        {
            get { return "BIZ_RWY_JIANLIREN"; }
        }
        private System.ComponentModel.IContainer components = null;

        public dlgFZR_JL()
        {
            InitializeComponent();
        }
        public dlgFZR_JL(TreeView in_tv, ListView in_ltv)
            : base(in_tv, in_ltv)
        {

            InitializeComponent();
        }
        public dlgFZR_JL(TreeView in_tv, ListView in_ltv, string in_Code)
            : base(in_tv, in_ltv, in_Code)
        {

            InitializeComponent();
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    partial class FormUnitRelation
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源,为 true;否则为 false。</param>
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
            this.btnWeiHu = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.cbPrj = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbListShiGongUnit = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbJianLiUnit = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnWeiHu
            // 
            this.btnWeiHu.Enabled = false;
            this.btnWeiHu.Location = new System.Drawing.Point(229, 23);
            this.btnWeiHu.Name = "btnWeiHu";
            this.btnWeiHu.Size = new System.Drawing.Size(67, 23);
            this.btnWeiHu.TabIndex = 14;
            this.btnWeiHu.Text = "选择单位";
            this.btnWeiHu.UseVisualStyleBackColor = true;
            this.btnWeiHu.Click += new System.EventHandler(this.btnWeiHu_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(185, 303);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(56, 23);
            this.btnSubmit.TabIndex = 11;
            this.btnSubmit.Text = "确定(O)";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // cbPrj
            // 
            this.cbPrj.FormattingEnabled = true;
            this.cbPrj.Location = new System.Drawing.Point(4, 25);
            this.cbPrj.Name = "cbPrj";
            this.cbPrj.Size = new System.Drawing.Size(225, 20);
            this.cbPrj.TabIndex = 8;
            this.cbPrj.SelectedIndexChanged += new System.EventHandler(this.cbPrj_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(247, 303);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(56, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "取消(C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cbJianLiUnit);
            this.groupBox2.Location = new System.Drawing.Point(8, 62);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(304, 235);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            // 
            // cbListShiGongUnit
            // 
            this.cbListShiGongUnit.FormattingEnabled = true;
            this.cbListShiGongUnit.Location = new System.Drawing.Point(3, 21);
            this.cbListShiGongUnit.Name = "cbListShiGongUnit";
            this.cbListShiGongUnit.Size = new System.Drawing.Size(288, 148);
            this.cbListShiGongUnit.TabIndex = 14;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "选择监理单位：";
            // 
            // cbJianLiUnit
            // 
            this.cbJianLiUnit.FormattingEnabled = true;
            this.cbJianLiUnit.Location = new System.Drawing.Point(107, 20);
            this.cbJianLiUnit.Name = "cbJianLiUnit";
            this.cbJianLiUnit.Size = new System.Drawing.Size(188, 20);
            this.cbJianLiUnit.TabIndex = 0;
            this.cbJianLiUnit.SelectedIndexChanged += new System.EventHandler(this.cbJianLiUnit_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbListShiGongUnit);
            this.groupBox1.Location = new System.Drawing.Point(4, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(294, 176);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "所辖施工单位：";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbPrj);
            this.groupBox3.Controls.Add(this.btnWeiHu);
            this.groupBox3.Location = new System.Drawing.Point(8, 1);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(304, 62);
            this.groupBox3.TabIndex = 24;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "请选择工程：";
            // 
            // FormUnitRelation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 329);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.Name = "FormUnitRelation";
            this.Text = "单位关系维护";
            this.Load += new System.EventHandler(this.FormUnitRelation_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnWeiHu;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.ComboBox cbPrj;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckedListBox cbListShiGongUnit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbJianLiUnit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}

using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Common.BizCommon;
using Cyroto.Client.Doc.DataManage;

namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    partial class FormDanWeiRelation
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ISOlbl1 = new System.Windows.Forms.Label();
            this.ISOLb1 = new System.Windows.Forms.Label();
            this.cbJianLiUnit1 = new System.Windows.Forms.ComboBox();
            this.cbListShiGongUnit1 = new System.Windows.Forms.CheckedListBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnNewShiGong = new System.Windows.Forms.Button();
            this.btnNewJianLi = new System.Windows.Forms.Button();
            this.IsoGroupBox = new System.Windows.Forms.GroupBox();
            this.btnPrev = new System.Windows.Forms.Button();
            this.IsoGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ISOlbl1
            // 
            this.ISOlbl1.AutoSize = true;
            this.ISOlbl1.Location = new System.Drawing.Point(7, 49);
            this.ISOlbl1.Name = "ISOlbl1";
            this.ISOlbl1.Size = new System.Drawing.Size(89, 12);
            this.ISOlbl1.Text = "所辖施工单位：";
            // 
            // ISOLb1
            // 
            this.ISOLb1.AutoSize = true;
            this.ISOLb1.Location = new System.Drawing.Point(7, 26);
            this.ISOLb1.Name = "ISOLb1";
            this.ISOLb1.Size = new System.Drawing.Size(89, 12);
            this.ISOLb1.Text = "选择监理单位：";
            // 
            // cbJianLiUnit1
            // 
            this.cbJianLiUnit1.FormattingEnabled = true;
            this.cbJianLiUnit1.Location = new System.Drawing.Point(93, 23);
            this.cbJianLiUnit1.Name = "cbJianLiUnit1";
            this.cbJianLiUnit1.Size = new System.Drawing.Size(161, 20);
            // 
            // cbListShiGongUnit1
            // 
            this.cbListShiGongUnit1.FormattingEnabled = true;
            this.cbListShiGongUnit1.Location = new System.Drawing.Point(8, 69);
            this.cbListShiGongUnit1.Name = "cbListShiGongUnit1";
            this.cbListShiGongUnit1.Size = new System.Drawing.Size(246, 100);
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(12, 231);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(75, 23);
            this.btnPrev.TabIndex = 15;
            this.btnPrev.Text = "上一步";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(102, 231);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(61, 23);
            this.btnSubmit.TabIndex = 11;
            this.btnSubmit.Text = "确定";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(184, 231);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(55, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNewShiGong
            // 
            this.btnNewShiGong.Location = new System.Drawing.Point(147, 1);
            this.btnNewShiGong.Name = "btnNewShiGong";
            this.btnNewShiGong.Size = new System.Drawing.Size(104, 23);
            this.btnNewShiGong.TabIndex = 14;
            this.btnNewShiGong.Text = "新建施工单位";
            this.btnNewShiGong.UseVisualStyleBackColor = true;
            this.btnNewShiGong.Click += new System.EventHandler(this.btnNewShiGong_Click);
            // 
            // btnNewJianLi
            // 
            this.btnNewJianLi.Location = new System.Drawing.Point(12, 1);
            this.btnNewJianLi.Name = "btnNewJianLi";
            this.btnNewJianLi.Size = new System.Drawing.Size(104, 23);
            this.btnNewJianLi.TabIndex = 13;
            this.btnNewJianLi.Text = "新建监理单位";
            this.btnNewJianLi.UseVisualStyleBackColor = true;
            this.btnNewJianLi.Click += new System.EventHandler(this.btnNewJianLi_Click);
            // 
            // IsoGroupBox
            // 
            this.IsoGroupBox.Controls.Add(this.ISOlbl1);
            this.IsoGroupBox.Controls.Add(this.ISOLb1);
            this.IsoGroupBox.Controls.Add(this.cbJianLiUnit1);
            this.IsoGroupBox.Controls.Add(this.cbListShiGongUnit1);
            this.IsoGroupBox.Location = new System.Drawing.Point(12, 45);
            this.IsoGroupBox.Name = "IsoGroupBox";
            this.IsoGroupBox.Size = new System.Drawing.Size(260, 180);
            this.IsoGroupBox.Text = "请选择监理单位1及其所辖施工单位：";
            // 
            // FormDanWeiRelation
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            if (this.UnitNum != 1)
            {
                this.ClientSize = new System.Drawing.Size(300 * UnitNum, 263);
                for (int i = 2; i <= UnitNum; i++)
                {
                    Label LbJianLi = new Label();
                    LbJianLi.Name = "ISOLb" + i;
                    LbJianLi.Text = "选择监理单位：";
                    LbJianLi.Size = new System.Drawing.Size(89, 12);
                    Label LbShiGong = new Label();
                    LbShiGong.Name = "ISOlbl" + i;
                    LbShiGong.Text = "所辖施工单位：";
                    LbShiGong.Size = new System.Drawing.Size(89, 12);
                    GroupBox Gb = new GroupBox();
                    Gb.Name = "IsoGroupBox" + i.ToString();
                    Gb.Text = " 请选择监理单位" + i.ToString() + "及其所辖施工单位：";
                    Gb.Size = new System.Drawing.Size(260, 180);
                    ComboBox cbJianLiUnit = new ComboBox();
                    cbJianLiUnit.Name = "cbJianLiUnit" + i;
                    cbJianLiUnit.Size = new System.Drawing.Size(161, 20);
                    cbJianLiUnit.FormattingEnabled = true;
                    CheckedListBox cbListShiGongUnit = new CheckedListBox();
                    cbListShiGongUnit.Name = "cbListShiGongUnit" + i;
                    cbListShiGongUnit.Size = new System.Drawing.Size(246, 100);
                    cbListShiGongUnit.FormattingEnabled = true;
                    LbJianLi.Location = new System.Drawing.Point(7, 26);
                    LbShiGong.Location = new System.Drawing.Point(7, 49);
                    cbJianLiUnit.Location = new System.Drawing.Point(93, 23);
                    cbListShiGongUnit.Location = new System.Drawing.Point(8, 69);
                    Gb.Location = new System.Drawing.Point(12 + 270 * (i - 1), 45);
                    this.Controls.Add(Gb);
                    Gb.Controls.Add(LbShiGong);
                    Gb.Controls.Add(LbJianLi);
                    Gb.Controls.Add(cbJianLiUnit);
                    Gb.Controls.Add(cbListShiGongUnit);
                }
            }
            else
            {
                this.ClientSize = new System.Drawing.Size(290, 263);
            }
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNewShiGong);
            this.Controls.Add(this.btnNewJianLi);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.IsoGroupBox);
            this.Name = "FormDanWeiRelation";
            this.Text = "监理单位及施工单位对应关系";
            this.IsoGroupBox.ResumeLayout(false);
            this.IsoGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox IsoGroupBox;
        private System.Windows.Forms.Label ISOlbl1;
        private System.Windows.Forms.Label ISOLb1;
        private System.Windows.Forms.ComboBox cbJianLiUnit1;
        private System.Windows.Forms.CheckedListBox cbListShiGongUnit1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Button btnNewShiGong;
        private System.Windows.Forms.Button btnNewJianLi;
        private System.Windows.Forms.Button btnPrev;
    }
}

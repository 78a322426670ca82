/*
 * Extends the report naming dialog with a tree name field and four text boxes, each exposed as a
 * plain string property that reads and writes the box's text. The tree name field has a button
 * that opens a tree picker loaded from the tree dictionary. Choosing OK copies the picked value
 * into the field, while cancelling leaves it as it was. The layout code moves the inherited
 * controls to make room for the new rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;

namespace Cyroto.Client.Report
{
    public class frmRptNameNew : frmRptName
    {
        private Label label4;
        private Label TreeTagers;
        private Label label6;
        private Label label7;
        private Label label8;
        private TextBox txtTreeTagers;
        private TextBox txtNSTSeled;
        private TextBox txtMSTTagers;
        private TextBox txtTopCode;
        /// <summary>
        /// Public, so callers can reach the editor directly as well as through the TreeName
        /// property.
        /// </summary>
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit TxtTreeName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.label4 = new System.Windows.Forms.Label();
            this.TreeTagers = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtTreeTagers = new System.Windows.Forms.TextBox();
            this.txtNSTSeled = new System.Windows.Forms.TextBox();
            this.txtMSTTagers = new System.Windows.Forms.TextBox();
            this.txtTopCode = new System.Windows.Forms.TextBox();
            this.TxtTreeName = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.pnCode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TxtTreeName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(208, 239);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(290, 239);
            // 
            // pnPath
            // 
            this.pnPath.Location = new System.Drawing.Point(2, 213);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(53, 35);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(92, 32);
            this.txtName.Size = new System.Drawing.Size(274, 21);
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(89, 3);
            this.txtCode.Size = new System.Drawing.Size(274, 21);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(51, 7);

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(41, 65);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "树名称";
            // 
            // TreeTagers
            // 
            this.TreeTagers.AutoSize = true;
            this.TreeTagers.Location = new System.Drawing.Point(17, 96);
            this.TreeTagers.Name = "TreeTagers";
            this.TreeTagers.Size = new System.Drawing.Size(65, 12);
            this.TreeTagers.TabIndex = 9;
            this.TreeTagers.Text = "TreeTagers";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 127);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "TreeNSTSeled";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(23, 158);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 11;
            this.label7.Text = "MSTTagers";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 189);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(71, 12);
            this.label8.TabIndex = 12;
            this.label8.Text = "TreeTopCode";
            // 
            // txtTreeTagers
            // 
            this.txtTreeTagers.Location = new System.Drawing.Point(92, 92);
            this.txtTreeTagers.Name = "txtTreeTagers";
            this.txtTreeTagers.Size = new System.Drawing.Size(273, 21);
            this.txtTreeTagers.TabIndex = 13;
            // 
            // txtNSTSeled
            // 
            this.txtNSTSeled.Location = new System.Drawing.Point(92, 123);
            this.txtNSTSeled.Name = "txtNSTSeled";
            this.txtNSTSeled.Size = new System.Drawing.Size(273, 21);
            this.txtNSTSeled.TabIndex = 14;
            // 
            // txtMSTTagers
            // 
            this.txtMSTTagers.Location = new System.Drawing.Point(92, 154);
            this.txtMSTTagers.Name = "txtMSTTagers";
            this.txtMSTTagers.Size = new System.Drawing.Size(273, 21);
            this.txtMSTTagers.TabIndex = 15;
            // 
            // txtTopCode
            // 
            this.txtTopCode.Location = new System.Drawing.Point(92, 185);
            this.txtTopCode.Name = "txtTopCode";
            this.txtTopCode.Size = new System.Drawing.Size(273, 21);
            this.txtTopCode.TabIndex = 16;
            // 
            // TxtTreeName
            // 
            this.TxtTreeName.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.TxtTreeName.EditValue = valueObject1;
            this.TxtTreeName.Location = new System.Drawing.Point(92, 62);
            this.TxtTreeName.Name = "TxtTreeName";
            this.TxtTreeName.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.TxtTreeName.Size = new System.Drawing.Size(273, 21);
            this.TxtTreeName.TabIndex = 18;
            this.TxtTreeName.Value = "";
            this.TxtTreeName.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.TxtTreeName_ButtonClick);
            // 
            // frmRptNameNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 271);
            this.Controls.Add(this.TxtTreeName);
            this.Controls.Add(this.txtTopCode);
            this.Controls.Add(this.txtMSTTagers);
            this.Controls.Add(this.txtNSTSeled);
            this.Controls.Add(this.txtTreeTagers);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.TreeTagers);
            this.Controls.Add(this.label4);
            this.Name = "frmRptNameNew";
            this.Text = "新建文件";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.txtName, 0);
            this.Controls.SetChildIndex(this.pnCode, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.TreeTagers, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.txtTreeTagers, 0);
            this.Controls.SetChildIndex(this.txtNSTSeled, 0);
            this.Controls.SetChildIndex(this.txtMSTTagers, 0);
            this.Controls.SetChildIndex(this.txtTopCode, 0);
            this.Controls.SetChildIndex(this.pnPath, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.TxtTreeName, 0);
            this.pnCode.ResumeLayout(false);
            this.pnCode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TxtTreeName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public frmRptNameNew()
        {
            // Runs after the base constructor, so the inherited buttons, panels and text boxes
            // already exist and are only moved and resized here.
            InitializeComponent();
        }

        public string TreeName
        {
            set { this.TxtTreeName.Text = value; }
            get { return this.TxtTreeName.Text; }
        }
        public string Tagers
        {
            set { this.txtTreeTagers.Text = value; }
            get { return this.txtTreeTagers.Text; }
        }

        public string NSTSeled
        {
            set { this.txtNSTSeled.Text = value; }
            get { return this.txtNSTSeled.Text; }
        }
        public string MSTTagers
        {
            set { this.txtMSTTagers.Text = value; }
            get { return this.txtMSTTagers.Text; }
        }

        public string TopCode
        {
            set { this.txtTopCode.Text = value; }
            get { return this.txtTopCode.Text; }
        }

        private void TxtTreeName_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                using (CommonTreeDialog dlg = new CommonTreeDialog())
                {
                    dlg.TreeName =string.Empty;
                    dlg.TypeFlag = "@TREE";

                    BizUIS.BizUIS bizUI = new BizUIS.BizUIS();
                    // The tree view is filled before the dialog is shown, so a load failure is caught
                    // below and no picker opens.
                    bizUI.LoadTrees(dlg.treeView1,"TreeDic");

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        this.TxtTreeName.Text = dlg.SelValue;
                    }
                    else
                        return;
                }
            }
            catch (System.Exception ee)
            {
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}

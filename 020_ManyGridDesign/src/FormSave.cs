/*
 * Collects a card name, an input marker and three tree-picked values for saving a grid card
 * design. The controls are public so the caller can read them after ShowDialog returns. Each
 * picker button opens a CommonTreeDialog set up with a tree name and type flag, then writes the
 * chosen value into both str_value and its own editor text. OK closes the dialog only when the
 * trimmed card name is not empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUI;

namespace ManyGridDesign
{
	public class FormSave : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit btnEdit_TreeRelation;
		private System.Windows.Forms.Label label5;
		public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit btnEdit_TreeName;
		private System.Windows.Forms.Label label6;
		public System.Windows.Forms.TextBox txb_Input;
		private System.Windows.Forms.Label label2;
		public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit btnEdit_Type;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox txb_DescrIption;
		private System.Windows.Forms.Button btn_Ok;
		private System.Windows.Forms.Button btn_Cancle;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Shared by all three pickers, so it holds only the value from the most recent successful
		/// pick.
		/// </summary>
		private string _str_value = string.Empty;

		public FormSave()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			try
			{
                InitializeComponent();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject3 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnEdit_TreeRelation = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.btnEdit_TreeName = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.txb_Input = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnEdit_Type = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.txb_DescrIption = new System.Windows.Forms.TextBox();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.btn_Cancle = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEdit_TreeRelation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEdit_TreeName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEdit_Type.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnEdit_TreeRelation);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.btnEdit_TreeName);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txb_Input);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnEdit_Type);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txb_DescrIption);
            this.groupBox1.Location = new System.Drawing.Point(1, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(450, 107);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(229, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "树关系";
            // 
            // btnEdit_TreeRelation
            // 
            this.btnEdit_TreeRelation.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.btnEdit_TreeRelation.EditValue = valueObject1;
            this.btnEdit_TreeRelation.Location = new System.Drawing.Point(290, 77);
            this.btnEdit_TreeRelation.Name = "btnEdit_TreeRelation";
            this.btnEdit_TreeRelation.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEdit_TreeRelation.Size = new System.Drawing.Size(152, 21);
            this.btnEdit_TreeRelation.TabIndex = 4;
            this.btnEdit_TreeRelation.Value = "";
            this.btnEdit_TreeRelation.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.btnEdit_TreeRelation_ButtonClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(229, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "筛选树";
            // 
            // btnEdit_TreeName
            // 
            this.btnEdit_TreeName.DisplayText = "";
            valueObject2.DisplayText = "";
            valueObject2.EditValue = "";
            this.btnEdit_TreeName.EditValue = valueObject2;
            this.btnEdit_TreeName.Location = new System.Drawing.Point(290, 48);
            this.btnEdit_TreeName.Name = "btnEdit_TreeName";
            this.btnEdit_TreeName.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEdit_TreeName.Size = new System.Drawing.Size(152, 21);
            this.btnEdit_TreeName.TabIndex = 2;
            this.btnEdit_TreeName.Value = "";
            this.btnEdit_TreeName.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.btnEdit_TreeName_ButtonClick);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 51);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "录入标记";
            // 
            // txb_Input
            // 
            this.txb_Input.Location = new System.Drawing.Point(68, 48);
            this.txb_Input.Name = "txb_Input";
            this.txb_Input.Size = new System.Drawing.Size(152, 21);
            this.txb_Input.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "所属类型";
            // 
            // btnEdit_Type
            // 
            this.btnEdit_Type.DisplayText = "";
            valueObject3.DisplayText = "";
            valueObject3.EditValue = "";
            this.btnEdit_Type.EditValue = valueObject3;
            this.btnEdit_Type.Location = new System.Drawing.Point(68, 78);
            this.btnEdit_Type.Name = "btnEdit_Type";
            this.btnEdit_Type.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEdit_Type.Size = new System.Drawing.Size(152, 21);
            this.btnEdit_Type.TabIndex = 3;
            this.btnEdit_Type.Value = "";
            this.btnEdit_Type.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.btnEdit_Type_ButtonClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "卡片名称";
            // 
            // txb_DescrIption
            // 
            this.txb_DescrIption.Location = new System.Drawing.Point(68, 18);
            this.txb_DescrIption.Name = "txb_DescrIption";
            this.txb_DescrIption.Size = new System.Drawing.Size(374, 21);
            this.txb_DescrIption.TabIndex = 0;
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(318, 116);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(58, 23);
            this.btn_Ok.TabIndex = 0;
            this.btn_Ok.Text = "确定(&O)";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancle
            // 
            this.btn_Cancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancle.Location = new System.Drawing.Point(380, 116);
            this.btn_Cancle.Name = "btn_Cancle";
            this.btn_Cancle.Size = new System.Drawing.Size(63, 23);
            this.btn_Cancle.TabIndex = 1;
            this.btn_Cancle.Text = "取消(&C)";
            this.btn_Cancle.UseVisualStyleBackColor = true;
            this.btn_Cancle.Click += new System.EventHandler(this.btn_Cancle_Click);
            // 
            // FormSave
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancle;
            this.ClientSize = new System.Drawing.Size(451, 141);
            this.Controls.Add(this.btn_Cancle);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormSave";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "保存";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEdit_TreeRelation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEdit_TreeName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEdit_Type.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void btn_Ok_Click(object sender, System.EventArgs e)
		{
			// Whitespace-only names count as empty, so "  " trims to "" and shows the warning. The
			// dialog stays open because btn_Ok has no DialogResult of its own.
			if( this.txb_DescrIption.Text.Trim() != string.Empty )
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				FrameManager.ShowWarning("卡片名称不能为空！");
			}
		}

		private void btn_Cancle_Click(object sender, System.EventArgs e)
		{
			// btn_Cancle carries DialogResult.Cancel, so ShowDialog returns Cancel when this
			// closes the form.
			this.Close();
		}

		public string str_value
		{
			get
			{
				return _str_value;
			}
			set
			{
				_str_value = value;
			}
		}

		private void btnEdit_TreeName_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
		{
			CommonTreeDialog ctd = new CommonTreeDialog();
			ctd.TreeName = string.Empty;
			ctd.TypeFlag = "@TREE";

			Cyroto.Client.BizUIS.BizUIS bizs = new Cyroto.Client.BizUIS.BizUIS();
			// The picker's tree is filled from "TreeDic" before the dialog is shown. The type
			// picker instead loads nothing here and passes only a TreeName.
			bizs.LoadTrees(ctd.treeView1, "TreeDic");

			if(ctd.ShowDialog() == DialogResult.OK)
			{
				this.str_value = ctd.SelValue;
				this.btnEdit_TreeName.Text = this.str_value;
			}
			ctd.Dispose();
		}

		private void btnEdit_Type_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
		{
			CommonTreeDialog ctd = new CommonTreeDialog();
			ctd.TreeName = "GRIDSTYPE";
			ctd.TypeFlag = "@GRIDSTYPE";

			if(ctd.ShowDialog() == DialogResult.OK)
			{
				this.str_value = ctd.SelValue;
				this.btnEdit_Type.Text = this.str_value;
			}
			ctd.Dispose();
		}

		private void btnEdit_TreeRelation_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
		{
			CommonTreeDialog ctd = new CommonTreeDialog();
			ctd.TreeName = string.Empty;
			ctd.TypeFlag = "@COLUMN";

			BizTrees bizs = new BizTrees();
			bizs.GetTableTypeTree(ctd.treeView1);

			if( ctd.ShowDialog() == DialogResult.OK )
			{
				System.Windows.Forms.TreeNode tn = ctd.treeView1.SelectedNode;
				// Prefixes the pick with the trimmed, upper-cased Tag of the selected node's
				// parent. For example, parent Tag " orders " and SelValue "Id" give "ORDERS.Id".
				// This expects the selected node to have a parent with a Tag.
				this.str_value = tn.Parent.Tag.ToString().Trim().ToUpper() + "." + ctd.SelValue;
				this.btnEdit_TreeRelation.Text = this.str_value;
			}
			ctd.Dispose();
		}
	}
}

/*
 * Collects the name and settings of a card layout before FormCardDesign saves it to SYS_CARDINPUT:
 * card name, input marker, type code, order, relation column, filter tree and cell card view. The
 * editors are public so the caller can fill them before ShowDialog and read them after it returns
 * OK. OK closes the dialog only when the trimmed name is not empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Client.BizUI;

namespace CardDesign
{
	/// <summary>
	/// 卡片保存对话框
	/// </summary>
	public class FormCardName : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox txb_CardName = new TextBox();
		public System.Windows.Forms.TextBox txb_Input = new TextBox();
		public ButtonEdit btnEdit_Type = new ButtonEdit();
		public ButtonEdit btnEdit_Order = new ButtonEdit();
		public ButtonEdit btnEdit_Col = new ButtonEdit();
		public ButtonEdit btnEdit_TreeName = new ButtonEdit();
		public ButtonEdit btnEdit_Id = new ButtonEdit();
		private System.Windows.Forms.Button btn_Ok = new Button();
		private System.Windows.Forms.Button btn_Cancle = new Button();

		public FormCardName()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			AddRow(0, "卡片名称", txb_CardName);
			AddRow(1, "录入标记", txb_Input);
			AddRow(2, "所属类型", btnEdit_Type);
			AddRow(3, "排序", btnEdit_Order);
			AddRow(4, "关联字段", btnEdit_Col);
			AddRow(5, "筛选树", btnEdit_TreeName);
			AddRow(6, "表格卡片视图", btnEdit_Id);
			this.btn_Ok.Location = new Point(150, 230);
			this.btn_Ok.Text = "确定(&O)";
			this.btn_Ok.Click += new EventHandler(btn_Ok_Click);
			this.btn_Cancle.DialogResult = DialogResult.Cancel;
			this.btn_Cancle.Location = new Point(240, 230);
			this.btn_Cancle.Text = "取消(&C)";
			this.Controls.Add(this.btn_Ok);
			this.Controls.Add(this.btn_Cancle);
			this.AcceptButton = this.btn_Ok;
			this.CancelButton = this.btn_Cancle;
			this.ClientSize = new Size(340, 270);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCardName";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "保存";
			this.ResumeLayout(false);
		}

		private void AddRow(int Row, string Caption, Control Editor)
		{
			Label label = new Label();
			label.Location = new Point(12, 15 + Row * 30);
			label.Size = new Size(90, 20);
			label.Text = Caption;
			Editor.Location = new Point(105, 12 + Row * 30);
			Editor.Size = new Size(220, 21);
			this.Controls.Add(label);
			this.Controls.Add(Editor);
		}

		private void btn_Ok_Click(object sender, System.EventArgs e)
		{
			if (this.txb_CardName.Text.Trim() != string.Empty)
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				FrameManager.ShowWarning("卡片名称不能为空！");
			}
		}
	}
}

/*
 * Collects the name and settings of a list-entry layout before FormListInputDesign saves it to
 * SYS_LISTINPUT: description, input marker, card view, relation column, filter tree, order, type
 * code, cell list view and cell card view. The editors are public so the caller can fill them
 * before ShowDialog and read them after it returns OK. OK closes the dialog only when the trimmed
 * name is not empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Client.BizUI;

namespace ListInputDesign
{
	/// <summary>
	/// 列表录入保存对话框
	/// </summary>
	public class FormListName : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox txb_DescrIption = new TextBox();
		public System.Windows.Forms.TextBox txb_Input = new TextBox();
		public ButtonEdit btnEdit_CardView = new ButtonEdit();
		public ButtonEdit btnEdit_Col = new ButtonEdit();
		public ButtonEdit btnEdit_TreeName = new ButtonEdit();
		public ButtonEdit btnEdit_Order = new ButtonEdit();
		public ButtonEdit btnEdit_TypeCode = new ButtonEdit();
		public ButtonEdit btnEdit_CellView = new ButtonEdit();
		public ButtonEdit btnEdit_CellCardView = new ButtonEdit();
		private System.Windows.Forms.Button btn_Ok = new Button();
		private System.Windows.Forms.Button btn_Cancle = new Button();

		public FormListName()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			AddRow(0, "列表名称", txb_DescrIption);
			AddRow(1, "录入标记", txb_Input);
			AddRow(2, "卡片视图", btnEdit_CardView);
			AddRow(3, "关联字段", btnEdit_Col);
			AddRow(4, "筛选树", btnEdit_TreeName);
			AddRow(5, "排序", btnEdit_Order);
			AddRow(6, "所属类型", btnEdit_TypeCode);
			AddRow(7, "表格列表视图", btnEdit_CellView);
			AddRow(8, "表格卡片视图", btnEdit_CellCardView);
			this.btn_Ok.Location = new Point(150, 290);
			this.btn_Ok.Text = "确定(&O)";
			this.btn_Ok.Click += new EventHandler(btn_Ok_Click);
			this.btn_Cancle.DialogResult = DialogResult.Cancel;
			this.btn_Cancle.Location = new Point(240, 290);
			this.btn_Cancle.Text = "取消(&C)";
			this.Controls.Add(this.btn_Ok);
			this.Controls.Add(this.btn_Cancle);
			this.AcceptButton = this.btn_Ok;
			this.CancelButton = this.btn_Cancle;
			this.ClientSize = new Size(340, 330);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormListName";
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
			if (this.txb_DescrIption.Text.Trim() != string.Empty)
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				FrameManager.ShowWarning("列表名称不能为空！");
			}
		}
	}
}

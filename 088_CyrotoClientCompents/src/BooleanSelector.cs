/*
 * Shows a small yes/no dialog beside a given screen point. The OK button maps the combo box text
 * to Result and closes with DialogResult.OK. The cancel button closes with Cancel and leaves
 * Result at its default of false, so callers read Result only after checking DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Editors.Drawing;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;

namespace Cyroto.Client.Compents
{
	/// <summary>
	/// Summary description for BooleanSelector.
	/// </summary>
	public class BooleanSelector : System.Windows.Forms.Form
	{
		private IS.VELVETO.WinUI.DataExpress.Editors.ComboBoxEdit comboBoxEdit1;
		private IS.VELVETO.WinUI.DataExpress.Editors.StyleController styleController1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private bool _result=false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BooleanSelector()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public BooleanSelector(Point p)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Clamps the requested point into the working area so that the whole form stays
			// visible: with Right at 1024 and Width at 240, a p.X of 900 becomes 784. The left and
			// top checks run first, so a form larger than the area ends up flush against the right
			// and bottom edges.
			this.StartPosition = FormStartPosition.Manual;
			Point screenOrigin = this.PointToScreen(new Point(0, 0));
			Rectangle r = System.Windows.Forms.SystemInformation.WorkingArea;
			if (p.X < r.Left)
			{
				p.X = r.Left;
			}
			if (p.X + this.Width > r.Right)
			{
				p.X = r.Right - this.Width;
			}
			if (p.Y< r.Top)
			{
				p.Y = r.Top;
			}
			if (p.Y + this.Height > r.Bottom)
			{
				p.Y = r.Bottom - this.Height;
			}

			this.Location = p;
		
		}

		#region 属性

		public bool Result
		{
			set
			{
				this._result=value;
			}
			
			get
			{
				return this._result;
			}
		}

		#endregion //end 属性



		private void button1_Click(object sender, System.EventArgs e)
		{
			// Any text other than 是, including an empty selection, gives false.
			string s=this.comboBoxEdit1.Text;
			if(s=="是")
			{
				this._result=true;
			}
			else
			{
				this._result=false;
			}
			this.DialogResult=DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBoxEdit1 = new IS.VELVETO.WinUI.DataExpress.Editors.ComboBoxEdit();
			this.styleController1 = new IS.VELVETO.WinUI.DataExpress.Editors.StyleController();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
			this.SuspendLayout();
			// 
			// comboBoxEdit1
			// 
			this.comboBoxEdit1.DisplayText = "";
			this.comboBoxEdit1.EditValue = "";
			this.comboBoxEdit1.Location = new System.Drawing.Point(11, 7);
			this.comboBoxEdit1.Name = "comboBoxEdit1";
			this.comboBoxEdit1.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Down)});
			this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "是",
            "否"});
			this.comboBoxEdit1.Size = new System.Drawing.Size(202, 19);
			this.comboBoxEdit1.StyleController = this.styleController1;
			this.comboBoxEdit1.TabIndex = 0;
			this.comboBoxEdit1.Value = "";
			// 
			// styleController1
			// 
			this.styleController1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Default;
			this.styleController1.ButtonsStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Default;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(22, 32);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "确定";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(112, 32);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = "取消";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// BooleanSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(226, 59);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.comboBoxEdit1);
			this.Name = "BooleanSelector";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "请选择布尔值";
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

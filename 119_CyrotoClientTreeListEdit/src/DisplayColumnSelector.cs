/*
 * Lets the user pick which columns of a table a grid shows, using two multi-select lists. The left
 * list is filled on Load from BizCommon.GetTableColumns for TableName, and the right list holds
 * the chosen columns. Arrow buttons move either the selected items or all items between the lists
 * as ColObj instances. On confirm, the right list's column names are appended to DisplayColumns,
 * "ID" and the table's code column are forced to the front, and the dialog closes with OK.
 * TableName must be set before the form loads, and callers read DisplayColumns after an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.BizUI.TreeListEdit
{
	/// <summary>
	/// DisplayColumnSelector 的摘要说明。
	/// </summary>
	public class DisplayColumnSelector : System.Windows.Forms.Form
	{
		private IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton simpleButton1;
		private IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton simpleButton2;
		private IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton simpleButton3;
		private IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton simpleButton4;
		private IS.VELVETO.WinUI.DataExpress.Editors.StyleController styleController1;
		private IS.VELVETO.WinUI.DataExpress.Common.ToolTipController toolTipController1;
		private IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton simpleButton5;
		private IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton simpleButton6;
		private IS.VELVETO.WinUI.DataExpress.Editors.StyleController styleController2;
		private IS.VELVETO.WinUI.DataExpress.Editors.ListBoxControl listBoxControl1;
		private IS.VELVETO.WinUI.DataExpress.Editors.ListBoxControl listBoxControl2;
		private System.ComponentModel.IContainer components = null;
		private string _tableName = "";
		/// <summary>
		/// Result list the caller reads after OK; the confirm handler only appends to it, so a
		/// collection passed in through the setter keeps its existing entries.
		/// </summary>
		private System.Collections.Specialized.StringCollection _displayColumns = new System.Collections.Specialized.StringCollection();
		public DisplayColumnSelector()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public System.Collections.Specialized.StringCollection DisplayColumns
		{
			get{return _displayColumns;}
			set{_displayColumns = value;}
		}

		public string TableName
		{
			get{return _tableName;}
			set{_tableName = value;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.styleController2 = new IS.VELVETO.WinUI.DataExpress.Editors.StyleController();
			this.simpleButton1 = new IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton();
			this.styleController1 = new IS.VELVETO.WinUI.DataExpress.Editors.StyleController();
			this.simpleButton2 = new IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton();
			this.simpleButton3 = new IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton();
			this.simpleButton4 = new IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton();
			this.toolTipController1 = new IS.VELVETO.WinUI.DataExpress.Common.ToolTipController();
			this.simpleButton5 = new IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton();
			this.simpleButton6 = new IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton();
			this.listBoxControl1 = new IS.VELVETO.WinUI.DataExpress.Editors.ListBoxControl();
			this.listBoxControl2 = new IS.VELVETO.WinUI.DataExpress.Editors.ListBoxControl();
			((System.ComponentModel.ISupportInitialize)(this.styleController2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl2)).BeginInit();
			this.SuspendLayout();
			// 
			// styleController2
			// 
			this.styleController2.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.styleController2.ButtonsStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ButtonStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.simpleButton1.Location = new System.Drawing.Point(249, 26);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(75, 23);
			this.simpleButton1.StyleController = this.styleController1;
			this.simpleButton1.TabIndex = 2;
			this.simpleButton1.Text = ">>";
			this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			// 
			// styleController1
			// 
			this.styleController1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.styleController1.ButtonsStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.styleController1.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", 
				IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.StyleEnabled | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseBackColor
				| IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawEndEllipsis | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawFocusRect
				| IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseFont | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseForeColor
				| IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseHorzAlignment | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseImage
				| IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseWordWrap | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseVertAlignment,
				true, false, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, IS.VELVETO.WinUI.DataExpress.Common.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
			// 
			// simpleButton2
			// 
			this.simpleButton2.ButtonStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.simpleButton2.Location = new System.Drawing.Point(249, 58);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(75, 23);
			this.simpleButton2.StyleController = this.styleController1;
			this.simpleButton2.TabIndex = 3;
			this.simpleButton2.Text = ">>>>";
			this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
			// 
			// simpleButton3
			// 
			this.simpleButton3.ButtonStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.simpleButton3.Location = new System.Drawing.Point(249, 150);
			this.simpleButton3.Name = "simpleButton3";
			this.simpleButton3.Size = new System.Drawing.Size(75, 23);
			this.simpleButton3.StyleController = this.styleController1;
			this.simpleButton3.TabIndex = 4;
			this.simpleButton3.Text = "<<";
			this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
			// 
			// simpleButton4
			// 
			this.simpleButton4.ButtonStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.simpleButton4.Location = new System.Drawing.Point(249, 184);
			this.simpleButton4.Name = "simpleButton4";
			this.simpleButton4.Size = new System.Drawing.Size(75, 23);
			this.simpleButton4.StyleController = this.styleController1;
			this.simpleButton4.TabIndex = 5;
			this.simpleButton4.Text = "<<<<";
			this.simpleButton4.Click += new System.EventHandler(this.simpleButton4_Click);
			// 
			// toolTipController1
			// 
			this.toolTipController1.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ToolTip style");
			// 
			// simpleButton5
			// 
			this.simpleButton5.ButtonStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.simpleButton5.Location = new System.Drawing.Point(196, 239);
			this.simpleButton5.Name = "simpleButton5";
			this.simpleButton5.Size = new System.Drawing.Size(75, 23);
			this.simpleButton5.StyleController = this.styleController1;
			this.simpleButton5.TabIndex = 6;
			this.simpleButton5.Text = "确定";
			this.simpleButton5.Click += new System.EventHandler(this.simpleButton5_Click);
			// 
			// simpleButton6
			// 
			this.simpleButton6.ButtonStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
			this.simpleButton6.Location = new System.Drawing.Point(293, 239);
			this.simpleButton6.Name = "simpleButton6";
			this.simpleButton6.Size = new System.Drawing.Size(75, 23);
			this.simpleButton6.StyleController = this.styleController1;
			this.simpleButton6.TabIndex = 7;
			this.simpleButton6.Text = "取消";
			this.simpleButton6.Click += new System.EventHandler(this.simpleButton6_Click);
			// 
			// listBoxControl1
			// 
			this.listBoxControl1.ItemHeight = 15;
			this.listBoxControl1.Location = new System.Drawing.Point(15, 12);
			this.listBoxControl1.Name = "listBoxControl1";
			this.listBoxControl1.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listBoxControl1.Size = new System.Drawing.Size(219, 211);
			this.listBoxControl1.TabIndex = 8;
			// 
			// listBoxControl2
			// 
			this.listBoxControl2.ItemHeight = 15;
			this.listBoxControl2.Location = new System.Drawing.Point(342, 12);
			this.listBoxControl2.Name = "listBoxControl2";
			this.listBoxControl2.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listBoxControl2.Size = new System.Drawing.Size(219, 211);
			this.listBoxControl2.TabIndex = 9;
			// 
			// DisplayColumnSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(582, 274);
			this.Controls.Add(this.listBoxControl2);
			this.Controls.Add(this.listBoxControl1);
			this.Controls.Add(this.simpleButton6);
			this.Controls.Add(this.simpleButton5);
			this.Controls.Add(this.simpleButton4);
			this.Controls.Add(this.simpleButton3);
			this.Controls.Add(this.simpleButton2);
			this.Controls.Add(this.simpleButton1);
			this.Name = "DisplayColumnSelector";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "选择要在Grid中显示的列";
			this.Load += new System.EventHandler(this.DisplayColumnSelector_Load);
			((System.ComponentModel.ISupportInitialize)(this.styleController2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void DisplayColumnSelector_Load(object sender, System.EventArgs e)
		{
			// With an empty TableName, or when the lookup returns null, the left list stays empty.
			// Each row becomes a ColObj that takes its name from column 1 and its description from
			// column 4 of the returned table.
			if(_tableName!="")
			{
				System.Data.DataTable dt = BizCommon.GetTableColumns(_tableName);

				if(dt == null)
				{
					return ;
				}

				foreach(DataRow dr in dt.Rows)
				{
					string dateDispType = dr[4].ToString(); //显示类型
							
					string colName = dr[1].ToString();

					ColObj obj = new ColObj();
					obj.ColDes = dateDispType;
					obj.ColName = colName;
					this.listBoxControl1.Items.Add(obj);
				}
			}
		}

		/// <summary>
		/// Moves every item to the right list, then clears the left one; clearing after the loop
		/// keeps the enumerated collection unchanged while it is being read.
		/// </summary>
		private void simpleButton2_Click(object sender, System.EventArgs e)
		{
			foreach(ColObj _o in this.listBoxControl1.Items)
			{
				this.listBoxControl2.Items.Add(_o);
			}

			this.listBoxControl1.Items.Clear();
		}

		private void simpleButton4_Click(object sender, System.EventArgs e)
		{

			foreach(ColObj _o in this.listBoxControl2.Items)
			{
				this.listBoxControl1.Items.Add(_o);
			}

			this.listBoxControl2.Items.Clear();
		}

		/// <summary>
		/// Works in two passes: the first copies every selected item to the right list while the
		/// left list and its selection are still unchanged, and the second removes them.
		/// </summary>
		private void simpleButton1_Click(object sender, System.EventArgs e)
		{
            int count = this.listBoxControl1.SelectedIndices.Count;
            for (int i = 0; i < count; ++i)
			{
                int index = this.listBoxControl1.SelectedIndices[i];
                ColObj obj = this.listBoxControl1.Items[index] as ColObj;
                if (obj != null)
                {
                    this.listBoxControl2.Items.Add(obj);
                }
			}

            // Removal goes by object, last first, from the indices selected before any removal,
            // because removing an item changes SelectedIndices (under Mono it may clear them).
            int[] selected = new int[count];
            this.listBoxControl1.SelectedIndices.CopyTo(selected, 0);
            for (int i = count - 1; i >= 0; --i)
            {
                int index = selected[i];
                ColObj obj = this.listBoxControl1.Items[index] as ColObj;
                if (obj != null)
                {
                    this.listBoxControl1.Items.Remove(obj);
                }
			}
		}

		/// <summary>
		/// Mirror of the single-move handler, moving items from the right list back to the left.
		/// </summary>
		private void simpleButton3_Click(object sender, System.EventArgs e)
		{
            int count = this.listBoxControl2.SelectedIndices.Count;
            for (int i = 0; i < count; ++i)
            {
                int index = this.listBoxControl2.SelectedIndices[i];
                ColObj obj = this.listBoxControl2.Items[index] as ColObj;
                if (obj != null)
                {
                    this.listBoxControl1.Items.Add(obj);
                }
            }

            int[] selected = new int[count];
            this.listBoxControl2.SelectedIndices.CopyTo(selected, 0);
			for(int i = count - 1; i >= 0; --i)
			{
                int index = selected[i];
                ColObj obj = this.listBoxControl2.Items[index] as ColObj;
                if (obj != null)
                {
                    this.listBoxControl2.Items.Remove(obj);
                }
			}
		}

		private void simpleButton6_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void simpleButton5_Click(object sender, System.EventArgs e)
		{
			// Builds the final order: right-list names in list order, then "ID" at the front if
			// absent, then the code column at index 1 if it exists and is absent. Example: a right
			// list of Name, Age with code column Code gives ID, Code, Name, Age; if "ID" was
			// already chosen it keeps its place and Code still goes to index 1.
			foreach(ColObj _o in this.listBoxControl2.Items)
			{
				_displayColumns.Add(_o.ColName);
			}

			//主键列名称放在子投列表中
			if(!_displayColumns.Contains("ID"))
			{
				_displayColumns.Insert(0,"ID");
			}

			// A null or empty code column name adds nothing.
			string codeColName = BizCommon.GetCodeColumnName(_tableName);
			if(codeColName!=null && codeColName.Length>0)
			{
				if(!_displayColumns.Contains(codeColName))
				{
					_displayColumns.Insert(1,codeColName);
				}
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}

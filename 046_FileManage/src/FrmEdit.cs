/*
 * Lists the work lists whose next report falls due within their warning window, and lets the user
 * compile a file for the selected one. The Load handler queries BIZ_PRJ_WORKMANAG, looks up each
 * row's project name, and fills the list view. Each item's Tag holds "MNGCODE|OFPROJECT", which
 * GetMNGCODE and GetPRJCode split back apart. When the save dialog returns OK, the click handler
 * raises ALLFINISH by one in the database. It then counts down the remaining-copies column,
 * dropping the row when it reaches zero.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;

namespace FileManage
{
	/// <summary>
	/// FrmEdit 的摘要说明。
	/// </summary>
	public class FrmEdit : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds one row per work list; the handlers read the remaining count from sub-item 8 and
		/// the codes from the item's Tag.
		/// </summary>
		private System.Windows.Forms.ListView listView;
		
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton btnAudit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton btnCancle;
		private System.Windows.Forms.ColumnHeader columnWorkListNum;
		private System.Windows.Forms.ColumnHeader columnWorkListName;
		private System.Windows.Forms.ColumnHeader columnPRj;
		private System.Windows.Forms.ColumnHeader columnFirst;
		private System.Windows.Forms.ColumnHeader columnPERIOD;
		private System.Windows.Forms.ColumnHeader columnAHEADOF;
		private System.Windows.Forms.ColumnHeader columnLISTAMOUNT;
		private System.Windows.Forms.ColumnHeader columnALLFINISH;
		private System.Windows.Forms.ColumnHeader columnLeave;
		
		public FrmEdit()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEdit));
			this.listView = new System.Windows.Forms.ListView();
			this.columnPRj = new System.Windows.Forms.ColumnHeader();
			this.columnWorkListNum = new System.Windows.Forms.ColumnHeader();
			this.columnWorkListName = new System.Windows.Forms.ColumnHeader();
			this.columnFirst = new System.Windows.Forms.ColumnHeader();
			this.columnPERIOD = new System.Windows.Forms.ColumnHeader();
			this.columnAHEADOF = new System.Windows.Forms.ColumnHeader();
			this.columnLISTAMOUNT = new System.Windows.Forms.ColumnHeader();
			this.columnALLFINISH = new System.Windows.Forms.ColumnHeader();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.btnAudit = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnCancle = new System.Windows.Forms.ToolStripButton();
			this.columnLeave = new System.Windows.Forms.ColumnHeader();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
						this.columnPRj,
						this.columnWorkListNum,
						this.columnWorkListName,
						this.columnFirst,
						this.columnPERIOD,
						this.columnAHEADOF,
						this.columnLISTAMOUNT,
						this.columnALLFINISH,
						this.columnLeave});
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(0, 25);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(795, 318);
			this.listView.TabIndex = 0;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// columnPRj
			// 
			this.columnPRj.Text = "关联项目";
			this.columnPRj.Width = 90;
			// 
			// columnWorkListNum
			// 
			this.columnWorkListNum.Text = "清单编号";
			this.columnWorkListNum.Width = 79;
			// 
			// columnWorkListName
			// 
			this.columnWorkListName.Text = "清单名称";
			this.columnWorkListName.Width = 110;
			// 
			// columnFirst
			// 
			this.columnFirst.Text = "初报日期";
			this.columnFirst.Width = 88;
			// 
			// columnPERIOD
			// 
			this.columnPERIOD.Text = "上报周期";
			this.columnPERIOD.Width = 82;
			// 
			// columnAHEADOF
			// 
			this.columnAHEADOF.Text = "提前提示天数";
			this.columnAHEADOF.Width = 99;
			// 
			// columnLISTAMOUNT
			// 
			this.columnLISTAMOUNT.Text = "清单数量";
			this.columnLISTAMOUNT.Width = 63;
			// 
			// columnALLFINISH
			// 
			this.columnALLFINISH.Text = "累计完成";
			this.columnALLFINISH.Width = 85;
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.btnAudit,
						this.toolStripSeparator1,
						this.btnCancle});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(795, 25);
			this.toolStrip.TabIndex = 1;
			this.toolStrip.Text = "toolStrip1";
			// 
			// btnAudit
			// 
			this.btnAudit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnAudit.Image = ((System.Drawing.Image)(resources.GetObject("btnAudit.Image")));
			this.btnAudit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAudit.Name = "btnAudit";
			this.btnAudit.Size = new System.Drawing.Size(51, 22);
			this.btnAudit.Text = "编制(&A)";
			this.btnAudit.Click += new System.EventHandler(this.btnAudit_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// btnCancle
			// 
			this.btnCancle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnCancle.Image = ((System.Drawing.Image)(resources.GetObject("btnCancle.Image")));
			this.btnCancle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCancle.Name = "btnCancle";
			this.btnCancle.Size = new System.Drawing.Size(51, 22);
			this.btnCancle.Text = "取消(&C)";
			this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
			// 
			// columnLeave
			// 
			this.columnLeave.Text = "剩余份数";
			this.columnLeave.Width = 75;
			// 
			// FrmEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(795, 343);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.toolStrip);
			this.Name = "FrmEdit";
			this.Text = "待编制文件";
			this.Load += new System.EventHandler(this.FrmAudit_Load);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void FrmAudit_Load(object sender, System.EventArgs e)
		{
			// Date arithmetic is in days: FIRSTDATE + PERIOD * ALLFINISH is the next due date, so
			// a row is kept when that date is later than now and at most AHEADOF days away. Leave
			// is (days since FIRSTDATE + AHEADOF) / PERIOD - ALLFINISH. For example, FIRSTDATE 25
			// days ago, PERIOD 30, ALLFINISH 1 and AHEADOF 7 give a due date 5 days ahead, so the
			// row is listed, and Leave = (25 + 7) / 30 - 1 = 0.
			const string sql = "select id,MNGCODE,OFPROJECT,LISTNUM,LISTNAME,FIRSTDATE,PERIOD,AHEADOF,LISTAMOUNT,ALLFINISH,(cast((getdate() - FirstDate) as int) +AHEADOF)/PERIOD -ALLFINISH  as Leave from BIZ_PRJ_WORKMANAG  where 0<"+
				"FIRSTDATE + PERIOD * ALLFINISH  - getdate() and FIRSTDATE + PERIOD * ALLFINISH  - getdate() <= AHEADOF";

			DataTable table = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] {sql});

			// A null result from the service leaves the list empty rather than throwing in the
			// loop.
			if (table == null) return;

			// A Leave of 0 is shown as 1, so the decrement in btnAudit_Click takes it to 0 and
			// removes the row.
			foreach (DataRow row in table.Rows)
			{
				//逾期未报，显示为1
				string leve=int.Parse(row["Leave"].ToString())==0 ? "1" : row["Leave"].ToString() ;

				// One lookup per row; single quotes in the project code are doubled so the value
				// stays inside the SQL string literal.
				DataTable t = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll",
					"GetDataTable", new object[] {"select PRJNAME from BIZ_PRJ_REGISTER where code = '" + row["OFPROJECT"].ToString().Replace("'", "''") + "'"});

				// A project code with no BIZ_PRJ_REGISTER row is listed with an empty project name.
				string p = (t != null && t.Rows.Count > 0) ? (t.Rows[0][0] as string ?? "") : "";

				
				ListViewItem item = new ListViewItem(p);//第一列关联项目
				// Sub-items follow the column order, which puts the remaining count at index 8,
				// where btnAudit_Click reads and rewrites it.
				item.SubItems.AddRange(new string[]{row["LISTNUM"].ToString(),row["LISTNAME"].ToString(),
												   row["FIRSTDATE"].ToString(),row["PERIOD"].ToString(),
												   row["AHEADOF"].ToString(),row["LISTAMOUNT"].ToString(),
												   row["ALLFINISH"].ToString(),leve});

				//item的tag存 清单工作管理mngcode和项目code
				item.Tag=row["MNGCODE"].ToString()+"|"+row["OFPROJECT"].ToString();

				listView.Items.Add(item);
			}
		}


		/// <summary>
		/// Opens DlgSave for a new BIZ_PRJ_FILES record prefilled from the selected work list.
		/// Nothing happens when no row is selected.
		/// </summary>
		private void btnAudit_Click(object sender, System.EventArgs e)
		{
			if(listView.SelectedItems.Count==0)
				return;

			ListViewItem item = listView.SelectedItems[0];

			//下面的Dataset如果换成其他类型的控件也应该没问题，但属性设置的思路就相应不同了
			DlgSave dlg = new DlgSave();
			dlg.Text = "文件编制";
			
			//part1 列属性

			//获取表名
			dlg.TableName = "BIZ_PRJ_FILES";

			StringCollection strCols = new StringCollection();

			strCols.AddRange(new string[]{"WORKLIST","RELATEPRJ","FILECODE","FILENUM","FILENAME","RELATEFILE","ORGANIZEDEP","ORGANIZER","KEYWORD","CONTENT","OTHER","SETDATE","STATENOW"});

			//获取要显示的字段属性
			dlg.DisplayColumns = strCols;

			// part2	设置其他的显示属性
			DataTable table = new DataTable();
			// Each default row gives a column name, the text the dialog shows, and the value
			// stored for it.
			table.Columns.Add("ColName", typeof(string));
			table.Columns.Add("DislayText", typeof(string));
			table.Columns.Add("Value", typeof(string));

			DataRow row1 = table.NewRow();
			// GetNextCode is called twice, once for the shown text and once for the stored value
			// of the new FILECODE.
			row1.ItemArray = (new string[] {"FILECODE",this.GetNextCode(""),this.GetNextCode("")});
			table.Rows.Add(row1);
			

			DataRow row2 = table.NewRow();
			// The work list shows its name from sub-item 2 but stores its MNGCODE taken from the
			// Tag.
			row2.ItemArray = (new string[] {"WORKLIST",item.SubItems[2].Text,this.GetMNGCODE(item)});
			table.Rows.Add(row2);

			DataRow row3 = table.NewRow();
			// The project shows its name, the item's first column, but stores the project code
			// from the Tag.
			row3.ItemArray = (new string[] {"RELATEPRJ",item.Text,this.GetPRJCode(item)});
			table.Rows.Add(row3);

			DataRow row4 = table.NewRow();
			// New files start with the same text, shown and stored, in STATENOW.
			row4.ItemArray = (new string[] {"STATENOW","待审核","待审核"});
			table.Rows.Add(row4);

			dlg.DefaultVelueModify = false;

			dlg.ColumnControlCount = 7;

			//隐藏附件属性控件
			dlg.FileVisible = false;

			dlg.IsRunDialog = true;

			//更新完成后要修改的记录号
			dlg.WorkList = GetMNGCODE(item);

			// The count is parsed before the update, so a non-numeric cell throws before any
			// database change.
			if(dlg.ShowDialogEx(table)==DialogResult.OK)
			{
				//成功收文之后，该文件份数+1
				int n=int.Parse(item.SubItems[8].Text);

				
				// Single quotes in MNGCODE are doubled before they go into the literal.
				string command = "update BIZ_PRJ_WORKMANAG set ALLFINISH = ALLFINISH +1 where MNGCODE='"+GetMNGCODE(item).Replace("'", "''")+"'";

				int count = (int)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","ExcuteCommand",new object[]{command});

				// When the service reports no row changed, the list is left as it is.
				if(count<=0)
					return;

				// 如果要编制的文件份数已经全部完成，就删除此清单编制
				item.SubItems[8].Text=(--n).ToString();
				// Once the remaining count hits zero the list item is removed; a count of 2 just
				// becomes 1 and stays listed.
				if(n==0)
					listView.Items.Remove(item);
			}
		}


		/// <summary>
		/// Asks BizCommon for the next FILECODE in BIZ_PRJ_FILES, starting from the given code. The
		/// Exist flag it returns is ignored.
		/// </summary>
		private string GetNextCode(string Code)
		{
			bool Exist = false;

			return Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRJ_FILES","FILECODE",Code,ref Exist);
		}
		private string GetPRJCode(ListViewItem item)
		{
			//根据存在listitem的Tag中的code信息，获取项目code
			string tag = item.Tag as string;
			// The Tag has the form "MNGCODE|OFPROJECT", so index 1 is the project code and index 0
			// the MNGCODE.
			string[] s=tag.Split(new char[]{'|'});
			return s[1];
		}

		private string GetMNGCODE(ListViewItem item)
		{
			//根据存在listitem的Tag中的code信息，获取MNGCODE
			string tag = item.Tag as string;
			string[] s=tag.Split(new char[]{'|'});
			return s[0];
		}

		/// <summary>
		/// Closes the form without saving anything.
		/// </summary>
		private void btnCancle_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}

/*
 * Lists the work lists with reports past due that are not yet accounted for, and lets the user
 * file one for the selected row. The Load handler queries BIZ_PRJ_WORKMANAG, resolves each project
 * name, and fills the list view. Each item gets a TagWrapper carrying the MNGCODE and project
 * code, which GetMNGCODE and GetPRJCode read back. When the save dialog returns OK, ALLFINISH
 * rises by one in the database. The overdue column counts down and the row is removed at zero.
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
	/// FrmOutDate 的摘要说明。
	/// </summary>
	public class FrmOutDate : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds one row per overdue work list; sub-item 8 carries the overdue count and the Tag
		/// carries a TagWrapper.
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
		
		public FrmOutDate()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOutDate));
			this.listView = new System.Windows.Forms.ListView();
			this.columnPRj = new System.Windows.Forms.ColumnHeader();
			this.columnWorkListNum = new System.Windows.Forms.ColumnHeader();
			this.columnWorkListName = new System.Windows.Forms.ColumnHeader();
			this.columnFirst = new System.Windows.Forms.ColumnHeader();
			this.columnPERIOD = new System.Windows.Forms.ColumnHeader();
			this.columnAHEADOF = new System.Windows.Forms.ColumnHeader();
			this.columnLISTAMOUNT = new System.Windows.Forms.ColumnHeader();
			this.columnALLFINISH = new System.Windows.Forms.ColumnHeader();
			this.columnLeave = new System.Windows.Forms.ColumnHeader();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.btnAudit = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnCancle = new System.Windows.Forms.ToolStripButton();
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
			this.listView.Size = new System.Drawing.Size(788, 318);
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
			// columnLeave
			// 
			this.columnLeave.Text = "逾期未报";
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.btnAudit,
						this.toolStripSeparator1,
						this.btnCancle});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(788, 25);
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
			this.btnAudit.Text = "处理(&A)";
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
			// FrmOutDate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(788, 343);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.toolStrip);
			this.Name = "FrmOutDate";
			this.Text = "逾期未报文件";
			this.Load += new System.EventHandler(this.FrmOutDate_Load);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Builds the DlgSave defaults for a new BIZ_PRJ_FILES record from the selected row; with
		/// no selection it returns at once.
		/// </summary>
		private void btnAudit_Click(object sender, System.EventArgs e)
		{
			if(listView.SelectedItems.Count==0)
				return;

			ListViewItem item = listView.SelectedItems[0];

			//下面的Dataset如果换成其他类型的控件也应该没问题，但属性设置的思路就相应不同了
			DlgSave dlg = new DlgSave();
			dlg.Text = "逾期未报";
			
			//part1 列属性

			//获取表名
			dlg.TableName = "BIZ_PRJ_FILES";

			StringCollection strCols = new StringCollection();

			// Unlike the compile form, STATENOW is neither shown nor defaulted here.
			strCols.AddRange(new string[]{"WORKLIST","RELATEPRJ","FILECODE","FILENUM","FILENAME","RELATEFILE","ORGANIZEDEP","ORGANIZER","KEYWORD","CONTENT","OTHER","SETDATE"});

			//获取要显示的字段属性
			dlg.DisplayColumns = strCols;

			// part2	设置其他的显示属性
			DataTable table = new DataTable();
			// Default rows give a column name, the text shown, and the value stored.
			table.Columns.Add("ColName", typeof(string));
			table.Columns.Add("DislayText", typeof(string));
			table.Columns.Add("Value", typeof(string));

			DataRow row1 = table.NewRow();
			row1.ItemArray = (new string[] {"FILECODE",this.GetNextCode(""),this.GetNextCode("")});
			table.Rows.Add(row1);

			DataRow row2 = table.NewRow();
			// The work list name is shown and its MNGCODE is stored; the project name is shown and
			// its code is stored.
			row2.ItemArray = (new string[] {"WORKLIST",item.SubItems[2].Text,this.GetMNGCODE(item)});
			table.Rows.Add(row2);

			DataRow row3 = table.NewRow();
			row3.ItemArray = (new string[] {"RELATEPRJ",item.Text,this.GetPRJCode(item)});
			table.Rows.Add(row3);

			dlg.DefaultVelueModify = false;

			dlg.ColumnControlCount = 7;

			//隐藏附件属性控件
			dlg.FileVisible = false;

			dlg.IsRunDialog = true;

			// The overdue count is parsed before the update, so a non-numeric cell stops the
			// handler before the database changes.
			if(dlg.ShowDialogEx(table)==DialogResult.OK)
			{
				//成功收文之后，该文件份数+1
				int n=int.Parse(item.SubItems[8].Text);

				string mngCode = GetMNGCODE(item);
				// If the Tag is not a TagWrapper the code is null, and concatenation turns it into
				// an empty literal, MNGCODE=''.
				string command = "update BIZ_PRJ_WORKMANAG set ALLFINISH = ALLFINISH +1 where MNGCODE='"+(mngCode == null ? null : mngCode.Replace("'", "''"))+"'";

				int count = (int)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","ExcuteCommand",new object[]{command});

				// No updated row means the list stays unchanged.
				if(count<=0)
					return;

				// 如果此清单文件份数已经全部完成，就删除此清单编制
				item.SubItems[8].Text=(--n).ToString();
				// An overdue count of 1 drops to 0 and removes the row.
				if(n==0)
					listView.Items.Remove(item);
			}
		}

		/// <summary>
		/// Asks BizCommon for the next FILECODE in BIZ_PRJ_FILES, starting from the given code; the
		/// Exist result is discarded.
		/// </summary>
		private string GetNextCode(string Code)
		{
			bool Exist = false;

			return Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRJ_FILES","FILECODE",Code,ref Exist);
		}
		private string GetPRJCode(ListViewItem item)
		{
			// All three Tag readers return null when the Tag holds anything other than a
			// TagWrapper.
			if(item.Tag is TagWrapper)
			{
				TagWrapper tag = (TagWrapper)item.Tag;
				return tag.OfProject;
			}
			return null;
		}

		private string GetMNGCODE(ListViewItem item)
		{
			if(item.Tag is TagWrapper)
			{
				TagWrapper tag = (TagWrapper)item.Tag;
				return tag.WorkList;
			}
			return null;
		}
		private string GetFileCore(ListViewItem item)
		{
			if(item.Tag is TagWrapper)
			{
				TagWrapper tag = (TagWrapper)item.Tag;
				return tag.value1;
			}

			return null;
		}

		private void btnCancle_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FrmOutDate_Load(object sender, System.EventArgs e)
		{
			// Rows qualify when the next due date, FIRSTDATE + PERIOD * ALLFINISH, has passed and
			// whole periods elapsed minus ALLFINISH minus LATENUM stays above zero. That second
			// value is also returned as Leave. For example, FIRSTDATE 95 days ago, PERIOD 30,
			// ALLFINISH 1 and LATENUM 1 give a due date 65 days past, and 95 / 30 - 1 - 1 = 1.
			const string sql = "select id,FILESCORE,MNGCODE,OFPROJECT,LISTNUM,LISTNAME,FIRSTDATE,PERIOD,AHEADOF,LISTAMOUNT,ALLFINISH,LATENUM,cast((getdate() - FirstDate) as int)/PERIOD -ALLFINISH-LATENUM  as Leave from BIZ_PRJ_WORKMANAG  where FIRSTDATE + PERIOD * ALLFINISH  - getdate() < 0 and cast((getdate() - FirstDate) as int)/PERIOD -ALLFINISH-LATENUM > 0";

			DataTable table = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] {sql});

			// A null result leaves the list empty.
			if (table == null) return;

			foreach (DataRow row in table.Rows)
			{
				//逾期未报，显示为1
				string leve=int.Parse(row["Leave"].ToString())==0 ? "1" : row["Leave"].ToString() ;

				// One name lookup per row, with single quotes doubled inside the literal; a
				// missing project gives an empty name.
				DataTable t = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll",
					"GetDataTable", new object[] {"select PRJNAME from BIZ_PRJ_REGISTER where code = '" + row["OFPROJECT"].ToString().Replace("'", "''") + "'"});

				// A project code with no BIZ_PRJ_REGISTER row is listed with an empty project name.
				string p = (t != null && t.Rows.Count > 0) ? (t.Rows[0][0] as string ?? "") : "";

				
				ListViewItem item = new ListViewItem(p);//第一列关联项目
				// Sub-item order follows the columns, so the overdue count sits at index 8.
				item.SubItems.AddRange(new string[]{row["LISTNUM"].ToString(),row["LISTNAME"].ToString(),
													row["FIRSTDATE"].ToString(),row["PERIOD"].ToString(),
													row["AHEADOF"].ToString(),row["LISTAMOUNT"].ToString(),
													row["ALLFINISH"].ToString(),leve});


				//item的tag存放 清单工作管理mngcode和项目code

				TagWrapper tag = new TagWrapper();

				// Only OfProject and WorkList are filled; GetPRJCode and GetMNGCODE read them back
				// in the click handler.
				tag.OfProject=row["OFPROJECT"].ToString();
				tag.WorkList=row["MNGCODE"].ToString();

				item.Tag=tag;

				listView.Items.Add(item);
			}
		}
	}
}

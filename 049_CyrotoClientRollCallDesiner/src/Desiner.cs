/*
 * Provides a docked designer window around a spreadsheet-style cell control. Its right-click menu
 * lets the user attach function text to the current cell, save the whole sheet as XML into the
 * SYS_ROLLCALL table, or load a saved sheet by id. The constructor builds the controls, then
 * LoadCtrls docks the tool panel, creates the cell through LoadCell, attaches the menu and finally
 * calls the LoadMenu hook. Menu clicks are routed by each item's Tag string, and all storage goes
 * through service-agent calls that name a library and a method.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using IS.VELVETO.WinUI;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.ComponentModel;

namespace Cyroto.Client.RollCallDesiner
{
	/// <summary>
	/// 点名板设计器
	/// </summary>
	public class Desiner : Cyroto.Client.BizUI.UIBase.DockBase
	{
		/// <summary>
		/// Spread
		/// </summary>
		protected System.Windows.Forms.Panel Panel_Content;
		/// <summary>
		/// 单元格
		/// </summary>
		protected CellControl Cell;
		protected ImageList imageList1;
		protected System.ComponentModel.IContainer components;
		protected System.Windows.Forms.ContextMenuStrip context_Main;
		protected System.Windows.Forms.ToolStripMenuItem 设计函数DToolStripMenuItem;
		protected System.Windows.Forms.ToolStripMenuItem 保存SToolStripMenuItem;
		protected System.Windows.Forms.ToolStripMenuItem 打开OToolStripMenuItem;
        protected System.Windows.Forms.Panel Panel_Tool;

		/// <summary>
		/// 默认构造方法
		/// </summary>
		public Desiner()
		{
			try
			{
				InitializeComponent();
				// LoadCtrls is virtual and runs inside the constructor, so a subclass override
				// executes before the subclass's own constructor body has run.
				LoadCtrls();
				this.Load += new EventHandler(Desiner_Load);
			}
			catch
			{
				throw;
			}
		}
		private void Desiner_Load(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// 用于控件的通用初始化
		/// </summary>
		public virtual void LoadCtrls()
		{
			//设置工具箱
            IS.VELVETO.WinUI.Docking.Content content = this.DockManager.Contents.Add(this.Panel_Tool, "工具", this.imageList1, 0);
			IS.VELVETO.WinUI.Docking.WindowContent autoGrid = this.DockManager.AddContentWithState(content, IS.VELVETO.WinUI.Docking.State.DockLeft);
			// Hiding the close button keeps the tool pane from being closed by the user.
			content.CloseButton = false;
			this.DockManager.BringAutoHideIntoView(content);
            this.Panel_Content.Dock = DockStyle.Fill;
            // In WinForms a Fill-docked control is laid out after the other docked controls only
            // when it is at the front of the z-order, so this lets it take the remaining space.
            this.Panel_Content.BringToFront();
			this.RefreshDockWindow();
			// This must come before the next statement, because Cell stays null until LoadCell
			// creates it.
			this.LoadCell();
			//右键
			Cell.Cell.ContextMenuStrip = this.context_Main;
            // This is called last, after the context menu is attached, so an override can extend
            // that menu.
            LoadMenu();
		}

        /// <summary>
        /// 菜单
        /// </summary>
        public virtual void LoadMenu()
        {
        }
		/// <summary>
		/// 加载单元格
		/// </summary>
		public virtual void LoadCell()
		{
			// An override of LoadCell must still assign Cell, or LoadCtrls fails when it attaches
			// the menu.
			this.Cell = new CellControl();
			this.Cell.ShowFormularBar = true;
			this.Cell.Auth = "CopyRight:LinHao E-Mail:linhao@mail.example";
            this.Panel_Content.Controls.Add(Cell);
			
			// Cell
			this.Cell.CurrentCellBackColor = System.Drawing.Color.Empty;
			this.Cell.CurrentCellForeColor = System.Drawing.Color.Empty;
			this.Cell.CurrentFirstColWidth = 60F;
			this.Cell.CurrentFirstRowHeight = 20F;
			this.Cell.Size = new System.Drawing.Size(349, 265);
			this.Cell.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Cell.Location = new System.Drawing.Point(0, 0);
			this.Cell.Name = "Cell";
			this.Cell.TabIndex = 2;
		}
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Desiner));
            this.Panel_Tool = new System.Windows.Forms.Panel();
            this.Panel_Content = new System.Windows.Forms.Panel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.context_Main = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.设计函数DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开OToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.containerControl.SuspendLayout();
            this.context_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // containerControl
            // 
            this.containerControl.Controls.Add(this.Panel_Content);
            this.containerControl.Controls.Add(this.Panel_Tool);
            // 
            // Panel_Tool
            // 
            this.Panel_Tool.Location = new System.Drawing.Point(22, 24);
            this.Panel_Tool.Name = "Panel_Tool";
            this.Panel_Tool.Size = new System.Drawing.Size(200, 305);
            this.Panel_Tool.TabIndex = 4;
            // 
            // Panel_Content
            // 
            this.Panel_Content.Location = new System.Drawing.Point(228, 24);
            this.Panel_Content.Name = "Panel_Content";
            this.Panel_Content.Size = new System.Drawing.Size(433, 305);
            this.Panel_Content.TabIndex = 5;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "工具箱16×16.bmp");
            this.imageList1.Images.SetKeyName(1, "字段列16×16.bmp");
            // 
            // context_Main
            // 
            this.context_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.设计函数DToolStripMenuItem,
            this.保存SToolStripMenuItem,
            this.打开OToolStripMenuItem});
            this.context_Main.Name = "context_Main";
            this.context_Main.Size = new System.Drawing.Size(153, 92);
            this.context_Main.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.context_Main_ItemClicked);
            // 
            // 设计函数DToolStripMenuItem
            // 
            this.设计函数DToolStripMenuItem.Name = "设计函数DToolStripMenuItem";
            this.设计函数DToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.设计函数DToolStripMenuItem.Tag = "Design";
            this.设计函数DToolStripMenuItem.Text = "设计函数(&D)";
            // 
            // 保存SToolStripMenuItem
            // 
            this.保存SToolStripMenuItem.Name = "保存SToolStripMenuItem";
            this.保存SToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.保存SToolStripMenuItem.Tag = "Save";
            this.保存SToolStripMenuItem.Text = "保存(&S)";
            // 
            // 打开OToolStripMenuItem
            // 
            this.打开OToolStripMenuItem.Name = "打开OToolStripMenuItem";
            this.打开OToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.打开OToolStripMenuItem.Tag = "Open";
            this.打开OToolStripMenuItem.Text = "打开(&O)";
            // 
            // Desiner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(673, 439);
            this.GUID = "8d07fba8-0538-4110-9607-e8693499342d";
            this.Name = "Desiner";
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.containerControl.ResumeLayout(false);
            this.context_Main.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// 菜单的单击事件
		/// </summary>
		public virtual void context_Main_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Items are matched by Tag rather than Text, so captions can change freely; an item
			// without a Tag does nothing.
			if(e.ClickedItem.Tag == null)
				return;
			string item = e.ClickedItem.Tag.ToString();
			//设计函数
			if(item == "Design")
			{ 
				Design();
			}
			//保存
			else if(item == "Save")
			{
				Save();
			}
			//打开
			else if(item == "Open")
			{
                Open();
			}
		}
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string EscapeSql(string value)
		{
			// Doubles each single quote, so a'b becomes a''b inside the quoted literal; null is
			// returned unchanged.
			return value == null ? null : value.Replace("'", "''");
		}
		/// <summary>
		/// 打开已存的点名表
		/// </summary>
		public virtual void Open()
		{
            using (TextDialog Dlg = new TextDialog())
            {
			Dlg.ShowDialog();
			if(Dlg.DialogResult != DialogResult.OK)
				return;
            // The dialog text is used as the record id. Only the first matching row is loaded, and
            // if no row matches the sheet is left unchanged.
            object rowCount = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select * from SYS_ROLLCALL where id = '" + EscapeSql(Dlg.ReturnValue) + "'");
            System.Data.DataTable dt = (System.Data.DataTable)rowCount;
			if(dt.Rows.Count > 0)
			{
                string Xml = dt.Rows[0]["EXPRESSION"].ToString();
				Cell.XmlDocument = Xml;
			}
            }
		}
        /// <summary>
        /// 打开已存的点名表
        /// </summary>
        public virtual void Open(string ID)
        {
            // Same lookup as the parameterless Open, but the caller supplies the id and no dialog
            // is shown.
            object rowCount = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select * from SYS_ROLLCALL where id = '" + EscapeSql(ID) + "'");
            System.Data.DataTable dt = (System.Data.DataTable)rowCount;
            if (dt.Rows.Count > 0)
            {
                string Xml = dt.Rows[0]["EXPRESSION"].ToString();
                Cell.XmlDocument = Xml;
            }
        }
		/// <summary>
		/// 设计函数
		/// </summary>
		public virtual void Design()
		{
			object CellTag = Cell.GetCellTag();
            using (TextDialog Dlg = new TextDialog())
            {
			// Prefills the dialog with the cell's existing tag so it can be edited; cancelling
			// leaves the tag as it was.
			if(CellTag != null )
			{
				Dlg.ReturnValue = CellTag.ToString();
			}
			Dlg.ShowDialog();
			if(Dlg.DialogResult != DialogResult.OK)
				return;
			Cell.SetCellTag(Dlg.ReturnValue);
            }
		}
		/// <summary>
		/// 保存
		/// </summary>
		public virtual void Save()
		{
            // Fetches an empty table with the SYS_ROLLCALL schema. The new row gets a fresh GUID,
            // so it never reuses the id of a sheet loaded through Open.
            object rowCount = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", "SYS_ROLLCALL");
            System.Data.DataTable table = (System.Data.DataTable)rowCount;
			System.Data.DataRow dr = table.NewRow();
			dr["ID"] = System.Guid.NewGuid().ToString();
            using (NameDialog Dlg = new NameDialog())
            {
			Dlg.HereValueType = NameDialog.ValueType.Char;
			Dlg.ShowDialog();
			// Cancelling here returns before anything is sent, and the half-built row is
			// discarded.
			if(Dlg.DialogResult != DialogResult.OK)
				return;
			dr["DESCRIPTION"] = Dlg.Value;
            }
			
			// Stores the whole sheet as XML in EXPRESSION, the same column that Open reads back
			// into Cell.XmlDocument.
			dr["EXPRESSION"] = Cell.XmlDocument;

			table.Rows.Add(dr);
			rowCount = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", table);
            int count = (int)rowCount;
			// Success is reported only when the service returns exactly one affected row.
			if(count == 1)
				MessageBox.Show("保存成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			else 
				MessageBox.Show("保存失败！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}
	}
}

/*
 * Runs a card-based data entry screen inside a docking frame: a left tree of input selections, a
 * centre card supplied by one CardControl, and a right grid of query results. Nearly every card
 * operation and property forwards to that single cardControl, so the form mainly wires menus,
 * toolbar buttons and tree and grid events to it. Start sets the view id and calls Show; the Load
 * handler docks the side panels, runs LoadUI, and only then places the card in the centre panel.
 * Queries fill CardData through the grid, bind the card to the first row, and later grid
 * selections rebind the card to the chosen row.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Cyroto.Client.BizUI.TreeListEdit.ButtonEditors;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.BizUI.TreeListEdit;

using Cyroto.Client.BizUI;
using Cyroto.Client;

namespace CardRunTime
{
	/// <summary>
	/// FormCardRunTime 的摘要说明。
	/// </summary>
	public class FormCardRunTime : DockBase, ICardRunTime
	{
		private System.Windows.Forms.Panel pl_Lift;
		private System.Windows.Forms.Panel pl_Mid;
		private System.Windows.Forms.Panel pl_Right;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TreeView treeView1;
		private GridControl gridControl;
		private System.Windows.Forms.Panel P_Control;
		/// <summary>
		/// Created with the form and shared by every forwarding member below; it is not parented
		/// into the UI until the Load handler has finished LoadUI.
		/// </summary>
		private CardControl cardControl=new CardControl();
		private System.Windows.Forms.Panel P_Tital;
		private System.Windows.Forms.Label L_Title;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Replaced in DeleteData by the card's list; the text before the first '.' of its first
		/// entry is taken as the table to delete from.
		/// </summary>
		ArrayList al = new ArrayList();
		/// <summary>
		/// Copied from the card in DeleteData and used as the row key in the delete statement.
		/// </summary>
		string ID = "";
		public FormCardRunTime()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			// AfterSelect is bound to an empty handler; only the double-click handler below does
			// work, running a prefix query from the clicked node.
			treeView1.AfterSelect+=new TreeViewEventHandler(treeView1_AfterSelect);
			treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; the base class disposal
			// always runs afterwards.
			if( disposing )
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCardRunTime));
			this.pl_Lift = new System.Windows.Forms.Panel();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.pl_Right = new System.Windows.Forms.Panel();
			this.gridControl = new Cyroto.Client.BizUIS.Controls.GridControl();
			this.pl_Mid = new System.Windows.Forms.Panel();
			this.P_Control = new System.Windows.Forms.Panel();
			this.P_Tital = new System.Windows.Forms.Panel();
			this.L_Title = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.containerControl.SuspendLayout();
			this.pl_Lift.SuspendLayout();
			this.pl_Right.SuspendLayout();
			this.pl_Mid.SuspendLayout();
			this.P_Tital.SuspendLayout();
			this.SuspendLayout();
			// 
			// containerControl
			// 
			this.containerControl.Controls.Add(this.pl_Mid);
			this.containerControl.Controls.Add(this.pl_Right);
			this.containerControl.Controls.Add(this.pl_Lift);
			// 
			// pl_Lift
			// 
			this.pl_Lift.Controls.Add(this.treeView1);
			this.pl_Lift.Dock = System.Windows.Forms.DockStyle.Left;
			this.pl_Lift.Location = new System.Drawing.Point(0, 0);
			this.pl_Lift.Name = "pl_Lift";
			this.pl_Lift.Size = new System.Drawing.Size(161, 368);
			this.pl_Lift.TabIndex = 4;
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(161, 368);
			this.treeView1.TabIndex = 0;
			// 
			// pl_Right
			// 
			this.pl_Right.BackColor = System.Drawing.Color.White;
			this.pl_Right.Controls.Add(this.gridControl);
			this.pl_Right.Dock = System.Windows.Forms.DockStyle.Right;
			this.pl_Right.Location = new System.Drawing.Point(505, 0);
			this.pl_Right.Name = "pl_Right";
			this.pl_Right.Size = new System.Drawing.Size(168, 368);
			this.pl_Right.TabIndex = 5;
			// 
			// gridControl
			// 
			this.gridControl.AutoSave = true;
			this.gridControl.CardID = "";
			this.gridControl.CellCardID = "";
			this.gridControl.CellListID = "";
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.GridData = null;
			this.gridControl.InputTager = "";
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.Name = "gridControl";
			this.gridControl.NowEditState = Cyroto.Client.EditState.NO;
			this.gridControl.ReadOnlyMode = false;
			this.gridControl.RelationCol = "";
			this.gridControl.SelectOrder = "";
			this.gridControl.Size = new System.Drawing.Size(168, 368);
			this.gridControl.TabIndex = 0;
			this.gridControl.TableName = "";
			this.gridControl.TreeName = "";
			this.gridControl.ViewID = "";
			// 
			// pl_Mid
			// 
			this.pl_Mid.AllowDrop = true;
			this.pl_Mid.AutoScroll = true;
			this.pl_Mid.BackColor = System.Drawing.Color.LightGray;
			this.pl_Mid.Controls.Add(this.P_Control);
			this.pl_Mid.Controls.Add(this.P_Tital);
			this.pl_Mid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pl_Mid.Location = new System.Drawing.Point(161, 0);
			this.pl_Mid.Name = "pl_Mid";
			this.pl_Mid.Size = new System.Drawing.Size(344, 368);
			this.pl_Mid.TabIndex = 6;
			// 
			// P_Control
			// 
			this.P_Control.Dock = System.Windows.Forms.DockStyle.Fill;
			this.P_Control.Location = new System.Drawing.Point(0, 85);
			this.P_Control.Name = "P_Control";
			this.P_Control.Size = new System.Drawing.Size(344, 283);
			this.P_Control.TabIndex = 1;
			// 
			// P_Tital
			// 
			this.P_Tital.Controls.Add(this.L_Title);
			this.P_Tital.Dock = System.Windows.Forms.DockStyle.Top;
			this.P_Tital.Location = new System.Drawing.Point(0, 0);
			this.P_Tital.Name = "P_Tital";
			this.P_Tital.Size = new System.Drawing.Size(344, 85);
			this.P_Tital.TabIndex = 0;
			// 
			// L_Title
			// 
			this.L_Title.BackColor = System.Drawing.Color.White;
			this.L_Title.Dock = System.Windows.Forms.DockStyle.Fill;
			this.L_Title.Font = new System.Drawing.Font("楷体_GB2312", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.L_Title.Location = new System.Drawing.Point(0, 0);
			this.L_Title.Name = "L_Title";
			this.L_Title.Size = new System.Drawing.Size(344, 85);
			this.L_Title.TabIndex = 0;
			this.L_Title.Text = "这是一张卡片";
			this.L_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			this.imageList1.Images.SetKeyName(0, "工具箱16×16.bmp");
			this.imageList1.Images.SetKeyName(1, "字段列16×16.bmp");
			// 
			// FormCardRunTime
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(673, 439);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.GUID = "64032A7B-A223-4552-A275-723901996B0C";
			this.Name = "FormCardRunTime";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "卡片运行时";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(FormCardRunTime_Load);
			this.containerControl.ResumeLayout(false);
			this.pl_Lift.ResumeLayout(false);
			this.pl_Right.ResumeLayout(false);
			this.pl_Mid.ResumeLayout(false);
			this.P_Tital.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion



		#region ICardRunTime 成员
		/// <summary>
		/// Takes the view id from args[0]; a null or empty array leaves ViewID as it was. Show
		/// raises Load, so the id is in place before LoadUI reads it through LoadView.
		/// </summary>
		public override void Start(object[] args)
		{
			if(args!=null)
				if(args.Length>0)
				{
					ViewID=args[0].ToString();
					cardControl.ViewID = ViewID;
				}
			this.Show();
		}
		/// <summary>
		/// Called from the Load handler. Toolbar and menu come first, then the card view, its
		/// initial data, the optional input tree, and finally the grid layout taken from the card.
		/// </summary>
		public virtual void LoadUI()
		{
			LoadToolBar();
			LoadMainMenu();
			LoadView(ViewID);
			InitData();
			// TreeName is read from cardControl, so an empty name there skips filling the tree.
			if(TreeName!=String.Empty)
			{
				this.LoadInputTree(TreeName);
			}
			// The card's serialized grid layout is fed straight into the right-hand grid, which
			// GridDeSerialize switches to read-only first.
			GridDeSerialize(this.GridSerialize());
		}
		/// <summary>
		/// This property and those below store nothing on the form; each get and set passes through
		/// to cardControl.
		/// </summary>
		public virtual string ViewID
		{
			get
			{
				return cardControl.ViewID;
			}
			set
			{
				cardControl.ViewID = value;
			}
		}
		public virtual DataSet CardData
		{
			get
			{
				return cardControl.CardData;
			}
			set
			{
				cardControl.CardData = value;
			}
		}
		public virtual EditState NowEditState
		{
			get
			{
				return cardControl.NowEditState;
			}
			set
			{
				cardControl.NowEditState = value;
			}
		}
		public virtual string TreeName
		{
			get
			{
				return cardControl.TreeName;
			}
			set
			{
				cardControl.TreeName = value;
			}
		}
		public virtual string SelectOrder
		{
			get
			{
				return cardControl.SelectOrder; 
			}
			set
			{
				cardControl.SelectOrder = value;
			}
		}
		private string _InputTager=string.Empty;
		/// <summary>
		/// Compared against a tree selection's TypeFlag after trimming and upper-casing in
		/// StartMethod and New, but compared exactly in the double-click handler.
		/// </summary>
		public string InputTager
		{
			get
			{
				return cardControl.InputTager;
			}
			set
			{
				cardControl.InputTager = value;
			}
		}
		public string RelationCol
		{
			get
			{
				return cardControl.RelationCol;
			}
			set
			{
				cardControl.RelationCol = value;
			}
		}
		public string CellCardID
		{
			get
			{
				return cardControl.CellCardID;
			}
			set
			{
				cardControl.CellCardID = value;
			}
		}
		public virtual void BindData(DataSet CardDataSet)
		{
			cardControl.BindData(CardDataSet);
		}
		public virtual void BindData(DataSet CardDataSet, int RowIndex)
		{
			cardControl.BindData(CardDataSet,RowIndex);
		}
		public virtual void BindData(DataRow r)
		{
			cardControl.BindData(r);
		}
		/// <summary>
		/// Rebinds the card to a row of the current CardData by position rather than to a new data
		/// set.
		/// </summary>
		public virtual void SetValue(int CardRowIndex)
		{
			cardControl.BindData(CardData,CardRowIndex);
		}
		public virtual void SetValue(DataRow CardRow)
		{
			cardControl.BindData(CardRow);
		}
		public virtual void DeSerialize(string XmlExpression)
		{
			cardControl.DeSerialize(XmlExpression);
		}
		public virtual string GetColSelectItems()
		{
			return cardControl.GetColSelectItems();
		}
		
		public virtual DataSet GetInputValues()
		{
			return cardControl.GetInputValues();
		}
		/// <summary>
		/// After the card initialises itself, the currently selected tree node may prefill the
		/// relation column.
		/// </summary>
		public virtual void InitData()
		{
			cardControl.InitData();
			StartMethod("initialization");
		}
		/// <summary>
		/// Writes the selected node's value into RelationCol when the node carries a Selection
		/// whose TypeFlag matches InputTager. For example InputTager " dept " and TypeFlag "DEPT"
		/// both become "DEPT", so with RelationCol "DeptCode" the card gets sl.Value shown as
		/// sl.Description. Any failed check leaves the card untouched.
		/// </summary>
		private void StartMethod(string str_Flag)
		{
			TreeNode TN = this.treeView1.SelectedNode;
			if(TN!=null)
			{
				Selection sl = TN.Tag as Selection;
				if(sl!=null)
				{
					if(this.InputTager.Trim()!=String.Empty)
					{
						if(this.InputTager.Trim().ToUpper()==sl.TypeFlag.Trim().ToUpper())
						{
							if(this.RelationCol.Trim()!=String.Empty)
							{
								this.SetItemValue(RelationCol,sl.Value,sl.Description);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// The title label above the card is set to the card name once the view is loaded.
		/// </summary>
		public virtual void LoadView(string ViewID)
		{
			cardControl.LoadView(ViewID);
			this.L_Title.Text = cardControl.CardName;
		}
		/// <summary>
		/// Clears the card for a new record, then tries to prefill RelationCol from the selected
		/// tree node under the same tag and TypeFlag rules as StartMethod.
		/// </summary>
		public virtual void New()
		{
			cardControl.New();
			TreeNode TN = this.treeView1.SelectedNode;
			if(TN!=null)
			{
				if(TN.Tag==null)
					return;
				// The exact type test rejects tags whose type derives from Selection, even though
				// the later as-cast would accept them.
				if(TN.Tag.GetType()!=typeof(Selection))
					return;

				Selection sl = TN.Tag as Selection;
				if(sl!=null)
				{
					if(this.InputTager.Trim()!=String.Empty)
					{
						if(this.InputTager.Trim().ToUpper()==sl.TypeFlag.Trim().ToUpper())
						{
							if(this.RelationCol.Trim()!=String.Empty)
							{
								string InputCol = sl.Value1;
								string str_RelationCol = RelationCol;
								// An unqualified column is prefixed with the card's table, so
								// "Code" on table "Dept" becomes "Dept.Code" and matches the
								// table.column form held in Value1.
								if(str_RelationCol.IndexOf(".")==-1)
								{
									str_RelationCol = cardControl.TableName + "." + str_RelationCol;
								}
								// The coded-column branch is entered only when the selection's
								// Value1 names this same qualified column; otherwise the plain
								// value and description are used at the end.
								if(sl.Value1==str_RelationCol)
								{
									string str_tabName = str_RelationCol.Split('.')[0];
									string str_colName = str_RelationCol.Split('.')[1];
									// For a coded column the next code after sl.Value is generated
									// and used as both value and display text. The method returns
									// whether or not a next level exists, so a coded column with
									// no next level is left empty.
									if(BizCommon.ISCodeCol(str_tabName,str_colName))
									{
										string str_Value = "";
										bool IshavenextLevel = false;
										if(BizCommon.HaveNextLevel(str_tabName,str_colName,sl.Value,ref IshavenextLevel))
										{
											int int_i = BizCommon.GetCodeLevel(str_tabName,str_colName,sl.Value,ref IshavenextLevel);
											str_Value = BizCommon.GetCodeColNextCode(str_tabName,str_colName,sl.Value,ref IshavenextLevel);
											this.SetItemValue(RelationCol,str_Value,str_Value);
										}
										return;
									}
								}
								// Fallback for ordinary columns, or when Value1 refers to a
								// different column: copy the node's value and description.
								this.SetItemValue(RelationCol,sl.Value,sl.Description);
							}
						}
					}
				}
			}
		}
		public virtual void SaveNew()
		{
			cardControl.SaveNew();
		}
		public virtual void SaveUpdate()
		{
			cardControl.SaveUpdate();
		}
		/// <summary>
		/// Deletes the card's current row by ID from the table named in the first entry of
		/// cardControl.al, e.g. an entry "Dept.Name" gives table "Dept". An empty list returns
		/// without a call or a message.
		/// </summary>
		public virtual void DeleteData()
		{
			al = cardControl.al;
			ID = cardControl.ID;
			if(al.Count==0)return ;
			string tabName = al[0].ToString().Split('.')[0];
			// Single quotes in ID are doubled so the value stays inside the quoted literal; a null
			// ID becomes an empty string.
			string str_Sql = "DELETE FROM " + tabName + " WHERE ID = '" + (ID == null ? "" : ID.Replace("'", "''")) + "'";
			object ob_Result = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","ExcuteCommand",new object[]{str_Sql});
			// The service result is compared as text; only "1" is reported as success, any other
			// value as a delete error.
			if(ob_Result.ToString()=="1")
			{
				FrameManager.ShowInformation("删除数据成功！");
			}
			else
			{
				FrameManager.ShowInformation("删除数据错误！");
			}
		}
		/// <summary>
		/// Scans only the direct children of pl_Mid whose Name contains a dot, matching the part
		/// after the first dot case-insensitively, so a control named "Dept.Code" matches "code".
		/// With no match the result is DBNull.Value and DispText stays empty.
		/// </summary>
		public virtual object GetItemValue(string ColExpression,out string DispText)
		{
			object ob = DBNull.Value;
			DispText = string.Empty;
			if(pl_Mid.Controls.Count==0)return ob;
			for(int int_i=0;int_i<pl_Mid.Controls.Count;int_i++)
			{
				if(pl_Mid.Controls[int_i].Name.IndexOf('.')!=-1 && pl_Mid.Controls[int_i].Name.Split('.')[1].Trim().ToUpper()==ColExpression.Trim().ToUpper())
				{
					BizEditor bz = pl_Mid.Controls[int_i] as BizEditor;
					ob = bz.GetValue();
					 DispText = bz.DispText();
					return ob;
				}
			}
			return ob;
		}
		/// <summary>
		/// Searches cardControl and all nested controls by Name. Null or empty input, no match, or
		/// a first match that is not a BizEditor all give null.
		/// </summary>
		public virtual BizEditor GetItem(string ColExpression)
		{
			if(ColExpression==null || ColExpression.Length==0) return null;
			Control[] found = cardControl.Controls.Find(ColExpression,true);
			return found.Length>0 ? found[0] as BizEditor : null;
		}
		public virtual void SetItemValue(string ColExpression,object Value,string DispText)
		{
			cardControl.SetItemValue(ColExpression,Value,DispText);
		}
		/// <summary>
		/// A fresh BizUIS helper fills treeView1 from the named tree definition each time.
		/// </summary>
		public virtual void LoadInputTree(string TreeName)
		{
			Cyroto.Client.BizUIS.BizUIS bz = new Cyroto.Client.BizUIS.BizUIS();
			bz.LoadTrees(this.treeView1,TreeName);
		}
		/// <summary>
		/// The dialog is built for the grid's table; only an OK result runs a query, with a leading
		/// space added before the condition text, and the dialog is disposed either way.
		/// </summary>
		public virtual void DialogSelect()
		{
			SelectDialog sd = new SelectDialog(this.gridControl.TableName);
			sd.ShowDialog();
			if(sd.DialogResult==DialogResult.OK)
			{
				string str_Condition = " " + sd.ConditonStr;
				this.SelectValue(str_Condition);
			}
			sd.Dispose();
		}
		public virtual DataSet SelectAll()
		{
			return SelectValue("");
		}
		/// <summary>
		/// The grid runs the query and its result becomes the card's data set. An empty condition,
		/// as from SelectAll, selects without a filter.
		/// </summary>
		public virtual DataSet SelectValue(string Condition)
		{
			CardData = gridControl.SelectValue(Condition);
			gridControl.BindData(CardData);
			if(CardData!=null)
			{
				// Only a non-empty result binds the card to its first row and switches to Update;
				// an empty result leaves the card binding and edit state as they were.
				if(CardData.Tables[0].Rows.Count>0)
				{
					this.BindData(CardData,0);
					this.NowEditState = EditState.Update;
				}
			}
			// Removing the handler before adding it keeps exactly one subscription however many
			// queries run.
			gridControl.Grid_View.SelectionChanged -= new IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventHandler(Grid_View_SelectionChanged);
			gridControl.Grid_View.SelectionChanged += new IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventHandler(Grid_View_SelectionChanged);
			return CardData;
		}

		/// <summary>
		/// Selecting a grid row loads it into the card in Update mode; events for deleted rows are
		/// ignored.
		/// </summary>
		private void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
		{
			if(e.Deleted)return;
			int rowhandle = e.RowHandle;
			DataRow ro = gridControl.Grid_View.GetDataRow(rowhandle);
			this.BindData(ro);
			this.NowEditState = EditState.Update;
		}

		public void ShowCellCard()
		{
		}
		#endregion

		/// <summary>
		/// Read-only mode is set before the layout is applied, so the grid serves for browsing and
		/// selection.
		/// </summary>
		public void GridDeSerialize(string XmlExpression)
		{
			gridControl.ReadOnlyMode = true;
			gridControl.DeSerialize(XmlExpression);
		}
		public string GridSerialize()
		{
			return cardControl.GridSerialize();
		}
		
		/// <summary>
		/// Docks the tree panel left and the grid panel right as non-closable contents, fills the
		/// centre with pl_Mid, then builds the UI. Any exception is shown as a warning prefixed
		/// with "001", and in that case cardControl is not added to P_Control.
		/// </summary>
		private void FormCardRunTime_Load(object sender, System.EventArgs e)
		{
			try
			{
			IS.VELVETO.WinUI.Docking.Content c = this.DockManager.Contents.Add(pl_Lift,"工具",imageList1,0);
			IS.VELVETO.WinUI.Docking.WindowContent wc = this.DockManager.AddContentWithState(c, IS.VELVETO.WinUI.Docking.State.DockLeft);
			c.CloseButton = false;
			this.DockManager.BringAutoHideIntoView(c);
			c = this.DockManager.Contents.Add(pl_Right,"属性",imageList1,0);
			wc = DockManager.AddContentWithState(c, IS.VELVETO.WinUI.Docking.State.DockRight);
			c.CloseButton = false;
			this.DockManager.BringAutoHideIntoView(c);
			this.pl_Mid.Dock = DockStyle.Fill;
			pl_Mid.BringToFront();
			RefreshDockWindow();
			//控件加载完毕：

			LoadUI();
			// The card is parented and docked only after LoadUI has loaded its view and data.
			this.P_Control.Controls.Add(cardControl);
			cardControl.Dock = DockStyle.Fill;
			}
			catch(Exception ep)
			{
				Cyroto.Client.BizUI.FrameManager.ShowWarning("001" + ep.Message);
			}
		}
		/// <summary>
		/// Builds the five top-level menus and appends them to MyMenuStrip; every call creates new
		/// items, so a second call would add a second set.
		/// </summary>
		public void LoadMainMenu()
		{
			ToolStripMenuItem myToolStripMenuItem1 = new ToolStripMenuItem();
			ToolStripMenuItem myToolStripMenuItem2 = new ToolStripMenuItem();
			ToolStripMenuItem myToolStripMenuItem3 = new ToolStripMenuItem();
			ToolStripMenuItem myToolStripMenuItem4 = new ToolStripMenuItem();
			ToolStripMenuItem myToolStripMenuItem5 = new ToolStripMenuItem();

			myToolStripMenuItem3.Name = "ExitMenuItem";
			myToolStripMenuItem3.Size = new System.Drawing.Size(152, 22);
			myToolStripMenuItem3.Text = "退出";
			myToolStripMenuItem3.Click += new System.EventHandler(this.ExitMenuItem_Click);
			// 
			// ExpandToExcelMenuItem
			// 
			myToolStripMenuItem2.Name = "ExpandToExcelMenuItem";
			myToolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
			myToolStripMenuItem2.Text = "导出到Excel";
			myToolStripMenuItem2.Click += new System.EventHandler(this.ExpandToExcelMenuItem_Click);
			// 
			// SelectMenuItem
			// 
			myToolStripMenuItem4.Name = "SelectMenuItem";
			myToolStripMenuItem4.Size = new System.Drawing.Size(152, 22);
			myToolStripMenuItem4.Text = "数据查询";
			myToolStripMenuItem4.Click += new System.EventHandler(this.SelectMenuItem_Click);
			// 
			// SelectAllMenuItem
			// 
			myToolStripMenuItem5.Name = "SelectAllMenuItem";
			myToolStripMenuItem5.Size = new System.Drawing.Size(152, 22);
			myToolStripMenuItem5.Text = "查询所有";
			myToolStripMenuItem5.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
			// The select-all item exists but is hidden; the toolbar's select-all button still
			// reaches SelectAll.
			myToolStripMenuItem5.Visible=false;

			// 
			// FileToolStripMenuItem
			// 
			ToolStripMenuItem FileToolStripMenuItem = new ToolStripMenuItem();
			FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																									  myToolStripMenuItem4,
																									  myToolStripMenuItem5,
																									  myToolStripMenuItem2,
																									  myToolStripMenuItem3});
			FileToolStripMenuItem.Name = "FileToolStripMenuItem";
			FileToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
			FileToolStripMenuItem.Text = "文件";
			FileToolStripMenuItem.Width = 75;
			// 
			// AddMenuItem
			// 
			ToolStripMenuItem AddMenuItem = new ToolStripMenuItem();
			
			AddMenuItem.Name = "AddMenuItem";
			AddMenuItem.Size = new System.Drawing.Size(152, 22);
			AddMenuItem.Text = "新增数据";
			AddMenuItem.Click += new System.EventHandler(this.AddMenuItem_Click);
			// 
			// SaveMenuItem
			// 
			ToolStripMenuItem SaveMenuItem = new ToolStripMenuItem();
			
			SaveMenuItem.Name = "SaveMenuItem";
			SaveMenuItem.Size = new System.Drawing.Size(152, 22);
			SaveMenuItem.Text = "保存数据";
			SaveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
			// 
			// DelMenuItem
			// 
			ToolStripMenuItem DelMenuItem = new ToolStripMenuItem();

			DelMenuItem.Name = "DelMenuItem";
			DelMenuItem.Size = new System.Drawing.Size(152, 22);
			DelMenuItem.Text = "删除数据";
			DelMenuItem.Click += new System.EventHandler(this.DelMenuItem_Click);
			// 
			// EditToolStripMenuItem
			// 
			ToolStripMenuItem EditToolStripMenuItem = new ToolStripMenuItem();

			EditToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                      AddMenuItem,
                                                                                                      SaveMenuItem,
                                                                                                      DelMenuItem});
			EditToolStripMenuItem.Name = "EditToolStripMenuItem";
			EditToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
			EditToolStripMenuItem.Text = "编辑";
			EditToolStripMenuItem.Width = 75;
			// 
			// CardMenuItem
			// 
			ToolStripMenuItem CardMenuItem = new ToolStripMenuItem();
			CardMenuItem.Name = "CardMenuItem";
			CardMenuItem.Size = new System.Drawing.Size(152, 22);
			CardMenuItem.Text = "卡片显示";
			CardMenuItem.Click += new System.EventHandler(this.CardMenuItem_Click);
			// 
			// GridMenuItem
			// 
			System.Windows.Forms.ToolStripMenuItem GridMenuItem = new ToolStripMenuItem();
			GridMenuItem.Name = "GridMenuItem";
			GridMenuItem.Size = new System.Drawing.Size(152, 22);
			GridMenuItem.Text = "表格显示";
			GridMenuItem.Click += new System.EventHandler(this.GridMenuItem_Click);
			// 
			// TableMenuItem
			// 
			ToolStripMenuItem TableMenuItem = new ToolStripMenuItem();
			TableMenuItem.Name = "TableMenuItem";
			TableMenuItem.Size = new System.Drawing.Size(152, 22);
			TableMenuItem.Text = "单据显示";
			TableMenuItem.Click += new System.EventHandler(this.TableMenuItem_Click);
			// 
			// DisplayToolStripMenuItem
			// 
			ToolStripMenuItem DisplayToolStripMenuItem = new ToolStripMenuItem();
			DisplayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                          CardMenuItem,
                                                                                                          GridMenuItem,
                                                                                                          TableMenuItem});
			DisplayToolStripMenuItem.Name = "DisplayToolStripMenuItem";
			DisplayToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
			DisplayToolStripMenuItem.Text = "显示";
			DisplayToolStripMenuItem.Width = 75;
			// 
			// SaveLayoutMenuItem
			// 
			System.Windows.Forms.ToolStripMenuItem SaveLayoutMenuItem = new ToolStripMenuItem();
			SaveLayoutMenuItem.Name = "SaveLayoutMenuItem";
			SaveLayoutMenuItem.Size = new System.Drawing.Size(152, 22);
			SaveLayoutMenuItem.Text = "保存布局";
			SaveLayoutMenuItem.Click += new System.EventHandler(this.SaveLayoutMenuItem_Click);
			// 
			// RefurbishLayoutMenuItem
			// 
			System.Windows.Forms.ToolStripMenuItem RefurbishLayoutMenuItem = new ToolStripMenuItem();
			RefurbishLayoutMenuItem.Name = "RefurbishLayoutMenuItem";
			RefurbishLayoutMenuItem.Size = new System.Drawing.Size(152, 22);
			RefurbishLayoutMenuItem.Text = "刷新布局";
			RefurbishLayoutMenuItem.Click += new System.EventHandler(this.RefurbishLayoutMenuItem_Click);
			// 
			// WindowToolStripMenuItem
			// 
			System.Windows.Forms.ToolStripMenuItem WindowToolStripMenuItem = new ToolStripMenuItem();
			// The third entry is a new item that reuses TableMenuItem's text and click handler,
			// since one ToolStripItem can have only one owner.
			WindowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                        SaveLayoutMenuItem,
                                                                                                        RefurbishLayoutMenuItem,
                                                                                                        new ToolStripMenuItem(TableMenuItem.Text, null, new System.EventHandler(this.TableMenuItem_Click))});
			WindowToolStripMenuItem.Name = "WindowToolStripMenuItem";
			WindowToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
			WindowToolStripMenuItem.Text = "窗口";
			WindowToolStripMenuItem.Width = 75;
			// 
			// HelpMenuItem
			// 
			System.Windows.Forms.ToolStripMenuItem HelpMenuItem = new ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem aboutMenu = new ToolStripMenuItem();
			
			HelpMenuItem.Text = "帮助";
			HelpMenuItem.Width = 75;
			// 
			// aboutMenu
			// 
			
			aboutMenu.Text = "关于本软件";

			aboutMenu.Click += new EventHandler(this.aboutMenu_Click);

			HelpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                           aboutMenu});


			this.MyMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                      FileToolStripMenuItem,
                                                                                      EditToolStripMenuItem,
                                                                                      DisplayToolStripMenuItem,
                                                                                      WindowToolStripMenuItem,
                                                                                      HelpMenuItem});
			this.MyMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.MyMenuStrip.Name = "MyMenuStrip";
			this.MyMenuStrip.Size = new System.Drawing.Size(292, 24);
			this.MyMenuStrip.TabIndex = 0;
			this.MyMenuStrip.Text = "MyMenuStrip";
		}

		private void aboutMenu_Click(object sender, EventArgs e)
		{
		}

		private void RefurbishLayoutMenuItem_Click(object sender, System.EventArgs e)
		{
			RefreshDockWindow();
		}

		private void SaveLayoutMenuItem_Click(object sender, System.EventArgs e)
		{
			this.SaveDockWindow();
		}

		private void TableMenuItem_Click(object sender, System.EventArgs e)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		private void GridMenuItem_Click(object sender, System.EventArgs e)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		private void CardMenuItem_Click(object sender, System.EventArgs e)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Routed through the toolbar handler, so the delete confirmation is asked here too.
		/// </summary>
		private void DelMenuItem_Click(object sender, System.EventArgs e)
		{
			this.btn_Del_Click(sender,e);
		}

		private void SaveMenuItem_Click(object sender, System.EventArgs e)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Routed through the toolbar handler, which calls New and its tree-based prefill.
		/// </summary>
		private void AddMenuItem_Click(object sender, System.EventArgs e)
		{
			this.btn_New_Click(sender,e);
		}

		private void SelectAllMenuItem_Click(object sender, System.EventArgs e)
		{
			SelectAll();
		}

		private void SelectMenuItem_Click(object sender, System.EventArgs e)
		{
			DialogSelect();
		}

		private void ExpandToExcelMenuItem_Click(object sender, System.EventArgs e)
		{
		}

		private void ExitMenuItem_Click(object sender, System.EventArgs e)
		{
			this.btn_Quit_Click(sender,e);
		}
		/// <summary>
		/// Appends six buttons to MyToolStrip in a fixed order, each wired to a handler in this
		/// class; text and images come from ToolText and Picture.
		/// </summary>
		private void LoadToolBar()
		{
			System.Windows.Forms.ToolStripSeparator ToolStripSeparator = new ToolStripSeparator();

			System.Windows.Forms.ToolStripButton btn_New = new ToolStripButton(ToolText.New,Picture.New);
			btn_New.ToolTipText=ToolText.New;
			btn_New.Click+=new EventHandler(btn_New_Click);
			this.MyToolStrip.Items.Add(btn_New);

			System.Windows.Forms.ToolStripButton btn_Save = new ToolStripButton(ToolText.Save,Picture.Save);
			btn_Save.ToolTipText=ToolText.Save;
			btn_Save.Click+=new EventHandler(btn_Save_Click);
			this.MyToolStrip.Items.Add(btn_Save);

			System.Windows.Forms.ToolStripButton btn_Del = new ToolStripButton(ToolText.Del,Picture.Del);
			btn_Del.ToolTipText=ToolText.Del;
			btn_Del.Click+=new EventHandler(btn_Del_Click);
			this.MyToolStrip.Items.Add(btn_Del);

			System.Windows.Forms.ToolStripButton btn_Query = new ToolStripButton(ToolText.Query,Picture.Query);
			btn_Query.ToolTipText=ToolText.Query;
			btn_Query.Click+=new EventHandler(btn_Query_Click);
			this.MyToolStrip.Items.Add(btn_Query);

			System.Windows.Forms.ToolStripButton btn_ALLReveal = new ToolStripButton(ToolText.ALLReveal,Picture.ALLReveal);
			btn_ALLReveal.ToolTipText=ToolText.Query;
			btn_ALLReveal.Click+=new EventHandler(btn_ALLReveal_Click);
			this.MyToolStrip.Items.Add(btn_ALLReveal);

			System.Windows.Forms.ToolStripButton btn_Quit = new ToolStripButton(ToolText.Quit,Picture.Quit);
			btn_Quit.ToolTipText=ToolText.Quit;
			btn_Quit.Click+=new EventHandler(btn_Quit_Click);
			this.MyToolStrip.Items.Add(btn_Quit);
		}

		private void btn_Query_Click(object sender, EventArgs e)
		{
			DialogSelect();
		}
		private void btn_ALLReveal_Click(object sender, EventArgs e)
		{
			SelectAll();
		}

		private void btn_Del_Click(object sender, EventArgs e)
		{
			// The answer is kept in the form's DialogResult property, and only Yes goes on to
			// DeleteData.
			this.DialogResult = FrameManager.ShowQuestion("删除","你是否确实要删除此条数据？",MessageBoxButtons.YesNo);
			if(this.DialogResult == DialogResult.Yes)
			{
				DeleteData();
			}
		}

		private void btn_New_Click(object sender, EventArgs e)
		{
			New();
		}

		private void btn_Save_Click(object sender, EventArgs e)
		{
			// A card in state NO is saved as a new record like Insert; Update calls SaveUpdate,
			// and any other state saves nothing.
			if(this.NowEditState==EditState.Insert || this.NowEditState==EditState.NO)
			{
				this.SaveNew();
			}
			else if(this.NowEditState==EditState.Update)
			{
				this.SaveUpdate();
			}
		}

		private void btn_Quit_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		DataSet gridDs = new DataSet();



		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
		}
		/// <summary>
		/// Double-clicking a node whose Selection has a non-empty value and a TypeFlag exactly
		/// equal to InputTager runs a prefix query on RelationCol. For example RelationCol "Code"
		/// and value "01" give the condition " Code like '01%'", with any single quote in the value
		/// doubled.
		/// </summary>
		private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if(e.Node!=null)
			{
				Selection sl = e.Node.Tag as Selection;
				if(sl!=null)
				{
					string str_Value = sl.Value;
					if(str_Value!=null && str_Value.Length>0)
					{
						if(this.RelationCol!=null)
						{
							if(this.InputTager!=String.Empty)
							{
								if(sl.TypeFlag==this.InputTager)
								{	
									string str_Condition=" " + this.RelationCol + " like '" + str_Value.Replace("'", "''") + "%'"; 
									SelectValue(str_Condition);
								}
							}
						}
					}
				}
			}
		}
	}
}

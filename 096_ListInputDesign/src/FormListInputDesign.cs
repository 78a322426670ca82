/*
 * Builds a list-entry layout as a grid of columns and stores it as XML in SYS_LISTINPUT through
 * remote service calls. Double-clicking a column node in the business tree adds that column to the
 * design table in ds, and the grid is rebound to ds after each change. Double-clicking a saved
 * list in the list tree runs LoadView and DeSerialize, which fetch an empty result set with the
 * stored columns and then restore their widths. Serialize turns the grid back into XML, and
 * SaveGridView either inserts a new row through AddUpdate when bln_New is set or updates the
 * selected list's EXPRESSION. Handlers share ds, the parallel lists al, aly and alw, the DelItem
 * set by grid clicks, and the selected tab, where index 0 is the list tree and index 1 the
 * business tree.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Xml;
using System.ComponentModel;

using Cyroto.Client;


using Cyroto.Services;
using Cyroto.Common.BizCommon;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;


using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;



namespace ListInputDesign
{
	/// <summary>
	/// FormListInputDesign 的摘要说明
	/// </summary>
	public class FormListInputDesign : Cyroto.Client.BizUI.UIBase.DockBase, IGridDesigner
	{
		/// <summary>
		/// Design-time data: either a table built column by column through dt, or the empty schema
		/// returned by DeSerialize. The grid is always bound to it.
		/// </summary>
		private DataSet ds = new DataSet();
		/// <summary>
		/// Parallel lists filled by DeSerialize. al holds tags "TABLE.COLUMN", aly the Y values as
		/// strings and alw the widths. After sorting, each alw entry is rewritten as
		/// "TABLE.COLUMN.WIDTH", so "ORDERS.QTY" with width 80 becomes "ORDERS.QTY.80" and
		/// Split('.') yields [ORDERS, QTY, 80].
		/// </summary>
		private ArrayList alw = new ArrayList();
		private ArrayList al = new ArrayList();
		private ArrayList aly = new ArrayList();

		/// <summary>
		/// Set by New and cleared after a successful AddUpdate. SaveGridView uses it to choose
		/// between insert and update.
		/// </summary>
		private bool bln_New = false;
		/// <summary>
		/// Column name taken from the last grid click, or empty when the click missed every column.
		/// DeleteCol removes this column.
		/// </summary>
		private string DelItem = String.Empty;
		/// <summary>
		/// Comma-joined tag list that DeSerialize builds for its SELECT.
		/// </summary>
		private string str_Select = String.Empty;

		private System.Windows.Forms.Panel pl_Mid;
		private Cyroto.Client.BizUIS.Controls.GridControl gridControl1;
		private System.Windows.Forms.Panel pl_Lift;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TreeView TreeList;
		private System.Windows.Forms.TreeView TreeOperation;
		/// <summary>
		/// Kept as a field so tabControl_SelectedIndexChanged can enable it only while the business
		/// tree tab is selected.
		/// </summary>
		private System.Windows.Forms.ToolStripButton btn_New = new ToolStripButton ( ToolText.New , Picture.New );

		private Cyroto.Client.BizUIS.Controls.GridControl gridControl;

		private string _CardID = String.Empty;
		private string _CellID = String.Empty;
		private string _TableColumeName = String.Empty;
		/// <summary>
		/// Kept as a field for the same tab-driven enabling as btn_New.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem AddMenuItem = new ToolStripMenuItem();
		/// <summary>
		/// Text of the last table node clicked in the business tree. A different table while the
		/// design table is empty triggers New.
		/// </summary>
		private string str_FlagTableName = String.Empty;




		public FormListInputDesign()
		{
			InitializeComponent();
			// Wired after InitializeComponent because gridControl is created there. The handler
			// records which column was clicked, for DeleteCol.
			gridControl.Grid_View.Click += new System.EventHandler(this.Grid_View_Click);
		}

		#region Windows 窗体设计器生成的代码


		/// <summary>
		/// 必要的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 在卡片中添加的Grid控件属性值
		/// </summary>
		public string CardID
		{
			get { return _CardID ; }
			set { _CardID = value; }

		}
		public string CellID
		{
			get { return _CellID ; }
			set { _CellID = value; }

		}
		/// <summary>
		/// Holds "TABLE.COLUMN" for the last column added or loaded. Serialize uses only the part
		/// before the first dot as the prefix for every tag.
		/// </summary>
		public string TableColumeName
		{
			get { return _TableColumeName ; }
			set { _TableColumeName = value; }

		}

		/// <summary>
		/// 序列化为XML格式字符串
		/// </summary>
		/// <returns></returns>
		public string Serialize()
		{
			// Fixed header block, followed by one ITEM_ACTION per grid column. Each TAG is the
			// table prefix plus the field name, Y is the column's VisibleIndex and W is its width,
			// while X and H are always 0.
			string strResult = "<MARKER_INPUT> <GLB_PROPERTIES> <NAME></NAME>  <NAME></NAME> <VALUE></VALUE> <VALUE>CARDVIEW</VALUE> </GLB_PROPERTIES>" ;
			string TableName = this .TableColumeName.Trim () ;
			// Example: "ORDERS.QTY" gives the prefix "ORDERS.". An empty TableColumeName gives
			// just ".".
			TableName = TableName.Split ( '.' ) [0] + "." ;

			// Columns are written in collection order. Y carries the visible position so that
			// DeSerialize can restore the on-screen order.
			for (int i = 0; i <gridControl.Grid_View.Columns.Count; i++)
			{
				string ColumeName = gridControl.Grid_View.Columns [i].FieldName ;   
				strResult +="\r\n" 
					+ "<ITEM_ACTION> \r\n" 
					+ "<TAG> " + TableName + ColumeName.Trim() + "</TAG>\r\n" 
					+ "<X> " + 0 + "</X>\r\n" 
					+ "<Y> "+ gridControl.Grid_View.Columns[i].VisibleIndex + "</Y>\r\n" 
					+ "<W> "+ gridControl.Grid_View.Columns[i].Width + "</W>\r\n" 
					+ "<H> " + 0 + "</H>\r\n"
					+ "\r\n</ITEM_ACTION> \r\n" ;
			}
			strResult+= "\r\n</MARKER_INPUT>\r\n" ;
			return strResult;
		}
		/// <summary>
		/// 卡片反序列化
		/// </summary>
		/// <param name="XmlExpression"></param>
		public void DeSerialize ( string XmlExpression )
		{
			// Collects every ITEM_ACTION node. When none are found, ds, the lists and the grid
			// stay exactly as they were.
			XmlNodeList nodelist = XmlCoder.GetNodeList( XmlExpression , "ITEM_ACTION" ) ;
			if ( ( nodelist != null ) && ( nodelist.Count > 0 ) )  
			{
				// Clears the previous layout so that its entries do not mix with the one being
				// read.
				this.str_Select = String.Empty ;
				this.al.Clear () ;
				this.aly.Clear() ;
				this.alw.Clear() ;
				// Each node supplies a tag, Y and W. Y and W go through Convert.ToInt32, so
				// non-numeric text throws FormatException and ends the load.
				for  ( int i = 0 ; i < nodelist.Count ; i++ )
				{
					//获取当前卡片的标签文本
					string strTag = XmlCoder.GetFistNodeInnerText( nodelist[i].OuterXml , "TAG" ) ;
					//获取当前卡片的Y坐标
					int iTop = Convert.ToInt32 ( XmlCoder.GetFistNodeInnerText( nodelist[i].OuterXml , "Y" ) ) ;
					//获取当前卡片的宽度
					int iWidth = Convert.ToInt32 ( XmlCoder.GetFistNodeInnerText( nodelist[i].OuterXml , "W" ) ) ;
					//将卡片名称测读到AL数组里
					this.al.Add ( strTag ) ;
					//将卡片位置的Y坐标放在数组里
					this.aly.Add ( iTop.ToString( )) ;
					//将宽度也放在数组里
					this.alw.Add ( iWidth.ToString( ) ) ;
				}
				//对数据进行排序
				for ( int i = 0 ; i < this.aly.Count - 1 ; i++ )
				{
					// Exchange sort on the numeric Y value that swaps all three lists together, so
					// index i still describes one column. Example: Y values 2,0,1 end as 0,1,2,
					// with their tags and widths moved along.
					for ( int j = i+1 ; j< this.aly.Count ; j++ )
					{
						if ( Convert.ToInt32 ( this.aly[i].ToString () ) > Convert.ToInt32( this.aly[j].ToString() ) )
						{
							string top =  this.aly[j].ToString() ;
							this.aly[j] = this.aly[i] ;
							this.aly[i] = top ;
							string tag = this.al[j].ToString() ;
							this.al[j] = this.al[i] ;
							this.al[i] = tag ;

							string width = this.alw[j].ToString() ;
							this.alw[j] = this.alw[i] ;
							this.alw[i] = width ;
						}
					}
				}
				// Example: al ["T.A","T.B"] with alw ["50","80"] gives str_Select "T.A,T.B," and
				// alw ["T.A.50","T.B.80"].
				for ( int i = 0 ; i < this.al.Count ; i++ )
				{
					this.str_Select +=this.al[i].ToString () + "," ;
					this.alw[i] = this.al[i].ToString() + "." + this.alw[i].ToString() ;
				}
				if (this.al.Count > 0)
				{
					// Makes a later Serialize reuse the loaded table's prefix.
					TableColumeName = this.al[0].ToString() ;
				}
				// The table name comes from the first tag, so all stored columns are taken to
				// belong to that one table.
				string strTab = this.al[0].ToString().Split('.')[0] ;
				// Drops the trailing comma: "T.A,T.B," becomes "T.A,T.B".
				this.str_Select = this.str_Select.Substring(0,this.str_Select.Length - 1 );

				// WHERE 1<>1 returns no rows, so the DataSet carries only the column schema, in
				// sorted order.
				string strSql = "SELECT "
					+ this.str_Select 
					+ " FROM  "+ strTab+ "  WHERE 1<> 1";

				// Cast with as, so a result that is not a DataSet makes ds null. The dt property
				// later replaces it with a fresh DataSet.
				DataSet dsTemp = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll" , "GetDataSet" , strSql ) as DataSet ;
				ds = dsTemp;
				gridControl.SetValues( this.ds ) ;
			}
		}
		#endregion

		#region UI操作
		/// <summary>
		/// 加载列表树
		/// </summary>
		/// <param name="TreeName"></param>
		public void LoadListTree ( string TreeName )
		{
			// Fills TreeList from the tree named by TreeName. The handlers are added on every
			// call, so each extra call would make them fire once more.
			BizUIS fm = new BizUIS ();
			fm.LoadTrees( this.TreeList,TreeName ) ;
			TreeList.NodeMouseClick += new TreeNodeMouseClickEventHandler(TreeList_NodeMouseClick);
			TreeList.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeList_NodeMouseDoubleClick);
		}

		/// <summary>
		/// Double-clicking a saved list empties the design columns, loads the stored layout and
		/// then applies its widths.
		/// </summary>
		private void TreeList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			TreeNode tn = e.Node ;
			if ( tn != null )
			{
				Selection select = tn.Tag as Selection ;
				if ( select.TypeFlag.ToUpper() == "@LIST" )
				{
					// The dt getter first makes sure ds exists and has a table, so this never
					// meets an empty DataSet.
					this.dt.Columns.Clear();
					if ( this.ds.Tables.Count > 0 )
					{
						ds.Tables[0].Columns.Clear();
					}

					LoadView( select.ID ) ;
					if ( alw.Count > 0 )
					{
						for( int i = 0 ; i<this.alw.Count ; i ++ )
						{
							// Widths are applied by position. After DeSerialize the grid columns
							// follow the sorted alw order, and the third dot-separated part of
							// each entry is the width.
							this.gridControl.Grid_View.Columns[i].Width = Convert.ToInt32 ( alw[i].ToString().Split('.')[2]) ;
						}
					}
				}
			}
		}

		/// <summary>
		/// A single click on any node that is not a list clears the grid display but leaves ds
		/// unchanged.
		/// </summary>
		private void TreeList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			TreeNode tn = e.Node ;
			if ( tn != null )
			{
				Selection select = tn.Tag as Selection ;
				if ( select.TypeFlag.ToUpper() != "@LIST" )
				{
					gridControl.SetValues( null) ;
				}
			}
		}


		/// <summary>
		/// 该方法为加载字典表配置
		/// </summary>
		/// <param name="TreeName"></param>
		public void LoadTblDictionaryTree ( string TreeName )
		{
			// Fills TreeOperation with the table and column type tree. As with the list tree, the
			// handlers are added on every call.
			BizTrees fm = new BizTrees();
			fm.GetTableTypeTree(TreeOperation);
			TreeOperation.NodeMouseClick += new TreeNodeMouseClickEventHandler(TreeOperation_NodeMouseClick);
			TreeOperation.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeOperation_NodeMouseDoubleClick);
		}

		private void TreeOperation_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			//check tagname
			TreeNode tn = e.Node ;
			if ( tn != null )
			{
				Selection Source = tn.Tag as Selection ;
				if ( Source.TypeFlag.ToUpper() == "@COLUMN" )
				{
					//表 的名字 
					string strTblCol = Source.Value3 ;
					//字段 的名字
					string strCol = Source.Value ;
					////名称检查
					TableColumeName = strTblCol + "." + strCol ;
					// A fresh table still named "NameTable" accepts any table. Otherwise the
					// node's table must match the design table, ignoring case and surrounding
					// spaces. Example: a design table "ORDERS" and a node from "ITEMS" shows the
					// warning and adds nothing.
					if ( ( this.dt.TableName != "NameTable") && ( this.dt.TableName.ToUpper().Trim() != Source.Value3.ToUpper().Trim () ) )
					{
						Cyroto.Client.BizUI.FrameManager.ShowWarning ( "您不能把不同表里的字段建到同一张列表中\r\n请您点击新建，然后操作！") ;
						return ;
					}
					// The first accepted column renames the design table, which ties every later
					// column to that table.
					dt.TableName = strTblCol ;
					try
					{
						// DataColumnCollection.Add throws DuplicateNameException for a name
						// already present. That is caught to show a warning, and the caption and
						// rebind below still run on the existing column.
						this.dt.Columns.Add ( strCol );
					}
					catch
					{
						Cyroto.Client.BizUI.FrameManager.ShowWarning ( "已经存在，请选择别的列！" );
					}
					// The caption keeps "TABLE.COLUMN". TreeOperation_NodeMouseClick reads it to
					// find the table of the first column.
					this.dt.Columns [ strCol].Caption = strTblCol + "." + strCol ;
					gridControl.SetValues( ds ) ;
				}
			}




		}

		private void TreeOperation_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			//check tagname
			TreeNode tn = e.Node ;
			if ( tn != null )
			{
				Selection Source = tn.Tag as Selection ;
				if ( Source.TypeFlag.ToUpper() == "@TABLE" )
				{
					if ( ds == null )
					{
						if (str_FlagTableName == string.Empty)
						{
							this.btn_New_Click( null , null) ;
						}
						else
						{
							if ( this.str_FlagTableName != Source.Text )
							{
								this.btn_New_Click( null , null) ;
							}
						}
						str_FlagTableName = Source.Text ;
						return ;
					}
					else
					{
						if ( ds.Tables.Count == 0 )
						{
							if (str_FlagTableName == string.Empty)
							{
								this.btn_New_Click( null , null) ;
							}
							else
							{
								if ( this.str_FlagTableName != Source.Text )
								{
									this.btn_New_Click( null , null) ;
								}
							}
							str_FlagTableName = Source.Text ;
							return ;
						}
						else
						{
							if ( ds.Tables[0].Columns.Count == 0 )
							{
								if (str_FlagTableName == string.Empty)
								{
									this.btn_New_Click( null , null) ;
								}
								else
								{
									if ( this.str_FlagTableName != Source.Text )
									{
										this.btn_New_Click( null , null) ;
									}
								}
							}

							// Once columns exist, the clicked name is still remembered but no New
							// is started; only a warning is shown.
							str_FlagTableName = Source.Text ;
							if ( ds.Tables[0].Columns.Count > 0 )
							{
								// Example: a first column captioned "ORDERS.QTY" and a click on
								// table "ITEMS" shows the warning.
								if ( str_FlagTableName != ds.Tables[0].Columns[0].Caption .Split('.')[0] )
								{
									Cyroto.Client.BizUI.FrameManager.ShowWarning ( "您不能把不同表里的字段建到同一张列表中\r\n请您点击新建，然后操作！") ;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 设计界面加载
		/// </summary>
		public void LoadUI ()
		{
			// Loads both trees. HideSelection set to true removes the node highlight whenever a
			// tree loses focus.
			LoadListTree ( "LISTTREE" ) ;
			LoadTblDictionaryTree ( "" ) ;
			this.TreeList.HideSelection = true;
			this.TreeOperation.HideSelection = true;
		}
		/// <summary>
		/// 界面加载
		/// </summary>
		/// <param name="ViewID"></param>
		public void LoadView ( string ViewID )
		{
			// The ID goes through EscapeSql before it is put into the quoted literal.
			string strSql = "SELECT EXPRESSION FROM SYS_LISTINPUT WHERE ID = '" + EscapeSql(ViewID) +"'" ;
			DataTable dtTemp = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll" , "GetDataTable" , strSql ) as DataTable ;
			// Expects at least one row for the ID. An empty result throws when Rows[0] is read.
			string strXMLExpress = dtTemp.Rows[0] [ "EXPRESSION" ].ToString() ;
			// An empty stored expression leaves the current grid as it is.
			if ((strXMLExpress != null) && ( strXMLExpress != String.Empty) )
			{
				this.DeSerialize (strXMLExpress);
			}

		}
		#endregion

		#region SAVE数据
		/// <summary>
		/// SQL字符串中的单引号转义
		/// </summary>
		private static string EscapeSql ( string value )
		{
			// Doubles each single quote, so O'Brien becomes O''Brien. A null value is returned
			// unchanged.
			return value == null ? value : value.Replace ( "'" , "''" ) ;
		}

		public void SaveGridView ()
		{
			// The insert path needs all three: the business tree tab, bln_New set by New, and at
			// least one grid column.
			bool bln_Insert = this.bln_New;
			if ( tabControl.SelectedIndex == 1) // 当前在业务树
			{
				//确认新建操作
				if ( this.bln_New == true )
				{
					if ( gridControl.Grid_View.Columns.Count > 0 )
					{
						FormListName fm = new FormListName();
						if ( fm.ShowDialog() == DialogResult.OK )
						{
							// The description and input target are upper-cased. The other dialog
							// fields are only trimmed.
							string strName =  fm.txb_DescrIption.Text.ToUpper().Trim() ;
							string strInput =  fm.txb_Input.Text.ToUpper().Trim() ;
							string strCardView = fm.btnEdit_CardView.Text.Trim() ;
							string str_Col = fm.btnEdit_Col.Text.Trim() ;
							string strTreeName = fm.btnEdit_TreeName.Text.Trim () ;
							string strOrder = fm.btnEdit_Order.Text.Trim () ;
							string strTypeCode = fm.btnEdit_TypeCode.Text.Trim () ;
							string strCellView = fm.btnEdit_CellView.Text.Trim() ;
							string strCellCardView = fm.btnEdit_CellCardView.Text.Trim() ;							

							this.AddUpdate ( strName , strInput , strCardView , str_Col , strTreeName , strOrder , strTypeCode , strCellView , strCellCardView ) ;
						}
					}
				}
			}

			// Runs whenever bln_New was false at the start of the call, whichever tab is selected,
			// so it does not run in the same call right after an insert.
			if (bln_Insert == false)  // 当前选中的是修改操作
			{
				TreeNode tn = TreeList.SelectedNode ;
				if ( tn != null )
				{
					Selection select = tn.Tag as Selection ;
					if ( select.TypeFlag.ToUpper() == "@LIST" )
					{
						// 加载保存布局XML字符串
						string strXMLExpress = this.Serialize () ;
						string strSql = "UPDATE  SYS_LISTINPUT "
							+  "SET EXPRESSION = '" + EscapeSql(strXMLExpress) +"' "
							+ "WHERE ID = '" + EscapeSql(select.ID) +"'" ;

						// The service result "1" counts as success, and any other value is
						// reported as failure.
						object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll" , "ExcuteCommand" , strSql ) ;
						if (obj.ToString() == "1")
						{
							Cyroto.Client.BizUI.FrameManager.ShowInformation ( "数据保存成功！") ;
						}
						else
						{
							Cyroto.Client.BizUI.FrameManager.ShowWarning ( "数据保存失败！") ;
						}
					}
				}

			}
		}
		/// <summary>
		/// 新建操作数据插入
		/// </summary>
		private void AddUpdate(string str_Name,string str_Input , string str_CardView , string str_Col , string str_TreeName , string str_Order , string str_TypeCode , string str_CellView , string str_CellCardView )
		{
			// 加载保存布局XML字符串
			string strXMLExpress = this.Serialize () ;

			// WHERE 1<>1 fetches an empty table only to get the SYS_LISTINPUT schema for the new
			// row.
			string strSQL = " SELECT ID,DESCRIPTION, EXPRESSION, TYPECODE,  SORDER, TREENAME, INPUTTAGER,  RELATIONCOL, CARDVIEW, CELLCARDVIEW, CELLLISTVIEW ,SCTS,SCST FROM  SYS_LISTINPUT WHERE 1<> 1";
			DataTable dtTemp = Agent.CallService("Cyroto.BO.LoginBO.dll" , "GetDataTable" , strSQL ) as DataTable ;
			DataRow dr = dtTemp.NewRow() ;

			// Each saved list gets a new GUID string as its ID.
			dr["ID"] = System.Guid.NewGuid ( ).ToString () ;
			dr["DESCRIPTION"] = str_Name ;
			dr["EXPRESSION"] = strXMLExpress;
			dr["TYPECODE"] = str_TypeCode;
			dr["SORDER"] = str_Order;
			dr["TREENAME"] = str_TreeName ;
			dr["INPUTTAGER"] = str_Input ;
			dr["RELATIONCOL"] = str_Col ;
			dr["CARDVIEW"] = str_CardView ;
			dr["CELLCARDVIEW"] = str_CellCardView ;
			dr["CELLLISTVIEW"] = str_CellView ;
			// SCTS takes the local client time and SCST the local site code.
			dr["SCTS"] = System.DateTime.Now;
			dr["SCST"] = BizCommon.GetLocalSite () ;

			dtTemp.Rows.Add ( dr );

			// The table with its one added row is sent to the Update service, and the result "1"
			// means the row was stored.
			object obj = Agent.CallService("Cyroto.BO.LoginBO.dll" , "Update" , dtTemp ) ;
			if ( obj.ToString() == "1" )
			{
				// Clearing the flag makes later saves of this layout go through the update path.
				this.bln_New = false ;
				Cyroto.Client.BizUI.FrameManager.ShowInformation ( "数据保存成功！") ;
			}
			else
			{
				Cyroto.Client.BizUI.FrameManager.ShowWarning ( "数据保存失败！") ;
			}
		}
		#endregion

		#region Gird_View  删除操作
		public void DeleteCol ()
		{
			// An empty DelItem removes nothing, but the grid is still rebound and the widths
			// reapplied. On tab 1 the column is removed through dt, and on tab 0 directly from
			// ds.Tables[0].
			if ( DelItem != String.Empty )
			{
				if ( this.tabControl.SelectedIndex == 1) // 当前在业务树
				{
					dt.Columns.Remove ( DelItem ) ;
				}
				if ( this.tabControl.SelectedIndex == 0) // 当前在列表树
				{
					this.ds.Tables[0].Columns.Remove ( this.DelItem) ;
				}
			}
			gridControl.SetValues ( this.ds ) ;

			// Reapplies the loaded layout's widths by name rather than by position, because a
			// removed column shifts the indexes. Example: "ORDERS.QTY.80" matches FieldName "QTY"
			// and sets its width to 80.
			if ( this.alw.Count > 0 )
			{
				for (int i = 0; i < this.alw.Count ; i++ )
				{
					for ( int j = 0 ; j < this.gridControl.Grid_View.Columns.Count ; j++ )
					{
						if (this.gridControl.Grid_View.Columns[j].FieldName == alw[i].ToString().Split('.')[1])
						{
							this.gridControl.Grid_View.Columns[j].Width = Convert.ToInt32 ( alw[i].ToString().Split('.')[2]) ;
							break ;
						}
					}
				}
			}
		}
		#endregion

		#region Grid_View  事件响应
		private void Grid_View_Click( object sender, EventArgs e )
		{
			// Converts the screen mouse position to grid client coordinates so that CalcHitInfo
			// can find the column under the cursor.
			Point Gridview_ClickPoint = this.gridControl.Grid_Control.PointToClient( Control.MousePosition );

			GridHitInfo hitinfo = this.gridControl.Grid_View.CalcHitInfo( Gridview_ClickPoint );

			// Cleared first, so a click that misses every column leaves nothing marked for
			// deletion.
			this.DelItem = "";
			string str_DelItem = "";
			if (hitinfo.Column != null)
			{
				

					if ( this.tabControl.SelectedIndex == 1) // 当前在业务树
					{
						// AbsoluteIndex is used as the table column index, which relies on the
						// grid columns being created in the same order as the DataTable columns.
						str_DelItem = this.dt.Columns[hitinfo.Column.AbsoluteIndex].ColumnName;
					}
					if ( this.tabControl.SelectedIndex == 0) // 当前在列表树
					{
						str_DelItem = this.ds.Tables[0].Columns[hitinfo.Column.AbsoluteIndex].ColumnName;
					}
					this.DelItem = str_DelItem;
				
			}

		}
		#endregion
		#region 重写卡片操作
		private void FormListInputDesign_Load(object sender, EventArgs e)
		{
			try
			{
				// Docks pl_Lift, which holds the two trees, as a left pane without a close button.
				// The middle panel then fills the rest of the form.
				IS.VELVETO.WinUI.Docking.Content ctTree = DockManager.Contents.Add(this.pl_Lift,"树列表",this.imageList1,0);
				IS.VELVETO.WinUI.Docking.WindowContent iterms = DockManager.AddContentWithState(ctTree,IS.VELVETO.WinUI.Docking.State.DockLeft);
				ctTree.CloseButton = false;

				DockManager.BringAutoHideIntoView(ctTree);

				pl_Mid.Dock = System.Windows.Forms.DockStyle.Fill ;
				pl_Mid.BringToFront ();

				// Menus, toolbar and trees are built in this order. Any exception only shows its
				// message and leaves the form partly built.
				this.RefreshDockWindow();

				this.LoadMainMenu();
				this.LoadToolBar ();
				this.LoadUI ();
			}
			catch ( Exception ex )
			{
				Cyroto.Client.BizUI.FrameManager.ShowWarning ( ex.Message ) ;
				return ;
			}
		}
		#region CreateControl
		#region 菜单操作
		/// <summary>
		/// Builds five top-level menus. The edit items forward to the toolbar handlers, so the menu
		/// and the toolbar act the same way.
		/// </summary>
		public void LoadMainMenu()
		{
			#region file
			//--------------------file--------------------------
			ToolStripMenuItem Men_File = new ToolStripMenuItem();
			//按钮1
			ToolStripMenuItem Men_File_Minimize = new ToolStripMenuItem();
			Men_File_Minimize.Name = "ExitMenuItem";
			Men_File_Minimize.Size = new System.Drawing.Size(152, 22);
			Men_File_Minimize.Text = ToolText.Quit;
			Men_File_Minimize.Click += new EventHandler( ExitMenuItem_Click );
			Men_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						 Men_File_Minimize });
			Men_File.Name = "FileToolStripMenuItem";
			Men_File.Size = new System.Drawing.Size(41,20);
			Men_File.Text = "文件";
			Men_File.Width = 75;
			#endregion
			#region Edit
			//-------------------------edit----------------------------
			ToolStripMenuItem Men_Edit = new ToolStripMenuItem();

			//按钮3
			ToolStripMenuItem Men_Edit_Save = new ToolStripMenuItem();
			//按钮4
			ToolStripMenuItem Men_Edit_Del = new ToolStripMenuItem();
			//按钮5
			ToolStripMenuItem Men_Edit_DelDoc = new ToolStripMenuItem();
			//按钮6
			ToolStripMenuItem Men_Edit_DocNewName = new ToolStripMenuItem();

			this.AddMenuItem.Name = "AddMenuItem";
			this.AddMenuItem.Size = new System.Drawing.Size(152 , 22);
			this.AddMenuItem.Text = ToolText.New;
			this.AddMenuItem.Click += new EventHandler (this.AddMenuItem_Click );
			// Starts disabled and is enabled only while the business tree tab is selected.
			this.AddMenuItem.Enabled = false;

			Men_Edit_Save.Name = "SaveMenuItem";
			Men_Edit_Save.Size = new System.Drawing.Size(152, 22);
			Men_Edit_Save.Text = ToolText.Save;
			Men_Edit_Save.Click += new EventHandler( this.SaveMenuItem_Click );

			Men_Edit_Del.Name = "DelMenuItem";
			Men_Edit_Del.Size = new System.Drawing.Size(152, 22);
			Men_Edit_Del.Text = ToolText.Del;
			Men_Edit_Del.Click += new EventHandler ( this.DelMenuItem_Click );

			Men_Edit_DelDoc.Name = "DelDoc";
			Men_Edit_DelDoc.Size = new System.Drawing.Size(152, 22);
			Men_Edit_DelDoc.Text = ToolText.DelDoc;
			Men_Edit_DelDoc.Click += new EventHandler( this.DelDoc_Click );

			Men_Edit_DocNewName.Name = "DocNewName";
			Men_Edit_DocNewName.Size = new System.Drawing.Size(152, 22);
			Men_Edit_DocNewName.Text = ToolText.NewNameDoc;
			Men_Edit_DocNewName.Click += new EventHandler (this.DocNewName_Click);

			Men_Edit.DropDownItems.AddRange (
				new System.Windows.Forms.ToolStripItem[] { 
															  this.AddMenuItem ,
															  Men_Edit_Save,
															  Men_Edit_Del,
															  Men_Edit_DelDoc,
															  Men_Edit_DocNewName});

			Men_Edit.Name = "EditToolStripMenuItem";
			Men_Edit.Size = new System.Drawing.Size(41,20);
			Men_Edit.Text = "编辑";
			Men_Edit.Width = 75;
			#endregion
			#region Display
			//---------------------------display---------------------
			ToolStripMenuItem Men_Display = new ToolStripMenuItem();

			//按钮7
			ToolStripMenuItem Men_Display_Card = new ToolStripMenuItem();
			//按钮8
			ToolStripMenuItem Men_Display_Grid = new ToolStripMenuItem();
			//按钮9
			ToolStripMenuItem Men_Display_Table = new ToolStripMenuItem();

			Men_Display_Card.Name = "CardMenuItem";
			Men_Display_Card.Size = new System.Drawing.Size(152, 22);
			Men_Display_Card.Text = "卡片显示";
			Men_Display_Card.Click += new EventHandler(CardMenuItem_Click);

			Men_Display_Grid.Name = "GridMenuItem";
			Men_Display_Grid.Size = new System.Drawing.Size(152, 22);
			Men_Display_Grid.Text = "表格显示";
			Men_Display_Grid.Click +=new EventHandler(GridMenuItem_Click);

			Men_Display_Table.Name = "TableMenuItem";
			Men_Display_Table.Size = new System.Drawing.Size(152, 22);
			Men_Display_Table.Text = "单据显示";
			Men_Display_Table.Click += new EventHandler(TableMenuItem_Click);

			Men_Display.DropDownItems.AddRange (
				new System.Windows.Forms.ToolStripItem[] { 
															 Men_Display_Card,
															 Men_Display_Grid,
															 Men_Display_Table } );

			Men_Display.Name = "DisplayToolStripMenuItem";
			Men_Display.Size = new System.Drawing.Size(41,20);
			Men_Display.Text = "显示";
			Men_Display.Width = 75;
			#endregion
			#region Window
			//------------------------------Window---------------------
			ToolStripMenuItem Men_Window = new ToolStripMenuItem();
			//按钮10
			ToolStripMenuItem Men_Window_Save = new ToolStripMenuItem();
			//按钮11
			ToolStripMenuItem Men_Window_Refurbish = new ToolStripMenuItem();

			Men_Window_Save.Name = "SaveLayoutMenuItem";
			Men_Window_Save.Size = new System.Drawing.Size(152, 22);
			Men_Window_Save.Text = "保存布局";
			Men_Window_Save.Click += new EventHandler(SaveLayoutMenuItem_Click);

			Men_Window_Refurbish.Name = "RefurbishLayoutMenuItem";
			Men_Window_Refurbish.Size = new System.Drawing.Size(152, 22);
			Men_Window_Refurbish.Text = "刷新布局";
			Men_Window_Refurbish.Click +=new EventHandler (RefurbishLayoutMenuItem_Click);

			Men_Window.DropDownItems.AddRange (
				new System.Windows.Forms.ToolStripItem[] { 
															 Men_Window_Save,
															 Men_Window_Refurbish } );

			Men_Window.Name = "WindowToolStripMenuItem";
			Men_Window.Size = new System.Drawing.Size(41,20);
			Men_Window.Text = "窗口";
			Men_Window.Width = 75;
			#endregion
			#region help
			ToolStripMenuItem Men_Help = new ToolStripMenuItem();
			ToolStripMenuItem Men_Aboult = new ToolStripMenuItem();
			Men_Help.Text = "帮助";
			Men_Help.Width = 75;
			Men_Aboult.Text = "关于本软件";
			Men_Aboult.Click +=new EventHandler (aboutMenu_Click);
			
			Men_Help.DropDownItems.AddRange ( 
				new System.Windows.Forms.ToolStripItem[] { 
															 Men_Aboult } );
			#endregion

			// The menus are added to MyMenuStrip, which the form inherits.
			this.MyMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						 Men_File,
																						 Men_Edit ,
																						 Men_Display,
																						 Men_Window, 
																						 Men_Help});
			this.MyMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.MyMenuStrip.Name = "MyMenuStrip";
			this.MyMenuStrip.Size = new System.Drawing.Size(292,24);
			this.MyMenuStrip.TabIndex = 0;
			this.MyMenuStrip.Text = "MyMenuStrip";
		}

		#region Window事件处理
		private void aboutMenu_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Both window items call the base dock window's own refresh and save of the layout.
		/// </summary>
		private void RefurbishLayoutMenuItem_Click( object sender, System.EventArgs e )
		{
			this.RefreshDockWindow();
		}

		private void SaveLayoutMenuItem_Click( object sender, System.EventArgs e )
		{
			this.SaveDockWindow();
		}
		#endregion

		#region 显示布局处理
		private void TableMenuItem_Click(object sender, EventArgs e)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		private void GridMenuItem_Click(object sender, EventArgs e)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		private void CardMenuItem_Click(object sender, EventArgs e)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion
		#region Edit 事件处理
		/// <summary>
		/// Each menu handler forwards to its toolbar handler with the same sender and arguments.
		/// </summary>
		private void DelMenuItem_Click(object sender, EventArgs e)
		{
			this.btn_Del_Click(sender,e);
		}

		private void SaveMenuItem_Click(object sender, EventArgs e)
		{
			this.btn_Save_Click (sender , e);

		}

		private void AddMenuItem_Click(object sender, EventArgs e)
		{
			this.btn_New_Click(sender,e);
		}

		private void DelDoc_Click(object sender, EventArgs e)
		{
			this.btn_DelDoc_Click(sender,e);
		}

		private void DocNewName_Click(object sender, EventArgs e)
		{
			this.btn_NewNameDoc_Click(sender,e);
		}
		#endregion
		#region File 事件处理
		private void ExitMenuItem_Click(object sender, EventArgs e)
		{
			this.btn_Quit_Click(sender,e);
		}
		#endregion
		#endregion

		//工具栏操作
		private void LoadToolBar()
		{
			ToolStripSeparator tss = new ToolStripSeparator();
			this.btn_New.ToolTipText = ToolText.New;
			this.btn_New.Click +=new EventHandler(this.btn_New_Click);
			this.MyToolStrip.Items.Add(this.btn_New);
			// Starts disabled, like AddMenuItem, until tab 1 is selected.
			btn_New.Enabled = false;
			//保存
			ToolStripButton btn_Save = new ToolStripButton(ToolText.Save, Picture.Save);
			btn_Save.ToolTipText = ToolText.Save;
			btn_Save.Click +=new EventHandler(this.btn_Save_Click);
			this.MyToolStrip.Items.Add(btn_Save);

			//删除
			ToolStripButton btn_Del = new ToolStripButton(ToolText.Del, Picture.Del);
			btn_Del.ToolTipText = ToolText.Del;
			btn_Del.Click +=new EventHandler(this.btn_Del_Click);
			this.MyToolStrip.Items.Add(btn_Del);

			//删除文档
			ToolStripButton btn_DelDoc = new ToolStripButton(ToolText.DelDoc, Picture.DelDoc);
			btn_DelDoc.ToolTipText = ToolText.DelDoc;
			btn_DelDoc.Click +=new EventHandler(this.btn_DelDoc_Click);
			this.MyToolStrip.Items.Add(btn_DelDoc);

			//文档重命名
			ToolStripButton btn_NewNameDoc = new ToolStripButton(ToolText.NewNameDoc, Picture.NewNameDoc);
			btn_NewNameDoc.ToolTipText = ToolText.NewNameDoc;
			btn_NewNameDoc.Click +=new EventHandler(this.btn_NewNameDoc_Click);
			this.MyToolStrip.Items.Add(btn_NewNameDoc);

			//关闭
			ToolStripButton btn_Quit = new ToolStripButton(ToolText.Quit, Picture.Quit);
			btn_Quit.ToolTipText = ToolText.Quit;
			btn_Quit.Click +=new EventHandler(this.btn_Quit_Click);
			this.MyToolStrip.Items.Add(btn_Quit);
		}
		//新建节点
		private void btn_New_Click(object sender, System.EventArgs e)
		{
			New () ;
		}
		/// <summary>
		/// Resets the designer for a new list. TableColumeName is emptied and all tables are
		/// dropped.
		/// </summary>
		private void New()
		{
			TableColumeName = string.Empty;
			if ( this.ds == null )
			{
				ds = new DataSet( ) ;
			}
			ds.Tables.Clear();
			this.ds.AcceptChanges();

			// Reading dt adds a fresh empty "NameTable", which the column guard treats as open to
			// any table.
			DataTable dtro = this.dt ;
			gridControl.SetValues( null );
			// Marks the next save on the business tree tab as an insert.
			bln_New = true ;
		}
		//删除文档
		private void btn_DelDoc_Click(object sender, EventArgs e)
		{
			//当前tabcontrol=0 对应着列表树
			if ( this.tabControl.SelectedIndex == 0)
			{
				//选中当前树节点
				TreeNode tn = TreeList.SelectedNode ;
				if ( tn != null )
				{
					//取出tag值
					Selection select = tn.Tag as Selection ;
					// Acts only on the list tree tab and only on a @LIST node.
					if ( ( select != null ) && (select.TypeFlag.ToUpper() == "@LIST") )
					{
						// The form's DialogResult property holds the user's answer. Only Yes runs
						// the DELETE.
						this.DialogResult = Cyroto.Client.BizUI.FrameManager.ShowQuestion("删除", "删除后无法恢复，您确定要删除吗？", MessageBoxButtons.YesNo );
						if ( this.DialogResult == DialogResult.Yes )
						{
							string strExpress = " DELETE FROM  SYS_LISTINPUT "
								+ " WHERE ID = '" + EscapeSql(select.ID) + "'" ;

							object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll" , "ExcuteCommand" , strExpress ) ;
							if (obj.ToString() == "1")
							{
								Cyroto.Client.BizUI.FrameManager.ShowInformation ( "删除操作成功！") ;
							}
							else
							{
								Cyroto.Client.BizUI.FrameManager.ShowWarning ( "删除操作失败！") ; ;
							}
						}
					}
				}
			}
		}

		//重命名文档
		private void btn_NewNameDoc_Click(object sender, EventArgs e)
		{
			//如果选中tab分页为0（列表树分页）则处理，否则不进行处理
			if ( this.tabControl.SelectedIndex == 0)
			{
				//选中当前树节点
				TreeNode tn = TreeList.SelectedNode ;
				if ( tn != null )
				{
					//把tag值赋给select
					Selection select = tn.Tag as Selection ;
					if ( ( select != null ) && (select.TypeFlag.ToUpper() == "@LIST") )
					{
						// Reads the full stored row to prefill the dialog. The description comes
						// from the tree node rather than from the row.
						string strSql = "SELECT * FROM SYS_LISTINPUT WHERE ID = '" + EscapeSql(select.ID) +"'" ;
						DataTable dt = Cyroto.Services.Agent.CallService ("Cyroto.BO.LoginBO.dll" , "GetDataTable" , strSql) as DataTable ;
						FormListName Fm= new FormListName();
						Fm.txb_DescrIption.Text = select.Description ;
						Fm.btnEdit_TypeCode.Text = dt.Rows[0] [ "TYPECODE" ].ToString() ;
						Fm.btnEdit_Order.Text = dt.Rows[0] [ "SORDER" ].ToString() ;
						Fm.btnEdit_TreeName.Text = dt.Rows[0] [ "TREENAME" ].ToString() ;
						Fm.txb_Input.Text = dt.Rows[0] [ "INPUTTAGER" ].ToString() ;
						Fm.btnEdit_Col.Text = dt.Rows[0] [ "RELATIONCOL" ].ToString() ;
						Fm.btnEdit_CardView.Text = dt.Rows[0] [ "CARDVIEW" ].ToString() ;
						Fm.btnEdit_CellCardView.Text = dt.Rows[0] [ "CELLCARDVIEW" ].ToString() ;
						Fm.btnEdit_CellView.Text = dt.Rows[0] [ "CELLLISTVIEW" ].ToString() ;

						// The dialog opens only when the node has a non-blank description.
						if ( Fm.txb_DescrIption.Text.Trim() != "" ) //不空
						{
							if ( Fm.ShowDialog() == DialogResult.OK)
							{
								// Every field is trimmed, upper-cased and escaped, then all are
								// written in one UPDATE for the selected ID.
								string strExpress = " UPDATE  SYS_LISTINPUT "
									+ " SET DESCRIPTION = '" + EscapeSql(Fm.txb_DescrIption.Text.Trim().ToUpper()) + "',"
									+ " TYPECODE = '" + EscapeSql(Fm.btnEdit_TypeCode.Text.Trim().ToUpper()) + "' ,"
									+ " SORDER = '" + EscapeSql(Fm.btnEdit_Order.Text.Trim().ToUpper()) + "' ,"
									+ " TREENAME = '" + EscapeSql(Fm.btnEdit_TreeName.Text.Trim().ToUpper()) + "' ,"
									+ " INPUTTAGER = '" + EscapeSql(Fm.txb_Input.Text.Trim().ToUpper()) + "' ,"
									+ " RELATIONCOL = '" + EscapeSql(Fm.btnEdit_Col.Text.Trim().ToUpper()) + "' ,"
									+ " CARDVIEW = '" + EscapeSql(Fm.btnEdit_CardView.Text.Trim().ToUpper()) + "' ,"
									+ " CELLCARDVIEW = '" + EscapeSql(Fm.btnEdit_CellCardView.Text.Trim().ToUpper()) + "' ,"
									+ " CELLLISTVIEW = '" + EscapeSql(Fm.btnEdit_CellView.Text.Trim().ToUpper()) + "' "
									+ "  WHERE ID = '" + EscapeSql(select.ID) + "'" ;

								object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll" , "ExcuteCommand" , strExpress ) ;
								if (obj.ToString() == "1")
								{
									Cyroto.Client.BizUI.FrameManager.ShowInformation ( "修改操作成功！") ;
								}
								else
								{
									Cyroto.Client.BizUI.FrameManager.ShowWarning ( "修改操作失败！") ; ;
								}
							}
						}
					}
					else
					{
						return ;
					}
				}
			}
		}
		//保存节点
		private void btn_Save_Click(object sender, System.EventArgs e)
		{
			SaveGridView () ;
		}
		//删除工具按钮
		private void btn_Del_Click(object sender, System.EventArgs e)
		{
			DeleteCol ();
		}
		//退出工具按钮
		private void btn_Quit_Click(object sender, System.EventArgs e)
		{
			this.Close () ;
		}
		#endregion

		private void tabControl_SelectedIndexChanged(object sender , EventArgs e )
		{
			// Tab 1 is the business tree, where new lists are built, so New is available only
			// there.
			if ( this.tabControl.SelectedIndex == 1 )
			{
				this.btn_New.Enabled = true;
				this.AddMenuItem.Enabled = true;
			}
			else
			{
				this.btn_New.Enabled = false;
				this.AddMenuItem.Enabled = false ;
			}
		}

		#region 选项卡设计状态属性

		/// <summary>
		/// Creates ds if it is null and adds a "NameTable" if ds has no tables, then always returns
		/// the first table. The name "NameTable" marks a design table not yet tied to a real table.
		/// </summary>
		private DataTable dt
		{
			get
			{
				if ( this.ds == null )
				{
					ds = new DataSet( ) ;
				}
				if ( ds.Tables.Count == 0 )
				{
					ds.Tables.Add ( new DataTable ( "NameTable"  ) ) ;
				}
				return ds.Tables[0] ;
			}
		}
		#endregion

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// Disposes the designer container when disposing is true, then hands over to the base
		/// class.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out the left panel with the tabs, list tree at index 0 and business tree at index
		/// 1, and the middle panel that holds the grids. It also hooks the tab change and Load
		/// handlers.
		/// </summary>
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormListInputDesign));
			this.pl_Lift = new System.Windows.Forms.Panel();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.TreeList = new System.Windows.Forms.TreeView();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.TreeOperation = new System.Windows.Forms.TreeView();
			this.pl_Mid = new System.Windows.Forms.Panel();
			this.gridControl = new Cyroto.Client.BizUIS.Controls.GridControl();
			this.gridControl1 = new Cyroto.Client.BizUIS.Controls.GridControl();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.containerControl.SuspendLayout();
			this.pl_Lift.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.pl_Mid.SuspendLayout();
			this.SuspendLayout();
			// 
			// containerControl
			// 
			this.containerControl.Controls.Add(this.pl_Mid);
			this.containerControl.Controls.Add(this.pl_Lift);
			// 
			// pl_Lift
			// 
			this.pl_Lift.Controls.Add(this.tabControl);
			this.pl_Lift.Dock = System.Windows.Forms.DockStyle.Left;
			this.pl_Lift.Location = new System.Drawing.Point(0, 0);
			this.pl_Lift.Name = "pl_Lift";
			this.pl_Lift.Size = new System.Drawing.Size(200, 368);
			this.pl_Lift.TabIndex = 4;
			// 
			// tabControl
			// 
			this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tabControl.Controls.Add(this.tabPage1);
			this.tabControl.Controls.Add(this.tabPage2);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(200, 368);
			this.tabControl.TabIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.TreeList);
			this.tabPage1.Location = new System.Drawing.Point(4, 4);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(192, 343);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "列表树";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// TreeList
			// 
			this.TreeList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TreeList.Location = new System.Drawing.Point(3, 3);
			this.TreeList.Name = "TreeList";
			this.TreeList.Size = new System.Drawing.Size(186, 337);
			this.TreeList.TabIndex = 0;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.TreeOperation);
			this.tabPage2.Location = new System.Drawing.Point(4, 4);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(192, 343);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "业务树";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// TreeOperation
			// 
			this.TreeOperation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TreeOperation.Location = new System.Drawing.Point(3, 3);
			this.TreeOperation.Name = "TreeOperation";
			this.TreeOperation.Size = new System.Drawing.Size(186, 337);
			this.TreeOperation.TabIndex = 1;
			// 
			// pl_Mid
			// 
			this.pl_Mid.Controls.Add(this.gridControl);
			this.pl_Mid.Controls.Add(this.gridControl1);
			this.pl_Mid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pl_Mid.Location = new System.Drawing.Point(200, 0);
			this.pl_Mid.Name = "pl_Mid";
			this.pl_Mid.Size = new System.Drawing.Size(473, 368);
			this.pl_Mid.TabIndex = 5;
			// 
			// gridControl
			// 
			this.gridControl.BackColor = System.Drawing.Color.White;
			this.gridControl.CardID = "";
			this.gridControl.CellCardID = "";
			this.gridControl.CellListID = "";
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.GridData = null;
			this.gridControl.InputTager = "";
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.Name = "gridControl";
			this.gridControl.NowEditState = Cyroto.Client.EditState.Add;
			this.gridControl.ReadOnlyMode = false;
			this.gridControl.RelationCol = "";
			this.gridControl.SelectOrder = "";
			this.gridControl.Size = new System.Drawing.Size(473, 368);
			this.gridControl.TabIndex = 1;
			this.gridControl.TableName = "";
			this.gridControl.TreeName = "";
			this.gridControl.ViewID = "";
			// 
			// gridControl1
			// 
			this.gridControl1.CardID = "";
			this.gridControl1.CellCardID = "";
			this.gridControl1.CellListID = "";
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.GridData = null;
			this.gridControl1.InputTager = "";
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.NowEditState = Cyroto.Client.EditState.Add;
			this.gridControl1.ReadOnlyMode = false;
			this.gridControl1.RelationCol = "";
			this.gridControl1.SelectOrder = "";
			this.gridControl1.Size = new System.Drawing.Size(473, 368);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.TableName = "";
			this.gridControl1.TreeName = "";
			this.gridControl1.ViewID = "";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			this.imageList1.Images.SetKeyName(0, "工具箱16×16.bmp");
			this.imageList1.Images.SetKeyName(1, "字段列16×16.bmp");
			// 
			// FormListInputDesign
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(673, 439);
			this.GUID = "787743F8-A6A3-4f59-98C4-A8ECAB496F46";
			this.Name = "FormListInputDesign";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "列表录入设计器";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormListInputDesign_Load);
			this.containerControl.ResumeLayout(false);
			this.pl_Lift.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.pl_Mid.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion
	}
}

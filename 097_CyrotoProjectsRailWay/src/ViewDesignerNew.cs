/*
 * Builds a column designer for the test-record grid from a DataSet whose MAIN table holds mode IDs
 * and whose SUB table holds one row per column. GetGridViewSet(modeId) reads the saved GRIDVIEW
 * XML for a mode, or starts an empty layout, and then appends the fixed standard columns.
 * Assigning a set to GridViewSet turns its outer and sheet-cell rows into ViewDesignItemNew
 * controls stacked in Items. ModeID must be set before loading or adding, because every new item
 * copies it when it is created. UseViewDesignerNew only replaces the loader with
 * CellLoaderUtility.
 */
#region Including Files
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress;

using Cyroto.Client.NewBizUIS;
using Cyroto.Common.Encoder;

using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Common.BizCommon;
using Cyroto.Projects.RailwayCell;
#endregion 

namespace Cyroto.Projects.RailWay
{
	#region ViewDesigner定义
	/// <summary>
	/// ViewDesigner 应用定制设计器
	/// </summary>
    public class ViewDesignerNew : ViewDesigner
    {
        /// <summary>
        /// Creates one blank column row under the existing ones and wires it to the designer's
        /// activation handler.
        /// </summary>
        public override void Add()
        {
            ViewDesignItemNew item = new ViewDesignItemNew();
            // A GUID name keeps each control's name unique inside Items.Controls.
            item.Name = System.Guid.NewGuid().ToString();

            item.ModeID = ModeID;

            // Places the row 8 pixels below the bottom of the lowest existing item, as
            // LastItemBottom reports it.
            item.Location = new Point(8, LastItemBottom() + 8);
            Items.Controls.Add(item);

            // Without this subscription, activating the row would not reach the designer's
            // item_ItemActived.
            item.ItemActived += new Cyroto.Projects.RailWay.ViewDesignItem.ItemActivedHandler(item_ItemActived);
        }

        /// <summary>
        /// dataset 数据集，与工程有关的模板设定
        /// </summary>
        public override DataSet GridViewSet
        {
            // Only the setter is overridden; reading returns the base class's value.
            get
            {                
                return base.GridViewSet;
            }
            set
            {
                // The field is stored before the null check, so assigning null keeps null and adds
                // no items.
                _GridViewSet=value;
                if (_GridViewSet!=null)
                {					
                    int i=0;
					
                    // Each Select filters the SUB table (Tables[1]) by COLTYPE and sorts by INDEX,
                    // so items are created in INDEX order, with all @OUTERCOL rows first and then
                    // the @XYSHEET rows.
                    DataRow[] trueRows=_GridViewSet.Tables[1].Select("COLTYPE = '@TRUECOL'","INDEX");
                    DataRow[] drRows=_GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'","INDEX");
                    DataRow[] singleRows=_GridViewSet.Tables[1].Select("COLTYPE = '@XYSHEET'","INDEX");
					
                    //=================1===========================
					
                    for(i=0;i<drRows.Length;i++)
                    {
                        string COLLONGEXP=drRows[i]["COLLONGEXP"].ToString();
                        string COLSHORTEXP=drRows[i]["COLSHORTEXP"].ToString();
                        string COLDESC= drRows[i]["COLDESC"].ToString();
                        string SHEETID= drRows[i]["SHEETID"].ToString();
                        string X= drRows[i]["X"].ToString();
                        string Y= drRows[i]["Y"].ToString();
                        string LEN= drRows[i]["LEN"].ToString();
                        string dt="";
                        // Layouts stored without a DATATYPE column leave dt empty, and an empty dt
                        // maps to the string type below.
                        if (_GridViewSet.Tables[1].Columns.Contains("DATATYPE"))
                        {
                            dt = drRows[i]["DATATYPE"].ToString();							
                        }
						
                        ViewDesignItemNew item= new ViewDesignItemNew();
                        // The item is added before it is positioned, so Count already includes it.
                        // With an item Height of 30, the first item gets y = 1*30+8 = 38 and the
                        // second 68. Controls already in Items also count, so new rows land below
                        // them.
                        Items.Controls.Add(item);
                        item.Name=Guid.NewGuid().ToString();					 
                        item.ModeID = ModeID;
										
                        item.Location = new Point(8, (Items.Controls.Count)*item.Height + 8);
				
                        item.ColName.Text=COLDESC;
                        item.ColumnName=COLLONGEXP;
                        // Outer columns get ColType index 1 and no cell position or sheet.
                        item.ColType.SelectedIndex=1;
						
                        // Maps the stored type name to ColDataType: empty or System.String gives
                        // 0, System.DateTime gives 1 and System.Double gives 2. Any other name
                        // leaves the selection as it was.
                        if(dt=="" || dt==typeof(string).FullName)
                        {item.ColDataType.SelectedIndex=0;}
                        if(dt==typeof(DateTime).FullName)
                        {item.ColDataType.SelectedIndex=1;}
                        if(dt==typeof(double).FullName)
                        {item.ColDataType.SelectedIndex=2;}
						
                        item.ItemActived += new Cyroto.Projects.RailWay.ViewDesignItem.ItemActivedHandler(item_ItemActived);
                    }
                    //=================2===========================
                    for(i=0;i<singleRows.Length;i++)
                    {
                        string COLLONGEXP=singleRows[i]["COLLONGEXP"].ToString();
                        string COLSHORTEXP=singleRows[i]["COLSHORTEXP"].ToString();
                        string COLDESC= singleRows[i]["COLDESC"].ToString();
                        string SHEETID= singleRows[i]["SHEETID"].ToString();
                        string X= singleRows[i]["X"].ToString();
                        string Y= singleRows[i]["Y"].ToString();
                        string LEN= singleRows[i]["LEN"].ToString();
						
                        string dt="";
                        if (_GridViewSet.Tables[1].Columns.Contains("DATATYPE"))
                        {
                            dt = singleRows[i]["DATATYPE"].ToString();							
                        }
						
                        ViewDesignItemNew item= new ViewDesignItemNew();
                        Items.Controls.Add(item);
                        item.Name=Guid.NewGuid().ToString();					 
                        item.ModeID = ModeID;
                        // Sheet-cell columns keep their SheetID and use ColType index 0.
                        item.SheetID=SHEETID;
                        item.Location = new Point(8, (Items.Controls.Count)*item.Height + 8);
                        item.ColName.Text=COLDESC;
                        item.ColumnName=COLLONGEXP;
                        item.ColType.SelectedIndex=0;
                        // Uses the same X,Y,SHEETID text that CellXY_ButtonClick writes, so X 3
                        // and Y 5 give "3,5," followed by the sheet ID.
                        item.CellXY.Text=X+","+Y+","+SHEETID;
						
                        if(dt=="" || dt==typeof(string).FullName)
                        {item.ColDataType.SelectedIndex=0;}
                        if(dt==typeof(DateTime).FullName)
                        {item.ColDataType.SelectedIndex=1;}
                        if(dt==typeof(double).FullName)
                        {item.ColDataType.SelectedIndex=2;}
						
                        item.ItemActived += new Cyroto.Projects.RailWay.ViewDesignItem.ItemActivedHandler(item_ItemActived);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored layout for a mode, or a new one if none is stored, always with the
        /// nine fixed BIZ_CDR_PRJDATA columns appended. The result is ready to assign to
        /// GridViewSet.
        /// </summary>
        public virtual DataSet GetGridViewSet(string HereModeID)
        {
            // Starts from the empty schema. Each branch below replaces it.
            DataSet ds=GetGridViewSet();
			
            string GridViewSetXml="";
			
            // A null or empty mode ID skips the lookup and falls through to a new layout.
            if (HereModeID!=null && HereModeID.Length>0 )
            {
                // Reads the single GRIDVIEW value for the mode. Single quotes are doubled so the
                // ID stays inside the quoted SQL literal.
                object o=Services.Agent.CallService("Cyroto.BO.BOBase.dll","ExcuteScalar",new object[]{"select GRIDVIEW from BIZ_CDR_PRJMODE where ID = '"+HereModeID.Replace("'","''")+"'"});
				
                if ( o != null )
                {
                    GridViewSetXml=o.ToString();
                }
            }
            // When nothing is stored, the result is a fresh schema with one MAIN row that carries
            // the mode ID and an empty SUB table.
            if (GridViewSetXml=="")
            {
                ds=GetGridViewSet();	
				
                DataRow dr=ds.Tables[0].NewRow();
                dr["MODEID"]=HereModeID;
                ds.Tables[0].Rows.Add(dr);
            }
            else
            {
                ds=GetGridViewSet();	
                // The deserialized set replaces the fresh schema. It must still have a second
                // table with the SUB columns, because the fixed rows below are added to Tables[1]
                // by column name.
                ds=DataSetCoder.DeSerializeDataSetFromXml(GridViewSetXml);
            }

            //colName
            DataRow rowSub=ds.Tables[1].NewRow();
            // The nine fixed @TRUECOL rows are appended after every load. They have no cell
            // position (X and Y are -1, SHEETID is empty), they all have INDEX 0, and DATATYPE is
            // left unset.
            rowSub["COLTYPE"]="@TRUECOL";
            rowSub["COLLONGEXP"]="BIZ_CDR_PRJDATA.DATANAME";
            rowSub["COLSHORTEXP"]="DATANAME";
            rowSub["COLDESC"]="资料名称";
            rowSub["SHEETID"]="";
            rowSub["X"]=-1;
            rowSub["Y"]=-1;
            // DATANAME gets LEN 180 and TRYTYPE gets 100. All the other fixed rows use 120.
            rowSub["LEN"]=180;
            rowSub["INDEX"]=0;
            ds.Tables[1].Rows.Add(rowSub);

            //colName
            rowSub=ds.Tables[1].NewRow();
            rowSub["COLTYPE"]="@TRUECOL";
            rowSub["COLLONGEXP"]="BIZ_CDR_PRJDATA.TRYTYPE";
            rowSub["COLSHORTEXP"]="TRYTYPE";
            rowSub["COLDESC"]="试验类别";
            rowSub["SHEETID"]="";
            rowSub["X"]=-1;
            rowSub["Y"]=-1;
            rowSub["LEN"]=100;
            rowSub["INDEX"]=0;
            ds.Tables[1].Rows.Add(rowSub);

            //colName
            rowSub=ds.Tables[1].NewRow();
            rowSub["COLTYPE"]="@TRUECOL";
            rowSub["COLLONGEXP"]="BIZ_CDR_PRJDATA.DELEGATEDATE";
            rowSub["COLSHORTEXP"]="DELEGATEDATE";
            rowSub["COLDESC"]="委托日期";
            rowSub["SHEETID"]="";
            rowSub["X"]=-1;
            rowSub["Y"]=-1;
            rowSub["LEN"]=120;
            rowSub["INDEX"]=0;
            ds.Tables[1].Rows.Add(rowSub);

            //colName
            rowSub=ds.Tables[1].NewRow();
            rowSub["COLTYPE"]="@TRUECOL";
            rowSub["COLLONGEXP"]="BIZ_CDR_PRJDATA.NEWDATE";
            rowSub["COLSHORTEXP"]="NEWDATE";
            rowSub["COLDESC"]="创建时间";
            rowSub["SHEETID"]="";
            rowSub["X"]=-1;
            rowSub["Y"]=-1;
            rowSub["LEN"]=120;
            rowSub["INDEX"]=0;
            ds.Tables[1].Rows.Add(rowSub);

            //colName
            rowSub=ds.Tables[1].NewRow();
            rowSub["COLTYPE"]="@TRUECOL";
            rowSub["COLLONGEXP"]="BIZ_CDR_PRJDATA.REPORTDATE";
            rowSub["COLSHORTEXP"]="REPORTDATE";
            rowSub["COLDESC"]="报告日期";
            rowSub["SHEETID"]="";
            rowSub["X"]=-1;
            rowSub["Y"]=-1;
            rowSub["LEN"]=120;
            rowSub["INDEX"]=0;
            ds.Tables[1].Rows.Add(rowSub);

            //colName
            rowSub=ds.Tables[1].NewRow();
            rowSub["COLTYPE"]="@TRUECOL";
            rowSub["COLLONGEXP"]="BIZ_CDR_PRJDATA.ISCORRECT";
            rowSub["COLSHORTEXP"]="ISCORRECT";
            rowSub["COLDESC"]="是否合格";
            rowSub["SHEETID"]="";
            rowSub["X"]=-1;
            rowSub["Y"]=-1;
            rowSub["LEN"]=120;
            rowSub["INDEX"]=0;
            ds.Tables[1].Rows.Add(rowSub);

            //colName
            rowSub=ds.Tables[1].NewRow();
            rowSub["COLTYPE"]="@TRUECOL";
            rowSub["COLLONGEXP"]="BIZ_CDR_PRJDATA.PRJMODE";
            rowSub["COLSHORTEXP"]="PRJMODE";
            rowSub["COLDESC"]="所属模板";
            rowSub["SHEETID"]="";
            rowSub["X"]=-1;
            rowSub["Y"]=-1;
            rowSub["LEN"]=120;
            rowSub["INDEX"]=0;
            ds.Tables[1].Rows.Add(rowSub);

            //colName
            rowSub=ds.Tables[1].NewRow();
            rowSub["COLTYPE"]="@TRUECOL";
            rowSub["COLLONGEXP"]="BIZ_CDR_PRJDATA.PRJSORT";
            rowSub["COLSHORTEXP"]="PRJSORT";
            rowSub["COLDESC"]="工程类别";
            rowSub["SHEETID"]="";
            rowSub["X"]=-1;
            rowSub["Y"]=-1;
            rowSub["LEN"]=120;
            rowSub["INDEX"]=0;
            ds.Tables[1].Rows.Add(rowSub);

            //colName
            rowSub=ds.Tables[1].NewRow();
            rowSub["COLTYPE"]="@TRUECOL";
            rowSub["COLLONGEXP"]="BIZ_CDR_PRJDATA.ID";
            rowSub["COLSHORTEXP"]="ID";
            rowSub["COLDESC"]="ID";
            rowSub["SHEETID"]="";
            rowSub["X"]=-1;
            rowSub["Y"]=-1;
            rowSub["LEN"]=120;
            rowSub["INDEX"]=0;
            ds.Tables[1].Rows.Add(rowSub);

            return ds;
        }

        #region 接收和输出DATASET
        /// <summary>
        /// 定制器默认的返回的数据集的结构
        /// </summary>
        public virtual DataSet GetGridViewSet()
        {
            // Defines the layout schema: a set named CROSSVIEW with a MAIN table and a SUB table,
            // in that order, because callers reach SUB as Tables[1].
            DataSet ds=new DataSet("CROSSVIEW");
            //==================================MAIN=========================
            DataTable dtMain=new DataTable("MAIN");
            // MAIN holds the mode ID, and a new layout gets a single row in it.
            dtMain.Columns.Add(new DataColumn("MODEID",typeof(string)));
            dtMain.Columns.Add(new DataColumn("USEMODEID",typeof(string)));
            
            ds.Tables.Add(dtMain);
            //==================================SUB==========================
            DataTable dtSub=new DataTable("SUB");
            dtSub.Columns.Add(new DataColumn("COLTYPE",typeof(string)));
            dtSub.Columns.Add(new DataColumn("COLLONGEXP",typeof(string)));
            dtSub.Columns.Add(new DataColumn("COLSHORTEXP",typeof(string)));
            dtSub.Columns.Add(new DataColumn("COLDESC",typeof(string)));
            dtSub.Columns.Add(new DataColumn("SHEETID",typeof(string)));
            // X, Y, LEN and INDEX are typed int. The loader reads them back through ToString.
            dtSub.Columns.Add(new DataColumn("X",typeof(int)));
            dtSub.Columns.Add(new DataColumn("Y",typeof(int)));
            dtSub.Columns.Add(new DataColumn("LEN",typeof(int)));
            dtSub.Columns.Add(new DataColumn("INDEX",typeof(int)));
            // DATATYPE holds a .NET type full name, which the GridViewSet setter compares against
            // String, DateTime and Double.
            dtSub.Columns.Add(new DataColumn("DATATYPE",typeof(string)));

            ds.Tables.Add(dtSub);

            return ds;

        }
        #endregion		
    }
	#endregion
            /// <summary>
            /// Reuses the whole designer and changes only where the layout comes from.
            /// </summary>
            public class UseViewDesignerNew : ViewDesignerNew
            {
                /// <summary>
                /// Holds a stored value behind the UseModeID property, with no checks on set.
                /// </summary>
                private string _UseModeID="";
                public string UseModeID
                {
                    get
                    {
                        return _UseModeID;
                    }
                    set
                    {
                        _UseModeID=value;
                    }
                }

                /// <summary>
                /// The parameter named UseModeID hides the property of the same name, so the
                /// argument, not the property, is passed to CellLoaderUtility.
                /// </summary>
                public override DataSet GetGridViewSet(string UseModeID)
                {
                    return CellLoaderUtility.GetGridViewSet(UseModeID);
                }
            }
}

/*
 * Shows the saved history versions of one record and renders a chosen version into its spreadsheet
 * input form. When the form loads, LoadViews lists the SYS_HISTORY rows that match TableName and
 * DataID, newest first, and stores each row's ID in its list item's Tag. Clicking the view button
 * or double-clicking an item reads that ID back and passes it to LoadView(string). LoadView
 * fetches the stored XML and deserializes it into a DataSet. BindData then loads the sheet layout
 * named by SheetID and copies the first data row into the cells that the layout tags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Cyroto.Bases;
using ClassBases = Cyroto.Bases.ClassBases;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class ViewHistry : CyrotoForm
    {
        /// <summary>
        /// Gates the layout load in BindData: while it is false, every BindData call loads the
        /// SYS_NORM_INPUT layout before binding. No code here sets it to true.
        /// </summary>
        protected bool _HaveOpenedSheet;

        public ViewHistry()
        {
            this.InitializeComponent();
            _HaveOpenedSheet = false;
        }
        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs before the three
        /// keys are stored. SheetID picks the input layout, and TableName with DataID pick which
        /// history rows LoadViews lists.
        /// </summary>
        public ViewHistry(string SheetID, string TableName, string DataID)
            : this()
        {
            this.SheetID = SheetID;
            this.TableName = TableName;
            this.DataID = DataID;
        }
        #region 属性
        string _SheetID = "";
        public string SheetID
        {
            get { return _SheetID; }
            set { _SheetID = value; }
        }
        string _TableName = "";
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        string _DataID = "";
        public string DataID
        {
            get { return _DataID; }
            set { _DataID = value; }
        }
        #endregion
        #region 加载
        /// <summary>
        /// ViewID is a SYS_HISTORY ID taken from a list item's Tag. Each early exit closes the
        /// progress tip before any warning appears, so the tip never stays over the message box.
        /// Any exception is swallowed after the tip closes, and nothing is bound.
        /// </summary>
        public void LoadView(string ViewID)
        {
            try
            {
                Cyroto.Interfaces.ToolTipUtility.ShowTip("正在读取历史记录文件，请稍后");
                Boolean HaveView = Cyroto.Client.BizUIS.Classes.DataUtility.HaveTxtFile("SYS_HISTORY", "XMLCONTENT", ViewID);
                if (!HaveView)
                {
                    Cyroto.Interfaces.ToolTipUtility.CloseTip();
                    ClassBases.MessageBoxs.ShowWarningMessage("所需的内容不存在，可能已经意外删除！");
                    return;
                }
                // Reads the XMLCONTENT text stored under the row whose ID column equals ViewID.
                string XmlString = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas("SYS_HISTORY", "ID", ViewID, "XMLCONTENT", 10240);
                DataSet ds = Cyroto.Common.Encoder.DataSetCoder.DeSerializeDataSetFromXml(XmlString);
                // Only the first row of the first table is used. An empty table is reported the
                // same way as a missing file.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    Cyroto.Interfaces.ToolTipUtility.CloseTip();
                    ClassBases.MessageBoxs.ShowWarningMessage("所需的内容不存在，可能已经意外删除！");
                    return;
                }
                Cyroto.Interfaces.ToolTipUtility.ShowTip("正在绑定数据到表格，请稍后...");
                this.BindData(ds.Tables[0].Rows[0]);
                Cyroto.Interfaces.ToolTipUtility.CloseTip();
            }
            catch
            {
                Cyroto.Interfaces.ToolTipUtility.CloseTip();
            }
        }
        /// <summary>
        /// Creates a new SheetControl on every call. The layout must be loaded before BindDataRow
        /// runs, because BindDataRow reads the view type and column tags from the active sheet that
        /// the layout fills.
        /// </summary>
        public virtual void BindData(DataRow r)
        {
            Cyroto.Projects.RailWay.SheetControl sheetCtl = new Cyroto.Projects.RailWay.SheetControl();
            if (!this._HaveOpenedSheet)
            {
                Boolean LoadSheet = this.LoadInputView(sheetCtl, this.SheetID);
                if (!LoadSheet)
                {                    
                    Cyroto.Interfaces.ToolTipUtility.CloseTip();
                    ClassBases.MessageBoxs.ShowWarningMessage("表单样式不存在，无法打开数据!");            
                    return;
                }
            }
            this.BindDataRow(sheetCtl.Cell.CellActiveSheet, r);
        }
        /// <summary>
        /// 装载录入界面
        /// </summary>
        protected Boolean LoadInputView(Cyroto.Projects.RailWay.SheetControl sheetCtl, string SheetID)
        {
            // The control is shown before the existence check, so it is already visible when this
            // returns false.
            sheetCtl.Show();
            Boolean HaveSheetFile = Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile("SYS_NORM_INPUT", "FILECONTENT", SheetID);
            if (!HaveSheetFile)
            {
                return false;
            }       
            //读取报表文件布局样式
            NormUtility.GetSheets(sheetCtl.Cell, SheetID);
            NormUtility.LoadCellType(sheetCtl.Cell.CellActiveSheet);
            return true;
        }
        /// <summary>
        /// 把数据绑定到界面，子类可以改写
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="r"></param>
        protected virtual void BindDataRow(FarPoint.Win.Spread.SheetView sheet, System.Data.DataRow r)
        {
            // The view type picks the addressing. GRID writes every tagged column into row 0 at
            // the tag's Y column, and adds a row first if the sheet has none. CELL writes to the
            // tag's own X,Y cell. For example, a tag with X=3, Y=5 lands in cell [0,5] under GRID
            // and in [3,5] under CELL.
            ViewType vt = NormUtility.GetViewType(sheet);
            string TableName = NormUtility.GetTableName(sheet);
            List<INormTager> tags = NormUtility.GetNormColumns(sheet);
            if (vt == ViewType.GRID)
            {
                if (sheet.RowCount < 1)
                {
                    sheet.RowCount = 1;
                }
                for (int i = 0; i < tags.Count; i++)
                {
                    string tblName = tags[i].TABLENAME;
                    string dispType = tags[i].DISPTYPE;
                    string column = tags[i].COLNAME;
                    string ID = r["ID"].ToString();
                    int x = 0;
                    int y = tags[i].Y;
                    // Tags whose column is absent from the history row are skipped, so their cells
                    // keep whatever the layout put there.
                    if (r.Table.Columns.Contains(column))
                    {
                        sheet.Cells[x, y].Value = r[column];
                    }
                }
            }
            if (vt == ViewType.CELL)
            {
                for (int i = 0; i < tags.Count; i++)
                {
                    string tblName = tags[i].TABLENAME;
                    string dispType = tags[i].DISPTYPE;
                    string column = tags[i].COLNAME;
                    string ID = r["ID"].ToString();
                    int x = tags[i].X;
                    int y = tags[i].Y;
                    if (r.Table.Columns.Contains(column))
                    {
                        sheet.Cells[x, y].Value = r[column];
                    }
                }
            }
        }

        #endregion
        #region 事件
        /// <summary>
        /// Works on the first selected item only and does nothing when nothing is selected. The Tag
        /// it reads is the history ID that LoadViews stored.
        /// </summary>
        public void LoadView()
        {
            if (this.listView_List.SelectedItems.Count == 0)
            {
                return;
            }
            string viewid = this.listView_List.SelectedItems[0].Tag.ToString();
            this.LoadView(viewid);
        }
        /// <summary>
        /// Calls LoadView directly on the calling thread.
        /// </summary>
        private void LoadViewByThread()
        {
            this.LoadView();
        }
        #endregion

        public void LoadViews()
        {
            string SQL;
            // Doubling single quotes keeps each key inside its SQL string literal, and null keys
            // become empty strings. Rows with equal NOWTIME are ordered by SCTS, newest first.
            SQL = "select ID,NOWTIME,NOWUSER,ACTIONTYPE,TBLNAME,ROWID from SYS_HISTORY where TBLNAME = '"
                        + (this.TableName ?? "").Replace("'", "''") + "' AND ROWID = '"
                        + (this.DataID ?? "").Replace("'", "''")
                        + "' ORDER BY NOWTIME DESC,SCTS DESC";
            DataTable tb = Client.DACClient.GetDataTable(SQL);
            ImageList imageList_Main = new ImageList();
            imageList_Main.Images.Add(Cyroto.Client.Resources.IcoResource.cell);
            this.listView_List.SmallImageList = imageList_Main;
            foreach (DataRow r in tb.Rows)
            {
                string id = r["ID"].ToString();
                string TIME = r["NOWTIME"].ToString();
                string USER = r["NOWUSER"].ToString();
                // int.Parse throws when ACTIONTYPE is null or not numeric, which stops the listing
                // at that row.
                int ACTIONTYPE = int.Parse(r["ACTIONTYPE"].ToString());
                // The codes are powers of two, each with its own label. Any other value, such as
                // 3, leaves the action column blank.
                string action = "";
                if (ACTIONTYPE == 1)
                {
                    action = "手动保存历史记录";
                }
                else if (ACTIONTYPE == 2)
                {
                    action = "保存历史记录并删除当前记录";
                }
                else if (ACTIONTYPE == 4)
                {
                    action = "保存历史记录并新建记录";
                }
                else if (ACTIONTYPE == 8)
                {
                    action = "调动产生的历史记录";
                }
                else if (ACTIONTYPE == 16)
                {
                    action = "命令产生的历史记录";
                }
                string[] itms = new string[] { TIME, USER, action };
                // Image index 0 is the single icon added to imageList_Main above.
                ListViewItem item = new ListViewItem(itms, 0);
                item.Tag = id;
                this.listView_List.Items.Add(item);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            this.LoadViewByThread();
        }

        private void listView_List_DoubleClick(object sender, EventArgs e)
        {
            this.LoadViewByThread();
        }

        private void ViewHistry_Load(object sender, EventArgs e)
        {
            this.LoadViews();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

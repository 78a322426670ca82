/*
 * Shows a picker whose grid lists bill items from one of six table pairs, chosen by a tab strip,
 * and hands the chosen row back as text. On load, BindGrid runs a query for the starting table
 * through a remote service and binds the DataTable it returns; the query can be limited to
 * contracts whose number starts with a given prefix. Switching tabs rebinds to another table, and
 * typing in the search box rebinds to a join filtered by item-number prefix. A custom cell painter
 * turns stored values into display text or draws pictures, caching lookups for the life of the
 * form. Double-click, a key press in the grid or the OK button builds the result in DataRow and
 * closes the form; Escape or Cancel clears DataRow.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Client;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;

namespace CALVOZA
{
    public partial class frmMiddleListing : FormBase, IRefBrowser
    {
        /// <summary>
        /// Table name written as the first field of the result string; the tab handler keeps it in
        /// step with the selected tab.
        /// </summary>
        private string ListingType;
        /// <summary>
        /// Result read by the caller: empty after Cancel or Escape, otherwise seven comma-separated
        /// fields built by the selection handlers.
        /// </summary>
        private string _DataRow;
        private System.Windows.Forms.Button btnCanel;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tab4;
        private System.Windows.Forms.TabPage tab3;
        private System.Windows.Forms.TabPage tab1;
        private System.Windows.Forms.TabControl tabPage;
        private System.Windows.Forms.TabPage tab2;
        private System.Windows.Forms.TabPage tab6;
        private System.Windows.Forms.TabPage tab5;
        private System.Windows.Forms.Panel panel1;
        private GridControl gridControl1;
        private IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.GroupBox groupBox2;

        public string DataRow
        {
            get { return _DataRow; }
            set { _DataRow = value; }
        }
        /// <summary>
        /// Maps a field name to its BizCommon.RefType so the lookup runs once per field.
        /// </summary>
        private Hashtable refTypeTable = null;
        /// <summary>
        /// Maps a "field|value" key to display text so each distinct cell value is looked up once.
        /// </summary>
        private Hashtable textValueTable = null;
        /// <summary>
        /// Table most recently bound; the selection handlers index its rows by the data-source
        /// index of the grid's focused row and read columns 0 to 5 by position, so both must
        /// follow query order.
        /// </summary>
        private DataTable dt = null;
        /// <summary>
        /// Set by a grid click or a search edit; btnSure builds a result only when it is true.
        /// </summary>
        private bool dirty = false;
        /// <summary>
        /// Table name used for column captions, display types and value lookups; the tab handler
        /// and the table-name constructor replace it.
        /// </summary>
        string tabs = "biz_msp_listmng";
        /// <summary>
        /// Contract-number prefix added as a LIKE filter; empty means all contracts.
        /// </summary>
        string P_ctctnum = "";
        /// <summary>
        /// Table that OnLoad binds first.
        /// </summary>
        string StarListTable = "";
        private string _refCol = "";
        private string _refDisp = "";
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Default entry: opens on the first table with no contract filter and the tab strip
        /// unlocked.
        /// </summary>
        public frmMiddleListing()
        {
            InitializeComponent();
            this.GUID = "";//设置GUID已经无用
            ListingType = "BIZ_MSP_LISTMNG";
            this.Text = "选择清单";
            StarListTable = "BIZ_MSP_LISTMNG";
            CreateHashTable();
        }
        /// <summary>
        /// 根据清单判断
        /// </summary>
        /// <param name="FalgName"></param>
        private void ctctnumFlag(string FalgName)
        {
            // Tab positions 0 to 5 in the same order as the switch in
            // tabPage_SelectedIndexChanged, so a table name maps to its tab.
            Hashtable hsTable = new Hashtable();
            hsTable[0] = "BIZ_MSP_LISTMNG";
            hsTable[1] = "BIZ_MSP_DDCTLIST";
            hsTable[2] = "BIZ_MSP_DAYLIST";
            hsTable[3] = "BIZ_MSP_CHGLIST";
            hsTable[4] = "BIZ_MSP_SUPLIST";
            hsTable[5] = "BIZ_MSP_SUBLIST";
            for (int i = 0; i < hsTable.Keys.Count; i++)
            {
                // On a match the tab is selected and the whole strip disabled, so the user cannot
                // leave the requested list; a name that matches nothing leaves the strip usable.
                if (FalgName == hsTable[i].ToString())
                {
                    this.tabPage.SelectedIndex = i;
                    this.tabPage.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Prefix only: starts on the first table with a contract filter. Table name, with or
        /// without a prefix: starts on that table and locks its tab through ctctnumFlag.
        /// </summary>
        public frmMiddleListing(string ctctnum,string FalgName)
        {
            if (FalgName == "")
            {
                InitializeComponent();
                this.GUID = "";//设置GUID已经无用
                ListingType = "BIZ_MSP_LISTMNG";
                this.Text = "选择清单";
                P_ctctnum = ctctnum;
                StarListTable = "BIZ_MSP_LISTMNG";
                CreateHashTable();
            }
            else if(FalgName!="" && ctctnum=="")
            {
                InitializeComponent();
                this.GUID = "";//设置GUID已经无用
                ListingType = FalgName; 
                this.Text = "选择清单";
                CreateHashTable();
                P_ctctnum = ctctnum;
                // The requested table also becomes the one OnLoad binds and the one metadata
                // lookups use.
                StarListTable = FalgName;
                tabs = FalgName;
                ctctnumFlag(FalgName);
            }
            else if (FalgName != "" && ctctnum != "")
            {
                InitializeComponent();
                this.GUID = "";//设置GUID已经无用
                ListingType = FalgName;
                this.Text = "选择清单";
                CreateHashTable(); 
                P_ctctnum = ctctnum;
                StarListTable = FalgName;
                tabs = FalgName;
                ctctnumFlag(FalgName);
            }
        }

        /// <summary>
        /// Caches are created per form instance, so they start empty for every dialog shown.
        /// </summary>
        private void CreateHashTable()
        {
            refTypeTable = new Hashtable();
            textValueTable = new Hashtable();
        }


        public override void Start(object[] args)
        {
            // Ignores args and always passes the same fixed identifier to the base class.
            base.Start(new object[] { "fedf994d-81bc-4483-8218-9c0fd0d70cac" });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // false tells BindGrid to treat the argument as a table name, not as SQL.
            BindGrid(StarListTable,false);
        }

        private void btnCanel_Click(object sender, EventArgs e)
        {
            // Result cleared and DialogResult set before closing, so the caller sees Cancel with
            // an empty DataRow.
            this.DataRow = ""; 
            this.DialogResult = DialogResult.Cancel;
            // Form.ActiveForm is the application's focused form; while this dialog has focus, that
            // is the dialog itself.
            if (Form.ActiveForm != null)
            {
                DataRow = "";
                Form.ActiveForm.Close();
            }
            else
            {
                this.Close();
            }

        }



        private void gridView1_CustomDrawCell(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Any exception from a lookup or from drawing is swallowed, and the cell keeps
            // whatever was already set or drawn.
            try
            {
                string fieldName = e.Column.FieldName;

                // PICTURE columns are painted as images; every other column gets its text from the
                // metadata lookups.
                string colType = BizCommon.GetColDispType(tabs, fieldName);
                if (colType != "PICTURE")
                {
                    BizCommon.RefType rt;
                    if (!refTypeTable.ContainsKey(fieldName))
                    {
                        rt = BizCommon.GetRefType(tabs, fieldName);
                        refTypeTable.Add(fieldName, rt);
                    }

                    BizCommon.RefType rft = (BizCommon.RefType)refTypeTable[fieldName];
                    // REF_REF columns keep the grid's own text; every other kind is translated.
                    if (rft != BizCommon.RefType.REF_REF)
                    {
                        // For example, field UNIT with value m gives key "UNIT|m": the first such
                        // cell calls GetTextFromValue and stores the text, and later cells read
                        // the cache.
                        if (!textValueTable.ContainsKey(fieldName + "|" + e.CellValue))
                        {
                            string txt = BizCommon.GetTextFromValue(tabs, tabs + "." + fieldName, e.CellValue);
                            textValueTable.Add(fieldName + "|" + e.CellValue, txt);
                            e.DisplayText = txt;
                        }
                        else
                        {
                            e.DisplayText = textValueTable[fieldName + "|" + e.CellValue].ToString();
                        }
                    }
                }
                else
                {
                    e.DisplayText = "";
                    //先把图像画出来在判断单元格是否是DBNull，以保证单元格的底色正常
                    using (SolidBrush backBrush = new SolidBrush(e.Style.BackColor))
                    {
                        e.Graphics.FillRectangle(backBrush, e.Bounds);
                    }
                    // Only byte arrays are drawn; null, DBNull or any other type leaves just the
                    // background fill.
                    if (e.CellValue != null && e.CellValue.GetType() != typeof(DBNull) && e.CellValue.GetType() == typeof(byte[]))
                    {
                        byte[] by = (byte[])e.CellValue;
                        Image img = Images.GetImage(by);
                        float maxWith = img.Width;
                        float maxHeight = img.Height;
                        //判断图片是否最长边是按照宽还是高
                        float imgWith = e.Bounds.Width;
                        float imgHeight = e.Bounds.Height;
                        float pWith = 0;
                        float pHeight = 0;
                        float pLeft = 0;
                        float pTop = 0;
                        // The image is scaled to fit the cell at its own aspect ratio and centred
                        // on the free axis. Example: a 50x50 image in a 100x25 cell gives 2 > 0.5,
                        // so height limits: height 25, width 50*0.5 = 25, left offset (100-25)/2 =
                        // 37.5.
                        if ((imgWith / maxWith) > (imgHeight / maxHeight))
                        {
                            pHeight = imgHeight;
                            pWith = maxWith * (imgHeight / maxHeight);
                            pTop = e.Bounds.Top;
                            pLeft = e.Bounds.Left + ((imgWith - pWith) / 2);
                        }
                        else
                        {
                            // Width limits here: the image fills the cell width, and its scaled
                            // height is centred vertically.
                            pWith = imgWith;
                            pHeight = maxHeight * (imgWith / maxWith);
                            pLeft = e.Bounds.Left;
                            pTop = e.Bounds.Top + ((imgHeight - pHeight) / 2);
                        }

                        RectangleF r = new RectangleF(pLeft, pTop, pWith, pHeight);
                        e.Graphics.DrawImage(img, r);
                        img.Dispose();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// With SqlDark false the argument is a table name, and the query selects six fixed columns
        /// ordered by contract and project, plus the contract filter when one is set. With SqlDark
        /// true the argument is complete SQL and runs unchanged.
        /// </summary>
        private void BindGrid(string CommTextORTableName, bool SqlDark)
        {
            string comd = "";
            if (!SqlDark && P_ctctnum == "")
            {
                comd = "select CTCTNUM,LISTNUM,LISTPRJ,UNIT,AMOUNT,UNITPRICE from " +CommTextORTableName  + " order by ctctnum,listprj";
            }
            else if (!SqlDark && P_ctctnum != "")
            {
                // Quotes in the prefix are doubled so they stay inside the literal; the trailing %
                // makes it a starts-with match.
                comd = "select CTCTNUM,LISTNUM,LISTPRJ,UNIT,AMOUNT,UNITPRICE from " + CommTextORTableName + " where ctctnum like '" + P_ctctnum.Replace("'", "''") + "%' order by ctctnum,listprj";
            }
            else
            {
                comd = CommTextORTableName;
            }

            object o = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { comd });
            // The service result is cast directly, so anything other than a DataTable throws here.
            dt = (DataTable)o;
            this.gridControl1.DataSource = dt;
            //设置grid的文字描述和类型
            gridView1.CustomDrawCell += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            // Captions come from metadata for the current table name, and an empty name falls back
            // to the first table.
            foreach (IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn col in gridView1.Columns)
            {
                if (tabs == "")
                    tabs = "biz_msp_listmng";
                col.Caption = BizCommon.GetColDesc(tabs, col.FieldName);

                if (col.FieldName != "ID")
                {
                    // A column is shown at best-fit width only if its name occurs in the query
                    // text; other columns, and ID always, collapse to zero width. The test uses >
                    // 0 because every query begins with SELECT, so a column name never starts at
                    // position 0.
                    if (comd.IndexOf(col.FieldName) > 0)
                    { 
                        col.BestFit();
                    }
                    else
                    {
                        col.MinWidth = 0;
                        col.Width = 0;
                    }
                }
                else
                {
                    col.MinWidth = 0;
                    col.Width = 0; 
                }
            }
        }

        private void tabPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            int tabValue = tabPage.SelectedIndex;

            // If the box held text, clearing it raises txtID_TextChanged for the new tab. That
            // handler binds an unfiltered join, marks the form dirty and enables OK before the
            // plain bind below.
            txtID.Text = "";
            switch (tabValue)
            {
                case 0:
                    // tabs must change before BindGrid so the captions and cell lookups come from
                    // the new table.
                    tabs = "BIZ_MSP_LISTMNG";
                    BindGrid("BIZ_MSP_LISTMNG",false);
                    ListingType = "BIZ_MSP_LISTMNG";
                    break;
                case 1:
                    tabs = "BIZ_MSP_DDCTLIST";
                    BindGrid("BIZ_MSP_DDCTLIST",false);
                    ListingType = "BIZ_MSP_DDCTLIST";
                    break;
                case 2:
                    tabs = "BIZ_MSP_DAYLIST";
                    BindGrid("BIZ_MSP_DAYLIST",false);
                    ListingType = "BIZ_MSP_DAYLIST";
                    break;
                case 3:
                    tabs = "BIZ_MSP_CHGLIST";
                    BindGrid("BIZ_MSP_CHGLIST",false);
                    ListingType = "BIZ_MSP_CHGLIST";
                    break;
                case 4:
                    tabs = "BIZ_MSP_SUPLIST";
                    BindGrid("BIZ_MSP_SUPLIST",false);
                    ListingType = "BIZ_MSP_SUPLIST";
                    break;
                case 5:
                    tabs = "BIZ_MSP_SUBLIST";
                    BindGrid("BIZ_MSP_SUBLIST",false);
                    ListingType = "BIZ_MSP_SUBLIST";
                    break;
            }
        }

        /// <summary>
        /// Every edit requeries the server. The handler joins the tab's MSP table to its CDR table
        /// on CHAPTERNUM and code = LISTPRJ, keeps rows whose CDR LISTNUM starts with the typed
        /// text, and adds the contract filter. The columns come in the same six-place order as
        /// BindGrid's, so the selection handlers still line up.
        /// </summary>
        private void txtID_TextChanged(object sender, EventArgs e)
        {
            // An edit counts as a change, so OK later builds a result from whichever row is
            // focused.
            dirty = true;
            btnSure.Enabled = true;
            // Typing 10 gives LIKE '10%'; an empty box gives LIKE '%', which matches every joined
            // row with a non-null LISTNUM.
            string txtIDValue = txtID.Text.Trim().Replace("'", "''");
            int tabValue = tabPage.SelectedIndex;
            string sql = "";
            string ctctnum = "";
            switch (tabValue)
            {
                case 0:
                    if (P_ctctnum != "")
                    {
                        ctctnum = " and CTCTNUM like '" + P_ctctnum.Replace("'", "''") + "%' ";
                    }
                    sql = " SELECT BIZ_MSP_LISTMNG.CTCTNUM, BIZ_CDR_LISTMNG.LISTNUM, ";
                    sql += " BIZ_MSP_LISTMNG.LISTPRJ , ";
                    sql += " BIZ_MSP_LISTMNG.UNIT, ";
                    sql += " BIZ_MSP_LISTMNG.AMOUNT, BIZ_MSP_LISTMNG.UNITPRICE  ";
                    sql += "  FROM BIZ_CDR_LISTMNG inner JOIN ";
                    sql += " BIZ_MSP_LISTMNG ON ";
                    sql += " BIZ_CDR_LISTMNG.CHAPTERNUM = BIZ_MSP_LISTMNG.CHAPTERNUM and BIZ_CDR_LISTMNG.code = BIZ_MSP_LISTMNG.listprj";
                    sql += " WHERE (BIZ_CDR_LISTMNG.LISTNUM LIKE '" + txtIDValue + "%')" + ctctnum + "order by BIZ_MSP_LISTMNG.ctctnum,BIZ_MSP_LISTMNG.listprj";
                    BindGrid(sql,true);
                    break;
                case 1:
                    if (P_ctctnum != "")
                    {
                        ctctnum = " and CTCTNUM like '" + P_ctctnum.Replace("'", "''") + "%' ";
                    }
                     
                    sql = " SELECT BIZ_MSP_DDCTLIST.CTCTNUM, BIZ_CDR_DDCTLIST.LISTNUM, ";
                    sql += " BIZ_MSP_DDCTLIST.LISTPRJ , ";
                    sql += " BIZ_MSP_DDCTLIST.UNIT, ";
                    sql += " BIZ_MSP_DDCTLIST.AMOUNT, BIZ_MSP_DDCTLIST.UNITPRICE  ";
                    sql += "  FROM BIZ_CDR_DDCTLIST inner JOIN ";
                    sql += " BIZ_MSP_DDCTLIST ON ";
                    sql += " BIZ_CDR_DDCTLIST.CHAPTERNUM = BIZ_MSP_DDCTLIST.CHAPTERNUM and BIZ_CDR_DDCTLIST.code = BIZ_MSP_DDCTLIST.listprj";
                    sql += " WHERE (BIZ_CDR_DDCTLIST.LISTNUM LIKE '" + txtIDValue + "%')" + ctctnum + " order by BIZ_MSP_DDCTLIST.ctctnum,BIZ_MSP_DDCTLIST.listprj";
                    BindGrid(sql,true);
                    break;
                case 2:
                    if (P_ctctnum != "")
                    {
                        ctctnum = " and CTCTNUM like '" + P_ctctnum.Replace("'", "''") + "%' ";
                    }
                    // The day-work tab joins BIZ_CDR_DAYLISTMS, which is the only CDR table whose
                    // name differs from the pattern of its MSP table.
                    sql = " SELECT BIZ_MSP_DAYLIST.CTCTNUM, BIZ_CDR_DAYLISTMS.LISTNUM, ";
                    sql += " BIZ_MSP_DAYLIST.LISTPRJ , ";
                    sql += " BIZ_MSP_DAYLIST.UNIT, ";
                    sql += " BIZ_MSP_DAYLIST.AMOUNT, BIZ_MSP_DAYLIST.UNITPRICE  ";
                    sql += "  FROM BIZ_CDR_DAYLISTMS inner JOIN ";
                    sql += " BIZ_MSP_DAYLIST ON ";
                    sql += " BIZ_CDR_DAYLISTMS.CHAPTERNUM = BIZ_MSP_DAYLIST.CHAPTERNUM and BIZ_CDR_DAYLISTMS.code = BIZ_MSP_DAYLIST.listprj";
                    sql += " WHERE (BIZ_CDR_DAYLISTMS.LISTNUM LIKE '" + txtIDValue + "%') " + ctctnum + " order by BIZ_MSP_DAYLIST.ctctnum,BIZ_MSP_DAYLIST.listprj";
                    BindGrid(sql,true);
                    break;
                case 3:
                    if (P_ctctnum != "")
                    {
                        ctctnum = " and CTCTNUM like '" + P_ctctnum.Replace("'", "''") + "%' ";
                    }
                    sql = " SELECT BIZ_MSP_CHGLIST.CTCTNUM, BIZ_CDR_CHGLIST.LISTNUM, ";
                    sql += " BIZ_MSP_CHGLIST.LISTPRJ , ";
                    sql += " BIZ_MSP_CHGLIST.UNIT, ";
                    sql += " BIZ_MSP_CHGLIST.AMOUNT, BIZ_MSP_CHGLIST.UNITPRICE  ";
                    sql += "  FROM BIZ_CDR_CHGLIST inner JOIN ";
                    sql += " BIZ_MSP_CHGLIST ON ";
                    sql += " BIZ_CDR_CHGLIST.CHAPTERNUM = BIZ_MSP_CHGLIST.CHAPTERNUM and BIZ_CDR_CHGLIST.code = BIZ_MSP_CHGLIST.listprj";
                    sql += " WHERE (BIZ_CDR_CHGLIST.LISTNUM LIKE '" + txtIDValue + "%') " + ctctnum + " order by BIZ_MSP_CHGLIST.ctctnum,BIZ_MSP_CHGLIST.listprj";
                    BindGrid(sql,true);
                    break;
                case 4:
                    if (P_ctctnum != "")
                    {
                        ctctnum = " and CTCTNUM like '" + P_ctctnum.Replace("'", "''") + "%' ";
                    }
                    sql = " SELECT BIZ_MSP_SUPLIST.CTCTNUM, BIZ_CDR_SUPLIST.LISTNUM, ";
                    sql += " BIZ_MSP_SUPLIST.LISTPRJ , ";
                    sql += " BIZ_MSP_SUPLIST.UNIT, ";
                    sql += " BIZ_MSP_SUPLIST.AMOUNT, BIZ_MSP_SUPLIST.UNITPRICE  ";
                    sql += "  FROM BIZ_CDR_SUPLIST inner JOIN ";
                    sql += " BIZ_MSP_SUPLIST ON ";
                    sql += " BIZ_CDR_SUPLIST.CHAPTERNUM = BIZ_MSP_SUPLIST.CHAPTERNUM and BIZ_CDR_SUPLIST.code = BIZ_MSP_SUPLIST.listprj";
                    sql += " WHERE (BIZ_CDR_SUPLIST.LISTNUM LIKE '" + txtIDValue + "%') " + ctctnum + " order by BIZ_MSP_SUPLIST.ctctnum,BIZ_MSP_SUPLIST.listprj";
                    BindGrid(sql,true);
                    break; 
                case 5:
                    if (P_ctctnum != "")
                    {
                        ctctnum = " and CTCTNUM like '" + P_ctctnum.Replace("'", "''") + "%' ";
                    }
                    sql = " SELECT BIZ_MSP_SUBLIST.CTCTNUM, BIZ_CDR_SUBLIST.LISTNUM, ";
                    sql += " BIZ_MSP_SUBLIST.LISTPRJ , ";
                    sql += " BIZ_MSP_SUBLIST.UNIT, ";
                    sql += " BIZ_MSP_SUBLIST.AMOUNT, BIZ_MSP_SUBLIST.UNITPRICE  ";
                    sql += "  FROM BIZ_CDR_SUBLIST inner JOIN ";
                    sql += " BIZ_MSP_SUBLIST ON ";
                    sql += " BIZ_CDR_SUBLIST.CHAPTERNUM = BIZ_MSP_SUBLIST.CHAPTERNUM and BIZ_CDR_SUBLIST.code = BIZ_MSP_SUBLIST.listprj";
                    sql += " WHERE (BIZ_CDR_SUBLIST.LISTNUM LIKE '" + txtIDValue + "%') " + ctctnum + " order by BIZ_MSP_SUBLIST.ctctnum,BIZ_MSP_SUBLIST.listprj";
                    BindGrid(sql,true);
                    break;
                 
            }
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            int row =  gridView1.GetDataSourceRowIndex(gridView1.FocusedRowHandle);
            if (row < 0)
                return;
            // Rows whose LISTNUM (column 1) has four characters or fewer are rejected: 101 is
            // refused, while 101-1 passes.
            if (dt.Rows[row][1].ToString().Length <= 4)
            {
                MessageBox.Show("请选择正确清单！");
            }
            else
            {
                // Gives ListingType followed by CTCTNUM, LISTNUM, LISTPRJ, UNIT, AMOUNT and
                // UNITPRICE, for example "BIZ_MSP_LISTMNG,C01,101-1,P1,m,20,5.5".
                string message = ListingType + "," + dt.Rows[row][0].ToString() + "," + dt.Rows[row][1].ToString() + "," + dt.Rows[row][2].ToString() + "," + dt.Rows[row][3].ToString() + "," + dt.Rows[row][4].ToString() + "," + dt.Rows[row][5].ToString();
                this.DataRow = message;
                // refCol carries the chosen LISTNUM to IRefBrowser callers.
                refCol = dt.Rows[row][1].ToString();
                this.DialogResult = DialogResult.OK;
                //传值给查询条件
                if (Form.ActiveForm != null)
                {
                    Form.ActiveForm.Close();
                }
                else
                {
                    this.Close();
                }
            }
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            // Errors here, such as an out-of-range row index, are shown as the full exception
            // text, and the form stays open.
            try
            {
                // Without an earlier click or edit, OK only closes, and DataRow and DialogResult
                // keep their previous values.
                if (dirty)
                {
                    int row =  gridView1.GetDataSourceRowIndex(gridView1.FocusedRowHandle);
                    if (dt.Rows[row][1].ToString().Length <= 4)
                    {
                        MessageBox.Show("选择正确的清单！");
                        return;
                    }
                    // Disabled so a repeated press cannot rebuild the result before the form
                    // closes.
                    btnSure.Enabled = false;
                    DataRow = ListingType + "," + dt.Rows[row][0].ToString() + "," + dt.Rows[row][1].ToString() + "," + dt.Rows[row][2].ToString() + "," + dt.Rows[row][3].ToString() + "," + dt.Rows[row][4].ToString() + "," + dt.Rows[row][5].ToString();
                    refCol = dt.Rows[row][1].ToString();
                    this.DialogResult = DialogResult.OK;
                }
                if (Form.ActiveForm != null)
                {
                    Form.ActiveForm.Close();
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void gridView1_Click(object sender, EventArgs e)
        {
            dirty = true;
            btnSure.Enabled = true;
        }


        private void gridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any character key in the grid accepts the focused row with the same check and format
            // as a double-click, but refCol is not updated.
            int row = gridView1.GetDataSourceRowIndex(gridView1.FocusedRowHandle);
            if (row < 0)
                return;
            if (dt.Rows[row][1].ToString().Length <= 4)
            {
                MessageBox.Show("请选择正确清单！");
            }
            else
            {
                string message = ListingType + "," + dt.Rows[row][0].ToString() + "," + dt.Rows[row][1].ToString() + "," + dt.Rows[row][2].ToString() + "," + dt.Rows[row][3].ToString() + "," + dt.Rows[row][4].ToString() + "," + dt.Rows[row][5].ToString();
                this.DataRow = message;
                this.DialogResult = DialogResult.OK;
                //传值给查询条件
                if (Form.ActiveForm != null)
                {
                    Form.ActiveForm.Close();
                }
                else
                {
                    this.Close();
                }
            }
        }


        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // 256 and 260 are the Win32 values of WM_KEYDOWN and WM_SYSKEYDOWN.
            int WM_KEYDOWN = 256;
            int WM_SYSKEYDOWN = 260;
            if (msg.Msg == WM_KEYDOWN | msg.Msg == WM_SYSKEYDOWN)
            {
                switch (keyData)
                {
                    // Escape clears the result and closes without setting DialogResult.
                    case Keys.Escape:
                        DataRow = string.Empty;
                        this.Close();
                        break;
                }
            }
            // Always returns false, so every key, Escape included, still goes through normal
            // processing after this check.
            return false;
        }


        #region IRefBrowser 成员

        /// <summary>
        /// IRefBrowser member; holds the LISTNUM of the last row accepted by double-click or OK.
        /// </summary>
        public virtual string refCol
        {
            get { return _refCol; }
            set { _refCol = value; }
        }

        /// <summary>
        /// IRefBrowser member stored as given.
        /// </summary>
        public virtual string refDisp
        {
            get { return _refDisp; }
            set { _refDisp = value; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases designer-held components only on an explicit dispose, then lets the base
            // form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Page positions follow the Controls.Add order, not each page's
        /// TabIndex, so position 5 is tab6, which the tab handler maps to BIZ_MSP_SUBLIST. The
        /// strip is 20 pixels high with zero-height pages and serves only as a selector. btnSure
        /// starts disabled until a click or edit enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCanel = new System.Windows.Forms.Button();
            this.btnSure = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tab4 = new System.Windows.Forms.TabPage();
            this.tab3 = new System.Windows.Forms.TabPage();
            this.tab1 = new System.Windows.Forms.TabPage();
            this.tabPage = new System.Windows.Forms.TabControl();
            this.tab2 = new System.Windows.Forms.TabPage();
            this.tab5 = new System.Windows.Forms.TabPage();
            this.tab6 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridControl1 = new IS.VELVETO.WinUI.DataExpress.Grid.GridControl();
            this.gridView1 = new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtID = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabPage.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCanel
            // 
            this.btnCanel.Location = new System.Drawing.Point(461, 19);
            this.btnCanel.Name = "btnCanel";
            this.btnCanel.Size = new System.Drawing.Size(75, 23);
            this.btnCanel.TabIndex = 8;
            this.btnCanel.Text = "(&X)关闭";
            this.btnCanel.UseVisualStyleBackColor = true;
            this.btnCanel.Click += new System.EventHandler(this.btnCanel_Click);
            // 
            // btnSure
            // 
            this.btnSure.Enabled = false;
            this.btnSure.Location = new System.Drawing.Point(356, 19);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 23);
            this.btnSure.TabIndex = 0;
            this.btnSure.Text = "(&E)确定";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "输入查询编号";
            // 
            // tab4
            // 
            this.tab4.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.tab4.Location = new System.Drawing.Point(4, 21);
            this.tab4.Name = "tab4";
            this.tab4.Size = new System.Drawing.Size(557, 0);
            this.tab4.TabIndex = 4;
            this.tab4.Text = "变更清单";
            this.tab4.UseVisualStyleBackColor = true;
            // 
            // tab3
            // 
            this.tab3.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.tab3.Location = new System.Drawing.Point(4, 21);
            this.tab3.Name = "tab3";
            this.tab3.Size = new System.Drawing.Size(557, 0);
            this.tab3.TabIndex = 3;
            this.tab3.Text = "计日工清单";
            this.tab3.UseVisualStyleBackColor = true;
            // 
            // tab1
            // 
            this.tab1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.tab1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tab1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tab1.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.tab1.Location = new System.Drawing.Point(4, 21);
            this.tab1.Name = "tab1";
            this.tab1.Size = new System.Drawing.Size(557, 0);
            this.tab1.TabIndex = 0;
            this.tab1.Text = "原始清单";
            this.tab1.UseVisualStyleBackColor = true;
            // 
            // tabPage
            // 
            this.tabPage.Controls.Add(this.tab1);
            this.tabPage.Controls.Add(this.tab2);
            this.tabPage.Controls.Add(this.tab3);
            this.tabPage.Controls.Add(this.tab4);
            this.tabPage.Controls.Add(this.tab5);
            this.tabPage.Controls.Add(this.tab6);
            this.tabPage.Location = new System.Drawing.Point(-1, 320);
            this.tabPage.Name = "tabPage";
            this.tabPage.SelectedIndex = 0;
            this.tabPage.Size = new System.Drawing.Size(565, 20);
            this.tabPage.TabIndex = 12;
            this.tabPage.SelectedIndexChanged += new System.EventHandler(this.tabPage_SelectedIndexChanged);
            // 
            // tab2
            // 
            this.tab2.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.tab2.Location = new System.Drawing.Point(4, 21);
            this.tab2.Name = "tab2";
            this.tab2.Size = new System.Drawing.Size(557, 0);
            this.tab2.TabIndex = 2;
            this.tab2.Text = "扣缓支清单";
            this.tab2.UseVisualStyleBackColor = true;
            // 
            // tab5
            // 
            this.tab5.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.tab5.Location = new System.Drawing.Point(4, 21);
            this.tab5.Name = "tab5";
            this.tab5.Size = new System.Drawing.Size(557, 0);
            this.tab5.TabIndex = 5;
            this.tab5.Text = "额外清单";
            this.tab5.UseVisualStyleBackColor = true;
            // 
            // tab6
            // 
            this.tab6.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.tab6.Location = new System.Drawing.Point(4, 21);
            this.tab6.Name = "tab6";
            this.tab6.Size = new System.Drawing.Size(557, 0);
            this.tab6.TabIndex = 1;
            this.tab6.Text = "增补清单";
            this.tab6.UseVisualStyleBackColor = true;
            // 
            // panel1
            this.panel1.Controls.Add(this.gridControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(556, 294);
            this.panel1.TabIndex = 7;
            //             
            // gridControl1
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(556, 294);
            this.gridControl1.TabIndex = 1;
            this.gridControl1.Text = "gridControl1";
            this.gridView1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
            this.gridView1.FocusRectStyle = IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.GroupPanelText = "清单数据显示";
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowRowSizing = true;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowFooter = true;
            this.gridView1.OptionsView.ShowGroupedColumns = true;
            this.gridView1.PaintStyleName = "(Default)";
            this.gridView1.RowHeight = 25;
            this.gridView1.UserColumnFilter = null;
            this.gridView1.ViewCaption = "详细列表";
            this.gridView1.Click += new System.EventHandler(this.gridView1_Click);
            this.gridView1.KeyPress += new KeyPressEventHandler(gridView1_KeyPress);
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(562, 314);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(120, 19);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(137, 21);
            this.txtID.TabIndex = 5;
            this.txtID.TextChanged += new System.EventHandler(this.txtID_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.groupBox2.Controls.Add(this.btnCanel);
            this.groupBox2.Controls.Add(this.btnSure);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txtID);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(0, 338);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(562, 63);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            // 
            // frmMiddleListing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 401);
            this.Controls.Add(this.tabPage); 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMiddleListing";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "清单";
            this.tabPage.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }



    }

}

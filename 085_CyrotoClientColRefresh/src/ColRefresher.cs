/*
 * Lets an administrator bring a column dictionary table into line with the database's actual
 * column schema, in three toolbar steps that must run in order. Load fetches schema rows through
 * the remote service into the upper grid. Refresh needs that table: it fetches the whole
 * dictionary, adds entries for unmatched columns, rewrites nullability and lengths for matched
 * ones, fills blank descriptions, warns on duplicate keys, marks entries with no schema column as
 * deleted, and shows the result in the lower grid. Save sends only the pending changes of the
 * lower grid's table. The two grids' DataSource properties are the only state passed between
 * steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Services;


namespace Cyroto.Client.ColRefresh
{
    /// <summary>
    /// 手动刷新列字典的窗体
    /// </summary>
    public class ColRefresher : FormBase
    {
        private GroupBox groupBox1;
        private Splitter splitter1;
        private GroupBox groupBox2;
        private ToolStrip toolStrip1;
        /// <summary>
        /// Holds the schema table from LoadData; RefreshData reads it back through DataSource, so
        /// this binding is the hand-off between the two steps.
        /// </summary>
        private System.Windows.Forms.DataGrid BaseGrid;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        /// <summary>
        /// This label and the two below stay empty until RefreshData writes the totals, the added
        /// count and the deleted count.
        /// </summary>
        private ToolStripLabel ToolLabel;
        private ToolStripLabel ToolLabelAdd;
        private ToolStripLabel ToolLabelDel;
        /// <summary>
        /// Holds the refreshed dictionary table; SaveData takes its pending changes from this
        /// binding.
        /// </summary>
        private System.Windows.Forms.DataGrid DicGrid;

        public ColRefresher(): base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the arguments on unchanged and loads nothing, so both grids stay empty until Load
        /// is clicked.
        /// </summary>
        public override void Start(object[] args)
        {
            base.Start(args);

        }
        /// <summary>
        /// The Tag strings set on the three buttons here are the keys that toolStrip1_ItemClicked
        /// dispatches on, so renaming a Tag silently disconnects its button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColRefresher));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.ToolLabel = new System.Windows.Forms.ToolStripLabel();
            this.ToolLabelAdd = new System.Windows.Forms.ToolStripLabel();
            this.ToolLabelDel = new System.Windows.Forms.ToolStripLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BaseGrid = new System.Windows.Forms.DataGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.DicGrid = new System.Windows.Forms.DataGrid();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BaseGrid)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DicGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.ToolLabel,
            this.ToolLabelAdd,
            this.ToolLabelDel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(761, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Tag = "Load";
            this.toolStripButton1.Text = "加载基表信息";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Tag = "Refresh";
            this.toolStripButton2.Text = "刷新字典";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Tag = "Save";
            this.toolStripButton3.Text = "保存字典";
            // 
            // ToolLabel
            // 
            this.ToolLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.ToolLabel.Name = "ToolLabel";
            this.ToolLabel.Size = new System.Drawing.Size(0, 22);
            // 
            // ToolLabelAdd
            // 
            this.ToolLabelAdd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.ToolLabelAdd.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.ToolLabelAdd.Name = "ToolLabelAdd";
            this.ToolLabelAdd.Size = new System.Drawing.Size(0, 22);
            // 
            // ToolLabelDel
            // 
            this.ToolLabelDel.ForeColor = System.Drawing.Color.Red;
            this.ToolLabelDel.LinkColor = System.Drawing.Color.Red;
            this.ToolLabelDel.Name = "ToolLabelDel";
            this.ToolLabelDel.Size = new System.Drawing.Size(0, 22);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.BaseGrid);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(761, 199);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "基表信息";
            // 
            // BaseGrid
            // 
            this.BaseGrid.DataMember = "";
            this.BaseGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.BaseGrid.Location = new System.Drawing.Point(3, 17);
            this.BaseGrid.Name = "BaseGrid";
            this.BaseGrid.Size = new System.Drawing.Size(755, 179);
            this.BaseGrid.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 224);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(761, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.DicGrid);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 227);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(761, 268);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "字典信息";
            // 
            // DicGrid
            // 
            this.DicGrid.DataMember = "";
            this.DicGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DicGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.DicGrid.Location = new System.Drawing.Point(3, 17);
            this.DicGrid.Name = "DicGrid";
            this.DicGrid.Size = new System.Drawing.Size(755, 248);
            this.DicGrid.TabIndex = 0;
            // 
            // ColRefresher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(761, 495);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.GUID = "534096dc-c600-43d7-ba4c-52cdb607421a";
            this.Name = "TblRefresher";
            this.Text = "手动刷新列字典";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BaseGrid)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DicGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Routes toolbar clicks by the clicked item's Tag; the labels have no Tag, and any unknown
        /// Tag falls through the switch without action.
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            object tag = e.ClickedItem.Tag; 
            if(tag == null)
                return;

            string tag1 = tag.ToString();
            switch (tag1)
            {
                case "Load":
                    LoadData();
                    break;
                case "Refresh":
                    RefreshData();
                    break;
                case "Save":
                    SaveData();
                    break;
            }
        }
        private void LoadData()
        {
            // If the service returns null, the cast yields null and the grid is cleared, which
            // later makes RefreshData return early.
            object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetBaseColInfo");
            System.Data.DataTable dt = (System.Data.DataTable)obj;
            BaseGrid.DataSource = dt;
        }
        private void RefreshData()
        {
            // Returns with no effect unless Load has run, because the schema table comes only from
            // BaseGrid.
            System.Data.DataTable dt = (System.Data.DataTable)BaseGrid.DataSource;
            if (dt == null)
                return;

            // The dictionary is fetched again on every Refresh, so edits from an earlier unsaved
            // Refresh are replaced.
            object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select * from Sys_columns");
            System.Data.DataTable dt1 = (System.Data.DataTable)obj;
           
            int len = 0;
            for (int i = dt.Rows.Count - 1; i >= 0;i--)
            {
                string tablename = dt.Rows[i]["TABLE_NAME"].ToString();
                string colname = dt.Rows[i]["COLUMN_NAME"].ToString();

                // An entry matches on both table name and column name; zero matches means a new
                // dictionary row, otherwise the first match is updated.
                System.Data.DataRow[] rows = dt1.Select("TABLENAME = '" + tablename + "' AND COLNAME  = '" + colname + "'");
                if (rows.Length == 0)
                {
                    string DATA_TYPE = dt.Rows[i]["data_type"].ToString().ToUpper();
                    // An empty length (DBNull gives "") becomes "0", and decimals take their
                    // precision instead; for example decimal(18,2) yields MaxLen "18" and
                    // DecimalLen "2", while nvarchar(50) yields "50" and "0".
                    string MaxLen = dt.Rows[i]["character_maximum_length"].ToString();
                    if (MaxLen == "")
                    {
                        MaxLen = "0";
                    }
                    if (DATA_TYPE.ToLower() == "decimal")
                    {
                        MaxLen = dt.Rows[i]["numeric_precision"].ToString();
                    }
                    string DecimalLen = dt.Rows[i]["numeric_scale"].ToString();
                    if (DecimalLen == "")
                    {
                        DecimalLen = "0";
                    }
                    string Nullable = dt.Rows[i]["IS_NULLABLE"].ToString();
                    // Any value other than "YES" is stored as "NOT NULL".
                    if (Nullable == "YES")
                    {
                        Nullable = "NULL";
                    }
                    else
                    {
                        Nullable = "NOT NULL";
                    }
                    // Types not listed below keep an empty DispType. A length of -1 is treated as
                    // MAX: the stored length becomes "0" and "(MAX)" is appended to the type,
                    // which also keeps the later checks from matching that type again.
                    string DispType = "";
                    if (DATA_TYPE == "BIGINT")
                    {
                        DispType = "LONG";
                    }
                    if (DATA_TYPE == "DATETIME")
                    {
                        DispType = "DATETIME";
                    }
                    if (DATA_TYPE == "DECIMAL")
                    {
                        DispType = "DECIMAL";
                    }
                    if (DATA_TYPE == "INT")
                    {
                        DispType = "INT";
                    }
                    if (DATA_TYPE == "NVARCHAR" && MaxLen != "-1")
                    {
                        DispType = "STRING";
                    }
                    if (DATA_TYPE == "NVARCHAR" && MaxLen == "-1")
                    {
                        MaxLen = "0";
                        DATA_TYPE = "NVARCHAR(MAX)";
                        DispType = "BIGTEXT";
                    }
                    if (DATA_TYPE == "SMALLINT")
                    {
                        DispType = "BOOL";
                    }
                    if (DATA_TYPE == "VARBINARY" && MaxLen == "-1")
                    {
                        MaxLen = "0";
                        DATA_TYPE = "VARBINARY(MAX)";
                        DispType = "PICTURE";
                    }
                    // Checked in order: length 36 gives GUID, -1 gives VARCHAR(MAX) with CODE (for
                    // example varchar(max) gives COLLENGHT "0"), and any other varchar length also
                    // gives GUID.
                    if (DATA_TYPE == "VARCHAR" && MaxLen == "36")
                    {
                        DATA_TYPE = "VARCHAR";
                        DispType = "GUID";
                    }
                    else if (DATA_TYPE == "VARCHAR" && MaxLen == "-1")
                    {
                        MaxLen = "0";
                        DATA_TYPE = "VARCHAR(MAX)";
                        DispType = "CODE";
                    }
                    else if (DATA_TYPE == "VARCHAR")
                    {
                        DATA_TYPE = "VARCHAR";
                        DispType = "GUID";
                    }

                    // New entries get a fresh Guid id and an empty description; the second pass
                    // below replaces that empty description with the column name.
                    DataRow dr = dt1.NewRow();
                    dr["id"] = System.Guid.NewGuid().ToString();
                    dr["TABLENAME"] = tablename;
                    dr["COLNAME"] = colname;
                    dr["DESCRIPTION"] = "";
                    dr["COLTYPE"] = DATA_TYPE;
                    dr["DISPTYPE"] = DispType;
                    dr["NULLABLE"] = Nullable;
                    dr["COLLENGHT"] = MaxLen;
                    dr["DECIMALLEN"] = DecimalLen;
                    dr["OPENTYPE"] = "";

                    dt1.Rows.Add(dr);
                    len = len + 1;
                }
                else
                {
                    // Repeats the mapping above, but only nullability and the two lengths are
                    // written back. Stored COLTYPE, DISPTYPE and DESCRIPTION keep their values.
                    string DATA_TYPE = dt.Rows[i]["data_type"].ToString().ToUpper();
                    string MaxLen = dt.Rows[i]["character_maximum_length"].ToString();
                    if (MaxLen == "")
                    {
                        MaxLen = "0";
                    }
                    if (DATA_TYPE.ToLower() == "decimal")
                    {
                        MaxLen = dt.Rows[i]["numeric_precision"].ToString();
                    }
                    string DecimalLen = dt.Rows[i]["numeric_scale"].ToString();
                    if (DecimalLen == "")
                    {
                        DecimalLen = "0";
                    }
                    string Nullable = dt.Rows[i]["IS_NULLABLE"].ToString();
                    if (Nullable == "YES")
                    {
                        Nullable = "NULL";
                    }
                    else
                    {
                        Nullable = "NOT NULL";
                    }
                    string DispType = "";
                    if (DATA_TYPE == "BIGINT")
                    {
                        DispType = "LONG";
                    }
                    if (DATA_TYPE == "DATETIME")
                    {
                        DispType = "DATETIME";
                    }
                    if (DATA_TYPE == "DECIMAL")
                    {
                        DispType = "DECIMAL";
                    }
                    if (DATA_TYPE == "INT")
                    {
                        DispType = "INT";
                    }
                    if (DATA_TYPE == "NVARCHAR" && MaxLen != "-1")
                    {
                        DispType = "STRING";
                    }
                    if (DATA_TYPE == "NVARCHAR" && MaxLen == "-1")
                    {
                        MaxLen = "0";
                        DATA_TYPE = "NVARCHAR(MAX)";
                        DispType = "BIGTEXT";
                    }
                    if (DATA_TYPE == "SMALLINT")
                    {
                        DispType = "BOOL";
                    }
                    if (DATA_TYPE == "VARBINARY" && MaxLen == "-1")
                    {
                        MaxLen = "0";
                        DATA_TYPE = "VARBINARY(MAX)";
                        DispType = "PICTURE";
                    }
                    if (DATA_TYPE == "VARCHAR" && MaxLen == "36")
                    {
                        DATA_TYPE = "VARCHAR";
                        DispType = "GUID";
                    }
                    else if (DATA_TYPE == "VARCHAR" && MaxLen == "-1")
                    {
                        MaxLen = "0";
                        DATA_TYPE = "VARCHAR(MAX)";
                        DispType = "CODE";
                    }
                    else if (DATA_TYPE == "VARCHAR")
                    {
                        DATA_TYPE = "VARCHAR";
                        DispType = "GUID";
                    }
                    // Only the first matching entry is updated; further duplicates keep their old
                    // values and are reported by the next loop.
                    rows[0]["NULLABLE"] = Nullable;
                    rows[0]["COLLENGHT"] = MaxLen;
                    rows[0]["DECIMALLEN"] = DecimalLen;
               }
            }
            // Runs over every dictionary row, new ones included. A duplicated pair warns once per
            // row, so two Orders.Id entries give two warnings.
            for (int i = dt1.Rows.Count-1; i >=0; i--)
            {
                string tablename = dt1.Rows[i]["TABLENAME"].ToString();
                string colname = dt1.Rows[i]["COLNAME"].ToString();
                string description =  dt1.Rows[i]["DESCRIPTION"].ToString();
                if (description == "")
                {
                    dt1.Rows[i]["DESCRIPTION"] = colname;
                }

                DataRow[] rows = dt1.Select("TABLENAME = '" + tablename + "' AND COLNAME  = '" + colname + "'");
                if (rows.Length > 1)
                {
                    FrameManager.ShowWarning(tablename + "." + colname + "有重复");
                }
            }
                // Drops entries whose table and column no longer appear in the schema. Added rows
                // always match, so they are never deleted here. Walking backwards keeps the
                // remaining indices valid, because Delete keeps existing rows in the collection
                // but removes an added row outright.
                int len1 = 0;
            for (int i = dt1.Rows.Count - 1; i >= 0; i--)
            {
                string tablename = dt1.Rows[i]["TABLENAME"].ToString();
                string colname = dt1.Rows[i]["COLNAME"].ToString();

                DataRow[] rows = dt.Select("TABLE_NAME = '" + tablename + "' AND COLUMN_NAME = '" + colname + "'");
                if (rows.Length == 0)
                {
                    dt1.Rows[i].Delete();
                    len1 = len1 + 1;
                }
            }
            DicGrid.DataSource = dt1;
            // The dictionary count includes rows marked Deleted, because they stay in Rows until
            // AcceptChanges.
            ToolLabel.Text = "字典数据：" + dt1.Rows.Count.ToString() + "/基表数据:" + dt.Rows.Count.ToString();
            ToolLabelAdd.Text = "添加数据：" + len.ToString() ;
            ToolLabelDel.Text ="删除数据：" + len1.ToString();
        }

        private void SaveData()
        {
            // Returns if Refresh never ran, since only RefreshData binds a table to DicGrid.
            System.Data.DataTable dt = (System.Data.DataTable)DicGrid.DataSource;
            if (dt == null)
                return;
            // GetChanges returns null when nothing is pending; otherwise it holds only the added,
            // modified and deleted rows, and that subset is all that is sent.
            System.Data.DataTable b = dt.GetChanges(); 
            if (b == null)
            {
                FrameManager.ShowInformation("数据没有变化，无需刷新");
            }
            else
            {
                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", b,"手动刷新字典");
                int res = int.Parse(obj.ToString());
                // A reply of 1 counts as success. AcceptChanges then clears the pending state, so
                // a second Save reports that nothing changed. Any other reply leaves the changes
                // pending, so Save can be tried again.
                if(res == 1)
                {
                    FrameManager.ShowInformation("刷新字典成功");
                    dt.AcceptChanges();
                }
                else
                {
                    FrameManager.ShowWarning("刷新字典失败");
                }
            }
        }
    }
}

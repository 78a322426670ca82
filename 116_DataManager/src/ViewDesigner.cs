/*
 * Lets the user lay out the columns of a grid view as a list of stacked rows, and converts that
 * list to and from a two-table DataSet. Each row is a ViewDesignItem control inside the scrolling
 * Items panel. The toolbar either adds a row below the lowest one or deletes the row that last
 * reported activation by name, then closes the gap. Reading GridViewSet writes one header row
 * carrying ModeID and one detail row per item; assigning it adds rows built from the detail rows.
 * Set ModeID before Add or the setter, because each item copies it when created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DataManager
{
    public class ViewDesigner : Form
    {
        /// <summary>
        /// Holds only ViewDesignItem rows: GridViewSet and Check cast every child to that type. The
        /// constructor docks it inside ItemContainer with AutoScroll on, so rows below the visible
        /// area can be scrolled to.
        /// </summary>
        public Panel Items = new Panel();
        /// <summary>
        /// Replaced on every read of GridViewSet by a fresh set from BizCommon, and holds the last
        /// set assigned through the setter.
        /// </summary>
        protected DataSet _GridViewSet;

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.Button b_Cancel;
        private System.Windows.Forms.Button b_OK;
        public System.Windows.Forms.GroupBox ItemContainer;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Copied into each item as it is created and into the header row's MODEID. Changing it
        /// later does not update items that already exist.
        /// </summary>
        string _ModeID = "";
        public ViewDesigner()
        {
            InitializeComponent();
            ItemContainer.Controls.Add(Items);
            Items.Dock = DockStyle.Fill;
            Items.AutoScroll = true;
        }
        public string ModeID
        {
            get { return _ModeID; }
            set { _ModeID = value; }
        }
        /// <summary>
        /// Dispatches on the button Tag set in InitializeComponent. Items with no Tag, or with any
        /// other Tag, are ignored.
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null) return;
            string tag = e.ClickedItem.Tag.ToString();
            if (tag == "Add")
            {
                Add();
            }
            else if (tag == "Del")
            {
                Del();
            }
        }
        /// <summary>
        /// 删除当前选择项
        /// </summary>
        private void Del()
        {
            try
            {
                // Stays empty until some item has raised ItemActived, so Del does nothing before a
                // row has been activated.
                if (CurrentItemName != "")
                {
                    // A missing name gives a null control, which Contains rejects. This makes a
                    // second Del on the same name a no-op, because CurrentItemName is not cleared.
                    if (Items.Controls.Contains(Items.Controls[CurrentItemName]))
                    {
                        // Remembered before removal so that only rows below the deleted one are
                        // moved.
                        int ItemIndexY = Items.Controls[CurrentItemName].Location.Y;

                        //删除自身
                        Control removed = Items.Controls[CurrentItemName];
                        Items.Controls.Remove(removed);
                        ViewDesignItem removedItem = removed as ViewDesignItem;
                        if (removedItem != null)
                        {
                            // Detached so the disposed item no longer holds a reference to this
                            // form's handler.
                            removedItem.ItemActived -= new ViewDesignItem.ItemActivedHandler(item_ItemActived);
                        }
                        removed.Dispose();

                        //删除之后要全体往上走
                        for (int i = 0; i < Items.Controls.Count; i++)
                        {
                            // Each lower row moves up by its own height. For example, with
                            // 30-pixel rows, deleting the row at Y=46 moves the row at Y=84 to
                            // Y=54; the 8-pixel gaps stay as they were.
                            if (Items.Controls[i].Location.Y > ItemIndexY)
                            {
                                Items.Controls[i].Location = new Point(Items.Controls[i].Location.X,
                                                                        Items.Controls[i].Location.Y - Items.Controls[i].Height);
                            }
                        }

                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 添加单条显示项
        /// </summary>
        public virtual void Add()
        {
            // The row is placed 8 pixels to the right and 8 pixels below the lowest existing
            // bottom. In an empty panel that puts it at (8, 8).
            ViewDesignItem item = new ViewDesignItem();

            // A GUID name keeps item names unique, which Del relies on to look up the current row
            // through Controls[name].
            item.Name = Guid.NewGuid().ToString();

            item.ModeID = ModeID;
            item.Location = new Point(8, LastItemBottom() + 8);

            Items.Controls.Add(item);

            item.ItemActived += new ViewDesignItem.ItemActivedHandler(item_ItemActived);
        }

        public virtual int LastItemBottom()
        {
            // Starts at 0, so an empty panel reports 0. The result is the largest Bottom among the
            // children, whatever their order in the collection.
            int val = 0;
            for (int i = 0; i < Items.Controls.Count; i++)
            {

                if (Items.Controls[i].Bottom > val)
                {
                    val = Items.Controls[i].Bottom;
                }
            }
            return val;
        }

        /// <summary>
        /// 单条显示项激活事件
        /// </summary>
        /// <param name="name">激活项Name值</param>
        protected virtual void item_ItemActived(string name)
        {
            // Remembers which row was activated last; Del removes that row by this name.
            CurrentItemName = name;
        }
        public virtual DataSet GridViewSet
        {
            get
            {

                // Each read starts from a new set and clears both tables, so rows from an earlier
                // read or assignment never carry over.
                _GridViewSet = Cyroto.Client.BizCommon.GetGridViewSet();
                _GridViewSet.Tables[0].Clear();
                _GridViewSet.Tables[1].Clear();

                //头信息
                DataRow viewrow = _GridViewSet.Tables[0].NewRow();
                // Table 0 receives exactly one header row per read.
                viewrow["MODEID"] = ModeID;
                _GridViewSet.Tables[0].Rows.Add(viewrow);

                //明细信息
                for (int i = 0; i < Items.Controls.Count; i++)
                {
                    // Rows are written in Controls collection order, which is the order of adding,
                    // not the on-screen top-to-bottom order; INDEX records that position.
                    ViewDesignItem item = (ViewDesignItem)Items.Controls[i];

                    if (item.ColumnName == "")
                    {
                        // Unnamed rows get "C" plus the first five GUID characters in upper case,
                        // for example "C3F2A9". The name is written back to the item, so later
                        // reads keep the same name.
                        item.ColumnName = "C" + Guid.NewGuid().ToString().Substring(0, 5).ToUpper();
                    }
                    DataRow colrow = _GridViewSet.Tables[1].NewRow();
                    int IIIndex = item.ColDataType.SelectedIndex;

                    // An unselected data type (-1) is treated as string. An index above 2 leaves
                    // DATATYPE unset.
                    if (IIIndex == 0 || IIIndex == -1)
                    {
                        colrow["DATATYPE"] = typeof(string).FullName;
                    }
                    if (IIIndex == 1)
                    {
                        colrow["DATATYPE"] = typeof(DateTime).FullName;
                    }
                    if (IIIndex == 2)
                    {
                        colrow["DATATYPE"] = typeof(double).FullName;
                    }

                    // Only ColType index 0 means a sheet cell; any other index, including -1,
                    // falls through to an outer column.
                    if (item.ColType.SelectedIndex == 0)//单元格值
                    {
                        //明细表信息
                        colrow["COLTYPE"] = "@XYSHEET";
                        colrow["COLLONGEXP"] = item.ColumnName;
                        colrow["COLSHORTEXP"] = item.ColumnName;
                        colrow["COLDESC"] = item.ColName.Text;
                        colrow["SHEETID"] = item.SheetID;
                        // CellXY is split on commas, and only the first two pieces are used. The
                        // text "3,5,S1" that the setter produces gives X=3 and Y=5; the sheet
                        // comes from item.SheetID instead. A non-numeric piece makes int.Parse
                        // throw.
                        string[] xy = Cyroto.Common.Split.Spliter.SplitString(item.CellXY.Text, ",");
                        colrow["X"] = int.Parse(xy[0]);
                        colrow["Y"] = int.Parse(xy[1]);
                        // Every column is written with a fixed LEN of 120, whatever its type.
                        colrow["LEN"] = 120;
                        colrow["INDEX"] = i;
                        _GridViewSet.Tables[1].Rows.Add(colrow);
                    }
                    else //表外列
                    {
                        //明细表信息
                        colrow["COLTYPE"] = "@OUTERCOL";
                        colrow["COLLONGEXP"] = item.ColumnName;
                        colrow["COLSHORTEXP"] =item.ColumnName;
                        colrow["COLDESC"] = item.ColName.Text;
                        colrow["SHEETID"] = "";
                        // Outer columns have no sheet position, so -1 marks X and Y as unused.
                        colrow["X"] = -1;
                        colrow["Y"] = -1;
                        colrow["LEN"] = 120;
                        colrow["INDEX"] = i;
                        _GridViewSet.Tables[1].Rows.Add(colrow);
                    }
                }
                return _GridViewSet;
            }
            set
            {
                // Assigning null leaves the current rows untouched. A non-null set adds rows to
                // the ones already present and does not remove any.
                _GridViewSet = value;
                if (_GridViewSet != null)
                {
                    //真实列
                    DataRow[] ro1 = _GridViewSet.Tables[1].Select("COLTYPE = '@TRUECOL'", "INDEX");
                    //表外列
                    DataRow[] ro2 = _GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'", "INDEX");
                    //单元格取值
                    DataRow[] ro3 = _GridViewSet.Tables[1].Select("COLTYPE = '@XYSHEET'", "INDEX");

                    #region 表外列
                    // Outer columns are created before the sheet-cell columns, each group in INDEX
                    // order, so the outer ones appear first.
                    for (int i = 0; i < ro2.Length; i++)
                    {
                        string colLongexp = ro2[i]["COLLONGEXP"].ToString();
                        string ColShortexp = ro2[i]["COLSHORTEXP"].ToString();
                        string colDesc = ro2[i]["COLDESC"].ToString();
                        string sheetid = ro2[i]["SHEETID"].ToString();
                        string x = ro2[i]["X"].ToString();
                        string y = ro2[i]["Y"].ToString();
                        string len = ro2[i]["LEN"].ToString();

                        string datatype = "";

                        // Sets without a DATATYPE column load every row as string.
                        if (_GridViewSet.Tables[1].Columns.Contains("DATATYPE"))
                        {
                            datatype = ro2[i]["DATATYPE"].ToString();
                        }

                        ViewDesignItem item = new ViewDesignItem();
                        Items.Controls.Add(item);
                        item.Name = Guid.NewGuid().ToString();
                        item.ModeID = ModeID;

                        // The position is computed after the item is added, so the first loaded
                        // row lands at Height + 8 rather than at 8. With 30-pixel rows, rows go to
                        // 38, 68, 98 and so on.
                        item.Location = new Point(8, Items.Controls.Count * item.Height + 8);

                        item.ColName.Text = colDesc;
                        item.ColumnName = colLongexp;
                        item.ColType.SelectedIndex = 1;

                        // A datatype that matches none of the three names leaves ColDataType at
                        // its initial selection.
                        if (datatype == "" || datatype == typeof(string).FullName)
                        {
                            item.ColDataType.SelectedIndex = 0;
                        }
                        if (datatype == typeof(DateTime).FullName)
                        {
                            item.ColDataType.SelectedIndex = 1;
                        }
                        if (datatype == typeof(double).FullName)
                        {
                            item.ColDataType.SelectedIndex = 2;
                        }

                        item.ItemActived += new ViewDesignItem.ItemActivedHandler(item_ItemActived);
                    }
                    #endregion

                    #region 表内列
                    // Cell columns continue the same Count-based stacking, so they sit directly
                    // below the outer columns.
                    for (int i = 0; i < ro3.Length; i++)
                    {
                        string colLongexp = ro3[i]["COLLONGEXP"].ToString();
                        string ColShortexp = ro3[i]["COLSHORTEXP"].ToString();
                        string colDesc = ro3[i]["COLDESC"].ToString();
                        string sheetid = ro3[i]["SHEETID"].ToString();
                        string x = ro3[i]["X"].ToString();
                        string y = ro3[i]["Y"].ToString();
                        string len = ro3[i]["LEN"].ToString();

                        string datatype = "";

                        if (_GridViewSet.Tables[1].Columns.Contains("DATATYPE"))
                        {
                            datatype = ro3[i]["DATATYPE"].ToString();
                        }

                        ViewDesignItem item = new ViewDesignItem();
                        Items.Controls.Add(item);
                        item.Name = Guid.NewGuid().ToString();
                        item.ModeID = ModeID;
                        item.SheetID = sheetid;
                        item.Location = new Point(8, Items.Controls.Count * item.Height + 8);

                        item.ColName.Text = colDesc;
                        item.ColumnName = colLongexp;
                        item.ColType.SelectedIndex = 0;

                        // The three parts are rebuilt as "x,y,sheet" so the getter can parse X and
                        // Y back from the first two pieces.
                        item.CellXY.Text = x + "," + y + "," + sheetid;

                        if (datatype == "" || datatype == typeof(string).FullName)
                        {
                            item.ColDataType.SelectedIndex = 0;
                        }
                        if (datatype == typeof(DateTime).FullName)
                        {
                            item.ColDataType.SelectedIndex = 1;
                        }
                        if (datatype == typeof(double).FullName)
                        {
                            item.ColDataType.SelectedIndex = 2;
                        }

                        item.ItemActived += new ViewDesignItem.ItemActivedHandler(item_ItemActived);
                    }
                    #endregion
                }

            }
        }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_OK_Click(object sender, EventArgs e)
        {
            // On failure the message is shown and the form stays open with no DialogResult set.
            if (!Check())
            {
                MessageBox.Show("请填写完整！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void b_Cancel_Click(object sender, EventArgs e)
        {
            // Also bound as the form's CancelButton, so Escape takes this path.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 检查是否都填写完全
        /// </summary>
        /// <returns></returns>
        private bool Check()
        {
            // Returns false at the first row whose display name is empty, or at the first
            // sheet-cell row with empty coordinates. Outer columns need only a name, and an empty
            // list passes.
            for (int i = 0; i < Items.Controls.Count; i++)
            {
                ViewDesignItem item = (ViewDesignItem)Items.Controls[i];
                if (item.ColName.Text == "")
                {
                    return false;
                }
                if (item.ColType.SelectedIndex == 0)
                {
                    if (item.CellXY.Text == "")
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 检查列名是否重复
        /// </summary>
        /// <returns></returns>
        private bool CheckSame()
        {
            int iCurrentIndex = 0;
            bool isSame = false;
            // Compares each pair once (j > i) and stops at the first match. Two rows that both
            // still have an empty ColumnName also count as duplicates.
            for (int i = 0; i < Items.Controls.Count; i++)
            {
                ViewDesignItem item = (ViewDesignItem)Items.Controls[i];
                for (int j = i + 1; j < Items.Controls.Count; j++)
                {
                    ViewDesignItem item2 = (ViewDesignItem)Items.Controls[j];
                    if (item.ColumnName == item2.ColumnName)
                    {
                        isSame = true;
                        break;
                    }
                }
                if (isSame)
                {
                    break;
                }
                iCurrentIndex++;
            }
            return isSame;
        }

        string CurrentItemName = "";

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Tags "Add" and "Del" set here are what toolStrip1_ItemClicked switches on. b_OK is
        /// the AcceptButton, so pressing Enter also runs Check before the dialog closes.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.ItemContainer = new System.Windows.Forms.GroupBox();
            this.b_Cancel = new System.Windows.Forms.Button();
            this.b_OK = new System.Windows.Forms.Button();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(518, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(85, 22);
            this.toolStripButton1.Tag = "Add";
            this.toolStripButton1.Text = "添加显示项";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(85, 22);
            this.toolStripButton2.Tag = "Del";
            this.toolStripButton2.Text = "删除显示项";
            // 
            // ItemContainer
            // 
            this.ItemContainer.Location = new System.Drawing.Point(0, 25);
            this.ItemContainer.Name = "ItemContainer";
            this.ItemContainer.Size = new System.Drawing.Size(518, 280);
            this.ItemContainer.TabIndex = 1;
            this.ItemContainer.TabStop = false;
            // 
            // b_Cancel
            // 
            this.b_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_Cancel.Location = new System.Drawing.Point(431, 327);
            this.b_Cancel.Name = "b_Cancel";
            this.b_Cancel.Size = new System.Drawing.Size(75, 23);
            this.b_Cancel.TabIndex = 2;
            this.b_Cancel.Text = "取消(C)";
            this.b_Cancel.UseVisualStyleBackColor = true;
            this.b_Cancel.Click += new System.EventHandler(this.b_Cancel_Click);
            // 
            // b_OK
            // 
            this.b_OK.Location = new System.Drawing.Point(350, 327);
            this.b_OK.Name = "b_OK";
            this.b_OK.Size = new System.Drawing.Size(75, 23);
            this.b_OK.TabIndex = 3;
            this.b_OK.Text = "确定(&O)";
            this.b_OK.UseVisualStyleBackColor = true;
            this.b_OK.Click += new System.EventHandler(this.b_OK_Click);
            // 
            // ViewDesigner
            // 
            this.AcceptButton = this.b_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.b_Cancel;
            this.ClientSize = new System.Drawing.Size(518, 362);
            this.Controls.Add(this.b_OK);
            this.Controls.Add(this.b_Cancel);
            this.Controls.Add(this.ItemContainer);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ViewDesigner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

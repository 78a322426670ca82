/*
 * Lets the user build a list of display columns for a grid view, with one ViewDesignItem control
 * per column stacked vertically in a scrolling panel. Toolbar buttons add a new item below the
 * lowest one, or delete the item last activated, which each item reports through its ItemActived
 * event. Setting GridViewSet fills the panel from a stored data set. Reading it rebuilds a fresh
 * data set from the panel, with one mode row in table 0 and one column row per item in table 1. OK
 * closes the dialog only after Check finds every item filled in, so the caller reads GridViewSet
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Cyroto.Bases;
using Cyroto.Client.BizUI;

using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using System.Resources;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Projects.RailWay
{
    public class ViewDesigner : CyrotoForm
    {
        /// <summary>
        /// Rebuilt on every read of GridViewSet, so it reflects the panel only as of the last get
        /// or set.
        /// </summary>
        protected DataSet _GridViewSet;

        private System.ComponentModel.IContainer components = null;
        #region 窗体控件
        private ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.Button b_Cancel;
        /// <summary>
        /// Created here rather than in InitializeComponent, so the constructor must place it inside
        /// ItemContainer.
        /// </summary>
        public System.Windows.Forms.Panel Items = new Panel(); //用来放置设计项
        private System.Windows.Forms.Button b_OK;
        public System.Windows.Forms.GroupBox ItemContainer;
        private ToolStripButton toolStripButton2;
        #endregion

        private string _ModeID = "";
        /// <summary>
        /// Control name of the item last activated, which Del uses to find it; empty until an item
        /// fires ItemActived.
        /// </summary>
        private string CurrentItemName = "";

        public ViewDesigner()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates ItemContainer.
            this.ItemContainer.Controls.Add(this.Items);
            Items.Dock = DockStyle.Fill;
            Items.AutoScroll = true;//自动显示滚动条
        }

        public string ModeID
        {
            get { return _ModeID; }
            set { _ModeID = value; }
        }

        /// <summary>
        /// 增加表单显示项
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Dispatch uses the Tag strings set on the two toolbar buttons in InitializeComponent;
            // items without a Tag are ignored.
            if (e.ClickedItem.Tag == null) return;
            string tag = e.ClickedItem.Tag.ToString();
            if (tag == "Add") Add();
            if(tag=="Del") Del();
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void Del()
        {
            // Any exception during removal or shifting is swallowed, and the panel is left as it
            // stands.
            try
            {
                if (CurrentItemName != "")
                {
                    // The indexer returns null for an unknown name, so a stale or missing name
                    // falls through without removing anything.
                    if (Items.Controls.Contains(Items.Controls[CurrentItemName]))
                    {
                        // The removed item's top edge; only items lying below it are moved up.
                        int lastBottom = Items.Controls[CurrentItemName].Location.Y;
                        Control removed = Items.Controls[CurrentItemName];
                        Items.Controls.Remove(removed);
                        removed.Dispose();

                        for (int i = 0; i < Items.Controls.Count; i++)
                        {
                            // Each lower item moves up by its own height, which closes the gap
                            // when all items share one height.
                            if (Items.Controls[i].Location.Y > lastBottom) Items.Controls[i].Location = new Point(Items.Controls[i].Location.X, Items.Controls[i].Location.Y - Items.Controls[i].Height);
                        }
                    }
                }
            }
            catch { }
        }

        public virtual void Add()
        {
            ViewDesignItem item = new ViewDesignItem();
            // A GUID name keeps every item's name unique, which Del relies on when it looks items
            // up by name.
            item.Name = Guid.NewGuid().ToString();
            item.ModeID = ModeID;
            // Example: if the lowest item ends at 120, the new one goes at (8, 128); on an empty
            // panel it goes at (8, 8).
            item.Location = new Point(8, LastItemBottom() + 8);

            Items.Controls.Add(item);
            // Subscribing lets the item make itself the current one for Del when it is activated.
            item.ItemActived += new ViewDesignItem.ItemActivedHandler(item_ItemActived);
        }

        /// <summary>
        /// 查找设计项最下方的位置
        /// </summary>
        /// <returns></returns>
        public virtual int LastItemBottom()
        {
            // Starts at 0, so an empty panel returns 0.
            int bottom = 0;
            for (int i = 0; i < Items.Controls.Count; i++)
            {
                if (Items.Controls[i].Bottom > bottom) bottom = Items.Controls[i].Bottom;
            }
            return bottom;
        }

        protected virtual void item_ItemActived(string name)
        {
            CurrentItemName = name;
        }

        #region 属性

        /// <summary>
        /// 返回或设置表格视图
        /// </summary>
        public virtual DataSet GridViewSet
        {
            get
            {
                // Takes the schema from GetGridViewSet and clears both tables, so only the rows
                // built below are returned.
                _GridViewSet = Cyroto.Client.BizCommon.GetGridViewSet();
                _GridViewSet.Tables[0].Clear();
                _GridViewSet.Tables[1].Clear();

                DataRow r = _GridViewSet.Tables[0].NewRow();
                r["MODEID"] = ModeID;
                _GridViewSet.Tables[0].Rows.Add(r);

                for (int i = 0; i < Items.Controls.Count; i++)
                {
                    // The cast assumes the panel holds only ViewDesignItem controls, which is all
                    // Add and the setter put there. An item with no column name gets "C" plus the
                    // first five GUID characters upper-cased, for example "CA3F9B". That name is
                    // written back to the item, so later reads keep it.
                    ViewDesignItem item = (ViewDesignItem)Items.Controls[i];

                    //字段名
                    if (item.ColumnName == "") item.ColumnName = "C" + Guid.NewGuid().ToString().Substring(0, 5).ToUpper();

                    DataRow r1 = _GridViewSet.Tables[1].NewRow();
                    // Index 0, or -1 when nothing is chosen, maps to System.String; 1 maps to
                    // System.DateTime and 2 to System.Double. The setter maps these names back to
                    // the same indices.
                    int selIndex = item.ColDataType.SelectedIndex;
                    if (selIndex == 0 || selIndex == -1) r1["DATATYPE"] = typeof(string).FullName;
                    if (selIndex == 1) r1["DATATYPE"] = typeof(DateTime).FullName;
                    if (selIndex == 2) r1["DATATYPE"] = typeof(double).FullName;

                    //Sheet格子
                    if (item.ColType.SelectedIndex == 0)
                    {
                        // Type index 0 means a sheet cell; any other index is written as an outer
                        // column.
                        r1["COLTYPE"] = "@XYSHEET";
                        r1["COLLONGEXP"] = item.ColumnName;
                        r1["COLSHORTEXP"] = item.ColumnName;
                        r1["COLDESC"] = item.ColName.Text;
                        r1["SHEETID"] = item.SheetID;

                        // CellXY holds "X,Y,sheet" as the setter writes it, and only the first two
                        // parts are read, so "3,5,S1" gives X 3 and Y 5. Check requires both parts
                        // to be integers before OK closes the dialog.
                        string[] xy = Cyroto.Common.Split.Spliter.SplitString(item.CellXY.Text, ",");
                        r1["X"] = int.Parse(xy[0]);
                        r1["Y"] = int.Parse(xy[1]);
                        r1["LEN"] = 120;
                        // INDEX records panel order, and the setter sorts by it when reloading.
                        r1["INDEX"] = i;//排序号,这里很重要

                        _GridViewSet.Tables[1].Rows.Add(r1);
                    }
                    else //Sheet外部栏位
                    {
                        r1["COLTYPE"] = "@OUTERCOL";
                        r1["COLLONGEXP"] = item.ColumnName;
                        r1["COLSHORTEXP"] = item.ColumnName;
                        r1["COLDESC"] = item.ColName.Text;
                        r1["SHEETID"] = "";

                        // Outer columns have no cell, which is marked by -1 for X and Y and an
                        // empty sheet ID.
                        r1["X"] = -1;
                        r1["Y"] = -1;
                        r1["LEN"] = 120;
                        r1["INDEX"] = i;//排序号,这里很重要

                        _GridViewSet.Tables[1].Rows.Add(r1);
                    }
                }

                return _GridViewSet;
            }
            set
            {
                _GridViewSet = value;
                // A null set is stored but loads nothing. Otherwise rows are selected by column
                // type and sorted by INDEX. Outer columns are loaded first and sheet-cell columns
                // after them, so a mixed list regroups by type.
                if (_GridViewSet != null)
                {
                    //数据库里存储的sheet内部栏位
                    DataRow[] rs = _GridViewSet.Tables[1].Select("COLTYPE = '@TRUECOL'", "INDEX");
                    //数据库里存储的sheet外部栏位
                    DataRow[] rs1 = _GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'", "INDEX");
                    //数据库里存储的XYSheet栏位
                    DataRow[] rs2 = _GridViewSet.Tables[1].Select("COLTYPE = '@XYSHEET'", "INDEX");

                    #region 装载外部栏位
                    for (int i = 0; i < rs1.Length; i++)
                    {
                        string colLongExp = rs1[i]["COLLONGEXP"].ToString();
                        string colShortExp = rs1[i]["COLSHORTEXP"].ToString();
                        string colDesc = rs1[i]["COLDESC"].ToString();
                        string sheetID = rs1[i]["SHEETID"].ToString();
                        string X = rs1[i]["X"].ToString();
                        string Y = rs1[i]["Y"].ToString();
                        string Len = rs1[i]["LEN"].ToString();
                        string dataType = "";
                        // DATATYPE is read only if the table has that column; a missing or empty
                        // value loads as string.
                        if (_GridViewSet.Tables[1].Columns.Contains("DATATYPE")) dataType = rs1[i]["DATATYPE"].ToString();

                        ViewDesignItem item = new ViewDesignItem();
                        Items.Controls.Add(item);
                        item.Name = Guid.NewGuid().ToString(); //Control的Name为标准界面库组件提供惟一性
                        item.ModeID = ModeID;
                        // The item is added before its position is computed, so the count includes
                        // it. With an item height of 30 on an empty panel, the first item goes at
                        // y 38 and the second at y 68. Items already in the panel are kept and
                        // counted.
                        item.Location = new Point(8, Items.Controls.Count * item.Height + 8);
                        item.ColName.Text = colDesc;
                        item.ColumnName = colLongExp;
                        // Index 1 selects the outer-column type.
                        item.ColType.SelectedIndex = 1;
                        if (dataType == "" || dataType == typeof(string).FullName) item.ColDataType.SelectedIndex = 0;
                        if (dataType == typeof(DateTime).FullName) item.ColDataType.SelectedIndex = 1;
                        if (dataType == typeof(double).FullName) item.ColDataType.SelectedIndex = 2;

                        item.ItemActived += new ViewDesignItem.ItemActivedHandler(item_ItemActived);
                    }
                    #endregion

                    #region 装载Sheet格子内部栏位
                    for (int i = 0; i < rs2.Length; i++)
                    {
                        string colLongExp = rs2[i]["COLLONGEXP"].ToString();
                        string colShortExp = rs2[i]["COLSHORTEXP"].ToString();
                        string colDesc = rs2[i]["COLDESC"].ToString();
                        string sheetID = rs2[i]["SHEETID"].ToString();
                        string X = rs2[i]["X"].ToString();
                        string Y = rs2[i]["Y"].ToString();
                        string Len = rs2[i]["LEN"].ToString();
                        string dataType = "";
                        if (_GridViewSet.Tables[1].Columns.Contains("DATATYPE")) dataType = rs2[i]["DATATYPE"].ToString();

                        ViewDesignItem item = new ViewDesignItem();
                        Items.Controls.Add(item);
                        item.Name = Guid.NewGuid().ToString(); //Control的Name为标准界面库组件提供惟一性
                        item.ModeID = ModeID;
                        item.SheetID = sheetID;
                        item.Location = new Point(8, Items.Controls.Count * item.Height + 8);
                        item.ColName.Text = colDesc;
                        item.ColumnName = colLongExp;
                        item.ColType.SelectedIndex = 0;
                        // Rebuilds the "X,Y,sheet" text that the getter splits again.
                        item.CellXY.Text = X + "," + Y + "," + sheetID;
                        if (dataType == "" || dataType == typeof(string).FullName) item.ColDataType.SelectedIndex = 0;
                        if (dataType == typeof(DateTime).FullName) item.ColDataType.SelectedIndex = 1;
                        if (dataType == typeof(double).FullName) item.ColDataType.SelectedIndex = 2;

                        item.ItemActived += new ViewDesignItem.ItemActivedHandler(item_ItemActived);
                    }
                    #endregion
                }
            }
        }
        #endregion

        private void b_OK_Click(object sender, EventArgs e)
        {
            // Check must pass before the dialog returns OK.
            if (!Check())
            {
                MessageBoxs.ShowWarningMessage("请填写完整！");
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void b_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// 校验填写是否完整
        /// </summary>
        /// <returns></returns>
        private bool Check()
        {
            // Every item needs a display name, and sheet-cell items also need cell coordinates.
            // The first gap found returns false, and an empty panel passes.
            for (int i = 0; i < Items.Controls.Count; i++)
            {
                ViewDesignItem item =(ViewDesignItem)Items.Controls[i];
                if (item.ColName.Text == "") return false;
                if (item.ColType.SelectedIndex == 0)
                {
                    if (item.CellXY.Text == "") return false;
                    string[] xy = Cyroto.Common.Split.Spliter.SplitString(item.CellXY.Text, ",");
                    int n;
                    if (xy == null || xy.Length < 2 || !int.TryParse(xy[0], out n) || !int.TryParse(xy[1], out n)) return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 验证是否有相同的字段
        /// </summary>
        /// <returns></returns>
        private bool CheckSame()
        {
            // Returns true at the first pair of items that share a ColumnName, comparing each item
            // only with the items after it; empty names count as equal.
            int i = 0;
            bool flag = false;
            for (i = 0; i < Items.Controls.Count; i++)
            {
                ViewDesignItem item1 = (ViewDesignItem)Items.Controls[i];
                for (int j = i + 1; j < Items.Controls.Count; j++)
                {
                    ViewDesignItem item2 = (ViewDesignItem)Items.Controls[j];
                    if (item1.ColumnName == item2.ColumnName)
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag) break;
            }
            return flag;
        }

        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Code generated by the Windows Form Designer
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ItemContainer = new System.Windows.Forms.GroupBox();
            this.b_Cancel = new System.Windows.Forms.Button();
            this.b_OK = new System.Windows.Forms.Button();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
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
            this.b_Cancel.Location = new System.Drawing.Point(449, 311);
            this.b_Cancel.Name = "b_Cancel";
            this.b_Cancel.Size = new System.Drawing.Size(57, 23);
            this.b_Cancel.TabIndex = 1;
            this.b_Cancel.Text = "取消(C)";
            this.b_Cancel.UseVisualStyleBackColor = true;
            this.b_Cancel.Click += new System.EventHandler(this.b_Cancel_Click);
            // 
            // b_OK
            // 
            this.b_OK.Location = new System.Drawing.Point(386, 311);
            this.b_OK.Name = "b_OK";
            this.b_OK.Size = new System.Drawing.Size(57, 23);
            this.b_OK.TabIndex = 0;
            this.b_OK.Text = "确定(&O)";
            this.b_OK.UseVisualStyleBackColor = true;
            this.b_OK.Click += new System.EventHandler(this.b_OK_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(69, 22);
            this.toolStripButton1.Tag = "Add";
            this.toolStripButton1.Text = "添加显示项";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(69, 22);
            this.toolStripButton2.Tag = "Del";
            this.toolStripButton2.Text = "删除显示项";
            // 
            // ViewDesigner
            // 
            this.AcceptButton = this.b_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.b_Cancel;
            this.ClientSize = new System.Drawing.Size(518, 342);
            this.Controls.Add(this.b_OK);
            this.Controls.Add(this.b_Cancel);
            this.Controls.Add(this.ItemContainer);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ViewDesigner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        #endregion
    }
}

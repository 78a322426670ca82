/*
 * Provides a designer for a spreadsheet report in which the user binds cells to columns of one
 * target table, marks relation cells and inspects the tags stored on a cell. LoadColumns builds
 * the column tree for SaveToTableName from the cached table dictionary. It also loads the system
 * tag descriptions into AutoDic, which ViewRPTNorm later uses to label system cells. The Load
 * event finds the content rows of list reports, and those row bounds limit both AddNormColumn and
 * SetRelationCol. A context menu attached in LoadUI and two mutually exclusive toolbar buttons
 * built in LoadTool send user actions to SetRelationCol, to the base action handler and to the two
 * repainting views. All tags live on the active sheet, so every method reads and writes
 * CellActiveSheet rather than keeping its own copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Cyroto.Bases;
using Cyroto.Interfaces;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client;
using System.ComponentModel;
using Lassalle.Flow;
using Cyroto.Common.ContextCache;
using FarPoint.Win.Spread;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.Encoder;
using BizUIS = Cyroto.Client.BizUIS;
using Cyroto.Common.BizCommon;
using System.Runtime.Remoting;
using Cyroto.Services;
using NormUtility = Cyroto.Norm.UniversalNorm.NormUtility;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Common.Split;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Common;
using Cyroto.Client.NewBizUIS;
using FarPointEnum = FarPoint.Win.Spread.Model;


namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 报表定义设计视图
    /// </summary>
    public class RPTSaveDesigner : ReportDesigner
    {
        /// <summary>
        /// 保存数据表
        /// </summary>
        public string SaveToTableName
        {
            // Read by LoadColumns to choose the single table shown in the column tree; an empty
            // value leaves the tree with only its root node.
            get 
            { 
                return _SaveToTableName;
            }
            set 
            {
                _SaveToTableName = value; 
            }
        }

        /// <summary>
        /// 正文起始行
        /// </summary>
        protected int content = -1;

        /// <summary>
        /// 表尾始行
        /// </summary>
        protected int pageEnd = -1;

        /// <summary>
        /// 正文行数
        /// </summary>
        protected int contentCount = -1;

        /// <summary>
        /// Defaults to empty, so a designer built with the parameterless constructor shows no table
        /// unless the name is set before LoadColumns runs.
        /// </summary>
        private string _SaveToTableName = "";


        /// <summary>
        /// 构造函数
        /// </summary>
        public RPTSaveDesigner()
        {
            // Content rows are looked up when the form loads, once the sheet exists, because
            // AddNormColumn and SetRelationCol test rows against them.
            this.Load += new EventHandler(RPTSaveView_Load);
        }

        /// <summary>
        /// Replaces the grid's default menu: Handled is set and the sender's items are cleared,
        /// then three items are added whose Tag strings item_Click acts on.
        /// </summary>
        void InputControl_BeforeLoadContextMenu(object sender, ContextMenuArgs e)
        {
            //清除原有菜单
            e.Handled = true;
            ContextMenuStrip m = sender as ContextMenuStrip;
            //处理菜单基本内容
            m.Items.Clear();

            base.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());


            ToolStripMenuItem item_DelAllDefine = new ToolStripMenuItem();
            item_DelAllDefine.Text = "删除定义";
            item_DelAllDefine.ToolTipText = "删除选中单元格上的标记";
            // The @DELALLMARK tag travels through item_Click to the base action handler unchanged.
            item_DelAllDefine.Tag = "@DELALLMARK";
            m.Items.Add(item_DelAllDefine);

            // Removing the handler before adding it keeps exactly one subscription on the item; on
            // a freshly created item the removal does nothing.
            item_DelAllDefine.Click -= new EventHandler(item_Click);
            item_DelAllDefine.Click += new EventHandler(item_Click);

            base.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem item_ARelation = new ToolStripMenuItem();
            item_ARelation.Text = "设置为关系单元格";

            // @ASRELATION is the only tag that item_Click handles itself, by calling
            // SetRelationCol, before forwarding it like the other tags.
            item_ARelation.Tag = "@ASRELATION";
            item_ARelation.ToolTipText = "将但前选中的单元格设置为关系单元格";
            m.Items.Add(item_ARelation);

            item_ARelation.Click -= new EventHandler(item_Click);
            item_ARelation.Click += new EventHandler(item_Click);

            base.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem item_Property = new ToolStripMenuItem();
            item_Property.Text = "信息";
            item_Property.Tag = "@MARKPROPERTY";
            item_Property.ToolTipText = "显示该单元格上的定义";

            m.Items.Add(item_Property);

            item_Property.Click -= new EventHandler(item_Click);
            item_Property.Click += new EventHandler(item_Click);

        }

        private void item_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // An item with no Tag does nothing.
            if (item.Tag == null)
                return;
            if (item.Tag.ToString() == "@ASRELATION")
            {
                SetRelationCol();
            }
            ExcuteActionArgs excute = new ExcuteActionArgs();
            excute.TypeFalg = item.Tag.ToString();
            InputControl_BeforeExcute(null, excute);

        }
        void RPTSaveView_Load(object sender, EventArgs e)
        {
            GetContentZone();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the Load handler is attached, then sets the
        /// target table that LoadColumns uses.
        /// </summary>
        public RPTSaveDesigner(string SaveToTable)
            : this()
        {
            SaveToTableName = SaveToTable;
        }

        #region 工具条相应
        /// <summary>
        /// Flipping Checked on each click makes the button a toggle; the view switch itself happens
        /// in item_CheckedChanged, which this change raises.
        /// </summary>
        void HereItem_Click(object sender, EventArgs e)
        {
            ToolStripButton item = sender as ToolStripButton;
            
            item.Checked = !item.Checked;
        }

        /// <summary>
        /// Acts only when a button becomes checked: it repaints the matching view and unchecks the
        /// other button, whose own CheckedChanged then sees false and returns. Example: clicking
        /// the save view button while the output view is checked paints the save cells and clears
        /// the output button, so at most one button stays checked.
        /// </summary>
        void item_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripButton item = sender as ToolStripButton;

            if (item.Checked)
            {
                if (item.Tag == null)
                {
                    return;
                }
                else
                {

                    string tag = item.Tag.ToString();

                    if (tag == "@VIEWRPTNORM")
                    {
                        // ViewRPTNorm sets this same button to checked again; because it is
                        // already checked, that does not raise CheckedChanged a second time.
                        ViewRPTNorm();
                        ToolStripButton other = this.GetToolItem(ToolStrip_Main, "@VIEWRPTNORMSAVE") as ToolStripButton;
                        if (other != null)
                        {
                            other.Checked = false;
                        }
                    }

                    if (tag == "@VIEWRPTNORMSAVE")
                    {
                        ViewRPTNormSave();
                        ToolStripButton other = this.GetToolItem(ToolStrip_Main, "@VIEWRPTNORM") as ToolStripButton;
                        if (other != null)
                        {
                            other.Checked = false;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns true for every message.
        /// </summary>
        public override bool AuthMessage(CyrotoMessage Message)
        {
            return true;
        }

        /// <summary>
        /// 装载当前模板的数据
        /// </summary>
        /// <param name="tbls">包含当前模板对应的表名的数组</param>
        public override void LoadColumns(string[] tbls)
        {
            //图标
            ImageList l = new ImageList();
            //目录图标
            l.Images.Add(Cyroto.Client.Resources.IcoResource.Forlder);
            //表图标
            l.Images.Add(Cyroto.Client.Resources.IcoResource.Table);
            //数据项图标
            l.Images.Add(Cyroto.Client.Resources.IcoResource.Col);

            // Image indexes 0, 1 and 2 are the folder, table and column icons added above, in the
            // order the node constructors below expect.
            treeView_Column.ImageList = l;

            // Clearing first lets LoadColumns run again without duplicating nodes.
            treeView_Column.Nodes.Clear();

            TreeNode root = new TreeNode("目标表单", 0, 0);
            Selection sel = new Selection();
            // Each node carries a Selection whose TypeFlag tells what kind of node was picked;
            // AddNormColumn acts only on the @COLUMN flag, the one set on column nodes.
            sel.TypeFlag = "@TOPNODE";
            root.Tag = sel;

            treeView_Column.Nodes.Add(root);

            string tbl = this.SaveToTableName;
            // With no target table the tree keeps only the root, and AutoDic is left as it was, so
            // ViewRPTNorm labels system cells from whatever AutoDic held before.
            if (string.IsNullOrEmpty(tbl))
            {
                return;
            }
            else
            {
                // Table 0 of the cached dictionary holds table descriptions; if the table is not
                // listed, its raw name becomes the node text.
                DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + tbl + "'");

                string desc = tbl;

                if (rows.Length > 0)
                {
                    desc = rows[0]["DESCRIPTION"].ToString();
                }

                TreeNode ntable = new TreeNode(desc, 1, 1);

                Selection seltable = new Selection();
                seltable.TypeFlag = "@TABLE";
                seltable.Value = tbl;
                seltable.Text = desc;
                seltable.Description = seltable.Text;
                ntable.Tag = seltable;

                root.Nodes.Add(ntable);

                // Table 1 holds the table's column rows, sorted by DESCRIPTION, so the tree lists
                // columns in the order of their descriptions.
                DataRow[] cols = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + tbl + "'", "DESCRIPTION");


                for (int j = 0; j < cols.Length; j++)
                {
                    string col = cols[j]["COLNAME"].ToString();
                    string col_desc = cols[j]["DESCRIPTION"].ToString();

                    TreeNode node = new TreeNode(col_desc, 2, 2);
                    Selection selnode = new Selection();
                    selnode.TypeFlag = "@COLUMN";
                    selnode.Value = col;
                    selnode.Text = col_desc;
                    selnode.Description = selnode.Text;
                    node.Tag = selnode;

                    ntable.Nodes.Add(node);
                }


                //系统定义
                DataTable tb_autotag = Cyroto.Client.DACClient.GetDataTable("select ID,TYPEFLAG,DESCRIPTION from SYS_NORM_AUTOTAGS ORDER BY DISPORDER");

                // Maps each system tag type flag to its description. Rows arrive ordered by
                // DISPORDER and only the first row for each TYPEFLAG is kept, so among duplicates
                // the lowest DISPORDER wins. For example, rows (@A, x, 1) and (@A, y, 2) leave @A
                // mapped to x.
                Dictionary<string, string> dic = new Dictionary<string, string>();

                for (int i = 0; i < tb_autotag.Rows.Count; i++)
                {
                    string flag = tb_autotag.Rows[i]["DESCRIPTION"].ToString();
                    string typeflag = tb_autotag.Rows[i]["TYPEFLAG"].ToString();

                    if (!dic.ContainsKey(typeflag))
                    {
                        dic.Add(typeflag, flag);
                    }
                }

                // AutoDic is replaced as a whole, so flags gone from the table no longer label
                // cells in later ViewRPTNorm calls.
                this.AutoDic = dic;
            }
        }

        /// <summary>
        /// 界面上载
        /// </summary>
        protected override void LoadUI()
        {
            // Runs the base layout first so RptList, TabPage_Tree and the cell toolbars exist
            // before they are hidden or removed.
            base.LoadUI();

            //隐藏原报表列表
            DockManager.HideContent(RptList);
            smartTabControl1.Items.Remove(TabPage_Tree);

            InputControl.Cell.ShowTopToolBar = false;
            InputControl.Cell.ShowMiddleToolBar = false;
            InputControl.Cell.ShowFormularBar = false;
           

            // The handler is attached before the menu is reloaded, so the first menu build already
            // uses this designer's three items.
            InputControl.BeforeLoadContextMenu += new ToolItemsLoadHandler(InputControl_BeforeLoadContextMenu);
            InputControl.ReLoadContextMenu();

            this.MenuStrip_Main.Visible = false;
        }

        /// <summary>
        /// 添加代表数据库字段的单元格
        /// </summary>
        /// <param name="hInfo"></param>
        /// <param name="TypeFlag"></param>
        /// <param name="value"></param>
        /// <param name="ColDesc"></param>
        /// <param name="TableName"></param>
        protected override void AddNormColumn(HitTestInformation hInfo, string TypeFlag, string value, string ColDesc, string TableName)
        {
            // Ignores drops on headers and other areas that are not cells, since only a cell has a
            // row and column to tag.
            if (hInfo.Type != HitTestType.Cell)
                return;

            SheetView sheet = this.InputControl.Cell.CellActiveSheet;

            int row = hInfo.ViewportInfo.Row;
            int col = hInfo.ViewportInfo.Column;
            // For list reports the cell must lie strictly between the CONTENT row and the PAGEEND
            // row found by GetContentZone. Example: content 3 and pageEnd 10 accept rows 4 to 9.
            // If a bound was not found it stays -1, and with pageEnd at -1 every row fails the
            // check.
            RPTTYPE rpttype = NormUtility.GetRPTViewType(sheet);
            if (rpttype == RPTTYPE.LIST)
            {
                if (row >= pageEnd || row <= content)
                {
                    MessageBoxs.ShowWarningMessage("不能保存内容区域以外的定义");
                    return;
                }
            }

            // A cell holds at most one save definition; a second drop on the same cell is refused
            // with a warning rather than replacing the first.
            bool has = NormUtility.HaveRPTSaveNormColumn(sheet, row, col);
            if (has)
            {
                MessageBoxs.ShowWarningMessage("此处已经定义，不能重复定义！");
            }
            else
            {
                // Only column nodes are stored, and only when the table and column exist in the
                // cached dictionary; anything else is dropped without a message.
                if (TypeFlag == "@COLUMN")
                {
                    DataTable tbdict = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1];
                    DataRow[] rows = tbdict.Select("TABLENAME = '" + TableName + "' AND  COLNAME = '" + value + "'");
                    if (rows.Length > 0)
                    {
                        string _tager = "";

                        // This local hides the content field; it holds the tag text in
                        // TABLE.COLUMN form, e.g. T.C, which ViewRPTNormSave later splits on the
                        // dot.
                        string content = TableName + "." + value;

                        RPTTager tag = new RPTTager();
                        tag.TypeFlag = TypeFlag;
                        tag.Content = content;

                        // X is the row and Y the column; ViewRPTNormSave reads them back in that
                        // order to find the cell to repaint.
                        tag.X = row;
                        tag.Y = col;

                        _tager = tag.Serialize();

                        // Stored under the @SAVERPTCOL key, the key that DeleteCellMark and
                        // CellShowCellProperty read.
                        BizUIS.cellUtility.AddSheetTagItem(this.InputControl.Cell.CellActiveSheet, row, col, "@SAVERPTCOL", _tager);

                        // The bracketed description and the light blue fill mark the cell as
                        // bound; DeleteCellMark resets both.
                        this.InputControl.Cell.CellActiveSheet.Cells[row, col].Text = "【" + ColDesc + "】";

                        this.InputControl.Cell.CellActiveSheet.Cells[row, col].BackColor = Color.LightBlue;

                    }
                }
            }
        }

        public override bool VerifyClosing()
        {
            return true;
        }
        /// <summary>
        /// 删除定义包含的单元格身上的标记
        /// </summary>
        protected override void DeleteCellMark()
        {
            int row, col, rsize, csize;

            // GetSelection yields the top-left cell plus the row and column counts, so the loops
            // cover rows row to row+rsize-1. Example: row 2 with rsize 3 visits rows 2, 3 and 4.
            this.InputControl.Cell.GetSelection(out row, out col, out rsize, out csize);

            // This pass must run before the tags are removed, because it relies on the save tag to
            // decide which cells to blank; cells without a save tag keep their text and colour.
            for (int i = row; i < row + rsize; i++)
            {
                for (int j = col; j < col + csize; j++)
                {
                    string coltag = BizUIS.cellUtility.GetSheetTagItem(this.InputControl.Cell.CellActiveSheet, i, j, "@SAVERPTCOL").Content;

                    if (string.IsNullOrEmpty(coltag))
                    {
                        continue;
                    }
                    else
                    {
                        this.InputControl.Cell.CellActiveSheet.Cells[i, j].Text = "";

                        this.InputControl.Cell.CellActiveSheet.Cells[i, j].BackColor = Color.White;
                    }
                }
            }

            // The second pass removes the save and relation tags and the note from every selected
            // cell, tagged or not.
            for (int i = row; i < row + rsize; i++)
            {
                for (int j = col; j < col + csize; j++)
                {
                    BizUIS.cellUtility.RemoveSheetTagItem(this.InputControl.Cell.CellActiveSheet, i, j, "@SAVERPTCOL");
                    BizUIS.cellUtility.RemoveSheetTagItem(this.InputControl.Cell.CellActiveSheet, i, j, "@RPTRELATION");
                    this.InputControl.Cell.CellActiveSheet.SetNote(i, j, "");

                }
            }


            this.Dirty = true;
        }
        /// <summary>
        /// 右键菜单定义信息查看
        /// </summary>
        protected override void CellShowCellProperty()
        {
            // Only the active cell is inspected, not the whole selection.
            SheetView sheet = InputControl.Cell.CellActiveSheet;
            int row = sheet.ActiveRowIndex;
            int col = sheet.ActiveColumnIndex;

            TagerStruct[] tagers = BizUIS.cellUtility.GetSheeTagItems(sheet, row, col);

            string tips = "";
            // The count covers every tag on the cell, including tags with an empty type or content
            // that the loop below skips, so it can be larger than the number of entries listed.
            if (tagers.Length > 0)
            {
                tips += "该位置一共有" + tagers.Length + "个定义，具体如下";
                tips += "\r\n\r\n";
            }


            for (int i = 0; i < tagers.Length; i++)
            {
                if (string.IsNullOrEmpty(tagers[i].TypeFlag))
                    continue;

                // A continue inside a case moves on to the next tag, because continue applies to
                // the for loop and not to the switch; type flags not listed here add nothing to
                // the text.
                switch (tagers[i].TypeFlag)
                {
                    // Output and save tags hold serialized RPTTager text, which is deserialized to
                    // show its own type flag and its TABLE.COLUMN content.
                    case "@NORMCOLUMN":
                        {
                            string content = tagers[i].Content;
                            if (string.IsNullOrEmpty(content))
                                continue;
                            RPTTager tag = new RPTTager();
                            tag.Deserialize(content);

                            tips += "------------------------------------\r\n\r\n";

                            tips += "定义类型：报表输出项【" + tag.TypeFlag + "】\r\n";
                            tips += "内容:" + tag.Content + "\r\n";

                            break;
                        }
                    case "@SAVERPTCOL":
                        {
                            string content = tagers[i].Content;
                            if (string.IsNullOrEmpty(content))
                                continue;
                            RPTTager tag = new RPTTager();
                            tag.Deserialize(content);

                            tips += "------------------------------------\r\n\r\n";

                            tips += "定义类型：报表保存目标项【" + tag.TypeFlag + "】\r\n";
                            tips += "内容:" + tag.Content + "\r\n";

                            break;
                        }
                    // Time, drop-down and chart tags report only the active cell's coordinates;
                    // their content is checked to be non-empty but is not shown.
                    case "@SPECIALTIMECELL":
                        {
                            string content = tagers[i].Content;
                            if (string.IsNullOrEmpty(content))
                                continue;

                            tips += "------------------------------------\r\n\r\n";

                            tips += "定义类型：超级时间单元格\r\n";
                            tips += "横坐标:" + row + "\r\n";
                            tips += "纵坐标:" + col + "\r\n\r\n";

                            break;
                        }
                    case "@SPECIALDOWNLISTCELL":
                        {
                            string content = tagers[i].Content;
                            if (string.IsNullOrEmpty(content))
                                continue;

                            tips += "------------------------------------\r\n\r\n";

                            tips += "定义类型：下拉单元格\r\n";
                            tips += "横坐标:" + row + "\r\n";
                            tips += "纵坐标:" + col + "\r\n\r\n";

                            break;
                        }
                    case "@CHARTWIZARD":
                        {
                            string content = tagers[i].Content;
                            if (string.IsNullOrEmpty(content))
                                continue;

                            tips += "------------------------------------\r\n\r\n";

                            tips += "定义类型：图表\r\n";
                            tips += "横坐标:" + row + "\r\n";
                            tips += "纵坐标:" + col + "\r\n\r\n";

                            break;
                        }
                }
            }

            // With no tags the dialog opens with empty text.
            MessageBoxs.ShowStringDialog(tips);
        }

        /// <summary>
        /// 装载工具条
        /// </summary>
        protected override void LoadTool()
        {
            // Clearing the strip removes any base toolbar items, leaving only the two view
            // buttons; neither starts checked, so no view is painted until a button is clicked or
            // a view method is called.
            this.ToolStrip_Main.Items.Clear();

            ToolStripButton item_normview = new ToolStripButton("显示报表定义视图");
            item_normview.Image = Cyroto.Client.Resources.IcoResource.select;

            // This tag is the key that item_CheckedChanged and GetToolItem use to find the button.
            item_normview.Tag = "@VIEWRPTNORM";

            ToolStrip_Main.Items.Add(item_normview);

            // Both buttons share the same two handlers; only the tag tells them apart.
            item_normview.Click -= new EventHandler(HereItem_Click);
            item_normview.CheckedChanged -= new EventHandler(item_CheckedChanged);

            item_normview.Click += new EventHandler(HereItem_Click);
            item_normview.CheckedChanged += new EventHandler(item_CheckedChanged);


            ToolStripButton item_normsaveview = new ToolStripButton("显示报表保存定义视图");

            item_normsaveview.Image = Cyroto.Client.Resources.IcoResource.Property;

            item_normsaveview.Tag = "@VIEWRPTNORMSAVE";

            ToolStrip_Main.Items.Add(item_normsaveview);

            item_normsaveview.Click -= new EventHandler(HereItem_Click);
            item_normsaveview.CheckedChanged -= new EventHandler(item_CheckedChanged);

            item_normsaveview.Click += new EventHandler(HereItem_Click);
            item_normsaveview.CheckedChanged += new EventHandler(item_CheckedChanged);


        }

        /// <summary>
        /// 装载报表新的工具条
        /// </summary>
        public void LoadToolBar()
        {
            // Rebuilds the two view buttons, which clears their checked state.
            LoadTool();
        }
        /// <summary>
        /// 消息接口处理
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            return null;
        }

        /// <summary>
        /// 加载视图
        /// </summary>
        /// <param name="ViewID"></param>
        public void LoadRPT(string ViewID)
        {
            // GetContentZone runs only from the Load event, so the content rows are not rescanned
            // when a view is loaded here; bounds already found are kept.
            LoadInputView(ViewID,null);
        }

        /// <summary>
        /// 查看报表保存定义
        /// </summary>
        public void ViewRPTNormSave()
        {
            // Repaints every save-tagged cell with its column description on light blue. Cells
            // that carry only output tags keep whatever ViewRPTNorm painted, since nothing here
            // resets them.
            SheetView sheet = InputControl.Cell.CellActiveSheet;

            List<IRPTTager> tags=NormUtility.GetRPTSaveNormColumns(sheet);

            for (int i = 0; i < tags.Count; i++)
            {
                IRPTTager tag = tags[i];

                int row = tag.X;
                int col = tag.Y;

                string content = tag.Content;

               

                // Content that contains a parenthesis keeps only the first piece Spliter returns
                // for the parentheses, and the rest is split on the dot. Fewer than two parts
                // means there is no TABLE.COLUMN pair and the cell is skipped. For T.C, the
                // description of column C of table T is shown.
                int index = content.IndexOf("(");

                if (index != -1)
                {
                    string[] cts = Spliter.SplitString(content, "(", ")");

                    content = cts[0];
                }

                string[] pars = Spliter.SplitString(content, ".");

                if (pars.Length < 2)
                    continue;

                string db = pars[0];

                string col_name = pars[1];

                string col_desc = BizCommon.GetColDesc(db, col_name);

                // Unlike AddNormColumn, this writes the plain description without brackets.
                sheet.Cells[row, col].Text = col_desc;

                sheet.Cells[row, col].BackColor = Color.LightBlue;
            }

            // If the button was unchecked, checking it raises item_CheckedChanged, which repaints
            // once more and unchecks the output view button; if it was already checked, no event
            // fires.
            ToolStripButton item = this.GetToolItem(ToolStrip_Main, "@VIEWRPTNORMSAVE") as ToolStripButton;

            if (item != null)
            {
                item.Checked = true;
            }
        }

        /// <summary>
        /// 查看报表定义
        /// </summary>
        public void ViewRPTNorm()
        {
            // Output column tags are painted light pink with their column description, using the
            // same content parsing as ViewRPTNormSave.
            SheetView sheet = InputControl.Cell.CellActiveSheet;

            List<IRPTTager> tags = NormUtility.GetRPTColTagers(sheet);

            for (int i = 0; i < tags.Count; i++)
            {
                IRPTTager tag = tags[i];

                int row = tag.X;
                int col = tag.Y;

                string content = tag.Content;



                int index = content.IndexOf("(");

                if (index != -1)
                {
                    string[] cts = Spliter.SplitString(content, "(", ")");

                    content = cts[0];
                }

                string[] pars = Spliter.SplitString(content, ".");

                if (pars.Length < 2)
                    continue;

                string db = pars[0];

                string col_name = pars[1];

                string col_desc = BizCommon.GetColDesc(db, col_name);

                sheet.Cells[row, col].Text = col_desc;

                sheet.Cells[row, col].BackColor = Color.LightPink;
            }

            // System tags are labelled from AutoDic, which LoadColumns fills; a type flag missing
            // from AutoDic leaves its cell untouched.
            tags = NormUtility.GetRPTSysTagers(sheet);

            for (int i = 0; i < tags.Count; i++)
            {
                IRPTTager tag = tags[i];

                int row = tag.X;
                int col = tag.Y;

                string typeflag = tag.TypeFlag;

                if (!AutoDic.ContainsKey(typeflag))
                    continue;

                string col_desc = AutoDic[typeflag];
                
                sheet.Cells[row, col].Text = col_desc;

                sheet.Cells[row, col].BackColor = Color.LightPink;
            }

            // The same checked-state hand-off as in ViewRPTNormSave, here for the output view
            // button.
            ToolStripButton item = this.GetToolItem(ToolStrip_Main, "@VIEWRPTNORM") as ToolStripButton;

            if (item != null)
            {
                item.Checked = true;
            }
        }

        /// <summary>
        /// 获得报表的内容区
        /// </summary>
        public void GetContentZone()
        {
            // Finds the body of a list report from row tags: content becomes the first row from
            // the top tagged CONTENT, and pageEnd the last row from the bottom tagged PAGEEND.
            // Other report types return at once and keep -1.
            SheetView sheet = this.InputControl.Cell.CellActiveSheet;
            RPTTYPE type = NormUtility.GetRPTViewType(sheet);

            if (type != RPTTYPE.LIST)
                return;

            string begin_tag = "CONTENT";
            string end_tag = "PAGEEND";

            // The scan runs only while a bound is still -1; once both are found, later calls keep
            // them.
            if (content == -1||pageEnd==-1)
            {
                content = -1;
                pageEnd = -1;

                for (int i = 0; i < sheet.Rows.Count; i++)
                {
                    if (sheet.Rows[i].Tag == null)
                        continue;
                    if (sheet.Rows[i].Tag.ToString() == begin_tag)
                    {
                        content = i;
                        break;
                    }
                }

                for (int i = sheet.Rows.Count - 1; i >= 0; i--)
                {
                    if (sheet.Rows[i].Tag == null)
                        continue;
                    if (sheet.Rows[i].Tag.ToString() == end_tag)
                    {
                        pageEnd = i;
                        break;
                    }
                }

                // Counts the rows strictly between the two bounds; e.g. content 3 and pageEnd 10
                // give 6. When a tag is missing the result is not a row count.
                contentCount = pageEnd - content - 1;
            }
        }

        /// <summary>
        /// 设置关系单元格
        /// </summary>
        protected virtual void SetRelationCol()
        {
            SheetView sheet = this.InputControl.Cell.CellActiveSheet;

            int startrow, startcol, rsize, csize;

            // Tags every selected cell as a relation cell with value 1 and adds the relation note.
            // For list reports only rows strictly inside the content zone are tagged, using the
            // same bounds as AddNormColumn; other rows are skipped without a message.
            this.InputControl.Cell.GetSelection(out startrow, out startcol, out rsize, out csize);

            RPTTYPE type = NormUtility.GetRPTViewType(sheet);

            for (int i = startrow; i < startrow + rsize; i++)
            {

                for (int j = startcol; j < startcol + csize; j++)
                {
                    if (type == RPTTYPE.LIST)
                    {
                        if (i > content && i < pageEnd)
                        {

                            BizUIS.cellUtility.AddSheetTagItem(sheet, i, j, "@RPTRELATION", "1");

                            sheet.SetNote(i, j, "关系");
                        }

                    }
                    else
                    {
                        BizUIS.cellUtility.AddSheetTagItem(sheet, i, j, "@RPTRELATION", "1");

                        sheet.SetNote(i, j, "关系");
                    }


                }
            }
        }

        /// <summary>
        /// 设置关系单元格备注
        /// </summary>
        public void SetRelationNote()
        {
            // Puts the relation note back on every cell that carries a relation tag, using the
            // coordinates stored in each tag; a null array leaves the sheet unchanged.
            TagerStruct[] tags = RPTRelationStructs;

            if (tags != null)
            {
                SheetView sheet = this.InputControl.Cell.CellActiveSheet;
                for (int i = 0; i < tags.Length; i++)
                {
                    int row = tags[i].X;
                    int col = tags[i].Y;

                    sheet.SetNote(row, col, "关系");
                }
            }
        }

        /// <summary>
        /// 保存定义在报表中
        /// </summary>
        public TagerStruct[] RPTSaveStructs
        {
            get
            {
                // Read from the active sheet on every access, so the result follows each edit;
                // nothing is cached.
                SheetView sheet = this.InputControl.Cell.CellActiveSheet;
                return NormUtility.GetRPTSaveStructs(sheet);
            }
        }

        /// <summary>
        /// 关系定义在报表中
        /// </summary>
        public TagerStruct[] RPTRelationStructs
        {
            get
            {
                // Works like RPTSaveStructs but for relation tags; SetRelationNote reads it.
                SheetView sheet = this.InputControl.Cell.CellActiveSheet;
                return NormUtility.GetRPTRelationStructs(sheet);
            }
        }
    }
}

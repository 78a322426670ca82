/*
 * Lets a user link main-table columns to child-table columns, and converts those links to and from
 * an XML string. The caller passes three lists of "value:text" strings plus any earlier XML. On
 * load the toolbar is built and that XML, if any, is replayed through DeSerialize, which adds rows
 * with NewAdd and selects their items. Each link is a RelationCondition row held as a child of
 * panel pl, stacked top to bottom, and picking a child table refills that row's column list. On
 * OK, JudgeMehtod validates the rows, Serialize builds the XML, and the result is left in StrXml.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using Cyroto.Client;

namespace ManyGridDesign
{
    public partial class FormRelationCondition : Form
    {
        /// <summary>
        /// Main-table columns as "TABLE.COL:text" strings. Every entry must contain a colon,
        /// because NewAdd reads part [1] after splitting on it. DeSerialize also takes the table
        /// name from entry 0 only.
        /// </summary>
        ArrayList al = new ArrayList(); //主表列
        /// <summary>
        /// Child tables as "TABLE:text" strings. The value part is what rows store and what column
        /// entries are matched against.
        /// </summary>
        ArrayList alSonTable = new ArrayList(); //子表
        /// <summary>
        /// Child-table columns as "TABLE.COL:text" strings. A table's columns are the entries whose
        /// part before the first '.' equals that table's value.
        /// </summary>
        ArrayList alSonTableCol = new ArrayList(); //子表列

        /// <summary>
        /// Earlier XML handed in by the caller. An empty string means there are no rows to restore.
        /// </summary>
        string Xml = string.Empty;
        /// <summary>
        /// Backing field for StrXml. It stays empty unless OK passes validation.
        /// </summary>
        string str_Xml = string.Empty;

        /// <summary>
        /// The lists are kept by reference, not copied, so entry order here fixes item indexes in
        /// every row's drop-downs. DeSerialize relies on that order.
        /// </summary>
        public FormRelationCondition(ArrayList al, ArrayList alSonTable, ArrayList alSonTableCol, string Xml)
        {
            InitializeComponent();

            this.al = al;
            this.alSonTable = alSonTable;
            this.alSonTableCol = alSonTableCol;
            this.Xml = Xml;
        }

        #region FormRelationCondition_Load
        private void FormRelationCondition_Load(object sender, EventArgs e)
        {
            // Runs before DeSerialize so the toolbar exists when saved rows are added.
            LoadToolBar();

            if (Xml != string.Empty)
            {
                DeSerialize(Xml);
            }
        }
        #endregion

        #region LoadToolBar
        private void LoadToolBar()
        {
            //分割符
            ToolStripSeparator MySeparator = new ToolStripSeparator();

            //增加
            ToolStripButton MyBtn_New = new ToolStripButton(ToolText.New, Picture.New);
            MyBtn_New.ToolTipText = ToolText.New;
            MyBtn_New.Click += new EventHandler(btn_Add_Click);
            MyToolStrip.Items.Add(MyBtn_New);

            //删除
            ToolStripButton MyBtn_Del = new ToolStripButton(ToolText.Del, Picture.Del);
            MyBtn_Del.ToolTipText = ToolText.Del;
            MyBtn_Del.Click += new EventHandler(btn_Del_Click);
            MyToolStrip.Items.Add(MyBtn_Del);

            //退出
            ToolStripButton MyBtn_Quit = new ToolStripButton(ToolText.Quit, Picture.Quit);
            MyBtn_Quit.ToolTipText = ToolText.Quit;
            MyBtn_Quit.Click += new EventHandler(btn_Quit_Click);
            MyToolStrip.Items.Add(MyBtn_Quit);
        }
        #endregion

        #region btn_Quit_Click
        /// <summary>
        /// Shares the Cancel path, so the form just closes and StrXml keeps its previous value.
        /// </summary>
        private void btn_Quit_Click(object sender, EventArgs e)
        {
            btn_Cancle_Click(sender, e);
        }
        #endregion

        #region btn_Del_Click
        /// <summary>
        /// Deletes the row whose child control has focus, then re-stacks the remaining rows.
        /// </summary>
        private void btn_Del_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < pl.Controls.Count; i++)
            {
                for (int j = 0; j < pl.Controls[i].Controls.Count; j++)
                {
                    // RemoveAt shifts later rows down by one index. The break leaves only the
                    // inner loop, so scanning continues at the same i, which now holds the next
                    // row.
                    if (pl.Controls[i].Controls[j].Focused == true)
                    { Control c = pl.Controls[i]; pl.Controls.RemoveAt(i); c.Dispose(); break; }
                }
            }

            //如果pl中没有东西，将pl_Top.Visible设置为false
            if (pl.Controls.Count == 0)
            {
                // Hides the column header strip once no rows are left. NewAdd shows it again.
                pl_Top.Visible = false;
            }
            else
            {
                for (int i = 0; i < pl.Controls.Count; i++)
                {
                    if (i == 0)
                    { pl.Controls[i].Location = new Point(2, 1); }
                    else
                    {
                        // Each row sits 2 pixels below the previous row's Bottom. With rows 25
                        // pixels high, the first goes at y=1 with Bottom 26, so the second goes at
                        // y=28.
                        int y = pl.Controls[i - 1].Bottom + 2;
                        pl.Controls[i].Location = new Point(2, y);
                    }
                }
            }
        }

        #endregion

        #region btn_Add_Click
        private void btn_Add_Click(object sender, EventArgs e)
        {
            NewAdd();
        }

        /// <summary>
        /// Appends one empty row below the last one and fills its main-column and child-table
        /// lists. The child-column list stays empty until a table is picked.
        /// </summary>
        private void NewAdd()
        {
            pl_Top.Visible = true;

            //实例化一个关系条件
            RelationCondition rc = new RelationCondition();

            #region 设置位置

            // Read before the add, so it serves both as the stacking reference and as the numeric
            // suffix of the row's Name.
            int count = pl.Controls.Count;

            if (count > 0)
            {
                int _y = pl.Controls[count - 1].Bottom + 2;

                // New rows use x=15, while btn_Del_Click re-stacks rows at x=2.
                rc.Location = new Point(15, _y);
            }
            else
            {
                rc.Location = new Point(15, 1);
            }
            #endregion

            //设置名称
            rc.Name = "rc" + count.ToString();

            //设置主表列的值
            for (int i = 0; i < al.Count; i++)
            {
                Selection sel = new Selection();
                // "ORDERS.ID:Order Id" gives Text "ORDER ID" and Value "ORDERS.ID". Both are
                // upper-cased, so later matches compare upper-case strings.
                sel.Text = al[i].ToString().Split(':')[1].Trim().ToUpper();
                sel.Value = al[i].ToString().Split(':')[0].Trim().ToUpper();
                rc.cmb_MainGridCol.Items.Add(sel);
            }

            //设置子表的值
            for (int i = 0; i < alSonTable.Count; i++)
            {
                Selection sel = new Selection();
                sel.Text = alSonTable[i].ToString().Split(':')[1].Trim().ToUpper();
                sel.Value = alSonTable[i].ToString().Split(':')[0].Trim().ToUpper();
                rc.cmb_SonGridName.Items.Add(sel);
            }
            // Wired per row. The handler finds its row through the sender's Parent, so one handler
            // serves every row.
            rc.cmb_SonGridName.SelectedIndexChanged += new EventHandler(cmb_SonGridName_SelectedIndexChanged);

            // Items are added in list order, so item k of each combo corresponds to entry k of its
            // source list.
            pl.Controls.Add(rc);
        }
        #endregion

        #region cmb_SonGridCol_SelectedIndexChanged
        /// <summary>
        /// Finds the child-column entry whose text part equals the selected item's string form,
        /// then sets SelectedValue to that entry's value part. If nothing matches, columnValue stays empty.
        /// </summary>
        private void cmb_SonGridCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            RelationCondition rc = new RelationCondition();
            ComboBox cmb = (ComboBox)sender;
            rc = cmb.Parent as RelationCondition;
            if (cmb.SelectedItem == null) { }
            else
            {
                string selectedText = cmb.SelectedItem.ToString();
                string columnValue = string.Empty;
                for (int i = 0; i < alSonTableCol.Count; i++)
                {
                    if (selectedText.Trim().ToUpper() == alSonTableCol[i].ToString().Split(':')[1].Trim().ToUpper())
                    {
                        columnValue = alSonTableCol[i].ToString().Split(':')[0].Trim().ToUpper();
                        break;
                    }
                }
                rc.cmb_SonGridCol.SelectedValue = columnValue;
            }
        }
        #endregion

        #region cmb_SonGridName_SelectedIndexChanged
        private void cmb_SonGridName_SelectedIndexChanged(object sender, EventArgs e)
        {
            RelationCondition rc = new RelationCondition();

            ComboBox cmb = (ComboBox)sender;
            rc = cmb.Parent as RelationCondition;
            // Cleared before the null check, so clearing the table selection also empties the
            // column list and blanks the row's column choice.
            rc.cmb_SonGridCol.Items.Clear();
            if (cmb.SelectedItem == null) { }
            else
            {
                // Value is the table name, e.g. "LINES". The loop keeps only "LINES.xxx" entries,
                // in their alSonTableCol order, which DeSerialize later depends on.
                Selection s = rc.cmb_SonGridName.SelectedItem as Selection;
                string s_Text = s.Value;

                for (int i = 0; i < alSonTableCol.Count; i++)
                {
                    if (alSonTableCol[i].ToString().Split('.')[0].ToUpper().Trim() == s_Text)
                    {
                        Selection sel = new Selection();
                        sel.Text = alSonTableCol[i].ToString().Split(':')[1].Trim().ToUpper();
                        sel.Value = alSonTableCol[i].ToString().Split(':')[0].Trim().ToUpper();
                        rc.cmb_SonGridCol.Items.Add(sel);
                    }
                }
            }
        }
        #endregion

        #region btn_Ok_Click
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // An empty result means every row passed. Otherwise only the first problem is shown
            // and the dialog stays open.
            string sMsg = JudgeMehtod();
            if (sMsg.Trim() != string.Empty)
            {
                FrameManager.ShowWarning(sMsg);
                return;
            }

            string s = Serialize();
            if (s != string.Empty)
            {
                StrXml = s;
                // Setting DialogResult on a modally shown form closes it. The caller then reads
                // StrXml.
                DialogResult = DialogResult.OK;
            }
        }
        #endregion

        #region JudgeMehtod
        /// <summary>
        /// Checks rows in order and returns the first problem message, or an empty string when all
        /// rows are filled and each child column belongs to its row's child table.
        /// </summary>
        private string JudgeMehtod()
        {
            string sMsg = string.Empty;

            RelationCondition rc = new RelationCondition();

            for (int i = 0; i < pl.Controls.Count; i++)
            {
                rc = pl.Controls[i] as RelationCondition;

                if (rc.cmb_MainGridCol.Text == string.Empty || rc.cmb_SonGridCol.Text == string.Empty || rc.cmb_SonGridName.Text == string.Empty)
                {
                    sMsg += "请检查控件是否为空"; return sMsg;
                }

                // SelectedItem can be null even when Text is non-empty, when the shown text is not
                // one of the combo's items.
                Selection sCol = rc.cmb_SonGridCol.SelectedItem as Selection;

                Selection sName = rc.cmb_SonGridName.SelectedItem as Selection;

                if (sCol == null)
                {
                    sMsg = sMsg + rc.cmb_SonGridCol.Text + "不属于" + sName.Text + "表,请重新选择一次子表列;";

                    return sMsg;
                }

                // Compares table prefixes. For example, Value "LINES.QTY" against table Value
                // "LINES" passes, but "ORDERS.QTY" fails.
                if (sCol.Value.Split('.')[0].Trim().ToUpper() != sName.Value.Split('.')[0].Trim().ToUpper())
                {
                    sMsg = sMsg + sCol.Text + "不属于" + sName.Text + "表,请重新选择一次子表列;";
                    return sMsg;
                }
            }
            return sMsg;
        }
        #endregion

        #region 获取输出的XML
        /// <summary>
        /// Produces a RELATIONS document: a fixed GLB_PROPERTIES header, then one ITEMS/ITEM
        /// element per row in panel order. A row linking ORDERS.ID to LINES.ORDER_ID yields
        /// "ORDERS.ID=LINES.ORDER_ID". Rows must already have passed JudgeMehtod, since selected
        /// items are read without null checks.
        /// </summary>
        public string Serialize()
        {
            RelationCondition rc = new RelationCondition();

            //构造XML
            string xmlStr = "<RELATIONS> " +
                            "<GLB_PROPERTIES> " +
                            "<NAME></NAME>  <NAME></NAME> " +
                            "<VALUE></VALUE> <VALUE>CARDVIEW</VALUE> </GLB_PROPERTIES>";
            for (int i = 0; i < pl.Controls.Count; i++)
            {
                rc = pl.Controls[i] as RelationCondition;

                Selection s_MainCol = rc.cmb_MainGridCol.SelectedItem as Selection; //主表列

                Selection s_SonCol = rc.cmb_SonGridCol.SelectedItem as Selection; //子表列

                xmlStr += "\r\n<ITEMS> \r\n" +
                        "<ITEM>" + s_MainCol.Value.Trim().ToUpper() + "=" + s_SonCol.Value.Trim().ToUpper() + "</ITEM>\r\n</ITEMS> ";
            }
            xmlStr += "\r\n" +
                     "</RELATIONS>\r\n";
            return xmlStr;
        }
        #endregion

        #region 反序列化
        /// <summary>
        /// Rebuilds one row per ITEM whose child table is in alSonTable. Items naming other child
        /// tables are skipped silently.
        /// </summary>
        public void DeSerialize(string Xml)
        {
            XmlNodeList xnl_Items = XmlCoder.GetNodeList(Xml, "ITEMS");

            //先判断能否匹配相应的表列
            if (xnl_Items != null && xnl_Items.Count > 0)
            {
                for (int i = 0; i < xnl_Items.Count; i++)
                {
                    string str_Item = XmlCoder.GetFistNodeInnerText(xnl_Items[i].OuterXml, "ITEM");

                    string str_MainCol = str_Item.Split('=')[0].Split('.')[0].Trim().ToUpper(); //主表列

                    string str_SonTable = str_Item.Split('=')[1].Split('.')[0].Trim().ToUpper(); //子表

                    // The main-column table must equal the table of al's first entry, so al must
                    // not be empty. On a mismatch a warning is shown and processing stops, and
                    // rows already restored remain.
                    if (str_MainCol != al[0].ToString().Split('.')[0].Trim().ToUpper())
                    {
                        FrameManager.ShowWarning("数据出错！");
                        return;
                    }

                    bool bl_JudgeSonTable = false;
                    for (int j = 0; j < alSonTable.Count; j++)
                    {
                        if (str_SonTable == alSonTable[j].ToString().Split(':')[0].Trim().ToUpper())
                        {
                            bl_JudgeSonTable = true;
                            break;
                        }
                    }
                    if (bl_JudgeSonTable)
                    {
                        //匹配相应的主表列
                        NewAdd();

                        // NewAdd always appends, so the last control is the row just created.
                        RelationCondition rc = pl.Controls[pl.Controls.Count - 1] as RelationCondition;

                        Selection sMainCol = new Selection();
                        sMainCol.Value = str_Item.Split('=')[0].Trim().ToUpper();
                        for (int k = 0; k < al.Count; k++)
                        {
                            if (sMainCol.Value == al[k].ToString().Split(':')[0].Trim().ToUpper())
                            {
                                sMainCol.Text = al[k].ToString().Split(':')[1].Trim().ToUpper();
                                // Index k is valid here because NewAdd filled this combo from al
                                // in the same order.
                                rc.cmb_MainGridCol.SelectedItem = rc.cmb_MainGridCol.Items[k];
                                break;
                            }
                        }


                        Selection sSonName = new Selection();
                        sSonName.Value = str_Item.Split('=')[1].ToString().Split('.')[0].Trim().ToUpper();
                        for (int k = 0; k < alSonTable.Count; k++)
                        {
                            if (sSonName.Value == alSonTable[k].ToString().Split(':')[0].Trim().ToUpper())
                            {
                                sSonName.Text = alSonTable[k].ToString().Split(':')[1].Trim().ToUpper();
                                // Selecting the table fires cmb_SonGridName_SelectedIndexChanged,
                                // which refills cmb_SonGridCol before the column is matched below.
                                rc.cmb_SonGridName.SelectedItem = rc.cmb_SonGridName.Items[k];
                                break;
                            }
                        }

                        Selection sSonCol = new Selection();
                        sSonCol.Value = str_Item.Split('=')[1].Trim().ToUpper();
                        // Rebuilds that same filtered list in the same order, so index j here
                        // matches Items[j] in cmb_SonGridCol.
                        ArrayList al_TableCol = new ArrayList();
                        for (int j = 0; j < alSonTableCol.Count; j++)
                        {
                            string s = alSonTableCol[j].ToString().Split(':')[0].ToString().Trim().ToUpper();
                            s = s.Split('.')[0].ToString();
                            if (sSonCol.Value.Split('.')[0].Trim().ToUpper() == s)
                            {
                                al_TableCol.Add(alSonTableCol[j].ToString());
                            }
                        }

                        for (int j = 0; j < al_TableCol.Count; j++)
                        {
                            if (sSonCol.Value == al_TableCol[j].ToString().Split(':')[0].ToString().Trim().ToUpper())
                            {
                                sSonCol.Text = al_TableCol[j].ToString().Split(':')[1].Trim().ToUpper();
                                rc.cmb_SonGridCol.SelectedItem = rc.cmb_SonGridCol.Items[j];
                                break;
                            }
                        }

                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The XML produced on OK, read by the caller after the dialog returns. It remains empty if
        /// the user cancels.
        /// </summary>
        public string StrXml
        {
            get { return str_Xml; }
            set { str_Xml = value; }
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel and makes it the form's
        /// CancelButton, so Esc takes this path too.
        /// </summary>
        private void btn_Cancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }

}

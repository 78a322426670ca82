/*
 * Lets the user map fields of one or more source tables onto fields of target input-form tables on
 * an AddFlow diagram. InitFromTable draws the source tables on the left from Tables. Picking a
 * form in buttonEdit_Ref, or loading saved XML, draws target tables on the right. Both record the
 * field nodes for each table so later code can find a field by its "table.column" tag. Links drawn
 * in action mode get an action type from the ActionType dialog, and links drawn in relation mode
 * get the "@RELATION" tag; Check, Serialize and DeSerialize all work from the target side, walking
 * the links that end at target field nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Client.NewBizUIS;
using Cyroto.Client.DicBrowser;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using Cyroto.Common.ContextCache;
using Lassalle.Flow;
using Cyroto.Common.Split;
using Cyroto.Bases;
using ClassBases = Cyroto.Bases.ClassBases;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class ActionVIew : CyrotoForm
    {
        private DataSet _MarkSet;

        public DataSet MarkSet
        {
            get { return _MarkSet; }
            set { _MarkSet = value; }
        }

        /// <summary>
        /// Names of the source tables that InitFromTable draws; when it is null, InitFromTable
        /// draws nothing.
        /// </summary>
        private List<string> _Tables;

        public List<string> Tables
        {
            get { return _Tables; }
            set { _Tables = value; }
        }
        /// <summary>
        /// Vertical position where the next target table is drawn. InitToTable moves it past each
        /// table it adds, so target tables stack downward at x 280 in the order they are added.
        /// </summary>
        private float ToTop = 20f;
        private string _MainType = "";

        /// <summary>
        /// Written unchanged into the MAINTYPE column of every row that Serialize produces.
        /// </summary>
        public string MainType
        {
            get { return _MainType; }
            set { _MainType = value; }
        }
        /// <summary>
        /// 原表单
        /// </summary>
        private Dictionary<string, List<Node>> FromTbls = new Dictionary<string, List<Node>>();

        /// <summary>
        /// 目标表单
        /// </summary>
        private Dictionary<string, List<Node>> ToTbls = new Dictionary<string, List<Node>>();

        /// <summary>
        /// Context menu items whose Enabled state addFlow_Tables_SelectionChange keeps in step with
        /// the selected diagram item; their Tag strings choose the command in excute.
        /// </summary>
        ToolStripMenuItem DelItem;
        ToolStripMenuItem ProItem;
        /// <summary>
        /// Builds the right-click menu for the diagram and hooks the selection, key, link-added and
        /// double-click events of the inner AddFlow control; the two-argument constructor runs this
        /// first.
        /// </summary>
        public ActionVIew()
        {
            InitializeComponent();
            ContextMenuStrip menu = new ContextMenuStrip();
            this.DelItem = new ToolStripMenuItem();
            DelItem.Text = "删除";
            DelItem.Tag = "@DEL";
            DelItem.Click += new EventHandler(item_Click);
            menu.Items.Add(DelItem);
            this.ProItem = new ToolStripMenuItem();
            ProItem.Text = "设置";
            ProItem.Tag = "@SET";
            ProItem.Click += new EventHandler(item_Click);
            menu.Items.Add(ProItem);
            this.FlowControl.addFlow_Tables.ContextMenuStrip = menu;
            this.FlowControl.addFlow_Tables.SelectionChange += new Lassalle.Flow.AddFlow.SelectionChangeEventHandler(addFlow_Tables_SelectionChange);
            this.FlowControl.addFlow_Tables.KeyDown += new KeyEventHandler(addFlow_Tables_KeyDown);
            this.FlowControl.addFlow_Tables.AfterAddLink += new Lassalle.Flow.AddFlow.AfterAddLinkEventHandler(addFlow_Tables_AfterAddLink);
            this.FlowControl.addFlow_Tables.DoubleClick += new EventHandler(addFlow_Tables_DoubleClick);
        }


        /// <summary>
        /// Stores the data set and the source table names; nothing is drawn until InitFromTable is
        /// called afterwards.
        /// </summary>
        public ActionVIew(System.Data.DataSet MarkSet, List<string> Tbls)
            : this()
        {
            this.MarkSet = MarkSet;
            Tables = Tbls;
        }

        /// <summary>
        /// The Delete key removes the selected link or node; with nothing selected the key is
        /// ignored.
        /// </summary>
        private void addFlow_Tables_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.FlowControl.addFlow_Tables.SelectedItem == null)
            {
                return;
            }
            if (e.KeyCode == Keys.Delete)
            {
                DelFlow();
            }
        }
        /// <summary>
        /// Shared click handler for both menu items. It reads the item's Tag and hands it to
        /// excute, so any new menu item needs a matching tag there.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            if (this.FlowControl.addFlow_Tables.SelectedItem == null)
            {
                return;
            }
            ToolStripItem item = sender as ToolStripItem;
            if (item.Tag == null)
            {
                return;
            }
            string tag = item.Tag.ToString();
            excute(tag);
        }
        private void excute(string tager)
        {
            if (tager == "@DEL")
            {
                this.DelFlow();
            }
            if (tager == "@SET")
            {
                this.SetLinkType();
            }
        }
        /// <summary>
        /// Delete is offered for any link or node. Set is offered only for a tagged link that is
        /// not a relation, because a relation has no action type to change. An empty selection
        /// disables Delete and leaves Set as it was.
        /// </summary>
        private void addFlow_Tables_SelectionChange(object sender, Lassalle.Flow.SelectionChangeArgs e)
        {
            if (e.Item == null)
            {
                this.DelItem.Enabled = false;
            }
            else
            {
                if (e.Item.GetType() == typeof(Link) || e.Item.GetType() == typeof(Node))
                {
                    this.DelItem.Enabled = true;
                }
                else
                {
                    this.DelItem.Enabled = false;
                }

                if (e.Item.GetType() == typeof(Link) && e.Item.Tag != null)
                {
                    if (e.Item.Tag.ToString() != @"@RELATION")
                    {
                        this.ProItem.Enabled = true;
                    }
                    else
                    {
                        this.ProItem.Enabled = false;
                    }
                }
                else
                {
                    this.ProItem.Enabled = false;
                }

            }

        }

        /// <summary>
        /// Double-clicking an action link reopens its action type. A relation link instead shows
        /// both ends, each as field text plus its "table.column" tag, joined by " = ". Untagged
        /// links and nodes are ignored.
        /// </summary>
        private void addFlow_Tables_DoubleClick(object sender, EventArgs e)
        {
            if (this.FlowControl.addFlow_Tables.SelectedItem == null)
            {
                return;
            }
            if (this.FlowControl.addFlow_Tables.SelectedItem.GetType() == typeof(Link) && this.FlowControl.addFlow_Tables.SelectedItem.Tag != null)
            {
                if (this.FlowControl.addFlow_Tables.SelectedItem.Tag.ToString() != @"@RELATION")
                {
                    SetLinkType();
                }
                else
                {
                    Link l = this.FlowControl.addFlow_Tables.SelectedItem as Link;
                    string from = l.Org.Text + "【" + l.Org.Tag.ToString() + "】";
                    string to = l.Dst.Text + "【" + l.Dst.Tag.ToString() + "】";

                    ClassBases.MessageBoxs.ShowString(from + " = " + to);
                }
            }


        }
        /// <summary>
        /// Runs after the user draws a link, so the new link takes its tag and style from the
        /// current radio mode.
        /// </summary>
        private void addFlow_Tables_AfterAddLink(object sender, AfterAddLinkEventArgs e)
        {
            SetLink(e);
        }
        /// <summary>
        /// Lets the user pick an input form from the NORMINPUT tree, looks up its table in
        /// SYS_NORM_INPUT and draws that table as a new target. Each pick adds another target table
        /// below the earlier ones.
        /// </summary>
        private void buttonEdit_Ref_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            /// 参照录入表单
            TreeDialog dlg = new TreeDialog();
            dlg.TreeName = "NORMINPUT";
            dlg.TypeFlag = "@INPUT";
            dlg.TypeFlagDesc = "录入表单";
            BizCommon.SetWinFormPosition(dlg, this.buttonEdit_Ref, false);
            dlg.ShowDialog();
            if (dlg.DialogResult != DialogResult.OK)
            {
                return;
            }
            Selection se = dlg.ReturnNode.Tag as Selection;
            string id = se.ID;
            // Single quotes in the id are doubled so the value stays inside the SQL string
            // literal.
            string sql = "select TABLENAME,DESCRIPTION FROM SYS_NORM_INPUT WHERE ID = '" + (id == null ? id : id.Replace("'", "''")) + "'";
            DataSet set = DACClient.GetDataSet(sql);
            DataTable t = set.Tables[0];
            // No row for the chosen id means there is no table to draw, so the user is warned and
            // the diagram is left unchanged.
            if (t.Rows.Count == 0)
            {
                ClassBases.MessageBoxs.ShowWarningMessage("内容为空，不能参照引用。");
                return;
            }
            string TableName = t.Rows[0]["TABLENAME"].ToString();
            string TableDesc = t.Rows[0]["DESCRIPTION"].ToString();
            InitToTable(TableName);


        }

        /// <summary>
        /// The dialog closes with OK only after Check passes; otherwise the warning is shown and
        /// the dialog stays open.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            string Mess;
            if (!Check(out Mess))
            {
                ClassBases.MessageBoxs.ShowWarningMessage(Mess);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private bool Check(out string mess)
        {
            mess = "";
            int num = 0;
            bool flag = true;
            string[] tbl = new string[this.ToTbls.Count];
            this.ToTbls.Keys.CopyTo(tbl, 0);
            for (int i = 0; i < tbl.Length; i++)
            {
                string TableName = tbl[i];
                List<Node> nodes = this.ToTbls[TableName];
                bool haveAction = false;
                bool haveLink = false;
                for (int j = 0; j < nodes.Count; j++)
                {
                    Node node = nodes[j];
                    if (node.InLinks == null) continue;
                    if (node.InLinks.Count > 0)
                    {

                        foreach (Link link in node.InLinks)
                        {

                            if (link.Tag != null && link.Tag.ToString() == @"@RELATION")
                            {
                                haveLink = true;
                            }
                            else if (link.Tag != null && link.Tag.ToString() != @"@RELATION")
                            {
                                haveAction = true;
                            }
                        }
                    }
                    // Once both kinds of link are found, the remaining fields of this table need
                    // not be scanned.
                    if (haveAction && haveLink) break;
                }
                if (!haveLink || !haveAction)
                {
                    num++;
                    mess += num + " 请设计目标表的动作和关系，缺一不可。提示：蓝色连线的是动作，红色连线的是关系。\r\n";
                    flag = false;
                    return flag;
                }
            }
            return flag;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Draws each source table from Tables at x 20, with one field node per dictionary column.
        /// It tags each field "table.column" and records the nodes in FromTbls, replacing any
        /// earlier dictionary entries.
        /// </summary>
        public virtual void InitFromTable()
        {
            if (this.Tables == null)
            {
                return;
            }

            FromTbls.Clear();
            float top = 20;
            for (int i = 0; i < this.Tables.Count; i++)
            {
                List<Node> list = new List<Node>();
                string tabelName = this.Tables[i];
                string tableText = tabelName;
                string tableCode = tabelName;
                // The table description from the cached dictionary becomes the caption, or the
                // table name if there is none; the caption reads "description[name]".
                DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + tabelName + "'");
                if (rows.Length > 0)
                {
                    tableText = rows[0]["DESCRIPTION"].ToString();
                }
                string tableTag = tableText + "[" + tableCode + "]";
                DataRow[] columns = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + tabelName + "'");
                // Table height grows with the column count. With FieldHeight 24, as set in the
                // designer, five columns give 5 * 28 + 64 = 204, and the next table then starts at
                // top 20 + 204 + 64 = 288.
                float height = columns.Length * (FlowControl.FieldHeight + 4) + 64;
                Node tnode = FlowControl.AddTable(tableTag, 20, top + 16, 200, height);
                top = top + height + 64;
                for (int j = 0; j < columns.Length; j++)
                {
                    string col = columns[j]["COLNAME"].ToString();
                    string colText = columns[j]["DESCRIPTION"].ToString();
                    System.Drawing.Color c = System.Drawing.Color.Transparent;

                    // Source fields pass the opposite flag pair to the one target fields pass in
                    // InitToTable.
                    Node Fnode = FlowControl.AddField(tnode, colText, false, true, c);
                    if (!list.Contains(Fnode))
                    {
                        list.Add(Fnode);
                    }
                    // The "table.column" tag is the key that GetFromNode matches and that
                    // Serialize splits on "." into FROMTBL and FROMCOL.
                    Fnode.Tag = tabelName + "." + col;
                }
                if (!this.FromTbls.ContainsKey(tabelName))
                {
                    this.FromTbls.Add(tabelName, list);
                }
            }
        }
        /// <summary>
        /// Draws one target table at x 280 below earlier target tables and tags each field
        /// "table.column". It records the nodes under the table name in ToTbls; if that name is
        /// already present, the new nodes are appended to the earlier node list.
        /// </summary>
        public virtual void InitToTable(string TableName)
        {

            List<Node> list = new List<Node>();
            string tabelName = TableName;
            string tableText = tabelName;
            DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + tabelName + "'");
            if (rows.Length > 0)
            {
                tableText = rows[0]["DESCRIPTION"].ToString();
            }
            string tableTag = tableText + "[" + TableName + "]";
            DataRow[] columns = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + tabelName + "'");
            float height = columns.Length * (FlowControl.FieldHeight + 4) + 64;
            Node tnode = FlowControl.AddTable(tableTag, 280, ToTop + 16, 200, height);
            ToTop = ToTop + height + 64;
            for (int j = 0; j < columns.Length; j++)
            {
                string col = columns[j]["COLNAME"].ToString();
                string colText = columns[j]["DESCRIPTION"].ToString();
                System.Drawing.Color c = System.Drawing.Color.Transparent;

                Node Fnode = FlowControl.AddField(tnode, colText, true, false, c);
                Fnode.Tag = tabelName + "." + col;
                if (!list.Contains(Fnode))
                {
                    list.Add(Fnode);
                }
            }
            if (!this.ToTbls.ContainsKey(tabelName))
            {
                this.ToTbls.Add(tabelName, list);
            }
            else
            {
                this.ToTbls[tabelName].AddRange(list);
            }

        }
        /// <summary>
        /// Reopens the ActionType dialog preset to the selected link's current tag and stores the
        /// chosen value as the new tag; cancelling leaves the tag unchanged. Callers reach it only
        /// for tagged links that are not relations.
        /// </summary>
        private void SetLinkType()
        {

            if (this.FlowControl.addFlow_Tables.SelectedItem == null)
            {
                return;
            }
            string tag = this.FlowControl.addFlow_Tables.SelectedItem.Tag.ToString();
            Link link = this.FlowControl.addFlow_Tables.SelectedItem as Link;
            ActionType type = new ActionType();
            type.comboBox_Type.SelectedValue = tag;
            type.ShowDialog();
            if (type.DialogResult != DialogResult.OK)
            {
                return;
            }
            link.Tag = type.ReturnValue;
        }

        private void SetLink(AfterAddLinkEventArgs e)
        {
            // A link that already carries a tag is left as it is.
            if (e.Link.Tag == null && this.radioButton_Action.Checked)
            {
                ActionType type = new ActionType();
                type.ShowDialog();
                if (type.DialogResult != DialogResult.OK)
                {
                    return;
                }
                e.Link.Tag = type.ReturnValue;
                e.Link.Line.Style = LineStyle.HV;
                e.Link.DrawColor = System.Drawing.Color.Blue;
                e.Link.ArrowDst = new Arrow(ArrowStyle.Triangle, ArrowSize.Large, ArrowAngle.deg15, true);
                e.Link.Refresh();
            }
            else if (e.Link.Tag == null && this.radioButton_Relation.Checked)
            {
                e.Link.Tag = "@RELATION";
                e.Link.Line.Style = LineStyle.Database;
                e.Link.DrawColor = System.Drawing.Color.Red;
                e.Link.ArrowDst = new Arrow(ArrowStyle.Arrow, ArrowSize.Medium, ArrowAngle.deg15, false);
                e.Link.ArrowOrg = new Arrow(ArrowStyle.Arrow, ArrowSize.Medium, ArrowAngle.deg15, false);
                e.Link.Refresh();
            }
        }

        /// <summary>
        /// Deletes the selected item when it is a link or a node.
        /// </summary>
        private void DelFlow()
        {
            if (this.FlowControl.addFlow_Tables.SelectedItem != null)
            {
                if (this.FlowControl.addFlow_Tables.SelectedItem.GetType() == typeof(Link))
                {
                    this.FlowControl.addFlow_Tables.DeleteSel();
                }
            }

            if (this.FlowControl.addFlow_Tables.SelectedItem != null)
            {
                if (this.FlowControl.addFlow_Tables.SelectedItem.GetType() == typeof(Node))
                {
                    this.FlowControl.addFlow_Tables.DeleteSel();
                }
            }
        }
        public string Serialize()
        {
            DataSet set = NormUtility.GetActionStruct();
            string[] tbl = new string[this.ToTbls.Count];
            this.ToTbls.Keys.CopyTo(tbl, 0);
            for (int i = 0; i < tbl.Length; i++)
            {
                string TableName = tbl[i];
                List<Node> nodes = this.ToTbls[TableName];
                for (int j = 0; j < nodes.Count; j++)
                {
                    Node node = nodes[j];
                    // Links are read from the target side only, so a link that does not end at a
                    // target field is never saved.
                    if (node.InLinks == null) continue;
                    if (node.InLinks.Count > 0)
                    {

                        foreach (Link link in node.InLinks)
                        {

                            if (link.Tag!=null&&link.Tag.ToString() == @"@RELATION")
                            {
                                string from = link.Org.Tag.ToString();
                                string[] fromArray = Spliter.SplitString(from, ".");
                                string to = link.Dst.Tag.ToString();
                                string[] toArray = Spliter.SplitString(to, ".");
                                DataRow r = set.Tables[0].NewRow();
                                r["FROMTBL"] = fromArray[0];
                                r["FROMCOL"] = fromArray[1];
                                r["TOTBL"] = toArray[0];
                                r["TOCOL"] = toArray[1];
                                r["MAINTYPE"] = this.MainType;
                                r["SUBTYPE"] = link.Tag.ToString();
                                set.Tables[0].Rows.Add(r);
                            }
                            else if (link.Tag != null && link.Tag.ToString() != @"@RELATION")
                            {
                                string from = link.Org.Tag.ToString();
                                string[] fromArray = Spliter.SplitString(from, ".");
                                string to = link.Dst.Tag.ToString();
                                string[] toArray = Spliter.SplitString(to, ".");
                                DataRow r = set.Tables[0].NewRow();
                                r["FROMTBL"] = fromArray[0];
                                r["FROMCOL"] = fromArray[1];
                                r["TOTBL"] = toArray[0];
                                r["TOCOL"] = toArray[1];
                                r["MAINTYPE"] = this.MainType;
                                r["SUBTYPE"] = link.Tag.ToString();
                                set.Tables[0].Rows.Add(r);
                            }

                        }
                    }
                }
            }
            return NormUtility.Serialize(set);
        }
        /// <summary>
        /// Rebuilds target tables and links from XML written by Serialize. It collects the distinct
        /// TOTBL names in order of first appearance, clears ToTbls and redraws each target table.
        /// It then links each saved row's source field to its target field, using the same styling
        /// as SetLink. Source fields are found through FromTbls, so InitFromTable must already have
        /// run. Any exception ends loading with a warning and leaves whatever was drawn so far.
        /// </summary>
        public void DeSerialize(string xml)
        {
            try
            {
                DataSet set = NormUtility.GetActionStruct();
                set = NormUtility.DeSerialize(set, xml);
                List<string> tbls = new List<string>();
                for (int i = 0; i < set.Tables[0].Rows.Count; i++)
                {
                    string toTbl = set.Tables[0].Rows[i]["TOTBL"].ToString();
                    if (!tbls.Contains(toTbl))
                    {
                        tbls.Add(toTbl);
                    }
                }
                this.ToTbls.Clear();
                for (int i = 0; i < tbls.Count; i++)
                {
                    string str = tbls[i];
                    this.InitToTable(str);
                    DataRow[] rows = set.Tables[0].Select("TOTBL = '" + str + "'");
                    for (int j = 0; j < rows.Length; j++)
                    {
                        string FromTblName = rows[j]["FROMTBL"].ToString();
                        string FromColName = rows[j]["FROMCOL"].ToString();
                        string ToTableName = str;
                        string ToColName = rows[j]["TOCOL"].ToString();
                        string SubType = rows[j]["SUBTYPE"].ToString();
                        Node From = this.GetFromNode(FromTblName, FromColName);
                        Node To = this.GetToNode(ToTableName, ToColName);
                        // Rows whose source or target field cannot be found, or that have no
                        // SUBTYPE, are skipped instead of stopping the load.
                        if (From == null || To == null || string.IsNullOrEmpty(SubType)) continue;

                        // The new link has From as its origin and To as its destination, the same
                        // direction Serialize reads.
                        Link ln = To.InLinks.Add(From);
                        if (SubType != @"@RELATION")
                        {
                            ln.Tag = SubType;
                            ln.Line.Style = LineStyle.HV;
                            ln.DrawColor = System.Drawing.Color.Blue;
                            ln.ArrowDst = new Arrow(ArrowStyle.Triangle, ArrowSize.Large, ArrowAngle.deg15, true);
                            ln.Refresh();
                        }
                        else
                        {
                            ln.Tag = @"@RELATION";
                            ln.Line.Style = LineStyle.Database;
                            ln.DrawColor = System.Drawing.Color.Red;
                            ln.ArrowDst = new Arrow(ArrowStyle.Arrow, ArrowSize.Medium, ArrowAngle.deg15, false);
                            ln.ArrowOrg = new Arrow(ArrowStyle.Arrow, ArrowSize.Medium, ArrowAngle.deg15, false);
                            ln.Refresh();
                        }
                    }


                }



            }
            catch (Exception ex)
            {
                ClassBases.MessageBoxs.ShowWarningMessage("加载失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Finds the source field node whose tag equals "tbl.col" by a linear scan. Returns null
        /// when the table is not in FromTbls or no field matches.
        /// </summary>
        private Node GetFromNode(string tbl, string col)
        {
            if (!this.FromTbls.ContainsKey(tbl)) return null;
            List<Node> nodes = this.FromTbls[tbl];
            if (nodes == null) return null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Tag == null) continue;
                if (nodes[i].Tag.ToString() == tbl + "." + col)
                {
                    return nodes[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Same lookup as GetFromNode, over the target tables in ToTbls.
        /// </summary>
        private Node GetToNode(string tbl, string col)
        {
            if (!this.ToTbls.ContainsKey(tbl)) return null;
            List<Node> nodes = this.ToTbls[tbl];
            if (nodes == null) return null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Tag == null) continue;
                if (nodes[i].Tag.ToString() == tbl + "." + col)
                {
                    return nodes[i];
                }
            }
            return null;
        }
    }
}

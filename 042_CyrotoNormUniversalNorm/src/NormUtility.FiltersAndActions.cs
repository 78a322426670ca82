/*
 * Turns query filter panels made of NormCardItem controls into a serialized condition DataSet and
 * back. Looks up code-table descriptions for a column value, using two layers of string-keyed
 * cache and per-column flags. Draws source and target table nodes on a TableFlow diagram, saves
 * the tagged links between their field nodes as rows of an action DataSet, and restores them.
 * Field nodes carry "TABLE.COLUMN" in their Tag, and links carry either "@RELATION" or an action
 * command value, so SerializeAction, DeSerializeAction, GetFromNode, GetToNode and CheckAction all
 * depend on those tags. AddFilterCol keeps one table per panel and stacks items through
 * ReLayoutTrls. GetDllClass supplies the action command list.
 */
using System;
using System.Collections.Generic;
using IS.VELVETO.WinUI.DataExpress;
using Cyroto.Client.InputItems;
using IS.VELVETO.WinUI.DataExpress.Common;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.TableRelation;
using Lassalle.Flow;
using System.Drawing;
using Cyroto.Common.ContextCache;
using FarPoint.Win.Spread;
using Cyroto.Common.Split;
using Cyroto.Common.Encoder;
using Cyroto.Client;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 适用于业务的一些工具
    /// </summary>
    public partial class NormUtility
    {
        #region 高级查询部分
        /// <summary>
        /// 获得活动面板上列和条件、值组成的条件字符串。此化字符串是一个XML序列化后的DataSet（作为Node的Mark属性）。
        /// 其构造，与业务表之间的关联和动作性质有关系，限制如下：
        /// 1、当节点标记类型为数据节点时，目标节点的标记内容是一个条件的构成：目标节点的标记+比较方式+值
        /// 查询菜单一次只能编辑一个节点的标记，新标记将替换原有的标记内容。
        /// </summary>
        /// <param name="Panel"></param>
        /// <param name="LikeString"></param>
        /// <returns></returns>
        public static string GetSQLMark(CyrotoPanel Panel, bool LikeString)
        {
            // The condition structure gets one row in table 0 for the combined condition and one
            // row per card item in table 1, so SetSQLMark can rebuild the panel later.
            DataSet ds = GetConditionStruct();
            List<NormCardItem> items = new List<NormCardItem>();
            // Only NormCardItem children are collected; other controls on the panel are skipped.
            // Items keep panel order, which is also the order SetSQLMark recreates them in.
            for (int i = 0; i < Panel.Controls.Count; i++)
            {
                Control c = Panel.Controls[i];
                if (!(c is NormCardItem))
                    continue;
                items.Add(c as NormCardItem);
            }

            DataRow dr = ds.Tables[0].NewRow();
            // GetSQL receives the items in panel order together with LikeString, and its string is
            // stored as the single CODE row.
            dr["CODE"] = GetSQL(items, LikeString);
            ds.Tables[0].Rows.Add(dr);

            //以下代码增加所有的条件
            for (int i = 0; i < items.Count; i++)
            {
                NormCardItem ci = items[i];
                string colexp = ci.BindColumns;
                string comp = "";
                // With no comparison selected, COMPARE stays an empty string rather than null.
                if (ci.comboBoxCompare.SelectedValue != null)
                {
                    comp = ci.comboBoxCompare.SelectedValue.ToString();
                }

                object ov = ci.GetValue();
                string value = "";
                // A null value overrides the chosen comparison with "IS NULL" and stores an empty
                // VALUE, so a restored item gets no value written back.
                if (ov == null)
                {
                    comp = "IS NULL";
                }
                else
                {
                    value = ov.ToString();
                }

                DataRow r = ds.Tables[1].NewRow();
                r["COLEXP"] = colexp;
                r["COMPARE"] = comp;
                r["VALUE"] = value;
                // Every condition is stored with AND; nothing in the panel sets another joiner.
                r["ANDOR"] = "AND";
                ds.Tables[1].Rows.Add(r);
            }

            string mark = Serialize(ds);
            return mark;
        }

        /// <summary>
        /// 根据数据源，将条件值写入到活动面板的查询框中。
        /// </summary>
        /// <param name="Panel"></param>
        /// <param name="Mark"></param>
        /// <param name="EnableCompare"></param>
        public static void SetSQLMark(CyrotoPanel Panel, string Mark, bool EnableCompare)
        {
            // Any failure while parsing the mark or rebuilding items is swallowed, so the panel
            // may be left cleared or only partly rebuilt, with no error shown.
            try
            {
                DataSet ds = GetConditionStruct();
                // The empty structure is passed in so DeSerialize has the expected tables. Only a
                // null result or a set with no tables stops the work before the panel is cleared.
                ds = DeSerialize(ds, Mark);
                if (ds == null || ds.Tables.Count == 0)
                    return;

                // Existing items are removed first, so the restored conditions replace what the
                // panel showed instead of adding to it.
                ClearAndDisposeCards(Panel);

                //根据条件重建querycarditem列
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    DataRow r = ds.Tables[1].Rows[i];
                    string colexp = r["COLEXP"].ToString();
                    string comp = r["COMPARE"].ToString();
                    string value = r["VALUE"].ToString();

                    // COLEXP is expected as TABLE.COLUMN; for example "ORDERS.AMOUNT" gives
                    // cols[0] = "ORDERS" and cols[1] = "AMOUNT". Entries with no dot are skipped.
                    string[] cols = Spliter.SplitString(colexp, ".");
                    if (cols.Length < 2)
                        continue;

                    // The sheet is passed as null and ShowCompare as true, so restored items have
                    // no SheetView and always show the comparison box.
                    NormCardItem sci = AddFilterCol(null, Panel, cols[0], cols[1], true, EnableCompare);
                    if (!string.IsNullOrEmpty(value))
                    {
                        sci.SetValue(value);
                    }

                    // The stored comparison is assigned only after LoadCompares runs. An empty
                    // VALUE is never written back, so the item keeps whatever value it starts
                    // with.
                    sci.LoadCompares();
                    sci.comboBoxCompare.SelectedValue = comp;
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds a filter card for TableName.ColName and returns it, or returns null when that
        /// column is already present and is not a numeric or date type. A panel holds one table
        /// only, so switching table clears it. Numeric and date columns may appear more than once,
        /// so two bounds such as AMOUNT &gt;= 10 and AMOUNT &lt;= 50 can be built. Each extra copy
        /// gets a GUID suffix on its Name, so ContainsKey still finds the first copy by the plain
        /// key.
        /// </summary>
        public static NormCardItem AddFilterCol(SheetView sheet, CyrotoPanel ActCtlContainer, string TableName, string ColName, bool ShowCompare, bool EnableCompare)
        {
            if (ActCtlContainer.TableName != TableName)
            {
                ClearAndDisposeCards(ActCtlContainer);
                ActCtlContainer.TableName = TableName;
            }
            bool repeated = false;
            // The lookup uses the control Name, which is the plain TABLE.COLUMN only for the first
            // copy of a column.
            if (ActCtlContainer.Controls.ContainsKey(TableName + "." + ColName))
            {
                string disptype = BizCommon.GetColDispType(TableName, ColName);
                if (disptype != "LONG" && disptype != "INT" && disptype != "SHORT" && disptype != "DECIMAL" && disptype != "CURRENCY" && disptype != "DATE" && disptype != "DATETIME")
                    return null;

                repeated = true;
            }
            NormCardItem item = new NormCardItem();
            item.Sheet = sheet;

            // When the panel sits directly in a SubToolBar, the item is linked to that toolbar;
            // otherwise ContainerToolBar is left unset.
            if (ActCtlContainer.Parent != null && ActCtlContainer.Parent is SubToolBar)
            {
                SubToolBar st = ActCtlContainer.Parent as SubToolBar;
                item.ContainerToolBar = st;
            }

            // Every card routes its buttons through item_ButtonClicked, which acts only on the
            // @CANCEL flag.
            item.ButtonClicked += new NormButtonClickHandler(item_ButtonClicked);
            // This overload always shows OtherPanel, hides the OK button and shows the delete
            // button; the longer overload takes these settings from its arguments.
            item.OtherPanel.Visible = true;
            item.ShowOKButton = false;
            item.ShowDelButton = true;

            NormUtility.PublicToolTipController.SetToolTip(item.OKButton, "点击此处开始查询");
            NormUtility.PublicToolTipController.SetToolTip(item.DelButton, "点击此处移除此查询项");

            if (repeated == false)
            {
                item.Name = TableName + "." + ColName;
            }
            else
            {
                // Example: a second ORDERS.AMOUNT card is named "ORDERS.AMOUNT_" followed by a new
                // GUID, which keeps control names unique within the panel.
                item.Name = TableName + "." + ColName + "_" + Guid.NewGuid().ToString();
            }
            item.HideLabel = false;
            // BindColumns stays the plain TABLE.COLUMN even for duplicates, and GetSQLMark stores
            // it as COLEXP, which SetSQLMark splits again.
            item.BindColumns = TableName + "." + ColName;
            // All three branches set the same two properties, so every display type ends with
            // ShowComboBox equal to ShowCompare and the combo enabled by EnableCompare.
            if (item.DispType == "CURRENCY" || item.DispType == "INT" || item.DispType == "SHORT" || item.DispType == "LONG" || item.DispType == "DECIMAL")
            {
                item.ShowComboBox = ShowCompare;
                item.comboBoxCompare.Enabled = EnableCompare;
            }
            else if (item.DispType == "DATE" || item.DispType == "DATETIME")
            {
                item.ShowComboBox = ShowCompare;
                item.comboBoxCompare.Enabled = EnableCompare;
            }
            else
            {
                item.ShowComboBox = ShowCompare;
                item.comboBoxCompare.Enabled = EnableCompare;
            }
            // Date and datetime cards are 240 pixels wide; all other cards are 200.
            if (item.DispType == "DATE" || item.DispType == "DATETIME")
            {
                item.Width = 240;
            }
            else
            {
                item.Width = 200;
            }

            // ReLayoutTrls runs after the add, so the new card lands below the existing ones.
            ActCtlContainer.Controls.Add(item);
            ReLayoutTrls(ActCtlContainer);

            return item;
        }

        /// <summary>
        /// Follows the same rules as the shorter overload for table switching and duplicates. Here
        /// the caller sets PlatformField, OK and delete button visibility and the width, and
        /// OtherPanel is always hidden.
        /// </summary>
        public static NormCardItem AddFilterCol(SheetView sheet, CyrotoPanel ActCtlContainer, string TableName, string ColName,
            bool ShowCompare, bool EnableCompare, bool ShowOKButton, bool ShowDelButton, string PlatFieldName, int ItemWidth)
        {
            if (ActCtlContainer.TableName != TableName)
            {
                ClearAndDisposeCards(ActCtlContainer);
                ActCtlContainer.TableName = TableName;
            }
            bool repeated = false;
            if (ActCtlContainer.Controls.ContainsKey(TableName + "." + ColName))
            {
                string disptype = BizCommon.GetColDispType(TableName, ColName);
                if (disptype != "LONG" && disptype != "INT" && disptype != "SHORT" && disptype != "DECIMAL" && disptype != "CURRENCY" && disptype != "DATE" && disptype != "DATETIME")
                    return null;

                repeated = true;
            }
            NormCardItem item = new NormCardItem();
            item.PlatformField = PlatFieldName;
            item.Sheet = sheet;
            if (ActCtlContainer.Parent != null && ActCtlContainer.Parent is SubToolBar)
            {
                SubToolBar st = ActCtlContainer.Parent as SubToolBar;
                item.ContainerToolBar = st;
            }
            item.ButtonClicked += new NormButtonClickHandler(item_ButtonClicked);
            item.OtherPanel.Visible = false;
            item.ShowOKButton = ShowOKButton;
            item.ShowDelButton = ShowDelButton;

            NormUtility.PublicToolTipController.SetToolTip(item.OKButton, "点击此处开始查询");
            NormUtility.PublicToolTipController.SetToolTip(item.DelButton, "点击此处移除此查询项");

            if (repeated == false)
            {
                item.Name = TableName + "." + ColName;
            }
            else
            {
                item.Name = TableName + "." + ColName + "_" + Guid.NewGuid().ToString();
            }
            item.HideLabel = false;
            item.BindColumns = TableName + "." + ColName;
            if (item.DispType == "CURRENCY" || item.DispType == "INT" || item.DispType == "SHORT" || item.DispType == "LONG" || item.DispType == "DECIMAL")
            {
                item.ShowComboBox = ShowCompare;
                item.comboBoxCompare.Enabled = EnableCompare;
            }
            else if (item.DispType == "DATE" || item.DispType == "DATETIME")
            {
                item.ShowComboBox = ShowCompare;
                item.comboBoxCompare.Enabled = EnableCompare;
            }
            else
            {
                item.ShowComboBox = ShowCompare;
                item.comboBoxCompare.Enabled = EnableCompare;
            }

            // The caller's width is used as given, with no separate size for date types.
            item.Width = ItemWidth;

            ActCtlContainer.Controls.Add(item);
            ReLayoutTrls(ActCtlContainer);

            return item;
        }

        #endregion

        #region 增强操作部分

        private static void item_ButtonClicked(Button b, ButtonArgs e)
        {
            if (e.TypeFlag == "@CANCEL")
            {
                // The parent is kept before removal because Controls.Remove clears the removed
                // control's Parent, and it is still needed for the relayout.
                Control c = e.Ctl.Parent;
                e.Ctl.Parent.Controls.Remove(e.Ctl);
                ReLayoutTrls(c);
            }
        }

        /// <summary>
        /// Stacks the children of c in Controls order at x = 8, each 4 pixels below the bottom of
        /// the one before. Example: two cards 30 high go to y = 4 and y = 38, since the first one's
        /// bottom is 34.
        /// </summary>
        private static void ReLayoutTrls(Control c)
        {
            int Height = 0;
            for (int k = 0; k < c.Controls.Count; k++)
            {
                int x = 8;
                int y = Height + 4;
                c.Controls[k].Location = new System.Drawing.Point(x, y);
                Height = c.Controls[k].Bottom;
            }
        }

        /// <summary>
        /// Removes all children of c and disposes the removed filter cards.
        /// </summary>
        internal static void ClearAndDisposeCards(Control c)
        {
            for (int k = c.Controls.Count - 1; k >= 0; k--)
            {
                if (c.Controls[k] is NormCardItem)
                    c.Controls[k].Dispose();
            }
            c.Controls.Clear();
        }

        #endregion

        #region 参照部分

        /// <summary>
        /// 是否重选直接参照
        /// </summary>
        public static bool ReQuickSelectMessage
        {
            // The flag is static, so every form using NormUtility shares the same value; nothing
            // shown here resets it.
            get { return NormUtility._ReQuickSelectMessage; }
            set { NormUtility._ReQuickSelectMessage = value; }
        }

        /// <summary>
        /// 是否重选树。消息通知
        /// </summary>
        public static bool RefreshTreeSelectMessage
        {
            // Shared static flag, read and written the same way as ReQuickSelectMessage.
            get { return NormUtility._RefreshTreeSelectMessage; }
            set { NormUtility._RefreshTreeSelectMessage = value; }
        }

        /// <summary>
        /// 树选择之后的消息通知。主要用于排除树上的过滤字段，不然会产生死循环。
        /// </summary>
        public static bool TreeAfterSelectMessage
        {
            // Shared static flag; whoever sets it is responsible for clearing it, since nothing
            // shown here does.
            get { return NormUtility._TreeAfterSelectMessage; }
            set { NormUtility._TreeAfterSelectMessage = value; }
        }

        #endregion

        #region 数据字典部分

        /// <summary>
        /// Returns the code-table description for value in column tbl.col, or the value itself when
        /// none is found. HaveDicREF becomes true only when a code class is found for the column
        /// during this call. Descriptions are cached under "tbl.col_value" and under
        /// "REF_DICTIONARY_code_value". HaveDictionary remembers which columns have no code class,
        /// so later calls skip the lookups.
        /// </summary>
        public static string GetDicValue(string tbl, string col, string value, out bool HaveDicREF)
        {
            HaveDicREF = false;

            try
            {
                #region 先判断此列是否有数据字段，如字典不存在，则后续的所有查找都省略
                string Col = tbl + "." + col;
                // A column flagged false returns the raw value at once, even when that value is
                // empty. A column flagged true, or not yet seen, goes on to the lookups.
                if (HaveDictionary.ContainsKey(Col))
                {
                    bool Have = HaveDictionary[Col];
                    if (!Have)
                    {
                        return value;
                    }
                }
                #endregion

                // A null or empty value returns the empty string, never null.
                if (string.IsNullOrEmpty(value))
                    return "";

                #region 查找缓存中是否有此值的缓存，如有直接返回
                // Example: tbl "ORDERS", col "STATUS" and value "1" give the key
                // "ORDERS.STATUS_1".
                string Key = tbl + "." + col + "_" + value.ToString();
                // A hit here returns before HaveDicREF is set, so it stays false even though a
                // description was found.
                if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(Key))
                {
                    object ov = Cyroto.Common.ContextCache.Cache.CustomCache[Key];
                    if (ov != null)
                    {
                        string ret = ov.ToString();
                        return ret;
                    }
                }
                #endregion

                #region 优先从TableDictionary中获得编码表
                string Code = "";
                // DictionaryCols holds a code class found earlier for the column; the dictionary
                // table is searched only when it has none.
                if (DictionaryCols.ContainsKey(Col))
                    Code = DictionaryCols[Col];
                if (string.IsNullOrEmpty(Code))
                {
                    DataTable dt = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[3];
                    // Matches rows for this table and column that have a non-empty EXPRESSION and
                    // an empty or null REFEDCOLEXP. The first match's EXPRESSION becomes the code
                    // class.
                    string sel = "(tablename ='" + tbl + "' AND colname ='" + col + "') AND ( REFEDCOLEXP IS NULL OR REFEDCOLEXP = '' ) AND ( EXPRESSION <> '' AND EXPRESSION IS NOT NULL )";
                    DataRow[] rs = dt.Select(sel);
                    if (rs.Length > 0)
                    {
                        Code = rs[0]["EXPRESSION"].ToString();
                    }
                }

                // Once a code class is known, the column is flagged true and the class is stored,
                // so later calls skip the dictionary table search.
                if (!string.IsNullOrEmpty(Code))
                {
                    HaveDicREF = true;
                    /// 以后不用反复查找
                    if (!HaveDictionary.ContainsKey(Col))
                        HaveDictionary.Add(Col, true);
                    else
                        HaveDictionary[Col] = true;

                    // 替换没有字典的对应字典
                    if (!DictionaryCols.ContainsKey(Col))
                    {
                        DictionaryCols.Add(Col, Code);
                    }
                    else
                    {
                        DictionaryCols[Col] = Code;
                    }

                    #region 再查找缓存中是否有此值的缓存，如有直接返回
                    // This key is per code class rather than per column, so columns sharing a
                    // class share cached descriptions. Example: class "C1" and value "1" give
                    // "REF_DICTIONARY_C1_1".
                    string Key2 = "REF_DICTIONARY_" + Code + "_" + value.ToString();
                    if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(Key2))
                    {
                        object ov = Cyroto.Common.ContextCache.Cache.CustomCache[Key2];
                        if (ov != null)
                        {
                            return ov.ToString();
                        }
                    }
                    #endregion

                    // 从编码表中查找
                    DataTable cds = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[10];//CLASSCODE

                    // Single quotes in the code class and the value are doubled so they stay
                    // inside the DataTable.Select string literals.
                    DataRow[] Type2s = cds.Select("CODECLASS ='" + Code.Replace("'", "''") + "' AND CODE = '" + value.Replace("'", "''") + "'");
                    if (Type2s.Length > 0)
                    {
                        // Both cache keys are filled only when a description is found. A miss is
                        // not cached and is searched again on the next call.
                        string desp = Type2s[0]["DESCRIPTION"].ToString();
                        // 保存缓存
                        if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(Key2))
                            Cyroto.Common.ContextCache.Cache.CustomCache.Add(Key2, desp);
                        if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(Key))
                            Cyroto.Common.ContextCache.Cache.CustomCache.Add(Key, desp);

                        return desp;
                    }
                }
                else
                {
                    // With no code class, the column is flagged false, so the next call returns at
                    // the first check.
                    if (!HaveDictionary.ContainsKey(Col))
                        HaveDictionary.Add(Col, false);
                    else
                        HaveDictionary[Col] = false;
                }
                #endregion

                // Reached when the code class has no row for this value, or when the column has no
                // code class.
                return value;
            }
            catch
            {
                // Any exception also yields the raw value, so callers cannot tell a failure from a
                // missing description.
                return value;
            }
        }

        #endregion

        #region 动作相关

        /// <summary>
        /// Walks every field node of every target table and writes one row per incoming link that
        /// has a Tag, then serializes the action DataSet. The origin and target Tags are split at
        /// the dot into FROMTBL/FROMCOL and TOTBL/TOCOL. MAINTYPE gets the caller's MainType on
        /// every row, and SUBTYPE gets the link Tag.
        /// </summary>
        public static string SerializeAction(Dictionary<string, List<Node>> ToTbls, string MainType)
        {
            DataSet ds = GetActionStruct();

            //处理目标表
            string[] toTablenames = new string[ToTbls.Count];
            // The keys are copied into an array so the loop can index them by position.
            ToTbls.Keys.CopyTo(toTablenames, 0);
            for (int i = 0; i < toTablenames.Length; i++)
            {
                string ToTable = toTablenames[i];
                List<Node> nodes = ToTbls[ToTable];

                for (int j = 0; j < nodes.Count; j++)
                {
                    Node n = nodes[j];

                    if (n.InLinks == null)
                        continue;

                    if (n.InLinks.Count > 0)
                    {
                        foreach (Link lk in n.InLinks)
                        {
                            // Relation links and action links are written the same way; only their
                            // SUBTYPE differs. Links with a null Tag fall through both branches
                            // and are not saved.
                            if (lk.Tag != null && lk.Tag.ToString() == "@RELATION")
                            {
                                //两个表之间的关系
                                string from = lk.Org.Tag.ToString();
                                // Example: the Tag "ORDERS.CUSTID" gives froms = {"ORDERS",
                                // "CUSTID"}.
                                string[] froms = Spliter.SplitString(from, ".");

                                string to = lk.Dst.Tag.ToString();
                                string[] tos = Spliter.SplitString(to, ".");

                                DataRow r = ds.Tables[0].NewRow();
                                r["FROMTBL"] = froms[0];
                                r["FROMCOL"] = froms[1];
                                r["TOTBL"] = tos[0];
                                r["TOCOL"] = tos[1];
                                r["MAINTYPE"] = MainType; //索引，连接类型不同
                                r["SUBTYPE"] = lk.Tag.ToString();
                                ds.Tables[0].Rows.Add(r);
                            }
                            else if (lk.Tag != null && lk.Tag.ToString() != "@RELATION")
                            {
                                //是一个动作定义
                                string from = lk.Org.Tag.ToString();
                                string[] froms = Spliter.SplitString(from, ".");

                                string to = lk.Dst.Tag.ToString();
                                string[] tos = Spliter.SplitString(to, ".");

                                DataRow r = ds.Tables[0].NewRow();
                                r["FROMTBL"] = froms[0];
                                r["FROMCOL"] = froms[1];
                                r["TOTBL"] = tos[0];
                                r["TOCOL"] = tos[1];
                                r["MAINTYPE"] = MainType; //索引，连接类型不同
                                r["SUBTYPE"] = lk.Tag.ToString();
                                ds.Tables[0].Rows.Add(r);
                            }
                        }
                    }

                }
            }

            string mark = Serialize(ds);
            return mark;
        }

        /// <summary>
        /// Rebuilds the diagram from a serialized action DataSet. It draws each distinct source
        /// table once through InitFromTable, then for each distinct target table draws it through
        /// InitToTable and re-creates the stored links between matching field nodes. Both out
        /// dictionaries are assigned empty first, so they are non-null even when a failure is
        /// caught below.
        /// </summary>
        public static void DeSerializeAction(string xml, TableFlow FlowControl, float ToTop, out  Dictionary<string, List<Node>> FromTbls, out  Dictionary<string, List<Node>> ToTbls)
        {
            FromTbls = new Dictionary<string, List<Node>>();
            ToTbls = new Dictionary<string, List<Node>>();

            try
            {

                DataSet ds = GetActionStruct();

                ds = DeSerialize(ds, xml);

                List<string> FromTablenames = new List<string>();
                for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                {
                    string from = ds.Tables[0].Rows[k]["FROMTBL"].ToString();
                    if (!FromTablenames.Contains(from))
                        FromTablenames.Add(from);
                }

                // Source tables are drawn in the order their names first appear in the rows.
                FromTbls = NormUtility.InitFromTable(FromTablenames, FlowControl);

                List<string> ToTablenames2 = new List<string>();
                for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                {
                    string to = ds.Tables[0].Rows[k]["TOTBL"].ToString();
                    if (!ToTablenames2.Contains(to))
                        ToTablenames2.Add(to);
                }

                for (int j = 0; j < ToTablenames2.Count; j++)
                {

                    string ToTablename = ToTablenames2[j];

                    // Each call removes the earlier @TOTABLE node and replaces ToTbls, so after
                    // the loop the diagram and ToTbls hold only the last target table in the list.
                    ToTbls = NormUtility.InitToTable(ToTablename, FlowControl, ToTop);

                    // Rows are picked by TOTBL. A row is skipped when its source or target field
                    // node is not found, or when its SUBTYPE is empty.
                    DataRow[] _Actions = ds.Tables[0].Select("TOTBL = '" + ToTablename + "'");
                    for (int k = 0; k < _Actions.Length; k++)
                    {
                        string fromtbl = _Actions[k]["FROMTBL"].ToString();
                        string fromcol = _Actions[k]["FROMCOL"].ToString();

                        string totbl = ToTablename;
                        string tocol = _Actions[k]["TOCOL"].ToString();

                        string actionType = _Actions[k]["SUBTYPE"].ToString();

                        Node fromNode = GetFromNode(fromtbl, fromcol, FromTbls);
                        Node toNode = GetToNode(totbl, tocol, ToTbls);
                        if (fromNode == null || toNode == null || string.IsNullOrEmpty(actionType))
                            continue;

                        // Action links are drawn blue with an HV line and a big filled arrow at
                        // the target. Relation links are red, use the Database line style and have
                        // small line arrows at both ends. The Tag lets SerializeAction and
                        // CheckAction tell the two kinds apart.
                        if (actionType != "@RELATION")
                        {
                            // The link is added through the target's InLinks, which is the
                            // collection SerializeAction and CheckAction scan.
                            Link l = toNode.InLinks.Add(fromNode);
                            l.Tag = actionType;
                            l.Line.Style = LineStyle.HV;
                            l.DrawColor = Color.Blue;
                            l.ArrowDst = new Arrow(ArrowStyle.Fill, ArrowSize.Big, ArrowAngle.None, true);
                            l.Refresh();
                        }
                        else
                        {
                            Link l = toNode.InLinks.Add(fromNode);
                            l.Tag = "@RELATION";
                            l.Line.Style = LineStyle.Database;
                            l.DrawColor = Color.Red;
                            l.ArrowDst = new Arrow(ArrowStyle.Line, ArrowSize.Small, ArrowAngle.None, false);
                            l.ArrowOrg = new Arrow(ArrowStyle.Line, ArrowSize.Small, ArrowAngle.None, false);
                            l.Refresh();
                        }
                    }
                }
            }
            catch { }
        }

        public static Dictionary<string, List<Node>> InitFromTable(List<string> Tables, TableFlow FlowControl)
        {
            Dictionary<string, List<Node>> ret = new Dictionary<string, List<Node>>();

            if (Tables == null)
                return ret;

            float initTop = 20;
            for (int i = 0; i < Tables.Count; i++)
            {
                List<Node> nodes = new List<Node>();

                string TableName = Tables[i];
                // Without a dictionary row, the caption falls back to the table name, e.g.
                // "ORDERS[ORDERS]"; otherwise it is the description followed by the bracketed
                // name.
                string desp = TableName;
                string tbl = TableName;
                DataRow[] drs = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + TableName + "'");
                if (drs.Length > 0)
                {
                    desp = drs[0]["DESCRIPTION"].ToString();
                }

                string select = desp + "[" + tbl + "]";

                DataRow[] crs = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + TableName + "'");

                // The height allows FieldHeight plus 4 for each column, plus 64. Example: 5
                // columns with FieldHeight 20 give 5 * 24 + 64 = 184.
                float height = crs.Length * (FlowControl.FieldHeight + 4) + 64;

                // The node sits 16 below initTop, and initTop then moves down by the height plus a
                // 64 gap. Example: the first table is drawn at y = 36; with height 184, initTop
                // becomes 268 and the next table is drawn at y = 284.
                Node tbl1 = FlowControl.AddTable(select, 20, initTop + 16, 200, height);
                tbl1.Tag = "@FROMTABLE";
                initTop += height + 64;

                for (int j = 0; j < crs.Length; j++)
                {
                    string column = crs[j]["COLNAME"].ToString();
                    string desp2 = crs[j]["DESCRIPTION"].ToString();

                    Color _DrawColor = Color.Transparent;
                    Node fieldNode = FlowControl.AddField(tbl1, desp2, false, true, _DrawColor);
                    if (!nodes.Contains(fieldNode))
                        nodes.Add(fieldNode);
                    // The Tag is the key GetFromNode compares against "tbl.col" when links are
                    // restored.
                    fieldNode.Tag = TableName + "." + column;
                }

                if (!ret.ContainsKey(TableName))
                {
                    ret.Add(TableName, nodes);
                }
            }

            return ret;
        }

        public static Dictionary<string, List<Node>> InitToTable(string TableName, TableFlow FlowControl, float ToTop)
        {
            for (int j = 0; j < FlowControl.addFlow_Tables.Nodes.Count; j++)
            {
                if (FlowControl.addFlow_Tables.Nodes[j].Tag != null && FlowControl.addFlow_Tables.Nodes[j].Tag.ToString() == "@TOTABLE")
                {
                    FlowControl.addFlow_Tables.Nodes[j].Remove();

                }
            }
            Dictionary<string, List<Node>> totbls = new Dictionary<string, List<Node>>();

            List<Node> nodes = new List<Node>();

            string tbl = TableName;
            string desp = tbl;
            DataRow[] drs = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + TableName + "'");
            if (drs.Length > 0)
            {
                desp = drs[0]["DESCRIPTION"].ToString();
            }

            string select = desp + "[" + tbl + "]";

            DataRow[] crs = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + TableName + "'");

            // Uses the same height rule as InitFromTable: FieldHeight plus 4 per column, plus 64.
            float height = crs.Length * (FlowControl.FieldHeight + 4) + 64;

            Node tbl2 = FlowControl.AddTable(select, 280f, ToTop + 16, 200, height);
            tbl2.Tag = "@TOTABLE";
            ToTop += height + 64;


            for (int k = 0; k < crs.Length; k++)
            {
                string column = crs[k]["COLNAME"].ToString();
                string desp2 = crs[k]["DESCRIPTION"].ToString();

                Color _DrawColor = Color.Transparent;
                Node fieldNode = FlowControl.AddField(tbl2, desp2, true, false, _DrawColor);
                fieldNode.Tag = tbl + "." + column;
                if (!nodes.Contains(fieldNode))
                    nodes.Add(fieldNode);
            }

            if (!totbls.ContainsKey(tbl))
            {
                totbls.Add(tbl, nodes);
            }

            return totbls;
        }

        /// <summary>
        /// Finds the field node whose Tag equals "tbl.col" in the list stored for tbl. Returns null
        /// when the table is absent, its list is null or no Tag matches.
        /// </summary>
        private static Node GetFromNode(string tbl, string col, Dictionary<string, List<Node>> FromTbls)
        {
            if (!FromTbls.ContainsKey(tbl))
                return null;
            List<Node> nodes = FromTbls[tbl];
            if (nodes == null)
                return null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Tag == null)
                    continue;
                if (nodes[i].Tag.ToString() == tbl + "." + col)
                    return nodes[i];
            }
            return null;
        }

        /// <summary>
        /// Runs the same search as GetFromNode over the target field nodes; a null result makes
        /// DeSerializeAction skip that row.
        /// </summary>
        private static Node GetToNode(string tbl, string col, Dictionary<string, List<Node>> ToTbls)
        {
            if (!ToTbls.ContainsKey(tbl))
                return null;
            List<Node> nodes = ToTbls[tbl];
            if (nodes == null)
                return null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Tag == null)
                    continue;
                if (nodes[i].Tag.ToString() == tbl + "." + col)
                    return nodes[i];
            }
            return null;
        }

        public static void CheckAction(Dictionary<string, List<Node>> ToTbls, out bool haveAct, out bool haveRel)
        {
            haveAct = false;
            haveRel = false;

            string[] toTablenames = new string[ToTbls.Count];
            ToTbls.Keys.CopyTo(toTablenames, 0);
            for (int i = 0; i < toTablenames.Length; i++)
            {
                string ToTable = toTablenames[i];
                List<Node> nodes = ToTbls[ToTable];

                for (int j = 0; j < nodes.Count; j++)
                {
                    Node n = nodes[j];

                    if (n.InLinks == null)
                        continue;

                    if (n.InLinks.Count > 0)
                    {
                        foreach (Link lk in n.InLinks)
                        {
                            if (lk.Tag != null && lk.Tag.ToString() == "@RELATION")
                            {
                                haveRel = true;
                            }
                            else if (lk.Tag != null && lk.Tag.ToString() != "@RELATION")
                            {
                                haveAct = true;
                            }
                        }
                    }

                    // The break ends only the node loop, so the same test is repeated to leave the
                    // table loop once both kinds are found.
                    if (haveAct && haveRel)
                        break;
                }

                if (haveAct && haveRel)
                    break;
            }
        }

        #endregion
        /// <summary>
        /// 得到动作命令类型表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDllClass(DataTable CommandsTable)
        {
            // Builds the command type list: seven system commands with INDEX 0 to 6 and ISSYS
            // true, followed by one row per custom command.
            DataTable dt = new DataTable("INTERFACETYPE");
            dt.Columns.Add(new DataColumn("NAME", typeof(string)));
            dt.Columns.Add(new DataColumn("VALUE", typeof(string)));
            dt.Columns.Add(new DataColumn("ISSYS", typeof(bool)));
            dt.Columns.Add(new DataColumn("INDEX", typeof(int)));

            DataRow dr = dt.NewRow();
            dr["NAME"] = "打开视图";
            dr["VALUE"] = "@OPENVIEW";
            dr["ISSYS"] = true;
            dr["INDEX"] = 0;
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["NAME"] = "新建数据";
            dr["VALUE"] = "@NEWDATA";
            dr["ISSYS"] = true;
            dr["INDEX"] = 1;
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["NAME"] = "保存数据";
            dr["VALUE"] = "@SAVEDATA";
            dr["ISSYS"] = true;
            dr["INDEX"] = 2;
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["NAME"] = "修改数据";
            dr["VALUE"] = "@MODIDATA";
            dr["ISSYS"] = true;
            dr["INDEX"] = 3;
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["NAME"] = "查询数据";
            dr["VALUE"] = "@SELEDATA";
            dr["ISSYS"] = true;
            dr["INDEX"] = 4;
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["NAME"] = "删除数据";
            dr["VALUE"] = "@DELDATA";
            dr["ISSYS"] = true;
            dr["INDEX"] = 5;
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["NAME"] = "单元格按钮";
            dr["VALUE"] = "@DATABUTTON";
            dr["ISSYS"] = true;
            dr["INDEX"] = 6;
            dt.Rows.Add(dr);

            // A null CommandsTable returns only the seven system commands.
            if (CommandsTable != null)
            {
                // Rows with a null COMMNAME are left out, and the remaining rows are ordered by
                // COMMLEVEL.
                DataRow[] Rows = CommandsTable.Select("COMMNAME IS NOT NULL", "COMMLEVEL");
                for (int i = 0; i < Rows.Length; i++)
                {
                    string NAME = Rows[i]["COMMNAME"].ToString();
                    dr = dt.NewRow();
                    dr["NAME"] = NAME;
                    // A custom command uses its name as both NAME and VALUE.
                    dr["VALUE"] = NAME;
                    dr["ISSYS"] = false;
                    // Custom commands are numbered from 100 in sorted order, e.g. the third row
                    // gets INDEX 102, so they never collide with the system indexes 0 to 6.
                    int index = i + 100;
                    dr["INDEX"] = index;
                    dt.Rows.Add(dr);
                }
            }
            // AcceptChanges marks every row Unchanged, so the returned table reports no pending
            // additions.
            dt.AcceptChanges();

            return dt;
        }
    }
}

/*
 * Rebuilds saved designer layouts from XML and loads stored spreadsheet templates into cell
 * controls. The DeSerializeUI overloads fill an empty schema from GetUIStruct with the XML. They
 * then walk its rows, sorted by front index and then dock index, and either create container
 * controls or map rows onto existing group-box and tree-view controls, applying position, colours,
 * font, cross formulas and linked sheets. The private DeSerialize*Sheet methods take the first row
 * of the MAINSHEETS or SUBSHEETS table and attach linked sheets to the designer's main or sub
 * container. For input layouts they also attach quick filter columns and quick tips, which they
 * locate through GetToolBar and GetSheetViewFromTableName. GetSheets and GetSheetView read a
 * template's binary content by ID into a CellControl and post-process each of its sheets.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Cyroto.Client.BizUIS.Classes;
using FarPoint.Win.Spread;

using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.DicDesigner;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Client.DicBrowser;
using Cyroto.Common.ContextCache;
using Lassalle.Flow;
using Cyroto.Client.NewBizUIS;


using Cyroto.Common.Split;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class NormUtility
    {
        /// <summary>
        /// Applies the first SUBSHEETS row to the designer's sub container in this order: linked
        /// sheets, quick filter columns, quick tips, then cross formulas. Only that first row is
        /// read. Quick filters and tips are found through the tabs in SubToolBarControl, so those
        /// tabs must already exist, carrying their SheetView tags, when this runs.
        /// </summary>
        private static void DeSerializeSubSheet(NewDataInputDesigner Container, DataSet d)
        {
            INormContainer SubContainer = Container.SubTableContainer;            
            // An empty SUBSHEETS table returns before anything is touched, so the sub container
            // keeps whatever 关联表单 and CrossFormulars it already had.
            if (d.Tables["SUBSHEETS"].Rows.Count == 0)
            {
                return;
            }

            // Every field is read with ToString, so a DBNull value becomes an empty string and the
            // IsNullOrEmpty checks below treat it as absent.
            DataRow r = d.Tables["SUBSHEETS"].Rows[0];
            string Description = r["ID"].ToString();
            string DllName = r["UIDLL"].ToString();
            string TypeName = r["UITYPE"].ToString();
            string Location = r["UILOCATION"].ToString();
            string Size = r["UISIZE"].ToString();
            string Dock = r["UIDOCK"].ToString();
            string Anchor = r["UIANCHOR"].ToString();
            string BackColor = r["UIBACKCOLOR"].ToString();
            string ForeColor = r["UIFORECOLOR"].ToString();
            string Font = r["UIFONT"].ToString();
            string Sheets = r["UISHEETS"].ToString();
            string Text = r["UITEXT"].ToString();
            string FrontIndex = r["UIFRONTINDEX"].ToString();
            string CrossFormulars = r["CROSSFML"].ToString();
            string TextAlign = r["TEXTALIGN"].ToString();
            string DockIndex = r["UIINDEX"].ToString();
            string TreeNames = r["UITREENAME"].ToString();
            string QuickTips = r["QUICKTIPS"].ToString();
            string QuickConds = r["QUICKCONS"].ToString();

            // UISHEETS holds semicolon-separated sheet IDs. When it is empty the sub container's
            // 关联表单 is left as it was, unlike the main-sheet path, which clears it first.
            if (!string.IsNullOrEmpty(Sheets))
            {
                SheetSet s = new SheetSet();
                string[] IDs = Spliter.SplitString(Sheets, ";");
                string condRep = "";
                for (int i = 0; i < IDs.Length; i++)
                {
                    // Builds one OR-joined WHERE clause so that all descriptions come back in a
                    // single query. Single quotes in an ID are doubled so the literal stays
                    // closed. Example: IDs A and B give " ID = 'A' OR  ID = 'B' OR ".
                    condRep += " ID = '" + IDs[i].Replace("'", "''") + "'" + " OR ";
                }
                // Trim removes the outer spaces, and TrimEnd strips trailing 'O' and 'R'
                // characters, which drops the last OR. The trim stops at the closing quote of the
                // last ID, so the ID itself is never cut. Example: "ID = 'A' OR  ID = 'B' OR"
                // becomes "ID = 'A' OR  ID = 'B' ". If the split gave no IDs the string stays
                // empty and the query is skipped.
                condRep = condRep.Trim().TrimEnd("OR".ToCharArray());
                if (!string.IsNullOrEmpty(condRep))
                {
                    string sql = "select ID,DESCRIPTION FROM SYS_NORM_INPUT where " + condRep;
                    DataTable dt = DACClient.GetDataTable(sql);
                    // The array is sized to the ID list, not to the query result, so every
                    // requested ID gets a slot in its original order even when no database row
                    // matches it.
                    s.Sheets = new SheetSetTager[IDs.Length];

                    for (int i = 0; i < IDs.Length; i++)
                    {
                        string subID = IDs[i];
                        string title = Description;
                        // Each ID is looked up again in the fetched table with the same quote
                        // doubling; an ID with no row keeps the default title.
                        DataRow[] rows = dt.Select("ID = '" + subID.Replace("'", "''") + "'");
                        if (rows.Length > 0)
                        {
                            title = rows[0]["DESCRIPTION"].ToString();
                        }
                        // Falls back to this layout row's own ID when the description is missing
                        // or blank. Example: sheet X1 has no row in SYS_NORM_INPUT and the layout
                        // row's ID is Sub1, so the entry is titled Sub1.
                        if (title == "") { title = Description; }
                        s.Sheets[i].SheetID = subID;
                        s.Sheets[i].SheetDescription = title;
                    }
                    // The whole SheetSet is assigned at once and replaces any earlier linked-sheet
                    // list.
                    SubContainer.关联表单 = s;
                }
            }

            // GetQuickUIStruct supplies the empty schema that DeSerialize fills from the QUICKCONS
            // XML. A null result skips the filter step entirely.
            DataSet quicheSetUp = GetQuickUIStruct();
            if (!string.IsNullOrEmpty(QuickConds))
            {                
                quicheSetUp = DeSerialize(quicheSetUp, QuickConds);
                if (quicheSetUp != null)
                {
                    for (int i = 0; i < quicheSetUp.Tables[0].Rows.Count; i++)
                    {
                        DataRow row = quicheSetUp.Tables[0].Rows[i];
                        string tableName = row["TABLENAME"].ToString();
                        string sheetName = row["SHEETID"].ToString();
                        string colUnion = row["COLEP"].ToString();
                        string isMain = row["ISMAIN"].ToString();
                        // A quick filter entry needs a COLEP of the form table.column, and entries
                        // without a dot are skipped. Example: "T_ORDER.QTY" gives tb T_ORDER and
                        // col QTY.
                        if (!colUnion.Contains(".")) { continue; }
                        string[] cels = Spliter.SplitString(colUnion, ".");
                        string tb = cels[0];
                        string col = cels[1];
                        // SHEETID selects the sub tab whose sheet's table name equals it. When no
                        // tab matches, the entry is skipped instead of failing.
                        SubToolBar sbtb = GetToolBar(Container.SubToolBarControl, sheetName);
                        if (sbtb == null) { continue; }
                        // The filter column is attached to the SheetView stored in the toolbar's
                        // Tag and to that toolbar's own active condition container, so each sub
                        // sheet's filters stay on its own tab.
                        if (sbtb.Tag != null && sbtb.Tag is SheetView)
                        {
                           SheetView view = sbtb.Tag as SheetView;
                           Container.AddFilterCol(view, sbtb.ActiveConditionContainer, tb, col);
                        }
                    }
                }
            }

            // Quick tips use the same schema, but in a separate DataSet filled from QUICKTIPS.
            DataSet quicheSetUp2 = GetQuickUIStruct();
            if (!string.IsNullOrEmpty(QuickTips))
            {                
                quicheSetUp2 = DeSerialize(quicheSetUp2, QuickTips);
                if (quicheSetUp2 != null)
                {
                    for (int i = 0; i < quicheSetUp2.Tables[0].Rows.Count; i++)
                    {
                        DataRow row = quicheSetUp2.Tables[0].Rows[i];
                        string tableName = row["TABLENAME"].ToString();
                        string sheetName = row["SHEETID"].ToString();
                        string colUnion = row["COLEP"].ToString();
                        string isMain = row["ISMAIN"].ToString();
                        // Unlike quick filters, tips do not require a dot: the whole COLEP value
                        // goes to SetQuickTip on the matching tab's description control.
                        SubToolBar sbtb = GetToolBar(Container.SubToolBarControl, sheetName);
                        if (sbtb == null) { continue; }
                        Container.SetQuickTip(sbtb.CurrentDescriptionCtrl, colUnion);
                    }
                }
            }

            // Cross formulas are set last and unconditionally, so an empty CROSSFML clears any
            // previous value on the sub container.
            SubContainer.CrossFormulars = CrossFormulars;                   
        }

        /// <summary>
        /// Applies the first MAINSHEETS row to the main container in the same order as the
        /// sub-sheet path. Here quick filters resolve sheets inside the main container's
        /// CellControl, and both filters and tips go to MainSheetToolBar.
        /// </summary>
        private static void DeSerializeMainSheet(NewDataInputDesigner Container, DataSet d)
        {
            INormContainer MainContainer = Container.MainTableContainer;  
            if (d.Tables["MAINSHEETS"].Rows.Count == 0)
            {
                return;
            }
            DataRow r = d.Tables["MAINSHEETS"].Rows[0];
            string Description = r["ID"].ToString();
            string DllName = r["UIDLL"].ToString();
            string TypeName = r["UITYPE"].ToString();
            string Location = r["UILOCATION"].ToString();
            string Size = r["UISIZE"].ToString();
            string Dock = r["UIDOCK"].ToString();
            string Anchor = r["UIANCHOR"].ToString();
            string BackColor = r["UIBACKCOLOR"].ToString();
            string ForeColor = r["UIFORECOLOR"].ToString();
            string Font = r["UIFONT"].ToString();
            string Sheets = r["UISHEETS"].ToString();
            string Text = r["UITEXT"].ToString();
            string FrontIndex = r["UIFRONTINDEX"].ToString();
            string CrossFormulars = r["CROSSFML"].ToString();
            string TextAlign = r["TEXTALIGN"].ToString();
            string DockIndex = r["UIINDEX"].ToString();
            string TreeNames = r["UITREENAME"].ToString();
            string QuickTips = r["QUICKTIPS"].ToString();
            string QuickConds = r["QUICKCONS"].ToString();
            // Cleared before the sheet list is parsed, so a layout with no UISHEETS, or whose ID
            // list comes out empty, leaves the main container with no linked sheets.
            MainContainer.关联表单 = null;
            if (!string.IsNullOrEmpty(Sheets))
            {
                SheetSet s = new SheetSet();
                string[] IDs = Spliter.SplitString(Sheets, ";");
                string condRep = "";
                for (int i = 0; i < IDs.Length; i++)
                {
                    condRep += " ID = '" + IDs[i].Replace("'", "''") + "'" + " OR ";
                }
                condRep = condRep.Trim().TrimEnd("OR".ToCharArray());
                if (!string.IsNullOrEmpty(condRep))
                {
                    string sql = "select ID,DESCRIPTION FROM SYS_NORM_INPUT where " + condRep;
                    DataTable dt = DACClient.GetDataTable(sql);
                    s.Sheets = new SheetSetTager[IDs.Length];

                    for (int i = 0; i < IDs.Length; i++)
                    {
                        string subID = IDs[i];
                        string title = Description;
                        DataRow[] rows = dt.Select("ID = '" + subID.Replace("'", "''") + "'");
                        if (rows.Length > 0)
                        {
                            title = rows[0]["DESCRIPTION"].ToString();
                        }
                        if (title == "") { title = Description; }
                        s.Sheets[i].SheetID = subID;
                        s.Sheets[i].SheetDescription = title;
                    }
                    MainContainer.关联表单 = s;
                }
            }

            DataSet quickSetUp = GetQuickUIStruct();
            if (!string.IsNullOrEmpty(QuickConds))
            {
                quickSetUp = DeSerialize(quickSetUp, QuickConds);
                if (quickSetUp != null)
                {
                    // Quick filters apply only when the main container's first child is a
                    // CellControl. Otherwise there are no sheets to search, and every QUICKCONS
                    // entry is skipped.
                    if (Container.MainTableContainer.Controls.Count > 0 && Container.MainTableContainer.Controls[0] is CellControl)
                    {
                        CellControl mainContainer = Container.MainTableContainer.Controls[0] as CellControl;
                        for (int i = 0; i < quickSetUp.Tables[0].Rows.Count; i++)
                        {
                            DataRow row = quickSetUp.Tables[0].Rows[i];
                            string tableName = row["TABLENAME"].ToString();
                            string sheetName = row["SHEETID"].ToString();
                            string colUnion = row["COLEP"].ToString();
                            string isMain = row["ISMAIN"].ToString();
                            if (!colUnion.Contains(".")) { continue; }
                            string[] cels = Spliter.SplitString(colUnion, ".");
                            string tb = cels[0];
                            string col = cels[1];
                            // The table part of COLEP selects the sheet by table name among the
                            // cell control's sheets. The first match wins, and a missing table
                            // skips the entry.
                            SheetView view = GetSheetViewFromTableName(mainContainer, tb);
                            if (view != null)
                            {
                                // Every main-sheet filter goes into the same active condition
                                // container on MainSheetToolBar, whichever sheet it belongs to.
                                Container.AddFilterCol(view, Container.MainSheetToolBar.ActiveConditionContainer,  tb,col);
                            }
                        }
                    }
                }
            }

            DataSet quickSetUp2 = GetQuickUIStruct();
            if (!string.IsNullOrEmpty(QuickTips))
            {
                quickSetUp2 = DeSerialize(quickSetUp2, QuickTips);
                if (quickSetUp2 != null)
                {
                    for (int i = 0; i < quickSetUp2.Tables[0].Rows.Count; i++)
                    {
                        DataRow row = quickSetUp2.Tables[0].Rows[i];
                        string tableName = row["TABLENAME"].ToString();
                        string sheetName = row["SHEETID"].ToString();
                        string colUnion = row["COLEP"].ToString();
                        string isMain = row["ISMAIN"].ToString();
                        // SHEETID is not consulted here. Each row sets a tip on the single main
                        // toolbar description control, so with several rows they are applied to
                        // that one control in table order.
                        Container.SetQuickTip(Container.MainSheetToolBar.CurrentDescriptionCtrl, colUnion);
                    }
                }
            }

            MainContainer.CrossFormulars = CrossFormulars;              
        }

        /// <summary>
        /// Report-layout variant for the main container. Only the linked sheet list is rebuilt,
        /// with titles read from SYS_NORM_RPT; quick filters, tips and cross formulas are not
        /// touched.
        /// </summary>
        private static void DeSerializeMainRPTSheet(NewDataInputDesigner Container, DataSet d)
        {
            INormContainer MainContainer = Container.MainTableContainer;
             if (d.Tables["MAINSHEETS"].Rows.Count == 0)
            {
                return;
            }
            DataRow r = d.Tables["MAINSHEETS"].Rows[0];
            string Description = r["ID"].ToString();
            string DllName = r["UIDLL"].ToString();
            string TypeName = r["UITYPE"].ToString();
            string Location = r["UILOCATION"].ToString();
            string Size = r["UISIZE"].ToString();
            string Dock = r["UIDOCK"].ToString();
            string Anchor = r["UIANCHOR"].ToString();
            string BackColor = r["UIBACKCOLOR"].ToString();
            string ForeColor = r["UIFORECOLOR"].ToString();
            string Font = r["UIFONT"].ToString();
            string Sheets = r["UISHEETS"].ToString();
            string Text = r["UITEXT"].ToString();
            string FrontIndex = r["UIFRONTINDEX"].ToString();
            string CrossFormulars = r["CROSSFML"].ToString();
            string TextAlign = r["TEXTALIGN"].ToString();
            string DockIndex = r["UIINDEX"].ToString();
            string TreeNames = r["UITREENAME"].ToString();
            string QuickTips = r["QUICKTIPS"].ToString();
            string QuickConds = r["QUICKCONS"].ToString();
            // As in the input path, the old list is cleared first, so an empty UISHEETS leaves no
            // linked sheets.
            MainContainer.关联表单 = null;
            if (!string.IsNullOrEmpty(Sheets))
            {
                SheetSet s = new SheetSet();
                string[] IDs = Spliter.SplitString(Sheets, ";");
                string condRep = "";
                for (int i = 0; i < IDs.Length; i++)
                {
                    condRep += " ID = '" + IDs[i].Replace("'", "''") + "'" + " OR ";
                }
                condRep = condRep.Trim().TrimEnd("OR".ToCharArray());
                if (!string.IsNullOrEmpty(condRep))
                {
                    // Titles come from SYS_NORM_RPT instead of SYS_NORM_INPUT; the clause building
                    // and the title fallback match the other paths.
                    string sql = "select ID,DESCRIPTION FROM SYS_NORM_RPT where " + condRep;
                    DataTable dt = DACClient.GetDataTable(sql);
                    s.Sheets = new SheetSetTager[IDs.Length];
                    for (int i = 0; i < IDs.Length; i++)
                    {
                        string subID = IDs[i];
                        string title = Description;
                        DataRow[] rows = dt.Select("ID = '" + subID.Replace("'", "''") + "'");
                        if (rows.Length > 0)
                        {
                            title = rows[0]["DESCRIPTION"].ToString();
                        }
                        if (title == "") { title = Description; }
                        s.Sheets[i].SheetID = subID;
                        s.Sheets[i].SheetDescription = title;
                    }
                    MainContainer.关联表单 = s;
                }
            }
        }

        /// <summary>
        /// Report-layout variant for the sub container. It rebuilds only the linked sheets from
        /// SYS_NORM_RPT and, unlike the main report path, leaves 关联表单 unchanged when UISHEETS is
        /// empty.
        /// </summary>
        private static void DeSerializeSubRPTSheet(NewDataInputDesigner Container, DataSet d)
        {
            INormContainer SubContainer = Container.SubTableContainer;
            if (d.Tables["SUBSHEETS"].Rows.Count == 0)
            {
                return;
            }

            DataRow r = d.Tables["SUBSHEETS"].Rows[0];
            string Description = r["ID"].ToString();
            string DllName = r["UIDLL"].ToString();
            string TypeName = r["UITYPE"].ToString();
            string Location = r["UILOCATION"].ToString();
            string Size = r["UISIZE"].ToString();
            string Dock = r["UIDOCK"].ToString();
            string Anchor = r["UIANCHOR"].ToString();
            string BackColor = r["UIBACKCOLOR"].ToString();
            string ForeColor = r["UIFORECOLOR"].ToString();
            string Font = r["UIFONT"].ToString();
            string Sheets = r["UISHEETS"].ToString();
            string Text = r["UITEXT"].ToString();
            string FrontIndex = r["UIFRONTINDEX"].ToString();
            string CrossFormulars = r["CROSSFML"].ToString();
            string TextAlign = r["TEXTALIGN"].ToString();
            string DockIndex = r["UIINDEX"].ToString();
            string TreeNames = r["UITREENAME"].ToString();
            string QuickTips = r["QUICKTIPS"].ToString();
            string QuickConds = r["QUICKCONS"].ToString();
            if (!string.IsNullOrEmpty(Sheets))
            {
                SheetSet s = new SheetSet();
                string[] IDs = Spliter.SplitString(Sheets, ";");
                string condRep = "";
                for (int i = 0; i < IDs.Length; i++)
                {
                    condRep += " ID = '" + IDs[i].Replace("'", "''") + "'" + " OR ";
                }
                condRep = condRep.Trim().TrimEnd("OR".ToCharArray());
                if (!string.IsNullOrEmpty(condRep))
                {
                    string sql = "select ID,DESCRIPTION FROM SYS_NORM_RPT where " + condRep;
                    DataTable dt = DACClient.GetDataTable(sql);
                    s.Sheets = new SheetSetTager[IDs.Length];
                    for (int i = 0; i < IDs.Length; i++)
                    {
                        string subID = IDs[i];
                        string title = Description;
                        DataRow[] rows = dt.Select("ID = '" + subID.Replace("'", "''") + "'");
                        if (rows.Length > 0)
                        {
                            title = rows[0]["DESCRIPTION"].ToString();
                        }
                        if (title == "") { title = Description; }
                        s.Sheets[i].SheetID = subID;
                        s.Sheets[i].SheetDescription = title;
                    }
                    SubContainer.关联表单 = s;
                }
            }
        }


        /// <summary>
        /// Returns the SubToolBar of the first tab whose sheet's table name equals SheetID, or null
        /// when none matches. Tabs without controls are passed over, as are tabs whose first
        /// control is not a SubToolBar and toolbars whose Tag is not a SheetView.
        /// </summary>
        public static SubToolBar GetToolBar(Cyroto.Client.Controls.Tab.SmartTabControl Tab, string SheetID)
        {
            SubToolBar tb = null;
            for (int i = 0; i < Tab.Items.Count; i++)
            {
                Cyroto.Client.Controls.Tab.FATabStripItem tabItemTemp = Tab.Items[i];
                if (tabItemTemp.Controls.Count == 0) { continue; }
                if (!(tabItemTemp.Controls[0] is SubToolBar)) { continue; }
                SubToolBar stbTemp = tabItemTemp.Controls[0] as SubToolBar;
                if (!(stbTemp.Tag is SheetView)) { continue; }

                // The name compared here comes from the tab item's own Tag read as a SheetView,
                // which is a different object from the toolbar Tag tested just above.
                SheetView view = Tab.Items[i].Tag as SheetView;
                string tableName = GetTableName(view);
                // The comparison is plain case-sensitive string equality, and the loop stops at
                // the first match.
                if (tableName == SheetID)
                {
                    tb = stbTemp;
                    break;
                }
            }
            return tb;
        }

        /// <summary>
        /// A null CellControl yields null instead of an exception; otherwise the search runs over
        /// the control's Spread sheet collection.
        /// </summary>
        public static SheetView GetSheetViewFromTableName(CellControl Cell, string TableName)
        {
            if (Cell == null) { return null; }
            return GetSheetViewFromTableName(Cell.Cell.Sheets, TableName);
        }

        /// <summary>
        /// Linear search in sheet order that returns the first sheet whose GetTableName equals
        /// TableName exactly. Returns null for a null collection or when nothing matches.
        /// </summary>
        public static SheetView GetSheetViewFromTableName(SheetViewCollection sheets, string TableName)
        {
            if (sheets == null) { return null; }
            for (int i = 0; i < sheets.Count; i++)
            {
                SheetView sheet = sheets[i];
                string tableName = GetTableName(sheet);
                if (tableName == TableName)
                {
                    return sheet;
                }
            }
            return null;
        }

        /// <summary>
        /// GetUIStruct gives the empty layout schema and DeSerialize fills it from Xml. The filled
        /// DataSet, whose first table holds one row per container, is returned as is.
        /// </summary>
        public static DataSet DeSerializeUI(string Xml)
        {
            DataSet getUIStruct = GetUIStruct();
            getUIStruct = DeSerialize(getUIStruct, Xml);
            return getUIStruct;
        }

        /// <summary>
        /// Rebuilds a saved layout inside ctl. A HostDesignerControl counts as design mode, where
        /// controls are created through its AddControl; any other container gets runtime instances
        /// added straight to its Controls. Existing children are removed first, so a second call
        /// does not duplicate panels.
        /// </summary>
        public static void DeSerializeUI(System.Windows.Forms.ContainerControl ctl, string Xml)
        {
            bool isDesignMode = false;
            HostDesignerControl dc = null;
            if (ctl is HostDesignerControl)
            {
                isDesignMode = true;
                dc = ctl as HostDesignerControl;


            }
            if (isDesignMode)
            {
                if (dc == null) { return; }
            }


            // Clearing happens before the XML is read, so the container is emptied even when no
            // rows follow.
            if (isDesignMode)
            {
                dc.ClearControl();
            }
            else
            {
                for (int k = ctl.Controls.Count - 1; k >= 0; k--)
                {
                    ctl.Controls[k].Dispose();
                }
                ctl.Controls.Clear();
            }

            DataSet ds = GetUIStruct();
            ds = DeSerialize(ds, Xml);
            // Rows with an empty ID are skipped. The rest are created in descending UIFRONTINDEX,
            // then ascending UIINDEX order. That order also sets TabIndex and the order in which
            // controls join the container, which affects how docked controls are laid out.
            DataRow[] rows = ds.Tables[0].Select("ID<>''", "UIFRONTINDEX desc ,UIINDEX asc ");
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow r = rows[i];
                string Description = r["ID"].ToString();
                string DllName = r["UIDLL"].ToString();
                string TypeName = r["UITYPE"].ToString();
                string Location = r["UILOCATION"].ToString();
                string Size = r["UISIZE"].ToString();
                string Dock = r["UIDOCK"].ToString();
                string Anchor = r["UIANCHOR"].ToString();
                string BackColor = r["UIBACKCOLOR"].ToString();
                string ForeColor = r["UIFORECOLOR"].ToString();
                string Font = r["UIFONT"].ToString();
                string Sheets = r["UISHEETS"].ToString();
                string Text = r["UITEXT"].ToString();
                string FrontIndex = r["UIFRONTINDEX"].ToString();
                string CrossFormulars = r["CROSSFML"].ToString();
                string TextAlign = r["TEXTALIGN"].ToString();
                string DockIndex = r["UIINDEX"].ToString();

                // The type is resolved from the stored assembly and type names and is used only in
                // design mode.
                Type type = Cyroto.Services.Agent.GetType(DllName, TypeName);

                Control ctrl = null;
                if (isDesignMode)
                {
                    ctrl = dc.AddControl(type);
                }
                else
                {
                    // In runtime mode an instance is made from the same names. Rows whose type
                    // cannot be created, or does not implement INormContainer, are skipped without
                    // an error.
                    object ls = Cyroto.Services.Agent.GetCellMthdInstance(DllName, TypeName);
                    if (ls == null) { continue; }
                    if (!(ls is INormContainer)) { continue; }
                    ctrl = ls as Control;
                    ctl.Controls.Add(ctrl);
                }




                INormContainer cntr = ctrl as INormContainer;

                // Every container receives the whole layout DataSet, not just its own row.
                cntr.MarkSet = ds;

                // The numeric fields are parsed with int.Parse without a guard, so a missing or
                // malformed value throws and stops the rebuild part way. UIDOCK holds the
                // DockStyle number, for example 5 for Fill.
                cntr.停靠方式 = (System.Windows.Forms.DockStyle)int.Parse(Dock);
                string[] pts = Spliter.SplitString(Location, ",");
                // UILOCATION is stored as "x,y" and UISIZE as "width,height"; "10,20" gives
                // Point(10, 20).
                cntr.位置 = new Point(int.Parse(pts[0]), int.Parse(pts[1]));
                pts = Spliter.SplitString(Size, ",");
                cntr.大小 = new Size(int.Parse(pts[0]), int.Parse(pts[1]));
                // TabIndex follows the sorted position i, not any stored value.
                ctrl.TabIndex = i;

                cntr.FrontIndex = int.Parse(FrontIndex);

                pts = Spliter.SplitString(BackColor, ",");
                // Colours are stored as "R,G,B" without alpha, and the three-argument
                // Color.FromArgb makes them fully opaque. Example: "255,255,255" is white.
                cntr.背景颜色 = Color.FromArgb(int.Parse(pts[0]), int.Parse(pts[1]), int.Parse(pts[2]));

                cntr.描述 = Text;

                pts = Spliter.SplitString(Font, ",");
                // UIFONT is stored as "name,size,style", where style is the FontStyle bit value;
                // "name,9,1" gives a 9-point bold font.
                cntr.字体 = new Font(pts[0], float.Parse(pts[1]), (FontStyle)(int.Parse(pts[2])));

                pts = Spliter.SplitString(ForeColor, ",");
                cntr.字体颜色 = Color.FromArgb(int.Parse(pts[0]), int.Parse(pts[1]), int.Parse(pts[2]));


                // UIANCHOR holds the AnchorStyles bit value, for example 5 for Top plus Left.
                cntr.自适应方式 = (AnchorStyles)int.Parse(Anchor);

                // Text alignment is the one style field that tolerates bad data: an empty or
                // unparsable TEXTALIGN falls back to MiddleCenter, which is 32 in
                // ContentAlignment.
                try
                {
                    if (!string.IsNullOrEmpty(TextAlign))
                    {
                        cntr.字体对齐方式 = (ContentAlignment)(int.Parse(TextAlign));
                    }
                    else
                    {
                        cntr.字体对齐方式 = ContentAlignment.MiddleCenter;
                    }
                }
                catch
                {
                    cntr.字体对齐方式 = ContentAlignment.MiddleCenter;
                }
                // If setting cross formulas throws, the container is given an empty string instead
                // and the rebuild goes on.
                try { cntr.CrossFormulars = CrossFormulars; }
                catch
                {
                    cntr.CrossFormulars = "";
                }

                // Linked sheets come last because a row without UISHEETS moves on to the next row
                // here. Any new per-row setting must be placed above this point.
                if (string.IsNullOrEmpty(Sheets)) { continue; }
                string[] IDs = Spliter.SplitString(Sheets, ";");
                string condRep = "";
                for (int j = 0; j < IDs.Length; j++)
                {
                    condRep += " ID = '" + IDs[j].Replace("'", "''") + "'" + " OR ";
                }
                // Uses the same trailing-OR trim as the other paths. An empty result skips the
                // query and leaves 关联表单 unset for this row.
                condRep = condRep.Trim().TrimEnd("OR".ToCharArray());
                if (string.IsNullOrEmpty(condRep)) { continue; }
                string sql = "select ID,DESCRIPTION FROM SYS_NORM_INPUT where " + condRep;
                DataTable descs = DACClient.GetDataTable(sql);
                SheetSet sets = new SheetSet();
                sets.Sheets = new SheetSetTager[IDs.Length];
                for (int j = 0; j < IDs.Length; j++)
                {
                    string subID = IDs[j];
                    string title = Description;
                    DataRow[] str = descs.Select("ID = '" + subID.Replace("'", "''") + "'");
                    if (str.Length > 0)
                    {
                        title = str[0]["DESCRIPTION"].ToString();
                    }
                    if (title == "") { title = Description; }
                    sets.Sheets[j].SheetID = subID;
                    sets.Sheets[j].SheetDescription = title;
                }
                cntr.关联表单 = sets;
            }
        }

        /// <summary>
        /// Applies a layout to a DataInputDesigner's existing controls instead of creating new
        /// ones. Group-box rows go to its sheet group box and tree-view rows to its navigation tree
        /// view, and rows of any other type are ignored. Position, colours and font are not applied
        /// here.
        /// </summary>
        public static void DeSerializeUI(DataInputDesigner ctl, string Xml)
        {
            DataSet ds = GetUIStruct();
            ds = DeSerialize(ds, Xml);
            DataRow[] rows = ds.Tables[0].Select("ID<>''", "UIFRONTINDEX desc ,UIINDEX asc ");
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow r = rows[i];
                string Description = r["ID"].ToString();
                string DllName = r["UIDLL"].ToString();
                string TypeName = r["UITYPE"].ToString();
                string Location = r["UILOCATION"].ToString();
                string Size = r["UISIZE"].ToString();
                string Dock = r["UIDOCK"].ToString();
                string Anchor = r["UIANCHOR"].ToString();
                string BackColor = r["UIBACKCOLOR"].ToString();
                string ForeColor = r["UIFORECOLOR"].ToString();
                string Font = r["UIFONT"].ToString();
                string Sheets = r["UISHEETS"].ToString();
                string Text = r["UITEXT"].ToString();
                string FrontIndex = r["UIFRONTINDEX"].ToString();
                string CrossFormulars = r["CROSSFML"].ToString();
                string TextAlign = r["TEXTALIGN"].ToString();
                string DockIndex = r["UIINDEX"].ToString();

                string TreeName = r["UITREENAME"].ToString();

                Control ctrl = null;
                INormContainer cntr = null;

                // The match is by exact full type name, so a row stored under a subclass's name is
                // skipped.
                if (TypeName == typeof(CyrotoGroupBox).FullName)
                {
                    ctrl = ctl.CyrotoGroupBox_Sheets;
                    cntr = ctl.CyrotoGroupBox_Sheets;
                }
                else if (TypeName == typeof(CyrotoTreeView).FullName)
                {
                    ctrl = ctl.cyrotoTreeView_Navigater;
                    cntr = ctl.cyrotoTreeView_Navigater;
                }
                else
                {
                    continue;
                }


                // As in the container overload, the control receives the whole layout DataSet.
                cntr.MarkSet = ds;
                cntr.CrossFormulars = CrossFormulars;

                if (!string.IsNullOrEmpty(Sheets))
                {
                    // An existing SheetSet is reused when present, but its Sheets array is
                    // replaced, so earlier entries are not kept.
                    SheetSet s = cntr.关联表单;
                    if (s == null) { s = new SheetSet(); }
                    string[] IDs = Spliter.SplitString(Sheets, ";");
                    string condRep = "";
                    for (int j = 0; j < IDs.Length; j++)
                    {
                        condRep += " ID = '" + IDs[j].Replace("'", "''") + "'" + " OR ";
                    }
                    condRep = condRep.Trim().TrimEnd("OR".ToCharArray());
                    if (!string.IsNullOrEmpty(condRep))
                    {
                        string sql = "select ID,DESCRIPTION FROM SYS_NORM_INPUT where " + condRep;
                        DataTable descs = DACClient.GetDataTable(sql);
                        s.Sheets = new SheetSetTager[IDs.Length];
                        for (int j = 0; j < IDs.Length; j++)
                        {
                            string subID = IDs[j];
                            string title = Description;
                            DataRow[] str = descs.Select("ID = '" + subID.Replace("'", "''") + "'");
                            if (str.Length > 0)
                            {
                                title = str[0]["DESCRIPTION"].ToString();
                            }
                            if (title == "") { title = Description; }

                            s.Sheets[j].SheetID = subID;
                            s.Sheets[j].SheetDescription = title;
                        }
                        cntr.关联表单 = s;
                    }
                }
                // UITREENAME is handled after UISHEETS and assigns a new array holding only tree
                // names. When a row has both, the sheet IDs and titles set above are replaced.
                // Example: UISHEETS "A;B" with UITREENAME "T1" leaves one slot whose TreeName is
                // T1.
                if (!string.IsNullOrEmpty(TreeName))
                {
                    SheetSet s = cntr.关联表单;
                    if (s == null) { s = new SheetSet(); }
                    string[] IDs = Spliter.SplitString(TreeName, ";");
                    s.Sheets = new SheetSetTager[IDs.Length];
                    for (int j = 0; j < IDs.Length; j++)
                    {
                        string Tree = IDs[j];
                        s.Sheets[j].TreeName = Tree;
                    }
                    cntr.关联表单 = s;
                }

            }
        }


        /// <summary>
        /// Same mapping as the DataInputDesigner overload, but onto a tree view and group box
        /// supplied by the caller. If the layout has several rows of one type, each later row
        /// overwrites what the earlier one set on that control.
        /// </summary>
        public static void DeSerializeUI(CyrotoTreeView tree, CyrotoGroupBox groupBox, string Xml)
        {
            DataSet ds = GetUIStruct();
            ds = DeSerialize(ds, Xml);
            DataRow[] rows = ds.Tables[0].Select("ID<>''", "UIFRONTINDEX desc ,UIINDEX asc ");
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow r = rows[i];
                string Description = r["ID"].ToString();
                string DllName = r["UIDLL"].ToString();
                string TypeName = r["UITYPE"].ToString();
                string Location = r["UILOCATION"].ToString();
                string Size = r["UISIZE"].ToString();
                string Dock = r["UIDOCK"].ToString();
                string Anchor = r["UIANCHOR"].ToString();
                string BackColor = r["UIBACKCOLOR"].ToString();
                string ForeColor = r["UIFORECOLOR"].ToString();
                string Font = r["UIFONT"].ToString();
                string Sheets = r["UISHEETS"].ToString();
                string Text = r["UITEXT"].ToString();
                string FrontIndex = r["UIFRONTINDEX"].ToString();
                string CrossFormulars = r["CROSSFML"].ToString();
                string TextAlign = r["TEXTALIGN"].ToString();
                string DockIndex = r["UIINDEX"].ToString();

                string TreeName = r["UITREENAME"].ToString();

                Control ctrl = null;
                INormContainer cntr = null;

                if (TypeName == typeof(CyrotoGroupBox).FullName)
                {
                    ctrl = groupBox;
                    cntr = groupBox;


                }
                else if (TypeName == typeof(CyrotoTreeView).FullName)
                {
                    ctrl = tree;
                    cntr = tree;
                }
                else
                {
                    continue;
                }


                cntr.MarkSet = ds;
                cntr.CrossFormulars = CrossFormulars;

                if (!string.IsNullOrEmpty(Sheets))
                {
                    SheetSet s = cntr.关联表单;
                    if (s == null) { s = new SheetSet(); }
                    string[] IDs = Spliter.SplitString(Sheets, ";");
                    string condRep = "";
                    for (int j = 0; j < IDs.Length; j++)
                    {
                        condRep += " ID = '" + IDs[j].Replace("'", "''") + "'" + " OR ";
                    }
                    condRep = condRep.Trim().TrimEnd("OR".ToCharArray());
                    if (!string.IsNullOrEmpty(condRep))
                    {
                        string sql = "select ID,DESCRIPTION FROM SYS_NORM_INPUT where " + condRep;
                        DataTable descs = DACClient.GetDataTable(sql);
                        s.Sheets = new SheetSetTager[IDs.Length];
                        for (int j = 0; j < IDs.Length; j++)
                        {
                            string subID = IDs[j];
                            string title = Description;
                            DataRow[] str = descs.Select("ID = '" + subID.Replace("'", "''") + "'");
                            if (str.Length > 0)
                            {
                                title = str[0]["DESCRIPTION"].ToString();
                            }
                            if (title == "") { title = Description; }

                            s.Sheets[j].SheetID = subID;
                            s.Sheets[j].SheetDescription = title;
                        }
                        cntr.关联表单 = s;
                    }
                }
                // As above, the tree-name array replaces the sheet array built from UISHEETS when
                // a row has both.
                if (!string.IsNullOrEmpty(TreeName))
                {
                    SheetSet s = cntr.关联表单;
                    if (s == null) { s = new SheetSet(); }
                    string[] IDs = Spliter.SplitString(TreeName, ";");
                    s.Sheets = new SheetSetTager[IDs.Length];
                    for (int j = 0; j < IDs.Length; j++)
                    {
                        string Tree = IDs[j];
                        s.Sheets[j].TreeName = Tree;
                    }
                    cntr.关联表单 = s;
                }
            }
        }

        /// <summary>
        /// Fills the schema from GetSetupStruct with the given XML and returns it. This is the
        /// setup counterpart of DeSerializeUI(string).
        /// </summary>
        public static DataSet DeSerializeSetup(string xml)
        {
            DataSet getUIStruct = GetSetupStruct();
            getUIStruct = DeSerialize(getUIStruct, xml);
            return getUIStruct;
        }

        /// <summary>
        /// 获取界面报表内容
        /// </summary>
        public static void GetSheets(CellControl Cell, string ID, string RptTableName)
        {
            //根据接口编号获取其设计的报表数据。
            bool haved = DataUtility.HaveBinaryFile(RptTableName, "FILECONTENT", ID);
            // When the template has no stored content, a warning is shown and Cell is left as it
            // was.
            if (!haved)
            {
                MessageBoxs.ShowWarningMessage("该界面需要的报表不存在，无法打开");
                return;
            }
            // Reads the FILECONTENT blob of the row whose ID matches and hands it to the cell
            // control as its whole data.
            byte[] buffer = DataUtility.GetBinaryData(RptTableName, "ID", ID, "FILECONTENT", 20480);
            Cell.CellData = buffer;

            // ReadSpecialCells runs on every sheet between NotInitFinished and InitFinished. Keep
            // that order when adding per-sheet work after loading.
            Cyroto.Projects.RailwayCell.CellLoaderUtility.NotInitFinished(Cell);
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                Cyroto.Projects.RailwayCell.CellLoaderUtility.ReadSpecialCells(Cell.Cell.Sheets[i]);
            }
            Cyroto.Projects.RailwayCell.CellLoaderUtility.InitFinished(Cell); 
        }

        /// <summary>
        /// 获取接口编号对应的SheetView
        /// </summary>
        public static SheetView GetSheetView(string SheetID, string RptTableName)
        {
            // Creates a fresh CellControl on each call and returns the loaded template's active
            // sheet, which stays owned by that control. If the template is missing, a warning
            // appears and the result is the empty control's active sheet.
            CellControl Cell = new CellControl();
            GetSheets(Cell, SheetID, RptTableName);
            SheetView view = Cell.CellActiveSheet;
            return view;
        }

        /// <summary>
        /// 获取界面表单内容
        /// </summary>
        public static void GetSheets(CellControl Cell, string ID)
        {
            //根据接口编号获取其设计的表单数据。
            bool haved = DataUtility.HaveBinaryFile("SYS_NORM_INPUT", "FILECONTENT", ID);
            // Input-form counterpart of the report loader, with the table fixed to SYS_NORM_INPUT
            // and otherwise the same steps.
            if (!haved)
            {
                MessageBoxs.ShowWarningMessage("该界面需要的表单不存在，无法打开");
                return;
            }
            byte[] buffer = DataUtility.GetBinaryData("SYS_NORM_INPUT", "ID", ID, "FILECONTENT", 20480);
            Cell.CellData = buffer;
            Cyroto.Projects.RailwayCell.CellLoaderUtility.NotInitFinished(Cell);
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                Cyroto.Projects.RailwayCell.CellLoaderUtility.ReadSpecialCells(Cell.Cell.Sheets[i]);
            }
            Cyroto.Projects.RailwayCell.CellLoaderUtility.InitFinished(Cell); 
        }

        /// <summary>
        /// 获取接口编号对应的SheetView
        /// </summary>
        public static SheetView GetSheetView(string SheetID)
        {
            // Works like the report version but reads from SYS_NORM_INPUT through the two-argument
            // GetSheets.
            CellControl Cell = new CellControl();
            GetSheets(Cell, SheetID);
            SheetView view = Cell.CellActiveSheet;
            return view;
        }
    }
}

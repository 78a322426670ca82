/*
 * Converts the designer's layout to and from serialized DataSet strings. Saving builds an empty
 * schema with GetUIStruct or GetMainSubUIStruct. Helpers then each add rows for one part (main
 * sheet, sub sheets, navigation tree, detail columns, commands and layout sizes), and the set goes
 * to Serialize. Loading runs the other way: DeSerialize fills the same schema from the string, and
 * the set becomes the designer's CommandsSet and is also returned as MarkSet. Helpers then push
 * each table back into the controls in a fixed order. Every container row shares one column
 * layout, with colors as "R,G,B" and fonts as "name,size,style".
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using Cyroto.Bases.ClassBases;
using Cyroto.Client.BizUI;
using Cyroto.Client.Controls.Tab;
using Cyroto.Client.InputItems;
using Cyroto.Common.BizCommon;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
 

namespace Cyroto.Norm.UniversalNorm {
    /// <summary>
    /// 管理单据的序列化和反序列化
    /// </summary>
    public partial class NormUtility {
        #region SerializeUI

        /// <summary>
        /// Writes two rows to the first table of the GetUIStruct set and returns the string from
        /// Serialize: the sheet container with UIINDEX 0 and the navigator tree with UIINDEX 1. A
        /// null designer gives an empty string.
        /// </summary>
        public static string SerializeUI(DataInputDesigner Container) {
            if (Container == null) {
                return "";
            }

            DataSet d = GetUIStruct();

            INormContainer c = Container.CyrotoGroupBox_Sheets;

            DataRow row = d.Tables[0].NewRow();
            // UIDLL gets the assembly file name taken from CodeBase and UITYPE gets the
            // container's full type name, so a row records which assembly and class it describes.
            string dll = Path.GetFileName(typeof(NormUtility).Assembly.CodeBase);
            string sheets = "";
            string texts = "";
            if (c.关联表单 != null) {
                if (c.关联表单.Sheets != null) {
                    for (int i = 0; i < c.关联表单.Sheets.Length; i++) {
                        // Entries without a SheetID are dropped from both lists, which keeps the
                        // two semicolon lists paired by position. For example, IDs "S1", "", "S3"
                        // with names "A", "B", "C" give "S1;S3" and "A;C".
                        if (string.IsNullOrEmpty(c.关联表单.Sheets[i].SheetID)) {
                            continue;
                        }
                        sheets += c.关联表单.Sheets[i].SheetID + ";";
                        texts += c.关联表单.Sheets[i].TreeName + ";";
                    }
                }
            }
            // TrimEnd strips every trailing semicolon, which removes the separator left after the
            // last entry. An empty association yields two empty strings.
            sheets = sheets.TrimEnd(";".ToCharArray());
            texts = texts.TrimEnd(";".ToCharArray());
            row["UITREENAME"] = texts;
            row["ID"] = Guid.NewGuid().ToString();
            row["UIDLL"] = dll;
            row["UITYPE"] = c.GetType().FullName;
            // Geometry is stored as "x,y" and "width,height", and dock and anchor as the integer
            // values of their enums.
            row["UILOCATION"] = c.位置.X.ToString() + "," + c.位置.Y.ToString();
            row["UISIZE"] = c.大小.Width + "," + c.大小.Height;
            row["UIDOCK"] = ((int)c.停靠方式).ToString();
            row["UIANCHOR"] = ((int)c.自适应方式).ToString();
            // Only the R, G and B channels are written, so alpha is not kept. The font becomes
            // "name,size,style" with the style as its integer flag value, e.g. "name,9,1" for a
            // 9-point bold font.
            row["UIBACKCOLOR"] = c.背景颜色.R.ToString() + "," + c.背景颜色.G.ToString() + "," + c.背景颜色.B.ToString();
            row["UIFORECOLOR"] = c.字体颜色.R.ToString() + "," + c.字体颜色.G.ToString() + "," + c.字体颜色.B.ToString();
            row["UIFONT"] = c.字体.Name + "," + c.字体.Size + "," + (int)(c.字体.Style);
            row["UISHEETS"] = sheets;
            row["UITEXT"] = c.描述;
            row["UIFRONTINDEX"] = c.FrontIndex.ToString();
            // UIINDEX 0 marks the sheet container row; the navigator row below gets 1.
            row["UIINDEX"] = 0;
            row["CROSSFML"] = c.CrossFormulars;
            row["TEXTALIGN"] = (int)c.字体对齐方式;



            d.Tables[0].Rows.Add(row);
            // When the container has a MarkSet, every table except the first is dropped and copies
            // of MarkSet's second and third tables are appended. Copy is needed because a
            // DataTable that already belongs to one DataSet cannot be added to another. MarkSet
            // must have tables at index 1 and 2 or this throws.
            if (c.MarkSet != null) {
                // Removing from the last index down keeps the remaining indexes valid while tables
                // are removed.
                for (int i = d.Tables.Count - 1; i >= 0; i--) {
                    if (i != 0) {
                        d.Tables.RemoveAt(i);
                    }
                }
                d.Tables.Add(c.MarkSet.Tables[1].Copy());
                d.Tables.Add(c.MarkSet.Tables[2].Copy());
            }


            // The same local now refers to the navigator tree, and the row and both lists start
            // fresh.
            c = Container.cyrotoTreeView_Navigater;
            row = d.Tables[0].NewRow();
            sheets = "";
            texts = "";
            if (c.关联表单 != null) {
                if (c.关联表单.Sheets != null) {
                    for (int i = 0; i < c.关联表单.Sheets.Length; i++) {
                        // Unlike the sheet container, an entry is skipped only when both SheetID
                        // and TreeName are empty, so tree nodes without a sheet keep their place.
                        // IDs "S1", "", "S3" with names "A", "B", "C" give "S1;;S3" and "A;B;C".
                        if (string.IsNullOrEmpty(c.关联表单.Sheets[i].SheetID) && string.IsNullOrEmpty(c.关联表单.Sheets[i].TreeName)) {
                            continue;
                        }
                        sheets += c.关联表单.Sheets[i].SheetID + ";";
                        texts += c.关联表单.Sheets[i].TreeName + ";";
                    }
                }
            }
            sheets = sheets.TrimEnd(";".ToCharArray());
            texts = texts.TrimEnd(";".ToCharArray());
            row["UITREENAME"] = texts;
            row["ID"] = Guid.NewGuid().ToString();
            row["UIDLL"] = dll;
            row["UITYPE"] = c.GetType().FullName;
            row["UILOCATION"] = c.位置.X.ToString() + "," + c.位置.Y.ToString();
            row["UISIZE"] = c.大小.Width + "," + c.大小.Height;
            row["UIDOCK"] = ((int)c.停靠方式).ToString();
            row["UIANCHOR"] = ((int)c.自适应方式).ToString();
            row["UIBACKCOLOR"] = c.背景颜色.R.ToString() + "," + c.背景颜色.G.ToString() + "," + c.背景颜色.B.ToString();
            row["UIFORECOLOR"] = c.字体颜色.R.ToString() + "," + c.字体颜色.G.ToString() + "," + c.字体颜色.B.ToString();
            row["UIFONT"] = c.字体.Name + "," + c.字体.Size + "," + (int)(c.字体.Style);
            row["UISHEETS"] = sheets;
            row["UITEXT"] = c.描述;
            row["UIFRONTINDEX"] = c.FrontIndex.ToString();
            row["UIINDEX"] = 1;
            row["CROSSFML"] = c.CrossFormulars;
            row["TEXTALIGN"] = (int)c.字体对齐方式;


            d.Tables[0].Rows.Add(row);

            // AcceptChanges marks all added rows Unchanged before the set is passed to Serialize.
            d.AcceptChanges();
            string res = Serialize(d);
            return res;
        }

        /// <summary>
        /// Builds the main/sub designer document. Each helper appends rows to its own table in the
        /// GetMainSubUIStruct set, interface rows are copied from the designer's CommandsSet, and
        /// the whole set is serialized into one string. A null designer gives an empty string.
        /// </summary>
        public static string SerializeMainSubInputUI(NewDataInputDesigner Container) {
            if (Container == null) {
                return "";
            }
            DataSet d = GetMainSubUIStruct();
            SerializeMainSheet(Container, d);
            SerializeSubSheet(Container, d);
            SerializeNavTree(Container, d);
            SerializeDetailCols(Container, d);
            SerializeComuteCols(Container, d);
            SerializeCommands(Container, d);
            SerializeLayOut(Container, d);

            #region 增加接口信息


            // Clearing first makes INTERFACES hold exactly the designer's rows. ImportRow copies
            // each row's values and row state, and the AcceptChanges below turns the imported rows
            // Unchanged.
            d.Tables["INTERFACES"].Clear();

            foreach (DataRow r in Container.CommandsSet.Tables["INTERFACES"].Rows) {
                d.Tables["INTERFACES"].ImportRow(r);
            }

            d.AcceptChanges();
            #endregion



            string res = Serialize(d);
            return res;
        }

        /// <summary>
        /// 保存命令集
        /// </summary>
        /// <param name="SourceSet"></param>
        /// <param name="AimSet"></param>
        private static void SetCommandSet(DataSet SourceSet, DataSet AimSet) {
            // Replaces COMMANDS and ACTIONS in AimSet with copies of SourceSet's rows, so both
            // sets need those two tables. It is used in both directions: from the designer when
            // saving and into the designer when loading. If either set is null nothing changes.
            if (SourceSet == null || AimSet == null) {
                return;
            }

            AimSet.Tables["COMMANDS"].Clear();
            AimSet.Tables["ACTIONS"].Clear();

            if (SourceSet == null) {
                return;
            }
            // Committing the cleared tables before importing means the final AcceptChanges leaves
            // only the imported rows, all Unchanged.
            AimSet.AcceptChanges();
            foreach (DataRow sr in SourceSet.Tables["COMMANDS"].Rows) {
                AimSet.Tables["COMMANDS"].ImportRow(sr);
            }
            foreach (DataRow sr in SourceSet.Tables["ACTIONS"].Rows) {
                AimSet.Tables["ACTIONS"].ImportRow(sr);
            }
            AimSet.AcceptChanges();
        }

        private static void SerializeCommands(NewDataInputDesigner Container, DataSet d) {
            SetCommandSet(Container.CommandsSet, d);
        }


        private static void SerializeComuteCols(NewDataInputDesigner Container, DataSet d) {
        }

        private static void SerializeDetailCols(NewDataInputDesigner Container, DataSet d) {
            // No DETAILCOLS rows are written when there is no detail grid or it has no columns.
            // Otherwise the combo box Tag supplies the table name, and a missing Tag also writes
            // nothing.
            if (Container.DetailDataGridView == null || Container.DetailDataGridView.Columns.Count == 0) {
            }
            else {
                if (Container.DetailColumnsComboBox.Tag == null) {
                    return;
                }
                string tablename = Container.DetailColumnsComboBox.Tag.ToString().ToUpper();
                // Writes one upper-cased row per grid column. Tag "orders" with FieldName "qty"
                // gives TABLENAME "ORDERS" and COLEP "ORDERS.QTY", the form DeSerializeDetailCols
                // splits back at the dot.
                for (int i = 0; i < Container.DetailDataGridView.Columns.Count; i++) {
                    string colname = Container.DetailDataGridView.Columns[i].FieldName.ToUpper();
                    DataRow r = d.Tables["DETAILCOLS"].NewRow();
                    r["TABLENAME"] = tablename;
                    r["COLEP"] = tablename + "." + colname;
                    r["ISMAIN"] = true;
                    d.Tables["DETAILCOLS"].Rows.Add(r);
                }
            }
        }

        /// <summary>
        /// Stores one LayOutInfo row with the main container height and the left panel width;
        /// DeSerializeLayOut reads only the first row back.
        /// </summary>
        private static void SerializeLayOut(NewDataInputDesigner Container, DataSet d) {
            int height = Container.MainTableContainer.Height;
            int leftwidth = Container.panel_LayoutLeft.Width;
            DataRow r = d.Tables["LayOutInfo"].NewRow();
            r["MainTableContainerHeight"] = height;
            r["LeftWidth"] = leftwidth;

            d.Tables["LayOutInfo"].Rows.Add(r);
        }


        /// <summary>
        /// Writes the navigation tree row with the shared container columns. GLOBALVAR holds the
        /// tree's GlobleRelationXML, which DeSerializeNavTree restores together with the tree
        /// names.
        /// </summary>
        private static void SerializeNavTree(NewDataInputDesigner Container, DataSet d) {
            string dll = Path.GetFileName(typeof(NormUtility).Assembly.CodeBase);
            INormContainer c = Container.NavigateTree;
            DataRow row = d.Tables["NAVTREE"].NewRow();
            string sheets = "";
            string texts = "";
            if (c.关联表单 != null) {
                if (c.关联表单.Sheets != null) {
                    for (int i = 0; i < c.关联表单.Sheets.Length; i++) {
                        // Uses the same rule as the designer's navigator: an entry is dropped only
                        // when both SheetID and TreeName are empty.
                        if (string.IsNullOrEmpty(c.关联表单.Sheets[i].SheetID) && string.IsNullOrEmpty(c.关联表单.Sheets[i].TreeName)) {
                            continue;
                        }
                        sheets += c.关联表单.Sheets[i].SheetID + ";";
                        texts += c.关联表单.Sheets[i].TreeName + ";";
                    }
                }
            }
            sheets = sheets.TrimEnd(";".ToCharArray());
            texts = texts.TrimEnd(";".ToCharArray());
            row["UITREENAME"] = texts;
            row["ID"] = Guid.NewGuid().ToString();
            row["UIDLL"] = dll;
            row["UITYPE"] = c.GetType().FullName;
            row["UILOCATION"] = c.位置.X.ToString() + "," + c.位置.Y.ToString();
            row["UISIZE"] = c.大小.Width + "," + c.大小.Height;
            row["UIDOCK"] = ((int)c.停靠方式).ToString();
            row["UIANCHOR"] = ((int)c.自适应方式).ToString();
            row["UIBACKCOLOR"] = c.背景颜色.R.ToString() + "," + c.背景颜色.G.ToString() + "," + c.背景颜色.B.ToString();
            row["UIFORECOLOR"] = c.字体颜色.R.ToString() + "," + c.字体颜色.G.ToString() + "," + c.字体颜色.B.ToString();
            row["UIFONT"] = c.字体.Name + "," + c.字体.Size + "," + (int)(c.字体.Style);
            row["UISHEETS"] = sheets;
            row["UITEXT"] = c.描述;
            row["UIFRONTINDEX"] = c.FrontIndex.ToString();
            row["UIINDEX"] = 1;
            row["CROSSFML"] = c.CrossFormulars;
            row["TEXTALIGN"] = (int)c.字体对齐方式;
            row["GLOBALVAR"] = Container.NavigateTree.GlobleRelationXML;
            d.Tables["NAVTREE"].Rows.Add(row);
        }

        /// <summary>
        /// Writes the single SUBSHEETS row. The quick-search conditions and tips of every sub-sheet
        /// tab are gathered into two separate sets, and each set is stored as one serialized string
        /// inside this row.
        /// </summary>
        private static void SerializeSubSheet(NewDataInputDesigner Container, DataSet d) {
            INormContainer c = Container.SubTableContainer;
            DataRow row = d.Tables["SUBSHEETS"].NewRow();
            string dll = Path.GetFileName(typeof(NormUtility).Assembly.CodeBase);
            string sheets = "";
            string texts = "";
            if (c.关联表单 != null) {
                if (c.关联表单.Sheets != null) {
                    for (int i = 0; i < c.关联表单.Sheets.Length; i++) {
                        if (string.IsNullOrEmpty(c.关联表单.Sheets[i].SheetID)) {
                            continue;
                        }
                        sheets += c.关联表单.Sheets[i].SheetID + ";";
                        texts += c.关联表单.Sheets[i].TreeName + ";";
                    }
                }
            }
            sheets = sheets.TrimEnd(";".ToCharArray());
            texts = texts.TrimEnd(";".ToCharArray());

            #region 快速检索
            string constr = "";
            string tip = "";
            // d1 collects condition rows and d2 collects tip rows. Both are always serialized, so
            // QUICKCONS and QUICKTIPS hold a set string even when no tab adds a row.
            DataSet d1 = GetQuickUIStruct();
            DataSet d2 = GetQuickUIStruct();
            for (int i = 0; i < Container.SubToolBarControl.Items.Count; i++) {
                FATabStripItem cs = Container.SubToolBarControl.Items[i];
                // A tab contributes only if its first control is a SubToolBar whose Tag is a
                // SheetView; other tabs are skipped.
                if (cs.Controls.Count == 0) {
                    continue;
                }
                if (!(cs.Controls[0] is SubToolBar)) {
                    continue;
                }
                SubToolBar stb = cs.Controls[0] as SubToolBar;
                if (!(stb.Tag is SheetView)) {
                    continue;
                }
                // SHEETID is the table name that GetTableName returns for the tab item's Tag, so
                // rows from different tabs in one set can be told apart.
                SheetView sheet = Container.SubToolBarControl.Items[i].Tag as SheetView;
                string sheetid = GetTableName(sheet);
                for (int j = 0; j < stb.ActiveConditionContainer.Controls.Count; j++) {
                    Control conditionControl = stb.ActiveConditionContainer.Controls[j];
                    // Each NormCardItem in the active condition container becomes one condition
                    // row carrying its BindColumns, and other controls there are ignored. ISMAIN
                    // false marks these as sub-sheet rows.
                    if (conditionControl is NormCardItem) {
                        NormCardItem nci = conditionControl as NormCardItem;
                        DataRow constraintRow = d1.Tables[0].NewRow();
                        string table = "";
                        if (sheet != null) {
                            table = GetTableName(sheet);
                        }
                        constraintRow["TABLENAME"] = table;
                        constraintRow["SHEETID"] = sheetid;
                        constraintRow["COLEP"] = nci.BindColumns;
                        constraintRow["ISMAIN"] = false;
                        d1.Tables[0].Rows.Add(constraintRow);
                    }
                }
                // At most one tip row is written per tab, taken from the description control's
                // INormTager tag, with COLEP built as "TABLENAME.COLNAME".
                if (stb.CurrentDescriptionCtrl.Tag != null && stb.CurrentDescriptionCtrl.Tag is INormTager) {
                    INormTager ct = stb.CurrentDescriptionCtrl.Tag as INormTager;
                    DataRow tipsRow = d2.Tables[0].NewRow();
                    tipsRow["TABLENAME"] = ct.TABLENAME;
                    tipsRow["SHEETID"] = sheetid;
                    tipsRow["COLEP"] = ct.TABLENAME + "." + ct.COLNAME;
                    tipsRow["ISMAIN"] = false;
                    d2.Tables[0].Rows.Add(tipsRow);
                }
            }
            d1.AcceptChanges();
            constr = Serialize(d1);
            d2.AcceptChanges();
            tip = Serialize(d2);
            #endregion

            row["UITREENAME"] = texts;
            row["ID"] = Guid.NewGuid().ToString();
            row["UIDLL"] = dll;
            row["UITYPE"] = c.GetType().FullName;
            row["UILOCATION"] = c.位置.X.ToString() + "," + c.位置.Y.ToString();
            row["UISIZE"] = c.大小.Width + "," + c.大小.Height;
            row["UIDOCK"] = ((int)c.停靠方式).ToString();
            row["UIANCHOR"] = ((int)c.自适应方式).ToString();
            row["UIBACKCOLOR"] = c.背景颜色.R.ToString() + "," + c.背景颜色.G.ToString() + "," + c.背景颜色.B.ToString();
            row["UIFORECOLOR"] = c.字体颜色.R.ToString() + "," + c.字体颜色.G.ToString() + "," + c.字体颜色.B.ToString();
            row["UIFONT"] = c.字体.Name + "," + c.字体.Size + "," + (int)(c.字体.Style);
            row["UISHEETS"] = sheets;
            row["UITEXT"] = c.描述;
            row["UIFRONTINDEX"] = c.FrontIndex.ToString();
            row["UIINDEX"] = 0;
            row["CROSSFML"] = c.CrossFormulars;
            row["TEXTALIGN"] = (int)c.字体对齐方式;

            row["QUICKTIPS"] = tip;
            row["QUICKCONS"] = constr;


            d.Tables["SUBSHEETS"].Rows.Add(row);
        }

        /// <summary>
        /// Writes the MAINSHEETS row. Unlike the sub sheets, conditions and tips come from the
        /// single MainSheetToolBar, rows are marked ISMAIN true, and SHEETID holds the whole
        /// semicolon list of sheet ids.
        /// </summary>
        private static void SerializeMainSheet(NewDataInputDesigner Container, DataSet d) {
            INormContainer c = Container.MainTableContainer;
            DataRow row = d.Tables["MAINSHEETS"].NewRow();
            string dll = Path.GetFileName(typeof(NormUtility).Assembly.CodeBase);
            string sheets = "";
            string texts = "";
            if (c.关联表单 != null) {
                if (c.关联表单.Sheets != null) {
                    for (int i = 0; i < c.关联表单.Sheets.Length; i++) {
                        if (string.IsNullOrEmpty(c.关联表单.Sheets[i].SheetID)) {
                            continue;
                        }
                        sheets += c.关联表单.Sheets[i].SheetID + ";";
                        texts += c.关联表单.Sheets[i].TreeName + ";";
                    }
                }
            }
            sheets = sheets.TrimEnd(";".ToCharArray());
            texts = texts.TrimEnd(";".ToCharArray());
            SheetView sheet = null;

            // The table name for condition rows comes from the active sheet of a CellControl that
            // must be the first child of the main container. Otherwise sheet stays null and
            // TABLENAME is written empty.
            if (Container.MainTableContainer.Controls.Count > 0 && Container.MainTableContainer.Controls[0] is CellControl) {
                CellControl CellContainer = Container.MainTableContainer.Controls[0] as CellControl;
                if (CellContainer.CellActiveSheet != null) {
                    sheet = CellContainer.CellActiveSheet;
                }
            }

            #region 快速检索
            string constr = "";
            // With no condition controls, QUICKCONS stays an empty string rather than a serialized
            // empty set.
            if (Container.MainSheetToolBar.ActiveConditionContainer.Controls.Count > 0) {
                DataSet SerD = GetQuickUIStruct();
                for (int i = 0; i < Container.MainSheetToolBar.ActiveConditionContainer.Controls.Count; i++) {
                    Control conditionControl = Container.MainSheetToolBar.ActiveConditionContainer.Controls[i];
                    if (conditionControl is NormCardItem) {
                        NormCardItem nci = conditionControl as NormCardItem;
                        DataRow constraintRow = SerD.Tables[0].NewRow();
                        string table = "";
                        if (sheet != null) {
                            table = GetTableName(sheet);
                        }
                        constraintRow["TABLENAME"] = table;
                        // SHEETID here is the joined list, e.g. "S1;S3", not a single id.
                        constraintRow["SHEETID"] = sheets;
                        constraintRow["COLEP"] = nci.BindColumns;
                        constraintRow["ISMAIN"] = true;
                        SerD.Tables[0].Rows.Add(constraintRow);
                    }
                }
                SerD.AcceptChanges();
                constr = Serialize(SerD);
            }
            #endregion

            #region 快速提示
            string tip = "";
            // A tip is written only when the description control's Tag is an INormTager; otherwise
            // QUICKTIPS stays empty.
            if (Container.MainSheetToolBar.CurrentDescriptionCtrl.Tag != null && Container.MainSheetToolBar.CurrentDescriptionCtrl.Tag is INormTager) {
                INormTager ct = Container.MainSheetToolBar.CurrentDescriptionCtrl.Tag as INormTager;
                DataSet SerD = GetQuickUIStruct();
                DataRow tipsRow = SerD.Tables[0].NewRow();
                tipsRow["TABLENAME"] = ct.TABLENAME;
                tipsRow["SHEETID"] = sheets;
                tipsRow["COLEP"] = ct.TABLENAME + "." + ct.COLNAME;
                tipsRow["ISMAIN"] = true;
                SerD.Tables[0].Rows.Add(tipsRow);
                SerD.AcceptChanges();
                tip = Serialize(SerD);
            }
            #endregion

            row["UITREENAME"] = texts;
            row["ID"] = Guid.NewGuid().ToString();
            row["UIDLL"] = dll;
            row["UITYPE"] = c.GetType().FullName;
            row["UILOCATION"] = c.位置.X.ToString() + "," + c.位置.Y.ToString();
            row["UISIZE"] = c.大小.Width + "," + c.大小.Height;
            row["UIDOCK"] = ((int)c.停靠方式).ToString();
            row["UIANCHOR"] = ((int)c.自适应方式).ToString();
            row["UIBACKCOLOR"] = c.背景颜色.R.ToString() + "," + c.背景颜色.G.ToString() + "," + c.背景颜色.B.ToString();
            row["UIFORECOLOR"] = c.字体颜色.R.ToString() + "," + c.字体颜色.G.ToString() + "," + c.字体颜色.B.ToString();
            row["UIFONT"] = c.字体.Name + "," + c.字体.Size + "," + (int)(c.字体.Style);
            row["UISHEETS"] = sheets;
            row["UITEXT"] = c.描述;
            row["UIFRONTINDEX"] = c.FrontIndex.ToString();
            row["UIINDEX"] = 0;
            row["CROSSFML"] = c.CrossFormulars;
            row["TEXTALIGN"] = (int)c.字体对齐方式;
            row["QUICKTIPS"] = tip;
            row["QUICKCONS"] = constr;

            d.Tables["MAINSHEETS"].Rows.Add(row);
        }


        #endregion

        #region DeSerializeUI
        /// <summary>
        /// 反序列化集合
        /// </summary>
        /// <param name="Container"></param>
        /// <param name="XML"></param>
        /// <param name="MarkSet"></param>
        public static void DeSerializeMainSubRPTUI(NewDataInputDesigner Container, string XML, out System.Data.DataSet MarkSet) {
            // MarkSet gets an empty structure first so the out parameter is assigned on every
            // path, including a null designer.
            MarkSet = GetMainSubUIStruct();
            try {


                if (Container == null) {
                    return;
                }
                System.Data.DataSet d;

                // DeSerialize fills a fresh structure from XML. MarkSet is assigned before the
                // null check, so when DeSerialize returns null the caller receives null after the
                // warning. Any exception here also shows the warning and stops before the designer
                // is touched.
                try {
                    d = GetMainSubUIStruct();
                    d = DeSerialize(d, XML);
                    MarkSet = d;
                    if (d == null) {
                        Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("文档有错误，无法打开文档！");
                        return;
                    }
                } catch {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("文档有错误，无法打开文档！");
                    return;
                }
                // The restored set becomes the designer's CommandsSet and is the same object
                // returned in MarkSet, so changes made through either reference show in both. The
                // sheet helpers then run in the order main, sub, navigation tree.
                Container.CommandsSet = d;
                DeSerializeMainRPTSheet(Container, d);
                DeSerializeSubRPTSheet(Container, d);
                DeSerializeNavTree(Container, d);
            } catch (System.Exception) {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("打开过程中出现了错误，当前文档可能不能正常使用。");
            }
        }

        /// <summary>
        /// Restores a main/sub input document with the same loading and error handling as
        /// DeSerializeMainSubRPTUI. It then also restores detail columns and, when present, the
        /// layout sizes.
        /// </summary>
        public static void DeSerializeMainSubInputUI(NewDataInputDesigner Container, string XML, out System.Data.DataSet MarkSet) {
            MarkSet = GetMainSubUIStruct();
            try {


                if (Container == null) {
                    return;
                }
                System.Data.DataSet d;

                try {
                    d = GetMainSubUIStruct();
                    d = DeSerialize(d, XML);
                    MarkSet = d;
                    if (d == null) {
                        Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("文档有错误，无法打开文档！");
                        return;
                    }
                } catch {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("文档有错误，无法打开文档！");
                    return;
                }
                Container.CommandsSet = d;
                DeSerializeMainSheet(Container, d);
                DeSerializeSubSheet(Container, d);
                DeSerializeNavTree(Container, d);
                DeSerializeDetailCols(Container, d);
                DeSerializeComuteCols(Container, d);                
                // Sets without a LayOutInfo table leave the designer's current sizes as they are.
                if (d.Tables.Contains("LayOutInfo")) {
                    DeSerializeLayOut(Container, d);
                }
            } catch (System.Exception) {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("打开过程中出现了错误，当前文档可能不能正常使用。");
            }
        }

        /// <summary>
        /// Applies only the stored panel sizes from a document string. Every failure, including an
        /// unreadable string, is ignored without a message, and MarkSet follows the same assignment
        /// rules as the other loaders.
        /// </summary>
        public static void SetMainSubInputUILayout(NewDataInputDesigner Container, string XML, out System.Data.DataSet MarkSet) {
            MarkSet = GetMainSubUIStruct();
            try {
                if (Container == null) {
                    return;
                }
                System.Data.DataSet d;

                try {
                    d = GetMainSubUIStruct();
                    d = DeSerialize(d, XML);
                    MarkSet = d;
                    if (d == null) {
                        return;
                    }
                } catch {
                    return;
                }
                if (d.Tables.Contains("LayOutInfo")) {
                    DeSerializeLayOut(Container, d);
                }
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// Copies COMMANDS and ACTIONS from the loaded set into the designer's CommandsSet through
        /// SetCommandSet.
        /// </summary>
        private static void DeSerializeCommands(NewDataInputDesigner Container, DataSet d) {
            SetCommandSet(d, Container.CommandsSet);
        }

        private static void DeSerializeComuteCols(NewDataInputDesigner Container, DataSet d) {
        }

        private static void DeSerializeDetailCols(NewDataInputDesigner Container, DataSet d) {
            // Rows whose COLEP has no dot are skipped. For the rest, the first two pieces from
            // Spliter.SplitString go to AddDetailCol as table and column, e.g. "ORDERS.QTY" adds
            // column QTY of ORDERS.
            for (int i = 0; i < d.Tables["DETAILCOLS"].Rows.Count; i++) {
                string COLEP = d.Tables["DETAILCOLS"].Rows[i]["COLEP"].ToString();
                if (!COLEP.Contains(".")) {
                    continue;
                }
                string[] colepParts = Spliter.SplitString(COLEP, ".");
                string TABLENAME = colepParts[0];
                string COLNAME = colepParts[1];
                Container.AddDetailCol(TABLENAME, COLNAME);

            }
        }

        /// <summary>
        /// 布局
        /// </summary>
        /// <param name="Container"></param>
        /// <param name="d"></param>
        public static void DeSerializeLayOut(NewDataInputDesigner Container, DataSet d) {
            // An empty LayOutInfo table leaves the sizes alone. A value that fails int.Parse is
            // swallowed, and because the height is set first, a bad width still leaves the new
            // height in place.
            if (d.Tables["LayOutInfo"].Rows.Count == 0) {
                return;
            }
            try {

                DataRow r = d.Tables["LayOutInfo"].Rows[0];
                Container.MainTableContainer.Height = int.Parse(r["MainTableContainerHeight"].ToString());
                Container.panel_LayoutLeft.Width = int.Parse(r["LeftWidth"].ToString());
            } catch {
            }
        }

        /// <summary>
        /// Only the first NAVTREE row is read. Every column named below must exist in that table,
        /// or the indexer throws into the caller's handler.
        /// </summary>
        private static void DeSerializeNavTree(NewDataInputDesigner Container, DataSet d) {
            INormContainer c = Container.NavigateTree;
            if (d.Tables["NAVTREE"].Rows.Count == 0) {
                return;
            }
            DataRow r = d.Tables["NAVTREE"].Rows[0];

            string ID = r["ID"].ToString();
            string UIDLL = r["UIDLL"].ToString();
            string UITYPE = r["UITYPE"].ToString();
            string UILOCATION = r["UILOCATION"].ToString();
            string UISIZE = r["UISIZE"].ToString();
            string UIDOCK = r["UIDOCK"].ToString();
            string UIANCHOR = r["UIANCHOR"].ToString();
            string UIBACKCOLOR = r["UIBACKCOLOR"].ToString();
            string UIFORECOLOR = r["UIFORECOLOR"].ToString();
            string UIFONT = r["UIFONT"].ToString();
            string UISHEETS = r["UISHEETS"].ToString();
            string UITEXT = r["UITEXT"].ToString();
            string UIFRONTINDEX = r["UIFRONTINDEX"].ToString();
            string CROSSFML = r["CROSSFML"].ToString();
            string TEXTALIGN = r["TEXTALIGN"].ToString();
            string UIINDEX = r["UIINDEX"].ToString();
            string UITREENAME = r["UITREENAME"].ToString();
            string _QUICKTIPS = r["QUICKTIPS"].ToString();
            string _QUICKCONS = r["QUICKCONS"].ToString();
            string GLOBALVAR = r["GLOBALVAR"].ToString();

            // Only the tree names and GLOBALVAR are applied. Each name in "A;B;C" becomes one
            // SheetSetTager with only TreeName set; SheetID is not set here. An empty UITREENAME
            // leaves both the association and GlobleRelationXML unchanged.
            if (!string.IsNullOrEmpty(UITREENAME)) {
                SheetSet sheetSet = new SheetSet();
                string[] _TREEPROXY = Spliter.SplitString(UITREENAME, ";");

                sheetSet.Sheets = new SheetSetTager[_TREEPROXY.Length];
                for (int i = 0; i < _TREEPROXY.Length; i++) {
                    sheetSet.Sheets[i] = new SheetSetTager();
                    string _PROXYNAME = _TREEPROXY[i];

                    sheetSet.Sheets[i].TreeName = _PROXYNAME;

                }
                c.关联表单 = sheetSet;
                Container.NavigateTree.GlobleRelationXML = GLOBALVAR;
            }
        }
        #endregion
    }
}

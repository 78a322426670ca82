/*
 * The client helpers (152-158): the code levels of a code column and the next code under a parent
 * (CodeStruct, BizCommon), reference text from the dictionary, tree helpers on Selection tags,
 * DACClient's update round trip, BizTrees building a tree from seeded rows, and the cell tags of a
 * sheet (cellUtility). The tests that touch the login context or the database run in the Server
 * collection, on a copy of the template database in local-service mode.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using FarPoint.Win.Spread;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// CodeStruct is tested on its own, without the cache or the database, so these tests stay
    /// outside the Server collection.
    /// </summary>
    public class CodeStructTests
    {
        [Fact]
        public void LevelsLengthsAndUpCodes()
        {
            // Levels of 2, 2 and 3 characters give cumulative lengths 2, 4 and 7. A level past the
            // third gives length 0. A code whose length matches none of them, such as "010", gives
            // level -1.
            CodeStruct cs = new CodeStruct(new int[] { 2, 2, 3 }, true);
            Assert.Equal(3, cs.TotalLevel);
            Assert.Equal(2, cs.GetCodeLength(1));
            Assert.Equal(7, cs.GetCodeLength(3));
            Assert.Equal(0, cs.GetCodeLength(4));
            Assert.Equal(0, cs.GetCodeLevel(""));
            Assert.Equal(2, cs.GetCodeLevel("0103"));
            Assert.Equal(-1, cs.GetCodeLevel("010"));
            // The up code drops the last level: "0103001" is 7 long, which is level 3, so its
            // parent is its first 4 characters. A level-1 code has the empty string as parent.
            Assert.Equal("0103", cs.GetUpCode("0103001"));
            Assert.Equal("", cs.GetUpCode("01"));
        }

        [Fact]
        public void NextCodeCountsOnFromTheLargestSibling()
        {
            // GetNextCode takes the parent and the largest existing sibling. With no sibling it
            // starts at 1, padded to the level's width. After "09" it counts on to "10".
            CodeStruct ten = new CodeStruct(new int[] { 2, 3 }, true);
            Assert.Equal("01", ten.GetNextCode("", ""));
            Assert.Equal("10", ten.GetNextCode("", "09"));
            // Under parent "07" the first child appends "001", the width of level 2.
            Assert.Equal("07001", ten.GetNextCode("07", ""));
            // "99" has no successor in two decimal characters, and "07001" is already at the last
            // level, so both calls come back empty.
            Assert.Equal("", ten.GetNextCode("", "99"));
            Assert.Equal("", ten.GetNextCode("07001", ""));

            // With false the count goes on past 9 into letters: "09" becomes "0A", and "0Z"
            // carries to "10".
            CodeStruct letters = new CodeStruct(new int[] { 2 }, false);
            Assert.Equal("0A", letters.GetNextCode("", "09"));
            Assert.Equal("10", letters.GetNextCode("", "0Z"));
        }

        [Fact]
        public void RowOfSysCodeColGivesTheLevels()
        {
            DataTable t = CodeColTable();
            // First row: ISEQUAL 1 with CODELENGTH 2 and TOTALLEVEL 3 gives three levels of 2, so
            // level 3 is 6 long. Second row: ISEQUAL 0 takes the per-level widths 1, 2 and 4 from
            // CODELEVEL, giving length 3 at level 2 and 7 at level 3.
            t.Rows.Add("1", "T", "CODE", "2", "", "3", 1, 1);
            t.Rows.Add("2", "U", "CODE", "", "1,2,4", "3", 0, 1);
            Assert.Equal(6, new CodeStruct(t.Rows[0]).GetCodeLength(3));
            Assert.Equal(3, new CodeStruct(t.Rows[1]).GetCodeLength(2));
            Assert.Equal(7, new CodeStruct(t.Rows[1]).GetCodeLength(3));
        }

        /// <summary>
        /// Builds an empty SYS_CODECOL table with string columns and two int flag columns.
        /// ClientHelpersTests reuses it to put a code-column definition into the cache.
        /// </summary>
        internal static DataTable CodeColTable()
        {
            DataTable t = new DataTable("SYS_CODECOL");
            foreach (string c in new string[] { "ID", "TABLENAME", "COLNAME", "CODELENGTH", "CODELEVEL", "TOTALLEVEL" })
                t.Columns.Add(c);
            t.Columns.Add("ISEQUAL", typeof(int));
            t.Columns.Add("ISTEN", typeof(int));
            return t;
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another. These tests replace the static
    /// Cache.TableDictionary and write to the database, so they never overlap with the other Server
    /// tests.
    /// </summary>
    [Collection("Server")]
    public class ClientHelpersTests
    {
        /// <summary>
        /// BIZ_CDS_PRJSORT.CODE in three levels of two characters, decimal
        /// </summary>
        private static void CacheCodeCol()
        {
            DataSet ds = new DataSet();
            DataTable t = CodeStructTests.CodeColTable();
            t.Rows.Add("1", "BIZ_CDS_PRJSORT", "CODE", "2", "", "3", 1, 1);
            ds.Tables.Add(t);
            Cache.TableDictionary = ds;
        }

        private static Selection Sel(string TypeFlag, string Code)
        {
            Selection s = new Selection();
            s.TypeFlag = TypeFlag;
            s.Code = Code;
            return s;
        }

        [Fact]
        public void CodeColumnLevelsComeFromTheCache()
        {
            CacheCodeCol();
            bool last = false;
            // Only CODE is registered for the table, so PRJSORT is not a code column and CODE is
            // the name GetCodeColumnName finds.
            Assert.True(BizCommon.ISCodeCol("BIZ_CDS_PRJSORT", "CODE"));
            Assert.False(BizCommon.ISCodeCol("BIZ_CDS_PRJSORT", "PRJSORT"));
            Assert.Equal("CODE", BizCommon.GetCodeColumnName("BIZ_CDS_PRJSORT"));
            // Level 2 of the 2-2-2 structure is 4 characters long. "0102" is level 2 of 3, so it
            // is not the last level and a next level exists.
            Assert.Equal(4, BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 2));
            Assert.Equal(2, BizCommon.GetCodeLevel("BIZ_CDS_PRJSORT", "CODE", "0102", ref last));
            Assert.False(last);
            Assert.True(BizCommon.HaveNextLevel("BIZ_CDS_PRJSORT", "CODE", "0102", ref last));
            // "010203" is at level 3, the last one, so there is no next level and the ref flag is
            // set to true.
            Assert.False(BizCommon.HaveNextLevel("BIZ_CDS_PRJSORT", "CODE", "010203", ref last));
            Assert.True(last);
            Assert.Equal("01", BizCommon.GetUpCode("BIZ_CDS_PRJSORT", "CODE", "0102"));
        }

        [Fact]
        public void SaveDialogLaysOutBeforeAnyGridViewIsStored()
        {
            UseLocalServer();
            using (Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic dialog = new Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic())
            {
                // LayoutControls is given an empty column list before it runs.
                dialog.DisplayColumns = new System.Collections.Specialized.StringCollection();
                // With no mode stored the grid view is the empty MAIN/SUB structure: no outer columns.
                dialog.LayoutControls();
                Assert.Empty(dialog.GridViewSet.Tables[1].Rows);
            }
        }

        [Fact]
        public void NextCodeFollowsTheRowsInTheTable()
        {
            UseLocalServer();
            CacheCodeCol();
            // The seeded rows hold top-level codes 01 and 02 and one child, 0101, under 01.
            // GetCodeColNextCode counts on from the largest existing code under the given parent.
            DACClient.ExcuteCommands(new string[] {
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('a', '01', 'A')",
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('b', '02', 'B')",
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('c', '0101', 'C')" });
            bool last = true;
            // At the top the largest code is "02", so the next is "03". Under "01" the largest
            // child is "0101", giving "0102".
            Assert.Equal("03", BizCommon.GetCodeColNextCode("BIZ_CDS_PRJSORT", "CODE", "", ref last));
            Assert.False(last);
            Assert.Equal("0102", BizCommon.GetCodeColNextCode("BIZ_CDS_PRJSORT", "CODE", "01", ref last));
            // "0201" has no rows below it, so its first child is "020101". That code is at the
            // last level, so asking under it yields "" and sets last to true.
            Assert.Equal("020101", BizCommon.GetCodeColNextCode("BIZ_CDS_PRJSORT", "CODE", "0201", ref last));
            Assert.False(last);
            Assert.Equal("", BizCommon.GetCodeColNextCode("BIZ_CDS_PRJSORT", "CODE", "020101", ref last));
            Assert.True(last);
        }

        [Fact]
        public void UpdateRowsWritesAddedChangedAndDeletedRows()
        {
            UseLocalServer();
            // The 1<>1 condition returns no rows but keeps the columns, giving an empty table of
            // the right shape to fill.
            DataSet ds = DACClient.GetDataSet("select ID, CODE, PRJSORT from BIZ_CDS_PRJSORT where 1<>1");
            // The three-digit format gives codes "000" to "149", and all 150 rows are in the Added
            // state before the update.
            for (int i = 0; i < 150; i++)
                ds.Tables[0].Rows.Add("r" + i, i.ToString("000"), "P" + i);
            Assert.Equal(1, DACClient.UpdateRows100(ds));
            // Row 149, past the first hundred, is Unchanged afterwards, so the changes were
            // accepted on every row to the end.
            Assert.Equal(DataRowState.Unchanged, ds.Tables[0].Rows[149].RowState);
            Assert.Equal(150L, Convert.ToInt64(DACClient.ExcuteScalar("select count(*) from BIZ_CDS_PRJSORT")));

            // One modified row and one deleted row go through the same call, leaving 149 rows,
            // with r0 renamed.
            ds.Tables[0].Rows[0]["PRJSORT"] = "改";
            ds.Tables[0].Rows[1].Delete();
            Assert.Equal(1, DACClient.UpdateRows100(ds));
            Assert.Equal("改", DACClient.ExcuteScalar("select PRJSORT from BIZ_CDS_PRJSORT where ID = 'r0'"));
            Assert.Equal(149, DACClient.GetDataTable("select ID from BIZ_CDS_PRJSORT").Rows.Count);
        }

        [Fact]
        public void CodeStructTreeNestsRowsByCode()
        {
            UseLocalServer();
            DACClient.ExcuteCommands(new string[] {
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('a', '01', '路基')",
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('b', '0101', '土方')",
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('c', '010101', '挖方')",
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('d', '02', '桥梁')" });
            // Only SYS_TABLES goes into the dictionary. Its DESCRIPTION for the table becomes the
            // root node's text.
            Cache.TableDictionary = new DataSet();
            Cache.TableDictionary.Tables.Add(new DataTable("SYS_TABLES"));
            Cache.TableDictionary.Tables[0].Columns.Add("TABLENAME");
            Cache.TableDictionary.Tables[0].Columns.Add("DESCRIPTION");
            Cache.TableDictionary.Tables[0].Rows.Add("BIZ_CDS_PRJSORT", "工程类别");

            TreeView tree = new TreeView();
            new BizTrees().GetCodeStrucTree(tree, "BIZ_CDS_PRJSORT", "CODE", "PRJSORT");

            // The root holds the two top-level codes 01 and 02. Code 01 nests 0101, which nests
            // 010101, three levels below the root.
            TreeNode root = tree.Nodes[0];
            Assert.Equal("工程类别", root.Text);
            Assert.Equal("@TOPNODE", ((Selection)root.Tag).TypeFlag);
            Assert.Equal(2, root.Nodes.Count);
            TreeNode leaf = root.Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("挖方", leaf.Text);
            Assert.Equal("010101", ((Selection)leaf.Tag).Code);
            Assert.Equal("c", ((Selection)leaf.Tag).ID);
            // Asking for @CODENODE from the leaf gives the leaf's own code. Asking for @TOPNODE
            // reaches the root, whose Selection holds an empty code.
            Assert.Equal("010101", BizCommon.GetNodeCode(leaf, "@CODENODE"));
            Assert.Same(root, BizCommon.GetNode(leaf, "@TOPNODE"));
            Assert.Equal("", BizCommon.GetNodeCode(leaf, "@TOPNODE"));
            Assert.Equal("桥梁", root.Nodes[1].Text);
        }

        [Fact]
        public void DepartmentTreeShowsItsPeople()
        {
            UseLocalServer();
            DACClient.ExcuteCommands(new string[] {
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('a', '01', '工程部')",
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('b', '0101', '测量组')",
                "insert into BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) values ('p1', 'E01', '张三', '0101')" });
            // An empty dictionary, with no SYS_TABLES row for the table.
            Cache.TableDictionary = new DataSet();

            TreeView tree = new TreeView();
            BizTrees trees = new BizTrees();
            // With this flag set the tree also shows people: the person whose OFDEP is 0101 hangs
            // under the 0101 node.
            trees._isDispPeople = true;
            trees.GetCodeStrucTree(tree, "BIZ_CDS_PRJSORT", "CODE", "PRJSORT");

            // The path is root, then 01, then 0101.
            TreeNode group = tree.Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("测量组", group.Text);
            Assert.Single(group.Nodes);
            Assert.Equal("@PSNNODE", ((Selection)group.Nodes[0].Tag).TypeFlag);
            Assert.Equal("E01", ((Selection)group.Nodes[0].Tag).Code);
            // The person node is a leaf with no children.
            Assert.Empty(tree.Nodes[0].Nodes[0].Nodes[0].Nodes[0].Nodes);
        }

        [Fact]
        public void ListGridLoadsItsViewAddsRowsAndSavesCells()
        {
            UseLocalServer();
            // The XML lists PRJSORT first but gives CODE the smaller Y. The select list expected
            // below puts ID, then CODE, then PRJSORT.
            string xml = "<MARKER_INPUT><ITEM_ACTION><TAG>BIZ_CDS_PRJSORT.PRJSORT</TAG><X>0</X><Y>1</Y><W>80</W><H>0</H></ITEM_ACTION>"
                + "<ITEM_ACTION><TAG>BIZ_CDS_PRJSORT.CODE</TAG><X>0</X><Y>0</Y><W>60</W><H>0</H></ITEM_ACTION></MARKER_INPUT>";
            // The view row is filled by column name on an empty SYS_LISTINPUT table and saved with
            // Update, so LoadView can read it by ID "v1".
            DataSet view = DACClient.GetDataSet("select * from SYS_LISTINPUT where 1<>1");
            view.Tables[0].Rows.Add(view.Tables[0].NewRow());
            view.Tables[0].Rows[0]["ID"] = "v1";
            view.Tables[0].Rows[0]["EXPRESSION"] = xml;
            view.Tables[0].Rows[0]["SORDER"] = "CODE";
            DACClient.Update(view);
            DACClient.ExcuteCommand("insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('a', '01', '路基')");

            Cyroto.Client.BizUIS.Controls.GridControl grid = new Cyroto.Client.BizUIS.Controls.GridControl();
            grid.LoadView("v1");
            Assert.Equal("BIZ_CDS_PRJSORT", grid.TableName);
            Assert.Equal("BIZ_CDS_PRJSORT.ID,BIZ_CDS_PRJSORT.CODE,BIZ_CDS_PRJSORT.PRJSORT", grid.GetColSelectItems());
            // ID is in the select list, but its grid column is hidden.
            Assert.False(grid.Grid_View.Columns.ColumnByFieldName("ID").Visible);
            grid.BindData(grid.SelectAll());
            Assert.Single(grid.GridData.Tables[0].Rows);

            string added = null;
            // The DataAdded handler records the ID of the row New creates, and the test matches it
            // against the row New returns.
            grid.DataAdded += delegate(object sender, DataArgs args) { added = args.ID; };
            DataRow row = grid.New();
            Assert.Equal(row["ID"].ToString(), added);
            // New has already written the row to the database, since the count rises from 1 to 2.
            Assert.Equal(2L, Convert.ToInt64(DACClient.ExcuteScalar("select count(*) from BIZ_CDS_PRJSORT")));

            // SaveCellUpdateBySql writes the value by row ID, and both the table and the grid's
            // own row then show the new text.
            grid.SaveCellUpdateBySql("BIZ_CDS_PRJSORT.PRJSORT", "桥梁", added);
            Assert.Equal("桥梁", DACClient.ExcuteScalar("select PRJSORT from BIZ_CDS_PRJSORT where ID = '" + added + "'"));
            Assert.Equal("桥梁", row["PRJSORT"]);
        }

        [Fact]
        public void DictionaryReferenceShowsTheDescription()
        {
            DataSet ds = new DataSet();
            DataTable refs = ds.Tables.Add("SYS_COLREFS");
            foreach (string c in new string[] { "TABLENAME", "COLNAME", "EXPRESSION", "REFEDCOLEXP" })
                refs.Columns.Add(c);
            // The expression ties T.UNIT to dictionary class DW, with DOCUMENTTYPE REF_DICTIONARY
            // marking a dictionary reference.
            refs.Rows.Add("T", "UNIT", "<EXPRESSION><DOCUMENTTYPE>REF_DICTIONARY</DOCUMENTTYPE><CODE>DW</CODE></EXPRESSION>", "");
            DataTable dic = ds.Tables.Add("SYS_DICTIONARY");
            foreach (string c in new string[] { "CODECLASS", "CODE", "DESCRIPTION" })
                dic.Columns.Add(c);
            dic.Rows.Add("DW", "01", "米");
            Cache.TableDictionary = ds;

            Assert.Equal(BizCommon.RefType.DictionaryRef, BizCommon.GetRefType("T", "UNIT"));
            Assert.Equal(BizCommon.RefType.None, BizCommon.GetRefType("T", "NAME"));
            Assert.True(BizCommon.HasRefer("T", "UNIT"));
            // The column may come qualified as T.UNIT. Code 01 of class DW is looked up and its
            // DESCRIPTION is returned.
            Assert.Equal("米", BizCommon.GetTextFromValue("T", "T.UNIT", "01"));
            // Code 02 has no dictionary row, so the value comes back unchanged.
            Assert.Equal("02", BizCommon.GetTextFromValue("T", "UNIT", "02"));
        }
    }

    /// <summary>
    /// These helpers work on plain TreeNode and SheetView objects, with no cache or database, so
    /// they need no collection.
    /// </summary>
    public class TreeAndCellHelpersTests
    {
        [Fact]
        public void NodeHelpersWalkUpToTheTypeFlag()
        {
            TreeNode prj = new TreeNode("工程一");
            Selection s = new Selection();
            s.TypeFlag = "@PRJ";
            s.Code = "P1";
            prj.Tag = s;
            TreeNode item = new TreeNode("单位");
            // The child's Selection is blank, so the walk up must reach the parent to find @PRJ.
            item.Tag = new Selection();
            prj.Nodes.Add(item);

            Assert.Equal("P1", BizCommon.GetNodeCode(item, "@PRJ"));
            Assert.Equal("工程一", BizCommon.GetNodeText(item, "@PRJ"));
            Assert.Same(prj, BizCommon.GetNode(item, "@PRJ"));
            // No node on the way up carries @DEP, so GetNode returns null.
            Assert.Null(BizCommon.GetNode(item, "@DEP"));
            // ISParent holds only in the ancestor direction: prj is above item, not the other way
            // round.
            Assert.True(BizCommon.ISParent(prj, new TreeNode[] { item }));
            Assert.False(BizCommon.ISParent(item, new TreeNode[] { prj }));
        }

        [Fact]
        public void SheetTagsRoundTripThroughTheSheet()
        {
            SheetView sheet = new SheetView();
            cellUtility.AddSheetTagItem(sheet, 0, 0, "@SheetID", "S1");
            cellUtility.AddSheetTagItem(sheet, 2, 3, "@TBLCOL", "T.A");
            // A second tag with the same flag on the same cell replaces the first. So T.B is read
            // back and only one @TBLCOL item exists.
            cellUtility.AddSheetTagItem(sheet, 2, 3, "@TBLCOL", "T.B");

            Assert.Equal("S1", cellUtility.GetSheetTagItemContent(sheet, 0, 0, "@SheetID"));
            Assert.Equal("T.B", cellUtility.GetSheetTagItem(sheet, 2, 3, "@TBLCOL").Content);
            Assert.Single(cellUtility.GetSheeTagItems(sheet, "@TBLCOL"));
            cellUtility.RemoveSheetTagItem(sheet, 2, 3, "@TBLCOL");
            // After removal the lookup gives an item with an empty TypeFlag, not null.
            Assert.Equal("", cellUtility.GetSheetTagItem(sheet, 2, 3, "@TBLCOL").TypeFlag);
            // Without a flag every tag is listed, and only the @SheetID one remains.
            Assert.Single(cellUtility.GetSheeTagItems(sheet));
        }
    }
}

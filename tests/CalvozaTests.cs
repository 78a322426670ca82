/*
 * The metering module (051 CALVOZA) and the HR/payroll module (061 ERPBOMS): the personnel card's
 * INSERT and UPDATE statements for BIZ_PSN_BASEINFO (the marriage column written as a number, quotes
 * doubled, empty fields as ''), the card tables' data service saving a row and reading it back by
 * name, the payroll formula editor turning field names into row expressions, the module's launcher
 * opening a screen by class name, and the interim measurement certificate working out list type,
 * contract section and list number from the node picked in one of its six list trees, and the
 * audited certificates shifted into the measure table of their list type. 清单管理 asks for a section
 * before it files, 原始清单计量 totals a bill while one of its measures has no amount yet, and the list
 * picker hands back the row it shows after a sort.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class CalvozaTests
    {
        /// <summary>
        /// Builds an object from the ERPBOMS assembly by its assembly-qualified name, so
        /// "PsnBaseinfo" becomes "ERPBOMS.frmCardsTableConten.PsnBaseinfo, ERPBOMS". The true
        /// argument lets Activator use a non-public parameterless constructor as well as a public
        /// one.
        /// </summary>
        private static object NewErp(string className)
        {
            return Activator.CreateInstance(Type.GetType("ERPBOMS.frmCardsTableConten." + className + ", ERPBOMS"), true);
        }

        /// <summary>
        /// Finds the method by name alone, which only sees public methods and throws if the name is
        /// overloaded. An exception inside the called method reaches the caller wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private static object Invoke(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method).Invoke(target, args);
        }

        [Fact]
        public void PersonCardBuildsInsertAndUpdateStatements()
        {
            // Only ID, Code and NAME get a value here. Every other column keeps its default, which
            // the statements below show as '' for text columns and 0 for MAYYINFO.
            object psn = NewErp("PsnBaseinfo");
            psn.GetType().GetProperty("ID").SetValue(psn, "P1");
            psn.GetType().GetProperty("Code").SetValue(psn, "0101");
            // The apostrophe checks quote doubling: O'Neil has to come out as 'O''Neil' in both
            // statements.
            psn.GetType().GetProperty("NAME").SetValue(psn, "O'Neil");

            string insert = (string)Invoke(psn, "GetInsetStr");
            // The column list fixes the position of each value. ID, CODE, NAME, SEX and FOLK line
            // up with 'P1', '0101', 'O''Neil', '' and '', and MAYYINFO lines up with the sixth
            // value, 0.
            Assert.StartsWith("INSERT INTO BIZ_PSN_BASEINFO ( ID,CODE,NAME,SEX,FOLK,MAYYINFO,", insert);
            // MAYYINFO is the one number: an empty marriage state goes in as 0, not as ''.
            Assert.Contains(" VALUES ( 'P1','0101','O''Neil','','', 0,'',", insert);
            // The last column is also unset, so the statement closes with an empty quoted value
            // and the bracket.
            Assert.EndsWith(",'')", insert);

            // The value set on MARRIAGE lands in the MAYYINFO position. In the INSERT it is an
            // unquoted 2, between FOLK's '' and the next column's ''.
            psn.GetType().GetProperty("MARRIAGE").SetValue(psn, "2");
            Assert.Contains("'', 2,''", (string)Invoke(psn, "GetInsetStr"));

            // The argument is appended after the SET list, separated by one space, as the EndsWith
            // check below shows.
            string update = (string)Invoke(psn, "GetUpdataStr", "where ID='P1'");
            // In the UPDATE, MAYYINFO is written quoted as '2', unlike the INSERT. The SET list
            // starts at CODE, and the spacing after UPDATE must match exactly.
            Assert.StartsWith("UPDATE    BIZ_PSN_BASEINFO SET CODE='0101',NAME='O''Neil',SEX='',FOLK='',MAYYINFO='2',", update);
            // The key column ID is left out of the SET list, so an update never rewrites it.
            Assert.DoesNotContain("SET ID=", update);
            Assert.EndsWith("SCTS='' where ID='P1'", update);
        }

        [Fact]
        public void CardTableServiceSavesAndReadsRowsByName()
        {
            // Each test that reads or writes the database calls UseLocalServer before anything
            // else.
            UseLocalServer();
            object service = NewErp("SPVSQUALINFO_Control");
            // With no rows stored yet, the first table of the DataSet is empty but still carries
            // the table's columns. The steps below reuse it as the template for new rows.
            DataSet empty = (DataSet)Invoke(service, "SelectDAta", "BIZ_PSN_SPVSQUALINFO", "O'Neil");
            Assert.Equal(0, empty.Tables[0].Rows.Count);

            DataTable table = empty.Tables[0];
            // Save receives only the DataTable, so the target table's name can travel with it only
            // as TableName.
            table.TableName = "BIZ_PSN_SPVSQUALINFO";
            // Values are given by position in the returned schema, and the third column is
            // QUALNAME. The second row belongs to a different name, so reading back by name has to
            // filter out one of the two rows.
            table.Rows.Add("Q1", "O'Neil", "监理工程师", "1");
            table.Rows.Add("Q2", "张三", "造价师", "2");
            Invoke(service, "Save", table);

            DataSet rows = (DataSet)Invoke(service, "SelectDAta", "BIZ_PSN_SPVSQUALINFO", "O'Neil");
            // Only O'Neil's row comes back, not both rows that were saved.
            Assert.Equal(1, rows.Tables[0].Rows.Count);
            Assert.Equal("监理工程师", rows.Tables[0].Rows[0]["QUALNAME"].ToString());
        }

        [Fact]
        public void FormulaEditorTurnsFieldNamesIntoRowExpressions()
        {
            using (PelraTec.ERPFormular editor = new PelraTec.ERPFormular())
            {
                // The keyword map has one entry, 如果 to if. The text below already uses if, which
                // passes through unchanged.
                editor.KeyDictionary = new Dictionary<string, string> { { "如果", "if" } };
                // The declared type of each field decides how it is read. Decimal fields are
                // parsed with System.Decimal.Parse from the cell's text, and a string field is
                // read with ToString(). Digits are given only for the decimals.
                editor.NewFieldDictionary = new Dictionary<string, PelraTec.FieldType> {
                    { "实发", new PelraTec.FieldType { type = typeof(decimal), digits = 2 } },
                    { "应发", new PelraTec.FieldType { type = typeof(decimal), digits = 2 } },
                    { "姓名", new PelraTec.FieldType { type = typeof(string) } } };
                // An assigned field is written as the row's cell, a field read in the expression is
                // parsed from its text, a string field is read as text, keywords stay as they are.
                editor.CodeEditor.Text = "if ( 姓名 != \"\" ) 实发 = 应发 * 2";
                // Trace: 姓名 is a string, so it becomes dr["姓名"].ToString(). 实发 is assigned, so it
                // becomes the bare cell dr["实发"]. 应发 is a decimal that is read, so it is wrapped
                // in System.Decimal.Parse. The literal "" and the factor 2 are untouched.
                Assert.Equal("if ( dr[\"姓名\"].ToString() != \"\" ) dr[\"实发\"] = System.Decimal.Parse(dr[\"应发\"].ToString()) * 2",
                    editor.Translate(true));
            }
        }

        [Fact]
        public void LauncherOpensTheNamedScreenAndClosesItself()
        {
            UseLocalServer();
            CALVOZA.BIZBOMS launcher = new CALVOZA.BIZBOMS();
            // Given no class name, the launcher opens nothing and stays undisposed.
            launcher.Start(new object[0]);
            Assert.False(launcher.IsDisposed);
            // A namespace-qualified class name opens that screen, and the launcher then disposes
            // itself.
            launcher.Start(new object[] { "CALVOZA.JH" });
            Assert.True(launcher.IsDisposed);
            // A bare class name is not found in the module's assembly.
            Assert.ThrowsAny<Exception>(() => new CALVOZA.BIZBOMS().Start(new object[] { "JH" }));
        }

        [Fact]
        public void BillOfQuantitiesNodeFilesTheTickedItemsOfAContractSection()
        {
            UseLocalServer();
            // Seeds one contract section, S1 with CODE 01, and two dictionary items, 101 and 102,
            // both in chapter 100 with unit m3.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', '一标')",
                "insert into BIZ_CDR_LISTMNG (ID, CODE, LISTNUM, CHAPTERNUM, LISTUNIT) values ('D1', '101', '101-1 挖土方', '100', 'm3')",
                "insert into BIZ_CDR_LISTMNG (ID, CODE, LISTNUM, CHAPTERNUM, LISTUNIT) values ('D2', '102', '102-1 填土方', '100', 'm3')" } });
            // CallBiz does not return the screen it opens, so the screen is looked up afterwards
            // among the open forms.
            CALVOZA.JLITEMS screen = null;
            // The delegate runs inside ClosingMessages, and the returned list holds the messages
            // that appeared meanwhile. An empty list therefore means the filing raised no message.
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                // Opens the screen registered under this id.
                CallBiz("5e1f0a00-0000-4000-8000-000000000050");
                foreach (Form form in Application.OpenForms)
                    if (form is CALVOZA.JLITEMS) screen = (CALVOZA.JLITEMS)form;
                // treeView1 is a non-public field declared on the frmTreeGrid base class.
                // Reflection on the derived screen type does not return private fields of its base
                // types, so the lookup has to go through frmTreeGrid.
                TreeView items = (TreeView)typeof(Cyroto.Client.BizUIS.Forms.frmTreeGrid).GetField("treeView1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen);
                // The first child of the section tree's root is the only seeded section, 一标. Its
                // CODE 01 is what the filed rows carry as CTCTNUM.
                screen.TopTree.SelectedNode = screen.TopTree.Nodes[0].Nodes[0];
                // Both dictionary items are ticked, so one New should file two rows.
                foreach (TreeNode item in items.Nodes[0].Nodes)
                    item.Checked = true;
                items.SelectedNode = items.Nodes[0].Nodes[0];
                screen.New();
                // Filed again, the items the section holds are not added twice.
                screen.New();
            });

            Assert.Empty(messages);
            // Ordering by LISTPRJ puts item 101 first, which is the row checked field by field
            // below.
            DataTable rows = Rows("select CTCTNUM, LISTPRJ, LISTDESC, UNIT, CODE from BIZ_MSP_LISTMNG order by LISTPRJ");
            // Two rows, not four: the second New found both items already filed in the section.
            Assert.Equal(2, rows.Rows.Count);
            // Trace of the copied values: CTCTNUM comes from the section's CODE 01, and LISTPRJ
            // from the item's CODE 101. LISTDESC comes from the item's LISTNUM 101-1 挖土方, and UNIT
            // from LISTUNIT m3.
            Assert.Equal(new object[] { "01", "101", "101-1 挖土方", "m3" }, new[] { rows.Rows[0][0], rows.Rows[0][1], rows.Rows[0][2], rows.Rows[0][3] });
            // The filed row gets a CODE of its own, which is not empty.
            Assert.NotEqual("", rows.Rows[1]["CODE"].ToString());
            // Closing the screen keeps it out of Application.OpenForms, which later tests search
            // by type.
            screen.Close();
        }

        [Fact]
        public void BillOfQuantitiesNodeAsksForASectionBeforeFiling()
        {
            UseLocalServer();
            CALVOZA.JLITEMS screen = null;
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                // Selecting the root of the item tree stands for the item being chosen while no
                // section is picked.
                screen = Screen<CALVOZA.JLITEMS>("5e1f0a00-0000-4000-8000-000000000050");
                TreeView items = (TreeView)LocalServer.Field(screen, "treeView1");
                items.SelectedNode = items.Nodes[0];
                // An item is chosen, no contract section yet.
                Assert.Null(screen.TopTree.SelectedNode);
                // Presses the toolbar button by its caption.
                Click(screen, "添加");
            });

            // The only message is the request for a section, and nothing is filed.
            Assert.Equal(new[] { "请选中特定的合同标段节点" }, messages);
            screen.Close();
        }

        [Fact]
        public void MeasurementNodeTotalsTheMeasuresOfABill()
        {
            UseLocalServer();
            // Both bills have LISTPRJ 101 but belong to different sections, 01 and 02, and both
            // start with CHECKAMT 0. The measures must land only on the bill that was picked.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', '一标')",
                "insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTDESC, AMOUNT, CHECKAMT) values ('B1', '0001', '01', '101', '挖土方', '500', '0')",
                "insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTDESC, AMOUNT, CHECKAMT) values ('B2', '0002', '02', '101', '挖土方', '300', '0')" } });
            CALVOZA.M_QDHS screen = null;
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                CallBiz("5e1f0a00-0000-4000-8000-000000000070");
                foreach (Form form in Application.OpenForms)
                    if (form is CALVOZA.M_QDHS) screen = (CALVOZA.M_QDHS)form;
                // Picks the first node under the root, the bill B1 of section 01.
                screen.GridTree.SelectedNode = screen.GridTree.Nodes[0].Nodes[0];
                // The handlers are called directly, in place of a double click on the node and a
                // row change in the grid.
                screen.GridTree_NodeMouseDoubleClick(screen.GridTree, null);
                screen.Grid_View_SelectionChanged(null, null);
                // tabControl1 is declared on the FormManyGridRunTime base class, so it is read
                // through that type.
                TabControl tabs = (TabControl)typeof(ManyGridRunTime.FormManyGridRunTime).GetField("tabControl1", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen);
                // The first control on the selected tab is the grid of measures for the current
                // bill.
                Cyroto.Client.BizUIS.Controls.GridControl measures = (Cyroto.Client.BizUIS.Controls.GridControl)tabs.SelectedTab.Controls[0];
                // Each NewSub adds one measure row, and that row's AMOUNT is typed right after it
                // is added.
                screen.NewSub();
                measures.Grid_View.SetRowCellValue(0, "AMOUNT", "120.5");
                screen.NewSub();
                measures.Grid_View.SetRowCellValue(1, "AMOUNT", "79.5");
            });

            Assert.Empty(messages);
            DataTable rows = Rows("select CTCTNUM, LISTPRJ, LISTPRJNAME from BIZ_MSP_LISTCHECK");
            Assert.Equal(2, rows.Rows.Count);
            // LISTPRJNAME holds the bill's CODE 0001, and CTCTNUM is 01. Both measures therefore
            // belong to B1, not to B2, which has the same LISTPRJ.
            Assert.Equal(new object[] { "01", "101", "0001" }, rows.Rows[0].ItemArray);
            // The bill's CHECKAMT becomes the sum of its measures: 120.5 + 79.5 = 200.
            Assert.Equal(200m, Convert.ToDecimal(Rows("select CHECKAMT from BIZ_MSP_LISTMNG where ID = 'B1'").Rows[0][0]));
            screen.Close();
        }

        [Fact]
        public void MeasurementTotalLeavesOutAMeasureWithNoAmountYet()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', '一标')",
                "insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTDESC, AMOUNT, CHECKAMT) values ('B1', '0001', '01', '101', '挖土方', '500', '0')" } });
            CALVOZA.M_QDHS screen = null;
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                screen = Screen<CALVOZA.M_QDHS>("5e1f0a00-0000-4000-8000-000000000070");
                screen.GridTree.SelectedNode = screen.GridTree.Nodes[0].Nodes[0];
                screen.GridTree_NodeMouseDoubleClick(screen.GridTree, null);
                screen.Grid_View_SelectionChanged(null, null);
                Cyroto.Client.BizUIS.Controls.GridControl measures = (Cyroto.Client.BizUIS.Controls.GridControl)((TabControl)LocalServer.Field(screen, "tabControl1")).SelectedTab.Controls[0];
                screen.NewSub();
                // Two measures are added before any amount is typed, so the second one's AMOUNT is
                // still empty when the total is worked out.
                screen.NewSub();
                // The second measure has no amount yet when the first one's is typed.
                measures.Grid_View.SetRowCellValue(0, "AMOUNT", "120.5");
            });

            Assert.Empty(messages);
            // The empty measure adds nothing, so the total is just 120.5.
            Assert.Equal(120.5m, Convert.ToDecimal(Rows("select CHECKAMT from BIZ_MSP_LISTMNG where ID = 'B1'").Rows[0][0]));
            screen.Close();
        }

        /// <summary>
        /// The certificate screen with its tree-node check in reach.
        /// </summary>
        public class CertificateScreen : CALVOZA.frmTreeCell
        {
            /// <summary>
            /// Exposes CheckTreeNode for direct calls. It returns the list table, the contract
            /// section and the list number for a node, or null when no node is given.
            /// </summary>
            public string[] Check(TreeNode node) { return CheckTreeNode(node); }
        }

        /// <summary>
        /// Adds a child node whose text and Tag code are the same string, which is the shape
        /// CheckTreeNode reads codes from.
        /// </summary>
        private static TreeNode Node(TreeNodeCollection parent, string code)
        {
            TreeNode node = parent.Add(code);
            node.Tag = new Selection { Code = code };
            return node;
        }

        [Fact]
        public void CertificateReadsListTypeSectionAndNumberFromTheTree()
        {
            using (CertificateScreen screen = new CertificateScreen())
            using (TreeView tree = new TreeView())
            {
                // The root's text selects the list table: 变更清单树 gives BIZ_MSP_CHGLIST.
                TreeNode root = tree.Nodes.Add("变更清单树");
                TreeNode section = Node(root.Nodes, "C1");
                TreeNode chapter = Node(section.Nodes, "C101");
                TreeNode group = Node(chapter.Nodes, "0100");
                TreeNode item = Node(chapter.Nodes, "010001");
                TreeNode leaf = Node(group.Nodes, "010002");

                tree.SelectedNode = section;
                // A first-level node is a section, so it yields its own code and an empty list
                // number.
                Assert.Equal(new[] { "BIZ_MSP_CHGLIST", "C1", "" }, screen.Check(section));
                // At the third level a code of four characters is a group: no list number yet.
                tree.SelectedNode = group;
                // For the group, the section slot holds the code of the chapter above it, C101,
                // not C1.
                Assert.Equal(new[] { "BIZ_MSP_CHGLIST", "C101", "" }, screen.Check(group));
                tree.SelectedNode = item;
                // A six-character code at the third level is an item: the section is C1 and the
                // list number is 010001.
                Assert.Equal(new[] { "BIZ_MSP_CHGLIST", "C1", "010001" }, screen.Check(item));
                tree.SelectedNode = leaf;
                // A fourth-level node under a group still resolves to section C1 and takes its own
                // code as the list number.
                Assert.Equal(new[] { "BIZ_MSP_CHGLIST", "C1", "010002" }, screen.Check(leaf));

                root.Text = "额外清单树";
                // Only the root text changed, and the table switches to BIZ_MSP_SUPLIST.
                Assert.Equal("BIZ_MSP_SUPLIST", screen.Check(leaf)[0]);
                Assert.Null(screen.Check(null));
            }
        }

        [Fact]
        public void AuditedCertificatesShiftIntoTheMeasureTableOfTheirList()
        {
            UseLocalServer();
            // Seeds list row L1 with CODE 0003 and a certificate M1 for the same section and
            // LISTPRJ, with all four audit flags set to 1.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_CHGLIST (ID, CODE, CTCTNUM, LISTPRJ) values ('L1', '0003', 'C1', '010001')",
                "insert into BIZ_MSP_MIDDLEMS (ID, LISTTYPE, CTCTNUM, LISTPRJ, AUDITING0, AUDITING1, AUDITING2, AUDITING3) values ('M1', 'BIZ_MSP_CHGLIST', 'C1', '010001', 1, 1, 1, 1)" } });
            // The certificate screen's 转入 button passes the audited rows by list type.
            DataTable mid = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_msp_middlems" });
            // Selects the certificates of type BIZ_MSP_CHGLIST whose four audit flags are all 1.
            // Here that is exactly M1.
            DataRow[] changes = mid.Select(" LISTTYPE = 'BIZ_MSP_CHGLIST' and AUDITING0 = 1  and AUDITING1 = 1  and AUDITING2 = 1  and AUDITING3 = 1 ");
            DataRow[] none = new DataRow[0];
            for (int i = 0; i < 2; i++)
            {
                // ShiftTo takes six row arrays, one for each list type, and the BIZ_MSP_CHGLIST
                // rows go in the second slot. Both calls return 1, the second one included.
                Assert.Equal(1, Agent.CallService("Cyroto.BO.LoginBO.dll", "ShiftTo", new object[] { none, changes, none, none, none, none }));
            }
            // Shifted twice, the certificate stands once, linked to its list row's CODE.
            DataTable measures = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from BIZ_MSP_CHGMS" });
            // The second shift does not add a second measure row.
            Assert.Equal(1, measures.Rows.Count);
            // The measure row keeps the certificate's ID. Its LISTCODE is the CODE 0003 of the
            // list row matched on CTCTNUM C1 and LISTPRJ 010001.
            Assert.Equal(new object[] { "M1", "C1", "010001", "0003" },
                new[] { measures.Rows[0]["ID"], measures.Rows[0]["CTCTNUM"], measures.Rows[0]["LISTPRJ"], measures.Rows[0]["LISTCODE"] });
        }

        /// <summary>
        /// Reads a non-public field declared on frmTreeCell itself. The type argument separates
        /// this overload from LocalServer.Field, which is called qualified elsewhere.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            return (T)typeof(CALVOZA.frmTreeCell).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target);
        }

        // 中间计量 opened from the start page as a user of the given role
        private static CALVOZA.frmTreeCell OpenCertificates(string RoleCode)
        {
            // The role is set before CallBiz, so the screen opens under that role.
            ClientLoginInfos.ClientLoginInfo.UserRoleCode = RoleCode;
            CallBiz("b2c0e0a0-0000-4000-8000-000000000001");
            CALVOZA.frmTreeCell screen = null;
            // If more than one frmTreeCell is open, the last one found wins.
            foreach (Form form in Application.OpenForms)
                if (form is CALVOZA.frmTreeCell) screen = (CALVOZA.frmTreeCell)form;
            // Lets pending window messages run before the screen is handed back.
            Application.DoEvents();
            return screen;
        }

        [Fact]
        public void InterimCertificateIsEnteredAuditedByFourRolesAndShiftedIntoTheMeasureTable()
        {
            UseLocalServer();
            // Seeds section 01 with the bill 101, which has no unit, and its child 101-1 with unit
            // m3. Only the child becomes the certificate's list.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', '一标')",
                "insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTDESC, LISTNUM, UNIT) values ('B1', '0001', '01', '101', '101 土方', '101', '')",
                "insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTDESC, LISTNUM, UNIT) values ('B2', '0002', '01', '101-1', '101-1 挖土方', '101-1', 'm3')" } });
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                // Role 017 enters the certificate and also gives the first approval.
                CALVOZA.frmTreeCell screen = OpenCertificates("017");
                // 原始清单树: 一标 / 101 土方 / 101-1 挖土方
                TreeView tree = Field<TreeView>(screen, "tvwList");
                Assert.Equal("原始清单树", tree.Nodes[0].Text);
                // Four levels down: root, section 一标, 101 土方, then 101-1 挖土方.
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0].Nodes[0];
                Click(screen, "添加");
                // The amount typed into cell [5, 2] is stored as the text 120.5.
                screen.Cell.CellActiveSheet.Cells[5, 2].Value = "120.5";
                Click(screen, "保存");
                // The four roles approve in this order, one approval each.
                foreach (string role in new[] { "017", "018", "014", "015" })
                {
                    // The first role keeps the screen it used for entry. Every later role closes
                    // it and reopens as itself, then selects the same node again.
                    if (role != "017")
                    {
                        screen.Close();
                        screen = OpenCertificates(role);
                        tree = Field<TreeView>(screen, "tvwList");
                        tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0].Nodes[0];
                    }
                    // The double click loads the certificate of the selected node before it is
                    // approved.
                    screen.OnMouseDoubleClicked(tree.SelectedNode);
                    Click(screen, "审核通过");
                }
                Click(screen, "转入");
                screen.Close();
            });

            string audited = "选中的中间计量单已经审核完毕，您可以点击“转入”按钮把这些计量单转入到清单计量表中。";
            // Each of the four approvals shows the same message, and the shift adds one final
            // message.
            Assert.Equal(new[] { audited, audited, audited, audited, "选中的中间计量单已转入完毕！" }, messages);
            DataTable certificate = Rows("select LISTTYPE, CTCTNUM, LISTPRJ, UNIT, AMOUNT, AUDITING0, AUDITING1, AUDITING2, AUDITING3, ID from BIZ_MSP_MIDDLEMS");
            Assert.Equal(1, certificate.Rows.Count);
            // The list type is BIZ_MSP_LISTMNG because the node came from 原始清单树. The unit m3 comes
            // from bill B2.
            Assert.Equal(new object[] { "BIZ_MSP_LISTMNG", "01", "101-1", "m3", "120.5" }, new[] { certificate.Rows[0][0], certificate.Rows[0][1], certificate.Rows[0][2], certificate.Rows[0][3], certificate.Rows[0][4] });
            DataTable measure = Rows("select ID, CTCTNUM, LISTPRJ, LISTCODE from BIZ_MSP_LISTMS");
            // The measure row shares the certificate's ID. Its LISTCODE is 0002, the CODE of bill
            // B2.
            Assert.Equal(new object[] { certificate.Rows[0]["ID"], "01", "101-1", "0002" }, measure.Rows[0].ItemArray);
        }

        [Fact]
        public void ListDictionaryNodeAddsTheItemsTheBillTicks()
        {
            UseLocalServer();
            CallBiz("b2c0e0a0-0000-4000-8000-000000000030");
            Form screen = null;
            foreach (Form form in Application.OpenForms)
                if (form is CALVOZA.frmListmngDic) screen = form;
            // Both treeView1 and gridControl are non-public fields of the frmTreeGrid base class.
            TreeView tree = (TreeView)typeof(Cyroto.Client.BizUIS.Forms.frmTreeGrid).GetField("treeView1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen);
            Cyroto.Client.BizUIS.Controls.GridControl grid = (Cyroto.Client.BizUIS.Controls.GridControl)typeof(Cyroto.Client.BizUIS.Forms.frmTreeGrid).GetField("gridControl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen);
            tree.SelectedNode = tree.Nodes[0];
            // Click takes a DockBase, so the screen, typed here as Form, is cast first.
            Click((Cyroto.Client.BizUI.UIBase.DockBase)screen, "添加");
            grid.Grid_View.SetRowCellValue(0, "CODE", "101");
            grid.Grid_View.SetRowCellValue(0, "LISTNUM", "101 土方");
            // The new row is read back only after the screen has closed.
            screen.Close();

            DataTable items = Rows("select CODE, LISTNUM from BIZ_CDR_LISTMNG");
            // The first dictionary row has the CODE and LISTNUM typed into grid row 0.
            Assert.Equal(new object[] { "101", "101 土方" }, items.Rows[0].ItemArray);
        }

        [Fact]
        public void ListSettingsSwitchedToAnotherListCloseTheFormerList()
        {
            UseLocalServer();
            CALVOZA.frmListDic settings = Screen<CALVOZA.frmListDic>("c2a20000-0000-4000-8000-000000000010");
            // Choosing index 1 switches the settings to another list.
            settings.cbbox.SelectedIndex = 1;
            List<Form> open = new List<Form>();
            foreach (Form form in Application.OpenForms)
                if (form is CALVOZA.frmListDic) open.Add(form);
            open.ForEach(f => f.Close());
            // Only one settings form is left open, the one titled 增补清单设置. The former list was
            // closed by the switch.
            Assert.Equal(new[] { "增补清单设置" }, open.ConvertAll(f => f.Text));
            // The original settings object is no longer visible.
            Assert.False(settings.Visible);
        }

        [Fact]
        public void ListPickerListsTheItemsOfEachListType()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_CHGLIST (ID, CODE, CTCTNUM, LISTPRJ, LISTNUM, UNIT) values ('L1', '0001', 'C1', '201-1', '201-1', 'm')" } });
            // The certificate's 添加 on a section of the 变更清单树 opens the picker on that list type.
            using (CALVOZA.frmMiddleListing picker = new CALVOZA.frmMiddleListing("C1", "BIZ_MSP_CHGLIST"))
            {
                picker.Show();
                IS.VELVETO.WinUI.DataExpress.Grid.GridControl grid = (IS.VELVETO.WinUI.DataExpress.Grid.GridControl)typeof(CALVOZA.frmMiddleListing).GetField("gridControl1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(picker);
                DataTable rows = (DataTable)grid.DataSource;
                // The grid's data shows CTCTNUM, LISTPRJ, LISTNUM and UNIT in its first four
                // columns.
                Assert.Equal(new object[] { "C1", "201-1", "201-1", "m" }, new[] { rows.Rows[0][0], rows.Rows[0][1], rows.Rows[0][2], rows.Rows[0][3] });
            }
        }

        [Fact]
        public void ListPickerHandsBackTheRowShownAfterSorting()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_CHGLIST (ID, CODE, CTCTNUM, LISTPRJ, LISTNUM, UNIT) values ('L1', '0001', 'C1', '201-1', '201-1', 'm')",
                "insert into BIZ_MSP_CHGLIST (ID, CODE, CTCTNUM, LISTPRJ, LISTNUM, UNIT) values ('L2', '0002', 'C1', '201-2', '201-2', 'm3')" } });
            using (CALVOZA.frmMiddleListing picker = new CALVOZA.frmMiddleListing("C1", "BIZ_MSP_CHGLIST"))
            {
                picker.Show();
                IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView view = (IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView)LocalServer.Field(picker, "gridView1");
                // Sorting LISTNUM in descending order puts 201-2 first in the view, while it stays
                // second in the DataSource.
                view.Columns["LISTNUM"].SortOrder = IS.VELVETO.WinUI.DataExpress.ColumnSortOrder.Descending;
                // Handle 0 is the first row as shown, which after the sort is 201-2.
                view.FocusedRowHandle = 0;
                // Calls the non-public double-click handler by name.
                Call(picker, "gridView1_DoubleClick", view, EventArgs.Empty);
                // DataRow is a comma-joined string: list table, section, LISTPRJ, LISTNUM, UNIT
                // and then further values. Its 201-2 shows that the picker hands back the row it
                // displays, not row 0 of its data.
                Assert.StartsWith("BIZ_MSP_CHGLIST,C1,201-2,201-2,m3,", picker.DataRow);
            }
        }
    }
}

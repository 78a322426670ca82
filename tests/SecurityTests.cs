/*
 * The command-permission designer (114): its sample keeps a fixed menu tree whose nodes carry "@" plus
 * their name as the action flag; a TreeLoading handler that sets Handled keeps the tree as it is;
 * saving refuses a missing principal or a missing node list.
 * The organisation designer (005): a new department takes the next code under its unit, an edited
 * position keeps its code, a deleted position takes the roles and users of its sub-positions, units
 * and departments are told apart by the level of their code, a new user joins the role with the
 * password of an empty text, a person picked for a second role keeps the password of his first.
 * The indicator designer (035): a new
 * metric set is created as a table and filed under its category, an item added to a set becomes a
 * column of its table. The wage-change screen (022) records each pay change once, with the
 * difference from the record before. The tree-and-grid screen (060) shows the rows under a double
 * clicked node and gives a new row the node's code. Run on a copy of the template database.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Auths.AuthDesigner;
using Cyroto.Client;
using Cyroto.Client.PersonWagechange;
using Cyroto.Client.TableColumns;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Security.AuthStruct;
using Lassalle.Flow;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// These tests share the "Server" collection, so they run one at a time over the shared static
    /// login and cache state; most of them begin with UseLocalServer.
    /// </summary>
    [Collection("Server")]
    public class SecurityTests
    {
        /// <summary>
        /// Departments coded in levels of two characters (01, 0101, 010101), positions likewise.
        /// </summary>
        private static void CacheOrganisationCodes()
        {
            // Builds a single SYS_CODECOL table and installs it as the whole table cache,
            // replacing every other cached table for this test. Values are positional: code length
            // 2 with 3 levels for department codes, 2 levels for position codes, and ISEQUAL and
            // ISTEN set to 1.
            DataTable t = new DataTable("SYS_CODECOL");
            foreach (string c in new string[] { "ID", "TABLENAME", "COLNAME", "CODELENGTH", "CODELEVEL", "TOTALLEVEL", "ISEQUAL", "ISTEN" })
                t.Columns.Add(c);
            t.Rows.Add("1", "BIZ_DEP_BASEINFO", "CODE", "2", "", "3", 1, 1);
            t.Rows.Add("2", "BIZ_DEP_POSITION", "POSTCODE", "2", "", "2", 1, 1);
            DataSet ds = new DataSet();
            ds.Tables.Add(t);
            Cache.TableDictionary = ds;
        }

        private static int Count(string Sql)
        {
            // The scalar result is converted to int, so only count(*) queries are passed in.
            return Convert.ToInt32(DACClient.ExcuteScalar(Sql));
        }

        private static void PressOK(Form Dialog)
        {
            // The dialog is shown first so its load code runs, then its AcceptButton is clicked. A
            // dialog without an AcceptButton would throw here.
            Dialog.Show();
            Dialog.AcceptButton.PerformClick();
        }

        [Fact]
        public void NewDepartmentTakesTheNextCodeUnderItsUnit()
        {
            UseLocalServer();
            CacheOrganisationCodes();
            // Unit 01 already has department 0101, so the next department under it is 0102.
            DACClient.ExcuteCommands(new string[] {
                "insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('u1', '01', '总部')",
                "insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('d1', '0101', '财务部')" });
            AuthUnitControl_Dept node = new AuthUnitControl_Dept(0, 0, 80, 40, new DefNode());
            using (frmDept frm = new frmDept(node, "01"))
            {
                frm.textBox_Name.Text = "工程部";
                PressOK(frm);
                Assert.Equal(DialogResult.OK, frm.DialogResult);
            }
            Assert.Equal("0102", node.Code);
            Assert.Equal("工程部", node.Text);
            // The node's Guid must match the ID of the row just inserted.
            Assert.Equal(1, Count("select count(*) from BIZ_DEP_BASEINFO where CODE = '0102' and NAME = '工程部' and ID = '" + node.Guid + "'"));
        }

        [Fact]
        public void NoCodeIsMadeUnderALastLevelCode()
        {
            UseLocalServer();
            CacheOrganisationCodes();
            bool isError = false;
            // Positions have only two levels, so 0101 is a last-level code: no next code exists,
            // "" is returned and isError is set. Under 01 the first child is 0101, and the ref
            // flag is set back to false.
            Assert.Equal("", BizCommon.GetCodeColNextCode("BIZ_DEP_POSITION", "POSTCODE", "0101", ref isError));
            Assert.True(isError);
            Assert.Equal("0101", BizCommon.GetCodeColNextCode("BIZ_DEP_POSITION", "POSTCODE", "01", ref isError));
            Assert.False(isError);
        }

        [Fact]
        public void EditedPositionKeepsItsCodeAndWritesNameAndLeader()
        {
            UseLocalServer();
            CacheOrganisationCodes();
            DACClient.ExcuteCommand("insert into BIZ_DEP_POSITION (ID, POSTCODE, NAME, ISLEADER) values ('p1', '01', '会计', 0)");
            // The node carries an existing row's Guid and code, so the dialog edits p1 instead of
            // adding a position; the table still has one row afterwards.
            AuthUnitControl_Position node = new AuthUnitControl_Position(0, 0, 80, 40, new DefNode());
            node.Guid = "p1";
            node.Code = "01";
            using (frmPosition frm = new frmPosition(node, ""))
            {
                frm.textBox_Name.Text = "会计主管";
                frm.checkBox_Leader.Checked = true;
                PressOK(frm);
            }
            Assert.Equal("01", node.Code);
            Assert.True(node.ISLeader);
            Assert.Equal(1, Count("select count(*) from BIZ_DEP_POSITION where ID = 'p1' and POSTCODE = '01' and NAME = '会计主管' and ISLEADER = 1"));
            Assert.Equal(1, Count("select count(*) from BIZ_DEP_POSITION"));
        }

        [Fact]
        public void DeletedPositionTakesTheRolesAndUsersOfItsSubPositions()
        {
            UseLocalServer();
            CacheOrganisationCodes();
            // p2 (0101) lies below p1 (01), while p3 (02) does not. Each position has one role
            // through OFPOST, and each role has one user through USERROLE.
            DACClient.ExcuteCommands(new string[] {
                "insert into BIZ_DEP_POSITION (ID, POSTCODE, NAME, TODEP) values ('p1', '01', '会计', '0101')",
                "insert into BIZ_DEP_POSITION (ID, POSTCODE, NAME, TODEP) values ('p2', '0101', '出纳', '0101')",
                "insert into BIZ_DEP_POSITION (ID, POSTCODE, NAME, TODEP) values ('p3', '02', '技术员', '0101')",
                "insert into SYS_ROLES (ID, ROLECODE, ROLENAME, ROLETYPE, OFPOST) values ('r1', 'R1', '会计组', 1, '01')",
                "insert into SYS_ROLES (ID, ROLECODE, ROLENAME, ROLETYPE, OFPOST) values ('r2', 'R2', '出纳组', 1, '0101')",
                "insert into SYS_ROLES (ID, ROLECODE, ROLENAME, ROLETYPE, OFPOST) values ('r3', 'R3', '技术组', 1, '02')",
                "insert into SYS_USERS (ID, USERNAME, USERROLE) values ('u1', 'li', 'R1')",
                "insert into SYS_USERS (ID, USERNAME, USERROLE) values ('u2', 'zhao', 'R2')",
                "insert into SYS_USERS (ID, USERNAME, USERROLE) values ('u3', 'sun', 'R3')" });
            // AnsweringOK answers the confirmation. Deleting p1 removes roles R1 and R2 and users
            // li and zhao, while R3 and sun stay.
            AnsweringOK(() => new Position("会计", "p1", "01").Delete());
            Assert.Equal(1, Count("select count(*) from SYS_ROLES where ROLECODE = 'R3'"));
            Assert.Equal(0, Count("select count(*) from SYS_ROLES where ROLECODE in ('R1', 'R2')"));
            Assert.Equal(0, Count("select count(*) from SYS_USERS where USERNAME in ('li', 'zhao')"));
            Assert.Equal(1, Count("select count(*) from SYS_USERS where USERNAME = 'sun' and USERROLE = 'R3'"));
        }

        [Fact]
        public void UnitsAndDepartmentsAreToldApartByTheLevelOfTheirCode()
        {
            // There is no UseLocalServer here, because Translator.Create is checked only against
            // the cached code rules.
            CacheOrganisationCodes();
            Selection unit = new Selection();
            unit.TypeFlag = "@DEP";
            unit.Code = "01";
            Selection dept = new Selection();
            dept.TypeFlag = "@DEP";
            dept.Code = "0101";
            // With levels of two characters, a 2-character code is a unit and a 4-character code
            // is a department. 010 is not a whole number of levels and must throw exactly
            // Exception, since Assert.Throws does not accept subclasses.
            Assert.IsType<Unit>(Translator.Create(new TreeNode("总部") { Tag = unit }));
            Assert.IsType<Department>(Translator.Create(new TreeNode("财务部") { Tag = dept }));
            dept.Code = "010";
            Assert.Throws<Exception>(() => Translator.Create(new TreeNode("?") { Tag = dept }));
        }

        [Fact]
        public void NewUserJoinsTheRoleWithThePasswordOfAnEmptyText()
        {
            UseLocalServer();
            Selection role = new Selection();
            role.TypeFlag = "@ROLE";
            role.Code = "01";
            using (NewUserDialog dlg = new NewUserDialog())
            {
                dlg.SelectedNode = new TreeNode("系统管理员") { Tag = role };
                dlg.textBox_UserName.Text = "zhang";
                dlg.textBox_TrueName.Text = "张三";
                dlg.textBox_MobilePhone.Text = "13900000000";
                PressOK(dlg);
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            // The stored password is ComputePassword of an empty string. A person row is also
            // made, with the user name as CODE and the mobile phone number in RESIDENCE.
            Assert.Equal(1, Count("select count(*) from SYS_USERS where USERNAME = 'zhang' and USERROLE = '01' and TRUENAME = '张三' and PASSWORD = '" + Encrypt.ComputePassword("") + "'"));
            Assert.Equal(1, Count("select count(*) from BIZ_PSN_BASEINFO where CODE = 'zhang' and NAME = '张三' and RESIDENCE = '13900000000'"));
        }

        [Fact]
        public void PersonPickedForASecondRoleKeepsThePasswordOfHisFirst()
        {
            UseLocalServer();
            // zhang already exists as a person and as a user of role 01 whose password is x.
            DACClient.ExcuteCommands(new string[] {
                "insert into BIZ_PSN_BASEINFO (ID, CODE, NAME) values ('m1', 'zhang', '张三')",
                "insert into SYS_USERS (ID, USERNAME, TRUENAME, USERROLE, PASSWORD) values ('u1', 'zhang', '张三', '01', 'x')" });
            using (frmUser users = new frmUser("R2"))
            {
                users.Show();
                // frmUserSelect takes frmUser's private UserGrid, so the user list is opened
                // first. btnAllUser_Click lists everyone, and row 0 is picked.
                using (frmUserSelect frm = new frmUserSelect("R2", "", (Cyroto.Client.BizUIS.Controls.GridControl)Field(users, "UserGrid")))
                {
                    frm.Show();
                    Call(frm, "btnAllUser_Click", null, EventArgs.Empty);
                    ((Cyroto.Client.BizUIS.Controls.GridControl)Field(frm, "MainGrid")).Grid_View.SelectRow(0);
                    AnsweringOK(() => Call(frm, "btnOK_Click", null, EventArgs.Empty));
                    Assert.Equal(DialogResult.OK, frm.DialogResult);
                }
            }
            // The role-01 row keeps x, while the new R2 row gets the hash of an empty text.
            Assert.Equal("x", DACClient.ExcuteScalar("select PASSWORD from SYS_USERS where USERNAME = 'zhang' and USERROLE = '01'").ToString());
            Assert.Equal(Encrypt.ComputePassword(""), DACClient.ExcuteScalar("select PASSWORD from SYS_USERS where USERNAME = 'zhang' and USERROLE = 'R2'").ToString());
        }

        /// <summary>
        /// The set editor with its two input boxes in reach.
        /// </summary>
        public class SetEditor : ctlTable
        {
            /// <summary>
            /// txtKey and txtDesc are exposed here so the test can type the set's name and
            /// description.
            /// </summary>
            public TextBox NameBox { get { return txtKey; } }
            public TextBox DescriptionBox { get { return txtDesc; } }
        }

        [Fact]
        public void NewMetricSetIsCreatedAndFiledUnderItsCategory()
        {
            UseLocalServer();
            using (SetEditor editor = new SetEditor())
            {
                // Add starts a new set in category 01. After a successful Save the editor is back
                // in Show mode.
                editor.Add("01", "基础");
                editor.NameBox.Text = "BIZ_TST_SET";
                editor.DescriptionBox.Text = "测试集";
                Assert.True(editor.Save());
                Assert.Equal(OperatorType.Show, editor.OptType);
            }
            Assert.Equal(1, Count("select count(*) from SYS_TABLES where TABLENAME = 'BIZ_TST_SET' and DESCRIPTION = '测试集' and TABLETYPE = '01'"));
            Assert.Equal(1, Count("select count(*) from SYS_TBLTYPE where TBLNAME = 'BIZ_TST_SET' and TBLTYPE = '01'"));
            // Counting rows in BIZ_TST_SET works only if the table was created, and the new table
            // starts empty.
            Assert.Equal(0, Count("select count(*) from BIZ_TST_SET"));
        }

        [Fact]
        public void ItemsAddedToASetBecomeColumnsOfItsTable()
        {
            UseLocalServer();
            // The set's table has to exist before the item is added, because the item becomes a
            // column of that table.
            DACClient.ExcuteCommand("create table BIZ_TST_SET (ID VARCHAR(50) PRIMARY KEY)");
            Selection set = new Selection();
            set.TypeFlag = "@TABLE";
            set.Value = "BIZ_TST_SET";
            using (ctlField editor = new ctlField())
            {
                editor.Add(set);
                // The editor's first control is the items grid. Row 0 of its DataTable is filled
                // with the name, the description, type DECIMAL, length 18 and 2 decimals.
                DataGridView grid = (DataGridView)editor.Controls[0];
                DataTable rows = (DataTable)grid.DataSource;
                rows.Rows[0]["COLNAME"] = "AMOUNT";
                rows.Rows[0]["DESCRIPTION"] = "金额";
                rows.Rows[0]["COLTYPE"] = "DECIMAL";
                rows.Rows[0]["COLLENGHT"] = "18";
                rows.Rows[0]["DECIMALLEN"] = "2";
                Assert.True(editor.Save());
            }
            Assert.Equal(1, Count("select count(*) from SYS_COLUMNS where TABLENAME = 'BIZ_TST_SET' and COLNAME = 'AMOUNT' and DESCRIPTION = '金额'"));
            // Inserting 1.25 and reading it back shows that the AMOUNT column exists and keeps two
            // decimals.
            DACClient.ExcuteCommand("insert into BIZ_TST_SET (ID, AMOUNT) values ('a', 1.25)");
            Assert.Equal(1.25m, Convert.ToDecimal(DACClient.ExcuteScalar("select AMOUNT from BIZ_TST_SET")));
        }
        [Fact]
        public void SampleDesignerBuildsItsFixedMenuTree()
        {
            using (NewCommandsAuth auth = new NewCommandsAuth())
            {
                TreeView tree = null;
                // The handler captures the tree and sets Handled. CreateActionTree runs twice
                // before LoadTree, and the asserts expect a single root.
                auth.TreeLoading += delegate(object sender, TreeArgs e) { tree = e.CurrentTree; e.Handled = true; };
                auth.CreateActionTree();
                auth.CreateActionTree();
                auth.LoadTree();

                Assert.Equal(1, tree.Nodes.Count);
                TreeNode root = tree.Nodes[0];
                Assert.Equal("菜单1", root.Text);
                // Node Name values are item numbers, and the Tag's TypeFlag is "@" plus the name;
                // node 4, for example, gives "@4".
                Assert.Equal(new[] { "2", "3" }, new[] { root.Nodes[0].Name, root.Nodes[1].Name });
                Assert.Equal("4", root.Nodes[0].Nodes[0].Name);
                Assert.Equal("@4", ((Selection)root.Nodes[0].Nodes[0].Tag).TypeFlag);
            }
        }

        [Fact]
        public void SavingWithoutNodesOrPrincipalIsRefused()
        {
            using (CommandsAuth auth = new CommandsAuth())
            {
                // The first call passes a principal with a null node list, the second a null
                // principal with an empty node list; both must throw ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => auth.SaveAuth(new TreeNode("u"), null));
                Assert.Throws<ArgumentNullException>(() => auth.SaveAuth(null, new TreeNode[0]));
            }
        }

        [Fact]
        public void OpeningTheWageScreenRecordsEachPayChangeOnce()
        {
            UseLocalServer();
            DACClient.ExcuteCommands(new string[] {
                "insert into BIZ_PSN_PAYSTRUCT (ID, NAME, RECNUM, POSTGRADE, POSTADD, WAGETABLE, WAGEGRADE, BASEWAGE, QUALIADD) values ('w0', '张三', '0', '一级', '100', 'A', '1', '1000', '50')",
                "insert into BIZ_PSN_PAYSTRUCT (ID, NAME, RECNUM, POSTGRADE, POSTADD, WAGETABLE, WAGEGRADE, BASEWAGE, QUALIADD) values ('w1', '张三', '1', '二级', '150', 'A', '2', '1200', '50')" });
            // The screen is opened twice, and the second opening must add no rows.
            for (int i = 0; i < 2; i++)
            {
                using (PersonWagechangeForm screen = new PersonWagechangeForm())
                {
                    screen.Show();
                }
            }
            Assert.Equal(2, Count("select count(*) from BIZ_PSN_WAGECHANGE where NAME = '张三'"));
            // The 250 matches the rise from the first pay record to the second: POSTADD goes from
            // 100 to 150 and BASEWAGE from 1000 to 1200, while QUALIADD stays at 50. EARLYPOST
            // keeps the earlier grade, 一级.
            Assert.Equal(0m, Convert.ToDecimal(DACClient.ExcuteScalar("select CHANGEAMOUNT from BIZ_PSN_WAGECHANGE where RECNUM = '1'")));
            Assert.Equal(250m, Convert.ToDecimal(DACClient.ExcuteScalar("select CHANGEAMOUNT from BIZ_PSN_WAGECHANGE where RECNUM = '2'")));
            Assert.Equal("一级", DACClient.ExcuteScalar("select EARLYPOST from BIZ_PSN_WAGECHANGE where RECNUM = '2'").ToString());
        }

        /// <summary>
        /// The tree-and-grid screen of 060 with its tree in reach.
        /// </summary>
        public class TreeGridScreen : Cyroto.Client.BizUIS.Forms.frmTreeGrid
        {
            public TreeView Tree { get { return treeView1; } }
        }

        [Fact]
        public void TreeGridScreenFiltersByTheNodeAndGivesANewRowItsCode()
        {
            UseLocalServer();
            // Takes the client cache from the service and adds tree PRJTREE, whose item reads code
            // and description from BIZ_CDS_PRJSORT and carries sign @PRJ. The result is then
            // installed as the cache.
            DataSet cache = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            cache.Tables["SYS_TREES"].Rows.Add(cache.Tables["SYS_TREES"].NewRow());
            cache.Tables["SYS_TREES"].Rows[0]["TREENAME"] = "PRJTREE";
            DataRow item = cache.Tables["SYS_TREEITEMS"].NewRow();
            item["ID"] = "i1";
            item["TREENAME"] = "PRJTREE";
            item["CODECOL"] = "BIZ_CDS_PRJSORT.CODE";
            item["DESCCOL"] = "BIZ_CDS_PRJSORT.PRJSORT";
            item["SIGN"] = "@PRJ";
            cache.Tables["SYS_TREEITEMS"].Rows.Add(item);
            Cache.TableDictionary = cache;
            // View v1 ties the tree to BIZ_CDS_PRJSORT.CODE, and its expression lays out a single
            // input for that column.
            DACClient.ExcuteCommands(new string[] {
                "insert into SYS_LISTINPUT (ID, DESCRIPTION, TREENAME, INPUTTAGER, RELATIONCOL, EXPRESSION) values ('v1', '工程分类', 'PRJTREE', '@PRJ', 'BIZ_CDS_PRJSORT.CODE', "
                    + "'<MARKER_INPUT><ITEM_ACTION><TAG>BIZ_CDS_PRJSORT.CODE</TAG><X>0</X><Y>0</Y><W>60</W><H>0</H></ITEM_ACTION></MARKER_INPUT>')",
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('a', '01', '路基')",
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('b', '0101', '土方')",
                "insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT) values ('c', '02', '桥梁')" });
            using (TreeGridScreen screen = new TreeGridScreen())
            {
                // Start takes the view's ID, and the screen's caption comes from the view's
                // DESCRIPTION.
                screen.Start(new object[] { "v1" });
                Assert.Equal("工程分类", screen.Text);
                TreeNode node = screen.Tree.Nodes[0].Nodes[0];
                Assert.Equal("01", ((Selection)node.Tag).Code);
                screen.treeView1_NodeMouseDoubleClick(screen.Tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                // Node 01 shows its own row and 0101 below it; 02 is left out.
                Assert.Equal(2, screen.GridData.Tables[0].Rows.Count);

                screen.Tree.SelectedNode = node;
                // The node is selected before New, which gives the new row a code under that node.
                screen.New();
            }
            // 关联列是编码列：新行取所选节点下一级的下一个编码
            Assert.Equal(1, Count("select count(*) from BIZ_CDS_PRJSORT where CODE = '0102'"));
        }
    }
}

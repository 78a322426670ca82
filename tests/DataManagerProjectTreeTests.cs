/*
 * The ZLGL tree (资源列表) and the screens on it, on a copy of the template database in local-service mode:
 * 097's 资料管理 (opened from the 工程项目 menu) files a new project under the next code, adds a unit, a contract
 * section and a project division under the node chosen, each showing under it at once; a template dropped
 * on a division is its template instance, whose data list opens (paged by SQLite's count); a laboratory
 * query's next page keeps to the laboratory, a query with no records after the first of two pages offers
 * no next or last page, and a list after a personnel query or a cancelled mix query is
 * not narrowed by it; a division dragged onto its sibling takes its place, in the tree and in the stored
 * order, and dropped on itself stays; renamed, it keeps its name when the name is cleared and stores an
 * order changed alone; 017's 资源管理 (its start-page node) shows the same tree once and opens a template
 * instance in TemplateHeiway; a view column keeps its cell when 017's template editor is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Tests of the project tree in the data-management and resource-management screens, run
    /// against a local server. Project fills the tables with one project, unit, contract section,
    /// division, sheet, template and template instance, partly through service calls. Each test
    /// then opens a screen through a menu entry or a business id and drives its handlers directly,
    /// mostly through reflection. Messages and dialogs are handled by ReportTests.ClosingMessages
    /// with delegates such as Answer. Results are read back from the tree nodes, the grid's
    /// DataSource, toolbar state or the stored rows. Query sets one of the screen's private query
    /// flags before listing, which the paging tests rely on.
    /// </summary>
    [Collection("Server")]
    public class DataManagerProjectTreeTests
    {
        /// <summary>
        /// Returns the one child whose Selection tag has the given TypeFlag, and fails the test if
        /// there are none or several. Every child must carry a Selection tag, or the cast throws.
        /// </summary>
        private static TreeNode Only(TreeNode parent, string typeFlag)
        {
            return Assert.Single(parent.Nodes.Cast<TreeNode>().Where(n => ((Selection)n.Tag).TypeFlag == typeFlag));
        }

        /// <summary>
        /// A project with a unit, a contract section and a division, as 097's dialogs file them.
        /// </summary>
        private static void Project()
        {
            // The project's code 0001 is what the unit, section, division and instance below refer
            // to.
            Sql("INSERT INTO BIZ_CDR_PRJITEM (ID, CODE, PRJNAME) VALUES ('p1', '0001', '京沪线')");
            // The service arguments are positional: the unit gets ID u1, the name 一公司 and code 01
            // under project 0001.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertUnit", "0001", "u1", "施工单位", "一公司", "01", "", "");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertComPact", new string[0], "0001", "01", false, "c1", "一标", "9999", "0001", "K0+000", "K6+999");
            // Division s1, named 路基 with code 01, is added under project 0001, unit 01 and section
            // 0001.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "AddRowPrjSort", "s1", "01", "路基", "", 0, 1, "0001", "01", "0001", "0001", "");
            Sql("INSERT INTO BIZ_CDR_PRJSHEET (ID, CODE, MODE, SCDF) VALUES ('h1', '0001', '压实度', '1')");
            // VIEWDLL and VIEWCLASS name TemplateHeiway, which the resource-manager test expects
            // to open for the instance.
            Sql("INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, SCDF, SHEETID, VIEWDLL, VIEWCLASS) VALUES ('m1', '0001', '压实度模板', '1', 'h1', 'Cyroto.Client.Doc.DataManage.dll', 'Cyroto.Client.Doc.DataManage.TemplateHeiway')");
            // The instance mu1 refers to project 0001, unit 01, section 0001, division 01 and
            // template m1, which places it under 路基 in the tree.
            Sql("INSERT INTO BIZ_CDR_PRJMODEUSE (ID, CODE, MODE, PRJSORT, OFPRJITEM, OFDEP, CTNUM, PRJMODE, SCSV, DISPORDER) VALUES ('mu1', '0001', '压实度检验', '01', '0001', '01', '0001', 'm1', '0', '0')");
        }

        /// <summary>
        /// The cache is loaded and the login fields are set before OpenRuntime. The screen is found
        /// by its menu DESCRIPTION, and Rows[0] throws if there is no such entry. It is docked in a
        /// new form that is shown and pumped, so its load code runs before the test reads its
        /// fields.
        /// </summary>
        private static ControlBase OpenFromMenu(string content)
        {
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            string id = Rows("select ID from SYS_SOLCONTENT where DESCRIPTION = '" + content + "'").Rows[0][0].ToString();
            ControlBase screen = (ControlBase)Agent.OpenRuntime(id);
            Form page = new Form();
            screen.Dock = DockStyle.Fill;
            page.Controls.Add(screen);
            page.Show();
            Application.DoEvents();
            return screen;
        }

        /// <summary>
        /// Answers 097's dialogs: a unit's name, a new contract section's name, a division's name.
        /// </summary>
        private static void Answer(Form f)
        {
            // Tag marks a form that has been answered already, so a dialog met again is not filled
            // twice. A form that arrives with a Tag set is never answered.
            if (f.Tag != null) return;
            f.Tag = 1;
            if (f is Cyroto.Projects.RailWay.FormSelectUnit)
            {
                ((TextBox)Field(f, "txtDEPNAME")).Text = "二公司";
                // The click is posted rather than made at once, so it runs after this handler
                // returns, inside the dialog's own message loop.
                f.BeginInvoke((MethodInvoker)delegate { Call(f, "btnOK_Click", null, EventArgs.Empty); });
            }
            else if (f is Cyroto.Projects.RailWay.FormCompact)
            {
                ((Button)Field(f, "btnNew")).PerformClick();
                ((Control)Field(f, "txtCTCTENGN")).Text = "二标";
                // 保存时的提示框要在计时器的处理之外打开，才能被关掉
                f.BeginInvoke((MethodInvoker)delegate { Call(f, "btnSubmit_Click", null, EventArgs.Empty); });
            }
            else if (f is Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic)
            {
                // The save dialog is confirmed the same deferred way, through its OK handler.
                f.BeginInvoke((MethodInvoker)delegate { ((Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic)f).btnOk_Click(null, EventArgs.Empty); });
            }
            else if (f is Cyroto.Projects.RailWay.FormSonProjectType)
            {
                ((Cyroto.Projects.RailWay.FormSonProjectType)f).txb_Prjsort.Text = "桥涵";
                // Setting DialogResult on the modal dialog closes it as if OK had been pressed.
                f.DialogResult = DialogResult.OK;
            }
        }

        [Fact]
        public void DataManagerAddsUnderEachLevelOfItsProjectTree()
        {
            UseLocalServer();
            Project();
            ControlBase screen = OpenFromMenu("资料管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            // Each level must have exactly one child of its type: project, unit (@DEP), section
            // (@PCT), division (@PRJSORT) and instance (@TEMPLET).
            TreeNode project = Only(tree.Nodes[0], "@PRJ");
            TreeNode unit = Only(project, "@DEP");
            TreeNode section = Only(unit, "@PCT");
            TreeNode division = Only(section, "@PRJSORT");
            Assert.Equal("一公司/一标/路基/压实度检验", unit.Text + "/" + section.Text + "/" + division.Text + "/" + Only(division, "@TEMPLET").Text);
            // 实例的资料列表（双击实例）按 SQLite 的 count 分页
            Assert.Equal(new[] { "没有符合条件的数据！" }, ReportTests.ClosingMessages(delegate { ((Cyroto.Projects.RailWay.DataManager)screen).FirstPage("mu1", ""); }));

            // 选中节点（代码选中时重新载入其下级）后在其下新建，新建的行随即显示在它下面
            Func<TreeNode, string, string[]> add = delegate (TreeNode node, string command)
            {
                // After selecting, the node is read back from the tree and not from the argument,
                // so the new child is looked for under the node the tree holds.
                tree.SelectedNode = node;
                node = tree.SelectedNode;
                // Success messages and messages containing 继续 are expected; any other message
                // fails the test.
                Assert.Empty(ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteLeftMainTree", command); }, Answer).Where(m => !m.Contains("成功") && !m.Contains("继续")));
                // The child texts are sorted, so the comparison does not depend on the order in
                // which the tree inserts them.
                return node.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t).ToArray();
            };
            // Walks from the root through children by text; First throws if a step is missing.
            Func<string[], TreeNode> find = path => path.Aggregate(tree.Nodes[0], (n, text) => n.Nodes.Cast<TreeNode>().First(c => c.Text == text));
            // Each add returns both the existing and the new child, so the arrays show the new row
            // appeared beside the one Project made.
            Assert.Equal(new[] { "一公司", "二公司" }, add(find(new[] { "京沪线" }), "@NewUnit"));
            Assert.Equal(new[] { "一标", "二标" }, add(find(new[] { "京沪线", "一公司" }), "@NewCompact"));
            Assert.Equal(new[] { "桥涵", "路基" }, add(find(new[] { "京沪线", "一公司", "一标" }), "@NewProType"));

            // 模板拖到工程划分上成为它的实例
            TreeNode template = new TreeNode("压实度模板") { Tag = new Selection() { TypeFlag = "@TEMPLET", ID = "m1" } };
            // The new division 桥涵 is found again by walking from the root after the adds above.
            TreeNode bridge = find(new[] { "京沪线", "一公司", "一标", "桥涵" });
            tree.SelectedNode = bridge;
            // The drop is done through the screen's private inv object, with the template as a
            // loose node of no tree.
            Assert.Empty(ReportTests.ClosingMessages(delegate { ((Cyroto.Projects.RailWay.ExcuteInvoke)Field(screen, "inv")).SaveTemlateBySheet(bridge, template); }, Answer));
            // The path is walked again so the check reads the tree's current nodes, not the ones
            // held before the save.
            Assert.Equal("压实度模板", Only(find(new[] { "京沪线", "一公司", "一标", "桥涵" }), "@TEMPLET").Text);
            screen.FindForm().Close();
        }

        /// <summary>
        /// 查询时资料管理先立起该查询的标志（如试验室综合查询的 blnLaboratory），再列出第一页
        /// </summary>
        private static void Query(ControlBase screen, string flag, string where)
        {
            // The private flag is set by reflection before listing; GetField returns null for an
            // unknown name, and SetValue then throws.
            typeof(Cyroto.Projects.RailWay.DataManager).GetField(flag, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, true);
            // An empty instance id with a where clause lists a query rather than one instance.
            ReportTests.ClosingMessages(delegate { ((Cyroto.Projects.RailWay.DataManager)screen).FirstPage("", where); });
        }

        private static string[] Listed(ControlBase screen)
        {
            // The grid's DataSource must be a DataTable with an ID column.
            DataTable page = (DataTable)((IS.VELVETO.WinUI.DataExpress.Grid.GridControl)Field(screen, "gridControl1")).DataSource;
            return page.Rows.Cast<DataRow>().Select(r => r["ID"].ToString()).ToArray();
        }

        [Fact]
        public void LaboratoryQueryKeepsToTheLaboratoryOnItsNextPage()
        {
            UseLocalServer();
            Project();
            // Twenty-one laboratory records plus d1 all match the OFPRJITEM filter. Only d1
            // differs, in its PRJMODE.
            for (int i = 0; i < 21; i++)
                Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, PRJMODE, OFPRJITEM) VALUES ('l" + i + "', '试验室', '28e7f274-0d3d-439c-ba8a-4d33bbc46486', '0001')");
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, PRJMODE, OFPRJITEM) VALUES ('d1', '压实度', 'm1', '0001')");
            ControlBase screen = OpenFromMenu("资料管理");
            Query(screen, "blnLaboratory", " OFPRJITEM =  '0001' ");
            Call(screen, "NextPage");
            // Exactly one row is expected on the next page, and it is a laboratory row: one of the
            // twenty-one, not d1.
            Assert.Equal(new[] { "l" }, Listed(screen).Select(id => id.Substring(0, 1)).ToArray());
            screen.FindForm().Close();
        }

        [Fact]
        public void QueryWithNoRecordsAfterOneOfManyPagesOffersNoNextOrLastPage()
        {
            UseLocalServer();
            Project();
            // Twenty-one records are filed under instance mu1, so the first listing has records to
            // page through.
            for (int i = 0; i < 21; i++)
                Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, PRJMODE, SCPT) VALUES ('d" + i + "', '压实度', 'm1', 'mu1')");
            ControlBase screen = OpenFromMenu("资料管理");
            // The instance is listed first, so the buttons begin in the state that listing leaves.
            ReportTests.ClosingMessages(delegate { ((Cyroto.Projects.RailWay.DataManager)screen).FirstPage("mu1", ""); });
            // The where clause "1 <>1" matches no row.
            Query(screen, "bln_SelectData", "1 <>1");
            Assert.False(((ToolStripItem)Field(screen, "Tool_Next")).Enabled);
            Assert.False(((ToolStripItem)Field(screen, "Tool_Last")).Enabled);
            screen.FindForm().Close();
        }

        [Fact]
        public void TemplateInstanceListedAfterAPersonnelQueryShowsItsRecords()
        {
            UseLocalServer();
            Project();
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, PRJMODE, SCPT) VALUES ('d1', '压实度', 'm1', 'mu1')");
            ControlBase screen = OpenFromMenu("资料管理");
            // The personnel flag and a match-all filter are set first, and the plain instance
            // listing that follows must not keep them.
            Query(screen, "bln_SelectPersonnel", "1 = 1");
            Assert.Empty(ReportTests.ClosingMessages(delegate { ((Cyroto.Projects.RailWay.DataManager)screen).FirstPage("mu1", ""); }));
            // Only d1, the instance's own record, may be listed.
            Assert.Equal(new[] { "d1" }, Listed(screen));
            screen.FindForm().Close();
        }

        [Fact]
        public void TemplateInstanceListedAfterACancelledMixQueryShowsItsRecords()
        {
            UseLocalServer();
            Project();
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, PRJMODE, SCPT) VALUES ('d1', '压实度', 'm1', 'mu1')");
            ControlBase screen = OpenFromMenu("资料管理");
            // The mix query's instrument dialog is cancelled, so the query never runs past it.
            ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteToolsTree", "@SelectMix"); }, f => { if (f is Cyroto.Projects.RailWay.FormLaboratoryInstrument) f.DialogResult = DialogResult.Cancel; });
            Assert.Empty(ReportTests.ClosingMessages(delegate { ((Cyroto.Projects.RailWay.DataManager)screen).FirstPage("mu1", ""); }));
            Assert.Equal(new[] { "d1" }, Listed(screen));
            screen.FindForm().Close();
        }

        [Fact]
        public void DivisionDraggedOntoItsSiblingTakesItsPlaceInTheStoredOrder()
        {
            UseLocalServer();
            Project();
            // The second division 桥涵 has code 02 and order 1, against 0 for 路基, so it starts
            // second.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "AddRowPrjSort", "s2", "02", "桥涵", "", 1, 1, "0001", "01", "0001", "0001", "");
            ControlBase screen = OpenFromMenu("资料管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            TreeNode section = Only(Only(Only(tree.Nodes[0], "@PRJ"), "@DEP"), "@PCT");
            Assert.Equal(new[] { "路基", "桥涵" }, section.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

            // the tree's ItemDrag hands its own node to DoDragDrop, which wraps it as here
            Point p = ConstructionProjectTreeTests.Center(section.Nodes[0]);
            // The second node, 桥涵, is dropped at the centre of the first, 路基.
            DragEventArgs e = new DragEventArgs(new DataObject(section.Nodes[1]), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move);
            // the tree's second drop handler then takes the moved node for one of another tree and says only templates
            // go under a division (first-commit handlers, run in the order they are hooked)
            ReportTests.ClosingMessages(delegate { Call(tree, "OnDragDrop", e); });
            Assert.Equal(new[] { "桥涵", "路基" }, section.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            // The ID-ordered DISPORDER values must be "1 0": s1 (路基) is now second and s2 (桥涵)
            // first.
            Assert.Equal("1 0", string.Join(" ", Rows("select DISPORDER from BIZ_CDS_PRJSORT where ID in ('s1', 's2') order by ID").Rows.Cast<DataRow>().Select(x => x[0].ToString())));
            // dropped on itself it stays where it is
            e = new DragEventArgs(new DataObject(section.Nodes[0]), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move);
            ReportTests.ClosingMessages(delegate { Call(tree, "OnDragDrop", e); });
            Assert.Equal(new[] { "桥涵", "路基" }, section.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            screen.FindForm().Close();
        }

        [Fact]
        public void NewProjectIsFiledUnderTheNextCode()
        {
            UseLocalServer();
            // Gives the road-rank list an entry with CODE 01, which the stored ROADRANK is checked
            // against.
            Sql("insert into SYS_DICTIONARY (ID, CANANYLEVEL, CODE, CODECLASS, DESCRIPTION, LENGTH, QUICKINPUT) values ('g1', 0, '01', '00000095', '高速公路', '2', '01')");
            ControlBase screen = OpenFromMenu("资料管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            // The root is selected, so the new project goes at the top level.
            tree.SelectedNode = tree.Nodes[0];
            List<string> messages = ReportTests.ClosingMessages(delegate { Call(screen, "ShowProJect"); }, f =>
            {
                Cyroto.Projects.RailWay.FormCreatProJect create = f as Cyroto.Projects.RailWay.FormCreatProJect;
                // Only the first creation dialog is filled; Tag marks it as done.
                if (create == null || create.Tag != null) return;
                create.Tag = 1;
                ((Control)Field(create, "txtPRJNAME")).Text = "京沪线";
                ((Control)Field(create, "txtZhuangHao")).Text = "K0+000 ~ K6+999";
                ((ComboBox)Field(create, "txtROADRANK")).SelectedIndex = 1;
                ((Control)Field(create, "txtMILEAGE")).Text = "6";
                ((Control)Field(create, "txtPLANINVEST")).Text = "100";
                // Submitting is posted to the dialog's own loop. If the submit leaves DialogResult
                // as None, the dialog is closed, so the test cannot hang on it.
                create.BeginInvoke((MethodInvoker)delegate
                {
                    Call(create, "btnSubmit_Click", null, EventArgs.Empty);
                    if (create.DialogResult == DialogResult.None) create.Close();
                });
            });
            Assert.Equal(new[] { "新建工程成功" }, messages);
            // With no project stored before, the new one gets code 0001 and number A-0001, and the
            // chosen road rank is stored as 01.
            Assert.Equal("0001 A-0001 01", string.Join(" ", Rows("select CODE, PRJNUM, ROADRANK from BIZ_CDR_PRJITEM where PRJNAME = '京沪线'").Rows[0].ItemArray));
            screen.FindForm().Close();
        }

        [Fact]
        public void DivisionRenamedKeepsItsNameWhenClearedAndStoresAnOrderChangedAlone()
        {
            UseLocalServer();
            Project();
            ControlBase screen = OpenFromMenu("资料管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            // Division s1 (路基) is selected, so the rename acts on it.
            tree.SelectedNode = Only(Only(Only(Only(tree.Nodes[0], "@PRJ"), "@DEP"), "@PCT"), "@PRJSORT");
            // Each rename fills the division dialog with the given name and order and confirms it,
            // returning the messages shown.
            Func<string, string, List<string>> rename = (name, order) => ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteLeftMainTree", "@ReName"); }, f =>
            {
                Cyroto.Projects.RailWay.FormSonProjectType son = f as Cyroto.Projects.RailWay.FormSonProjectType;
                if (son == null) return;
                son.txb_Prjsort.Text = name;
                son.txb_Taxis.Text = order;
                son.DialogResult = DialogResult.OK;
            });
            // An empty name gives one message, and the row is checked below with its old name.
            Assert.Equal(new[] { "名称不能为空！" }, rename("", "1"));
            // The name is kept and only the order changes to 5; this must save without any
            // message.
            Assert.Empty(rename("路基", "5"));
            Assert.Equal("路基 5", string.Join(" ", Rows("select PRJSORT, DISPORDER from BIZ_CDS_PRJSORT where ID = 's1'").Rows[0].ItemArray));
            screen.FindForm().Close();
        }

        [Fact]
        public void DocumentManagerShowsTheProjectTreeAndOpensATemplateInstance()
        {
            UseLocalServer();
            Project();
            // Adds a sign-level row for role 01; SetUserContext is private and static, so it is
            // called by reflection.
            Sql("INSERT INTO SYS_SIGNLEVER (ID, ROLECODE, SIGNLEVEL) VALUES ('g1', '01', '1')");
            typeof(Agent).GetMethod("SetUserContext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "admin", "" });
            Form manager = CallBiz("e4a7c1d0-0000-4000-8005-000000000002");
            manager.Show();
            Application.DoEvents();
            TreeView tree = (TreeView)Field(manager, "treeView1");
            // The tree must be the first control of Panel_Tool.
            Assert.Same(tree, ((Control)Field(manager, "Panel_Tool")).Controls[0]);
            TreeNode section = Only(Only(Only(tree.Nodes[0], "@PRJ"), "@DEP"), "@PCT");
            // The section is selected, cleared and selected again; it must still have exactly one
            // division afterwards.
            tree.SelectedNode = section;
            tree.SelectedNode = null;
            tree.SelectedNode = section;
            TreeNode division = Only(section, "@PRJSORT");
            // The division is selected before its instance is looked for among its children.
            tree.SelectedNode = division;
            TreeNode instance = Only(division, "@TEMPLET");
            Assert.Equal("压实度检验", instance.Text);

            tree.SelectedNode = instance;
            // The instance is selected first, so New acts on it.
            Assert.Empty(ReportTests.ClosingMessages(delegate { ((Cyroto.Client.Doc.DataManage.frmMain)manager).New(); }));
            // The newest open form must be exactly of type TemplateHeiway.
            Form view = Application.OpenForms.Cast<Form>().Last();
            Assert.IsType<Cyroto.Client.Doc.DataManage.TemplateHeiway>(view);
            view.Close();
            manager.Close();
        }

        [Fact]
        public void ViewColumnKeepsItsCellWhenTheTemplateEditorIsCancelled()
        {
            UseLocalServer();
            Project();
            Cyroto.Client.Doc.DataManage.ViewDesignItemNew item = new Cyroto.Client.Doc.DataManage.ViewDesignItemNew();
            item.ModeID = "m1";
            item.SheetID = "h1";
            // Holds the two numbers and the sheet ID the editor starts from.
            item.CellXY.Text = "2,3,h1";

            // The button handler opens the template editor. Its second toolbar item is clicked,
            // and the values below must be unchanged.
            ReportTests.ClosingMessages(delegate { item.CellXY_ButtonClick(item.CellXY, null); }, delegate (Form f)
            {
                if (f is Cyroto.Client.Doc.DataManage.TemplateEditor)
                    ((Cyroto.Client.Doc.DataManage.TemplateEditor)f).MyToolStrip.Items[1].PerformClick();
            });

            Assert.Equal("h1", item.SheetID);
            Assert.Equal("2,3,h1", item.CellXY.Text);
        }

        [Fact]
        public void TemplateInstanceWithAFilledImageCellOpensAgainAfterSaving()
        {
            UseLocalServer();
            Project();
            string id = Guid.NewGuid().ToString();
            // A data record of template m1 with no content yet.
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, CODE, PRJMODE) VALUES ('" + id + "', '0001', 'm1')");
            using (Cyroto.Client.Doc.DataManage.TemplateHeiway view = new Cyroto.Client.Doc.DataManage.TemplateHeiway())
            {
                // OpenData loads the sheet of template m1. The image tag at cell (2, 3) is then
                // given a text value.
                view.OpenData(id);
                FarPoint.Win.Spread.SheetView sheet = view.Cell.Cell.Sheets[0];
                Cyroto.Client.BizUIS.cellUtility.AddSheetTagItem(sheet, 2, 3, "@Image", "");
                sheet.Cells[2, 3].Value = "照片";
                // The save must report true, and the sheet opened again must load without
                // throwing; the using block disposes the view.
                Assert.True(view.saveSheetCell());
                view.OpenDateToSheet(sheet, "h1");
                view.Close();
            }
        }

        [Fact]
        public void TemplateInstanceSavedWithASignedSheetKeepsEverySheet()
        {
            UseLocalServer();
            Project();
            Sql("INSERT INTO BIZ_CDR_PRJSHEET (ID, CODE, MODE, SCDF) VALUES ('h2', '0002', '弯沉', '1')");
            // The template now names two sheets, separated by a pipe.
            Sql("UPDATE BIZ_CDR_PRJMODE SET SHEETID = 'h1|h2' WHERE ID = 'm1'");
            string id = Guid.NewGuid().ToString();
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, CODE, PRJMODE) VALUES ('" + id + "', '0001', 'm1')");
            // The stored content already holds one item on sheet h1, at X=1, Y=1.
            Cyroto.Client.BizUIS.Classes.DataUtility.SaveTextData("BIZ_CDR_PRJDATA", "", id, "CONTENT", "<DataRoot><OFSHEET Value=\"h1\"><DATAITEM X=\"1\" Y=\"1\" CONTENT=\"已签\" /></OFSHEET></DataRoot>", 10240);
            using (Cyroto.Client.Doc.DataManage.TemplateHeiway view = new Cyroto.Client.Doc.DataManage.TemplateHeiway())
            {
                view.OpenData(id);
                // DtSign marks sheet h1 with sign class 9, while the edit is made on the second
                // sheet, h2.
                view.DtSign = new DataTable();
                view.DtSign.Columns.Add("OFSHEET");
                view.DtSign.Columns.Add("SIGNCLAS");
                view.DtSign.Rows.Add("h1", "9");
                FarPoint.Win.Spread.SheetView sheet = view.Cell.Cell.Sheets[1];
                // The tag and the value both go at row 2, column 3; they are saved as X="2" Y="3".
                Cyroto.Client.BizUIS.cellUtility.AddSheetTagItem(sheet, 2, 3, "@DataZone", "");
                sheet.Cells[2, 3].Value = "12.5";
                Assert.True(view.saveSheetCell());
                view.Close();
            }
            string content = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas("BIZ_CDR_PRJDATA", "", id, "CONTENT", 10240);
            // After the save, the content must still hold h1's item and must add h2's item beside
            // it.
            Assert.Contains("CONTENT=\"已签\"", content);
            Assert.Contains("<OFSHEET Value=\"h2\"><DATAITEM X=\"2\" Y=\"3\" CONTENT=\"12.5\" /></OFSHEET>", content);
        }
    }
}

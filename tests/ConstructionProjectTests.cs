/*
 * 125's 建设项目管理 on a copy of the template database in local-service mode: 新建建设项目 files the
 * breakdown picked for its class (the specialties and the units under them); a template filed on a
 * node of the project tree is listed in 报表模板 when the node is clicked; 新建资料 on it files the
 * sheet's data; a responsible person is filed only under a unit; a project type renamed in 工程划分维护
 * keeps the new name that its edit dialog shows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Xunit;
using static Cyroto.Tests.LocalServer;
using static Cyroto.Tests.ProjectWorkbenchTests;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class ConstructionProjectTests
    {
        /// <summary>
        /// Runs the query through Rows and returns the first column of every row as strings, in the
        /// order the query gives.
        /// </summary>
        private static string[] Column(string sql)
        {
            return Rows(sql).Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()).ToArray();
        }

        /// <summary>
        /// 在根节点上新建建设项目后关闭窗口，工程树换成建设项目列表
        /// </summary>
        private static TreeView ProjectTree(ControlBase screen)
        {
            // The root is selected first, so the @NewPrj command acts on it.
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            tree.SelectedNode = tree.Nodes[0];
            // ClosingMessages runs the command and passes each form it opens to the handler. Here
            // the new-project dialog is closed without filing anything.
            ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteLeftMainTree", "@NewPrj"); }, delegate (Form f)
            {
                if (f.GetType().Name == "frmNewPrj") f.Close();
            });
            // The field is read again rather than reusing the earlier reference, so the caller
            // gets whatever tree the screen holds after the command.
            return (TreeView)Field(screen, "MainListTree");
        }

        /// <summary>
        /// 在节点上点一下（松开鼠标）
        /// </summary>
        private static void Click(TreeView tree, TreeNode node)
        {
            // EnsureVisible comes first, so Bounds describes a row in the visible area. The
            // mouse-up point lies two pixels into the node at half its height, so it falls on this
            // node.
            node.EnsureVisible();
            System.Drawing.Rectangle r = node.Bounds;
            Call(tree, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + r.Height / 2, 0));
        }

        /// <summary>
        /// Builds a tree node tagged with a Selection that carries the ID, code, type flag and
        /// text.
        /// </summary>
        private static TreeNode Node(string id, string code, string typeFlag, string text)
        {
            Selection sel = new Selection();
            sel.ID = id;
            sel.Code = code;
            sel.TypeFlag = typeFlag;
            sel.Description = text;
            TreeNode node = new TreeNode(text);
            node.Tag = sel;
            return node;
        }

        [Fact]
        public void PersonIsFiledOnlyUnderAUnit()
        {
            UseLocalServer();
            TreeView tv = new TreeView();
            TreeNode top = Node("", "", "@TOPNODE", "建设单位负责人");
            TreeNode unit = Node("U1", "0001", "@UNIT", "UnitOne");
            top.Nodes.Add(unit);
            tv.Nodes.Add(top);

            // 增加 on the top node: no unit above it, so nothing is filed.
            tv.SelectedNode = top;
            // The dialog works from the tree's selected node. Code and name are set on its fields
            // before OK is pressed.
            Form dlg = new WelnoZo.FormFold.dlgFZR(tv, new ListView(), "");
            Set(dlg, "txtCode", "0001");
            Set(dlg, "txtName", "Orphan");
            ReportTests.ClosingMessages(delegate { Call(dlg, "btnOK_Click", dlg, EventArgs.Empty); });
            Assert.Empty(Column("select CODE from BIZ_RWY_JIANSHE_FZR"));

            // Under the unit node the person is filed, and PARENTCODE holds the unit's ID "U1",
            // not its code "0001".
            tv.SelectedNode = unit;
            dlg = new WelnoZo.FormFold.dlgFZR(tv, new ListView(), "0001");
            Set(dlg, "txtCode", "00010001");
            Set(dlg, "txtName", "Zhang");
            ReportTests.ClosingMessages(delegate { Call(dlg, "btnOK_Click", dlg, EventArgs.Empty); });
            Assert.Equal(new[] { "U1" }, Column("select PARENTCODE from BIZ_RWY_JIANSHE_FZR"));
        }

        [Fact]
        public void RenamedProjectTypeIsWhatItsEditDialogShows()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_RWY_PROJECTTYPE (ID, CODE, DESCRIPTION) VALUES ('T1', '0001', 'RailA')");
            Form f = new WelnoZo.FormFold.frmPrjType();
            f.Show();
            TreeView tv = (TreeView)Field(f, "tvMain");
            TreeNode node = Find(tv.Nodes, "RailA");

            // The label-edit handler is called directly with the new text, as the tree would call
            // it after an in-place rename.
            Call(f, "tvMain_AfterLabelEdit", tv, new NodeLabelEditEventArgs(node, "RailAA"));
            // Both the table row and the node's Selection carry the new name.
            Assert.Equal(new[] { "RailAA" }, Column("select DESCRIPTION from BIZ_RWY_PROJECTTYPE"));
            Assert.Equal("RailAA", ((Selection)node.Tag).Description);
            f.Close();
        }

        [Fact]
        public void NewProjectFilesTheSpecialtiesOfItsClassWithTheirUnits()
        {
            UseLocalServer();
            // Codes nest by four characters: class 0001 holds specialties 00010001 and 00010002.
            // Only the first has a unit, 000100010001.
            Sql("INSERT INTO BIZ_RWY_PROJECTTYPE (ID, CODE, DESCRIPTION) VALUES ('T1', '0001', 'RailA')");
            Sql("INSERT INTO BIZ_RWY_PROJECTTYPE (ID, CODE, DESCRIPTION) VALUES ('T2', '00010001', 'SpecA')");
            Sql("INSERT INTO BIZ_RWY_PROJECTTYPE (ID, CODE, DESCRIPTION) VALUES ('T3', '000100010001', 'UnitA1')");
            Sql("INSERT INTO BIZ_RWY_PROJECTTYPE (ID, CODE, DESCRIPTION) VALUES ('T4', '00010002', 'SpecB')");
            ControlBase screen = OpenFromMenu("建设项目管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            tree.SelectedNode = tree.Nodes[0];

            // 选择工程划分 ticks both specialties of the class; 确定 of the project files them.
            ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteLeftMainTree", "@NewPrj"); }, delegate (Form f)
            {
                if (f.GetType().Name == "frmNewPrj")
                {
                    // One project with a name. The select and OK clicks go through Later. The
                    // select click opens frmPrjType_Select, which this same handler meets in its
                    // second branch.
                    Set(f, "txtPrjName", "PrjOne");
                    ((NumericUpDown)Field(f, "numCount")).Value = 1;
                    Later(f, delegate { Call(f, "btnSelect_Click", f, EventArgs.Empty); Call(f, "btnOK_Click", f, EventArgs.Empty); });
                }
                else if (f.GetType().Name == "frmPrjType_Select")
                {
                    TreeView tv = (TreeView)Field(f, "tvMain");
                    // Only the two specialties are ticked. UnitA1 sits under SpecA's code.
                    Find(tv.Nodes, "SpecA").Checked = true;
                    Find(tv.Nodes, "SpecB").Checked = true;
                    Later(f, delegate { Call(f, "btnOK_Click", f, EventArgs.Empty); });
                }
            });

            // Units link to a specialty's ID through ZYGCID. SpecB has no units, and the join for
            // SpecA yields UnitA1 only.
            Assert.Equal(new[] { "SpecA", "SpecB" }, Column("select DESCRIPTION from BIZ_RWY_SPECIAL order by DESCRIPTION"));
            Assert.Equal(new[] { "UnitA1" }, Column("select u.DESCRIPTION from BIZ_RWY_UNITPRJ u join BIZ_RWY_SPECIAL s on u.ZYGCID = s.ID where s.DESCRIPTION = 'SpecA'"));
            screen.FindForm().Close();
        }

        [Fact]
        public void TemplateFiledOnANodeIsListedWhenTheNodeIsClicked()
        {
            UseLocalServer();
            // Project, contract and specialty are linked by JSXMID and HTID, which places SpecA
            // under PrjOne in the project tree.
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC) VALUES ('P1', '01', 'PrjOne')");
            Sql("INSERT INTO BIZ_RWY_CONTANCT (ID, CODE, DESCRIPTION, JSXMID) VALUES ('C1', '01', 'Sec1', 'P1')");
            Sql("INSERT INTO BIZ_RWY_SPECIAL (ID, CODE, DESCRIPTION, HTID) VALUES ('S1', '01', 'SpecA', 'C1')");
            ControlBase screen = OpenFromMenu("建设项目管理");
            TreeView tree = ProjectTree(screen);
            TreeNode spec = Find(tree.Nodes, "SpecA");

            // The template dropped on the report list of the selected node, named in the name dialog.
            TreeNode template = new TreeNode("SheetOne");
            // The template node carries ID M1 and flag @TEMPLET, and M1 becomes PRJMODE of the
            // filed row.
            Selection sel = new Selection();
            sel.ID = "M1";
            sel.TypeFlag = "@TEMPLET";
            template.Tag = sel;
            tree.SelectedNode = spec;
            object invEx = Field(screen, "invEx");
            var messages = ReportTests.ClosingMessages(delegate { Call(invEx, "SaveTemlateBySheet", spec, template); }, delegate (Form f)
            {
                // The name dialog is accepted as it stands. The empty message list asserted next
                // shows that filing raised no message box.
                if (f.GetType().Name == "NameDialog") f.DialogResult = DialogResult.OK;
            });
            Assert.Empty(messages);
            // SCCT of the row linking specialty S1 and template M1 is "1".
            Assert.Equal(new[] { "1" }, Column("select SCCT from BIZ_RWY_PROJECT_USEDREPORT where PRJSORT = 'S1' and PRJMODE = 'M1'"));

            // A click on the node lists it.
            Click(tree, spec);
            ListView list = (ListView)Field(screen, "lv_Report");
            Assert.Equal(new[] { "SheetOne" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            screen.FindForm().Close();
        }

        [Fact]
        public void NewDataOfASheetOnANodeIsFiled()
        {
            UseLocalServer();
            Sql("INSERT INTO SYS_SIGNLEVER (ID, ROLECODE, SIGNLEVEL) VALUES ('L1', '01', '1')");
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC) VALUES ('P1', '01', 'PrjOne')");
            Sql("INSERT INTO BIZ_RWY_CONTANCT (ID, CODE, DESCRIPTION, JSXMID) VALUES ('C1', '01', 'Sec1', 'P1')");
            Sql("INSERT INTO BIZ_RWY_SPECIAL (ID, CODE, DESCRIPTION, HTID) VALUES ('S1', '01', 'SpecA', 'C1')");
            // Template M1 is already filed on S1 with flag @SPECIAL, so a click on SpecA lists
            // SheetOne.
            Sql("INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE) VALUES ('M1', '0001', 'SheetOne')");
            Sql("INSERT INTO BIZ_RWY_PROJECT_USEDREPORT (ID, CODE, MODE, PRJMODE, PRJSORT, TYPEFLAG) VALUES ('U1', '0001', 'SheetOne', 'M1', 'S1', '@SPECIAL')");
            // 新建资料 asks the sign level of the user's role
            ClientLoginInfos.ClientLoginInfo.UserName = "admin";
            ControlBase screen = OpenFromMenu("建设项目管理");
            TreeView tree = ProjectTree(screen);
            TreeNode spec = Find(tree.Nodes, "SpecA");
            tree.SelectedNode = spec;
            // The click fills lv_Report, and its first item is selected for 新建资料.
            Click(tree, spec);
            ListView list = (ListView)Field(screen, "lv_Report");
            list.Items[0].Selected = true;

            // 新建资料 opens the sheet editor; 保存数据 names the data in the save dialog.
            ReportTests.ClosingMessages(delegate { Call(screen, "New"); });
            // The editor is searched for among the top-level controls of every open form, and the
            // last one found is taken.
            Cyroto.Projects.RailWay.DataEditor editor = Application.OpenForms.Cast<Form>()
                .SelectMany(f => f.Controls.Cast<Control>()).OfType<Cyroto.Projects.RailWay.DataEditor>().Last();
            ReportTests.ClosingMessages(delegate { editor.Save(); }, delegate (Form f)
            {
                // The save dialog is confirmed through Later with its OK button.
                if (f.GetType().Name == "DlgSaveBasic") Later(f, delegate { Call(f, "btnOk_Click", f, EventArgs.Empty); });
            });

            // SCPT of the new data row is U1, the ID of the BIZ_RWY_PROJECT_USEDREPORT row behind
            // the listed sheet.
            Assert.Equal(new[] { "U1" }, Column("select SCPT from BIZ_CDR_PRJDATA where PRJMODE = 'M1'"));
            editor.FindForm().Close();
            screen.FindForm().Close();
        }
    }
}

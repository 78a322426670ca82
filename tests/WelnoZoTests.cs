/*
 * The railway project manager (125, WelnoZo): the property panels of the project tree show the
 * record of the node they are given (the project panel writes the chainage as K…+… with the range
 * and the length, and keeps the stored chainage when one is typed without its K), a unit picker finds
 * a combo item by code, and a person dialog files the new person under the nearest unit above the
 * selected node; the unit maintenance screen deletes a listed unit
 * without an error while no tree node is selected. Run on a copy of the template database,
 * with the columns the panels read added to the railway tables.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using WelnoZo.Controls;
using WelnoZo.Controls.CommonCtlEx;
using WelnoZo.FormFold;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class WelnoZoTests
    {
        /// <summary>
        /// Statements run through the login service's ExcuteCommand, on whichever database
        /// UseLocalServer has set up.
        /// </summary>
        private static void Sql(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
        }

        /// <summary>
        /// Node builds a tree node whose Tag is a Selection holding the record ID, the type flag
        /// and the caption; the panels and dialogs below are given nodes shaped like this.
        /// </summary>
        private static TreeNode Node(string id, string typeFlag, string text)
        {
            Selection sel = new Selection();
            sel.ID = id;
            sel.TypeFlag = typeFlag;
            sel.Description = text;
            TreeNode node = new TreeNode(text);
            node.Tag = sel;
            return node;
        }

        [Fact]
        public void ProjectPanelShowsTheProjectWithItsChainage()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_RWY_PROJECTTYPE (ID, CODE, DESCRIPTION) VALUES ('T1', '0101', 'I级铁路')");
            Sql("INSERT INTO BIZ_RWY_PROJECTTYPE (ID, CODE, DESCRIPTION) VALUES ('T2', '0102', 'II级铁路')");
            // TLJB 0102 matches the code of type T2, which is why the type combo is expected to
            // show II级铁路; KSZH and JSZH are the start and end chainage in kilometres.
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC, LXMC, KSZH, JSZH, TLJB) VALUES ('P1', '01', '京沪线一标', '京沪线', '12.5', '15.2', '0102')");

            ctlProperty_JSXM panel = new ctlProperty_JSXM();
            // Assigning RelationNode is enough to load record P1 into the panel's controls, and
            // the assertions read them straight afterwards.
            panel.RelationNode = Node("P1", "@PRJ", "京沪线一标");

            Assert.Equal("京沪线一标", panel.Controls["txtName"].Text);
            Assert.Equal("京沪线", panel.Controls["txtRoal"].Text);
            Assert.Equal("II级铁路", panel.Controls["cmbType"].Text);
            // 12.5 is shown as K12+500: the whole kilometres follow the K and the fraction becomes
            // three-digit metres; the length is 15.2 − 12.5 = 2.7.
            Assert.Equal("K12+500", panel.Controls["txtBegin_Show"].Text);
            Assert.Equal("K15+200", panel.Controls["txtEnd_Show"].Text);
            Assert.Equal("K12+500～K15+200", panel.Controls["txtBeginToEnd"].Text);
            Assert.Equal("2.7", panel.Controls["txtTotalWay"].Text);
        }

        [Fact]
        public void ProjectPanelPadsWholeKilometresWithZeroMetres()
        {
            UseLocalServer();
            // Whole and short-fraction values check the padding: 7 must give K7+000 and 9.05 must
            // give K9+050, with a length of 9.05 − 7 = 2.05.
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC, KSZH, JSZH) VALUES ('P2', '02', '二标', '7', '9.05')");

            ctlProperty_JSXM panel = new ctlProperty_JSXM();
            panel.RelationNode = Node("P2", "@PRJ", "二标");

            Assert.Equal("K7+000", panel.Controls["txtBegin_Show"].Text);
            Assert.Equal("K9+050", panel.Controls["txtEnd_Show"].Text);
            Assert.Equal("2.05", panel.Controls["txtTotalWay"].Text);
        }

        [Fact]
        public void ProjectPanelKeepsTheStoredChainageWhenItIsTypedWithoutItsK()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC, KSZH, JSZH) VALUES ('P3', '03', '三标', '12.5', '15.2')");

            ctlProperty_JSXM panel = new ctlProperty_JSXM();
            panel.RelationNode = Node("P3", "@PRJ", "三标");
            // The chainage is typed as 12+800, with no K, after the record has loaded; the query
            // that follows shows the stored KSZH is still 12.5.
            panel.Controls["txtBegin_Show"].Text = "12+800";

            Assert.Equal("12.5", Convert.ToString(Rows("select KSZH from BIZ_RWY_PROJECT where ID = 'P3'").Rows[0][0]));
        }

        [Fact]
        public void DivisionPanelShowsTheDivisionRecord()
        {
            UseLocalServer();
            // JLGCS and SGDWYSJL are the columns the assertions expect in txtJLGCS and txtSGJL.
            Sql("INSERT INTO BIZ_RWY_DEPT (ID, CODE, DESCRIPTION, JLGCS, SGDWYSJL, MEMO) VALUES ('D1', '010101', '路基土石方', '张工', '合格', '备注一')");

            ctlProperty_Dept panel = new ctlProperty_Dept();
            panel.RelationNode = Node("D1", "@DEPT", "路基土石方");

            Assert.Equal("路基土石方", panel.Controls["txtName"].Text);
            Assert.Equal("010101", panel.Controls["txtCode"].Text);
            Assert.Equal("张工", panel.Controls["txtJLGCS"].Text);
            Assert.Equal("合格", panel.Controls["txtSGJL"].Text);
            Assert.Equal("备注一", panel.Controls["txtMemo"].Text);
        }

        /// <summary>
        /// Each item's ID is "ID" followed by its code, so the item the combo picks can be
        /// recognised by its ID.
        /// </summary>
        private static cmbItem Item(string code, string text)
        {
            Selection sel = new Selection();
            sel.ID = "ID" + code;
            sel.Code = code;
            sel.Description = text;
            cmbItem item = new cmbItem();
            item.SelItem = sel;
            return item;
        }

        [Fact]
        public void ComboFindsItsItemByCodeAndKeepsTheOldOneForAnUnknownCode()
        {
            ComboBoxEx cmb = new ComboBoxEx();
            cmb.Items.Add(Item("01", "一级"));
            cmb.Items.Add(Item("02", "二级"));
            // Before anything has been picked, ValueEx still returns a Selection, and its code is
            // empty.
            Assert.Equal("", cmb.ValueEx.Code);

            Selection want = new Selection();
            want.Code = "02";
            // The Selection assigned here carries only a code; reading ValueEx afterwards returns
            // the matching item's full Selection, for example ID02 for code 02.
            cmb.ValueEx = want;
            Assert.Equal("ID02", cmb.ValueEx.ID);

            want = new Selection();
            want.Code = "03";
            // Code 03 matches no item, so the earlier choice, 02, stays selected.
            cmb.ValueEx = want;
            Assert.Equal("02", cmb.ValueEx.Code);
        }

        /// <summary>
        /// The person dialog with its parent lookup in reach.
        /// </summary>
        private class PersonDialog : dlgFZR
        {
            /// <summary>
            /// Inheriting from the dialog makes its GetParentID callable from the test.
            /// </summary>
            public string ParentOf(TreeNode node) { return GetParentID(node); }
        }

        [Fact]
        public void PersonDialogFilesThePersonUnderTheNearestUnit()
        {
            // The tree is 建设单位 (@TOPNODE) > 铁路局 (@UNIT) > 项目部 (@MAN) > 张三 (@MAN), so the nearest
            // @UNIT above the person is two levels up.
            TreeNode top = Node("TOP", "@TOPNODE", "建设单位");
            TreeNode unit = Node("U1", "@UNIT", "铁路局");
            TreeNode group = Node("G1", "@MAN", "项目部");
            TreeNode person = Node("M1", "@MAN", "张三");
            top.Nodes.Add(unit);
            unit.Nodes.Add(group);
            group.Nodes.Add(person);

            using (PersonDialog dlg = new PersonDialog())
            {
                // Starting from the person, the lookup climbs past both @MAN nodes to U1; starting
                // from the unit node, it returns that unit itself.
                Assert.Equal("U1", dlg.ParentOf(person));
                Assert.Equal("U1", dlg.ParentOf(unit));
            }
        }

        /// <summary>
        /// The 建设单位 maintenance screen with its views and its delete in reach.
        /// </summary>
        private class UnitScreen : frmUnit_Manage
        {
            public TreeView Tree { get { return tvMain; } }
            public ListView List { get { return ltvMain; } }
            /// <summary>
            /// Delete calls the toolbar button's click handler directly, as pressing the button
            /// would.
            /// </summary>
            public void Delete() { tbtnDelete_Click(tbtnDelete, EventArgs.Empty); }
        }

        [Fact]
        public void UnitDeletedFromTheListWithNoTreeNodeSelectedLeavesNoError()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_RWY_JIANSHE (ID, CODE, DESCRIPTION) VALUES ('J1', '0001', '铁路局')");
            // J2's code 00010001 starts with J1's code 0001, which places 工程处 under 铁路局.
            Sql("INSERT INTO BIZ_RWY_JIANSHE (ID, CODE, DESCRIPTION) VALUES ('J2', '00010001', '工程处')");
            // The screen reads its dictionary tables from the client cache, so the cache is filled
            // from the service before the screen is built.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            using (UnitScreen screen = new UnitScreen())
            {
                screen.Show();
                Application.DoEvents();
                TreeNode bureau = Node("J1", "", "铁路局");
                TreeNode office = Node("J2", "", "工程处");
                ((Selection)bureau.Tag).Code = "0001";
                ((Selection)office.Tag).Code = "00010001";
                bureau.Nodes.Add(office);
                // The nodes carry the same codes as the rows, and they are hung under the screen's
                // first root node as a loaded tree would hold them.
                screen.Tree.Nodes[0].Nodes.Add(bureau);
                screen.Tree.SelectedNode = bureau;
                // Selecting a node and then clearing the selection leaves the list filled while no
                // tree node is selected, which is the case under test.
                screen.Tree.SelectedNode = null;
                screen.List.Focus();
                screen.List.Items[0].Selected = true;
                Application.DoEvents();

                // The confirmation is answered OK; getting exactly one message back means no error
                // message followed the delete.
                Assert.Equal(new[] { "确认要删除吗？" }, ReportTests.ClosingMessages(screen.Delete, null, delegate { return DialogResult.OK; }));
                Assert.Empty(screen.List.Items);
            }
            // Only J1 is left, so the one listed unit that was deleted was 工程处, and its parent row
            // was kept.
            Assert.Equal("J1", Rows("select ID from BIZ_RWY_JIANSHE").Rows[0][0]);
            Assert.Equal(1, Rows("select ID from BIZ_RWY_JIANSHE").Rows.Count);
        }
    }
}

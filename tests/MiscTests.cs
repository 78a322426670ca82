/*
 * The remaining client parts: the table-relation designer's SQL helper writes a relation row and
 * reads it back (112), the asset card's department picker builds its tree from BIZ_DEP_BASEINFO and
 * hands the pick to the card (029), a second asset card edits a cell after the first closed while
 * editing (029), saving a stored asset card updates its change rows in place and keeps its photo
 * (029), deleting one of two structures in 工程数据清单 leaves the other (025), the consult
 * dialog returns the typed expression (300), and the super-action dialog writes its fields back into
 * the sheet's row (301). The tests that touch the database run in the Server collection, on a copy of
 * the template database in local-service mode.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Client.BizUI.CellDialogs.ZhanYB;
using Cyroto.Client.TableRelation;
using Cyroto.Client.Target;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using ERPAssets;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// These tests share the Server collection with the other database tests, so xUnit runs them
    /// one after another.
    /// </summary>
    [Collection("Server")]
    public class MiscTests
    {
        [Fact]
        public void TableRelationSqlWritesAndReadsARelation()
        {
            UseLocalServer();
            Assert.True(SQL.ExecSql("Insert Into SYS_TBLRELAION(ID,FirstTbl,FirstTblCol,SecondTbl,SecondTblCol,Expression,RelationType) Values ('R1','ORDERS','CUSTID','CUSTOMERS','ID','ORDERS.CUSTID = CUSTOMERS.ID','01')"));
            DataSet ds = SQL.GetDataSet("select * from SYS_TBLRELAION where ID='R1'");
            // The columns are read as SECONDTBL and RELATIONTYPE although inserted as SecondTbl
            // and RelationType. DataTable column lookup by name falls back to a case-insensitive
            // match.
            Assert.Equal("CUSTOMERS", ds.Tables[0].Rows[0]["SECONDTBL"].ToString());
            Assert.Equal("01", ds.Tables[0].Rows[0]["RELATIONTYPE"].ToString());
        }

        /// <summary>
        /// 表关系图：saved twice, links to two tables leave one row each
        /// </summary>
        [Fact]
        public void RelationPictureSavedAgainKeepsOneRowALink()
        {
            UseLocalServer();
            using (RelationPicture picture = new RelationPicture())
            {
                picture.RelationType = LinkType.ZhuZi;
                foreach (string table in new[] { "BIZ_CDR_ORGINFO", "BIZ_CDR_CTDEP", "BIZ_DEP_BASEINFO" })
                    picture.AddTable(table);
                // Both links point to BIZ_CDR_ORGINFO.ID. The final count of two rows covers the
                // whole relation table, one row for each link even after the second Save.
                picture.AddLink("BIZ_CDR_CTDEP", "ID", "BIZ_CDR_ORGINFO", "ID", "");
                picture.AddLink("BIZ_DEP_BASEINFO", "ID", "BIZ_CDR_ORGINFO", "ID", "");
                Assert.True(picture.Save());
                Assert.True(picture.Save());
            }
            Assert.Equal(2, Rows("select * from SYS_TBLRELAION").Rows.Count);
        }

        [Fact]
        public void DepartmentPickerNestsCodesAndHandsThePickToTheCard()
        {
            UseLocalServer();
            // Department codes 01, 0101 and 02 give two root nodes, 01 and 02, with 0101 under 01
            // as the first root's first child.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D1', '01', '工程部')");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D2', '0101', '一队')");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D3', '02', '财务部')");
            using (Frmofdeptree f = new Frmofdeptree())
            {
                f.Show();
                TreeView tree = f.Controls.OfType<TreeView>().First();
                Assert.Equal(2, tree.Nodes.Count);
                TreeNode team = tree.Nodes[0].Nodes[0];
                Assert.Equal("一队", team.Text);
                tree.SelectedNode = team;
                // The first button on the picker hands the selection over. OfdepCode and OfdepName
                // are static on FrmAssetEdit, so they can still be read after the picker is
                // disposed.
                f.Controls.OfType<Button>().First().PerformClick();
            }
            Assert.Equal("0101", FrmAssetEdit.OfdepCode);
            Assert.Equal("一队", FrmAssetEdit.OfdepName);
        }

        [Fact]
        public void ConsultFormReturnsTheTypedExpressionOnOK()
        {
            using (ConsultForm f = new ConsultForm())
            {
                // The expression is given with surrounding spaces. After OK, CODE comes back
                // trimmed and DialogResult is OK.
                f.CODE = " CUSTOMERS.ID ";
                f.Show();
                ((Button)f.AcceptButton).PerformClick();
                Assert.Equal("CUSTOMERS.ID", f.CODE);
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
        }

        [Fact]
        public void SuperActionDialogWritesItsFieldsBackIntoTheRow()
        {
            DataTable t = new DataTable("t");
            foreach (string c in new string[] { "sSql", "BeginCell", "RowCount", "EndCol", "GroupFieldName" })
                t.Columns.Add(c);
            // The row is never added to its table. The dialog reads it and writes it back while it
            // stays detached.
            DataRow r = t.NewRow();
            r["sSql"] = "select NAME from BIZ_DEP_BASEINFO";
            using (frmSuperAction f = new frmSuperAction(r))
            {
                f.Show();
                // The third direct TextBox in the dialog's Controls order is the RowCount box. It
                // shows "" because the row's RowCount is DBNull.
                TextBox rowCount = f.Controls.OfType<TextBox>().ElementAt(2);
                Assert.Equal("", rowCount.Text);
                rowCount.Text = "10";
                ((Button)f.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
            Assert.Equal("10", r["RowCount"]);
            // sSql passes through the dialog unchanged while RowCount takes the typed "10".
            Assert.Equal("select NAME from BIZ_DEP_BASEINFO", r["sSql"]);
        }

        [Fact]
        public void ASecondAssetCardEditsACellAfterTheFirstClosedWhileEditing()
        {
            for (int i = 0; i < 2; i++)
            {
                FrmAssetEdit card = new FrmAssetEdit();
                card.Show();
                FarPoint.Win.Spread.FpSpread sheet = (FarPoint.Win.Spread.FpSpread)Field(card, "fpSpread1");
                // Cell (6, 1) is made active and a key press is sent through the sheet's
                // OnKeyPress by name. This starts an edit whose text box appears among the sheet's
                // controls.
                sheet.ActiveSheet.SetActiveCell(6, 1);
                Call(sheet, "OnKeyPress", new KeyPressEventArgs('W'));
                Assert.Equal("W", sheet.Controls.OfType<TextBox>().Single().Text);
                // The card closes while its editor is still open. The second pass through the loop
                // then checks that a fresh card can start editing the same cell.
                card.Close();
            }
        }

        [Fact]
        public void SavingAStoredAssetCardUpdatesItsChangeRowsAndKeepsItsPhoto()
        {
            UseLocalServer();
            Sql("insert into BIZ_ASS_ASSETS (ID, ASSETNAME, OFDEP, OFDEPNAME) values ('A1', '车床', '01', '工程部')");
            Sql("insert into BIZ_ASS_CHANGES (ID, ASSETSID, TYPE) values ('C1', 'A1', '调拨')");
            DataTable asset = Rows("select * from BIZ_ASS_ASSETS where ID='A1'");
            // A 4×4 bitmap encoded as PNG becomes the stored photo. Update on the server reports
            // one row written.
            using (System.Drawing.Bitmap photo = new System.Drawing.Bitmap(4, 4))
                asset.Rows[0]["PICTURE"] = Cyroto.Common.Encoder.Images.SaveImage(photo, System.Drawing.Imaging.ImageFormat.Png);
            Assert.Equal(1, Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", asset));

            // The card opens on the stored asset A1. Row 0 of its change sheet is C1, and row 1 is
            // a new change.
            FrmAssetEdit card = new FrmAssetEdit("A1", true);
            card.Show();
            FarPoint.Win.Spread.SheetView changes = ((FarPoint.Win.Spread.FpSpread)Field(card, "fpSpread4")).Sheets[0];
            changes.Cells[0, 1].Text = "报废";
            changes.Cells[1, 1].Text = "出借";
            System.Collections.Generic.List<string> messages = ReportTests.ClosingMessages(delegate
            {
                // The save handler is called by name. Its messages must include 保存成功.
                Call(card, "toolStripButton5_Click", null, EventArgs.Empty);
            });
            card.Close();

            Assert.Contains("保存成功", messages);
            // Two change rows remain: C1, changed from 调拨 to 报废, and the new 出借. The ordered query
            // lists 出借 first.
            Assert.Equal(new object[] { "出借", "报废" }, Rows("select TYPE from BIZ_ASS_CHANGES where ASSETSID='A1' order by TYPE").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
            // C1 keeps its ID with the new type, so the change was written over the existing row,
            // not as a delete and re-insert.
            Assert.Equal("报废", Rows("select TYPE from BIZ_ASS_CHANGES where ID='C1'").Rows[0][0]);
            Assert.IsType<byte[]>(Rows("select PICTURE from BIZ_ASS_ASSETS where ID='A1'").Rows[0][0]);
        }

        [Fact]
        public void DeletingTheSelectedStructureLeavesTheOtherInItemList()
        {
            UseLocalServer();
            // The client table dictionary is loaded from the server before ItemList is built.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // Seed data: project 0001 holds section Sect1, and that section holds Bridge1 and
            // Bridge2. Deleting Bridge2 should leave Bridge1.
            Sql("insert into BIZ_CDR_PRJITEM (ID, CODE, PRJNAME, SCAP) values ('p1', '0001', 'Road1', 1)");
            Sql("insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN, OFPRJ, SCAP) values ('c1', '0001', 'Sect1', '0001', 1)");
            Sql("insert into BIZ_PRG_PARTLIST (ID, CODE, DESCRIPTION, OFPRJ, OFCONT, SCAP) values ('b1', '01', 'Bridge1', '0001', '0001', 1)");
            Sql("insert into BIZ_PRG_PARTLIST (ID, CODE, DESCRIPTION, OFPRJ, OFCONT, SCAP) values ('b2', '02', 'Bridge2', '0001', '0001', 1)");
            Cyroto.Projects.Clients.ItemList list = new Cyroto.Projects.Clients.ItemList();
            Form host = new Form();
            host.Controls.Add(list);
            host.Show();
            // DoEvents lets the hosted control finish loading its tree before the test reaches
            // into it.
            Application.DoEvents();
            TreeView tree = (TreeView)Field(list, "TreeVew_ListTree");
            // The private RefreshGrid flag is set to true by reflection before the node is
            // selected.
            typeof(Cyroto.Projects.Clients.ItemList).GetField("RefreshGrid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(list, true);
            tree.SelectedNode = Find(tree.Nodes, "Bridge2");

            // This WinForms timer ticks on the UI thread even while Delete waits in a modal
            // prompt. Every 200 ms it clicks any Yes or OK button on an open form, confirming the
            // deletion.
            Timer yes = new Timer();
            yes.Interval = 200;
            yes.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    foreach (Button b in f.Controls.OfType<Button>().Where(b => b.Text == "Yes" || b.Text == "OK").ToList()) b.PerformClick();
            };
            yes.Start();
            // The finally block stops the timer even if Delete throws, so no later test gets stray
            // Yes or OK clicks.
            try { list.Delete(); }
            finally { yes.Stop(); }
            Assert.Null(Find(tree.Nodes, "Bridge2"));
            // After the delete, the selection moves to the section node Sect1, and only Bridge1 is
            // left in the table.
            Assert.Equal("Sect1", tree.SelectedNode.Text);
            Assert.Equal("Bridge1", Rows("select DESCRIPTION from BIZ_PRG_PARTLIST").Rows.Cast<DataRow>().Single()[0]);
            host.Close();
        }
    }
}

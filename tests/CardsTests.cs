/*
 * The card / cell data-entry parts: 044 CellInputClass maps a FarPoint sheet to
 * DB columns through its @TBLCOL tags, inserts the sheet's row (New) and writes it back (Update) on
 * a copy of the template database in local-service mode.
 */
using System;
using System.Data;
using System.IO;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using FarPoint.Win.Spread;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so classes sharing the "Server"
    /// collection never touch the local server, the login info or the open forms at the same time.
    /// </summary>
    [Collection("Server")]
    public class CardsTests
    {
        /// <summary>
        /// 两个单元格绑定 BIZ_RWY_PROJECT_USEDREPORT 的 CODE、MODE 列，另一个单元格带公式标记
        /// </summary>
        private static CellInputClass.CellInputClass BoundSheet()
        {
            // Each tag ties a cell (row, column) to a kind and a value. Cell (0,0) is bound to
            // CODE, cell (0,1) to MODE, and cell (1,1) carries only a formula.
            DesignTager tags = new DesignTager();
            tags.SetTager(new TagerStruct(0, 0, "@TBLCOL", "BIZ_RWY_PROJECT_USEDREPORT.CODE"));
            tags.SetTager(new TagerStruct(0, 1, "@TBLCOL", "BIZ_RWY_PROJECT_USEDREPORT.MODE"));
            tags.SetTager(new TagerStruct(1, 1, "@Formular", "[BIZ_RWY_PROJECT_USEDREPORT.CODE]+1"));
            SheetView sheet = new SheetView();
            // Two rows and two columns are enough for every tagged cell to exist.
            sheet.RowCount = 2;
            sheet.ColumnCount = 2;
            // The class reads its column map from the serialized sheet Tag. With the Tag set to
            // null, it finds no columns at all.
            sheet.Tag = tags.Serialize();
            CellInputClass.CellInputClass c = new CellInputClass.CellInputClass();
            c.Sheet = sheet;
            return c;
        }

        /// <summary>
        /// Reads back the rows whose SCPT equals the data id that was passed to New.
        /// </summary>
        private static DataTable Saved(string DataID)
        {
            return Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                "SELECT CODE, MODE, SCUS, SCPT FROM BIZ_RWY_PROJECT_USEDREPORT WHERE SCPT = '" + DataID + "'") as DataTable;
        }

        [Fact]
        public void CardDesignerMenuItemTakesFormulasAndKeepsTheCardOfItsContent()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // Fills the client's table cache from the service before the runtime is opened.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // 以管理员登录时的角色打开菜单项
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            const string card = "5e1f0a00-0000-4000-8000-000000000061";
            // Deletes the locally kept file for this card's FCONTENT, named after its table,
            // column and id.
            File.Delete(Path.Combine(Path.Combine(ClientLoginInfos.ClientLoginInfo.LocalStartPath, "longdata"), "SYS_SOLCONTENT_FCONTENT_" + card + ".dat"));
            // OpenRuntime returns the runtime object for the card id, and the next line checks
            // that it is a CardDesigner.
            Cyroto.Interfaces.IMessage designer = (Cyroto.Interfaces.IMessage)Agent.OpenRuntime(card);
            Assert.Equal("CardDesigner", designer.GetType().Name);
            Cyroto.Interfaces.CyrotoMessage message = new Cyroto.Interfaces.CyrotoMessage();
            message.ID = card;

            // These flags reach the designer's private members as well as its public ones.
            System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            string dialogType = "";
            string formula = null;

            // The first delegate runs the action. The second is handed each dialog that comes up
            // during it, and here fills in the formula dialog and confirms it.
            ReportTests.ClosingMessages(delegate
            {
                // 卡片项菜单“计算公式”取公式的方式
                formula = (string)((object)designer).GetType().GetMethod("GetFormula", any).Invoke(designer, new object[] { "BIZ_PSN_BASEINFO" });
            }, delegate (System.Windows.Forms.Form dialog)
            {
                // 对话框载入后才有公式编辑控件
                if (dialog.GetType().Name != "FoumularDialog") return;
                object condition = dialog.GetType().GetField("conditionCtrl1", any).GetValue(dialog);
                if (condition == null) return;
                dialogType = dialog.GetType().Name;
                // Sets the formula text and then presses OK, so GetFormula returns it wrapped in a
                // CODE element.
                condition.GetType().GetProperty("CodeText").SetValue(condition, "[BIZ_PSN_BASEINFO.AGE]+1", null);
                ((System.Windows.Forms.Button)dialog.GetType().GetField("button_OK", any).GetValue(dialog)).PerformClick();
            });

            Assert.Equal("FoumularDialog", dialogType);
            Assert.Contains("<CODE>[BIZ_PSN_BASEINFO.AGE]+1</CODE>", formula);

            // The designer is placed in a form and shown before the messages are sent to it.
            System.Windows.Forms.Form host = new System.Windows.Forms.Form();
            ((System.Windows.Forms.Control)designer).Dock = System.Windows.Forms.DockStyle.Fill;
            host.Controls.Add((System.Windows.Forms.Control)designer);
            ReportTests.ClosingMessages(delegate
            {
                host.Show();
                // @OPEN loads the card and @SAVE stores it. Every dialog raised along the way is
                // answered Yes.
                message.TypeFlag = "@OPEN";
                designer.InvokeMessage(message);
                message.TypeFlag = "@SAVE";
                designer.InvokeMessage(message);
            }, delegate (System.Windows.Forms.Form dialog) { dialog.DialogResult = System.Windows.Forms.DialogResult.Yes; });
            // After the save, the SYS_SOLCONTENT row holds a binary FCONTENT for this card.
            Assert.True(Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile("SYS_SOLCONTENT", "FCONTENT", card));

            // 再打开时读回保存的卡片
            message.TypeFlag = "@OPEN";
            // Opening again reads the saved card back without raising any message.
            Assert.Empty(ReportTests.ClosingMessages(delegate { designer.InvokeMessage(message); }));
            host.Close();
        }

        [Fact]
        public void TagsOfTheSheetNameColumnsAndFormulas()
        {
            CellInputClass.CellInputClass c = BoundSheet();
            // GetColDesign(row, column) returns the table.column bound to that cell. The
            // formula-only cell (1,1) gives an empty string.
            Assert.Equal("BIZ_RWY_PROJECT_USEDREPORT.MODE", c.GetColDesign(0, 1));
            Assert.Equal("", c.GetColDesign(1, 1));
            Assert.Equal("[BIZ_RWY_PROJECT_USEDREPORT.CODE]+1", c.GetFmlDesign(1, 1));
            // Two column tags and one formula tag were set, and GetDesignCols and GetDesignFmls
            // list them separately.
            Assert.Equal(2, c.GetDesignCols().Length);
            Assert.Single(c.GetDesignFmls());
            c.Sheet.Tag = null;
            Assert.Empty(c.GetDesignCols());
            // Without tags, GetData throws an exception of exactly the base Exception type.
            Assert.Throws<Exception>(() => c.GetData("X"));
        }

        [Fact]
        public void NewInsertsTheSheetRowAndUpdateWritesItBack()
        {
            UseLocalServer();
            // The user name is written to SCUS of the inserted row.
            ClientLoginInfos.ClientLoginInfo.UserName = "card";
            CellInputClass.CellInputClass c = BoundSheet();
            c.Sheet.Cells[0, 0].Value = "0101";
            c.Sheet.Cells[0, 1].Value = "A";
            // New inserts one row from the bound cells, with the data id D1 stored in SCPT.
            c.New("D1");
            DataTable t = Saved("D1");
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal("0101", t.Rows[0]["CODE"].ToString());
            Assert.Equal("card", t.Rows[0]["SCUS"].ToString());

            c.Sheet.Cells[0, 1].Value = "B";
            // Update rewrites the same row, so the row count stays at 1 and MODE changes to B.
            c.Update("D1");
            t = Saved("D1");
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal("B", t.Rows[0]["MODE"].ToString());
        }

        [Fact]
        public void SheetWithoutColumnTagsSavesNothing()
        {
            UseLocalServer();
            CellInputClass.CellInputClass c = BoundSheet();
            c.Sheet.Tag = null;
            // With no column tags there is nothing to insert, so no row with SCPT D2 appears.
            c.New("D2");
            Assert.Equal(0, Saved("D2").Rows.Count);
        }
    }
}

/*
 * The cell formulas of Cyroto.Client (parts 113 and 098): loaded from SYS_CELLMETHOD and evaluated in
 * sheet cells through the FarPoint stand-in, the field formulas that query the local server through
 * Computer, and the rounding and averaging rules of the laboratory formulas.
 */
using System;
using System.Data;
using System.IO;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time; every class marked Server shares the
    /// local server, its database and the static caches.
    /// </summary>
    [Collection("Server")]
    public class FormulasTests
    {
        private static void Sql(string sql)
        {
            // Runs raw SQL through the LoginBO service and throws the result away; used only to
            // seed rows.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sql });
        }

        /// <summary>A sheet with the formulas registered as the sheet host does: every SYS_CELLMETHOD
        /// class that is a formula, sharing the host's GUID.</summary>
        private static SheetView SheetWith(params FunctionInfo[] formulas)
        {
            SheetView sheet = new SheetView();
            foreach (FunctionInfo f in formulas)
            {
                ((DnsFormular)f).Sheet = sheet;
                sheet.AddCustomFunction(f);
            }
            return sheet;
        }

        [Fact]
        public void FormulaFromCellMethodTableEvaluatesInACell()
        {
            UseLocalServer();
            // The flag is saved, forced on for the lookup, and restored in finally so later tests
            // see the value they had.
            bool localDll = ClientLoginInfos.ClientLoginInfo.ISLocalDll;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            try
            {
                // 种子数据为 Cyroto.Client.dll 的每个公式登记了一行
                object[] mthds = Agent.GetCellMthds();
                // The formula is picked out of everything the table lists by its simple type name.
                object two = Array.Find(mthds, delegate (object m) { return m.GetType().Name == "TwoAverge"; });
                Assert.NotNull(two);
                SheetView sheet = SheetWith((FunctionInfo)two);
                sheet.Cells[0, 0].Value = 4.8;
                sheet.Cells[0, 1].Value = 5.1;
                sheet.Cells[0, 2].Formula = "TwoAverge(A1,B1,0.2,0.5)";
                // Not both at or below 5.0, so the second tolerance (0.5) applies.
                Assert.Equal(4.95, Convert.ToDouble(sheet.Cells[0, 2].Value), 10);
                // Changing B1 recalculates C3; with 4.8 and 4.9 both at or below 5.0, the expected
                // value is still the plain mean, 4.85.
                sheet.Cells[0, 1].Value = 4.9;
                Assert.Equal(4.85, Convert.ToDouble(sheet.Cells[0, 2].Value), 10);
            }
            finally
            {
                ClientLoginInfos.ClientLoginInfo.ISLocalDll = localDll;
            }
        }

        [Fact]
        public void FormulaDictionaryOpensOnTheColumnsOfItsTable()
        {
            UseLocalServer();
            // Seeds one formula row for BIZ_PSN_BASEINFO.AGE so the dictionary grid has a row to
            // show.
            Sql("insert into SYS_TBLFML (ID, TBLNAME, COLNAME, EXPRESSION) values ('F1', 'BIZ_PSN_BASEINFO', 'AGE', 'YEAR(GETDATE())-YEAR(BIRTHDAY)')");
            System.Windows.Forms.Form screen = CallBiz("E7F03124-0BB5-463b-B2DD-2722637D512B");
            screen.Show();

            IS.VELVETO.WinUI.DataExpress.Grid.GridControl grid = null;
            foreach (System.Windows.Forms.Control c in Controls(screen))
                if (c is IS.VELVETO.WinUI.DataExpress.Grid.GridControl) grid = (IS.VELVETO.WinUI.DataExpress.Grid.GridControl)c;
            // IsType demands exactly DataTable as the grid's data source, not a view or a
            // subclass.
            DataTable rows = Assert.IsType<DataTable>(grid.DataSource);
            Assert.Equal("AGE", rows.Rows[0]["COLNAME"]);
            Assert.NotNull(((IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView)grid.MainView).Columns["EXPRESSION"]);
            screen.Close();
        }

        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Controls(System.Windows.Forms.Control Parent)
        {
            // Depth-first: each control is yielded before its children, then the walk recurses
            // into it.
            foreach (System.Windows.Forms.Control c in Parent.Controls)
            {
                yield return c;
                foreach (System.Windows.Forms.Control d in Controls(c))
                    yield return d;
            }
        }

        [Fact]
        public void FormularsOfTheCellMethodTableShowTheirMessageFromACell()
        {
            UseLocalServer();
            // ISLocalDll is set here and not restored.
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // Matched by full type name, with null entries skipped.
            object show = Array.Find(Agent.GetCellMthds(), delegate (object m) { return m != null && m.GetType().FullName == "Cyroto.Formulars.ShowMessage"; });
            Assert.NotNull(show);
            SheetView sheet = SheetWith((FunctionInfo)show);

            // The list gathered while the delegate runs must hold exactly the one text the formula
            // shows.
            System.Collections.Generic.List<string> messages = ReportTests.ClosingMessages(delegate
            {
                sheet.Cells[0, 0].Formula = "ShowMessage(\"合格\")";
                // The formula's own value is DBNull, not the message text.
                Assert.Equal(DBNull.Value, sheet.Cells[0, 0].Value);
            });

            Assert.Equal(new[] { "合格" }, messages.ToArray());
        }

        private static System.Windows.Forms.Control Field(object Owner, string Name)
        {
            // Reads a private instance field by name; if there is no such field, GetField returns
            // null and the call throws NullReferenceException.
            return (System.Windows.Forms.Control)Owner.GetType().GetField(Name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Owner);
        }

        [Fact]
        public void MethodDesignerMenuItemFilesANewCellMethod()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // The table dictionary is loaded before the dialog opens.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // 以管理员登录时的角色打开菜单项
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            System.Windows.Forms.Form dialog = null;

            System.Collections.Generic.List<string> messages = ReportTests.ClosingMessages(delegate
            {
                dialog = (System.Windows.Forms.Form)Agent.OpenRuntime("5e1f0a00-0000-4000-8000-000000000041");
                Field(dialog, "textBox1").Text = "Twice";
                Field(dialog, "textBox2").Text = "两倍";
                // 确定按钮的处理
                dialog.GetType().GetMethod("button1_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
            });

            Assert.Equal("FuntionDesignDialog", dialog.GetType().Name);
            Assert.Equal(new[] { "添加成功!" }, messages.ToArray());
            // Rows[0] throws if the dialog wrote no row for Twice.
            DataTable rows = Rows("select NAME, DESCRIPTION, ISSYS from SYS_CELLMETHOD where MTHDNAME = 'Twice'");
            Assert.Equal("两倍", rows.Rows[0]["DESCRIPTION"]);
        }

        [Fact]
        public void FieldFormulasQueryTheServer()
        {
            UseLocalServer();
            SheetView sheet = SheetWith(new GetField(), new Compute());
            sheet.Cells[0, 0].Value = "admin";
            // A1 holds the key admin; the expected result is the TRUENAME of that user row.
            sheet.Cells[0, 1].Formula = "GetField(A1,\"SYS_USERS.USERNAME\",\"SYS_USERS.TRUENAME\",\"SYS_USERS\")";
            Assert.Equal("系统管理员", sheet.Cells[0, 1].Value);

            sheet.Cells[1, 0].Value = "01";
            // A2 supplies the role 01 for USERROLE; exactly one user of that role has CANDELETE =
            // 1.
            sheet.Cells[1, 1].Formula = "Compute(\"count(SYS_USERS.ID)\",\"SYS_USERS.CANDELETE = 1\",\"SYS_USERS.USERROLE\",A2)";
            Assert.Equal(1, Convert.ToInt32(sheet.Cells[1, 1].Value));
        }

        [Fact]
        public void MinByFieldMutFillsTheLowestRecordsDownTheColumn()
        {
            UseLocalServer();
            SheetView sheet = SheetWith(new GetMinByFieldMut());
            sheet.Cells[0, 0].Value = "01";
            // 角色 01 的两个用户按用户名升序，首个进公式格，其余依次填到下面的格
            sheet.Cells[0, 1].Formula = "GetMinByFieldMut(A1,\"SYS_USERS.USERROLE\",\"SYS_USERS.TRUENAME\",\"SYS_USERS\",\"SYS_USERS.USERNAME\",\"B1\",2)";
            Assert.Equal("系统管理员", sheet.Cells[0, 1].Value);
            Assert.Equal("DownLoader", sheet.Cells[1, 1].Value);
        }

        [Fact]
        public void GetSQLRunsWithAQueryAndOneReference()
        {
            UseLocalServer();
            SheetView sheet = SheetWith(new GetSQL());
            sheet.Cells[0, 0].Value = "admin";
            // @A takes the value of A1.
            sheet.Cells[0, 1].Formula = "GetSQL(\"select TRUENAME from SYS_USERS where USERNAME=@A\",A1)";
            Assert.Equal("系统管理员", sheet.Cells[0, 1].Value);
        }

        [Fact]
        public void StoreComputeTakesALiteralParameter()
        {
            UseLocalServer();
            SheetView sheet = SheetWith(new SpuerTSQL());
            // @p0 takes the literal "admin" rather than a cell reference.
            sheet.Cells[0, 0].Formula = "STORECOMPUTE(\"select TRUENAME from SYS_USERS where USERNAME=@p0\",\"admin\")";
            Assert.Equal("系统管理员", sheet.Cells[0, 0].Value);
        }

        [Fact]
        public void ComputerJoinsTheTablesItFindsByTheirRelation()
        {
            UseLocalServer();
            // A second role means the join must match the user to the right role and not return
            // both names.
            Sql("insert into SYS_ROLES (ID, ROLECODE, ROLENAME) values ('r2', '02', '录入员')");
            DataSet old = Cache.TableDictionary;
            // The dictionary holds only the relation table; it replaces the cached one, which
            // finally puts back.
            DataSet dict = new DataSet();
            DataTable rel = dict.Tables.Add("SYS_TBLRELAION");
            foreach (string c in new string[] { "FIRSTTBL", "FIRSTTBLCOL", "SECONDTBL", "SECONDTBLCOL" })
                rel.Columns.Add(c);
            rel.Rows.Add("SYS_ROLES", "ROLECODE", "SYS_USERS", "USERROLE");
            Cache.TableDictionary = dict;
            try
            {
                // This overload returns the SQL text it built: tables in the order met, the
                // condition in brackets, the join from the relation, then the order by.
                string sql = Computer.GetData("SYS_ROLES.ROLENAME", "SYS_USERS.USERNAME = 'x.y'", "SYS_ROLES.ROLECODE", "", 0);
                Assert.Equal("select SYS_ROLES.ROLENAME from SYS_ROLES,SYS_USERS where (SYS_USERS.USERNAME = 'x.y') and SYS_ROLES.ROLECODE = SYS_USERS.USERROLE order by SYS_ROLES.ROLECODE", sql);

                // This overload runs the query; admin's role 01 joins to one row, 系统管理员.
                DataSet ds = Computer.GetData("SYS_ROLES.ROLENAME", "SYS_USERS.USERNAME = 'admin'", "", "");
                Assert.Single(ds.Tables[0].Rows);
                Assert.Equal("系统管理员", ds.Tables[0].Rows[0][0]);
            }
            finally
            {
                Cache.TableDictionary = old;
            }
        }

        [Fact]
        public void RunTimeValueReadsTheValueOfTheHostsCondition()
        {
            GetRunTimeValue f = new GetRunTimeValue();
            SheetView sheet = SheetWith(f);
            sheet.Cells[0, 0].Formula = "RunTimeValue()";
            // The host's condition is kept in CustomCache under the formula's GUID; it is put
            // there after the formula is set, and the value read afterwards comes from it.
            Cache.CustomCache[f.GUID] = "BIZ_CDR_TC.TC = 'C30'";
            Assert.Equal("C30", sheet.Cells[0, 0].Value);
            // With a like condition the % signs are dropped, giving C3.
            Cache.CustomCache[f.GUID] = "BIZ_CDR_TC.TC like '%C3%'";
            sheet.Cells[0, 1].Formula = "RunTimeValue()";
            Assert.Equal("C3", sheet.Cells[0, 1].Value);
            // Removed so that no later test reads this GUID's condition.
            Cache.CustomCache.Remove(f.GUID);
        }

        /// <summary>
        /// len is the power of ten of the last kept digit (-1 keeps tenths, 2 keeps hundreds), and
        /// an exact five goes to the even neighbour: 1250 at 2 gives 12|50, and 2 is even, so 1200.
        /// </summary>
        [Theory]
        [InlineData(2.25, -1, Modifysor.PrecisionMultiple.M1, "2.2")]   // 恰好五，前一位偶数舍
        [InlineData(2.35, -1, Modifysor.PrecisionMultiple.M1, "2.4")]   // 恰好五，前一位奇数进
        [InlineData(2.251, -1, Modifysor.PrecisionMultiple.M1, "2.3")]  // 五后有数进
        [InlineData(1250, 2, Modifysor.PrecisionMultiple.M1, "1200")]
        [InlineData(-2.25, -1, Modifysor.PrecisionMultiple.M1, "-2.2")]
        [InlineData(2.26, -1, Modifysor.PrecisionMultiple.M05, "2.5")]  // 0.5 单位
        [InlineData(2.24, -1, Modifysor.PrecisionMultiple.M05, "2.0")]
        [InlineData(2.38, -1, Modifysor.PrecisionMultiple.M02, "2.4")]  // 0.2 单位
        [InlineData(7, 1, Modifysor.PrecisionMultiple.M1, "10")]        // 整数位数不多于精度
        [InlineData(0.00003, -5, Modifysor.PrecisionMultiple.M1, "0.00003")] // 指数形式的小数
        public void ModifyNumRoundsHalfToEvenInMultiples(double num, int len, Modifysor.PrecisionMultiple mul, string expected)
        {
            // ModifyNum returns text, so a trailing zero such as 2.0 is kept.
            Assert.Equal(expected, Modifysor.ModifyNum(num, len, mul));
        }

        [Fact]
        public void NumModifyPicksTheMultipleByItsThirdArgument()
        {
            SheetView sheet = SheetWith(new NumModify());
            sheet.Cells[0, 0].Formula = "NumModify(2.35,-1,\"0\")";
            sheet.Cells[0, 1].Formula = "NumModify(2.26,-1,\"0.5\")";
            // Only "0" and "0.5" are asked for here, and "0.3" gives an empty string.
            sheet.Cells[0, 2].Formula = "NumModify(2.35,-1,\"0.3\")";
            Assert.Equal("2.4", sheet.Cells[0, 0].Value);
            Assert.Equal("2.5", sheet.Cells[0, 1].Value);
            Assert.Equal("", sheet.Cells[0, 2].Value);
        }

        [Fact]
        public void FiveInThreeAverageDropsHighestAndLowest()
        {
            SheetView sheet = SheetWith(new FiveInThreeAverage());
            // 5,3,9,1,7: drop 9 and 1, then (5+3+7)/3=5, shown as "5.0".
            double[] v = { 5, 3, 9, 1, 7 };
            for (int i = 0; i < 5; i++) sheet.Cells[0, i].Value = v[i];
            sheet.Cells[1, 0].Formula = "FiveInThreeAverage(A1,B1,C1,D1,E1)";
            Assert.Equal("5.0", sheet.Cells[1, 0].Value);
            // A blank cell counts as 0 and is dropped as the lowest.
            sheet.Cells[0, 0].Value = 10; sheet.Cells[0, 1].Value = 12; sheet.Cells[0, 2].Value = 11;
            sheet.Cells[0, 3].Value = ""; sheet.Cells[0, 4].Value = 13;
            // 10,12,11,0,13: drop 13 and 0, then 33/3=11, shown as "11.0".
            Assert.Equal("11.0", sheet.Cells[1, 0].Value);
        }

        [Fact]
        public void MSTwoAvergeReadsMinuteSecondReadings()
        {
            SheetView sheet = SheetWith(new MSTwoAverge());
            sheet.Cells[0, 0].Value = "2:30"; sheet.Cells[0, 1].Value = "3:15";
            sheet.Cells[1, 0].Formula = "MSTwoAverge(A1,B1)";
            // 2:30 is 150 s and 3:15 is 195 s; their mean is 172.5 s, shown as 2分52秒 with the half
            // second dropped.
            Assert.Equal("2分52秒", sheet.Cells[1, 0].Value);
        }

        [Fact]
        public void TimeFormatsWrapANegativeMinuteComponentWithinTheHour()
        {
            SheetView sheet = SheetWith(new CommonTimeFormat(), new CommonTimeFormatS());
            sheet.Cells[0, 0].Value = "10:30"; sheet.Cells[0, 1].Value = "9:00";
            sheet.Cells[1, 0].Formula = "CommonTimeFormat(A1,B1,\"M\",1)";
            sheet.Cells[1, 1].Formula = "CommonTimeFormatS(A1,B1,\"M\",1)";
            // Both formulas must give 30 for the same two readings and arguments.
            Assert.Equal(30.0, Convert.ToDouble(sheet.Cells[1, 0].Value), 10);
            Assert.Equal(30.0, Convert.ToDouble(sheet.Cells[1, 1].Value), 10);
        }

        [Fact]
        public void CorrectionMaterialsWaterTakesPlainNumbers()
        {
            SheetView sheet = SheetWith(new CorrectionMaterialsWater());
            // The arguments are plain numbers, not cell references.
            sheet.Cells[0, 0].Formula = "CorrectionMaterialsWater(5,3)";
            Assert.Equal(-8.0, Convert.ToDouble(sheet.Cells[0, 0].Value), 10);
        }

        [Fact]
        public void ActualMaterialsWaterGivesNoResultForTextInACell()
        {
            SheetView sheet = SheetWith(new ActualMaterialsWater());
            sheet.Cells[0, 0].Value = 180; sheet.Cells[0, 1].Value = "五"; sheet.Cells[0, 2].Value = 200;
            sheet.Cells[1, 0].Formula = "ActualMaterialsWater(A1,B1,C1)";
            // Text in B1 makes the result DBNull rather than an error.
            Assert.Equal(DBNull.Value, sheet.Cells[1, 0].Value);
        }

        /// <summary>A sheet whose column A holds the given values, one a row, and a formula of the
        /// given name on all of them in B1.</summary>
        private static object JudgeColumn(FunctionInfo f, int count, params object[] indexAndValue)
        {
            // refs runs A1 to A{count}; indexAndValue gives pairs of a 0-based row and a value, so
            // row 8 fills A9, and all other rows stay blank.
            SheetView sheet = SheetWith(f);
            string[] refs = new string[count];
            for (int i = 0; i < count; i++) refs[i] = "A" + (i + 1);
            for (int i = 0; i < indexAndValue.Length; i += 2) sheet.Cells[(int)indexAndValue[i], 0].Value = indexAndValue[i + 1];
            sheet.Cells[0, 1].Formula = f.Name + "(" + string.Join(",", refs) + ")";
            return sheet.Cells[0, 1].Value;
        }

        /// <summary>
        /// Rows 8, 9 and 25 fill A9=0.5, A10=1.2 and A26 with the standard, and the result names
        /// only the item filled.
        /// </summary>
        [Fact]
        public void CGLAutoJudgeJudgesAClayLumpResultFilledAlone()
        {
            // 泥块含量 1.2 over its limit 0.5 (cells 8 and 9), no other item filled
            Assert.Equal("该批粗骨料所检项目泥块含量不符合GB/T14685要求。", JudgeColumn(new CGLAutoJudge(), 27, 8, 0.5, 9, 1.2, 25, "GB/T14685"));
        }

        /// <summary>
        /// Row 0 holds the standard, row 1 the yield 230 and row 25 the diameter 16.
        /// </summary>
        [Fact]
        public void GJAutoJudgeTakesThe235YieldLimitForADiameterOf16()
        {
            // GB700-1998: 屈服点 230 with a companion (diameter) of exactly 16
            Assert.Equal("该批钢筋所检项目屈服点不符合GB700-1998要求。", JudgeColumn(new GJAutoJudge(), 31, 0, "GB700-1998", 1, 230, 25, 16));
        }

        [Fact]
        public void SNThreeAvergeDiscardsTheReadingFurthestFromTheMean()
        {
            SheetView sheet = SheetWith(new SNThreeAverge());
            sheet.Cells[0, 0].Value = 40; sheet.Cells[0, 1].Value = 42; sheet.Cells[0, 2].Value = 44;
            sheet.Cells[1, 0].Formula = "SNThreeAverge(A1,B1,C1,0.1)";
            // 40, 42, 44 have mean 42; the furthest reading is 2 off, within 0.1×42=4.2, so all
            // three are kept.
            Assert.Equal(42.0, Convert.ToDouble(sheet.Cells[1, 0].Value), 10);
            sheet.Cells[0, 2].Value = 50;   // mean 44: 50 is 6 off, over 4.4 and further than 40
            Assert.Equal(41.0, Convert.ToDouble(sheet.Cells[1, 0].Value), 10);
            sheet.Cells[0, 1].Value = "";
            // A blank reading gives DBNull.
            Assert.Equal(DBNull.Value, sheet.Cells[1, 0].Value);
        }

        [Fact]
        public void CompressiveStrengthOfA200CubeDividesByItsArea()
        {
            SheetView sheet = SheetWith(new CompressiveStrengthMonolithicValue());
            sheet.Cells[0, 0].Value = "200×200×200";
            sheet.Cells[1, 0].Formula = "CompressiveStrengthMonolithicValue(A1,800,0,1)";
            // 800 kN on 200×200 = 40000 mm² gives 800000/40000 = 20, returned as text.
            Assert.Equal("20", sheet.Cells[1, 0].Value);   // 800 kN on 40000 mm²
        }

        [Fact]
        public void SJSixAvergeDropsTheOneReadingOutsideTheLimit()
        {
            SheetView sheet = SheetWith(new SJSixAverge());
            double[] v = { 10, 10, 10, 10, 10, 15 };
            for (int i = 0; i < 6; i++) sheet.Cells[0, i].Value = v[i];
            sheet.Cells[1, 0].Formula = "SJSixAverge(A1,B1,C1,D1,E1,F1)";
            // mean 10.83, limit 2.17: only 15 is off, so the five tens are averaged
            Assert.Equal(10.0, Convert.ToDouble(sheet.Cells[1, 0].Value), 10);
        }

        [Fact]
        public void ParticleAccumulationWithoutANumberToAddIsBlank()
        {
            SheetView sheet = SheetWith(new ParticleAnalysisAccumulatedValue());
            sheet.Cells[0, 0].Value = 12.3;
            sheet.Cells[0, 1].Value = "abc";
            sheet.Cells[1, 0].Formula = "ParticleAnalysisAccumulatedValue(A1,,-1,1)";
            sheet.Cells[1, 1].Formula = "ParticleAnalysisAccumulatedValue(A1,B1,-1,1)";
            // Both an empty argument and text give DBNull.
            Assert.Equal(DBNull.Value, sheet.Cells[1, 0].Value);
            Assert.Equal(DBNull.Value, sheet.Cells[1, 1].Value);
        }

        [Fact]
        public void XDMSAverageOfAReadingThatIsNotANumberIsBlank()
        {
            SheetView sheet = SheetWith(new XDMSAverage());
            sheet.Cells[0, 0].Value = "abc";
            sheet.Cells[0, 1].Value = 0.1;
            sheet.Cells[1, 0].Formula = "XDMSAverage(A1,B1,-2,1)";
            // "abc" in A1 makes the result DBNull.
            Assert.Equal(DBNull.Value, sheet.Cells[1, 0].Value);
        }

        [Fact]
        public void SteelBarSizesOfADiameterThatIsNotANumberAreBlank()
        {
            SheetView sheet = SheetWith(new TensileNominalArea(), new TensileDistance());
            sheet.Cells[0, 0].Value = "abc";
            sheet.Cells[1, 0].Formula = "TensileNominalArea(A1)";
            sheet.Cells[1, 1].Formula = "TensileDistance(A1)";
            // A diameter that is not a number blanks both the area and the distance.
            Assert.Equal(DBNull.Value, sheet.Cells[1, 0].Value);
            Assert.Equal(DBNull.Value, sheet.Cells[1, 1].Value);
        }

        [Fact]
        public void SteelBarFormulasTakePlainValues()
        {
            SheetView sheet = SheetWith(new TensileElongation(), new HeartDiameterBend());
            sheet.Cells[0, 0].Formula = "TensileElongation(10,50,62,0,1)";
            sheet.Cells[0, 1].Formula = "HeartDiameterBend(20,\"光圆\")";
            // The elongation is 62−50=12 over 50, which is 24, returned as text.
            Assert.Equal("24", sheet.Cells[0, 0].Value);
            Assert.Equal("20", sheet.Cells[0, 1].Value);
        }
    }
}

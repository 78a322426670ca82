/*
 * The record dialogs and grids of the list screens, run as the start page opens them: 安全会议 (013)
 * adds through DlgSaveBasic and edits a row, keeping its file and the columns the edit does not bring
 * in; 人员信息 (115) adds through FrmInsertOrUpdate with fields left blank and a picture cleared, and
 * edits with fields cleared, its list drawn by one handler however often a node is chosen; 列表录入设计器
 * (096) saves every column double-clicked into a new list; 列表数据 (060) adds rows after a query that
 * failed; 表关系 (121) takes Tab out of an edited cell and sends an edit that was not saved with the
 * next; 默认值字典 (122) adds rows with the grid's + before any tree node is chosen; 全局变量 (042) saves
 * each row typed once; a sheet renamed to its own name saves with no duplicate warning. The dictionary
 * rows a dialog reads (a picture column, a GUID column) and the tree rows are added in each test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Services;
using IS.VELVETO.WinUI.DataExpress.Editors.Drawing;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using Xunit;
using static Cyroto.Tests.LocalServer;
using GridControl = IS.VELVETO.WinUI.DataExpress.Grid.GridControl;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class RecordDialogsTests
    {
        /// <summary>
        /// DeclaredOnly makes each lookup search a single type, so Field and Call walk the BaseType
        /// chain themselves. That walk is how they reach private members declared on a base class.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static void Sql(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
        }

        /// <summary>
        /// 数据字典中列的显示类型（替换已有的该列）
        /// </summary>
        private static void DisplayType(string Table, string Column, string DispType)
        {
            // Deleting first leaves exactly one SYS_COLUMNS row for the table and column, each
            // with a new GUID as its ID.
            Sql("DELETE FROM SYS_COLUMNS WHERE TABLENAME = '" + Table + "' AND COLNAME = '" + Column + "'");
            Sql("INSERT INTO SYS_COLUMNS (ID, TABLENAME, COLNAME, DISPTYPE) VALUES ('" + Guid.NewGuid() + "', '" + Table + "', '" + Column + "', '" + DispType + "')");
        }

        /// <summary>
        /// Walks from the runtime type up through its bases. The first type that declares the name
        /// wins, so a derived field hides a base field of the same name. The result is null both
        /// when no type declares the field and when its value is null.
        /// </summary>
        private static object Field(object Target, string Name)
        {
            for (Type t = Target.GetType(); t != null; t = t.BaseType)
                if (t.GetField(Name, Members) != null) return t.GetField(Name, Members).GetValue(Target);
            return null;
        }

        /// <summary>
        /// The same base-type walk as Field, for methods; Args go straight to Invoke. A name that
        /// no type declares returns null without invoking anything. A type declaring several
        /// overloads of the name makes GetMethod throw AmbiguousMatchException.
        /// </summary>
        private static object Call(object Target, string Method, params object[] Args)
        {
            for (Type t = Target.GetType(); t != null; t = t.BaseType)
                if (t.GetMethod(Method, Members) != null) return t.GetMethod(Method, Members).Invoke(Target, Args);
            return null;
        }

        /// <summary>
        /// 打开业务，选中并双击树节点（节点按文字找）
        /// </summary>
        private static ListMainForm OpenOnNode(string BizID, string NodeText)
        {
            // Show and DoEvents let the screen build its tree. The click and double-click handlers
            // are then called directly with made-up arguments (1 and 2 clicks), as a user's
            // selection of the node would raise them.
            ListMainForm screen = (ListMainForm)CallBiz(BizID);
            screen.Show();
            Application.DoEvents();
            TreeNode node = Find(screen.treeView1.Nodes, NodeText);
            screen.treeView1_NodeMouseClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
            screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
            return screen;
        }

        /// <summary>
        /// 表格中某列为该值的行设为当前行
        /// </summary>
        private static void Focus(ListMainForm Screen, string Column, string Value)
        {
            GridView view = (GridView)Field(Screen, "gridView1");
            // Every row is scanned without stopping, so when several rows match, the last one
            // becomes the focused row. Values are compared by ToString, so a DBNull matches only
            // the empty string.
            for (int i = 0; i < view.RowCount; i++)
                if (view.GetDataRow(i)[Column].ToString() == Value) view.FocusedRowHandle = i;
        }

        /// <summary>
        /// 在表格的单元格里输入并按 Tab 离开
        /// </summary>
        private static void TypeInto(DataGridView Grid, int Row, string Column, string Text)
        {
            Grid.CurrentCell = Grid.Rows[Row].Cells[Column];
            // BeginEdit(true) selects the cell's text, so the assignment replaces it.
            // NotifyCurrentCellDirty marks the cell changed so the Tab commits it.
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = Text;
            Grid.NotifyCurrentCellDirty(true);
            // ProcessDialogKey is protected and is reached by reflection. Tab leaves the cell the
            // way a key press would, committing the edit and moving on, and DoEvents then lets
            // posted handlers run.
            typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Grid, new object[] { Keys.Tab });
            Application.DoEvents();
        }

        private static DataGridView Cells(GridControl Grid)
        {
            // The grid control keeps its inner DataGridView in a private field named "Grid".
            return (DataGridView)Field(Grid, "Grid");
        }

        private static MethodInvoker PlusButton(GridControl Grid)
        {
            // Returns the navigator Append button's inner Button.PerformClick as a delegate.
            // Nothing is clicked until the caller invokes it.
            return ((Button)Field(Grid.EmbeddedNavigator.Buttons.Append, "Face")).PerformClick;
        }

        /// <summary>
        /// 对话框上文字以此开头的按钮，在对话框的消息循环里按下
        /// </summary>
        private static void Press(Form Dialog, string Text)
        {
            // Only the dialog's direct child controls are searched. Every button whose text starts
            // with Text is queued, and StartsWith means "添加" does not match "继续添加".
            foreach (Control c in Dialog.Controls)
                if (c is Button && c.Text.StartsWith(Text))
                    Dialog.BeginInvoke(new MethodInvoker(((Button)c).PerformClick));
        }

        /// <summary>
        /// 选过图片后按图片编辑框的清空按钮
        /// </summary>
        private static void ClearPicture(Form Dialog, string Column)
        {
            BizCommonButtonEditor picture = (BizCommonButtonEditor)Dialog.Controls.Find("ed_" + Column, true)[0];
            // A one-byte picture is set first, so the clear button has a value to remove. The
            // editor is found by its "ed_" name anywhere in the dialog.
            picture.SetValue("图片", new byte[] { 1 });
            Call(picture, "OnClickButton", new EditorButtonObjectInfoArgs(picture.Properties.Buttons[2]));
        }

        private static bool MessageShown()
        {
            // Any open form whose type name contains "MessageBox" counts. The handlers use this to
            // stay out while a message box is up.
            foreach (Form f in Application.OpenForms)
                if (f.GetType().FullName.Contains("MessageBox")) return true;
            return false;
        }

        [Fact]
        public void SafetyMeetingEditSavesTheFieldChangedAndKeepsTheFileAndTheCategory()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_SAF_INDEX (ID, CODE, DESCRIPTION) VALUES ('I1', '01', '例会')");
            // ADDEDFILE is shown as a picture editor, which the dialog checks record.
            DisplayType("BIZ_SAF_MEETING", "ADDEDFILE", "PICTURE");
            ListMainForm screen = OpenOnNode("40FABF60-7D4A-4a6e-BE17-6522842E662C", "例会");
            try
            {
                // One place is taken per dialog round; a third is queued before the edit.
                Queue<string> places = new Queue<string>(new[] { "一号楼", "二号楼" });
                List<string> shown = new List<string>();
                List<string> categories = new List<string>();
                Action<Form> answer = delegate (Form f)
                {
                    DlgSaveBasic dialog = f as DlgSaveBasic;
                    // Tag marks a dialog already answered, so a later call for the same dialog
                    // does nothing.
                    if (dialog == null || dialog.Tag != null) return;
                    dialog.Tag = 1;
                    Control place = dialog.Controls.Find("editorPLACE", true)[0];
                    // The place text is recorded before typing, together with whether the file
                    // editor has the picture type.
                    shown.Add(place.Text + "/" + (((BizCommonButtonEditor)dialog.Controls.Find("editorADDEDFILE", true)[0]).ColDispType == ColTypesEnum.图片));
                    Control category = dialog.Controls.Find("editorOFTYPE", true)[0];
                    categories.Add(category.Text + "/" + category.Enabled);
                    place.Text = places.Dequeue();
                    dialog.btnOk_Click(null, EventArgs.Empty);
                };
                Assert.Empty(ReportTests.ClosingMessages(delegate { screen.ShowAdd(); screen.ShowAdd(); }, answer));

                DataTable first = DACClient.GetDataTable("select * from BIZ_SAF_MEETING where PLACE = '一号楼'");
                // The file bytes are written straight into the stored row. The edit dialog never
                // holds them, so they survive only if the update leaves ADDEDFILE alone.
                first.Rows[0]["ADDEDFILE"] = new byte[] { 1, 2, 3 };
                DACClient.Update(first);
                // Double-clicking the node again reloads the grid so it holds the rows just added.
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(Find(screen.treeView1.Nodes, "例会"), MouseButtons.Left, 2, 0, 0));
                Focus(screen, "PLACE", "一号楼");
                places.Enqueue("三号楼");
                Assert.Empty(ReportTests.ClosingMessages(delegate { screen.UpdateData(); }, answer));

                // The adds open with an empty place and the edit shows the stored one. The file
                // editor has the picture type each time.
                Assert.Equal(new[] { "/True", "/True", "一号楼/True" }, shown.ToArray());
                // The category shows the description 例会 on add but the raw code 01 on edit, and it
                // is disabled every time.
                Assert.Equal(new[] { "例会/False", "例会/False", "01/False" }, categories.ToArray());
                DataTable rows = Rows("select PLACE, OFTYPE, ADDEDFILE from BIZ_SAF_MEETING order by PLACE");
                Assert.Equal(2, rows.Rows.Count);
                // Ordered by PLACE, 三号楼 comes before 二号楼 because 三 (U+4E09) sorts below 二
                // (U+4E8C).
                Assert.Equal("三号楼", rows.Rows[0]["PLACE"]);
                Assert.Equal("01", rows.Rows[0]["OFTYPE"]);
                Assert.Equal(new byte[] { 1, 2, 3 }, rows.Rows[0]["ADDEDFILE"]);
                Assert.Equal("二号楼", rows.Rows[1]["PLACE"]);
            }
            finally
            {
                // Disposing in finally closes the screen even when an assert fails.
                screen.Dispose();
            }
        }

        [Fact]
        public void PersonnelAddsWithFieldsLeftBlankAndUpdatesOne()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_CDR_ORGINFO (ID, CODE, DEPNAME) VALUES ('O1', '01', '工程部')");
            DisplayType("BIZ_CDR_STAFFER", "PHOTO", "PICTURE");
            // The ID column is typed GUID, which the 36-character check below relies on.
            DisplayType("BIZ_CDR_STAFFER", "ID", "GUID");
            ListMainForm screen = OpenOnNode("BD51E8D9-F0BD-469c-866F-6E5B89C28A4C", "工程部");
            try
            {
                Queue<string> names = new Queue<string>(new[] { "张三", "李四" });
                List<string> messages = ReportTests.ClosingMessages(delegate { screen.ShowAdd(); }, delegate (Form f)
                {
                    // The handler skips while a message box is open, leaving that box to
                    // ClosingMessages.
                    if (!(f is FrmInsertOrUpdate) || MessageShown()) return;
                    if (names.Count == 0)
                    {
                        Press(f, "取消");
                        return;
                    }
                    f.Controls.Find("ed_NAME", true)[0].Text = names.Dequeue();
                    ClearPicture(f, "PHOTO");
                    // After 张三 is dequeued one name is left, so 张三 goes with 添加. 李四 then goes with
                    // 继续添加, and the next call, with no names left, cancels.
                    Press(f, names.Count == 1 ? "添加" : "继续添加");
                });
                Assert.Equal(new[] { "添加成功!", "添加成功!" }, messages.ToArray());

                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(Find(screen.treeView1.Nodes, "工程部"), MouseButtons.Left, 2, 0, 0));
                // After the node is chosen again, gridView1's CustomDrawCell must hold a single
                // handler. Repeated node choice must not stack handlers.
                Assert.Single(((Delegate)Field(Field(screen, "gridView1"), "CustomDrawCell")).GetInvocationList());
                Focus(screen, "NAME", "张三");
                // An email and SQLite blob photo bytes are set outside the dialog. The edit then
                // has both to clear.
                Sql("UPDATE BIZ_CDR_STAFFER SET EMAIL = 'zhang@site', PHOTO = X'010203' WHERE NAME = '张三'");
                bool typed = false;
                messages = ReportTests.ClosingMessages(delegate { screen.UpdateData(); }, delegate (Form f)
                {
                    if (!(f is FrmInsertOrUpdate) || MessageShown()) return;
                    // The flag limits the edit to one round; the dialog's next appearance is
                    // cancelled.
                    if (typed)
                    {
                        Press(f, "取消");
                        return;
                    }
                    typed = true;
                    f.Controls.Find("ed_PHONE", true)[0].Text = "66668888";
                    f.Controls.Find("ed_EMAIL", true)[0].Text = "";
                    ClearPicture(f, "PHOTO");
                    Press(f, "更新");
                });
                Assert.Equal(new[] { "更新成功!" }, messages.ToArray());

                // PHONE desc puts 张三 (66668888) first. 李四's phone is null, and SQLite sorts nulls
                // lowest, so it comes last.
                DataTable rows = Rows("select ID, NAME, OFDEP, PHONE, PHOTO, EMAIL from BIZ_CDR_STAFFER order by PHONE desc");
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal("张三", rows.Rows[0]["NAME"]);
                Assert.Equal("66668888", rows.Rows[0]["PHONE"]);
                // The cleared email is stored as null, not as an empty string.
                Assert.Equal(DBNull.Value, rows.Rows[0]["EMAIL"]);
                Assert.Equal("李四", rows.Rows[1]["NAME"]);
                foreach (DataRow row in rows.Rows)
                {
                    // 36 characters is the hyphenated string form of a GUID.
                    Assert.Equal(36, row["ID"].ToString().Length);
                    // Both people are filed under department 01, taken from the chosen node.
                    Assert.Equal("01", row["OFDEP"]);
                    // Both adds cleared the photo and the edit cleared 张三's stored bytes, so every
                    // photo is null.
                    Assert.Equal(DBNull.Value, row["PHOTO"]);
                }
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void ListDesignerSavesEveryColumnAddedToANewList()
        {
            UseLocalServer();
            // Replacing the table's SYS_TABLES row makes 安全目录 the text of its node in the designer
            // tree.
            Sql("DELETE FROM SYS_TABLES WHERE TABLENAME = 'BIZ_SAF_INDEX'");
            Sql("INSERT INTO SYS_TABLES (ID, TABLENAME, DESCRIPTION) VALUES ('T1', 'BIZ_SAF_INDEX', '安全目录')");
            string[] columns = { "ID", "CODE", "DESCRIPTION" };
            foreach (string column in columns)
                DisplayType("BIZ_SAF_INDEX", column, "");
            // IsAssignableFrom asserts that CallBiz returned a Form and hands it back typed.
            Form screen = Assert.IsAssignableFrom<Form>(CallBiz("787743F8-A6A3-4f59-98C4-A8ECAB496F46"));
            try
            {
                screen.Show();
                ((TabControl)Field(screen, "tabControl")).SelectedIndex = 1;
                Call(screen, "New");
                TreeView tree = (TreeView)Field(screen, "TreeOperation");
                TreeNode table = Find(tree.Nodes, "安全目录");
                // The table node is expanded before its column nodes are looked up.
                table.Expand();
                foreach (string column in columns)
                    Call(screen, "TreeOperation_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(Find(table.Nodes, column), MouseButtons.Left, 2, 0, 0));

                // The name dialog is answered by setting its description and an OK result, which
                // closes a modal form.
                List<string> messages = ReportTests.ClosingMessages(delegate { Call(screen, "SaveGridView"); }, delegate (Form f)
                {
                    if (f.GetType().Name != "FormListName") return;
                    ((TextBox)Field(f, "txb_DescrIption")).Text = "安全目录列表";
                    f.DialogResult = DialogResult.OK;
                });
                Assert.Equal(new[] { "数据保存成功！" }, messages.ToArray());
                string expression = Rows("select EXPRESSION from SYS_LISTINPUT where DESCRIPTION = '安全目录列表'").Rows[0][0].ToString();
                foreach (string column in columns)
                    Assert.Contains("<TAG> BIZ_SAF_INDEX." + column + "</TAG>", expression);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void ListDataAddsRowsAfterAQueryThatFailed()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_SAF_INDEX (ID, CODE, DESCRIPTION) VALUES ('I1', '01', '例会')");
            // A list with PLACE and OFTYPE items whose relation column is OFTYPE.
            Sql("INSERT INTO SYS_LISTINPUT (ID, DESCRIPTION, TREENAME, INPUTTAGER, RELATIONCOL, EXPRESSION) VALUES ('L1', '会议列表', 'SAFEMNGTREE', '@SAFEMNG', 'BIZ_SAF_MEETING.OFTYPE', " +
                "'<MARKER_INPUT><ITEM_ACTION><TAG>BIZ_SAF_MEETING.PLACE</TAG><X>0</X><Y>0</Y><W>100</W><H>0</H></ITEM_ACTION><ITEM_ACTION><TAG>BIZ_SAF_MEETING.OFTYPE</TAG><X>0</X><Y>1</Y><W>100</W><H>0</H></ITEM_ACTION></MARKER_INPUT>')");
            // Deleting first leaves this business ID with exactly one parameter, the list L1.
            Sql("DELETE FROM SYS_BIZPARAMETER WHERE BIZID = '4FB2312F-EA67-4db3-A191-5C5B1C1E71D6'");
            Sql("INSERT INTO SYS_BIZPARAMETER (ID, BIZID, PARAMETER) VALUES ('P1', '4FB2312F-EA67-4db3-A191-5C5B1C1E71D6', 'L1')");
            Form screen = Assert.IsAssignableFrom<Form>(CallBiz("4FB2312F-EA67-4db3-A191-5C5B1C1E71D6"));
            try
            {
                screen.Show();
                TreeView tree = (TreeView)Field(screen, "treeView1");
                // The chosen 例会 node supplies the code that new rows take for OFTYPE.
                tree.SelectedNode = Find(tree.Nodes, "例会");
                ReportTests.ClosingMessages(delegate { Call(screen, "select_Click", null, EventArgs.Empty); }, delegate (Form f)
                {
                    TextDialog query = f as TextDialog;
                    if (query == null) return;
                    // "PLACE =" is an incomplete condition, so this is the query that fails.
                    query.ReturnValue = "PLACE =";
                    query.DialogResult = DialogResult.OK;
                });
                Call(screen, "add_Click", null, EventArgs.Empty);
                Call(screen, "add_Click", null, EventArgs.Empty);

                DataTable rows = Rows("select OFTYPE from BIZ_SAF_MEETING");
                Assert.Equal(2, rows.Rows.Count);
                // The second added row still gets the node's code 01 after the failed query. The
                // select has no ORDER BY, so row order is the database's.
                Assert.Equal("01", rows.Rows[1]["OFTYPE"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void RelationGridTakesTabOutOfAnEditedCell()
        {
            UseLocalServer();
            ListMainForm screen = (ListMainForm)CallBiz("ecc04158-dae5-479d-b297-b3c5c4123c4f");
            try
            {
                screen.Show();
                // ShowAdd runs before the grid is focused here; the next test does the reverse.
                screen.ShowAdd();
                DataGridView cells = Cells((GridControl)Field(screen, "gridControl1"));
                cells.Focus();
                // Each Tab commits its cell, so the new row is saved with both columns.
                TypeInto(cells, 0, "FIRSTTBLCOL", "CODE");
                TypeInto(cells, 0, "SECONDTBLCOL", "OFTYPE");

                DataTable rows = Rows("select FIRSTTBLCOL, SECONDTBLCOL from SYS_TBLRELAION");
                Assert.Equal("CODE", rows.Rows[0]["FIRSTTBLCOL"]);
                Assert.Equal("OFTYPE", rows.Rows[0]["SECONDTBLCOL"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void RelationGridSendsAnEditThatWasNotSavedWithTheNext()
        {
            UseLocalServer();
            ListMainForm screen = (ListMainForm)CallBiz("ecc04158-dae5-479d-b297-b3c5c4123c4f");
            try
            {
                screen.Show();
                DataGridView cells = Cells((GridControl)Field(screen, "gridControl1"));
                cells.Focus();
                screen.ShowAdd();
                TypeInto(cells, 0, "FIRSTTBLCOL", "CODE");
                screen.ShowAdd();
                TypeInto(cells, 1, "FIRSTTBLCOL", "NAME");
                // the table is out of reach while the first row's edit is saved
                Sql("ALTER TABLE SYS_TBLRELAION RENAME TO SYS_TBLRELAION_AWAY");
                // This save cannot reach the table, so row 0's second column stays unsent.
                TypeInto(cells, 0, "SECONDTBLCOL", "OFTYPE");
                Sql("ALTER TABLE SYS_TBLRELAION_AWAY RENAME TO SYS_TBLRELAION");
                // The edit to row 1 must carry row 0's pending change with it once the table is
                // back.
                TypeInto(cells, 1, "SECONDTBLCOL", "DESCRIPTION");

                // CODE sorts before NAME, so row 0 is CODE with OFTYPE and row 1 is NAME with
                // DESCRIPTION.
                DataTable rows = Rows("select FIRSTTBLCOL, SECONDTBLCOL from SYS_TBLRELAION order by FIRSTTBLCOL");
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal("OFTYPE", rows.Rows[0]["SECONDTBLCOL"]);
                Assert.Equal("DESCRIPTION", rows.Rows[1]["SECONDTBLCOL"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void DefaultDictionaryAddsRowsWithThePlusButtonBeforeAnyNodeIsChosen()
        {
            UseLocalServer();
            ListMainForm screen = (ListMainForm)CallBiz("31485322-C00B-414b-80AE-343C144FA14E");
            try
            {
                screen.Show();
                // The first toolbar item is the load-all button. LoadAll is called directly, with
                // no node chosen.
                Assert.Equal("加载全部数据", screen.MyToolStrip.Items[0].Text);
                screen.LoadAll();
                GridControl grid = (GridControl)Field(screen, "gridControl1");
                DataGridView cells = Cells(grid);
                foreach (string column in new[] { "PLACE", "MOTIF" })
                {
                    // The Append click makes the new row current, and TypeInto takes its index
                    // from CurrentCell.
                    PlusButton(grid)();
                    TypeInto(cells, cells.CurrentCell.RowIndex, "TABLENAME", "BIZ_SAF_MEETING");
                    TypeInto(cells, cells.CurrentCell.RowIndex, "COLNAME", column);
                }

                // MOTIF sorts before PLACE, so the rows come back in that order.
                DataTable rows = Rows("select TABLENAME, COLNAME from SYS_COLDFT order by COLNAME");
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal("MOTIF", rows.Rows[0]["COLNAME"]);
                Assert.Equal("BIZ_SAF_MEETING", rows.Rows[1]["TABLENAME"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void GlobalVariablesSaveEachRowTypedOnce()
        {
            UseLocalServer();
            Cyroto.Norm.UniversalNorm.GlobalFields dialog = new Cyroto.Norm.UniversalNorm.GlobalFields();
            try
            {
                dialog.Show();
                GridControl groups = (GridControl)Field(dialog, "grid_Groups");
                GridControl fields = (GridControl)Field(dialog, "grid_Fields");
                foreach (string code in new[] { "G1", "G2" })
                {
                    PlusButton(groups)();
                    TypeInto(Cells(groups), Cells(groups).CurrentCell.RowIndex, "SYSTEM_DEFAULT_NORM_CODE", code);
                    // Each group is typed with two Tabs, and each Tab commits; the asserts require
                    // one row per group, not one per commit.
                    TypeInto(Cells(groups), Cells(groups).CurrentCell.RowIndex, "COL_NRM_FIELDSNAME", "分组" + code);
                }
                // Moving back to the first group's row makes G1 the group the new variable is
                // filed under. DoEvents lets the selection handlers run.
                Cells(groups).CurrentCell = Cells(groups).Rows[0].Cells[0];
                Application.DoEvents();
                PlusButton(fields)();
                TypeInto(Cells(fields), Cells(fields).CurrentCell.RowIndex, "COL_NRM_DETAILNAME", "V1");
                TypeInto(Cells(fields), Cells(fields).CurrentCell.RowIndex, "COL_NRM_CURRENTDATA", "100");
                Call(dialog, "button_OK_Click", null, EventArgs.Empty);

                DataTable rows = Rows("select SYSTEM_DEFAULT_NORM_CODE, COL_NRM_FIELDSNAME from BIZ_NRM_GLOABLEFIELDS order by SYSTEM_DEFAULT_NORM_CODE");
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal("分组G2", rows.Rows[1]["COL_NRM_FIELDSNAME"]);
                DataTable variables = Rows("select COL_NRM_FILEDTYPE, COL_NRM_DETAILNAME, COL_NRM_CURRENTDATA from BIZ_NRM_FIELDSDETAIL");
                Assert.Equal(1, variables.Rows.Count);
                // The variable's type column holds the code of its group, G1.
                Assert.Equal(new object[] { "G1", "V1", "100" }, variables.Rows[0].ItemArray);
            }
            finally
            {
                dialog.Dispose();
            }
        }

        [Fact]
        public void SheetRenameKeepingItsOwnNameSavesWithoutTheDuplicateWarning()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_CDR_PRJSHEET (ID, CODE, MODE) VALUES ('S1', '01', '甲')");
            using (DlgSaveBasic dialog = new DlgSaveBasic())
            {
                // The dialog runs against BIZ_CDR_PRJSHEET with Mode as its only displayed column.
                // SaveOrderByID points it at the existing row S1, whose MODE is already 甲.
                dialog.IsRunDialog = true;
                dialog.TableName = "BIZ_CDR_PRJSHEET";
                dialog.DisplayColumns = new System.Collections.Specialized.StringCollection();
                dialog.DisplayColumns.Add("Mode");
                dialog.NotCopyColumns.Add("Mode", "表单名称");
                dialog.SaveOrderByID = "S1";
                // The value table uses the column names the dialog reads, and the value is the
                // row's own name 甲.
                DataTable values = new DataTable();
                values.Columns.Add("ColName");
                values.Columns.Add("DislayText");
                values.Columns.Add("Value");
                values.Rows.Add("Mode", "甲", "甲");
                DialogResult result = DialogResult.None;
                List<string> shown = ReportTests.ClosingMessages(delegate { result = dialog.ShowDialogEx(values); }, delegate (Form f)
                {
                    if (f != dialog || MessageShown()) return;
                    // Press only queues the click, so Tag is already 1 when it runs. If the dialog
                    // shows up again, it is cancelled instead of confirmed.
                    Press(dialog, dialog.Tag == null ? "确定" : "取消");
                    dialog.Tag = 1;
                });
                // Saving a name equal to the row's own must show no warning and end with OK.
                Assert.Empty(shown);
                Assert.Equal(DialogResult.OK, result);
            }
        }
    }
}

/*
 * 系统设计's 人员卡片 (065 CardDesigner on 270's design surface) and 方法设计器 (090 FuntionDesignDialog) as the menu
 * opens them: a card item chosen by a click on it takes a formula and comes back with it, and a cell method
 * filed with typed parameters opens in 012's method dialog with one input a parameter.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Opens two system-design screens as the menu does and checks that formulas and methods
    /// survive a round trip. OpenMenuItems prepares a local session with the client cache and role
    /// type 0, and Get reads private properties or fields by name to reach controls inside the
    /// designers. One test places a card item, chooses it with a simulated mouse press, gives it a
    /// formula, then saves and reopens the card. The other two build a method dialog and check the
    /// call text it returns.
    /// </summary>
    [Collection("Server")]
    public class DesignerFormulasTests
    {
        /// <summary>
        /// Public and non-public instance members, so Get and GetMethod reach private controls and
        /// handlers.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static void OpenMenuItems()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // 以管理员登录时的角色打开菜单项
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
        }

        private static object Get(object o, string name)
        {
            PropertyInfo p = o.GetType().GetProperty(name, Any);
            // A property of that name wins over a field; when neither exists GetField returns null
            // and the call throws NullReferenceException.
            return p != null ? p.GetValue(o, null) : o.GetType().GetField(name, Any).GetValue(o);
        }

        [Fact]
        public void CardItemClickedOnKeepsItsFormulaThroughSaveAndOpen()
        {
            OpenMenuItems();
            const string card = "5e1f0a00-0000-4000-8000-000000000061";
            // Deleting the stored long-data file makes the card open as never saved.
            File.Delete(Path.Combine(Path.Combine(ClientLoginInfos.ClientLoginInfo.LocalStartPath, "longdata"), "SYS_SOLCONTENT_FCONTENT_" + card + ".dat"));
            Control designer = (Control)Agent.OpenRuntime(card);
            Form host = new Form();
            designer.Dock = DockStyle.Fill;
            host.Controls.Add(designer);
            host.Show();
            // 菜单项停靠后发来 @OPEN（卡片尚未保存过）
            CyrotoMessage message = new CyrotoMessage();
            message.ID = card;
            message.TypeFlag = "@OPEN";
            ReportTests.ClosingMessages(delegate { ((IMessage)designer).InvokeMessage(message); });
            object hostControl = Get(designer, "ctl_Host");
            // 指标类型 → 业务表 lists the business tables
            Assert.NotEqual(0, ((TreeView)Get(hostControl, "treeCol")).Nodes[0].Nodes[0].Nodes.Count);

            Type cardItem = Agent.GetType("Cyroto.Client.InputItems.dll", "Cyroto.Client.InputItems.CardItem");
            // AddControl places a new CardItem at 0,0 on the host; the binding and Name then tie
            // it to BIZ_PSN_BASEINFO.AGE, the name the reopened card is searched by.
            Control item = (Control)hostControl.GetType().GetMethod("AddControl", new Type[] { typeof(Type), typeof(int), typeof(int) }).Invoke(hostControl, new object[] { cardItem, 0, 0 });
            cardItem.GetProperty("BindColumns").SetValue(item, "BIZ_PSN_BASEINFO.AGE", null);
            item.Name = "BIZ_PSN_BASEINFO.AGE";
            // DoEvents lets the new item create its child controls and handles before the click.
            Application.DoEvents();
            // a click on the item's input box chooses the item
            Control box = (Control)Get(item, "FirstTextBox");
            // 0x0201 is the Windows left-button-down message; it is built for the box's last child
            // control and handed straight to the surface's message filter.
            Message down = Message.Create(box.Controls[box.Controls.Count - 1].Handle, 0x0201, IntPtr.Zero, IntPtr.Zero);
            ((IMessageFilter)Get(hostControl, "surface")).PreFilterMessage(ref down);
            // The press must make the item the primary selection, and the formula is then set on
            // that item.
            Assert.Same(item, Get(hostControl, "PrimarySelectedControl"));
            cardItem.GetProperty("EditorFormular").SetValue(item, "<CONDITION><CODE>MyAvg(3,5)</CODE></CONDITION>", null);

            message.TypeFlag = "@SAVE";
            // Saving and then reopening must each give an empty result from ClosingMessages.
            Assert.Empty(ReportTests.ClosingMessages(delegate { ((IMessage)designer).InvokeMessage(message); }));
            message.TypeFlag = "@OPEN";
            Assert.Empty(ReportTests.ClosingMessages(delegate { ((IMessage)designer).InvokeMessage(message); }));
            // Find without child search looks only among the container form's direct controls, and
            // exactly one of them must carry the item's name.
            Control opened = Assert.Single(((Form)Get(hostControl, "ContainerForm")).Controls.Find("BIZ_PSN_BASEINFO.AGE", false));
            Assert.Equal("<CONDITION><CODE>MyAvg(3,5)</CODE></CONDITION>", Get(opened, "EditorFormular"));
            // the right-click menu, emptied by the opening, offers the item's formulas again
            ContextMenuStrip menu = (ContextMenuStrip)Get(hostControl, "Menu_Main");
            menu.Show(host, 0, 0);
            // Once the menu is shown, its entry at index 6 must be 计算公式.
            Assert.Equal("计算公式", menu.Items[6].Text);
            menu.Close();
            host.Close();
        }

        [Fact]
        public void MethodWithTypedParametersOpensInTheFormulasMethodDialog()
        {
            OpenMenuItems();
            Form designer = null;
            ReportTests.ClosingMessages(delegate
            {
                // Every step runs inside ClosingMessages, whose result this test does not check.
                designer = (Form)Agent.OpenRuntime("5e1f0a00-0000-4000-8000-000000000041");
                ((TextBox)Get(designer, "textBox1")).Text = "MyAvg";
                ((TextBox)Get(designer, "textBox2")).Text = "两数平均";
                // 参数类型 offers the parameter types; two parameters of the first (任意值)
                IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView view = (IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView)Get(designer, "gridView1");
                object anyValue = ((IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemComboBox)view.Columns[0].ColumnEdit).Items[0];
                Assert.Equal("任意值", anyValue.ToString());
                DataTable parameters = (DataTable)((IS.VELVETO.WinUI.DataExpress.Grid.GridControl)Get(designer, "gridControl1")).DataSource;
                parameters.Rows.Add(anyValue, "first", "", 0, 0);
                parameters.Rows.Add(anyValue, "second", "", 0, 0);
                // The private handler files the method into SYS_CELLMETHOD, where its row is read
                // back below.
                designer.GetType().GetMethod("button1_Click", Any).Invoke(designer, new object[] { null, EventArgs.Empty });
            });
            DataRow row = Rows("select MTHDNAME, DESCRIPTION, PARAMETRERS from SYS_CELLMETHOD where MTHDNAME = 'MyAvg'").Rows[0];

            // 公式对话框双击方法时打开的方法对话框：一个参数一个输入框，确定后写出调用
            Type dialogType = Agent.GetType("Cyroto.LangueHelper.dll", "Cyroto.LangueHelper.MthdDialog");
            // The dialog is built from the filed name, description and parameter text.
            Form dialog = (Form)Activator.CreateInstance(dialogType, row["MTHDNAME"].ToString(), row["DESCRIPTION"].ToString(), row["PARAMETRERS"].ToString());
            dialog.Show();
            Control.ControlCollection items = ((Panel)Get(dialog, "panel1")).Controls;
            // One input panel per filed parameter, so two.
            Assert.Equal(2, items.Count);
            ((Control)Get(items[0], "buttonEdit1")).Text = "3";
            ((Control)Get(items[1], "buttonEdit1")).Text = "5";
            dialogType.GetMethod("button_OK_Click", Any).Invoke(dialog, new object[] { null, EventArgs.Empty });
            // Worked result: the inputs 3 and 5 become MyAvg(3,5), joined by a comma with no
            // spaces.
            Assert.Equal("MyAvg(3,5)", Get(dialog, "ReturnValue"));
        }

        [Fact]
        public void MethodDialogTakesANumberTypedWithATrailingDot()
        {
            OpenMenuItems();
            // 任意值参数输入“3.”（末尾带点）后确定，原样写出调用
            Type dialogType = Agent.GetType("Cyroto.LangueHelper.dll", "Cyroto.LangueHelper.MthdDialog");
            // Parameter text with a single parameter of type ALL, so the panel holds one input.
            Form dialog = (Form)Activator.CreateInstance(dialogType, "MyAvg", "两数平均", "<PARAMETERS><PARAMETER><PTYPE>ALL</PTYPE><PDESC>first</PDESC></PARAMETER></PARAMETERS>");
            dialog.Show();
            ((Control)Get(((Panel)Get(dialog, "panel1")).Controls[0], "buttonEdit1")).Text = "3.";
            dialogType.GetMethod("button_OK_Click", Any).Invoke(dialog, new object[] { null, EventArgs.Empty });
            // The trailing dot is kept as typed, giving MyAvg(3.).
            Assert.Equal("MyAvg(3.)", Get(dialog, "ReturnValue"));
        }
    }
}

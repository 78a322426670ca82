/*
 * Keeps a table of plug-in registrations, each tied to an event group, an event and a
 * before-or-after run time. On load it builds a tree whose leaf nodes carry a Selection holding
 * those three keys, taken from the rows NormUtility.GetDllClass derives from CommandsTable.
 * Selecting a leaf binds the grid to RegDllTable once and filters it to that leaf's keys. Add,
 * Modi and Del edit the table through a DllInfoForm dialog or a confirm prompt and commit each
 * change at once with AcceptChanges. OK and Cancel only set DialogResult and close, so edits
 * already made stay in RegDllTable either way.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.XPath;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class RegDlls : Cyroto.Bases.CyrotoForm
    {
        /// <summary>
        /// Builds the designer controls, then swaps in the toolbar icons from IcoResource.
        /// </summary>
        public RegDlls()
        {
            InitializeComponent();

            // These assignments must follow InitializeComponent, which sets the designer's own
            // images and Magenta transparency and would otherwise overwrite them.
            toolStripButton_Add.ImageTransparentColor = Color.White;
            toolStripButton_Add.Image = Cyroto.Client.Resources.IcoResource.Add;

            toolStripButton_Modi.ImageTransparentColor = Color.Magenta;
            toolStripButton_Modi.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_TextBox;

            toolStripButton_Del.ImageTransparentColor = Color.White;
            toolStripButton_Del.Image = Cyroto.Client.Resources.IcoResource.del;

            toolStripButton_GoUpper.ImageTransparentColor = Color.White;
            toolStripButton_GoUpper.Image = Cyroto.Client.Resources.IcoResource.UpLoad;

            toolStripButton_GoLower.ImageTransparentColor = Color.White;
            toolStripButton_GoLower.Image = Cyroto.Client.Resources.IcoResource.DownLoad;

            toolStripButton_OK.ImageTransparentColor = Color.Magenta;
            toolStripButton_OK.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_TrustManagerOKSm;

            toolStripButton_Cancel.ImageTransparentColor = Color.Magenta;
            toolStripButton_Cancel.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_ImageInError;
        }
        /// <summary>
        /// 注册的Dll的绑定表
        /// </summary>
        private DataTable _RegDlls = null;
        /// <summary>
        /// 注册的Dll的绑定表
        /// </summary>
        public DataTable RegDllTable
        {
            // Built lazily: if no table was assigned before first use, the INTERFACES table of the
            // structure from NormUtility.GetMainSubUIStruct is used, and the same instance is
            // returned on every later call.
            get 
            {
                if (_RegDlls == null)
                {
                    DataSet ds = NormUtility.GetMainSubUIStruct();
                    _RegDlls = ds.Tables["INTERFACES"];
                }
                return _RegDlls; 
            }
            set 
            { 
                _RegDlls = value; 
            }
        }
        /// <summary>
        /// Read only in LoadTreeType, which runs on Load, so it has to be assigned before the
        /// dialog is shown for the tree to reflect it.
        /// </summary>
        private DataTable _CommandsTable;
        /// <summary>
        /// 指令定义表
        /// </summary>
        public DataTable CommandsTable
        {
            get { return _CommandsTable; }
            set { _CommandsTable = value; }
        }

        /// <summary>
        /// The tree is filled here rather than in the constructor so that CommandsTable, set after
        /// construction, is already available.
        /// </summary>
        private void RegDlls_Load(object sender, EventArgs e)
        {
            LoadTreeType();
        }

        private void LoadTreeType()
        {
            // 绑定相关树型图...
            ImageList imgs = new ImageList();
            // Image order sets the indexes used below: 0 root, 1 group, 2 before, 3 after, 4 event
            // leaf.
            imgs.Images.Add(Cyroto.Client.Resources.IcoResource.server);
            imgs.Images.Add(Cyroto.Client.Resources.IcoResource.Forlder);
            imgs.Images.Add(Cyroto.Client.Resources.IcoResource.First);
            imgs.Images.Add(Cyroto.Client.Resources.IcoResource.Last);
            imgs.Images.Add(Cyroto.Client.Resources.IcoResource.dll);
            this.treeView_DLLType.ImageList = imgs;

            treeView_DLLType.Nodes.Clear();
            TreeNode node0 = new TreeNode("插件类型", 0, 0);
            Cyroto.Client.Selection selection = new Cyroto.Client.Selection();
            // Every node gets a Selection tag, which AfterSelect and Add cast without a null
            // check.
            selection.TypeFlag = "@TOPNODE";
            node0.Tag = selection;
            treeView_DLLType.Nodes.Add(node0);

            TreeNode node1 = new TreeNode("系统事件", 1, 1);
            selection = new Cyroto.Client.Selection();
            selection.TypeFlag = "@SYSEVENT";
            node1.Tag = selection;
            node0.Nodes.Add(node1);

            // On a run-time node Flag holds the event group and Value the run time; leaves move
            // the run time to Value1 and put the event value in Value.
            TreeNode timeNode = new TreeNode("执行前", 2, 2);
            selection = new Cyroto.Client.Selection();
            selection.TypeFlag = "@INVOKETIME";
            selection.Flag = "@SYSEVENT";
            selection.Value = "@BEFORE";
            timeNode.Tag = selection;
            node1.Nodes.Add(timeNode);

            DataTable dllEventcdt = NormUtility.GetDllClass(this.CommandsTable);
            // Filter keeps only system events and the sort string orders them by INDEX ascending,
            // so the tree order follows each event's INDEX.
            DataRow[] drs = dllEventcdt.Select("ISSYS=true", "INDEX");
            for (int i = 0; i < drs.Length; i++)
            {
                string eventName = drs[i]["NAME"].ToString();
                string eventValue = drs[i]["VALUE"].ToString();
                TreeNode eventNode = new TreeNode(eventName, 4, 4);
                selection = new Cyroto.Client.Selection();
                // Leaf keys map to grid columns: Flag to EVENTTYPE, Value to EVENT, Value1 to
                // INVOKETIME.
                selection.TypeFlag = "@EVENT";
                selection.Flag = "@SYSEVENT";
                selection.Value = eventValue;
                selection.Value1 = "@BEFORE";
                eventNode.Tag = selection;
                timeNode.Nodes.Add(eventNode);
            }

            timeNode = new TreeNode("执行后", 3, 3);
            selection = new Cyroto.Client.Selection();
            selection.TypeFlag = "@INVOKETIME";
            selection.Flag = "@SYSEVENT";
            selection.Value = "@AFTER";
            timeNode.Tag = selection;
            node1.Nodes.Add(timeNode);

            // The same system-event rows are listed again, so every event appears under both the
            // before and the after node.
            drs = dllEventcdt.Select("ISSYS=true", "INDEX");
            for (int i = 0; i < drs.Length; i++)
            {
                string eventName = drs[i]["NAME"].ToString();
                string eventValue = drs[i]["VALUE"].ToString();
                TreeNode eventNode = new TreeNode(eventName, 4, 4);
                selection = new Cyroto.Client.Selection();
                selection.TypeFlag = "@EVENT";
                selection.Flag = "@SYSEVENT";
                selection.Value = eventValue;
                selection.Value1= "@AFTER";
                eventNode.Tag = selection;
                timeNode.Nodes.Add(eventNode);
            }

            // Same layout as the system branch, but filled from rows with ISSYS false.
            TreeNode node2 = new TreeNode("用户事件", 1, 1);
            selection = new Cyroto.Client.Selection();
            selection.TypeFlag = "@USEREVENT";
            node2.Tag = selection;
            node0.Nodes.Add(node2);

            timeNode = new TreeNode("执行前", 2, 2);
            selection = new Cyroto.Client.Selection();
            selection.TypeFlag = "@INVOKETIME";
            selection.Flag = "@USEREVENT";
            selection.Value = "@BEFORE";
            timeNode.Tag = selection;
            node2.Nodes.Add(timeNode);

            dllEventcdt = NormUtility.GetDllClass(this.CommandsTable);
            drs = dllEventcdt.Select("ISSYS=false", "INDEX");
            for (int i = 0; i < drs.Length; i++)
            {
                string eventName = drs[i]["NAME"].ToString();
                string eventValue = drs[i]["VALUE"].ToString();
                TreeNode eventNode = new TreeNode(eventName, 4, 4);
                selection = new Cyroto.Client.Selection();
                selection.TypeFlag = "@EVENT";
                selection.Flag = "@USEREVENT";
                selection.Value = eventValue;
                selection.Value1 = "@BEFORE";
                eventNode.Tag = selection;
                timeNode.Nodes.Add(eventNode);
            }

            timeNode = new TreeNode("执行后", 3, 3);
            selection = new Cyroto.Client.Selection();
            selection.TypeFlag = "@INVOKETIME";
            selection.Flag = "@USEREVENT";
            selection.Value = "@AFTER";
            timeNode.Tag = selection;
            node2.Nodes.Add(timeNode);

            drs = dllEventcdt.Select("ISSYS=false", "INDEX");
            for (int i = 0; i < drs.Length; i++)
            {
                string eventName = drs[i]["NAME"].ToString();
                string eventValue = drs[i]["VALUE"].ToString();
                TreeNode eventNode = new TreeNode(eventName, 4, 4);
                selection = new Cyroto.Client.Selection();
                selection.TypeFlag = "@EVENT";
                selection.Flag = "@USEREVENT";
                selection.Value = eventValue;
                selection.Value1 = "@AFTER";
                eventNode.Tag = selection;
                timeNode.Nodes.Add(eventNode);
            }
        }

        /// <summary>
        /// Only event leaves change the grid; selecting any other node leaves the previous binding
        /// and filter as they were.
        /// </summary>
        private void treeView_DLLType_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode tn = e.Node;
            Cyroto.Client.Selection selection = tn.Tag as Cyroto.Client.Selection;
            if (selection.TypeFlag != "@EVENT")
            {
                return;
            }

            // Binding and column setup run once, on the first leaf selected, because DataSource
            // stays set from then on.
            if (Cell.DataSource == null)
            {
                Cell.DataSource = RegDllTable;

                GridView_Cell.Columns["INDEX"].Caption = "执行顺序";
                GridView_Cell.Columns["INDEX"].Width = 120;
                GridView_Cell.Columns["DESCRIPTION"].Caption = "描述";
                GridView_Cell.Columns["DESCRIPTION"].Width = 120;
                GridView_Cell.Columns["DLLNAME"].Caption = "文件名称";
                GridView_Cell.Columns["DLLNAME"].Width = 120;
                GridView_Cell.Columns["CLASSNAME"].Caption = "类名称";
                GridView_Cell.Columns["CLASSNAME"].Width = 120;
                GridView_Cell.Columns["METHODNAME"].Caption = "函数名称";
                GridView_Cell.Columns["METHODNAME"].Width = 120;
                GridView_Cell.Columns["EVENTTYPE"].Caption = "所在事件类型";
                // Key and content columns get zero width so they are hidden but still present,
                // which lets the filters below act on them.
                GridView_Cell.Columns["EVENTTYPE"].MinWidth = 0;
                GridView_Cell.Columns["EVENTTYPE"].Width = 0;
                GridView_Cell.Columns["EVENT"].Caption = "所在事件";
                GridView_Cell.Columns["EVENT"].MinWidth = 0;
                GridView_Cell.Columns["EVENT"].Width = 0;
                GridView_Cell.Columns["INVOKETIME"].Caption = "执行时间";
                GridView_Cell.Columns["INVOKETIME"].MinWidth = 0;
                GridView_Cell.Columns["INVOKETIME"].Width = 0;
                GridView_Cell.Columns["TYPEFLAG"].Caption = "插件类型";
                GridView_Cell.Columns["TYPEFLAG"].MinWidth = 0;
                GridView_Cell.Columns["TYPEFLAG"].Width = 0;
                GridView_Cell.Columns["CONTENTS"].Caption = "代码内容";
                GridView_Cell.Columns["CONTENTS"].MinWidth = 0;
                GridView_Cell.Columns["CONTENTS"].Width = 0;
                GridView_Cell.Columns["ID"].MinWidth = 0;
                GridView_Cell.Columns["ID"].Width = 0;
            }

            string cmdgroup = selection.Flag;
            string cmdconstraint = selection.Value;
            string invoketime = selection.Value1;

            // The three column filters together narrow the grid to one leaf; for example, user
            // event X before gives EVENTTYPE = '@USEREVENT', EVENT = 'X' and INVOKETIME =
            // '@BEFORE'.
            GridView_Cell.Columns["EVENTTYPE"].FilterInfo = new IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnFilterInfo(
                    IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnFilterType.Custom, "", "EVENTTYPE = '" + cmdgroup + "'", "");
            GridView_Cell.Columns["EVENT"].FilterInfo = new IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnFilterInfo(
                    IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnFilterType.Custom, "", "EVENT = '" + cmdconstraint + "'", "");
            GridView_Cell.Columns["INVOKETIME"].FilterInfo = new IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnFilterInfo(
                    IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnFilterType.Custom, "", "INVOKETIME = '" + invoketime + "'", "");
            // 排序
            GridView_Cell.Columns["INDEX"].SortOrder = IS.VELVETO.WinUI.DataExpress.ColumnSortOrder.Ascending;
        }

        /// <summary>
        /// Dispatches on the string Tag each button receives in the designer; items without a Tag
        /// are ignored.
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            object objtag = e.ClickedItem.Tag;
            if (objtag == null) { return; }
            string cmdFlag = objtag.ToString();

            if (cmdFlag == "@ADD") { Add(); }
            if (cmdFlag == "@MODI") { Modi(); }
            if (cmdFlag == "@DEL") { Del(); }

            // DialogResult is set before Close so a caller's ShowDialog returns it.
            if (cmdFlag == "@OK")
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (cmdFlag == "@CANCEL")
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// Adds a registration under the selected event leaf, proposing the next free run order
        /// within that leaf.
        /// </summary>
        private void Add()
        {
            TreeNode tn = treeView_DLLType.SelectedNode;
            if (tn == null) { return; }

            Cyroto.Client.Selection selection = tn.Tag as Cyroto.Client.Selection;
            if (selection.TypeFlag != "@EVENT")
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请在事件的节点下注册插件（选中事件节点）！");
                return;
            }

            string cmdgroup = selection.Flag;
            string cmdconstraint = selection.Value;
            string invoketime = selection.Value1;

            // Same three keys as the grid filter, so the maximum is taken only over rows of this
            // leaf.
            string expr = "EVENTTYPE = '" + cmdgroup + "' AND EVENT = '" + cmdconstraint + "' AND  INVOKETIME = '" + invoketime + "'";

            int index = 1;
            // MAX over no matching rows yields DBNull rather than null, whose text does not parse,
            // so index stays 1; with existing orders 1 and 3 the result is 3 and index becomes 4.
            object obx = RegDllTable.Compute("MAX(INDEX)", expr);
            if (obx != null)
            {
                int outi;
                bool bln = int.TryParse(obx.ToString(),out outi);
                if (bln)
                {
                    index = outi + 1;
                }
            }

            DllInfoForm dlg = new DllInfoForm();
            dlg.numericUpDown_INDEX.Value = index;
            dlg.textBox_EVENTTYPE.Text = cmdgroup;
            dlg.textBox_EVENT.Text = cmdconstraint;
            dlg.textBox_INVOKETIME.Text = invoketime;
            dlg.ShowDialog();

            // Closing the dialog any other way adds nothing.
            if (dlg.DialogResult != DialogResult.OK) { return; }

            DataRow dr = RegDllTable.NewRow();

            // A new GUID string gives each row its own ID, independent of INDEX, which may repeat.
            dr["ID"] = Guid.NewGuid().ToString();
            dr["INDEX"] = dlg.numericUpDown_INDEX.Value;
            dr["DESCRIPTION"] = dlg.textBox_DESCRIPTION.Text;
            dr["DLLNAME"] = dlg.textBox_DLLNAME.Text;
            dr["CLASSNAME"] = dlg.textBox_CLASSNAME.Text;
            dr["METHODNAME"] = dlg.textBox_METHODNAME.Text;

            dr["EVENTTYPE"] = cmdgroup;
            dr["EVENT"] = cmdconstraint;
            dr["INVOKETIME"] = invoketime;
            dr["TYPEFLAG"] = dlg.comboBox_TYPEFLAG.Text;
            dr["CONTENTS"] = dlg.textBox_CONTENTS.Text;

            RegDllTable.Rows.Add(dr);
            // Commits at once, so the new row is stored as unchanged rather than as added.
            RegDllTable.AcceptChanges();
        }
        /// <summary>
        /// Edits the focused grid row in place through the same dialog Add uses.
        /// </summary>
        private void Modi()
        {
            int rowHandle = GridView_Cell.FocusedRowHandle;
            // A negative handle is treated as no usable row.
            if (rowHandle < 0) { return; }//选定的对象才可修改..

            DataRow dr = GridView_Cell.GetDataRow(rowHandle);

            DllInfoForm dlg = new DllInfoForm();

            // Throws if the stored INDEX text is not an integer.
            dlg.numericUpDown_INDEX.Value = int.Parse(dr["INDEX"].ToString());
            dlg.textBox_DESCRIPTION.Text = dr["DESCRIPTION"].ToString();
            dlg.textBox_DLLNAME.Text = dr["DLLNAME"].ToString();
            dlg.textBox_CLASSNAME.Text = dr["CLASSNAME"].ToString();
            dlg.textBox_METHODNAME.Text = dr["METHODNAME"].ToString();
            dlg.textBox_EVENTTYPE.Text = dr["EVENTTYPE"].ToString();
            dlg.textBox_EVENT.Text = dr["EVENT"].ToString();
            dlg.textBox_INVOKETIME.Text = dr["INVOKETIME"].ToString();
            dlg.comboBox_TYPEFLAG.Text = dr["TYPEFLAG"].ToString();
            dlg.textBox_CONTENTS.Text = dr["CONTENTS"].ToString();

            dlg.ShowDialog();

            if (dlg.DialogResult != DialogResult.OK) { return; }

            // EVENTTYPE, EVENT and INVOKETIME are shown in the dialog but not written back, so a
            // row always stays under the event it was added to.
            dr["INDEX"] = dlg.numericUpDown_INDEX.Value;
            dr["DESCRIPTION"] = dlg.textBox_DESCRIPTION.Text;
            dr["DLLNAME"] = dlg.textBox_DLLNAME.Text;
            dr["CLASSNAME"] = dlg.textBox_CLASSNAME.Text;
            dr["METHODNAME"] = dlg.textBox_METHODNAME.Text;
            dr["TYPEFLAG"] = dlg.comboBox_TYPEFLAG.Text;
            dr["CONTENTS"] = dlg.textBox_CONTENTS.Text;

            RegDllTable.AcceptChanges();
        }
        /// <summary>
        /// Deletes the focused row after a yes-or-no prompt.
        /// </summary>
        private void Del()
        {
            int rowHandle = GridView_Cell.FocusedRowHandle;
            if (rowHandle < 0) { return; }//选定的对象才可删除..

            System.Windows.Forms.DialogResult r = Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoAskMessage("确实要删除选中的行吗？");
            if (r != DialogResult.Yes) { return; }

            DataRow dr = GridView_Cell.GetDataRow(rowHandle);

            dr.Delete();

            // After Delete, AcceptChanges removes the row from the table for good instead of
            // keeping it marked as deleted.
            RegDllTable.AcceptChanges();
        }
    }
}

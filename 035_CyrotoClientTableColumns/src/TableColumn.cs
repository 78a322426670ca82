/*
 * Administers a tree of metric categories, metric sets and their items, with one editor panel on
 * the right that follows the tree selection. Each tree node carries a Selection tag whose TypeFlag
 * (@TOPNODE, @TABLETYPE, @TABLE or @COLUMNS) decides three things: which of three editor controls
 * is shown, which menu items appear and what a paste may do. Menu items send message flags, and
 * InvokeMessage handles them: save, add, edit, delete, copy or paste. A paste runs one SQL batch
 * that duplicates catalogue rows, rewrites names inside stored expressions and creates the
 * physical table or column. After a change, the selected node is re-selected so that BeforeSelect
 * reloads the editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Interfaces;
using Cyroto.Bases;
using Cyroto.Common.Encoder;
using Cyroto.LangueHelper.FormularEditor;
using Cyroto.Services;

namespace Cyroto.Client.TableColumns
{
    using Cyroto.Exceptions;

    /// <summary>
    /// Plugs this screen's toolbar, menu and command handling into ControlStandard by overriding
    /// LoadTool, LoadMenu, LoadContextMenu and InvokeMessage.
    /// </summary>
    public class TableColumn : ControlStandard
    {
        public TableColumn()
        {
            // Creates the tree, the editor panel and the context menu, and wires their events; it
            // must run before any handler touches tvMain or grpBoxShow.
            InitializeComponent();
        }

        /// <summary>
        /// Builds a toolbar button whose Tag carries the command flag and whose text doubles as the
        /// tooltip. If construction throws, the warning is shown and a plain button labelled
        /// "Error" is returned, so the caller always gets an item to add.
        /// </summary>
        private ToolStripButton NewToolButton(string Text, string Tag, Image img)
        {
            try
            {
                ToolStripButton FormsShowButton = new ToolStripButton();
                FormsShowButton.Tag = Tag;
                FormsShowButton.Text = Text;
                FormsShowButton.ToolTipText = Text;
                FormsShowButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                FormsShowButton.Image = img;
                return FormsShowButton;
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
                return new ToolStripButton("Error");
            }
        }

        protected override void LoadTool()
        {
            ToolStrip_Main.Items.Add(NewToolButton("增加", "@NEW", Resources.IcoResource.dll));
            ToolStrip_Main.Items.Add(NewToolButton("增加指标类型", "@NEWTABLE", Resources.IcoResource.dll));
            ToolStrip_Main.Items.Add(NewToolButton("修改", "@MODIFY", Resources.IcoResource.dll));
            ToolStrip_Main.Items.Add(NewToolButton("删除", "@Delete", Resources.IcoResource.dll));
            ToolStrip_Main.Items.Add(NewToolButton("复制", "@COPY", Resources.IcoResource.dll));
            ToolStrip_Main.Items.Add(NewToolButton("粘贴", "@PASTE", Resources.IcoResource.dll));
            ToolStrip_Main.Items.Add(NewToolButton("保存", "@SAVE", Resources.IcoResource.dll));

        }

        protected override void LoadMenu()
        {
            CopyToolItemToMenu();
        }

        /// <summary>
        /// Left empty; the tree's context menu is the designer-built cmnuStripMain, assigned to
        /// tvMain in InitializeComponent.
        /// </summary>
        protected override void LoadContextMenu()
        {

        }

        /// <summary>
        /// Fills the tree, selects the first root node and then empties the editor area. The
        /// selection raises BeforeSelect, so clearing afterwards leaves the panel blank until the
        /// user picks a node. An empty tree makes Nodes[0] throw, which ends in the warning below.
        /// </summary>
        private void TableColumn_Load(object sender, EventArgs e)
        {
            try
            {
                BizUIS.BizUIS biz = new BizUIS.BizUIS();
                biz.LoadTrees(tvMain, "COLUMNS", "指标类型");
                tvMain.SelectedNode = tvMain.Nodes[0];
                ClearPages();
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// Only removes the controls from grpBoxShow; the ctl_ editor fields keep whatever they
        /// hold.
        /// </summary>
        private void ClearPages()
        {
            try
            {
                grpBoxShow.Controls.Clear();
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// The three editors. ChangeControl keeps at most one of these non-null, and that one is
        /// the control it placed in grpBoxShow.
        /// </summary>
        ctlType ctl_TableType;
        ctlTable ctl_Table;
        ctlField ctl_Field;
        /// <summary>
        /// Set to Add or Edit by InvokeMessage after new, modify and delete commands.
        /// </summary>
        OperatorType OType;
        private void ChangeControl(int ctl)
        {
            try
            {
                if (ctl == 0)
                {
                    if (ctl_TableType == null)
                    {
                        grpBoxShow.Controls.Clear();
                        ctl_TableType = new ctlType();
                        grpBoxShow.Controls.Add(ctl_TableType);
                        ctl_TableType.Dock = DockStyle.Fill;
                        ctl_Table = null;
                        ctl_Field = null;
                    }
                }
                else if (ctl == 1)
                {
                    if (ctl_Table == null)
                    {
                        grpBoxShow.Controls.Clear();
                        ctl_Table = new ctlTable();
                        grpBoxShow.Controls.Add(ctl_Table);
                        ctl_Table.Dock = DockStyle.Fill;
                        ctl_TableType = null;
                        ctl_Field = null;
                    }
                }
                else if (ctl == 2)
                {
                    if (ctl_Field == null)
                    {
                        grpBoxShow.Controls.Clear();
                        ctl_Field = new ctlField();
                        grpBoxShow.Controls.Add(ctl_Field);
                        ctl_Field.Dock = DockStyle.Fill;
                        ctl_Table = null;
                        ctl_TableType = null;
                    }
                }

            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// Assigning the node that is already selected raises no selection events, so the selection
        /// is cleared first. Re-selecting then runs BeforeSelect, which reloads the editor from the
        /// node's data.
        /// </summary>
        private void RefreshNode(TreeNode node)
        {
            try
            {
                tvMain.SelectedNode = null;
                tvMain.SelectedNode = node;
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        List<TreeNode> CopyNode = new List<TreeNode>();
        private bool PasteEnable()
        {
            try
            {
                if (tvMain.SelectedNode == null) return false;

                if (CopyNode.Count < 1) return false;

                Selection targetSelection = (Selection)tvMain.SelectedNode.Tag;
                Selection copiedSelection = (Selection)CopyNode[0].Tag;
                switch (targetSelection.TypeFlag)
                {
                    case "@TOPNODE":
                        return false;
                    case "@TABLETYPE":
                        return copiedSelection.TypeFlag == "@TABLE";
                    case "@TABLE":
                        return copiedSelection.TypeFlag == "@COLUMNS";
                    case "@COLUMNS":
                        return false;
                    default:
                        return false;
                }
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
                return false;
            }
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling its quotes, so a'b becomes
        /// a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps an identifier in square brackets and doubles any closing bracket, so a]b becomes
        /// [a]]b]; null gives [].
        /// </summary>
        private static string SqlName(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Accepts only letters, digits and underscores, judged by char.IsLetterOrDigit, so Unicode
        /// letters count: 指标_1 passes and a-b fails. A null or empty name returns true.
        /// </summary>
        private static bool IsSafeName(string name)
        {
            if (string.IsNullOrEmpty(name)) return true;
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_') return false;
            }
            return true;
        }

        /// <summary>
        /// Pastes a set under a category. The user names the copy, and every catalogue row keyed by
        /// the source table name is duplicated under that name with a fresh NewID(). Everything
        /// goes to the server as one script, with the physical table created after the metadata
        /// inserts.
        /// </summary>
        private void CopyTable(string OrgTableName, string DistTypeCode)
        {
            try
            {
                dlgNewCode dlg = new dlgNewCode("指标集名称");
                dlg.ShowDialog();
                // Cancelling the name dialog ends the paste before anything is written.
                if (dlg.DialogResult != DialogResult.OK)
                {
                    return;
                }

                string DistTableName = dlg.Result;
                // The name is checked before it is placed into both quoted literals and bracketed
                // identifiers below.
                if (!IsSafeName(DistTableName))
                {
                    MessageEx.WaringMsg("名称只能包含字母、数字和下划线");
                    return;
                }
                // Escaped forms for use inside '...' literals; the raw names go through SqlName
                // where an identifier is needed.
                string orgTable = SqlText(OrgTableName);
                string distTable = SqlText(DistTableName);
                // Copies the set's own row, changing only ID and TableName.
                string cmdText = "Insert Into SYS_TABLES(Description,ID,TableName,TableType,Demos,CanBizSee) "
                               + "Select Description,NewID(),'" + distTable + "',TableType,Demos,CanBizSee from SYS_TABLES where TableName='" + orgTable + "' \r\n";
                // Rather than copying the source's type link, it writes a new SYS_TBLTYPE row
                // pointing at the pasted-on category, which is what files the copy under that
                // node.
                cmdText += "Insert Into SYS_TBLTYPE(ID,TblName,TblType) Values (NewID(),'" + distTable + "','" + SqlText(DistTypeCode) + "') " + "\r\n";
                // Relation expressions are rewritten by text replacement: with source T1 and copy
                // T2, 'T1.A*2' becomes 'T2.A*2'. The column refs, verify rules and formulas below
                // are rewritten the same way.
                cmdText += "Insert Into SYS_TBLRELAION(ID,FirstTbl,FirstTblCol,SecondTbl,SecondTblCol,Expression,RelationName,RelationType) "
                        + "Select NewID(),'" + distTable + "',FirstTblCol,SecondTbl,SecondTblCol,Replace(Expression,'" + orgTable + "','" + distTable + "') Expression,RelationName,RelationType "
                        + "from SYS_TBLRELAION where FirstTbl='" + orgTable + "' \r\n";

                // Column definitions keep every attribute, including ColOrder, so the items appear
                // in the same order; only ID and TableName change.
                cmdText += "Insert Into SYS_COLUMNS(ColLenght,ColName,ColType,DecimalLen,Description,DispType,ID,NullAble,OpenType,TableName,ColOrder,Demos,CanBizSee,CanBizEdit) "
                        + "Select ColLenght,ColName,ColType,DecimalLen,Description,DispType,NewID(),NullAble,OpenType,'" + distTable + "',ColOrder,Demos,CanBizSee,CanBizEdit "
                        + "from SYS_COLUMNS where TableName='" + orgTable + "' \r\n";

                cmdText += "Insert Into SYS_COLREFS(ColName,Expression,ID,TableName,RefedColExp) "
                        + "Select ColName,Replace(Expression,'" + orgTable + "','" + distTable + "') Expression,NewID(),'" + distTable + "',RefedColExp "
                        + "from SYS_COLREFS where TableName='" + orgTable + "' \r\n";

                // Code-column settings are copied as they are, apart from ID and TableName,
                // because they hold no expressions.
                cmdText += "Insert Into SYS_CODECOL(CodeLength,CodeLevel,ColName,ID,IsEqual,IsTen,TableName,TotalLevel) "
                        + "Select CodeLength,CodeLevel,ColName,NewID(),IsEqual,IsTen,'" + distTable + "',TotalLevel "
                        + "from SYS_CODECOL where TableName='" + orgTable + "' \r\n";

                cmdText += "Insert Into SYS_VERIFY (ID,TblName,ColName,Expression) "
                        + "Select NewID(),'" + distTable + "',ColName,Replace(Expression,'" + orgTable + "','" + distTable + "') Expression "
                        + "from SYS_VERIFY where TblName='" + orgTable + "' \r\n";

                cmdText += "Insert Into SYS_TBLFML(ID,TblName,ColName,Expression) "
                        + "Select NewID(),'" + distTable + "',ColName,Replace(Expression,'" + orgTable + "','" + distTable + "') Expression "
                        + "from SYS_TBLFML where TblName='" + orgTable + "' \r\n";

                // SELECT INTO with the never-true filter 1=0 creates the new physical table with
                // the source's columns and types but copies no rows.
                cmdText += "Select * Into " + SqlName(DistTableName) + " from " + SqlName(OrgTableName) + " where 1=0 \r\n";
                cmdText += "Commit";
                // If ExecSql returns false, the method stops without refreshing the tree.
                if (!SQL.ExecSql(cmdText)) return;

                // Re-selecting the category node reloads its editor.
                RefreshNode(tvMain.SelectedNode);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// Pastes an item (a column) into a set. The column name is kept unless the target set
        /// already lists a column by that name, in which case the user must enter another. The
        /// source's catalogue rows are duplicated with field and table names rewritten. Then ALTER
        /// TABLE adds the physical column and a default constraint, all in one script.
        /// </summary>
        private void CopyField(string OrgTableName, string OrgFieldName, string DistTableName)
        {
            try
            {
                string orgTable = SqlText(OrgTableName);
                string orgField = SqlText(OrgFieldName);
                string distTable = SqlText(DistTableName);
                string cmdText = "Select * from SYS_COLUMNS where TableName='" + distTable + "' and ColName='" + orgField + "' ";
                DataSet ds = SQL.GetDataSet(cmdText);
                string DistFieldName = OrgFieldName;
                // A returned row means a name clash. For example, pasting AMT into a set that
                // already has AMT prompts for a new name; otherwise DistFieldName stays AMT.
                if (ds != null && ds.Tables.Count >= 1 && ds.Tables[0].Rows.Count >= 1)
                {
                    dlgNewCode dlg = new dlgNewCode("指标项名称");
                    dlg.ShowDialog();
                    if (dlg.DialogResult != DialogResult.OK) return;

                    DistFieldName = dlg.Result;
                    if (!IsSafeName(DistFieldName))
                    {
                        MessageEx.WaringMsg("名称只能包含字母、数字和下划线");
                        return;
                    }
                }

                // The source definition supplies the type, length, nullability and decimals used
                // in the ALTER TABLE text below; if the row is gone, a warning is shown and
                // nothing is written.
                cmdText = "Select * from SYS_COLUMNS where TableName='" + orgTable + "' and ColName='" + orgField + "' ";
                ds = SQL.GetDataSet(cmdText);
                if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                {
                    MessageEx.WaringMsg("要复制的列不存在");
                    return;
                }

                // Read as strings and placed into the DDL without quoting.
                string ColType = ds.Tables[0].Rows[0]["ColType"].ToString();
                string ColLen = ds.Tables[0].Rows[0]["ColLenght"].ToString();
                string ColNULL = ds.Tables[0].Rows[0]["NullAble"].ToString();
                string DecimalLen = ds.Tables[0].Rows[0]["DecimalLen"].ToString();
                string distField = SqlText(DistFieldName);

                cmdText += "Insert Into SYS_COLUMNS(ColLenght,ColName,ColType,DecimalLen,Description,DispType,ID,NullAble,OpenType,TableName,ColOrder,Demos,CanBizSee,CanBizEdit) "
                        + "Select ColLenght,'" + distField + "',colType,DecimalLen,Description,DispType,NewID(),NullAble,OpenType,'" + distTable + "',ColOrder,Demos,CanBizSee,CanBizEdit "
                        + "from SYS_COLUMNS where TableName='" + orgTable + "' and ColName='" + orgField + "' \r\n";

                // Expressions are rewritten field first, then table. Copying A from T1 to T2 as B
                // turns 'T1.A+1' into 'T1.B+1' and then into 'T2.B+1'.
                cmdText += "Insert Into SYS_COLREFS(ColName,Expression,ID,TableName,RefedColExp) "
                        + "Select '" + distField + "',Replace(Replace(Expression,'" + orgField + "','" + distField + "'),'" + orgTable + "','" + distTable + "') Expression,NewID(),'" + distTable + "',RefedColExp "
                        + "from SYS_COLREFS where TableName='" + orgTable + "' and ColName='" + orgField + "' \r\n";

                cmdText += "Insert Into SYS_CODECOL(CodeLength,CodeLevel,ColName,ID,IsEqual,IsTen,TableName,TotalLevel) "
                        + "Select CodeLength,CodeLevel,'" + distField + "','" + Guid.NewGuid().ToString() + "',IsEqual,IsTen,'" + distTable + "',TotalLevel "
                        + "from SYS_CODECOL where TableName='" + orgTable + "' and ColName='" + orgField + "' \r\n";

                cmdText += "Insert Into SYS_VERIFY(ID,TblName,ColName,Expression) "
                        + "Select NewID(),'" + distTable + "','" + distField + "',Replace(Replace(Expression,'" + orgField + "','" + distField + "'),'" + orgTable + "','" + distTable + "') Expression "
                        + "from SYS_VERIFY where TblName='" + orgTable + "' and ColName='" + orgField + "' \r\n";

                cmdText += "Insert Into SYS_TBLFML(ID,TblName,ColName,Expression) "
                        + "Select NewID(),'" + distTable + "','" + distField + "',Replace(Replace(Expression,'" + orgField + "','" + distField + "'),'" + orgTable + "','" + distTable + "') Expression "
                        + "from SYS_TBLFML where TblName='" + orgTable + "' and ColName='" + orgField + "' \r\n";

                // Builds, for example, "Alter Table [dbo].[T2] Add [B] NVARCHAR"; the switch below
                // appends the size and nullability.
                cmdText += "Alter Table [dbo]." + SqlName(DistTableName) + " Add \r\n "
                        + SqlName(DistFieldName) + " " + ColType;

                // NVARCHAR with length 50 gives NVARCHAR(50) followed by the stored NullAble text.
                // DECIMAL with 18 and 2 gives DECIMAL(18,2). Other types, such as INT or DATETIME,
                // get no size, only the NullAble text.
                switch (ColType)
                {
                    case "VARCHAR":
                    case "NVARCHAR":
                        cmdText += "(" + ColLen + ") " + ColNULL;
                        break;
                    case "DECIMAL":
                        cmdText += "(" + ColLen + "," + DecimalLen + ") " + ColNULL;
                        break;
                    default:
                        cmdText += " " + ColNULL;
                        break;
                }
                // The default constraint is named DFT_<table>_<field> inside brackets, for example
                // [DFT_T2_B].
                cmdText += "\r\n Alter Table [dbo]." + SqlName(DistTableName) + " WITH NOCHECK Add CONSTRAINT \r\n " + SqlName("DFT_" + DistTableName + "_" + DistFieldName) + " DEFAULT ";
                // The default value depends on the type: an empty string for the character types,
                // including their MAX forms; NULL for VARBINARY(MAX); GetDate() for DATETIME; and
                // 0 for the integer types and DECIMAL.
                if (ColType == "VARCHAR" || ColType == "NVARCHAR" || ColType == "VARCHAR(MAX)" || ColType == "NVARCHAR(MAX)")
                {
                    cmdText += "'' For " + SqlName(DistFieldName);
                }
                else if (ColType == "VARBINARY(MAX)")
                {
                    cmdText += "NULL For " + SqlName(DistFieldName);
                }
                else if (ColType == "DATETIME")
                {
                    cmdText += "GetDate() For " + SqlName(DistFieldName);
                }
                else if (ColType == "BIGINT" || ColType == "INT" || ColType == "SMALLINT" || ColType == "DECIMAL")
                {
                    cmdText += "0 For " + SqlName(DistFieldName);
                }

                cmdText += "\r\nCommit";
                if (!SQL.ExecSql(cmdText)) return;

                RefreshNode(tvMain.SelectedNode);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// Dispatches a paste by the pair (target type, copied type). For a set, the source name is
        /// the copied node's Value and the target category is identified by the selected node's
        /// Code. For an item, the column name is the copied node's Code, and its table is the Value
        /// of the copied node's parent. The destination is the selected set's Value.
        /// </summary>
        private void Paste()
        {
            try
            {
                if (tvMain.SelectedNode == null) return;

                if (CopyNode.Count < 1) return;

                Selection targetSelection = (Selection)tvMain.SelectedNode.Tag;
                Selection copiedSelection = (Selection)CopyNode[0].Tag;
                string OrgTableName;
                string DistTypeCode;
                switch (targetSelection.TypeFlag)
                {
                    case "@TOPNODE":
                        break;
                    case "@TABLETYPE":
                        if (copiedSelection.TypeFlag == "@TABLE")
                        {
                            OrgTableName = copiedSelection.Value;
                            DistTypeCode = targetSelection.Code;
                            CopyTable(OrgTableName, DistTypeCode);
                        }
                        break;
                    case "@TABLE":
                        if (copiedSelection.TypeFlag == "@COLUMNS")
                        {
                            string OrgTableName1 = ((Selection)CopyNode[0].Parent.Tag).Value;
                            string OrgFieldName = copiedSelection.Code;
                            string DistTableName = targetSelection.Value;
                            CopyField(OrgTableName1, OrgFieldName, DistTableName);
                        }
                        break;
                    case "@COLUMNS":
                        break;
                }

            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// Centres the panel in its parent on every paint. A 200-wide panel in a 600-wide parent
        /// moves to x = (600 - 200) / 2 = 200, and the height is handled the same way.
        /// </summary>
        private void panel4_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Panel pl = (Panel)sender;

                int left = (pl.Parent.Size.Width - pl.Size.Width) / 2;
                int top = (pl.Parent.Size.Height - pl.Size.Height) / 2;
                pl.Location = new Point(left, top);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// Centres the panel horizontally, pins it to the top and stretches it to the parent's full
        /// height on every paint.
        /// </summary>
        private void panel6_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Panel pl = (Panel)sender;

                int left = (pl.Parent.Size.Width - pl.Size.Width) / 2;
                int top = 0;
                pl.Location = new Point(left, top);
                pl.Size = new Size(pl.Size.Width, pl.Parent.Size.Height);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// A TreeView does not move its selection on a right click, so the clicked node is selected
        /// here first. This lets the context menu and its commands act on that node.
        /// </summary>
        private void tvMain_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    tvMain.SelectedNode = e.Node;
                }
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void tvMain_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                Selection newSelection = (Selection)e.Node.Tag;
                newSelection.TreeNode = e.Node;

                // With no current selection, as on the first selection at load or in RefreshNode,
                // oldSelection stays null and the editor for the new node is built and loaded below.
                Selection oldSelection = tvMain.SelectedNode == null ? null : (Selection)tvMain.SelectedNode.Tag;
                if (oldSelection != null) oldSelection.TreeNode = tvMain.SelectedNode;
                bool enable = true;
                CyrotoMessage msg;
                switch (oldSelection == null ? null : oldSelection.TypeFlag)
                {
                    case "@TOPNODE":
                        break;
                    case "@TABLETYPE":
                        // Controls[0] is the live editor. Both cases are checked because a
                        // category can be left while the set editor is showing, for example after
                        // @NEW opened a new set under it.
                        if (grpBoxShow.Controls[0] is ctlType)
                        {
                            if (ctl_TableType == null || ctl_TableType.OptType == OperatorType.Show)
                            { }
                            else
                            {
                                if (MessageEx.AskMsg("如果有修改，请确认是否保存修改？") == DialogResult.Yes)
                                {
                                    msg = new CyrotoMessage();
                                    msg.TypeFlag = "@SAVE";
                                    InvokeIDEMessage(msg);
                                }
                            }
                        }
                        else if (grpBoxShow.Controls[0] is ctlTable)
                        {
                            if (ctl_Table != null && ctl_Table.OptType != OperatorType.Show)
                            {
                                if (MessageEx.AskMsg("如果有修改，请确认是否保存修改？") == DialogResult.Yes)
                                {
                                    msg = new CyrotoMessage();
                                    msg.TypeFlag = "@SAVE";
                                    InvokeIDEMessage(msg);
                                }
                            }
                        }
                        break;
                    case "@TABLE":
                        // Likewise, a set can be left while the item editor is showing after @NEW
                        // opened a new item there.
                        if (grpBoxShow.Controls[0] is ctlTable)
                        {
                            if (ctl_Table == null || ctl_Table.OptType == OperatorType.Show)
                            { }
                            else
                            {
                                if (MessageEx.AskMsg("如果有修改，请确认是否保存修改？") == DialogResult.Yes)
                                {
                                    msg = new CyrotoMessage();
                                    msg.TypeFlag = "@SAVE";
                                    InvokeIDEMessage(msg);
                                }
                            }
                        }
                        else if (grpBoxShow.Controls[0] is ctlField)
                        {
                            if (ctl_Field != null && ctl_Field.OptType != OperatorType.Show)
                            {
                                if (MessageEx.AskMsg("如果有修改，请确认是否保存修改？") == DialogResult.Yes)
                                {
                                    msg = new CyrotoMessage();
                                    msg.TypeFlag = "@SAVE";
                                    InvokeIDEMessage(msg);
                                }
                            }
                        }
                        break;
                    case "@COLUMNS":
                        // Moving to a sibling item while the item editor is editing skips the
                        // prompt and clears enable, so the next item loads in the editor's current
                        // mode. Moving anywhere else prompts to save. When the item editor is not
                        // editing, enable is also cleared and its mode is left as is.
                        if (ctl_Field != null && ctl_Field.OptType != OperatorType.Show)
                        {
                            if (newSelection.TypeFlag == oldSelection.TypeFlag && newSelection.TreeNode.Parent == oldSelection.TreeNode.Parent)
                            {
                                enable = false;
                            }
                            else
                            {
                                if (MessageEx.AskMsg("如果有修改，请确认是否保存修改？") == DialogResult.Yes)
                                {
                                    msg = new CyrotoMessage();
                                    msg.TypeFlag = "@SAVE";
                                    InvokeIDEMessage(msg);
                                }
                            }
                        }
                        else
                        {
                            enable = false;
                        }
                        break;
                }

                // Only a change of node type rebuilds the editor; moving between nodes of the same
                // type reuses the one already shown.
                if (oldSelection == null || (newSelection.TypeFlag != oldSelection.TypeFlag))
                {
                    ClearPages();
                    ctl_TableType = null;
                    ctl_Table = null;
                    ctl_Field = null;
                    switch (newSelection.TypeFlag)
                    {
                        case "@TOPNODE":
                            break;
                        case "@TABLETYPE":
                            ChangeControl(0);
                            break;
                        case "@TABLE":
                            ChangeControl(1);
                            break;
                        case "@COLUMNS":
                            ChangeControl(2);
                            break;
                    }
                }
                switch (newSelection.TypeFlag)
                {
                    case "@TOPNODE":
                        break;
                    case "@TABLETYPE":
                        // If the matching editor does not exist yet, the panel is cleared and the
                        // editor is built here, before ShowOne loads the node.
                        if (ctl_TableType == null) { ClearPages(); ChangeControl(0); }
                        ctl_TableType.ShowOne(newSelection);
                        ctl_TableType.OptType = OperatorType.Show;
                        break;
                    case "@TABLE":
                        if (ctl_Table == null) { ClearPages(); ChangeControl(1); }
                        ctl_Table.ShowOne(newSelection);
                        ctl_Table.OptType = OperatorType.Show;
                        break;
                    case "@COLUMNS":
                        if (ctl_Field == null) { ClearPages(); ChangeControl(2); }
                        ctl_Field.ShowOne(newSelection);
                        // A cleared enable keeps the item editor in its current mode instead of
                        // forcing Show.
                        if (enable) ctl_Field.OptType = OperatorType.Show;
                        break;
                }
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// Fits the tree's context menu to the selected node. Every item starts visible except the
        /// new-category item. The root cancels the menu, a category hides Copy and shows the
        /// new-category item, and an item node hides Add and Paste. Paste is enabled only when
        /// PasteEnable accepts the copied node for this target.
        /// </summary>
        private void cmnuStripMain_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // With no selection, the menu is closed before any item is touched.
                if (tvMain.SelectedNode == null)
                {
                    cmnuStripMain.Close();
                    return;
                }

                Selection selection = (Selection)tvMain.SelectedNode.Tag;
                tItemCopy.Visible = true;
                tItemPaste.Visible = true;
                toolStripSeparator1.Visible = true;
                tItemAdd.Visible = true;
                tItemNewTable.Visible = false;
                switch (selection.TypeFlag)
                {
                    case "@TOPNODE":
                        e.Cancel = true;
                        break;
                    case "@TABLETYPE":
                        tItemCopy.Visible = false;
                        tItemNewTable.Visible = true;
                        break;
                    case "@TABLE":
                        break;
                    case "@COLUMNS":
                        tItemAdd.Visible = false;
                        tItemPaste.Visible = false;
                        break;
                }
                tItemPaste.Enabled = PasteEnable();
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// Each menu handler only sends a message carrying a flag; the work happens in the
        /// InvokeMessage case for that flag.
        /// </summary>
        private void tItemModify_Click(object sender, EventArgs e)
        {
            try
            {
                CyrotoMessage msg = new CyrotoMessage();

                msg.TypeFlag = "@MODIFY";
                InvokeIDEMessage(msg);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void tItemAdd_Click(object sender, EventArgs e)
        {
            try
            {
                CyrotoMessage msg = new CyrotoMessage();

                msg.TypeFlag = "@NEW";
                msg.Parameters = new Dictionary<string, object>();
                // This sends SELF as false; the @NEWTABLE handler below sends true.
                msg.Parameters.Add("SELF", false);
                InvokeIDEMessage(msg);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void tItemNewTable_Click(object sender, EventArgs e)
        {
            try
            {
                CyrotoMessage msg = new CyrotoMessage();

                msg.TypeFlag = "@NEWTABLE";
                msg.Parameters = new Dictionary<string, object>();
                msg.Parameters.Add("SELF", true);
                InvokeIDEMessage(msg);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void tItemSave_Click(object sender, EventArgs e)
        {
            try
            {
                CyrotoMessage msg = new CyrotoMessage();

                msg.TypeFlag = "@SAVE";
                InvokeIDEMessage(msg);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void tItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                CyrotoMessage msg = new CyrotoMessage();

                // This mixed-case flag is matched because InvokeMessage upper-cases flags before
                // its switch.
                msg.TypeFlag = "@Delete";
                InvokeIDEMessage(msg);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void tItemCopy_Click(object sender, EventArgs e)
        {
            try
            {
                CyrotoMessage msg = new CyrotoMessage();

                msg.TypeFlag = "@COPY";
                InvokeIDEMessage(msg);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void tItemPaste_Click(object sender, EventArgs e)
        {
            try
            {
                CyrotoMessage msg = new CyrotoMessage();

                msg.TypeFlag = "@PASTE";
                InvokeIDEMessage(msg);
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                MessageEx.WaringMsg(ee.Message);
            }
        }

        public override object InvokeMessage(CyrotoMessage Message)
        {
            object returnValue = null;
            try
            {
                switch (Message.TypeFlag.ToUpper())
                {
                    case "@SAVE":
                        // Save goes to whichever editor sits in the panel. A successful Save
                        // re-selects the node, so the editor reloads the stored data. An empty
                        // panel does nothing.
                        if (grpBoxShow.Controls.Count>0)
                        {
                            Control ctl = grpBoxShow.Controls[0];
                            if(ctl is ctlType)
                            {
                                if (ctl_TableType.Save()) RefreshNode(tvMain.SelectedNode);
                            }
                            else if(ctl is ctlTable)
                            {
                                if (ctl_Table.Save()) RefreshNode(tvMain.SelectedNode);
                            }
                            else if(ctl is ctlField)
                            {
                                if (ctl_Field.Save()) RefreshNode(tvMain.SelectedNode);
                            }
                        }
                        break;
                    // On a category, this opens the set editor in add mode with the category's
                    // Code and Text. On a set, it opens the item editor, passing the first
                    // existing item's Selection if there is one, otherwise the set's own. On the
                    // root or an item, nothing opens. A null selection throws, and the error is
                    // logged.
                    case "@NEW":
                        Selection selection = (Selection)tvMain.SelectedNode.Tag;
                        selection.TreeNode = tvMain.SelectedNode;
                        switch (selection.TypeFlag)
                        {
                            case "@TOPNODE":
                                break;
                            case "@TABLETYPE":
                                ChangeControl(1);
                                ctl_Table.Add(selection.Code, selection.Text);
                                break;
                            case "@TABLE":
                                ChangeControl(2);
                                if (tvMain.SelectedNode.Nodes.Count > 0)
                                {
                                    Selection s = (Selection)tvMain.SelectedNode.Nodes[0].Tag;
                                    s.TreeNode = tvMain.SelectedNode.Nodes[0];
                                    ctl_Field.Add(s);
                                }
                                else
                                {
                                    ctl_Field.Add(selection);
                                }
                                break;
                            case "@COLUMNS":
                                break;
                        }
                        OType = OperatorType.Add;
                        break;
                    // Same as @NEW for a set. On a category, it opens the category editor in add
                    // mode under that category's code.
                    case "@NEWTABLE":
                        selection = (Selection)tvMain.SelectedNode.Tag;
                        selection.TreeNode = tvMain.SelectedNode;
                        switch (selection.TypeFlag)
                        {
                            case "@TOPNODE":
                                break;
                            case "@TABLETYPE":
                                ChangeControl(0);
                                ctl_TableType.Add(selection.Code);
                                break;
                            case "@TABLE":
                                ChangeControl(2);
                                if (tvMain.SelectedNode.Nodes.Count > 0)
                                {
                                    Selection s = (Selection)tvMain.SelectedNode.Nodes[0].Tag;
                                    s.TreeNode = tvMain.SelectedNode.Nodes[0];
                                    ctl_Field.Add(s);
                                }
                                else
                                {
                                    ctl_Field.Add(selection);
                                }
                                break;
                            case "@COLUMNS":
                                break;
                        }
                        OType = OperatorType.Add;
                        break;
                    // Puts the editor for the selected node's type into Edit mode, which
                    // BeforeSelect later treats as possibly unsaved work.
                    case "@MODIFY":
                        if (tvMain.SelectedNode == null) return null;
                        selection = (Selection)tvMain.SelectedNode.Tag;
                        switch (selection.TypeFlag)
                        {
                            case "@TOPNODE":
                                break;
                            case "@TABLETYPE":
                                ctl_TableType.OptType = OperatorType.Edit;
                                break;
                            case "@TABLE":
                                ctl_Table.OptType = OperatorType.Edit;
                                break;
                            case "@COLUMNS":
                                ctl_Field.OptType = OperatorType.Edit;
                                break;
                        }
                        OType = OperatorType.Edit;
                        break;
                    // Every delete asks first; answering No returns before OType changes.
                    case "@DELETE":
                        if (tvMain.SelectedNode == null) return null;
                        selection = (Selection)tvMain.SelectedNode.Tag;
                        string sql;
                        DataSet ds;
                        switch (selection.TypeFlag)
                        {
                            case "@TOPNODE":
                                break;
                            case "@TABLETYPE":
                                if (MessageEx.AskMsg("确认要删除吗？") == DialogResult.Yes)
                                {
                                    // Child categories are found by code prefix. For code 01, a
                                    // row with code 0101 blocks the delete, while 01 itself is
                                    // excluded by the inequality.
                                    sql = "Select * from SYS_TBLTYPEDIC where Code like '" + SqlText(selection.Code) + "%'  and Code<>'" + SqlText(selection.Code) + "' ";
                                    ds = SQL.GetDataSet(sql);
                                    if (ds != null && ds.Tables.Count >= 1 && ds.Tables[0].Rows.Count >= 1)
                                    {
                                        MessageEx.InfoMsg("存在子节点，不能删除！");
                                        return null;
                                    }

                                    // The prefix match here also counts sets filed under child
                                    // categories.
                                    sql = "Select * from SYS_TBLTYPE where TblType like '" + SqlText(selection.Code) + "%' ";
                                    ds = SQL.GetDataSet(sql);
                                    if (ds != null && ds.Tables.Count >= 1 && ds.Tables[0].Rows.Count >= 1)
                                    {
                                        MessageEx.InfoMsg("存在指标集，不能删除！");
                                        return null;
                                    }

                                    // The tree node is removed only when ExecSql reports success.
                                    sql = "Delete from SYS_TBLTYPEDIC where Code='" + SqlText(selection.Code) + "'";
                                    if (SQL.ExecSql(sql))
                                    {
                                        tvMain.SelectedNode.Remove();
                                    }
                                }
                                else return null;
                                break;
                            case "@TABLE":
                                if (MessageEx.AskMsg("确认要删除吗？") == DialogResult.Yes)
                                {
                                    // Deletes the set's rows from every catalogue table that
                                    // CopyTable writes, plus SYS_PUBLICBIZ, then drops the
                                    // physical table, all in one script.
                                    string tableName = SqlText(selection.Value);
                                    sql = "Delete from SYS_TABLES where TableName='" + tableName + "' "
                                      + "\r\nDelete from SYS_TBLTYPE where TblName='" + tableName + "' "
                                      + "\r\nDelete from SYS_PUBLICBIZ where TblName='" + tableName + "' "
                                      + "\r\nDelete from Sys_Columns where TableName='" + tableName + "' "
                                      + "\r\nDelete from SYS_COLREFS where TableName='" + tableName + "' "
                                      + "\r\nDelete from SYS_CODECOL where TableName='" + tableName + "' "
                                      + "\r\nDelete from SYS_VERIFY where TblName='" + tableName + "' "
                                      + "\r\nDelete from SYS_TBLFML where TblName='" + tableName + "' "
                                      + "\r\nDelete from SYS_TBLRELAION where FirstTbl='" + tableName + "' or SecondTbl='" + tableName + "' \r\n;"
                                      + "\r\nDrop Table [dbo]." + SqlName(selection.Value) + " \r\n";
                                    if (SQL.ExecSql(sql))
                                    {
                                        tvMain.SelectedNode.Remove();
                                    }
                                }
                                else return null;
                                break;
                            case "@COLUMNS":
                                // For an item, confirming only switches the item editor into Edit
                                // mode; no SQL runs here.
                                if (MessageEx.AskMsg("确认要删除吗？") == DialogResult.Yes)
                                {
                                    ctl_Field.OptType = OperatorType.Edit;
                                }
                                else return null;
                                break;
                        }
                        OType = OperatorType.Edit;
                        break;
                    // Replaces the copy buffer with the selected node; no data is read until
                    // paste.
                    case "@COPY":
                        if (tvMain.SelectedNode == null) return null;
                        CopyNode.Clear();
                        CopyNode.Add(tvMain.SelectedNode);
                        break;
                    // Paste checks the node types itself, so a pair that PasteEnable would refuse
                    // does nothing.
                    case "@PASTE":
                        Paste();
                        break;
                    default:
                        return base.InvokeMessage(Message);
                }

                return returnValue;
            }
            catch (System.Exception ee)
            {
                //处理异常，增加对象引用错误的Debug信息
                BizException.LogBizException("0001", ee.Message);

                return returnValue;
            }
        }

        /// <summary>
        /// Designer container that owns components such as the context menu; it is disposed with
        /// the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout inside the base class's Panel_Main: the tree in groupBox1 docked left,
        /// a splitter, grpBoxShow filling the rest as the editor host, and panel2 along the bottom.
        /// It creates the context menu with shortcuts Ctrl+A, Ctrl+M, Delete, Ctrl+C and Ctrl+P. It
        /// wires the tree's NodeMouseClick and BeforeSelect events, the menu's Opening event, each
        /// item's Click event and the control's Load event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpBoxShow = new System.Windows.Forms.GroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tvMain = new System.Windows.Forms.TreeView();
            this.cmnuStripMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tItemNewTable = new System.Windows.Forms.ToolStripMenuItem();
            this.tItemModify = new System.Windows.Forms.ToolStripMenuItem();
            this.tItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Panel_Main.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.cmnuStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.panel1);
            this.Panel_Main.Controls.Add(this.panel2);
            this.Panel_Main.Size = new System.Drawing.Size(933, 450);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grpBoxShow);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(933, 425);
            this.panel1.TabIndex = 0;
            // 
            // grpBoxShow
            // 
            this.grpBoxShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBoxShow.Location = new System.Drawing.Point(245, 0);
            this.grpBoxShow.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grpBoxShow.Name = "grpBoxShow";
            this.grpBoxShow.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grpBoxShow.Size = new System.Drawing.Size(688, 425);
            this.grpBoxShow.TabIndex = 1;
            this.grpBoxShow.TabStop = false;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(237, 0);
            this.splitter1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(8, 425);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tvMain);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(237, 425);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "指标集合";
            // 
            // tvMain
            // 
            this.tvMain.ContextMenuStrip = this.cmnuStripMain;
            this.tvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvMain.FullRowSelect = true;
            this.tvMain.HideSelection = false;
            this.tvMain.Location = new System.Drawing.Point(3, 20);
            this.tvMain.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tvMain.Name = "tvMain";
            this.tvMain.Size = new System.Drawing.Size(231, 403);
            this.tvMain.TabIndex = 0;
            this.tvMain.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvMain_NodeMouseClick);
            this.tvMain.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvMain_BeforeSelect);
            // 
            // cmnuStripMain
            // 
            this.cmnuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tItemAdd,
            this.tItemNewTable,
            this.tItemModify,
            this.tItemDelete,
            this.toolStripSeparator1,
            this.tItemCopy,
            this.tItemPaste,
            this.tItemSave});
            this.cmnuStripMain.Name = "cmnuStripMain";
            this.cmnuStripMain.Size = new System.Drawing.Size(184, 186);
            this.cmnuStripMain.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuStripMain_Opening);
            // 
            // tItemAdd
            // 
            this.tItemAdd.Name = "tItemAdd";
            this.tItemAdd.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.tItemAdd.Size = new System.Drawing.Size(183, 22);
            this.tItemAdd.Text = "增加(&A)";
            this.tItemAdd.Click += new System.EventHandler(this.tItemAdd_Click);
            // 
            // tItemNewTable
            // 
            this.tItemNewTable.Name = "tItemNewTable";
            this.tItemNewTable.Size = new System.Drawing.Size(183, 22);
            this.tItemNewTable.Text = "增加指标类型";
            this.tItemNewTable.Click += new System.EventHandler(this.tItemNewTable_Click);
            // 
            // tItemModify
            // 
            this.tItemModify.Name = "tItemModify";
            this.tItemModify.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.tItemModify.Size = new System.Drawing.Size(183, 22);
            this.tItemModify.Text = "修改(&M)";
            this.tItemModify.Click += new System.EventHandler(this.tItemModify_Click);
            // 
            // tItemDelete
            // 
            this.tItemDelete.Name = "tItemDelete";
            this.tItemDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.tItemDelete.Size = new System.Drawing.Size(183, 22);
            this.tItemDelete.Text = "删除(&D)";
            this.tItemDelete.Click += new System.EventHandler(this.tItemDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            // 
            // tItemCopy
            // 
            this.tItemCopy.Name = "tItemCopy";
            this.tItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.tItemCopy.Size = new System.Drawing.Size(183, 22);
            this.tItemCopy.Text = "复制(&C)";
            this.tItemCopy.Click += new System.EventHandler(this.tItemCopy_Click);
            // 
            // tItemPaste
            // 
            this.tItemPaste.Name = "tItemPaste";
            this.tItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.tItemPaste.Size = new System.Drawing.Size(183, 22);
            this.tItemPaste.Text = "粘贴(&P)";
            this.tItemPaste.Click += new System.EventHandler(this.tItemPaste_Click);
            // 
            // tItemSave
            // 
            this.tItemSave.Name = "tItemSave";
            this.tItemSave.Size = new System.Drawing.Size(183, 22);
            this.tItemSave.Text = "保存";
            this.tItemSave.Click += new System.EventHandler(this.tItemSave_Click);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 425);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(933, 25);
            this.panel2.TabIndex = 1;
            // 
            // TableColumn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "TableColumn";
            this.Size = new System.Drawing.Size(933, 499);
            this.Load += new System.EventHandler(this.TableColumn_Load);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.cmnuStripMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Holds at most one editor; the code reads Controls[0] to tell which one is live.
        /// </summary>
        private System.Windows.Forms.GroupBox grpBoxShow;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter1;
        /// <summary>
        /// Every node's Tag is expected to be a Selection, and the handlers cast it without
        /// checking.
        /// </summary>
        private System.Windows.Forms.TreeView tvMain;
        private System.Windows.Forms.ContextMenuStrip cmnuStripMain;
        private System.Windows.Forms.ToolStripMenuItem tItemAdd;
        private System.Windows.Forms.ToolStripMenuItem tItemModify;
        private System.Windows.Forms.ToolStripMenuItem tItemDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tItemCopy;
        private System.Windows.Forms.ToolStripMenuItem tItemPaste;
        private System.Windows.Forms.ToolStripMenuItem tItemNewTable;
        private System.Windows.Forms.ToolStripMenuItem tItemSave;
    }
}

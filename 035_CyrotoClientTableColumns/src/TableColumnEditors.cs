/*
 * The editors TableColumn shows beside its tree, and this part's message and SQL helpers.
 * ctlType edits a metric category (SYS_TBLTYPEDIC: CODE, DESCRIPTION), ctlTable a metric set
 * (SYS_TABLES, filed under its category in SYS_TBLTYPE; a new set is also created as a table),
 * ctlField the items (columns) of one set in a grid: added rows are added to the table
 * (LoginBO.InsertSystem), changed rows re-registered (UpdateSystem) and deleted rows dropped
 * (DeleteSystem). OptType is Show (read-only), Add or Edit; Save writes and says if it succeeded.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Services;

namespace Cyroto.Client.TableColumns
{
    /// <summary>
    /// 编辑状态
    /// </summary>
    public enum OperatorType
    {
        /// <summary>
        /// Show makes every input read-only; Add also opens the key box (ctlBase) or allows new
        /// grid rows (ctlField); Edit opens only the description box, and in ctlField it is the
        /// only state that lets the user delete grid rows.
        /// </summary>
        Show,
        Add,
        Edit
    }

    /// <summary>
    /// 提示信息
    /// </summary>
    public class MessageEx
    {
        public static void InfoMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static void WaringMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// Returns the button pressed, Yes or No, so callers compare the result with
        /// DialogResult.Yes.
        /// </summary>
        public static DialogResult AskMsg(string msg)
        {
            return MessageBox.Show(msg, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }

    /// <summary>
    /// 数据操作（LoginBO）
    /// </summary>
    public class SQL
    {
        /// <summary>
        /// 执行Sql语句，服务端出错（返回 -1）时提示并为假
        /// </summary>
        public static bool ExecSql(string sSql)
        {
            // The reply counts as success only if it is a boxed int of zero or more; a null reply
            // or one of any other type shows the warning and gives false.
            object o = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sSql });
            if (o is int && (int)o >= 0) return true;
            MessageEx.WaringMsg("数据操作错误!");
            return false;
        }
        public static DataSet GetDataSet(string sSql)
        {
            // The as-cast yields null when the reply is not a DataSet. A call with only the SQL
            // text binds to this overload and not to the params one, because C# prefers the
            // non-expanded form; such queries go to LoginBO, not BOBase.
            return Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sSql }) as DataSet;
        }
        /// <summary>
        /// 带参数查询（@p0、@p1 ...）
        /// </summary>
        public static DataSet GetDataSet(string sSql, params object[] Param)
        {
            // Param travels as a single array element, so the server method receives two
            // arguments, the text and the value array, which it matches to @p0, @p1 by position.
            return Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sSql, Param }) as DataSet;
        }
        /// <summary>
        /// 写回数据集中改动的行
        /// </summary>
        public static bool Update(DataSet ds)
        {
            // Convert.ToInt32 turns a null reply into 0, so null counts as written; only a
            // negative count gives false.
            return Convert.ToInt32(Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds })) >= 0;
        }
    }

    /// <summary>
    /// 输入新名称
    /// </summary>
    public class dlgNewCode : Form
    {
        private TextBox txtName = new TextBox();

        public dlgNewCode(string Caption)
        {
            this.Text = Caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(300, 75);
            txtName.SetBounds(12, 12, 276, 20);
            Button btnOK = new Button();
            btnOK.Text = "确定";
            btnOK.SetBounds(132, 42, 75, 25);
            // OK closes the dialog only when the trimmed text is non-empty; otherwise the click is
            // ignored and the dialog stays open.
            btnOK.Click += delegate { if (Result != "") this.DialogResult = DialogResult.OK; };
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            // Setting DialogResult on the button makes a modal dialog close by itself when the
            // button is clicked, with no handler needed.
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(213, 42, 75, 25);
            this.Controls.AddRange(new Control[] { txtName, btnOK, btnCancel });
            // Enter runs btnOK's click handler, with the same empty check, and Esc acts as Cancel.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// 输入的名称
        /// </summary>
        public string Result
        {
            // Trimmed, so input made only of spaces counts as empty.
            get { return txtName.Text.Trim(); }
        }
    }

    /// <summary>
    /// 编辑器的公共部分：两个输入框，Show 状态只读，Edit 状态键不可改
    /// </summary>
    public class ctlBase : UserControl
    {
        protected TextBox txtKey = new TextBox();
        protected TextBox txtDesc = new TextBox();
        private OperatorType _OptType = OperatorType.Show;

        public ctlBase(string KeyCaption, string DescCaption)
        {
            string[] captions = { KeyCaption, DescCaption };
            TextBox[] inputs = { txtKey, txtDesc };
            // Row i sits 30 px below row i-1: the key box is at y 12, the description box at y 42,
            // and each label is 3 px lower to line up with its text.
            for (int i = 0; i < 2; i++)
            {
                Label label = new Label();
                label.Text = captions[i];
                label.SetBounds(8, 15 + i * 30, 80, 20);
                inputs[i].SetBounds(90, 12 + i * 30, 220, 20);
                this.Controls.Add(label);
                this.Controls.Add(inputs[i]);
            }
            // Goes through the virtual setter so both boxes start read-only.
            OptType = OperatorType.Show;
        }

        public virtual OperatorType OptType
        {
            get { return _OptType; }
            set
            {
                _OptType = value;
                // The key is what Save looks the record up by, so it is typed only when adding.
                // Add gives key and description both writable, Edit only the description, and Show
                // neither.
                txtKey.ReadOnly = value != OperatorType.Add;
                txtDesc.ReadOnly = value == OperatorType.Show;
            }
        }

        /// <summary>
        /// 检查输入，Show 状态不保存
        /// </summary>
        protected bool CanSave()
        {
            // Show returns false without a message, so calling Save on a read-only editor does
            // nothing.
            if (OptType == OperatorType.Show) return false;
            if (txtKey.Text.Trim() == "" || txtDesc.Text.Trim() == "")
            {
                MessageEx.WaringMsg("编码（名称）和描述不能为空");
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 指标类型
    /// </summary>
    public class ctlType : ctlBase
    {
        public ctlType() : base("类型编码：", "类型名称：") { }

        /// <summary>
        /// Fills the boxes only; OptType is left as it is.
        /// </summary>
        public void ShowOne(Selection ss)
        {
            txtKey.Text = ss.Code;
            txtDesc.Text = ss.Text;
        }

        /// <summary>
        /// 在 ParentCode 之下新建，编码以上级编码开头
        /// </summary>
        public void Add(string ParentCode)
        {
            // The key starts as the parent code so the user types the rest of the new code after
            // it.
            txtKey.Text = ParentCode;
            txtDesc.Text = "";
            OptType = OperatorType.Add;
        }

        public bool Save()
        {
            if (!CanSave()) return false;
            // In Add this must find no row; in Edit it finds the row whose description is changed.
            DataSet ds = SQL.GetDataSet("select * from SYS_TBLTYPEDIC where CODE = @p0", txtKey.Text.Trim());
            DataTable t = ds.Tables[0];
            if (OptType == OperatorType.Add)
            {
                if (t.Rows.Count > 0)
                {
                    MessageEx.WaringMsg("类型编码已存在");
                    return false;
                }
                // Rows.Add with one value fills the table's first column with a new GUID, and that
                // row is Rows[0] because the table was empty.
                t.Rows.Add(Guid.NewGuid().ToString());
                t.Rows[0]["CODE"] = txtKey.Text.Trim();
            }
            // In Edit, a code that is no longer in the table gives false with no message.
            if (t.Rows.Count == 0) return false;
            t.Rows[0]["DESCRIPTION"] = txtDesc.Text.Trim();
            // Only after a successful write does the editor return to Show; on failure it stays in
            // Add or Edit, so the user can correct the input and save again.
            if (!SQL.Update(ds)) return false;
            OptType = OperatorType.Show;
            return true;
        }
    }

    /// <summary>
    /// 指标集（表）
    /// </summary>
    public class ctlTable : ctlBase
    {
        /// <summary>
        /// Set by Add and read by Save only when adding, to file the new set under its category.
        /// </summary>
        private string TypeCode = "";

        public ctlTable() : base("指标集名称：", "指标集描述：") { }

        public void ShowOne(Selection ss)
        {
            // The key box shows the set's table name, taken from Value, whereas ctlType shows
            // Code.
            txtKey.Text = ss.Value;
            txtDesc.Text = ss.Text;
        }

        /// <summary>
        /// 在类型 TypeCode 之下新建
        /// </summary>
        public void Add(string TypeCode, string TypeText)
        {
            this.TypeCode = TypeCode;
            txtKey.Text = "";
            txtDesc.Text = "";
            OptType = OperatorType.Add;
        }

        public bool Save()
        {
            if (!CanSave()) return false;
            string name = txtKey.Text.Trim();
            DataSet ds = SQL.GetDataSet("select * from SYS_TABLES where TABLENAME = @p0", name);
            DataTable t = ds.Tables[0];
            if (OptType == OperatorType.Add)
            {
                // The name goes straight between the brackets of the create statement below.
                // char.IsLetterOrDigit also accepts non-Latin letters, so a name such as 指标1
                // passes.
                foreach (char c in name)
                {
                    if (!char.IsLetterOrDigit(c) && c != '_')
                    {
                        MessageEx.WaringMsg("名称只能包含字母、数字和下划线");
                        return false;
                    }
                }
                if (t.Rows.Count > 0)
                {
                    MessageEx.WaringMsg("指标集已存在");
                    return false;
                }
                // The physical table is created first, with only an ID key column; the rows that
                // register it come after it.
                if (!SQL.ExecSql("Create Table [" + name + "] (ID VARCHAR(50) PRIMARY KEY)")) return false;
                t.Rows.Add(Guid.NewGuid().ToString());
                t.Rows[0]["TABLENAME"] = name;
                t.Rows[0]["TABLETYPE"] = TypeCode;
                // The condition 1<>1 returns no rows but does return the table's columns, giving
                // an empty table to add the new row to.
                DataSet type = SQL.GetDataSet("select * from SYS_TBLTYPE where 1<>1");
                type.Tables[0].Rows.Add(Guid.NewGuid().ToString());
                type.Tables[0].Rows[0]["TBLNAME"] = name;
                type.Tables[0].Rows[0]["TBLTYPE"] = TypeCode;
                if (!SQL.Update(type)) return false;
            }
            if (t.Rows.Count == 0) return false;
            t.Rows[0]["DESCRIPTION"] = txtDesc.Text.Trim();
            if (!SQL.Update(ds)) return false;
            OptType = OperatorType.Show;
            return true;
        }
    }

    /// <summary>
    /// 指标项（一个指标集的各列）
    /// </summary>
    public class ctlField : UserControl
    {
        private DataGridView grid = new DataGridView();
        private DataTable Columns;
        private string TableName = "";
        private OperatorType _OptType = OperatorType.Show;

        public ctlField()
        {
            grid.Dock = DockStyle.Fill;
            grid.AutoGenerateColumns = true;
            // Rebinding regenerates the columns, so the ID column is hidden again after each
            // binding.
            grid.DataBindingComplete += delegate { if (grid.Columns.Contains("ID")) grid.Columns["ID"].Visible = false; };
            this.Controls.Add(grid);
            OptType = OperatorType.Show;
        }

        public OperatorType OptType
        {
            get { return _OptType; }
            set
            {
                _OptType = value;
                grid.ReadOnly = value == OperatorType.Show;
                grid.AllowUserToDeleteRows = value == OperatorType.Edit;
            }
        }

        // the set of a column node or of the set node itself
        private static string TableOf(Selection ss)
        {
            // A set node carries the table name in Value. For a column node, the set is its parent
            // tree node, whose Tag holds that set's Selection.
            return ss.TypeFlag == "@TABLE" ? ss.Value : ((Selection)ss.TreeNode.Parent.Tag).Value;
        }

        private void LoadColumns(string Table)
        {
            // Reloads only when the set changes, so unsaved grid edits on the same set survive
            // repeated ShowOne and Add calls.
            if (Table == TableName && Columns != null) return;
            TableName = Table;
            Columns = SQL.GetDataSet("select ID, COLNAME, DESCRIPTION, COLTYPE, DISPTYPE, COLLENGHT, DECIMALLEN from SYS_COLUMNS where TABLENAME = @p0 order by COLORDER", Table).Tables[0];
            grid.DataSource = Columns;
        }

        public void ShowOne(Selection ss)
        {
            LoadColumns(TableOf(ss));
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Moves the current cell to the row whose COLNAME equals the node's Code; if
                // several rows match, the last one wins.
                if (row.Cells["COLNAME"].Value != null && row.Cells["COLNAME"].Value.ToString() == ss.Code)
                    grid.CurrentCell = row.Cells["COLNAME"];
            }
        }

        /// <summary>
        /// 在（列节点或指标集节点所属的）指标集中新加一列
        /// </summary>
        public void Add(Selection ss)
        {
            LoadColumns(TableOf(ss));
            // Only ID gets a value (a new GUID); the other cells stay DBNull until the user fills
            // them in the grid.
            DataRow row = Columns.NewRow();
            row["ID"] = Guid.NewGuid().ToString();
            Columns.Rows.Add(row);
            OptType = OperatorType.Add;
        }

        private static int ToInt(object o)
        {
            int n;
            // DBNull prints as an empty string, which TryParse rejects, so blank cells give 0; for
            // example "12" gives 12 and "" gives 0.
            return o != null && int.TryParse(o.ToString(), out n) ? n : 0;
        }

        public bool Save()
        {
            // Commits the cell still being edited so that its value reaches Columns before the row
            // states are read.
            grid.EndEdit();
            if (OptType == OperatorType.Show || Columns == null) return false;
            foreach (DataRow row in Columns.Rows)
            {
                // A deleted row's current values cannot be read, so DeleteSystem gets the COLNAME
                // from the Original version.
                object r = null;
                if (row.RowState == DataRowState.Deleted)
                    r = Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteSystem", new object[] { TableName, row["COLNAME", DataRowVersion.Original].ToString() });
                else if (row.RowState == DataRowState.Added)
                    r = Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertSystem", new object[] { row["ID"].ToString(), TableName, row["COLNAME"].ToString(), row["DESCRIPTION"].ToString(),
                        row["COLTYPE"].ToString(), row["DISPTYPE"].ToString(), ToInt(row["COLLENGHT"]), ToInt(row["DECIMALLEN"]), "", null });
                else if (row.RowState == DataRowState.Modified)
                    r = Agent.CallService("Cyroto.BO.LoginBO.dll", "UpdateSystem", new object[] { row["ID"].ToString(), TableName, row["COLNAME"].ToString(), row["DESCRIPTION"].ToString(),
                        row["COLTYPE"].ToString(), row["DISPTYPE"].ToString(), ToInt(row["COLLENGHT"]), ToInt(row["DECIMALLEN"]),
                        BizCommon.GetColRefExpression(TableName, row["COLNAME"].ToString()), null, BizCommon.ISCodeCol(TableName, row["COLNAME"].ToString()) });
                else
                    continue;
                // Each server call must return exactly 1, and the first other reply stops the
                // loop. AcceptChanges is then skipped, so every row keeps its Added, Modified or
                // Deleted state.
                if (Convert.ToInt32(r) != 1)
                {
                    MessageEx.WaringMsg("保存指标项错误");
                    return false;
                }
            }
            // Removes the deleted rows and marks all the others Unchanged, so the next Save sends
            // nothing for them.
            Columns.AcceptChanges();
            OptType = OperatorType.Show;
            return true;
        }
    }
}

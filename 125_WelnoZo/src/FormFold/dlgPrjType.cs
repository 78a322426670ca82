/*
 * Entry dialog for one row of a coded catalogue (code, name and the JYPGM batch): the base of the
 * unit and person dialogs. Opened with the parent code it adds a row (OperatorType.Add): Save
 * inserts it into tblName and adds the matching node under the tree's selected node and a row to
 * the list. Opened without one it edits (OperatorType.Modify): Save only keeps the typed values
 * in Code, PrjName and Batch for the caller to write. OK closes the dialog with DialogResult.OK
 * once Save succeeds.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.FormFold
{
    public class dlgPrjType : WelnoZo.baseForm.frmBase
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public enum OperatorType
        {
            Add = 1,
            Modify = 2
        }

        protected GroupBox groupBox1;
        protected Label label1;
        protected Label label2;
        protected Label label3;
        protected TextBox txtCode;
        protected TextBox txtName;
        protected TextBox txtJYP;
        protected Button btnOK;
        protected Button btnCancel;

        /// <summary>
        /// 新增的节点和列表项加到这里
        /// </summary>
        protected TreeView tvMain;
        /// <summary>
        /// Only Save in Add mode uses these. The parameterless constructor leaves them null.
        /// </summary>
        protected ListView ltvMain;
        /// <summary>
        /// The default is Modify. Only the three-argument constructor switches to Add, so the other
        /// two constructors give a dialog whose Save writes nothing to the database.
        /// </summary>
        protected OperatorType opt = OperatorType.Modify;

        /// <summary>
        /// 对应表名
        /// </summary>
        protected virtual string tblName { get { return "BIZ_RWY_PROJECTTYPE"; } }

        /// <summary>
        /// 编号
        /// </summary>
        public string Code
        {
            // Code, PrjName and Batch go straight to the text boxes. Values a caller sets before
            // ShowDialog appear as defaults, and after OK they hold what was typed.
            get { return txtCode.Text; }
            set { txtCode.Text = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string PrjName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }
        /// <summary>
        /// 检验批
        /// </summary>
        public string Batch
        {
            get { return txtJYP.Text; }
            set { txtJYP.Text = value; }
        }

        public dlgPrjType()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 修改
        /// </summary>
        public dlgPrjType(TreeView in_tv, ListView in_ltv)
            : this()
        {
            tvMain = in_tv;
            ltvMain = in_ltv;
        }

        /// <summary>
        /// 在上级编号下新增
        /// </summary>
        public dlgPrjType(TreeView in_tv, ListView in_ltv, string in_Code)
            : this(in_tv, in_ltv)
        {
            opt = OperatorType.Add;
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtCode = new TextBox();
            this.txtName = new TextBox();
            this.txtJYP = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtJYP);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtCode);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(394, 121);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 19);
            this.label1.Name = "label1";
            this.label1.Text = "编号";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(99, 15);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(277, 21);
            this.txtCode.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 58);
            this.label2.Name = "label2";
            this.label2.Text = "名称";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(99, 54);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(277, 21);
            this.txtName.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 93);
            this.label3.Name = "label3";
            this.label3.Text = "检验批";
            // 
            // txtJYP
            // 
            this.txtJYP.Location = new System.Drawing.Point(99, 89);
            this.txtJYP.Name = "txtJYP";
            this.txtJYP.Size = new System.Drawing.Size(277, 21);
            this.txtJYP.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Size = new System.Drawing.Size(394, 121);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Location = new System.Drawing.Point(0, 121);
            this.panel2.Size = new System.Drawing.Size(394, 38);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(220, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(301, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "退出(&X)";
            // 
            // dlgPrjType
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 159);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "dlgPrjType";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "工程划分";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // DialogResult is set only when Save succeeds, so failed input keeps the dialog open
            // for correction. The Cancel button closes it with DialogResult.Cancel.
            if (Save())
                this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 保存:新增时写入一行并加到树和列表中
        /// </summary>
        protected virtual bool Save()
        {
            try
            {
                // The text is trimmed, so a code of only spaces is refused. The batch may stay
                // empty.
                if (string.IsNullOrEmpty(this.txtCode.Text.Trim()))
                {
                    MessageEx.InfoMsg("编号不能为空");
                    this.txtCode.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txtName.Text.Trim()))
                {
                    MessageEx.InfoMsg("名称不能为空");
                    this.txtName.Focus();
                    return false;
                }
                // In Modify mode validation is all Save does. The caller writes the change itself.
                if (opt != OperatorType.Add)
                    return true;

                // One new GUID is the row key, the ExecSql condition that names the inserted row,
                // and the Selection's ID.
                string id = Guid.NewGuid().ToString();
                string sql = "Insert into " + tblName + " (ID,Code,Description,JYPGM) Values ('" + id + "','"
                    + SQL.Quote(Code) + "','" + SQL.Quote(PrjName) + "','" + SQL.Quote(Batch) + "') ";
                // On a failed insert the tree and list are left untouched.
                if (!SQL.ExecSql(sql, SQL.ExecType.Add, tblName, "ID='" + id + "' ")) return false;

                Selection sel = new Selection();
                sel.ID = id;
                sel.Code = Code;
                sel.Description = PrjName;
                TreeNode newNode = new TreeNode(PrjName, 1, 1);
                newNode.Tag = sel;
                // A tree node must be selected here. If none is, the exception goes to the catch
                // below, which shows its message and returns false.
                this.tvMain.SelectedNode.Nodes.Add(newNode);
                // 列表的列依次为名称、检验批、编号
                ListViewItem newItem = this.ltvMain.Items.Add(PrjName, 1);
                newItem.SubItems.Add(Batch);
                newItem.SubItems.Add(Code);
                // The node and the list item hold the same Selection object. Code elsewhere finds
                // the node for an item by comparing Tags by reference.
                newItem.Tag = sel;
                return true;
            }
            catch (Exception err)
            {
                // Any failure becomes a warning and false, so the dialog stays open.
                MessageEx.WaringMsg(err.Message);
                return false;
            }
        }
    }
}

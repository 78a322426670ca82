/*
 * The condition dialog of the list and card screens. The first tab builds a condition from a
 * column, an operator and a value; the second (seniorHunterCtr1) is the condition text itself, with
 * the table's columns in a tree: a double click on a column writes TABLE.COLUMN into the text. OK
 * takes the text as ConditonStr, raises AfterOK and closes the dialog (a shown, not modal, dialog
 * is hidden so that it can be asked again). ConditionXML is the same condition kept as XML.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using Cyroto.Client.Controls.Tab;
using ICSharpCode.TextEditor;

namespace Cyroto.Client.BizUI.TreeListEdit
{
    public class AfterOKEventArgs : EventArgs
    {
    }

    public delegate void AfterOKEventHandler(object sender, AfterOKEventArgs e);

    /// <summary>
    /// 高级查询：左边是列树，右边是条件文本
    /// </summary>
    public class SeniorHunterCtr : UserControl
    {
        public TreeView treeView1;
        public TextEditorControl textEditorControl1;

        /// <summary>
        /// The tree is added after the editor, so WinForms docking lays it out first: it takes the
        /// left 180 pixels and the editor fills the rest.
        /// </summary>
        public SeniorHunterCtr()
        {
            this.treeView1 = new TreeView();
            this.treeView1.Dock = DockStyle.Left;
            this.treeView1.Width = 180;
            this.treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
            this.textEditorControl1 = new TextEditorControl();
            this.textEditorControl1.Dock = DockStyle.Fill;
            this.Controls.Add(this.textEditorControl1);
            this.Controls.Add(this.treeView1);
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only nodes tagged with a Selection whose TypeFlag is "@TREENODE" write anything. The
            // text is appended with no separator, so after "A = 1 and " a double click on column
            // CODE of table T gives "A = 1 and T.CODE".
            Selection sel = e.Node.Tag as Selection;
            if (sel != null && sel.TypeFlag == "@TREENODE")
            {
                textEditorControl1.Text += sel.Value + "." + sel.Code;
            }
        }
    }

    public class SelectDialog : Form
    {
        protected SmartTabControl faTabStrip1;
        protected FATabStripItem faTabStripItem1;
        protected FATabStripItem faTabStripItem2;
        protected SeniorHunterCtr seniorHunterCtr1;
        protected ComboBox comboColumn;
        protected ComboBox comboOperator;
        protected TextBox textValue;
        protected Button buttonAdd;
        protected Button button1;
        protected Button button2;

        public event AfterOKEventHandler AfterOK;

        public SelectDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 以某个表的列为条件
        /// </summary>
        public SelectDialog(string TableName)
            : this()
        {
            // The combo takes each child of the first root node that GetSuchPageTree built, so the
            // tree must have at least one root and each child must carry a Selection tag.
            new BizTrees().GetSuchPageTree(seniorHunterCtr1.treeView1, TableName);
            foreach (TreeNode node in seniorHunterCtr1.treeView1.Nodes[0].Nodes)
            {
                comboColumn.Items.Add(((Selection)node.Tag).Value + "." + ((Selection)node.Tag).Code);
            }
        }

        /// <summary>
        /// 条件语句
        /// </summary>
        public string ConditonStr
        {
            get { return seniorHunterCtr1.textEditorControl1.Text; }
            set { seniorHunterCtr1.textEditorControl1.Text = value; }
        }

        /// <summary>
        /// 条件的 XML 形式
        /// </summary>
        public string ConditionXML
        {
            // The whole text becomes the content of one CONDITION element, with characters such as
            // < escaped. The setter reads the element's text back, so a round trip restores the
            // string; null or empty clears the text, and text that is not XML makes Parse throw.
            get { return new XElement("CONDITION", ConditonStr).ToString(); }
            set { ConditonStr = string.IsNullOrEmpty(value) ? "" : XElement.Parse(value).Value; }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Single quotes in the value are doubled: column T.NAME, operator like and value ab'c
            // give T.NAME like 'ab''c'.
            string condition = comboColumn.Text + " " + comboOperator.Text + " '" + textValue.Text.Replace("'", "''") + "'";
            // The first condition replaces a blank text; later ones are joined with " and ", so
            // any hand-written text is kept.
            ConditonStr = ConditonStr.Trim() == "" ? condition : ConditonStr + " and " + condition;
        }

        /// <summary>
        /// The method is virtual, so a derived dialog can replace the whole OK handling.
        /// </summary>
        public virtual void button1_Click(object sender, EventArgs e)
        {
            // For a modal dialog this ends ShowDialog once the handler returns; AfterOK is raised
            // before that, while the dialog is still up.
            DialogResult = DialogResult.OK;
            if (AfterOK != null)
            {
                AfterOK(this, new AfterOKEventArgs());
            }
            if (!Modal)
            {
                Hide();
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Cancel raises no AfterOK and leaves DialogResult unset to OK. A shown dialog is
            // closed here, not hidden.
            Close();
        }

        private void InitializeComponent()
        {
            this.faTabStrip1 = new SmartTabControl();
            this.faTabStripItem1 = new FATabStripItem();
            this.faTabStripItem2 = new FATabStripItem();
            this.seniorHunterCtr1 = new SeniorHunterCtr();
            this.comboColumn = new ComboBox();
            this.comboOperator = new ComboBox();
            this.textValue = new TextBox();
            this.buttonAdd = new Button();
            this.button1 = new Button();
            this.button2 = new Button();
            FlowLayoutPanel simple = new FlowLayoutPanel();
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            this.SuspendLayout();
            this.comboOperator.Items.AddRange(new object[] { "=", "<>", ">", ">=", "<", "<=", "like" });
            this.comboOperator.SelectedIndex = 0;
            this.buttonAdd.Text = "加入条件";
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            simple.Dock = DockStyle.Fill;
            simple.Controls.AddRange(new Control[] { this.comboColumn, this.comboOperator, this.textValue, this.buttonAdd });
            this.faTabStripItem1.Title = "简单条件";
            this.faTabStripItem1.Controls.Add(simple);
            this.seniorHunterCtr1.Dock = DockStyle.Fill;
            this.faTabStripItem2.Title = "高级查询";
            this.faTabStripItem2.Controls.Add(this.seniorHunterCtr1);
            this.faTabStrip1.Dock = DockStyle.Fill;
            this.faTabStrip1.Items.AddRange(new FATabStripItem[] { this.faTabStripItem1, this.faTabStripItem2 });
            this.button1.Text = "确定";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Text = "取消";
            this.button2.Click += new EventHandler(this.button2_Click);
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Controls.AddRange(new Control[] { this.button2, this.button1 });
            this.Controls.Add(this.faTabStrip1);
            this.Controls.Add(buttons);
            this.ClientSize = new System.Drawing.Size(560, 360);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "条件";
            this.ResumeLayout(false);
        }
    }
}

/*
 * The docked body of the condition editor: the column tree above the method tree on the left,
 * the code editor with a description box under it on the right. Public members give ConditionCtrl
 * the two trees, the editor with its document and text area, and the description text.
 */
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

namespace IS.VELVETO.UI.Dialogs.BizControls
{
    /// <summary>
    /// 条件编辑面板
    /// </summary>
    public class ConditionDockCtrl : UserControl
    {
        /// <summary>
        /// 列树
        /// </summary>
        public TreeView ColumnTree;
        /// <summary>
        /// 方法树
        /// </summary>
        public TreeView MethdTree;
        private TextEditorControl _CodeEditor;
        private TextBox textBox_CodeDesc;

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public ConditionDockCtrl()
        {
            Panel panel_Left = new Panel();
            Splitter splitter1 = new Splitter();
            Splitter splitter2 = new Splitter();
            this.ColumnTree = new TreeView();
            this.MethdTree = new TreeView();
            this._CodeEditor = new TextEditorControl();
            this.textBox_CodeDesc = new TextBox();

            this.ColumnTree.Dock = DockStyle.Top;
            this.ColumnTree.Height = 150;
            this.MethdTree.Dock = DockStyle.Fill;
            splitter2.Dock = DockStyle.Top;
            panel_Left.Controls.Add(this.MethdTree);
            panel_Left.Controls.Add(splitter2);
            panel_Left.Controls.Add(this.ColumnTree);
            panel_Left.Dock = DockStyle.Left;
            panel_Left.Width = 200;
            splitter1.Dock = DockStyle.Left;

            this.textBox_CodeDesc.Multiline = true;
            this.textBox_CodeDesc.Dock = DockStyle.Bottom;
            this.textBox_CodeDesc.Height = 60;
            this._CodeEditor.Dock = DockStyle.Fill;

            this.Controls.Add(this._CodeEditor);
            this.Controls.Add(this.textBox_CodeDesc);
            this.Controls.Add(splitter1);
            this.Controls.Add(panel_Left);
        }

        /// <summary>
        /// 描述文本框
        /// </summary>
        public TextBox CodeDesciptionBox
        {
            get { return this.textBox_CodeDesc; }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string CodeDesciption
        {
            get { return this.textBox_CodeDesc.Text; }
            set { this.textBox_CodeDesc.Text = value; }
        }

        /// <summary>
        /// 代码编辑器
        /// </summary>
        public TextEditorControl CodeEditor
        {
            get { return this._CodeEditor; }
        }

        /// <summary>
        /// 当前文本区
        /// </summary>
        public TextArea TextArea
        {
            get { return this._CodeEditor.ActiveTextAreaControl.TextArea; }
        }

        /// <summary>
        /// 文档
        /// </summary>
        public IDocument Document
        {
            get { return this._CodeEditor.Document; }
        }
    }
}

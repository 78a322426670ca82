// Stands in for the outside library ICSharpCode.TextEditor (customised build): the editor control,
// built on a Windows Forms RichTextBox (typing, selection, undo/redo), with the text area's
// InsertString/Caret and its StringInserted event.
using System;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
    /// <summary>Raised after text is put in: the text, its length, its document offset, its line,
    /// the caret's (column, line) and screen point after it, and its column after it.</summary>
    public delegate void StringInsertedHandler(string insertedString, int length, int offset, int line, Point linePosition, Point absPosition, int lineOffset);

    public partial class TextEditorControl : UserControl
    {
        private readonly TextAreaControl areaControl;
        private DefaultTextEditorProperties properties = new DefaultTextEditorProperties();

        public TextEditorControl()
        {
            areaControl = new TextAreaControl();
            areaControl.Dock = DockStyle.Fill;
            Controls.Add(areaControl);
            Document = new DefaultDocument(areaControl.TextArea);
        }

        public IDocument Document { get; private set; }
        public TextAreaControl ActiveTextAreaControl { get { return areaControl; } }

        public DefaultTextEditorProperties TextEditorProperties
        {
            get { return properties; }
            set
            {
                properties = value ?? new DefaultTextEditorProperties();
                if (properties.Font != null) areaControl.TextArea.Font = properties.Font;
            }
        }

        public override string Text
        {
            get { return Document.TextContent; }
            set { Document.TextContent = value; }
        }

        public void Undo() { if (areaControl.TextArea.CanUndo) areaControl.TextArea.Undo(); }
        public void Redo() { if (areaControl.TextArea.CanRedo) areaControl.TextArea.Redo(); }
    }

    public partial class TextAreaControl : Panel
    {
        public TextAreaControl()
        {
            TextArea = new TextArea();
            TextArea.Dock = DockStyle.Fill;
            Controls.Add(TextArea);
        }
        public TextArea TextArea { get; private set; }
    }

    public partial class TextArea : RichTextBox
    {
        public TextArea()
        {
            AcceptsTab = true;
            WordWrap = false;
            DetectUrls = false;
            ScrollBars = RichTextBoxScrollBars.Both;
            Caret = new Caret(this);
        }

        public Caret Caret { get; private set; }
        public event StringInsertedHandler StringInserted;

        /// <summary>Puts text in at the caret (over the selection) and raises StringInserted.</summary>
        public void InsertString(string text)
        {
            if (text == null) return;
            text = text.Replace("\r\n", "\n");
            int offset = SelectionStart;
            SelectedText = text;
            SelectionStart = offset + text.Length;
            SelectionLength = 0;
            RaiseInserted(text, offset);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar))
                BeginInvoke(new MethodInvoker(delegate { RaiseInserted(e.KeyChar.ToString(), SelectionStart - 1); }));
        }

        private void RaiseInserted(string text, int offset)
        {
            if (StringInserted == null) return;
            int line = Caret.Line, column = Caret.Column;
            StringInserted(text, text.Length, offset, line, new Point(column, line), GetPositionFromCharIndex(SelectionStart), column);
        }
    }

    /// <summary>Caret of a text area: line and column, both from 0; setting them moves it.</summary>
    public partial class Caret
    {
        private readonly TextArea area;
        internal Caret(TextArea area) { this.area = area; }

        public int Offset
        {
            get { return area.SelectionStart; }
            set { area.SelectionStart = Math.Max(0, Math.Min(area.TextLength, value)); area.SelectionLength = 0; }
        }
        public int Line
        {
            get { return area.GetLineFromCharIndex(area.SelectionStart); }
            set { Offset = Math.Max(0, area.GetFirstCharIndexFromLine(Math.Max(0, value))); }
        }
        public int Column
        {
            get { return area.SelectionStart - area.GetFirstCharIndexFromLine(Line); }
            set { Offset = area.GetFirstCharIndexFromLine(Line) + Math.Max(0, value); }
        }
    }
}

namespace ICSharpCode.TextEditor.Actions
{
    /// <summary>An editing command on a text area.</summary>
    public interface IEditAction
    {
        void Execute(TextArea textArea);
    }
}

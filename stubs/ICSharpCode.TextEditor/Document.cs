// Stands in for the outside library ICSharpCode.TextEditor (customised build): the document model.
// The text is split into lines, and each line into words the way the highlighter does it: runs of
// letters/digits, one word per delimiter character, and space/tab words, with their offsets in the line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace ICSharpCode.TextEditor.Document
{
    public enum BracketMatchingStyle { Before, After }
    public enum DocumentSelectionMode { Normal, Additive }
    public enum IndentStyle { None, Auto, Smart }
    public enum LineViewerStyle { None, FullRow }

    public delegate void DocumentEditedHandler();

    public interface IHighlightingStrategy
    {
        string Name { get; }
    }

    /// <summary>Splits lines into words; the delimiters are those of the editor's default syntax mode.</summary>
    public partial class DefaultHighlightingStrategy : IHighlightingStrategy
    {
        public DefaultHighlightingStrategy() : this("Default") { }
        public DefaultHighlightingStrategy(string name) { Name = name; }
        public string Name { get; private set; }
        public virtual string Delimiters { get { return "&<>~!%^*()-+=|\\#/{}[]:;\"' ,\t.?"; } }
    }

    public static partial class HighlightingStrategyFactory
    {
        /// <summary>The strategy of the given name (all names split words the same way here).</summary>
        public static IHighlightingStrategy CreateHighlightingStrategy(string name)
        {
            return new DefaultHighlightingStrategy(name);
        }
    }

    /// <summary>Accepted for compatibility; indenting is left to the text box.</summary>
    public partial class DefaultFormattingStrategy { }

    /// <summary>Accepted for compatibility; the text lives in the editor's text box.</summary>
    public partial class GapTextBufferStrategy { }

    public partial class TextWord
    {
        public TextWord(string word, int offset) { Word = word; Offset = offset; }
        public string Word { get; private set; }
        /// <summary>Offset of the word from the start of its line.</summary>
        public int Offset { get; private set; }

        public partial class SpaceTextWord : TextWord { public SpaceTextWord(int offset) : base(" ", offset) { } }
        public partial class TabTextWord : TextWord { public TabTextWord(int offset) : base("\t", offset) { } }
    }

    public partial class LineSegment
    {
        public LineSegment(int offset, string text, string delimiters)
        {
            Offset = offset;
            Length = text.Length;
            Words = new List<TextWord>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == ' ') { Words.Add(new TextWord.SpaceTextWord(i)); i++; }
                else if (c == '\t') { Words.Add(new TextWord.TabTextWord(i)); i++; }
                else if (delimiters.IndexOf(c) >= 0) { Words.Add(new TextWord(c.ToString(), i)); i++; }
                else
                {
                    int start = i;
                    while (i < text.Length && text[i] != ' ' && text[i] != '\t' && delimiters.IndexOf(text[i]) < 0) i++;
                    Words.Add(new TextWord(text.Substring(start, i - start), start));
                }
            }
        }
        /// <summary>Offset of the line in the document.</summary>
        public int Offset { get; private set; }
        public int Length { get; private set; }
        public List<TextWord> Words { get; private set; }
    }

    public interface IDocument
    {
        string TextContent { get; set; }
        /// <summary>The lines, as LineSegment objects.</summary>
        ArrayList LineSegmentCollection { get; }
        IHighlightingStrategy HighlightingStrategy { get; set; }
        event DocumentEditedHandler DocumentEdited;
    }

    /// <summary>Document over the text of an editor's text area.</summary>
    public partial class DefaultDocument : IDocument
    {
        private readonly TextArea area;
        public DefaultDocument(TextArea area)
        {
            this.area = area;
            HighlightingStrategy = new DefaultHighlightingStrategy();
            area.TextChanged += delegate { if (DocumentEdited != null) DocumentEdited(); };
        }

        public event DocumentEditedHandler DocumentEdited;
        public IHighlightingStrategy HighlightingStrategy { get; set; }

        /// <summary>Whole text, lines ended by "\r\n".</summary>
        public string TextContent
        {
            get { return area.Text.Replace("\r\n", "\n").Replace("\n", "\r\n"); }
            set { area.Text = (value ?? "").Replace("\r\n", "\n"); }
        }

        public ArrayList LineSegmentCollection
        {
            get
            {
                DefaultHighlightingStrategy hs = HighlightingStrategy as DefaultHighlightingStrategy ?? new DefaultHighlightingStrategy();
                ArrayList lines = new ArrayList();
                int offset = 0;
                foreach (string line in area.Text.Replace("\r\n", "\n").Split('\n'))
                {
                    lines.Add(new LineSegment(offset, line, hs.Delimiters));
                    offset += line.Length + 1;
                }
                return lines;
            }
        }
    }

    /// <summary>Editor settings; the font and tab width are applied, the rest are kept.</summary>
    public partial class DefaultTextEditorProperties
    {
        public bool AllowCaretBeyondEOL { get; set; }
        public bool AutoInsertCurlyBracket { get; set; }
        public BracketMatchingStyle BracketMatchingStyle { get; set; }
        public bool ConvertTabsToSpaces { get; set; }
        public bool CreateBackupCopy { get; set; }
        public DocumentSelectionMode DocumentSelectionMode { get; set; }
        public bool EnableFolding { get; set; }
        public Font Font { get; set; }
        public bool HideMouseCursor { get; set; }
        public IndentStyle IndentStyle { get; set; }
        public bool IsIconBarVisible { get; set; }
        public string LineTerminator { get; set; }
        public LineViewerStyle LineViewerStyle { get; set; }
        public bool MouseWheelScrollDown { get; set; }
        public bool MouseWheelTextZoom { get; set; }
        public bool ShowEOLMarker { get; set; }
        public bool ShowHorizontalRuler { get; set; }
        public bool ShowInvalidLines { get; set; }
        public bool ShowLineNumbers { get; set; }
        public bool ShowMatchingBracket { get; set; }
        public bool ShowSpaces { get; set; }
        public bool ShowTabs { get; set; }
        public bool ShowVerticalRuler { get; set; }
        public int TabIndent { get; set; }
        public bool UseAntiAliasedFont { get; set; }
        public int VerticalRulerRow { get; set; }

        public DefaultTextEditorProperties()
        {
            Font = new Font("Courier New", 10f);
            LineTerminator = "\r\n";
            TabIndent = 4;
        }
    }
}

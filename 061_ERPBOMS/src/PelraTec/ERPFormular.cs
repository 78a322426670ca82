/*
 * Hosts a WinForms formula editor: a tree of field and keyword entries on the left and an
 * ICSharpCode text editor on the right, where double-clicking a leaf entry inserts text at the
 * caret. Callers fill the keyword and field dictionaries, through Init or the properties, before
 * building the tree, because CreateWordsTree only reads what those dictionaries hold at that
 * moment. Translate rewrites the editor's words into C#-style source in which each field name
 * becomes a lookup on a row indexer named dr, wrapped in a Parse call for non-string reads.
 * ReturnValue packs the raw text and that translation into one XML string, and assigning it
 * restores only the raw text.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using System.Collections.Generic;
using Cyroto.Common.BizCommon;
using Cyroto.Interfaces;
namespace PelraTec
{
    /// <summary>
    /// 扩展的微软TextEditor  公式编辑器
    /// </summary>
    public class ERPFormular : System.Windows.Forms.UserControl, IERPFormular
    {

        #region ERP公式编辑器

        /// <summary>
        /// Created in AddCodeEditor rather than by the designer, so it stays null until the
        /// constructor has run; every editor accessor below dereferences it.
        /// </summary>
        private TextEditorControl _CodeEditor;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView treeView_Dic;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ImageList imageList1;

        /// <summary>
        /// 字段类型词典
        /// </summary>
        private Dictionary<string, FieldType> _NewFieldDictionary = new Dictionary<string, FieldType>();

        /// <summary>
        /// 字段词典
        /// </summary>
        private Dictionary<string, Type> _FieldDictionary = new Dictionary<string, Type>();

        /// <summary>
        /// 返回值
        /// </summary>
        private string _ReturnValue = "";

        /// <summary>
        /// 关键字词典
        /// </summary>
        private Dictionary<string, string> _KeyDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Owns the image list created in InitializeComponent; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public ERPFormular()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // AddCodeEditor adds the editor to panel2, so it must run after InitializeComponent,
            // which creates panel2.
            AddCodeEditor();

            this.Load += new EventHandler(ERPFormular_Load);


            // Double-clicking a tree entry inserts its text into the editor at the caret.
            treeView_Dic.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView_Dic_NodeMouseDoubleClick);
        }

        /// <summary>
        /// Handles a double-click on a tree entry by inserting the entry's text into the editor.
        /// </summary>
        protected virtual void treeView_Dic_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            // Folder nodes built by CreateWordsTree carry no Tag, so double-clicking them does
            // nothing; only leaf nodes hold a Selection.
            if (!(e.Node.Tag is Cyroto.Client.Selection)) return;

            Cyroto.Client.Selection dicnode = e.Node.Tag as Cyroto.Client.Selection;
            string nodetext = dicnode.Text;
            string nodevalue = dicnode.Value;
            // Keyword entries insert their Value, the same string Translate recognises as a
            // keyword; field entries insert Text, the field name Translate looks up in the field
            // dictionaries. A node whose TypeFlag matches neither inserts nothing.
            if (dicnode.TypeFlag == "@KEYNODE")
            {
                this.TextArea.InsertString(nodevalue);
            }
            if (dicnode.TypeFlag == "@FIELDNODE")
            {
                this.TextArea.InsertString(nodetext);
            }

        }


        /// <summary>
        /// Empty hook run on the Load event, left for subclasses to override.
        /// </summary>
        protected virtual void ERPFormular_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 编辑器
        /// </summary>
        public virtual TextEditorControl CodeEditor
        {
            get { return _CodeEditor; }
        }

        /// <summary>
        /// 文本编辑区
        /// </summary>
        public virtual TextArea TextArea
        {
            // Insertions from the tree go to this text area, at its caret position.
            get { return _CodeEditor.ActiveTextAreaControl.TextArea; }
        }

        /// <summary>
        /// 文档
        /// </summary>
        public virtual IDocument Document
        {
            get { return _CodeEditor.Document; }
        }

        /// <summary>
        /// 当前光标
        /// </summary>
        public virtual ICSharpCode.TextEditor.Caret Caret
        {
            get { return TextArea.Caret; }
        }

        /// <summary>
        /// 新增编辑器
        /// </summary>
        protected virtual void AddCodeEditor()
        {
            _CodeEditor = new TextEditorControl();

            //缩进方式
            DefaultFormattingStrategy strategy = new DefaultFormattingStrategy();
            //高亮策略
            DefaultHighlightingStrategy highlight = new DefaultHighlightingStrategy();
            //文本存储策略
            GapTextBufferStrategy bufferStratrgy = new GapTextBufferStrategy();
            //底部默认属性
            DefaultTextEditorProperties defProperties = new DefaultTextEditorProperties();

            //设置默认编辑器属性
            defProperties.AllowCaretBeyondEOL = false;
            // These properties apply once they are assigned to the editor below; only the property
            // object is attached here.
            defProperties.AutoInsertCurlyBracket = false;
            defProperties.BracketMatchingStyle = BracketMatchingStyle.After;
            defProperties.ConvertTabsToSpaces = false;
            defProperties.CreateBackupCopy = false;
            defProperties.DocumentSelectionMode = DocumentSelectionMode.Additive;
            defProperties.EnableFolding = false;
            defProperties.Font = new System.Drawing.Font("Courier New", 10F);
            defProperties.HideMouseCursor = true;
            defProperties.IndentStyle = IndentStyle.Smart;
            defProperties.IsIconBarVisible = false;
            // Matches the "\r\n" that Translate writes between lines, so raw and translated text
            // use the same line breaks.
            defProperties.LineTerminator = "\r\n";
            defProperties.LineViewerStyle = LineViewerStyle.None;
            defProperties.MouseWheelScrollDown = false;
            defProperties.MouseWheelTextZoom = false;
            defProperties.ShowEOLMarker = false;
            defProperties.ShowHorizontalRuler = true;
            defProperties.ShowInvalidLines = false;
            defProperties.ShowLineNumbers = true;
            defProperties.ShowMatchingBracket = true;
            defProperties.ShowSpaces = false;
            defProperties.ShowTabs = false;
            defProperties.ShowVerticalRuler = false;
            // Translate always writes a tab word as four spaces, whatever this setting holds.
            defProperties.TabIndent = 4;
            defProperties.UseAntiAliasedFont = false;
            defProperties.VerticalRulerRow = 80;

            // 
            // _CodeEditor
            // 
            this._CodeEditor.Size = new System.Drawing.Size(200, 200);
            this._CodeEditor.TabIndex = 0;
            this._CodeEditor.TextEditorProperties = defProperties;
            // Translate walks the words the highlighting pass stores on each line, so this named
            // rule set decides how formula text is split into the words that get matched against
            // keywords and fields.
            this._CodeEditor.Document.HighlightingStrategy = ICSharpCode.TextEditor.Document.HighlightingStrategyFactory.CreateHighlightingStrategy("FormulaHighlight");

            panel2.Controls.Add(_CodeEditor);
            // Fills whatever space panel2 leaves, beside the splitter and tree panel on the left.
            _CodeEditor.Dock = DockStyle.Fill;
            _CodeEditor.BringToFront();
        }


        /// <summary>
        /// 字段类型词典
        /// </summary>
        public virtual Dictionary<string, FieldType> NewFieldDictionary
        {
            get { return _NewFieldDictionary; }
            // Replacing the dictionary doesn't rebuild the tree; call CreateWordsTree(bool) or
            // Init afterwards to show the new fields.
            set { _NewFieldDictionary = value; }
        }


        /// <summary>
        /// 转译编辑器代码
        /// </summary>
        public virtual string Translate(bool Flag)
        {
            // First pass records every word that is neither a space nor a tab, trimmed, under a
            // running index over the whole document, so the second pass can look ahead across line
            // breaks. Both passes skip exactly the same items, which keeps ProWordPosition equal
            // to the index of the current word in this table.
            Dictionary<int, string> WordHashTable = new Dictionary<int, string>();
            int WordPosition = 0;

            // One LineSegment per document line, each holding the words the highlighter produced
            // for it.
            ArrayList LineTable = Document.LineSegmentCollection;

            for (int i = 0; i < LineTable.Count; ++i)
            {
                LineSegment line = (LineSegment)LineTable[i];
                for (int j = 0; j < line.Words.Count; ++j)
                {
                    if (line.Words[j] is TextWord.SpaceTextWord) continue;

                    if (line.Words[j] is TextWord.TabTextWord) continue;

                    if (line.Words[j] is TextWord)
                    {
                        TextWord word = (TextWord)line.Words[j];
                        string Wordword = word.Word.Trim();

                        // WordPosition only grows, so Add never sees a duplicate key.
                        WordHashTable.Add(WordPosition, Wordword);
                        WordPosition++;
                    }
                }

            }

            // Second pass rebuilds the text word by word, rewriting field names and copying
            // everything else.
            int ProWordPosition = 0;
            string textvalueb = "";
            for (int i = 0; i < LineTable.Count; ++i)
            {
                // Lines are joined with "\r\n", with none after the last line.
                if (i > 0) textvalueb = textvalueb + "\r\n";
                LineSegment line = (LineSegment)LineTable[i];
                for (int j = 0; j < line.Words.Count; ++j)
                {
                    if (line.Words[j] is TextWord.SpaceTextWord)
                    {
                        textvalueb = textvalueb + " ";
                        continue;
                    }
                    if (line.Words[j] is TextWord.TabTextWord)
                    {
                        textvalueb = textvalueb + "    ";
                        continue;
                    }

                    if (line.Words[j] is TextWord)
                    {
                        TextWord word = (TextWord)line.Words[j];
                        string Wordword = word.Word;
                        // A word found among KeyDictionary's values is copied unchanged, even if
                        // the same word is also a field name. This test uses the untrimmed word,
                        // while the lookahead table holds trimmed words.
                        if (KeyDictionary.ContainsValue(Wordword))
                        {
                            //如果是关键字 就不处理
                            textvalueb = textvalueb + Wordword;
                        }
                        else if (NewFieldDictionary.ContainsKey(Wordword))
                        {

                            //判断是否赋值操作
                            bool IsAssignment = false;
                            // A field counts as assigned when the next word is "=" and the one
                            // after it isn't, so "Qty = 1" writes while "Qty == 1" reads. At least
                            // two words must follow the field somewhere in the document: with 5
                            // words, a field at index 2 checks 5 > 4 and looks ahead, but one at
                            // index 3 fails 5 > 5 and is read.
                            if (WordHashTable.Count > (ProWordPosition + 2))
                            {
                                if (WordHashTable[ProWordPosition + 1] == "=")
                                {
                                    if (WordHashTable[ProWordPosition + 2] != "=")
                                    {
                                        IsAssignment = true;
                                    }
                                }

                            }


                            if (IsAssignment)
                            {
                                //如果是赋值操作不需要转型 也不需要Value处理
                                //dr["XXXX"]
                                string textvalue = "dr[" + "\"" + Wordword + "\"" + "]";
                                // An assignment target stays a bare indexer so the generated code
                                // can store into the row.
                                textvalueb = textvalueb + textvalue;
                            }
                            else
                            {
                                //如果是运算操作需要转型 dr["XXXX"].ToString()

                                FieldType fieldtype = NewFieldDictionary[Wordword];
                                bool IsStringType = false;
                                // Exact type equality: only System.String counts as a string
                                // field; every other type takes the Parse path.
                                if (fieldtype.type == typeof(string))
                                {
                                    IsStringType = true;
                                }

                                if (IsStringType)
                                {
                                    string textvalue = "dr[" + "\"" + Wordword + "\"" + "].ToString()";
                                    textvalueb = textvalueb + textvalue;
                                }
                                else
                                {
                                    //如果是非字符串类型， 处理时增加了精度Value处理。
                                    if (fieldtype.digits >= 0)
                                    {
                                        // Example: field Price with type System.Decimal and digits
                                        // 2 becomes System.Decimal.Parse(dr["Price"].ToString()).
                                        string textvalue = fieldtype.type.FullName + ".Parse(dr[" + "\"" + Wordword + "\"" + "].ToString())";
                                        textvalueb = textvalueb + textvalue;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // 如果是非关键字，非字段时的处理，原样输出
                            // 如 a.b()运算 
                            textvalueb = textvalueb + Wordword;
                        }

                        // Advanced once per TextWord, exactly as WordPosition was in the first
                        // pass, so lookahead indices stay aligned.
                        ProWordPosition++;

                    }
                    else
                    {
                        // Line items that are not TextWords become a single space and are not
                        // counted in the word index.
                        textvalueb = textvalueb + " ";
                    }
                }

            }

            // Example, assuming the highlighter splits "Qty = Price * 2" into five words, with Qty
            // an Int32 field and Price a Decimal field: Qty at index 0 sees "=" then "Price", so
            // it becomes dr["Qty"]; Price at index 2 sees "*", so it is read. The result is
            // dr["Qty"] = System.Decimal.Parse(dr["Price"].ToString()) * 2.
            return textvalueb;


        }


        /// <summary>
        /// 创建代码片段树
        /// </summary>
        public virtual void CreateWordsTree(bool Flag)
        {
            //字段
            TreeNode ForldNode = new TreeNode("字段", 0, 0);
            // Folders are appended without clearing the tree, so each call adds another "字段" and
            // "关键字" pair.
            treeView_Dic.Nodes.Add(ForldNode);


            // Keys and Values of a Dictionary enumerate in the same order, so index i in the two
            // arrays pairs each field name with its own FieldType.
            String[] PubWordsNames = new String[NewFieldDictionary.Count];
            NewFieldDictionary.Keys.CopyTo(PubWordsNames, 0);


            FieldType[] PubWordsValues = new FieldType[NewFieldDictionary.Count];
            NewFieldDictionary.Values.CopyTo(PubWordsValues, 0);

            for (int i = 0; i < PubWordsNames.Length; i++)
            {
                // Image index 2 is the field icon, 1 the keyword icon and 0 the folder icon,
                // following the order of imageList1.
                TreeNode FieldNode = new TreeNode(PubWordsNames[i], 2, 2);
                Cyroto.Client.Selection Dicnode = new Cyroto.Client.Selection();
                Dicnode.TypeFlag = "@FIELDNODE";
                Dicnode.Text = PubWordsNames[i];
                // The type name and digits are stored on the node, but a double-click inserts only
                // Text, the field name.
                Dicnode.Value = PubWordsValues[i].type.FullName;
                Dicnode.Length= PubWordsValues[i].digits;
                FieldNode.Tag = Dicnode;
                ForldNode.Nodes.Add(FieldNode);
            }


            //关键字
            TreeNode ForldNode1 = new TreeNode("关键字", 0, 0);

            treeView_Dic.Nodes.Add(ForldNode1);

            String[] keyWordsNames = new String[KeyDictionary.Count];
            KeyDictionary.Keys.CopyTo(keyWordsNames, 0);

            String[] keyWordsValues = new String[KeyDictionary.Count];
            KeyDictionary.Values.CopyTo(keyWordsValues, 0);

            for (int i = 0; i < keyWordsNames.Length; i++)
            {
                TreeNode FieldNode = new TreeNode(keyWordsNames[i], 1, 1);
                Cyroto.Client.Selection Dicnode = new Cyroto.Client.Selection();
                Dicnode.TypeFlag = "@KEYNODE";
                Dicnode.Text = keyWordsNames[i];
                // The dictionary value, not the displayed key, is what a double-click inserts and
                // what Translate recognises.
                Dicnode.Value = keyWordsValues[i];
                FieldNode.Tag = Dicnode;
                ForldNode1.Nodes.Add(FieldNode);
            }
        }
        #endregion

        #region 转译提供

        /// <summary>
        /// 字段词典
        /// </summary>
        public virtual Dictionary<string, Type> FieldDictionary
        {
            get { return _FieldDictionary; }
            // Used by the parameterless Translate and CreateWordsTree; the overloads that take a
            // bool use NewFieldDictionary instead.
            set { _FieldDictionary = value; }
        }

        /// <summary>
        /// 返回值
        /// </summary>
        public virtual string ReturnValue
        {
            get
            {
                try
                {
                    // Raw editor text, stored as is so the setter can restore it exactly.
                    string CodeContent = Document.TextContent;

                    bool Flag = true;
                    // The bool overload translates against NewFieldDictionary, so FieldDictionary
                    // plays no part in this XML.
                    string OtherContent = Translate(Flag);


                    // Builds <ERPFORMULAR> with children CODE, MARKER, DOCTYPE and VERSION;
                    // InnerText escapes any markup characters in the formula text.
                    XmlDocument doc = new XmlDocument();
                    XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    doc.AppendChild(dec);
                    //创建一个跟节点
                    XmlElement root = doc.CreateElement("ERPFORMULAR");
                    doc.AppendChild(root);

                    XmlElement el = doc.CreateElement("CODE");
                    el.InnerText = CodeContent;
                    root.AppendChild(el);

                    el = doc.CreateElement("MARKER");
                    el.InnerText = OtherContent;
                    root.AppendChild(el);

                    el = doc.CreateElement("DOCTYPE");
                    el.InnerText = "FORMULAR";
                    root.AppendChild(el);

                    el = doc.CreateElement("VERSION");
                    el.InnerText = "1.0";
                    root.AppendChild(el);

                    return doc.OuterXml;
                }
                catch
                {

                    // Any exception while translating or building XML yields an empty string
                    // instead of propagating.
                    return "";
                }


            }
            set
            {
                try
                {
                    string CodeValue = value.ToString();
                    // Only CODE is read back; MARKER is ignored here and recomputed from the
                    // restored text on the next get.
                    string Code = XmlCoder.GetFistNodeInnerText(CodeValue, "CODE");
                    // If parsing throws, including on a null value, the catch below swallows it
                    // and the editor keeps its previous text.
                    Document.TextContent = Code;

                }
                catch
                {

                }
            }
        }


        /// <summary>
        /// 转译编辑器代码
        /// </summary>
        public virtual string Translate()
        {
            // Same two-pass translation as Translate(bool), but fields come from FieldDictionary,
            // which holds only a Type per field.
            Dictionary<int, string> WordHashTable = new Dictionary<int, string>();
            int WordPosition = 0;

            ArrayList LineTable = Document.LineSegmentCollection;

            for (int i = 0; i < LineTable.Count; ++i)
            {
                LineSegment line = (LineSegment)LineTable[i];
                for (int j = 0; j < line.Words.Count; ++j)
                {
                    if (line.Words[j] is TextWord.SpaceTextWord) continue;

                    if (line.Words[j] is TextWord.TabTextWord) continue;

                    if (line.Words[j] is TextWord)
                    {
                        TextWord word = (TextWord)line.Words[j];
                        string Wordword = word.Word.Trim();

                        // Indexed in the same order as the second pass counts words, so lookahead
                        // by ProWordPosition finds the right neighbours.
                        WordHashTable.Add(WordPosition, Wordword);
                        WordPosition++;
                    }
                }

            }

            int ProWordPosition = 0;
            string textvalueb = "";
            for (int i = 0; i < LineTable.Count; ++i)
            {
                if (i > 0) textvalueb = textvalueb + "\r\n";
                LineSegment line = (LineSegment)LineTable[i];
                for (int j = 0; j < line.Words.Count; ++j)
                {
                    if (line.Words[j] is TextWord.SpaceTextWord)
                    {
                        textvalueb = textvalueb + " ";
                        continue;
                    }
                    if (line.Words[j] is TextWord.TabTextWord)
                    {
                        textvalueb = textvalueb + "    ";
                        continue;
                    }

                    if (line.Words[j] is TextWord)
                    {
                        TextWord word = (TextWord)line.Words[j];
                        string Wordword = word.Word;
                        if (KeyDictionary.ContainsValue(Wordword))
                        {
                            //如果是关键字 就不处理
                            textvalueb = textvalueb + Wordword;
                        }
                        else if (FieldDictionary.ContainsKey(Wordword))
                        {

                            //判断是否赋值操作
                            bool IsAssignment = false;
                            // Same assignment rule as in Translate(bool): "=" next and not "="
                            // after it, with two words needed after the field.
                            if (WordHashTable.Count > (ProWordPosition + 2))
                            {
                                if (WordHashTable[ProWordPosition + 1] == "=")
                                {
                                    if (WordHashTable[ProWordPosition + 2] != "=")
                                    {
                                        IsAssignment = true;
                                    }
                                }

                            }


                            if (IsAssignment)
                            {
                                //如果是赋值操作不需要转型 也不需要Value处理
                                //dr["XXXX"]
                                string textvalue = "dr[" + "\"" + Wordword + "\"" + "]";
                                textvalueb = textvalueb + textvalue;
                            }
                            else
                            {
                                //如果是运算操作需要转型 dr["XXXX"].ToString()

                                Type fieldtype = FieldDictionary[Wordword];
                                bool IsStringType = false;
                                if (fieldtype == typeof(string))
                                {
                                    IsStringType = true;
                                }
                                if (IsStringType)
                                {
                                    string textvalue = "dr[" + "\"" + Wordword + "\"" + "].ToString()";
                                    textvalueb = textvalueb + textvalue;
                                }
                                else
                                {
                                    // Every non-string field is wrapped in Parse, for example
                                    // System.Int32.Parse(dr["Qty"].ToString()) for an Int32 field.
                                    string textvalue = fieldtype.FullName + ".Parse(dr[" + "\"" + Wordword + "\"" + "].ToString())";
                                    textvalueb = textvalueb + textvalue;
                                }
                            }
                        }
                        else
                        {
                            // 如果是非关键字，非字段时的处理，原样输出
                            // 如 a.b()运算 
                            textvalueb = textvalueb + Wordword;
                        }

                        // Kept in step with WordPosition from the first pass.
                        ProWordPosition++;

                    }
                    else
                    {
                        textvalueb = textvalueb + " ";
                    }
                }

            }

            return textvalueb;


        }

        /// <summary>
        /// 关键字词典
        /// </summary>
        public virtual Dictionary<string, string> KeyDictionary
        {
            get { return _KeyDictionary; }
            // Replacing the dictionary changes which words Translate passes through as keywords,
            // but the tree only shows them after CreateWordsTree runs again.
            set { _KeyDictionary = value; }
        }



        /// <summary>
        /// 创建代码片段树
        /// </summary>
        public virtual void CreateWordsTree()
        {
            //字段
            TreeNode ForldNode = new TreeNode("字段", 0, 0);
            treeView_Dic.Nodes.Add(ForldNode);


            // Builds the same two folders from FieldDictionary; these field nodes carry the type
            // name but no digits.
            String[] PubWordsNames = new String[FieldDictionary.Count];
            FieldDictionary.Keys.CopyTo(PubWordsNames, 0);


            Type[] PubWordsValues = new Type[FieldDictionary.Count];
            FieldDictionary.Values.CopyTo(PubWordsValues, 0);

            for (int i = 0; i < PubWordsNames.Length; i++)
            {

                TreeNode FieldNode = new TreeNode(PubWordsNames[i], 2, 2);
                Cyroto.Client.Selection Dicnode = new Cyroto.Client.Selection();
                Dicnode.TypeFlag = "@FIELDNODE";
                Dicnode.Text = PubWordsNames[i];
                Dicnode.Value = PubWordsValues[i].FullName;
                FieldNode.Tag = Dicnode;
                ForldNode.Nodes.Add(FieldNode);
            }


            //关键字
            TreeNode ForldNode1 = new TreeNode("关键字", 0, 0);

            // Appended after the fields folder, so keywords always appear second.
            treeView_Dic.Nodes.Add(ForldNode1);

            String[] keyWordsNames = new String[KeyDictionary.Count];
            KeyDictionary.Keys.CopyTo(keyWordsNames, 0);

            String[] keyWordsValues = new String[KeyDictionary.Count];
            KeyDictionary.Values.CopyTo(keyWordsValues, 0);

            for (int i = 0; i < keyWordsNames.Length; i++)
            {
                TreeNode FieldNode = new TreeNode(keyWordsNames[i], 1, 1);
                Cyroto.Client.Selection Dicnode = new Cyroto.Client.Selection();
                Dicnode.TypeFlag = "@KEYNODE";
                Dicnode.Text = keyWordsNames[i];
                Dicnode.Value = keyWordsValues[i];
                FieldNode.Tag = Dicnode;
                ForldNode1.Nodes.Add(FieldNode);
            }
        }

        /// <summary>
        /// 创建代码片段树
        /// </summary>
        public virtual void Init(Dictionary<string, string> KeyDictionary, Dictionary<string, FieldType> FieldDictionary)
        {
            // The value of IsInit only picks the CreateWordsTree overload that reads
            // NewFieldDictionary.
            bool IsInit = true;
            // Stores the arguments in the NewFieldDictionary and KeyDictionary properties, then
            // builds the tree from them.
            this.KeyDictionary = KeyDictionary;
            this.NewFieldDictionary = FieldDictionary;
            // Builds the tree from the dictionaries just stored; calling Init again adds a second
            // set of folders.
            CreateWordsTree(IsInit);
        }


        /// <summary>
        /// Disposes the designer container, which holds the image list; the editor and tree are
        /// child controls released by the base call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        #endregion


        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ERPFormular));
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.treeView_Dic = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.Controls.Add(this.treeView_Dic);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(255, 386);
            this.panel1.TabIndex = 0;
            //
            // splitter1
            //
            this.splitter1.Location = new System.Drawing.Point(255, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 386);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            //
            // panel2
            //
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(258, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(412, 386);
            this.panel2.TabIndex = 2;
            //
            // treeView_Dic
            //
            this.treeView_Dic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Dic.ImageIndex = 0;
            this.treeView_Dic.ImageList = this.imageList1;
            this.treeView_Dic.Location = new System.Drawing.Point(0, 0);
            this.treeView_Dic.Name = "treeView_Dic";
            this.treeView_Dic.SelectedImageIndex = 0;
            this.treeView_Dic.Size = new System.Drawing.Size(255, 386);
            this.treeView_Dic.TabIndex = 0;
            //
            // imageList1
            //
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Forlder.jpg");
            this.imageList1.Images.SetKeyName(1, "IDCard.bmp");
            this.imageList1.Images.SetKeyName(2, "Col.jpg");
            this.imageList1.Images.SetKeyName(3, "Classes.bmp");
            //
            // ERPFormular
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Name = "ERPFormular";
            this.Size = new System.Drawing.Size(670, 386);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Builds a picker tree of dictionary categories and items from a cached table. Typing a
 * quick-input code highlights and selects matching nodes, and confirming returns the chosen entry
 * as an XML reference string. The constructor picks the layout: without a class code every
 * category is listed under one fixed root, and with a class code that single category becomes the
 * root, with its items nested below by PARENTCODE through the recursive selectNode. Load fills the
 * shared DataTable dt, which the filters, the recursion and both delete handlers query, so Load
 * has to run before typing or deleting. Confirming writes resaultXML, which the caller reads back
 * through rXML, and sets DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Cyroto.Client.DicDesigner;
using Cyroto.Common;

namespace Cyroto.Client.DicBrowser
{
    public partial class frmDicBrowser : Form
    {
        /// <summary>
        /// Decides both the tree layout and which node levels cmdOk_Click accepts. OnlyClass lists
        /// category headers only, and AllDic shows one category with its items.
        /// </summary>
        public enum constitution
        {
            OnlyClass,
            AllDic
        }
        /// <summary>
        /// Class filter for the AllDic layout, also handed to frmDicDesigner. It stays null with
        /// the parameterless constructor.
        /// </summary>
        private string codeClass;
        public string code;
        public string description;
        public constitution constituionType = constitution.OnlyClass;
        /// <summary>
        /// Set only by cmdOk_Click when a node of an accepted level is confirmed. It stays null
        /// after Cancel or any other close.
        /// </summary>
        public string resaultXML;

        /// <summary>
        /// The empty table created here is replaced in Load by the table at index 10 of
        /// Cache.TableDictionary. Every later Select and row delete works on that table.
        /// </summary>
        DataTable dt = new DataTable();

        /// <summary>
        /// Opens the OnlyClass layout, listing every category header under a single fixed root.
        /// </summary>
        public frmDicBrowser()
        {
            constituionType = constitution.OnlyClass;
            InitializeComponent();
        }
        /// <summary>
        /// Opens the AllDic layout for the category whose CODECLASS equals cClass.
        /// </summary>
        public frmDicBrowser(string cClass)
        {
            constituionType = constitution.AllDic;
            codeClass = cClass;
            InitializeComponent();
        }
        /// <summary>
        /// Same as the one-argument constructor, but places the form at p, pulled back inside the
        /// desktop working area.
        /// </summary>
        public frmDicBrowser(string cClass, Point p)
        {
            constituionType = constitution.AllDic;
            codeClass = cClass;
            InitializeComponent();

            //过去被打开位置
            this.StartPosition = FormStartPosition.Manual;
            // Clamps p so the whole form fits. Width and Height are read after InitializeComponent
            // has sized the form. Example: right edge 1920, width 230 and p.X 1800 give 2030 >
            // 1920, so p.X becomes 1690. The left check runs first, so a form wider than the area
            // ends up aligned to the right edge.
            Rectangle workingArea = SystemInformation.WorkingArea;

            if (p.X < workingArea.Left)
            {
                p.X = workingArea.Left;
            }
            if (p.X + this.Width > workingArea.Right)
            {
                p.X = workingArea.Right - this.Width;
            }
            if (p.Y < workingArea.Top)
            {
                p.Y = workingArea.Top;
            }
            if (p.Y + this.Height > workingArea.Bottom)
            {
                p.Y = workingArea.Bottom - this.Height;
            }

            this.Location = p;
        }
        /// <summary>
        /// Rebuilds the tree from scratch. d_FormClosed calls it again after a cache reload, which
        /// is why the nodes are cleared first. Any exception ends the build and leaves whatever
        /// nodes were already added.
        /// </summary>
        private void frmDicBrowser_Load(object sender, EventArgs e)
        {
            try
            {
            tvwDic.Nodes.Clear();
            // Rows with empty or null PARENTCODE and CODE are category headers. Rows with a CODE
            // are items, linked to a parent item through PARENTCODE.
            dt = Cache.TableDictionary.Tables[10];

            TreeNode tnode = new TreeNode("快捷字典列表", 0, 0);
            tvwDic.Nodes.Add(tnode);

            DataRow[] drClass = dt.Select("(PARENTCODE = '' OR PARENTCODE IS NULL) AND (CODE IS NULL OR CODE = '')", "DESCRIPTION ASC");
            // When OnlyClass finds no headers, control falls to the else branch. There the null
            // codeClass is concatenated as an empty string, so the filter compares CODECLASS with
            // ''.
            if (constituionType == constitution.OnlyClass && drClass.Length > 0)
            {
                    for (int i = 0; i < drClass.Length; i++)
                    {
                        string strText = drClass[i]["DESCRIPTION"].ToString();
                        TreeNode tn = new TreeNode(strText, 1, 1);
                        tnode.Nodes.Add(tn);
                        Selection select = new Selection();
                        // Here a header node carries CODECLASS as both Code and Flag, so a
                        // confirmed category puts its class code into the XML CODE element. Value
                        // holds QUICKINPUT, which findNode matches.
                        select.Code = drClass[i]["CODECLASS"].ToString();
                        select.Flag = drClass[i]["CODECLASS"].ToString();
                        select.Value1 = "";
                        select.Description = drClass[i]["DESCRIPTION"].ToString();
                        select.Value = drClass[i]["QUICKINPUT"].ToString();
                        tn.Tag = select;
                    }
            }
            else//只需要CODECLASS的值
            {
                DataRow[] drs = dt.Select("CODECLASS = '" + codeClass + "' AND  (PARENTCODE = '' OR PARENTCODE IS NULL) AND (CODE IS NULL OR CODE = '')", "DESCRIPTION ASC");

                if (drs.Length > 0)
                {
                    // The fixed root added above is dropped again, so the category header itself
                    // becomes the only root and sits at level 0.
                    tvwDic.Nodes.Clear();
                    string strText = drs[0]["description"].ToString();
                    TreeNode tn = new TreeNode(strText, 1, 1);
                    Selection select = new Selection();
                    // The header's Code stays empty. Its class code goes in Flag, which the item
                    // filter and 删除类别DToolStripMenuItem_Click both use.
                    select.Code = "";
                    select.Flag = drs[0]["CODECLASS"].ToString();
                    select.Value1 = "";
                    select.Description = drs[0]["DESCRIPTION"].ToString();
                    select.ID = drs[0]["ID"].ToString();
                    tn.Tag = select;
                    tvwDic.Nodes.Add(tn);
                    // Top-level items are rows of the same class with a non-empty CODE and no
                    // PARENTCODE, ordered by QUICKINPUT. Each one then gets its descendants
                    // through selectNode.
                    DataRow[] dr1 = dt.Select("CODECLASS = '" + select.Flag + "' AND CODE <> '' AND CODE IS NOT NULL AND (PARENTCODE = '' OR PARENTCODE IS NULL)", "QUICKINPUT ASC");
                    for (int i = 0; i < dr1.Length; i++)
                    {
                        TreeNode node = new TreeNode(dr1[i]["description"].ToString(), 2, 2);
                        tn.Nodes.Add(node);
                        Selection sl = new Selection();
                        sl.Code = dr1[i]["CODE"].ToString();
                        sl.Description = dr1[i]["DESCRIPTION"].ToString();
                        // int.Parse throws on an empty or non-numeric LENGTH. The catch below then
                        // ends the build with the tree partly filled.
                        sl.Length = int.Parse(dr1[i]["LENGTH"].ToString());
                        sl.Flag = dr1[i]["CODECLASS"].ToString();
                        sl.Value = dr1[i]["QUICKINPUT"].ToString();
                        sl.Value1 = dr1[i]["CANANYLEVEL"].ToString();
                        sl.Value2 = "";
                        sl.ID = dr1[i]["ID"].ToString();
                        node.Tag = sl;
                        selectNode(sl.Flag, sl.Code, node);
                    }
                }
                else
                {
                    // No header exists for codeClass, so the tree keeps only the fixed root added
                    // above.
                    return;
                }
            }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Recolours the whole tree on every keystroke, starting from each root node.
        /// </summary>
        private void txtSpell_TextChanged(object sender, EventArgs e)
        {
            try
            {
                foreach (TreeNode root in tvwDic.Nodes) findNode(this.txtSpell.Text, root);
            }
            catch (Exception ex)
            {
            }
        }
        private void tvwDic_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

        }
        /// <summary>
        /// A double click confirms through the same path as the OK button.
        /// </summary>
        private void tvwDic_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            cmdOk_Click(cmdOk, new EventArgs());
        }

        /// <summary>
        /// In OnlyClass only level-1 nodes (categories below the fixed root) are accepted, and the
        /// root just returns with the form still open. In AllDic any node below the header sets OK,
        /// but the form closes for the header too, without OK.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selected node this throws, and the catch leaves the form open with
                // resaultXML unchanged.
                Selection sl = (Selection)tvwDic.SelectedNode.Tag;

                if (constituionType == constitution.OnlyClass)
                {
                    if (tvwDic.SelectedNode.Level == 1)
                    {
                        // Only CODE and DESCRIPTION carry values. Every other element of the
                        // EXPRESSION document is written empty.
                        resaultXML = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>"
                            + @"<EXPRESSION FLAG = ""1.0"">"
                            + "<DOCUMENTTYPE>REF_DICTIONARY</DOCUMENTTYPE>"
                            + "<CODE>"
                            + sl.Code
                            + "</CODE>"
                            + "<MARKER></MARKER>"
                            + "<DESCRIPTION>"
                            + sl.Description
                            + "</DESCRIPTION>"
                            + "<VIEWSTYLE></VIEWSTYLE>"
                            + "<CONTENT></CONTENT>"
                            + "<TBLCLASS></TBLCLASS>"
                            + "<ORDER></ORDER>"
                            + "<GROUP></GROUP>"
                            + "<TYPEFLAG></TYPEFLAG>"
                            + "<FLAG></FLAG>"
                            + "</EXPRESSION>";
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    if (tvwDic.SelectedNode.Level != 0)
                    {
                        resaultXML = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>"
                            + @"<EXPRESSION FLAG = ""1.0"">"
                            + "<DOCUMENTTYPE>REF_DICTIONARY</DOCUMENTTYPE>"
                            + "<CODE>"
                            + sl.Code
                            + "</CODE>"
                            + "<MARKER></MARKER>"
                            + "<DESCRIPTION>"
                            + sl.Description
                            + "</DESCRIPTION>"
                            + "<VIEWSTYLE></VIEWSTYLE>"
                            + "<CONTENT></CONTENT>"
                            + "<TBLCLASS></TBLCLASS>"
                            + "<ORDER></ORDER>"
                            + "<GROUP></GROUP>"
                            + "<TYPEFLAG></TYPEFLAG>"
                            + "<FLAG></FLAG>"
                            + "</EXPRESSION>";

                        this.DialogResult = DialogResult.OK;
                    }
                    this.Close();
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Depth-first build of tNode's children: rows of the same class whose PARENTCODE equals
        /// Code, sorted by description, each recursing with its own CODE. Example: item 01 with
        /// rows 0101 and 0102 pointing to it adds both, then searches for rows whose PARENTCODE is
        /// 0101. The data must contain no PARENTCODE cycle, since the recursion has no depth limit.
        /// </summary>
        private void selectNode(string CodeClass, string Code, TreeNode tNode)
        {
            DataRow[] drs = dt.Select("CODECLASS = '" + CodeClass + "' AND PARENTCODE = '" + Code + "'", "DESCRIPTION ASC");
            if (drs.Length == 0)
            { return; }
            else
            {
                for (int i = 0; i < drs.Length; i++)
                {
                    string strText = drs[i]["description"].ToString();
                    TreeNode tn = new TreeNode(strText, 2, 2);
                    tNode.Nodes.Add(tn);
                    Selection select = new Selection();
                    select.Code = drs[i]["CODE"].ToString();
                    select.Description = drs[i]["DESCRIPTION"].ToString();
                    select.Length = int.Parse(drs[i]["LENGTH"].ToString());
                    select.Flag = drs[i]["CODECLASS"].ToString();
                    select.Value = drs[i]["QUICKINPUT"].ToString();
                    select.Value1 = drs[i]["CANANYLEVEL"].ToString();
                    select.Value2 = drs[i]["PARENTCODE"].ToString();
                    select.ID = drs[i]["ID"].ToString();
                    tn.Tag = select;
                    selectNode(select.Flag, select.Code, tn);
                }
            }
        }
        /// <summary>
        /// Colours red every node whose quick code equals Spell or starts with it, and black
        /// otherwise. It expands the parent of each red node and selects an exact match. Example:
        /// Spell "ab" reddens codes "ab" and "abc" and selects "ab". The loop returns at the first
        /// exact child, so later siblings and their subtrees keep their previous colour.
        /// </summary>
        private void findNode(string Spell, TreeNode tNode)
        {
            // The fixed root created in Load has no Tag, so it gets a Selection here before the
            // cast below.
            if (tNode.Tag == null)
            {
                tNode.Tag = new Selection();
            }
            Selection sl = (Selection)tNode.Tag;
            if ((sl.Value == Spell) && (sl.Value != ""))
            {
                tNode.ForeColor = Color.Red;
                tvwDic.SelectedNode = tNode;
                if (tNode.Parent != null)
                {
                    tNode.Parent.Expand();
                }
            }
            else
            {
                if ((sl.Value.StartsWith(Spell)) && (sl.Value != ""))
                {
                    tNode.ForeColor = Color.Red;
                    if (tNode.Parent != null)
                    {
                        tNode.Parent.Expand();
                    }
                }
                else
                {
                    tNode.ForeColor = Color.Black;

                }
            }
            for (int i = 0; i < tNode.Nodes.Count; i++)
            {
                Selection sl1 = (Selection)tNode.Nodes[i].Tag;
                // Children skip the non-empty test applied to tNode itself. A child with an empty
                // quick code therefore counts as an exact match when Spell is empty.
                if (sl1.Value == Spell)
                {
                    tNode.Nodes[i].ForeColor = Color.Red;
                    tvwDic.SelectedNode = tNode.Nodes[i];
                    return;
                }
                else
                {
                    if (sl1.Value.StartsWith(Spell))
                    {
                        tNode.Nodes[i].ForeColor = Color.Red;
                    }
                    else
                    {
                        tNode.Nodes[i].ForeColor = Color.Black;
                    }
                    // Only non-exact children are descended into, so each of them is coloured once
                    // here and again by the recursive call.
                    findNode(Spell, tNode.Nodes[i]);
                }
            }
        }
        private void tvwDic_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }
        /// <summary>
        /// Read-only access to resaultXML for the caller once the dialog has closed.
        /// </summary>
        public string rXML
        {
            get
            {
                return resaultXML;
            }
        }

        /// <summary>
        /// Opens the designer non-modally for codeClass. The designer settings keep this button
        /// hidden. The FormClosed handler is attached after Show.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            frmDicDesigner d = new frmDicDesigner(codeClass);
            d.Show();
            d.FormClosed += new FormClosedEventHandler(d_FormClosed);
        }

        private void d_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The cache is reloaded before frmDicBrowser_Load, so the rebuild reads the
            // SYS_DICTIONARY data fetched after the designer closed.
            Agent.LoadCacheFromServer("SYS_DICTIONARY");
            frmDicBrowser_Load(this, new EventArgs());
        }

        /// <summary>
        /// Hands the tree itself to frmDicEdit, with the string choosing the action, and blocks
        /// until that form closes. Any tree change is left to frmDicEdit.
        /// </summary>
        private void 添加类别AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmDicEdit f = new frmDicEdit(this.tvwDic, "添加类别");
            f.ShowDialog();
        }

        private void 修改类别MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmDicEdit f = new frmDicEdit(this.tvwDic, "修改类别");

            f.ShowDialog();
        }

        /// <summary>
        /// Calls DeleteDic with the class code only, then removes every row of that class from dt
        /// and removes the selected node. AcceptChanges turns the rows marked Deleted into real
        /// removals. A failure at any step stops the remaining steps.
        /// </summary>
        private void 删除类别DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Selection s = (Selection)tvwDic.SelectedNode.Tag;
                string Service = "Cyroto.BO.LoginBO.dll";
                string Method = "DeleteDic";
                object o = Agent.CallService(Service, Method, new object[] { s.Flag });

                DataRow[] drs = dt.Select("CODECLASS = '" + s.Flag + "'");
                for (int i = drs.Length - 1; i >= 0; i--)
                {
                    drs[i].Delete();
                }
                dt.AcceptChanges();
                tvwDic.SelectedNode.Remove();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void 添加字典项AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmDicEdit f = new frmDicEdit(this.tvwDic, "添加字典项");
            f.ShowDialog();
        }

        private void 修改字典项MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmDicEdit f = new frmDicEdit(this.tvwDic, "修改字典项");
            f.ShowDialog();
        }

        /// <summary>
        /// Sends code, class and Length as text to DeleteDic, then drops the rows of the class
        /// whose CODE starts with the item's code. Example: deleting 01 removes rows 01, 0101 and
        /// 012 alike, whatever their PARENTCODE. Removing the node also removes its subtree.
        /// </summary>
        private void 删除字典项DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Selection s = (Selection)tvwDic.SelectedNode.Tag;
                string Service = "Cyroto.BO.LoginBO.dll";
                string Method = "DeleteDic";
                object o = Agent.CallService(Service, Method, new object[] { s.Code, s.Flag, s.Length.ToString() });

                DataRow[] drs = dt.Select("CODECLASS = '" + s.Flag + "' and CODE like '" + s.Code + "%'");
                for (int i = drs.Length - 1; i >= 0; i--)
                {
                    drs[i].Delete();
                }
                dt.AcceptChanges();
                tvwDic.SelectedNode.Remove();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Selects the node under the mouse on any click, including right clicks, because a
        /// TreeView does not move its selection on a right click by itself.
        /// </summary>
        private void tvwDic_Click(object sender, EventArgs e)
        {
            Point p = tvwDic.PointToClient(Control.MousePosition);

            TreeNode tn = tvwDic.GetNodeAt(p);

            if (tn != null)
            {
                tvwDic.SelectedNode = tn;
            }
        }

        /// <summary>
        /// Runs the same hit test before the context menu opens, so the menu handlers act on the
        /// node under the cursor. Opening over empty space cancels the menu.
        /// </summary>
        private void popMenu_Opening(object sender, CancelEventArgs e)
        {
            Point p = tvwDic.PointToClient(Control.MousePosition);

            TreeNode tn = tvwDic.GetNodeAt(p);

            if (tn != null)
            {
                tvwDic.SelectedNode = tn;
            }
            else
            {
                e.Cancel = true;
            }
        }
    }
    /// <summary>
    /// Standalone entry point that opens the picker in the OnlyClass layout.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmDicBrowser());
        }
    }
}

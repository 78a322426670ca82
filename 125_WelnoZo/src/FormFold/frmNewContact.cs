/*
 * Creates a contract-section record under the project that owns the tree node the dialog was
 * opened from, then copies the checked division nodes beneath it. The four read-only text boxes
 * are filled only by picker dialogs, and each keeps the picked Selection in its Tag. The manager
 * pickers read their unit's Tag to narrow their list, and Save reads all four Tags to get the
 * stored IDs. Save inserts the section row first, and its new ID becomes the parent key for the
 * recursive Save(node, ...) walk, which inserts one row per checked node and mirrors each row as a
 * new tree node. The two check handlers share the updateTreeNode flag so that cascaded check
 * changes don't re-enter them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Cyroto.Client;

namespace WelnoZo.FormFold
{
    public partial class frmNewContact : frmPrjType_Select
    {
        TreeNode ParentNode;
        public frmNewContact()
        {
            InitializeComponent();
        }

        public frmNewContact(string in_Code)
            : base(in_Code)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor sets ParentNode; the other two leave it null.
        /// </summary>
        public frmNewContact(string in_Code, TreeNode node)
            : base(in_Code)
        {
            InitializeComponent();
            ParentNode = node;
        }

        /// <summary>
        /// Opens the building-contractor picker. On OK it shows the description and keeps the whole
        /// Selection in the Tag, because btnSGR_Click later needs its Code and Save() needs its ID.
        /// </summary>
        private void btnSG_Click(object sender, EventArgs e)
        {
            try
            {
                frmUnit_Select_SG frm = new frmUnit_Select_SG();
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    txtShiGong.Text = frm.Result.Description;
                    txtShiGong.Tag = frm.Result;
                }
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        private void btnSGR_Click(object sender, EventArgs e)
        {
            try
            {
                frmFZR_Select_SG frm = new frmFZR_Select_SG();
                // With no contractor picked, UnitCode is left unset and the manager picker opens
                // without a unit filter.
                if (txtShiGong.Tag != null)
                {
                    Selection s = (Selection)txtShiGong.Tag;
                    // The contractor's Code narrows the manager list to people of that unit.
                    frm.UnitCode = s.Code;
                }
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    txtShiGongRen.Text = frm.Result.Description;
                    txtShiGongRen.Tag = frm.Result;
                }
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        /// <summary>
        /// The text box is read-only, so double-clicking it is the keyboard-free way to open the
        /// same picker as the button.
        /// </summary>
        private void txtShiGong_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                btnSG_Click(btnSG, new EventArgs());
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        private void txtShiGongRen_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                btnSGR_Click(btnSGR, new EventArgs());
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        /// <summary>
        /// This is the supervising-firm counterpart of btnSG_Click: its Tag feeds btnJLR_Click's
        /// unit filter and Save()'s JLDW column.
        /// </summary>
        private void btnJL_Click(object sender, EventArgs e)
        {
            try
            {
                frmUnit_Select_JL frm = new frmUnit_Select_JL();
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    txtJianLi.Text = frm.Result.Description;
                    txtJianLi.Tag = frm.Result;
                }
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        private void txtJianLi_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                btnJL_Click(btnJL, new EventArgs());
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        private void btnJLR_Click(object sender, EventArgs e)
        {
            try
            {
                frmFZR_Select_JL frm = new frmFZR_Select_JL();
                // This works as btnSGR_Click does: the supervising firm's Code, when present,
                // limits the chief-engineer picker to that firm.
                if (txtJianLi.Tag != null)
                {
                    Selection s = (Selection)txtJianLi.Tag;
                    frm.UnitCode = s.Code;
                }
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    txtJianLiRen.Text = frm.Result.Description;
                    txtJianLiRen.Tag = frm.Result;
                }
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        private void txtJianLiRen_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                btnJLR_Click(btnJLR, new EventArgs());
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        /// <summary>
        /// All four picker text boxes share this handler. When a box's text is emptied, its Tag is
        /// dropped as well, so no leftover Selection is read later as a unit filter or saved as an
        /// ID.
        /// </summary>
        private void txtShiGong_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TextBox txt = (TextBox)sender;
                if (string.IsNullOrEmpty(txt.Text))
                    txt.Tag = null;
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        #region 保存

        /// <summary>
        /// Only the contract name is required; the four picker fields may stay empty and are then
        /// stored as empty strings.
        /// </summary>
        private bool CheckValidate()
        {
            try
            {
                if (string.IsNullOrEmpty(txtName.Text))
                {
                    MessageEx.InfoMsg("请输入合同名称");
                    txtName.Focus();
                    return false;
                }
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This is a depth-first search that returns true as soon as the node or any descendant is
        /// checked. For example, an unchecked specialty holding one checked item returns true.
        /// </summary>
        private bool NodeToSave(TreeNode node)
        {
            try
            {
                if (node.Checked) return true;
                foreach (TreeNode n in node.Nodes)
                {
                    if (NodeToSave(n))
                        return true;
                }
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted SQL literal it is
        /// concatenated into. For example, a'b becomes a''b. A null value passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Copies one checked node, and then its subtree, into the new section. It returns false on
        /// the first failure, which ends the whole walk.
        /// </summary>
        private bool Save(TreeNode node, string ParentID, TreeNode PNode)
        {
            try
            {
                // An unchecked node ends this branch, so its children are never visited, even
                // checked ones.
                if (!node.Checked)
                {
                    return true;
                }
                Selection st = (Selection)node.Tag;
                string Sql = "";
                string table = "";
                string key = "";
                // The new row's key. It is also passed to the children as their ParentID, which
                // links each level to the row just inserted above it.
                string guid = Guid.NewGuid().ToString();
                string thisCode = "";
                int imgIndex = 0;
                string flag = "";
                bool error = false;

                // The Code length gives the level, with four characters added per level: 8 is
                // specialty, 12 unit work, 16 part, 20 item. Each level has its own table, image
                // index, TypeFlag, and parent-key column (HTID, ZYGCID, DWGCID, FBGCID). For
                // example, a 12-character node goes to BIZ_RWY_UNITPRJ with ZYGCID set to its
                // parent specialty's new ID.
                switch(st.Code.Length)
                {
                    // Length 4, like any length not listed, leaves Sql empty.
                    case 4:
                        break;
                    case 8:
                        imgIndex = 3;
                        flag = "@SPECIAL";
                        // The stored code comes from BizCommon, not from st.Code, so copied rows
                        // get codes from their own table rather than the template's.
                        thisCode = BizCommon.GetCodeColNextCode("BIZ_RWY_SPECIAL", "CODE", thisCode, ref error);
                        if (error)
                            return false;
                        Sql = "Insert Into BIZ_RWY_SPECIAL (ID,Code,Description,HTID) Values ('" + guid + "','" + EscapeSql(thisCode) + "','" + EscapeSql(st.Description)
                                + "','" + EscapeSql(ParentID) + "') ";
                        table = "BIZ_RWY_SPECIAL";
                        key = "ID='" + guid + "' ";
                        break;
                    case 12:
                        imgIndex = 4;
                        flag = "@UNIT";
                        thisCode = BizCommon.GetCodeColNextCode("BIZ_RWY_UNITPRJ", "CODE", thisCode, ref error);
                        if (error)
                            return false;
                        Sql = "Insert Into BIZ_RWY_UNITPRJ (ID,Code,Description,ZYGCID) Values ('" + guid + "','" + EscapeSql(thisCode) + "','" + EscapeSql(st.Description)
                                + "','" + EscapeSql(ParentID) + "') ";
                        table = "BIZ_RWY_UNITPRJ";
                        key = "ID='" + guid + "' ";
                        break;
                    case 16:
                        imgIndex = 5;
                        flag = "@DEPT";
                        thisCode = BizCommon.GetCodeColNextCode("BIZ_RWY_DEPT", "CODE", thisCode, ref error);
                        if (error)
                            return false;
                        Sql = "Insert Into BIZ_RWY_DEPT (ID,Code,Description,DWGCID) Values ('" + guid + "','" + EscapeSql(thisCode) + "','" + EscapeSql(st.Description)
                                + "','" + EscapeSql(ParentID) + "') ";
                        table = "BIZ_RWY_DEPT";
                        key = "ID='" + guid + "' ";
                        break;
                    case 20:
                        imgIndex = 6;
                        flag = "@ITEM";
                        thisCode = BizCommon.GetCodeColNextCode("BIZ_RWY_ITEM", "CODE", thisCode, ref error);
                        if (error)
                            return false;
                        Sql = "Insert Into BIZ_RWY_ITEM (ID,Code,Description,FBGCID) Values ('" + guid + "','" + EscapeSql(thisCode) + "','" + EscapeSql(st.Description)
                                + "','" + EscapeSql(ParentID) + "') ";
                        table = "BIZ_RWY_ITEM";
                        key = "ID='" + guid + "' ";
                        break;
                }
                // No insert means no tree node and no descent into children, so the subtree of a
                // level-4 or unlisted node is skipped.
                if (string.IsNullOrEmpty(Sql)) return true;
                if (!SQL.ExecSql(Sql, SQL.ExecType.Add, table, key))
                    return false;
                // The copy is mirrored under PNode, which is the node just created for the parent
                // row. The displayed tree then matches the database without a reload.
                TreeNode changeNode = PNode.Nodes.Add(st.Description);
                changeNode.ImageIndex = imgIndex;
                Selection sNew = new Selection();
                sNew.ID = guid;
                sNew.Code = thisCode;
                sNew.Description = st.Description;
                sNew.TypeFlag = flag;
                changeNode.Tag = sNew;
                // The recursion passes this row's guid and tree node down, so grandchildren attach
                // to the copies, not to the template nodes.
                foreach (TreeNode n in node.Nodes)
                {
                    if (!Save(n, guid, changeNode))
                        return false;
                }
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates the input, inserts the section row, adds its tree node, and then copies the
        /// checked division nodes. The success message appears only after every step has succeeded.
        /// </summary>
        private bool Save()
        {
            try
            {
                if (!CheckValidate()) return false;
                string shigongdw = "";
                string shigongfzr = "";
                string jianlidw = "";
                string jianlizjlgcs = "";
                string Sql = "";
                string guid = System.Guid.NewGuid().ToString();
                string thisCode = "";
                string parentId = "";
                bool error = false;
                Selection sel;
                // An ID is taken only when the box has text and a Tag; otherwise the column gets
                // an empty string.
                if (!string.IsNullOrEmpty(txtShiGong.Text))
                {
                    if (txtShiGong.Tag != null)
                    {
                        sel = (Selection)txtShiGong.Tag;
                        shigongdw = sel.ID;
                    }
                }
                if (!string.IsNullOrEmpty(txtShiGongRen.Text))
                {
                    if (txtShiGongRen.Tag != null)
                    {
                        sel = (Selection)txtShiGongRen.Tag;
                        shigongfzr = sel.ID;
                    }
                }
                if (!string.IsNullOrEmpty(txtJianLi.Text))
                {
                    if (txtJianLi.Tag != null)
                    {
                        sel = (Selection)txtJianLi.Tag;
                        jianlidw = sel.ID;
                    }
                }
                if (!string.IsNullOrEmpty(txtJianLiRen.Text))
                {
                    if (txtJianLiRen.Tag != null)
                    {
                        sel = (Selection)txtJianLiRen.Tag;
                        jianlizjlgcs = sel.ID;
                    }
                }
                if (ParentNode != null)
                {
                    sel = (Selection)ParentNode.Tag;
                    // When the dialog was opened on an existing section, that section's code seeds
                    // the next-code lookup; otherwise the seed stays empty.
                    if (sel.TypeFlag == "@CONTANCT")
                    {
                        thisCode = sel.Code;
                    }
                    thisCode = BizCommon.GetCodeColNextCode("BIZ_RWY_CONTANCT", "CODE", thisCode, ref error);
                    if (error)
                        return false;
                    // Climbs from ParentNode to the nearest @PRJ ancestor to get the project ID
                    // stored in JSXMID. If there is none, the root's ID is used.
                    TreeNode pNode = GetParentTo(ParentNode, "@PRJ");
                    Selection s = (Selection)pNode.Tag;
                    parentId = s.ID;
                }
                Sql = "Insert Into BIZ_RWY_CONTANCT (ID,Code,Description,SGDW,SGDWFZR,JLDW,ZJLGCS,JSXMID) "
                    + " Values ('" + guid + "','" + EscapeSql(thisCode) + "','" + EscapeSql(txtName.Text) + "','" + EscapeSql(shigongdw) + "','" + EscapeSql(shigongfzr) + "'"
                    + ",'" + EscapeSql(jianlidw) + "','" + EscapeSql(jianlizjlgcs) + "','" + EscapeSql(parentId) + "') ";
                if (!SQL.ExecSql(Sql, SQL.ExecType.Add, "BIZ_RWY_CONTANCT", "ID='" + guid + "' "))
                    return false;
                // Image index 2 and the @CONTANCT flag mark the new node as a section, so opening
                // the dialog again on it seeds the code lookup above.
                TreeNode changeNode = ParentNode != null ? ParentNode.Nodes.Add(txtName.Text) : new TreeNode(txtName.Text);
                changeNode.ImageIndex = 2;
                Selection sNew = new Selection();
                sNew.ID = guid;
                sNew.Code = thisCode;
                sNew.Description = txtName.Text;
                sNew.TypeFlag = "@CONTANCT";
                changeNode.Tag = sNew;
                // Every node returned from ListNode is passed to the recursive Save. That Save
                // skips unchecked nodes itself, and the new section's guid and tree node become
                // the root of the copy.
                List<TreeNode> smallestDivisionNodes = ListNode.FindAll(NodeTagCodeLength);
                foreach (TreeNode node in smallestDivisionNodes)
                {
                    if (!Save(node, guid, changeNode))
                        return false;
                }
                MessageEx.InfoMsg("新建成功");
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
                return false;
            }
            return true;
        }

        protected override Begin_CodeLen CanCheck_CodeLen
        {
            get
            {
                return Begin_CodeLen.Special;
            }
        }

        /// <summary>
        /// Walks up through Parent until a node's Selection has the given TypeFlag, and returns the
        /// root when nothing matches. For example, on an item under a unit under a project, it
        /// returns the project node. If a Tag cast fails, it warns and returns the node reached so
        /// far.
        /// </summary>
        private TreeNode GetParentTo(TreeNode node, string Flag)
        {
            try
            {
                Selection s = (Selection)node.Tag;
                if (s.TypeFlag == Flag || node.Parent == null) return node;
                return GetParentTo(node.Parent, Flag); 
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
                return node;
            }
        }

        /// <summary>
        /// The dialog closes with OK only after a successful save; on failure it stays open with
        /// the input kept.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Save()) return;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        /// <summary>
        /// Saves and then clears only the name. The picked firms, people and tree checks stay, so
        /// the next section reuses them and copies the same checked nodes under its own new IDs.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Save()) return;
                txtName.Text = "";
                txtName.Focus();
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }
        #endregion

        /// <summary>
        /// A re-entrancy guard. TreeNodeChild and TreeNodeParent change the Checked state of other
        /// nodes, which raises AfterCheck again, and the flag makes those nested calls return at
        /// once.
        /// </summary>
        private bool updateTreeNode = false;
        private void tvMain_BeforeCheck_1(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // Cancelling here keeps nodes that CanCheck rejects from being checked or
                // unchecked by the user.
                if (!CanCheck(e.Node))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception E)
            {
                MessageEx.WaringMsg(E.Message);
            }
        }

        /// <summary>
        /// Cascades a check change down to the children and up to the parents under the
        /// updateTreeNode guard. The finally block clears the flag even if the cascade throws.
        /// </summary>
        private void tvMain_AfterCheck_1(object sender, TreeViewEventArgs e)
        { if (updateTreeNode) return; updateTreeNode = true; if (e.Node != null) { if (!CanCheck(e.Node)) { return; } try { TreeNodeChild(e.Node, e.Node.Checked); TreeNodeParent(e.Node, e.Node.Checked); } finally { updateTreeNode = false; } } }
    }
}

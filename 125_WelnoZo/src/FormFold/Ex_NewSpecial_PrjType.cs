/*
 * Creates unit, sub-unit and item records under the chosen project tree node from the ticked
 * entries of a work-type template. Each form's parameterless Save validates the input and finds
 * the parent record ID by walking up from ParentNode. It then hands each root node from ListNode
 * to the recursive Save. That recursion inserts one database row per ticked node of a writing
 * level and adds a matching tree node under the current parent. It then passes the new row's ID
 * and tree node down to the children. The code length of each template entry picks the level, and
 * each form decides which levels it writes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;
using System.Collections.Generic;

namespace WelnoZo.FormFold
{
    /// <summary>
    /// 新建单位工程
    /// </summary>
    public class frmNewUnit : frmNewSpecial
    {
        /// <summary>
        /// Reports the Unit value of frmPrjType_Select.Begin_CodeLen to the base form;
        /// frmNewSubUnit returns the same value and frmNewItem returns Item.
        /// </summary>
        protected override frmPrjType_Select.Begin_CodeLen CanCheck_CodeLen
        {
            get
            {
               return frmPrjType_Select.Begin_CodeLen.Unit;
            }
        }
        private System.ComponentModel.IContainer components = null;
        public frmNewUnit()
        {
            InitializeComponent();
        }
        public frmNewUnit(string in_Code):base(in_Code)
        {
            InitializeComponent();
        }
        /// <summary>
        /// ParentNode set here is both where the new tree nodes are attached and the start point
        /// for finding the parent record ID in Save().
        /// </summary>
        public frmNewUnit(string in_Code , System.Windows.Forms.TreeNode node):base(in_Code)
        {
            InitializeComponent();
            ParentNode = node;
        }
        /// <summary>
        /// Saves one template node and then its children, depth first. ParentID is the database ID
        /// the new row points at, and PNode is the tree node the display node is added under. For
        /// the children both are replaced by the new row's ID and node. Returns false on the first
        /// failure, and every caller up the recursion stops with it.
        /// </summary>
        protected override bool Save(System.Windows.Forms.TreeNode node, string ParentID , System.Windows.Forms.TreeNode PNode)
        {
            try
            {
                // An unticked node ends its whole branch here, so ticked children under it are
                // never visited.
                if (!node.Checked) return true;
                Selection sl = (Selection)node.Tag;
                string SQL = "";
                string TblName = "";
                string Where = "";
                string ID = System.Guid.NewGuid().ToString();
                string code = "";
                int Img = 0;
                string iTag = "";
                bool blnresult = false;
                // Code length picks the level: 12 makes a BIZ_RWY_UNITPRJ row (parent column
                // ZYGCID), 16 a BIZ_RWY_DEPT row (DWGCID) and 20 a BIZ_RWY_ITEM row (FBGCID); 4
                // and 8 build no SQL.
                switch (sl.Code.Length)
                {
                    case 4:
                        break;
                    case 8:
                        break;
                    case 12:
                        Img = 4;
                        iTag = "@UNIT";
                        // The next CODE for the table is requested with an empty seed; blnresult
                        // coming back true aborts this branch with false before anything is
                        // written.
                        code = BizCommon.GetCodeColNextCode("BIZ_RWY_UNITPRJ", "CODE", code, ref blnresult);
                        if (blnresult) return false;
                        // Single quotes in the description are doubled so the text stays inside
                        // its quoted SQL literal; ID is the new GUID string.
                        SQL = "Insert Into BIZ_RWY_UNITPRJ (ID,Code,Description,ZYGCID) Values ('" +
                              ID + "','" + code + "','" + (sl.Description ?? "").Replace("'", "''") + "','" + ParentID  + "') ";
                        TblName = "BIZ_RWY_UNITPRJ";
                        Where = "ID='" + ID + "' ";
                        break;
                    case 16:
                        Img = 5;
                        iTag = "@DEPT";
                        code = BizCommon.GetCodeColNextCode("BIZ_RWY_DEPT", "CODE", code, ref blnresult);
                        if (blnresult) return false;
                        SQL = "Insert Into BIZ_RWY_DEPT (ID,Code,Description,DWGCID) Values ('" +
                              ID + "','" + code + "','" + (sl.Description ?? "").Replace("'", "''") + "','" + ParentID  + "') ";
                        TblName = "BIZ_RWY_DEPT";
                        Where = "ID='" + ID + "' ";
                        break;
                    case 20:
                        Img = 6;
                        iTag = "@ITEM";
                        code = BizCommon.GetCodeColNextCode("BIZ_RWY_ITEM", "CODE", code, ref blnresult);
                        if (blnresult) return false;
                        SQL = "Insert Into BIZ_RWY_ITEM (ID,Code,Description,FBGCID) Values ('" +
                              ID + "','" + code + "','" + (sl.Description ?? "").Replace("'", "''") + "','" + ParentID  + "') ";
                        TblName = "BIZ_RWY_ITEM";
                        Where = "ID='" + ID + "' ";
                        break;
                }
                // With no SQL built, length 4 and any unlisted length end the branch here; only
                // length 8 carries on without an insert.
                if (String.IsNullOrEmpty(SQL) && sl.Code.Length != 8) return true;
                if (sl.Code.Length != 8)
                {
                    // ExecSql gets the table name and a WHERE on the new ID along with the INSERT;
                    // a false result ends the save.
                    if (!WelnoZo.SQL.ExecSql(SQL, WelnoZo.SQL.ExecType.Add, TblName, Where)) return false;
                }
                // Length 8 is a pass-through level with no row and no tree node, so its children
                // keep the same ParentID and PNode. Example: ticked 8 → 12 → 16 writes a unit row
                // pointing at ParentID, then a DEPT row pointing at that unit's new ID.
                System.Windows.Forms.TreeNode node1 = PNode;
                if (sl.Code.Length != 8)
                {
                    // The new node mirrors the inserted row. Its Selection carries the new ID,
                    // CODE, description and a TypeFlag of @UNIT, @DEPT or @ITEM, and its
                    // ImageIndex is 4, 5 or 6 by level.
                    node1 = PNode != null ? PNode.Nodes.Add(sl.Description) : new TreeNode(sl.Description);
                    node1.ImageIndex = Img;
                    Selection selection = new Selection();
                    selection.ID = ID;
                    selection.Code = code;
                    selection.Description = sl.Description;
                    selection.TypeFlag = iTag;
                    node1.Tag = selection;
                }
                else
                {
                    ID = ParentID;
                }
                
            
                // Children go under the row just written, or under the unchanged parent when this
                // level was length 8.
                foreach (TreeNode tn in node.Nodes)
                {
                    if (!Save(tn, ID , node1)) return false;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Entry point of the save. It runs CheckValidate, takes the parent record ID from
        /// ParentNode's ancestry, then saves each root node that NodeTagCodeLength picks from
        /// ListNode.
        /// </summary>
        protected override bool Save()
        {
            try
            {
                if (!CheckValidate())
                {
                    return false;
                }
                string ID = System.Guid.NewGuid().ToString();
                string SQL = "";
                if (ParentNode != null)
                {
                    // The parent record ID is the ID on the @SPECIAL-flagged node that GetParentTo
                    // finds from ParentNode; with no ParentNode the variable SQL stays empty.
                    System.Windows.Forms.TreeNode Pnode = GetParentTo(ParentNode, "@SPECIAL");
                    Selection pselct = (Selection)Pnode.Tag;
                    SQL = pselct.ID;
                }

                List<System.Windows.Forms.TreeNode> getNode = ListNode.FindAll(NodeTagCodeLength);

                // Roots are saved in order and each insert runs on its own. A failure part-way
                // leaves the rows and tree nodes already made in place and skips the success
                // message.
                foreach (TreeNode node in  getNode)
                {
                    if (!Save(node, SQL, ParentNode))
                    {
                        return false;
                    }
                }
                

                MessageEx.InfoMsg("新建成功");
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Disposes this form's own components container before handing on to the base form's
        /// Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 窗体设计器生成的代码

        /// <summary>
        /// Only resizes controls that the base form creates and sets this form's client size, name
        /// and title.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvMain
            // 
            this.tvMain.Size = new System.Drawing.Size(573, 279);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(573, 279);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 279);
            this.panel2.Size = new System.Drawing.Size(573, 38);
            // 
            // frmNewUnit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(573, 317);
            this.Name = "frmNewUnit";
            this.Text = "新建单位工程";            
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }

    /// <summary>
    /// 新建子单位
    /// </summary>
    public class frmNewSubUnit:frmNewUnit
    {
        /// <summary>
        /// components here is this class's own private field, separate from frmNewUnit's;
        /// base.Dispose then disposes the rest of the chain.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// Runs after frmNewUnit's InitializeComponent, which the base constructor calls, so this
        /// size, name and title replace the unit form's.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmNewSubUnit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(462, 273);
            this.Name = "frmNewSubUnit";
            this.Text = "新建子单位工程";
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Same Unit level as frmNewUnit; the two forms differ only in how a length-12 code is
        /// seeded.
        /// </summary>
        protected override frmPrjType_Select.Begin_CodeLen CanCheck_CodeLen
        {
            get
            {
                return frmPrjType_Select.Begin_CodeLen.Unit;
            }
        }
        private System.ComponentModel.IContainer components = null;
        public frmNewSubUnit():base()
        {
            InitializeComponent();
        }
        public frmNewSubUnit(string in_Code):base(in_Code)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Calls only the one-argument base constructor, so ParentNode has to be set here rather
        /// than by frmNewUnit's two-argument one.
        /// </summary>
        public frmNewSubUnit(string in_Code, TreeNode node):base(in_Code)
        {
            InitializeComponent();
            ParentNode = node;
        }
        /// <summary>
        /// Same recursion and level rules as frmNewUnit's Save(node, ParentID, PNode); only the
        /// length-12 case differs.
        /// </summary>
        protected override bool Save(System.Windows.Forms.TreeNode node, string ParentID, System.Windows.Forms.TreeNode PNode)
        {
            try
            {
                if (!node.Checked) return true;
                Selection sl = (Selection)node.Tag;
                string SQL = "";
                string TblName = "";
                string Where = "";
                string ID = System.Guid.NewGuid().ToString();
                string code = "";
                int Img = 0;
                string iTag = "";
                bool blnresult = false;
                switch (sl.Code.Length)
                {
                    case 4:
                        break;
                    case 8:
                        break;
                    case 12:
                        Img = 4;
                        iTag = "@UNIT";
                        // For a unit row, the next code is seeded with the Code of the Selection
                        // on PNode, the node it will be added under. PNode.Tag must be a
                        // Selection, otherwise the exception lands in the catch. Lengths 16 and 20
                        // still use an empty seed.
                        Selection PNodeSelection = (Selection)PNode.Tag;
                        code = PNodeSelection.Code;
                        code = BizCommon.GetCodeColNextCode("BIZ_RWY_UNITPRJ", "CODE", code, ref blnresult);
                        if (blnresult) return false;
                        SQL = "Insert Into BIZ_RWY_UNITPRJ (ID,Code,Description,ZYGCID) Values ('" +
                              ID + "','" + code + "','" + (sl.Description ?? "").Replace("'", "''") + "','" + ParentID + "') ";
                        TblName = "BIZ_RWY_UNITPRJ";
                        Where = "ID='" + ID + "' ";
                        break;
                    case 16:
                        Img = 5;
                        iTag = "@DEPT";
                        code = BizCommon.GetCodeColNextCode("BIZ_RWY_DEPT", "CODE", code, ref blnresult);
                        if (blnresult) return false;
                        SQL = "Insert Into BIZ_RWY_DEPT (ID,Code,Description,DWGCID) Values ('" +
                              ID + "','" + code + "','" + (sl.Description ?? "").Replace("'", "''") + "','" + ParentID + "') ";
                        TblName = "BIZ_RWY_DEPT";
                        Where = "ID='" + ID + "' ";
                        break;
                    case 20:
                        Img = 6;
                        iTag = "@ITEM";
                        code = BizCommon.GetCodeColNextCode("BIZ_RWY_ITEM", "CODE", code, ref blnresult);
                        if (blnresult) return false;
                        SQL = "Insert Into BIZ_RWY_ITEM (ID,Code,Description,FBGCID) Values ('" +
                              ID + "','" + code + "','" + (sl.Description ?? "").Replace("'", "''") + "','" + ParentID + "') ";
                        TblName = "BIZ_RWY_ITEM";
                        Where = "ID='" + ID + "' ";
                        break;
                }
                if (String.IsNullOrEmpty(SQL) && sl.Code.Length != 8) return true;
                if (sl.Code.Length != 8)
                {
                    if (!WelnoZo.SQL.ExecSql(SQL, WelnoZo.SQL.ExecType.Add, TblName, Where)) return false;
                }
                System.Windows.Forms.TreeNode node1 = PNode;
                if (sl.Code.Length != 8)
                {
                    node1 = PNode != null ? PNode.Nodes.Add(sl.Description) : new TreeNode(sl.Description);
                    node1.ImageIndex = Img;
                    Selection selection = new Selection();
                    selection.ID = ID;
                    selection.Code = code;
                    selection.Description = sl.Description;
                    selection.TypeFlag = iTag;
                    node1.Tag = selection;
                }
                else
                {
                    ID = ParentID;
                }
                foreach (TreeNode tn in node.Nodes)
                {
                    if (!Save(tn, ID, node1)) return false;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
            return true;
        }
        protected override bool Save()
        {
            try
            {
                if (!CheckValidate())
                {
                    return false;
                }
                string ID = System.Guid.NewGuid().ToString();
                string SQL = "";
                if (ParentNode != null)
                {
                    System.Windows.Forms.TreeNode Pnode = GetParentTo(ParentNode, "@SPECIAL");
                    Selection pselct = (Selection)Pnode.Tag;
                    SQL = pselct.ID;
                }

                List<System.Windows.Forms.TreeNode> getNode = ListNode.FindAll(NodeTagCodeLength);

                foreach (TreeNode node in getNode)
                {
                    if (!Save(node, SQL, ParentNode))
                    {
                        return false;
                    }
                }
                MessageEx.InfoMsg("新建成功");
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// 新建分项工程
    /// </summary>
    public class frmNewItem:frmNewUnit
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// Runs after frmNewUnit's InitializeComponent, so only the size, name and title set here
        /// differ.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmNewItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 273);
            this.Name = "frmNewItem";
            this.Text = "新建分项工程";
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Item level, where both unit forms report Unit.
        /// </summary>
        protected override frmPrjType_Select.Begin_CodeLen CanCheck_CodeLen
        {
            get
            {
                return frmPrjType_Select.Begin_CodeLen.Item;
            }
        }
        private System.ComponentModel.IContainer components = null;
        public frmNewItem():base()
        {
            InitializeComponent();
        }
        public frmNewItem(string in_Code):base(in_Code)
        {
            InitializeComponent();
        }
        public frmNewItem(string in_Code, TreeNode node):base(in_Code)
        {
            InitializeComponent();
            ParentNode = node;
        }
        /// <summary>
        /// Only length 20 writes anything: an item row whose FBGCID is ParentID. Lengths 8, 12 and
        /// 16 pass through and keep ParentID and PNode for their children. Length 4 and unlisted
        /// lengths end the branch.
        /// </summary>
        protected override bool Save(System.Windows.Forms.TreeNode node, string ParentID, System.Windows.Forms.TreeNode PNode)
        {
            try
            {
                if (!node.Checked) return true;
                Selection sl = (Selection)node.Tag;
                string SQL = "";
                string TblName = "";
                string Where = "";
                string ID = System.Guid.NewGuid().ToString();
                string code = "";
                int Img = 0;
                string iTag = "";
                bool blnresult = false;
                switch (sl.Code.Length)
                {
                    case 4:
                        break;
                    case 8:
                        break;
                    case 12:
                        break;
                    case 16:
                        break;
                    case 20:
                        Img = 6;
                        iTag = "@ITEM";
                        code = BizCommon.GetCodeColNextCode("BIZ_RWY_ITEM", "CODE", code, ref blnresult);
                        if (blnresult) return false;
                        SQL = "Insert Into BIZ_RWY_ITEM (ID,Code,Description,FBGCID) Values ('" +
                              ID + "','" + code + "','" + (sl.Description ?? "").Replace("'", "''") + "','" + ParentID + "') ";
                        TblName = "BIZ_RWY_ITEM";
                        Where = "ID='" + ID + "' ";
                        break;
                }
                // Example: ticked 12 → 16 → 20 writes one item row pointing at the ID found in
                // Save(), and its node is added directly under ParentNode.
                if (String.IsNullOrEmpty(SQL) && sl.Code.Length != 8 && sl.Code.Length != 12 && sl.Code.Length != 16) return true;
                if (sl.Code.Length != 8 && sl.Code.Length != 12 && sl.Code.Length != 16)
                {
                    if (!WelnoZo.SQL.ExecSql(SQL, WelnoZo.SQL.ExecType.Add, TblName, Where)) return false;
                }
                System.Windows.Forms.TreeNode node1 = PNode;
                if (sl.Code.Length != 8 && sl.Code.Length != 12 && sl.Code.Length != 16)
                {
                    node1 = PNode != null ? PNode.Nodes.Add(sl.Description) : new TreeNode(sl.Description);
                    node1.ImageIndex = Img;
                    Selection selection = new Selection();
                    selection.ID = ID;
                    selection.Code = code;
                    selection.Description = sl.Description;
                    selection.TypeFlag = iTag;
                    node1.Tag = selection;
                }
                else
                {
                    ID = ParentID;
                }
                foreach (TreeNode tn in node.Nodes)
                {
                    if (!Save(tn, ID, node1)) return false;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
            return true;
        }
        protected override bool Save()
        {
            try
            {
                if (!CheckValidate())
                {
                    return false;
                }
                string ID = System.Guid.NewGuid().ToString();
                string SQL = "";
                if (ParentNode != null)
                {
                    // Items attach to the @DEPT-flagged node that GetParentTo finds from
                    // ParentNode, where both unit forms use @SPECIAL.
                    System.Windows.Forms.TreeNode Pnode = GetParentTo(ParentNode, "@DEPT");
                    Selection pselct = (Selection)Pnode.Tag;
                    SQL = pselct.ID;
                }

                List<System.Windows.Forms.TreeNode> getNode = ListNode.FindAll(NodeTagCodeLength);

                foreach (TreeNode node in getNode)
                {
                    if (!Save(node, SQL, ParentNode))
                    {
                        return false;
                    }
                }
                MessageEx.InfoMsg("新建成功");
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
            return true;
        }
    }
}

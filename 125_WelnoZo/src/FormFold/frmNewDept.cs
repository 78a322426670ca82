/*
 * Copies checked nodes of a template tree into the database under a construction unit. The
 * parameterless Save takes the unit's ID from the ancestor of ParentNode tagged "@UNIT" and calls
 * the recursive Save for each root picked by NodeTagCodeLength. The recursive Save walks the tree
 * depth first. The length of a node's Code decides whether it becomes a BIZ_RWY_DEPT row, a
 * BIZ_RWY_ITEM row, or passes straight through. Each inserted row becomes the parent ID and tree
 * node for its checked children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.FormFold
{
    public class frmNewDept : frmNewUnit
    {
        public frmNewDept()
        {
            InitializeComponent();
        }

        public frmNewDept(string in_Code)
            : base(in_Code)
        {
            InitializeComponent();
        }

        public frmNewDept(String in_Code, TreeNode node)
            : base(in_Code)
        {
            InitializeComponent();
            // ParentNode is the tree node the new records are attached under; Save() needs it to
            // find the unit ID.
            ParentNode = node;
        }

        protected override Boolean Save(TreeNode node, String ParentID, TreeNode PNode)
        {
            Boolean bErr = false;
            try
            {
                // An unchecked node is skipped together with its whole subtree, and this counts as
                // success.
                if (!node.Checked) return true;
                Selection Item = (Selection)node.Tag;
                String strSql = "";
                String TableName = "";
                String Condition = "";
                String NewID = Guid.NewGuid().ToString();
                String Code = "";
                int TypeFlagCD = 0;
                String TypeFlag = "";
                switch (Item.Code.Length)
                {
                    case 4:
                        break;
                    case 8:
                        break;
                    case 12:
                        break;
                    case 16:
                        TypeFlagCD = 5;
                        TypeFlag = "@DEPT";
                        // GetCodeColNextCode is given the empty Code, not the template node's
                        // code.
                        Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_DEPT", "CODE", Code, ref bErr);
                        if (bErr) return false;

                        // DWGCID links the new row to ParentID. At this level that is the
                        // construction unit's ID, passed down unchanged through any 8- or
                        // 12-character nodes.
                        strSql = "Insert Into BIZ_RWY_DEPT (ID,Code,Description,DWGCID) Values ('" + NewID + "','" + SQL.Quote(Code) + "','" + SQL.Quote(Item.Description) + "','" + SQL.Quote(ParentID) + "') ";
                        TableName = "BIZ_RWY_DEPT";
                        Condition = "ID='" + NewID + "' ";
                        break;

                    case 20:
                        TypeFlagCD = 6;
                        TypeFlag = "@ITEM";
                        Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_ITEM", "CODE", Code, ref bErr);
                        if (bErr) return false;

                        // FBGCID holds ParentID; under a 16-character node, that is the ID of the
                        // department row just inserted.
                        strSql = "Insert Into BIZ_RWY_ITEM (ID,Code,Description,FBGCID) Values ('" + NewID + "','" + SQL.Quote(Code) + "','" + SQL.Quote(Item.Description) + "','" + SQL.Quote(ParentID) + "') ";
                        TableName = "BIZ_RWY_ITEM";
                        Condition = "ID='" + NewID + "' ";
                        break;
                }

                // Length 4 and any length not listed end the walk here, so their children are
                // never saved; lengths 8 and 12 fall through without an insert.
                if (String.IsNullOrEmpty(strSql) && Item.Code.Length != 8 && Item.Code.Length != 12)
                    return true;

                if (Item.Code.Length != 8 && Item.Code.Length != 12)
                    if (!SQL.ExecSql(strSql, SQL.ExecType.Add, TableName, Condition))
                        return false;

                TreeNode newNode = PNode;
                if (Item.Code.Length != 8 && Item.Code.Length != 12 )
                {
                    newNode = PNode != null ? PNode.Nodes.Add(Item.Description) : new TreeNode(Item.Description);
                    newNode.ImageIndex = TypeFlagCD;
                    Selection newSel = new Selection();
                    newSel.ID = NewID;
                    newSel.Code = Code;
                    newSel.Description = Item.Description;
                    newSel.TypeFlag = TypeFlag;
                    newNode.Tag = newSel;
                }
                else
                {
                    // For a pass-through node, the children inherit the caller's parent ID and
                    // tree node. Example: a 12 → 16 → 20 chain inserts a department under the unit
                    // and an item under that department, and the tree shows them the same way.
                    NewID = ParentID;
                }
                foreach (TreeNode chNode in node.Nodes)
                {
                    if (!this.Save(chNode, NewID, newNode))
                        return false;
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
                if (!CheckValidate()) return false;

                String strParentCode = Guid.NewGuid().ToString();
                String ParentID = "";
                if (ParentNode != null)
                {
                    TreeNode PNode = GetParentTo(ParentNode, "@UNIT");
                    Selection PSel = (Selection)PNode.Tag;
                    ParentID = PSel.ID;
                }

                List<TreeNode> chNodes = ListNode.FindAll(NodeTagCodeLength);
                foreach (TreeNode Node in chNodes)
                {
                    // Stops at the first root that fails, so the success message appears only when
                    // every root has been saved.
                    if (!this.Save(Node, ParentID, ParentNode))
                        return false;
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
        /// Hands the inherited form the Dept code length setting.
        /// </summary>
        protected override frmPrjType_Select.Begin_CodeLen CanCheck_CodeLen
        {
            get
            {
                return frmPrjType_Select.Begin_CodeLen.Dept;
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // frmNewDept
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(447, 273);
            this.Name = "frmNewDept";
            this.Text = "新建分部工程";
            this.ResumeLayout(false);
        }
    }
}

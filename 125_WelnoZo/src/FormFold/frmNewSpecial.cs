/*
 * Creates specialty works, and the unit, division and sub-division entries beneath them, from
 * checked nodes of the inherited tree, under the contract that owns the node the form was opened
 * with. Save() walks each root returned by ListNode.FindAll. The recursive Save inserts one row
 * per checked node into the table chosen by the length of its code and generates a new ID and
 * CODE. It then adds a matching tree node under the parent node and recurses, passing the new ID
 * as the children's foreign key. OK saves and closes the form, while Create saves and keeps it
 * open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Bases;
using Cyroto.Common.ContextCache;
using Cyroto.Services;

namespace WelnoZo.FormFold
{
    public class frmNewSpecial : frmPrjType_Select
    {
        /// <summary>
        /// The tree node that new entries are added under; only the two-argument constructor sets
        /// it, and while it is null no contract ID is found.
        /// </summary>
        protected System.Windows.Forms.TreeNode ParentNode;
        private System.Windows.Forms.Button btnCreate;
        private System.ComponentModel.IContainer components = null;
        public frmNewSpecial()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="in_Code"></param>
        public frmNewSpecial(string in_Code):base(in_Code)
        {
            InitializeComponent();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="in_Code"></param>
        /// <param name="node"></param>
        public frmNewSpecial(string in_Code,System.Windows.Forms.TreeNode node)
            : base(in_Code)
        {
            InitializeComponent();
            ParentNode = node;
        }
        /// <summary>
        /// 选中的级数
        /// </summary>
        protected override Begin_CodeLen CanCheck_CodeLen
        {
            get { return Begin_CodeLen.Special; }
        }
        /// <summary>
        /// 验证内容
        /// </summary>
        protected virtual bool CheckValidate()
        {
            // Save stops before any insert when this returns false; overrides add their checks
            // here.
            bool bRel=false;
            try
            {

            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                return bRel;
            }
            return true;
        }
        /// <summary>
        /// 检验树上是否有选中的节点，有就返回真，否则假
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected virtual  bool NodeToSave(System.Windows.Forms.TreeNode node)
        {
            try
            {
                // Depth-first: a checked node answers at once; otherwise the first checked
                // descendant ends the search.
                if (node.Checked)
                    return true;
                foreach (System.Windows.Forms.TreeNode nd in node.Nodes)
                {
                    if (NodeToSave(nd))
                        return true;
                }
            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                return false;
            }
            return false;
        }
        /// <summary>
        /// 保存节点内容
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected virtual bool Save(System.Windows.Forms.TreeNode node, string ParentID, System.Windows.Forms.TreeNode PNode)
        {
            #region 业务逻辑
            Cyroto.Client.Selection sel;
            string sSql, tbl, sCondition, ID,sOLD_Code;
            int iIM;
            string sTypeFlag;
            bool bErr = false;
            try
            {
                // An unchecked node writes nothing and its subtree is not visited, so checked
                // children under an unchecked parent are skipped.
                if (!node.Checked)
                    return true;
                sel = (Cyroto.Client.Selection)node.Tag;
                sSql = "";
                tbl = "";
                sCondition = "";
                // Each saved row gets a fresh GUID, which becomes the ParentID for this node's
                // children.
                ID = System.Guid.NewGuid().ToString();
                sOLD_Code = "";
                iIM = 0;
                sTypeFlag = "";
                // Quotes are doubled for the SQL text only; the tree node shows the original
                // description.
                string sDescription = sel.Description == null ? null : sel.Description.Replace("'", "''");
                // Code length picks the level: 8 is a specialty, 12 a unit, 16 a division and 20 a
                // sub-division, each with its own table, foreign-key column, image index and
                // TypeFlag. Length 4, or any other length, leaves sSql empty.
                switch (sel.Code.Length)
                {
                    case 4:
                        break;
                    case 8:
                        #region 专业
                        iIM = 3;
                        sTypeFlag = "@SPECIAL";
                        // The next CODE is taken with an empty prefix, so the template node's own
                        // code is not reused; every case below does the same.
                        sOLD_Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_SPECIAL", "CODE", sOLD_Code,ref bErr);
                        if (bErr) return false;
                        // HTID receives the contract ID passed down from Save().
                        sSql = "Insert Into BIZ_RWY_SPECIAL (ID,Code,Description,HTID) Values ('" + ID 
                            + "','" + sOLD_Code + "','" + sDescription + "','" + ParentID + "') ";
                        tbl = "BIZ_RWY_SPECIAL";
                        sCondition = "ID='" + ID + "' ";
                        #endregion
                        break;
                    case 12:
                        #region 单位工程
                        iIM = 4;
                        sTypeFlag = "@UNIT";
                        sOLD_Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_UNITPRJ", "CODE", sOLD_Code,ref bErr);
                        if (bErr) return false;
                        // ZYGCID links the unit row to the specialty row inserted one level up.
                        sSql = "Insert Into BIZ_RWY_UNITPRJ (ID,Code,Description,ZYGCID) Values ('" + ID
                            + "','" + sOLD_Code + "','" + sDescription + "','" + ParentID + "') ";
                        tbl = "BIZ_RWY_UNITPRJ";
                        sCondition = "ID='" + ID + "' ";
                        #endregion
                        break;
                    case 16:
                        #region 分部工程
                        iIM = 5;
                        sTypeFlag = "@DEPT";
                        sOLD_Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_DEPT", "CODE", sOLD_Code,ref bErr);
                        if (bErr) return false;
                        // DWGCID links the division row to its parent unit row.
                        sSql = "Insert Into BIZ_RWY_DEPT (ID,Code,Description,DWGCID) Values ('" + ID
                            + "','" + sOLD_Code + "','" + sDescription + "','" + ParentID + "') ";
                        tbl = "BIZ_RWY_DEPT";
                        sCondition = "ID='" + ID + "' ";
                        #endregion
                        break;
                    case 20:
                        #region 子分部工程
                        iIM = 6;
                        sTypeFlag = "@ITEM";
                        sOLD_Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_ITEM", "CODE", sOLD_Code,ref bErr);
                        if (bErr) return false;
                        // FBGCID links the sub-division row to its parent division row.
                        sSql = "Insert Into BIZ_RWY_ITEM (ID,Code,Description,FBGCID) Values ('" + ID
                            + "','" + sOLD_Code + "','" + sDescription + "','" + ParentID + "') ";
                        tbl = "BIZ_RWY_ITEM";
                        sCondition = "ID='" + ID + "' ";
                        #endregion
                        break;
                }
                // No insert was built, so the node counts as done and its children are not
                // visited.
                if (string.IsNullOrEmpty(sSql))
                    return true;
                if (!SQL.ExecSql(sSql, SQL.ExecType.Add, tbl, sCondition))
                    return false;
                // The tree node is added only after the insert succeeds, tagged with the new ID
                // and generated code rather than the template's.
                System.Windows.Forms.TreeNode nd = PNode != null ? PNode.Nodes.Add(sel.Description) : new System.Windows.Forms.TreeNode(sel.Description);
                nd.ImageIndex = iIM;
                Cyroto.Client.Selection st1 = new Cyroto.Client.Selection();
                st1.ID = ID;
                st1.Code = sOLD_Code;
                st1.Description = sel.Description;
                st1.TypeFlag = sTypeFlag;
                nd.Tag = st1;
                // Children get this row's ID and tree node, e.g. a checked 12-character child
                // under a checked 8-character node is inserted with ZYGCID set to the ID made
                // above. The first failure stops the walk, and rows already inserted stay.
                foreach (System.Windows.Forms.TreeNode nd1 in node.Nodes)
                {
                    if (!Save(nd1, ID, nd))
                        return false;
                }
                #endregion
            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存主体内容
        /// </summary>
        /// <returns></returns>
        protected virtual bool Save()
        {
            try
            {
                #region 业务逻辑
                //验证
                if (!CheckValidate())
                    return false;
                System.Windows.Forms.TreeNode node;
                Cyroto.Client.Selection SetData;
                //主特征编码
                string sGUID = System.Guid.NewGuid().ToString();
                //父节点
                string sParentCode = "";
                // Without ParentNode, sParentCode stays empty and specialty rows are inserted with
                // an empty HTID.
                if (ParentNode != null)
                {
                    //获取最上面的合同编码
                    node = GetParentTo(ParentNode, "@CONTANCT");
                    // GetParentTo climbs from ParentNode to the nearest @CONTANCT node, or to the
                    // root if there is none, and that node's ID becomes the HTID.
                    SetData = (Cyroto.Client.Selection)node.Tag;
                    sParentCode = SetData.ID;
                }

                // Each node found starts a recursive Save, with ParentNode as the tree parent for
                // the new nodes.
                System.Collections.Generic.List<System.Windows.Forms.TreeNode> lstNode = ListNode.FindAll(NodeTagCodeLength);

                foreach (System.Windows.Forms.TreeNode nROOT in lstNode)
                {
                    if (!Save(nROOT, sParentCode, ParentNode))
                        return false;
                }
                // Reached only when every root saved; any false return skips this message.
                MessageEx.InfoMsg("新建成功");
                #endregion
            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 向上查找带有指定标记的节点，找不到则返回最上级节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="Flag"></param>
        /// <returns></returns>
        protected virtual System.Windows.Forms.TreeNode GetParentTo(System.Windows.Forms.TreeNode node, string Flag)
        {
            try
            {
                Cyroto.Client.Selection st = (Cyroto.Client.Selection)node.Tag;
                // Stops at a matching flag or at the root, e.g. from a unit node under a specialty
                // under a contract it climbs twice.
                if (st.TypeFlag == Flag || node.Parent == null)
                    return node;
                return GetParentTo(node.Parent, Flag);
            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                // On error, the node reached so far is returned.
                return node;
            }
        }
        /// <summary>
        /// 关闭当前窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void btnOK_Click(object sender, EventArgs e)
        {
                #region 业务逻辑
            try
            {
                // The form closes with OK only after a full save; otherwise it stays open.
                if (!Save())
                    return;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                return;
            }
                #endregion
        }
        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                #region 业务逻辑
                // Unlike OK, this leaves the form open, and each click inserts the checked nodes
                // again with new IDs and codes.
                if (!Save())
                    return;
                #endregion
            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                return;
            }
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is non-null only once InitializeComponent has created it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCreate = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(254, 7);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(172, 7);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tvMain
            // 
            this.tvMain.LineColor = System.Drawing.Color.Black;
            this.tvMain.Size = new System.Drawing.Size(502, 256);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(502, 256);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCreate);
            this.panel2.Location = new System.Drawing.Point(0, 256);
            this.panel2.Size = new System.Drawing.Size(502, 38);
            this.panel2.Controls.SetChildIndex(this.btnCancel, 0);
            this.panel2.Controls.SetChildIndex(this.btnOK, 0);
            this.panel2.Controls.SetChildIndex(this.btnCreate, 0);
            this.panel2.Controls.SetChildIndex(this.btnModify, 0);
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(90, 8);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 3;
            this.btnCreate.Text = "新建(&A)";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // frmNewSpecial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 294);
            this.Name = "frmNewSpecial";
            this.Text = "新建专业工程";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}

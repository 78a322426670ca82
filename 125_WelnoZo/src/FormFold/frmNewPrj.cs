/*
 * Collects a new construction project's details in a modal form and writes several kinds of rows:
 * the project row, one contract-section row per unit of numCount, and rows for every branch of the
 * chosen breakdown tree that holds a checked node. Each new row is mirrored as a tree node under
 * ParamNode. The pick-list handlers fill read-only text boxes and keep the picked Selection in
 * each box's Tag, which Save reads for the foreign IDs. The chainage boxes share one TextChanged
 * handler that keeps BeginCode, EndCode and the length box current, so Save writes whatever those
 * fields hold at that moment.
 */
using System;
using WelnoZo.baseForm;
using System.Windows.Forms;

namespace WelnoZo.FormFold
{
    public partial class frmNewPrj : frmBase
    {
        /// <summary>
        /// Node passed in by the caller; the new project node is added under it, and CheckValidate
        /// refuses to save while it is null.
        /// </summary>
        TreeNode ParamNode;
        /// <summary>
        /// Breakdown tree taken from the type-selection dialog; it stays null until btnSelect is
        /// used, and while null Save writes no breakdown rows.
        /// </summary>
        TreeView tvMain;
        /// <summary>
        /// Chainage in kilometres, kept current by txtEndCodeExt_TextChanged and written as KSZH
        /// and JSZH; EndCode below is the matching end value.
        /// </summary>
        double BeginCode;
        double EndCode;
        public frmNewPrj(TreeNode node)
        {
            InitializeComponent();
            ParamNode = node;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing selection makes cmbitem null, so the next line throws and the catch
                // shows the message instead of opening the dialog.
                cmbItem cmbitem = cmbType.SelectedItem as cmbItem;
                frmPrjType_Select fpts = new frmPrjType_Select(cmbitem.SelItem.Code);
                fpts.ShowDialog();
                // Result_TV is read after the dialog closes, whichever way it was closed.
                tvMain = fpts.Result_TV;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void numCount_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Picking a breakdown only matters when at least one contract section will be
                // created, because Save copies the tree under each section.
                btnSelect.Enabled = numCount.Value >= 1;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void frmNewPrj_Load(object sender, EventArgs e)
        {
            try
            {
                // Only project types whose code is four characters long are offered; these become
                // the rail class stored as TLJB.
                string sqlstr = "Select * from BIZ_RWY_PROJECTTYPE where Len(Code)=4 ";
                System.Data.DataSet ds = SQL.GetDataSet(sqlstr);
                // When the query yields no rows, the method returns and leaves the combo box as it
                // was.
                if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                    return;
                cmbType.Items.Clear();
                foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                {
                    Cyroto.Client.Selection sel = new Cyroto.Client.Selection();
                    sel.ID = Convert.ToString(dr["ID"]);
                    sel.Code = Convert.ToString(dr["Code"]);
                    sel.Description = Convert.ToString(dr["Description"]);
                    cmbItem citem = new cmbItem();
                    citem.SelItem = sel;
                    cmbType.Items.Add(citem);
                }
                // Preselecting the first entry gives Save and btnSelect a SelectedItem to read.
                if (cmbType.Items.Count > 0)
                    cmbType.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }    
        }

        private void btnJS_Click(object sender, EventArgs e)
        {
            try
            {
                frmUnit_Select fus = new frmUnit_Select();
                fus.ShowDialog();
                // The box shows the description, while the Tag keeps the whole Selection so that
                // Save can take its ID and btnJSR_Click its Code.
                if (fus.DialogResult == DialogResult.OK)
                {
                    txtJianShe.Text = fus.Result.Description;
                    txtJianShe.Tag = fus.Result;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void txtJianShe_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Double-clicking the read-only box opens the same picker as its button.
                btnJS_Click(btnJS, new EventArgs());
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void btnJSR_Click(object sender, EventArgs e)
        {
            try
            {
                frmFZR_Select ffs = new frmFZR_Select();
                // When an owner unit is already chosen, its code is handed to the person picker;
                // without one, UnitCode is left unset.
                if (txtJianShe.Tag != null)
                {
                    Cyroto.Client.Selection unitsel = (Cyroto.Client.Selection)txtJianShe.Tag;
                    ffs.UnitCode = unitsel.Code;
                }
                ffs.ShowDialog();
                if (ffs.DialogResult == DialogResult.OK)
                {
                    txtJianSheRen.Text = ffs.Result.Description;
                    txtJianSheRen.Tag = ffs.Result;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void btnKC_Click(object sender, EventArgs e)
        {
            try
            {
                frmUnit_Select_KC fus = new frmUnit_Select_KC();
                fus.ShowDialog();
                if (fus.DialogResult == DialogResult.OK)
                {
                    txtKanCha.Text = fus.Result.Description;
                    txtKanCha.Tag = fus.Result;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void txtKanCha_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                btnKC_Click(btnKC, new EventArgs());
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void txtJianSheRen_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                btnJSR_Click(btnJSR, new EventArgs());
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void btnKCR_Click(object sender, EventArgs e)
        {
            try
            {
                frmFZR_Select_KC ffs = new frmFZR_Select_KC();
                if (txtKanCha.Tag != null)
                {
                    Cyroto.Client.Selection unitsel = (Cyroto.Client.Selection)txtKanCha.Tag;
                    ffs.UnitCode = unitsel.Code;
                }
                ffs.ShowDialog();
                if (ffs.DialogResult == DialogResult.OK)
                {
                    txtKanChaRen.Text = ffs.Result.Description;
                    txtKanChaRen.Tag = ffs.Result;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void txtKanChaRen_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                btnKCR_Click(btnKCR, new EventArgs());
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Repeats the ValueChanged check on KeyUp, so typing a count updates btnSelect before the
        /// control commits the new value.
        /// </summary>
        private void numCount_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                btnSelect.Enabled = numCount.Value >= 1;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        #region 保存
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; a null input comes back as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns false when the project name is empty, with a message, or when ParamNode is null,
        /// without one; a name of only spaces passes.
        /// </summary>
        private bool CheckValidate()
        {
            try
            {
                if (string.IsNullOrEmpty(txtPrjName.Text))
                {
                    MessageEx.InfoMsg("请输入工程名称");
                    return false;
                }
                if (ParamNode == null)
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Walks up from node and returns the first node, itself included, whose Selection TypeFlag
        /// equals Flag, or the root when none matches. If a Tag is not a Selection, or is null, the
        /// exception is caught and that node is returned.
        /// </summary>
        private TreeNode GetParentTo(TreeNode node, string Flag)
        {
            try
            {
                Cyroto.Client.Selection sel = (Cyroto.Client.Selection)node.Tag;
                if (sel.TypeFlag == Flag || node.Parent == null)
                    return node;
                return GetParentTo(node.Parent, Flag);
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return node;
            }
        }

        /// <summary>
        /// True when the node or any node below it is checked, so an unchecked parent of a checked
        /// child is still saved and keeps the path to it.
        /// </summary>
        private bool NodeToSave(TreeNode node)
        {
            try
            {
                if (node.Checked)
                    return true;
                foreach (TreeNode tn in node.Nodes)
                {
                    if (NodeToSave(tn))
                        return true;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Writes one breakdown node and then its descendants, depth first. ParentID is the new row
        /// ID of the level above and becomes the foreign key column. PNode is the tree node that
        /// receives the new child. A false result from any child stops the walk and is passed up.
        /// </summary>
        private bool Save(TreeNode node, string ParentID,TreeNode PNode)
        {
            try
            {
                // Branches with nothing checked are skipped and count as success.
                if (!NodeToSave(node))
                    return true;
                Cyroto.Client.Selection sel = (Cyroto.Client.Selection)node.Tag;
                string sqlstr = "";
                string tbl = "";
                string filter = "";
                string ID = Guid.NewGuid().ToString();
                string Code = "";
                int iFlag = 0;
                string sFlag = "";

                bool flag = false;
                // The code length gives the level: 8 characters go to BIZ_RWY_SPECIAL, 12 to
                // BIZ_RWY_UNITPRJ, 16 to BIZ_RWY_DEPT, 20 to BIZ_RWY_ITEM. iFlag becomes the image
                // index, from 3 to 6. A code of any other length, 4 included, builds no statement.
                switch (sel.Code.Length)
                {
                    case 4:
                        //专业工程
                       
                        break;
                    case 8:
                        //特殊专业工程
                        iFlag = 3;
                        sFlag = "@SPECIAL";
                        // Code is still empty here when it is passed in; a true flag after the
                        // call makes the save stop with false.
                        Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_SPECIAL", "CODE", Code, ref flag);
                        if (flag)
                            return false;
                        sqlstr = "Insert Into BIZ_RWY_SPECIAL (ID,Code,Description,HTID) Values ('" +
                                    ID + "','" + Code + "','" + SqlText(sel.Description) + "','" + ParentID + "') ";
                        tbl = "BIZ_RWY_SPECIAL";
                        filter = "ID='" + ID + "' ";
                        break;
                    case 12:
                        //单位工程
                        iFlag = 4;
                        sFlag = "@UNIT";
                        Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_UNITPRJ", "CODE", Code, ref flag);
                        if (flag)
                            return false;
                        sqlstr = "Insert Into BIZ_RWY_UNITPRJ (ID,Code,Description,ZYGCID) Values ('" +
                            ID + "','" + Code + "','" + SqlText(sel.Description) + "','" + ParentID+ "') ";
                        tbl = "BIZ_RWY_UNITPRJ";
                        filter = "ID='" + ID + "' ";
                        break;
                    case 16:
                        //分部工程
                        iFlag = 5;
                        sFlag = "@DEPT";
                        Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_DEPT", "CODE", Code, ref flag);
                        if (flag)
                            return false;
                        sqlstr = "Insert Into BIZ_RWY_DEPT (ID,Code,Description,DWGCID) Values ('" +
                            ID + "','" + Code + "','" + SqlText(sel.Description) + "','" + ParentID + "') ";
                        tbl = "BIZ_RWY_DEPT";
                        filter = "ID='" + ID + "' ";
                        break;
                    case 20:
                        //分项工程
                        iFlag = 6;
                        sFlag = "@ITEM";
                        Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_ITEM", "CODE", Code, ref flag);
                        if (flag)
                            return false;
                        sqlstr = "Insert Into BIZ_RWY_ITEM (ID,Code,Description,FBGCID) Values ('" +
                            ID + "','" + Code + "','" + SqlText(sel.Description) + "','" + ParentID + "') ";
                       
                        
                        tbl = "BIZ_RWY_ITEM";
                        filter = "ID='" + ID + "' ";
                        break;
                    default:
                        break;
                }

                // A node whose code length matched no table returns here, before its child nodes
                // are visited.
                if (string.IsNullOrEmpty(sqlstr))
                    return true;
                if (!SQL.ExecSql(sqlstr, SQL.ExecType.Add, tbl, filter))
                    return false;

                // The tree node is added only after its row is written, and its Tag carries the
                // new ID and code rather than those of the template node.
                TreeNode thisNode = PNode.Nodes.Add(sel.Description);
                thisNode.ImageIndex = iFlag;
                Cyroto.Client.Selection thisSel = new Cyroto.Client.Selection();
                thisSel.ID = ID;
                thisSel.Code = Code;
                thisSel.Description = sel.Description;
                thisSel.TypeFlag = sFlag;
                thisNode.Tag = thisSel;

                // The new ID and node become the parent for the next level down.
                foreach (TreeNode tn in node.Nodes)
                {
                    if (!Save(tn, ID, thisNode))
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

        /// <summary>
        /// Saves in a fixed order: project row and node, then for each section its row, its node
        /// and a copy of the breakdown. A false result partway through leaves the rows and nodes
        /// already added in place.
        /// </summary>
        private bool Save()
        {
            try
            {
                if (!CheckValidate())
                    return false;
                bool flag = false;
                #region 建设项目
                // The project code is requested before anything is written, so a true flag stops
                // the save with no row inserted.
                string Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_PROJECT", "CODE", "", ref flag);
                if (flag)
                    return false;
                string PrjTypeCode = "";
                string JSDWID = "";
                string JSDWFZID = "";
                string KRDWID = "";
                string KRDWFZID = "";
                string HTID = Guid.NewGuid().ToString();
                string zlc = "0";
                string zje = "0";

                // Empty money or length boxes are stored as "0"; other text is stored as typed,
                // with quotes doubled.
                if (!string.IsNullOrEmpty(txtTotalMoney.Text))
                {
                    zje = txtTotalMoney.Text;
                }

                if (!string.IsNullOrEmpty(txtTotalWay.Text))
                {
                    zlc = txtTotalWay.Text;
                }

                // A unit or person ID is taken only when the box has text and a Tag, so each ID
                // column gets an empty string when nothing was picked.
                if (!string.IsNullOrEmpty(txtJianShe.Text))
                {
                    if (txtJianShe.Tag != null)
                    {
                        Cyroto.Client.Selection sel = (Cyroto.Client.Selection)txtJianShe.Tag;
                        JSDWID = sel.ID;
                    }
                }

                if (!string.IsNullOrEmpty(txtJianSheRen.Text))
                {
                    if (txtJianSheRen.Tag != null)
                    {
                        Cyroto.Client.Selection sel = (Cyroto.Client.Selection)txtJianSheRen.Tag;
                        JSDWFZID = sel.ID;
                    }
                }

                if (!string.IsNullOrEmpty(txtKanCha.Text))
                {
                    if (txtKanCha.Tag != null)
                    {
                        Cyroto.Client.Selection sel = (Cyroto.Client.Selection)txtKanCha.Tag;
                        KRDWID = sel.ID;
                    }
                }

                if (!string.IsNullOrEmpty(txtKanChaRen.Text))
                {
                    if (txtKanChaRen.Tag != null)
                    {
                        Cyroto.Client.Selection sel = (Cyroto.Client.Selection)txtKanChaRen.Tag;
                        KRDWFZID = sel.ID;
                    }
                }

                // Save needs a selected rail class; with none, pCmbItem is null, and the exception
                // ends the save in the catch.
                cmbItem pCmbItem = cmbType.SelectedItem as cmbItem;
                PrjTypeCode = pCmbItem.SelItem.Code;

                // BeginCode and EndCode come from the chainage handler, while ZLC takes the length
                // box text, which the user may have edited after it was computed.
                string sqlstr = "Insert into BIZ_RWY_PROJECT(Code,ID,GCMC,LXMC,KSZH,JSZH,ZLC,TLJB,ZTZE,BDSL,JSDW,JSDWFZR,KCSJDW,KCSJDWFZR) values('"
                        + Code + "','" + HTID + "','" + SqlText(txtPrjName.Text) + "','" + SqlText(txtRoalName.Text)
                        + "','" + Convert.ToString(BeginCode) + "','" + Convert.ToString(EndCode)+ "','" + SqlText(zlc) + "','" + PrjTypeCode
                        + "','" + SqlText(zje) + "','" + numCount.Value.ToString() + "','" + JSDWID + "','" + JSDWFZID + "','" + KRDWID
                        + "','" + KRDWFZID + "') " ;
                // The table name and ID filter are passed along with the insert statement.
                if (!SQL.ExecSql(sqlstr, SQL.ExecType.Add, "BIZ_RWY_PROJECT", "ID='" + HTID + "' "))
                    return false;
                // The node gets image 1 and the @PRJ flag, and the section and breakdown nodes
                // below use images 2 to 6.
                TreeNode jsNode = ParamNode.Nodes.Add(txtPrjName.Text);
                jsNode.ImageIndex = 1;
	            Cyroto.Client.Selection jsSel=new Cyroto.Client.Selection();
                jsSel.Code =Code;
                jsSel.ID = HTID;
                jsSel.Description = txtPrjName.Text;
                jsSel.TypeFlag = "@PRJ";
	            jsNode.Tag =jsSel;
                #endregion

                #region 合同段
                // numCount sets the number of sections: with a value of 3, three rows are
                // inserted, named 新合同段1 to 新合同段3, all pointing to HTID through JSXMID; with a
                // value of 0, none are inserted.
                for (int i = 0; i < Convert.ToInt32(numCount.Value); i++)
                {
                    string thisID = Guid.NewGuid().ToString();
                    string thisCode = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_CONTANCT", "CODE", "", ref flag);
                    if (flag)
                        return false;
                    string thisName = "新合同段" + Convert.ToString(i + 1);
                    sqlstr = "Insert Into BIZ_RWY_CONTANCT (ID,Code,Description,JSXMID)  Values ('" + thisID
                        + "','" + thisCode + "','" + thisName + "','" + HTID + "') ";
                    if (!SQL.ExecSql(sqlstr, SQL.ExecType.Add, "BIZ_RWY_CONTANCT", "ID='" + thisID + "' "))
                        return false;
                    TreeNode htdNode = jsNode.Nodes.Add(thisName);
                    htdNode.ImageIndex = 2;
                    Cyroto.Client.Selection htdSel = new Cyroto.Client.Selection();
                    htdSel.Code = thisCode;
                    htdSel.ID = thisID;
                    htdSel.Description = thisName;
                    htdSel.TypeFlag = "@CONTANCT";
                    htdNode.Tag = htdSel;
                #endregion

                    #region 节点树
                    // Every section gets its own copy of the same checked breakdown, each copy
                    // with fresh IDs.
                    if (tvMain != null)
                    {
                        // The picker's root node stands for the chosen class (its top code), so
                        // its children, the specialties, are saved.
                        foreach (TreeNode childNode in tvMain.Nodes[0].Nodes)
                        {
                            if (!Save(childNode, thisID, htdNode))
                                return false;
                        }
                    }
                }
                    #endregion
                MessageEx.InfoMsg("新建成功");
                return true;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult closes the modal form; a failed save leaves it open with
                // the inputs intact.
                if (Save())
                    DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Shared by the four unit and person boxes: emptying a box drops its Tag, so Save, which
        /// needs both text and Tag, stores no stale ID.
        /// </summary>
        private void txtJianShe_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TextBox txt = (TextBox)sender;
                if (string.IsNullOrEmpty(txt.Text))
                    txt.Tag = null;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Saves and then clears the inputs for another entry while the form stays open. Setting
        /// numCount to 0 disables btnSelect through ValueChanged, and the text changes clear the
        /// Tags. The rail class, the two extension boxes and tvMain are left as they are, so the
        /// next project reuses the same breakdown.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Save())
                    return;
                txtPrjName.Text = "";
                txtRoalName.Text = "";
                txtBeginCode.Text = "";
                txtEndCode.Text = "";
                txtTotalWay.Text = "";
                txtTotalMoney.Text = "";
                numCount.Value = 0;
                txtJianShe.Text = "";
                txtJianSheRen.Text = "";
                txtKanCha.Text = "";
                txtKanChaRen.Text = "";
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Used by every numeric box: it allows digits, Enter, backspace (8), '-' and '.', and
        /// swallows any other key by marking it handled.
        /// </summary>
        private void txtBeginCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if ((e.KeyChar < '0' || e.KeyChar >'9') && (e.KeyChar != '\r' && e.KeyChar != 8 &&e.KeyChar != '-') && e.KeyChar != '.')
                    e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// On leaving a numeric box, the text must convert to a float; if not, a message is shown
        /// and focus returns to the box. Empty text is accepted.
        /// </summary>
        private void txtBeginCode_Leave(object sender, EventArgs e)
        {
            try
            {
                TextBox txt = (TextBox)sender;
                if (string.IsNullOrEmpty(txt.Text))
                    return;
                try
                {
                    float number = Convert.ToSingle(txt.Text);
                }
                catch
                {
                    MessageEx.InfoMsg("请输入数字");
                    txt.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Shared TextChanged handler of the four chainage boxes; the whole-kilometre part and the
        /// metre part after the plus sign are combined into kilometres.
        /// </summary>
        private void txtEndCodeExt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                double beginMain = 0;
                if (!string.IsNullOrEmpty(txtBeginCode.Text))
                {
                    beginMain = Convert.ToDouble(txtBeginCode.Text);
                }

                double beginExt = 0;
                if (!string.IsNullOrEmpty(txtBeginCodeExt.Text))
                {
                    beginExt = Convert.ToDouble(txtBeginCodeExt.Text);
                }

                // The metre part is divided by 1000. For example, K12+350 gives 12 + 350/1000 =
                // 12.35, and K15+200 gives 15.2.
                BeginCode = beginMain + beginExt / 1000;

                double endMain = 0;
                if (!string.IsNullOrEmpty(txtEndCode.Text))
                {
                    endMain = Convert.ToDouble(txtEndCode.Text);
                }

                double endExt = 0;
                if (!string.IsNullOrEmpty(txtEndCodeExt.Text))
                {
                    endExt = Convert.ToDouble(txtEndCodeExt.Text);
                }

                EndCode = endMain + endExt / 1000;

                // The length is rounded to three decimals: 15.2 - 12.35 = 2.85. Text that fails to
                // convert, such as a lone '-', throws into the catch, so BeginCode may already be
                // updated while EndCode and the length box keep their earlier values.
                txtTotalWay.Text =Convert.ToString(Math.Round( EndCode - BeginCode,3));
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}

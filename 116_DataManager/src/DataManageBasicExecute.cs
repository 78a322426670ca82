/*
 * Carries out the form's actions: renaming, copying and pasting category nodes, creating records
 * from a template, opening a record after a sign-level check, deleting rows, paging, searching,
 * designing the grid view and exporting the grid to a sheet. Excute maps the Tag text of menu and
 * toolbar items to these methods. Open relies on CanOpenE, which compares the record's USECLASS
 * with the current user's sign level, and takes the focused grid row when no id is given.
 * PasteNode uses the code, text and parent code that CopyNode stored. The paging methods share
 * pageNum, pageRecord and RecordCount with GetListData and BindGrid.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Client.BizUI;
using Cyroto.Services;
using SheetDesign;

namespace DataManager
{
    public partial class DataManageBasic
    {
        #region 操作区方法
        /// <summary>
        /// 重命名，设计得到的方法
        /// </summary>
        public virtual void ReName()
        {
            // Acts on the node selected by the context menu, so a node is always selected when
            // this is reached through the menu.
            TreeNode treeNode = treeView1.SelectedNode;
            Cyroto.Client.Selection aSelection = (Cyroto.Client.Selection)treeNode.Tag;
            if (aSelection.TypeFlag == "@PRJSORT")
            {
                string selectedPRJSortCode = aSelection.Code;
                string strSelect = "select ID,CODE,prjsort from BIZ_CDS_PRJSORT where code = '" + EscapeSqlValue(selectedPRJSortCode) +"'";
                DataSet tempDataSet = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { strSelect });
                // Renames by writing the new name into the prjsort column of the row with this
                // code, then updating the node text. If no row has that code nothing happens, and
                // cancelling the dialog leaves both the row and the node unchanged.
                if (tempDataSet.Tables[0].Rows.Count > 0)
                {
                    NameDialog aBizBasicInfoDialog = new NameDialog() { };
                    aBizBasicInfoDialog.textBox.Text = treeNode.Text;
                    aBizBasicInfoDialog.ShowDialog();
                    if (aBizBasicInfoDialog.DialogResult != DialogResult.OK)
                    {
                        return;
                    }
                    tempDataSet.Tables[0].Rows[0]["prjsort"] = aBizBasicInfoDialog.textBox.Text;
                    Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { tempDataSet });
                    treeNode.Text = aBizBasicInfoDialog.textBox.Text;
                }
            }
            else
            {
                MessageBox.Show("只有工程类别节点才能重命名。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
         /// <summary>
        /// 拷贝
        /// </summary>
        public virtual void CopyNode()
        {
            // Copying only stores the code, text and parent code; nothing reaches the database
            // until PasteNode.
            TreeNode treeNode = treeView1.SelectedNode;
            Cyroto.Client.Selection aSelection = (Cyroto.Client.Selection)treeNode.Tag;
            if (aSelection.TypeFlag == "@PRJSORT")
            {
                CopyNodeCode = aSelection.Code;
                CopyNodeText = treeNode.Text;
                // The parent's code is kept so that PasteNode can require the same parent as the
                // target.
                Cyroto.Client.Selection aParentSelection=(Cyroto.Client.Selection)treeNode.Parent.Tag;
                ParentCode = aParentSelection.Code;
            }
            else
            {
                MessageBox.Show("只有工程类别节点才能复制。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
        }
         /// <summary>
        /// 粘贴
        /// </summary>
        public virtual void PasteNode()
        {
            // Paste needs a prior copy, and the target must be a category node whose code equals
            // the copied node's parent code.
            if (CopyNodeCode == "")
            {
                System.Windows.Forms.MessageBox.Show("尚未拷贝，不能粘贴。", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                TreeNode treeNode = treeView1.SelectedNode;
                Cyroto.Client.Selection aSelection = (Cyroto.Client.Selection)treeNode.Tag;
                if (aSelection.TypeFlag == "@PRJSORT")
                {
                    string selectedPRJSortCode = aSelection.Code;
                    string selectedNodeText=treeNode.Text;

                    //给自己加上一个分支
                    if (ParentCode != selectedPRJSortCode)
                    {
                        System.Windows.Forms.MessageBox.Show("只能在同一目录下复制和粘贴。", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                    // Loads the copied node and all its descendants by code prefix. ORDER BY CODE
                    // puts the copied node, whose code is the shortest, first.
                    string strSelect = "select ID,CODE from BIZ_CDS_PRJSORT where code like '" + EscapeSqlValue(CopyNodeCode) + "%' ORDER BY CODE";
                    DataSet tempDataSet = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { strSelect });
                    bool codeFlag = false;
                    // GetCodeColNextCode supplies the code for a new child under the selected
                    // node. Each copied code keeps its tail after the first len characters and
                    // gets addCode as its head; for example, copied 0102 with child 010201 and
                    // addCode 0105 give 0105 and 010501.
                    string addCode=Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_CDS_PRJSORT", "CODE", selectedPRJSortCode, ref codeFlag);
                    for (int i = 0; i < tempDataSet.Tables[0].Rows.Count;i++ )
                    {
                        string codeAndID = tempDataSet.Tables[0].Rows[i]["CODE"].ToString();
                        string ID = tempDataSet.Tables[0].Rows[i]["ID"].ToString();
                        int len = addCode.Length;
                        string newCode = addCode + codeAndID.Substring(len, (codeAndID.Length - len));
                        string newName="";

                        // Only the first row, the copied node itself, asks for a name. Cancelling
                        // there returns before anything is pasted, and descendants are passed an
                        // empty name.
                        if (i == 0)
                        {
                            NameDialog aBizBasicInfoDialog = new NameDialog() { };
                            aBizBasicInfoDialog.textBox.Text = CopyNodeText;
                            aBizBasicInfoDialog.ShowDialog();
                            if (aBizBasicInfoDialog.DialogResult == DialogResult.OK)
                            {
                                newName = aBizBasicInfoDialog.textBox.Text;
                            }
                            else
                            {
                                return;
                            }
                        }
                        // Each row is pasted by the service under its new code and name.
                        object result=Agent.CallService("Cyroto.BO.LoginBO.dll", "PastePrjSortNode", new object[] { ID, newCode, newName });
                    }
                    // Clearing and then reselecting the target node sets the selection again after
                    // the paste.
                    treeView1.SelectedNode = null;
                    treeView1.SelectedNode = treeNode;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("只有在工程类别节点中才能粘贴。", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                
            }
             
        }
        /// <summary>
        /// Next stays enabled while records remain past the current page. For example, with
        /// RecordCount 45 and pageRecord 20, page 1 covers up to 40 and 45 &gt; 40 enables Next; on
        /// page 2, 45 &gt; 60 fails and Next is disabled. Previous is enabled on any page after the
        /// first.
        /// </summary>
        private void SetPageButton()
        {
            if ((RecordCount) > (pageRecord * (pageNum + 1)))
            {
                btnNextPage.Enabled = true;
            }
            else
            {
                btnNextPage.Enabled = false;
            }
            if (pageNum > 0)
            {
                btnPrePage.Enabled = true;
            }
            else
            {
                btnPrePage.Enabled = false;
            }
        }
        /// <summary>
        /// Counts with the same condition GetListData uses, with an empty condition becoming 1 = 1,
        /// and stores the total in RecordCount for SetPageButton.
        /// </summary>
        private void GetRecordCount()
        {
            // 选择条件为表格所列数据的条件
            StrSelect = string.IsNullOrEmpty(Where) ? "1 = 1" : Where;
            StrSelectCount = "select count(id) from BIZ_CDR_PRJDATA where " + StrSelect;
            DataTable aDataTable = (DataTable)callWrap.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{StrSelectCount}); 
            RecordCount=Convert.ToInt32(aDataTable.Rows[0][0]);// SQLite 的 count 为 64 位整数
        }
        /// <summary>
        /// 视图设计，得到一个view的XML字符串，保存到BIZ_CDR_PRJMODE.GRIDVIEW中。
        /// </summary>
        public virtual void ViewDesign()
        {
            // A template must be opened first, since only double-clicking a template node sets
            // ModeID.
            if (ModeID == "")
            {
                System.Windows.Forms.MessageBox.Show("请打开特定试验种类后才能设计该试验种类的视图。","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }
            ViewDesigner aViewDesignForm = new ViewDesigner();
            aViewDesignForm.ModeID = ModeID;
            aViewDesignForm.GridViewSet = GridViewSet;
            aViewDesignForm.ShowDialog();
            if (aViewDesignForm.DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            //将视图数据集转化为xml存储到数据库
            string gridViewStr = Cyroto.Common.Encoder.DataSetCoder.SerializeDataSetToXml(aViewDesignForm.GridViewSet);
            // The designer's view set is saved as XML into the GRIDVIEW column of this template's
            // row. A missing dataset, no matching row, or an update result other than "1" each
            // report failure.
            DataSet tempDataSet = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "select ID,GRIDVIEW from BIZ_CDR_PRJMODE where ID = '" + EscapeSqlValue(ModeID) + "'" });
            if (tempDataSet == null)
            {
                System.Windows.Forms.MessageBox.Show("无法保存已经设计的视图","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            if (tempDataSet.Tables[0].Rows.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("无法保存已经设计的视图", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            tempDataSet.Tables[0].Rows[0]["GRIDVIEW"] = gridViewStr;
            object result = Agent.CallService("Cyroto.BO.BOBase.dll", "Update",new object[] { tempDataSet });
            if (result == null)
            {
                System.Windows.Forms.MessageBox.Show("保存失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (result.ToString() != "1")
            {
                System.Windows.Forms.MessageBox.Show("保存失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            System.Windows.Forms.MessageBox.Show("保存成功！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        /// <summary>
        /// Decides by the same rule as CanOpenE and returns it as a bool. No record or no USECLASS
        /// allows opening, a user without a level cannot open a signed record, and a signed level
        /// above the user's blocks it. The two levels are also shown in a message box before the
        /// decision.
        /// </summary>
        public bool CanOpen(string PrjDataID)
        { 
            string strSelect="select USECLASS from BIZ_CDR_PRJDATA where ID ='" + EscapeSqlValue(PrjDataID) + "'";
            DataTable table=(DataTable)callWrap.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{strSelect});
            if (table.Rows.Count == 0) return true;//无法找到记录的话，默认是不设置密级的，可以直接打开
            int SigedLevel = -1;//尚未签名
            string userClassLevel = table.Rows[0][0].ToString();
            if (!string.IsNullOrEmpty(userClassLevel))
            {
                SigedLevel = int.Parse(table.Rows[0][0].ToString());
            }
            int CurrentUserLevel = Cyroto.Client.BizCommon.GetUserSignLevel(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName);
            MessageBox.Show("NOW:" + CurrentUserLevel.ToString()+"\r\nSIGN:"+SigedLevel.ToString());
            if (CurrentUserLevel == -1 && SigedLevel != -1)
            {
                MessageBox.Show("您没有设置当前用户或者所属角色的签名级别，而且，该文档已经签名，所以您没有权限打开。");
                return false;
            }
            if (SigedLevel > CurrentUserLevel)
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// 检查当前试验数据能否被打开
        /// </summary>
        /// <param name="PrjDataID">试验数据ID</param>
        /// <param name="CurrentUserLevel">当前用户级别</param>
        /// <param name="SignedLevel">试验已经签名的级别</param>
        /// <returns>返回1表示可以打开，返回0或-1表示不可以打开</returns>
        public int CanOpenE(string PrjDataID,out int CurrentUserLevel,out int SignedLevel)
        { 
            CurrentUserLevel = -1;//当前用户的密级
            SignedLevel = -1;//已经签名的级别


            string strSelect="select USECLASS from BIZ_CDR_PRJDATA where ID ='" + EscapeSqlValue(PrjDataID) + "'";
            DataTable table=(DataTable)callWrap.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{strSelect});
            // The out parameters keep -1 when the method returns early here.
            if (table.Rows.Count == 0) return 1;//无法找到记录的话，默认是不设置密级的，可以直接打开
            
            string userClassLevel = table.Rows[0][0].ToString();
            // An empty USECLASS leaves SignedLevel at -1, meaning unsigned; a value that is not a
            // number makes int.Parse throw.
            if (!string.IsNullOrEmpty(userClassLevel))
            {
                SignedLevel = int.Parse(table.Rows[0][0].ToString());
            }
            int HereCurrentUserLevel = Cyroto.Client.BizCommon.GetUserSignLevel(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName);
            CurrentUserLevel = HereCurrentUserLevel;
            // Returns -1 when the user has no level and the record is signed, and 0 when the
            // signed level exceeds the user's, as with signed 3 and user 2. Otherwise it returns
            // 1, which includes signed -1 with user -1, since -1 > -1 is false.
            if (HereCurrentUserLevel == -1 && SignedLevel != -1)
            {
                return -1;
            }
            if (SignedLevel > HereCurrentUserLevel)
            {
                return 0;
            }
            return 1;
        }

        
        
        /// <summary>
        /// 打开
        /// </summary>
       public virtual void Open(string PRJDataID,IReportCompute tempForm)
        {
            // Without an id, the focused grid row supplies one; if there is still none, the user
            // is asked to pick a row.
            if (PRJDataID == "" || PRJDataID == null)
            {
                int index= gridView1.FocusedRowHandle;
                DataRow focusedRow = gridView1.GetDataRow(index);
                if (focusedRow != null)
                {
                    PRJDataID = focusedRow["ID"].ToString();
                }
            }

            if (PRJDataID == "" || PRJDataID == null)
            {
                MessageBox.Show("请在表里选中要打开的数据进行打开。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int currentUserLevel = -1;
            int signedUserLevel = -1;
            // Only result 1 shows the form. Results 0 and -1 explain the refusal using the levels
            // returned through the out parameters.
            int result=CanOpenE(PRJDataID,out currentUserLevel,out signedUserLevel);
            if (result == 0)
            {
                MessageBox.Show("您没有权限查看该文档！该文档级别为：" + signedUserLevel.ToString()+ "，当前用户级别为："+ currentUserLevel+ "，当前用户级别低于本文档已签名级别，不能查看。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (result == -1)
            {
                MessageBox.Show("您没有设置当前用户或者所属角色的签名级别，而且，该文档已经签名，所以您没有权限打开。","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
            else if(result==1)
            {
                // The report object is cast to Form and maximized before OpenData loads the record
                // into it.
                Form aForm = tempForm as Form;

                aForm.WindowState = FormWindowState.Maximized;
                tempForm.OpenData(PRJDataID);
            }
        }
        public virtual void New()
        {
            // Creates a record from the selected tree node, which must be a template node; no
            // selection or any other node does nothing.
            ClickedNode = treeView1.SelectedNode;

            try
            {
                if (ClickedNode == null)
                 return;
                Cyroto.Client.Selection ty = ClickedNode.Tag as Cyroto.Client.Selection;
                if (ty == null || ty.TypeFlag != "@TEMPLET") return;

                string text = ClickedNode.Text;
                // When Value5 is "1", the user must have a sign level, and an empty assembly or
                // class falls back to the built-in template form. Otherwise both must be set, or
                // the form is not opened.
                if (ty.Value5 == "1")
                {

                    int CurrentUserLevel = Cyroto.Client.BizCommon.GetUserSignLevel(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName);
                    if (CurrentUserLevel == -1)
                    {
                        MessageBox.Show("该用户所属角色还没有设置签名级别，请设置当前用户所属角色的签名级别。","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                        return;
                    }

                    string ID = ty.ID;

                    DataTable Table = Agent.CallService("CYROTO.BO.BoBase.dll", "GetDataTable",
                        " select VIEWDLL, VIEWCLASS from BIZ_CDR_PRJMODE where ID = '" + EscapeSqlValue(ID) + "'") as DataTable;
                    if (Table.Rows.Count == 0)
                    {
                        MessageBox.Show("无法打开报表。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    String dllString = Table.Rows[0]["VIEWDLL"].ToString();
                    String classString = Table.Rows[0]["VIEWCLASS"].ToString();
                    if (dllString == "" || classString == "")
                    {
                        TempletBasic aform = new TempletBasic();
                        aform.WindowState = FormWindowState.Maximized;
                        aform.ModeText = text;
                        // The template node's parent supplies the category code and name passed to
                        // the form before Compute runs with the template ID.
                        TreeNode pnode = ClickedNode.Parent;
                        Cyroto.Client.Selection pty = pnode.Tag as Cyroto.Client.Selection;
                        aform.FromNode = pnode;
                        aform.SortCode = pty.Code;
                        aform.SortName = pnode.Text;
                        aform.Compute(ID);
                        // The clicked template node is stored in the shared cache under the form
                        // cell's GUID plus "_TREENODE"; the key is first added empty when it is
                        // missing, and then set.
                        if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(aform.Cell.GUID + "_TREENODE"))
                        {
                            Cyroto.Common.ContextCache.Cache.CustomCache.Add(aform.Cell.GUID + "_TREENODE", null);
                        }
                        Cyroto.Common.ContextCache.Cache.CustomCache[aform.Cell.GUID + "_TREENODE"] = ClickedNode;
                    }
                    else
                    {
                        Object thisClass = Cyroto.Services.Agent.GetCellMthdInstance(dllString, classString);
                        if (thisClass == null)
                        {
                            MessageBox.Show("无法打开模板。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        IReportCompute aform = thisClass as IReportCompute;
                        TreeNode pnode = ClickedNode.Parent;
                        Cyroto.Client.Selection pty = pnode.Tag as Cyroto.Client.Selection;
                        aform.FromNode = pnode;
                        aform.SortCode = pty.Code;
                        aform.SortName = pnode.Text;
                        aform.Compute(ID);
                        if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(aform.Cell.GUID + "_TREENODE"))
                        {
                            Cyroto.Common.ContextCache.Cache.CustomCache.Add(aform.Cell.GUID + "_TREENODE", null);
                        }
                        Cyroto.Common.ContextCache.Cache.CustomCache[aform.Cell.GUID + "_TREENODE"] = ClickedNode;
                    }
                }
                else
                {
                    Cyroto.Client.Selection aSelection = ClickedNode.Tag as Cyroto.Client.Selection;
                    string ID = aSelection.ID;

                    DataTable Table = Agent.CallService("CYROTO.BO.BoBase.dll", "GetDataTable",
                        " select VIEWDLL, VIEWCLASS from BIZ_CDR_PRJMODE where ID = '" + EscapeSqlValue(ID) + "'") as DataTable;
                    if (Table.Rows.Count == 0)
                    {
                        MessageBox.Show("无法打开报表。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    String dllString = Table.Rows[0]["VIEWDLL"].ToString();
                    String classString = Table.Rows[0]["VIEWCLASS"].ToString();
                    if (dllString == "" || classString == "")
                    {
                        MessageBox.Show("无法打开报表。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    Object thisClass = Cyroto.Services.Agent.GetCellMthdInstance(dllString, classString);
                    if (thisClass == null)
                    {
                        MessageBox.Show("无法打开报表。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    IReportCompute aform = thisClass as IReportCompute;
                    TreeNode pnode = ClickedNode.Parent;
                    Cyroto.Client.Selection pty = pnode.Tag as Cyroto.Client.Selection;
                    aform.FromNode = pnode;
                    aform.SortCode = pty.Code;
                    aform.SortName = pnode.Text;
                    aform.Compute(ID);
                    if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(aform.Cell.GUID + "_TREENODE"))
                    {
                        Cyroto.Common.ContextCache.Cache.CustomCache.Add(aform.Cell.GUID + "_TREENODE", null);
                    }

                    Cyroto.Common.ContextCache.Cache.CustomCache[aform.Cell.GUID + "_TREENODE"] = ClickedNode;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the steps above is shown as a warning instead of propagating.
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Order matters for the tree: LoadLeftTree replaces treeView1, so the NodeMouseClick
        /// handler below attaches to the new tree.
        /// </summary>
        public override void LoadUI()
        {
            LoadMainMenu();
            LoadContextMenu();
            LoadToolBar();
            LoadStatusBar();
            LoadLeftTree();
            // The navigator stays visible for moving between rows, but its append, edit, remove
            // and end/cancel-edit buttons are hidden.
            gridControl1.EmbeddedNavigator.Buttons.Append.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.Edit.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.Remove.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;

            this.treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);

            this.gridControl1.EmbeddedNavigator.Visible = true;
            this.gridView1.OptionsView.ShowFooter = true;
        }
        public virtual void Delete(string DataID)
        {
            

        }
        /// <summary>
        /// After confirmation, each selected record is removed together with its sheet cells, signs
        /// and outer-view values, using one ExcuteCommands call per record.
        /// </summary>
        public virtual void Delete()
        {
            if (System.Windows.Forms.MessageBox.Show("您确定要删除选定行吗？", Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {

            }
            else
            {
                if (gridView1.GetSelectedRows() == null || gridView1.GetSelectedRows().Length == 0)
                {
                    return;
                }
                else
                {
                    int[] rows = this.gridView1.GetSelectedRows();
                    for (int i = 0; i < rows.Length; i++)
                    {
                        DataRow dr = this.gridView1.GetDataRow(rows[i]);
                        string prjDataID = EscapeSqlValue(dr["ID"].ToString());
                        string[] strSqlStr = new string[] {"delete from BIZ_CDR_PRJDATA where ID='" + prjDataID + "'",
                        "delete from BIZ_SYS_SHEETCELL where OFDATA='"+prjDataID+"'",
                        "delete from BIZ_CDR_DATASIGN where OFDATA='"+prjDataID+"'",
                        "delete from BIZ_CDR_OUTVIEWDATA where DATAID='"+prjDataID+"'"
                        };
                        int[] result = (int[])callWrap.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { strSqlStr });
                    }
                    // Grid rows are deleted from the last selected handle back to the first, so
                    // the handles still waiting keep their positions.
                    for (int i = rows.Length - 1; i >= 0; i--)
                    {
                        this.gridView1.DeleteRow(rows[i]);
                    }
                }
            }
        }
        public virtual void Excute(string Tager)
        {
            if (Tager == "@Export")
            {
                ExportData();
            }
            if (Tager == "@ViewDesign")
            {
                ViewDesign();
            }
            else if (Tager == "@Delete")
            {
                Delete();
            }
            else if (Tager == "@New")
            {
                New();
            }
            else if (Tager == "@Open")
            {
                try
                {
                    
                    // PRJDataID is cleared first. If no row is focused, Open tries the focused row
                    // itself and then asks the user to select one.
                    PRJDataID = "";
                    index = gridView1.FocusedRowHandle; //取得焦点的索引行

                    if (index > -1)
                    {
                        PRJDataID = gridView1.GetDataRow(index)["ID"].ToString();
                    }
                }
                catch
                { return ; }
                Open(PRJDataID,new TempletBasic());
            }
            else if (Tager == "@PrePage" || Tager == "@NextPage")
            {
                // Moves one page and rebinds. GetListData cuts out the new page, and BindGrid
                // refreshes the count and the buttons.
                pageNum += Tager == "@NextPage" ? 1 : -1;
                BindGrid();
            }
            else if (Tager == "@Search")
            {
                //按查询对话框的条件列出数据（条件为空时列出全部）
                SearchForm search = new SearchForm();
                // Only an OK result replaces Where. GetListData then sees a changed condition and
                // starts again at page 0.
                if (search.ShowDialog() == DialogResult.OK)
                    Where = search.SQLSelect;
            }
            else if(Tager=="@Exit")
            {
                this.Close();
            }
        }
        /// <summary>
        /// Copies the grid as shown into a sheet of a print-view dialog, which is then shown.
        /// Captions go to row 3 and data starts at row 4, leaving rows 0 to 2 empty; the sheet gets
        /// one spare column and five spare rows.
        /// </summary>
        public virtual void ExportData()
        {
            System.Data.DataTable aTable = (DataTable)this.gridControl1.DataSource;
            if (aTable == null)
            {
                return;
            }
            dlgPrintView dlg = new dlgPrintView();
            FarPoint.Win.Spread.SheetView sheet = dlg.Cell.CellActiveSheet;
            sheet.ColumnCount = (this.gridView1.Columns.Count)+1;
            sheet.RowCount = this.gridView1.RowCount + 5;
            int i;
            //加列标题
            for (i = 0; i < this.gridView1.Columns.Count; i++)
            {             
                string sHeaderText = this.gridView1.Columns[i].Caption;                

                string sHeaderTexts = sHeaderText;

                sheet.Cells[3, i].Text = sHeaderTexts;            

                System.Drawing.Font font = new Font("宋体", 12, FontStyle.Bold);// 字体和字型                
                sheet.Cells[3, i].Font = font;
                sheet.Rows[3].Height = 30;
                sheet.Columns[i].Width = 120;
                // A column captioned ID is kept but hidden at width 0, as in the grid.
                if (sHeaderText.ToUpper() == "ID")
                {
                    sheet.Columns[i].Width = 0;
                }
            }

            int rowNum, colNum;
            for (rowNum = 0; rowNum < gridView1.RowCount; rowNum++)
            {
                for (colNum = 0; colNum < this.gridView1.Columns.Count; colNum++)
                {
                    // Display text is read per row index and column, and every data row gets
                    // height 24.
                    string sText = this.gridView1.GetRowCellDisplayText(rowNum, this.gridView1.Columns[colNum]);
                    sheet.Rows[4 + rowNum].Height = 24;
                    // The codes "01", "02" and "03" in column 0, and the checked and unchecked
                    // texts in column 4, are replaced by the labels written here. These positions
                    // are fixed, so reordered columns change what gets replaced.
                    if (colNum == 0)
                    {
                        if (sText == "01")
                        {
                            sText = "自检";
                        }
                        if (sText == "02")
                        {
                            sText = "自检/见证";
                        }
                        if (sText == "03")
                        {
                            sText = "平行";
                        }
                    }
                    if (colNum == 4)
                    {
                        if (sText == "选中")
                        {
                            sText = "是";
                        }
                        if (sText == "未选中")
                        {
                            sText = "否";
                        }

                    }
                    sheet.Cells[4 + rowNum, colNum].Value = sText;

                }

                

            }
            dlg.Show();


        }


         public virtual void Open(string DataID)
         {
         }
        public virtual void SelectData(string Condition,int PageNum)
        {
        }
        public virtual void SelectData(string Condition)
        {
        }
         
        public virtual void SelectData()
        {
        }
        #endregion
    }
}

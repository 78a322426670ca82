/*
 * Manages the project-category tree (table BIZ_CDS_PRJSORT) for the local site: the form loads the
 * tree, and its context menu and toolbar add, rename and delete categories through
 * Agent.CallService. Each tree node carries a Selection in its Tag, and its TypeFlag, Code, ID and
 * Value1–Value3 decide which actions are enabled and what gets written back. Category codes are
 * hierarchical: a child code is its parent's code plus two characters, so a prefix match finds a
 * subtree and the last two characters rank siblings. The user's role decides which top-level code
 * range new categories use and which nodes may be changed, and each action first passes an
 * action-permission check. Toolbar buttons forward to the context-menu handlers, so both act on
 * MainTree.SelectedNode.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUI;
using Cyroto.Client.Doc.DataManage;
using Cyroto.Projects.RailWay;
namespace Cyroto.Client.DOC.ProjectType
{
    public partial class FormProjectType : FormBase
    {
        /// <summary>
        /// Role read once when the form is built. Role 0 gets top-level codes 01–20, sysType 1 and
        /// full edit rights; any other role gets codes from 21 upward and may change only nodes
        /// whose Value2 is "0".
        /// </summary>
        private int iRole = ClientLoginInfos.ClientLoginInfo.UserRoleType;  //用户角色
        /// <summary>
        /// Used for the HaveActionAuth checks that gate adding, updating and deleting.
        /// </summary>
        frmMain fm = new frmMain();    //权限验证
        #region loda system data ok
        public FormProjectType()
        {
            TitleImageClass.TitleImage(this);
            InitializeComponent();
            this.Load += new EventHandler(SystemForm_Load);
        }
        /// <summary>
        /// Fills MainTree from BizTrees for the "PRJSORT" tree of the local site, with drag
        /// reordering enabled; a failure is shown as a warning and leaves the tree as it is.
        /// </summary>
        private void SystemForm_Load(object sender, EventArgs e)
        {
            try
            {
                BizTrees trees = new BizTrees("PRJSORT");
                trees.AllowSortDrag = true;
                trees.GetLocalSiteTree(MainTree);
            }
            catch (Exception ex)
            {
                FrameManager.ShowWarning(ex.Message);
            }
        }
        #endregion

        #region 增加工程类别
        /// <summary>
        /// Adds one or more child categories under the selected node. Each pass computes a code and
        /// a display order, lets the user edit them in FormSonProjectType, inserts the row through
        /// AddRowPrjSort and, on a result of 1, appends a matching node. A Yes to the continue
        /// prompt re-runs the loop for the same parent; No, an exception or an early return ends
        /// it, and the finally disposes the dialog on every pass.
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (fm.HaveActionAuth("@InsPrj"))
            {
                do
                {
                    FormSonProjectType bz = null;
                    try
                    {
                        // Ordered node levels: the new node takes the flag one step after its
                        // parent's, e.g. a @USERSITE parent gives a @PRJSORT child and a @PRJSORT
                        // parent gives @SHEET; a @TEMPLET parent, the last entry, passes its own
                        // flag on.
                        ArrayList arrList = new ArrayList();
                        arrList.Add("@USERSITE");
                        arrList.Add("@PRJSORT");
                        arrList.Add("@SHEET");
                        arrList.Add("@TEMPLET");
                        Selection select = new Selection();
                        // With no selected node, or a tag that is not a Selection, this throws and
                        // the catch below shows the exception. The new row's GUID is created here,
                        // once per pass.
                        Selection currentselect = (Selection)MainTree.SelectedNode.Tag; string ID = System.Guid.NewGuid().ToString();
                        string table = "BIZ_CDS_PRJSORT";
                        string code = currentselect.Code;
                        string field = "CODE";
                        bool boole = false;
                        int sysType;
                        // sysType is the inverse of the role test: role 0 stores 1 and any other
                        // role stores 0; Value2 later carries it back to the enable rules.
                        if (iRole != 0) sysType = 0; else sysType = 1;
                        bz = new FormSonProjectType();
                        // Under the site node the new category is top-level, so its code is the
                        // next root code, kept within 01–20 for role 0 and at 21 or above for
                        // other roles.
                        if (currentselect.TypeFlag == "@USERSITE")
                        {
                            string isNewID = BizCommon.GetCodeColNextCode(table, field, "", ref boole);
                            // int.Parse throws when the next root code is not numeric; the catch
                            // shows it.
                            int nextCode = int.Parse(isNewID);
                            if (iRole == 0)
                            {
                                // Past 20, role 0 must reuse a gap in 01–20 found by GetCode; an
                                // empty result means the range is full or unreadable, and nothing
                                // is added.
                                if (nextCode > 20)
                                {
                                    if (GetCode() == string.Empty)
                                    {
                                        return;
                                    }
                                    bz.txb_Code.Text = GetCode();
                                }
                                else bz.txb_Code.Text = isNewID;
                            }
                            else
                            {
                                // Other roles never get a code below 21; e.g. a next code of 07 is
                                // replaced by "21", while 23 is kept.
                                if (nextCode < 21)
                                {
                                    bz.txb_Code.Text = "21";
                                }
                                else bz.txb_Code.Text = isNewID;
                            }
                        }
                        else
                        {
                            // Lower levels take the parent's code plus the next two-character
                            // suffix, provided BizCommon allows another level under that code.
                            bool have = BizCommon.HaveNextLevel(table, field, code, ref boole);//是否能有子级
                            if (have)
                            {
                                bz.txb_Code.Text = BizCommon.GetCodeColNextCode(table, field, currentselect.Code.ToUpper(), ref boole).ToUpper();
                            }
                            else
                            {
                                FrameManager.ShowWarning("级次超越界定长度，不能再增加下级节点！");
                                return;
                            }
                        }
                        // Reads the code just put in the dialog, so this must follow the code
                        // assignment; -1 means the code was shorter than two characters or the
                        // query failed, and the add stops.
                        int maxOrder = IntMaxNext(bz);
                        int taxisxx = maxOrder;
                        if (maxOrder != -1)
                        {
                            bz.txb_Taxis.Text = maxOrder.ToString();//'显示操作排序
                        }
                        else
                        {
                            FrameManager.ShowWarning("节点顺序出错！"); return;
                        }
                        // Site key stored with the row and kept in the new node's Value1.
                        string section = BizCommon.GetLocalSite();
                        if (bz.ShowDialog() == DialogResult.OK)
                        {
                            int editedOrder;
                            // An order edited in the dialog wins; blank or non-numeric text keeps
                            // the computed value.
                            if (int.TryParse(bz.txb_Taxis.Text.Trim(), out editedOrder)) taxisxx = editedOrder;
                            //添加 
                            object obj = Agent.CallService("Cyroto.BO.LoginBO.dll",
                                                            "AddRowPrjSort", ID,
                                                            bz.txb_Code.Text,
                                                            bz.txb_Prjsort.Text.ToUpper(),
                                                            section, sysType, taxisxx);
                            int ires = Convert.ToInt32(obj);
                            // Only a result of exactly 1 adds the node; any other value leaves the
                            // tree unchanged without a message.
                            if (ires == 1)
                            {
                                // Image index 2 in both states; rows with sysType 1 switch to
                                // images 0 and 1 below and are drawn dark blue.
                                TreeNode node = new TreeNode(bz.txb_Prjsort.Text, 2, 2);
                                int l = 0;
                                // Finds the parent's level in arrList; if its flag is absent, l
                                // stays 0 and the child becomes @PRJSORT.
                                for (int i = 0; i < arrList.Count; i++)
                                {
                                    if (arrList[i].ToString() == currentselect.TypeFlag)
                                    {
                                        l = i;
                                    }
                                }
                                if (l < arrList.Count - 1)
                                {
                                    select.TypeFlag = arrList[l + 1].ToString();
                                }
                                else select.TypeFlag = currentselect.TypeFlag;
                                // The tag mirrors the stored row so later updates and the enable
                                // rules can work from the node without rereading the table.
                                select.ID = ID;
                                select.Value1 = section;
                                select.Code = bz.txb_Code.Text;
                                select.Text = bz.txb_Prjsort.Text.ToUpper();
                                select.Value2 = sysType.ToString();
                                select.Value3 = taxisxx.ToString();
                                node.Tag = select;
                                if (sysType == 1)
                                {
                                    node.ForeColor = Color.DarkBlue;
                                    node.ImageIndex = 0;
                                    node.SelectedImageIndex = 1;
                                }
                                MainTree.SelectedNode.Nodes.Add(node);
                            }
                        }
                        // When the dialog's bln flag is set, the loop ends without the continue
                        // prompt.
                        if (bz.bln)
                        {
                            return;
                        }
                        else
                        {
                            string text1 = "是否继续添加?";
                            string text2 = "消息";
                            DialogResult result = FrameManager.ShowQuestion(text2, text1, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
                            if (result == DialogResult.Yes)
                            {
                                // continue jumps to the loop test and skips the break below, so a
                                // fresh dialog is built for the same parent.
                                continue;
                            }
                            else
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        FrameManager.ShowWarning(ex.ToString());
                    }
                    finally
                    {
                        if (bz != null) bz.Dispose();
                    }
                    // Reached after an exception or a No answer, ending the loop after one pass.
                    break;
                } while (true);
            }

            else
            {
                FrameManager.ShowWarning("您没有权限使用该功能!");
            }
        }
        #endregion

        #region 计算增加工程类别顺序号
        /// <summary>
        /// 计算增加工程类别顺序号
        /// </summary>
        public int IntMaxNext(FormSonProjectType fp)
        {
            // Returns the next display order among the siblings of the code in fp.txb_Code: the
            // highest DISPORDER plus one, 0 when the siblings have none, or -1 when the code is
            // shorter than two characters or the service returns no table.
            string prjSort = fp.txb_Code.Text.Trim();
            int maxOrder = 0;
            string sql = "";
            DataTable dt = new DataTable();
            if (prjSort.Length > 2)
            {
                // Siblings share every character but the last two; e.g. code 0103 gives parent 01
                // and the pattern '01__', where each _ matches exactly one character, so only
                // four-character codes under 01 count.
                string parentCode = prjSort.Substring(0, prjSort.Length - 2);
                sql = "SELECT MAX(DISPORDER) AS DISPORDER FROM  BIZ_CDS_PRJSORT WHERE (CODE LIKE '" + EscapeSql(parentCode) + "__')";
                dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            }
            if (prjSort.Length == 2)
            {
                // Two-character codes form the top level, so their siblings are all codes of
                // length 2.
                sql = "SELECT  MAX(DISPORDER) AS DISPORDER FROM  BIZ_CDS_PRJSORT WHERE ({ fn LENGTH(CODE) } = 2)";
                dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            }
            if (prjSort.Length < 2)
                return -1;
            else
            {
                if (dt == null)
                    return -1;
                else
                {
                    // MAX over no rows still yields one row holding DBNull, whose text is empty,
                    // so an empty level gives 0; e.g. a largest order of 4 gives 5.
                    if (dt.Rows[0][0] != null && dt.Rows[0][0].ToString() != "")
                    {
                        maxOrder = int.Parse(dt.Rows[0][0].ToString().Trim()) + 1;
                    }
                    return maxOrder;
                }

            }


        }

        /// <summary>
        /// Looks for a free two-character code in 01–20 for role 0, reading codes that start with 0
        /// or 1, plus 20, in ascending order. No rows gives "01"; otherwise the code after the
        /// largest is used while it stays within 20, e.g. a largest of 07 gives "08". If the
        /// largest is 20, the lowest gap counting up from 01 is returned, e.g. 01, 02, 04 … 20
        /// gives "03". Twenty or more rows, or a null table, give an empty string, which makes the
        /// caller stop.
        /// </summary>
        private string GetCode()
        {
            string strCode = string.Empty;
            string strSQLSel = @" SELECT ID, CODE,SCDL  FROM  BIZ_CDS_PRJSORT WHERE  (CODE LIKE '0%' OR  CODE LIKE '1%' OR CODE = '20') AND   ({ fn LENGTH(CODE) } = 2) ORDER BY CODE";
            DataTable dataTable = Agent.CallService("Cyroto.BO.LoginBO.dll",
                                        "GetDataTable", strSQLSel) as DataTable;
            if (dataTable == null)
                return "";
            if (dataTable.Rows.Count == 0)
            {
                strCode = "01";                
            }
            else
            {
                int n = dataTable.Rows.Count;                
                // Convert.ToInt32 throws on a non-numeric code; the exception reaches the add
                // handler's catch.
                int nextCode = Convert.ToInt32(dataTable.Rows[n - 1]["CODE"].ToString()) + 1;
                if (n >= 20)
                {
                    FrameManager.ShowWarning("系统用户已经加满");                   
                }
                else
                {
                    if (nextCode > 20)
                    {
                        int NewCode = 1;
                        // Walks the sorted rows while they equal 1, 2, 3 …; the first mismatch
                        // marks the gap, and if none is found NewCode ends one past the last
                        // matching row.
                        for (int i = 0; i < n; i++)
                        {
                            if (NewCode == Convert.ToInt32(dataTable.Rows[i]["CODE"].ToString()))
                            {                              
                                NewCode++;                                
                            }
                            else break;
                        }
                        strCode = NewCode.ToString().PadLeft(2, '0');
                    }
                    else strCode = nextCode.ToString().PadLeft(2, '0');
                }
            }
            return strCode;
        }


        #endregion

        #region 右键菜单响应
        /// <summary>
        /// Runs before the context menu shows. A right-click does not select a TreeView node, so
        /// the node under the mouse is found and made the selected node, which each menu handler
        /// then acts on; a click on empty space cancels the menu.
        /// </summary>
        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Control.MousePosition is in screen coordinates, while GetNodeAt needs tree client
            // coordinates.
            Point pt = MainTree.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            TreeNode CurrNode = MainTree.GetNodeAt(pt.X, pt.Y);
            if (CurrNode == null)
                e.Cancel = true;
            else
            {
                MainTree.SelectedNode = CurrNode;
                Selection select = (Selection)MainTree.SelectedNode.Tag;
                // The root node, or a node without a Selection, allows no action.
                if ((select == null) || select.TypeFlag == "@TOPNODE")
                {
                    InsertMenuItem.Enabled = false;
                    UpdateMenuItem.Enabled = false;
                    DeleteMenuItem.Enabled = false;
                    toolStripButton1.Enabled = false;
                    toolStripButton2.Enabled = false;
                    toolStripButton3.Enabled = false;

                }
                else
                {
                    // Site nodes allow only adding top-level categories.
                    if (select.TypeFlag == "@USERSITE")
                    {
                        InsertMenuItem.Enabled = true;
                        UpdateMenuItem.Enabled = false;
                        DeleteMenuItem.Enabled = false;
                        toolStripButton1.Enabled = true;
                        toolStripButton2.Enabled = false;
                        toolStripButton3.Enabled = false;
                    }

                    else
                    {
                        // Role 0 may change any category.
                        if ((iRole) == 0)
                        {
                            InsertMenuItem.Enabled = true;
                            UpdateMenuItem.Enabled = true;
                            DeleteMenuItem.Enabled = true;
                            toolStripButton1.Enabled = true;
                            toolStripButton2.Enabled = true;
                            toolStripButton3.Enabled = true;
                        }
                        else
                        {
                            // Other roles may change rows stored with sysType 0, which only
                            // non-zero roles create; on other rows they may only add children. The
                            // toolbar buttons are set alongside so both entry points match.
                            if (iRole != 0 && select.Value2 == "0")//添加一个本系统建立的权限
                            {
                                InsertMenuItem.Enabled = true;
                                UpdateMenuItem.Enabled = true;
                                DeleteMenuItem.Enabled = true;
                                toolStripButton1.Enabled = true;
                                toolStripButton2.Enabled = true;
                                toolStripButton3.Enabled = true;
                            }
                            else
                            {
                                InsertMenuItem.Enabled = true;
                                UpdateMenuItem.Enabled = false;
                                DeleteMenuItem.Enabled = false;
                                toolStripButton1.Enabled = true;
                                toolStripButton2.Enabled = false;
                                toolStripButton3.Enabled = false;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 修改工程类别
        /// <summary>
        /// Edits the selected category's name and display order in FormSonProjectType with the code
        /// read-only, saves them through UpdateRowPrjSort and, on a result of 1, copies the
        /// upper-cased name and the order into the node and its Selection. Cancelling the dialog
        /// changes nothing, and the finally disposes the dialog on every path.
        /// </summary>
        private void UpdateMenuItem_Click(object sender, System.EventArgs e)
        {
            if (fm.HaveActionAuth("@UpdPrj"))
            {
                FormSonProjectType fps = null;
                try
                {
                    // Throws when nothing is selected; the catch shows it.
                    Selection select = (Selection)MainTree.SelectedNode.Tag;
                    string id = select.ID;
                    string site = select.Value1;
                    string prjSortCode = select.Code;
                    string prjName = select.Text;
                    string prjSortOrder = select.Value3;
                    fps = new FormSonProjectType();
                    fps.txb_Code.Text = prjSortCode;
                    fps.txb_Prjsort.Text = prjName;
                    fps.txb_Taxis.Text = prjSortOrder;
                    int displayOrder = 0;
                    fps.txb_Code.ReadOnly = true;
                    if (fps.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    // A blank order becomes the table-wide highest DISPORDER plus one, not the
                    // highest among siblings as when adding. A typed order must be an integer;
                    // otherwise int.Parse throws and the catch shows it.
                    if (fps.txb_Taxis.Text.Trim() == "")
                    {
                        DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll",
                                        "GetDataTable", "SELECT max(DISPORDER) FROM BIZ_CDS_PRJSORT")
                                        as DataTable;
                        if (dt == null)
                            return;
                        if (dt.Rows.Count == 0)
                        {
                            displayOrder = 0;
                        }
                        else
                        {
                            displayOrder = int.Parse(dt.Rows[0][0].ToString().Trim()) + 1;
                        }
                    }
                    else displayOrder = int.Parse(fps.txb_Taxis.Text.Trim());

                    object obj = Agent.CallService("Cyroto.BO.LoginBO.dll",
                                                            "UpdateRowPrjSort", id,
                                                          fps.txb_Prjsort.Text, displayOrder);
                    int updateResult = int.Parse(obj.ToString());
                    // Any result but 1 is reported as a failed update and leaves the node
                    // unchanged.
                    if (updateResult == 1)
                    {
                        MainTree.SelectedNode.Text = fps.txb_Prjsort.Text.ToUpper();
                        select.Text = fps.txb_Prjsort.Text.ToUpper();
                        select.Value3 = displayOrder.ToString();
                    }
                    else
                    {
                        FrameManager.ShowWarning("修改失败"); return;
                    }
                }
                catch (Exception ex)
                {
                    FrameManager.ShowWarning(ex.ToString());
                }
                finally
                {
                    if (fps != null) fps.Dispose();
                }
            }
            else
            {
                FrameManager.ShowWarning("您没有权限使用该功能!");
            }
        }
        #endregion

        #region 删除工程类别
        /// <summary>
        /// Deletes the selected category with its whole subtree after two Yes answers, the first
        /// defaulting to No. For each matched category it deletes the row, every template that
        /// names it (through DelTemlate, which also removes the template's data) and its
        /// BIZ_CDR_CTITEM rows, then removes the node from the tree.
        /// </summary>
        private void DeleteMenuItem_Click(object sender, System.EventArgs e)
        {
            if (fm.HaveActionAuth("@DelPrj"))
            {
                try
                {
                    string str = MainTree.SelectedNode.Text;
                    Selection select = (Selection)MainTree.SelectedNode.Tag;
                    string code = select.Code;
                    string text1 = "是否删除" + str + "?";
                    string text2 = "询问";
                    DialogResult result;

                    result = FrameManager.ShowQuestion(text2, text1, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);

                    if (result == DialogResult.Yes)
                    {
                        if (MessageBox.Show("如果删除\"" + str + "\"工程类别，其所有下级、模板、数据将全部删除，十分危险！！！确定要删除吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }

                        #region 删除本工程类别及其子分类
                        // Codes extend their parent's code, so a prefix match returns the node and
                        // every descendant; e.g. code 01 matches 01, 0103 and 010305.
                        string strSQL = "select BIZ_CDS_PRJSORT.ID,BIZ_CDS_PRJSORT.CODE from BIZ_CDS_PRJSORT where BIZ_CDS_PRJSORT.CODE like '" + EscapeSql(code) + "%' ORDER BY BIZ_CDS_PRJSORT.CODE";

                        DataSet ds = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll",
                                                        "GetDataSet", strSQL);
                        // Each statement goes out as its own service call; if one throws, the
                        // catch shows it and the tree node is left in place.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string strID = ds.Tables[0].Rows[i]["ID"].ToString();
                            //删除工程类别

                            string deleteSql = "delete from BIZ_CDS_PRJSORT where ID='" + EscapeSql(strID) + "'";
                            Agent.CallService("Cyroto.BO.LoginBO.dll",
                                              "ExcuteCommand", deleteSql);
                            //查找该工程类别中包含的模板
                            string modeID;                            
                            string sortId = ds.Tables[0].Rows[i]["ID"].ToString();
                            DataSet ds2 = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll",
                                                        "GetDataSet", "select ID FROM BIZ_CDR_PRJMODE where prjsort = '" + EscapeSql(sortId) + "'");
                            //删除模板
                            for (int ii = 0; ii < ds2.Tables[0].Rows.Count; ii++)
                            {
                                modeID = ds2.Tables[0].Rows[ii]["ID"].ToString();

                                DelTemlate(modeID);
                            }
                            Agent.CallService("Cyroto.BO.LoginBO.dll",
                                              "ExcuteCommand", "delete from BIZ_CDR_CTITEM where prjsort ='" + EscapeSql(sortId) + "'");
                        }
                        #endregion
                        // Selecting the parent first keeps SelectedNode on a node still in the
                        // tree and lets AfterSelect reset the buttons for it; Remove then drops
                        // the node together with its children.
                        TreeNode deletedNode = MainTree.SelectedNode;
                        if (MainTree.SelectedNode.Parent != null)
                        {
                            MainTree.SelectedNode = MainTree.SelectedNode.Parent;
                        }
                        deletedNode.Remove();
                    }
                    else
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrameManager.ShowWarning(ex.ToString());
                }
            }
            else
            {
                FrameManager.ShowWarning("您没有权限使用该功能!");
            }
        }

        /// <summary>
        /// 删除模板
        /// </summary>
        public virtual void DelTemlate(string modeID)
        {
            // Deletes one template row, then each BIZ_CDR_PRJDATA row linked to it through Delete;
            // being virtual, a subclass override changes what the delete handler removes.
            string strSQL = "delete from BIZ_CDR_PRJMODE where ID='" + EscapeSql(modeID) + "'";
            Agent.CallService("Cyroto.BO.LoginBO.dll",
                              "ExcuteCommand", strSQL);
            DataSet dataSet = Agent.CallService("Cyroto.BO.BOBase.dll",
                                           "GetDataSet", "select ID from BIZ_CDR_PRJDATA where prjmode = '" + EscapeSql(modeID) + "'")
                                           as DataSet;
            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
            {
                string ID = dataSet.Tables[0].Rows[i]["id"].ToString();
                Delete(ID);
            }
        }

        /// <summary>
        /// 删除工程文件
        /// </summary>
        public virtual void Delete(string DataID)
        {
            // Removes one data row and the rows keyed to it in three other tables, sending all
            // four statements in a single ExcuteCommands call.
            string safeID = EscapeSql(DataID);
            string[] strsql = new string[4];
            strsql[0] = "delete from BIZ_CDR_PRJDATA where ID='" + safeID + "'";
            strsql[1] = "delete from BIZ_SYS_SHEETCELL where OFDATA='" + safeID + "'";
            strsql[2] = "delete from BIZ_CDR_DATASIGN where OFDATA='" + safeID + "'";
            strsql[3] = "delete from BIZ_CDR_OUTVIEWDATA where DATAID='" + safeID + "'";
            int[] i = (int[])Agent.CallService("Cyroto.BO.LoginBO.dll",
                                          "ExcuteCommands", strsql);


        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion


        #region 增加删除修改工程类别按钮匹配
        /// <summary>
        /// Toolbar buttons reuse the menu handlers, so they act on MainTree.SelectedNode; they
        /// start disabled and are enabled by MainTree_AfterSelect or by the menu opening.
        /// </summary>
        private void toolStripButton1_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem_Click(sender, e);
        }

        private void toolStripButton2_Click(object sender, System.EventArgs e)
        {
            UpdateMenuItem_Click(sender, e);
        }

        private void toolStripButton3_Click(object sender, System.EventArgs e)
        {
            DeleteMenuItem_Click(sender, e);
        }
        #endregion

        private void MainTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Repeats the context-menu enable rules for the toolbar buttons alone, so selecting by
            // click or keyboard keeps them current; the two copies must change together.
            Selection select = (Selection)MainTree.SelectedNode.Tag;
            if ((select == null) || select.TypeFlag == "@TOPNODE")
            {
                toolStripButton1.Enabled = false;
                toolStripButton2.Enabled = false;
                toolStripButton3.Enabled = false;

            }
            else
            {
                if (select.TypeFlag == "@USERSITE")
                {
                    toolStripButton1.Enabled = true;
                    toolStripButton2.Enabled = false;
                    toolStripButton3.Enabled = false;
                }

                else
                {
                    if ((iRole) == 0)
                    {
                        toolStripButton1.Enabled = true;
                        toolStripButton2.Enabled = true;
                        toolStripButton3.Enabled = true;
                    }
                    else
                    {
                        if (iRole != 0 && select.Value2 == "0")//添加一个本系统建立的权限
                        {
                            toolStripButton1.Enabled = true;
                            toolStripButton2.Enabled = true;
                            toolStripButton3.Enabled = true;
                        }
                        else
                        {
                            toolStripButton1.Enabled = true;
                            toolStripButton2.Enabled = false;
                            toolStripButton3.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// btn_Exit is zero-sized and is the form's CancelButton, so pressing Esc runs this and
        /// closes the form.
        /// </summary>
        private void btn_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

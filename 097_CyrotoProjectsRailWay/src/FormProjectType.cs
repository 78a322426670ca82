/*
 * Maintains a tree of project categories stored in the BIZ_CDS_PRJSORT table, letting the user
 * add, rename or reorder, and cascade-delete entries through a context menu or toolbar. The load
 * handler fills MainTree, and every later handler reads the clicked node's Tag as a Selection that
 * carries its ID, code, site, owner flag and display order. Adding computes a code from the
 * parent's code and a display order from its siblings, then asks the service to insert the row.
 * Deleting walks every row whose code starts with the node's code, along with the modes, data and
 * item rows linked to it. Whether each action is enabled depends on the node's TypeFlag, the
 * logged-in role and the node's owner flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client;
using Cyroto.Bases.ClassBases;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Common.ContextCache;

namespace Cyroto.Projects.RailWay
{
    public class FormProjectType : Cyroto.Client.BizUI.UIBase.FormBase
    {
        private TreeView MainTree;
        private Label label1;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem InsertMenuItem;
        private ToolStripMenuItem UpdateMenuItem;
        private ToolStripMenuItem DeleteMenuItem;
        private ImageList iml;
        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// Role type of the logged-in user, read once when the form is built; role 0 gets a
        /// separate code range and may edit every node, while other roles may edit only nodes whose
        /// Value2 is "0".
        /// </summary>
        private int iRole = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleType;
        private Panel panel1;
        private Panel panel2;
        private Button btn_Exit;
        public FormProjectType()
        {
            Cyroto.Client.BizCommon.TitleImage(this);
            InitializeComponent();
            this.Load += new EventHandler(SystemForm_Load);

        }

        /// <summary>
        /// Builds the category tree into MainTree with sort dragging enabled; any failure is shown
        /// as a warning rather than thrown, which leaves the tree empty.
        /// </summary>
        private void SystemForm_Load(object sender, EventArgs e)
        {
            try
            {
                BizTrees btree = new BizTrees("PRJSORT");
                
                btree.AllowSortDrag = true;
                btree.GetLocalSiteTree(MainTree);
                
            }
            catch (Exception eError)
            {
                MessageBoxs.ShowWarningMessage(eError.Message);
            }
        }
        #region ContextMenu
        /// <summary>
        /// Adds a child category under the selected node and can repeat the addition in a loop;
        /// every exit path leaves through a break, and a "continue" restarts it with fresh codes
        /// read from the database.
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            while (true)
            {
                try
                {
                    // Order of TypeFlag levels; a new node takes the flag that follows its
                    // parent's flag in this list.
                    System.Collections.ArrayList allowInsertFlag = new System.Collections.ArrayList();
                    allowInsertFlag.Add("@USERSITE");
                    allowInsertFlag.Add("@PRJSORT");
                    allowInsertFlag.Add("@SHEET");
                    allowInsertFlag.Add("@TEMPLET");
                    Selection rary = new Selection();
                    Selection currentSelection = (Selection)(MainTree.SelectedNode.Tag);
                    string id = System.Guid.NewGuid().ToString();

                    string tablename = "BIZ_CDS_PRJSORT";
                    string Code = currentSelection.Code;
                    string dbcolname = "CODE";
                    FormSonProjectType fp = new FormSonProjectType();
                    bool bln = false;
                    // Owner flag stored with the new row: 1 for role 0 users and 0 for everyone
                    // else, which is the value the enable rules later compare with "0".
                    int iUserRole = iRole == 0 ? 1 : 0;
                    if (currentSelection.TypeFlag == "@USERSITE")
                    {
                        // Top-level codes are numeric, so the next code is parsed as an int; for
                        // example, a next code of "21" parses to 21.
                        string maxcode = Cyroto.Client.BizCommon.GetCodeColNextCode(tablename, dbcolname, "", ref bln);
                        int codelengh = int.Parse(maxcode);
                        // Role 0 users get codes 01–20; once the plain next code passes 20,
                        // GetCode looks for a free slot, and an empty result ends the add loop.
                        if (iRole == 0)
                        {
                            if (codelengh > 20)
                            {
                                if (GetCode() == string.Empty)
                                {
                                    break;
                                }
                                fp.txb_Code.Text = GetCode();
                            }
                            else
                            {
                                fp.txb_Code.Text = maxcode;
                            }
                        }
                        else
                        {
                            // Other roles always get codes from 21 upward, so a next code of "05"
                            // is raised to "21".
                            if (codelengh < 21)
                            {
                                fp.txb_Code.Text = "21";
                            }
                            else
                            {
                                fp.txb_Code.Text = maxcode;
                            }
                        }
                    }
                    else
                    {
                        // Child codes extend the parent's code; when no further level is allowed,
                        // a warning is shown and the loop ends.
                        bool haveChild = Cyroto.Client.BizCommon.HaveNextLevel(tablename, dbcolname, Code, ref bln);
                        if (haveChild)
                            fp.txb_Code.Text = Cyroto.Client.BizCommon.GetCodeColNextCode(tablename, dbcolname, currentSelection.Code.ToUpper(), ref bln).ToUpper();
                        else
                        {
                            MessageBoxs.ShowWarningMessage("级次超越界定长度，不能再增加下级节点！");
                            break;
                        }
                    }
                    // Display order is worked out from the code just proposed; -1 means the code
                    // was shorter than two characters or the query failed, and adding stops.
                    int intMax =  IntMaxNext(fp);
                    int max = intMax;
                    if (max != -1)
                    {
                        fp.txb_Taxis.Text = intMax.ToString();
                    }
                    else
                    {
                        MessageBoxs.ShowWarningMessage("节点顺序出错！");
                        break;
                    }
                    string siteCode = Cyroto.Client.BizCommon.GetLocalSite();
                    if (fp.ShowDialog() == DialogResult.OK)
                    {

                        // Inserts the row through the service; only a reported count of exactly 1
                        // adds the node to the tree, so a failed insert leaves the tree unchanged.
                        object oCount = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "AddRowPrjSort", new object[] { id, fp.txb_Code.Text, fp.txb_Prjsort.Text.ToUpper(), siteCode,iUserRole,max });
                        int count = Convert.ToInt32(oCount);
                        if (count == 1)
                        {
                            TreeNode trNode = new TreeNode(fp.txb_Prjsort.Text, 2, 2);
                            int flagIndex = 0;
                            // Finds the parent's flag in the list; a flag not in the list leaves
                            // the index at 0, so the child gets "@PRJSORT".
                            for (int i = 0; i < allowInsertFlag.Count; i++)
                            {
                                if (allowInsertFlag[i].ToString() == currentSelection.TypeFlag)
                                {
                                    flagIndex = i;
                                }
                            }
                            // Example: a parent at "@SHEET" (index 2) gives its child "@TEMPLET";
                            // a parent already at the last flag passes its own flag on.
                            if (flagIndex < allowInsertFlag.Count - 1)
                                rary.TypeFlag = allowInsertFlag[flagIndex + 1].ToString();
                            else rary.TypeFlag = currentSelection.TypeFlag;

                            rary.ID = id;
                            rary.Value1 = siteCode;
                            rary.Code = fp.txb_Code.Text;
                            rary.Text = fp.txb_Prjsort.Text.ToUpper();
                            rary.Value2 = iUserRole.ToString();
                            rary.Value3 = fp.txb_Taxis.Text;
                            trNode.Tag = rary;
                            // Nodes owned by role 0 users are drawn in dark blue with the first
                            // two images, while others keep image 2 from the constructor.
                            if (iUserRole == 1)
                            {
                                trNode.ForeColor = System.Drawing.Color.DarkBlue;
                                trNode.ImageIndex = 0;
                                trNode.SelectedImageIndex = 1;
                            }
                            // The node is added under the still-selected parent, so a repeated
                            // pass of the loop adds a sibling.
                            MainTree.SelectedNode.Nodes.Add(trNode);

                        }
                    }
                    // When the dialog's bln flag is set the loop ends; otherwise the user is asked
                    // whether to add another, and any answer but Yes reaches the final break.
                    if (fp.bln)
                    {
                        break;
                    }
                    else
                    {
                        string strMessage = "是否继续添加?";

                        DialogResult dr1 = MessageBoxs.ShowAskMessage(strMessage);
                        if (dr1 == DialogResult.Yes)
                        {
                            continue;
                        }
                    }
                }
                catch (Exception e1)
                {
                    MessageBoxs.ShowWarningMessage(e1.ToString());
                }
                // Ends the loop after an exception or a "No" answer; only the explicit continue
                // skips it.
                break;
            }
        }

        /// <summary>
        /// Returns the next display order for the code in the dialog: one more than the largest
        /// DISPORDER among codes of the same length that share its parent prefix, 0 when there are
        /// none, and -1 when the code is too short or no table comes back.
        /// </summary>
        public int IntMaxNext(FormSonProjectType fp)
        {
            string strCode = fp.txb_Code.Text.Trim();
            int iCode = 0;
            string strSql = "";
            DataTable dtCode = new DataTable();
            // Example: code "0103" gives prefix "01" and the pattern '01__'; the two underscores
            // match exactly two characters, so only siblings are counted, and a maximum of 4
            // returns 5.
            if (strCode.Length>2)
            {
              string strCodeUp=  strCode.Substring(0,strCode.Length-2);
              strSql = "SELECT MAX(DISPORDER) AS DISPORDER FROM  BIZ_CDS_PRJSORT WHERE (CODE LIKE '" + SqlText(strCodeUp) + "__')";
              dtCode = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql })as DataTable;
            }
            else if (strCode.Length==2)
            {
                // Two-character codes are top level, so every code of length 2 counts as a
                // sibling.
                strSql = "SELECT  MAX(DISPORDER) AS DISPORDER FROM  BIZ_CDS_PRJSORT WHERE ({ fn LENGTH(CODE) } = 2)";
                dtCode = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;

            }
            else
            {
                return -1;
            }
            if (dtCode==null)
            {
                return -1;
            }
            else
            {
                // MAX over no rows yields one row holding a database null, whose text is empty, so
                // that case returns 0.
                if (dtCode.Rows[0][0] != null && dtCode.Rows[0][0].ToString()!="")
                {
                    iCode = int.Parse(dtCode.Rows[0][0].ToString().Trim())+1;
                }
                return iCode;
            }
        }
       /// <summary>
       /// 获取工程类型编码
       /// </summary>
       /// <returns></returns>
        private string GetCode()
        {
            // Finds a free top-level code for role 0 among the two-character codes "00"–"20",
            // returning it zero-padded, or an empty string when the query fails or all slots are
            // used.
            string retCode = string.Empty;
            //查询所有
            string sql = " SELECT ID, CODE,SCDL  FROM  BIZ_CDS_PRJSORT WHERE  (CODE LIKE '0%' OR  CODE LIKE '1%' OR CODE = '20') AND   ({ fn LENGTH(CODE) } = 2) ORDER BY CODE";
            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
            if (dt == null) return "";
            else
            {
                // No existing codes means the first code is "01".
                if (dt.Rows.Count == 0)
                {
                    retCode = "01";
                }
                else
                {
                    int rows = dt.Rows.Count;
                    int intLastCode = Convert.ToInt32(dt.Rows[rows - 1]["CODE"].ToString()) + 1;
                    // At 20 or more codes a warning is shown and retCode stays empty, which makes
                    // the caller stop adding.
                    if (rows >= 20)
                    {
                        MessageBoxs.ShowWarningMessage("系统用户已经加满");
                    }
                    else
                    {
                        // When the highest code is "20", the codes are scanned from 1 for the
                        // first gap; for example, 01, 02, 04 … 20 gives "03". Otherwise the
                        // highest code plus one is used, so "07" gives "08".
                        if (intLastCode > 20)
                        {
                            int intBak = 1;
                            for (int i = 0; i < rows; i++)
                            {
                                if (intBak == Convert.ToInt32(dt.Rows[i]["CODE"].ToString()))
                                {
                                    intBak++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            retCode = intBak.ToString().PadLeft(2, '0');
                        }
                        else
                        {
                            retCode = intLastCode.ToString().PadLeft(2, '0');
                        }
                    }
                }
                return retCode;
            }
        }

        /// <summary>
        /// Selects the node under the mouse before the menu opens, so the menu handlers act on the
        /// clicked node, and sets the menu items and toolbar buttons by the same rules.
        /// </summary>
        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Point pt = MainTree.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            TreeNode tn = MainTree.GetNodeAt(pt.X, pt.Y);
            // A right-click on empty space cancels the menu.
            if (tn == null) { e.Cancel = true; return; }
            MainTree.SelectedNode = tn;
            Selection fp = (Selection)MainTree.SelectedNode.Tag;
            // Nodes without a Selection and the "@TOPNODE" root allow no action; "@USERSITE" nodes
            // allow only adding.
            if (fp == null || fp.TypeFlag == "@TOPNODE")
            {
                this.InsertMenuItem.Enabled = false;
                this.UpdateMenuItem.Enabled = false;
                this.DeleteMenuItem.Enabled = false;
                toolStripButton1.Enabled = false;
                toolStripButton2.Enabled = false;
                toolStripButton3.Enabled = false;
                return;
            }
            if (fp.TypeFlag == "@USERSITE")
            {
                this.InsertMenuItem.Enabled = true;
                this.UpdateMenuItem.Enabled = false;
                this.DeleteMenuItem.Enabled = false;
                toolStripButton1.Enabled = true;
                toolStripButton2.Enabled = false;
                toolStripButton3.Enabled = false;
                return;
            }
            else
            {
                // Role 0 may add, edit and delete any category node.
                if (iRole == 0)
                {
                    this.InsertMenuItem.Enabled = true;
                    this.UpdateMenuItem.Enabled = true;
                    this.DeleteMenuItem.Enabled = true;
                    toolStripButton1.Enabled = true;
                    toolStripButton2.Enabled = true;
                    toolStripButton3.Enabled = true;
                    return;
                }
                else
                {
                    // Other roles may edit or delete only nodes whose owner flag is "0", which is
                    // the flag their own additions get; on other nodes they may only add.
                    if (iRole != 0 && fp.Value2 == "0")
                    {
                        this.InsertMenuItem.Enabled = true;
                        this.UpdateMenuItem.Enabled = true;
                        this.DeleteMenuItem.Enabled = true;
                        toolStripButton1.Enabled = true;
                        toolStripButton2.Enabled = true;
                        toolStripButton3.Enabled = true;
                    }
                    else
                    {
                        this.InsertMenuItem.Enabled = true;
                        this.UpdateMenuItem.Enabled = false;
                        this.DeleteMenuItem.Enabled = false;
                        toolStripButton1.Enabled = true;
                        toolStripButton2.Enabled = false;
                        toolStripButton3.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Edits the selected node's name and display order; the code is shown read-only, so it
        /// never changes.
        /// </summary>
        private void UpdateMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Selection rary = (Selection)(MainTree.SelectedNode.Tag);
                string id = rary.ID;
                string siteCode = rary.Value1;
                string code = rary.Code;
                string featureName = rary.Text;
                string orders = rary.Value3;
                FormSonProjectType fp = new FormSonProjectType();
                fp.txb_Code.Text = code;
                fp.txb_Prjsort.Text = featureName;
                fp.txb_Taxis.Text = orders;
                int dispOrder = 0;
                fp.txb_Code.ReadOnly = true;
                if (fp.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // A blank order falls back to one more than the largest DISPORDER in the whole
                // table, not just among siblings as IntMaxNext computes it.
                if (fp.txb_Taxis.Text.Trim() == "")
                {
                    DataTable dataTable = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "SELECT max(DISPORDER) FROM BIZ_CDS_PRJSORT" }) as DataTable;
                    if (dataTable == null) return;

                    if (dataTable.Rows.Count == 0)
                    {
                        dispOrder = 0;
                    }
                    else
                    {
                        dispOrder = int.Parse(dataTable.Rows[0][0].ToString().Trim()) + 1;
                    }
                }
                else
                {
                    // int.Parse throws on non-numeric text; the catch below shows the exception
                    // and nothing is saved.
                    dispOrder = int.Parse(fp.txb_Taxis.Text.Trim());
                }
                // The tree node and its Selection are updated only when the service reports
                // exactly one changed row, and the displayed name is upper-cased to match what the
                // add path stores.
                object oCount = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "UpdateRowPrjSort", new object[] { id, fp.txb_Prjsort.Text, dispOrder });
                int count = int.Parse(oCount.ToString());
                if (count == 1)
                {
                    MainTree.SelectedNode.Text = fp.txb_Prjsort.Text.ToUpper();
                    rary.Text = fp.txb_Prjsort.Text.ToUpper();
                    rary.Value3 = dispOrder.ToString();
                }
                else
                {
                    MessageBoxs.ShowWarningMessage("修改失败");
                    return;
                }
            }
            catch (Exception e1)
            {
                MessageBoxs.ShowWarningMessage(e1.ToString());
            }
        }
        /// <summary>
        /// Deletes the selected category and everything under it after two confirmations, then
        /// removes its node from the tree.
        /// </summary>
        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string text = MainTree.SelectedNode.Text;
                Selection rary = (Selection)(MainTree.SelectedNode.Tag);
                string code = rary.Code;

                DialogResult dr = MessageBoxs.ShowAskMessage("是否删除" + text + "?");
                if (dr == DialogResult.Yes)
                {
                    if (Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("如果删除\"" + text + "\"工程类别，其所有下级、模板、数据将全部删除，十分危险！！！确定要删除吗？") == DialogResult.No) return;
                    string strSelect;
                    // Descendant codes start with the node's code, so this prefix match selects
                    // the node and all levels below it, in code order.
                    strSelect = "select BIZ_CDS_PRJSORT.ID,BIZ_CDS_PRJSORT.CODE from BIZ_CDS_PRJSORT where BIZ_CDS_PRJSORT.CODE like '" + SqlText(code) + "%' ORDER BY BIZ_CDS_PRJSORT.CODE";
                    DataSet ds2 = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { strSelect });
                    // For each matched row: delete the category row, then each linked mode
                    // together with its data through DelTemlate, then the linked BIZ_CDR_CTITEM
                    // rows.
                    for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                    {
                        string id = ds2.Tables[0].Rows[i]["ID"].ToString();
                        string prjsort = ds2.Tables[0].Rows[i]["ID"].ToString();
 
                        string strDelete = "delete from BIZ_CDS_PRJSORT where ID='" + SqlText(id) + "'";
                        Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { strDelete });

                        DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "select ID FROM BIZ_CDR_PRJMODE where prjsort = '" + SqlText(prjsort) + "'" });
                        for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                        {
                            string modeid = ds.Tables[0].Rows[j]["ID"].ToString();
                            DelTemlate(modeid);
                        }

                        Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "delete from BIZ_CDR_CTITEM where prjsort ='" + SqlText(prjsort) + "'"});
                    }
                    // The selection moves to the parent before the node is removed so the selected
                    // node stays valid; a node with no parent stays in the tree even though its
                    // rows were deleted.
                    if (MainTree.SelectedNode.Parent != null)
                    {
                        TreeNode delNode = MainTree.SelectedNode;
                        MainTree.SelectedNode = MainTree.SelectedNode.Parent;
                        delNode.Remove();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception e1)
            {
                MessageBoxs.ShowWarningMessage(e1.ToString());
            }
        }



        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="modeID">形态</param>
        public virtual void DelTemlate(string modeID)
        {
            // Deletes one mode row, then every BIZ_CDR_PRJDATA row that belongs to it through
            // Delete.
            string strDelete = "delete from BIZ_CDR_PRJMODE where ID='" + SqlText(modeID) + "'";
            Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { strDelete });
            DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "select ID from BIZ_CDR_PRJDATA where prjmode = '" + SqlText(modeID) + "'" }) as DataSet;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string dataID = ds.Tables[0].Rows[i]["id"].ToString();
                Delete(dataID);
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="DataID">数据ID</param>
        public virtual void Delete(string DataID)
        {
            string safeID = SqlText(DataID);
            // Removes the data row and its sheet cells, signatures and output-view rows, all keyed
            // by the same data ID, in a single service call.
            string[] sqlStrings = { "delete from BIZ_CDR_PRJDATA where ID='" + safeID + "'", "delete from BIZ_SYS_SHEETCELL where OFDATA='" + safeID + "'", "delete from BIZ_CDR_DATASIGN where OFDATA='" + safeID + "'", "delete from BIZ_CDR_OUTVIEWDATA where DATAID='" + safeID + "'" };
            int[] nTotal = (int[])Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { sqlStrings });
        }

        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal; for
            // example, a'b becomes a''b. A null value is returned as is and concatenates as an
            // empty string.
            return value == null ? value : value.Replace("'", "''");
        }


        /// <summary>
        /// The toolbar buttons call the same handlers as the context menu, so both act on
        /// MainTree.SelectedNode.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.ToolStripMenuItem_Click(sender, e);
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this.UpdateMenuItem_Click(sender, e);
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.DeleteMenuItem_Click(sender, e);
        }
        /// <summary>
        /// Sets the toolbar buttons for a newly selected node using the same rules as
        /// contextMenu_Opening, so the toolbar follows keyboard and mouse selection as well.
        /// </summary>
        private void MainTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Selection fp = (Selection)MainTree.SelectedNode.Tag;
            if (fp == null || fp.TypeFlag == "@TOPNODE")
            {
                toolStripButton1.Enabled = false;
                toolStripButton2.Enabled = false;
                toolStripButton3.Enabled = false;
                return;
            }
            if (fp.TypeFlag == "@USERSITE")
            {
                toolStripButton1.Enabled = true;
                toolStripButton2.Enabled = false;
                toolStripButton3.Enabled = false;
                return;
            }
            else
            {
                if (iRole == 0)
                {
                    toolStripButton1.Enabled = true;
                    toolStripButton2.Enabled = true;
                    toolStripButton3.Enabled = true;
                    return;
                }
                else
                {
                    if (iRole != 0 && fp.Value2 == "0")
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
        #endregion
        /// <summary>退出</summary>
        private void btn_Exit_Click(object sender, EventArgs e)
        {
            // btn_Exit has zero size but is the form's CancelButton, so pressing Escape reaches
            // this handler and closes the form.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: the toolbar buttons start disabled until a node is selected, and the
        /// context menu's Opening event and the tree's AfterSelect event are wired here to set what
        /// is enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProjectType));
            this.MainTree = new System.Windows.Forms.TreeView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.InsertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iml = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_Exit = new System.Windows.Forms.Button();
            this.contextMenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTree
            // 
            this.MainTree.ContextMenuStrip = this.contextMenu;
            this.MainTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTree.ImageIndex = 0;
            this.MainTree.ImageList = this.iml;
            this.MainTree.Location = new System.Drawing.Point(0, 0);
            this.MainTree.Name = "MainTree";
            this.MainTree.SelectedImageIndex = 0;
            this.MainTree.Size = new System.Drawing.Size(483, 301);
            this.MainTree.TabIndex = 3;
            this.MainTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MainTree_AfterSelect);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InsertMenuItem,
            this.UpdateMenuItem,
            this.DeleteMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(114, 70);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // InsertMenuItem
            // 
            this.InsertMenuItem.Name = "InsertMenuItem";
            this.InsertMenuItem.Size = new System.Drawing.Size(113, 22);
            this.InsertMenuItem.Text = "添加[A]";
            this.InsertMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // UpdateMenuItem
            // 
            this.UpdateMenuItem.Name = "UpdateMenuItem";
            this.UpdateMenuItem.Size = new System.Drawing.Size(113, 22);
            this.UpdateMenuItem.Text = "修改[U]";
            this.UpdateMenuItem.Click += new System.EventHandler(this.UpdateMenuItem_Click);
            // 
            // DeleteMenuItem
            // 
            this.DeleteMenuItem.Name = "DeleteMenuItem";
            this.DeleteMenuItem.Size = new System.Drawing.Size(113, 22);
            this.DeleteMenuItem.Text = "删除[D]";
            this.DeleteMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            // 
            // iml
            // 
            this.iml.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml.ImageStream")));
            this.iml.TransparentColor = System.Drawing.Color.Transparent;
            this.iml.Images.SetKeyName(0, "1.bmp");
            this.iml.Images.SetKeyName(1, "2.bmp");
            this.iml.Images.SetKeyName(2, "3.bmp");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "设计列表(点击右键进行操作)";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripSeparator1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(483, 25);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "删除";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Enabled = false;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(50, 22);
            this.toolStripButton1.Text = "增加(A)";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.Enabled = false;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(50, 22);
            this.toolStripButton2.Text = "修改(U)";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton3.Enabled = false;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(50, 22);
            this.toolStripButton3.Text = "删除(D)";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_Exit);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(483, 30);
            this.panel1.TabIndex = 8;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.MainTree);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 55);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(483, 301);
            this.panel2.TabIndex = 9;
            // 
            // btn_Exit
            // 
            this.btn_Exit.Location = new System.Drawing.Point(170, 11);
            this.btn_Exit.Name = "btn_Exit";
            this.btn_Exit.Size = new System.Drawing.Size(0, 0);
            this.btn_Exit.TabIndex = 10;
            this.btn_Exit.Text = "Exit";
            this.btn_Exit.UseVisualStyleBackColor = true;
            this.btn_Exit.Click += new System.EventHandler(this.btn_Exit_Click);
            // 
            // FormProjectType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Exit;
            this.ClientSize = new System.Drawing.Size(483, 356);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.DesignerMode = true;
            this.GUID = "5c59afb4-f39a-42c9-ae7c-7e4d1a8adf86";
            this.KeyPreview = true;
            this.Name = "FormProjectType";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "工程类别";
            this.Load += new System.EventHandler(this.SystemForm_Load);
            this.contextMenu.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

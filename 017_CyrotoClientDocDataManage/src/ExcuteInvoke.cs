/*
 * Provides the tree-driven actions of a document data client, where every TreeNode.Tag holds a
 * Selection whose TypeFlag (@PCT, @PRJSORT, @TEMPLET, @PUBLICMODE and others) decides which action
 * applies. Copy stores the source node's id, code, text, parent code and contract in protected
 * fields, and Paste reads them back, so Copy must run first and both must get the same contract
 * code. Reads and writes go to back-end assemblies through Agent.CallService, mostly as SQL text
 * built here with values passed through EscapeSql. After a change the tree is refreshed by setting
 * SelectedNode to null and then to a node, which raises AfterSelect again so that
 * treeView1_AfterSelect, when attached, clears and reloads that node's children. A timer-driven
 * Debug loop also repeatedly opens, fills, saves and closes a template editor and logs each run.
 */
namespace Cyroto.Client.Doc.DataManage
{
    #region Using

    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using DataManager;

    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;

    using IS.VELVETO.WinUI.DataExpress.Editors;

    using SheetDesign;
    using SheetDesign.Dialog;

    using Cyroto.Client.BizUI;
    using Cyroto.Client.BizUIS;
    using Cyroto.Client.BizUIS.Dialogs;
    using Cyroto.Clinet.DOC.DesignSheetEx;
    using PublicEnum = Cyroto.Projects.RailwayCell.PublicEnum;
    using Cyroto.Common.BizCommon;
    using Cyroto.Common.ContextCache;
    using Cyroto.Common.Encoder;
    using Cyroto.Services;
    using FormUpdateColName = Cyroto.Projects.RailWay.FormUpdateColName;
    #endregion


    /// <summary>
    /// 实现前端执行实例类
    /// </summary>
    public class ExcuteInvoke
    {
        //工程类别粘贴变量
        /// <summary>
        /// 旧的工程类别编号
        /// </summary>
        protected string CopyNodeCode = "";
        /// <summary>
        /// 旧的工程类别名称
        /// </summary>
        protected string CopyNodeText = "";
        /// <summary>
        /// 旧的工程类别父类编号
        /// </summary>
        protected string ParentCode = "";
        /// <summary>
        /// 旧的工程类别编号
        /// </summary>
        protected string CopyID = "";
        /// <summary>
        /// 操作类型
        /// </summary>
        protected string DoTypeFlag = "";
        /// <summary>
        /// 合同编号
        /// </summary>
        protected string CTCode = "";
        /// <summary>
        /// 是否可以模版模式设计
        /// </summary>
        private bool _AllowTemplateModeUse = true;
        /// <summary>
        /// 被复制的data节点
        /// </summary>
        protected TreeNode CopyedNode;

        /// <summary>
        /// 被复制的sheetmb
        /// </summary>
        protected string CopiedSheetID = "";

        /// <summary>
        /// 被复制的sheetmb
        /// </summary>
        protected string CopiedSheetDesc = "";

        /// <summary>
        /// 被复制的模板管理模板
        /// </summary>
        public string CopiedTemplateID = "";

        /// <summary>
        /// 被复制的模板管理模板
        /// </summary>
        public string CopiedTemplateDesc = "";


        #region Debug
        /// <summary>
        /// Node that each timer tick passes to Debug1; set by Debug.
        /// </summary>
        private TreeNode DebugNode;
        /// <summary>
        /// Run counter written into each debug log line; it rises only after a run saves without an
        /// exception, and the timer stops once it reaches 100000.
        /// </summary>
        private int k = 0;
        /// <summary>
        /// WinForms timer that drives the debug loop; Debug sets its interval and starts it, and
        /// Debug1 stops it at the run limit.
        /// </summary>
        private Timer t = new Timer();
        #endregion

        /// <summary>
        /// Does no work; every field keeps its declared initializer, so copy state starts empty and
        /// AllowTemplateModeUse starts true.
        /// </summary>
        public ExcuteInvoke()
        {
        }

        /// <summary>
        /// Starts the debug loop: every 10000 ms the timer calls Debug1 with this node. Each call
        /// adds one more Tick subscription to the same timer, so after two calls every tick runs
        /// Debug1 twice.
        /// </summary>
        public virtual void Debug(TreeNode Node)
        {
            this.DebugNode = Node;
            this.t.Interval = 10000;
            this.t.Tick += new EventHandler(t_Tick);
            this.t.Start();
        }



        /// <summary>
        /// A WinForms Timer raises Tick on the UI thread, so each Debug1 run blocks the UI until
        /// the editor has been saved and closed.
        /// </summary>
        void t_Tick(object sender, EventArgs e)
        {
            this.Debug1(this.DebugNode);
        }

        /// <summary>
        /// Runs one cycle on a template node: opens a TemplateHeiway editor for the node's
        /// template, fills it from the parent project sort, writes 1 into ten cells, saves through
        /// SaveDebug, closes it and appends a log line. Any exception in the cycle is written to
        /// the same log instead of being thrown, and the editor is always disposed.
        /// </summary>
        public void Debug1(TreeNode Node)
        {

            TemplateHeiway sheetEditor = null;
            try
            {

                TreeNode node = Node;
                sheetEditor = new TemplateHeiway();
                // The cast uses as, so a node without a Selection tag makes the TypeFlag read
                // throw a NullReferenceException; the catch block logs it. Nodes that are not
                // @TEMPLET end the run without logging or counting.
                Selection suSelect = Node.Tag as Selection;
                if (suSelect.TypeFlag != "@TEMPLET")
                {
                    return;
                }
                string ModeID = suSelect.ID;



                sheetEditor.WindowState = FormWindowState.Maximized;
                sheetEditor.ModeText = Node.Text;
                // A template node sits under its project-sort node, which supplies the editor's
                // FromNode, SortCode and SortName.
                TreeNode sheetNode = node.Parent;
                Selection parentSelect = sheetNode.Tag as Selection;
                sheetEditor.FromNode = sheetNode;
                sheetEditor.SortCode = parentSelect.Code;
                sheetEditor.SortName = sheetNode.Text;
                sheetEditor.Compute(ModeID);
                sheetEditor.NewCompute(ModeID);
                // The key is added with null when absent, and the indexer then stores the node, so
                // a later run with the same editor GUID replaces the entry rather than adding it
                // again.
                if (!Cache.CustomCache.Contains(sheetEditor.Cell.GUID + "_TREENODE"))
                {
                    Cache.CustomCache.Add(sheetEditor.Cell.GUID + "_TREENODE", null);
                }
                Cache.CustomCache[sheetEditor.Cell.GUID + "_TREENODE"] = node;
                // Sets cells J10 through S10 of the active sheet, ten cells in row 10, to 1 before
                // saving.
                sheetEditor.Cell.CellActiveSheet.Cells["J10"].Value = 1;
                sheetEditor.Cell.CellActiveSheet.Cells["K10"].Value = 1;
                sheetEditor.Cell.CellActiveSheet.Cells["L10"].Value = 1;
                sheetEditor.Cell.CellActiveSheet.Cells["M10"].Value = 1;
                sheetEditor.Cell.CellActiveSheet.Cells["N10"].Value = 1;
                sheetEditor.Cell.CellActiveSheet.Cells["O10"].Value = 1;
                sheetEditor.Cell.CellActiveSheet.Cells["P10"].Value = 1;
                sheetEditor.Cell.CellActiveSheet.Cells["Q10"].Value = 1;
                sheetEditor.Cell.CellActiveSheet.Cells["R10"].Value = 1;
                sheetEditor.Cell.CellActiveSheet.Cells["S10"].Value = 1;
                sheetEditor.SaveDebug();
                sheetEditor.Close();
                // Log line has the form "<k> -> <local time>" and is appended in UTF-8 to
                // temp\debug.txt under the application's startup folder.
                FileIO.AppendFile(k.ToString() + " -> " + DateTime.Now.ToString() + "\r\n", "utf-8", Application.StartupPath + "\\temp\\debug.txt");
                k++;
                // k is incremented only on this success path; a failed run logs with the same k
                // and does not count toward the limit.
                if (k >= 100000)
                {
                    t.Stop();
                }
            }
            catch (Exception ex)
            {
                // Same log file as a successful run, with the exception's full text added after
                // the time.
                FileIO.AppendFile(k.ToString() + " -> " + DateTime.Now.ToString() + " -> " + ex.ToString() + "\r\n", "utf-8", Application.StartupPath + "\\temp\\debug.txt");
            }
            finally
            {
                // sheetEditor stays null only if the TemplateHeiway constructor itself threw.
                if (sheetEditor != null)
                {
                    sheetEditor.Dispose();
                }
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside a '...' SQL literal; for example
            // it's becomes it''s. A null value returns null, which string concatenation then adds
            // as empty text.
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// 复制工程类别节点
        /// </summary>
        /// <param name="SelectedNode"></param>
        /// <param name="CopyDataID"></param>
        public virtual void Copy(TreeNode SelectedNode, out string CopyDataID, string CTCode)
        {

            // The out value is set first, so a rejected node returns an empty id.
            CopyDataID = "";
            // The contract code is stored even when the node is rejected below, while the other
            // copy fields keep whatever an earlier Copy stored.
            this.CTCode = CTCode;
            TreeNode selectNode = SelectedNode;
            Selection suSelect = (Selection)selectNode.Tag;
            // Only project-sort and template nodes can be copied; any other type shows a warning
            // and leaves the copy fields unchanged.
            if (suSelect.TypeFlag == "@PRJSORT" || suSelect.TypeFlag == "@TEMPLET")
            {
                CopyID = suSelect.ID;
                CopyDataID = CopyID;
                CopyNodeCode = suSelect.Code;
                CopyNodeText = selectNode.Text;
                // The copied node must have a parent whose Tag is a Selection; its code becomes
                // ParentCode, which Paste compares against the target for project-sort copies.
                Selection parentSelect = (Selection)selectNode.Parent.Tag;
                ParentCode = parentSelect.Code;
                CopyedNode = SelectedNode;
                DoTypeFlag = suSelect.TypeFlag;
            }
            else
            {

                FrameManager.ShowWarning("只有工程类别和模板节点才能复制。");
            }
        }


        /// <summary>
        /// 粘贴模板
        /// </summary>
        /// <param name="CopyTempletID">模板ID</param>
        /// <returns></returns>
        public virtual int PasteTemplet(string CopyTempletID)
        {

            // Returns 1 for any template id and changes no state.
            return 1;
        }

        /// <summary>
        /// 粘贴工程类别节点
        /// </summary>
        /// <param name="SelectedNode"></param>
        public virtual void Paste(TreeNode SelectedNode, string CTCode)
        {
            // The contract passed here must equal the one Copy stored, so pasting under another
            // contract is refused.
            if (this.CTCode!=CTCode)
            {
                FrameManager.ShowWarning("不能跨合同粘贴。");
                return;
            }
            // An empty CopyNodeCode means no node has been accepted by Copy since construction.
            if (CopyNodeCode == "")
            {
                FrameManager.ShowWarning("尚未拷贝，不能粘贴。");
                return;
            }
            TreeNode selectNode = SelectedNode;
            Selection suSelect = (Selection)selectNode.Tag;
            // Only a project-sort node can receive a paste; the copied type then decides which
            // paste runs.
            if (suSelect.TypeFlag == "@PRJSORT")
            {
                //与工程类别节点有关
                string ToParentCode = suSelect.Code;
                string ToParentText = SelectedNode.Text;
                // A copied project sort can be pasted only onto the node whose code equals the
                // source's parent code; for example a sort copied from under 01 can be pasted only
                // by selecting 01 itself.
                if (DoTypeFlag == "@PRJSORT")
                {
                    if (ParentCode != ToParentCode)
                    {
                        FrameManager.ShowWarning("只能在同一目录下复制和粘贴。");
                        return;
                    }
                    PasteProjectSort(CopyNodeCode, ParentCode, SelectedNode, CTCode);
                }
                // A copied template can be pasted under any project sort of the same contract,
                // with no parent check.
                if (DoTypeFlag == "@TEMPLET")
                {
                    PasteTemplate(CopyID, SelectedNode);
                }

            }
            else
            {
                FrameManager.ShowWarning("只有选中工程类别节点中才能粘贴。");
            }
        }
        /// <summary>
        /// 复制工程类别及原来的合同(暂时在模板中使用)
        /// </summary>
        /// <param name="CopyNodeCode"></param>
        /// <param name="ParentCode"></param>
        /// <param name="SelectedNode"></param>
        /// <param name="CTCode"></param>
        public virtual void PasteProjectSort(string CopyNodeCode, string ParentCode, TreeNode SelectedNode, string CTCode)
        {

            TreeNode selectNode = SelectedNode;
            Selection suSelect = (Selection)selectNode.Tag;
            string ToParentCode = suSelect.Code;
            string ToParentText = SelectedNode.Text;
            // Fetches the copied sort and every sort in the contract whose code starts with its
            // code, which covers the whole subtree; ordering by CODE puts the copied node itself,
            // whose code is a prefix of the others, in the first row.
            string GetTreeDataSql = " select BIZ_CDS_PRJSORT.ID,BIZ_CDS_PRJSORT.CODE from " +
               "  BIZ_CDS_PRJSORT,BIZ_CDR_CTITEM where" +
               "  BIZ_CDS_PRJSORT.CODE = BIZ_CDR_CTITEM.PRJSORT AND " +
               "  BIZ_CDS_PRJSORT.CODE like '" + EscapeSql(CopyNodeCode) +
               "%'  AND BIZ_CDR_CTITEM.CTNUM = '" + EscapeSql(CTCode) + "' ORDER BY BIZ_CDS_PRJSORT.CODE";
            DataSet dsSource = (DataSet)
              Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new Object[] { GetTreeDataSql });

            Boolean isOk = false;
            // The new root code comes from BizCommon.GetCodeColNextCode for the target's code;
            // isOk is filled by that call but not read here.
            string ToParentCode1 = BizCommon.GetCodeColNextCode("BIZ_CDS_PRJSORT", "CODE", ToParentCode, ref isOk);

            for (int i = 0; i < dsSource.Tables[0].Rows.Count; i++)
            {
                string CopyCode = dsSource.Tables[0].Rows[i]["CODE"].ToString();
                string CopyID = dsSource.Tables[0].Rows[i]["ID"].ToString();
                // Each new code is ToParentCode1 followed by the part of the old code past
                // ToParentCode1's length. For example, with ToParentCode1 0103, old 0102 becomes
                // 0103 and old 010205 becomes 010305. Every copied code must be at least as long
                // as ToParentCode1, or Substring throws.
                int OldLength = ToParentCode1.Length;
                //把旧的工程类别的父类的编号，替代成现在选中的编号
                string NewCode = ToParentCode1 + CopyCode.Substring(OldLength, CopyCode.Length - OldLength);
                string CopyText = "";
                // Only the first row, the copied root, asks for a name; cancelling there returns
                // before any paste call, so nothing is pasted. Later rows pass an empty name.
                if (i == 0)
                {
                    NameDialog pDialog = new NameDialog();
                    pDialog.textBox.Text = CopyNodeText;
                    pDialog.ShowDialog();
                    if (pDialog.DialogResult == DialogResult.OK)
                    {
                        CopyText = pDialog.textBox.Text;
                    }
                    else
                    {
                        return;
                    }
                }
                // The service result is not checked, so a failed row does not stop the following
                // rows.
                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "NewPastePrjSortNode", new Object[] { CopyCode, NewCode, CopyText, CTCode });
            }
            // Clearing and resetting the selection raises AfterSelect again so the pasted nodes
            // are loaded under the target.
            SelectedNode.TreeView.SelectedNode = null;
            SelectedNode.TreeView.SelectedNode = selectNode;
        }

        /// <summary>
        /// 粘贴模板
        /// </summary>
        /// <param name="SelectedNode"></param>
        public virtual void PasteTemplate(string TemplateID, TreeNode SelectedNode)
        {

            TreeNode selectNode = SelectedNode;
            Selection suSelect = (Selection)selectNode.Tag;
            string ToParentCode = suSelect.Code;
            // Sends the template id and the target sort's code to the back end; the result is not
            // checked before the target is reselected.
            Object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "PasteTemplate", new object[] { TemplateID, ToParentCode });
            SelectedNode.TreeView.SelectedNode = null;
            SelectedNode.TreeView.SelectedNode = selectNode;
        }

        /// <summary>
        /// 单个重命名
        /// </summary>
        /// <param name="SelectedNode"></param>
        public virtual void ReName(TreeNode SelectedNode)
        {
            if (SelectedNode == null)
            {
                return;
            }

            Selection suSelect = (Selection)SelectedNode.Tag;
            if (suSelect == null)
            {
                return;
            }
            // Flag must hold a decimal index into the DataRow array stored in the Selection's Tag;
            // a non-numeric Flag throws FormatException and an out-of-range one throws
            // IndexOutOfRangeException.
            int idx = int.Parse(suSelect.Flag);
            DataRow[] rows = (DataRow[])suSelect.Tag;
            DataRow row = rows[idx];

            // The row's REFCOL and DESCCOL decide where the name is stored: a REFCOL containing a
            // dot is renamed through its reference expression, and otherwise DESCCOL is used
            // directly as table.column.
            string refCol = row["REFCOL"].ToString();
            string descCol = row["DESCCOL"].ToString();

            if (refCol.IndexOf('.') != -1)
            {
                ReNameByRefCol(refCol, SelectedNode.Text, suSelect.ID, SelectedNode);
            }
            else
            {
                ReNameByDescCol(descCol, SelectedNode.Text, suSelect.ID, SelectedNode);
            }
            //刷新树
            TreeNode parentNode = SelectedNode.Parent;
            SelectedNode.TreeView.SelectedNode = null;
            SelectedNode.TreeView.SelectedNode = parentNode;
        }
        /// <summary>
        /// 使用列修改的节点名称
        /// </summary>
        /// <param name="RefCol"></param>
        /// <param name="str_ColDesc">老名称</param>
        /// <param name="str_Id">表ID</param>
        /// <param name="tn"></param>
        public virtual void ReNameByRefCol(string RefCol, string str_ColDesc, string str_Id, TreeNode tn)
        {
            //将refcol拆分
            string[] strTable = RefCol.Split('.');
            // RefCol must be table.column; the two parts look up a reference expression, and the
            // table and column in its REFDISP element are the ones updated. For example, a REFDISP
            // of T.NAME updates column NAME of table T.
            string statRefCol = BizCommon.GetColRefExp(strTable[0], strTable[1]);
            string refCol = XmlCoder.GetFistNodeInnerText(statRefCol, "REFCOL");
            string refdisp = XmlCoder.GetFistNodeInnerText(statRefCol, "REFDISP");
            string tb = refdisp.Split('.')[0].Trim();
            string col = refdisp.Split('.')[1].Trim();

            FormUpdateColName frmUpdateColName = new FormUpdateColName(str_ColDesc);
            if (frmUpdateColName.ShowDialog() == DialogResult.OK)
            {
                //生成修改语句


                string sql = "UPDATE " + tb + " set " + col + " = '" + EscapeSql(frmUpdateColName.txb_Name.Text.Trim()) + "'  WHERE ID = '" + EscapeSql(str_Id) + "'";
                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new Object[] { sql });

                // The service result is parsed as a row count, and only exactly 1 counts as
                // success; the node text changes only then, so a failed update leaves the tree
                // showing the old name.
                if (int.Parse(obj.ToString()) != 1)
                {

                    FrameManager.ShowWarning("描述修改不成功！");
                }
                else
                {
                    tn.Text = frmUpdateColName.txb_Name.Text.Trim();
                }
            }
        }

        /// <summary>
        /// 根据描述字段重命名节点
        /// </summary>
        /// <param name="DescCol">字段</param>
        /// <param name="str_ColDesc">老名称</param>
        /// <param name="str_Id">表ID</param>
        /// <param name="tn"></param>
        public virtual void ReNameByDescCol(string DescCol, string str_ColDesc, string str_Id, TreeNode tn)
        {
            // DescCol must contain a dot; without one the [1] index throws before any dialog
            // appears.
            string tb = DescCol.Split('.')[0].Trim();
            string col = DescCol.Split('.')[1].Trim();
            FormUpdateColName frmUpdateColName = new FormUpdateColName(str_ColDesc);
            if (frmUpdateColName.ShowDialog() == DialogResult.OK)
            {
                //生成修改语句


                string sql = "UPDATE " + tb + " set " + col + " = '" + EscapeSql(frmUpdateColName.txb_Name.Text.Trim()) + "' WHERE  ID ='" + EscapeSql(str_Id) + "'";
                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new Object[] { sql });

                // As in ReNameByRefCol, only a count of exactly 1 updates the node text.
                if (int.Parse(obj.ToString()) != 1)
                {
                    FrameManager.ShowWarning("描述修改不成功！");
                }
                else
                {
                    tn.Text = frmUpdateColName.txb_Name.Text.Trim();
                }
            }
        }
        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="Selected"></param>
        public virtual void DelTemlate(TreeNode Selected)
        {
            if (Selected == null)
            {
                return;
            }
            // Two confirmations are required; answering No to either leaves everything unchanged.
            if (MessageBox.Show("您要删除\"" + Selected.Text + "\"吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            // For template nodes loaded by treeView1_AfterSelect this ID is the BIZ_CDR_PRJMODEUSE
            // row id, not the template's own id.
            Selection suSelect = (Selection)Selected.Tag;
            string TemlateID = suSelect.ID;
            if (MessageBox.Show("如果删除\"" + Selected.Text + "\"模版，所有与之有关的数据也将删除，确定要删除吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            //删除数据信息
            DataTable dtCol = (DataTable)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataTable", new object[] { "select ID from BIZ_CDR_PRJDATA where SCPT = '" + EscapeSql(TemlateID) + "'" }) as DataTable;
            for (int i = 0; i < dtCol.Rows.Count; i++)
            {
                string ColValue = dtCol.Rows[i]["id"].ToString();
                this.Delete(ColValue);
                Agent.CallService("Cyroto.BO.LoginBO.dll", "SetDataZero", new object[] { "BIZ_CDR_PRJDATA", "CONTENT", ColValue, "txt" });
            }
            //删除使用记录
            string sqlUseRecord = "delete from BIZ_CDR_PRJMODEUSE where ID='" + EscapeSql(TemlateID) + "'";
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sqlUseRecord });
            // Reselecting the parent reloads its children, so the deleted node drops out of the
            // tree.
            TreeNode ParentNode = Selected.Parent;
            Selected.TreeView.SelectedNode = null;
            Selected.TreeView.SelectedNode = ParentNode;
        }


        /// <summary>
        /// Deletes a template by its BIZ_CDR_PRJMODE id, with every data row and usage record that
        /// points to it, after one confirmation. The outcome is reported through bln_Sign, not a
        /// return value: false when the user answers No, true once the commands have been sent,
        /// whatever the service returned.
        /// </summary>
        public virtual void DelTrueTemlate(string TemplateID)
        {
            string TemlateID = TemplateID;
            if (MessageBox.Show("如果删该模版吗？所有与之有关的数据也将删除，确定要删除吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                bln_Sign = false;
                return;
            }
            //删除数据信息
            DataTable dtCol = (DataTable)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataTable", new object[] { "select ID from BIZ_CDR_PRJDATA where PRJMODE = '" + EscapeSql(TemlateID) + "'" }) as DataTable;
            for (int i = 0; i < dtCol.Rows.Count; i++)
            {
                string ColValue = dtCol.Rows[i]["id"].ToString();
                this.Delete(ColValue);
                Agent.CallService("Cyroto.BO.LoginBO.dll", "SetDataZero", new object[] { "BIZ_CDR_PRJDATA", "CONTENT", ColValue, "txt" });
            }

            // Usage records are deleted before the template row, both in one ExcuteCommands call.
            string[] sql = new string[] { "delete from BIZ_CDR_PRJMODEUSE where PRJMODE='" + EscapeSql(TemlateID) + "'", "delete from BIZ_CDR_PRJMODE where ID='" + EscapeSql(TemlateID) + "'" };
            object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { sql });
            bln_Sign = true;
        }

        /// <summary>
        /// Result of the latest DelTrueTemlate call, read by DelMode right after that call to
        /// decide whether to remove the tree node.
        /// </summary>
        protected bool bln_Sign = false;


        /// <summary>
        /// 删除模板数据
        /// </summary>
        /// <param name="DataID"></param>
        public virtual void Delete(String DataID)
        {
            // Removes the data row and the rows in three other tables that reference it through
            // OFDATA or DATAID, all in one ExcuteCommands call; the returned counts are not
            // checked.
            string[] DelSql = new string[]{
											  "delete from BIZ_CDR_PRJDATA where ID='"+EscapeSql(DataID)+"'",
											  "delete from BIZ_SYS_SHEETCELL where OFDATA='"+EscapeSql(DataID)+"'",
											  "delete from BIZ_CDR_DATASIGN where OFDATA='"+EscapeSql(DataID)+"'",
                                              "delete from BIZ_CDR_OUTVIEWDATA where DATAID='"+EscapeSql(DataID)+"'"
										  };
            int[] Dcount = (int[])Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new Object[] { DelSql });
        }

        /// <summary>
        /// Adds a usage record linking the template of FromNode to the project sort at ToNode. The
        /// sort is ToNode itself, or the parent of ToNode when a template node is the drop target.
        /// DlgSaveBasic shows only the MODE column and saves the hidden columns given in
        /// hstNotDisp.
        /// </summary>
        public virtual void SaveTemlateBySheet(TreeNode ToNode, TreeNode FromNode)
        {
            Selection FromSelect = (Selection)FromNode.Tag;
            Selection ToSelect = (Selection)ToNode.Tag;
            // Both casts come first; a null Tag casts to null without error and ends the method
            // here.
            if (FromSelect == null || ToSelect == null)
            {
                return;
            }
            string ModeID = FromSelect.ID;
            string ParCode = "";
            string ParValue = "";
            // A target that is neither a project sort nor a template leaves ParCode and ParValue
            // empty.
            if (ToSelect.TypeFlag == "@PRJSORT")
            {
                ParCode = ToSelect.Code;
                ParValue = ToNode.Text;
            }
            if (ToSelect.TypeFlag == "@TEMPLET")
            {
                Selection ParentSelect = (Selection)ToNode.Parent.Tag;
                ParCode = ParentSelect.Code;
                ParValue = ToNode.Parent.Text;
            }
            DlgSaveBasic Dialog = new DlgSaveBasic();
            Dialog.IsRunDialog = true;
            Dialog.TableName = "BIZ_CDR_PRJMODEUSE";
            StringCollection DisPlayColls = new StringCollection();
            DisPlayColls.AddRange(new string[] { "Mode" });
            Dialog.DisplayColumns = DisPlayColls;
            Boolean isOk = false;
            // The usage record's CODE is the next code from BizCommon.GetCodeColNextCode with an
            // empty parent code; isOk is not read.
            string Code = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJMODEUSE", "CODE", "", ref isOk);
            Hashtable hstNotDisp = new Hashtable();
            hstNotDisp.Add("ID", Guid.NewGuid().ToString());
            hstNotDisp.Add("SCUS", ClientLoginInfos.ClientLoginInfo.UserName);
            hstNotDisp.Add("SCST", BizCommon.GetLocalSite());
            hstNotDisp.Add("SCSV", 0);
            hstNotDisp.Add("SCTS", DateTime.Now);
            hstNotDisp.Add("CROSHSFML", "");
            hstNotDisp.Add("VIEWDLL", "Cyroto.Client.Doc.DataManage.dll");
            hstNotDisp.Add("VIEWCLASS", "Cyroto.Client.Doc.DataManage.TemplateHeiway");
            // Project, department and contract codes are found by BizCommon.GetNodeCode from the
            // ancestor nodes tagged @PRJ, @DEP and @PCT.
            hstNotDisp.Add("OFPRJITEM", BizCommon.GetNodeCode(ToNode, "@PRJ"));
            hstNotDisp.Add("OFDEP", BizCommon.GetNodeCode(ToNode, "@DEP"));
            hstNotDisp.Add("CTNUM", BizCommon.GetNodeCode(ToNode, "@PCT"));
            hstNotDisp.Add("CODE", Code);
            hstNotDisp.Add("PRJSORT", ParCode);
            hstNotDisp.Add("SCPT", '1');
            // PRJMODE links the new usage record to the dragged template's id.
            hstNotDisp.Add("PRJMODE", ModeID);
            Dialog.NotDispColNameAndValue = hstNotDisp;
            DataTable dt = new DataTable();
            dt.Columns.Add("ColName", typeof(string));
            dt.Columns.Add("DislayText", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            DataRow rowMode = dt.NewRow();
            // The only visible row is MODE, with the dragged node's text as both the shown text
            // and the initial value.
            rowMode.ItemArray = new string[] { "MODE", FromNode.Text, FromNode.Text };
            dt.Rows.Add(rowMode);
            // After a successful save the project sort that now holds the record is reselected so
            // its template children reload; a cancelled dialog leaves the tree untouched.
            if (Dialog.ShowDialogEx(dt) == DialogResult.OK)
            {
                if (ToSelect != null)
                {
                    if (ToSelect.TypeFlag == "@PRJSORT")
                    {
                        TreeNode selectNode = ToNode;
                        ToNode.TreeView.SelectedNode = null;
                        ToNode.TreeView.SelectedNode = selectNode;
                    }
                    if (ToSelect.TypeFlag == "@TEMPLET")
                    {
                        TreeNode parentNode = ToNode.Parent;
                        ToNode.TreeView.SelectedNode = null;
                        ToNode.TreeView.SelectedNode = parentNode;
                    }
                }
            }
        }


        /// <summary>
        /// Handles drops that come from another tree: only a template node dropped on a
        /// project-sort or template node is saved, through SaveTemlateBySheet. Drops within the
        /// same tree are ignored here.
        /// </summary>
        public virtual void TreeView_DragDrop(
            object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only a TreeNode payload is handled; any other dragged data is ignored.
            if (e.Data.GetDataPresent(
                "System.Windows.Forms.TreeNode", false))
            {
                TreeNode DestinationNode;

                // Retrieve the client coordinates of the drop location.
                Point targetPoint =
                    ((TreeView)sender).PointToClient(new Point(e.X, e.Y));

                // Retrieve the node at the drop location.
                DestinationNode = ((TreeView)sender).GetNodeAt(targetPoint);

                // Retrieve the node that was dragged.
                TreeNode NewNode = (TreeNode)e.Data.GetData(
                    "System.Windows.Forms.TreeNode");
                // A drop on empty space has no node at that point and is ignored.
                if (DestinationNode == null)
                {
                    return;
                }
                if (DestinationNode.TreeView != NewNode.TreeView)
                {
                    object DestinationNodeTag = DestinationNode.Tag;
                    if (DestinationNodeTag == null)
                    {
                        return;
                    }
                    Selection west_RegionSelect = (Selection)DestinationNodeTag;
                    // Any other target type only gets a warning, and nothing is saved.
                    if (west_RegionSelect.TypeFlag == "@PRJSORT" || west_RegionSelect.TypeFlag == "@TEMPLET")
                    {
                        SaveTemlateBySheet(DestinationNode, NewNode);
                    }
                    else
                    {
                        MessageBox.Show("只能把表单拖放到工程类别之下。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }
        /// <summary>
        /// Accepts every drag over the tree as a copy, without checking the payload.
        /// </summary>
        public virtual void TreeView_DragEnter(object sender,
            System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }
        /// <summary>
        /// Starts a copy drag only for template nodes; nodes without a tag and nodes of other types
        /// cannot be dragged through this handler.
        /// </summary>
        public virtual void TreeView_ItemDrag(object sender,
            System.Windows.Forms.ItemDragEventArgs e)
        {
            TreeNode Selected = e.Item as TreeNode;
            object SelectType = Selected.Tag;
            if (SelectType == null)
            {
                return;
            }
            Selection tag = (Selection)SelectType;
            if (tag.TypeFlag != "@TEMPLET")
            {
                return;
            }
            if (Selected.TreeView != null)
            {
                Selected.TreeView.DoDragDrop(e.Item, DragDropEffects.Copy);
            }
        }
        /// <summary>
        /// Reloads the children of the selected node: project sorts under a contract or sort node,
        /// then template usage records under a sort node. Every action in this class that clears
        /// and resets SelectedNode depends on this handler to redraw the tree.
        /// </summary>
        public virtual void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            TreeNode n = e.Node;
            if (n == null)
            {
                return;
            }
            if (n.Tag == null)
            {
                return;
            }
            // The exact type check means a Tag whose type derives from Selection is skipped.
            if (n.Tag.GetType() != typeof(Selection))
            {
                return;
            }
            Selection Select = n.Tag as Selection;
            // PrjCode is the selected node's own code; the other three codes come from its @PRJ,
            // @DEP and @PCT ancestors.
            string PrjCode = Select.Code;
            string PrjCode1 = BizCommon.GetNodeCode(n, "@PRJ");
            string DepCode = BizCommon.GetNodeCode(n, "@DEP");
            string CTCode = BizCommon.GetNodeCode(n, "@PCT");
            //合同段、工程划分的下级由本方法载入，先清掉树定义已载入的下级，免得重复
            if (Select.TypeFlag == "@PCT" || Select.TypeFlag == "@PRJSORT")
                n.Nodes.Clear();
            //递归实例方法
            LeftTreeAddPrjUserSite(n, 0, PrjCode1, DepCode, CTCode);

            //递归实例方法
            LeftTreeAddPrjToPrj(n, 0, PrjCode1, DepCode, CTCode);
            // Template children exist only under project sorts, so the usage-record query runs
            // only for @PRJSORT nodes.
            if (Select.TypeFlag != "@PRJSORT")
            {
                return;
            }
            //查询SQL
            string ReSql = " select ID,SCST,CODE,PRJSORT,SCDL,DISPORDER,MODE,VIEWTYPE,PRJMODE from" +
                "  BIZ_CDR_PRJMODEUSE where" +
                "  PRJSORT = '" + EscapeSql(PrjCode) +
                "' AND   OFDEP = '" + EscapeSql(DepCode) +
                "' AND OFPRJITEM = '" + EscapeSql(PrjCode1) +
                "' AND  CTNUM = '" + EscapeSql(CTCode) +
                "' order by  DISPORDER,CODE";
            DataTable Result = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { ReSql });
            if (Result == null)
            {
                FrameManager.ShowWarning("向工程类别中添加Sheet时获取表为null");
                return;
            }
            foreach (DataRow row in Result.Rows)
            {
                // Each usage record becomes a template node titled with its MODE and carrying its
                // own ID; PRJMODE, the template's id, goes into Value5.
                TreeNode ChildNode = new TreeNode(row["MODE"].ToString(), 2, 2);
                Selection Child_Select = new Selection();
                Child_Select.TypeFlag = "@TEMPLET";
                Child_Select.ID = row["ID"].ToString();
                Child_Select.Value1 = row["SCST"].ToString();
                Child_Select.Value = row["CODE"].ToString();
                Child_Select.Code = row["CODE"].ToString();
                Child_Select.Text = row["PRJSORT"].ToString();
                Child_Select.Value2 = row["SCDL"].ToString();
                Child_Select.Value3 = row["DISPORDER"].ToString();
                Child_Select.Value4 = "false";
                Child_Select.Value5 = row["PRJMODE"].ToString();
                Child_Select.Flag = "5";
                ChildNode.ForeColor = Color.DarkBlue;
                ChildNode.ImageIndex = 2;
                ChildNode.SelectedImageIndex = 2;
                ChildNode.Tag = Child_Select;
                n.Nodes.Add(ChildNode);
            }
        }


        /// <summary>
        /// 根据站点类型遍历工程类别
        /// </summary>
        /// <param name="UserSiteType">0表示遍历我的工程类别，1表示遍历公共工程类别</param>
        /// <param name="prjCode">程项目编号</param>
        /// <param name="depCode">部门编号</param>
        /// <param name="ctCode">合同编号</param>
        public void LeftTreeAddPrjUserSite(TreeNode clickNode, int UserSiteType, string prjCode, string depCode, string ctCode)
        {
            // Loads the top-level project sorts under a contract node; other node types are
            // ignored.
            if (clickNode == null)
                return;
            Selection select = clickNode.Tag as Selection;
            if (select == null)
                return;
            if (select.TypeFlag != "@PCT")
                return;

            // Sorts whose code is no longer than the level-1 code length are loaded; for example,
            // with a level-1 length of 2, codes 01 and 02 load while 0101 does not.
            int codeStrLength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 1);

            #region 查询SQL
            string prjSortSql = "select * from BIZ_CDS_PRJSORT where   SCSV =" + UserSiteType +
                "  and OFPRJITEM ='" + EscapeSql(prjCode) +
                "'  and OFDEP ='" + EscapeSql(depCode) +
                "'  and CTNUM ='" + EscapeSql(ctCode) +
                "'  and {fn length(CODE)}<=" + codeStrLength.ToString() +
                "  order by DISPORDER,CODE ";
            #endregion
            DataTable dtResult = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { prjSortSql });
            // A null table shows a warning and ends the method; an empty table adds no nodes and
            // skips the handler wiring in the loop.
            if (dtResult == null)
            {
                FrameManager.ShowWarning("向工程类别中添加Sheet时获取表为null");
            }
            if (dtResult == null)
                return;
            foreach (DataRow row in dtResult.Rows)
            {
                // The image index set here is overwritten below, so sort nodes show image 0, and
                // image 1 when selected.
                TreeNode childNode = new TreeNode(row["PRJSORT"].ToString(), 5, 5);
                #region 创建一个节点并且为节点配置相应的属性
                Selection PrjSelect = new Selection();
                PrjSelect.TypeFlag = "@PRJSORT";
                PrjSelect.ID = row["ID"].ToString();
                PrjSelect.Value1 = row["SCST"].ToString();
                PrjSelect.Code = row["CODE"].ToString();
                PrjSelect.Value = row["CODE"].ToString();
                PrjSelect.Text = row["PRJSORT"].ToString();
                PrjSelect.Value2 = row["SCDL"].ToString();
                PrjSelect.Value3 = row["DISPORDER"].ToString();
                PrjSelect.Value4 = "false";
                childNode.Tag = PrjSelect;
                childNode.ForeColor = Color.DarkBlue;
                childNode.ImageIndex = 0;
                childNode.SelectedImageIndex = 1;
                clickNode.Nodes.Add(childNode);
                #endregion

                #region 模板模式
                // Each handler is removed before being added, so it stays attached exactly once
                // however many rows or calls pass through here.
                if (this.AllowTemplateModeUse)
                {
                    clickNode.TreeView.AllowDrop = true;
                    clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(this.TreeView_ItemDrags);
                    clickNode.TreeView.DragEnter -= new DragEventHandler(this.TreeView_DragEnters);
                    clickNode.TreeView.DragDrop -= new DragEventHandler(this.TreeView_DragDrops);

                    clickNode.TreeView.ItemDrag += new ItemDragEventHandler(this.TreeView_ItemDrags);
                    clickNode.TreeView.DragEnter += new DragEventHandler(this.TreeView_DragEnters);
                    clickNode.TreeView.DragDrop += new DragEventHandler(this.TreeView_DragDrops);
                }
                #endregion
            }
        }
        /// <summary>
        /// 根据工程类别遍历工程类别
        /// </summary>
        /// <param name="clickNode"></param>
        /// <param name="UserSiteType"></param>
        /// <param name="prjCode"></param>
        /// <param name="depCode"></param>
        /// <param name="ctCode"></param>
        public void LeftTreeAddPrjToPrj(TreeNode clickNode, int UserSiteType, string prjCode, string depCode, string ctCode)
        {
            if (clickNode == null)
                return;
            Selection select = clickNode.Tag as Selection;
            if (select == null)
                return;
            // Loads the next level of sorts under a project-sort node; other node types are
            // ignored.
            if (select.TypeFlag != "@PRJSORT")
                return;
            //获取编号本级和下级长度
            bool isBetter = false;
            // BizCommon.GetCodeLevel returns the level of the node's code and sets isBetter.
            int curLevel = BizCommon.GetCodeLevel("BIZ_CDS_PRJSORT", "CODE", select.Code, ref isBetter);
            //当前级
            int curLength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", curLevel);
            int codeStrLength = -1;
            // A positive level without isBetter loads the next level down; a negative level
            // without isBetter loads level 1; level 0 or isBetter set loads nothing and skips the
            // handler wiring.
            if (curLevel > 0 && !isBetter)
            {
                //往下兄弟层级
                codeStrLength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", curLevel + 1);
            }
            else if (curLevel < 0 && !isBetter)
            {
                //往下兄弟层级
                codeStrLength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 1);
            }
            else
            {
                return;
            }


            #region 查询SQL
            // Children are the sorts whose code starts with the node's code and has exactly the
            // next level's length; for example, under 01 with a next-level length of 4, 0101 and
            // 0102 load but 010101 does not.
            string prjSortSql = " select * from BIZ_CDS_PRJSORT where  SCSV =" + UserSiteType +
                "    and OFPRJITEM ='" + EscapeSql(prjCode) +
                "'  and OFDEP ='" + EscapeSql(depCode) +
                "'  and CTNUM ='" + EscapeSql(ctCode) +
                "'  and {fn length(CODE)}=" + codeStrLength.ToString() +
                " and  Code like '" + EscapeSql(select.Code) +
                "%' order by DISPORDER,CODE";
            #endregion
            DataTable dtResult = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { prjSortSql });
            if (dtResult == null)
            {
                FrameManager.ShowWarning("向工程类别中添加Sheet时获取表为null");
            }
            if (dtResult == null)
                return;
            foreach (DataRow row in dtResult.Rows)
            {
                TreeNode childNode = new TreeNode(row["PRJSORT"].ToString(), 2, 2);
                #region 创建一个节点并且为节点配置相应的属性
                Selection PrjSelect = new Selection();
                PrjSelect.TypeFlag = "@PRJSORT";
                PrjSelect.ID = row["ID"].ToString();
                PrjSelect.Value1 = row["SCST"].ToString();
                PrjSelect.Code = row["CODE"].ToString();
                PrjSelect.Value = row["CODE"].ToString();
                PrjSelect.Text = row["PRJSORT"].ToString();
                PrjSelect.Value2 = row["SCDL"].ToString();
                PrjSelect.Value3 = row["DISPORDER"].ToString();
                PrjSelect.Value4 = "false";
                childNode.ForeColor = Color.DarkBlue;
                childNode.ImageIndex = 0;
                childNode.SelectedImageIndex = 1;
                childNode.Tag = PrjSelect;
                clickNode.Nodes.Add(childNode);

                #endregion
            }
            #region 模板模式
            // Unlike LeftTreeAddPrjUserSite, the handlers are wired after the loop, so this also
            // happens when no child rows were found.
            if (this.AllowTemplateModeUse)
            {
                clickNode.TreeView.AllowDrop = true;
                clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(this.TreeView_ItemDrags);
                clickNode.TreeView.DragEnter -= new DragEventHandler(this.TreeView_DragEnters);
                clickNode.TreeView.DragDrop -= new DragEventHandler(this.TreeView_DragDrops);

                clickNode.TreeView.ItemDrag += new ItemDragEventHandler(this.TreeView_ItemDrags);
                clickNode.TreeView.DragEnter += new DragEventHandler(this.TreeView_DragEnters);
                clickNode.TreeView.DragDrop += new DragEventHandler(this.TreeView_DragDrops);
            }
            #endregion
        }

        /// <summary>
        /// 是否可以模版模式设计
        /// </summary>
        public bool AllowTemplateModeUse
        {
            // Decides whether the two loaders attach the same-tree move handlers; the field
            // defaults to true.
            get
            {
                return this._AllowTemplateModeUse;
            }
            set
            {
                this._AllowTemplateModeUse = value;
            }
        }


        /// <summary>
        /// Starts a move drag for template and project-sort nodes; TreeView_DragEnters then shows
        /// Move, and TreeView_DragDrops reorders the nodes within the same tree.
        /// </summary>
        private void TreeView_ItemDrags(object sender,
            System.Windows.Forms.ItemDragEventArgs e)
        {
            TreeNode Selected = e.Item as TreeNode;
            object SelectType = Selected.Tag;
            if (SelectType == null)
            {
                return;
            }
            Selection tag = (Selection)SelectType;
            if (tag.TypeFlag != "@TEMPLET" && tag.TypeFlag != "@PRJSORT")
            {
                return;
            }
            if (Selected.TreeView != null)
            {
                Selected.TreeView.DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void TreeView_DragEnters(object sender,
            System.Windows.Forms.DragEventArgs e)
        {
            // Shows Move when the drag source allows it and Copy otherwise, so drags started by
            // TreeView_ItemDrag still show Copy.
            e.Effect = (e.AllowedEffect & DragDropEffects.Move) != 0 ? DragDropEffects.Move : DragDropEffects.Copy;
        }

        private void TreeView_DragDrops(object sender,
            System.Windows.Forms.DragEventArgs e)
        {
            // Handles only drops within the same tree, and chooses the reorder by the target
            // node's type alone.
            if (e.Data.GetDataPresent(
                "System.Windows.Forms.TreeNode", false))
            {
                TreeNode DestinationNode;

                // Retrieve the client coordinates of the drop location.
                Point targetPoint =
                    ((TreeView)sender).PointToClient(new Point(e.X, e.Y));

                // Retrieve the node at the drop location.
                DestinationNode = ((TreeView)sender).GetNodeAt(targetPoint);

                // Retrieve the node that was dragged.
                TreeNode NewNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                if (DestinationNode == null)
                {
                    return;
                }
                if (DestinationNode.TreeView == NewNode.TreeView)
                {
                    object DestinationNodeTag = DestinationNode.Tag;
                    if (DestinationNodeTag == null)
                    {
                        return;
                    }
                    Selection TargetSelect = (Selection)DestinationNodeTag;
                    if (TargetSelect.TypeFlag == "@PRJSORT")
                    {
                        SetNewNodeIndexInSortNodeUse(DestinationNode, NewNode);
                    }

                    if (TargetSelect.TypeFlag == "@TEMPLET")
                    {
                        SetNewNodeIndexInModeNodeUse(DestinationNode, NewNode);
                    }

                }

            }
        }

        /// <summary>
        /// Moves the dragged node to the target sort's position among the target's siblings, then
        /// writes every sibling's position to DISPORDER. Example: with siblings A, B and C,
        /// dropping C on A inserts a clone of C at index 0, giving C, A, B, C, and removing the
        /// original leaves C, A, B.
        /// </summary>
        public virtual void SetNewNodeIndexInSortNodeUse(TreeNode DestinationNode, TreeNode NewNode)
        {
            object DestinationNodeTag = DestinationNode.Tag;
            if (DestinationNodeTag == null)
            {
                return;
            }
            Selection TargetSelect = (Selection)DestinationNodeTag;
            // Dropping a node onto itself changes nothing.
            if (TargetSelect.TypeFlag != "@PRJSORT" || DestinationNode == NewNode)
            {
                return;
            }
            int Order = 0;
            //插入节点
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    Order = i;
                    break;
                }
            }
            TreeNode marlNode;
            // The clone is inserted before the original is removed, so Order still indexes the
            // destination in the unchanged sibling list.
            marlNode = (TreeNode)NewNode.Clone();
            DestinationNode.Parent.Nodes.Insert(Order, marlNode);
            marlNode.TreeView.SelectedNode = marlNode;
            string mailID = ((Selection)marlNode.Tag).ID;
            NewNode.Remove();
            // The code used to find siblings is the destination's own code, since the destination
            // is a sibling of the moved node.
            Selection parSec = (Selection)DestinationNode.Tag;
            string ParentCode = parSec.Code;
            string ctCode = BizCommon.GetNodeCode(DestinationNode, "@PCT");
            //查询兄弟层级
            string betterExp = "";
            // Codes shorter than 2 characters end the method here, after the tree has already been
            // rearranged but before anything is saved.
            int codeStrLength = ParentCode.Length;
            if (codeStrLength < 2) return;
            // Siblings are the sorts in this contract sharing the destination's code minus its
            // last two characters and having the same length; for example, 010203 gives prefix
            // 0102 and length 6.
            if (codeStrLength > 2)
            {
                string ProjectCode = ParentCode.Substring(0, codeStrLength - 2);
                betterExp = " SELECT ID ,DISPORDER ,CODE FROM BIZ_CDS_PRJSORT " +
                    " WHERE CTNUM = '" + EscapeSql(ctCode) + "' " +
                    " AND ( CODE LIKE  '" + EscapeSql(ProjectCode) +
                    "%' AND { fn LENGTH(CODE) } = " + codeStrLength +
                    ")";
            }
            // Two-character codes are top-level sorts, so every two-character code in the contract
            // is a sibling.
            if (codeStrLength == 2)
            {
                betterExp = " SELECT ID ,DISPORDER ,CODE FROM BIZ_CDS_PRJSORT " +
                    " WHERE CTNUM = '" + EscapeSql(ctCode) +
                    "' AND { fn LENGTH(CODE) } = 2 ";
            }

            DataSet prjDataSet = (DataSet)
                      Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { betterExp });
            // Each sibling's DISPORDER becomes its index in the rearranged tree; nodes whose ID is
            // not in the query result keep their stored order.
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                TreeNode OrNode = DestinationNode.Parent.Nodes[i];
                Selection OrSec = (Selection)OrNode.Tag;
                string prjID = OrSec.ID;
                DataRow[] rows = prjDataSet.Tables[0].Select("ID = '" + prjID + "'");
                if (rows.Length > 0)
                {
                    rows[0]["DISPORDER"] = i;
                }
            }

            // Update returning "1" counts as success; anything else shows a warning, while the
            // tree keeps its new order either way.
            object obj = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new Object[] { prjDataSet });
            if (obj.ToString() != "1")
            {
                FrameManager.ShowWarning("保存不成功！");
            }
        }

        /// <summary>
        /// Moves the dragged template node to the target template's position, then writes DISPORDER
        /// and PRJSORT for every template under the target's parent sort. A template dragged from
        /// another sort is thereby reassigned to this sort.
        /// </summary>
        public virtual void SetNewNodeIndexInModeNodeUse(TreeNode DestinationNode, TreeNode NewNode)
        {
            object DestinationNodeTag = DestinationNode.Tag;
            if (DestinationNodeTag == null)
            {
                return;
            }
            Selection TargetSelect = (Selection)DestinationNodeTag;
            if (TargetSelect.TypeFlag != "@TEMPLET" || DestinationNode == NewNode)
            {
                return;
            }
            int Order = 0;
            //插入节点
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    Order = i;
                    break;
                }
            }
            TreeNode marlNode;
            marlNode = (TreeNode)NewNode.Clone();
            DestinationNode.Parent.Nodes.Insert(Order, marlNode);

            marlNode.TreeView.SelectedNode = marlNode;
            string mailID = ((Selection)marlNode.Tag).ID;
            NewNode.Remove();
            // The parent of a template node is its project sort, whose code becomes PRJSORT for
            // every row updated below.
            Selection parSec = (Selection)DestinationNode.Parent.Tag;
            string ParentCode = parSec.Code;
            // Rows of this sort are fetched together with the moved row by its ID, so a template
            // that came from another sort is also found and updated.
            DataSet treeDataSet = (DataSet)
                    Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { 
					" SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJMODEUSE WHERE PRJSORT =  '"
					+ EscapeSql(ParentCode) + "' OR ID = '" + EscapeSql(mailID) + "'" });
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {

                TreeNode OrNode = DestinationNode.Parent.Nodes[i];
                Selection OrSec = (Selection)OrNode.Tag;
                string OrID = OrSec.ID;
                DataRow[] rows = treeDataSet.Tables[0].Select("ID = '" + OrID + "'");
                if (rows.Length > 0)
                {
                    // Example: if T under sort 02 is dropped on the first template of sort 01, T's
                    // row gets DISPORDER 0 and PRJSORT 01, and each following template in sort 01
                    // gets its new index.
                    rows[0]["DISPORDER"] = i;
                    rows[0]["PRJSORT"] = ParentCode;
                }
            }
            object obj = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new Object[] { treeDataSet });
            if (obj.ToString() != "1")
            {
                FrameManager.ShowWarning("保存不成功！");
            }
        }

        /// <summary>
        /// 物理删除模板
        /// </summary>
        /// <param name="Tree"></param>
        public virtual void DelMode(TreeView Tree)
        {
            // Deletes the selected template from the template tree, unless a usage record still
            // references it.
            if (Tree.SelectedNode == null)
            {
                return;
            }
            if (MessageBox.Show("确定要删除\"" + Tree.SelectedNode.Text + "\"吗？", "删除模板", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            //获取数据
            Selection Select = Tree.SelectedNode.Tag as Selection;
            string ModeID = Select.ID;
            // ExcuteScalar returns null when no usage record references the template, which is the
            // only case in which deletion goes ahead.
            string ModeCheckSql = "select ID from BIZ_CDR_PRJMODEUSE where prjmode = '" + EscapeSql(ModeID) + "'";
            object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", new object[] { ModeCheckSql });

            if (obj != null)
            {
                MessageBox.Show("\"" + Tree.SelectedNode.Text + "\"正在使用中，不能删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // DelTrueTemlate asks for confirmation again; the node is removed only when
                // bln_Sign shows that its delete commands were sent.
                this.DelTrueTemlate(ModeID);
                if (this.bln_Sign)
                {
                    Tree.SelectedNode.Remove();
                }
            }
        }

        /// <summary>
        /// 模板管理重命名
        /// </summary>
        /// <param name="Tree"></param>
        public virtual void TemplateReNameMode(TreeView Tree)
        {
            if (Tree.SelectedNode == null)
            {
                return;
            }
            //获取数据
            Selection Select = Tree.SelectedNode.Tag as Selection;
            string ModeID = Select.ID;
            string OldModeName = Tree.SelectedNode.Text;
            NameDialog dlg;
            string TempModeName;

            // Keeps asking until the user cancels or enters a non-empty name that no template has
            // yet; the check covers every row of BIZ_CDR_PRJMODE, including this template's
            // current name.
            while (true)
            {
                dlg = new NameDialog();
                dlg.textBox.Text = OldModeName;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                TempModeName = dlg.textBox.Text;
                if (TempModeName.Trim() == string.Empty)
                {
                    FrameManager.ShowWarning("名称不能为空！");
                }
                else
                {
                    DataTable dtS = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll",
                        "GetDataTable",
                        new object[] { "select ID from BIZ_CDR_PRJMODE where mode ='" + EscapeSql(TempModeName.Trim()) + "'" }) as DataTable;
                    // A null result from the duplicate check ends the rename without a message.
                    if (dtS == null)
                        return;
                    if (dtS.Rows.Count > 0)
                    {
                        FrameManager.ShowWarning("该名称已经存在，请重新输入不同的名称！");
                    }
                    else
                    {
                        break;
                    }
                }
            }

            /////////////检验重复名称结束/////////////

            string ExcuteSql = "select ID,SCTS,SCCT,SCAP,SCDF,MODE from BIZ_CDR_PRJMODE where ID='" + EscapeSql(ModeID) + "'";
            DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { ExcuteSql });
            if (dt.Rows.Count == 0)
            {
                return;
            }

            // Before saving, SCCT is set to 2 and SCAP is raised by 0.0001, for example 1.0003
            // becomes 1.0004; an SCAP that cannot be parsed as a number is set to 1.
            dt.Rows[0]["SCCT"] = 2;
            double temp = 1;
            try
            {
                double valtemp = double.Parse(dt.Rows[0]["SCAP"].ToString());
                temp = valtemp + 0.0001;
            }
            catch
            { }
            dt.Rows[0]["SCAP"] = temp;
            dt.Rows[0]["SCTS"] = DateTime.Now;
            dt.Rows[0]["MODE"] = TempModeName;

            // A result of 1 means success, and only then is the node text changed.
            int reValue = int.Parse((Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt })).ToString());
            if (reValue == 1)
            {
                MessageBox.Show("重命名成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Tree.SelectedNode.Text = TempModeName;
            }
            else
            {
                MessageBox.Show("重命名失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 复制模板到内存
        /// </summary>
        /// <param name="Tree"></param>
        public virtual void CopyTemplate(TreeView Tree)
        {
            if (Tree.SelectedNode == null)
            {
                return;
            }
            //获取数据
            Selection Select = Tree.SelectedNode.Tag as Selection;
            // Keeps the selected node's id and text in the public copy fields, without checking
            // the node's type; PasteTemplate(TreeView) reads them later.
            string ModeID = Select.ID;
            CopiedTemplateID = ModeID;
            CopiedTemplateDesc = Tree.SelectedNode.Text;
        }

        /// <summary>
        /// 粘贴模版
        /// </summary>
        /// <param name="Tree"></param>
        public virtual void PasteTemplate(TreeView Tree)
        {
            // An empty CopiedTemplateID means nothing has been copied, so nothing happens.
            if (CopiedTemplateID == "")
            {
                return;

            }
            string PrivatePrj = "";
            string PrivateDep = "";
            string PrivateCT = "";
            PublicEnum PublicOrPrivate = PublicEnum.PUBLIC;
            if (Tree.SelectedNode == null)
            {
                return;
            }
            Selection sec = Tree.SelectedNode.Tag as Selection;
            // Pasting under the @PUBLICMODE node makes a public template; any other node makes a
            // private one bound to its @PRIVATPRJ and @PRIVATPCT ancestors. The department code
            // stays empty in both cases.
            if (sec.TypeFlag == "@PUBLICMODE")
            {
                PublicOrPrivate = PublicEnum.PUBLIC;
            }
            else
            {
                PublicOrPrivate = PublicEnum.PRIVATE;
                PrivatePrj = BizCommon.GetNodeCode(Tree.SelectedNode, "@PRIVATPRJ");
                PrivateCT = BizCommon.GetNodeCode(Tree.SelectedNode, "@PRIVATPCT");
            }
            int reValue;
            NameDialog dlg;
            string TempModeName;
            while (true)
            {
                dlg = new NameDialog();
                dlg.textBox.Text = this.CopiedTemplateDesc;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                TempModeName = dlg.textBox.Text;
                if (TempModeName.Trim() == string.Empty)
                {
                    FrameManager.ShowWarning("名称不能为空！");
                }
                else
                {
                    // Result 2 means the name already exists and the name dialog opens again; any
                    // other result ends the loop, and only 1 counts as success.
                    reValue = int.Parse((Agent.CallService("Cyroto.BO.LoginBO.dll", "PasteTemplate", new object[] { CopiedTemplateID, (int)PublicOrPrivate, PrivatePrj, PrivateDep, PrivateCT, TempModeName })).ToString());
                    if (reValue == 2)
                    {
                        FrameManager.ShowWarning("该名称已经存在，请重新输入其他名称！");
                    }
                    else
                    {
                        break;
                    }
                }
            }
            if (reValue == 1)
            {
                MessageBox.Show("粘贴成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                RefreshNode(Tree.SelectedNode);
            }
            else
            {
                MessageBox.Show("粘贴失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// 新建模板
        /// </summary>
        /// <param name="Tree"></param>
        public virtual void NewTemplate(TreeView Tree)
        {
            string PrivatePrj = "";
            string PrivateDep = "";
            string PrivateCT = "";
            PublicEnum PublicOrPrivate = PublicEnum.PUBLIC;
            if (Tree.SelectedNode == null)
            {
                return;
            }
            Selection sec = Tree.SelectedNode.Tag as Selection;
            if (sec.TypeFlag == "@PUBLICMODE")
            {
                PublicOrPrivate = PublicEnum.PUBLIC;
            }
            else
            {
                PublicOrPrivate = PublicEnum.PRIVATE;
                PrivatePrj = BizCommon.GetNodeCode(Tree.SelectedNode, "@PRIVATPRJ");
                PrivateCT = BizCommon.GetNodeCode(Tree.SelectedNode, "@PRIVATPCT");
            }
            // Show does not wait for the editor, so RefreshNode below runs right away, before the
            // user saves anything in it.
            TemplateEditor TemEdit = new TemplateEditor();
            TemEdit.Show();
            TemEdit.New(PublicOrPrivate, "", PrivatePrj, PrivateDep, PrivateCT);
            RefreshNode(Tree.SelectedNode);
        }

        /// <summary>
        /// 打开模板
        /// </summary>
        /// <param name="TemplateID"></param>
        public virtual void OpenTemplate(string TemplateID)
        {
            // The template is loaded into the editor before it is shown.
            TemplateEditor TemEdit = new TemplateEditor();
            TemEdit.OpenTemplate(TemplateID);
            TemEdit.Show();
        }

        /// <summary>
        /// 刷新某个节点
        /// </summary>
        /// <param name="Node"></param>
        protected virtual void RefreshNode(TreeNode Node)
        {
            // Setting the same node again would not raise AfterSelect, so the selection is cleared
            // first to force the reload.
            Node.TreeView.SelectedNode = null;
            Node.TreeView.SelectedNode = Node;
        }

        /// <summary>
        /// 视图设计
        /// </summary>
        /// <param name="Tree"></param>
        /// <param name="GridViewSet"></param>
        public virtual void ViewDesignMode(TreeView Tree, DataSet GridViewSet)
        {
            // Opens the view designer for the selected template node and saves the edited view set
            // as XML in that template's GRIDVIEW column.
            if (Tree.SelectedNode == null)
            {
                return;
            }
            Selection select = Tree.SelectedNode.Tag as Selection;
            if (select == null)
            {
                return;
            }
            if (select.TypeFlag != "@TEMPLET")
            {
                return;
            }
            //获取数据
            
            string modeID = select.ID;
            // An empty template id shows a message and nothing opens.
            if (modeID == "")
            {
                MessageBox.Show("请打开特定模板后才能设计数据挖掘视图。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ViewDesignerNew ViewDesign_EditForm = new ViewDesignerNew();
            ViewDesign_EditForm.ModeID = modeID;
            // The GridViewSet argument is replaced with the set loaded for this template; because
            // the parameter is passed by value, the caller's reference is unchanged.
            GridViewSet = BizCommon.GetGridViewSet(modeID);
            ViewDesign_EditForm.GridViewSet = GridViewSet;
            ViewDesign_EditForm.ShowDialog();
            if (ViewDesign_EditForm.DialogResult != DialogResult.OK)
            {
                return;
            }
            
            // The edited view set is serialized to XML, and that string is what goes into
            // GRIDVIEW.
            string gridViewstring = DataSetCoder.SerializeDataSetToXml(ViewDesign_EditForm.GridViewSet);

            DataSet modeDataSet = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "select ID,GRIDVIEW from BIZ_CDR_PRJMODE where ID = '" + EscapeSql(modeID) + "'" });

            // A null result or a missing template row means there is nothing to update, so the
            // designed view is not saved.
            if (modeDataSet == null)
            {
                MessageBox.Show("无法保存已经设计的视图", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (modeDataSet.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show("无法保存已经设计的视图", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            modeDataSet.Tables[0].Rows[0]["GRIDVIEW"] = gridViewstring;

            // Only a result of "1" is reported as saved; null and any other value report failure.
            object obj = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new Object[] { modeDataSet });
            if (obj == null)
            {
                MessageBox.Show("保存失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (obj.ToString() != "1")
            {
                MessageBox.Show("保存失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MessageBox.Show("保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}

/*
 * Handles the context actions of two trees: form designs in SheetTree and projects, units,
 * contract sections, subdivisions and templates in MainListTree. Most actions follow one path.
 * They read the Selection object in the selected node's Tag, confirm or prompt for a name in a
 * loop, call a business service by assembly and method name, and turn the returned object into a
 * status code where 1 means success. They then refresh the tree by clearing and reselecting a
 * node. CopySheet and PasteSheet share the CopiedSheetID and CopiedSheetDesc fields, so a paste
 * works only after a copy. Template deletion and grid pasting are handed to inv.
 */
using System;
using System.Collections;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using Cyroto.Client.NewBizUIS;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using IS.VELVETO.WinUI.DataExpress;
using System.Data;
using IS.VELVETO.WinUI.DataExpress.Grid;
using System.Windows.Forms.ComponentModel;
using Cyroto.Client.BizUIS;
using Cyroto.Projects.RailwayCell;


namespace Cyroto.Projects.RailWay
{
	/// <summary>
	/// DataManage 的摘要说明。
	/// </summary>
    public partial class DataManager : ControlStandard
    {
        /// <summary>
        /// Sets the TRYTYPE of every data row under the selected template in a fixed rotation by
        /// row index, then saves them all in one update. Index 0 gets "01", 1 gets "02", 2 gets
        /// "03", and the rotation starts again at 3.
        /// </summary>
        private void Trytypes()
        {
            // The selected node must exist and its Tag must be a Selection, because the hard cast
            // throws on any other tag.
            Selection cs = (Selection)MainListTree.SelectedNode.Tag;
            if (cs.TypeFlag != "@TEMPLET") return;
            string scpt = cs.ID;
            // The node's ID is placed in the SQL literal with its single quotes doubled.
            string sql = "select ID,TRYTYPE  FROM BIZ_CDR_PRJDATA where scpt = '" + scpt.Replace("'", "''") + "'";
            DataSet ds = DACClient.GetDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i % 3 == 0)
                {
                    ds.Tables[0].Rows[i]["TRYTYPE"] = "01";
                }
                else if (i % 3 == 1)
                {
                    ds.Tables[0].Rows[i]["TRYTYPE"] = "02";
                }
                else
                {
                    ds.Tables[0].Rows[i]["TRYTYPE"] = "03";
                }
            }
            // UpdateRows100 writes back the edited DataSet. Only a return of 1 counts as success,
            // and any other value shows the failure warning.
            int iColor = DACClient.UpdateRows100(ds);
            if (iColor == 1)
            {
                MessageBoxs.ShowTimeInfoMessage("修改成功！");
            }
            else
            {
                MessageBoxs.ShowTimeWarningMessage("修改失败！");
            }
        }
        /// <summary>
        /// 删除3标段中数据库和本地单位工程为“JL-3标段”的记录
        /// </summary>
        private void DelJL3()
        {
            // Removes subsection rows whose CTCTNUM or CTCTENGN equals the literal "JL-3标段",
            // except the one row with the fixed ID, which is kept.
            string sql = " delete from  BIZ_MSP_SUBSCT where id <> 'f2ec61b2-fd7f-4b7a-b409-729a29dd8d4e' and (CTCTNUM = 'JL-3标段' or CTCTENGN ='JL-3标段')";
            // The same statement runs twice: once through CallRemoteService, reported as the
            // server side, and once through CallService, reported as the local side. Each result
            // is checked on its own.
            object serverResult = Cyroto.Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sql });
            object localResult = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sql });
            string str = string.Empty;
            // The message names every side that returned "1". If both succeed, both words are
            // joined. A null result from either call throws at ToString.
            if (serverResult.ToString() == "1")
            {
                str += "服务器";
            }
            if (localResult.ToString() == "1")
            {
                str += "本地";
            }
            // Nothing is shown when neither side reports success.
            if (str!=string.Empty)
            {
                System.Windows.Forms.MessageBox.Show("成功清除" + str + "冗余！", "清除", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
            }
        }
        protected virtual void SheetTranMode()
        {
            bool boo = false;
            bool booCode = false;
            Selection cs = SheetTree.SelectedNode.Tag as Selection;
            string sheetID = cs.ID.Trim();
            // The template ID is drawn once before the dialog loop, so retrying a duplicate name
            // keeps the same ID.
            string modeID = System.Guid.NewGuid().ToString();
            Selection typeArgs = SheetTree.SelectedNode.Parent.Tag as Selection;
            string modeName = "";
            DataTable existDt = new DataTable();
            if (typeArgs.TypeFlag == "@SHEETPUBLICMODE")
            {
                NameDialog nd = new NameDialog();
                nd.HereValueType = NameDialog.ValueType.TextBox;
                // The prompt text is the dialog's starting value, so accepting it unchanged saves
                // the prompt itself as the template name.
                nd.Value = "请您输入模板名称";
                while (true)
                {
                    // Cancel or a blank name leaves without writing anything. A name already in
                    // use shows a warning and reopens the same dialog.
                    if (nd.ShowDialog() != DialogResult.OK)
                        return;
                    if (nd.Value == null || nd.Value.ToString().Trim() == "")
                        return;
                    modeName = nd.Value.ToString();
                    string strExist = " SELECT ID,SCTS,SCUS,SCDF,SCAP,SCCT,CODE,MODE, SHEETID,DISPORDER,VIEWDLL,VIEWCLASS,OFPRJITEM,CTNUM   FROM  BIZ_CDR_PRJMODE where SCDF = 1 AND  MODE = '" + modeName.Replace("'", "''") + "'";
                    // This query serves two purposes. It checks that the name is unique, and when
                    // the loop breaks its result is empty, so the same table gives the column
                    // schema for the new row. Its column list must therefore match every field set
                    // below.
                    existDt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strExist }) as DataTable;
                    if (existDt.Rows.Count > 0)
                    {
                        Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("该名称已经存在，请您重新更改！");
                    }
                    else
                    {
                        break;
                    }
                }
                // At this point existDt has no rows, so the update below inserts only this one
                // row.
                DataRow dr = existDt.NewRow();
                dr["ID"] = modeID;
                dr["SCTS"] = DateTime.Now;
                dr["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                dr["SCDF"] = 1;
                dr["SCAP"] = "1.0000";
                dr["SCCT"] = 1;
                // The code comes from the next free CODE in BIZ_CDR_PRJMODEUSE, not from the table
                // that is written. The ref flag is not read afterwards.
                dr["CODE"] = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJMODEUSE", "CODE", "", ref boo);
                dr["MODE"] = modeName;
                dr["SHEETID"] = sheetID;
                dr["DISPORDER"] = 0;
                dr["VIEWDLL"] = "Cyroto.Client.Doc.DataManage.dll";
                dr["VIEWCLASS"] = "Cyroto.Client.Doc.DataManage.TemplateHeiway";
                dr["OFPRJITEM"] = System.DBNull.Value;
                dr["CTNUM"] = System.DBNull.Value;
                existDt.Rows.Add(dr);
                // The service returns 1 on success. Convert.ToInt16 throws if the result is not
                // numeric.
                object oTemp = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { existDt });
                if (Convert.ToInt16(oTemp) == 1)
                {
                    System.Windows.Forms.MessageBox.Show("表单转化模板成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("表单转化模板失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // Private forms sit two levels below their project-item node, so the grandparent
                // must exist and carry a Selection tag.
                Selection workArgs = SheetTree.SelectedNode.Parent.Parent.Tag as Selection;
                string argsCode = typeArgs.Code;
                string workCode = workArgs.Code;
                NameDialog nd = new NameDialog();
                nd.HereValueType = NameDialog.ValueType.TextBox;
                nd.Value = "请您输入模板名称";
                while (true)
                {
                    if (nd.ShowDialog() != DialogResult.OK)
                        return;
                    if (nd.Value == null || nd.Value.ToString().Trim() == "")
                        return;
                    modeName = nd.Value.ToString();
                    string strExist = " SELECT ID,SCTS,SCUS,SCDF,SCAP,SCCT,CODE,MODE, SHEETID,DISPORDER,VIEWDLL,VIEWCLASS,OFPRJITEM,CTNUM   FROM  BIZ_CDR_PRJMODE where SCDF = 2 AND  MODE = '" + modeName.Replace("'", "''") + "'";
                    existDt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strExist }) as DataTable;
                    if (existDt.Rows.Count > 0)
                    {
                        Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("该名称已经存在，请您重新更改！");
                    }
                    else
                    {
                        break;
                    }
                }
                // As in the public branch, the empty result of the final uniqueness query supplies
                // the schema for the insert.
                DataRow dr = existDt.NewRow();
                dr["ID"] = modeID;
                dr["SCTS"] = DateTime.Now;
                dr["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                dr["SCDF"] = 2;
                dr["SCAP"] = "1.0000";
                dr["SCCT"] = 1;
                dr["CODE"] = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJMODEUSE", "CODE", "", ref booCode);
                dr["MODE"] = modeName;
                dr["SHEETID"] = sheetID;
                dr["DISPORDER"] = 0;
                dr["VIEWDLL"] = "Cyroto.Client.Doc.DataManage.dll";
                dr["VIEWCLASS"] = "Cyroto.Client.Doc.DataManage.TemplateHeiway";
                dr["OFPRJITEM"] = workCode.ToString();
                dr["CTNUM"] = argsCode.ToString();
                existDt.Rows.Add(dr);
                object oTemp = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { existDt });
                if (Convert.ToInt16(oTemp) == 1)
                {
                    System.Windows.Forms.MessageBox.Show("表单转化模板成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("表单转化模板失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        protected virtual void ExportMenu()
        {
        }
        private void DownloadPage()
        {
        }
        private void UpPage()
        {
        }
        /// <summary>
        /// Deletes the selected form through the DeleteSheet service after a yes/no confirmation.
        /// </summary>
        protected virtual void SheetDelMode()
        {
            if (SheetTree.SelectedNode == null)
            {
                return;
            }
            if (MessageBoxs.ShowAskMessage("确定要删除\"" + SheetTree.SelectedNode.Text + "\"吗？") == DialogResult.No)
            {
                return;
            }
            Selection cs = SheetTree.SelectedNode.Tag as Selection;
            string id = cs.ID;
            object objReturn = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteSheet", new object[] { id });
            // int.Parse throws if the service returns something that is not numeric.
            int editSort = int.Parse(objReturn.ToString());
            if (editSort == 1)
            {
                System.Windows.Forms.MessageBox.Show("删除成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The parent folder is refreshed rather than the deleted node, so its child list
                // is rebuilt without that node.
                RefreshNode(SheetTree.SelectedNode.Parent);
            }
            else if (editSort == -1)
            {
                MessageBoxs.ShowWarningMessage("粘贴失败！");
            }
            else if (editSort == -2)
            {
                // -2 means a template still refers to this form. Codes other than 1, -1 and -2
                // show nothing.
                MessageBoxs.ShowWarningMessage("表单正被其他模板使用，不能删除！");
            }
        }
        /// <summary>
        /// Renames the selected form, bumps its version and refreshes its timestamp. The loop ends
        /// quietly on cancel, on an empty value, or on a name equal to the old one after trimming.
        /// It reprompts on a whitespace-only name or a name already stored in the MODE column.
        /// </summary>
        protected virtual void SheetReNameMode()
        {
            if (SheetTree.SelectedNode == null)
            {
                return;
            }
            Selection cs = SheetTree.SelectedNode.Tag as Selection;
            string id = cs.ID;
            string oldText = SheetTree.SelectedNode.Text;
            NameDialog nd = null;
            string newText = "";
            DataTable existDT;
            while (true)
            {
                nd = new NameDialog();
                nd.HereValueType = NameDialog.ValueType.TextBox;
                nd.Value = oldText;
                if (nd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (nd.Value.ToString() == "")
                {
                    return;
                }
                // An unchanged name, compared after trimming both sides, returns without a round
                // trip to the server.
                if (oldText.Trim() == nd.Value.ToString().Trim()) return;
                newText = nd.Value.ToString();
                if (newText.Trim() == string.Empty)
                {
                    MessageBoxs.ShowWarningMessage("名称不能为空！");
                    continue;
                }
                // Uniqueness is checked on the trimmed name, but newText is saved untrimmed
                // further down. A null result ends the rename with no message.
                existDT = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                    new object[] { "select ID from BIZ_CDR_PRJSHEET where mode ='" + newText.Trim().Replace("'", "''") + "'" }) as DataTable;
                if (existDT == null) return;
                if (existDT.Rows.Count > 0)
                {
                    MessageBoxs.ShowWarningMessage("该名称已经存在，请填写其它名称！");
                    continue;
                }
                break;
            }

            // The row is read fresh by ID so that only these columns are updated. A missing row
            // ends the rename quietly.
            string strSql = "select ID,SCTS,SCCT,SCAP,SCDF,MODE from BIZ_CDR_PRJSHEET where ID='" + id.Replace("'", "''") + "'";
            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql }) as DataTable;
            if (dt.Rows.Count == 0)
            {
                return;
            }
            dt.Rows[0]["SCCT"] = 2;
            double dVesion = 1;
            // The version in SCAP grows by 0.0001 per rename, so "1.0000" becomes 1.0001. If SCAP
            // cannot be parsed, the version restarts at 1.
            try
            {
                double d = double.Parse(dt.Rows[0]["SCAP"].ToString());
                dVesion = d + 0.0001;
            }
            catch
            {

            }
            dt.Rows[0]["SCAP"] = dVesion;
            dt.Rows[0]["SCTS"] = System.DateTime.Now;
            dt.Rows[0]["MODE"] = newText;
            object objReturn = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
            int code = int.Parse(objReturn.ToString());
            if (code == 1)
            {
                System.Windows.Forms.MessageBox.Show("重命名成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // On success only the node text changes. The tree is not reloaded.
                SheetTree.SelectedNode.Text = newText;
            }
            else
            {
                MessageBoxs.ShowWarningMessage("重命名失败！");
            }
        }
        /// <summary>
        /// Records the selected form's ID and display text for a later PasteSheet. Nothing is
        /// copied on the server at this point.
        /// </summary>
        protected virtual void CopySheet()
        {
            if (SheetTree.SelectedNode == null)
            {
                return;
            }
            Selection cs = SheetTree.SelectedNode.Tag as Selection;
            string id = cs.ID;
            CopiedSheetID = id;
            CopiedSheetDesc = SheetTree.SelectedNode.Text;
        }
        protected virtual void PasteSheet()
        {
            if (CopiedSheetID == "")
            {
                return;
            }
            string prjCode = "";
            string treeNames = "";
            string ctnum = "";
            PublicEnum pubenum = PublicEnum.工作流表单设计;
            if (SheetTree.SelectedNode == null)
            {
                return;
            }
            Selection cs = SheetTree.SelectedNode.Tag as Selection;
            if (cs.TypeFlag == "@SHEETPUBLICMODE")
            {
                pubenum = PublicEnum.工作流表单设计;
            }
            else
            {
                pubenum = PublicEnum.私有表单设计;
                prjCode = Cyroto.Client.BizCommon.GetNodeCode(SheetTree.SelectedNode, "@SHEETPRIVATPRJ");
                ctnum = Cyroto.Client.BizCommon.GetNodeCode(SheetTree.SelectedNode, "@SHEETPRIVATPCT");
            }
            NameDialog nd = null;
            string newText = "";
            int code;
            while (true)
            {
                nd = new NameDialog();
                nd.HereValueType = NameDialog.ValueType.TextBox;
                // The dialog starts with the copied form's name. A result of 2 means the name is
                // taken, and the loop asks again. Any other result ends the loop.
                nd.Value = CopiedSheetDesc;
                if (nd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                newText = nd.Value.ToString();
                if (newText.Trim() == string.Empty)
                {
                    MessageBoxs.ShowWarningMessage("名称不能为空！");
                    continue;
                }
                object oTemp = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "PasteSheet",
                    new object[] { CopiedSheetID, (int)pubenum, prjCode, treeNames, ctnum, newText });
                code = int.Parse(oTemp.ToString());
                if (code == 2)
                {
                    MessageBoxs.ShowWarningMessage("该名称已经存在，请填写其它名称！");
                    continue;
                }
                break;
            }
            if (code == 1)
            {
                System.Windows.Forms.MessageBox.Show("粘贴成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The target folder is refreshed so that the pasted form appears among its
                // children.
                RefreshNode(SheetTree.SelectedNode);
            }
            else
            {
                MessageBoxs.ShowWarningMessage("粘贴失败！");
            }
        }
        /// <summary>
        /// Opens the designer on a blank form and picks public or private the same way PasteSheet
        /// does. When the designer closes, it refreshes the folder and, if the designer's SheetID is
        /// a child key there, selects that new child. If the key is not there, the selection stays
        /// on the folder.
        /// </summary>
        public virtual void NewSheet()
        {
            string prjCode = "";
            string treeNames = "";
            string ctnum = "";
            PublicEnum pubenum = PublicEnum.工作流表单设计;
            if (SheetTree.SelectedNode == null)
            {
                return;
            }
            Selection cs = SheetTree.SelectedNode.Tag as Selection;
            if (cs.TypeFlag == "@SHEETPUBLICMODE")
            {
                pubenum = PublicEnum.工作流表单设计;
            }
            else
            {
                pubenum = PublicEnum.私有表单设计;
                prjCode = Cyroto.Client.BizCommon.GetNodeCode(SheetTree.SelectedNode, "@SHEETPRIVATPRJ");
                ctnum = Cyroto.Client.BizCommon.GetNodeCode(SheetTree.SelectedNode, "@SHEETPRIVATPCT");
            }
            SheetDesignControl open = new SheetDesignControl();
            open.NewSheet(prjCode, ctnum, treeNames);//创建新表单
            // The enum is assigned after NewSheet has been called on the designer. The OK and
            // CANCEL tools are disabled before it is shown.
            open.PublicEnumType=pubenum;
            open.SetToolEnabled("@OK", false, false);
            open.SetToolEnabled("@CANCEL", false, false);
            open.Show();
            //设计器不是模态的：它关闭（表单已保存）之后再刷新表单目录、选中新表单
            TreeNode folder = SheetTree.SelectedNode;
            open.Disposed += delegate
            {
                RefreshNode(folder);
                string newkey = open.SheetID;
                if (folder.Nodes.ContainsKey(newkey))
                {
                    SheetTree.SelectedNode = folder.Nodes[newkey];
                }
            };
        }
        /// <summary>
        /// Opens an existing form by ID in the designer. Unlike NewSheet, it disables the OK and
        /// CANCEL tools only after Show.
        /// </summary>
        public virtual void OpenSheet(string SheetID)
        {
            SheetDesignControl open = new SheetDesignControl();
            open.OpenSheet(SheetID);
            open.Show();
            open.SetToolEnabled("@OK", false, false);
            open.SetToolEnabled("@CANCEL", false, false);
        }
       
        /// <summary>
        /// Assigning the node that is already selected does not raise the TreeView selection
        /// events. Clearing the selection first makes reselecting the node run them again. The node
        /// must be attached to a tree, because TreeView is null otherwise.
        /// </summary>
        protected virtual void RefreshNode(System.Windows.Forms.TreeNode Node)
        {
            Node.TreeView.SelectedNode = null;
            Node.TreeView.SelectedNode = Node;
        }
        /// <summary>
        /// Passes the selected main-tree node and the recorded CopiedGridDataID to inv.PasteData.
        /// </summary>
        protected virtual void PasteGridData()
        {
            inv.PasteData(MainListTree.SelectedNode, CopiedGridDataID);
        }
       
        protected virtual void DelTemlate()
        {
            Selection cs = (Selection)MainListTree.SelectedNode.Tag;
            if (cs == null || cs.TypeFlag != "@TEMPLET") return;
            inv.DelTemlate(MainListTree.SelectedNode);
            this.gridControl1.DataSource = null;
        }
        /// <summary>
        /// 删除工程
        /// </summary>
        protected virtual void DeleteProject()
        {
            // The warning dialog defaults to No (Button2). The node type is checked only after
            // that first answer, and a second confirmation follows before the service call.
            DialogResult result;
            string text = "该操作及其危险，将删除下面所有的数据，建议您先备份，您是否删除该工程?";
            result = MessageBox.Show(text, "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                TreeNode node = this.MainListTree.SelectedNode;
                if (node == null) return;
                Selection cs = node.Tag as Selection;
                if (cs == null || cs.TypeFlag != "@PRJ")
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选择要删除的工程结点");
                    return;
                }
                // For project nodes the service receives the node's Value, not its Code.
                string prjCode = cs.Value;
                DialogResult dResult = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("您真的要删除该工程及全部数据吗？");
                if (dResult == DialogResult.No) return;
                object oReturn = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteProject", new object[] { prjCode });
                // Only a numeric 1 gives the success message and a full tree reload. A null or
                // non-numeric result lands in the catch and shows the failure warning. A numeric
                // result other than 1 shows nothing.
                try
                {
                   int errLen = int.Parse(oReturn.ToString());
                    if (errLen == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("删除工程成功", "提示");
                        BizUIS bu = new BizUIS();
                        // The whole main tree is rebuilt instead of refreshing one node, and then
                        // its first root is expanded.
                        bu.LoadTrees(this.MainListTree, "ZLGL", "资源列表");
                        this.MainListTree.Nodes[0].Expand();
                    }
                }
                catch
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("删除工程失败");
                    return;
                }
               
            }
        }
        /// <summary>
        /// 删除单位
        /// </summary>
        private void DeleteUnits()
        {
            DialogResult result;
            string text = "该操作及其危险，将删除下面所有的数据，建议您先备份，您是否删除该单位?";
            result = MessageBox.Show(text, "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                TreeNode node = this.MainListTree.SelectedNode;
                if (node == null) return;
                Selection cs = node.Tag as Selection;
                if (cs == null || cs.TypeFlag != "@DEP")
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选择要删除的单位结点");
                    return;
                }
                // The project code is read from the nearest @PRJ ancestor, and the unit code from
                // the selected node's own Value.
                string prjCode = BizCommon.GetNodeCode(node, "@PRJ");
                string DepCode=cs.Value ;
                DialogResult dResult = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("您真的要删除该单位下的全部数据吗？");
                if (dResult == DialogResult.No) return;
                object oReturn = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteUnits", new object[] { prjCode, DepCode });
                try
                {
                    int errLen = int.Parse(oReturn.ToString());
                    if (errLen == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("删除单位成功", "提示");
                        // On success the parent is reselected after clearing the selection, so its
                        // children reload without the deleted unit.
                        this.MainListTree.SelectedNode = null;
                        this.MainListTree.SelectedNode = node.Parent;
                    }

                }
                catch
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("删除单位失败");
                    // On a parse failure the parent is selected without clearing first. If the
                    // parent is already selected, no reload happens.
                    this.MainListTree.SelectedNode = node.Parent;
                    return;
                }
            }
        }
        /// <summary>
        /// 删除合同段
        /// </summary>
        private void DeleteCompacts()
        {
            DialogResult result;
            string text = "该操作及其危险，将删除下面所有的数据，建议您先备份，是否删除该合同段?";
            result = MessageBox.Show(text, "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                TreeNode node = this.MainListTree.SelectedNode;
                if (node == null) return;
                Selection cs = node.Tag as Selection;
                if (cs == null || cs.TypeFlag != "@PCT")
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选择要删除的合同段结点");
                    return;
                }
                // The contract section is identified by three codes: the @PRJ ancestor, the @DEP
                // ancestor and the node's own Value.
                string prjCode = BizCommon.GetNodeCode(node, "@PRJ");
                string DepCode = BizCommon.GetNodeCode(node, "@DEP");
                string CTNum = cs.Value;
                DialogResult dResult = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("您真的要删除该合同及该合同下的全部数据吗？");
                if (dResult == DialogResult.No) return;
                object oReturn = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteCompacts", new object[] { prjCode, DepCode, CTNum });
                try
                {
                    int errLen = int.Parse(oReturn.ToString());
                    if (errLen == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("删除合同段成功", "提示");
                        this.MainListTree.SelectedNode = null;
                        this.MainListTree.SelectedNode = node.Parent;
                    }

                }
                catch
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("删除合同段失败");
                    this.MainListTree.SelectedNode = node.Parent;
                    return;
                }
            }
        }
       
        private void ReLoadWork()
        {
           
        }

        private void ShowWork()
        {
           
        }
       
       
        private void NewProType()
        {
            while (true)
            {
                try
                {
                    #region
                    ArrayList alTypeFlag = new ArrayList();
                    alTypeFlag.Add("@PCT");
                    alTypeFlag.Add("@PRJSORT");
                    Selection tag = new Selection();
                    TreeNode curNode = this.MainListTree.SelectedNode;
                    Selection _tag = (Selection)curNode.Tag;
                    // This key is sent as the new row's ID and later used to find the new child
                    // node in the tree.
                    string pkid = System.Guid.NewGuid().ToString();
                    string tblName = "BIZ_CDS_PRJSORT";
                    string code = _tag.Code;
                    string colName = "CODE";
                    bool booValue = false;
                    FormSonProjectType formProNew = new FormSonProjectType();
                    string prjCode, depCode;
                    prjCode = BizCommon.GetNodeCode(curNode, "@PRJ");
                    depCode = BizCommon.GetNodeCode(curNode, "@DEP");
                    string yqgt = ""; string prjcode = string.Empty; string fathercode = string.Empty;
                    string ProjectType; int maxNext; bool bol;
                    if (_tag.TypeFlag == "@PCT")
                    {
                        #region
                        // Under a contract section the new subdivision is top level. Its code is
                        // the next code with no parent prefix, and both yqgt and prjcode carry the
                        // contract code.
                        yqgt = _tag.Code;
                        //获取下一级code和合同段
                        ProjectType = BizCommon.GetCodeColNextCode(tblName, colName, "", ref booValue);
                        // The parse throws if the generated code is not numeric, which sends
                        // control to the catch.
                        maxNext = int.Parse(ProjectType);
                        formProNew.txb_Code.Text = ProjectType;//Code
                        prjcode = _tag.Code;
                        #endregion
                    }
                    else if (_tag.TypeFlag == "@PRJSORT")
                    {
                        #region
                        // Under a subdivision, yqgt comes from the nearest @PCT ancestor, and the
                        // child code is derived from the current code in upper case.
                        yqgt = BizCommon.GetNodeCode(curNode, "@PCT");
                        //获取下一级code和合同段
                        bol = BizCommon.HaveNextLevel(tblName, colName, code, ref booValue);
                        if (bol)
                        {
                            formProNew.txb_Code.Text = BizCommon.GetCodeColNextCode(tblName, colName, _tag.Code.ToUpper(), ref booValue).ToUpper();
                        }
                        else
                        {
                            Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("级次超越界定长度，不能再增加下级节点。");
                            break;
                        }
                        fathercode = _tag.Code;
                        #endregion
                    }
                    else
                    {
                        Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选择对应的合同段或者相应的工程划分节点。");
                        break;
                    }
                    FormProjectType formPro = new FormProjectType();
                    int maxPrj = formPro.IntMaxNext(formProNew);//获取工程划分中当前本级工程最大主键值

                    #region
                    int id = maxPrj;
                    string syscp = BizCommon.GetLocalSite();
                    #endregion
                    if (formProNew.ShowDialog() == DialogResult.OK)
                    {
                        // The parameters are passed by position: key, code, name, local site, 0,
                        // the level's max key, project, unit, contract, prjcode, and parent code.
                        // Only one of prjcode and fathercode is filled, depending on the branch
                        // taken.
                        object oReturn = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "AddRowPrjSort",
                            new object[] { pkid, formProNew.txb_Code.Text, formProNew.txb_Prjsort.Text, syscp,0, id, prjCode, depCode, yqgt, prjcode, fathercode });
                        int editSort = Convert.ToInt32(oReturn);
                        // -2 means the name already exists. The loop restarts with a fresh form
                        // and a fresh key. Result 1 gives no message, and any other value warns of
                        // failure.
                        if (editSort == -2)
                        {
                            System.Windows.Forms.MessageBox.Show("该名称已经存在，请重新输入新的名字！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                        if (editSort == 1)
                        {
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("新建工程划分失败！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    // This runs even when the form dialog was cancelled. When the form's bln flag
                    // is set, the tree is refreshed, the new child is selected if its key exists,
                    // and the method exits.
                    if (formProNew.bln)
                    {
                        TreeNode selctNode = this.MainListTree.SelectedNode;
                        this.MainListTree.SelectedNode = null;
                        this.MainListTree.SelectedNode = selctNode;
                        string selKey = pkid;
                        if (this.MainListTree.SelectedNode.Nodes.ContainsKey(selKey))
                        {
                            this.MainListTree.SelectedNode = this.MainListTree.SelectedNode.Nodes[selKey];
                        }
                        break;
                    }
                    else
                    {
                        string text = "是否继续添加?";
                        string capions = "消息";
                        DialogResult result = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage(text);
                        // Yes starts another pass under the same selected node, because this path
                        // does not change the selection.
                        if (result == DialogResult.Yes)
                        {
                            continue;
                        }
                        else
                        {
                            // No refreshes the current node, selects the new child if it exists,
                            // and then falls through to the final break.
                            TreeNode selctNode = this.MainListTree.SelectedNode;
                            this.MainListTree.SelectedNode = null;
                            this.MainListTree.SelectedNode = selctNode;
                            string selKey = pkid;
                            if (this.MainListTree.SelectedNode.Nodes.ContainsKey(selKey))
                            {
                                this.MainListTree.SelectedNode = this.MainListTree.SelectedNode.Nodes[selKey];
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception ee)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(ee.ToString());
                    break;
                }
                break;
            }
        }
    }
}

/*
 * Lets the user manage a project structure tree and a template tree: it removes or renames the
 * selected section through LoginBO service calls, opens the selected template, creates projects,
 * and links units and contracts through modal dialogs. Most actions read the selected node's Tag
 * as a Selection and check its TypeFlag. They gather related codes with BizCommon.GetNodeCode and
 * call a service or dialog. They then refresh by clearing SelectedNode and setting it again, so
 * the node is selected anew. Grid edits are routed by the column's TYPEFLAG extended property:
 * outer columns are merged into a serialized data set kept as text, true columns are written
 * straight to BIZ_CDR_PRJDATA, and cell columns are refused. Model and formula refreshes each run
 * on their own thread, so the caller does not wait for them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using FarPoint.Win.Spread;

using IS.VELVETO.WinUI.DataExpress.Grid;

using Cyroto.Bases.ClassBases;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;
using static Cyroto.Common.ContextCache.ClientLoginInfos;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;
using Cyroto.Projects.RailwayCell;
using Cyroto.Services;

namespace Cyroto.Projects.RailWay
{
    public partial class DataManager : Cyroto.Bases.ControlStandard
    {
        /// <summary>
        /// Carries a model ID together with a ValueItemArgs as one value, so both can travel as a
        /// single object.
        /// </summary>
        public struct RPTThreadParameter
        {
            public string ModelID;
            public ValueItemArgs e;
        }

        private delegate void Updater(System.Windows.Forms.TreeView Tree);

        #region 成品方法
        #region 删除分部分项

        private void DelProType()
        {
            try
            {
                string str_PrjsortName = MainListTree.SelectedNode.Text; //名称
                TreeNode treenode = MainListTree.SelectedNode;
                Selection selection = (Selection)treenode.Tag;
                string str_Code = selection.Code.Trim();		//分项编码
                DialogResult result;
                string sysCation = "该操作及其危险，将删除下面所有的数据，建议您先备份，您真的要是否删除" + str_PrjsortName + "?";
                result = System.Windows.Forms.MessageBox.Show(sysCation, "警告",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    DialogResult secondConfirm;
                    secondConfirm = System.Windows.Forms.MessageBox.Show("如果删除该节点，其所有下级、模板、数据将全部删除，十分危险，确定要删除吗？", "警告",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2);
                    if (secondConfirm == DialogResult.No)
                    {
                        return;

                    }
                    string str_PrjCode, str_DepCode, str_PrjCtCode;

                    // All three codes are trimmed before they are sent; UpdatePrjSort sends them
                    // untrimmed.
                    str_PrjCode = BizCommon.GetNodeCode(treenode, "@PRJ").Trim();
                    str_DepCode = BizCommon.GetNodeCode(treenode, "@DEP").Trim();

                    str_PrjCtCode = BizCommon.GetNodeCode(treenode, "@PCT").Trim();

                    object val;
                    val = Agent.CallService("Cyroto.BO.LoginBO.dll", "DeletePrjSort",
                                        new object[] {
										str_PrjCode,
										str_DepCode,
										str_PrjCtCode,
										str_Code
									});
                    // Only the reply text "1" counts as success; a null reply throws on ToString
                    // and goes to the catch below.
                    if (val.ToString() != "1")
                    {
                        MessageBoxs.ShowWarningMessage("删除分部分分项出错！");
                    }
                    else
                    {
                        // Clearing first makes the following assignment a fresh selection, which
                        // moves the tree off the removed node and onto its parent.
                        MainListTree.SelectedNode = null;
                        MainListTree.SelectedNode = treenode.Parent;		//刷新树
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBoxs.ShowWarningMessage(ex.ToString());
            }
        }
        #endregion

        #region  修改分部分项
        /// <summary>
        /// Renames a section through a dialog filled with its code (read-only), name and order
        /// number. The dialog is shown again each time the service replies 2, meaning the name
        /// already exists. A reply of 1 renames the node and ends the method. Any other reply
        /// breaks the loop and reports failure. An exception, such as a non-numeric order number or
        /// reply, is shown in full.
        /// </summary>
        private void UpdatePrjSort(TreeNode tn)
        {
            try
            {
                Selection selection = (Selection)tn.Tag;
                string str_Id = selection.ID;					//ID
                string str_Prjsort = selection.Value1;			//项目名称
                string str_Code = selection.Code;				//编码
                string str_PrjsortName = selection.Text;		//名称
                string str_Taxis = selection.Value3;				//序号
                while (true)
                {
                    using (FormSonProjectType frm1 = new FormSonProjectType())
                    {
                    frm1.txb_Code.Text = str_Code;
                    frm1.txb_Prjsort.Text = str_PrjsortName;
                    frm1.txb_Taxis.Text = str_Taxis;
                    int Taxis1 = 0;
                    frm1.txb_Code.ReadOnly = true;
                    if (frm1.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    // The check reads the typed name after the dialog closes.
                    if (frm1.txb_Prjsort.Text.Trim() == string.Empty)
                    {
                        MessageBoxs.ShowWarningMessage("名称不能为空！");
                        return;
                    }
                    // A typed name and order number equal to the stored ones after trimming save
                    // nothing.
                    if (str_PrjsortName.Trim() == frm1.txb_Prjsort.Text.Trim() && (str_Taxis ?? "").Trim() == frm1.txb_Taxis.Text.Trim()) return;

                    // A blank order number becomes one more than the largest DISPORDER in
                    // BIZ_CDS_PRJSORT; for example, a maximum of 7 gives 8.
                    if (frm1.txb_Taxis.Text.Trim() == "")
                    {
                        string sql = "SELECT max(DISPORDER) FROM BIZ_CDS_PRJSORT";
                        DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new Object[] { sql }) as DataTable;
                        if (dt == null)
                            return;
                        // A result with no rows gives order 0.
                        if (dt.Rows.Count == 0)
                        {
                            Taxis1 = 0;
                        }
                        else
                        {
                            Taxis1 = Int32.Parse(dt.Rows[0][0].ToString().Trim()) + 1;
                        }
                    }
                    else
                    {
                        // A typed order number must parse as Int32; otherwise the exception is
                        // shown by the catch below.
                        Taxis1 = Int32.Parse(frm1.txb_Taxis.Text.Trim());
                    }
                    string str_PrjCode, str_DepCode, str_PrjCtCode;

                    // These codes are passed exactly as returned, without trimming.
                    str_PrjCode = BizCommon.GetNodeCode(tn, "@PRJ");
                    str_DepCode = BizCommon.GetNodeCode(tn, "@DEP");
                    str_PrjCtCode = BizCommon.GetNodeCode(tn, "@PCT");

                    object val;
                    val = Agent.CallService("Cyroto.BO.LoginBO.dll", "UpdateRowPrjSort",
                                        new object[] {
										str_Id,
										frm1.txb_Prjsort.Text.Trim(),
										Taxis1,
										str_PrjCode,
										str_DepCode,
										str_PrjCtCode
									});
                    // The reply must be numeric text: 1 is success, 2 is a duplicate name, and
                    // anything else is failure.
                    int ibt = int.Parse(val.ToString());
                    if (ibt == 1)
                    {
                        // The new text goes onto the tree's currently selected node, not onto tn
                        // itself.
                        MainListTree.SelectedNode.Text = frm1.txb_Prjsort.Text;
                        selection.Text = frm1.txb_Prjsort.Text;
                        selection.Value3 = Taxis1.ToString();
                        return;
                    }
                    if (ibt != 2)
                    {
                        break;
                    }
                    MessageBoxs.ShowWarningMessage("该名称已经存在，请您重新更改！");
                    }


                }
                // Reached only through the break, when the reply is neither 1 nor 2.
                MessageBoxs.ShowWarningMessage("修改失败");


            }
            catch (Exception ex)
            {
                MessageBoxs.ShowWarningMessage(ex.ToString());
            }

        }
        #endregion

        #region 设计
        private void showDesignSheet()
        {
        }
        #endregion
        #region 模板
        /// <summary>
        /// Uses the control's own inv invoker; subclasses may override either overload.
        /// </summary>
        protected virtual void OpenTemplate()
        {
            this.OpenTemplate(inv);
        }
        protected virtual void OpenTemplate(ExcuteInvoke in_inv)
        {

            string Id = "";
            TreeNode tn = TemplateTree.SelectedNode;
            if (tn == null)
            {
            }
            else
            {
                Selection selection = tn.Tag as Selection;
                if (selection == null)
                {
                    return;
                }
                if (selection.TypeFlag == "@TEMPLET")
                {

                    Id = selection.ID;
                    in_inv.OpenTemplate(Id);
                }
            }
        }
        #endregion



        #region 新增单位工程项
        /// <summary>
        ///  新建工程
        /// </summary>
        private void ShowProJect()
        {
            // Only a node flagged @TOPNODE may start project creation. No selection and a wrong
            // flag show the same warning, while a non-Selection tag returns silently.
            TreeNode tn = MainListTree.SelectedNode;
            if (tn == null)
            {
                MessageBoxs.ShowWarningMessage("请选择顶级节点！");
                return;
            }

            Selection selection = tn.Tag as Selection;
            if (selection == null)
            {
                return;
            }
            if (selection.TypeFlag != "@TOPNODE")
            {
                MessageBoxs.ShowWarningMessage("请选择顶级节点！");
                return;
            }

            FormCreatProJect frm = new FormCreatProJect();
            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                // After OK the whole tree is reloaded with the ZLGL resource list, so earlier node
                // references are no longer in the tree.
                BizUIS biz = new BizUIS();
                biz.LoadTrees(MainListTree, "ZLGL", "资源列表");

                string Id = frm.ID;
                // The new project is selected only if a first-level child of the first root node
                // has a Name equal to the dialog's ID; the tree must therefore have at least one
                // root node.
                if (MainListTree.Nodes[0].Nodes.ContainsKey(Id))
                {
                    MainListTree.SelectedNode = MainListTree.Nodes[0].Nodes[Id];
                }
            }
        }
        #endregion

        #region 单位工程的关联
        private void Relation_Closeing()
        {
        }
        #endregion


        #region 创建新单位

        /// <summary>
        ///  新增单位以对话框显示
        /// </summary>
        private void SelectNewUnit()
        {

            // The unit dialog opens only for a project node (@PRJ) and receives that project's
            // code. On OK the node is cleared and selected again, so it is selected anew.
            FormSelectUnit frmselect = new FormSelectUnit();
            TreeNode tn = MainListTree.SelectedNode;
            if (tn == null)
            {
                MessageBoxs.ShowWarningMessage("请选择对应的项目结点或者单位结点");
                return;
            }

            Selection selectionopenSelectCode = tn.Tag as Selection;
            if (selectionopenSelectCode == null)
            {
                return;
            }

            if (selectionopenSelectCode.TypeFlag != "@PRJ")
            {
                MessageBoxs.ShowWarningMessage("请选择对应的工程节点");
                return;
            }
            if (selectionopenSelectCode.TypeFlag == "@PRJ")
                frmselect.ProCode = selectionopenSelectCode.Code;
            frmselect.ShowDialog();
            if (frmselect.DialogResult == DialogResult.OK)
            {
                MainListTree.SelectedNode = null;
                MainListTree.SelectedNode = tn;
            }
        }
        #endregion

        #region 监理的关联
        private void ShowJianLiRelation()
        {

        }
        #endregion

        #region 施工的关联
        private void ShowShiGongRelation()
        {

        }
        #endregion

        #region 单位部门的关联
        private void ShowCompact()
        {
            // Works only on a unit node (@DEP). The dialog receives the unit code and the project
            // code found from the node by the @PRJ flag.
            FormCompact frm = new FormCompact();
            TreeNode tn = MainListTree.SelectedNode;
            if (tn == null)
            {
                MessageBoxs.ShowWarningMessage("请选择对应的单位结点");
                return;
            }

            Selection selectionopenSelectCode = tn.Tag as Selection;
            if (selectionopenSelectCode == null)
            {
                MessageBoxs.ShowWarningMessage("请选择对应的单位结点");
                return;
            }
            if (selectionopenSelectCode.TypeFlag != "@DEP")
            {
                MessageBoxs.ShowWarningMessage("请选择对应的单位结点");
                return;
            }

            frm.UnitCode = selectionopenSelectCode.Code;
            frm.ProCode = BizCommon.GetNodeCode(tn, "@PRJ");
            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.OK)
            {
                // The unit node is selected anew first. The new child, whose Name equals the
                // dialog's ID, is selected only if it already appears beneath that node.
                MainListTree.SelectedNode = null;
                MainListTree.SelectedNode = tn;

                string Id = frm.ID;
                if (MainListTree.SelectedNode.Nodes.ContainsKey(Id))
                {
                    MainListTree.SelectedNode = MainListTree.SelectedNode.Nodes[Id];
                }
            }
        }

        #endregion

        #region 新框架的开发
        private void ShowFormUnit()
        {
        }


        private void ShowUnitRelation()
        {
        }
        #endregion

        /// <summary>
        /// Sets the scaling, client size and name between SuspendLayout and ResumeLayout, so layout
        /// runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataManager));
            this.SuspendLayout();
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);


            this.ClientSize = new System.Drawing.Size(702, 450);
            this.Name = "frmMain";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Returns the grid view data set that BizCommon builds for the given model ID.
        /// </summary>
        protected DataSet GetGridView(string HereModeID)
        {
            return BizCommon.GetGridViewSet(HereModeID);
        }
        public virtual void DataManageBasic_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!e.Column.ExtendedProperties.Contains("TYPEFLAG"))
                return;
            string type = e.Column.ExtendedProperties["TYPEFLAG"].ToString();
            if (type == "@OUTERCOL")
            {
                string sql = " select ID,COLNAME,COLVALUE,DATAID,OFMODE,OFSHEET,CELLROW,CELLCOLUMN,SCTS, SCUS,SCST,SCCT,SCAP from BIZ_CDR_OUTVIEWDATA  WHERE 1<>1";
                DataSet ds = DACClient.GetDataSet(sql);
                string dataid = e.Row["ID"].ToString();
                bool hasAdd = false;
                // A null result means nothing is saved for this edit.
                DataSet ds1 = CellLoaderUtility.GetOutViewSet(dataid, out hasAdd);
                if (ds1 != null)
                {
                    // The entry is matched by column name. The first match is overwritten;
                    // otherwise a new row is added. SCCT is set to 2 either way.
                    DataRow[] drs = ds1.Tables[0].Select("COLNAME = '" + e.Column.ColumnName + "'");
                    if (drs.Length > 0)
                    {
                        drs[0]["COLVALUE"] = e.ProposedValue;
                        drs[0]["SCTS"] = DateTime.Now;
                        drs[0]["SCUS"] = ClientLoginInfo.UserName;
                        drs[0]["SCCT"] = 2;
                    }
                    else
                    {
                        DataRow dr = ds1.Tables[0].NewRow();
                        dr["DATAID"] = dataid;
                        dr["COLNAME"] = e.Column.ColumnName;
                        dr["COLVALUE"] = e.ProposedValue;
                        dr["SCTS"] = DateTime.Now;
                        dr["SCUS"] = ClientLoginInfo.UserName;
                        dr["SCCT"] = 2;
                        ds1.Tables[0].Rows.Add(dr);
                    }
                    string txt = DataSetCoder.Serialize(ds1);
                    //更新数据库
                    int num = DataUtility.SaveTextData("BIZ_CDR_PRJDATA", "ID", dataid, "OUTVIEWDATA", txt, 10240);
                    if (num != -1)
                    {
                        string sqll = "SELECT ID,SCCT,SCTS, SCAP FROM  BIZ_CDR_PRJDATA WHERE ID ='" + dataid.Replace("'", "''") + "' ";
                        DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new Object[] { sqll }) as DataTable;
                        // A missing table or a missing row ends the method after the text has
                        // already been saved.
                        if (dt == null)
                            return;
                        if (dt.Rows.Count == 0)
                            return;
                        dt.Rows[0]["SCCT"] = 2;
                        dt.Rows[0]["SCTS"] = DateTime.Now;
                        // SCAP is raised by 0.0001, for example from 3.0012 to 3.0013. If SCAP
                        // does not parse as a double, it is left unchanged and the starting value
                        // of 1 is never written.
                        double Ap = 1;
                        try
                        {
                            double AP = Double.Parse(dt.Rows[0]["SCAP"].ToString());
                            Ap = AP + 0.0001;
                            dt.Rows[0]["SCAP"] = Ap;
                        }
                        catch
                        {
                        }
                        object val;
                        val = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });

                    }
                }
            }
            else if (type == "@TRUECOL")
            {
                string dataid = e.Row["ID"].ToString();
                // Reads only the edited column and ID of the row whose ID matches the edited row.
                DataSet data1 = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet",
                                new Object[] { 
											"select " + e.Column.ColumnName + ",ID from BIZ_CDR_PRJDATA where ID = '" +
											dataid.Replace("'", "''") + 
											"'"
										}); ;
                // If no stored row matches, the edit is not saved and no message is shown.
                if (data1.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                data1.Tables[0].Rows[0][e.Column.ColumnName] = e.ProposedValue;
                int num = Cyroto.Client.DACClient.UpdateRows100(data1);
                // UpdateRows100 must report exactly one updated row; any other count shows a
                // warning.
                if (num != 1)
                {
                    MessageBoxs.ShowWarningMessage("保存不成功！");
                }
            }
        }

        public virtual void DataManageBasic_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (!e.Column.ExtendedProperties.Contains("TYPEFLAG"))
                return;
            string type = e.Column.ExtendedProperties["TYPEFLAG"].ToString();
            if (type == "@CELLCOL")
            {
                MessageBoxs.ShowWarningMessage("从单元格挖掘出的数值不允许修改！");
                e.ProposedValue = e.Row[e.Column];
            }
        }
        #endregion

        #region 更新资源

        /// <summary>
        /// 这一行可有可无，因为在获取指标的时候有逻辑可以不让其下载模版和计算公式的
        /// </summary>
        private void UpdateModel()
        {
            // Starts UpModel on a new foreground thread and returns at once; the thread is neither
            // tracked nor joined.
            System.Threading.Thread th = new System.Threading.Thread(UpModel);
            th.Start();
        }
        /// <summary>
        /// 更新的方法，将计算公式和模型在不同的线程中更新
        /// 原因是在做克隆模型的时候，如果进行同时更新操作的话，如果遇到去模型的时候，模型还没有下载成功过，
        /// 那么计算公式克隆的时候将取不到模型，从而引起模型取不到的情况
        /// </summary>
        private void UpModel()
        {
            // UpModelName runs first and sets blnModel. The dialog is shown only when blnModel is
            // true, and it blocks this worker thread, not the caller.
            FormUpModelName frmUp = new FormUpModelName();
            frmUp.UpModelName();
            bool blnup = frmUp.blnModel;
            if (blnup)
                frmUp.ShowDialog();
        }

        /// <summary>
        /// 这一行可有可无，因为在获取指标的时候有逻辑可以不让其下载模版和计算公式的
        /// </summary>
        private void UpdateFormula()
        {
            // Starts UpFormula on a new foreground thread and returns at once, as UpdateModel
            // does.
            System.Threading.Thread th = new System.Threading.Thread(UpFormula);
            th.Start();
        }

        /// <summary>
        /// 更新计算公式
        /// </summary>
        private void UpFormula()
        {
            // UpFormula runs first and sets blnFormula. The dialog appears only when blnFormula is
            // true, and it blocks only this worker thread.
            FormCkeckUpFormula frmFor = new FormCkeckUpFormula();
            frmFor.UpFormula();
            bool blnup = frmFor.blnFormula;
            if (blnup)
                frmFor.ShowDialog();
        }
        #endregion

    }
}

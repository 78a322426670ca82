/*
 * Adapts the report designer for main/sub input forms: it fills the input tree, saves the current
 * sheet's binary layout, and inserts new form-type and form rows. Each insert reads an empty
 * result set only to get the table's columns, fills one new row with a fresh GUID ID and a
 * generated code, and writes it. On success it refreshes the selected tree node with the new ID.
 * Saving checks the sheet in a fixed order and stops at the first step that fails.
 */
using System;
using System.Collections.Generic;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using System.Windows.Forms;
using System.Data;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client;

namespace Cyroto.Norm.UniversalNorm
{
    public class MainSubInputDesigner : Cyroto.Norm.UniversalNorm.ReportDesigner
    {

        /// <summary>
        /// Loads the tree under the "NORMINPUTRUN" key; removing the handler before adding it keeps
        /// at most one subscription on this BizUIS instance.
        /// </summary>
        protected override void LoadInputTree()
        {
            BizUIS _BizUIS = new BizUIS();
            _BizUIS.LoadTrees(this.treeView_Input, "NORMINPUTRUN");
            _BizUIS.TreeNodesAddedRemoved -= new BizUIS.TreeNodesAddedRemovedHandler(_BizUIS_TreeNodesAddedRemoved);
            _BizUIS.TreeNodesAddedRemoved += new BizUIS.TreeNodesAddedRemovedHandler(_BizUIS_TreeNodesAddedRemoved);
        }
        private void _BizUIS_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
        }

        /// <summary>
        /// 保存单据
        /// </summary>
        protected override void Save(bool showtip)
        {
            // Order matters here. The sheet must yield at least one report table, then Check must
            // pass, and only then are the tree tags set and the cell bytes read. A failed Check
            // returns without any message from this method.
            string[] tables = NormUtility.GetRPTTables(this.InputControl.Cell.CellActiveSheet);
            if (tables.Length == 0)
            {
                MessageBoxs.ShowWarningMessage("表单有错误，无法保存");
                return;
            }
            string message;
            if (!Check(out message))
            {
                return;
            }

            this.SetTreeTager();
            byte[] data = this.InputControl.Cell.CellData;
            if (data == null)
            {
                MessageBoxs.ShowWarningMessage("内容为空，无法保存。");
                return;
            }
            // Writes the bytes into the FILECONTENT column of the row whose ID equals ViewID.
            int res = DataUtility.SaveBinaryData
                ("SYS_NORM_INPUTRUN", "ID", ViewID, "FILECONTENT", data, 10240);
            // A result of 1 means success, and only then is Dirty cleared. showtip hides only the
            // success message; failure is always reported.
            if (res == 1)
            {
                if (showtip)
                {
                    MessageBoxs.ShowInfoMessage("保存成功！");
                }
                this.Dirty = false;
            }
            else
            {
                MessageBoxs.ShowInfoMessage("保存失败！");
            }
        }

        /// <summary>
        /// 增加同类输入视图
        /// </summary>
        protected override void AddInputType()
        {
            if (this.treeView_Input.SelectedNode == null)
            {
                MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (this.treeView_Input.SelectedNode.Tag == null)
            {
                return;
            }
            // The top node produces a root-level type code, and an input-type node produces a code
            // under its own code; any other node kind returns quietly.
            Selection TheParentSelection = this.treeView_Input.SelectedNode.Tag as Selection;
            string new_code = "";
            bool haschildren1 = false;
            if (TheParentSelection.TypeFlag == "@TOPNODE")
            {
                new_code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUNTYPE",
                    "CODE", "", ref haschildren1);
            }
            else if (TheParentSelection.TypeFlag == "@INPUTTYPE")
            {
                new_code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUNTYPE",
                    "CODE", TheParentSelection.Code, ref haschildren1);
            }
            else
            {
                return;
            }

            string caption = "新建表单类型";
            // "1<>1" matches no rows, so the data set carries only the column schema used to build
            // the new row.
            DataSet ds = DACClient.GetDataSet("select ID,CODE,DESCRIPTION FROM SYS_NORM_INPUTRUNTYPE WHERE 1<>1");
            DataRow dr = ds.Tables[0].NewRow();
            string newid = Guid.NewGuid().ToString();
            dr["ID"] = newid;
            dr["CODE"] = new_code;
            dr["DESCRIPTION"] = caption;
            ds.Tables[0].Rows.Add(dr);
            int res = DACClient.UpdateRows100(ds);

            // On success the selected node is refreshed with the new ID; no refresh happens on
            // failure.
            if (res == 1)
            {

                BizCommon.RefreshNode(this.treeView_Input.SelectedNode, newid);
            }
            else
            {
                MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }

        protected override void AddNormTable()
        {
            if (this.treeView_Input.SelectedNode == null)
            {
                MessageBoxs.ShowTimeWarningMessage("请选中特定节点");
                return;
            }
            if (this.treeView_Input.SelectedNode.Tag == null)
            {
                return;
            }
            // The new form belongs to the input type found from the selected node, and that type's
            // ID is stored in OFTYPE.
            TreeNode typeNode = BizCommon.GetNode(this.treeView_Input.SelectedNode, "@INPUTTYPE");
            Selection typeSel = typeNode.Tag as Selection;
            string oftype = typeSel.ID;

            MainSubWizard dlg = new MainSubWizard();
            // Cancelling the wizard leaves the database and the tree untouched.
            if (dlg.ShowDialog() != DialogResult.OK) { dlg.Dispose(); return; }
            RPTTYPE rt = dlg.SelectedReportType;

            string RPTName = dlg.RPTName;
            List<string> selectedTables = dlg.SelectedTables;
            DataSet ds = DACClient.GetDataSet("select ID,CODE,DESCRIPTION,TABLENAME,OFTYPE,DEMOS,VIEWTYPE FROM SYS_NORM_INPUTRUN WHERE 1<>1");
            bool haschildren = false;
            // The form code is generated at root level, whichever type was selected.
            string new_code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUN",
                "CODE", "", ref haschildren);
            DataRow dr = ds.Tables[0].NewRow();
            string newid = Guid.NewGuid().ToString();
            dr["ID"] = newid;
            dr["CODE"] = new_code;
            dr["DESCRIPTION"] = RPTName;
            dr["TABLENAME"] = "";
            dr["OFTYPE"] = oftype;
            dr["DEMOS"] = dlg.DEMO;
            dlg.Dispose();
            dr["VIEWTYPE"] = "MAINSUBPG";
            ds.Tables[0].Rows.Add(dr);
            int res = DACClient.UpdateRows100(ds);

            if (res == 1)
            {

                // Once the row is saved, the tree is refreshed and the new view is opened with the
                // tables picked in the wizard.
                BizCommon.RefreshNode(this.treeView_Input.SelectedNode, newid);
                LoadInputView(newid, selectedTables);
            }
            else
            {
                MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }
    }
}

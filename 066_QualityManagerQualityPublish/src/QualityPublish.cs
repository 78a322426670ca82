/*
 * Provides the quality-notice window on top of a tree-and-grid base form. Double-clicking a
 * section node builds a prefix filter from its code and rebinds the grid. ShowAdd and UpdateData
 * both configure a DlgSaveBasic over BIZ_MAS_INFOISSUE with the same ten display columns.
 * GetFileData reads the ADDDOC bytes of the currently selected grid row. ClickedNode is shared
 * state: the double-click handler sets it, and ShowAdd reads it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;
using System.Collections;
using System.Collections.Specialized;
using Cyroto.Common.BizCommon;
using System.Data;
using SafeManager.Common;

namespace QualityManager.QualityPublish
{
    public class QualityPublish : TreeGridMainForm
    {
        public QualityPublish()
        {
            this.GUID = "1BEAB268-3FC1-4d5f-9462-0EA6B0798F11";
            this.Text = "质量发布";
            // TableName feeds the add and edit dialogs, GetNextCode and the base form.
            this.TableName = "BIZ_MAS_INFOISSUE";
        }
        public override void LoadLeftTree()
        {
            InitiLeftTree();

            BizUIS bizUIS = new BizUIS();
            bizUIS.LoadTrees(this.treeView1, "SUBSCTTREE", "京承高速公路三期工程");
        }
        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The node is stored so ShowAdd can later read the selected section from it.
            this.ClickedNode = e.Node;

            Selection selection = this.ClickedNode.Tag as Selection;

            if (null != selection)
            {
                Clipboard.SetText(selection.TypeFlag);

                // Only section nodes, flagged "@SUBSCTTREE", filter the grid; other nodes are
                // ignored.
                if (selection.TypeFlag == "@SUBSCTTREE")
                {
                    if (!string.IsNullOrEmpty(selection.Code))
                    {
                        // This is a prefix match with single quotes doubled. For example, code
                        // "0102" matches "0102" and "010203", and "A'B" becomes "A''B".
                        this.Where = "BIZ_MAS_INFOISSUE.OFSUBCT like '" + selection.Code.Replace("'", "''") + "%'";
                        this.BindGrid();
                    }
                }

            } 
        }

        #region 抽象函数的实现
        /// <summary>
        /// Adding works only while the last double-clicked node is a section. Otherwise the method
        /// returns without opening a dialog.
        /// </summary>
        public override void ShowAdd()
        {
            Selection selection = this.ClickedNode == null ? null : this.ClickedNode.Tag as Selection;

            if (null == selection) return;
            if (selection.TypeFlag != "@SUBSCTTREE") return;



            DlgSaveBasic editDlg = new DlgSaveBasic();
            editDlg.Text = "质量发布添加";
            editDlg.TableName = this.TableName;

            StringCollection sc = new StringCollection();
            sc.AddRange(new string[] {
                "CODE",      
                "TITLE", 
                "OFSUBCT", 
                "PUTDATE", 
                "PUTORG", 
                "EDITOR", 
                "MSNFROM", 
                "MSNTYPE",
                "MSNMAIN",
                "ADDDOC"});
            editDlg.DisplayColumns = sc;

            // A fresh GUID is supplied as the hidden ID column, so every added notice gets its own
            // key.
            Hashtable notdisp = new Hashtable();
            notdisp.Add("ID", Guid.NewGuid().ToString());
            editDlg.NotDispColNameAndValue = notdisp;

            DataTable dt = new DataTable();

            //标题一定是字符串类型
            dt.Columns.Add("ColName", typeof(string));
            dt.Columns.Add("DislayText", typeof(string));
            dt.Columns.Add("Value", typeof(string));

            DataRow dr1 = dt.NewRow();
            // Each row gives the column name, the display text and the stored value. The section
            // shows its description but stores its code.
            dr1.ItemArray = new string[] { "OFSUBCT", selection.Description, selection.Code };
            dt.Rows.Add(dr1);

            DataRow dr = dt.NewRow();
            // GetNextCode is called twice, once for the displayed text and once for the stored
            // value of CODE.
            dr.ItemArray = new string[] { "CODE", 
                GetNextCode(""), 
                GetNextCode("")}; ;
            dt.Rows.Add(dr);

            editDlg.DefaultVelueModify = false;
            editDlg.ColumnControlCount = 5;
            editDlg.IsRunDialog = true;

            if (editDlg.ShowDialogEx(dt) == DialogResult.OK)
            {
                // A left single-click on the same node is passed to this screen's double-click
                // handler once the dialog returns OK, which lists the section's notices by OFSUBCT.
                TreeNodeMouseClickEventArgs args = new TreeNodeMouseClickEventArgs(this.ClickedNode, MouseButtons.Left, 1, 0, 0);

                this.treeView1_NodeMouseDoubleClick(this.treeView1, args);
            }  
        }

        /// <summary>
        /// The NoComplete flag filled by the call is discarded; only the returned code is used.
        /// </summary>
        private string GetNextCode(string Code)
        {
            bool NoComplete = false;
            return BizCommon.GetCodeColNextCode(this.TableName, "CODE", Code, ref NoComplete);
        }

        public override void UpdateData()
        {
            DlgSaveBasic editDlg = new DlgSaveBasic();
            editDlg.Text = "质量发布修改";
            editDlg.TableName = this.TableName;

            StringCollection sc = new StringCollection();
            sc.AddRange(new string[] {
                "CODE",      
                "TITLE", 
                "OFSUBCT", 
                "PUTDATE", 
                "PUTORG", 
                "EDITOR", 
                "MSNFROM", 
                "MSNTYPE",
                "MSNMAIN",
                "ADDDOC"});
            editDlg.DisplayColumns = sc;

            StringCollection scMo = new StringCollection();
            // This list leaves out CODE and OFSUBCT, which sc still shows. It goes to the dialog
            // together with the current row.
            scMo.AddRange(new string[] {
                "TITLE", 
                "PUTDATE", 
                "PUTORG", 
                "EDITOR", 
                "MSNFROM", 
                "MSNTYPE",
                "MSNMAIN",
                "ADDDOC"});

            editDlg.DefaultVelueModify = false;
            editDlg.ColumnControlCount = 5;
            editDlg.IsRunDialog = true;

            if (editDlg.ShowDialogEx(GetCurrentDataRow(), scMo) == DialogResult.OK)
            {
            }  
        }
        #endregion

        #region 获取附件
        public override byte[] GetFileData()
        {
            try
            {
                // The current row's ID is quoted with single quotes doubled before it is put into
                // the query.
                string strSql = "select ADDDOC from BIZ_MAS_INFOISSUE where ID = '" + this.GetCurrentDataRow()["ID"].ToString().Replace("'", "''") + "'";
                DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["ADDDOC"] == System.DBNull.Value)
                    {
                        // An empty array is returned when no row is found, when ADDDOC is DBNull
                        // or when any exception occurs, so callers cannot tell these cases apart.
                        return new byte[0];
                    }
                    // The as cast yields null if the stored value is not a byte array.
                    return dt.Rows[0]["ADDDOC"] as byte[];
                }
                return new byte[0];
            }
            catch
            {
                return new byte[0];
            }
        }
        #endregion
    }
}

/*
 * Keeps a local database and a remote server in step through one Windows Forms dialog. Uploads
 * read local rows through Services.Agent.CallService, look each row up by id on the server through
 * CallRemoteService, and pass both to UpdateAddData, which copies the row when the local SCAP is
 * higher and then marks the local row. Downloads count the remote rows, fetch them in pages of
 * 100, and merge each page into a full local table through UpdateLoca, which can recurse into
 * linked sheet rows and write long EXPRESSION data to files. A non-empty
 * ClientLoginInfo.RemoteUser is needed before any remote call. The bln_Flag and dt_DownTable
 * fields are shared between the tree-node actions.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;

//客户端引用
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.Doc.DataManage;
using Cyroto.Client.DOC.TemplateDownload;

//通用资源
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Common.BizCommon;
using CG.Animation;
using System.Text;

namespace Cyroto.Client.DOC.DataBackup
{
    /// <summary>
    /// 资源上传与下载
    /// </summary>
    public partial class FormUpdateDownloadData : Form
    {
        /// <summary>
        /// Container for designer components; the Dispose override in the designer half of the
        /// class releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set to true only by Enters, once RemoteUser is non-empty. The tree-node actions
        /// (UpDataMode, UpDataSheet, DownloadModes, DownloadSheets) call Enters before each row or
        /// query while this is false. The button handlers run their own login loop and never touch
        /// it.
        /// </summary>
        private bool bln_Flag = false;

        public FormUpdateDownloadData()
        {
            TitleImageClass.TitleImage(this);
            InitializeComponent();
        }

        /// <summary>
        /// 登录函数
        /// </summary>
        public void Enters()
        {
            // Prompts repeatedly while no remote user is known. If the dialog returns OK and the
            // login fails, the continue shows the dialog again. A successful login, or any dialog
            // result other than OK, reaches the break, so cancelling leaves RemoteUser empty.
            while (ClientLoginInfos.ClientLoginInfo.RemoteUser == "")
            {
                LoginDialog login_form = new LoginDialog();
                if (login_form.ShowDialog() == DialogResult.OK)
                {
                    string user = login_form.com_User.Text;
                    string pass = login_form.text_Pass.Text;
                    bool Login_Result = Services.Agent.LoginRemoteServer(user, pass);

                    if (Login_Result == false)
                    {
                        continue;
                    }
                }
                break;

            }
            // Checked again after the loop because a cancelled dialog also leaves it. In that case
            // bln_Flag stays false and the next tree-node action prompts again.
            if (ClientLoginInfos.ClientLoginInfo.RemoteUser != "")
            {
                bln_Flag = true;
            }
        }

        #region 资源上传
        private void btn_Upload_Click(object sender, EventArgs e)
        {
            // Same login loop as Enters, repeated here so that the button works without a prior
            // tree-node action; it does not set bln_Flag.
            while (ClientLoginInfos.ClientLoginInfo.RemoteUser == "")
            {
                LoginDialog login_form = new LoginDialog();
                if (login_form.ShowDialog() == DialogResult.OK)
                {
                    string user = login_form.com_User.Text;
                    string pass = login_form.text_Pass.Text;
                    bool Login_Result = Services.Agent.LoginRemoteServer(user, pass);

                    if (Login_Result == false)
                    {
                        continue;
                    }
                }
                break;

            }
            if (ClientLoginInfos.ClientLoginInfo.RemoteUser != "")
            {
                // Switches the upload page's animation from the designer settings (AutoPlay false,
                // Copy) to Move and starts it. The uploads below then run synchronously inside
                // this click handler.
                cgAnimation.AutoPlay = true;
                cgAnimation.AVIFileType = CG.Animation.CGAVIFileType.Move;
                cgAnimation.Play();

                // The selected uploads always run in this order: templates and sheets, categories,
                // data, permission tables. Each one reads its own local tables, so they do not
                // depend on each other's results.
                if (ck_ModeUpdate.Checked)
                {
                    GetModeUpdate();
                }
                if (ck_PrjsortUpdate.Checked)
                {
                    PrjsortUpdate();
                }
                if (ck_DataUpdate.Checked)
                {
                    GetDataUpdate();
                }
                if (ck_ActionUpdate.Checked)
                {
                    GetActionUpdate();
                }
            }

        }
        public void GetModeUpdate()
        {
            //获取表单、模板基本信息的数据集
            string[] strs = new string[2];
            // Picks local sheet and template rows that either have SCDF = 2 or have SCCT of 1 or
            // 2. Rows marked 32 by a finished upload fall out of the SCCT part of this filter, but
            // SCDF = 2 rows are read again on every run.
            strs[0] = "SELECT * FROM BIZ_CDR_PRJSHEET WHERE SCDF = 2 OR SCCT = 1 OR SCCT = 2  ";
            strs[1] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE SCDF = 2 OR SCCT = 1 OR SCCT = 2  ";
            // Sends both queries in one call to the local service; a result that is not a DataSet
            // becomes null through the as cast.
            DataSet dst = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strs }) as DataSet;
            if (dst == null)
            {
                // Button2 makes No the default answer, so pressing Enter stops the upload.
                DialogResult result = FrameManager.ShowQuestion("提示：", "表单、模板上传相关表为空，是否继续？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                    return;
            }
            // Handles every returned table in query order; with no DataSet (answered Yes) there is
            // none. Each table's TableName is reused to build the server lookup, so it has to name
            // a table that exists on the server.
            for (int u = 0; dst != null && u < dst.Tables.Count; u++)
            {
                DataTable dt = dst.Tables[u];
                if (dt == null)
                {
                    DialogResult result = FrameManager.ShowQuestion("提示：", dt.TableName + "表没有数据，是否继续？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                        return;
                }
                string str_TableName = dt.TableName;
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // One remote query per local row, keyed by its id. SqlText doubles any single
                    // quote, so an id of a'b is sent as 'a''b'.
                    string str = "SELECT *  FROM  " + str_TableName + "  WHERE  id = '" + SqlText(dt.Rows[i]["id"].ToString()) + "'";

                    // A failed remote read skips only this row; the remaining rows are still
                    // tried.
                    DataTable dt_Remote = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    if (dt_Remote == null)
                        continue;

                    // A row with SCCT and SCAP is handed on, as in UpDataMode; UpdateAddData then
                    // chooses between updating and inserting by how many rows the server returned.
                    if (dt.Rows[i]["SCCT"] != null)
                    {
                        if ((dt.Rows[i]["SCAP"] != null))
                        {
                            UpdateAddData(dt, i, dt_Remote);
                        }
                    }
                }
            }
        }
        public void PrjsortUpdate()
        {
            string[] strs = new string[2];
            // Category and template-use rows with SCCT 1 or 2. Unlike GetModeUpdate, this stops
            // with a warning when no DataSet comes back.
            strs[0] = "SELECT * FROM BIZ_CDS_PRJSORT where SCCT = 1 OR SCCT = 2   ";
            strs[1] = "SELECT * FROM BIZ_CDR_PRJMODEUSE where SCCT = 1 OR SCCT = 2   ";
            DataSet dst = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strs }) as DataSet;
            if (dst == null)
            {
                FrameManager.ShowWarning("数据上传获取本地数据出错！");
                return;
            }
            for (int u = 0; u < dst.Tables.Count; u++)
            {
                DataTable dt = dst.Tables[u];
                if (dt == null)
                {
                    DialogResult result = FrameManager.ShowQuestion("提示：", dt.TableName + "表没有数据，是否继续？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                        return;
                }
                string str_TableName = dt.TableName;
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    string str = "SELECT *  FROM  " + str_TableName + "  WHERE  id = '" + SqlText(dt.Rows[i]["id"].ToString()) + "'";

                    DataTable dt_Remote = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    if (dt_Remote == null)
                        continue;

                    // Same gate as in GetModeUpdate: a remote row is overwritten only when the
                    // local SCAP is higher, and is added when the server has no row with this id.
                    if (dt.Rows[i]["SCCT"] != null)
                    {
                        if ((dt.Rows[i]["SCAP"] != null))
                        {
                            UpdateAddData(dt, i, dt_Remote);
                        }
                    }
                }
            }
        }
        public void GetDataUpdate()
        {
            // Four tables in a fixed order: data rows, sheet cells, signatures and out-view rows.
            // Each table is processed to the end before the next begins.
            string[] strs = new string[4];
            strs[0] = "SELECT * FROM BIZ_CDR_PRJDATA   where  SCCT = 1 OR SCCT = 2   ";
            strs[1] = "SELECT * FROM BIZ_SYS_SHEETCELL  where SCCT = 1 OR SCCT = 2   ";
            strs[2] = "SELECT * FROM BIZ_CDR_DATASIGN   where SCCT = 1 OR SCCT = 2   ";
            strs[3] = "SELECT * FROM BIZ_CDR_OUTVIEWDATA where SCCT = 1 OR SCCT = 2   ";
            DataSet dst = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strs }) as DataSet;
            if (dst == null)
            {
                FrameManager.ShowWarning("数据上传获取本地数据出错！");
                return;
            }
            for (int u = 0; u < dst.Tables.Count; u++)
            {
                DataTable dt = dst.Tables[u];
                if (dt == null)
                {
                    DialogResult result = FrameManager.ShowQuestion("提示：", dt.TableName + "表没有数据，是否继续？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                        return;
                }
                string str_TableName = dt.TableName;
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    string str = "SELECT *  FROM  " + str_TableName + "  WHERE  id = '" + SqlText(dt.Rows[i]["id"].ToString()) + "'";

                    DataTable dt_Remote = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    if (dt_Remote == null)
                        continue;

                    if (dt.Rows[i]["SCCT"] != null)
                    {
                        if ((dt.Rows[i]["SCAP"] != null))
                        {
                            UpdateAddData(dt, i, dt_Remote);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 右击资源上传
        /// </summary>
        /// <param name="tn"></param>
        public void GetDataUpdate(TreeNode tn)
        {
            // The node's Tag must hold a Selection. Its TypeFlag picks how narrow the upload is,
            // and its Code is the value matched at that level of the tree.
            Selection seleObj = tn.Tag as Selection;
            string str_Type = seleObj.TypeFlag;
            string str_Code = SqlText(seleObj.Code);
            // The same four tables as the parameterless overload, in the same order. The cell,
            // signature and out-view queries select through a subquery on BIZ_CDR_PRJDATA with the
            // same filter, so only children of matching data rows are uploaded.
            string[] strs = new string[4];
            // Project node: only data rows whose OFPRJITEM is the node's code.
            if (str_Type == "@PRJ")
            {
                strs[0] = " SELECT * FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND  OFPRJITEM = '" + str_Code + "'  ";
                strs[1] = " SELECT * FROM BIZ_SYS_SHEETCELL  WHERE  (SCCT = 1 OR SCCT = 2) AND  OFDATA in (SELECT id  FROM BIZ_CDR_PRJDATA   where   (SCCT = 1 OR SCCT = 2) AND OFPRJITEM = '" + str_Code + "' ) ";
                strs[2] = " SELECT * FROM BIZ_CDR_DATASIGN   WHERE  (SCCT = 1 OR SCCT = 2) AND  OFDATA in (SELECT id  FROM BIZ_CDR_PRJDATA   where   (SCCT = 1 OR SCCT = 2) AND OFPRJITEM = '" + str_Code + "' )  ";
                strs[3] = " SELECT * FROM BIZ_CDR_OUTVIEWDATA  WHERE  (SCCT = 1 OR SCCT = 2) AND  DATAID in (SELECT id  FROM BIZ_CDR_PRJDATA   where   (SCCT = 1 OR SCCT = 2) AND OFPRJITEM = '" + str_Code + "' )  ";
            }
            // Department node: the project code comes from the nearest @PRJ ancestor through
            // BizCommon.GetNodeCode, and OFDEP must match the node's code.
            if (str_Type == "@DEP")
            {
                string str_Prj = SqlText(BizCommon.GetNodeCode(tn, "@PRJ"));
                strs[0] = " SELECT * FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND  OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Code + "'";
                strs[1] = " SELECT * FROM BIZ_SYS_SHEETCELL  WHERE  (SCCT = 1 OR SCCT = 2) AND  OFDATA in (SELECT ID FROM BIZ_CDR_PRJDATA WHERE (SCCT = 1 OR SCCT = 2) AND  OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Code + "' )";
                strs[2] = " SELECT * FROM BIZ_CDR_DATASIGN   WHERE  (SCCT = 1 OR SCCT = 2) AND  OFDATA in (SELECT ID FROM BIZ_CDR_PRJDATA  WHERE (SCCT = 1 OR SCCT = 2) AND  OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Code + "') ";
                strs[3] = " SELECT * FROM BIZ_CDR_OUTVIEWDATA  WHERE  (SCCT = 1 OR SCCT = 2) AND  DATAID in (SELECT ID FROM BIZ_CDR_PRJDATA  WHERE (SCCT = 1 OR SCCT = 2) AND  OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Code + "' )";
            }
            // Contract-number node: the project and department codes come from ancestors, and
            // CTNUM must match the node's code.
            if (str_Type == "@PCT")
            {
                string str_Prj = SqlText(BizCommon.GetNodeCode(tn, "@PRJ"));
                string str_Dep = SqlText(BizCommon.GetNodeCode(tn, "@DEP"));
                strs[0] = " SELECT * FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND  OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Code + "'";
                strs[1] = " SELECT * FROM BIZ_SYS_SHEETCELL  WHERE  (SCCT = 1 OR SCCT = 2) AND  OFDATA in ( SELECT ID  FROM BIZ_CDR_PRJDATA  WHERE  (SCCT = 1 OR SCCT = 2) AND  OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Code + "' ) ";
                strs[2] = " SELECT * FROM BIZ_CDR_DATASIGN   WHERE  (SCCT = 1 OR SCCT = 2) AND  OFDATA in ( SELECT ID FROM BIZ_CDR_PRJDATA  WHERE  (SCCT = 1 OR SCCT = 2) AND  OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Code + "' )  ";
                strs[3] = " SELECT * FROM BIZ_CDR_OUTVIEWDATA  WHERE  (SCCT = 1 OR SCCT = 2) AND  DATAID in ( SELECT ID FROM BIZ_CDR_PRJDATA  WHERE  (SCCT = 1 OR SCCT = 2) AND  OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Code + "' )  ";
            }

            // Category node: adds a PRJSORT match on the node's code to the three ancestor codes.
            if (str_Type == "@PRJSORT")
            {
                string str_Prj = SqlText(BizCommon.GetNodeCode(tn, "@PRJ"));
                string str_Dep = SqlText(BizCommon.GetNodeCode(tn, "@DEP"));
                string str_Pct = SqlText(BizCommon.GetNodeCode(tn, "@PCT"));

                strs[0] = " SELECT * FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND  OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Pct + "'  AND  PRJSORT = '" + str_Code + "'";
                strs[1] = " SELECT * FROM BIZ_SYS_SHEETCELL  WHERE  (SCCT = 1 OR SCCT = 2) AND  OFDATA in (SELECT ID FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Pct + "'  AND  PRJSORT = '" + str_Code + "') ";
                strs[2] = " SELECT * FROM BIZ_CDR_DATASIGN   WHERE  (SCCT = 1 OR SCCT = 2) AND  OFDATA in (SELECT ID FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Pct + "'  AND  PRJSORT = '" + str_Code + "' )  ";
                strs[3] = " SELECT * FROM BIZ_CDR_OUTVIEWDATA  WHERE  (SCCT = 1 OR SCCT = 2) AND  DATAID in (SELECT ID FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Pct + "'  AND  PRJSORT = '" + str_Code + "' )  ";
            }
            // Template node: the category is the parent node's code instead of an @PRJSORT lookup,
            // and SCPT must match this node's code. The parent's Tag must also be a Selection.
            if (str_Type == "@TEMPLET")
            {
                string str_Prj = SqlText(BizCommon.GetNodeCode(tn, "@PRJ"));
                string str_Dep = SqlText(BizCommon.GetNodeCode(tn, "@DEP"));
                string str_Pct = SqlText(BizCommon.GetNodeCode(tn, "@PCT"));
                TreeNode tn_Parent = tn.Parent;
                Selection seleObj_Parent = tn_Parent.Tag as Selection;
                string str_Parent_Code = SqlText(seleObj_Parent.Code);
                strs[0] = " SELECT * FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Pct + "'  AND  PRJSORT = '" + str_Parent_Code + "' AND  SCPT = '" + str_Code + "'";
                strs[1] = " SELECT * FROM BIZ_SYS_SHEETCELL  WHERE  (SCCT = 1 OR SCCT = 2) AND  OFDATA in (SELECT ID FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Pct + "'  AND  PRJSORT = '" + str_Parent_Code + "' AND  SCPT = '" + str_Code + "') ";
                strs[2] = " SELECT * FROM BIZ_CDR_DATASIGN   WHERE  (SCCT = 1 OR SCCT = 2) AND  OFDATA in (SELECT ID FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Pct + "'  AND  PRJSORT = '" + str_Parent_Code + "' AND  SCPT = '" + str_Code + "')  ";
                strs[3] = " SELECT * FROM BIZ_CDR_OUTVIEWDATA  WHERE  (SCCT = 1 OR SCCT = 2) AND  DATAID in (SELECT ID FROM BIZ_CDR_PRJDATA   WHERE  (SCCT = 1 OR SCCT = 2) AND OFPRJITEM = '" + str_Prj + "' AND  OFDEP = '" + str_Dep + "' AND  CTNUM = '" + str_Pct + "'  AND  PRJSORT = '" + str_Parent_Code + "' AND  SCPT = '" + str_Code + "' )  ";
            }
            // Runs all four scoped queries locally in one call. A null result stops the whole
            // upload with a warning.
            DataSet dst = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strs }) as DataSet;
            if (dst == null)
            {
                FrameManager.ShowWarning("数据上传获取本地数据出错！");
                return;
            }
            for (int u = 0; u < dst.Tables.Count; u++)
            {
                DataTable dt = dst.Tables[u];
                if (dt == null)
                {
                    DialogResult result = FrameManager.ShowQuestion("提示：", dt.TableName + "表没有数据，是否继续？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                        return;
                }
                string str_TableName = dt.TableName;
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    string str = "SELECT *  FROM  " + str_TableName + "  WHERE  id = '" + SqlText(dt.Rows[i]["id"].ToString()) + "'";

                    DataTable dt_Remote = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    if (dt_Remote == null)
                        continue;

                    // Written as early exits, but the rule is the same as in the other upload
                    // loops: SCCT check, then the local SCAP check.
                    if (dt.Rows[i]["SCCT"] == null)
                        continue;

                    if (dt.Rows[i]["SCAP"] != null)
                    {
                        UpdateAddData(dt, i, dt_Remote);
                    }
                }
            }
        }
        public void GetActionUpdate()
        {
            // Eleven permission and user tables, each filtered to SCCT 1 or 2. A table is fully
            // uploaded before the next one starts.
            string[] strs = new string[11];
            strs[0] = " SELECT * FROM SYS_ROLETYPE   where  SCCT = 1 OR SCCT = 2   ";
            strs[1] = " SELECT * FROM SYS_ROLES      where  SCCT = 1 OR SCCT = 2   ";
            strs[2] = " SELECT * FROM SYS_USERS      where  SCCT = 1 OR SCCT = 2   ";
            strs[3] = " SELECT * FROM SYS_TREEAUTH   where  SCCT = 1 OR SCCT = 2   ";
            strs[4] = " SELECT * FROM SYS_ACTIONAUTH where  SCCT = 1 OR SCCT = 2   ";
            strs[5] = " SELECT * FROM SYS_SIGNLEVER  where  SCCT = 1 OR SCCT = 2   ";
            strs[6] = " SELECT * FROM SYS_DAUTYPE   where  SCCT = 1 OR SCCT = 2   ";
            strs[7] = " SELECT * FROM SYS_COLAUTH   where  SCCT = 1 OR SCCT = 2   ";
            strs[8] = " SELECT * FROM SYS_ROWAUTH   where  SCCT = 1 OR SCCT = 2   ";
            strs[9] = " SELECT * FROM SYS_UIAHTHS   where  SCCT = 1 OR SCCT = 2   ";
            strs[10] = " SELECT * FROM SYS_BIZAUTHS where  SCCT = 1 OR SCCT = 2   ";


            DataSet dst = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strs }) as DataSet;
            if (dst == null)
            {
                FrameManager.ShowWarning("数据上传获取本地数据出错！");
                return;
            }
            for (int u = 0; u < dst.Tables.Count; u++)
            {
                DataTable dt = dst.Tables[u];
                if (dt == null)
                {
                    DialogResult result = FrameManager.ShowQuestion("提示：", dt.TableName + "表没有数据，是否继续？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                        return;
                }
                string str_TableName = dt.TableName;
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    string str = "SELECT *  FROM  " + str_TableName + "  WHERE  id = '" + SqlText(dt.Rows[i]["id"].ToString()) + "'";

                    DataTable dt_Remote = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    if (dt_Remote == null)
                        continue;

                    // A row reaches UpdateAddData through the same checks used by the other
                    // upload loops.
                    if (dt.Rows[i]["SCCT"] != null)
                    {
                        if ((dt.Rows[i]["SCAP"] != null))
                        {
                            UpdateAddData(dt, i, dt_Remote);
                        }
                    }
                }
            }
        }
        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            // The designer also sets this button's DialogResult to Cancel.
            this.Close();
        }
        #endregion
        #region 资源下载

        public void btn_Download_Click(object sender, EventArgs e)
        {

            // Same login loop as the upload button; a cancelled dialog leaves RemoteUser empty,
            // and nothing is downloaded.
            while (ClientLoginInfos.ClientLoginInfo.RemoteUser == "")
            {
                LoginDialog login_form = new LoginDialog();
                if (login_form.ShowDialog() == DialogResult.OK)
                {
                    string user = login_form.com_User.Text;
                    string pass = login_form.text_Pass.Text;
                    bool Login_Result = Services.Agent.LoginRemoteServer(user, pass);

                    if (Login_Result == false)
                    {
                        continue;
                    }
                }
                break;

            }
            if (ClientLoginInfos.ClientLoginInfo.RemoteUser != "")
            {
                // Starts the download page's own animation control, which is separate from the one
                // on the upload page.
                cgAnimation1.AutoPlay = true;
                cgAnimation1.AVIFileType = CG.Animation.CGAVIFileType.Move;
                cgAnimation1.Play();

                // The download order differs from the upload order: templates, data, categories,
                // base data, then permissions.
                if (ck_ModeDownload.Checked)
                {
                    ModeDownload();
                }
                if (ck_DataDownload.Checked)
                {
                    DataDownload();
                }
                if (ck_PrjsortDownload.Checked)
                {
                    PrjsortDownload();
                }
                if (ck_BaseDataDownload.Checked)
                {
                    BaseDataDownload();
                }
                if (ck_ActionDownload.Checked)
                {
                    ActionDownload();
                }
            }

        }
        public void BaseDataDownload()
        {
            string[] strs = new string[6];
            // Counts run on the server. Only the first column of the first row is read later, so
            // the Number alias is not relied on.
            strs[0] = "SELECT count(*) AS Number FROM BIZ_CDR_PRJITEM    ";
            strs[1] = "SELECT count(*) AS Number FROM BIZ_CDR_ORGINFO    ";
            strs[2] = "SELECT count(*) AS Number FROM BIZ_MSP_SUBSCT     ";
            strs[3] = "SELECT count(*) AS Number FROM BIZ_CDR_CTDEP      ";
            strs[4] = "SELECT count(*) AS Number FROM BIZ_CDR_CTITEM     ";
            strs[5] = "SELECT count(*) AS Number FROM BIZ_DEPRELATION    ";
            for (int i = 0; i < strs.Length; i++)
            {
                // A null count result stops the whole method, so later tables in the list are not
                // downloaded either.
                DataTable dt = (Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strs[i] }) as DataTable);
                if (dt == null)
                {
                    FrameManager.ShowWarning("数据下载获取本地数据出错！");
                    return;
                }

                if (dt.Rows.Count == 0)
                    continue;
                // The name of the returned count table is reused both for the full local read and
                // for the paged remote queries.
                string str_TableName = dt.TableName;
                string NumMethod = "SELECT * FROM " + str_TableName + "";
                // Loads the entire local table. It becomes the merge target for every page of this
                // table, and UpdateLoca later saves it back as a whole.
                DataTable dtLoca = (Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { NumMethod }) as DataTable);
                // Tables with no local rows are skipped, so this loop only merges into tables that
                // already hold data.
                if (dtLoca.Rows.Count == 0)
                    continue;
                //获取行数
                int intNum = int.Parse(dt.Rows[0][0].ToString());
                //服务器端 取100条 进行 本地存储
                int Num1 = intNum / 100;
                // Page count is the row count divided by 100, rounded up. For example, 250 rows
                // give 250 / 100 = 2 with remainder 50, so 3 pages; 200 rows give exactly 2 pages;
                // 0 rows give none.
                int Num2 = intNum % 100;
                if (Num2 != 0)
                    Num1 = Num1 + 1;

                // Page j returns the rows ranked 100*j+1 to 100*j+100 by ID. For example, j = 2
                // excludes the first 200 ids and returns the next 100. The pages only line up if
                // the server's ID order does not change between calls.
                for (int j = 0; j < Num1; j++)
                {
                    string str = "";
                    if (j == 0)
                    {
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " ORDER BY ID ";
                    }
                    else
                    {
                        int m_int = 100 * j;
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " WHERE (ID NOT IN  (SELECT TOP " + m_int + " id  FROM " + str_TableName + "  ORDER BY id)) ORDER BY ID ";
                    }
                    DataTable dt_DownTable = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    // Every page merges into the same dtLoca, so rows inserted from earlier pages
                    // are found by id in later ones. The local dt_DownTable declared here hides
                    // the form field of the same name. UpdateLoca's DownJudgeMethod still reads
                    // the field, which holds whatever DownloadModes or DownloadSheets last stored,
                    // or null on a fresh form.
                    UpdateLoca(dtLoca, dt_DownTable);
                }
            }
        }
        public void PrjsortDownload()
        {
            string[] strs = new string[2];

            // No alias is given; the count is read by column index, so an alias is not needed.
            strs[0] = "SELECT count(*) FROM BIZ_CDS_PRJSORT       ";
            strs[1] = "SELECT count(*) FROM BIZ_CDR_PRJMODEUSE   ";
            for (int i = 0; i < strs.Length; i++)
            {
                DataTable dt = (Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strs[i] }) as DataTable);
                if (dt == null)
                {
                    FrameManager.ShowWarning("数据下载获取本地数据出错！");
                    return;
                }

                if (dt.Rows.Count == 0)
                    continue;
                string str_TableName = dt.TableName;
                string NumMethod = "SELECT * FROM " + str_TableName + "";
                DataTable dtLoca = (Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { NumMethod }) as DataTable);
                if (dtLoca.Rows.Count == 0)
                    continue;
                //获取行数
                int intNum = int.Parse(dt.Rows[0][0].ToString());
                //服务器端 取100条 进行 本地存储
                int Num1 = intNum / 100;
                int Num2 = intNum % 100;
                if (Num2 != 0)
                    Num1 = Num1 + 1;

                for (int j = 0; j < Num1; j++)
                {
                    string str = "";
                    if (j == 0)
                    {
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " ORDER BY ID ";
                    }
                    else
                    {
                        int m_int = 100 * j;
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " WHERE (ID NOT IN  (SELECT TOP " + m_int + " id  FROM " + str_TableName + "  ORDER BY id)) ORDER BY ID ";
                    }
                    DataTable dt_DownTable = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    UpdateLoca(dtLoca, dt_DownTable);
                }
            }
        }
        public void DataDownload()
        {

            string[] strs = new string[4];
            // The SCCT filter affects only the count, which sets how many pages are requested. The
            // page queries below read the table in ID order without this filter.
            strs[0] = "SELECT count(*) FROM BIZ_CDR_PRJDATA   where  SCCT !=64   ";
            strs[1] = "SELECT count(*) FROM BIZ_SYS_SHEETCELL  where SCCT !=64   ";
            strs[2] = "SELECT count(*) FROM BIZ_CDR_DATASIGN   where SCCT !=64   ";
            strs[3] = "SELECT count(*) FROM BIZ_CDR_OUTVIEWDATA where SCCT !=64   ";

            for (int i = 0; i < strs.Length; i++)
            {
                DataTable dt = (Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strs[i] }) as DataTable);
                if (dt == null)
                {
                    FrameManager.ShowWarning("数据下载获取本地数据出错！");
                    return;
                }

                if (dt.Rows.Count == 0)
                    continue;
                string str_TableName = dt.TableName;
                string NumMethod = "SELECT * FROM " + str_TableName + "";
                DataTable dtLoca = (Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { NumMethod }) as DataTable);
                if (dtLoca.Rows.Count == 0)
                    continue;
                //获取行数
                int intNum = int.Parse(dt.Rows[0][0].ToString());
                //服务器端 取100条 进行 本地存储
                int Num1 = intNum / 100;
                int Num2 = intNum % 100;
                if (Num2 != 0)
                    Num1 = Num1 + 1;

                for (int j = 0; j < Num1; j++)
                {
                    string str = "";
                    if (j == 0)
                    {
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " ORDER BY ID ";
                    }
                    else
                    {
                        int m_int = 100 * j;
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " WHERE (ID NOT IN  (SELECT TOP " + m_int + " id  FROM " + str_TableName + "  ORDER BY id)) ORDER BY ID ";
                    }
                    DataTable dt_DownTable = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    UpdateLoca(dtLoca, dt_DownTable);
                }
            }
        }
        public void ModeDownload()
        {
            string[] strs = new string[2];

            // Counts only SCDF = 1 rows on the server. As in the other downloads, the page queries
            // themselves carry no such filter.
            strs[0] = "SELECT count(*) FROM BIZ_CDR_PRJSHEET WHERE SCDF = 1  "; ;
            strs[1] = "SELECT count(*) FROM BIZ_CDR_PRJMODE WHERE SCDF = 1  ";



            for (int i = 0; i < strs.Length; i++)
            {
                DataTable dt = (Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strs[i] }) as DataTable);
                if (dt == null)
                {
                    FrameManager.ShowWarning("数据下载获取本地数据出错！");
                    return;
                }

                if (dt.Rows.Count == 0)
                    continue;
                string str_TableName = dt.TableName;
                string NumMethod = "SELECT * FROM " + str_TableName + "";
                DataTable dtLoca = (Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { NumMethod }) as DataTable);
                if (dtLoca.Rows.Count == 0)
                    continue;
                //获取行数
                int intNum = int.Parse(dt.Rows[0][0].ToString());
                //服务器端 取100条 进行 本地存储
                int Num1 = intNum / 100;
                int Num2 = intNum % 100;
                if (Num2 != 0)
                    Num1 = Num1 + 1;

                for (int j = 0; j < Num1; j++)
                {
                    string str = "";
                    if (j == 0)
                    {
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " ORDER BY ID ";
                    }
                    else
                    {
                        int m_int = 100 * j;
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " WHERE (ID NOT IN  (SELECT TOP " + m_int + " id  FROM " + str_TableName + "  ORDER BY id)) ORDER BY ID ";
                    }
                    DataTable dt_DownTable = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    UpdateLoca(dtLoca, dt_DownTable);
                }
            }
        }
        public void ActionDownload()
        {
            string[] strs = new string[11];
            // Eleven permission tables, counted on the server without rows whose SCCT is 64. The
            // count only decides how many pages are read.
            strs[0] = " SELECT count(*) FROM SYS_ROLETYPE   where  SCCT != 64   ";
            strs[1] = " SELECT count(*) FROM SYS_ROLES      where  SCCT != 64   ";
            strs[2] = " SELECT count(*) FROM SYS_USERS      where  SCCT != 64   ";
            strs[3] = " SELECT count(*) FROM SYS_TREEAUTH   where  SCCT != 64   ";
            strs[4] = " SELECT count(*) FROM SYS_ACTIONAUTH where  SCCT != 64    ";
            strs[5] = " SELECT count(*) FROM SYS_SIGNLEVER  where  SCCT != 64   ";
            strs[6] = " SELECT count(*) FROM SYS_DAUTYPE   where   SCCT != 64   ";
            strs[7] = " SELECT count(*) FROM SYS_COLAUTH   where   SCCT != 64  ";
            strs[8] = " SELECT count(*) FROM SYS_ROWAUTH   where   SCCT != 64  ";
            strs[9] = " SELECT count(*) FROM SYS_UIAHTHS   where   SCCT != 64  ";
            strs[10] = " SELECT count(*) FROM SYS_BIZAUTHS where   SCCT != 64  ";


            for (int i = 0; i < strs.Length; i++)
            {
                DataTable dt = (Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strs[i] }) as DataTable);
                if (dt == null)
                {
                    FrameManager.ShowWarning("数据下载获取本地数据出错！");
                    return;
                }

                if (dt.Rows.Count == 0)
                    continue;
                string str_TableName = dt.TableName;
                string NumMethod = "SELECT * FROM " + str_TableName + "";
                DataTable dtLoca = (Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { NumMethod }) as DataTable);
                if (dtLoca.Rows.Count == 0)
                    continue;
                //获取行数
                int intNum = int.Parse(dt.Rows[0][0].ToString());
                //服务器端 取100条 进行 本地存储
                int Num1 = intNum / 100;
                int Num2 = intNum % 100;
                if (Num2 != 0)
                    Num1 = Num1 + 1;

                for (int j = 0; j < Num1; j++)
                {
                    string str = "";
                    if (j == 0)
                    {
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " ORDER BY ID ";
                    }
                    else
                    {
                        int m_int = 100 * j;
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " WHERE (ID NOT IN  (SELECT TOP " + m_int + " id  FROM " + str_TableName + "  ORDER BY id)) ORDER BY ID ";
                    }
                    DataTable dt_DownTable = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    UpdateLoca(dtLoca, dt_DownTable);
                }
            }
        }
        #endregion

        public void tbn_Exit_Click(object sender, EventArgs e)
        {

            // Like btn_Cancel, this button's designer DialogResult is Cancel.
            this.Close();
        }

        #region 函数块

        /// <summary>
        /// 拼接到SQL语句中的文本值，单引号转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles every single quote so that a value can sit inside a '...' literal in the
            // concatenated SQL. For example, O'Neil becomes O''Neil. A null input is returned as
            // null, and concatenating null yields an empty string, so the literal becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 资源更新方法（此方法是更新、新增数据）
        /// </summary>
        /// <param name="dt">本地数据集</param>
        /// <param name="p">本地数据集中的行号</param>
        /// <param name="dt_Remote">服务器端数据集</param>
        /// <returns></returns>
        public int UpdateAddData(DataTable dt, int p, DataTable dt_Remote)
        {
            // Exactly one remote row means the server already has this id, so that row is updated.
            // Any other count adds a new row instead.
            if (dt_Remote.Rows.Count == 1)
            {
                // Despite the variable names, str_ID_Local holds the server row's SCAP and
                // str_ID_Remote holds the local row's SCAP. Both are trimmed and parsed as double,
                // so text that is not a number throws a FormatException.
                double str_ID_Local = double.Parse(dt_Remote.Rows[0]["SCAP"].ToString().Trim());
                double str_ID_Remote = double.Parse(dt.Rows[p]["SCAP"].ToString().Trim());
                // The server copy is replaced only when the local SCAP is strictly higher. For
                // example, server 1.0000 and local 1.0002 copies the row; equal values, or a lower
                // local value, return 2 without saving anything and leave the local SCCT as it
                // was.
                if (str_ID_Local < str_ID_Remote)
                {
                    // Columns are copied by name from the local schema, so every local column must
                    // also exist in the server table, or the DataRow indexer throws.
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        string str_ColumnName = dt.Columns[i].ColumnName.ToString();

                        if (dt.Rows[0][str_ColumnName] != null)
                        {
                            dt_Remote.Rows[0][str_ColumnName] = dt.Rows[p][str_ColumnName];
                        }
                        else
                        {
                            dt_Remote.Rows[0][str_ColumnName] = DBNull.Value;
                        }
                        // After the copy, SCTS is overwritten with the client's current time, so
                        // the server records when the upload happened rather than the local
                        // timestamp.
                        if (str_ColumnName.Trim().ToUpper() == "SCTS")
                        {
                            dt_Remote.Rows[0][str_ColumnName] = DateTime.Now;
                        }
                    }
                }
                else
                {
                    // A return value of 2 tells callers such as UpDataMode that nothing was sent,
                    // so no dependent long data or sheets are pushed.
                    return 2;
                }
            }
            else
            {
                // NewRow takes the server table's schema. The row only becomes part of that table
                // through the Rows.Add below, and only then is it sent to the server by Update.
                DataRow dtRw = dt_Remote.NewRow();
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    string str_ColumnName = (string)dt.Columns[j].ColumnName.ToString().Trim();

                    if (dt.Rows[0][str_ColumnName] != null)
                    {
                        dtRw[str_ColumnName] = dt.Rows[p][str_ColumnName];
                    }
                    else
                    {
                        dtRw[str_ColumnName] = DBNull.Value;
                    }

                    if (str_ColumnName.ToUpper() == "SCTS")
                    {
                        dtRw[str_ColumnName] = DateTime.Now;
                    }
                }
                dt_Remote.Rows.Add(dtRw);
            }

            // The whole server table is written back through the remote Update, and success is
            // recognised only by a result whose text is exactly "1".
            object obj_Result1 = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt_Remote });
            if (obj_Result1.ToString() != "1")
            {
                FrameManager.ShowWarning("上传数据错误！");
                return -1;
            }
            else
            {
                // The local row is marked only after the server write succeeds. SCCT becomes 32,
                // which no upload query's 1-or-2 filter selects, and SCTS gets the current time.
                dt.Rows[p]["SCCT"] = 32;
                dt.Rows[p]["SCTS"] = DateTime.Now;

                // Saves the whole local table, so any other pending changes in dt are stored too.
                // Return values: 1 means both saves succeeded, -1 means either save failed and a
                // warning was shown.
                object obj_Result = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
                if (obj_Result.ToString() != "1")
                {
                    FrameManager.ShowWarning("上传标记保存出错！");
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }
        /// <summary>
        /// 上传长度超过255字符串
        /// </summary>
        /// <param name="TabName">表名</param>
        /// <param name="ColName">字段名</param>
        /// <param name="str_Id">id</param>
        /// <param name="str_Postfix">后缀名</param>
        public void UpLongDataByt(string TabName, string ColName, string str_Id, string str_Postfix)
        {
            string fileName = TabName + "_" + ColName + "_" + str_Id + "." + str_Postfix;//注册表名_字段名_ID名.后缀名 
            // Reads the local binary EXPRESSION-style column for one ID through DataUtility and
            // passes 10240 (1024 * 10) as the size argument to both calls.
            byte[] binaryData = DataUtility.GetBinaryData(TabName, "ID", str_Id, ColName, 1024 * 10);
            // Writes those bytes to the same table, column and ID on the server.
            int iResult = DataUtility.RemoteSaveBinaryData(TabName, "ID", str_Id, ColName, binaryData, 1024 * 10);
        }
        /// <summary>
        /// 上传长度超过255字符串
        /// </summary>
        /// <param name="TabName">表名</param>
        /// <param name="ColName">字段名</param>
        /// <param name="str_Id">id</param>
        /// <param name="str_Postfix">后缀名</param>
        public void UpLongDataString(string TabName, string ColName, string str_Id, string str_Postfix)
        {
            string fileName = TabName + "_" + ColName + "_" + str_Id + "." + str_Postfix;//注册表名_字段名_ID名.后缀名 
            // Text counterpart of UpLongDataByt: the local text value is read through GetTxtDatas
            // and saved remotely through RemoteSaveTextData, again with 10240 as the size
            // argument.
            string binaryData = DataUtility.GetTxtDatas(TabName, "", str_Id, ColName, 1024 * 10);
            int iResult = DataUtility.RemoteSaveTextData(TabName, "ID", str_Id, ColName, binaryData, 1024 * 10);
        }
        #endregion

        #region 扩展函数

        #region 资源上传数据库部分

        /// <summary>
        /// 右击模板节点上传模板
        /// </summary>
        /// <param name="tn"></param>
        public void UpDataMode(TreeNode tn)
        {
            // A null node or an unlisted TypeFlag leaves without any database call. The Tag is
            // assumed to be a Selection.
            if (tn == null)
                return;
            Selection seleObj = tn.Tag as Selection;
            string str_Type = seleObj.TypeFlag;
            string str_Code = seleObj.Code;
            string[] strs = new string[1];
            // Picks the template scope: public templates (SCDF 1), private ones (SCDF 2), private
            // ones of one project (OFPRJITEM = Value3), private ones of one contract number (CTNUM
            // = Value3), or a single template by ID. No SCCT filter is applied, so UpdateAddData's
            // SCAP comparison alone decides what is sent.
            if (str_Type == "@PUBLICMODE")
            {
                strs[0] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE SCDF = 1 ";
            }
            else if (str_Type == "@PRIVATEMODE")
            {
                strs[0] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE SCDF= 2 ";
            }
            else if (str_Type == "@PRIVATPRJ")          //部门专用
            {
                string prj = SqlText(seleObj.Value3);
                strs[0] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE SCDF= 2  AND OFPRJITEM = '" + prj + "'";
            }
            else if (str_Type == "@PRIVATPCT")          //项目专用
            {
                string PCT = SqlText(seleObj.Value3);
                strs[0] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE SCDF= 2  AND CTNUM = '" + PCT + "'";
            }
            else if (str_Type == "@TEMPLET")
            {
                strs[0] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE ID  = '" + SqlText(seleObj.ID) + "'";
            }
            else
            {
                return;
            }
            // Unlike the button uploads, these reads use the local GetDataSet with a single query,
            // so the DataSet holds one table.
            DataSet dst = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strs }) as DataSet;

            if (dst == null)
            {
                FrameManager.ShowWarning("数据上传获取本地数据出错！");
                return;
            }
            for (int u = 0; u < dst.Tables.Count; u++)
            {
                DataTable dt = dst.Tables[u];
                if (dt == null)
                {
                    DialogResult result = FrameManager.ShowQuestion("提示：", dt.TableName + "表没有数据，是否继续？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                        return;
                }
                string str_TableName = dt.TableName;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Prompts for a login before each row until one succeeds. If the user cancels,
                    // the remote lookup below still runs for that row.
                    if (!bln_Flag)
                        Enters();  //提示登录

                    string str = "SELECT *  FROM  " + str_TableName + "  WHERE  id = '" + SqlText(dt.Rows[i]["id"].ToString()) + "'";

                    DataTable dt_Remote = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    if (dt_Remote == null)
                        continue;

                    if (dt.Rows[i]["SCCT"] == null)
                        continue;

                    if (dt.Rows[i]["SCAP"] != null)
                    {
                        // Dependent sheets are pushed only when the template itself was saved on
                        // both sides (result 1). A template that is not newer takes none of its
                        // sheets with it.
                        int iResult = UpdateAddData(dt, i, dt_Remote);
                        if (iResult == 1)
                        {
                            // SHEETID lists linked sheet ids separated by '|'. For example,
                            // "S1|S2" splits into S1 and S2, while an empty value splits into one
                            // empty entry, which the check below skips.
                            string str_KeyCode = dt.Rows[i]["SHEETID"].ToString().Trim();
                            string[] arKeyCode = str_KeyCode.Split('|');
                            if (arKeyCode[0].ToString() != string.Empty)
                            {
                                // Builds one OR chain over all linked ids. For example, S1 and S2
                                // give WHERE ID = 'S1' OR ID = 'S2'.
                                string server_Str = "SELECT * FROM BIZ_CDR_PRJSHEET WHERE ID = ";
                                for (int s = 0; s < arKeyCode.Length; s++)
                                {
                                    if (s == 0)
                                    {
                                        server_Str = server_Str + "'" + SqlText(arKeyCode[s].Trim().ToString()) + "'";
                                    }
                                    else
                                    {
                                        server_Str = server_Str + " OR ID =  '" + SqlText(arKeyCode[s].Trim().ToString()) + "'";
                                    }
                                    // Each linked sheet's EXPRESSION long data is sent while the
                                    // id list is still being built, so it goes up before the sheet
                                    // rows themselves.
                                    UpLongDataByt("BIZ_CDR_PRJSHEET", "EXPRESSION", arKeyCode[s], "dat");
                                }
                                // The linked sheets are read from the local database. A null
                                // result returns from the whole method, so the remaining templates
                                // are not processed.
                                DataTable dt_Server_Sheet = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { server_Str }) as DataTable;
                                if (dt_Server_Sheet == null)
                                    return;
                                // Each linked sheet goes through the same remote lookup and
                                // UpdateAddData, so a sheet replaces the server copy only when its
                                // own SCAP is higher.
                                for (int s = 0; s < dt_Server_Sheet.Rows.Count; s++)
                                {
                                    string str_Temp = "SELECT *  FROM  " + dt_Server_Sheet.TableName + "  WHERE  id = '" + SqlText(dt_Server_Sheet.Rows[s]["id"].ToString()) + "'";

                                    DataTable dt_Sheet_Temp = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str_Temp }) as DataTable;
                                    if (dt_Sheet_Temp == null)
                                        continue;

                                    if (dt_Server_Sheet.Rows[s]["SCCT"] == null)
                                        continue;

                                    if (dt_Server_Sheet.Rows[s]["SCAP"] != null)
                                        UpdateAddData(dt_Server_Sheet, s, dt_Sheet_Temp);
                                }
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// 右击节点上传信息报表
        /// </summary>
        /// <param name="tn"></param>
        public void UpDataSheet(TreeNode tn)
        {

            if (tn == null)
                return;
            Selection seleObj = tn.Tag as Selection;
            // A Tag that is not a Selection becomes null through the as cast and ends the call
            // quietly.
            if (seleObj == null)
                return;
            string str_Type = seleObj.TypeFlag;
            string str_Code = seleObj.Code;
            string[] strs = new string[1];

            // Same scope choices as UpDataMode but on the sheet table. The project and contract
            // filters here use the OFPRJ and OFCTNUM columns, not OFPRJITEM and CTNUM.
            if (str_Type == "@SHEETPUBLICMODE")
            {
                strs[0] = "SELECT * FROM BIZ_CDR_PRJSHEET WHERE SCDF = 1 ";
            }
            else if (str_Type == "@SHEETPRIVATEMODE")
            {
                strs[0] = "SELECT * FROM BIZ_CDR_PRJSHEET WHERE SCDF = 2 ";
            }
            else if (str_Type == "@SHEETPRIVATPRJ")
            {
                strs[0] = "SELECT * FROM BIZ_CDR_PRJSHEET WHERE SCDF = 2 AND OFPRJ = '" + SqlText(seleObj.Value3) + "'";
            }
            else if (str_Type == "@SHEETPRIVATPCT")
            {
                strs[0] = "SELECT * FROM BIZ_CDR_PRJSHEET WHERE SCDF = 2 AND OFCTNUM = '" + SqlText(seleObj.Value3) + "'";
            }
            else if (str_Type == "@PRIVATESHEET" || str_Type == "@PUBLICSHEET")
            {
                strs[0] = "SELECT * FROM BIZ_CDR_PRJSHEET WHERE ID = '" + SqlText(seleObj.ID) + "' ";
            }
            else
            {
                return;
            }
            DataSet dst = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strs }) as DataSet;

            if (dst == null)
            {
                FrameManager.ShowWarning("数据上传获取本地数据出错！");
                return;
            }
            for (int u = 0; u < dst.Tables.Count; u++)
            {
                DataTable dt = dst.Tables[u];
                if (dt == null)
                {
                    DialogResult result = FrameManager.ShowQuestion("提示：", dt.TableName + "表没有数据，是否继续？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                        return;
                }
                string str_TableName = dt.TableName;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (!bln_Flag)
                        Enters();  //提示登录

                    string str = "SELECT *  FROM  " + str_TableName + "  WHERE  id = '" + SqlText(dt.Rows[i]["id"].ToString()) + "'";

                    DataTable dt_Remote = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    if (dt_Remote == null)
                        continue;

                    if (dt.Rows[i]["SCCT"] == null)
                        continue;

                    if (dt.Rows[i]["SCAP"] != null)
                    {
                        int iResult = UpdateAddData(dt, i, dt_Remote);
                        if (iResult == 1)
                        {
                            // The long EXPRESSION data follows only a sheet whose row was saved on
                            // both sides. It is keyed by the row's own id.
                            UpLongDataByt("BIZ_CDR_PRJSHEET", "EXPRESSION", dt.Rows[i]["id"].ToString(), "dat");
                        }
                    }
                }
            }
        }

        #endregion

        #region 资源下载数据库部分
        /// <summary>
        /// 本地资源更新方法
        /// </summary>
        /// <param name="dt">本地数据集</param>
        /// <param name="dt_R">服务器端数据集，这个数据集可能是更新过的，也可能是从来就不存在的</param>
        /// <returns></returns>
        public int UpdateLoca(DataTable dt, DataTable dt_R)
        {
            // Collects the ids of rows that were changed or added in dt. An empty list means
            // nothing is saved and no follow-up work runs.
            ArrayList list = new ArrayList();
            for (int s = 0; s < dt_R.Rows.Count; s++)
            {
                bool IsEquals = false;//一个用来判断是否相等
                int long_i = 0;
                // Linear search by trimmed id, so each page costs local rows × page rows
                // comparisons. The first match wins.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["id"].ToString().Trim() == dt_R.Rows[s]["id"].ToString().Trim())
                    {
                        IsEquals = true;
                        long_i = i;
                        break;
                    }
                }
                //如果相等，只是更新已经存在的数据
                if (IsEquals)
                {
                    // Both SCAP values are parsed as double. The local row is overwritten only
                    // when the server value is strictly higher. For example, 1.0003 against 1.0001
                    // copies the row; equal values leave it untouched and unlisted.
                    double str_ID_Remote = double.Parse(dt_R.Rows[s]["SCAP"].ToString().Trim());
                    double str_ID_Locle = double.Parse(dt.Rows[long_i]["SCAP"].ToString().Trim());
                    if (str_ID_Remote > str_ID_Locle)
                    {
                        // Copies every column of the local schema by name from the server row, so
                        // each of those columns must exist in the page's table.
                        for (int x = 0; x < dt.Columns.Count; x++)
                        {
                            string str_ColumnName = dt.Columns[x].ColumnName.ToString();

                            if (dt_R.Rows[s][str_ColumnName] != null)
                            {
                                dt.Rows[long_i][str_ColumnName] = dt_R.Rows[s][str_ColumnName];
                            }
                            else
                            {
                                dt.Rows[long_i][str_ColumnName] = DBNull.Value;
                            }
                            // After the copy, SCCT is forced to 16 and SCTS to the current time.
                            // Since 16 is neither 1 nor 2, an updated row is not picked up by the
                            // upload queries.
                            if (str_ColumnName.Trim().ToUpper() == "SCCT")
                            {
                                dt.Rows[long_i][str_ColumnName] = 16;
                            }
                            if (str_ColumnName.Trim().ToUpper() == "SCTS")
                            {
                                dt.Rows[long_i][str_ColumnName] = DateTime.Now;
                            }
                        }
                        list.Add(dt_R.Rows[s]["id"].ToString());
                    }
                }
                else//如果不想等，有可能是增加的数据。这个时候我们需要判断是否已经下载过来，所以要加一个判断是否下载
                {
                    // A row the local table lacks is skipped, and not listed, when DownJudgeMethod
                    // finds its id among the rows already held outside the scope.
                    if (DownJudgeMethod(dt_R.Rows[s]["id"].ToString().Trim()))
                        continue;
                    DataRow dtRw = dt.NewRow();
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        string str_ColumnName = (string)dt.Columns[j].ColumnName.ToString().Trim();

                        if (dt_R.Rows[s][str_ColumnName] != null)
                        {
                            dtRw[str_ColumnName] = dt_R.Rows[s][str_ColumnName];
                        }
                        else
                        {
                            dtRw[str_ColumnName] = DBNull.Value;
                        }
                        // New rows get SCCT 8 and the current SCTS, again outside the upload
                        // queries' 1-or-2 filter.
                        if (str_ColumnName.ToUpper() == "SCCT")
                        {
                            dtRw[str_ColumnName] = 8;
                        }
                        if (str_ColumnName.ToUpper() == "SCTS")
                        {
                            dtRw[str_ColumnName] = DateTime.Now;
                        }
                    }
                    //这里存储数据要用ID，不然到本地，ID会发生改变
                    list.Add(dt_R.Rows[s]["id"].ToString());
                    // The row joins dt at once, so a later row in this page, or in later pages
                    // merged into the same table, finds it by id and is treated as an update.
                    dt.Rows.Add(dtRw);
                }
            }
            // Nothing changed, so the save and all follow-ups are skipped, and 1 is returned as
            // success.
            if (list.Count == 0)//之所以会出现这种情况，一般情况下是因为本地已经存在了
                return 1;
            // One local Update saves the whole merged table. The id list drives the follow-ups
            // only after this save succeeds.
            object obj_Result = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });

            if (obj_Result.ToString() != "1")
            {
                FrameManager.ShowWarning("下载数据失败！");
                return -1;
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // Follow-ups depend on the page's table name. For templates, their linked
                    // sheets are fetched and merged; for sheets, the EXPRESSION data is written to
                    // a file.
                    string tableName = dt_R.TableName;
                    if (tableName.ToUpper().Trim() == "BIZ_CDR_PRJMODE")
                    {
                        // Finds the downloaded template row by its id in the page. The id is
                        // escaped so that the filter expression stays valid.
                        DataRow[] drs = dt_R.Select(" id = '" + SqlText(list[i].ToString()) + "'");
                        string KeyString = drs[0]["SHEETID"].ToString();
                        // SHEETID is split on '|' exactly as in UpDataMode, and each id becomes
                        // one term of an ID = ... OR chain.
                        string[] KeyCode = KeyString.Split('|');
                        string str = "SELECT * FROM BIZ_CDR_PRJSHEET WHERE ID = ";
                        if (KeyCode[0].ToString() != string.Empty)
                        {
                            for (int x = 0; x < KeyCode.Length; x++)
                            {
                                if (x == 0)
                                {
                                    str = str + "'" + SqlText(KeyCode[x].Trim().ToString()) + "'";
                                }
                                else
                                {
                                    str = str + " OR ID =  '" + SqlText(KeyCode[x].Trim().ToString()) + "'";
                                }
                            }
                        }
                        // A null server result returns -1 at once, so the remaining listed ids get
                        // no follow-up. The local save above is not undone.
                        DataTable dt_TableSheet = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                        if (dt_TableSheet == null)
                            return -1;
                        DataTable dt_Locle = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                        // The recursive merge has the sheet table's name, so every sheet it
                        // changes or adds triggers DownLongDatabyt. DownJudgeMethod still reads
                        // the same dt_DownTable field during this inner merge.
                        UpdateLoca(dt_Locle, dt_TableSheet);

                    }
                    if (tableName.ToUpper().Trim() == "BIZ_CDR_PRJSHEET")
                    {
                        DownLongDatabyt("BIZ_CDR_PRJSHEET", "EXPRESSION", (string)list[i], "dat");
                    }
                }
                return 1;
            }
        }
        /// <summary>
        /// 下载判断现在是否在数据集里
        /// </summary>
        /// <param name="str_Id"></param>
        /// <returns></returns>
        public bool DownJudgeMethod(string str_Id)
        {
            // True only when the id appears in the stored rows; for example, with stored ids A and
            // B, a new row C gives false. No stored table, or an empty one, gives false.
            if (dt_DownTable == null)
                return false;
            if (dt_DownTable.Rows.Count == 0)
                return false;
            for (int i = 0; i < dt_DownTable.Rows.Count; i++)
            {
                if (str_Id == dt_DownTable.Rows[i]["id"].ToString().Trim())
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 下载长度超过255字符串
        /// </summary>
        /// <param name="TabName">表名</param>
        /// <param name="ColName">字段名</param>
        /// <param name="str_Id">id，如果超过260</param>
        /// <param name="str_Postfix">后缀名</param>
        public void DownLongDatabyt(string TabName, string ColName, string str_Id, string str_Postfix)
        {
            // Fetches the column's bytes from the server for one ID, with 10240 as the size
            // argument.
            byte[] binaryData = DataUtility.RemoteGetBinaryData(TabName, "ID", str_Id, ColName, 1024 * 10);


            // The file name follows the pattern in the trailing comment, under a longdata folder
            // of LocalStartPath. For example, id 42 gives
            // longdata\BIZ_CDR_PRJSHEET_EXPRESSION_42.dat. File.WriteAllBytes needs that folder to
            // exist and throws DirectoryNotFoundException otherwise.
            string fileName = ServerLoginInfos.ServerLoginInfo.LocalStartPath + "\\" + "longdata" + "\\" + TabName + "_" + ColName + "_" + str_Id + "." + str_Postfix;//注册表名_字段名_ID名.后缀名 
            // Any earlier copy is deleted first, so each download fully replaces the file.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            File.WriteAllBytes(fileName, binaryData);
        }
        /// <summary>
        /// 下载长度超过255字符串
        /// </summary>
        /// <param name="TabName">表名</param>
        /// <param name="ColName">字段名</param>
        /// <param name="str_Id">id</param>
        /// <param name="str_Postfix">后缀名</param>
        public void DownLongDataString(string TabName, string ColName, string str_Id, string str_Postfix)
        {
            // Same naming and replace-first rule as DownLongDatabyt, but for text data.
            string binaryData = DataUtility.RemoteGetTxtDatas(TabName, "ID", str_Id, ColName, 1024 * 10);
            string fileName = ServerLoginInfos.ServerLoginInfo.LocalStartPath + "\\" + "longdata" + "\\" + TabName + "_" + ColName + "_" + str_Id + "." + str_Postfix;//注册表名_字段名_ID名.后缀名 
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            // Encoding.UTF8 passed to File.WriteAllText writes a byte order mark before the text.
            File.WriteAllText(fileName, binaryData, Encoding.UTF8);
        }
        /// <summary>
        /// 右击节点下载模板
        /// </summary>
        /// <param name="tn">树节点</param>
        public void DownloadModes(TreeNode tn)
        {
            if (tn == null)
                return;
            Selection seleObj = tn.Tag as Selection;
            string str_Type = seleObj.TypeFlag;
            string str_Code = seleObj.Code;
            // strs holds one server count query. strs_1 holds two local queries: the first is the
            // merge target, and the second lists the rows outside the chosen scope.
            string[] strs = new string[1];
            string[] strs_1 = new string[2];
            // The scope choices mirror UpDataMode. A single-template node uses the same ID query
            // for both local results.
            if (str_Type == "@PUBLICMODE")
            {
                strs[0] = "SELECT count(*)  FROM BIZ_CDR_PRJMODE WHERE SCDF = 1 ";
                strs_1[0] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE SCDF = 1 ";
                strs_1[1] = "SELECT id FROM BIZ_CDR_PRJMODE WHERE SCDF <> 1 ";
            }
            else if (str_Type == "@PRIVATEMODE")
            {
                strs[0] = "SELECT count(*) FROM BIZ_CDR_PRJMODE WHERE SCDF= 2 ";
                strs_1[0] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE SCDF= 2 ";
                strs_1[1] = "SELECT id FROM BIZ_CDR_PRJMODE WHERE SCDF <> 2 ";
            }
            else if (str_Type == "@PRIVATPRJ")          //部门专用
            {
                string prj = SqlText(seleObj.Value3);
                strs[0] = "SELECT count(*) FROM BIZ_CDR_PRJMODE WHERE SCDF= 2   AND OFPRJITEM = '" + prj + "'";
                strs_1[0] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE SCDF= 2   AND OFPRJITEM = '" + prj + "'";
                strs_1[1] = "SELECT id FROM BIZ_CDR_PRJMODE WHERE SCDF <> 2 ";
            }
            else if (str_Type == "@PRIVATPCT")          //项目专用
            {
                string PCT = SqlText(seleObj.Value3);
                strs[0] = "SELECT count(*) FROM BIZ_CDR_PRJMODE WHERE SCDF= 2  AND CTNUM = '" + PCT + "'";
                strs_1[0] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE SCDF= 2  AND CTNUM = '" + PCT + "'";
                strs_1[1] = "SELECT id FROM BIZ_CDR_PRJMODE WHERE SCDF <> 2 ";
            }
            else if (str_Type == "@TEMPLET")
            {
                strs[0] = "SELECT count(*) FROM BIZ_CDR_PRJMODE WHERE ID  = '" + SqlText(seleObj.ID) + "'";
                strs_1[0] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE ID  = '" + SqlText(seleObj.ID) + "'";
                strs_1[1] = "SELECT * FROM BIZ_CDR_PRJMODE WHERE ID  = '" + SqlText(seleObj.ID) + "'";
            }
            else
            {
                return;
            }

            for (int i = 0; i < strs.Length; i++)
            {
                // Login is prompted once before the single server count. A cancelled login still
                // lets the remote call run.
                if (!bln_Flag)
                    Enters();  //提示登录

                DataTable dt = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strs[i] }) as DataTable;
                if (dt == null)
                {
                    FrameManager.ShowWarning("数据下载获取数据出错！");
                    return;
                }


                if (dt.Rows.Count == 0)
                    continue;
                string str_TableName = dt.TableName;
                // Both local queries run in one call.
                DataSet dst = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strs_1 }) as DataSet;
                if (dst == null)
                    return;
                DataTable dtLoca = dst.Tables[0];
                if (dtLoca == null)
                    return;
                // Tables[1], the ids outside the scope, is stored in the dt_DownTable field.
                // DownJudgeMethod consults this field for every server row that UpdateLoca does
                // not find in dtLoca.
                dt_DownTable = dst.Tables[1];
                if (dt_DownTable == null)
                    return;
                //获取行数
                int intNum = int.Parse(dt.Rows[0][0].ToString());
                //服务器端 取100条 进行 本地存储
                int Num1 = intNum / 100;
                int Num2 = intNum % 100;
                if (Num2 != 0)
                    Num1 = Num1 + 1;

                // The count query sets how many pages are read. The page queries themselves select
                // the whole table without the scope filter.
                for (int j = 0; j < Num1; j++)
                {
                    string str = "";
                    if (j == 0)
                    {
                        // Pages run in descending ID order. For example, a count of 150 gives 2
                        // pages: first the 100 highest ids, then the ids below them.
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " ORDER BY ID desc";
                    }
                    else
                    {
                        int m_int = 100 * j;
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " WHERE (ID NOT IN  (SELECT TOP " + m_int + " id  FROM " + str_TableName + "  ORDER BY id desc)) ORDER BY ID desc";
                    }
                    // This local variable hides the dt_DownTable field assigned above, so the
                    // field keeps the local table while each page is merged.
                    DataTable dt_DownTable = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    int iResult = UpdateLoca(dtLoca, dt_DownTable);
                }
            }

        }
        /// <summary>
        /// 根据表名，实现对应的方法
        /// </summary>
        /// <param name="str_TableName"></param>
        private void NumMethod(string str_TableName)
        {
        }
        /// <summary>
        /// 右击节点下载信息报表
        /// </summary>
        /// <param name="tn"></param>
        public void DownloadSheets(TreeNode tn)
        {
            if (tn == null)
                return;
            Selection seleObj = tn.Tag as Selection;
            string str_Type = seleObj.TypeFlag;
            string str_Code = seleObj.Code;
            string[] strs = new string[1];
            string[] strs_1 = new string[2];
            if (str_Type == "@SHEETPUBLICMODE")
            {
                // For group nodes, the second local query returns full rows outside the chosen
                // SCDF scope, not just their ids as in DownloadModes.
                strs[0] = " SELECT count(*) FROM   BIZ_CDR_PRJSHEET WHERE SCDF = 1 ";
                strs_1[0] = " SELECT * FROM   BIZ_CDR_PRJSHEET WHERE SCDF = 1 ";
                strs_1[1] = " SELECT * FROM   BIZ_CDR_PRJSHEET WHERE SCDF <> 1 ";
            }
            else if (str_Type == "@SHEETPRIVATEMODE")
            {
                strs[0] = " SELECT count(*) FROM   BIZ_CDR_PRJSHEET WHERE SCDF= 2 ";
                strs_1[0] = " SELECT * FROM   BIZ_CDR_PRJSHEET WHERE SCDF= 2 ";
                strs_1[1] = " SELECT * FROM   BIZ_CDR_PRJSHEET WHERE SCDF <> 2 ";
            }
            else if (str_Type == "@SHEETPRIVATPRJ")          //部门专用
            {
                string prj = SqlText(seleObj.Value3);
                strs[0] = " SELECT count(*)  FROM   BIZ_CDR_PRJSHEET WHERE SCDF= 2  AND OFPRJITEM = '" + prj + "'";
                strs_1[0] = " SELECT * FROM   BIZ_CDR_PRJSHEET WHERE SCDF= 2  AND OFPRJITEM = '" + prj + "'";
                strs_1[1] = " SELECT * FROM   BIZ_CDR_PRJSHEET WHERE SCDF <> 2 ";
            }
            else if (str_Type == "@SHEETPRIVATPCT")          //项目专用
            {
                string PCT = SqlText(seleObj.Value3);
                strs[0] = " SELECT count(*) FROM   BIZ_CDR_PRJSHEET WHERE SCDF= 2  AND CTNUM = '" + PCT + "'";
                strs_1[0] = " SELECT * FROM   BIZ_CDR_PRJSHEET WHERE SCDF= 2  AND CTNUM = '" + PCT + "'";
                strs_1[1] = " SELECT * FROM   BIZ_CDR_PRJSHEET WHERE SCDF <> 2 ";
            }
            else if (str_Type == "@PUBLICSHEET" || str_Type == "@PRIVATESHEET")
            {
                strs[0] = " SELECT count(*) FROM   BIZ_CDR_PRJSHEET WHERE ID  = '" + SqlText(seleObj.ID) + "'";
                strs_1[0] = " SELECT * FROM   BIZ_CDR_PRJSHEET WHERE ID  = '" + SqlText(seleObj.ID) + "'";
                strs_1[1] = " SELECT * FROM   BIZ_CDR_PRJSHEET WHERE ID  = '" + SqlText(seleObj.ID) + "'";
            }
            else
            {
                return;
            }
            if (strs.Length == 0)
                return;

            for (int i = 0; i < strs.Length; i++)
            {
                if (!bln_Flag)
                    Enters();  //提示登录

                // Server count for the selected scope. A null result ends the method with a
                // warning.
                DataTable dt = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strs[i] }) as DataTable;
                if (dt == null)
                {
                    FrameManager.ShowWarning("数据下载获取本地数据出错！");
                    return;
                }


                if (dt.Rows.Count == 0)
                    continue;
                string str_TableName = dt.TableName;
                DataSet dst = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strs_1 }) as DataSet;
                DataTable dtLoca = dst.Tables[0];
                // If the selected scope has no local rows, no pages are read for it.
                if (dtLoca.Rows.Count == 0)
                    continue;
                // Here the field gets Tables[1], the local rows from the second query.
                // DownJudgeMethod then skips a new server row whose id appears there.
                dt_DownTable = dst.Tables[1];
 
                //获取行数
                int intNum = int.Parse(dt.Rows[0][0].ToString());
                //服务器端 取100条 进行 本地存储
                int Num1 = intNum / 100;
                int Num2 = intNum % 100;
                if (Num2 != 0)
                    Num1 = Num1 + 1;

                // Same ascending ID paging as the button downloads. Each page is merged into
                // dtLoca, which grows as rows are added.
                for (int j = 0; j < Num1; j++)
                {
                    string str = "";
                    if (j == 0)
                    {
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " ORDER BY ID ";
                    }
                    else
                    {
                        int m_int = 100 * j;
                        str = " SELECT TOP 100 *  FROM " + str_TableName + " WHERE (ID NOT IN  (SELECT TOP " + m_int + " id  FROM " + str_TableName + "  ORDER BY id)) ORDER BY ID ";
                    }
                    DataTable dt_DownTable = Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;
                    UpdateLoca(dtLoca, dt_DownTable);
                }

            }
        }
        #endregion

        #region 模板类型转换扩展函数

        public void TypeTransformMode(TreeNode tn)
        {
            if (tn == null)
                return;
            Selection seleObj = tn.Tag as Selection;
            string str_Type = seleObj.TypeFlag;
            string str_Code = seleObj.Code;
            string str_ID = seleObj.ID;

            // Both an empty ID and a Tag that is not a Selection stop before any query. The ID
            // check only works once the Tag cast has succeeded.
            if (str_ID == "")
                return;

            // Only the key and three status columns are read, so the later Update touches just
            // these columns.
            string str = "SELECT id,SCDF,SCAP,SCCT FROM  BIZ_CDR_PRJMODE WHERE ID = '" + SqlText(str_ID) + "'";
            DataTable dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;

            if (dt.Rows.Count == 0 || dt.Rows[0]["SCDF"].ToString() == "")
                return;
            int iResul = 0;
            // SCDF switches between 1 and 2. For example, a template with SCDF 1 becomes 2, and
            // one with 2 becomes 1; any other value returns without changes.
            if (int.Parse(dt.Rows[0]["SCDF"].ToString()) == 1)
            {
                iResul = 2;
            }
            else
            {
                if (int.Parse(dt.Rows[0]["SCDF"].ToString()) == 2)
                {
                    iResul = 1;
                }
                else
                {
                    return;
                }
            }
            // SCCT 2 puts the row back in the upload queries' 1-or-2 filter. Because SCAP is reset
            // to 1.0000, a later upload replaces the server copy only if the server's SCAP is
            // below 1.0000.
            dt.Rows[0]["SCDF"] = iResul;
            dt.Rows[0]["SCAP"] = "1.0000";
            dt.Rows[0]["SCCT"] = 2;
            // Saved through the local service only. The server sees the switch only through a
            // later upload.
            object obj_Result = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
            if (obj_Result.ToString() == "1")
            {
                FrameManager.ShowInformation("模板类型转换成功！");
            }
            else
            {
                FrameManager.ShowInformation("模板类型转换失败！");
            }
        }

        #endregion

        #region 报表类型转换扩展函数

        public void TypetransformSheet(TreeNode tn)
        {
            if (tn == null)
                return;
            Selection seleObj = tn.Tag as Selection;
            string str_Type = seleObj.TypeFlag;
            string str_Code = seleObj.Code;
            string str_ID = seleObj.ID;

            if (str_ID == "")
                return;

            // Same switch as TypeTransformMode, applied to a sheet row, with the same four
            // columns.
            string str = "SELECT id,SCDF,SCAP,SCCT FROM   BIZ_CDR_PRJSHEET WHERE ID = '" + SqlText(str_ID) + "'";
            DataTable dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { str }) as DataTable;

            if (dt.Rows.Count == 0 || dt.Rows[0]["SCDF"].ToString() == "")
                return;
            int iResul = 0;
            // SCDF switches between 1 and 2 in the same way; any other value leaves the sheet
            // unchanged.
            if (int.Parse(dt.Rows[0]["SCDF"].ToString()) == 1)
            {
                iResul = 2;
            }
            else
            {
                if (int.Parse(dt.Rows[0]["SCDF"].ToString()) == 2)
                {
                    iResul = 1;
                }
                else
                {
                    return;
                }
            }
            // Same reset as for templates: SCAP becomes 1.0000 and SCCT 2, so the sheet is
            // selected by the next upload.
            dt.Rows[0]["SCDF"] = iResul;
            dt.Rows[0]["SCAP"] = "1.0000";
            dt.Rows[0]["SCCT"] = 2;
            object obj_Result = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
            if (obj_Result.ToString() == "1")
            {
                // Uses the same success and failure messages as the template switch.
                FrameManager.ShowInformation("模板类型转换成功！");
            }
            else
            {
                FrameManager.ShowInformation("模板类型转换失败！");
            }
        }

        #endregion
        #endregion

    }
}

/*
 * Lets the user tick templates in the site and category tree, then copies each ticked template and
 * the sheets it lists from the central server into the local database. The Load handler fills
 * MainTree through TemplateDownloadClass with templates shown. The download button makes sure a
 * remote user is logged in, GetCheckIDs collects the ticked template IDs, and GetUploadData copies
 * them one by one. CallRemoteService reads the server row, CallService reads and saves the local
 * row, and UpdateAddData merges the two, while the progress bar advances once per finished
 * template.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Common.BizCommon;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using System.Collections;


namespace Cyroto.Client.DOC.TemplateDownload
{
    public partial class FormTemplateDownload : FormBase
    {
        public FormTemplateDownload()
        {
            InitializeComponent();

            this.Load += new EventHandler(FormTemplateDownload_Load);
        }
        public void FormTemplateDownload_Load(object sender, EventArgs e)
        {
            // Sheets are not shown, so templates are the only nodes GetCheckIDs can pick up.
            TemplateDownloadClass tem = new TemplateDownloadClass();
            tem.IsDispTemplet = true;
            tem.GetLocalSiteTree(MainTree);
        }

        private void btn_Download_Click(object sender, EventArgs e)
        {
            // An empty RemoteUser means there is no server login yet. The loop shows the login
            // dialog again after each failed login and ends on success or when the dialog closes
            // without OK.
            if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.RemoteUser == "")
            {
                while (true)
                {
                    Cyroto.Client.DOC.TemplateDownload.LoginDialog lindlog = new LoginDialog();

                    if (lindlog.ShowDialog() == DialogResult.OK)
                    {
                        string str_UserName = lindlog.com_User.Text;
                        string str_PassWord = lindlog.text_Pass.Text;

                        bool f = Cyroto.Services.Agent.LoginRemoteServer(str_UserName, str_PassWord);

                        if (!f)
                        {
                            continue;
                        }
                    }
                    break;
                }
            }
            // Checked again because a cancelled dialog leaves RemoteUser empty, and then nothing
            // is downloaded. The form closes only when every ticked template and its sheets were
            // saved.
            if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.RemoteUser != "")
            {
                bool boo = GetUploadData();
                if (boo)
                {
                    FrameManager.ShowWarning("数据下载成功！");
                    this.Close();
                }
            }

        }

        private bool GetUploadData()
        {
            bool boo_flag = false;
            string[] str_Ids = GetCheckIDs();
            int n = 0;
            // With nothing ticked the bar is filled (maximum and value 1) and true is returned, so
            // the form reports success and closes.
            progressBar1.Maximum = str_Ids.Length;
            if (str_Ids.Length == 0)
            {
                progressBar1.Maximum = 1;
                progressBar1.Value = 1;
                return true;
            }
            for (int i = 0; i < str_Ids.Length; i++)
            {
                string sql = "SELECT * FROM  BIZ_CDR_PRJMODE WHERE ID = '" + str_Ids[i].Replace("'", "''") + "'";
                // A failed server read or a missing server row stops the whole run with false and
                // no message, while templates already saved stay saved.
                DataTable dtR = Cyroto.Services.Agent.CallRemoteService( "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
                if (dtR == null) return boo_flag;
                if (dtR.Rows.Count == 0)
                {
                    return boo_flag;
                }
                // The same query on the local database returns the existing copy, or an empty
                // table when the template is new, which UpdateAddData turns into an insert.
                DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
                if (dt == null) return boo_flag;

                dt = UpdateAddData(dt, dtR);

                object oObject = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
                // Update must report 1, read from the text of its result; any other value shows a
                // failure warning and stops the run.
                int iResult = int.Parse(oObject.ToString());
                if (iResult != 1)
                {
                    FrameManager.ShowWarning("上传数据失败！");
                    return boo_flag;
                }

                // SHEETID holds sheet IDs separated by |. For example, A|B| splits into A, B and
                // an empty entry, and the empty entry is skipped. One failed sheet stops the run.
                string[] str_Sheets = dtR.Rows[0]["SHEETID"].ToString().Split('|');
                if (str_Sheets.Length > 0)
                {
                    for (int k = 0; k < str_Sheets.Length; k++)
                    {
                        if (str_Sheets[k]!=string.Empty)
                        {
                            bool b =UpdateAddSheetData(str_Sheets[k]);
                            if (!b)
                            {
                                FrameManager.ShowWarning("上传数据失败！");
                                return boo_flag;
                            }
                        }
                        
                    }
                }


                
                // The bar counts whole templates: with three IDs it steps to 1, 2 and 3, and the
                // run succeeds only when n reaches the ID count.
                n++;
                progressBar1.Value = n;


            }

            if (n == str_Ids.Length)
            {
                boo_flag = true;
            }

          
            return boo_flag;

        }

        /// <summary>
        /// Copies the first server row into the local table by column position, so both tables must
        /// have the same columns in the same order. An existing local first row is overwritten in
        /// place, and an empty local table gets a new row. In both cases SCTS becomes the current
        /// time, SCST the local site and SCSV 0, replacing the server values.
        /// </summary>
        private DataTable UpdateAddData(DataTable dt, DataTable dtR)
        {
            if (dt.Rows.Count != 0)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    if (dt.Rows[0][i] != null)
                    {
                        dt.Rows[0][i] = dtR.Rows[0][i];
                    }
                    else
                    {
                        dt.Rows[0][i] = System.DBNull.Value;
                    }

                    if (dt.Columns[i].ColumnName == "SCTS")
                    {
                        dt.Rows[0][i] = DateTime.Now;
                    }
                    if (dt.Columns[i].ColumnName == "SCST")
                    {
                        dt.Rows[0][i] = BizCommon.GetLocalSite();
                    }
                    if (dt.Columns[i].ColumnName == "SCSV")
                    {
                        dt.Rows[0][i] = "0";
                    }
                }
            }
            else
            {
                DataRow dr = dt.NewRow();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    if (dtR.Rows[0][i] != null)
                    {
                        dr[i] = dtR.Rows[0][i];
                    }
                    else
                    {
                        dr[i] = System.DBNull.Value;
                    }

                    if (dt.Columns[i].ColumnName == "SCTS")
                    {
                        dr[i] = DateTime.Now;
                    }
                    if (dt.Columns[i].ColumnName == "SCST")
                    {
                        dr[i] = BizCommon.GetLocalSite();
                    }
                    if (dt.Columns[i].ColumnName == "SCSV")
                    {
                        dr[i] = "0";
                    }
                }
                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// A sheet missing on the server, or a failed server read, counts as success so the
        /// template still completes. A failed local read or an Update result other than 1 returns
        /// false.
        /// </summary>
        private bool UpdateAddSheetData(string str_Id)
        {
            bool boo_flag = false;
            string sql = "SELECT * FROM   BIZ_CDR_PRJSHEET WHERE ID = '" + (str_Id ?? string.Empty).Replace("'", "''") + "'";
            DataTable dtR = Cyroto.Services.Agent.CallRemoteService( "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
            if (dtR == null) return true;
            if (dtR.Rows.Count == 0)
            {
                return true;
            }
            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
            if (dt == null) return boo_flag;

            dt = UpdateAddData(dt, dtR);

            object oObject = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
            int iResult = int.Parse(oObject.ToString());
            if (iResult == 1)
            {
                boo_flag = true;
            }
            return boo_flag;
        }

        private string[] GetCheckIDs()
        {
            ArrayList hs = new ArrayList();
            for (int i = 0; i < MainTree.Nodes.Count; i++)
            {
                TreeNode n = MainTree.Nodes[i];
                if (n.Checked)
                {
                    if (n.Tag != null)
                    {
                        Selection s = (Selection)n.Tag;
                        if (s.TypeFlag == "@TEMPLET")
                        {
                            hs.Add(s.ID);
                        }
                    }
                }
                GetCheckIDs(n, hs);
            }
            string[] strs = new string[hs.Count];
            for (int k = 0; k < hs.Count; k++)
            {
                strs[k] = hs[k].ToString();
            }
            return strs;
        }

        /// <summary>
        /// Visits every child whether or not its parent is ticked.
        /// </summary>
        private void GetCheckIDs(TreeNode Node, ArrayList hs)
        {
            for (int i = 0; i < Node.Nodes.Count; i++)
            {
                TreeNode n = Node.Nodes[i];
                if (n.Checked)
                {
                    if (n.Tag != null)
                    {
                        Selection s = (Selection)n.Tag;
                        if (s.TypeFlag == "@TEMPLET")
                        {
                            hs.Add(s.ID);
                        }
                    }
                }
                GetCheckIDs(n, hs);
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MainTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {

        }


    }
}

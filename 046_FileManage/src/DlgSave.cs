/*
 * Extends the base save dialog with up to two buttons that fetch a stored file blob from the
 * database through the login service and display it. Each click handler calls a virtual Open
 * method. That method gets the bytes from a virtual Get…Data method and splits them into file
 * content and an extension with WordUtility. It then writes a temp file named from SaveOrderByID
 * and shows it in a WordBaseForm or with the system's default program. The visibility flags are
 * read when LayoutControls runs, while WorkList is read only at click time.
 */
using System;
using FileManage;
using Cyroto.Client.BizUIS;
using System.Data;
using Cyroto.Common.SysFun;
using Cyroto.OutInterface;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Client.Invokes;
using System.Data.SqlClient;
using Cyroto.Services.SqlHelper;
using Cyroto.Client.BizComm;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.Controls;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ExceptionCommon;
using System.Windows.Forms;
using WinWordBase;
using System.Drawing;
using System.Diagnostics;

namespace FileManage
{
    public class DlgSave : DlgSaveBasic
    {
        /// <summary>
        /// Read only in LayoutControls, so changing it after layout neither adds nor removes the
        /// button.
        /// </summary>
        private bool bFileVisible = true;

        private bool bStandardVisible = true;

        public bool FileVisible
        {
            get { return bFileVisible; }
            set { bFileVisible = value; }
        }

        public bool StandardVisible
        {
            get { return bStandardVisible; }
            set { bStandardVisible = value; }
        }

        /// <summary>
        /// Key passed to GetStandardFileData on click; when it is null or empty, the standard
        /// button reports that no file exists.
        /// </summary>
        private string worklist;

        public string WorkList
        {
            get { return worklist; }
            set { worklist = value; }
        }

        /// <summary>
        /// Puts the new buttons on btnOk's row, each 80 pixels left of the last. With btnOk at
        /// X=400, the file button goes to 320 and the standard button to 240, or to 320 when the
        /// file button is hidden.
        /// </summary>
        public override void LayoutControls()
        {
            base.LayoutControls();
            // Reading index 0 throws if the base layout created no control named btnOk.
            Control bu = this.Controls.Find("btnOk", true)[0];
            int xcoord = bu.Location.X;
            if (bFileVisible)
            {
                Button btn = new Button();
                btn.Name = "btnFile";
                btn.Text = "打开文件";
                xcoord = xcoord - 80;
                btn.Location = new System.Drawing.Point(xcoord, bu.Location.Y);
                btn.Click += new EventHandler(btnFile_Click);
                Controls.Add(btn);
            }
            if (bStandardVisible)
            {
                Button btn = new Button();
                btn.Name = "btnStandard";
                btn.Text = "依据标准";
                xcoord = xcoord - 80;
                btn.Location = new System.Drawing.Point(xcoord, bu.Location.Y);
                btn.Click += new EventHandler(btnStandard_Click);
                Controls.Add(btn);
            }
        }

        private void btnStandard_Click(object sender, EventArgs e)
        {
            OpenStandard();
        }

        public virtual void OpenStandard()
        {
            string ExtendName = "";
            byte[] data = new byte[] { };
            try
            {
                byte[] folddata = GetStandardFileData(worklist);
                // An empty array covers every no-file case from GetStandardFileData, so a message
                // is shown instead of writing an empty temp file.
                if (folddata.Length == 0)
                {
                    MessageBox.Show("  " + new Cyroto.Common.ContextDocument.ContextText().FormatText("当前清单不存在依据标准文件") + "！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The stored blob holds both the file bytes and its extension, and the extension
                // decides below how the file is opened.
                WordUtility.unWrapFileData(folddata, ref data, ref ExtendName);
                // The name is the record ID plus the extension, so both buttons produce the same
                // temp name when their extensions match.
                string foldfile = WordUtility.WriteFileToTem(data, this.SaveOrderByID + ExtendName);
                // Word-compatible extensions open in the in-app viewer; any other file goes to
                // Process.Start, which opens it with the program the system associates with its
                // extension.
                if (WordUtility.CanOpenInWord(ExtendName))
                {
                    WordBaseForm uc = new WordBaseForm();
                    uc.Text = new Cyroto.Common.ContextDocument.ContextText().FormatText("依据标准");
                    uc.Show();
                    uc.LoadDocument(foldfile);
                }
                else
                {
                    System.Diagnostics.Process.Start(foldfile);
                }
            }
            catch (Exception ex)
            {
                // Any failure lands here, including a service error rethrown by
                // GetStandardFileData, and is shown with the full exception text rather than
                // leaving the click handler.
                MessageBox.Show(new Cyroto.Common.ContextDocument.ContextText().FormatText("出现未处理的错误") + "：" + ex.ToString());
            }
        }

        /// <summary>
        /// A missing row or a null column returns an empty array, so callers only need to test
        /// Length; a service error is passed on.
        /// </summary>
        public virtual byte[] GetStandardFileData(string workcode)
        {
            if (string.IsNullOrEmpty(workcode))
                return new byte[0];
            try
            {

                // The subquery maps the management code to its list's STANDARD code through the
                // join. Single quotes in workcode are doubled so the value stays inside the string
                // literal.
                string sqlsb = "select Expression from BIZ_DOC_CLGTDOC where code =(select a.STANDARD from BIZ_PRJ_WORKSTRUST a right join BIZ_PRJ_WORKMANAG b on b.LISTCODE =a.LISTCODE where b.MNGCODE='" + workcode.Replace("'", "''") + "')";
                DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sqlsb });
                if (dt.Rows.Count > 0)
                {
                    // Only the first row is read, even if several match.
                    if (dt.Rows[0]["Expression"] == DBNull.Value)
                        return new byte[0];
                    else
                        return dt.Rows[0]["EXPRESSION"] as byte[];
                }
                else
                {
                    return new byte[0];
                }
            }
            catch
            {
                throw;
            }
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        /// <summary>
        /// Same flow as OpenStandard, but keyed by this record's SaveOrderByID instead of WorkList,
        /// with its own message and viewer title.
        /// </summary>
        public virtual void OpenFile()
        {
            string ExtendName = "";
            byte[] data = new byte[] { };
            try
            {
                byte[] folddata = GetFileData(this.SaveOrderByID);
                if (folddata.Length == 0)
                {
                    MessageBox.Show("  " + new Cyroto.Common.ContextDocument.ContextText().FormatText("当前记录并没有添加“文件”") + "！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                WordUtility.unWrapFileData(folddata, ref data, ref ExtendName);
                string foldfile = WordUtility.WriteFileToTem(data, this.SaveOrderByID + ExtendName);
                if (WordUtility.CanOpenInWord(ExtendName))
                {
                    WordBaseForm uc = new WordBaseForm();
                    uc.Text = new Cyroto.Common.ContextDocument.ContextText().FormatText("文件查看");
                    uc.Show();
                    uc.LoadDocument(foldfile);
                }
                else
                {
                    Process.Start(foldfile);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(new Cyroto.Common.ContextDocument.ContextText().FormatText("出现未处理的错误") + "：" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns an empty array when id is empty, no row matches or RELATEFILE is null; service
        /// errors are rethrown to OpenFile's catch.
        /// </summary>
        public virtual byte[] GetFileData(string id)
        {
            if (string.IsNullOrEmpty(id))
                return new byte[0];
            try
            {
                // Quotes in id are doubled for the same reason as in GetStandardFileData.
                string sqlsb = "select RELATEFILE from BIZ_PRJ_FILES where ID='" + id.Replace("'", "''") + "'";
                DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sqlsb });
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["RELATEFILE"] == DBNull.Value)
                        return new byte[0];
                    else
                        return dt.Rows[0]["RELATEFILE"] as byte[];
                }
                else
                {
                    return new byte[0];
                }
            }
            catch
            {
                throw;
            }
        }
    }


}

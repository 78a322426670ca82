/*
 * Extends DlgSaveBasic with up to two extra buttons, placed to the left of btnOk, that open either
 * the file stored in the current record or the standard linked to the work list. Both open paths
 * follow the same steps: fetch a blob, unwrap it into file bytes and a file name with WordUtility,
 * write it to a temporary file named after SaveOrderByID, then show it in a WordBaseForm if Word
 * can open it or start it through the shell otherwise. FileVisible and StandardVisible must be set
 * before LayoutControls runs, and WorkList must be set before OpenStandard runs. The fetch and
 * open methods are virtual and can be overridden.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Services;
using WinWordBase;
using System.Diagnostics;

namespace FileManage
{
    public class DlgSave : DlgSaveBasic
    {
        public DlgSave()
        {

        }
        #region Public


        /// <summary>
        /// Both flags default to true, so each button appears unless the caller turns it off before
        /// layout.
        /// </summary>
        private bool bFileVisible=true;
        public bool FileVisible
        {
            get { return bFileVisible; }
            set { bFileVisible = value; }
        }
        private bool bStandardVisible = true;
        public bool StandardVisible
        {
            get { return bStandardVisible; }
            set { bStandardVisible = value; }
        }
        /// <summary>
        /// Holds the MNGCODE that OpenStandard passes to GetStandardFileData; null or empty makes
        /// OpenStandard report that no standard exists.
        /// </summary>
        private string worklist;
        public string WorkList
        {
            get { return worklist; }
            set { worklist = value; }
        }

        #region Override

        public override void LayoutControls()
        {
            base.LayoutControls();

            // The base layout must have created a control named btnOk, searched for among all
            // child controls; if there is none, indexing the empty result throws.
            Control ctl = this.Controls.Find("btnOk", true)[0];

            // x starts at btnOk's left edge and moves 80 pixels left for each added button; with
            // btnOk at X 400 and both buttons shown, the file button sits at 320 and the standard
            // button at 240, while the standard button alone would sit at 320.
            int x = ctl.Location.X;

            if (bFileVisible)
            {
                Button btnFile = new Button();
                btnFile.Name = "btnFile";
                btnFile.Text = "打开文件";
                x -= 80;
                btnFile.Location = new System.Drawing.Point(x, ctl.Location.Y);
                btnFile.Click += new EventHandler(btnFile_Click);
                this.Controls.Add(btnFile);
            }

            if (bStandardVisible)
            {

                Button btnStandard = new Button();
                btnStandard.Name = "btnStandard";
                btnStandard.Text = "依据标准";
                x -= 80;
                btnStandard.Location = new System.Drawing.Point(x, ctl.Location.Y);
                btnStandard.Click += new EventHandler(btnStandard_Click);
                this.Controls.Add(btnStandard);
            }
        }

        #endregion

        #region Events

        void btnStandard_Click(object sender, EventArgs e)
        {
            OpenStandard();
        }

        public virtual void OpenStandard()
        {
            string filename = null;
            byte[] filedata = null;

            try
            {
                byte[] data = this.GetStandardFileData(worklist);
                // An empty array is the "nothing stored" signal from GetStandardFileData. It also
                // covers a missing work list.
                if (data.Length == 0)
                {
                    MessageBox.Show("  当前清单不存在“依据标准”文件！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The stored blob carries both the file bytes and its original name, and both are
                // filled in through the ref arguments.
                WordUtility.unWrapFileData(data, ref filedata, ref filename);
                // The temporary file name is SaveOrderByID followed by the stored file name.
                string path = WordUtility.WriteFileToTem(filedata, this.SaveOrderByID + filename);

                // Word documents open in a new modeless WordBaseForm, which is shown before the
                // document is loaded; any other type is handed to Process.Start, which opens the
                // path with its associated program.
                if (WordUtility.CanOpenInWord(filename))
                {
                    WordBaseForm frm = new WordBaseForm();
                    frm.Text = "依据标准";
                    frm.Show();
                    frm.LoadDocument(path);
                }
                else
                {
                    Process.Start(path);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("出现未处理的错误：" + e.ToString());
            }
        }

        /// <summary>
        /// Looks up the standard linked, through the work list's LISTCODE, to the management row
        /// whose MNGCODE equals workcode. Single quotes are doubled so the code stays inside the
        /// SQL string literal. Returns an empty array on null or empty input; a failure is passed on.
        /// </summary>
        public virtual byte[] GetStandardFileData(string workcode)
        {
            if (string.IsNullOrEmpty(workcode))
            {
                return new byte[] { };
            }

            try
            {
                // The right join keeps the management row even when no work-list row matches;
                // STANDARD is then null, and no document code matches it.
                string filter =" where code =(select a.STANDARD from BIZ_PRJ_WORKSTRUST a right join BIZ_PRJ_WORKMANAG b "+
                      "on b.LISTCODE =a.LISTCODE where b.MNGCODE='"+ workcode.Replace("'", "''") + "')";
                byte[] data = DataUtility.GetBinaryData("BIZ_DOC_CLGTDOC", "Expression", filter, 10240);

                return data;
            }
            catch
            {
                throw;
            }


        }

        void btnFile_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        /// <summary>
        /// Mirrors OpenStandard, but it reads the record's own file by SaveOrderByID.
        /// </summary>
        public virtual void OpenFile()
        {
            string filename = null;
            byte[] filedata = null;

            try
            {
                byte[] data= this.GetFileData(this.SaveOrderByID);
                // Unlike the standard path, null is checked here too, because GetFileData returns
                // null when the row has no file.
                if (data == null || data.Length == 0)
                {
                    MessageBox.Show("  当前记录并没有添加“文件”！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;

                }
                WordUtility.unWrapFileData(data, ref filedata, ref filename);
                string path = WordUtility.WriteFileToTem(filedata, this.SaveOrderByID + filename);

                if (WordUtility.CanOpenInWord(filename))
                {
                    WordBaseForm frm = new WordBaseForm();
                    frm.Text = "文件查看";
                    frm.Show();
                    frm.LoadDocument(path);
                }
                else
                {
                    Process.Start(path);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("出现未处理的错误：" + e.ToString());
            }
        }

       /// <summary>
       /// Reads the RELATEFILE blob of the BIZ_PRJ_FILES row with this ID. Returns an empty array
       /// on null or empty input, and null when the row has no file; a failure is passed on.
       /// </summary>
       public virtual byte[] GetFileData(string id)
        {
           if (string.IsNullOrEmpty(id))
           {
               return new byte[]{};
           }

           try
           {
               byte[] data = DataUtility.GetBinaryData("BIZ_PRJ_FILES", "ID", id, "RELATEFILE", 10240);

               return data;
           }
           catch
           {
               throw;
           }
           }

        #endregion

        #endregion
    }
}

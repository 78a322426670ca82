/*
 * The transfer window. A caller picks one transfer (UpLoad, DownLoad, ExportDataToFile,
 * ImportDataFromFile, UpLoadFromFile) and then shows the window; the transfer runs when the window
 * is shown (the file ones ask for the file first) and each table's outcome is listed. The four
 * Transfer* events are those of the UpDownLoader doing the work.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyroto.Service
{
    /// <summary>
    /// 数据传输窗口
    /// </summary>
    public class UpDownLoaderUI : Form
    {
        /// <summary>
        /// The first filter shows .YBK files only; the second shows every file.
        /// </summary>
        private const string FileFilter = "数据文件(*.YBK)|*.YBK|所有文件(*.*)|*.*";
        private readonly UpDownLoader Loader = new UpDownLoader();
        private readonly ListBox lstResult = new ListBox();
        /// <summary>
        /// Work holds the chosen transfer until the window is shown. Each picker method replaces
        /// any earlier choice.
        /// </summary>
        private Action Work;

        public UpDownLoaderUI()
        {
            this.Text = "数据传输";
            this.Width = 420;
            this.Height = 320;
            this.StartPosition = FormStartPosition.CenterScreen;
            lstResult.Dock = DockStyle.Fill;
            this.Controls.Add(lstResult);
            // Data is never null on TransferAfterExcute, so the row count of Tables[0] can be
            // listed. Error lines carry no count because Data is null on some errors.
            Loader.TransferAfterExcute += delegate(object sender, TransferArgs e) { lstResult.Items.Add(e.TableName + "：" + e.Action + "完成，" + e.Data.Tables[0].Rows.Count + " 行"); };
            Loader.TransferError += delegate(object sender, TransferArgs e) { lstResult.Items.Add(e.TableName + "：" + e.Action + "失败"); };
            Loader.TransferFinished += delegate(object sender, TransferArgs e) { lstResult.Items.Add(e.Action + "结束"); };
        }

        /// <summary>
        /// 窗口图示：1 备份，2 恢复
        /// </summary>
        public int IntImage { get; set; }

        /// <summary>
        /// These accessors forward to Loader, so outside handlers join the list handlers that the
        /// constructor added.
        /// </summary>
        public event TransferHandler TransferBeforeExcute { add { Loader.TransferBeforeExcute += value; } remove { Loader.TransferBeforeExcute -= value; } }
        public event TransferHandler TransferAfterExcute { add { Loader.TransferAfterExcute += value; } remove { Loader.TransferAfterExcute -= value; } }
        public event TransferHandler TransferError { add { Loader.TransferError += value; } remove { Loader.TransferError -= value; } }
        public event TransferHandler TransferFinished { add { Loader.TransferFinished += value; } remove { Loader.TransferFinished -= value; } }

        public void UpLoad(Dictionary<string, TableProperty> Tables, bool Redo)
        {
            // Tables and Redo are captured now and used only when the window is shown.
            Work = delegate { Loader.UpLoad(Tables, Redo); };
        }
        public void DownLoad(Dictionary<string, TableProperty> Tables, bool Redo)
        {
            Work = delegate { Loader.DownLoad(Tables, Redo); };
        }
        public void ExportDataToFile(Dictionary<string, TableProperty> Tables, bool OnlyModify, bool SetModify)
        {
            Work = delegate
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = FileFilter;
                // Cancelling the dialog runs nothing and lists nothing, not even TransferFinished.
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // RuleName is only there to satisfy the ref parameter; its value afterwards is not
                // used.
                string RuleName = "";
                Loader.ExportDataToFile(Tables, dlg.FileName, OnlyModify, SetModify, ref RuleName);
            };
        }
        public void ImportDataFromFile(bool Redo)
        {
            Work = delegate
            {
                string file = AskFile();
                if (file != null)
                    Loader.ImportDataFromFile(file, Redo);
            };
        }
        public void UpLoadFromFile(bool Redo)
        {
            Work = delegate
            {
                string file = AskFile();
                if (file != null)
                    Loader.UpLoadFromFile(file, Redo);
            };
        }

        private string AskFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = FileFilter;
            // Returns null on cancel, and the callers then skip the transfer.
            return dlg.ShowDialog(this) == DialogResult.OK ? dlg.FileName : null;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (Work == null)
                return;
            // Work is cleared before running, so the transfer runs at most once.
            Action run = Work;
            Work = null;
            // The transfer runs on the UI thread, so the window stays blocked until it ends,
            // showing the wait cursor.
            Cursor = Cursors.WaitCursor;
            try
            {
                run();
            }
            catch (Exception ex)
            {
                // An exception ends the run. Its message is listed after the tables that had
                // already been reported.
                lstResult.Items.Add(ex.Message);
            }
            // The cursor is restored whether the run succeeded or threw, because the catch above
            // takes every exception.
            Cursor = Cursors.Default;
        }
    }
}

/*
 * 安全会议 (013), opened as the start page opens it: in its record dialog a file that is not a
 * picture, chosen for the picture field, is refused with its error shown and the dialog goes on to
 * save the record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Runs in the Server collection, apart from the other tests that use the local database.
    /// </summary>
    [Collection("Server")]
    public class SafetyMeetingPictureTests
    {
        /// <summary>
        /// Private instance members of the picture editor.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void SafetyMeetingPictureFieldRefusesATextFileAndTheDialogStillSaves()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_SAF_INDEX (ID, CODE, DESCRIPTION) VALUES ('I1', '01', '例会')");
            // Turns the meeting table's ADDEDFILE column into a picture field, so the dialog shows
            // a picture editor for it.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "UPDATE SYS_COLUMNS SET DISPTYPE = 'PICTURE' WHERE TABLENAME = 'BIZ_SAF_MEETING' AND COLNAME = 'ADDEDFILE'");
            // A plain text file for the picture field to refuse.
            string text = Path.Combine(Path.GetTempPath(), "v2-not-a-picture.txt");
            File.WriteAllText(text, "not a picture");
            ListMainForm screen = (ListMainForm)CallBiz("40FABF60-7D4A-4a6e-BE17-6522842E662C");
            screen.Show();
            Application.DoEvents();
            TreeNode node = Find(screen.treeView1.Nodes, "例会");
            // The node is clicked and then double-clicked, as a user picking it would.
            screen.treeView1_NodeMouseClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
            screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
            List<string> errors = new List<string>();
            // The refused file's error arrives through Application.ThreadException; the handler
            // records only the exception's type name.
            ThreadExceptionEventHandler handler = delegate (object s, ThreadExceptionEventArgs e) { errors.Add(e.Exception.GetType().Name); };
            Application.ThreadException += handler;
            try
            {
                // Passed to the file-OK handler; Cancel set to true means the file was refused.
                CancelEventArgs chosen = new CancelEventArgs();
                List<string> messages = ReportTests.ClosingMessages(delegate { screen.ShowAdd(); }, delegate (Form f)
                {
                    DlgSaveBasic dialog = f as DlgSaveBasic;
                    if (dialog == null || dialog.Tag != null) return;
                    dialog.Tag = 1;
                    BizCommonButtonEditor picture = (BizCommonButtonEditor)dialog.Controls.Find("editorADDEDFILE", true)[0];
                    // The editor's own file dialog gets the file name and its FileOk handler is
                    // invoked directly, so no dialog opens.
                    OpenFileDialog of = (OpenFileDialog)typeof(BizCommonButtonEditor).GetField("of", Members).GetValue(picture);
                    of.FileName = text;
                    typeof(BizCommonButtonEditor).GetMethod("of_FileOk", Members).Invoke(picture, new object[] { of, chosen });
                    dialog.Controls.Find("editorPLACE", true)[0].Text = "一号楼";
                    // The place is filled after the refused picture, and OK must still save.
                    dialog.btnOk_Click(null, EventArgs.Empty);
                });
                Assert.Empty(messages);
                // Exactly one error, an ArgumentException.
                Assert.Equal(new[] { "ArgumentException" }, errors.ToArray());
                Assert.True(chosen.Cancel);
                // The record is saved with the place typed and no picture stored.
                Assert.Equal(1, Rows("select PLACE from BIZ_SAF_MEETING where PLACE = '一号楼' and ADDEDFILE is null").Rows.Count);
            }
            finally
            {
                // Unhooked so that exceptions in later tests are not caught here.
                Application.ThreadException -= handler;
                screen.Dispose();
            }
        }
    }
}

/*
 * The safety, quality and file-workflow screens open a row's attachment the same way: the stored
 * blob is split into the file and its extension (WinWordBase.WordUtility), the file goes
 * to a temporary path named after the row, and Word documents go to the Word window while other
 * files go to the shell. The safety index window (117) puts the SAFEMNGTREE tree under its top
 * node.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.ItemManager.TypeTreeSet;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using WinWordBase;
using Xunit;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class SafetyTests
    {
        [Fact]
        public void AttachmentUnwrapsToTempFile()
        {
            byte[] content = new byte[] { 1, 2, 3 };
            Hashtable file = new Hashtable();
            file["FileName"] = "安全会议.doc";
            file["Extension"] = ".doc";
            file["FileData"] = content;
            byte[] stored = Serialize.SerializeToBytes(file);

            byte[] data = null;
            string fileName = null;
            WordUtility.unWrapFileData(stored, ref data, ref fileName);
            Assert.Equal(".doc", fileName);
            string path = WordUtility.WriteFileToTem(data, Guid.NewGuid().ToString() + fileName);
            Assert.Equal(content, File.ReadAllBytes(path));
            File.Delete(path);
            Assert.True(WordUtility.CanOpenInWord(fileName));
            Assert.False(WordUtility.CanOpenInWord("plan.pdf"));
        }

        [Fact]
        public void ManageDirectoryLoadsTheSafetyTree()
        {
            DataSet ds = new DataSet();
            DataTable trees = ds.Tables.Add("SYS_TREES");
            trees.Columns.Add("TREENAME");
            trees.Columns.Add("DESCRIPTION");
            trees.Rows.Add("SAFEMNGTREE", "安全管理");
            ds.Tables.Add("SYS_TREEITEMS").Columns.Add("TREENAME");
            Cache.TableDictionary = ds;

            TreeMainForm form = (TreeMainForm)Activator.CreateInstance(
                Type.GetType("SafeManager.ManageDirectory.ManageDirectory, SafeManager.ManageDirectory"), true);
            Assert.Equal("BIZ_SAF_INDEX", form.TableName);
            form.LoadTreeView();
            TreeNode root = form.TreeView.Nodes[0];
            Assert.Equal("示例工程", root.Text);
            Assert.Equal("@TOPNODE", ((Selection)root.Tag).TypeFlag);
            Assert.NotNull(form.TreeView.ContextMenuStrip);
            form.Dispose();
        }
    }
}

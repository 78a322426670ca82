/*
 * Lets a user open the file behind the focused grid row from a toolbar button, alongside a left
 * tree that is loaded from a BizUIS source. A button click runs ShowFile, which takes the focused
 * row from GetCurrentDataRow and the wrapped bytes from the overridable GetFileData. ShowFile then
 * unwraps the bytes, writes them to a temp file and opens that file in a Word form or with the
 * shell.
 */
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using WinWordBase;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS;

namespace SafeManager.Common
{
    public class TreeGridMainForm : ListMainForm
    {
        public TreeGridMainForm()
        { 
        }

        /// <summary>
        /// Returns null when the focused row handle is negative or reading the row throws, so
        /// callers must handle a missing row.
        /// </summary>
        protected DataRow GetCurrentDataRow() 
        {
            try
            {
                int DataRowHandle = gridView1.FocusedRowHandle;
                if (DataRowHandle > -1)
                {
                    return gridView1.GetDataRow(DataRowHandle);
                }
                return null;
            }
            catch
            { return null; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadUI();
            // Each tree node click is stored in ClickedNode, so that property holds the last node
            // clicked with the mouse.
            this.treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseClick);
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.ClickedNode = e.Node;
        }

        public override void LoadLeftTree()
        {
            InitiLeftTree();
            BizUIS biz = new BizUIS();
            biz.TopNodeText = "示例建设项目";
            biz.LoadTrees(treeView1, "SAFEMNGTREE");
        }

        public override void LoadToolBar()
        {
            base.LoadToolBar();
            ToolStripButton btnView = new ToolStripButton("打开文件", TreeMainFormResources.Select);
            btnView.ToolTipText = "打开文件";
            btnView.Text = "打开文件";
            btnView.Click += new EventHandler(ShowFile_Click);
            // Insert at index 10 throws ArgumentOutOfRangeException if the base toolbar has fewer
            // than ten items.
            MyToolStrip.Items.Insert(10, btnView);
        }

        private void ShowFile_Click(object sender, EventArgs e)
        {
            ShowFile();
        }

        public virtual void ShowFile()
        {
            try
            {
                // If no row is focused this is null, and the ID lookup below throws into the catch
                // block, which shows the error.
                DataRow cDataRow = GetCurrentDataRow();
                byte[] wrapData = GetFileData();
                string ext = null;
                byte[] realData = null;
                // The base GetFileData returns an empty array, so without an override this message
                // always appears.
                if (wrapData.Length == 0)
                {
                    MessageBox.Show("  要打开的文件不存在！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                WordUtility.unWrapFileData(wrapData, ref realData, ref ext);
                // The temp file name is the row ID plus the unwrapped extension, so ID 42 with
                // ".docx" gives "42.docx".
                string path = WordUtility.WriteFileToTem(realData, cDataRow["ID"].ToString() + ext);
                if (WordUtility.CanOpenInWord(ext))
                {
                    WordBaseForm wordFrm = new WordBaseForm();
                    wordFrm.Text = this.Text;
                    wordFrm.Show();
                    wordFrm.LoadDocument(path);
                }
                else
                {
                    // Extensions that Word cannot open are opened by the program the shell
                    // associates with the file.
                    Process.Start(path);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("出现未处理的错误：" + ex.ToString());
            }
        }

        /// <summary>
        /// Subclasses override this to return the wrapped file bytes for the current row.
        /// </summary>
        public virtual byte[] GetFileData() 
        {
            return new byte[0];
        }
    }
}

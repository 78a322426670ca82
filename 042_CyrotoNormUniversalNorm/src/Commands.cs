/*
 * Lists the commands held in a DataSet's COMMANDS table and lets the user edit them. Adding and
 * editing give CommandWizard a copy of MarkSet, and only an OK result copies the wizard's tables
 * back through SetMarkSet and reloads the list, so a cancelled wizard leaves MarkSet untouched.
 * Deleting works directly on MarkSet: linked ACTIONS rows go first, then the COMMANDS row, then
 * the changes are committed. Context-menu items carry string tags that Excute maps to actions, and
 * double-clicking a row runs the same edit path as the menu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class Commands : Cyroto.Bases.CyrotoForm
    {
        public Commands()
        {
            InitializeComponent();

            // Holds a single icon, and LoadCommands gives every row image index 0.
            ImageList imglst = new ImageList();
            imglst.Images.Add(Client.Resources.IcoResource.sys);
            this.listView_List.SmallImageList = imglst;

        }

        

        /// <summary>
        /// 命令管理
        /// </summary>
        /// <param name="MarkSet"></param>
        /// <param name="Tbls"></param>
        public Commands(DataSet MarkSet, List<string> Tbls)
            : this()
        {
            this.MarkSet = MarkSet;
            this.Tables = Tbls;
            // MarkSet must be non-null and contain a COMMANDS table, because LoadCommands reads it
            // without checking.
            LoadCommands(MarkSet);
        }

        private void Commands_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// OK and Cancel only set DialogResult and close; a deletion already committed to MarkSet
        /// stays in place after Cancel.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void listView_List_DoubleClick(object sender, EventArgs e)
        {
            Modi();
        }

        #region 右键菜单
        private void contextMenuStrip_Edit_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The separator has no Tag, so clicks on it stop here.
            object objTager = e.ClickedItem.Tag;
            if (objTager == null)
                return;
            string tager = objTager.ToString();
            Excute(tager);
        }

        /// <summary>
        /// A tag that matches none of the four values does nothing.
        /// </summary>
        private void Excute(string tager)
        {
            if (tager == "@ADD")
            {
                Add();
            }
            else if (tager == "@MODI")
            {
                Modi();
            }
            else if (tager == "@DEL")
            {
                Del();
            }
            else if (tager == "@INFO")
            {
                Info();
            }
        }
        #endregion

        private void button_OK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 加载命令
        /// </summary>
        /// <param name="MarkSet"></param>
        public virtual void LoadCommands(DataSet MarkSet)
        {
            this.MarkSet = MarkSet;
            DataTable dt = MarkSet.Tables["COMMANDS"];
            // Rows with a null or empty COMMNAME are skipped, and the rest are sorted by COMMTYPE
            // and then by COMMLEVEL.
            DataRow[] drs = dt.Select("COMMNAME IS NOT NULL AND COMMNAME <> ''", "COMMTYPE,COMMLEVEL");
            this.listView_List.Items.Clear();
            for (int i = 0; i < drs.Length; i++)
            {
                string id = drs[i]["ID"].ToString();
                string commName = drs[i]["COMMNAME"].ToString();
                string commType = drs[i]["COMMTYPE"].ToString();
                string commLevel = drs[i]["COMMLEVEL"].ToString();
                string commDemos = drs[i]["DEMOS"].ToString();

                ListViewItem lviNew = new ListViewItem(new string[] { commName, commType, commLevel }, 0);
                lviNew.ToolTipText = commDemos;
                // The row ID is kept as a string in the Tag, and Modi and Del read it back to find
                // the matching data rows.
                lviNew.Tag = id;
                this.listView_List.Items.Add(lviNew);
            }
        }

        /// <summary>
        /// 添加
        /// </summary>
        private void Add()
        {
            //数据赋值
            DataSet ds = MarkSet.Copy();
            CommandWizard cmmWzd = new CommandWizard(ds, Tables);
            cmmWzd.ShowDialog();
            if (cmmWzd.DialogResult != DialogResult.OK)
                return;
            this.SetMarkSet(cmmWzd.MarkSet);
			MessageBoxs.ShowDataDialog(MarkSet);
            LoadCommands(MarkSet);
        }

        /// <summary>
        /// 修改
        /// </summary>
        private void Modi()
        {
            if (this.listView_List.SelectedItems.Count == 0)
                return;

            if (MarkSet == null)
            {
                return;
            }
            //数据赋值
            DataSet ds = MarkSet.Copy();
            string id = this.listView_List.SelectedItems[0].Tag.ToString();
            // The copy is searched by table index 1 rather than by name. If no row matches, the
            // wizard opens without a row, just as it does for Add.
            DataRow[] drs = ds.Tables[1].Select("ID = '" + id + "'");
            CommandWizard cmmWzd;
            if (drs.Length > 0)
            {
                cmmWzd = new CommandWizard(ds, Tables, drs[0]);
            }
            else
            {
                cmmWzd = new CommandWizard(ds, Tables);
            }
            cmmWzd.ShowDialog();

            if (cmmWzd.DialogResult != DialogResult.OK)
                return;
            this.SetMarkSet(cmmWzd.MarkSet);
            LoadCommands(MarkSet);
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void Del()
        {
            if (this.listView_List.SelectedItems.Count == 0)
                return;
            if (MarkSet == null)
            {
                return;
            }
            //删除
            string id = this.listView_List.SelectedItems[0].Tag.ToString();
             //先删除引用
            DataRow[] drsA = MarkSet.Tables["ACTIONS"].Select("COMMID = '" + id + "'");
            // A null ID turns into an empty Tag, because DBNull.ToString() returns "". This branch
            // therefore also matches rows whose COMMID is null, so with id "" it selects both the
            // "" rows and the null rows.
            if (string.IsNullOrEmpty(id))
            {
                drsA = MarkSet.Tables["ACTIONS"].Select("COMMID = '" + id + "' OR COMMID IS NULL");
            }
            for (int i = drsA.Length - 1; i >= 0; i--)
            {
                drsA[i].Delete();
            }
            //再删除前体
            DataRow[] drsC = MarkSet.Tables["COMMANDS"].Select("ID = '" + id + "'");
            // The same empty-ID rule is applied to the command rows.
            if (string.IsNullOrEmpty(id))
            {
                drsC = MarkSet.Tables["COMMANDS"].Select("ID = '" + id + "' OR ID IS NULL");
            }
            for (int i = drsC.Length - 1; i >= 0; i--)
            {
                drsC[i].Delete();
            }

            // Committing here drops the deleted rows for good, so SetMarkSet and later Selects no
            // longer see them.
            MarkSet.AcceptChanges();

            // Only the selected item is removed, with no reload, and the remaining rows keep their
            // order.
            this.listView_List.Items.Remove(this.listView_List.SelectedItems[0]);
        }

        private void Info()
        { 
        }

        /// <summary>
        /// Rebuilds MarkSet's tables from the wizard's set, treating table index 1 as commands and
        /// index 2 as actions. Clearing and committing first empties both tables. ImportRow then
        /// copies each row with its values, and the last AcceptChanges marks every imported row as
        /// unchanged.
        /// </summary>
        protected virtual void SetMarkSet(DataSet SourceSet)
        {
            MarkSet.Tables["COMMANDS"].Clear();
            MarkSet.Tables["ACTIONS"].Clear();
            MarkSet.AcceptChanges();
            foreach (DataRow dr in SourceSet.Tables[1].Rows)
            {
                MarkSet.Tables["COMMANDS"].ImportRow(dr);
            }
            foreach (DataRow dr in SourceSet.Tables[2].Rows)
            {
                MarkSet.Tables["ACTIONS"].ImportRow(dr);
            }
            MarkSet.AcceptChanges();
        }
    }
}

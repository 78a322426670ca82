/*
 * The delete dialogs of the "单位合同删除" menu: FormDelUnits lists the units linked to each
 * project (BIZ_CDR_CTDEP rows without a contract section), FormDelCompact the contract sections
 * of each project. The ticked entries are deleted, after one confirmation, with all data under
 * them through the server's DeleteUnits / DeleteCompacts.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;
using Cyroto.Services;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 单位、合同删除对话框
    /// </summary>
    public abstract class FormDelete : Form
    {
        protected CheckedListBox lstItems = new CheckedListBox();
        protected DataTable items;

        protected FormDelete(string Title)
        {
            Text = Title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 360);
            lstItems.SetBounds(12, 12, 336, 300);
            lstItems.CheckOnClick = true;
            Button btnDel = new Button();
            btnDel.Text = "删除";
            btnDel.SetBounds(192, 325, 75, 23);
            btnDel.Click += new EventHandler(btnDel_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "关闭";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(273, 325, 75, 23);
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lstItems, btnDel, btnCancel });
            Load += delegate { LoadItems(); };
        }

        /// <summary>
        /// 列出可删除的项，每行含 PRJNAME、CODE、NAME、OFPRJ
        /// </summary>
        protected abstract string ItemsSql { get; }

        /// <summary>
        /// 删除一项，成功返回 1
        /// </summary>
        protected abstract object DeleteItem(DataRow Item);

        private void LoadItems()
        {
            items = (Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { ItemsSql }) as DataSet).Tables[0];
            lstItems.Items.Clear();
            foreach (DataRow row in items.Rows)
                lstItems.Items.Add(row["PRJNAME"] + " - " + row["NAME"] + "(" + row["CODE"] + ")");
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (lstItems.CheckedIndices.Count == 0)
                return;
            if (MessageBoxs.ShowAskMessage("删除后其下的全部数据也将删除，您确定要删除选定项吗？") != DialogResult.Yes)
                return;
            foreach (int i in lstItems.CheckedIndices)
            {
                object o = DeleteItem(items.Rows[i]);
                if (o == null || o.ToString() != "1")
                    MessageBoxs.ShowWarningMessage(lstItems.Items[i] + " 删除失败");
            }
            LoadItems();
        }
    }

    /// <summary>
    /// 单位删除
    /// </summary>
    public class FormDelUnits : FormDelete
    {
        public FormDelUnits() : base("单位删除") { }

        protected override string ItemsSql
        {
            get
            {
                return "select P.PRJNAME, O.CODE, O.DEPNAME as NAME, C.OFPRJ from BIZ_CDR_CTDEP C join BIZ_CDR_ORGINFO O on O.CODE = C.ATDEP"
                    + " left join BIZ_CDR_PRJITEM P on P.CODE = C.OFPRJ where C.CTNUM is null or C.CTNUM = '' order by C.OFPRJ, O.CODE";
            }
        }

        protected override object DeleteItem(DataRow Item)
        {
            return Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteUnits", Item["OFPRJ"].ToString(), Item["CODE"].ToString());
        }
    }

    /// <summary>
    /// 合同删除
    /// </summary>
    public class FormDelCompact : FormDelete
    {
        public FormDelCompact() : base("合同删除") { }

        protected override string ItemsSql
        {
            get
            {
                return "select P.PRJNAME, S.CODE, S.CTCTENGN as NAME, S.OFPRJ from BIZ_MSP_SUBSCT S"
                    + " left join BIZ_CDR_PRJITEM P on P.CODE = S.OFPRJ order by S.OFPRJ, S.CODE";
            }
        }

        protected override object DeleteItem(DataRow Item)
        {
            return Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteCompacts", Item["OFPRJ"].ToString(), Item["CODE"].ToString());
        }
    }
}

/*
 * The update checks the data manager runs on a worker thread when its tree loads: FormUpModelName
 * looks for report templates (BIZ_CDR_PRJMODE) the server holds in a newer version (SCAP) or that
 * are missing here, FormCkeckUpFormula for cell formulas (SYS_CELLMETHOD) missing here. The check
 * sets blnModel / blnFormula; only then is the dialog shown, listing what is new, and "更新"
 * downloads it with the same transfer as the menu's template and formula downloads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Projects.RailWay.Classes;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 更新检查对话框
    /// </summary>
    public abstract class FormCheckUpdate : Form
    {
        protected ListBox lstNew = new ListBox();
        /// <summary>
        /// 服务器上较新的行
        /// </summary>
        protected List<DataRow> NewRows = new List<DataRow>();

        protected FormCheckUpdate(string Title)
        {
            Text = Title;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 300);
            lstNew.SetBounds(12, 12, 336, 240);
            Button btnUp = new Button();
            btnUp.Text = "更新";
            btnUp.SetBounds(192, 265, 75, 23);
            btnUp.Click += delegate { DownLoad(); DialogResult = DialogResult.OK; };
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(273, 265, 75, 23);
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lstNew, btnUp, btnCancel });
        }

        /// <summary>
        /// 比较服务器与本地的行：本地没有的，或 Versioned 时服务器版本(SCAP)更高的，记入 NewRows 和列表；
        /// 连不上服务器时没有可更新的（检查在工作线程上运行，异常会结束程序）
        /// </summary>
        protected bool Check(string Sql, string NameColumn, bool Versioned)
        {
            NewRows.Clear();
            lstNew.Items.Clear();
            DataSet remote;
            try
            {
                remote = DACClient.GetDataSetRemote(Sql);
            }
            catch (Exception)
            {
                return false;
            }
            DataSet local = DACClient.GetDataSet(Sql);
            if (remote == null || local == null)
                return false;
            Dictionary<string, DataRow> have = new Dictionary<string, DataRow>();
            foreach (DataRow row in local.Tables[0].Rows)
                have[row["ID"].ToString()] = row;
            foreach (DataRow row in remote.Tables[0].Rows)
            {
                DataRow mine;
                string id = row["ID"].ToString();
                if (have.TryGetValue(id, out mine) && !(Versioned && Version(row) > Version(mine)))
                    continue;
                NewRows.Add(row);
                lstNew.Items.Add(row[NameColumn]);
            }
            return NewRows.Count > 0;
        }

        private static decimal Version(DataRow row)
        {
            return row["SCAP"] == DBNull.Value ? 0 : Convert.ToDecimal(row["SCAP"]);
        }

        /// <summary>
        /// NewRows 中某列（按 '|' 分开的各值）的 in 条件
        /// </summary>
        protected string InList(string Column)
        {
            List<string> values = new List<string>();
            foreach (DataRow row in NewRows)
                foreach (string value in row[Column].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                    values.Add("'" + value.Replace("'", "''") + "'");
            return values.Count == 0 ? "''" : string.Join(",", values.ToArray());
        }

        protected abstract void DownLoad();
    }

    /// <summary>
    /// 检查模板更新
    /// </summary>
    public class FormUpModelName : FormCheckUpdate
    {
        /// <summary>
        /// 服务器上有新模板
        /// </summary>
        public bool blnModel = false;

        public FormUpModelName() : base("模板更新") { }

        public void UpModelName()
        {
            blnModel = Check("select ID, MODE, SCAP, SHEETID from BIZ_CDR_PRJMODE", "MODE", true);
        }

        protected override void DownLoad()
        {
            // 模板的表单在 SHEETID 中，以 '|' 分开
            new UpDownLoaderClass().ModeDownLoad("ID in (" + InList("ID") + ")", "ID in (" + InList("SHEETID") + ")");
        }
    }

    /// <summary>
    /// 检查计算公式更新
    /// </summary>
    public class FormCkeckUpFormula : FormCheckUpdate
    {
        /// <summary>
        /// 服务器上有新公式
        /// </summary>
        public bool blnFormula = false;

        public FormCkeckUpFormula() : base("计算公式更新") { }

        public void UpFormula()
        {
            blnFormula = Check("select ID, NAME from SYS_CELLMETHOD", "NAME", false);
        }

        protected override void DownLoad()
        {
            new UpDownLoaderClass().FormulaDownload();
        }
    }
}

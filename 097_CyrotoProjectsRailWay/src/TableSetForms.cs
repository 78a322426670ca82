/*
 * The one-table settings dialogs of the system menu: the sign level of each role (SYS_SIGNLEVER,
 * "签名设置") and the mix-proportion report settings (BIZ_CDR_SETINGINFO, "配合比信息设置").
 * Each shows the rows of its table in a grid where they are added, changed and deleted; "保存"
 * writes the changes back through the server's Update.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Services;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 单表设置对话框
    /// </summary>
    public class TableSetForm : Form
    {
        protected DataGridView grid = new DataGridView();
        protected DataTable table;
        private string sql;

        public TableSetForm(string Title, string Sql)
        {
            sql = Sql;
            Text = Title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 400);
            grid.Dock = DockStyle.Fill;
            Button btnSave = new Button();
            btnSave.Text = "保存";
            btnSave.Dock = DockStyle.Bottom;
            btnSave.Click += new EventHandler(btnSave_Click);
            Controls.Add(grid);
            Controls.Add(btnSave);
            Load += new EventHandler(TableSetForm_Load);
        }

        private void TableSetForm_Load(object sender, EventArgs e)
        {
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sql }) as DataSet;
            table = ds.Tables[0];
            table.TableNewRow += delegate(object s, DataTableNewRowEventArgs args) { args.Row["ID"] = Guid.NewGuid().ToString(); };
            grid.DataSource = table;
            grid.Columns["ID"].Visible = false;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            grid.EndEdit();
            // 正在编辑的行也写回表中
            BindingContext[table].EndCurrentEdit();
            DataTable changes = table.GetChanges();
            if (changes == null)
                return;
            Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", changes);
            table.AcceptChanges();
            MessageBoxs.ShowInfoMessage("保存成功");
        }
    }

    /// <summary>
    /// 签名级别设置
    /// </summary>
    public class FormSignSet : TableSetForm
    {
        public FormSignSet()
            : base("签名设置", "select ID, ROLECODE, SIGNLEVEL from SYS_SIGNLEVER order by ROLECODE")
        {
        }
    }

    /// <summary>
    /// 配合比信息设置
    /// </summary>
    public class FormSetingInfo : TableSetForm
    {
        public FormSetingInfo()
            : base("配合比信息设置", "select ID, PHBREPORTCODE, REPORTCODE, DATUMNAME, INTENSITYGRADE, HABITATSPEC from BIZ_CDR_SETINGINFO order by PHBREPORTCODE")
        {
        }
    }
}

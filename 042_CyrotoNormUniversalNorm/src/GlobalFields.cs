/*
 * Maintains the global variables: the groups (BIZ_NRM_GLOABLEFIELDS) above and the variables of the
 * selected group (BIZ_NRM_FIELDSDETAIL rows whose COL_NRM_FILEDTYPE is the group's code) below, as
 * the report designer's global-variable tree shows them. New rows get a new ID, new variables the
 * selected group's code; OK writes both tables back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public class GlobalFields : NormDialog
    {
        private readonly DataSet groups;
        private readonly DataSet fields;
        private readonly DataGridView grid_Groups = new DataGridView();
        private readonly DataGridView grid_Fields = new DataGridView();

        public GlobalFields()
        {
            this.Text = "全局变量";
            this.ClientSize = new System.Drawing.Size(560, 440);
            groups = Cyroto.Client.DACClient.GetDataSet("select ID,SYSTEM_DEFAULT_NORM_CODE,COL_NRM_FIELDSNAME,COL_NRM_ORDER from BIZ_NRM_GLOABLEFIELDS order by COL_NRM_ORDER");
            fields = Cyroto.Client.DACClient.GetDataSet("select ID,COL_NRM_FILEDTYPE,COL_NRM_DETAILNAME,COL_NRM_COL_NRM_DETAILDESCRIPTION,COL_NRM_DATATYPE,COL_NRM_CURRENTDATA,COL_NRM_ORDER from BIZ_NRM_FIELDSDETAIL order by COL_NRM_ORDER");
            groups.Tables[0].TableNewRow += delegate (object s, DataTableNewRowEventArgs e) { e.Row["ID"] = Guid.NewGuid().ToString(); };
            fields.Tables[0].TableNewRow += delegate (object s, DataTableNewRowEventArgs e)
            {
                e.Row["ID"] = Guid.NewGuid().ToString();
                e.Row["COL_NRM_FILEDTYPE"] = GroupCode();
            };
            grid_Groups.Dock = DockStyle.Top;
            grid_Groups.Height = 150;
            grid_Groups.DataSource = groups.Tables[0];
            grid_Groups.SelectionChanged += delegate
            {
                fields.Tables[0].DefaultView.RowFilter = "COL_NRM_FILEDTYPE = '" + GroupCode().Replace("'", "''") + "'";
            };
            grid_Fields.Dock = DockStyle.Fill;
            grid_Fields.DataSource = fields.Tables[0].DefaultView;
            grid_Groups.DataBindingComplete += delegate { grid_Groups.Columns["ID"].Visible = false; };
            grid_Fields.DataBindingComplete += delegate
            {
                grid_Fields.Columns["ID"].Visible = false;
                grid_Fields.Columns["COL_NRM_FILEDTYPE"].Visible = false;
            };
            panel_Body.Controls.Add(grid_Fields);
            panel_Body.Controls.Add(grid_Groups);
        }

        /// <summary>
        /// 选中分组的编码
        /// </summary>
        private string GroupCode()
        {
            DataRowView row = grid_Groups.CurrentRow == null ? null : grid_Groups.CurrentRow.DataBoundItem as DataRowView;
            return row == null ? "" : row["SYSTEM_DEFAULT_NORM_CODE"].ToString();
        }

        protected override bool CheckOK()
        {
            this.Validate();
            int result = 1;
            if (groups.GetChanges() != null) result = Math.Min(result, Cyroto.Client.DACClient.UpdateRows100(groups));
            if (fields.GetChanges() != null) result = Math.Min(result, Cyroto.Client.DACClient.UpdateRows100(fields));
            if (result <= 0)
            {
                MessageBoxs.ShowWarningMessage("保存不成功！");
                return false;
            }
            return true;
        }
    }
}

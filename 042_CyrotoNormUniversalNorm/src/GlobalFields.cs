/*
 * Maintains the global variables: the groups (BIZ_NRM_GLOABLEFIELDS) above and the variables of the
 * selected group (BIZ_NRM_FIELDSDETAIL rows whose COL_NRM_FILEDTYPE is the group's code) below, as
 * the report designer's global-variable tree shows them. A row is added with the grid's + button:
 * new rows get a new ID, new variables the selected group's code; OK writes both tables back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public class GlobalFields : NormDialog
    {
        private readonly DataSet groups;
        private readonly DataSet fields;
        private readonly GridControl grid_Groups = new GridControl();
        private readonly GridControl grid_Fields = new GridControl();
        private readonly GridView view_Groups = new GridView();
        private readonly GridView view_Fields = new GridView();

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
            grid_Groups.MainView = view_Groups;
            grid_Groups.UseEmbeddedNavigator = true;
            grid_Groups.DataSource = groups.Tables[0];
            view_Groups.Columns["ID"].Visible = false;
            view_Groups.FocusedRowChanged += delegate { ShowGroupFields(); };
            grid_Fields.Dock = DockStyle.Fill;
            grid_Fields.MainView = view_Fields;
            grid_Fields.UseEmbeddedNavigator = true;
            grid_Fields.DataSource = fields.Tables[0].DefaultView;
            view_Fields.Columns["ID"].Visible = false;
            view_Fields.Columns["COL_NRM_FILEDTYPE"].Visible = false;
            ShowGroupFields();
            panel_Body.Controls.Add(grid_Fields);
            panel_Body.Controls.Add(grid_Groups);
        }

        /// <summary>
        /// 下表只列选中分组的变量
        /// </summary>
        private void ShowGroupFields()
        {
            fields.Tables[0].DefaultView.RowFilter = "COL_NRM_FILEDTYPE = '" + GroupCode().Replace("'", "''") + "'";
        }

        /// <summary>
        /// 选中分组的编码
        /// </summary>
        private string GroupCode()
        {
            DataRow row = view_Groups.GetDataRow(view_Groups.FocusedRowHandle);
            return row == null ? "" : row["SYSTEM_DEFAULT_NORM_CODE"].ToString();
        }

        protected override bool CheckOK()
        {
            view_Groups.UpdateCurrentRow();
            view_Fields.UpdateCurrentRow();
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

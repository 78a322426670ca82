/*
 * Shows change-detail rows in a tree-grid and lets the user edit each row's CONTENT cell as rich
 * text. A button editor is attached to the CONTENT column when the form loads and again after
 * every data bind. Clicking it opens an HTML editor dialog seeded from the focused cell, and on OK
 * the edited HTML is written back into the focused row's CONTENT cell. The column width is reset
 * to 200 after loading, selecting and binding.
 */
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS.Forms;
using System.Windows.Forms;

namespace CALVOZA
{
    /// <summary>
    /// 变更明细窗体
    /// </summary>
    public class PageDetail : frmTreeGrid
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public PageDetail()
        {
            this.GUID = "";
            this.Load += new System.EventHandler(this.PageDetail_Load);

        }

        private void PageDetail_Load(object sender, System.EventArgs e)
        {
            // A new button editor is created for each attachment, so each load or bind subscribes
            // the click handler on a fresh editor rather than adding it twice to one.
            IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemButtonEdit b = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemButtonEdit();
            gridControl.Grid_View.Columns["CONTENT"].ColumnEdit = b;
            b.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(b_ButtonClick);
            gridControl.Grid_View.Columns["CONTENT"].Width = 200;

        }

        public override System.Data.DataSet SelectValue( string Condition)
        {
 	        System.Data.DataSet ds= base.SelectValue(Condition);
            gridControl.Grid_View.Columns["CONTENT"].Width = 200;
            return ds;
        }

        public override void BindData(System.Data.DataSet GridDataSet)
        {
 	         base.BindData(GridDataSet);
            gridControl.Grid_View.Columns["CONTENT"].Width = 200;
            IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemButtonEdit b = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemButtonEdit();
            gridControl.Grid_View.Columns["CONTENT"].ColumnEdit = b;
            b.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(b_ButtonClick);
        }
            
        private void b_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
        { 
            WindowsApplication3.HTMLForm frm = new WindowsApplication3.HTMLForm();
            string strHtmlText ="";
             // FocusedValue is the focused cell's value; a null cell opens the dialog with an
             // empty string.
             object tar= gridControl.Grid_View.FocusedValue;
             if (tar != null)
             {
                  strHtmlText=tar.ToString();
             }
            frm.HTML = strHtmlText;
            frm.ShowDialog();
            // Only an OK result writes back; cancelling leaves the cell unchanged.
            if (frm.DialogResult == DialogResult.OK)
            {
                this.gridControl.Grid_View.SetRowCellValue(this.gridControl.Grid_View.FocusedRowHandle, this.gridControl.Grid_View.Columns["CONTENT"], frm.HTML); 
            }
            frm.Dispose();
        }
        #endregion 构造函数
        #region 窗体加载，载入初始数据
        public override void Start(object[] args)
        {
            base.Start(new object[] { ViewID });
        }
        #endregion 窗体加载，载入初始数据

        /// <summary>
        /// 视图ID
        /// </summary>
        public override string ViewID
        {
            // The getter returns the fixed view ID whatever is assigned through the setter.
            get
            {
                return "6635e490-35ba-4775-833a-ab128c79ec8c";
            }
            set
            {
                base.ViewID = value;
            }
        }
    }
}

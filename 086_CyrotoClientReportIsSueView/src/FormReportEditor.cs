/*
 * Shows one stored document read-only in a maximized window filled by a CellControl grid. Giving
 * an ID, through the constructor or the ID property, fetches that row's expression bytes from
 * SYS_DOC through Agent.CallService and hands them to the grid. InitiControl must run before any
 * load, because SetCellData writes into the Cell field that InitiControl creates.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Services;
using Cyroto.Common.BizCommon;


namespace Cyroto.Client.ReportIsSueView
{
    /// <summary>
    /// FormReportEditor 单据编辑器
    /// 实现报表设计组件工具栏的添加及设计区域的生成
    /// </summary>
    public class FormReportEditor : System.Windows.Forms.Form
    {
        //'报表单据ID
        private string id = null;
        #region "构造方法"
        /// <summary>
        /// 构造方法
        /// </summary>
        public FormReportEditor()
        {
            InitiControl();
        }       

        public FormReportEditor(string ID)
        {
            InitiControl();
            id = ID;
            SetCellData(id);
        }
        #endregion

        #region "初始化一些属性"
        /// <summary>
        /// 报表单据ID
        /// </summary>
        public string ID
        {
            set
            {               
                this.id = value;
                // Every assignment reloads from the database, even when the ID is unchanged.
                SetCellData(id);
            }
            get
            {
                return this.id;
            }
        }
        #endregion

        #region "获取单据内容"
        /// <summary>
        /// 获取单据内容
        /// </summary>
        /// <param name="strID">单据的ID号</param>
        private void SetCellData(string strID)
        {

            // Doubling single quotes keeps the ID inside the SQL string literal, and a null ID
            // becomes an empty literal.
            string sql = "select expression from SYS_DOC where id='" + (strID ?? "").Replace("'", "''") + "'";
            DataTable dt;
            dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

            if (dt == null || dt.Rows.Count == 0)
                return;

            // The as cast leaves CellData null when the first column does not hold a byte array.
            Cell.CellData = dt.Rows[0][0] as byte[];

        }
        #endregion

        #region "界面元素如工具栏的初始化"
        /// <summary>
        /// 界面元素如工具栏的初始化
        /// </summary>
        protected void InitiControl()
        {
            Cell = new CellControl();
            Cell.Dock = DockStyle.Fill;
            this.Controls.Add(Cell);
            WindowState = FormWindowState.Maximized;
        }
        #endregion

        protected CellControl Cell;
    }
}

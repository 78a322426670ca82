/*
 * A data-management page that opens a record when its grid row is double-clicked. It looks up the
 * view assembly and class configured for that record's project mode. If both are set and they
 * create an IReportCompute, that object opens the record; otherwise a plain TempletBasic does. The
 * record ID goes into the inherited PRJDataID field and is passed to Open, and every failure ends
 * in a warning box rather than an exception.
 */
using System;
using System.Linq;
using DataManager;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;
using System.Windows.Forms;
using Cyroto.Services;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUI;

namespace DataManagerMix
{
    /// <summary>
    /// 通用数据管理台类
    /// </summary>
    public class ManagerMix : DataManageBasic
    {
        public ManagerMix()
        {
            this.GUID = "32AA2AD9-1919-44DB-923A-B64159A29CBD";//每个页面的唯一编号
        }

        #region 实现接口,初始化

        /// <summary>
        /// 实现接口,初始化
        /// </summary>
        /// <param name="args">参数可以为空</param>
        public override void Start(object[] args)
        {

            // A failure in base.Start is reported to the user instead of propagated, so the caller
            // still gets a page.
            try
            {
                base.Start(args);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


        }

        #endregion

        #region 实现表格双击
        /// <summary>
        /// 实现表格双击
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        public override void gridView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Turns the screen mouse position into grid coordinates and hit-tests it, so
                // double-clicks on headers or empty space do nothing.
                GridHitInfo info = gridView1.CalcHitInfo(gridControl1.PointToClient(Control.MousePosition));
                if (!info.InRow) return;
                int rowint = gridView1.FocusedRowHandle;
                //选中记录对应的数据ID
                PRJDataID = gridView1.GetDataRow(rowint)["ID"].ToString();

                // Nested lookup: record ID, then its prjmode, then that mode's VIEWDLL and
                // VIEWCLASS. Single quotes are doubled to keep the ID inside the literal, so ab'c
                // becomes ab''c.
                string sqlStr = "select VIEWDLL, VIEWCLASS from BIZ_CDR_PRJMODE where ID =(select prjmode from biz_cdr_prjdata where  ID = '" + (PRJDataID == null ? null : PRJDataID.Replace("'", "''")) + "')";

                // The result is cast with as, so a non-table result becomes null and takes the
                // "cannot open" branch below.
                System.Data.DataTable dt = Cyroto.Services.Agent.CallService("CYROTO.BO.BoBase.dll", "GetDataTable", sqlStr) as System.Data.DataTable;

                if (dt == null || dt.Rows.Count == 0)
                {
                    MessageBox.Show("无法打开。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Only the first returned row is used.
                string viewdll = dt.Rows[0]["VIEWDLL"].ToString();
                string viewclass = dt.Rows[0]["VIEWCLASS"].ToString();

                IReportCompute xsj = new TempletBasic();   //如果在表管理中没指定实例化的类则调用基本的。


                //如果通过指定的类来实现。打开模板和数据
                if (viewdll != "" && viewclass != "")
                {

                    // A null instance, or one that is not an IReportCompute, stops here without
                    // opening anything.
                    Object comobj = Agent.GetCellMthdInstance(viewdll, viewclass);

                    if (comobj == null)
                    {

                        MessageBox.Show("无法打开。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    IReportCompute repMthdObj = comobj as IReportCompute;
                    if (repMthdObj == null)
                    {
                        MessageBox.Show("无法打开。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    xsj = repMthdObj;




                }



                Open(PRJDataID, xsj);



            }
            catch (Exception ex)
            {
                // Also catches a missing ID column or a failed service call.
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}

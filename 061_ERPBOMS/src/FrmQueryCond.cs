/*
 * The query condition dialog of the personnel screens: the condition dialog of the list screens on
 * BIZ_PSN_BASEINFO. SqlstrQuery is the condition entered, empty when the dialog was cancelled.
 */
namespace ERPBOMS
{
    /// <summary>
    /// 人员查询条件
    /// </summary>
    public class FrmQueryCond : Cyroto.Client.BizUI.TreeListEdit.SelectDialog
    {
        public FrmQueryCond() : base("BIZ_PSN_BASEINFO")
        {
        }

        /// <summary>
        /// 查询条件
        /// </summary>
        public string SqlstrQuery
        {
            get { return this.DialogResult == System.Windows.Forms.DialogResult.OK ? this.ConditonStr : ""; }
        }
    }
}

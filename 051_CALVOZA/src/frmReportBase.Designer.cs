using System.ComponentModel;

namespace CALVOZA
{
    public class frmReportBase : Cyroto.Client.Report.frmReportBase
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public frmReportBase()
        {
        }
        #endregion 构造函数
        protected override void ShowReportEdit(string in_ID)
        {
            frmReportEdit edit = new frmReportEdit(in_ID,0);
            edit.Show();
        }

        private System.ComponentModel.IContainer components = null;

        #region 当资源被引用时，释放资源放
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 当资源被引用时，释放资源放
        #region 窗体放
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmReportBase";
        }
        #endregion 窗体放
    }
}

using System.ComponentModel;
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS.Forms;

namespace CALVOZA
{
    public class frmWorkList : frmTreeGrid
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public frmWorkList()
        {
            this.GUID = "";            
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 视图ID
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "18c16c60-9e03-4db5-8cd9-50fa4582556a";
            }
        }
        #endregion 构造函数
        #region 窗体加载，载入初始数据
        public override void Start(object[] args)
        {
            base.Start(new object[] { ViewID });
        }
        #endregion 窗体加载，载入初始数据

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
            this.Text = "frmWorkList";
        }
        #endregion 窗体放
    }
}

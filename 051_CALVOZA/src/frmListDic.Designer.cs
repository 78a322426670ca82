using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS.Forms;

namespace CALVOZA
{
    public class frmListDic : frmTreeGrid
    {
        public ToolStripComboBox cbbox;
        private Hashtable ht;
        private bool Initfrm = false;
        string ID = "";
        private int cbboxIndex = 0;




        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public frmListDic()
        {
            this.GUID = "";
            try
            {
                ht = new Hashtable();
                Creathashtable();
            }
            catch (System.Exception ex)
            {                
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public frmListDic( string ID, int cbboxIndex)
        {
            this.GUID = "";
            this.cbboxIndex = cbboxIndex;
            try
            {
                ht = new Hashtable();
                Creathashtable();
                this.ID = ID;
                this.Start(new object[] { ViewID });
            }
            catch (System.Exception ex)
            {
            }
        }
        private void Creathashtable()
        {
            ht[0] = "18c16c60-9e03-4db5-8cd9-50fa4582556a";
            ht[1] = "622c5bf8-7ab5-4b43-871e-8853d645744c";
            ht[2] = "8b2113fd-6a68-4d57-9104-0aafcc4899bb";
            ht[3] = "d63b9e90-61f5-4cb4-a30b-873f84a166b3";
            ht[4] = "e627b00b-b8d8-4e64-a85d-e946393fdb23";
            ht[5] = "3ca746f6-9033-43a9-9aaf-cf42cc5fbda8";
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 视图ID
        /// </summary>
        public override string ViewID
        {
            get
            {
                if (ID == "")
                {
                    return "18c16c60-9e03-4db5-8cd9-50fa4582556a";
                }
                else
                {
                    return ID;
                }
            }
        }
        #endregion 构造函数

        #region 窗体加载，载入初始数据
        public override void Start(object[] args)
        {
            LoadToolBarChild();
            base.Start(new object[] { ViewID });
        }
        private void LoadToolBarChild()
        {
            ToolStripSeparator toolStripSeparator = new ToolStripSeparator();
            cbbox = new ToolStripComboBox();

            cbbox.Items.AddRange(new object[] { "原始清单设置", "增补清单设置", "扣缓支清单设置", "额外清单设置", "计日工清单设置", "变更清单设置" });
            cbbox.SelectedIndexChanged += new System.EventHandler(this.cbbox_SelectedIndexChanged);
            this.MyToolStrip.Items.Add(cbbox);
            
            foreach (ToolStripItem item in MyToolStrip.Items)
            {
                item.ImageTransparentColor = System.Drawing.Color.White;
            }
            if (cbboxIndex != 0)
            {
                cbbox.SelectedIndex = cbboxIndex;
            }
            else
            {
                cbbox.SelectedIndex = 0;
            }


        }
        private void cbbox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (Initfrm)
                {
                    this.cbboxIndex = cbbox.SelectedIndex;
                    frmListDic frm = new frmListDic(this.ListGuid(cbbox.SelectedIndex), this.cbboxIndex);
                    frm.Show();
                    this.Dispose();
                }
                Initfrm = true;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }



        private string ListGuid(int Index)
        {
            return ht[Index].ToString();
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
            this.Text = "frmListDic";
        }
        #endregion 窗体放
    }
}

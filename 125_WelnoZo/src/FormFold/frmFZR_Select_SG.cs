/*
 * Person picker for table BIZ_RWY_SHIGONGREN, the table whose rows are removed by ParentCode when
 * a contractor is deleted. Its tree is filled by LoadTreesByTopCode with the SGDWFZR key and the
 * inherited UnitCode. The modify button opens frmFZR_Manage_SG modally and then reloads, so edits
 * made there show here.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using System.ComponentModel;

namespace WelnoZo.FormFold
{
    public class frmFZR_Select_SG : frmFZR_Select
    {
        protected override string tblName
        {
            get
            {
                return "BIZ_RWY_SHIGONGREN";
            }
        }
        private System.ComponentModel.IContainer components = null;
        public frmFZR_Select_SG()
        {
            InitializeComponent();
        }
        protected override void LoadTree()
        {
            try
            {
                BizUIS bz = new BizUIS();
                this.ltvMain.Items.Clear();
                this.tvMain.Nodes.Clear();
                // UnitCode is read when this runs, so it must be set before each load.
                bz.LoadTreesByTopCode(this.tvMain, "SGDWFZR", UnitCode);
                // Detaching first prevents a second AfterSelect handler when the tree is reloaded
                // after maintenance.
                tvMain.AfterSelect -= new TreeViewEventHandler(this.tvMain_AfterSelect);
                tvMain.AfterSelect += new TreeViewEventHandler(this.tvMain_AfterSelect);
                this.ltvMain.LargeImageList = tvMain.ImageList;
                this.ltvMain.SmallImageList = tvMain.ImageList;
                this.ltvMain.StateImageList = tvMain.ImageList;
                // Selecting the first node after the handler is attached raises AfterSelect for
                // it; an empty tree leaves nothing selected.
                if (this.tvMain.Nodes.Count > 0)
                    this.tvMain.SelectedNode = this.tvMain.Nodes[0];
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected override void btnModify_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmFZR_Manage_SG manageForm = new frmFZR_Manage_SG())
                {
                    manageForm.ShowDialog();
                }
                // The reload clears both views, so the earlier selection is lost.
                this.LoadTree();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFZR_Select_SG));
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvMain
            // 
            this.tvMain.ImageIndex = 0;
            this.tvMain.SelectedImageIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "OpenFile.ico");
            this.imageList1.Images.SetKeyName(1, "CLOSED.BMP");
            this.imageList1.Images.SetKeyName(2, "delete.bmp");
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "名称";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "编码";
            this.columnHeader3.Width = 150;
            // 
            // frmFZR_Select_SG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(526, 287);
            this.Name = "frmFZR_Select_SG";
            this.Text = "选择施工单位负责人";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

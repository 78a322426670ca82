/*
 * Person picker whose tree is filled by LoadTreesByTopCode with the KCSJFZR key and the inherited
 * UnitCode. Loading, handler wiring and first-node selection follow the same steps as the other
 * pickers. The modify button opens frmFZR_Manage_KC modally and reloads the tree afterwards.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS;

namespace WelnoZo.FormFold
{
    public class frmFZR_Select_KC : frmFZR_Select
    {
        protected override string tblName
        {
            get
            {
                return "BIZ_RWY_KANCHASHEJI_FZR";
            }
        }
        private System.ComponentModel.IContainer components = null;
        public frmFZR_Select_KC()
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
                // UnitCode is read at the moment of the call, so it must hold the wanted value
                // before each load.
                bz.LoadTreesByTopCode(this.tvMain, "KCSJFZR", UnitCode);

                // Detaching and then attaching keeps a single AfterSelect handler across reloads.
                tvMain.AfterSelect -= new TreeViewEventHandler(this.tvMain_AfterSelect);
                tvMain.AfterSelect += new TreeViewEventHandler(this.tvMain_AfterSelect);
                this.ltvMain.LargeImageList = tvMain.ImageList;
                this.ltvMain.SmallImageList = tvMain.ImageList;
                this.ltvMain.StateImageList = tvMain.ImageList;
                // Selecting the first node after hooking the handler raises AfterSelect for it; an
                // empty tree leaves nothing selected.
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
                using (frmFZR_Manage_KC manageForm = new frmFZR_Manage_KC())
                    manageForm.ShowDialog();
                // Rebuilding both views shows edits made in the maintenance form and clears the
                // earlier selection.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFZR_Select_KC));
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ltvMain
            // 
            this.ltvMain.Size = new System.Drawing.Size(403, 278);
            // 
            // tvMain
            // 
            this.tvMain.ImageIndex = 0;
            this.tvMain.SelectedImageIndex = 0;
            this.tvMain.Size = new System.Drawing.Size(161, 278);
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
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(570, 303);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 303);
            this.panel2.Size = new System.Drawing.Size(570, 38);
            // 
            // frmFZR_Select_KC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 341);
            this.Name = "frmFZR_Select_KC";
            this.Text = "选择勘察设计单位负责人";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

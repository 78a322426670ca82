/*
 * Shows the records of table BIZ_RWY_SHIGONG as a tree and a list, and returns the list item the
 * user picks as the dialog result. LoadTree fills the tree and hooks node selection. SetLayout
 * strips every editing control, so this form only selects. The modify button opens the maintenance
 * form modally, then rebuilds the tree so changes made there appear. The picked record is read
 * from the selected list item's Tag, so list items must carry Selection tags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS;

namespace WelnoZo.FormFold
{
    public class frmUnit_Select_SG : frmUnit_Select
    {
        protected override string tblName
        {
            get
            {
                return "BIZ_RWY_SHIGONG";
            }
        }
        private System.ComponentModel.IContainer components = null;
        public frmUnit_Select_SG()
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
                bz.LoadTrees(this.tvMain, "SGDW", "施工单位");
                // Detaching before attaching keeps exactly one AfterSelect handler when LoadTree
                // runs again after the maintenance form closes; removing a handler that was never
                // added does nothing.
                tvMain.AfterSelect -= new TreeViewEventHandler(this.tvMain_AfterSelect);
                tvMain.AfterSelect += new TreeViewEventHandler(this.tvMain_AfterSelect);
                // The list shares the tree's image list, so the same image index shows the same
                // icon in both views.
                this.ltvMain.LargeImageList = tvMain.ImageList;
                this.ltvMain.SmallImageList = tvMain.ImageList;
                this.ltvMain.StateImageList = tvMain.ImageList;
                // The first node is selected after the handler is attached, so AfterSelect fires
                // for it; with no nodes nothing is selected and the list stays empty.
                if (this.tvMain.Nodes.Count > 0)
                    this.tvMain.SelectedNode = this.tvMain.Nodes[0];
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected override void SetLayout()
        {
            try
            {
                // Removing the middle column leaves name and code; hiding the toolbar and dropping
                // context menus and label editing leaves no way to edit records here.
                this.ltvMain.Columns.Remove(this.columnHeader2);
                this.columnHeader1.Text = "施工单位名称";
                this.columnHeader3.Text = "施工单位编码";
                this.toolStrip1.Visible = false;
                this.btnModify.Click += this.btnModify_Click;
                this.btnOK.Click += new EventHandler(this.btnOK_Click);
                this.tvMain.ContextMenuStrip = null;
                this.ltvMain.ContextMenuStrip = null;
                this.tvMain.LabelEdit = false;
                this.ltvMain.LabelEdit = false;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ltvMain.SelectedItems.Count < 1)
                {
                    MessageEx.InfoMsg("请选择一个施工单位");
                    return;
                }
                // Only the first selected item counts; setting DialogResult closes the modal form
                // with that Selection left in Result.
                this.Result = (Selection)this.ltvMain.SelectedItems[0].Tag;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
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
                using (frmUnit_Manage_SG manageForm = new frmUnit_Manage_SG())
                    manageForm.ShowDialog();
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUnit_Select_SG));
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ltvMain
            // 
            this.ltvMain.ContextMenuStrip = null;
            this.ltvMain.LabelEdit = false;
            this.ltvMain.Size = new System.Drawing.Size(362, 236);
            // 
            // tvMain
            // 
            this.tvMain.ContextMenuStrip = null;
            this.tvMain.ImageIndex = 0;
            this.tvMain.LabelEdit = false;
            this.tvMain.LineColor = System.Drawing.Color.Black;
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "TOPNODE";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Tag = resources.GetObject("treeNode1.Tag");
            treeNode1.Text = "建设单位";
            treeNode2.ImageIndex = 0;
            treeNode2.Name = "TOPNODE";
            treeNode2.SelectedImageIndex = 0;
            treeNode2.Tag = resources.GetObject("treeNode2.Tag");
            treeNode2.Text = "建设单位";
            treeNode3.ImageIndex = 0;
            treeNode3.Name = "TOPNODE";
            treeNode3.SelectedImageIndex = 0;
            treeNode3.Tag = resources.GetObject("treeNode3.Tag");
            treeNode3.Text = "建设单位";
            this.tvMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            this.tvMain.SelectedImageIndex = 0;
            this.tvMain.Size = new System.Drawing.Size(161, 236);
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
            this.columnHeader1.Text = "建设单位名称";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 75;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "建设单位编码";
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(529, 261);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 261);
            this.panel2.Size = new System.Drawing.Size(529, 38);
            // 
            // frmUnit_Select_SG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 299);
            this.Name = "frmUnit_Select_SG";
            this.Text = "选择施工单位";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }

}

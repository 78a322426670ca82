/*
 * A list form over SYS_TBLTYPE whose extra toolbar button reconciles that table with SYS_TABLES by
 * table name. Both tables are fetched through Agent.CallService. Missing names are added as new
 * rows with fresh GUID IDs, and unmatched rows are deleted. Only when GetChanges reports pending
 * edits is the whole table sent back through the Update service.
 */
using System;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUI.UIBase;
using System.Data;
using Cyroto.Services;
using Cyroto.Client.BizUI;
namespace Cyroto.Client.TableDictionary
{
    public class TableDictionaryForm : ListMainForm
    {
        public TableDictionaryForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // LoadUI runs after base.OnLoad so the base form's setup is already done when the list
            // is loaded.
            this.LoadUI();
        }

        public override void LoadToolBar()
        {
            base.LoadToolBar();
            // The separator and the button are appended after the base toolbar items.
            this.MyToolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            System.Windows.Forms.ToolStripButton btn = new System.Windows.Forms.ToolStripButton();
            btn.Text = "刷新字典";            
            btn.Click += new EventHandler(btn_Click);
            this.MyToolStrip.Items.Add(btn);
        }

        void btn_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtType = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select * from SYS_TBLTYPE") as DataTable;
                DataTable dtTable = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select * from SYS_TABLES") as DataTable;
                for (int j = 0; j < dtTable.Rows.Count; j++)
                {
                    // Reads the table name by position, so the third column of the SYS_TABLES
                    // result must hold it.
                    string tblName = dtTable.Rows[j][2].ToString();
                    string tblID = Guid.NewGuid().ToString();
                    // Doubling quotes keeps the filter literal closed, e.g. a'b becomes 'a''b'.
                    string filterName = tblName.Replace("'", "''");
                    if (dtType.Select("TBLNAME = '" + filterName + "'") == null || dtType.Select("TBLNAME = '" + filterName + "'").Length == 0)
                    {
                        DataRow row = dtType.NewRow();
                        row["ID"] = tblID;
                        row["TBLNAME"] = tblName;
                        dtType.Rows.Add(row);
                    }
                }
                // Delete only marks loaded rows as Deleted, so indexes stay aligned; rows added
                // above always match SYS_TABLES and survive.
                for (int i = 0; i < dtType.Rows.Count; i++)
                {
                    string tblName = dtType.Rows[i][1].ToString();
                    string filterName = tblName.Replace("'", "''");
                    if (dtTable.Select("TABLENAME = '" + filterName + "'") == null || dtTable.Select("TABLENAME = '" + filterName + "'").Length == 0)
                    {
                        dtType.Rows[i].Delete();
                    }
                }
                // GetChanges returns null when nothing was added or deleted, which skips the
                // service call.
                System.Data.DataTable changes = dtType.GetChanges();
                if (changes == null)
                {
                    FrameManager.ShowInformation("没有变化，无需更新！");
                    return;
                }
                // Success is only a reply that parses to 1; anything else shows the failure
                // message.
                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dtType);
                int iResult = int.Parse(obj.ToString());
                if (iResult == 1)
                {
                    FrameManager.ShowInformation("更新成功！");
                    dtType.AcceptChanges();
                }
                else
                {
                    FrameManager.ShowInformation("更新失败！");
                }
            }
            catch (Exception ex)
            {
                FrameManager.ShowInformation("更新失败！" + ex.Message);
 
            }
        }
        /// <summary>
        /// TableName binds this form to the same SYS_TBLTYPE table the button rewrites.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableDictionaryForm));
            this.pnlViewHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // gridView1
            // 
            this.gridView1.OptionsSelection.MultiSelect = true;
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.Images.SetKeyName(0, "1.bmp");
            this.imlTree.Images.SetKeyName(1, "2.bmp");
            this.imlTree.Images.SetKeyName(2, "3.bmp");
            this.imlTree.Images.SetKeyName(3, "Bf9iUz45_Jhix_flbW_4H9g_l3qFenphGIY4.bmp");
            this.imlTree.Images.SetKeyName(4, "BLEWroe9_xnRs_ynKZ_xdmu_loUneSoxZLLX.bmp");
            this.imlTree.Images.SetKeyName(5, "Lp2IyLAc_IQWj_h81m_N6UA_yAhaHuqEmroH.bmp");
            this.imlTree.Images.SetKeyName(6, "LIUuBqYE_bVDA_TqJU_qGy5_TV2vuh6ti5PK.bmp");
            this.imlTree.Images.SetKeyName(7, "UxAjsWW1_HlvI_JZk4_UCw7_WCDkBJnSvbN2.bmp");
            this.imlTree.Images.SetKeyName(8, "Yayw9sLz_DWwI_QyCu_VhTj_OOU6Ta4qbT2Z.bmp");
            // 
            // styleController1
            // 
            this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.Panel_Tool, 0);
            this.containerControl.Controls.SetChildIndex(this.Panel_Property, 0);
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            // 
            // TableDictionaryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "74F4D612-6DC2-45b3-890E-A04B825E1B08";
            this.Name = "TableDictionaryForm";
            this.TableName = "SYS_TBLTYPE";
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.pnlViewHost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

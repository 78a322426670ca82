/*
 * Shows the BIZ_CDR_PRJITEM table in a grid, next to a department tree built from BIZ_CDR_ORGINFO.
 * The data comes through the base form's GetListData, which this class overrides to drop flagged
 * rows before the grid sees them. OnLoad fixes the filter column and the visible columns, and
 * LoadLeftTree fills the tree. Double-clicking a tree node turns that node's code into a Where
 * clause and rebinds the grid.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.Doc.DataManage;
using Cyroto.Common;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client.DOC.ProjectItem
{
    public class FormProjectItem : ListMainForm
	{
		private System.ComponentModel.IContainer components = null;
		public FormProjectItem()
		{
            TitleImageClass.TitleImage(this);
            InitializeComponent();
		}

        /// <summary>
        /// Works on the table the base form returns, deletes every row whose SCSV equals 1 and
        /// returns the same table, or null when the base gives null.
        /// </summary>
        public override DataTable GetListData()
        {
            DataTable dt =  base.GetListData();
            if (dt == null)
                return null;

            DataTable selDt = dt.Clone();

            if (dt.Select("SCSV=1").Length > 0)
            {
                // The query is run again on every pass, and rows already deleted drop out of its
                // result, so counting down always reaches the last remaining match. For example,
                // with 3 matches the loop deletes index 2, then index 1 of the 2 left, then index
                // 0.
                for (int i = dt.Select("SCSV=1").Length - 1; i >= 0; i--)
                {
                    dt.Select("SCSV=1")[i].Delete();
                }
                // Removes the deleted rows from the table for good, so the grid never receives
                // rows still pending deletion.
                dt.AcceptChanges();
            }
            return dt;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadUI();

            SelectByColumn = "OFDEP";

            #region 显示列
            System.Collections.Specialized.StringCollection coll = new System.Collections.Specialized.StringCollection();
            // The leading empty string joins onto "ID", so the first entry is just "ID".
            coll.AddRange(new string[] {""+
                    "ID",
                    "PRJNUM",
                    "CODE",
                    "PRJNAME",
                    "APPROVEDNUM",
                    "CONSTRTYPE",
                    "PRJCLASS",
                    "PRJTYPE",
                    "IFPLAN",
                    "PRJADD",
                    "DESIGNDEP",
                    "BUILDDEP",
                    "PLANBEGIN",
                    "PLANEND",
                    "REALBEGIN",
                    "REALEND",
                    "WORKTERM",
                    "REFERDATE",
                    "PLANCOST",
                    "APPROVEDCOST",
                    "PLANINVEST",
                    "FINALCOST",
                    "PRJMAN",
                    "OTHER",
                    "BUILDSIZE",
                    "CONSIGNDEP",
                    "OFDEP",
                    "SCUS",
                    "SCST",
                    "SCSV"
                    });
            DisplayColumns = coll;
            #endregion

        }

        /// <summary>
        /// Tree nodes carry CODE as their code and DEPNAME as their label, and the grid's embedded
        /// navigator is switched off.
        /// </summary>
        public override void LoadLeftTree()
        {
            base.LoadLeftTree();
            BizUI.BizTrees tNs = new BizUI.BizTrees();
            tNs.IsDispWorkList = true;
            tNs.IsDispWorkListList = true;
            tNs.GetCodeStrucTree(treeView1, "BIZ_CDR_ORGINFO", "CODE", "DEPNAME");
            gridControl1.UseEmbeddedNavigator = false;
        }

        public override void  treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node =e.Node;

            if (node != null)
            {
                Selection curSelect = node.Tag as Selection;
                if (curSelect != null)
                {
                    string orgCode = curSelect.Code;
                    if (orgCode != null && orgCode.Length > 0)
                    {
                        if (_selectByColumn != null)
                        {
                            // Uses a prefix match, so code "01" becomes " OFDEP like '01%'" and
                            // also matches departments whose codes start with 01. Quotes are
                            // doubled so the literal stays closed.
                            Where = " " + _selectByColumn + " like '" + orgCode.Replace("'", "''") + "%'";
                            BindGrid();
                        }
                    }
                }
            }           
        }		

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is freed here, and the base form then releases its own
            // resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProjectItem));
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.pnlViewHost.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // styleController1
            // 
            this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.MetropolisFreeMag;
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(548, 379);
            // 
            // gridControl1
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.MetropolisFreeMag;
            this.gridControl1.Size = new System.Drawing.Size(548, 379);
            // 
            // gridView1
            // 
            this.gridView1.OptionsSelection.MultiSelect = true;
            // 
            // pnlViewHost
            // 
            this.pnlViewHost.Size = new System.Drawing.Size(548, 379);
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
            // FormProjectItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "7E3F1BAD-1D44-487b-A80D-AF4F86160E88";
            this.Name = "FormProjectItem";
            this.SelectByColumn = "OFDEP";
            this.TableName = "BIZ_CDR_PRJITEM";
            this.Text = "工程项目";
            this.containerControl.Controls.SetChildIndex(this.Panel_Property, 0);
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            this.Controls.SetChildIndex(this.containerControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.pnlViewHost.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion
    }
}

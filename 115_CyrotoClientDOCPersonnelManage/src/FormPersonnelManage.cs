/*
 * Shows staff rows from BIZ_CDR_STAFFER through the ListMainForm base and drops rows whose SCSV is
 * 1 before they are shown. OnLoad limits the visible columns and sets OFDEP as the filter column,
 * and LoadLeftTree fills the tree with departments. Double-clicking a node turns its Selection
 * code into a prefix LIKE condition on that column, sets Where and rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing.Design;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.DOC.PersonnelManage
{
    public class FormPersonnelManage : ListMainForm
    {
        private System.ComponentModel.IContainer components = null;

        #region 构造函数
        public FormPersonnelManage()
        {
            InitializeComponent();
        }
        #endregion//构造函数

        #region 功能按钮操作
        /// <summary>
        /// 根据条件获取要显示的数据
        /// </summary>
        /// <returns></returns>
        public override System.Data.DataTable GetListData()
        {
            // A null table from the base is passed straight back, so callers must handle null.
            System.Data.DataTable dt =  base.GetListData();
            if (dt == null) return null;
            System.Data.DataRow[] drs = dt.Select("SCSV = 1");//已删除数据不显示
            if (drs.Length > 0)
            {
                // Each Delete drops its row from later Select results, so the index counts down to
                // stay in range: with 3 matches it deletes index 2 of 3, then 1 of 2, then 0 of 1.
                for (int i = drs.Length - 1; i >= 0; i--)
                {
                    dt.Select("SCSV=1")[i].Delete();
                }
                // Accepting changes removes the deleted rows outright instead of leaving them in
                // the Deleted state.
                dt.AcceptChanges();//此句加上，客户端删除或修改的数据缓存便不会保留下次处理
            }

            return dt;
        }
        #endregion//功能按钮操作

        #region 生命周期重载
        //重写OnLoad，按部门字段加载
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadUI();
            // Sets the filter column again after LoadUI, to the same value the designer sets.
            SelectByColumn = "OFDEP";

            StringCollection sc = new StringCollection();
            sc.AddRange(new string[] { "ID", "SCUS", "CODE", "NAME", "SEX", "BIRTHDAY", "POLITICS", "EDUCATION", 
            "ACADEMY", "SPECIALTY", "GRADUATE", "HOMEADDRESS", "BIRTHPLACE", "CERTIFICATE", "WORKDATE", 
            "HEREDATE", "TITLE", "OFDEP", "PHONE", "HANDSET", "EMAIL", "SELFSKILL", "NATIVE", "MARRIAGE", 
            "FOLK", "IDCARD", "DUTY", "DEGREE", "JOBTYPE", "PHOTO", "SCST", "SCSV" });
            this.DisplayColumns = sc;
        }
        #endregion

        #region 左侧树控件初始化
        public override void LoadLeftTree()
        {
            base.LoadLeftTree();

            BizTrees obt = new BizTrees();
            obt.IsDispWorkList = true;
            obt.IsDispWorkListList = true;
            // Fills treeView1 from BIZ_CDR_ORGINFO using the CODE and DEPNAME columns; the
            // double-click handler reads each node's Tag as a Selection.
            obt.GetCodeStrucTree(this.treeView1, "BIZ_CDR_ORGINFO", "CODE", "DEPNAME");

            this.gridControl1.UseEmbeddedNavigator = false;
        }

        public override void treeView1_NodeMouseDoubleClick(Object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            System.Windows.Forms.TreeNode node = e.Node;//获取当前选中的节点
            if (node != null)
            {
                Selection selectionHandle = node.Tag as
                Selection;
                if (selectionHandle!=null)
                {
                    String codePath = selectionHandle.Code;
                    if ((codePath!=null)&&(codePath.Length>0))//编码不能为空
                    {
                        // When no filter column is set, the double-click leaves the grid
                        // unchanged.
                        if (_selectByColumn!=null)
                        {
                            // Apostrophes in the code are doubled for the SQL literal, and the
                            // trailing % makes this a prefix match: code "01" gives OFDEP like
                            // '01%', which matches "01" and "0105".
                            this.Where = " " + _selectByColumn + " like '" + codePath.Replace("'", "''") + "%'";
                            this.BindGrid();
                        }
                    }
                }
            }
        }
        #endregion//左侧树控件初始化

        #region 组件自动生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPersonnelManage));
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
            this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(548, 379);
            // 
            // gridControl1
            // 
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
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
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.Panel_Property, 0);
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            // 
            // FormPersonnelManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "BD51E8D9-F0BD-469c-866F-6E5B89C28A4C";
            this.Name = "FormPersonnelManage";
            this.SelectByColumn = "OFDEP";
            this.TableName = "BIZ_CDR_STAFFER";
            this.Text = "人员信息";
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
        #endregion//Windows Form Designer generated code
        #endregion//组件自动生成的代码
    }
}

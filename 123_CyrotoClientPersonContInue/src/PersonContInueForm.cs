/*
 * Rebuilds the contract-renewal table and shows it in a grid filtered by department. Construction
 * first runs the designer setup and then InsertContInue, so the table is emptied and refilled, and
 * any "nobody due" warning appears, before the form is shown. OnLoad then picks the grid columns.
 * Double-clicking a department node in the tree builds a WHERE clause for the base form and
 * rebinds the grid.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Common;
using Cyroto.Client.PersonParty;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client.PersonContInue
{
	/// <summary>
	/// PersonContInueForm 续签合同提醒
	/// </summary>
	public class PersonContInueForm : frmPersonParty
    {

        #region Constructor
        /// <summary>
        ///初始化实例
        /// </summary>
        public PersonContInueForm()
        {

            //
            // N2DOG框架必需的Windows窗体设计器支持
            //
            InitializeComponent();

            //插入续签人员信息
            this.InsertContInue();
            
        }
        #endregion
        #region Methods
        /// <summary>
        /// The base load runs first, and then the column list is assigned, so the names set here
        /// decide which columns the grid shows and in what order.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            StringCollection sc = new StringCollection();

            sc.Add("NAME");
            sc.Add("ID");
            sc.Add("DEP");
            sc.Add("POST");
            sc.Add("POSITION");
            sc.Add("CONTNUM");
            sc.Add("CONTBEGIN");
            sc.Add("CONTEND");
            this.DisplayColumns = sc;
        }


        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here, and only on an explicit dispose;
            // everything else is handled by the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonContInueForm));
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
            // gridControl1
            // 
            ((System.Windows.Forms.Control)(this.gridControl1.EmbeddedNavigator)).Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // gridView1
            // 
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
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
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            // 
            // PersonContInueForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "a456549c-494e-4d2e-aec2-0feddc8a504e";
            this.Name = "PersonContInueForm";
            this.TableName = "BIZ_OTH_CONTCONTINUE";
            this.Text = "续签合同提醒";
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
        #endregion

        #region Fields

		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the code of the department last double-clicked; it is spliced into the WHERE
        /// clause.
        /// </summary>
        private string depCode = "";
        /// <summary>
        /// Both tableName and colName are read from the tree's top node for the code-level lookups,
        /// after which colName is overwritten with "NAME".
        /// </summary>
        private string tableName = "";
        private string colName = "";
        /// <summary>
        /// Set from the hit test at the end of every double-click that reaches it.
        /// </summary>
        TreeNode clickNode = null;
        Selection toAddNode = null;
        /// <summary>
        /// Column used in the ORDER BY of the department filter.
        /// </summary>
        string empName = "NAME";//员工姓名

        #endregion

        /// <summary>
        /// 树控件的节点的双击事件
        /// </summary>
        /// <param name="sender">传递该事件的对象</param>
        /// <param name="e">树节点鼠标事件参数</param>
        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Every exception is swallowed, so a failed lookup or bind leaves the grid as it was,
            // with no message.
            try
            {
                //获得点击的节点
                base.ClickedNode = e.Node;
                //将树节点中的TAG值转换为Selection对象
                Selection clickedNode = e.Node.Tag as Selection;
                //如果Selection对象不为空，则建立有关部门的语句
                if (null != clickedNode)
                {
                    // Filled by reference from GetCodeLevel and set to true when the code is
                    // already at the deepest level.
                    bool lastLeval = false;
                    depCode = clickedNode.Code;
                    //如果获取的部门编码不为空，并且长度大于0
                    if (null != depCode && depCode.Length > 0)
                    {
                        //获得顶级节点的Selection对象
                        TreeNode rootNode = e.Node;
                        while (rootNode.Parent != null)
                            rootNode = rootNode.Parent;
                        Selection topNode = (Selection)rootNode.Tag;
                        tableName = topNode.Value5;
                        colName = topNode.Value4;
                        //根据编码获得当级和下一级的编码长度
                        int oldLevel = BizCommon.GetCodeLevel(tableName, colName, depCode, ref lastLeval);
                        int oldCodeLength = BizCommon.GetCodeLength(tableName, colName, oldLevel);
                        int newCodeLenth;
                        // A positive level that has a deeper level continues. A negative level
                        // restarts from level 1. A last level keeps its own length and is filtered
                        // like any other department.
                        if (oldLevel > 0 && !lastLeval)
                        {
                            newCodeLenth = BizCommon.GetCodeLength(tableName, colName, oldLevel + 1);
                        }
                        else if (oldLevel < 0 && !lastLeval)
                        {
                            newCodeLenth = BizCommon.GetCodeLength(tableName, colName, 1); //若为负，则从第一级开始
                        }
                        else
                        {
                            newCodeLenth = oldCodeLength; //末级没有下一级
                        }
                        colName = "NAME";
                        //建立WHERE语句
                        if (clickedNode.TypeFlag != "@PSNNODE")
                        {
                                // For department code 01 this yields " (NAME IN (SELECT CODE FROM
                                // BIZ_PSN_BASEINFO WHERE (OFDEP = '01'))) ORDER BY  NAME ". Person
                                // nodes keep the previous Where, but BindGrid still runs.
                                base.Where = " (NAME IN (SELECT CODE FROM BIZ_PSN_BASEINFO WHERE (OFDEP = '" + EscapeSql(depCode) + "'))) ORDER BY  " + empName + " ";
                        }
                        //调用绑定列表
                        this.BindGrid();
                    }
                }

                TreeViewHitTestInfo info = this.treeView1.HitTest(e.X, e.Y);

                if (info != null && info.Node != null)
                {
                    clickNode = info.Node;
                    toAddNode = clickNode.Tag as Selection; ;
                }
            }
            catch
            {
 
            }

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside one SQL literal, turning O'Neil
            // into O''Neil; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 重建续签合同提醒数据
        /// </summary>
        private void InsertContInue()
        {
            // 为了实现访问安全控制,调用此方法执行相关的操作
            string assemblyNameFile = "Cyroto.BO.LoginBO.dll";
            string actionName1 = "PayOutStruct";
            // 获取业务实体对象实现的类型名称,从而创建业务实体对象
            /***********先删除表中数据********/
            object[] arrParams2 = new object[1];
            // Empties the whole renewal table before it is rebuilt, so each time the form opens it
            // starts again from the signed contracts.
            arrParams2[0] = "delete from BIZ_OTH_CONTCONTINUE ";
            Cyroto.Services.Agent.CallService(assemblyNameFile, actionName1, arrParams2);
            /***********获取续签信息表里人员姓名，放入字符串数组********/
            string assemblyNameFile1 = "Cyroto.BO.LoginBO.dll";
            string actionName3 = "GetDataTable";
            object[] arrParams0 = new object[1];
            arrParams0[0] = "select * from BIZ_PSN_CONTSIGN";
            System.Data.DataTable dtPayOffers1 = Cyroto.Services.Agent.CallService(assemblyNameFile1, actionName3, arrParams0) as DataTable;
            // With no signed contracts, the table stays empty after the delete above and only the
            // warning is shown.
            if (dtPayOffers1 == null || dtPayOffers1.Rows.Count == 0)
            {
                MessageBox.Show("无续签人员！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Holds one INSERT statement per contract row, all sent together after the loop.
                String[] insertOneFactor1 = new String[dtPayOffers1.Rows.Count];
                for (int i = 0; i < dtPayOffers1.Rows.Count; i++)
                {
                    // Each rebuilt row gets a new GUID key, so keys change every time the form
                    // opens.
                    string GUID = System.Guid.NewGuid().ToString();
                    string NAME = dtPayOffers1.Rows[i]["NAME"].ToString();
                    string assemblyNameFile2 = "Cyroto.BO.LoginBO.dll";
                    string actionName5 = "GetDataTable";
                    object[] arrParams3 = new object[1];
                    // Runs one query per contract to look up the person's department, matching by
                    // the contract's NAME against BIZ_PSN_BASEINFO.CODE; no match leaves it empty.
                    arrParams3[0] = "select OFDEP from BIZ_PSN_BASEINFO where code = '" + EscapeSql(NAME) + "'";
                    System.Data.DataTable dtPayOffers2 = Cyroto.Services.Agent.CallService(assemblyNameFile2, actionName5, arrParams3) as DataTable;
                    string DEP = dtPayOffers2.Rows.Count == 0 ? "" : dtPayOffers2.Rows[0][0].ToString();//部门编码（合同的员工不在人员表中时为空）
                    string Post = "";//岗位编码
                    string Position = "";//职务编码
                    string CONTCODE = dtPayOffers1.Rows[i]["CONTCODE"].ToString();//合同编码
                    string BeginTime = dtPayOffers1.Rows[i]["BIGENTIME"].ToString();//合同开始时间
                    string EndDate = dtPayOffers1.Rows[i]["ENDDATE"].ToString();//合同结束时间
                    // The values are given by position in this order: key, name, department, post,
                    // position, contract code, begin, end. Post and position are always inserted
                    // empty, and the dates go in as their ToString text.
                    insertOneFactor1[i] = "insert into BIZ_OTH_CONTCONTINUE values ( '" + GUID + "','" + EscapeSql(NAME) + "','" + EscapeSql(DEP) + "','" + Post + "','" + Position + "','" + EscapeSql(CONTCODE) + "','" + EscapeSql(BeginTime) + "','" + EscapeSql(EndDate) + "')";
                }
                string assemblyNameFile3 = "Cyroto.BO.LoginBO.dll";
                string actionName2 = "ExcuSqlStruct";
                object[] arrParams1 = new object[1];
                arrParams1[0] = insertOneFactor1;
                // Sends the whole array of statements in a single call, and the result is not
                // checked.
                object returnResults1 = Cyroto.Services.Agent.CallService(assemblyNameFile3, actionName2, arrParams1);
            }
        }
	}
}

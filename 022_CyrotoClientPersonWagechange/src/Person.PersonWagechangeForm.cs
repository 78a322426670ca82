/*
 * Builds the salary adjustment change log and lets a user add change rows by hand. On opening,
 * InsertWagecHange goes through every pay-structure record from the service. It pairs each one
 * with the same name's record whose RECNUM is one lower and writes a change row into
 * BIZ_PSN_WAGECHANGE. That row holds the earlier values, the new values and their difference, and
 * is skipped when it is already stored. Double-clicking a person node in the department tree adds
 * a bare change row with that person's next RECNUM and rebinds the grid. All database work goes
 * through Agent.CallService as SQL text, with string values passed through EscapeSql.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;


namespace Cyroto.Client.PersonWagechange
{
    /// <summary>
    /// 薪资调整变动表（维护界面）
    /// </summary>
    public class PersonWagechangeForm : ListMainForm
    {
        string depCode = "";
        string tableName = "";
        string colName = "";
        /// <summary>
        /// Column that holds the person key; the double-click handler uses it both to find the
        /// highest RECNUM and as a column in its insert and grid filter.
        /// </summary>
        string empName = "NAME";
        private TreeNode clickNode = null;
        private Selection toAddNode = null;
        private System.ComponentModel.IContainer components = null;

        public PersonWagechangeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 生成变动记录并设置显示列
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Runs on every opening, so reopening the form relies on the existence check inside it
            // to avoid writing the same change row twice.
            InsertWagecHange();
            base.OnLoad(e);
            LoadUI();

            base.SelectByColumn = "CODE";
            try
            {
                // Column names are added in the order they are meant to appear; an exception here
                // is swallowed and DisplayColumns is then not set by this method.
                StringCollection coll = new StringCollection();
                coll.Add("NAME");
                coll.Add("ID");
                coll.Add("RECNUM");
                coll.Add("CHANGEDATE");
                coll.Add("CHANGEREAS");
                coll.Add("CHANGEAMOUNT");
                coll.Add("CHGTOGRADE");
                coll.Add("CHGTOPOST");
                coll.Add("CHGTOCLASS");
                coll.Add("EARLYGRADE");
                coll.Add("EARLYPOST");
                coll.Add("EARLYBASE");
                coll.Add("EARLYPOSTADD");
                coll.Add("EARLYQUALIADD");
                coll.Add("CHGTOBASE");
                coll.Add("CHGTOPOSTADD");
                coll.Add("CHGTOQUALIADD");
                coll.Add("REALYCLASS");

                base.DisplayColumns = coll;
            }
            catch { }
        }

        /// <summary>
        /// 加载Tree
        /// </summary>
        public override void LoadLeftTree()
        {
            base.LoadLeftTree();
            BizTrees tree = new BizTrees();
            tree._isDispPeople = true;

            tree.GetCodeStrucTree(treeView1, "BIZ_DEP_BASEINFO", "CODE", "NAME");
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
        /// a'b becomes a''b; null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Each pay-structure row supplies the new side, and the same name's RECNUM minus one row
        /// supplies the earlier side. Any parse or service exception ends the whole loop through
        /// the catch, which shows the error, so rows after the failing one are not processed on this opening.
        /// </summary>
        private void InsertWagecHange()
        {
            try
            {
                //查询薪资调整表结构
                DataTable dtchange = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetNumData", "BIZ_PSN_PAYSTRUCT") as DataTable;
                if (dtchange == null || dtchange.Rows.Count == 0)
                {
                    MessageBox.Show("数据库无数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    for (int i = 0; i < dtchange.Rows.Count; i++)
                    {
                        string id = System.Guid.NewGuid().ToString();
                        string createtime = System.DateTime.Now.ToString();
                        string countsign = "";//会签
                        int num = int.Parse(dtchange.Rows[i]["RECNUM"].ToString());    //获取表里的recnum
                        string name = dtchange.Rows[i]["NAME"].ToString();//人员名称
                        string chgtopost = dtchange.Rows[i]["POSTGRADE"].ToString();//获取表里的岗位级别
                        decimal postadd = decimal.Parse(dtchange.Rows[i]["POSTADD"].ToString());//获取表里的岗位工资
                        string chgtotbl = dtchange.Rows[i]["WAGETABLE"].ToString();//获取表里的工资身份type
                        decimal chgtograde = decimal.Parse(dtchange.Rows[i]["WAGEGRADE"].ToString());  //职员岗级:存放表里的新的wagegrade
                        decimal chgtobase = decimal.Parse(dtchange.Rows[i]["BASEWAGE"].ToString());//获取表里的基础工资
                        decimal chgtoqualiadd = decimal.Parse(dtchange.Rows[i]["QUALIADD"].ToString());  //职务补贴:存放表里的新的qualiadd

                        string earlypost = "";
                        decimal earlypostadd = 0;
                        string earlytbl = "";   //变动前工资身份
                        decimal earlygrade = 0; //变动前工岗级
                        decimal earlybase = 0;  //变动前基础工资
                        decimal earlyqualiadd = 0;  //变动前职务补贴

                        // RECNUM 0 is treated as the first record: the earlier values copy the new
                        // ones, so changeamount comes out 0.
                        if (int.Parse(dtchange.Rows[i]["RECNUM"].ToString()) == 0)
                        {
                            //变动前为0
                            earlypost = chgtopost;
                            earlypostadd = postadd;
                            earlytbl = chgtotbl;
                            earlygrade = chgtograde;
                            earlybase = chgtobase;
                            earlyqualiadd = chgtoqualiadd;
                        }
                        else
                        {
                            //查询上一次记录
                            int previousnum = num - 1;
                            DataTable dtold = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select * from BIZ_PSN_PAYSTRUCT where RECNUM = " + previousnum + " and NAME = '" + EscapeSql(name) + "'") as DataTable;
                            // With no earlier row, a message is shown and the earlier values keep
                            // their defaults of empty and 0. The whole new pay then becomes the
                            // difference, and the change row is still written.
                            if (dtold == null || dtold.Rows.Count == 0)
                            {
                                MessageBox.Show("无变动前数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                earlypost = dtold.Rows[0]["POSTGRADE"].ToString();
                                earlypostadd = decimal.Parse(dtold.Rows[0]["POSTADD"].ToString());
                                earlytbl = dtold.Rows[0]["WAGETABLE"].ToString();
                                earlygrade = decimal.Parse(dtold.Rows[0]["WAGEGRADE"].ToString());
                                earlybase = decimal.Parse(dtold.Rows[0]["BASEWAGE"].ToString());
                                earlyqualiadd = decimal.Parse(dtold.Rows[0]["QUALIADD"].ToString());
                            }
                        }
                        //计算变动差额，先用变动后的全面兑现工资减去变动前的全面兑现工资
                        decimal changeamount = postadd + chgtobase + chgtoqualiadd - (earlypostadd + earlybase + earlyqualiadd);

                        //重新插入当月，将新增这条数据插入到变动表里
                        int newrecnum = num + 1;
                        string sql = "select * from BIZ_PSN_WAGECHANGE where RECNUM = " + newrecnum + " and NAME = '" + EscapeSql(name) + "'";

                        DataTable dtnew = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
                        // Only a count of exactly one counts as already stored, and the empty
                        // branch then skips the insert.
                        if (dtnew.Rows.Count == 1)
                        {
                            //变动表中已经存在了该条数据，不进行插入，否则会造成重复数据插入
                        }
                        else
                        {
                            // The values are positional and must follow the table's column order:
                            // id, RECNUM, time, countersign, difference, new grade, post and
                            // table, earlier grade, post, base, post add and quali add, new base,
                            // post add and quali add, name, earlier table. Decimals are written
                            // with their current-culture ToString form.
                            string selectNew = "insert into BIZ_PSN_WAGECHANGE values ('" + id + "'," + newrecnum + ",'" + createtime + "','" + countsign + "'," + changeamount + "," + chgtograde + ",'" + EscapeSql(chgtopost) + "','" + EscapeSql(chgtotbl) + "'," + earlygrade + ",'" + EscapeSql(earlypost) + "'," + earlybase + "," + earlypostadd + "," + earlyqualiadd + "," + chgtobase + "," + postadd + "," + chgtoqualiadd + ",'" + EscapeSql(name) + "','" + EscapeSql(earlytbl) + "')";

                            Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "PayOutStruct", selectNew);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                Selection selection = (Selection)e.Node.Tag;
                if (selection != null && selection.TypeFlag == "@PSNNODE")
                {
                    depCode = selection.Code;
                    // The person's highest existing RECNUM decides the new row's number; for
                    // example, a max of 3 gives 4, and a null scalar leaves num at 0.
                    object strnum = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar",
                        "select max(RECNUM) from " + TableName + " where "+empName+" = '" + EscapeSql(selection.Code) + "'");
                    int num = 0;
                    if (strnum != null)
                    {
                        if (strnum.ToString().Length != 0 || strnum.ToString() != "")
                        {
                            num = int.Parse(strnum.ToString()) + 1;
                        }
                    }
                    // Only ID, the person column and RECNUM are set by this insert; the pay
                    // columns are left for the user to fill.
                    string sql = "insert into " + TableName + " (ID," + empName + ", RECNUM) values('" + System.Guid.NewGuid() + "','" + EscapeSql(selection.Code) + "'," + num.ToString() + ")";

                    Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);

                    // The grid filter (the person's rows) is rebuilt and sorted by RECNUM before
                    // BindGrid reloads, so the new row shows in sequence.
                    base.Where = " (" + empName + " IN (SELECT CODE FROM BIZ_PSN_BASEINFO WHERE (CODE = '" + depCode + "'))) ORDER BY  RECNUM ";
                     
                    BindGrid();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer component container when called with disposing true, then lets the
        /// base form release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonWagechangeForm));
            this.pnlViewHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            this.gridControl1.EmbeddedNavigator.Name = "";
            // 
            // gridControl1
            // 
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
            // PersonWagechangeForm
            // 
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "d84037af-43bc-4880-be6f-137df91c6b53";
            this.Name = "PersonWagechangeForm";
            this.TableName = "BIZ_PSN_WAGECHANGE";
            this.Text = "薪资调整变动表";
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.pnlViewHost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Client.BizUI.TreeListEdit;
using System.Data;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Services;
using ClassBases = Cyroto.Bases.ClassBases;

namespace Cyroto.Projects.RailWay
{
    public class FormCompact : CyrotoForm
    {
        public string[] PRJSORTS;
        /// <summary>
        /// 判断是否是已有合同
        /// </summary>
        bool JudgeCon = false;
        string QiZhuangHao;
        string ZhiZhuangHao;
        private string _ProCode;
        /// <summary>
        /// 项目编码
        /// </summary>
        public string ProCode
        {
            get { return _ProCode; }
            set { _ProCode = value; }
        }
        private string _UnitCode;
        /// <summary>
        /// 项目单位编码
        /// </summary>
        public string UnitCode
        {
            get { return _UnitCode; }
            set { _UnitCode = value; }
        }
        private string _ID = "";
        public string ID
        {
            get { return _ID; }
        }
        public FormCompact()
        {
            try
            {
                InitializeComponent();
            }
            catch { }
        }
        #region [合同,桩号分析]
        private void ZhuangHaoFenXi(string QZZH)
        {
            char[] dh = new char[] { '~' };
            string[] arry = QZZH.Split(dh, StringSplitOptions.RemoveEmptyEntries);
            if (arry.Length == 2)
            {
                QiZhuangHao = arry[0].Trim();
                ZhiZhuangHao = arry[1].Trim();
            }
        }
        #endregion

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            #region[变量设置]
            //是否正常起号
            Boolean TotalReturnFlag = false;
            string strnew_Guid = "";
            //验证改合同段名称是否为空
            string CTCTENGN = this.txtCTCTENGN.Text.Trim();
            //验证桩号格式
            string Shenfen = @"^\s*K\d+\+\d{3}\s*~\s*K\d+\+\d{3}$";
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(Shenfen, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match Shenfenm = rx.Match(this.txtZhuangHao.Text);
            #endregion
            if (string.IsNullOrEmpty(CTCTENGN))
            {
                ClassBases.MessageBoxs.ShowWarningMessage("合同信息不能为空");
            }
            else
            {
                if (!Shenfenm.Success)
                {
                    ClassBases.MessageBoxs.ShowWarningMessage("起讫桩号格式不对!\r\n举例如下：K0+000 ~ K6+999");
                }
                else
                {
                    //桩号分析
                    ZhuangHaoFenXi(this.txtZhuangHao.Text);
                    //验证投资额
                    string CTCTPRICE = this.txtCTCTPRICE.Text.Trim();
                    try
                    {
                        decimal d = decimal.Parse(CTCTPRICE);
                    }
                    catch
                    {
                        ClassBases.MessageBoxs.ShowWarningMessage("投资额应为数字");
                        return;
                    }
                    int returnflag = 0;
                    string strCode = "";
                    try
                    {
                        if (JudgeCon)
                        {

                            strCode = this.cbCOMPACT.SelectedValue.ToString();
                        }
                        else
                            strCode = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_MSP_SUBSCT", "CODE", "", ref TotalReturnFlag);
                        strnew_Guid = Guid.NewGuid().ToString();
                        object obj = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertComPact", this.PRJSORTS,this.ProCode, this.UnitCode, JudgeCon,
                               strnew_Guid, CTCTENGN, CTCTPRICE, strCode,
                               QiZhuangHao, ZhiZhuangHao
                              );
                        try
                        {
                            _ID = strnew_Guid;
                            returnflag = Int32.Parse(obj.ToString());
                            if (returnflag == -1)
                            {
                                ClassBases.MessageBoxs.ShowWarningMessage("新建合同段失败");
                                this.txtCTCTENGN.Text = "";
                                this.txtCTCTPRICE.Text = "9999";
                            }
                            if (returnflag == 1)
                            {
                                MessageBox.Show("新建合同段成功", "提示");
                                this.txtCTCTENGN.Text = "";
                                this.txtCTCTPRICE.Text = "9999";
                            }
                            if (returnflag == 2)
                            {
                                ClassBases.MessageBoxs.ShowWarningMessage("该单位已包含在此合同段中");
                                this.txtCTCTENGN.Text = "";
                                this.txtCTCTPRICE.Text = "9999";
                            }
                            if (returnflag == 3)
                            {
                                ClassBases.MessageBoxs.ShowWarningMessage("项目中已存在相同的合同,请建立新的合同");
                                this.txtCTCTENGN.Text = "";
                                this.txtCTCTPRICE.Text = "9999";
                            }
                        }
                        catch
                        {
                            ClassBases.MessageBoxs.ShowWarningMessage("新建合同段失败");
                            this.txtCTCTENGN.Text = "";
                            this.txtCTCTPRICE.Text = "9999";
                        }
                        finally
                        {
                            //新建失败时留在窗口中
                            if (returnflag == 1)
                            {
                                this.DialogResult = DialogResult.OK;
                                this.Close();
                            }
                        }

                    }
                    catch
                    {
                        ClassBases.MessageBoxs.ShowWarningMessage("新建合同段失败");
                    }
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            JudgeCon = false;
            this.txtCTCTENGN.Enabled = true;
            this.txtCTCTPRICE.Enabled = true;
            this.txtZhuangHao.Enabled = true;
            this.btnHuaFen.Enabled = true;
            this.cbCOMPACT.Enabled = false;
            this.txtCTCTENGN.Text = "";
            this.txtCTCTPRICE.Text = "9999";
            this.txtZhuangHao.Text = "K0+000 ~ K0+000";
        }

        private void FormCompact_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(ProCode))
            {
                BindData(out JudgeCon);
                if (JudgeCon)
                {
                    this.txtCTCTENGN.Enabled = false;
                    this.txtCTCTPRICE.Enabled = false;
                    this.txtZhuangHao.Enabled = false;
                    this.btnHuaFen.Enabled = false;
                }
            }
        }

        private void BindData(out bool JudgeCon)
        {
            DataTable dataTable = GetData();
            if (dataTable != null)
            {
                //查出数据成功
                JudgeCon = true;
                //加上"请选择"行，默认选择该行
                DataRow dr = dataTable.NewRow();
                dr["CTCTENGN"] = "请选择";
                dr["CODE"] = "0";
                dataTable.Rows.InsertAt(dr, 0);
                this.cbCOMPACT.DataSource = dataTable;
                this.cbCOMPACT.DisplayMember = "CTCTENGN";
                this.cbCOMPACT.ValueMember = "CODE";
            }
            else
                JudgeCon = false;
        }

        private DataTable GetData()
        {
            DataTable dataTable;
            string SearchString = "";//查询语句
            string safeProCode = (this.ProCode ?? "").Replace("'", "''");
            SearchString = "select distinct biz_msp_subsct.ctctengn ,biz_msp_subsct.code,biz_msp_subsct.ctctprice,biz_msp_subsct.pegfrom,biz_msp_subsct.pegto " +
                " from biz_msp_subsct ,biz_cdr_ctdep " +
                 " where biz_cdr_ctdep.ofprj = biz_msp_subsct.ofprj and biz_cdr_ctdep.ofprj='" + safeProCode + "'" +
                  "order by biz_msp_subsct.code";
            object objs = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                                   SearchString);

            DataSet ds = objs as DataSet;
            if (ds != null)
            {
                //判断是否可以成功获得详细数据显示在编辑区
                if (ds.Tables.Count > 0)
                {
                    dataTable = ds.Tables[0];
                }
                else
                    dataTable = null;
            }
            else
                dataTable = null;

            return dataTable;
        }

        private void cbCOMPACT_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtZhuangHao.Enabled = true;
            this.txtCTCTPRICE.Enabled = true;
            this.txtCTCTENGN.Enabled = true;
            if (this.cbCOMPACT.SelectedValue.ToString() != "0")
            {
                DataTable dataTable = GetData();

                DataRow[] foundRows = dataTable.Select(" code='" + this.cbCOMPACT.SelectedValue + "'", "code");
                if (foundRows != null)
                {
                    if (foundRows.Length > 0)
                    {
                        JudgeCon = true;
                        this.txtCTCTENGN.Text = foundRows[0]["ctctengn"].ToString();
                        this.txtCTCTPRICE.Text = foundRows[0]["ctctprice"].ToString();
                        this.txtZhuangHao.Text = foundRows[0]["pegfrom"].ToString() + "~" + foundRows[0]["pegto"].ToString();
                    }
                }
            }
            else
            {
                JudgeCon = false;
                this.txtCTCTENGN.Text = "";
            }
        }

        private void btnHuaFen_Click(object sender, EventArgs e)
        {
            FormCreatWork frmCW = new FormCreatWork();
            frmCW.InvokeForm = "ComPact";
            frmCW.ShowDialog();
            if (frmCW.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                if (frmCW.PRJSORTS.Length > 0)
                {
                    PRJSORTS = frmCW.PRJSORTS;
                }
            }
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject3 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCOMPACT = new System.Windows.Forms.ComboBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.txtCTCTPRICE = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.txtZhuangHao = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.txtCTCTENGN = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.btnHuaFen = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtCTCTPRICE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZhuangHao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCTCTENGN.Properties)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(291, 113);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(55, 23);
            this.btnCancel.TabIndex = 29;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(230, 113);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(55, 23);
            this.btnSubmit.TabIndex = 28;
            this.btnSubmit.Text = "确定(&S)";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 196);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 21;
            this.label4.Text = "投资额(万元)：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "起讫桩号：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 30;
            this.label5.Text = "合同段名称：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 53;
            this.label1.Text = "项目已有合同：";
            // 
            // cbCOMPACT
            // 
            this.cbCOMPACT.FormattingEnabled = true;
            this.cbCOMPACT.Location = new System.Drawing.Point(112, 12);
            this.cbCOMPACT.Name = "cbCOMPACT";
            this.cbCOMPACT.Size = new System.Drawing.Size(150, 20);
            this.cbCOMPACT.TabIndex = 54;
            this.cbCOMPACT.SelectedIndexChanged += new System.EventHandler(this.cbCOMPACT_SelectedIndexChanged);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(264, 10);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 55;
            this.btnNew.Text = "新增合同段";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // txtCTCTPRICE
            // 
            this.txtCTCTPRICE.AutoREF = false;
            this.txtCTCTPRICE.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtCTCTPRICE.ColRefExpression = "";
            this.txtCTCTPRICE.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "9999";
            this.txtCTCTPRICE.EditValue = valueObject1;
            this.txtCTCTPRICE.InitGuid = true;
            this.txtCTCTPRICE.Location = new System.Drawing.Point(120, 191);
            this.txtCTCTPRICE.Name = "txtCTCTPRICE";
            this.txtCTCTPRICE.NotInitButtons = false;
            this.txtCTCTPRICE.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.txtCTCTPRICE.RowID = null;
            this.txtCTCTPRICE.Size = new System.Drawing.Size(227, 19);
            this.txtCTCTPRICE.SourceView = null;
            this.txtCTCTPRICE.TabIndex = 52;
            this.txtCTCTPRICE.TableNameAndColName = "BIZ_MSP_SUBSCT|CTCTPRICE";
            this.txtCTCTPRICE.ToolTip = "9999";
            this.txtCTCTPRICE.UpLevelCode = "";
            this.txtCTCTPRICE.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtCTCTPRICE.Value = "9999";
            // 
            // txtZhuangHao
            // 
            this.txtZhuangHao.AutoREF = false;
            this.txtZhuangHao.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtZhuangHao.ColRefExpression = "";
            this.txtZhuangHao.DisplayText = "";
            valueObject2.DisplayText = "";
            valueObject2.EditValue = "K0+000 ~ K0+000";
            this.txtZhuangHao.EditValue = valueObject2;
            this.txtZhuangHao.InitGuid = true;
            this.txtZhuangHao.Location = new System.Drawing.Point(112, 74);
            this.txtZhuangHao.Name = "txtZhuangHao";
            this.txtZhuangHao.NotInitButtons = false;
            this.txtZhuangHao.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.txtZhuangHao.RowID = null;
            this.txtZhuangHao.Size = new System.Drawing.Size(227, 19);
            this.txtZhuangHao.SourceView = null;
            this.txtZhuangHao.TabIndex = 51;
            this.txtZhuangHao.TableNameAndColName = "BIZ_MSP_SUBSCT|PEGFROM";
            this.txtZhuangHao.ToolTip = "K0+000 ~ K0+000";
            this.txtZhuangHao.UpLevelCode = "";
            this.txtZhuangHao.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtZhuangHao.Value = "K0+000 ~ K0+000";
            // 
            // txtCTCTENGN
            // 
            this.txtCTCTENGN.AutoREF = false;
            this.txtCTCTENGN.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtCTCTENGN.ColRefExpression = "";
            this.txtCTCTENGN.DisplayText = "";
            valueObject3.DisplayText = "";
            valueObject3.EditValue = "";
            this.txtCTCTENGN.EditValue = valueObject3;
            this.txtCTCTENGN.InitGuid = true;
            this.txtCTCTENGN.Location = new System.Drawing.Point(112, 45);
            this.txtCTCTENGN.Name = "txtCTCTENGN";
            this.txtCTCTENGN.NotInitButtons = false;
            this.txtCTCTENGN.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.txtCTCTENGN.RowID = null;
            this.txtCTCTENGN.Size = new System.Drawing.Size(227, 19);
            this.txtCTCTENGN.SourceView = null;
            this.txtCTCTENGN.TabIndex = 31;
            this.txtCTCTENGN.TableNameAndColName = "BIZ_MSP_SUBSCT|CTCTENGN";
            this.txtCTCTENGN.UpLevelCode = "";
            this.txtCTCTENGN.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtCTCTENGN.Value = "";
            // 
            // btnHuaFen
            // 
            this.btnHuaFen.Location = new System.Drawing.Point(7, 115);
            this.btnHuaFen.Name = "btnHuaFen";
            this.btnHuaFen.Size = new System.Drawing.Size(138, 21);
            this.btnHuaFen.TabIndex = 56;
            this.btnHuaFen.Text = "单位、分部和分项工程划分";
            this.btnHuaFen.UseVisualStyleBackColor = true;
            this.btnHuaFen.Visible = false;
            this.btnHuaFen.Click += new System.EventHandler(this.btnHuaFen_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.btnNew);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtCTCTENGN);
            this.groupBox1.Controls.Add(this.cbCOMPACT);
            this.groupBox1.Controls.Add(this.txtZhuangHao);
            this.groupBox1.Location = new System.Drawing.Point(7, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(352, 107);
            this.groupBox1.TabIndex = 57;
            this.groupBox1.TabStop = false;
            // 
            // FormCompact
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(362, 141);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnHuaFen);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.txtCTCTPRICE);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCompact";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新建合同段";
            this.Load += new System.EventHandler(this.FormCompact_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtCTCTPRICE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZhuangHao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCTCTENGN.Properties)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtCTCTENGN;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtZhuangHao;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtCTCTPRICE;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbCOMPACT;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnHuaFen;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}

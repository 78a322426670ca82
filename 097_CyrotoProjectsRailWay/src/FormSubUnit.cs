/*
 * Lets the user add a construction or supervision unit under an existing unit of the same kind
 * within one project. The TYPE constructor sets DEPTYPE, which decides the labels and which of the
 * project's units DataBind loads into the parent combo box when the form loads. On submit, the
 * handler checks the name, the hidden type label and the parent choice. It then derives the new
 * code from the parent code and sends the record to the remote InsertUnit call. SubProCode must be
 * set before the form loads, because both the query and the insert use it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Client;

namespace Cyroto.Projects.RailWay
{
    public class FormSubUnit : Cyroto.Bases.CyrotoForm
    {
        private string _SubProCode;//单位所属项目

        public string SubProCode
        {
            get { return _SubProCode; }
            set { _SubProCode = value; }
        }

        /// <summary>
        /// Set only by the TYPE constructor; "1" selects construction units, and any other value,
        /// including null from the parameterless constructor, selects supervision units.
        /// </summary>
        string DEPTYPE;

        private System.Windows.Forms.GroupBox groupBox1;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtDEPZIZHI;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtEXPLAIN;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtDEPNAME;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel1;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.ComboBox cbUnit;
        private System.Windows.Forms.Label lbType;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Any exception during setup is caught and ignored, so the form may open partly built;
        /// DEPTYPE stays null here, so DataBind takes the supervision branch.
        /// </summary>
        public FormSubUnit()
        {
            try
            {
                Cyroto.Client.BizCommon.TitleImage(this);
                InitializeComponent();
                this.StartPosition = FormStartPosition.CenterScreen;
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            }
            catch {}
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one keeps the StartPosition and AutoScaleMode
        /// values set in InitializeComponent.
        /// </summary>
        public FormSubUnit(string TYPE)
        {
            try
            {
                Cyroto.Client.BizCommon.TitleImage(this);
                InitializeComponent();
                DEPTYPE = TYPE;
            }
            catch { }
        }

        private void DataBind()
        {
            string strSqlStr = "";
            // Single quotes are doubled because the project code is concatenated into an SQL
            // literal; a null SubProCode becomes an empty string.
            string proCode = (this.SubProCode ?? "").Replace("'", "''");
            if (DEPTYPE == "1")
            {
                // lbType is invisible, but its text is the unit type that btnSubmit_Click sends,
                // so this assignment is what lets the submit's type check pass.
                lbType.Text = "施工单位";
                groupBox1.Text = "下属施工单位维护";
                strSqlStr = "Select DISTINCT BIZ_CDR_ORGINFO.CODE,DEPNAME FROM BIZ_CDR_ORGINFO ,BIZ_CDR_CTDEP WHERE BIZ_CDR_ORGINFO.CODE=BIZ_CDR_CTDEP.ATDEP AND BIZ_CDR_CTDEP.OFPRJ='" + proCode + "'  AND BIZ_CDR_ORGINFO.DEPTYPE LIKE '施工单位' ORDER BY CODE";
            }
            else
            {
                lbType.Text = "监理单位";
                groupBox1.Text = "下属监理单位维护";
                strSqlStr = "Select DISTINCT BIZ_CDR_ORGINFO.CODE,DEPNAME FROM BIZ_CDR_ORGINFO ,BIZ_CDR_CTDEP WHERE BIZ_CDR_ORGINFO.CODE=BIZ_CDR_CTDEP.ATDEP AND BIZ_CDR_CTDEP.OFPRJ='" + proCode + "'  AND BIZ_CDR_ORGINFO.DEPTYPE LIKE '监理单位' ORDER BY CODE";
            }

            Object o = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", strSqlStr);
            try
            {
                // The reply is used only if it is a DataSet; otherwise the combo box keeps
                // whatever source it had.
                DataSet dsTemp = o as DataSet;
                if (dsTemp != null)
                {
                    DataTable dt = dsTemp.Tables[0];
                    // A placeholder row with CODE "0" is put at index 0, so the list opens on 请选择
                    // and submit can reject that value.
                    DataRow dr = dt.NewRow();
                    dr["DEPNAME"] = "请选择";
                    dr["CODE"] = "0";
                    dt.Rows.InsertAt(dr, 0);
                    this.cbUnit.DataSource = dt;
                    this.cbUnit.DisplayMember = "DEPNAME";
                    this.cbUnit.ValueMember = "CODE";
                }
            }
            catch { }
        }

        private void FormSubUnit_Load(object sender, EventArgs e)
        {
            DataBind();
        }

        private void btnCancel1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            bool Leaf = false;
            // A fresh GUID identifies the new record, apart from the hierarchical code derived
            // from the parent.
            string DEPNEW = Guid.NewGuid().ToString();

            string DEPNAME = this.txtDEPNAME.Text.Trim();
            // A name of "0" is rejected the same way as an empty one.
            if (String.IsNullOrEmpty(DEPNAME) || DEPNAME == "0")
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("单位名称不能为空");
                return;
            }
            string TYPE = this.lbType.Text.Trim();
            if (String.IsNullOrEmpty(TYPE))
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选择单位类型");
                return;
            }
            if (cbUnit.SelectedValue == null || cbUnit.SelectedValue.ToString() == "0")
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请先选择上级单位");
                return;
            }
            ////生成一个科室编码，SelectedValue:上一级编码，Leaf上一级是否为末级
            string DEPCODE = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_CDR_ORGINFO", "CODE", cbUnit.SelectedValue.ToString(), ref Leaf);

            string DEPZIZHI = txtDEPZIZHI.Text.Trim();
            string EXPLAIN = this.txtEXPLAIN.Text.Trim();
            // The reply is parsed as an integer and only 1 counts as success; any other integer
            // shows the failure and leaves the fields as they are, and a null or non-numeric
            // reply lands in the catch.
            Object o = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertUnit", SubProCode, DEPNEW, TYPE, DEPNAME, DEPCODE, DEPZIZHI, EXPLAIN);
            int i = 0;
            try
            {
                i = Int32.Parse(o.ToString());
                if (i == 1)
                {
                    DataBind();
                    MessageBox.Show("单位添加成功", "提示");
                    this.txtDEPNAME.Text = "";
                    this.txtDEPZIZHI.Text = "";
                    this.txtEXPLAIN.Text = "";
                    this.cbUnit.SelectedIndex = 0;
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("单位添加失败");
                }
            }
            catch
            {
                // On failure the inputs are reset and the parent list is reloaded, just as on
                // success.
                DataBind();
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("单位添加失败");
                this.txtDEPNAME.Text = "";
                this.txtDEPZIZHI.Text = "";
                this.txtEXPLAIN.Text = "";
                this.cbUnit.SelectedIndex = 0;
            }
            finally
            {
                // Only a unit that was added closes the dialog with OK; after a failure it stays
                // open.
                if (i == 1)
                {
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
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

        /// <summary>
        /// Each editor's TableNameAndColName names a BIZ_CDR_ORGINFO column, lbType is hidden,
        /// Enter and Escape map to submit and cancel, and Load is wired to FormSubUnit_Load so
        /// DataBind runs when the form opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject3 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbType = new System.Windows.Forms.Label();
            this.cbUnit = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDEPZIZHI = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.txtEXPLAIN = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.txtDEPNAME = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.btnCancel1 = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDEPZIZHI.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEXPLAIN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDEPNAME.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbType);
            this.groupBox1.Controls.Add(this.cbUnit);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtDEPZIZHI);
            this.groupBox1.Controls.Add(this.txtEXPLAIN);
            this.groupBox1.Controls.Add(this.txtDEPNAME);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Location = new System.Drawing.Point(12, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 143);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lbType
            // 
            this.lbType.AutoSize = true;
            this.lbType.Location = new System.Drawing.Point(36, 137);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(0, 12);
            this.lbType.TabIndex = 64;
            this.lbType.Visible = false;
            // 
            // cbUnit
            // 
            this.cbUnit.FormattingEnabled = true;
            this.cbUnit.Location = new System.Drawing.Point(104, 18);
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.Size = new System.Drawing.Size(267, 20);
            this.cbUnit.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 62;
            this.label1.Text = "上级单位：";
            // 
            // txtDEPZIZHI
            // 
            this.txtDEPZIZHI.AutoREF = false;
            this.txtDEPZIZHI.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtDEPZIZHI.ColRefExpression = "";
            this.txtDEPZIZHI.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.txtDEPZIZHI.EditValue = valueObject1;
            this.txtDEPZIZHI.InitGuid = true;
            this.txtDEPZIZHI.Location = new System.Drawing.Point(104, 81);
            this.txtDEPZIZHI.Name = "txtDEPZIZHI";
            this.txtDEPZIZHI.NotInitButtons = false;
            this.txtDEPZIZHI.RowID = null;
            this.txtDEPZIZHI.Size = new System.Drawing.Size(267, 19);
            this.txtDEPZIZHI.SourceView = null;
            this.txtDEPZIZHI.TabIndex = 2;
            this.txtDEPZIZHI.TableNameAndColName = "BIZ_CDR_ORGINFO|DEPZIZHI";
            this.txtDEPZIZHI.UpLevelCode = "";
            this.txtDEPZIZHI.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtDEPZIZHI.Value = "";
            // 
            // txtEXPLAIN
            // 
            this.txtEXPLAIN.AutoREF = false;
            this.txtEXPLAIN.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtEXPLAIN.ColRefExpression = "";
            this.txtEXPLAIN.DisplayText = "";
            valueObject2.DisplayText = "";
            valueObject2.EditValue = "";
            this.txtEXPLAIN.EditValue = valueObject2;
            this.txtEXPLAIN.InitGuid = true;
            this.txtEXPLAIN.Location = new System.Drawing.Point(104, 112);
            this.txtEXPLAIN.Name = "txtEXPLAIN";
            this.txtEXPLAIN.NotInitButtons = false;
            this.txtEXPLAIN.RowID = null;
            this.txtEXPLAIN.Size = new System.Drawing.Size(267, 19);
            this.txtEXPLAIN.SourceView = null;
            this.txtEXPLAIN.TabIndex = 3;
            this.txtEXPLAIN.TableNameAndColName = "BIZ_CDR_ORGINFO|EXPLAIN";
            this.txtEXPLAIN.UpLevelCode = "";
            this.txtEXPLAIN.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtEXPLAIN.Value = "";
            // 
            // txtDEPNAME
            // 
            this.txtDEPNAME.AutoREF = false;
            this.txtDEPNAME.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtDEPNAME.ColRefExpression = "";
            this.txtDEPNAME.DisplayText = "";
            valueObject3.DisplayText = "";
            valueObject3.EditValue = "";
            this.txtDEPNAME.EditValue = valueObject3;
            this.txtDEPNAME.InitGuid = true;
            this.txtDEPNAME.Location = new System.Drawing.Point(104, 50);
            this.txtDEPNAME.Name = "txtDEPNAME";
            this.txtDEPNAME.NotInitButtons = false;
            this.txtDEPNAME.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.txtDEPNAME.RowID = null;
            this.txtDEPNAME.Size = new System.Drawing.Size(267, 19);
            this.txtDEPNAME.SourceView = null;
            this.txtDEPNAME.TabIndex = 1;
            this.txtDEPNAME.TableNameAndColName = "BIZ_CDR_ORGINFO|DEPNAME";
            this.txtDEPNAME.UpLevelCode = "";
            this.txtDEPNAME.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtDEPNAME.Value = "";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 116);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 56;
            this.label9.Text = "单位简称：";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(11, 85);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 55;
            this.label10.Text = "单位资质：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(11, 54);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 54;
            this.label11.Text = "单位名称：";
            // 
            // btnCancel1
            // 
            this.btnCancel1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel1.Location = new System.Drawing.Point(327, 158);
            this.btnCancel1.Name = "btnCancel1";
            this.btnCancel1.Size = new System.Drawing.Size(56, 23);
            this.btnCancel1.TabIndex = 2;
            this.btnCancel1.Text = "取消(C)";
            this.btnCancel1.UseVisualStyleBackColor = true;
            this.btnCancel1.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(265, 158);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(56, 23);
            this.btnSubmit.TabIndex = 1;
            this.btnSubmit.Text = "确定(O)";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // FormSubUnit
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel1;
            this.ClientSize = new System.Drawing.Size(412, 186);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnCancel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormSubUnit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "下属机构维护";
            this.Load += new System.EventHandler(this.FormSubUnit_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDEPZIZHI.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEXPLAIN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDEPNAME.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

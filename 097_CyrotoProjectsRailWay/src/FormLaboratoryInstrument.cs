/*
 * Lets the user choose up to four filter values through tree pickers and turns them into a
 * condition string for the caller. Each picker handler opens a TreeDialog on the same tree with a
 * different type flag. On OK it stores the chosen text and value in its button editor. When OK is
 * clicked, btn_Save_Click reads the four editors, doubles single quotes and joins the non-empty
 * ones with AND over OFPRJITEM, OFDEP, CTNUM and PRJSORT. The result goes into str_SqlWhere, which
 * the caller reads through ReturnValue after ShowDialog returns OK.
 */
using System;
using Cyroto.Client;
using Cyroto.Client.NewBizUIS;
using Cyroto.Bases;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;

namespace Cyroto.Projects.RailWay
{
    public class FormLaboratoryInstrument : CyrotoForm
    {
        private GroupBox groupBox1;
        public BizCommonButtonEditor btnEditor_Sort;
        public BizCommonButtonEditor btnEditor_Subsct;
        public BizCommonButtonEditor btnEditor_Dep;
        public BizCommonButtonEditor btnEditor_Prj;
        private Label label3;
        private Label label4;
        private Label label2;
        private Label label1;
        private Button btn_Cancel;
        private Button btn_Save;

        /// <summary>
        /// Written only by btn_Save_Click, so if the form is cancelled before OK is clicked it
        /// keeps its initial empty value.
        /// </summary>
        private string str_SqlWhere = "";
        private IContainer components = null;

        public FormLaboratoryInstrument()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The condition carries no WHERE keyword, and an empty string means no filter was chosen.
        /// </summary>
        public string ReturnValue
        {
            get
            {
                return str_SqlWhere;
            }
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            bool needCloseForm = false;
            // Each value is turned into a string and every single quote is doubled, so O'Neil
            // becomes O''Neil before it is placed inside the quoted literals below.
            string str_BizCommonButtonEditorValue_Prj = btnEditor_Prj.Getvalue().ToString().Replace("'", "''");
            string str_BizCommonButtonEditorValue_Dep = btnEditor_Dep.Getvalue().ToString().Replace("'", "''");
            string str_BizCommonButtonEditorValue_Subsct = btnEditor_Subsct.Getvalue().ToString().Replace("'", "''");
            string str_BizCommonButtonEditorValue_Sort = btnEditor_Sort.Getvalue().ToString().Replace("'", "''");

            #region 拼接SQL
            // Reset first so that a repeated click rebuilds the condition instead of appending to
            // the previous one.
            str_SqlWhere = "";
            if (str_BizCommonButtonEditorValue_Prj != null && str_BizCommonButtonEditorValue_Prj != "")
            {
                str_SqlWhere = str_SqlWhere + " OFPRJITEM =  '" + str_BizCommonButtonEditorValue_Prj + "' ";
            }

            if (str_BizCommonButtonEditorValue_Dep != null && str_BizCommonButtonEditorValue_Dep != "")
            {
                // Only the first non-empty clause is written without AND, and later ones are
                // prefixed with AND. For example, with only contract X and division 01 chosen the
                // result is " CTNUM =  'X'  AND PRJSORT like  '01%' ".
                if (str_SqlWhere == "")
                {
                    str_SqlWhere = str_SqlWhere + " OFDEP = '" + str_BizCommonButtonEditorValue_Dep + "' ";
                }
                else
                {
                    str_SqlWhere = str_SqlWhere + " AND OFDEP =  '" + str_BizCommonButtonEditorValue_Dep + "'";
                }
            }

            if (str_BizCommonButtonEditorValue_Subsct != null && str_BizCommonButtonEditorValue_Subsct != "")
            {
                if (str_SqlWhere == "")
                {
                    str_SqlWhere = str_SqlWhere + " CTNUM =  '" + str_BizCommonButtonEditorValue_Subsct + "' ";
                }
                else
                {
                    str_SqlWhere = str_SqlWhere + " AND CTNUM = '" + str_BizCommonButtonEditorValue_Subsct + "' ";
                }
            }
            if (str_BizCommonButtonEditorValue_Sort != null && str_BizCommonButtonEditorValue_Sort != "")
            {
                if (str_SqlWhere == "")
                {
                    // The trailing % turns this into a prefix match, so it keeps every PRJSORT
                    // value that begins with the chosen code, not just exact matches.
                    str_SqlWhere = str_SqlWhere + " PRJSORT like  '" + str_BizCommonButtonEditorValue_Sort + "%' ";
                }
                else
                {
                    str_SqlWhere = str_SqlWhere + " AND PRJSORT like  '" + str_BizCommonButtonEditorValue_Sort + "%' ";
                }
            }
            #endregion

            #region 关闭窗体，返回 DialogResult
            // needCloseForm is false as set above, so the dialog returns OK and closes, and the
            // caller can then read ReturnValue.
            if (!needCloseForm)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
            }
            #endregion
        }

        /// <summary>
        /// No DialogResult is set here, but the designer gives btn_Cancel DialogResult.Cancel, so
        /// the form returns Cancel and str_SqlWhere is left untouched.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnEditor_Prj_ButtonClicked(object sender, BizCommonButtonEditor.ButtonArgs e)
        {
            e.Hanled = true;
            TreeDialog frm_TreeDialog = new TreeDialog();
            frm_TreeDialog.NeedTreeAuth = true;
            BizCommon.SetWinFormPosition(frm_TreeDialog, btnEditor_Prj, false);
            frm_TreeDialog.TreeName = "ZLGL";
            frm_TreeDialog.TypeFlag = "@PRJ";
            frm_TreeDialog.TypeFlagDesc = "工程";
            frm_TreeDialog.ShowDialog();
            if (frm_TreeDialog.DialogResult != System.Windows.Forms.DialogResult.OK) { frm_TreeDialog.Dispose(); return; }

            Selection sel = frm_TreeDialog.ReturnSelection;
            frm_TreeDialog.Dispose();
            btnEditor_Prj.SetValue(sel.Text, sel.Value);
        }

        private void btnEditor_Dep_ButtonClicked(object sender, BizCommonButtonEditor.ButtonArgs e)
        {
            e.Hanled = true;
            TreeDialog frm_TreeDialog = new TreeDialog();
            frm_TreeDialog.NeedTreeAuth = true;
            BizCommon.SetWinFormPosition(frm_TreeDialog, btnEditor_Dep, false);
            frm_TreeDialog.TreeName = "ZLGL";
            frm_TreeDialog.TypeFlag = "@DEP";
            frm_TreeDialog.TypeFlagDesc = "单位";
            frm_TreeDialog.ShowDialog();
            if (frm_TreeDialog.DialogResult != System.Windows.Forms.DialogResult.OK) { frm_TreeDialog.Dispose(); return; }

            Selection sel = frm_TreeDialog.ReturnSelection;
            frm_TreeDialog.Dispose();
            btnEditor_Dep.SetValue(sel.Text, sel.Value);
        }

        private void btnEditor_Subsct_ButtonClicked(object sender, BizCommonButtonEditor.ButtonArgs e)
        {
            e.Hanled = true;
            TreeDialog frm_TreeDialog = new TreeDialog();
            frm_TreeDialog.NeedTreeAuth = true;
            BizCommon.SetWinFormPosition(frm_TreeDialog, btnEditor_Subsct, false);
            frm_TreeDialog.TreeName = "ZLGL";
            frm_TreeDialog.TypeFlag = "@PCT";
            frm_TreeDialog.TypeFlagDesc = "合同";
            frm_TreeDialog.ShowDialog();
            if (frm_TreeDialog.DialogResult != System.Windows.Forms.DialogResult.OK) { frm_TreeDialog.Dispose(); return; }

            Selection sel = frm_TreeDialog.ReturnSelection;
            frm_TreeDialog.Dispose();
            btnEditor_Subsct.SetValue(sel.Text, sel.Value);
        }

        private void btnEditor_Sort_ButtonClicked(object sender, BizCommonButtonEditor.ButtonArgs e)
        {
            e.Hanled = true;
            TreeDialog frm_TreeDialog = new TreeDialog();
            frm_TreeDialog.NeedTreeAuth = true;
            BizCommon.SetWinFormPosition(frm_TreeDialog, btnEditor_Sort, false);
            frm_TreeDialog.TreeName = "ZLGL";
            frm_TreeDialog.TypeFlag = "@PRJSORT";
            frm_TreeDialog.TypeFlagDesc = "工程划分";
            frm_TreeDialog.ShowDialog();
            if (frm_TreeDialog.DialogResult != System.Windows.Forms.DialogResult.OK) { frm_TreeDialog.Dispose(); return; }

            Selection sel = frm_TreeDialog.ReturnSelection;
            frm_TreeDialog.Dispose();
            btnEditor_Sort.SetValue(sel.Text, sel.Value);
        }

        /// <summary>
        /// Disposing the container also disposes the four button editors, because they were
        /// constructed with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds four read-only editors, each tagged through TableNameAndColName with the
        /// BIZ_CDR_PRJDATA column that its value filters in btn_Save_Click. AcceptButton and
        /// CancelButton map Enter to OK and Esc to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject3 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject4 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnEditor_Sort = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.btnEditor_Subsct = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.btnEditor_Dep = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.btnEditor_Prj = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Sort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Subsct.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Dep.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Prj.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnEditor_Sort);
            this.groupBox1.Controls.Add(this.btnEditor_Subsct);
            this.groupBox1.Controls.Add(this.btnEditor_Dep);
            this.groupBox1.Controls.Add(this.btnEditor_Prj);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(2, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(401, 155);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // btnEditor_Sort
            // 
            this.btnEditor_Sort.AutoREF = false;
            this.btnEditor_Sort.ColDispType = Cyroto.Client.ColTypesEnum.Lable;
            this.btnEditor_Sort.ColRefExpression = "";
            this.btnEditor_Sort.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.btnEditor_Sort.EditValue = valueObject1;
            this.btnEditor_Sort.InitGuid = true;
            this.btnEditor_Sort.Location = new System.Drawing.Point(104, 117);
            this.btnEditor_Sort.Name = "btnEditor_Sort";
            this.btnEditor_Sort.NotInitButtons = false;
            this.btnEditor_Sort.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
                new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEditor_Sort.Properties.ReadOnly = true;
            this.btnEditor_Sort.RowID = null;
            this.btnEditor_Sort.Size = new System.Drawing.Size(271, 19);
            this.btnEditor_Sort.SourceView = null;
            this.btnEditor_Sort.TabIndex = 3;
            this.btnEditor_Sort.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJSORT";
            this.btnEditor_Sort.TabStop = false;
            this.btnEditor_Sort.UpLevelCode = "";
            this.btnEditor_Sort.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.btnEditor_Sort.Value = "";
            this.btnEditor_Sort.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.btnEditor_Sort_ButtonClicked);
            // 
            // btnEditor_Subsct
            // 
            this.btnEditor_Subsct.AutoREF = false;
            this.btnEditor_Subsct.ColDispType = Cyroto.Client.ColTypesEnum.Lable;
            this.btnEditor_Subsct.ColRefExpression = "";
            this.btnEditor_Subsct.DisplayText = "";
            valueObject2.DisplayText = "";
            valueObject2.EditValue = "";
            this.btnEditor_Subsct.EditValue = valueObject2;
            this.btnEditor_Subsct.InitGuid = true;
            this.btnEditor_Subsct.Location = new System.Drawing.Point(104, 84);
            this.btnEditor_Subsct.Name = "btnEditor_Subsct";
            this.btnEditor_Subsct.NotInitButtons = false;
            this.btnEditor_Subsct.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
                new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEditor_Subsct.Properties.ReadOnly = true;
            this.btnEditor_Subsct.RowID = null;
            this.btnEditor_Subsct.Size = new System.Drawing.Size(271, 19);
            this.btnEditor_Subsct.SourceView = null;
            this.btnEditor_Subsct.TabIndex = 2;
            this.btnEditor_Subsct.TableNameAndColName = "BIZ_CDR_PRJDATA|CTNUM";
            this.btnEditor_Subsct.UpLevelCode = "";
            this.btnEditor_Subsct.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.btnEditor_Subsct.Value = "";
            this.btnEditor_Subsct.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.btnEditor_Subsct_ButtonClicked);
            // 
            // btnEditor_Dep
            // 
            this.btnEditor_Dep.AutoREF = false;
            this.btnEditor_Dep.ColDispType = Cyroto.Client.ColTypesEnum.Lable;
            this.btnEditor_Dep.ColRefExpression = "";
            this.btnEditor_Dep.DisplayText = "";
            valueObject3.DisplayText = "";
            valueObject3.EditValue = "";
            this.btnEditor_Dep.EditValue = valueObject3;
            this.btnEditor_Dep.InitGuid = true;
            this.btnEditor_Dep.Location = new System.Drawing.Point(104, 51);
            this.btnEditor_Dep.Name = "btnEditor_Dep";
            this.btnEditor_Dep.NotInitButtons = false;
            this.btnEditor_Dep.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
                new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEditor_Dep.Properties.ReadOnly = true;
            this.btnEditor_Dep.RowID = null;
            this.btnEditor_Dep.Size = new System.Drawing.Size(271, 19);
            this.btnEditor_Dep.SourceView = null;
            this.btnEditor_Dep.TabIndex = 1;
            this.btnEditor_Dep.TableNameAndColName = "BIZ_CDR_PRJDATA|OFDEP";
            this.btnEditor_Dep.UpLevelCode = "";
            this.btnEditor_Dep.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.btnEditor_Dep.Value = "";
            this.btnEditor_Dep.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.btnEditor_Dep_ButtonClicked);
            // 
            // btnEditor_Prj
            // 
            this.btnEditor_Prj.AutoREF = false;
            this.btnEditor_Prj.ColDispType = Cyroto.Client.ColTypesEnum.Lable;
            this.btnEditor_Prj.ColRefExpression = "";
            this.btnEditor_Prj.DisplayText = "";
            valueObject4.DisplayText = "";
            valueObject4.EditValue = "";
            this.btnEditor_Prj.EditValue = valueObject4;
            this.btnEditor_Prj.InitGuid = true;
            this.btnEditor_Prj.Location = new System.Drawing.Point(104, 18);
            this.btnEditor_Prj.Name = "btnEditor_Prj";
            this.btnEditor_Prj.NotInitButtons = false;
            this.btnEditor_Prj.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
                new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEditor_Prj.Properties.ReadOnly = true;
            this.btnEditor_Prj.RowID = null;
            this.btnEditor_Prj.Size = new System.Drawing.Size(271, 19);
            this.btnEditor_Prj.SourceView = null;
            this.btnEditor_Prj.TabIndex = 0;
            this.btnEditor_Prj.TableNameAndColName = "BIZ_CDR_PRJDATA|OFPRJITEM";
            this.btnEditor_Prj.UpLevelCode = "";
            this.btnEditor_Prj.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.btnEditor_Prj.Value = "";
            this.btnEditor_Prj.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.btnEditor_Prj_ButtonClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "所属合同";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "工程划分";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "创建单位";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "所属工程";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(318, 168);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(59, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "取消(&C)";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(253, 168);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(59, 23);
            this.btn_Save.TabIndex = 2;
            this.btn_Save.Text = "确定(&S)";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // FormLaboratoryInstrument
            // 
            this.AcceptButton = this.btn_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(407, 196);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormLaboratoryInstrument";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "试验室及仪器查询";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Sort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Subsct.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Dep.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Prj.Properties)).EndInit();
            this.ResumeLayout(false);
        }

    }

}

// The first step of the unit-relation wizard: the user picks the project and how many supervision
// units it has; "下一步" opens FormDanWeiRelation sized for that many units and closes this step.
// FormDanWeiRelation's "前一步" comes back here.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Services;

namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    /// <summary>
    /// 单位关系：选择项目和监理单位个数
    /// </summary>
    public class FormDanWeiSelect : Form
    {
        private ComboBox cbPrj;
        private NumericUpDown numUnit;
        private Button btnNext;
        private Button btnCancel;

        public FormDanWeiSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the projects into cbPrj from BIZ_CDR_PRJITEM, sorted by CODE, keeping only rows
        /// whose CODE is four bytes long. If the service returns no DataSet, or one with no table,
        /// the list stays empty and 下一步 stops at the prompt.
        /// </summary>
        private void FormDanWeiSelect_Load(object sender, EventArgs e)
        {
            string sql = "SELECT PRJNAME,CODE FROM BIZ_CDR_PRJITEM where datalength(CODE) = 4 ORDER BY CODE";
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sql) as DataSet;
            if (ds != null && ds.Tables.Count > 0)
            {
                cbPrj.DataSource = ds.Tables[0];
                cbPrj.DisplayMember = "PRJNAME";
                cbPrj.ValueMember = "CODE";
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // SelectedValue is null when the list is empty or nothing is chosen.
            if (cbPrj.SelectedValue == null)
            {
                FrameManager.ShowInformation("请选择项目");
                return;
            }
            // numUnit allows only 1 to 3, so the relation form is built for one to three units.
            // This step closes as soon as that form is shown, so only one step of the wizard is
            // open at a time.
            FormDanWeiRelation Form = new FormDanWeiRelation((int)numUnit.Value);
            Form.ProCode = cbPrj.SelectedValue.ToString();
            Form.Show();
            Close();
        }

        private void InitializeComponent()
        {
            Label lbPrj = new Label();
            Label lbNum = new Label();
            this.cbPrj = new ComboBox();
            this.numUnit = new NumericUpDown();
            this.btnNext = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numUnit)).BeginInit();
            this.SuspendLayout();
            lbPrj.Text = "项目";
            lbPrj.SetBounds(12, 18, 90, 20);
            lbNum.Text = "监理单位个数";
            lbNum.SetBounds(12, 50, 90, 20);
            // 
            // cbPrj
            // 
            this.cbPrj.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPrj.SetBounds(108, 15, 180, 20);
            // 
            // numUnit
            // 
            this.numUnit.Minimum = 1;
            this.numUnit.Maximum = 3;
            this.numUnit.Value = 1;
            this.numUnit.SetBounds(108, 47, 60, 21);
            // 
            // btnNext
            // 
            this.btnNext.Text = "下一步";
            this.btnNext.SetBounds(132, 84, 75, 25);
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.SetBounds(213, 84, 75, 25);
            // 
            // FormDanWeiSelect
            // 
            this.AcceptButton = this.btnNext;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(302, 121);
            this.Controls.AddRange(new Control[] { lbPrj, lbNum, this.cbPrj, this.numUnit, this.btnNext, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDanWeiSelect";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "单位关系";
            this.Load += new EventHandler(this.FormDanWeiSelect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numUnit)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Entry dialog for a construction firm record in BIZ_RWY_SHIGONG, built on dlgUnit with relabelled
 * fields. Save checks both fields. In add mode it inserts a row under a new GUID, then shows the
 * firm as a child of the tree's selected node and as a row in the list. It returns true on success
 * and false when validation, the insert or anything else fails.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client;
namespace WelnoZo.FormFold
{
    public class dlgUnit_SG : dlgUnit
    {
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
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Text = "施工单位名称";
            // 
            // label1
            // 
            this.label1.Text = "施工单位编号";
            // 
            // groupBox1
            // 
            this.groupBox1.Size = new System.Drawing.Size(394, 83);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(394, 83);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 83);
            // 
            // dlgUnit_SG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 121);
            this.Name = "dlgUnit_SG";
            this.Text = "施工单位";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;

        public dlgUnit_SG()
        {
            InitializeComponent();
        }
        public dlgUnit_SG(TreeView in_tv, ListView in_ltv)
            : base(in_tv, in_ltv)
        {

            InitializeComponent();
        }
        public dlgUnit_SG(TreeView in_tv, ListView in_ltv, string in_Code)
            : base(in_tv, in_ltv, in_Code)
        {

            InitializeComponent();
        }


        protected override string tblName
        {
            get { return "BIZ_RWY_SHIGONG"; }
        }

        /// <summary>
        /// Doubles single quotes so codes and names can be placed in the SQL literals below; null
        /// becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        protected override bool Save()
        {
            try
            {
                // The blank check uses trimmed text, but the untrimmed text is what gets saved, so
                // " A1 " is stored with its spaces.
                if (string.IsNullOrEmpty(this.txtCode.Text.Trim()))
                {
                    MessageEx.InfoMsg("施工单位编号不能为空");
                    this.txtCode.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txtName.Text.Trim()))
                {
                    MessageEx.InfoMsg("施工单位名称不能为空");
                    this.txtName.Focus();
                    return false;
                }

                this.Code = txtCode.Text;
                this.PrjName = txtName.Text;
                // Batch is read from txtJYP but is not part of the insert below.
                this.Batch = txtJYP.Text;

                switch (opt)
                {
                    case dlgPrjType.OperatorType.Add:

                        //保存数据
                        string ID = System.Guid.NewGuid().ToString();
                        string sql = "Insert into " + tblName + " (ID,Code,Description) Values ('" + ID + "','" + SqlText(Code) + "','" + SqlText(PrjName) + "') ";
                        // Only ID, Code and Description are written, and the view items below are
                        // added only after the insert reports success.
                        if (!SQL.ExecSql(sql, SQL.ExecType.Add, tblName, "ID='" + ID + "' ")) return false;
                        Selection se1 = new Selection();
                        se1.Code = Code;
                        se1.Description = PrjName;
                        se1.ID = ID;

                        TreeNode tn = new TreeNode(PrjName, 1, 1);
                        tn.Tag = se1;

                        // A tree node must be selected here. The new node goes under it with image
                        // 1, the same image the list row uses.
                        this.tvMain.SelectedNode.Nodes.Add(tn);

                        ListViewItem lvi = this.ltvMain.Items.Add(PrjName, 1);
                        lvi.SubItems.Add(Code);
                        lvi.Tag = se1;

                        break;
                    case dlgPrjType.OperatorType.Modify:
                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception becomes a warning and a false result, so the caller treats the
                // save as failed.
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
        }
    }
}

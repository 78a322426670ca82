/*
 * Entry dialog for survey and design firms stored in BIZ_RWY_KANCHASHEJI: a dlgUnit with its own
 * captions and wider labels. Save rejects a blank code or name. In add mode it then inserts the
 * record under a fresh GUID and mirrors it into the caller's tree and list, so both views show it
 * without a reload. Success returns true, while a failed check, a failed insert or an exception
 * returns false, with errors shown as a warning.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client;
namespace WelnoZo.FormFold
{
    public class dlgUnit_KC : dlgUnit
    {

        protected override string tblName
        {
            get { return "BIZ_RWY_KANCHASHEJI"; }
        }

        private System.ComponentModel.IContainer components = null;

        public dlgUnit_KC()
        {
            InitializeComponent();
        }
        public dlgUnit_KC(TreeView in_tv, ListView in_ltv)
            : base(in_tv, in_ltv)
        {

            InitializeComponent();
        }
        public dlgUnit_KC(TreeView in_tv, ListView in_ltv, string in_Code)
            : base(in_tv, in_ltv, in_Code)
        {

            InitializeComponent();
        }

        /// <summary>
        /// Escapes single quotes by doubling them and treats null as an empty string, so values fit
        /// inside the quoted SQL below.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        protected override bool Save()
        {
            try
            {
                // Trim only decides whether a field is blank; the saved Code and PrjName keep any
                // surrounding spaces.
                if (string.IsNullOrEmpty(this.txtCode.Text.Trim()))
                {
                    MessageEx.InfoMsg("勘察设计单位编号不能为空");
                    this.txtCode.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txtName.Text.Trim()))
                {
                    MessageEx.InfoMsg("勘察设计单位名称不能为空");
                    this.txtName.Focus();
                    return false;
                }

                this.Code = txtCode.Text;
                this.PrjName = txtName.Text;
                this.Batch = txtJYP.Text;

                switch (opt)
                {
                    case dlgPrjType.OperatorType.Add:

                        //保存数据
                        string ID = System.Guid.NewGuid().ToString();
                        string sql = "Insert into " + tblName + " (ID,Code,Description) Values ('" + ID + "','" + SqlText(Code) + "','" + SqlText(PrjName) + "') ";
                        // If the insert fails, the method returns false before touching either
                        // view.
                        if (!SQL.ExecSql(sql, SQL.ExecType.Add, tblName, "ID='" + ID + "' ")) return false;
                        Selection se1 = new Selection();
                        se1.Code = Code;
                        se1.Description = PrjName;
                        se1.ID = ID;

                        TreeNode tn = new TreeNode(PrjName, 1, 1);
                        tn.Tag = se1;

                        // The new node is added beneath tvMain.SelectedNode, so a node must be
                        // selected when the dialog saves in add mode.
                        this.tvMain.SelectedNode.Nodes.Add(tn);

                        // The list row shows the name with image 1 and carries the code as its
                        // first subitem.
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
                // Exceptions end as a warning plus a false result, so the caller sees the save as
                // failed.
                MessageEx.WaringMsg(ex.Message);
                return false;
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

        private void InitializeComponent()
        {
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(110, 61);
            this.txtName.Size = new System.Drawing.Size(266, 21);
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(110, 22);
            this.txtCode.Size = new System.Drawing.Size(266, 21);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 65);
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.Text = "勘察设计单位名称";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 26);
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.Text = "勘察设计单位编号";
            // 
            // groupBox1
            // 
            this.groupBox1.Size = new System.Drawing.Size(394, 90);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(394, 90);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 90);
            // 
            // dlgUnit_KC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 128);
            this.Name = "dlgUnit_KC";
            this.Text = "勘察设计单位";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

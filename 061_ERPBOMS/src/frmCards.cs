/*
 * The personnel card: one BIZ_PSN_BASEINFO row, each column a caption and a text box. Made with an
 * ID it edits that person; made without, it edits a new row with a new ID. OK writes the row back
 * through LoginBO Update and marks the card dirty (IsInsert for a new row, IsUpdata for an edit);
 * RushData reads the row again for the caller's grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERPBOMS.frmCardsTableConten;

namespace ERPBOMS
{
    /// <summary>
    /// 人员卡片
    /// </summary>
    public class frmCards : Form
    {
        private string ID;
        private DataTable table;
        /// <summary>
        /// 已保存过
        /// </summary>
        public bool Isdirty;
        /// <summary>
        /// 新增了人员
        /// </summary>
        public bool IsInsert;
        /// <summary>
        /// 修改了人员
        /// </summary>
        public bool IsUpdata;

        public frmCards() : this(null)
        {
        }

        public frmCards(string ID)
        {
            this.ID = string.IsNullOrEmpty(ID) ? Guid.NewGuid().ToString() : ID;
            this.Text = "人员卡片";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(420, 560);
            table = new PsnBaseinfo().DataBaseInfo(this.ID).Tables[0];
            table.TableName = "BIZ_PSN_BASEINFO";
            if (table.Rows.Count == 0)
            {
                DataRow row = table.NewRow();
                row["ID"] = this.ID;
                table.Rows.Add(row);
            }
            TableLayoutPanel items = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            items.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            items.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            foreach (DataColumn col in table.Columns)
            {
                if (col.ColumnName.ToUpper() == "ID") continue;
                TextBox text = new TextBox { Dock = DockStyle.Fill };
                text.DataBindings.Add("Text", table, col.ColumnName, true, DataSourceUpdateMode.OnPropertyChanged, "");
                items.Controls.Add(new Label { Text = col.Caption, AutoSize = true, Anchor = AnchorStyles.Left });
                items.Controls.Add(text);
            }
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "确定" };
            ok.Click += new EventHandler(ok_Click);
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            this.Controls.Add(items);
            this.Controls.Add(buttons);
            this.CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            this.BindingContext[table].EndCurrentEdit();
            bool isNew = table.Rows[0].RowState == DataRowState.Added;
            object ret = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { table });
            if (Convert.ToInt32(ret) < 0)
            {
                MessageBox.Show("保存失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            table.AcceptChanges();
            Isdirty = true;
            if (isNew) IsInsert = true; else IsUpdata = true;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 重新读取卡片的人员数据
        /// </summary>
        public DataSet RushData()
        {
            return new PsnBaseinfo().DataBaseInfo(ID);
        }
    }
}

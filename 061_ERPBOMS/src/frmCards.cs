/*
 * The personnel card: one BIZ_PSN_BASEINFO row, each column a caption and a text box, and a page for
 * each of the person's sub-tables, read and saved by its data service (frmCardsTableConten) by the
 * person's code in NAME. Made with an ID it edits that person; made without, it edits a new row with
 * a new ID. OK writes the row back through LoginBO Update, then the sub-tables' rows (a new one
 * takes the person's code; one left empty, as Mono's grid leaves one on entering its new row, is
 * dropped; a sub-table whose save fails shows 保存失败 and keeps the card open), and marks the card
 * dirty (IsInsert for a new row, IsUpdata for an edit);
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
        /// 子表的页名、表名、数据服务及数据
        /// </summary>
        private string[] subNames = { "学历", "工作经历", "奖励记录", "生产", "监理资质" };
        private string[] subTables = { "BIZ_PSN_EDUCATION", "BIZ_PSN_EXPERIENCE", "BIZ_PSN_PRAISEREC", "BIZ_PSN_PRODUCTION", "BIZ_PSN_SPVSQUALINFO" };
        private BaseData[] subServices = { new EDUCATION_Control(), new EXPERIENCE_Control(), new PRAISEREC_Control(), new PRODUCTION_Control(), new SPVSQUALINFO_Control() };
        private DataTable[] subData;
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
            TabControl pages = new TabControl { Dock = DockStyle.Fill };
            TabPage basePage = new TabPage("基本信息");
            basePage.Controls.Add(items);
            pages.TabPages.Add(basePage);
            string code = table.Rows[0]["CODE"].ToString();
            subData = new DataTable[subTables.Length];
            for (int i = 0; i < subTables.Length; i++)
            {
                subData[i] = subServices[i].SelectDAta(subTables[i], code).Tables[0];
                subData[i].TableName = subTables[i];
                subData[i].TableNewRow += delegate (object sender, DataTableNewRowEventArgs e)
                {
                    e.Row["ID"] = Guid.NewGuid().ToString();
                    e.Row["NAME"] = table.Rows[0]["CODE"];
                };
                DataGridView grid = new DataGridView { Dock = DockStyle.Fill, DataSource = subData[i] };
                //ID 不显示，NAME（此人的编号）不在此处改
                grid.DataBindingComplete += delegate
                {
                    grid.Columns["ID"].Visible = false;
                    grid.Columns["NAME"].ReadOnly = true;
                };
                TabPage page = new TabPage(subNames[i]);
                page.Controls.Add(grid);
                pages.TabPages.Add(page);
            }
            this.Controls.Add(pages);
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
            for (int i = 0; i < subData.Length; i++)
            {
                this.BindingContext[subData[i]].EndCurrentEdit();
                //新行归于此人；进入新行而什么也没填的行不保存
                foreach (DataRow row in subData[i].Select("", "", DataViewRowState.Added))
                {
                    bool empty = true;
                    foreach (DataColumn column in subData[i].Columns)
                        if (column.ColumnName != "ID" && column.ColumnName != "NAME" && !row.IsNull(column))
                            empty = false;
                    if (empty)
                        row.Delete();
                    else
                        row["NAME"] = table.Rows[0]["CODE"];
                }
                try
                {
                    subServices[i].Save(subData[i]);
                }
                catch (InvalidOperationException)
                {
                    MessageBox.Show("保存失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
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

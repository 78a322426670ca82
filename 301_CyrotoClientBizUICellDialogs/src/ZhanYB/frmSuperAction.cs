/*
 * Edits a sheet's super action: the query (sSql) whose rows fill the sheet, the cell it starts
 * at, the row count, the last column and the field that groups the rows. The values are read
 * from and, on OK, written back into the row the caller passes in, with an empty parameter table
 * (Para) when the row has none yet.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI.CellDialogs.ZhanYB
{
    /// <summary>
    /// 超级动作设置
    /// </summary>
    public class frmSuperAction : Form
    {
        private static readonly string[] Fields = { "sSql", "BeginCell", "RowCount", "EndCol", "GroupFieldName" };
        private static readonly string[] Captions = { "查询语句", "起始单元格", "行数", "结束列", "分组字段" };
        private DataRow _Row;
        private TextBox[] boxes = new TextBox[Fields.Length];

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="dr">超级动作行</param>
        public frmSuperAction(DataRow dr)
        {
            _Row = dr;
            for (int i = 0; i < Fields.Length; i++)
            {
                Label label = new Label();
                label.SetBounds(12, 15 + i * 28, 80, 20);
                label.Text = Captions[i];
                boxes[i] = new TextBox();
                boxes[i].SetBounds(96, 12 + i * 28, 360, 21);
                boxes[i].Text = Convert.ToString(dr[Fields[i]]);
                this.Controls.Add(label);
                this.Controls.Add(boxes[i]);
            }
            Button btnOK = new Button();
            Button btnCancel = new Button();
            btnOK.SetBounds(300, 12 + Fields.Length * 28, 75, 23);
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.SetBounds(381, 12 + Fields.Length * 28, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(468, 47 + Fields.Length * 28);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "超级动作";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Fields.Length; i++)
                _Row[Fields[i]] = boxes[i].Text;
            //还没有参数表时存一张空的，运行时按它替换查询中的 @序号
            if (_Row.Table.Columns.Contains("Para") && _Row["Para"] == DBNull.Value)
                _Row["Para"] = Cyroto.Common.Encoder.Serialize.SerializeToBytes(NewPara());
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 新的参数表（序号、类型、值、输入类型、保存位置）
        /// </summary>
        public static DataTable NewPara()
        {
            DataTable para = new DataTable("Para");
            para.Columns.Add("Index", typeof(int));
            para.Columns.Add("Type", typeof(int));
            para.Columns.Add("Value");
            para.Columns.Add("EnterType");
            para.Columns.Add("SavePosition");
            return para;
        }
    }
}

/*
 * Picks how a report cell shows the field dropped on it: the value itself or an aggregate of it.
 * comboBox_Types gives the function name (empty for the value itself), which the caller wraps
 * around the field; with HaveAll false only the aggregates that suit any type are offered.
 */
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 报表项目
    /// </summary>
    public class AddRPTItemForm : NormDialog
    {
        public ComboBox comboBox_Types;

        /// <summary>
        /// 是否提供数值汇总（合计、平均）
        /// </summary>
        public bool HaveAll { get; set; }

        public AddRPTItemForm()
        {
            HaveAll = true;
            this.Text = "报表项目";
            this.ClientSize = new System.Drawing.Size(360, 90);
            comboBox_Types = AddRow("取值方式", new ComboBox(), 21);
            comboBox_Types.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Load += delegate
            {
                DataTable types = new DataTable();
                types.Columns.Add("VALUE");
                types.Columns.Add("TEXT");
                types.Rows.Add("", "取值");
                types.Rows.Add("COUNT", "计数");
                types.Rows.Add("MAX", "最大值");
                types.Rows.Add("MIN", "最小值");
                if (HaveAll)
                {
                    types.Rows.Add("SUM", "合计");
                    types.Rows.Add("AVG", "平均值");
                }
                comboBox_Types.DisplayMember = "TEXT";
                comboBox_Types.ValueMember = "VALUE";
                comboBox_Types.DataSource = types;
            };
        }
    }
}

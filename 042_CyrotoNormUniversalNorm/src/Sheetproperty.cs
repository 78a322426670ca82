/*
 * The further properties of a form sheet: whether its main table holds one record per sheet
 * (one-to-one), which the caller keeps in the sheet's @ONETOONE tag.
 */
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 表单属性
    /// </summary>
    public class Sheetproperty : NormDialog
    {
        public CheckBox checkBox_OneToOne;

        public Sheetproperty()
        {
            this.Text = "表单属性";
            this.ClientSize = new System.Drawing.Size(300, 90);
            checkBox_OneToOne = AddRow("", new CheckBox(), 21);
            checkBox_OneToOne.Text = "一对一（一张表单只对应一条记录）";
        }
    }
}

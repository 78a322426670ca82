/*
 * The rename dialog of the resource trees: the name dialog with the old name in its box (txb_Name);
 * the caller writes the new name after OK.
 */
using Cyroto.Client.BizUI;
using System.Windows.Forms;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 修改名称
    /// </summary>
    public class FormUpdateColName : NameDialog
    {
        public FormUpdateColName(string OldName)
        {
            Text = "重命名";
            Value = OldName;
        }

        /// <summary>
        /// 名称输入框
        /// </summary>
        public TextBox txb_Name
        {
            get { return textBox; }
        }
    }
}

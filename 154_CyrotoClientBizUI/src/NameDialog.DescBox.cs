/*
 * The input box under the name it has in the designers that ask for a form's description.
 */
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    public partial class NameDialog
    {
        /// <summary>
        /// 描述输入框（即 textBox）
        /// </summary>
        public TextBox textBox_Desc
        {
            get { return textBox; }
        }
    }
}

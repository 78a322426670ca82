/*
 * Asks for one line of text in the platform's name dialog: a new name for a node (Rename, which
 * keeps the old name when the user cancels) or a name under a given caption and prompt
 * (GetOneText, which gives null on cancel).
 */
using System.Windows.Forms;
using Cyroto.Client.BizUI;

namespace WelnoZo.FormFold
{
    public class dlgRename
    {
        /// <summary>
        /// 重命名
        /// </summary>
        public static string Rename(string OldName)
        {
            string name = GetOneText(OldName, "重命名", "名称");
            return string.IsNullOrEmpty(name) ? OldName : name;
        }

        /// <summary>
        /// 输入一个文本
        /// </summary>
        public static string GetOneText(string DefaultText, string Caption, string Prompt)
        {
            NameDialog dlg = new NameDialog();
            dlg.Text = Caption;
            dlg.Description = Prompt;
            dlg.Value = DefaultText;
            if (dlg.ShowDialog() != DialogResult.OK)
                return null;
            return dlg.Value;
        }
    }
}

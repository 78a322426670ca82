/*
 * The question the diagram editor asks after each new unit, department, position or role: go on
 * with another of the same kind (first button), go one level down (second button) or stop (third
 * button, also closing the box). Query shows it modally and says which button was pressed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// 三按钮询问框
    /// </summary>
    public class frmQuery : Form
    {
        private QueryResult m_Result = QueryResult.ThirdButton;

        private frmQuery(string Message, string FirstText, string SecondText)
        {
            this.Text = "提示";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(330, 100);
            Label label = new Label();
            label.Text = Message;
            label.SetBounds(12, 15, 306, 36);
            this.Controls.Add(label);
            AddButton(FirstText, QueryResult.FirstButton, 12);
            AddButton(SecondText, QueryResult.SectondButton, 118);
            this.CancelButton = AddButton("完成", QueryResult.ThirdButton, 224);
        }

        private Button AddButton(string Text, QueryResult Result, int Left)
        {
            Button button = new Button();
            button.Text = Text;
            button.SetBounds(Left, 62, 94, 25);
            button.Click += delegate { m_Result = Result; this.Close(); };
            this.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// 显示询问框，返回按下的按钮；直接关闭视为第三个按钮
        /// </summary>
        public static QueryResult Query(string Message, string FirstText, string SecondText)
        {
            using (frmQuery frm = new frmQuery(Message, FirstText, SecondText))
            {
                frm.ShowDialog();
                return frm.m_Result;
            }
        }
    }
}

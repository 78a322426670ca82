/*
 * The message boxes the screens show: warnings, information and Yes/No questions, all with the
 * product's captions.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 框架消息
    /// </summary>
    public static partial class FrameManager
    {
        /// <summary>
        /// 警告
        /// </summary>
        public static void ShowWarning(string Message)
        {
            MessageBox.Show(Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// 提示
        /// </summary>
        public static void ShowInformation(string Message)
        {
            MessageBox.Show(Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// 询问（是/否）
        /// </summary>
        public static DialogResult ShowQuestion(string Message)
        {
            return ShowQuestion("询问", Message, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult ShowQuestion(string Caption, string Message, MessageBoxButtons Buttons)
        {
            return ShowQuestion(Caption, Message, Buttons, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult ShowQuestion(string Caption, string Message, MessageBoxButtons Buttons, MessageBoxDefaultButton DefaultButton)
        {
            return MessageBox.Show(Message, Caption, Buttons, MessageBoxIcon.Question, DefaultButton);
        }
    }
}

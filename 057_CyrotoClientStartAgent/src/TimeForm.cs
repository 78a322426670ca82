/*
 * A message box that closes itself: it shows a caption, a text and the given buttons, counts the
 * seconds down in its title and closes with Cancel when they run out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.StartAgent
{
    /// <summary>
    /// 定时关闭的提示窗口
    /// </summary>
    public class TimeForm : Form
    {
        private Label label_Text;
        private PictureBox pictureBox_Icon;
        private FlowLayoutPanel panel_Buttons;
        private Timer timer1;
        private string caption = "";
        private int seconds;

        public TimeForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 130);
            pictureBox_Icon = new PictureBox();
            pictureBox_Icon.Location = new Point(16, 20);
            pictureBox_Icon.Size = new Size(32, 32);
            label_Text = new Label();
            label_Text.Location = new Point(60, 20);
            label_Text.Size = new Size(285, 60);
            panel_Buttons = new FlowLayoutPanel();
            panel_Buttons.FlowDirection = FlowDirection.RightToLeft;
            panel_Buttons.Dock = DockStyle.Bottom;
            panel_Buttons.Height = 36;
            Controls.Add(pictureBox_Icon);
            Controls.Add(label_Text);
            Controls.Add(panel_Buttons);
            timer1 = new Timer();
            timer1.Interval = 1000;
            timer1.Tick += new EventHandler(timer1_Tick);
        }

        /// <summary>
        /// 显示提示，Seconds秒后自动关闭
        /// </summary>
        public DialogResult ShowDialog(string Caption, string Text, int Seconds)
        {
            return ShowDialog(Caption, Text, MessageBoxButtons.OK, MessageBoxIcon.Information, Seconds);
        }

        /// <summary>
        /// 显示提示，Seconds秒后自动关闭
        /// </summary>
        public DialogResult ShowDialog(string Caption, string Text, MessageBoxButtons Buttons, MessageBoxIcon Icon, int Seconds)
        {
            caption = Caption;
            seconds = Seconds;
            label_Text.Text = Text;
            pictureBox_Icon.Image = GetIcon(Icon).ToBitmap();
            switch (Buttons)
            {
                case MessageBoxButtons.OKCancel:
                    AddButtons(DialogResult.OK, DialogResult.Cancel);
                    break;
                case MessageBoxButtons.YesNo:
                    AddButtons(DialogResult.Yes, DialogResult.No);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AddButtons(DialogResult.Yes, DialogResult.No, DialogResult.Cancel);
                    break;
                case MessageBoxButtons.RetryCancel:
                    AddButtons(DialogResult.Retry, DialogResult.Cancel);
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    AddButtons(DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore);
                    break;
                default:
                    AddButtons(DialogResult.OK);
                    break;
            }
            ShowSeconds();
            timer1.Start();
            DialogResult result = ShowDialog();
            timer1.Stop();
            return result;
        }

        private void AddButtons(params DialogResult[] results)
        {
            // RightToLeft flow: the last result is placed first, so the buttons read in the given order.
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                button.Text = results[i].ToString();
                button.DialogResult = results[i];
                panel_Buttons.Controls.Add(button);
                if (i == 0)
                {
                    AcceptButton = button;
                }
            }
        }

        private static Icon GetIcon(MessageBoxIcon Icon)
        {
            switch (Icon)
            {
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                default:
                    return SystemIcons.Information;
            }
        }

        private void ShowSeconds()
        {
            base.Text = caption + " (" + seconds + ")";
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            seconds--;
            if (seconds <= 0)
            {
                timer1.Stop();
                DialogResult = DialogResult.Cancel;
                return;
            }
            ShowSeconds();
        }
    }
}

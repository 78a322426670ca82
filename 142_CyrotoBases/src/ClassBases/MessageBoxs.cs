/*
 * The platform's message boxes, all titled "提示": warnings, information, questions (Yes/No,
 * Yes/No/Cancel, OK/Cancel), boxes that close by themselves after some seconds (the "Time"
 * family, 15 seconds unless given), and dialogs that show a long text, a control or a DataSet.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Bases.ClassBases
{
    /// <summary>
    /// Wraps MessageBox.Show under one fixed caption, and builds its own modal forms for what
    /// MessageBox cannot do: boxes that answer themselves after a delay, and dialogs that host a
    /// text box, grid or any given control. ShowTimeDialog and ShowControl both start from
    /// NewDialog and dispose their form once ShowDialog returns. The timed overloads without a
    /// Seconds argument pass TimeSeconds, so each waits 15 seconds.
    /// </summary>
    public class MessageBoxs
    {
        private const string Caption = "提示";
        private const int TimeSeconds = 15;

        public static void ShowWarningMessage(string Message)
        {
            MessageBox.Show(Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowInfoMessage(string Message)
        {
            MessageBox.Show(Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowMessage(string Message)
        {
            MessageBox.Show(Message, Caption);
        }

        public static DialogResult ShowAskMessage(string Message)
        {
            return MessageBox.Show(Message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Shows the same Yes/No buttons and question icon as ShowAskMessage.
        /// </summary>
        public static DialogResult ShowYesNoAskMessage(string Message)
        {
            return MessageBox.Show(Message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult ShowYesNoCancelAskMessage(string Message)
        {
            return MessageBox.Show(Message, Caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        public static DialogResult ShowOKCancelAskMessage(string Message)
        {
            return MessageBox.Show(Message, Caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public static void ShowTimeWarningMessage(string Message)
        {
            ShowTimeDialog(Caption, Message, MessageBoxButtons.OK, MessageBoxIcon.Warning, TimeSeconds);
        }

        public static void ShowTimeWarningMessage(string Message, int Seconds)
        {
            ShowTimeDialog(Caption, Message, MessageBoxButtons.OK, MessageBoxIcon.Warning, Seconds);
        }

        public static void ShowTimeInfoMessage(string Message)
        {
            ShowTimeDialog(Caption, Message, MessageBoxButtons.OK, MessageBoxIcon.Information, TimeSeconds);
        }

        public static DialogResult ShowTimeYesNoAskMessage(string Message)
        {
            return ShowTimeDialog(Caption, Message, MessageBoxButtons.YesNo, MessageBoxIcon.Question, TimeSeconds);
        }

        /// <summary>
        /// 定时关闭的对话框：到时未答视为取消（Cancel，只有是/否时为No）
        /// </summary>
        public static DialogResult ShowTimeDialog(string Title, string Message, MessageBoxButtons Buttons, MessageBoxIcon Icon, int Seconds)
        {
            Form form = NewDialog(Title);
            Label label = new Label();
            label.Text = Message;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            // The answer given when the timer fires: Cancel for YesNoCancel and OKCancel, No for
            // YesNo, OK for the OK-only default.
            DialogResult timeout = DialogResult.Cancel;
            // The panel flows right to left, so the first button added sits rightmost. For YesNo,
            // "否" lands on the right and "是" to its left.
            switch (Buttons)
            {
                case MessageBoxButtons.YesNo:
                    AddButton(buttons, "否", DialogResult.No);
                    AddButton(buttons, "是", DialogResult.Yes);
                    timeout = DialogResult.No;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AddButton(buttons, "取消", DialogResult.Cancel);
                    AddButton(buttons, "否", DialogResult.No);
                    AddButton(buttons, "是", DialogResult.Yes);
                    break;
                case MessageBoxButtons.OKCancel:
                    AddButton(buttons, "取消", DialogResult.Cancel);
                    AddButton(buttons, "确定", DialogResult.OK);
                    break;
                // Every other MessageBoxButtons value, such as AbortRetryIgnore, falls back to a
                // single OK button.
                default:
                    AddButton(buttons, "确定", DialogResult.OK);
                    timeout = DialogResult.OK;
                    break;
            }
            form.Controls.Add(label);
            form.Controls.Add(buttons);
            Timer timer = new Timer();
            // Seconds becomes milliseconds, so 15 gives 15000. Seconds must be at least 1, because
            // Timer.Interval takes only positive values.
            timer.Interval = Seconds * 1000;
            // The tick stops the timer so it fires once. Setting DialogResult on the modal form
            // closes it, and ShowDialog then returns the timeout answer as if the user had
            // clicked.
            timer.Tick += delegate { timer.Stop(); form.DialogResult = timeout; };
            timer.Start();
            // The Windows Forms timer ticks on the UI thread, which keeps running its message loop
            // while this modal dialog is open.
            DialogResult result = form.ShowDialog();
            timer.Dispose();
            form.Dispose();
            return result;
        }

        public static void ShowString(string Message)
        {
            ShowStringDialog(Message);
        }

        /// <summary>
        /// 以只读文本框显示长文本
        /// </summary>
        public static void ShowStringDialog(string Message)
        {
            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Both;
            text.Text = Message;
            // The read-only text box scrolls both ways, so long text stays readable in the
            // resizable dialog.
            ShowControl(text);
        }

        public static void ShowDataDialog(DataSet Data)
        {
            DataGrid grid = new DataGrid();
            // Binding the whole DataSet lets the grid list its tables and open each one.
            grid.DataSource = Data;
            ShowControl(grid);
        }

        /// <summary>
        /// 在对话框中显示控件
        /// </summary>
        public static void ShowControl(Control ToShowControl)
        {
            Form form = NewDialog(Caption);
            // Overrides the small fixed-dialog size and border from NewDialog, so the user can
            // resize the window around the hosted control.
            form.Size = new Size(600, 450);
            form.FormBorderStyle = FormBorderStyle.Sizable;
            ToShowControl.Dock = DockStyle.Fill;
            form.Controls.Add(ToShowControl);
            form.ShowDialog();
            // Taking the control out before Dispose keeps the caller's control alive, because
            // disposing a form also disposes the controls it still holds.
            form.Controls.Remove(ToShowControl);
            form.Dispose();
        }

        private static Form NewDialog(string Title)
        {
            Form form = new Form();
            form.Text = Title;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            // The default size fits a short message; ShowControl enlarges it.
            form.Size = new Size(360, 160);
            return form;
        }

        private static void AddButton(FlowLayoutPanel Panel, string Text, DialogResult Result)
        {
            Button button = new Button();
            button.Text = Text;
            // Setting the button's DialogResult makes a click close the modal form with that
            // result, with no click handler needed.
            button.DialogResult = Result;
            Panel.Controls.Add(button);
        }
    }
}

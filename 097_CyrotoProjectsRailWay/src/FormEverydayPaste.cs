/*
 * The tip of the day ("每日一贴"): one tip a line in EverydayPaste\everyday.txt under the program
 * folder, shown one at a time ("下一条"). The start switch is the same file the login reads
 * (EverydayPaste\startupfrom\startupfile.txt, "true" or "false") to open the tips at start.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cyroto.Common.Encoder;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 每日一贴
    /// </summary>
    public class FormEverydayPaste : Form
    {
        private string[] tips;
        private int index = 0;
        private Label lblTip = new Label();
        private CheckBox cbStartup = new CheckBox();
        private string startupFile = Application.StartupPath + @"\EverydayPaste\startupfrom\startupfile.txt";

        public FormEverydayPaste()
        {
            Text = "每日一贴";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 220);
            lblTip.SetBounds(12, 12, 376, 160);
            cbStartup.Text = "启动时显示";
            cbStartup.SetBounds(12, 185, 150, 24);
            string register = ReadText(startupFile);
            cbStartup.Checked = string.IsNullOrEmpty(register) || register.ToLower() == "true";
            cbStartup.CheckedChanged += delegate { FileIO.WriteFile(cbStartup.Checked ? "true" : "false", "utf-8", startupFile); };
            Button btnNext = new Button();
            btnNext.Text = "下一条";
            btnNext.SetBounds(232, 185, 75, 23);
            btnNext.Click += delegate { ShowTip(index + 1); };
            Button btnClose = new Button();
            btnClose.Text = "关闭";
            btnClose.SetBounds(313, 185, 75, 23);
            btnClose.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { lblTip, cbStartup, btnNext, btnClose });
            tips = ReadText(Application.StartupPath + @"\EverydayPaste\everyday.txt").Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            ShowTip(0);
        }

        /// <summary>
        /// 读文本文件，文件不存在时为空
        /// </summary>
        private static string ReadText(string FileName)
        {
            return File.Exists(FileIO.LocalPath(FileName)) ? FileIO.ReadFileToString(FileName, "utf-8") : "";
        }

        private void ShowTip(int i)
        {
            if (tips.Length == 0)
                return;
            index = i % tips.Length;
            lblTip.Text = tips[index];
        }
    }
}

/*
 * One row of the update list: a file to fetch, its size, what the update solves, and the progress
 * of its download.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationUpdate
{
    /// <summary>
    /// 更新文件行
    /// </summary>
    public class FileItem : UserControl
    {
        public TextBox TextBox_FileName;
        public TextBox TextBox_Size;
        public TextBox TextBox_Solution;
        public ProgressBar progressBar_progress;

        public FileItem()
        {
            Size = new Size(500, 26);
            TextBox_FileName = NewBox(2, 190);
            TextBox_Size = NewBox(194, 66);
            TextBox_Solution = NewBox(262, 140);
            progressBar_progress = new ProgressBar();
            progressBar_progress.Location = new Point(404, 3);
            progressBar_progress.Size = new Size(92, 20);
            Controls.AddRange(new Control[] { TextBox_FileName, TextBox_Size, TextBox_Solution, progressBar_progress });
        }

        private TextBox NewBox(int left, int width)
        {
            TextBox box = new TextBox();
            box.ReadOnly = true;
            box.Location = new Point(left, 3);
            box.Width = width;
            return box;
        }
    }
}

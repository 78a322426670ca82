/*
 * Defines a toolbar button of a card: caption and action as in frmMenuDesign, plus the button
 * image, picked from an image file. The caller reads ReturnDesc, ReturnInvokes and ResultImg
 * after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.CardInputDesigner
{
    /// <summary>
    /// 工具栏按钮设计
    /// </summary>
    public class frmToolBarButtonDesigner : frmMenuDesign
    {
        private PictureBox picImg = new PictureBox();

        public frmToolBarButtonDesigner()
        {
            Panel pnlImg = new Panel();
            pnlImg.Dock = DockStyle.Bottom;
            pnlImg.Height = 32;
            Label label = new Label();
            label.Text = "按钮图标";
            label.SetBounds(21, 8, 67, 15);
            picImg.SetBounds(100, 4, 24, 24);
            picImg.SizeMode = PictureBoxSizeMode.StretchImage;
            Button btnImg = new Button();
            btnImg.Text = "选择...";
            btnImg.SetBounds(135, 4, 75, 24);
            btnImg.Click += new EventHandler(btnImg_Click);
            pnlImg.Controls.AddRange(new Control[] { label, picImg, btnImg });
            this.Controls.Add(pnlImg);
            this.Controls.SetChildIndex(pnlImg, 1);
            this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height + pnlImg.Height);
            this.Text = "工具栏按钮设计器";
        }

        /// <summary>
        /// 按钮图标
        /// </summary>
        public Image ResultImg
        {
            get { return picImg.Image; }
            set { picImg.Image = value; }
        }

        private void btnImg_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "图片文件|*.png;*.bmp;*.gif;*.jpg;*.ico";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ResultImg = Image.FromFile(dlg.FileName);
            }
        }
    }
}

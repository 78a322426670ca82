/*
 * A movable, resizable rectangle shape for a spreadsheet. Outside design mode, a click places a
 * RichTextBox on the parent control near the cursor, filled with the shape's text. When that box
 * loses focus, its text is copied back into the shape and the box is removed. The RTextBox field
 * is null whenever no editor is open, which limits each shape to one editor at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.DrawingSpace;
using System.Drawing;
using FarPoint.Win;

namespace WelnoZo.Controls
{
    class clsInnerTextBox : RectangleShape 
    {
        private RichTextBox RTextBox;
        /// <summary>
        /// New shapes are 18x18, but the editor is at least 75x26: an 18x18 shape gets a 75x26 box
        /// and a 100x40 shape gets 100x40.
        /// </summary>
        private int MinWidth = 75;
        private int MinHeight = 26;
        private int DefaultWidth = 18;
        private int DefaultHeight = 18;
        private bool _Design = false;
        public bool Design
        {
            get { return _Design; }
            set { _Design = value; }
        }

        public clsInnerTextBox(int X, int Y)
        {
            try
            {
                Create();
                this.Left = X;
                this.Top = Y;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public clsInnerTextBox()
        {
            try
            {
                Create();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void Create()
        {
            try
            {
                this.CanFocus = true;
                this.CanMove = Moving.Free;
                this.CanPrint = true;
                this.CanRenderText = true;
                this.CanRotate = false;
                this.CanSize = Sizing.HeightAndWidth;
                this.Redraw = true;
                this.Width = DefaultWidth;
                this.Height = DefaultHeight;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // In design mode the base click handling still runs, but no editor opens.
            if (Design)
                return;
            try
            {
                // A click while the editor is already open does nothing.
                if (RTextBox == null)
                {
                    RTextBox = new RichTextBox();
                    RTextBox.Width = Math.Max(this.Rectangle.Width, this.MinWidth);
                    RTextBox.Height = Math.Max(this.Rectangle.Height, this.MinHeight);
                    // The cursor position is converted to the parent's client coordinates and
                    // moved 10 pixels up and left, so the box opens under the pointer.
                    RTextBox.Left = this.Parent.PointToClient(Cursor.Position).X - 10;
                    RTextBox.Top = this.Parent.PointToClient(Cursor.Position).Y - 10;
                    RTextBox.Tag = this;
                    RTextBox.Text = this.Text;
                    RTextBox.Parent = this.Parent;
                    RTextBox.ScrollBars = RichTextBoxScrollBars.None;
                    // Leave is the only place that commits the edited text and clears RTextBox;
                    // without it no later click could open an editor.
                    RTextBox.Leave += new EventHandler(TextBox_Leave);
                    RTextBox.Show();
                    RTextBox.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void TextBox_Leave(object sender, EventArgs e)
        {
            try
            {
                this.Text = this.RTextBox.Text;
                // The box is detached from the parent's controls, and the field is cleared so the
                // next click builds a new editor.
                RichTextBox box = RTextBox;
                RTextBox.Parent.Controls.Remove(RTextBox);
                RTextBox = null;
                box.Leave -= new EventHandler(TextBox_Leave);
                box.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}

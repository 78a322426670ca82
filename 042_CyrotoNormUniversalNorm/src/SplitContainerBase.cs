/*
 * Lays out a middle work area between left and right side panels that collapse and expand when
 * their grip images are clicked. Each grip lives inside its splitter, and one Resize handler keeps
 * both splitters 8 wide with grips centred. A grip's Tag, cursor and image record whether its
 * panel is open; the click handlers read the Tag to pick the virtual collapse or expand method,
 * which flips all three.
 */
using System;
using System.Windows.Forms;


namespace Cyroto.Norm.UniversalNorm
{
    public partial class SplitContainerBase : NormRuntimeBase
    {
        public SplitContainerBase()
        {
            try
            {
                InitializeComponent();
                // The right panel starts hidden; SetRightVisible shows it together with its
                // splitter.
                if (!this.DesignMode)
                {
                    this.panel_LayoutRight.Visible = false;
                }
                // The designer puts the grips on Panel_Main; as children of the splitters they
                // move with them, so (1,126) is relative to the splitter.
                this.splitter_LiftSizeControl.Controls.Add(this.pictureBox_LeftSizeControl);
                this.pictureBox_LeftSizeControl.Location = new System.Drawing.Point(1, 126);
                this.splitter_RightSizeControl.Controls.Add(this.pictureBox_RightSizeControl);
                this.pictureBox_RightSizeControl.Location = new System.Drawing.Point(1, 126);
                
                
            }
            catch
            {

            }
        }
        /// <summary>
        /// Shared by both splitters, so resizing either one re-seats and re-centres both grips; any
        /// exception is swallowed.
        /// </summary>
        private void splitter_SizeControl_Resize(object sender, EventArgs e)
        {
            try
            {
                this.splitter_LiftSizeControl.Controls.Add(this.pictureBox_LeftSizeControl);
                this.pictureBox_LeftSizeControl.Location = new System.Drawing.Point(1, 126);
                this.splitter_RightSizeControl.Controls.Add(this.pictureBox_RightSizeControl);
                this.pictureBox_RightSizeControl.Location = new System.Drawing.Point(1, 126);            
                Splitter ThisSplitter=sender as Splitter;
                // Changing Width raises Resize again, but that pass finds it already 8 and goes no
                // further.
                ThisSplitter.Width = 8;
                int X = 1;
                int Height=ThisSplitter.Height;
                // Integer division: a 457-high splitter and 228-high grip give Y = 229 / 2 = 114;
                // both grips are 228 high, so the left one's height serves for both.
                int Y = (Height-this.pictureBox_LeftSizeControl.Height) / 2;
                pictureBox_LeftSizeControl.Location = new System.Drawing.Point(X, Y);
                pictureBox_RightSizeControl.Location = new System.Drawing.Point(X, Y);
            }
            catch
            {
            }
        }

        private void pictureBox_LeftSizeControl_Click(object sender, EventArgs e)
        {
            try
            {
                PictureBox thisPictureBox = sender as PictureBox;
                if (thisPictureBox.Tag==null)
                {
                    return;
                }
                // PanWest means the left panel is open, so a click collapses it; PanEast means
                // collapsed, so a click expands it; a null Tag changes nothing.
                string PanCur = thisPictureBox.Tag.ToString();

                if (PanCur == "PanWest")
                {
                    //准备收缩 需要将面板变大
                    LeftToolBoxGoIn();
                }
                if (PanCur == "PanEast")
                {
                    ///准备打开 需要将后面变小
                    LeftToolBoxGoOut();
                }
            }
            catch
            {
            }
        }

        private void pictureBox_RightSizeControl_Click(object sender, EventArgs e)
        {
            try
            {
                PictureBox thisPictureBox = sender as PictureBox;
                if (thisPictureBox.Tag==null)
                {
                    return;
                }
                string PanCur = thisPictureBox.Tag.ToString();
                // Mirrored on the right: PanEast means open, PanWest collapsed.
                if (PanCur == "PanEast")
                {
                    //准备收缩 需要将面板变大
                    RightToolBoxGoIn();
                }
                if (PanCur == "PanWest")
                {
                    ///准备打开 需要将后面变小
                    RightToolBoxGoOut();
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Shrinks the panel to 1 pixel rather than hiding it, and flips the grip's cursor, Tag and
        /// image together so the next click expands it.
        /// </summary>
        public virtual void LeftToolBoxGoIn()
        {
            PictureBox thisControl = this.pictureBox_LeftSizeControl;
            thisControl.Cursor = System.Windows.Forms.Cursors.PanEast;
            thisControl.Tag = "PanEast";
            this.panel_LayoutLeft.Width = 1;
            thisControl.Image = Cyroto.Norm.UniversalNorm.Properties.Resources.right_Bar;
                       
        }
        public virtual void LeftToolBoxGoOut()
        {
            PictureBox thisControl = this.pictureBox_LeftSizeControl;
            thisControl.Cursor = System.Windows.Forms.Cursors.PanWest;
            thisControl.Tag = "PanWest";
            // Always restores a fixed 200, not the designer's 212 or a width the user dragged to.
            this.panel_LayoutLeft.Width = 200;
            thisControl.Image = Cyroto.Norm.UniversalNorm.Properties.Resources.left_Bar;
        }

        public virtual void RightToolBoxGoIn()
        {
            PictureBox thisControl = this.pictureBox_RightSizeControl;
            thisControl.Cursor = System.Windows.Forms.Cursors.PanWest;
            thisControl.Tag = "PanWest";
            this.panel_LayoutRight.Width = 1;
            thisControl.Image = Cyroto.Norm.UniversalNorm.Properties.Resources.left_Bar;
        }
        public virtual void RightToolBoxGoOut()
        {
            PictureBox thisControl = this.pictureBox_RightSizeControl;
            thisControl.Cursor = System.Windows.Forms.Cursors.PanEast;
            thisControl.Tag = "PanEast";
            this.panel_LayoutRight.Width = 200;
            thisControl.Image = Cyroto.Norm.UniversalNorm.Properties.Resources.right_Bar;
        }

        /// <summary>
        /// The right grip is a child of this splitter, so it hides and shows with it.
        /// </summary>
        public virtual void SetRightVisible(bool Visible)
        {
            this.panel_LayoutRight.Visible = Visible;
            this.splitter_RightSizeControl.Visible = Visible;
        }

    }
}

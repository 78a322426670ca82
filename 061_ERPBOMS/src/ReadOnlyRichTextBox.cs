/*
 * A RichTextBox that stays read-only and never keeps keyboard focus. The constructor sets the base
 * ReadOnly and TabStop and clears the Selectable style. The hiding ReadOnly and TabStop properties
 * return fixed values and ignore writes, and WndProc hands any incoming focus back to the window
 * that had it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security;
using System.Drawing;

namespace ERPBOMS
{
    public class ReadOnlyRichTextBox : RichTextBox
    {
        #region winmessage
        private const int WM_SETFOCUS = 0x0007;
        #endregion
        #region Fields
        protected Font _font = new Font("Arial", 10);
        #endregion

        #region Constructors
        public ReadOnlyRichTextBox()
        {
            base.ReadOnly = true;
            base.TabStop = false;
            this.SetStyle(ControlStyles.Selectable, false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get and set use only the _font field, which starts as Arial 10, rather than the base
        /// property.
        /// </summary>
        public override Font Font
        {
           get{ return _font; }
           set{ _font = value; }
        }
        [Browsable(false)]
        public new bool ReadOnly
        {
           get{ return true; }
           set{ return; }
        }
        [Browsable(false)]
        public new bool TabStop
        {
           get{ return false; }
           set{ return; }
        }
        #endregion

        #region Methods
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_SETFOCUS:
                    // For WM_SETFOCUS, WParam holds the handle of the window losing focus, so
                    // selecting it sends focus straight back. Returning before base.WndProc keeps
                    // this box from processing the focus message at all. If the handle isn't a
                    // WinForms control, nothing is selected, but the message is still swallowed.
                    IntPtr h = m.WParam;
                    Control C = Control.FromHandle(h);
                    if (C != null)
                        C.Select();
                    return;                    
            }
            base.WndProc(ref m);
        }
        #endregion
    }
}

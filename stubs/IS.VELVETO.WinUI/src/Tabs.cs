// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;

namespace IS.VELVETO.WinUI.Controls
{
    /// <summary>Tab control; raises SelectionChanged when another page is selected.</summary>
    public partial class TabControl : System.Windows.Forms.TabControl
    {
        public bool BoldSelectedPage { get; set; }
        public bool IDEPixelArea { get; set; }
        public event EventHandler SelectionChanged;
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectionChanged != null) SelectionChanged(this, e);
        }
    }

    public partial class TabPage : System.Windows.Forms.TabPage
    {
        public string Title { get { return Text; } set { Text = value; } }
        /// <summary>Whether this page is the selected page of its tab control.</summary>
        public bool Selected
        {
            get { System.Windows.Forms.TabControl t = Parent as System.Windows.Forms.TabControl; return t != null && t.SelectedTab == this; }
            set { System.Windows.Forms.TabControl t = Parent as System.Windows.Forms.TabControl; if (value && t != null) t.SelectedTab = this; }
        }
    }
}

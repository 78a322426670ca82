// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IS.VELVETO.WinUI.DataExpress
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public partial class InitNewRowEventArgs : EventArgs
    {
        public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }
}

namespace IS.VELVETO.WinUI.DataExpress.Common
{
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom, Near = Top, Far = Bottom }

    [Flags]
    public enum StyleOptions
    {
        None = 0, StyleEnabled = 1, UseBackColor = 2, UseDrawEndEllipsis = 4, UseDrawFocusRect = 8,
        UseFont = 16, UseForeColor = 32, UseHorzAlignment = 64, UseImage = 128, UseWordWrap = 256,
        UseVertAlignment = 512
    }

    /// <summary>Appearance settings: colours, font and alignment.</summary>
    public partial class ViewStyle
    {
        public ViewStyle() : this("") { }
        public ViewStyle(string name) { Name = name; BackColor = Color.Empty; ForeColor = Color.Empty; }
        public ViewStyle(string name, string parentName, Font font, string imageListName, StyleOptions options,
            bool wordWrap, bool drawEndEllipsis, bool drawFocusRect, HorzAlignment horz, VertAlignment vert,
            Image image, Color backColor, Color foreColor) : this(name)
        {
            Font = font; Options = options; WordWrap = wordWrap; HAlignment = horz; VAlignment = vert;
            Image = image; BackColor = backColor; ForeColor = foreColor;
        }
        public string Name { get; set; }
        public Font Font { get; set; }
        public StyleOptions Options { get; set; }
        public bool WordWrap { get; set; }
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public Image Image { get; set; }
        public Color BackColor { get { return backColor; } set { backColor = value; if (Changed != null) Changed(this, EventArgs.Empty); } }
        private Color backColor;
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        internal event EventHandler Changed;
    }

    public struct KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key;
    }

    /// <summary>Shows tool tips for controls; wraps a Windows Forms ToolTip.</summary>
    public partial class ToolTipController : Component
    {
        private readonly ToolTip tip = new ToolTip();
        public ToolTipController() { Style = new ViewStyle("ToolTip style"); }
        public ToolTipController(IContainer container) : this() { container.Add(this); }
        public ViewStyle Style { get; set; }
        public bool Rounded { get { return tip.IsBalloon; } set { tip.IsBalloon = value; } }
        public bool ShowBeak { get; set; }
        public void SetToolTip(Control control, string text) { tip.SetToolTip(control, text); }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }
}

namespace IS.VELVETO.WinUI.DataExpress.LookAndFeel
{
    [Flags]
    public enum LookAndFeelStyle
    {
        Default = 0, Flat = 1, UltraFlat = 2, Style3D = 4, Office2003 = 8, Skin = 16, Simple = 32,
        Style = 64, Blue = 128, MetropolisFreeMag = 256
    }

    /// <summary>The look-and-feel setting a control carries.</summary>
    public partial class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }

    public partial class DefaultLookAndFeel : Component
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
    }
}

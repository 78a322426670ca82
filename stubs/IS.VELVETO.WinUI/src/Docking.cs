// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IS.VELVETO.WinUI.Docking
{
    public enum State { Floating, DockTop, DockBottom, DockLeft, DockRight, DockLeftAutoHide, DockRightAutoHide }
    public enum VisualStyle { IDE, Plain }

    /// <summary>A control the docking manager shows in a titled side pane.</summary>
    public partial class Content
    {
        internal WindowContent Window;
        internal Content(Control control, string title, ImageList imageList, int imageIndex)
        {
            Control = control; Title = title; ImageList = imageList; ImageIndex = imageIndex;
            CloseButton = true; HideButton = true; DisplaySize = control.Size;
        }
        public Control Control { get; private set; }
        public string Title { get; set; }
        public ImageList ImageList { get; set; }
        public int ImageIndex { get; set; }
        public bool CloseButton { get { return closeButton; } set { closeButton = value; if (Window != null) Window.UpdateTitle(); } }
        private bool closeButton;
        public bool HideButton { get; set; }
        /// <summary>Width (left/right panes) or height (top/bottom) the pane takes.</summary>
        public Size DisplaySize { get { return displaySize; } set { displaySize = value; if (Window != null) Window.ApplySize(); } }
        private Size displaySize;
        public bool Visible { get { return Window != null && Window.Visible; } }
    }

    public partial class ContentCollection : IEnumerable
    {
        private readonly List<Content> list = new List<Content>();
        private readonly DockingManager manager;
        internal ContentCollection(DockingManager manager) { this.manager = manager; }
        public int Count { get { return list.Count; } }
        public Content this[int index] { get { return list[index]; } }
        public Content this[string title]
        {
            get { foreach (Content c in list) if (c.Title == title) return c; return null; }
        }
        public Content Add(Control control) { return Add(control, control.Text, null, -1); }
        public Content Add(Control control, string title) { return Add(control, title, null, -1); }
        public Content Add(Control control, string title, ImageList imageList, int imageIndex)
        {
            Content c = new Content(control, title, imageList, imageIndex);
            list.Add(c);
            return c;
        }
        public void Remove(Content content) { manager.RemoveWindow(content); list.Remove(content); }
        public void Clear() { foreach (Content c in list.ToArray()) Remove(c); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>The docked pane holding a content, with a title bar and a splitter.</summary>
    public partial class WindowContent : Panel
    {
        private readonly Label title = new Label();
        private readonly Button close = new Button();
        internal readonly Splitter Splitter = new Splitter();
        internal readonly Content Content;
        internal readonly State State;

        internal WindowContent(Content content, State state, DockingManager manager)
        {
            Content = content; State = state;
            DockStyle dock = DockFor(state);
            Dock = dock;
            Splitter.Dock = dock;
            Panel bar = new Panel();
            bar.Dock = DockStyle.Top;
            bar.Height = 20;
            bar.BackColor = SystemColors.ActiveCaption;
            title.Dock = DockStyle.Fill;
            title.ForeColor = SystemColors.ActiveCaptionText;
            title.TextAlign = ContentAlignment.MiddleLeft;
            close.Dock = DockStyle.Right;
            close.Width = 20;
            close.Text = "×";
            close.FlatStyle = FlatStyle.Flat;
            close.FlatAppearance.BorderSize = 0;
            close.Click += delegate { manager.HideContent(content); };
            bar.Controls.Add(title);
            bar.Controls.Add(close);
            content.Control.Dock = DockStyle.Fill;
            Controls.Add(content.Control);
            Controls.Add(bar);
            content.Window = this;
            UpdateTitle();
            ApplySize();
        }

        public Content ContentItem { get { return Content; } }

        internal void UpdateTitle() { title.Text = Content.Title; close.Visible = Content.CloseButton; }

        internal void ApplySize()
        {
            Size s = Content.DisplaySize;
            if (Dock == DockStyle.Left || Dock == DockStyle.Right) { if (s.Width > 0) Width = s.Width; }
            else if (s.Height > 0) Height = s.Height;
        }

        private static DockStyle DockFor(State state)
        {
            switch (state)
            {
                case State.DockRight: case State.DockRightAutoHide: return DockStyle.Right;
                case State.DockTop: return DockStyle.Top;
                case State.DockBottom: return DockStyle.Bottom;
                default: return DockStyle.Left;
            }
        }

        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); Splitter.Visible = Visible; }
    }

    /// <summary>Docks content panes at the sides of a host control.</summary>
    public partial class DockingManager
    {
        private readonly Control host;
        private readonly ContentCollection contents;

        public DockingManager(Control host) : this(host, VisualStyle.IDE) { }
        public DockingManager(Control host, VisualStyle style)
        {
            this.host = host; Style = style;
            contents = new ContentCollection(this);
        }

        public Control Host { get { return host; } }
        public VisualStyle Style { get; set; }
        public ContentCollection Contents { get { return contents; } }

        /// <summary>Shows the content in a pane docked as the state says.</summary>
        public WindowContent AddContentWithState(Content content, State state)
        {
            RemoveWindow(content);
            WindowContent w = new WindowContent(content, state, this);
            host.SuspendLayout();
            host.Controls.Add(w.Splitter);
            host.Controls.Add(w);
            // Controls docked last take the edge; fill controls must come first to take the rest.
            foreach (Control c in host.Controls)
                if (c.Dock == DockStyle.Fill) { c.BringToFront(); break; }
            host.ResumeLayout();
            return w;
        }

        internal void RemoveWindow(Content content)
        {
            WindowContent w = content.Window;
            if (w == null) return;
            w.Controls.Remove(content.Control);
            host.Controls.Remove(w.Splitter);
            host.Controls.Remove(w);
            content.Window = null;
            w.Dispose();
        }

        public void HideContent(Content content) { if (content != null && content.Window != null) content.Window.Visible = false; }
        public void ShowContent(Content content) { if (content != null && content.Window != null) content.Window.Visible = true; }
        public void BringAutoHideIntoView(Content content) { ShowContent(content); }
        public void ShowAllContents() { foreach (Content c in contents) ShowContent(c); }
    }
}

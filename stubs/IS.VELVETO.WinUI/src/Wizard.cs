// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IS.VELVETO.WinUI.Wizard
{
    public delegate void PageEventHandler(object sender, PageEventArgs e);
    public delegate void FinishClickHandle(object sender, EventArgs e);

    /// <summary>Sent when a page is left; setting Page picks the page shown next (the same page stays).</summary>
    public partial class PageEventArgs : EventArgs
    {
        public PageEventArgs(WizardPage page, WizardPageCollection pages) { Page = page; Pages = pages; }
        public WizardPage Page { get; set; }
        public WizardPageCollection Pages { get; private set; }
    }

    /// <summary>One step of a wizard.</summary>
    public partial class WizardPage : Panel
    {
        public bool IsFinishPage { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public event PageEventHandler CloseFromNext, CloseFromBack;
        /// <summary>Focuses the page's control with the lowest tab index.</summary>
        public void FocusFirstTabIndex()
        {
            Control first = null;
            foreach (Control c in Controls) if (c.CanSelect && (first == null || c.TabIndex < first.TabIndex)) first = c;
            if (first != null) first.Focus(); else SelectNextControl(this, true, true, true, false);
        }
        public event EventHandler ShowFromNext, ShowFromBack;
        internal WizardPage OnCloseFromNext(WizardPage next, WizardPageCollection pages)
        {
            PageEventArgs e = new PageEventArgs(next, pages);
            if (CloseFromNext != null) CloseFromNext(this, e);
            return e.Page;
        }
        internal WizardPage OnCloseFromBack(WizardPage back, WizardPageCollection pages)
        {
            PageEventArgs e = new PageEventArgs(back, pages);
            if (CloseFromBack != null) CloseFromBack(this, e);
            return e.Page;
        }
        internal void OnShowFromNext() { if (ShowFromNext != null) ShowFromNext(this, EventArgs.Empty); }
        internal void OnShowFromBack() { if (ShowFromBack != null) ShowFromBack(this, EventArgs.Empty); }
    }

    public partial class WizardPageCollection : IEnumerable
    {
        private readonly List<WizardPage> list = new List<WizardPage>();
        private readonly WizardControl owner;
        internal WizardPageCollection(WizardControl owner) { this.owner = owner; }
        public int Count { get { return list.Count; } }
        public WizardPage this[int index] { get { return list[index]; } }
        public void Add(WizardPage page) { list.Add(page); owner.PageAdded(page); }
        public void AddRange(WizardPage[] pages) { foreach (WizardPage p in pages) Add(p); }
        public int IndexOf(WizardPage page) { return list.IndexOf(page); }
        public bool Contains(WizardPage page) { return list.Contains(page); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>Shows its pages one at a time with Back, Next, Finish and Cancel buttons.</summary>
    public partial class WizardControl : UserControl
    {
        private readonly WizardPageCollection pages;
        private readonly Panel pageHost = new Panel();
        private readonly Button back = new Button(), next = new Button(), finish = new Button(), cancel = new Button();
        private WizardPage selected;

        public WizardControl()
        {
            pages = new WizardPageCollection(this);
            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Bottom;
            bar.Height = 40;
            bar.FlowDirection = FlowDirection.RightToLeft;
            bar.Padding = new Padding(6);
            cancel.Text = "取消"; finish.Text = "完成"; next.Text = "下一步 >"; back.Text = "< 上一步";
            bar.Controls.AddRange(new Control[] { cancel, finish, next, back });
            back.Click += delegate { Back(); };
            next.Click += delegate { Next(); };
            finish.Click += delegate { OnFinish(); };
            cancel.Click += delegate { OnCancel(); };
            pageHost.Dock = DockStyle.Fill;
            Controls.Add(pageHost);
            Controls.Add(bar);
        }

        public WizardPageCollection Pages { get { return pages; } }
        public event FinishClickHandle FinishButtonClick;
        public event CancelEventHandler CloseFromCancel;
        public event EventHandler SelectionChanged;

        public WizardPage SelectedPage
        {
            get { return selected; }
            set { if (value != null && pages.Contains(value)) Show(value, 0); }
        }

        internal void PageAdded(WizardPage page)
        {
            if (page.Parent != pageHost) pageHost.Controls.Add(page);
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            if (selected == null) Show(page, 0);
            else SetButtons();
        }

        /// <summary>Pages added through Controls (as designer code does) are moved into the page area.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            WizardPage p = e.Control as WizardPage;
            if (p != null) { Controls.Remove(p); pageHost.Controls.Add(p); p.Visible = p == selected; }
        }

        private void Show(WizardPage page, int direction)
        {
            if (selected != null) selected.Visible = false;
            selected = page;
            page.Visible = true;
            page.BringToFront();
            SetButtons();
            if (direction > 0) page.OnShowFromNext();
            if (direction < 0) page.OnShowFromBack();
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>Back, Next and Finish follow the shown page's place among the pages (pages added after it count too).</summary>
        private void SetButtons()
        {
            int i = pages.IndexOf(selected);
            back.Enabled = i > 0;
            next.Enabled = i < pages.Count - 1 && !selected.IsFinishPage;
            finish.Enabled = i == pages.Count - 1 || selected.IsFinishPage;
        }

        /// <summary>Leaves the page forward; its CloseFromNext may choose another page or keep it.</summary>
        public void Next()
        {
            if (selected == null) return;
            int i = pages.IndexOf(selected);
            WizardPage target = i + 1 < pages.Count ? pages[i + 1] : null;
            target = selected.OnCloseFromNext(target, pages);
            if (target != null && target != selected) Show(target, 1);
        }

        public void Back()
        {
            if (selected == null) return;
            int i = pages.IndexOf(selected);
            WizardPage target = i > 0 ? pages[i - 1] : null;
            target = selected.OnCloseFromBack(target, pages);
            if (target != null && target != selected) Show(target, -1);
        }

        /// <summary>Goes forward straight to the given page.</summary>
        public void NextTo(WizardPage page)
        {
            if (page != null && pages.Contains(page)) Show(page, 1);
        }

        protected virtual void OnFinish() { if (FinishButtonClick != null) FinishButtonClick(this, EventArgs.Empty); }

        protected virtual void OnCancel()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (CloseFromCancel != null) CloseFromCancel(this, e);
            if (!e.Cancel)
            {
                Form f = FindForm();
                if (f != null) f.Close();
            }
        }
    }
}

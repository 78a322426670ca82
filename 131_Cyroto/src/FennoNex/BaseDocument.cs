/*
 * The docked window that carries one screen (a ControlBase) in the main window, found again by its
 * key; its closing is passed on to the main window's document events. A screen that disposes
 * itself closes its window with it, so that no empty tab is left.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FennoNex
{
    /// <summary>
    /// 承载业务控件的停靠窗体
    /// </summary>
    public class BaseDocument : Cyroto.ClientUI.Content, Cyroto.ClientUI.IControlBaseCard
    {
        private Control _EmbedControlBase;
        private string _Description;

        /// <summary>
        /// 内嵌的控件
        /// </summary>
        public Control EmbedControlBase
        {
            get { return _EmbedControlBase; }
            set
            {
                if (_EmbedControlBase != null)
                {
                    _EmbedControlBase.Disposed -= new EventHandler(EmbedControlBase_Disposed);
                    Controls.Remove(_EmbedControlBase);
                }
                _EmbedControlBase = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    Controls.Add(value);
                    value.Disposed += new EventHandler(EmbedControlBase_Disposed);
                }
            }
        }

        /// <summary>
        /// 说明：未设置时为标题去掉序号“(n)”
        /// </summary>
        public string Description
        {
            get { return _Description ?? Regex.Replace(Text, @"\(\d+\)$", ""); }
            set { _Description = value; }
        }

        /// <summary>
        /// 唯一标识
        /// </summary>
        public string Key { get; set; }

        private MainForm Host
        {
            get { return DockManager == null ? null : DockManager.FindForm() as MainForm; }
        }

        private void EmbedControlBase_Disposed(object sender, EventArgs e)
        {
            if (!IsDisposed && !Disposing)
            {
                Close();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            Cyroto.Interfaces.IClose close = _EmbedControlBase as Cyroto.Interfaces.IClose;
            if (close != null && !close.VerifyClosing())
            {
                e.Cancel = true;
                return;
            }
            if (Host != null)
            {
                Host.OnDocumentClosing(this, e);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            MainForm host = Host;
            base.OnFormClosed(e);
            if (host != null)
            {
                host.OnDocumentClosed(this, e);
            }
        }
    }
}

/*
 * The home page of the main window: a document that shows the start page of DalriLor.dll (module
 * groups and their process flows), loaded by file name from the start folder as the other start
 * shells load it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.ClientUI;
using static Cyroto.Common.ContextCache.ClientLoginInfos;

namespace FennoNex
{
    /// <summary>
    /// 首页面
    /// </summary>
    public class ClientWebPage : Content
    {
        private Control StartPoint;

        public ClientWebPage()
        {
            Text = "首页面";
            HideOnClose = true;
            AllowedStates = ContentStates.Document | ContentStates.Float;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (StartPoint != null)
            {
                return;
            }
            string path = Path.Combine(ClientLoginInfo.LocalStartPath, "DalriLor.dll");
            if (!File.Exists(path))
            {
                return;
            }
            StartPoint = Assembly.LoadFrom(path).CreateInstance("DalriLor.NewStartPonit") as Control;
            if (StartPoint != null)
            {
                StartPoint.Dock = DockStyle.Fill;
                Controls.Add(StartPoint);
            }
        }
    }
}

/*
 * Base of the screens that Agent.CallBiz opens. CallBiz picks the type that has Start(object[])
 * beside a DesignerMode property and a non-empty GUID, and calls Start with the business
 * parameters. Start shows the screen, and so does Show, which the screens that override Start call:
 * docked in the main window when one is registered as the layout (WinUILayout) in the cache, else
 * as a window of its own. A screen with no title of its own docks under its business's name
 * (SYS_BIZ.DESCRIPTION of its GUID, the name its start-page node shows). A screen started through
 * base Start docks under its GUID, so starting it again activates its page; a form that another
 * screen shows (资源管理's 表单模板维护) docks under a key of its own, each in its own page.
 */
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;

namespace Cyroto.Client.BizUI.UIBase
{
    public partial class FormBase : Form
    {
        /// <summary>
        /// 主程序布局在缓存中的键
        /// </summary>
        private const string LayoutKey = "63B5B22C-2063-4079-A238-913B5AA35BF1";

        private string _GUID = "";
        /// <summary>
        /// 业务界面唯一标识，权限验证和停靠都用它
        /// </summary>
        public string GUID
        {
            get { return _GUID; }
            set { _GUID = value; }
        }

        private bool _DesignerMode = false;
        /// <summary>
        /// 设计器模式
        /// </summary>
        public bool DesignerMode
        {
            get { return _DesignerMode; }
            set { _DesignerMode = value; }
        }

        /// <summary>
        /// 经 Start 打开的业务界面，停靠时以 GUID 为键
        /// </summary>
        private bool _Started = false;

        /// <summary>
        /// 业务入口，args 为业务参数
        /// </summary>
        public virtual void Start(object[] args)
        {
            _Started = true;
            this.Show();
        }

        /// <summary>
        /// 显示：主程序在缓存中登记了布局（WinUILayout）时停靠到主程序，否则作为独立窗口
        /// </summary>
        public new void Show()
        {
            WinUILayout layout = Cache.CustomCache[LayoutKey] as WinUILayout;
            if (layout == null || !this.TopLevel)
            {
                base.Show();
                return;
            }
            //再次启动已停靠着的业务：主程序激活它那一页，新开的这个窗体不再显示（否则它未停靠，留作空白窗口）
            if (_Started && this.GUID != "" && (bool)layout.GetType().GetMethod("Contains", new System.Type[] { typeof(string), typeof(LayoutDockType) })
                .Invoke(layout, new object[] { this.GUID, LayoutDockType.DockFill }))
            {
                layout.GetType().GetMethod("ActiveControl").Invoke(layout, new object[] { this.GUID, LayoutDockType.DockFill });
                return;
            }
            //停靠到主程序：窗体放进一个 ControlBase 里交给主程序
            ControlBase host = new ControlBase();
            host.GUID = this.GUID;
            this.TopLevel = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Dock = DockStyle.Fill;
            host.Controls.Add(this);
            base.Show();
            if (this.Text == "" && this.GUID != "")
            {
                DataSet biz = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetBizInfo", new object[] { this.GUID }) as DataSet;
                if (biz != null && biz.Tables[2].Rows.Count > 0)
                    this.Text = biz.Tables[2].Rows[0]["DESCRIPTION"].ToString();
            }
            layout.GetType().GetMethod("AddControl").Invoke(layout,
                new object[] { this.GUID == "" || !_Started ? System.Guid.NewGuid().ToString() : this.GUID, this.Text, this.Icon, host, LayoutDockType.DockFill, "" });
            //窗体自行关闭（如“退出”）或释放时一并关闭它的停靠页，再次打开时重新停靠
            this.Disposed += delegate
            {
                Form doc = host.FindForm();
                if (doc != null && !doc.IsDisposed && !doc.Disposing)
                    doc.Close();
            };
        }
    }
}

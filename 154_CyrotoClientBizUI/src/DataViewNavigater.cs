/*
 * Record navigators over a data source (a DataTable or DataView): DataViewNavigater is the button
 * strip, ToolDataViewNavigater puts one on a tool strip. A click first goes to the ButtonClick
 * handlers; unless one of them handles it, the buttons move the position of the source's
 * CurrencyManager (first, previous, next, last, a page of ten, append, remove). ToolsItem is the
 * drop-down tool button the input designers put on their tool strips.
 */
using System;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.LookAndFeel;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 数据导航条
    /// </summary>
    public partial class DataViewNavigater : ControlNavigator
    {
        private object _DataSource;
        private CurrencyManager _CurrencyManager;
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();

        /// <summary>
        /// 按钮单击，Handled 为真时不再移动位置
        /// </summary>
        public new event NavigatorButtonClickEventHandler ButtonClick;
        /// <summary>
        /// 当前位置改变
        /// </summary>
        public event EventHandler PositionChanged;

        /// <summary>
        /// 按钮边框样式
        /// </summary>
        public BorderStyles ButtonStyle { get; set; }
        /// <summary>
        /// 所属对象
        /// </summary>
        public object Owner { get; set; }
        /// <summary>
        /// 是否显示按钮提示
        /// </summary>
        public bool ShowToolTips { get; set; }
        /// <summary>
        /// 外观样式
        /// </summary>
        public ViewStyle Style { get; set; }

        public DataViewNavigater()
        {
            BindingContext = new BindingContext();
            base.ButtonClick += Navigate;
        }

        /// <summary>
        /// 外观
        /// </summary>
        public UserLookAndFeel LookAndFeel
        {
            get { return _LookAndFeel; }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                if (_CurrencyManager != null)
                    _CurrencyManager.PositionChanged -= CurrencyManager_PositionChanged;
                _DataSource = value;
                _CurrencyManager = value == null ? null : BindingContext[value] as CurrencyManager;
                if (_CurrencyManager != null)
                    _CurrencyManager.PositionChanged += CurrencyManager_PositionChanged;
                CurrencyManager_PositionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 数据源的位置管理
        /// </summary>
        public CurrencyManager CurrencyManager
        {
            get { return _CurrencyManager; }
        }

        private void CurrencyManager_PositionChanged(object sender, EventArgs e)
        {
            if (PositionChanged != null)
                PositionChanged(this, EventArgs.Empty);
        }

        private void Navigate(object sender, NavigatorButtonClickEventArgs e)
        {
            if (ButtonClick != null)
                ButtonClick(this, e);
            if (e.Handled || _CurrencyManager == null)
                return;
            CurrencyManager cm = _CurrencyManager;
            switch (e.Button.ButtonType)
            {
                case NavigatorButtonType.First: cm.Position = 0; break;
                case NavigatorButtonType.Prev: cm.Position--; break;
                case NavigatorButtonType.Next: cm.Position++; break;
                case NavigatorButtonType.Last: cm.Position = cm.Count - 1; break;
                case NavigatorButtonType.PrevPage: cm.Position = Math.Max(0, cm.Position - 10); break;
                case NavigatorButtonType.NextPage: cm.Position = Math.Min(cm.Count - 1, cm.Position + 10); break;
                case NavigatorButtonType.Append: cm.AddNew(); break;
                case NavigatorButtonType.Remove: if (cm.Count > 0) cm.RemoveAt(cm.Position); break;
                case NavigatorButtonType.EndEdit: cm.EndCurrentEdit(); break;
                case NavigatorButtonType.CancelEdit: cm.CancelCurrentEdit(); break;
            }
        }
    }

    /// <summary>
    /// 工具条上的数据导航条
    /// </summary>
    public partial class ToolDataViewNavigater : ToolStripControlHost
    {
        /// <summary>
        /// 按钮单击，返回真时不再移动位置
        /// </summary>
        public delegate bool ButtonClickHandler(DataViewNavigater Navigater, CurrencyManager DataManager, NavigatorButton Button, int Position);
        /// <summary>
        /// 当前位置改变
        /// </summary>
        public delegate void PositionChangedHandler(DataViewNavigater Navigater, CurrencyManager DataManager, int Position);

        public event ButtonClickHandler ButtonClick;
        public event PositionChangedHandler PositionChanged;

        public ToolDataViewNavigater() : base(new DataViewNavigater())
        {
            Navigater.ButtonClick += delegate(object sender, NavigatorButtonClickEventArgs e)
            {
                if (ButtonClick == null)
                    return;
                CurrencyManager cm = Navigater.CurrencyManager;
                foreach (ButtonClickHandler handler in ButtonClick.GetInvocationList())
                    e.Handled |= handler(Navigater, cm, e.Button, cm == null ? -1 : cm.Position);
            };
            Navigater.PositionChanged += delegate
            {
                CurrencyManager cm = Navigater.CurrencyManager;
                if (PositionChanged != null)
                    PositionChanged(Navigater, cm, cm == null ? -1 : cm.Position);
            };
        }

        /// <summary>
        /// 导航条
        /// </summary>
        public DataViewNavigater Navigater
        {
            get { return (DataViewNavigater)Control; }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        public object DataSource
        {
            get { return Navigater.DataSource; }
            set { Navigater.DataSource = value; }
        }
    }

    /// <summary>
    /// 工具条下拉按钮
    /// </summary>
    public partial class ToolsItem : ToolStripDropDownButton
    {
    }
}

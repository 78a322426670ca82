/*
 * A splitter that hides and shows the control beside it (ControlToHide): a click on the splitter
 * toggles it, and IsCollapsed tells which state it is in. VisualStyle and the animation settings
 * are kept for the designer code; the splitter draws and toggles the same for all of them.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Controls
{
    public enum VisualStyles
    {
        Mozilla,
        XP,
        Win9x,
        DoubleDots,
        Lines,
        Explorer2003,
        VS2003,
        VS2005
    }

    public partial class CollapsibleSplitter : Splitter
    {
        public Control ControlToHide;
        public VisualStyles VisualStyle = VisualStyles.Mozilla;
        public bool UseAnimations = false;
        public bool ExpandParentForm = false;
        public int AnimationDelay = 20;
        public int AnimationStep = 20;

        private bool _isCollapsed = false;
        /// <summary>
        /// 所控制的控件是否已隐藏
        /// </summary>
        public bool IsCollapsed
        {
            get { return _isCollapsed; }
        }

        /// <summary>
        /// 切换所控制控件的显示
        /// </summary>
        public void ToggleState()
        {
            if (ControlToHide != null)
            {
                _isCollapsed = !_isCollapsed;
                ControlToHide.Visible = !_isCollapsed;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ToggleState();
        }
    }
}

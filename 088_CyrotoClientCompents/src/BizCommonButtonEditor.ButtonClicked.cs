/*
 * The ButtonClicked event of the button editor: raised when one of its buttons is clicked, before
 * the editor's own dialog for the column's type, so that a screen can open its own picker instead.
 * The handler sets ButtonArgs.Hanled when it has done the work; a later handler reads it, and
 * ButtonClickHanled keeps it for the click so that the editor's own dialog can be skipped.
 */
using System;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;

namespace Cyroto.Client.BizUI.TreeListEdit
{
    public partial class BizCommonButtonEditor
    {
        /// <summary>
        /// 按钮单击参数
        /// </summary>
        public class ButtonArgs : EventArgs
        {
            private bool _hanled = false;
            /// <summary>
            /// 已处理
            /// </summary>
            public bool Hanled
            {
                get { return _hanled; }
                set { _hanled = value; }
            }
        }

        public delegate void ButtonClickedHandler(object sender, ButtonArgs e);

        private ButtonClickedHandler _buttonClicked;
        private bool _buttonClickHooked = false;
        /// <summary>
        /// 按钮单击（在编辑器自带的对话框之前）
        /// </summary>
        public event ButtonClickedHandler ButtonClicked
        {
            add
            {
                if (!_buttonClickHooked)
                    this.ButtonClick += new ButtonPressedEventHandler(RaiseButtonClicked);
                _buttonClickHooked = true;
                _buttonClicked += value;
            }
            remove { _buttonClicked -= value; }
        }

        /// <summary>
        /// 本次单击已由 ButtonClicked 的处理者处理
        /// </summary>
        private bool ButtonClickHanled = false;

        private void RaiseButtonClicked(object sender, ButtonPressedEventArgs e)
        {
            ButtonArgs args = new ButtonArgs();
            if (_buttonClicked != null)
                _buttonClicked(this, args);
            ButtonClickHanled = args.Hanled;
        }
    }
}

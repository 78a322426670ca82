/*
 * Tells which screen became the active document of the main window.
 */
using System;

namespace FennoNex
{
    /// <summary>
    /// 激活业务控件的事件参数
    /// </summary>
    public class ActivateControlBaseEventArgs : EventArgs
    {
        public ActivateControlBaseEventArgs(Cyroto.Bases.ControlBases.ControlBase controlBase)
        {
            ControlBase = controlBase;
        }

        /// <summary>
        /// 被激活的业务控件
        /// </summary>
        public Cyroto.Bases.ControlBases.ControlBase ControlBase { get; private set; }
    }
}

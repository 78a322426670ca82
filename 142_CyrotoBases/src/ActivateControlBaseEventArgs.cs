/*
 * Tells the main window's handlers which docked panel became the active document.
 */
using System;
using Cyroto.Bases.ControlBases;

namespace Cyroto.Bases
{
    public class ActivateControlBaseEventArgs : EventArgs
    {
        public ActivateControlBaseEventArgs(ControlBase Control)
        {
            this.Control = Control;
        }

        public ControlBase Control { get; private set; }
    }
}

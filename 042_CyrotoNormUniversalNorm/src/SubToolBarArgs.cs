/*
 * Carries one click to ButtonClicked subscribers; SubToolBar never sets CurrentIndex, CurrentID or
 * NeetSetDetailText, and reads back Handled only for navigator clicks.
 */
using System;
using FarPoint.Win.Spread;

namespace Cyroto.Norm.UniversalNorm
{
    public class SubToolBarArgs : EventArgs
    {
        public SheetView BindSheet;
        public object Sender;
        public bool Handled;
        public object Button = null;
        public string TypeFlag;
        public string CurrentDetail;
        public int CurrentIndex ;
        public string CurrentID;
        public bool NeetSetDetailText;
        public SubToolBar ContainerToolBar;
    }
}

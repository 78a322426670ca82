/*
 * A selection item that adds a Checked flag, used to seed its tick in the list.
 */
using System;
using Cyroto.Client;

namespace Cyroto.Norm.UniversalNorm
{
    public class HereCheckBox : Selection
    {
        public bool Checked
        {
            get { return _Checked; }
            set { _Checked = value; }
        }
        private Boolean _Checked = false;

        public HereCheckBox()
        {
        }
    }
}

/*
 * Event data carrying one object of any type, set at construction and exposed through Tag.
 */
using System;

namespace Cyroto.Security
{
    public class UserEventArgs : EventArgs
    {
        private object _Tag = null;
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        /// <summary>
        /// A null tag is stored as is, with no check.
        /// </summary>
        public UserEventArgs(object tag)
        {
            this.Tag = tag;
        }
    }
}

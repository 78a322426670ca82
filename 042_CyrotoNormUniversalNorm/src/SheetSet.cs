/*
 * SheetSet holds an array of SheetSetTager entries. SheetSetArgs carries a control, a SheetSet and
 * one named property change, with a Handled flag for event handlers to set.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using Cyroto.Common.ContextCache;

namespace Cyroto.Norm.UniversalNorm
{
    public class SheetSetArgs : EventArgs
    {
        public Control Control;

        public SheetSet Value;

        public string PropertyName;

        public Object PropertyValue;

        public bool Handled = false;
    }

    public class SheetSet
    {
        SheetSetTager[] _Sheets = null;
        /// <summary>
        /// 表配置
        /// </summary>
        public SheetSetTager[] Sheets
        {
            set
            {
                _Sheets = value;
            }
            get
            {
                // An unset array reads as a fresh empty array on each call, so callers can loop
                // over it without a null check. That array is never stored in _Sheets.
                if (_Sheets == null)
                {
                    return (new SheetSetTager[0]);
                }
                return _Sheets;
            }
        }
    }
}

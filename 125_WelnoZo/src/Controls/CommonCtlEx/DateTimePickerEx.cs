/*
 * A date picker bound to one column through its UserOperator (clsCommonCtlEx). Its value as a
 * Selection carries the date as text; setting a Selection whose text is a date shows that date.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.Controls.CommonCtlEx
{
    public class DateTimePickerEx : DateTimePicker, clsInterface
    {
        public DateTimePickerEx()
        {
            UserOperator = new clsCommonCtlEx(this);
        }

        private clsCommonCtlEx _UserOperator;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("扩展操作.")]
        public clsCommonCtlEx UserOperator
        {
            get { return _UserOperator; }
            set { _UserOperator = value; }
        }

        public Selection ValueEx
        {
            get
            {
                Selection sel = new Selection();
                sel.ID = this.Value.ToString("yyyy-MM-dd");
                sel.Code = sel.ID;
                sel.Description = sel.ID;
                return sel;
            }
            set
            {
                DateTime d;
                if (value == null || !DateTime.TryParse(value.Description, out d)) return;
                this.Value = d;
            }
        }
    }
}

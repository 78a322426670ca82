/*
 * A text box bound to one column through its UserOperator (clsCommonCtlEx). Its value as a
 * Selection carries the text in ID, Code and Description; setting a Selection shows its
 * Description.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.Controls.CommonCtlEx
{
    public class TextBoxEx : TextBox, clsInterface
    {
        public TextBoxEx()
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

        public virtual Selection ValueEx
        {
            get
            {
                Selection sel = new Selection();
                sel.ID = this.Text;
                sel.Code = this.Text;
                sel.Description = this.Text;
                return sel;
            }
            set
            {
                if (value == null) return;
                this.Text = value.Description;
            }
        }
    }
}

/*
 * Contract pairing a clsCommonCtlEx operator with a settable Selection value.
 */
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.Controls.CommonCtlEx
{
    public interface clsInterface
    {
        clsCommonCtlEx UserOperator { get; set; }
        Selection ValueEx { get; set; }
    }
}

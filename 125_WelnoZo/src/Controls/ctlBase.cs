/*
 * Base of the part's user controls (the label-and-text control and the property panels).
 */
using System.Windows.Forms;

namespace WelnoZo.Controls
{
    public class ctlBase : UserControl
    {
    }
}

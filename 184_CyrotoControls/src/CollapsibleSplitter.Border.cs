/*
 * The border style the designer code sets on the splitter; like VisualStyle it is kept, and the
 * splitter draws the same for every value.
 */
using System.Windows.Forms;

namespace Cyroto.Controls
{
    public partial class CollapsibleSplitter
    {
        public Border3DStyle BorderStyle3D = Border3DStyle.Flat;
    }
}

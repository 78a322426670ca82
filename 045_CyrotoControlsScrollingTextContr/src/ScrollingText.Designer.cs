using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Controls.ScrollingTextControl
{
	public partial class ScrollingText : Control
	{
		private bool showBorder = true;
		private Brush foregroundBrush = null;
		private Brush backgroundBrush = null;
		private Color borderColor = Color.Black;
		private Color urlColor = Color.Blue;
		private Color underLineColor = Color.Red;

		

	}
}

/*
 * Declares event delegates: two for list-view sub-item events that carry SubItemEventArgs and
 * SubItemEndEditingEventArgs, and one that gives a handler a Graphics and the rectangle to draw
 * in.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ListViewEx
{
	#region Delegates
	/// <summary>
	/// The SubItemEventHandler delegate.
	/// </summary>
	public delegate void SubItemEventHandler( object sender, SubItemEventArgs e );
	/// <summary>
	/// The SubItemEndEditingEventHandler delegate.
	/// </summary>
	public delegate void SubItemEndEditingEventHandler( object sender, SubItemEndEditingEventArgs e );
	#endregion
}

namespace Cyroto.Projects.RailWay
{
	public delegate void DrawControlEventHandler( object sender, Graphics g, Rectangle drawRect );
}

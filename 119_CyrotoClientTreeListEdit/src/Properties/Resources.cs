/*
 * The toolbar and menu pictures of the list screens. The art is not in the tree: each picture is
 * a blank 16x16 placeholder.
 */
using System.Drawing;

namespace Cyroto.Client.BizUI.TreeListEdit.Properties
{
    internal class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap Close { get { return Blank(); } }
        internal static Bitmap ConfigColumns { get { return Blank(); } }
        internal static Bitmap Delete { get { return Blank(); } }
        internal static Bitmap ExpandToExcell { get { return Blank(); } }
        internal static Bitmap LoadAll { get { return Blank(); } }
        internal static Bitmap New { get { return Blank(); } }
        internal static Bitmap RefreshLayout { get { return Blank(); } }
        internal static Bitmap SaveData { get { return Blank(); } }
        internal static Bitmap SaveLayout { get { return Blank(); } }
        internal static Bitmap Select { get { return Blank(); } }
        internal static Bitmap ShowAll { get { return Blank(); } }
        internal static Bitmap Update { get { return Blank(); } }
    }
}

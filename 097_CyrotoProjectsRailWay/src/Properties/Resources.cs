/*
 * The pictures of the formula maintenance window (FormMidFaceFormula). The art is not in the tree:
 * each picture is a blank 16x16 placeholder.
 */
using System.Drawing;

namespace Cyroto.Projects.RailWay.Properties
{
    internal class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap 飞船1 { get { return Blank(); } }
        internal static Bitmap save { get { return Blank(); } }
        internal static Bitmap NewMore { get { return Blank(); } }
        internal static Bitmap del { get { return Blank(); } }
        internal static Bitmap exit { get { return Blank(); } }
    }
}

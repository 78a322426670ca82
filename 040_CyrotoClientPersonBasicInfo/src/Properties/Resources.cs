/*
 * The toolbar pictures of the employee register. The art is not in the tree: each picture is a
 * blank 16x16 placeholder.
 */
using System.Drawing;

namespace Cyroto.Client.PersonBasicInfo.Properties
{
    internal class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap Delete { get { return Blank(); } }
        internal static Bitmap SaveData { get { return Blank(); } }
        internal static Bitmap SaveLayout { get { return Blank(); } }
        internal static Bitmap Update { get { return Blank(); } }
    }
}

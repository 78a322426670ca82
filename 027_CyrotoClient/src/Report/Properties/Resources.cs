/*
 * The toolbar pictures of the report windows. The art is not in the tree: each picture is a
 * blank 16x16 placeholder.
 */
using System.Drawing;

namespace Cyroto.Client.Report.Properties
{
    internal class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap Up { get { return Blank(); } }
        internal static Bitmap M4zJgmGb_hOKN_zYii_dDbj_zl4X7vRMcwI7 { get { return Blank(); } }
        internal static Bitmap AZ7Ra56T_rE83_zqSB_GVIV_r8PnnDTDlN4A { get { return Blank(); } }
    }
}

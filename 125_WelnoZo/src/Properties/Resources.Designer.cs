/*
 * The part's own resources (Properties/Resources.resx): the toolbar pictures of the catalogue
 * windows. The art is not in the tree: blank placeholders.
 */
using System.Drawing;
using System.Resources;

namespace WelnoZo.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// 资源管理器
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("WelnoZo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap add { get { return (Bitmap)ResourceManager.GetObject("add"); } }
        internal static Bitmap Modify { get { return (Bitmap)ResourceManager.GetObject("Modify"); } }
        internal static Bitmap delete { get { return (Bitmap)ResourceManager.GetObject("delete"); } }
        internal static Bitmap Rename { get { return (Bitmap)ResourceManager.GetObject("Rename"); } }
        internal static Bitmap up1 { get { return (Bitmap)ResourceManager.GetObject("up1"); } }
        internal static Bitmap up2_16 { get { return (Bitmap)ResourceManager.GetObject("up2_16"); } }
    }
}

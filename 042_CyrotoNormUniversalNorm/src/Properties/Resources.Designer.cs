/*
 * The part's own resources (Properties/Resources.resx): the arrows of SplitContainerBase's side
 * bars that fold the left and right panels. The art is not in the tree: blank placeholders.
 */
using System.Drawing;
using System.Resources;

namespace Cyroto.Norm.UniversalNorm.Properties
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
                    resourceMan = new ResourceManager("Cyroto.Norm.UniversalNorm.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// 向左收起
        /// </summary>
        internal static Bitmap left_Bar
        {
            get { return (Bitmap)ResourceManager.GetObject("left_Bar"); }
        }

        /// <summary>
        /// 向右收起
        /// </summary>
        internal static Bitmap right_Bar
        {
            get { return (Bitmap)ResourceManager.GetObject("right_Bar"); }
        }
    }
}

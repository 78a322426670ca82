/*
 * The part's own resources (Properties/Resources.resx): the pictures on the pages of the permission
 * wizard (AuthPic3..6). The art is not in the tree: blank placeholders.
 */
using System.Drawing;
using System.Resources;

namespace Cyroto.Security.AuthStruct.Properties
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
                    resourceMan = new ResourceManager("Cyroto.Security.AuthStruct.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap AuthPic3
        {
            get { return (Bitmap)ResourceManager.GetObject("AuthPic3"); }
        }

        internal static Bitmap AuthPic4
        {
            get { return (Bitmap)ResourceManager.GetObject("AuthPic4"); }
        }

        internal static Bitmap AuthPic5
        {
            get { return (Bitmap)ResourceManager.GetObject("AuthPic5"); }
        }

        internal static Bitmap AuthPic6
        {
            get { return (Bitmap)ResourceManager.GetObject("AuthPic6"); }
        }
    }
}

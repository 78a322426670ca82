/*
 * Toolbar button images of this screen, read from Picture.resx (blank placeholders: the art is not in the tree).
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ManyGridRunTime {
    /// <summary>
    /// 工具栏按钮图片
    /// </summary>
    internal class Picture {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("ManyGridRunTime.Picture", typeof(Picture).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap Delete {
            get { return (Bitmap)ResourceManager.GetObject("Delete", resourceCulture); }
        }

        internal static Bitmap New {
            get { return (Bitmap)ResourceManager.GetObject("New", resourceCulture); }
        }

        internal static Bitmap Query {
            get { return (Bitmap)ResourceManager.GetObject("Query", resourceCulture); }
        }

        internal static Bitmap Quit {
            get { return (Bitmap)ResourceManager.GetObject("Quit", resourceCulture); }
        }

        internal static Bitmap Save {
            get { return (Bitmap)ResourceManager.GetObject("Save", resourceCulture); }
        }
    }
}

/*
 * Toolbar button images of this screen, read from Picture.resx (blank placeholders: the art is not in the tree).
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ManyGridDesign {
    /// <summary>
    /// 工具栏按钮图片
    /// </summary>
    internal class Picture {
        /// <summary>
        /// Created on the first read of ResourceManager and then kept for every later lookup.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// Never assigned in this class, so it stays null and each GetObject call falls back to the
        /// current UI culture.
        /// </summary>
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager {
            get {
                // The base name must match the namespace-qualified name of the embedded resource,
                // or each lookup throws MissingManifestResourceException.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("ManyGridDesign.Picture", typeof(Picture).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Each image getter looks up its key by name and casts the result to Bitmap. A key that is
        /// missing from the resource set gives null, and the cast passes that null through.
        /// </summary>
        internal static Bitmap Del {
            get { return (Bitmap)ResourceManager.GetObject("Del", resourceCulture); }
        }

        internal static Bitmap DelDoc {
            get { return (Bitmap)ResourceManager.GetObject("DelDoc", resourceCulture); }
        }

        internal static Bitmap New {
            get { return (Bitmap)ResourceManager.GetObject("New", resourceCulture); }
        }

        internal static Bitmap NewNameDoc {
            get { return (Bitmap)ResourceManager.GetObject("NewNameDoc", resourceCulture); }
        }

        internal static Bitmap Quit {
            get { return (Bitmap)ResourceManager.GetObject("Quit", resourceCulture); }
        }

        internal static Bitmap Relation {
            get { return (Bitmap)ResourceManager.GetObject("Relation", resourceCulture); }
        }

        internal static Bitmap Save {
            get { return (Bitmap)ResourceManager.GetObject("Save", resourceCulture); }
        }
    }
}

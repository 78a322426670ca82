/*
 * Toolbar button captions of this screen, read from ToolText.resx.
 */
using System.Globalization;
using System.Resources;

namespace ManyGridDesign {
    /// <summary>
    /// 工具栏按钮文字
    /// </summary>
    internal class ToolText {
        /// <summary>
        /// Holds the shared lookup object, created on the first read of ResourceManager and reused
        /// by every caption property after that.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// Nothing in this class assigns it, so it stays null and each lookup falls back to the
        /// current UI culture.
        /// </summary>
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager {
            get {
                // Created only on the first read, from the "ManyGridDesign.ToolText" resource base
                // name in this class's own assembly.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("ManyGridDesign.ToolText", typeof(ToolText).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Each caption is read again on every call, under a key equal to the property name, and
        /// comes back null if that key is missing.
        /// </summary>
        internal static string Del {
            get { return ResourceManager.GetString("Del", resourceCulture); }
        }

        internal static string DelDoc {
            get { return ResourceManager.GetString("DelDoc", resourceCulture); }
        }

        internal static string New {
            get { return ResourceManager.GetString("New", resourceCulture); }
        }

        internal static string NewNameDoc {
            get { return ResourceManager.GetString("NewNameDoc", resourceCulture); }
        }

        internal static string Quit {
            get { return ResourceManager.GetString("Quit", resourceCulture); }
        }

        internal static string Relation {
            get { return ResourceManager.GetString("Relation", resourceCulture); }
        }

        internal static string Save {
            get { return ResourceManager.GetString("Save", resourceCulture); }
        }
    }
}

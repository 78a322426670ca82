/*
 * Toolbar button captions of this screen, read from ToolText.resx.
 */
using System.Globalization;
using System.Resources;

namespace ManyGridRunTime {
    /// <summary>
    /// 工具栏按钮文字
    /// </summary>
    internal class ToolText {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("ManyGridRunTime.ToolText", typeof(ToolText).Assembly);
                return resourceMan;
            }
        }

        internal static string Delete {
            get { return ResourceManager.GetString("Delete", resourceCulture); }
        }

        internal static string New {
            get { return ResourceManager.GetString("New", resourceCulture); }
        }

        internal static string Query {
            get { return ResourceManager.GetString("Query", resourceCulture); }
        }

        internal static string Quit {
            get { return ResourceManager.GetString("Quit", resourceCulture); }
        }

        internal static string Save {
            get { return ResourceManager.GetString("Save", resourceCulture); }
        }
    }
}

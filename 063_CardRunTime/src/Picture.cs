#region

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Common.BizCommon;
using Cyroto.Services;

#endregion

namespace CardRunTime {
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Picture {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Picture() {}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("CardRunTime.Picture", typeof (Picture).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap ALLReveal {
            get {
                object obj = ResourceManager.GetObject("ALLReveal", resourceCulture);
                return ((Bitmap) (obj));
            }
        }

        internal static Bitmap Del {
            get {
                object obj = ResourceManager.GetObject("Del", resourceCulture);
                return ((Bitmap) (obj));
            }
        }

        internal static Bitmap New {
            get {
                object obj = ResourceManager.GetObject("New", resourceCulture);
                return ((Bitmap) (obj));
            }
        }

        internal static Bitmap Query {
            get {
                object obj = ResourceManager.GetObject("Query", resourceCulture);
                return ((Bitmap) (obj));
            }
        }

        internal static Bitmap Quit {
            get {
                object obj = ResourceManager.GetObject("Quit", resourceCulture);
                return ((Bitmap) (obj));
            }
        }

        internal static Bitmap Save {
            get {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((Bitmap) (obj));
            }
        }
    }
}

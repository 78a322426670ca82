/*
 * The toolbar and tree icons the screens draw (16 x 16). The product's art is not here: every icon
 * is a blank placeholder bitmap of that size, made in code the first time it is read.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Cyroto.Client.Resources
{
    /// <summary>
    /// 图标资源
    /// </summary>
    public partial class IcoResource
    {
        /// <summary>
        /// Caches one bitmap per name for the whole process. Entries are never removed, so the map
        /// grows by one bitmap for each distinct name requested.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> _Images = new Dictionary<string, Bitmap>();

        /// <summary>
        /// 名为 Name 的图标（空白的 16 x 16 位图）
        /// </summary>
        private static Bitmap GetImage(string Name)
        {
            // The lock makes the lookup and the add one step, so two threads asking for a new name
            // at once get the same bitmap, and Add never throws on a duplicate key.
            lock (_Images)
            {
                Bitmap bmp;
                // Keys use the dictionary's default ordinal, case-sensitive comparison, so names
                // that differ only in case get separate bitmaps.
                if (!_Images.TryGetValue(Name, out bmp))
                {
                    // A new Bitmap(16, 16) uses 32-bit ARGB pixels that start all zero, so it is
                    // fully transparent.
                    bmp = new Bitmap(16, 16);
                    _Images.Add(Name, bmp);
                }
                // The same instance is returned on every call for a name. Callers share it and
                // must not dispose or draw on it, or every later user sees the change.
                return bmp;
            }
        }

        /// <summary>
        /// Each property below passes a fixed name to GetImage, so reading one property twice
        /// yields one shared object.
        /// </summary>
        public static Bitmap Add
        {
            get { return GetImage("Add"); }
        }

        /// <summary>
        /// "Cells" and "cell" (below) are different keys and so map to two distinct bitmaps.
        /// </summary>
        public static Bitmap Cells
        {
            get { return GetImage("Cells"); }
        }

        public static Bitmap Chart
        {
            get { return GetImage("Chart"); }
        }

        public static Bitmap Classes
        {
            get { return GetImage("Classes"); }
        }

        public static Bitmap Col
        {
            get { return GetImage("Col"); }
        }

        public static Bitmap Conn
        {
            get { return GetImage("Conn"); }
        }

        public static Bitmap ControlPanel
        {
            get { return GetImage("ControlPanel"); }
        }

        public static Bitmap DownLoad
        {
            get { return GetImage("DownLoad"); }
        }

        public static Bitmap First
        {
            get { return GetImage("First"); }
        }

        /// <summary>
        /// The key is taken exactly as the property name is spelled; another spelling would create
        /// a separate bitmap.
        /// </summary>
        public static Bitmap Forlder
        {
            get { return GetImage("Forlder"); }
        }

        public static Bitmap GoodSelect
        {
            get { return GetImage("GoodSelect"); }
        }

        public static Bitmap IDCard
        {
            get { return GetImage("IDCard"); }
        }

        public static Bitmap Last
        {
            get { return GetImage("Last"); }
        }

        public static Bitmap Lock
        {
            get { return GetImage("Lock"); }
        }

        public static Bitmap New
        {
            get { return GetImage("New"); }
        }

        public static Bitmap NewAdd
        {
            get { return GetImage("NewAdd"); }
        }

        /// <summary>
        /// "NewAdd1616" is its own key, separate from "NewAdd", even though both bitmaps are 16 x
        /// 16.
        /// </summary>
        public static Bitmap NewAdd1616
        {
            get { return GetImage("NewAdd1616"); }
        }

        public static Bitmap NewAddSub1616
        {
            get { return GetImage("NewAddSub1616"); }
        }

        public static Bitmap NewDel
        {
            get { return GetImage("NewDel"); }
        }

        public static Bitmap NewMore
        {
            get { return GetImage("NewMore"); }
        }

        public static Bitmap NewOK
        {
            get { return GetImage("NewOK"); }
        }

        public static Bitmap OneUser
        {
            get { return GetImage("OneUser"); }
        }

        public static Bitmap Paste
        {
            get { return GetImage("Paste"); }
        }

        public static Bitmap Print
        {
            get { return GetImage("Print"); }
        }

        public static Bitmap Property
        {
            get { return GetImage("Property"); }
        }

        public static Bitmap RedCell
        {
            get { return GetImage("RedCell"); }
        }

        public static Bitmap Redo
        {
            get { return GetImage("Redo"); }
        }

        public static Bitmap Safe
        {
            get { return GetImage("Safe"); }
        }

        public static Bitmap SafeUser
        {
            get { return GetImage("SafeUser"); }
        }

        public static Bitmap SaveAs
        {
            get { return GetImage("SaveAs"); }
        }

        public static Bitmap SaveOut
        {
            get { return GetImage("SaveOut"); }
        }

        public static Bitmap Setting
        {
            get { return GetImage("Setting"); }
        }

        /// <summary>
        /// "Static" and "Statics" are separate keys, each with its own bitmap.
        /// </summary>
        public static Bitmap Static
        {
            get { return GetImage("Static"); }
        }

        public static Bitmap Statics
        {
            get { return GetImage("Statics"); }
        }

        /// <summary>
        /// Names with underscores are used whole as keys; nothing in them is split or parsed.
        /// </summary>
        public static Bitmap System_Windows_Forms_ActiveDocumentHost
        {
            get { return GetImage("System_Windows_Forms_ActiveDocumentHost"); }
        }

        public static Bitmap System_Windows_Forms_BindingNavigator
        {
            get { return GetImage("System_Windows_Forms_BindingNavigator"); }
        }

        public static Bitmap System_Windows_Forms_DataConnector
        {
            get { return GetImage("System_Windows_Forms_DataConnector"); }
        }

        public static Bitmap System_Windows_Forms_DataGridView
        {
            get { return GetImage("System_Windows_Forms_DataGridView"); }
        }

        public static Bitmap System_Windows_Forms_Edit
        {
            get { return GetImage("System_Windows_Forms_Edit"); }
        }

        public static Bitmap System_Windows_Forms_ImageInError
        {
            get { return GetImage("System_Windows_Forms_ImageInError"); }
        }

        public static Bitmap System_Windows_Forms_MultiplexPanel
        {
            get { return GetImage("System_Windows_Forms_MultiplexPanel"); }
        }

        public static Bitmap System_Windows_Forms_PBEvent
        {
            get { return GetImage("System_Windows_Forms_PBEvent"); }
        }

        public static Bitmap System_Windows_Forms_TextBox
        {
            get { return GetImage("System_Windows_Forms_TextBox"); }
        }

        public static Bitmap System_Windows_Forms_Timer
        {
            get { return GetImage("System_Windows_Forms_Timer"); }
        }

        public static Bitmap System_Windows_Forms_TrustManagerOKSm
        {
            get { return GetImage("System_Windows_Forms_TrustManagerOKSm"); }
        }

        public static Bitmap System_Windows_Forms_alignment
        {
            get { return GetImage("System_Windows_Forms_alignment"); }
        }

        public static Bitmap System_Windows_Forms_down
        {
            get { return GetImage("System_Windows_Forms_down"); }
        }

        public static Bitmap Table
        {
            get { return GetImage("Table"); }
        }

        public static Bitmap Tools
        {
            get { return GetImage("Tools"); }
        }

        public static Bitmap UnConnect
        {
            get { return GetImage("UnConnect"); }
        }

        public static Bitmap Undo
        {
            get { return GetImage("Undo"); }
        }

        public static Bitmap UpDown
        {
            get { return GetImage("UpDown"); }
        }

        public static Bitmap UpLoad
        {
            get { return GetImage("UpLoad"); }
        }

        /// <summary>
        /// "addto" is a separate key from "Add", which is compared case-sensitively.
        /// </summary>
        public static Bitmap addto
        {
            get { return GetImage("addto"); }
        }

        public static Bitmap card
        {
            get { return GetImage("card"); }
        }

        public static Bitmap cell
        {
            get { return GetImage("cell"); }
        }

        /// <summary>
        /// "del" and "NewDel" are separate keys and give separate bitmaps.
        /// </summary>
        public static Bitmap del
        {
            get { return GetImage("del"); }
        }

        public static Bitmap delandledgeritem
        {
            get { return GetImage("delandledgeritem"); }
        }

        public static Bitmap deleviteletems
        {
            get { return GetImage("deleviteletems"); }
        }

        public static Bitmap dep
        {
            get { return GetImage("dep"); }
        }

        public static Bitmap dll
        {
            get { return GetImage("dll"); }
        }

        public static Bitmap eraser
        {
            get { return GetImage("eraser"); }
        }

        public static Bitmap exit
        {
            get { return GetImage("exit"); }
        }

        public static Bitmap licensetoitems
        {
            get { return GetImage("licensetoitems"); }
        }

        public static Bitmap lookup
        {
            get { return GetImage("lookup"); }
        }

        public static Bitmap man
        {
            get { return GetImage("man"); }
        }

        public static Bitmap refresh
        {
            get { return GetImage("refresh"); }
        }

        public static Bitmap save
        {
            get { return GetImage("save"); }
        }

        public static Bitmap select
        {
            get { return GetImage("select"); }
        }

        public static Bitmap selectall
        {
            get { return GetImage("selectall"); }
        }

        public static Bitmap selectallitems
        {
            get { return GetImage("selectallitems"); }
        }

        public static Bitmap server
        {
            get { return GetImage("server"); }
        }

        public static Bitmap sys
        {
            get { return GetImage("sys"); }
        }

        public static Bitmap user
        {
            // "user" is a separate key from "OneUser" and "SafeUser"; each of the three gets its
            // own bitmap on first use.
            get { return GetImage("user"); }
        }
    }
}

/*
 * The toolbar pictures of the list screens, for the screens that derive from ListMainForm in other
 * assemblies and add their own buttons. Each is the same blank placeholder as Properties.Resources.
 */
using System.Drawing;

namespace Cyroto.Client.BizUI.TreeListEdit
{
    /// <summary>
    /// 列表窗体工具栏的图标
    /// </summary>
    public class TreeMainFormResources
    {
        public static Bitmap Close { get { return Properties.Resources.Close; } }
        public static Bitmap ConfigColumns { get { return Properties.Resources.ConfigColumns; } }
        public static Bitmap Delete { get { return Properties.Resources.Delete; } }
        public static Bitmap ExpandToExcell { get { return Properties.Resources.ExpandToExcell; } }
        public static Bitmap LoadAll { get { return Properties.Resources.LoadAll; } }
        public static Bitmap New { get { return Properties.Resources.New; } }
        public static Bitmap SaveData { get { return Properties.Resources.SaveData; } }
        public static Bitmap SaveLayout { get { return Properties.Resources.SaveLayout; } }
        public static Bitmap Select { get { return Properties.Resources.Select; } }
        public static Bitmap Update { get { return Properties.Resources.Update; } }
    }
}

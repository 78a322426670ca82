/*
 * The start shell's own resources (Properties\Resources.resx): the picture of its tool bar panel.
 */
using System.Drawing;
using System.Resources;

namespace IS.VELVETO.StartApplication.Properties
{
    /// <summary>
    /// 强类型资源类
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("IS.VELVETO.StartApplication.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// 工具栏背景
        /// </summary>
        internal static Bitmap Tools1
        {
            get { return (Bitmap)ResourceManager.GetObject("Tools1"); }
        }
    }
}

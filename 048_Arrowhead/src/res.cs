/*
 * The shapes' resources (res.resx): the default picture of a flow node.
 */
using System.Drawing;
using System.Resources;

namespace Arrowhead
{
    /// <summary>
    /// 强类型资源类
    /// </summary>
    internal class res
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Arrowhead.res", typeof(res).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// 节点的默认图片
        /// </summary>
        internal static Bitmap ico_1
        {
            get { return (Bitmap)ResourceManager.GetObject("ico_1"); }
        }
    }
}

/*
 * Typed access to ShortCutAss.resx, the resource file that carries the shortcut maker ShortCut.cs
 * writes to the temp folder and runs (SHORTCUT, its bytes). The bytes are not in the tree: the entry
 * is an empty placeholder of the right kind.
 */
using System.Resources;

namespace Cyroto.Norm.ExcuteDataBase
{
    /// <summary>
    /// 快捷方式工具资源
    /// </summary>
    internal class ShortCutAss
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
                    resourceMan = new ResourceManager("Cyroto.Norm.ExcuteDataBase.ShortCutAss", typeof(ShortCutAss).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// 快捷方式生成程序
        /// </summary>
        internal static byte[] SHORTCUT
        {
            get { return (byte[])ResourceManager.GetObject("SHORTCUT"); }
        }
    }
}

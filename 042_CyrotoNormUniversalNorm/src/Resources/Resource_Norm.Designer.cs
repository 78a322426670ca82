/*
 * The part's icons (Resources/Resource_Norm.resx): FormIco, the default icon of a packaged
 * solution in SetupWizard. The art is not in the tree: a blank placeholder icon.
 */
using System.Drawing;
using System.Resources;

namespace Cyroto.Norm.UniversalNorm.Resources
{
    internal class Resource_Norm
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
                    resourceMan = new ResourceManager("Cyroto.Norm.UniversalNorm.Resources.Resource_Norm", typeof(Resource_Norm).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// 窗体图标
        /// </summary>
        internal static Icon FormIco
        {
            get { return (Icon)ResourceManager.GetObject("FormIco"); }
        }
    }
}

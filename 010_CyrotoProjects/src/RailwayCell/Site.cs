/*
 * The site a sheet carries to tell whether it has finished loading: InitFinished and
 * NotInitFinished (CellLoaderUtility) set InitFinshed around loads and sheet actions.
 */
using System;
using System.ComponentModel;

namespace Cyroto.Projects.RailwayCell
{
    public class Site : ISite
    {
        /// <summary>
        /// 表单是否已初始化完成
        /// </summary>
        public bool InitFinshed;

        public IComponent Component { get { return null; } }
        public IContainer Container { get { return null; } }
        public bool DesignMode { get { return false; } }
        public string Name { get; set; }

        public object GetService(Type serviceType)
        {
            return null;
        }
    }
}

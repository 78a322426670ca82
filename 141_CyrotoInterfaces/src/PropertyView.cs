/*
 * Marks the properties that the property grids of the designers show; the grids set it as their
 * BrowsableAttributes.
 */
using System;

namespace Cyroto.Interfaces
{
    /// <summary>
    /// 在属性窗口中显示
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyView : Attribute
    {
    }
}

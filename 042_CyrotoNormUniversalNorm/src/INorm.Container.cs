/*
 * Defines the contract for a placed norm container: layout and style properties under Chinese
 * names, tagged PropertyView and grouped by Category, which a PropertyGrid uses for its sections,
 * plus the bound SheetSet, a description, relation XML and a DataSet in MarkSet.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Cyroto.Interfaces;
using System.Data;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 归一化控件的接口
    /// </summary>
    public interface INormContainer
    {
        /// <summary>
        /// 全表关系
        /// </summary>
        string GlobleRelationXML { get; set; }
        /// <summary>
        /// 坐标
        /// </summary>
        [System.ComponentModel.Category("排布属性")]
        [PropertyView]
        Point 位置 { get; set; }
        /// <summary>
        /// 控件大小
        /// </summary>
        [PropertyView]
        [System.ComponentModel.Category("排布属性")]
        Size 大小 { get; set; }
        /// <summary>
        /// 控件停靠方式
        /// </summary>
        [PropertyView]
        [System.ComponentModel.Category("排布属性")]
        DockStyle 停靠方式 { get; set; }
        /// <summary>
        /// 锚定方式
        /// </summary>
        [PropertyView]
        [System.ComponentModel.Category("样式属性")]
        AnchorStyles 自适应方式 { get; set; }
        /// <summary>
        /// 背景颜色
        /// </summary>
        [PropertyView]
        [System.ComponentModel.Category("样式属性")]
        Color 背景颜色 { get; set; }
        /// <summary>
        /// 字体颜色
        /// </summary>
        [System.ComponentModel.Category("样式属性")]
        [PropertyView]
        Color 字体颜色 { get; set; }
        /// <summary>
        /// 控件字体
        /// </summary>
        [System.ComponentModel.Category("样式属性")]
        [PropertyView]
        Font 字体 { get; set; }
        /// <summary>
        /// 当前控件关联的表单
        /// </summary>
        [PropertyView]
        [System.ComponentModel.Category("关键属性")]
        SheetSet 关联表单 { get; set; }

        /// <summary>
        /// 内容描述
        /// </summary>
        [System.ComponentModel.Category("关键属性")]
        [PropertyView]
        string 描述 { get; set; }

        /// <summary>
        /// FrontIndex, CrossFormulars and 字体对齐方式 carry neither PropertyView nor Category, unlike
        /// the layout and style members above.
        /// </summary>
        int FrontIndex { get; set; }

        string CrossFormulars { get; set; }

        System.Drawing.ContentAlignment 字体对齐方式 { get; set; }

        /// <summary>
        /// All three events use SheetSetArgs, which carries no data, so a handler learns only the
        /// sender.
        /// </summary>
        event SheetSetted SheetsSetted;

        event BeforePropertyChangingHandler BeforePropertyChanging;

        event AfterPropertyChangedHandler AfterPropertyChanged;

        System.Data.DataSet MarkSet { get; set; }
    }
}

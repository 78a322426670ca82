/*
 * Describes a report tag as type flag, content, condition, order, group and value strings, with
 * Serialize producing a string form and Deserialize reading it back from XML.
 */
using System.Windows.Forms;
using Cyroto.Interfaces;
using Cyroto.Norm.UniversalNorm.Controls;
using System.Xml;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 归一化表相关结构接口
    /// </summary>
    public interface IRPTTager
    {
        /// <summary>
        /// 数据类型判断
        /// </summary>
        string TypeFlag { get; set; }
        /// <summary>
        /// 显示内容
        /// </summary>
        string Content { get; set; }
        /// <summary>
        /// 约束条件
        /// </summary>
        string Condition { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        string Order { get; set; }
        /// <summary>
        /// 分组
        /// </summary>
        string Group { get; set; }
        /// <summary>
        /// 外部取值
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// 序列化成为用以表示当前对象
        /// </summary>
        /// <returns></returns>
        string Serialize();
        /// <summary>
        /// 从XML中获得标记
        /// </summary>
        /// <param name="Xml"></param>
        void Deserialize(string Xml);

        /// <summary>
        /// Every implementer, including those of INormTager, which extends this interface, must
        /// also supply these read-write integers X and Y.
        /// </summary>
        int X { get; set; }
        int Y { get; set; }
    }
}

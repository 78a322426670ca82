/*
 * An input item that holds one value (such as the money-amount box of a card field) and tells
 * when the user changes it. These stand in the root namespace Cyroto, the one that the items,
 * declared under Cyroto.Norm..., reach without a using line.
 */
namespace Cyroto
{
    /// <summary>
    /// 有值的输入项
    /// </summary>
    public interface IItemValue
    {
        /// <summary>
        /// 值
        /// </summary>
        object Value { get; set; }
    }

    /// <summary>
    /// 值改变事件参数
    /// </summary>
    public class ValueChangedArgs
    {
        /// <summary>
        /// 改变值的控件
        /// </summary>
        public object Sender;
        /// <summary>
        /// 新值
        /// </summary>
        public object Value;
    }

    /// <summary>
    /// 值改变事件
    /// </summary>
    public delegate void ValueChangedHanler(object sender, ValueChangedArgs e);
}

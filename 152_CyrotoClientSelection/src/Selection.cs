/*
 * The Tag object of tree nodes: the code, ID and text of the row a node stands for, with a type
 * flag (@TOPNODE, @COLUMN, @PRJSORT, ...) saying what kind of node it is and free values the
 * screens fill as they need (Value1 is often SCST, Value2 SCDL, Value3 DISPORDER).
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Client
{
    /// <summary>
    /// 树节点所带的选择项
    /// </summary>
    public partial class Selection
    {
        public Selection()
        {
            // 文本值初始为空串：各处以 Length 为 0 判断未填（如字典对话框的类别节点）
            ID = Code = Text = Description = TypeFlag = Flag = Value = Value1 = Value2 = Value3 = Value4 = Value5 = ToolTip = "";
        }

        /// <summary>
        /// 记录ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 显示文本
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 节点类型标志
        /// </summary>
        public string TypeFlag { get; set; }
        public string Flag { get; set; }
        public string Value { get; set; }
        public string Value1 { get; set; }
        public string Value2 { get; set; }
        public string Value3 { get; set; }
        public string Value4 { get; set; }
        public string Value5 { get; set; }
        public string ToolTip { get; set; }
        /// <summary>
        /// 编码长度
        /// </summary>
        public int Length { get; set; }
        /// <summary>
        /// 级别或次序
        /// </summary>
        public int Offset { get; set; }
        /// <summary>
        /// 所在的树节点
        /// </summary>
        public TreeNode TreeNode { get; set; }
        public object Tag { get; set; }

        /// <summary>
        /// 放在列表（如下拉框）中时显示的文本
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}

using System.Collections.Generic;
using Lassalle.Flow;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 行为标签
    /// </summary>
    public struct ActionTager
    {
        /// <summary>
        /// 目标表
        /// </summary>
        public Dictionary<string, List<Node>> ToTbls;
        /// <summary>
        /// 来源表
        /// </summary>
        public Dictionary<string, List<Node>> FromTbls;
        /// <summary>
        /// 记录此结点后的所有往上的流向排在流程图的最上面
        /// </summary>
        public int ToTop;
    }
}

/*
 * More values a tree loader hangs on a node beside the fixed ones, by key (for example a file node's
 * stored condition under "CON").
 */
using System.Collections;

namespace Cyroto.Client
{
    public partial class Selection
    {
        /// <summary>
        /// 节点的其他值（键、值）
        /// </summary>
        public Hashtable Container { get; } = new Hashtable();
    }
}

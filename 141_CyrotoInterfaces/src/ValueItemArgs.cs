/*
 * The values an editor hands to a report or statistics handler, keyed by item name (such as
 * SHEET, ProjectCode, DateTimeB); a handler sets Handled when it has done the job itself.
 */
using System.Collections.Generic;

namespace Cyroto.Interfaces
{
    public class ValueItemArgs
    {
        public Dictionary<string, object> ItemValues = new Dictionary<string, object>();
        /// <summary>
        /// 是否已处理
        /// </summary>
        public bool Handled;
    }
}

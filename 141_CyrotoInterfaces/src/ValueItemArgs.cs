/*
 * The values an editor hands to a report or statistics handler, keyed by item name (such as
 * SHEET, ProjectCode, DateTimeB).
 */
using System.Collections.Generic;

namespace Cyroto.Interfaces
{
    public class ValueItemArgs
    {
        public Dictionary<string, object> ItemValues = new Dictionary<string, object>();
    }
}

/*
 * A process-wide static store shared by every caller in the AppDomain. It holds a Hashtable of
 * keyed objects, which CyrotoTooltipBox reads for its NotifyIcon, and a DataSet slot that stays
 * null until assigned.
 */
using System.Web;
using System.Collections;
using System.Data;
using Cyroto.Common.Split;
using Cyroto.Common.Encoder;
using Cyroto.Common.ContextCache;
namespace Cyroto.Common.ContextCache
{
    public class Cache
    {
        private static Hashtable _CustomCache;

        public static Hashtable CustomCache
        {
            get { return _CustomCache; }
            set { _CustomCache = value; }
        }

        private static DataSet _TableDictionary;

        public static DataSet TableDictionary
        {
            get { return _TableDictionary; }
            set { _TableDictionary = value; }
        }

        /// <summary>
        /// The static constructor runs before first use, so CustomCache is never null unless a
        /// caller assigns null. Replacing the table through the setter drops every entry, including
        /// the NotifyIcon that ShowTooltip looks up.
        /// </summary>
        static Cache()
        {
            _CustomCache = new Hashtable();
            _TableDictionary = null;
        }
    }
}

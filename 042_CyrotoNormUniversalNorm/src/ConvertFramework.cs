/*
 * Static ContainsKey wrappers, with one overload per dictionary type that callers use. Overload
 * resolution picks the overload from the dictionary's static type, and each returns
 * dic.ContainsKey(Key). A null key throws ArgumentNullException, as Dictionary does.
 */
using System.Collections.Generic;
using FarPoint.Win.Spread;
using Lassalle.Flow;


namespace Cyroto.Norm.UniversalNorm
{
    public class ConvertFramework
    {
        /// <summary>
        /// A null dic throws NullReferenceException here, because nothing is checked before the
        /// call.
        /// </summary>
        public static bool Contains(Dictionary<FarPoint.Win.Spread.SheetView, string> dic, FarPoint.Win.Spread.SheetView Key)
        {
            return dic.ContainsKey(Key);
        }
        public static bool Contains(Dictionary<string, List<FarPoint.Win.Spread.SheetView>> dic, string Key)
        {
            return dic.ContainsKey(Key);
        }
        public static bool Contains(Dictionary<SheetView, InputFlag> dic, SheetView Key)
        {
            return dic.ContainsKey(Key);
        }
        public static bool Contains(Dictionary<string, string> dic, string Key)
        {
            return dic.ContainsKey(Key);
        }
        public static bool Contains(Dictionary<string, INormTager> dic, string Key)
        {
            return dic.ContainsKey(Key);
        }
        public static bool Contains(Dictionary<string, SheetSetTager> dic, string Key)
        {
            return dic.ContainsKey(Key);
        }
        public static bool Contains(Dictionary<string, Lassalle.Flow.Node> dic, string Key)
        {
            return dic.ContainsKey(Key);
        }
    }
}

/*
 * The tags of a designer sheet whose type is any of several types (for example @DataZone,
 * SubScript and @Image together), in the order the sheet keeps them.
 */
using System;
using System.Collections.Generic;
using Cyroto.Common.Encoder;
using FarPoint.Win.Spread;

namespace Cyroto.Client.BizUIS
{
    public static partial class cellUtility
    {
        public static TagerStruct[] GetSheeTagItems(SheetView Sheet, string[] TypeFlags)
        {
            List<TagerStruct> items = new List<TagerStruct>();
            foreach (TagerStruct t in GetSheeTagItems(Sheet))
            {
                if (Array.Exists(TypeFlags, f => string.Equals(f, t.TypeFlag, StringComparison.OrdinalIgnoreCase)))
                    items.Add(t);
            }
            return items.ToArray();
        }
    }
}

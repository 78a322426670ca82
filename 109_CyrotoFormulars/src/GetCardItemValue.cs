/*
 * Spreadsheet formula function that reads one field's value from the card runtime tied to this
 * formula's GUID. The runtime is looked up in the shared custom cache under "OBJECT_" plus the
 * GUID, so it must be stored there before the formula is evaluated.
 */
using System;
using FarPoint.CalcEngine;
using ContextCache = Cyroto.Common.ContextCache;
using Cyroto.Client.CardInput;
using InputBase;
using Cyroto.Client;
namespace Cyroto.Formulars
{
    public class GetCardItemValue : Cyroto.Client.DnsFormular
    {
        public GetCardItemValue()
        {

        }
        public override string Name
        {
            get { return "GetCardItemValue"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        public override object Evaluate(object[] args)
        {
            string itemid = CalcConvert.ToString(args[0]);

            // For a GUID of abc, the lookup key is OBJECT_abc.
            object obj = ContextCache.Cache.CustomCache["OBJECT_" + base.GUID];
            // A missing entry, or an object that is not a CardRuntime, yields DBNull instead of an
            // error.
            if (obj == null)
            {
                return DBNull.Value;
            }
            if (obj is CardRuntime)
            {
                CardRuntime curRuntime = obj as CardRuntime;
                return curRuntime.GetItemValue(itemid);
            }
            else return DBNull.Value;

        }
    }
}

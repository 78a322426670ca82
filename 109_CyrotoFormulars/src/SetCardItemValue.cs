/*
 * Spreadsheet formula function that writes one field on the card runtime cached under "OBJECT_"
 * plus this formula's GUID. It passes both the raw value and its display text, and it always
 * returns DBNull, so the formula's own cell shows no value.
 */
using System;
using InputBase;
using Cyroto.Client;

using FarPoint.CalcEngine;
using ContextCache = Cyroto.Common.ContextCache;
using Cyroto.Client.CardInput;
namespace Cyroto.Formulars
{
    public class SetCardItemValue:Cyroto.Client.DnsFormular
    {
        public SetCardItemValue()
        {

        }
        public override string Name
        {
            get { return "SetCardItemValue"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        public override object Evaluate(object[] args)
        {
            string itemid = CalcConvert.ToString(args[0]);
            object value=args[1];
            // The display text defaults to the value's ToString, or stays empty for a null value.
            // An optional third argument overrides it: SetCardItemValue(id, 1, "Yes") stores value
            // 1 with text Yes.
            string text = "";
            if (value != null)
            {
                text = value.ToString();
            }
            
            if (args.Length >= 3)
            {
                text = CalcConvert.ToString(args[2]);
            }


            object obj = ContextCache.Cache.CustomCache["OBJECT_" + base.GUID];
            if (obj == null)
            {
                return DBNull.Value;
            }
            // If the cache holds no CardRuntime, nothing is written and no error is raised.
            if (obj is CardRuntime)
            {
                CardRuntime curRuntime = obj as CardRuntime;
                curRuntime.SetItemValue(itemid, text, value);
            }
            return DBNull.Value;
        }
    }
}

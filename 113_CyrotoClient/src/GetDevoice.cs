/*
 * Maps a display label in args[1] to one of four column names of BIZ_CDR_EQUIPMENT. That column is
 * then looked up through the inherited GetField evaluation, keyed by CODE.
 */
using System;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;

namespace Cyroto.Client
{
    public class GetDevoice : GetField
    {
        public override string Name
        {
            get { return "GetDevoice"; }
        }
        public override object Evaluate(object[] args)
        {
            string selectField = Convert.ToString(args[1]).Trim();
            switch (selectField)
            {
                case "设备名称":
                    selectField = "EQUIPNAME";
                    break;
                case "示值范围":
                    selectField = "NUMVALUE";
                    break;
                case "分辨力":
                    selectField = "RSVPOWER";
                    break;
                case "型号":
                    selectField = "MODEL";
                    break;
                // Any other label returns an empty string without running a query.
                default:
                    return "";
            }
            string keyValue = Convert.ToString(args[0]);
            keyValue = XmlCoder.GetFistNodeInnerText(keyValue, "CODE");
            // Arguments are rebuilt as key value, key field, selected field, table and an empty
            // function, then passed to GetField.
            object[] tempArgs = new object[5] { args[0], "CODE", selectField, "BIZ_CDR_EQUIPMENT", "" };
            return base.Evaluate(tempArgs);
        }



    }
}

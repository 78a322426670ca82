/*
 * Sheet function RunTimeValue reads runtime state cached for this formula's GUID. With no
 * arguments it takes the cached condition text and extracts the value after its first " = ", or
 * failing that its first " like ", stripping surrounding quotes and percent signs. With one
 * argument it searches the XML cached under GUID plus "_TAGGER" for a TAGERITEM whose first child
 * equals the key and returns its third child. With two or three arguments it returns an empty
 * string.
 */
using System;
using ContextCache = Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using System.Xml;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class GetRunTimeValue : DnsFormular
    {
        public GetRunTimeValue()
            : base()
        {
        }
        public override string Name
        {
            get { return "RunTimeValue"; }

        }
        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }

        public override object Evaluate(object[] args)
        {
            string sValue = "";
            if (args.Length == 0)
            {
                try
                {
                    sValue = ContextCache.Cache.CustomCache[GUID].ToString();
                    // Example: "NAME = 'abc'" gives abc, and "NAME like '%ab%'" gives ab.
                    int i = sValue.IndexOf(" = ");
                    if (i >= 0)
                    {
                        // The offset 3 is the length of " = "; the like branch uses 6 for " like
                        // ".
                        sValue = sValue.Substring(i + 3, sValue.Length - i - 3);
                        sValue = sValue.Trim();
                        // Quotes are trimmed before percent signs, so percent signs inside the
                        // quotes are removed as well.
                        sValue = sValue.TrimStart("'".ToCharArray());
                        sValue = sValue.TrimEnd("'".ToCharArray());
                        sValue = sValue.TrimStart("%".ToCharArray());
                        sValue = sValue.TrimEnd("%".ToCharArray());
                    }
                    else
                    {
                        // Only a lowercase " like " is matched; with neither operator present, the
                        // whole cached text is returned unchanged.
                        i = sValue.IndexOf(" like ");
                        if (i >= 0)
                        {
                            sValue = sValue.Substring(i + 6, sValue.Length - i - 6);
                            sValue = sValue.Trim();
                            sValue = sValue.TrimStart("'".ToCharArray());
                            sValue = sValue.TrimEnd("'".ToCharArray());
                            sValue = sValue.TrimStart("%".ToCharArray());
                            sValue = sValue.TrimEnd("%".ToCharArray());
                        }
                    }
                }
                catch { }
            }
            else if (args.Length == 1)
            {
                string sKey = CalcConvert.ToString(args[0]);
                string sTagerItems = Convert.ToString(ContextCache.Cache.CustomCache[GUID + "_TAGGER"]);
                if (sKey != "" && sTagerItems != "")
                {
                    XmlNodeList tagerList = XmlCoder.GetNodeList(sTagerItems, "TAGERITEM");
                    for(int i = 0; i < tagerList.Count; i++)
                    {
                        // TAGERITEM children are read by position, so each item must have at least
                        // four children or indexing throws.
                        string key = tagerList[i].ChildNodes[0].InnerText;
                        string tagerName = tagerList[i].ChildNodes[1].InnerText;
                        string tablename = tagerList[i].ChildNodes[2].InnerText;
                        string tagserGuid = tagerList[i].ChildNodes[3].InnerText;
                        if (key == sKey)
                        {
                            sValue = tablename;
                            // The first item whose key matches wins.
                            break;
                        }
                    }
                }
            }
            return sValue;
        }
    }
}

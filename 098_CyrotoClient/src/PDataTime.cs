/*
 * Holds a single boolean flag, defaulting to true, exposed as both a property and a public field.
 */
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;

namespace Cyroto.Client
{
    public class PDataTime
    {
        public bool BlnFlag
        {
            get { return _BlnFlag; }
            set { _BlnFlag = value; }

        }
        public bool _BlnFlag = true;

    }
}

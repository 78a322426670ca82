/*
 * Sheet function RunTimeSQL returns the text cached under this formula's GUID, ignoring any
 * arguments.
 */
using ContextCache = Cyroto.Common.ContextCache;

namespace Cyroto.Client
{
    public class GetRunTimeSQL : DnsFormular
    {
        public GetRunTimeSQL()
            : base()
        {
        }
        public override string Name
        {
            get { return "RunTimeSQL"; }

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
            string RunTimeSQL = "";
            try
            {
                // A missing cache entry throws on ToString and is caught, leaving an empty result.
                RunTimeSQL = ContextCache.Cache.CustomCache[GUID].ToString();
            }
            catch { }

            return RunTimeSQL;
        }
    }
}

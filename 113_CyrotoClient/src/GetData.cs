/*
 * Exposes the Compute evaluation under the sheet function name GetData, inheriting its behaviour
 * unchanged.
 */
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using Cyroto.Common.ContextCache;
using Cyroto.Services;

namespace Cyroto.Client
{
    public class GetData : Compute
    {
        public override string Name
        {
            get { return "GetData"; }
        }
    }
}

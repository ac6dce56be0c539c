// Stand-in for Crystal Reports: the CrystalDecisions.ReportSource types the cached report classes
// implement and use.
using System;

namespace CrystalDecisions.ReportSource
{
    /// <summary>
    /// A report the viewer can cache; SE's cached report classes implement it, and nothing calls
    /// its members.
    /// </summary>
    public interface ICachedReport
    {
    }

    /// <summary>
    /// Constants of the report cache.
    /// </summary>
    public static class CachedReportConstants
    {
        /// <summary>
        /// Default time a cached report is kept.
        /// </summary>
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromMinutes(10);
    }

    /// <summary>
    /// The request a cache key is made for; the code passes it on without reading it.
    /// </summary>
    public class RequestContext
    {
    }
}

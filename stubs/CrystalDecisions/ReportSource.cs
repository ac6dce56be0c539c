// Stand-in for Crystal Reports: the CrystalDecisions.ReportSource types the cached report classes
// implement and use.
using System;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.ReportSource
{
    /// <summary>
    /// A report the viewer can cache: the viewer renders the ReportDocument that CreateReport
    /// gives.
    /// </summary>
    public interface ICachedReport
    {
        bool IsCacheable { get; set; }

        bool ShareDBLogonInfo { get; set; }

        TimeSpan CacheTimeOut { get; set; }

        ReportDocument CreateReport();

        string GetCustomizedCacheKey(RequestContext request);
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

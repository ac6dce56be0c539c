/*
 * Supplies crMulSupplierSummation to Crystal Reports' report caching through ICachedReport.
 * CreateReport builds a new report instance sited on this component. The other members return
 * fixed answers: no customised cache key, cacheable, database logon not shared, and the library's
 * default timeout. Their setters discard what is assigned.
 */
namespace SE.ReportCenter
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;

    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedcrMulSupplierSummation : Component, ICachedReport
    {
        public CachedcrMulSupplierSummation()
        {
        }

        public virtual ReportDocument CreateReport()
        {
            // A new report object is created per call and given this component's Site, so it
            // shares the same container.
            crMulSupplierSummation summation = new crMulSupplierSummation();
            summation.Site = base.Site;
            return summation;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // Returning null supplies no customised cache key.
            string str = null;
            return str;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                return true;
            }
            // Empty setter: assignments are ignored and the getter always answers true; the other
            // two properties below behave the same way.
            set
            {
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }
    }
}

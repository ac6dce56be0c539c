/*
 * Hands a Crystal Reports viewer a cacheable crHistoryDetail. CreateReport builds a new report
 * each call and gives it this component's Site. The fixed properties report the report as
 * cacheable, without shared database logon info, with a timeout of
 * CachedReportConstants.DEFAULT_TIMEOUT.
 */
namespace SE.ReportCenter
{
    using System;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    using System.Web.UI.WebControls;
    using System.Drawing;
    using System.ComponentModel;

    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedcrHistoryDetail : System.ComponentModel.Component, ICachedReport
    {
        
        public CachedcrHistoryDetail()
        {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                return true;
            }
            // The setter is empty, so any assignment is ignored and the getter's fixed value
            // always applies.
            set
            {
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.TimeSpan CacheTimeOut
        {
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }
        
        public virtual ReportDocument CreateReport()
        {
            crHistoryDetail rpt = new crHistoryDetail();
            // Copying Site places the new report in the same component container as this wrapper.
            rpt.Site = this.Site;
            return rpt;
        }
        
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // The key is always null, so no part of the request is added to distinguish cached
            // copies of this report.
            string key = null;
  
            return key;
        }
    }
}

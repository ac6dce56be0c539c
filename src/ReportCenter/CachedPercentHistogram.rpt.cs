/*
 * Exposes the PercentHistogram report to the Crystal Reports viewer as a cacheable report source.
 * The viewer reads the caching settings from the properties and calls CreateReport whenever it
 * needs a new report instance. Each instance gets this component's Site. Every property returns a
 * fixed value, and its setter throws away anything assigned to it.
 */
namespace SE.ReportCenter {
    using System;
    using CrystalDecisions.Shared;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.CrystalReports.Engine;
    
    
    /// <summary>
    ///     仅用于 Crystal Reports 的强类型 ReportDocument 类。
    ///     此文件实际上是为 Crystal Report Viewer 服务的报表类缓存部分类。
    ///     在修改报表内容时修改此类可能会导致“获取/操作”接口无效。
    /// </summary>
    [global::System.Drawing.ToolboxBitmapAttribute(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedPercentHistogram : global::System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport {
        
        public CachedPercentHistogram() {
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable {
            // Always true, so the viewer may cache the report that CreateReport produces.
            get {
                return true;
            }
            set {
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo {
            // Always false, so database logon information is not shared through the cache.
            get {
                return false;
            }
            set {
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual global::System.TimeSpan CacheTimeOut {
            // The timeout comes from the shared CachedReportConstants value rather than from a
            // per-report setting.
            get {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set {
            }
        }
        
        /// <summary>
        /// Creates a new PercentHistogram on each call and copies this component's Site onto it, so
        /// the report runs in the same designer or container context.
        /// </summary>
        public virtual ReportDocument CreateReport() {
            global::SE.ReportCenter.PercentHistogram rpt = new global::SE.ReportCenter.PercentHistogram();
            rpt.Site = base.Site;
            return rpt;
        }
        
        /// <summary>
        /// Always returns null, because no part of the request is used to build a cache key.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request) {
            string key = null;
            return key;
        }
    }
}

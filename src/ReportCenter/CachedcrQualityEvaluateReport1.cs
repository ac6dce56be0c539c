/*
 * Lets the Crystal Reports cache build crQualityEvaluateReport1 on demand. CreateReport makes a
 * new instance that carries this component's Site, and the report is marked cacheable, uses the
 * default timeout and does not share logon info. Every setter ignores its value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;

namespace SE.ReportCenter
{
	[ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
	public  class CachedcrQualityEvaluateReport1 : Component, ICachedReport
	{
		public CachedcrQualityEvaluateReport1()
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
			set {}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual bool ShareDBLogonInfo
		{
			get
			{
				return false;
			}
			set{}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.TimeSpan CacheTimeOut
		{
			get
			{
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set{}
		}

		public virtual ReportDocument CreateReport()
		{
			crQualityEvaluateReport1 rpt = new crQualityEvaluateReport1();

			rpt.Site = this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// No customized cache key is produced; null is returned for every request.
			string key = null;

			return key;
		}
	}
}

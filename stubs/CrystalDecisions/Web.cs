// Stand-in for Crystal Reports: the CrystalDecisions.Web controls. The viewer renders its report
// as a plain HTML table (see ReportRenderer); the toolbar and navigation settings are accepted from
// markup and have no effect.
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;

namespace CrystalDecisions.Web
{
    /// <summary>
    /// Shows a report: ReportSource (a ReportDocument, an ICachedReport whose CreateReport gives
    /// one, or a .rpt path) or else the CrystalReportSource named by ReportSourceID. Height and
    /// Width size the surrounding div.
    /// </summary>
    [ToolboxData("<{0}:CrystalReportViewer runat=server></{0}:CrystalReportViewer>")]
    public class CrystalReportViewer : WebControl
    {
        /// <summary>
        /// The report to show; kept for the current request only.
        /// </summary>
        [Browsable(false)]
        public object ReportSource { get; set; }

        /// <summary>
        /// ID of a CrystalReportSource in the same naming container, used when ReportSource is
        /// not set.
        /// </summary>
        public string ReportSourceID { get; set; }

        #region Settings without effect

        public bool AutoDataBind { get; set; }

        public bool BestFitPage { get; set; }

        public bool DisplayGroupTree { get; set; }

        public bool DisplayPage { get; set; }

        public bool DisplayToolbar { get; set; }

        public bool EnableDatabaseLogonPrompt { get; set; }

        public bool EnableDrillDown { get; set; }

        public bool EnableParameterPrompt { get; set; }

        public bool HasCrystalLogo { get; set; }

        public bool HasExportButton { get; set; }

        public bool HasPrintButton { get; set; }

        public bool HasRefreshButton { get; set; }

        public bool HasToggleGroupTreeButton { get; set; }

        public bool ReuseParameterValuesOnRefresh { get; set; }

        public bool SeparatePages { get; set; }

        #endregion

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            ReportDocument report = GetReport();
            if (report != null)
            {
                writer.Write(ReportRenderer.ToHtml(report));
            }
        }

        private ReportDocument GetReport()
        {
            object source = ReportSource;
            if (source == null && !string.IsNullOrEmpty(ReportSourceID))
            {
                Control container = NamingContainer ?? Page;
                CrystalReportSource reportSource = container == null ? null : container.FindControl(ReportSourceID) as CrystalReportSource;
                if (reportSource != null)
                {
                    source = reportSource.ReportDocument;
                }
            }
            if (source is ICachedReport)
            {
                return ((ICachedReport)source).CreateReport();
            }
            if (source is string)
            {
                return new ReportDocument { FileName = (string)source };
            }
            return source as ReportDocument;
        }
    }

    /// <summary>
    /// A report named in markup: &lt;CR:CrystalReportSource&gt;&lt;Report FileName="x.rpt" /&gt;.
    /// Renders nothing itself.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class CrystalReportSource : Control
    {
        private Report _report = new Report();
        private ReportDocument _reportDocument;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Report Report
        {
            get { return _report; }
            set { _report = value; }
        }

        /// <summary>
        /// The report named by Report.FileName (made on first use).
        /// </summary>
        [Browsable(false)]
        public ReportDocument ReportDocument
        {
            get
            {
                if (_reportDocument == null)
                {
                    _reportDocument = new ReportDocument { FileName = _report.FileName };
                }
                return _reportDocument;
            }
        }
    }

    /// <summary>
    /// The report a CrystalReportSource names.
    /// </summary>
    public class Report
    {
        public string FileName { get; set; }
    }
}

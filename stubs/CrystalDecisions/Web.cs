// Stand-in for Crystal Reports: the CrystalDecisions.Web controls. The viewer renders its report
// as a plain HTML table (see ReportRenderer); the two settings the markup sets have no effect.
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Web
{
    /// <summary>
    /// Shows a report: ReportSource, a ReportDocument. Height and Width size the surrounding div.
    /// </summary>
    [ToolboxData("<{0}:CrystalReportViewer runat=server></{0}:CrystalReportViewer>")]
    public class CrystalReportViewer : WebControl
    {
        /// <summary>
        /// The report to show; kept for the current request only.
        /// </summary>
        [Browsable(false)]
        public object ReportSource { get; set; }

        #region Settings without effect

        public bool AutoDataBind { get; set; }

        public bool DisplayGroupTree { get; set; }

        #endregion

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            ReportDocument report = ReportSource as ReportDocument;
            if (report != null)
            {
                writer.Write(ReportRenderer.ToHtml(report));
            }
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

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Report Report
        {
            get { return _report; }
            set { _report = value; }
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

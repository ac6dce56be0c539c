/*
 * Shows one supplier's evaluation detail for a given year and month in a Crystal report viewer.
 * Supplier, year and month come from the request and are copied into view state and session. They
 * are passed to the business layer for the report's data table, which is bound to a new
 * crHistoryDetail on every load, postbacks included.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLogic.ReportCenter;
using CleverSoft.SOA.Infrastructure.ReportCenter;
using CrystalDecisions.Web;
using Utility;

namespace SE.ReportCenter
{
    public class HistoryDetail : System.Web.UI.Page
    {
        protected SmartImageButton imgView;
        protected CrystalReportSource CrystalReportSource1;
        protected CrystalReportViewer CrystalReportViewer1;
        protected FormView FormView1;
        protected ObjectDataSource objHistoryDetail;

        protected string sSupplierID
        {
            get
            {
                return (string)this.ViewState["sSupplierID"];
            }
            set
            {
                this.ViewState["sSupplierID"] = value;
            }
        }

        /// <summary>
        /// Reading this before Page_Load stores a value throws, because unboxing null fails.
        /// </summary>
        protected int EYear
        {
            get
            {
                return (int)this.ViewState["EYear"];
            }
            set
            {
                this.ViewState["EYear"] = value;
            }
        }

        protected int EMonth
        {
            get
            {
                return (int)this.ViewState["EMonth"];
            }
            set
            {
                this.ViewState["EMonth"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // With an empty query string the user is sent to Quality Evaluation Report.aspx;
            // Redirect ends the response, so the parsing below does not run.
            if (Request.QueryString.Count < 1)
            {
                Response.Redirect("Quality Evaluation Report.aspx");
            }

            // Request[...] searches the query string, form, cookies and server variables. A
            // missing key makes ToString throw, and a non-numeric Year or Month makes int.Parse
            // throw FormatException.
            sSupplierID = Request["SupplierID"].ToString();
            EYear = int.Parse(Request["Year"].ToString());
            EMonth = int.Parse(Request["Month"].ToString());
            Session["sSupplierID"] = sSupplierID;
            Session["Year"] = EYear;
            Session["Month"] = EMonth;

            BusinessLogic.ReportCenter.QualityEvaluationReportBLL historyBLL = new BusinessLogic.ReportCenter.QualityEvaluationReportBLL();
            DataTable cakeData = new DataTable();
            cakeData = historyBLL.TGetCakeData(sSupplierID, EYear, EMonth);
            crHistoryDetail cakeReport = new crHistoryDetail();
            cakeReport.SetDataSource(cakeData);
            CrystalReportViewer1.ReportSource = cakeReport;
            CrystalReportViewer1.DataBind();
        }

        /// <summary>
        /// The report is released once the viewer has rendered it; each load creates a new one.
        /// </summary>
        protected void Page_Unload(object sender, EventArgs e)
        {
            IDisposable report = CrystalReportViewer1.ReportSource as IDisposable;
            if (report != null)
            {
                report.Dispose();
            }
        }
    }
}

/*
 * Shows the multi-supplier summation report for a supplier, a group and a year/month range taken
 * from the request. Page_Load runs on every request, postbacks included. It copies the request
 * values into view-state properties and asks QualityEvaluationReportBLL.TGet for a table. When the
 * table is null or empty it shows Panel1. Otherwise it binds a new crMulSupplierSummation filled
 * with that table to the viewer. Page_Unload disposes that report after rendering.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CrystalDecisions.CrystalReports.ViewerObjectModel;

namespace SE.ReportCenter
{
    public class SummationHistory : System.Web.UI.Page
    {
        protected Panel Panel1;
        protected Label lblMessage;
        protected CrystalDecisions.Web.CrystalReportSource CrystalReportSource1;
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer1;

        #region ViewState
        /// <summary>
        /// Resource text compared with the incoming SupplierID; an exact match sends a null
        /// supplier to TGet.
        /// </summary>
        private string con0 = Resources.SEResource.CSRI0005.ToString();
        protected string sGroupID
        {
            get { return (string)ViewState["sGroupID"]; }
            set { ViewState["sGroupID"] = value; }
        }
        protected string sSupplierID
        {
            get { return (string)ViewState["sSupplierID"]; }
            set { ViewState["sSupplierID"] = value; }
        }
        protected int Year1
        {
            // Unboxing cast: reading before Page_Load has set the value throws, because the
            // view-state entry is null; the other int properties behave the same way.
            get { return (int)ViewState["Year1"]; }
            set { ViewState["Year1"] = value; }
        }
        protected int Month1
        {
            get { return (int)ViewState["Month1"]; }
            set { ViewState["Month1"] = value; }
        }
        protected int Year2
        {
            get { return (int)ViewState["Year2"]; }
            set { ViewState["Year2"] = value; }
        }
        protected int Month2
        {
            get { return (int)ViewState["Month2"]; }
            set { ViewState["Month2"] = value; }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no query string at all the user is sent back to the report page;
            // Response.Redirect(url) ends the response, so the parsing below does not run.
            if (Request.QueryString.Count < 1)
            {
                Response.Redirect("Quality Evaluation Report.aspx");
            }

            sSupplierID = Request["SupplierID"].ToString();
            // Request[...] searches query string, form, cookies and server variables; a missing or
            // non-numeric value throws here.
            Year1 = int.Parse(Request["Year1"].ToString());
            Month1 = int.Parse(Request["Month1"].ToString());
            Year2 = int.Parse(Request["Year2"].ToString());
            Month2 = int.Parse(Request["Month2"].ToString());
            // GroupID is read from the query string alone, unlike the values above.
            sGroupID = Request.QueryString["GroupID"].ToString();

            BusinessLogic.ReportCenter.QualityEvaluationReportBLL Obj = new BusinessLogic.ReportCenter.QualityEvaluationReportBLL();
            DataTable summationData = new DataTable();
            string sSupplierID2 = "";
            Guid GroupID = Guid.Empty;

            if (sSupplierID == con0)
            {
                sSupplierID2 = null;
            }
            else
            {
                sSupplierID2 = sSupplierID;
            }
            // "0" leaves Guid.Empty; any other text must be in Guid format or the constructor
            // throws FormatException.
            if (sGroupID != "0")
            {
                GroupID = new Guid(sGroupID);
            }

            // Argument order is both years, then both months, not the order the properties were
            // set.
            summationData = Obj.TGet(GroupID, sSupplierID2, Year1, Year2, Month1, Month2);

            if (summationData == null || summationData.Rows.Count < 1)
            {
                this.Panel1.Visible = true;
            }
            else
            {
                // A new report object on every load; Page_Unload disposes it, so none is kept
                // across requests.
                SE.ReportCenter.crMulSupplierSummation crMulSupplierCrosstab1 = new SE.ReportCenter.crMulSupplierSummation();
                crMulSupplierCrosstab1.SetDataSource(summationData);
                this.CrystalReportViewer1.ReportSource = crMulSupplierCrosstab1;
                this.CrystalReportViewer1.DataBind();
            }
        }

        /// <summary>
        /// The report is released once the viewer has rendered it; each load creates a new one.
        /// </summary>
        protected void Page_Unload(object sender, EventArgs e)
        {
            IDisposable report = this.CrystalReportViewer1.ReportSource as IDisposable;
            if (report != null)
            {
                report.Dispose();
            }
        }
    }
}

using System;
using System.Data;
using System.Web.UI;

namespace SE.QualityEvaluation
{
    /// <summary>
    /// Shows crCakePicture over the score table that EvaluationInfoHistory left in Cache["Cake"]
    /// before redirecting here.
    /// </summary>
    public class CakePicture : System.Web.UI.Page
    {
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer1;

        protected void Page_Load(object sender, EventArgs e)
        {
            crCakePicture report = new crCakePicture();
            report.SetDataSource((DataTable)Cache["Cake"]);
            CrystalReportViewer1.ReportSource = report;
        }
    }
}

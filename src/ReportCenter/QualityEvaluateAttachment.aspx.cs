/*
 * Looks for an uploaded attachment that matches a supplier, year, month and score type. Those
 * values come from the query string. The score type's key name is turned into a label, and the
 * supplier number is resolved to a supplier ID. Files in ~/UploadFiles/ are then searched for a
 * name containing these values. The first match is redirected to; if there is none, the message
 * panel is shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLogic.SupplierManager;
using System.IO;

namespace SE.ReportCenter
{
    public class QualityEvaluateAttachment : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Panel Panel1;
        protected Label lblMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no query parameters the user is sent back to the report page.
            // Response.Redirect(string) ends the response, so the parsing below does not run.
            if (Request.QueryString.Count < 1)
            {
                Response.Redirect("Quality Evaluation Report.aspx");
            }

            string SupplierID = Request.QueryString["SupplierID"].ToString();
            // int.Parse throws if Year or Month is missing or not numeric.
            int iYear = int.Parse(Request.QueryString["Year"].ToString());
            int iMonth =int.Parse( Request.QueryString["Month"].ToString());
            // The score type is the name of the fourth query key, not a value, so the order of
            // parameters in the URL matters.
            string scoreType = Request.QueryString.GetKey(3);
            string score="";
            // A key not listed here leaves score empty. The file search then matches on supplier,
            // year and month only.
            switch(scoreType)
            {
                case "BatchScore":
                    score = "Lot Qualified Rate";
                    break;
                case "PPMScore":
                    score = "0-Hour Defect";
                    break;
                case "SampleScore":
                    score = "Audit Failure Rate";
                    break;
                case "FreezeScore":
                    score = "Block Rate";
                    break;
                case "StoppedScore":
                    score = "Production Stop Time";
                    break;
            }
            

            SupplierManagerBLL sm = new SupplierManagerBLL();
            // SupplierID from the URL is treated as a supplier number. The returned supplier's own
            // SupplierID is what goes into file names.
            CleverSoft.SOA.Infrastructure.Supplier.Supplier supplier = sm.GetSupplierByNo(SupplierID);
            
            string path = "~/UploadFiles/";
            string Dir = Server.MapPath(path);
            bool isDirExist = System.IO.Directory.Exists(Dir);
            int Exsist = -1 ;
            string resultFile = "";

            if (isDirExist == true)
            {
                // Values are joined with no separators and the month is not zero-padded. For
                // example, supplier 12, month 5 and BatchScore give the year digits between "12"
                // and "5Lot Qualified Rate".
                string Countnames = supplier.SupplierID.ToString() + iYear.ToString() + iMonth.ToString() + score;
                string[] FilePaths = Directory.GetFiles(Dir);
                if (FilePaths.Length > 0)
                {
                    for (int i = 0; i < FilePaths.Length; i++)
                    {
                        FileInfo file = new FileInfo(FilePaths[i]);
                        // This is a substring match anywhere in the file name. The first match in
                        // the order GetFiles returns wins.
                        Exsist = file.Name.IndexOf(Countnames);

                        if (Exsist != -1)
                        {
                            resultFile = file.Name;
                            break;
                        }
                    }
                }
            }
                // Exsist stays -1 when the directory is missing, holds no files, or no file name
                // contains the built name.
                if (Exsist != -1)
                {
                    // The redirect goes to the file's virtual path, so the file is served straight
                    // from the upload folder.
                    Response.Redirect(path + resultFile);
                }
                else
                {
                    Panel1.Visible = true; 
                }
            }
        }
}

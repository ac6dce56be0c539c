using System;
using System.Web;
using System.Web.Services;
using System.Configuration;
using System.Data.SqlClient;

namespace SE.QualityEvaluation
{
    /// <summary>
    /// Summary description for ImageHandler
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ImageHandler : System.Web.IHttpHandler
    {

        /// <summary>
        /// Writes the stored UploadImage bytes for the row whose no matches the query string. A
        /// missing row or a NULL column gets the fixed placeholder bytes instead. Any other
        /// exception sets status 500.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            // Get the record no from the querystring
            string no = context.Request.QueryString["no"];

            SqlConnection connection = null;
            try
            {
                // Create a connection object and open it.
                connection = new
                SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ConnectionString);
                connection.Open();

                // Create a command object for the query
                SqlCommand command = new SqlCommand("select UploadImage from S_ItemsEvaluationReportDaoru where no=@no", connection);
                // A null parameter value would leave @no unsent, so a missing query value is sent
                // as an empty string instead.
                command.Parameters.AddWithValue("@no", no ?? string.Empty);

                // Execute the command and obtain a datareader
                SqlDataReader dr = command.ExecuteReader();
                // Read a row
                bool hasRow = dr.Read();


                // Index 0 is UploadImage, the only selected column.
                if (!hasRow || dr[0] == DBNull.Value)
                {
                    byte[] blankImg = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");//空白图片：1x1 透明 GIF
                    context.Response.BinaryWrite(blankImg);
                    context.Response.End();
                }
                else
                {
                    // Get the Image column out
                    byte[] uploadImage = (byte[])dr[0];

                    // Write the binary image data to the output stream
                    context.Response.BinaryWrite(uploadImage);
                    context.Response.End();
                }
                
            }
            // Response.End ends the request with a ThreadAbortException, which is let through
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                System.Console.Write("  " + ex);
                context.Response.StatusCode = 500;
            }
            finally
            {
                // Close the connection
                connection.Close();
                context.Response.End();
            }
        }
        /// <summary>
        /// False makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }
    }
}

/*
 * HTTP handler that writes the UploadImage column of the S_ItemsEvaluationReportDaoru row whose no
 * matches the "no" query value. A null column gets a text message instead of bytes. Both branches
 * end with Response.End, whose ThreadAbortException the catch lets pass without changing the
 * status. Any other exception is logged to the console and turned into status 500. The finally
 * block closes the connection and ends the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Configuration;
using System.Data.SqlClient;

namespace SE.ReportCenter
{
    /// <summary>
    /// ImageHandler 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ImageHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            string strNo = context.Request.QueryString["no"];
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ConnectionString);
                conn.Open();
                SqlCommand comm = new SqlCommand("select UploadImage from S_ItemsEvaluationReportDaoru where no=@no", conn);
                // A missing "no" is sent as an empty string; the value always travels as a
                // parameter, never as part of the SQL text.
                comm.Parameters.AddWithValue("@no", strNo ?? "");
                SqlDataReader dr = comm.ExecuteReader();
                // The result of Read is not checked: when no row matches, dr[0] throws because no
                // data is present, and the catch answers with status 500.
                dr.Read();
                if (dr[0] == DBNull.Value)
                {
                    context.Response.Write("暂无图片");
                    context.Response.End();
                }
                else
                {
                    // The column's bytes are written as they are; no content type is set here.
                    byte[] mbyte = (byte[])dr[0];
                    context.Response.BinaryWrite(mbyte);
                    context.Response.End();
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the console and answered with status 500; the
                // ThreadAbortException of Response.End is no error.
                System.Console.Write("  " + ex);
                if (!(ex is System.Threading.ThreadAbortException))
                {
                    context.Response.StatusCode = 500;
                }
            }
            finally
            {
                conn.Close();
                context.Response.End();
            }
        }

        public bool IsReusable
        {
            get
            {
                // False, so ASP.NET does not reuse this instance and creates a new one for each
                // request.
                return false;
            }
        }
    }
}

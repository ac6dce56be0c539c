// Stand-in for the maker's SSO client library: the handler at the SynUrl address (SsoSection.SynUrl).
// The sign-in service sends the browser here with the signed-in user's ID (uid) and the return
// address (ru). Register it in Web.config, e.g. for path "SsoSyn.axd":
//   <add verb="*" path="SsoSyn.axd" type="CleverSoft.Web.Util.SsoSynHandler, CleverSoft" />
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace CleverSoft.Web.Util
{
    /// <summary>
    /// Signs in the user the sign-in service names: checks the user exists in UserInfo, sets the
    /// forms authentication cookie and Session["UserID"] / Session["UserName"], then redirects to ru.
    /// An empty or unknown user ID goes back to the sign-in service with err=1.
    /// </summary>
    public class SsoSynHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            string userId = (request.QueryString["uid"] ?? "").Trim();
            string returnUrl = LocalReturnUrl(request, request.QueryString["ru"]);

            string userName = null;
            if (userId != "")
            {
                userName = FindUser(ref userId);
            }
            if (userName == null)
            {
                // Unknown user: back to the sign-in page, which shows the error.
                SsoSection ssoSection = (SsoSection)ConfigurationManager.GetSection("sso");
                string synUrl = "http://" + request.Url.Authority + request.Path;
                context.Response.Redirect(string.Format("{0}?sn={1}&ru={2}&su={3}&err=1", ssoSection.SsoUrl,
                    HttpUtility.UrlEncode(ssoSection.SysNo), HttpUtility.UrlEncode(returnUrl), HttpUtility.UrlEncode(synUrl)), false);
                return;
            }

            FormsAuthentication.SetAuthCookie(userId, false);
            context.Session["UserID"] = userId;
            context.Session["UserName"] = userName;
            context.Response.Redirect(returnUrl, false);
        }

        /// <summary>
        /// Looks the user up in UserInfo; returns the user name (never null for a known user) and
        /// sets userId to the stored spelling, or returns null for an unknown user.
        /// </summary>
        private static string FindUser(ref string userId)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ConnectionString;
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand("SELECT UserID, UserName FROM UserInfo WHERE UserID = @UserID", connection))
            {
                command.Parameters.AddWithValue("@UserID", userId);
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        return null;
                    }
                    userId = Convert.ToString(reader["UserID"]);
                    return Convert.ToString(reader["UserName"]);
                }
            }
        }

        /// <summary>
        /// The return address if it is on this site, else the application root (no open redirect).
        /// </summary>
        private static string LocalReturnUrl(HttpRequest request, string returnUrl)
        {
            Uri uri;
            if (!string.IsNullOrEmpty(returnUrl)
                && Uri.TryCreate(returnUrl, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && string.Equals(uri.Authority, request.Url.Authority, StringComparison.OrdinalIgnoreCase)
                && string.IsNullOrEmpty(uri.UserInfo))
            {
                return uri.AbsoluteUri;
            }
            return "http://" + request.Url.Authority + request.ApplicationPath;
        }
    }
}

/*
 * Master page for modal pages. It turns async postback errors into a message for the client and
 * lets the user mail an error report. The error handler saves the exception in session state
 * through the ex property. The send button later reads it, builds the report text with WriteError,
 * and mails it from the admin account's address to the SupportEmail setting. It then clears the
 * stored exception.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Utility.Tools;
using BusinessLogic.UserManager;
using DataAccess.UserManager;


namespace SE
{
    public partial class Modal : System.Web.UI.MasterPage
    {
        /// <summary>
        /// The session's last async postback error, which the error report sends.
        /// </summary>
        private Exception ex { get { return (Exception)Session["ModalException"]; } set { Session["ModalException"] = value; } }

        /// <summary>
        /// Empty; the page needs no setup on load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
              
        }

        protected void ModalScriptManager_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
        {
            // Saved before the message is chosen, so the report button can send the full exception
            // even though the client sees only its message.
            ex = e.Exception;
            // Only an exception whose type is exactly Exception, not a subclass, passes. Pages
            // throw these with a resource message for the user, as JobTitleManager does, and that
            // message is shown as it is.
            if (e.Exception.GetType() == typeof(Exception))
            {
                this.ModalScriptManager.AsyncPostBackErrorMessage = e.Exception.Message;
            }
            else
            {
                this.ModalScriptManager.AsyncPostBackErrorMessage = Resources.SEResource.CSCW0019;
                
                // For every other type the innermost exception's message is what the client
                // receives.
                this.ModalScriptManager.AsyncPostBackErrorMessage = e.Exception.GetBaseException().Message;
            }
        }

        protected void imgSender_Click(object sender, EventArgs e)
        {
            Exception ReportEx = ex;
            // Without a SupportEmail setting nothing is sent, but the stored exception is still
            // cleared at the end.
            if (ConfigurationManager.AppSettings["SupportEmail"] != null)
            {
                string toEmail = ConfigurationManager.AppSettings["SupportEmail"].ToString();
                UserInfoManagerBLL userBLL = new UserInfoManagerBLL();
                UserManagerDAL.UserInfoDataTable t = userBLL.GetUserByID("admin");
                // When the admin user is missing or has no e-mail, the throw skips the clearing
                // below, so the exception stays in session for a later attempt.
                if (t.Count == 0 || t[0].Email == "" || t[0].Email == null)
                {
                    throw new Exception("admin账号不存在或者邮件为空");
                }
                else
                {
                    string fromEmail = t[0].Email.ToString();
                    string fromDisplayName="TALDENO_SE";
                    WriteError We = new WriteError(ex, this.Page.Title);
                    string errorContext = We.ErrorInfo(LogType.Email);
                    using (MailService mail = new MailService())
                    {
                        // Send failures are swallowed, so the user gets no sign of them and the
                        // stored exception is cleared anyway.
                        try
                        {
                            mail.SendMail(fromEmail, fromDisplayName, toEmail, "Error Report", errorContext);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // Clears the report so that a second click does not resend the same error.
            ex = null;
        }
    }
}

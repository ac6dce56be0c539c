/*
 * Shows an error captured elsewhere in the site and lets the user mail a report of it. On first
 * load, Page_Load looks up the "err" request value in the shared ErrorDictionary. It shows the
 * innermost message of that exception, keeps the exception in session and removes the entry. A
 * later click on btnSendError_Click reads that session value, formats it through WriteError and
 * mails it using the admin account's address and the SupportEmail setting, then clears it.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Net.Mail;
using SE.UserManager;

namespace SE
{
    public class ErrorMessage : System.Web.UI.Page
    {
        /// <summary>
        /// Kept in session so the exception survives from the first GET to the send-button
        /// postback. It stays null when Page_Load finds no matching entry.
        /// </summary>
        private Exception ex1 { get { return (Exception)Session["ErrorMessageException"]; } set { Session["ErrorMessageException"] = value; } }
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblDetailError;
        protected System.Web.UI.WebControls.Button btnClose;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.Button btnSendError;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack) 
            {
                // 支持_退回错误信息，本要求，修改按照IIS.NET的模式，
                // 改为网站本身捕获错误信息的模式，以便能够获取错误信息。
                // The entry is taken once: shown again, or without err, the page shows no error.
                // Application_Error adds entries under the same lock.
                string ret = Request.Params["err"];
                lock (ErrorDictionary.ErrorDic)
                {
                    // A missing err value and an unknown key are handled alike: the label keeps
                    // its markup text and ex1 is left as it was.
                    if (ret == null || !ErrorDictionary.ErrorDic.ContainsKey(ret))
                    {
                        return;
                    }
                    // GetBaseException follows InnerException to the innermost exception, so a
                    // wrapping exception shows the message of its root cause.
                    string msg = ErrorDictionary.ErrorDic[ret].GetBaseException().Message;
                    ex1 = ErrorDictionary.ErrorDic[ret];
                    lblDetailError.Text = msg;
                    ErrorDictionary.ErrorDic.Remove(ret);
                }
            }

        }
        protected void btnSendError_Click(object sender, EventArgs e)
        {
            Exception ex = ex1;
            //send error to superuser division's email address and system's email.
            if (System.Configuration.ConfigurationManager.AppSettings["SupportEmail"] != null)
            {
                string suport_email = System.Configuration.ConfigurationManager.AppSettings["SupportEmail"].ToString();
                BusinessLogic.UserManager.UserInfoManagerBLL bllMember = new BusinessLogic.UserManager.UserInfoManagerBLL();
                // The admin report goes to the user whose ID is "admin". No row, or an empty or
                // null Email on that row, leads to the throw below instead of a send.
                DataAccess.UserManager.UserManagerDAL.UserInfoDataTable userditable = bllMember.GetUserByID("admin");
                if (userditable.Count > 0 && userditable[0].Email != "" && userditable[0].Email != null)
                {
                    string supuserEmail = userditable[0].Email.ToString();
                    string supname = "TALDENO_SE";
                    // ex is null here when Page_Load found no entry or an earlier click already
                    // cleared it.
                    Utility.Tools.WriteError writeError = new Utility.Tools.WriteError(ex);
                    string str = writeError.ErrorInfo(Utility.Tools.LogType.ErrorLog);

                    using (MailService ms = new MailService())
                    {
                        try
                        {
                            // Arguments follow the order TestEmail names as sender, display name
                            // and recipient, so the admin address fills the sender slot and
                            // SupportEmail the recipient slot.
                            ms.SendMail(supuserEmail, supname, suport_email, "Error Report", str);
                        }
                        catch (Exception err)
                        {
                            // A send failure replaces the shown error text instead of propagating,
                            // and ex1 is still cleared afterwards.
                            lblDetailError.Text = err.Message;
                        }
                    }
                }
                else
                {
                    // This throw is outside any try, so a missing admin row or email fails this
                    // postback and leaves ex1 set for another attempt.
                    throw new Exception("admin账号不存在或者邮件为空");
                }
            }
            ex1 = null;
        }
    }
}

/*
 * Frames the content pages. On first load it shows the signed-in user and the online count. When
 * an UpdatePanel postback throws, MasterScriptManager_AsyncPostBackError keeps the exception in
 * session and chooses the message sent to the browser; imgSender_Click later mails that stored
 * exception and clears it. ibtnLogout_Click clears the session, expires the visitInfo cookie and
 * redirects to LogOut.aspx.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using FreeTextBoxControls;

namespace SE
{
    public class MasterPage : System.Web.UI.MasterPage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager MasterScriptManager;
        protected Utility.SmartImageButton ibtnHome;
        protected Utility.SmartImageButton ibtnChangePWD;
        protected Utility.SmartImageButton ibtnLogout;
        protected System.Web.UI.WebControls.Menu Menu1;
        protected System.Web.UI.WebControls.Label lblWelcome;
        protected System.Web.UI.WebControls.Label lblOnline;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.Button imgSender;
        protected System.Web.UI.WebControls.HiddenField HiddenField1;
        protected System.Web.UI.UpdateProgress UpdateProgress1;

        /// <summary>
        /// This uses a different session key from ErrorMessage, so the two reporting paths never
        /// overwrite each other's exception. It holds only the most recent async error.
        /// </summary>
        private Exception ex { get { return (Exception)Session["MasterPageException"]; } set { Session["MasterPageException"] = value; } }
        /// <summary>
        /// Page_Load加载事件
        /// 1.添加显示登录者信息
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

          
            // No-cache makes the browser request each page again instead of reusing a stored copy,
            // for example on back navigation after logout.
            Context.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

            if (!Page.IsPostBack)
            {
                //添加登录者信息
                if (Session["UserName"] != null && Session["UserName"].ToString().Trim() != "")
                {
                    lblWelcome.Text = "Welcome: " + Session["UserName"].ToString();
                }
                // Application["Online"] must already be set; a null entry makes this line throw on
                // every first load.
                lblOnline.Text = "Current online: " + Application["Online"].ToString();
            }
        }

        /// <summary>
        /// Ajax事件后发生异常
        /// </summary>
        protected void MasterScriptManager_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
        {
            ex = e.Exception;
            // This is an exact type test, not an is check. A plain Exception, such as new
            // Exception(SEResource.CSCW0017) from a delete handler, shows its own text. Any
            // subclass, for example one wrapping a database error, shows its innermost exception's
            // message instead.
            if (e.Exception.GetType() == typeof(Exception))
            {
                MasterScriptManager.AsyncPostBackErrorMessage = e.Exception.Message;
            }
            else
            {
                MasterScriptManager.AsyncPostBackErrorMessage = e.Exception.GetBaseException().Message;
            }
        }
        protected void ibtnLogout_Click(object sender, ImageClickEventArgs e)
        {
            // Clear removes every session item, including UserName and the stored exception, while
            // the session itself stays.
            Session.Clear();


            //检查cookies是否有未登录之前的访问历史记录
            if (Request.Cookies["visitInfo"] != null)
            {
                //Cookie失效
                HttpCookie aCookie = new HttpCookie("visitInfo");
                // Sending a same-named cookie dated yesterday tells the browser to delete it; no
                // value is needed.
                aCookie.Expires = DateTime.Now.AddDays(-1);
                Response.Cookies.Add(aCookie);
            }

            string loginUrl = VirtualPathUtility.ToAbsolute("~/LogOut.aspx");
            Response.Redirect(loginUrl);
        }

        protected void imgSender_Click(object sender, EventArgs e)
        {
            Exception ex = this.ex;
            try
            {
                //send error to superuser division's email address and system's email.
                if (System.Configuration.ConfigurationManager.AppSettings["SupportEmail"] != null)
                {
                    string suport_email = System.Configuration.ConfigurationManager.AppSettings["SupportEmail"].ToString();

                    BusinessLogic.UserManager.UserInfoManagerBLL bllMember = new BusinessLogic.UserManager.UserInfoManagerBLL();
                    DataAccess.UserManager.UserManagerDAL.UserInfoDataTable userditable = bllMember.GetUserByID("admin");
                    if (userditable.Count > 0 && userditable[0].Email != "" && userditable[0].Email != null)
                    {
                        string supuserEmail = userditable[0].Email.ToString();
                        string supname = "TALDENO_SE";
                        // Unlike ErrorMessage, the page title is passed along with the exception,
                        // so the report shows which page failed.
                        Utility.Tools.WriteError writeError = new Utility.Tools.WriteError(ex, this.Page.Title);
                        string str = writeError.ErrorInfo(Utility.Tools.LogType.ErrorLog);

                        using (MailService ms = new MailService())
                        {
                            try
                            {
                                ms.SendMail(supuserEmail, supname, suport_email, "Error Report", str);
                            }
                            catch
                            { }
                        }
                    }
                    else
                    {
                        throw new Exception("admin账号不存在或者邮件为空");
                    }
                }
            }
            catch
            { }

            // The stored exception is cleared after every click, whether or not a mail went out,
            // so the next async error starts from an empty slot.
            this.ex = null;
        }
    }
}

/*
 * Sends a test mail through MailService using the sender, recipient, subject and body typed on the
 * page, with the display name fixed as "EmailTest". Nothing is sent unless every validator on the
 * page passes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SE
{
    public class TestEmail : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox FromText;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator revEmail;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox ToText;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvEmail2;
        protected System.Web.UI.WebControls.RegularExpressionValidator revEmail2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox SubjectText;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvSubject;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox BodyText;
        protected System.Web.UI.WebControls.Button btTest;
        protected AjaxControlToolkit.ValidatorCalloutExtender ValidatorCalloutExtender1;
        protected AjaxControlToolkit.ValidatorCalloutExtender ValidatorCalloutExtender2;
        protected AjaxControlToolkit.ValidatorCalloutExtender ValidatorCalloutExtender3;
        protected AjaxControlToolkit.ValidatorCalloutExtender ValidatorCalloutExtender4;
        protected AjaxControlToolkit.ValidatorCalloutExtender ValidatorCalloutExtender5;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void btTest_Click(object sender, EventArgs e)
        {
            // The server re-checks the validators, since clients without script post the form
            // unchecked.
            if (!Page.IsValid)
            {
                return;
            }
            MailService ms = new MailService();
            string sUserName = "EmailTest";
            //邮件发送方email地址
            string sFrom = FromText.Text;
            //邮件接收方email地址
            string sTo = ToText.Text;
            //邮件标题
            string sSubject = SubjectText.Text;
            //邮件内容
            string sBody = BodyText.Text;
            // Arguments are sender, display name, recipient, subject and body. Send errors are not
            // caught here, so a failure ends the request with an error.
            ms.SendMail(sFrom, sUserName, sTo, sSubject, sBody);
        }
    }
}

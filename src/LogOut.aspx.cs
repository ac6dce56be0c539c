/*
 * Serves as the page reached after sign-out; it only emits a script that tries to close the
 * browser window. The MasterPage logout handler clears the session and redirects here.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

namespace SE
{
    public class LogOut : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            #region close firefox window
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' type='text/javascript'>");
            // Clearing opener and reopening the current window as _self makes the window count as
            // script-opened, which some browsers require before window.close() takes effect.
            sb.Append("window.opener=null;");
            sb.Append("window.open('','_self');");
            sb.Append("window.close();");
            sb.Append("</script>");
            // Registering under the type and key pair adds the block only once per request,
            // however often this runs.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "CloseBrowser", sb.ToString());
            #endregion
        }
    }
}

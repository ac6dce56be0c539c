/*
 * Page whose code-behind only declares the edit and password buttons, labels, a person-info form
 * view and its data source; Page_Load is empty, so the code-behind adds no behaviour of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SE.UserManager
{
    public class PIM : System.Web.UI.Page
    {
        protected Utility.SmartImageButton imgEdit;
        protected Utility.SmartImageButton ibtnChangePwd;
        protected Label lblList1;
        protected Label lblFunction;
        protected FormView fvPersonInfo;
        protected ObjectDataSource odsPersonInfo;

        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
     }
}

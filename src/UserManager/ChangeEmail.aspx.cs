/*
 * Lets the signed-in user replace their own email address. After server-side validation passes,
 * the new address and Session["UserID"] go to UserInfoManagerBLL.ChangeEmail. The page then shows
 * a success text and empties the input box.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;
using System.Data.OleDb;

using BusinessLogic.UserManager;

using DataAccess.UserManager;
using UserManagerDALTableAdapters;
using Resources;
using DataAccess.SupplierManager;
using Microsoft.Office.Interop.Word;

namespace SE.UserManager
{
    public class ChangeEmail : System.Web.UI.Page
    {
        protected Utility.SmartImageButton ibtnView;
        protected Utility.SmartImageButton imgEdit;
        protected System.Web.UI.WebControls.Label lblList1;
        protected System.Web.UI.WebControls.Label lblList2;
        protected System.Web.UI.WebControls.Panel pnlChangeEmail;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.Label lblNewEmail;
        protected System.Web.UI.WebControls.TextBox txtNewEmail;
        protected System.Web.UI.WebControls.Label lblStar;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvNewEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator revNewEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator revEmail0;
        protected AjaxControlToolkit.ValidatorCalloutExtender vcerfvNewEmail;
        protected AjaxControlToolkit.ValidatorCalloutExtender vcerevEmail0;
        protected AjaxControlToolkit.ValidatorCalloutExtender vcerevNewEmail;
        protected System.Web.UI.WebControls.Button btnUpdateEmail;
        protected System.Web.UI.WebControls.Label lblMessage;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnUpdateEmail_Click(object sender, EventArgs e)
        {
            //服务器端也检查验证控件（不执行脚本的客户端照原样提交）
            if (!Page.IsValid)
            {
                return;
            }
            UserInfoManagerBLL bllMember = new UserInfoManagerBLL();
            // Session["UserID"] must be set; if it is null, ToString throws before any update
            // happens.
            bllMember.ChangeEmail(txtNewEmail.Text, Session["UserID"].ToString());
            //邮箱修改成功！
            lblMessage.Text = SEResource.CSUW0011;
            // Emptying the box means a second click without new input is stopped by the
            // required-field validator.
            txtNewEmail.Text = "";
        }


    }
}

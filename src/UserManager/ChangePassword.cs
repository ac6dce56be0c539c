/*
 * Changes the signed-in user's password. The button handler re-checks the page validators and
 * confirms the old password for the user ID held in session. It then stores the new password,
 * clears all three boxes and shows a resource message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Resources;
using BusinessLogic.SupplierManager;
using BusinessLogic.UserManager;
using AjaxControlToolkit;
using Utility;


namespace SE.UserManager
{
    public class ChangePassword : System.Web.UI.Page
    {
        protected SmartImageButton ibtnView;
        protected SmartImageButton imgEdit;
        protected Label lblList1;
        protected Label lblList2;
        protected UpdatePanel UpdatePanel1;
        protected Label lblOldP;
        protected TextBox txtOldPwd;
        protected Label lblStar;
        protected RequiredFieldValidator rfvOldPwd;
        protected Label lblNewP;
        protected TextBox txtNewPwd;
        protected Label Label1;
        protected RequiredFieldValidator rfvNewPwd;
        protected Label lblRetypeP;
        protected TextBox txtRetype;
        protected Label Label2;
        protected RequiredFieldValidator rfvRetype;
        protected CompareValidator cvPwd;
        protected ValidatorCalloutExtender vcerfvOldPwd;
        protected ValidatorCalloutExtender vcerfvNewPwd;
        protected ValidatorCalloutExtender vcerfvRetype;
        protected ValidatorCalloutExtender vcecvPwd;
        protected Button btnChangePwd;
        protected Label lblMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The message is cleared on every request, postbacks included, so text from an earlier
            // attempt is not carried forward by the label's view state.
            lblMessage.Text = "";
        }

        protected void btnChangePwd_Click(object sender, EventArgs e)
        {
            //服务器端也检查验证控件（不执行脚本的客户端照原样提交）
            if (!Page.IsValid)
            {
                return;
            }
            UserInfoManagerBLL userManagerBll = new UserInfoManagerBLL();
            // The user ID must already be in session; without it, ToString throws before any check
            // runs.
            string userId = Session["UserID"].ToString();
            //从Session中提取用户名，检查用户输入的旧密码是否正确
            if (!userManagerBll.ValidateUser(userId, txtOldPwd.Text))
            {
                lblMessage.Text = SEResource.CSUW0004;
            }
            else
            {
                // This runs only after the old password is confirmed, and the old password is
                // passed again along with the new one.
                userManagerBll.ChangePwd(userId, txtNewPwd.Text, txtOldPwd.Text);
                this.txtOldPwd.Text = "";
                this.txtNewPwd.Text = "";
                this.txtRetype.Text = "";
                //重置成功
                lblMessage.Text = SEResource.CSUW0010;
            }
        }
    }
}

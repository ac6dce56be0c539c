/*
 * Code-behind for a page that lists records in a grid and keeps a form view beside it for entering
 * or editing one record. On first load it splits a semicolon-separated query value into four
 * header labels and opens the form in insert mode. Selecting a grid row switches the form to edit.
 * Delete, insert and update each end by clearing the grid selection and showing a resource
 * message. UpdatePanel3's load hides that message again on the next partial postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SE.QualityEvaluation
{
    public partial class ZreoHourDefect : System.Web.UI.Page
    {
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // ZD must be present and hold at least four parts split on ';', so "A;B;C;D" fills
                // the four labels in order; fewer parts make the indexing throw.
                string startPageP = Request.QueryString["ZD"].ToString().Trim();	//接收符合Response中Url参数  
                char[] char1 = ";".ToCharArray();	//用省略参数传递时设置分隔符的方法 
                string[] myString1 = startPageP.Split(char1);
                lblSnID.Text = HttpUtility.HtmlEncode(myString1[0].ToString().Trim());
                lblCompanyName.Text = HttpUtility.HtmlEncode(myString1[1].ToString().Trim());
                lblYear.Text = HttpUtility.HtmlEncode(myString1[2].ToString().Trim());
                lblMonth.Text = HttpUtility.HtmlEncode(myString1[3].ToString().Trim());
                // Starting in insert mode shows an empty entry form rather than a record.
                fvZeroDefect.ChangeMode(FormViewMode.Insert);//默认进入输入模式
                gvZeroDefect.DataBind();
            }
         
        }
        protected void ibtnDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The row at the current selection is deleted. The form then goes back to insert and
            // the selection is cleared, so the form no longer points at the removed row.
            gvZeroDefect.DeleteRow(gvZeroDefect.SelectedIndex);
            this.lblMessage.Text = Resources.SEResource.CSCW0008;
            this.lblMessage.Visible = true;
            fvZeroDefect.ChangeMode(FormViewMode.Insert);
            gvZeroDefect.SelectedIndex = -1;
            
        }

        protected void gvZeroDefect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit mode plus a rebind makes the form reload for the newly selected row.
            fvZeroDefect.ChangeMode(FormViewMode.Edit);
            fvZeroDefect.DataBind();
        }

        protected void UpdatePanel3_Load(object sender, EventArgs e)
        {
            // This load runs before the postback's click and data source events, so a message set
            // later in the same request still renders and is cleared on the following one.
            if (lblMessage.Visible)
            {
                lblMessage.Visible = false;
            }
        }

        protected void obsZeroDefectEdit_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            // Only a successful save clears the selection, rebinds the grid and shows the message.
            // On failure ExceptionHandled is left unset, so the data source still raises the
            // error.
            if (e.Exception == null)
            {
                gvZeroDefect.SelectedIndex = -1;
                gvZeroDefect.DataBind();  
                lblMessage.Text = Resources.SEResource.CSCW0009;
                lblMessage.Visible = true;
            }
            else
            {
                lblMessage.Visible = false;
            }
        }
        protected void obsZeroDefectEdit_Inserted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception == null)
            {
                gvZeroDefect.SelectedIndex = -1; 
                gvZeroDefect.DataBind();                
                lblMessage.Text = Resources.SEResource.CSCW0007;
                lblMessage.Visible = true;
            }
            else
            {
                lblMessage.Visible = false;
            }
        }
    }
}

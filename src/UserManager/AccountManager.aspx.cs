/*
 * Manages user accounts with a SmartGridView (gvAllUser) listing users and a FormView (fvUser)
 * that views, inserts or edits the selected one. The department and user-type filters are written
 * to Session before the grid is rebound. Update panel loads hide old messages, and the data source
 * and button handlers then show new ones. Reload buttons refresh the department and job-title
 * lists without losing a still-valid selection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SE.UserManager
{
    public partial class AccountManager : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first request, UserType defaults to 1 in Session. If Session already has a
            // value, the dropdown is set to match it so the filter persists across visits.
            if (!Page.IsPostBack)
            {
                if (Session["UserType"] == null)
                {
                    Session["UserType"] = 1;
                }
                else
                {
                    this.ddlUserType.SelectedValue = Session["UserType"].ToString();
                }
            }
        }

        #region ObjectDataSource Event

        /// <summary>
        /// Runs after the form's data source completes an update. On success it rebinds the grid
        /// and shows a message. On failure it hides the label, and the exception, not marked
        /// handled, still propagates.
        /// </summary>
        protected void dtsBindfvUser_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception == null)
            {
                gvAllUser.DataBind();
                lblMessage.Text = Resources.SEResource.CSCW0009;
                lblMessage.Visible = true;
            }
            else
                lblMessage.Visible = false;
        }

        protected void dtsBindfvUser_Inserted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception == null)
            {
                gvAllUser.DataBind();
                lblMessage.Text = Resources.SEResource.CSCW0007;
                lblMessage.Visible = true;
            }
            else
                lblMessage.Visible = false;

        }
        #endregion

        #region ImageButton Event
        protected void imgView_Click(object sender, ImageClickEventArgs e)
        {
            fvUser.ChangeMode(FormViewMode.ReadOnly);
            lblFunction.Text = Resources.SEResource.CSUI0001;
        }

        protected void imgAdd_Click(object sender, ImageClickEventArgs e)
        {
            // Setting DefaultMode as well as the current mode makes the FormView return to insert
            // mode after an insert completes. Edit does the same below, while View changes only
            // the current mode.
            fvUser.ChangeMode(FormViewMode.Insert);
            fvUser.DefaultMode = FormViewMode.Insert;
            lblFunction.Text = Resources.SEResource.CSUI0002;
        }

        protected void imgEdit_Click(object sender, ImageClickEventArgs e)
        {
            fvUser.ChangeMode(FormViewMode.Edit);
            fvUser.DefaultMode = FormViewMode.Edit;
            lblFunction.Text = Resources.SEResource.CSUI0003;
        }

        protected void imgDelete_Click(object sender, ImageClickEventArgs e)
        {
            // Deleting requires a selected row. The selection is cleared afterwards and the form
            // is rebound so it no longer shows the removed user.
            if (gvAllUser.SelectedValue == null)
                throw new Exception(Resources.SEResource.CSCW0017);
            gvAllUser.DeleteRow(gvAllUser.SelectedIndex);
            gvAllUser.SelectedIndex = -1;
            lblDelMessage.Text = Resources.SEResource.CSCW0008;
            lblDelMessage.Visible = true;
            lblMessage.Visible = false;
            fvUser.DataBind();
        }
        #endregion

        /// <summary>
        /// After the form binds in edit mode with a row selected, the password box is blanked so
        /// the stored value is not put back into the page.
        /// </summary>
        protected void fvUser_DataBound(object sender, EventArgs e)
        {
            if (gvAllUser.SelectedIndex != -1 && fvUser.CurrentMode == FormViewMode.Edit)
            {
                if ((TextBox)fvUser.FindControl("PasswordTextBox") != null)
                    ((TextBox)fvUser.FindControl("PasswordTextBox")).Text = "";
            }
        }

        protected void ddlSelectDept_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlSelectDept.SelectedValue == "All")
            {
                gvAllUser.DataSourceID = "dtsBindgvAllUser";
            }
            else
            {
                // Any value other than "All" is treated as a numeric department ID.
                // Convert.ToInt32 throws if it is not numeric.
                Session["DeptID"] = Convert.ToInt32(ddlSelectDept.SelectedValue);
                gvAllUser.DataSourceID = "dtsBindUserByDept";
            }

            gvAllUser.DataBind();
            gvAllUser.SelectedIndex = -1;
        }

        //隐藏之前的消息提示
        protected void hide()
        {
            // Runs on each Load of the two update panels. Control Load comes before postback event
            // handlers, so old messages are hidden first and any handler in the same request can
            // still show a new one.
            if (lblDelMessage.Visible)
                lblDelMessage.Visible = false;
            if (lblMessage.Visible)
                lblMessage.Visible = false;         
        }
        protected void uplDetail_Load(object sender, EventArgs e)
        {
            hide();
        }

        protected void uplView_Load(object sender, EventArgs e)
        {
            hide();
        }
        /// <summary>
        /// The selection index is page-relative, so it is cleared and the form rebound so it does
        /// not show a row from the previous page.
        /// </summary>
        protected void gvAllUser_PageIndexChanged(object sender, EventArgs e)
        {
            gvAllUser.SelectedIndex = -1;
            fvUser.DataBind();
        }
        protected void ddlUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session["UserType"] = Convert.ToInt32(ddlUserType.SelectedValue);
            gvAllUser.DataBind();
            fvUser.DataBind();
        }
        /// <summary>
        /// Rebuilds the department filter with "All" first and reselects the old value if it still
        /// exists. Otherwise it reapplies the filter through the department handler so the grid
        /// matches the list.
        /// </summary>
        protected void btnReloadDept_Click(object sender, EventArgs e)
        {
            string SelectedValue = ddlSelectDept.SelectedValue;
            ddlSelectDept.Items.Clear();
            ddlSelectDept.Items.Add(new ListItem("All", "All"));
            ddlSelectDept.DataBind();
            if (ddlSelectDept.Items.FindByValue(SelectedValue) != null)
            {
                ddlSelectDept.Items.FindByValue(SelectedValue).Selected = true;
            }
            else
            {
                ddlSelectDept_SelectedIndexChanged(sender, e);
            }
            if(fvUser.CurrentMode == FormViewMode.Insert)
            {
                // In insert mode the form's own department list is reloaded too, with a "Please
                // select" item whose value is "".
                DropDownList ddlDept = (DropDownList)fvUser.FindControl("ddlDept");
                ddlDept.Items.Clear();
                ddlDept.Items.Add(new ListItem("Please select", ""));
                ddlDept.DataBind();
            }
        }

        protected void btnReloadJobTitle_Click(object sender, EventArgs e)
        {
            if (fvUser.CurrentMode == FormViewMode.Insert)
            {
                DropDownList ddlJobTitle = (DropDownList)fvUser.FindControl("ddlJobTitle");
                ddlJobTitle.Items.Clear();
                ddlJobTitle.Items.Add(new ListItem("Please select", ""));
                ddlJobTitle.DataBind();
            }
        }

        /// <summary>
        /// Copies a real choice into the hidden field hfDept. The empty-valued placeholder leaves
        /// the field unchanged, and the job-title handler below works the same way.
        /// </summary>
        protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((DropDownList)fvUser.FindControl("ddlDept")).SelectedValue.ToString() != "")
            {
                ((HiddenField)fvUser.FindControl("hfDept")).Value = ((DropDownList)fvUser.FindControl("ddlDept")).SelectedValue;
            }
        }

        protected void ddlJobTitle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((DropDownList)fvUser.FindControl("ddlJobTitle")).SelectedValue.ToString() != "")
            {
                ((HiddenField)fvUser.FindControl("hfJobTitle")).Value = ((DropDownList)fvUser.FindControl("ddlJobTitle")).SelectedValue;
            }
        }

    }
}

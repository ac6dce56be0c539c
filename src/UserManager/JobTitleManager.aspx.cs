/*
 * Job title maintenance page. A grid lists the titles, and a form view inserts a new title or
 * edits the selected one. Selecting a row puts the form in edit mode; a successful delete or a
 * page change puts it back in insert mode. After a successful insert or update the grid is rebound
 * and lblMessage shows a confirmation, which the detail panel's load handler hides again on the
 * next refresh. Errors are thrown as plain Exception with a resource message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using Utility.UIHelper;
using DataAccess.JobTitle;

namespace SE.UserManager
{
    public partial class JobTitleManager : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }


        protected void dtsBindJobTitleDetail_Inserted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            // On success the grid is rebound so the new title appears; on failure only the
            // confirmation is hidden.
            if (e.Exception == null)
            {
                this.gvJobTitle.DataBind();
                this.lblMessage.Text = Resources.SEResource.CSCW0007;
                this.lblMessage.Visible = true;

            }
            else
            {
                this.lblMessage.Visible = false;
            }
        }


        protected void dtsBindJobTitleDetail_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception == null)
            {
                this.gvJobTitle.DataBind();
                this.lblMessage.Text = Resources.SEResource.CSCW0009;
                this.lblMessage.Visible = true;
            }
            else
            {
                this.lblMessage.Visible = false;
            }

        }

        /// <summary>
        /// The form view follows the grid selection, so only its mode needs changing here.
        /// </summary>
        protected void gvJobTitle_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            fvJobTitleDetail.ChangeMode(FormViewMode.Edit);
           
        }

        protected void dtsBindJobTitle_Deleted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception == null)
            {
                // After a delete, nothing is selected to edit, so the form goes back to insert
                // mode.
                this.fvJobTitleDetail.ChangeMode(FormViewMode.Insert);
            }
            else
            {
                this.lblMessage.Visible = false;
                // The data source error is marked handled and replaced by an exception carrying a
                // readable resource message. The original exception's details are not passed on.
                e.ExceptionHandled = true;
                throw new Exception(Resources.SEResource.CSCW0016);
            }
        }
        /// <summary>
        /// Panel load runs before control events, so the message starts hidden on each refresh and
        /// only a later handler in the same request shows it.
        /// </summary>
        protected void uplJobTitleDetail_Load(object sender, EventArgs e)
        {
            this.lblMessage.Visible = false;
        }
        protected void ibtnDelete_Click(object sender, ImageClickEventArgs e)
        {
            // SelectedValue is null when no row is selected.
            if (this.gvJobTitle.SelectedValue == null)
            {
                throw new Exception(Resources.SEResource.CSCW0017);
            }
            // DeleteRow calls the data source delete, which raises dtsBindJobTitle_Deleted. If
            // that handler throws, the lines below do not run and no success message is shown.
            this.gvJobTitle.DeleteRow(this.gvJobTitle.SelectedIndex);
            this.lblMessage.Text = Resources.SEResource.CSCW0008;
            this.lblMessage.Visible = true;
            // Rebinds the form so it no longer shows the deleted title.
            this.fvJobTitleDetail.DataBind();
            this.gvJobTitle.SelectedIndex = -1;
            
        }
        protected void gvJobTitle_PageIndexChanged(object sender, EventArgs e)
        {
            // A selected index kept across pages would point at a row on the new page, so the
            // selection is cleared and the form returns to insert mode.
            this.gvJobTitle.SelectedIndex = -1;
            this.fvJobTitleDetail.ChangeMode(FormViewMode.Insert);
        }
    }
}

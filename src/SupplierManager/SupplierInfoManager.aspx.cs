/*
 * Code-behind for a supplier page in which a grid lists suppliers and a form view shows, inserts
 * or edits one. The grid's rows come from one of three data sources, switched by ID: all
 * suppliers, suppliers by the chosen group, or suppliers by a name search. Before an insert, the
 * form's group drop-down value is copied into a hidden field. Delete works on the selected grid
 * row, and the save events rebind the grid and post a resource message. Both update panels call
 * hide on load, so each message lasts one round trip.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLogic.SupplierManager;

namespace SE.SupplierManager
{
    public partial class SupplierInfoManager : System.Web.UI.Page
    {
        SupplierManagerBLL supplierBLL = new SupplierManagerBLL();
        
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
              
                // A new session is given UserType 1 and keeps the list's default selection; an
                // existing one starts on the "All" filter.
                if (Session["UserType"] == null )
                {
                    Session["UserType"] = 1;
                }
                else
                {
                    ddlSupplierGroup.SelectedValue = "All";
                }

            }
        }

        protected void ddlSupplierGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "All" binds the unfiltered source and any other value binds the group source. The
            // selection is cleared because an old row index would point into a different list.
            if (ddlSupplierGroup.SelectedValue == "All")
            {
                gvSupplierInfo.DataSourceID = "odsAllsupplier";
            }
            else
            {
                gvSupplierInfo.DataSourceID = "odsByGroup";
            }
            gvSupplierInfo.SelectedIndex = -1;
            this.gvSupplierInfo.DataBind();
        }

        protected void imgSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // A blank search does nothing and keeps the current source. Otherwise the grid stays
            // on the name source until the group filter changes.
            if (this.txtSearch.Text.Trim() == "")
            {
                return;
            }
            gvSupplierInfo.DataSourceID = "odsByName";
            this.gvSupplierInfo.DataBind();
            gvSupplierInfo.SelectedIndex = -1;
           
        }

        protected void fvSupplierInfo_PageIndexChanging(object sender, FormViewPageEventArgs e)
        {
            gvSupplierInfo.SelectedIndex = -1;
            fvSupplierInfo.DataBind();
        }

        protected void imgView_Click(object sender, ImageClickEventArgs e)
        {
            this.lblFunction.Text = Resources.SEResource.CSRI0034;
            this.fvSupplierInfo.ChangeMode(FormViewMode.ReadOnly);
        }

        protected void imgAdd_Click(object sender, ImageClickEventArgs e)
        {
            lblFunction.Text = Resources.SEResource.CSSI0001;
            fvSupplierInfo.ChangeMode(FormViewMode.Insert);
            // Setting DefaultMode as well keeps the form in insert mode after it finishes a
            // command, since a form view returns to its default mode after insert, update or
            // cancel.
            fvSupplierInfo.DefaultMode = FormViewMode.Insert;
        }

        protected void imgEdit_Click(object sender, ImageClickEventArgs e)
        {
            lblFunction.Text = Resources.SEResource.CSSI0002;
            fvSupplierInfo.ChangeMode(FormViewMode.Edit);
            // Same pairing as for add, so the form reopens in edit after a save.
            fvSupplierInfo.DefaultMode = FormViewMode.Edit;
        }

        protected void btnReloadGroup_Click(object sender, EventArgs e)
        {
            // The form's own group list is reloaded only while it is on screen in insert mode, so
            // newly added groups appear there.
            if (fvSupplierInfo.CurrentMode == FormViewMode.Insert)
            {
                DropDownList ddlGroup_en = (DropDownList)fvSupplierInfo.FindControl("ddlGroup");
                ddlGroup_en.Items.Clear();
                ddlGroup_en.DataBind();
            }
            // The filter's value is saved before the list is cleared and refilled after the "All"
            // item. If the group still exists it is reselected; otherwise the filter handler runs,
            // so the grid follows whatever item the list now selects. For example, a selected
            // group that is gone after the reload falls back this way.
            string varddlSGroup=ddlSupplierGroup.SelectedValue;
            this.ddlSupplierGroup.Items.Clear();
            ddlSupplierGroup.Items.Add(new ListItem("All", "All"));            
            ddlSupplierGroup.DataBind(); 
            
            if (ddlSupplierGroup.Items.FindByValue(varddlSGroup) != null)
            {
                ddlSupplierGroup.Items.FindByValue(varddlSGroup).Selected = true;
            }
            else
            {
                ddlSupplierGroup_SelectedIndexChanged(sender, e);
            }
        }

        protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty choice leaves hfGroup's earlier value in place.
            if (((DropDownList)fvSupplierInfo.FindControl("ddlGroup")).SelectedValue.ToString() != "")
            {
                HiddenField hfGroup_en = (HiddenField)fvSupplierInfo.FindControl("hfGroup");
                hfGroup_en.Value = ((DropDownList)fvSupplierInfo.FindControl("ddlGroup")).SelectedValue;
            }
        }
        protected void imgDelete_Click(object sender, ImageClickEventArgs e)
        {
            // Deleting goes by the selected grid row; with none selected the click throws CSCW0017
            // and nothing is deleted. Afterwards the selection is cleared and both views are rebound.
            if (gvSupplierInfo.SelectedValue == null)
            {
                throw new Exception(Resources.SEResource.CSCW0017);
            }
            gvSupplierInfo.DeleteRow(gvSupplierInfo.SelectedIndex);          
            this.lblDelMessage.Text = Resources.SEResource.CSCW0008;
            this.lblDelMessage.Visible = true;
            // The save message is hidden so only the delete message shows.
            this.lblMessage.Visible = false;            
            gvSupplierInfo.SelectedIndex = -1;
            this.gvSupplierInfo.DataBind();
            this.fvSupplierInfo.DataBind();
        }

        protected void hide()
        {
            // Clears both message labels. Called from each panel's load, which precedes the
            // request's events.
            if (lblDelMessage.Visible)
            {
                lblDelMessage.Visible = false;
            }
            if (lblMessage.Visible)
            {
                lblMessage.Visible = false;
            }
        }
        protected void uplDetail_Load(object sender, EventArgs e)
        {
            hide();
        }

        protected void uplView_Load(object sender, EventArgs e)
        {
            hide();
        }

        protected void dtsBindfvUser_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            // On success the grid is rebound so edited values show, and the selection is kept. On
            // failure the message stays hidden and the error is not marked handled.
            if (e.Exception == null)
            {
                gvSupplierInfo.DataBind();
                lblMessage.Text = Resources.SEResource.CSCW0009; 
                lblMessage.Visible = true;
            }
            else
            {
                lblMessage.Visible = false;            
            }
        }

        protected void dtsBindfvUser_Inserted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception == null)
            {
                // After an insert the selection is cleared as well, since the new row may shift
                // row positions.
                gvSupplierInfo.DataBind(); 
                gvSupplierInfo.SelectedIndex = -1; 
                lblMessage.Text = Resources.SEResource.CSCW0007;
                lblMessage.Visible = true;
            }
            else
            {
                lblMessage.Visible = false;            
            }
        }
        protected void InsertButton_Click(object sender, EventArgs e)
        {
            // This repeats the drop-down copy. The button's click runs before the form takes its
            // insert values, so hfGroup is set even if the drop-down was never changed.
            if (((DropDownList)fvSupplierInfo.FindControl("ddlGroup")).SelectedValue.ToString() != "")
            {
                HiddenField hfGroup_en = (HiddenField)fvSupplierInfo.FindControl("hfGroup");
                hfGroup_en.Value = ((DropDownList)fvSupplierInfo.FindControl("ddlGroup")).SelectedValue;
            }
        }
        protected void gvSupplierInfo_PageIndexChanged(object sender, EventArgs e)
        {
            // After the grid pages, the old selected index would point at a row on the new page,
            // so it is cleared and the form rebound.
            gvSupplierInfo.SelectedIndex = -1;
            fvSupplierInfo.DataBind();
        }
        protected void btnReloadImport_Click(object sender, EventArgs e)
        {
            // The grid rebinds with whichever of the three sources is currently set.
            gvSupplierInfo.DataBind();
            gvSupplierInfo.SelectedIndex = -1;
        }
    }
}

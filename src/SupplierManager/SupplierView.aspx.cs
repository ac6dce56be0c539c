/*
 * Supplier lookup page. The supplier grid's data source is switched among three ObjectDataSources:
 * all suppliers, by group, or by name. A form view shows the selected supplier's details from
 * odsOneInfo. Each switch clears the grid selection and rebinds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BusinessLogic.CommonClass;
using Utility.UIHelper;
namespace SE.SupplierManager
{
    public partial class SupplierView : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Only on the first request: a session without UserType gets 1, and the group list
                // keeps its default choice. Otherwise "All" is selected, which must be one of the
                // list's values.
                if (Session["UserType"] == null)
                {
                    Session["UserType"] = 1;
                }
                else
                {
                    ddlSupplierGroup.SelectedValue = "All";
                }
            }
        }

        /// <summary>
        /// "All" lists every supplier; any other group value uses the by-group source.
        /// </summary>
        protected void ddlSupplierGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ddlSupplierGroup.SelectedValue == "All")
                this.gvSupplierInfo.DataSourceID = "odsAllsupplier";
            else
                this.gvSupplierInfo.DataSourceID = "odsByGroup";
            // The old selected index would point at a different supplier in the new list, so the
            // selection is cleared before rebinding.
            this.gvSupplierInfo.SelectedIndex = -1;
            this.gvSupplierInfo.DataBind();
        }

        protected void imgSearch_Click(object sender, ImageClickEventArgs e)
        {
            
            // A blank or whitespace-only search leaves the current list unchanged.
            if (this.txtSearch.Text.Trim() == "")
            {
                return;
            }
            this.gvSupplierInfo.DataSourceID = "odsByName";
            this.gvSupplierInfo.SelectedIndex = -1;
            this.gvSupplierInfo.DataBind();
        }

        protected void gvSupplierInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Binds the details form on each selection change, so the details follow the grid's
            // selected row.
            this.fvSupplierInfo.DataSourceID = "odsOneInfo";
            this.fvSupplierInfo.DataBind();
        }
    }
}

/*
 * Manages supplier groups with a grid and a detail FormView in separate UpdatePanels. Selecting a
 * row switches the form to Edit. Paging, deleting or a successful data-source delete return it to
 * Insert with no selection. Insert and update rebind the grid and clear the selection.
 * uplGroupDetail_Load hides lblMessage on each load, and the event handlers, which run later in
 * the same postback, show it again with a success text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Resources;
using BusinessLogic.UserManager;
using BusinessLogic.SuppierManager;

using System.Data.SqlClient;
using UserManagerDALTableAdapters;
using DataAccess.UserManager;


namespace SE.SupplierManager
{
    public class SupplierGroupManager : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Localize Localize1;
        protected System.Web.UI.WebControls.Localize Localize2;
        protected System.Web.UI.WebControls.Label lblList1;
        protected Utility.SmartImageButton ibtnDelete;
        protected System.Web.UI.UpdatePanel uplGroup;
        protected Utility.SmartGridView gvSupplierGroup;
        protected System.Web.UI.WebControls.ObjectDataSource odsAllGroup;
        protected System.Web.UI.UpdatePanel uplGroupDetail;
        protected System.Web.UI.WebControls.FormView fvGroupDetail;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.ObjectDataSource odsGroupByID;
        protected Utility.DataTableSource dtsGroup;

        #region 页面初始化 Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #endregion
        #region 供应商分组-删除
        protected void ibtnDelete_Click(object sender, ImageClickEventArgs e)
        {
            // With nothing selected, the handler throws with a resource message instead of
            // deleting.
            if (gvSupplierGroup.SelectedValue == null)
            {
                throw (new Exception(SEResource.CSCW0017));
            }

            // DeleteRow runs the delete of the grid's bound data source for the selected row.
            gvSupplierGroup.DeleteRow(gvSupplierGroup.SelectedIndex);
            lblMessage.Text = SEResource.CSCW0008;
            lblMessage.Visible = true;
            // Returning to Insert mode keeps the form from trying to show the deleted row.
            fvGroupDetail.ChangeMode(FormViewMode.Insert);
            gvSupplierGroup.SelectedIndex = -1;
        }
        #endregion

        #region 供应商分组-添加

        protected void fvGroupDetail_ItemInserted(object sender, FormViewInsertedEventArgs e)
        {
            if (e.Exception == null)
            {
                gvSupplierGroup.DataBind();
                // After rebinding, clearing the selection stops the old index from pointing at a
                // different row.
                gvSupplierGroup.SelectedIndex = -1;
                lblMessage.Text = SEResource.CSCW0007;
                lblMessage.Visible = true;
            }
            else
            {
                // e.ExceptionHandled is left false, so the FormView still raises the error after
                // the message is hidden.
                lblMessage.Visible = false;
            }
        }
        #endregion

        #region 供应商分组-修改

        protected void fvGroupDetail_ItemUpdated(object sender, FormViewUpdatedEventArgs e)
        {
            if (e.Exception == null)
            {
                gvSupplierGroup.DataBind();
                gvSupplierGroup.SelectedIndex = -1;
                lblMessage.Text = SEResource.CSCW0009;
                lblMessage.Visible = true;
            }
            else
            {
                lblMessage.Visible = false;
            }
        }
        #endregion

        #region 供应商分组-选择
        protected void gvSupplierGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit mode loads the selected group into the form for changes.
            fvGroupDetail.ChangeMode(FormViewMode.Edit);
        }
        #endregion

        #region 供应商分组-分页


        protected void gvSupplierGroup_PageIndexChanged(object sender, EventArgs e)
        {
            // GridView's SelectedIndex counts rows within a page, so keeping it after paging would
            // select a different group.
            gvSupplierGroup.SelectedIndex = -1;
            fvGroupDetail.ChangeMode(FormViewMode.Insert);

        }

        #endregion
        protected void uplGroupDetail_Load(object sender, EventArgs e)
        {
            // Load runs before postback event handlers, so the label starts hidden and only a
            // handler that succeeds shows it.
            lblMessage.Visible = false;
        }
        protected void dtsBindGroup_Deleted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception == null)
            {
                fvGroupDetail.ChangeMode(FormViewMode.Insert);
            }
            else
            {
                lblMessage.Visible = false;
            }
        }

        protected void fvGroupDetail_PageIndexChanging(object sender, FormViewPageEventArgs e)
        {

        }
    }
}

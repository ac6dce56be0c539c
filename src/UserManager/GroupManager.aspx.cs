/*
 * Manages permission groups with a grid and a detail FormView. It follows the same pattern as the
 * supplier group page, with a few differences. Page_Load clears the message text on every request
 * and uplGroupDetail_Load hides it. Insert and update rebind the grid without clearing the
 * selection. Deleting rebinds the form, while a successful data-source delete switches it to
 * Insert.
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
using System.Data.SqlClient;
using UserManagerDALTableAdapters;
using DataAccess.UserManager;

namespace SE.UserManager
{
    public class GroupManager : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Localize Localize1;
        protected System.Web.UI.WebControls.Localize Localize2;
        protected System.Web.UI.WebControls.Label lblList1;
        protected Utility.SmartImageButton ibtnDelete;
        protected System.Web.UI.UpdatePanel uplGroup;
        protected Utility.SmartGridView gvGroup;
        protected Utility.DataTableSource dtsBindGroup;
        protected System.Web.UI.UpdatePanel uplGroupDetail;
        protected System.Web.UI.WebControls.FormView fvGroupDetail;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected Utility.DataTableSource dtsBindGroupDetail;

        #region Page_Load  页面初始化
        /// <summary>
        ///4.1.3.8.1 组管理（权限）
        /// 页面载入时事件
        /// 确保消息提示信息为空
        /// </summary>

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {

            // Page_Load runs before the event handlers, so a message from an earlier request never
            // carries over. A handler in this request can still set it.
            lblMessage.Text = "";

        }
        #region 组信息-选择
        protected void gvGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            fvGroupDetail.ChangeMode(FormViewMode.Edit);

        }
        #endregion
        #region 组信息更新
        /// <summary>
        /// 组信息-更新
        /// 执行更新操作成功后，显示操作成功的提示信息。
        /// </summary>
        protected void fvGroupDetail_ItemUpdated(object sender, FormViewUpdatedEventArgs e)
        {
            if (e.Exception == null)
            {
                // The selection is not cleared here, unlike the supplier group page, so the same
                // row stays selected after the grid rebinds.
                gvGroup.DataBind();
                lblMessage.Text = SEResource.CSCW0009;
                lblMessage.Visible = true;
            }
            else
            {
                lblMessage.Visible = false;
            }
        }
        #endregion
        #region 组信息增加
        protected void fvGroupDetail_ItemInserted(object sender, FormViewInsertedEventArgs e)
        {
            if (e.Exception == null)
            {
                gvGroup.DataBind();
                lblMessage.Text = SEResource.CSCW0007;
                lblMessage.Visible = true;
            }
            else
            {
                lblMessage.Visible = false;
            }

        }
        #endregion


        #region 组信息删除
        protected void dtsBindGroup_Deleted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception == null)
            {
                // Insert mode keeps the form from trying to show the group that was just deleted.
                fvGroupDetail.ChangeMode(FormViewMode.Insert);
            }
            else
            {
                lblMessage.Visible = false;
            }
        }

        #endregion
        protected void uplGroupDetail_Load(object sender, EventArgs e)
        {
            lblMessage.Visible = false;
        }

        protected void ibtnDelete_Click(object sender, ImageClickEventArgs e)
        {
            // With no row selected, the handler throws with a resource message and deletes
            // nothing.
            if (gvGroup.SelectedValue == null)
            {
                //请选择要删除的数据
                throw (new Exception(SEResource.CSCW0017));
            }

            gvGroup.DeleteRow(gvGroup.SelectedIndex);
            lblMessage.Text = SEResource.CSCW0008;
            lblMessage.Visible = true;
            // The form is rebound after the delete, and the selection is cleared only afterwards.
            fvGroupDetail.DataBind();
            gvGroup.SelectedIndex = -1;
        }
        protected void gvGroup_PageIndexChanged(object sender, EventArgs e)
        {
            // The selection index is relative to the page, so it must be reset when the page
            // changes. Otherwise it would point at a different group on the new page.
            gvGroup.SelectedIndex = -1;
            fvGroupDetail.ChangeMode(FormViewMode.Insert);

        }
    }
}

/*
 * Code-behind for the default page; its load handler is empty, so the page adds no server-side
 * logic to its four task panels.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLogic.CommonClass;
using DataAccess.ConcessionLSManager.ConcessionLSManagerDALTableAdapters;
using System.Transactions;

namespace SE
{
    public partial class Default : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request and postback but does nothing.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Page whose code-behind only declares a grid and a SQL data source and has an empty Page_Load, so
 * it adds no behaviour of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace SE.ReportCenter
{ 
    public class ZeroHour : System.Web.UI.Page
    {
        protected Utility.SmartGridView SmartGridView1;
        protected SqlDataSource SqlDataSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

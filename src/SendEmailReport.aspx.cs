/*
 * Fills the year and month lists for a report. ddlYear lists the current year and ten earlier
 * ones, newest first. ddlMonth lists months in descending order: for the current year only months
 * up to now, and for any other year all twelve. ddlYear_SelectedIndexChanged rebuilds the months
 * whenever the year changes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SE
{
    public class SendEmailReport : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblList2;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList ddlYear;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.UpdatePanel UpdatePanel2;
        protected System.Web.UI.WebControls.DropDownList ddlMonth;
        protected System.Web.UI.UpdatePanel UpdatePanel3;
        protected Utility.SmartGridView SmartGridView1;
        protected Utility.DataTableSource DataTableSource2;
        protected System.Web.UI.WebControls.Label lblFunction;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.FormView FormView1;
        protected Utility.DataTableSource DataTableSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                ddlYear.Items.Add(DateTime.Now.Year.ToString());
                // i runs 1 to 10, so the list holds eleven years. In 2024, for example, it runs
                // 2024 down to 2014.
                for (int i = 1; i < 11; i++)
                {
                    ddlYear.Items.Add(Convert.ToString(DateTime.Now.Year - i));
                }

                // Months count down from the current one; in April (4) this yields 4, 3, 2, 1.
                for (int i = 0; i < DateTime.Now.Month; i++)
                {
                    ddlMonth.Items.Add((DateTime.Now.Month - i).ToString());
                }
            }
        }

        protected void ddlYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            ddlMonth.Items.Clear();
            // The comparison works because the items were built from the same Year.ToString(), so
            // the current year's text matches exactly.
            if (ddlYear.SelectedItem.Text == DateTime.Now.Year.ToString())
            {
                for (int i = 0; i < DateTime.Now.Month; i++)
                {
                    ddlMonth.Items.Add((DateTime.Now.Month - i).ToString());
                }
            }
            else
            {
                // Past years get every month, 12 down to 1, keeping the same descending order as
                // the current-year list.
                for (int i = 0; i < 12; i++)
                {
                    ddlMonth.Items.Add((12 - i).ToString());
                }
            }
        }
    }
} 

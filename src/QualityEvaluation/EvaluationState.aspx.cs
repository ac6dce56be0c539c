/*
 * Lists evaluation month states in gvMonthstate, filtered by a year and a month drop-down, and
 * records the row the user selects. On the first load it fills the year list with the current year
 * and the ten before it. The month list gets "All" plus the current month down to 1. It then calls
 * EvaluationBLL.InsertMonthState and binds the grid. Changing the year rebuilds the month list.
 * Changing either list clears the grid selection, rebinds and clears the EvaYear and EvaMonth
 * session values. Selecting a row copies its year and month into session and into hfYearMonth,
 * where later requests can read them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BusinessLogic.QualityEvaluation;

namespace SE.QualityEvaluation
{
    public class EvaluationState : System.Web.UI.Page
    {
        /// <summary>
        /// Only set during row selection; a new page instance is created per request, so they hold
        /// nothing between postbacks.
        /// </summary>
        private string year;
        private string month;
        protected Localize Localize1;
        protected Localize Localize2;
        protected Localize Localize3;
        protected Utility.SmartImageButton ibtnImport;
        protected Utility.SmartImageButton ibtnEvaluate;
        protected Utility.SmartImageButton ibtnAlertEmail;
        protected UpdatePanel UpdatePanel2;
        protected Label lblYear;
        protected DropDownList ddlYear;
        protected Label lblMonth;
        protected DropDownList ddlMonth;
        protected UpdatePanel upStateInfo;
        protected Utility.SmartGridView gvMonthstate;
        protected HiddenField hfYearMonth;
        protected ObjectDataSource obsStateInfo;
        protected Button reloadAlert;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ddlYear.Items.Add(DateTime.Now.Year.ToString());
                // i runs 1 to 10, so in 2024 the list reads 2024, 2023 … 2014: eleven entries,
                // newest first.
                for (int i = 1; i < 11; i++)
                {
                    ddlYear.Items.Add(Convert.ToString(DateTime.Now.Year - i));
                }
                int Mon = DateTime.Now.Month;
                ddlMonth.Items.Add("All");
                // Counts down from the current month, so in March the list is All, 3, 2, 1.
                for (int i = Mon; i > 0; i--)
                {
                    ddlMonth.Items.Add(i.ToString());
                }

                ddlYear.SelectedValue = Convert.ToString(DateTime.Now.Year);
                EvaluationBLL Obj = new EvaluationBLL();
                // Runs before the first bind, so the grid reads whatever state the call leaves;
                // postbacks skip this block.
                Obj.InsertMonthState();
                gvMonthstate.DataBind();
            }


        }
        protected void ddlYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            ddlMonth.Items.Clear();
            ddlMonth.Items.Add("All");
            int currenty = DateTime.Now.Year;
            // For the current year only months up to now are offered; any earlier year gets all
            // twelve, from 12 down to 1.
            if (ddlYear.SelectedValue == currenty.ToString())
            {
                for (int i = DateTime.Now.Month; i > 0; i--)
                {
                    ddlMonth.Items.Add(i.ToString());
                }
            }
            else
            {
                for (int i = 12; i > 0; i--)
                {
                    ddlMonth.Items.Add(i.ToString());
                }
            }
            // Row indices refer to the data before the filter changed, so the selection is dropped
            // before rebinding.
            gvMonthstate.SelectedIndex = -1;
            gvMonthstate.DataBind();
            // Clearing the session keys keeps an old row's year and month from outliving the
            // filter change.
            Session["EvaMonth"] = null;
            Session["EvaYear"] = null;

        }
        protected void ddlMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            gvMonthstate.SelectedIndex = -1;
            gvMonthstate.DataBind();
            Session["EvaMonth"] = null;
            Session["EvaYear"] = null;
        }

        protected void gvMonthstate_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
        {
            // Relies on column order: cell 0 holds the year and cell 1 the month of the chosen
            // row.
            year = gvMonthstate.Rows[e.NewSelectedIndex].Cells[0].Text;
            month = gvMonthstate.Rows[e.NewSelectedIndex].Cells[1].Text;

            Session["EvaYear"] = year;
            Session["EvaMonth"] = month;
            // Stored as "year,month", e.g. "2024,3".
            hfYearMonth.Value = year + "," + month;

        }
        protected void reloadAlert_Click(object sender, EventArgs e)
        {
            // Rebinds the grid and drops the selection, without touching the session values.
            this.gvMonthstate.DataBind();
            gvMonthstate.SelectedIndex = -1;

        }

        protected void ibtnAlertEmail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Redirect("~/ReportCenter/Quality Evaluation Report.aspx");
        }

    }
}

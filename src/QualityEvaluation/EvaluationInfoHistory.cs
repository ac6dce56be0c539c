/*
 * Drives a quality-evaluation history search page: the first request fills the year lists and
 * shows the monthly view, and a radio list switches between the monthly and summation views. The
 * search button copies year, month and supplier into hidden fields and rebinds the grid. Selecting
 * a grid row copies that row's supplier and period keys into the same hidden fields, and the form
 * view shows its bound evaluation time as a date only. Choosing a group reads that group's
 * evaluation scores, stores the table in the application cache and redirects to CakePicture.aspx.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Resources;
using BusinessLogic.SupplierManager;
using BusinessLogic.UserManager;
using Utility;

using CleverSoft.SOA.Infrastructure;
using CleverSoft.SOA.Infrastructure.Basic;
using CleverSoft.SOA.Infrastructure.Supplier;
using CleverSoft.SOA.Infrastructure.SupplierManager;
using CleverSoft.SOA.Infrastructure.Quality.ItemQuality;
using CleverSoft.SOA.Infrastructure.USER;


namespace SE.QualityEvaluation
{
    public class EvaluationInfoHistory : System.Web.UI.Page
    {
        protected UpdatePanel uplDelMessage;
        protected Label lblYear;
        protected RadioButtonList RadioButtonList1;
        protected MultiView MultiView1;
        protected View monthview;
        protected DropDownList ddlYear;
        protected DropDownList ddlMonth;
        protected View sumview;
        protected Label lblFrom;
        protected DropDownList ddlFromYear;
        protected DropDownList ddlFromMonth;
        protected Label lblTo;
        protected DropDownList ddlToYear;
        protected DropDownList ddlToMonth;
        protected Label lblGroup;
        protected DropDownList ddlGroup;
        protected SqlDataSource sdsGroup;
        protected Label lblSupplier;
        protected DropDownList ddlSupplier;
        protected SqlDataSource sdsSupplier;
        protected ImageButton imgSearch;
        protected Label lblDelMessage;
        protected UpdatePanel UpdatePanel1;
        protected SmartGridView SmartGridView1;
        protected HiddenField hdSupplierID;
        protected HiddenField hdTotalScore;
        protected HiddenField hdEYear;
        protected HiddenField hdEMonth;
        protected SqlDataSource SqlDataSource1;
        protected UpdatePanel UpdatePanel2;
        protected FormView FormView1;
        protected SqlDataSource SqlDataSource2;

        private string SupplierID
        {
            set
            {
                this.ViewState["SupplierID"] = value;
            }
            get
            {
                return (String)this.ViewState["SupplierID"];
            }

        }

        /// <summary>
        /// Unboxing from view state throws if the key was never stored, so a value must be set
        /// before the first read; Month and TotalScore work the same way.
        /// </summary>
        private int Year
        {
            set
            {
                this.ViewState["Year"] = value;
            }
            get
            {
                return (int)this.ViewState["Year"];
            }

        }
        private int Month
        {
            set
            {
                this.ViewState["Month"] = value;
            }
            get
            {
                return (int)this.ViewState["Month"];
            }

        }
        private int TotalScore
        {
            set
            {
                this.ViewState["TotalScore"] = value;
            }
            get
            {
                return (int)this.ViewState["TotalScore"];
            }
        }


        /// <summary>
        /// Fills a list with the 21 years from ten before to ten after the server's current year,
        /// in ascending order. For a current year Y the items run Y-10 through Y+10, and the list
        /// whose ID is "ddlYear" gets "All" in front, for 22 items.
        /// </summary>
        private void BindToYear(DropDownList d)
        {   //如果是年查找结果，可以选择所有 
            if (d.ID == "ddlYear")
                d.Items.Add("All");

            d.Items.Add(Convert.ToString(DateTime.Now.Year - 10));
            d.Items.Add(Convert.ToString(DateTime.Now.Year - 9));
            d.Items.Add(Convert.ToString(DateTime.Now.Year - 8));
            d.Items.Add(Convert.ToString(DateTime.Now.Year - 7));
            d.Items.Add(Convert.ToString(DateTime.Now.Year - 6));
            d.Items.Add(Convert.ToString(DateTime.Now.Year - 5));
            d.Items.Add(Convert.ToString(DateTime.Now.Year - 4));
            d.Items.Add(Convert.ToString(DateTime.Now.Year - 3));
            d.Items.Add(Convert.ToString(DateTime.Now.Year - 2));
            d.Items.Add(Convert.ToString(DateTime.Now.Year - 1));
            d.Items.Add(DateTime.Now.Year.ToString());
            d.Items.Add(Convert.ToString(DateTime.Now.Year + 1));
            d.Items.Add(Convert.ToString(DateTime.Now.Year + 2));
            d.Items.Add(Convert.ToString(DateTime.Now.Year + 3));
            d.Items.Add(Convert.ToString(DateTime.Now.Year + 4));
            d.Items.Add(Convert.ToString(DateTime.Now.Year + 5));
            d.Items.Add(Convert.ToString(DateTime.Now.Year + 6));
            d.Items.Add(Convert.ToString(DateTime.Now.Year + 7));
            d.Items.Add(Convert.ToString(DateTime.Now.Year + 8));
            d.Items.Add(Convert.ToString(DateTime.Now.Year + 9));
            d.Items.Add(Convert.ToString(DateTime.Now.Year + 10));

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are filled only on the first request because their items are kept in view
            // state; filling them again on a postback would append a second set of years.
            if (!IsPostBack)
            {
                MultiView1.ActiveViewIndex = 0;
                //给日期下拉列表添加选择项目
                BindToYear(ddlFromYear);
                BindToYear(ddlToYear);
                BindToYear(ddlYear);
            }
        }

        protected void RadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Only this exact value, including its Chinese text, selects the summation view at
            // index 1; any other selection falls back to the monthly view.
            if (RadioButtonList1.SelectedValue == "Summation(汇总)")
            {
                MultiView1.ActiveViewIndex = 1;
            }
            else
            {
                MultiView1.ActiveViewIndex = 0;
            }

        }

        protected void SmartGridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //回报供应商编号以及评估的年月
            hdSupplierID.Value = SmartGridView1.SelectedDataKey["SupplierID"].ToString();
            // Each name read here must be among the grid's data key names; a missing name yields
            // null and ToString then throws.
            hdEYear.Value = SmartGridView1.SelectedDataKey["EYear"].ToString();
            hdEMonth.Value = SmartGridView1.SelectedDataKey["EMonth"].ToString();

        }

        protected void FormView1_DataBound(object sender, EventArgs e)
        {
            // Formatting runs only on postbacks that have a bound record; on the first request, or
            // when no record matched, the label keeps its bound text.
            if (IsPostBack && FormView1.DataItem != null)
            {
                // Convert.ToDateTime parses with the current culture and throws on text that is
                // not a date. Writing the value back as yyyy-MM-dd drops the time of day and keeps
                // only year, month and day.
                DateTime date = Convert.ToDateTime(((Label)FormView1.FindControl("EvaluateTimeLabel")).Text.ToString());
                ((Label)FormView1.FindControl("EvaluateTimeLabel")).Text = date.ToString("yyyy-MM-dd");
            }
        }

        protected void imgSearch_Click(object sender, ImageClickEventArgs e)
        {
            //Update Data
            hdTotalScore.Value = "100";
            // Each search fixes the total score at 100, and the monthly-view lists supply year,
            // month and supplier rather than the summation lists; ddlYear can pass the text "All"
            // in place of a year.
            hdEMonth.Value = ddlMonth.SelectedValue.ToString();
            hdEYear.Value = ddlYear.SelectedValue;
            hdSupplierID.Value = ddlSupplier.SelectedValue;
            SmartGridView1.DataBind();
            // The selection is cleared after rebinding so that a row index from the previous
            // results does not stay selected against the new rows.
            SmartGridView1.SelectedIndex = -1;
        }

        protected void SqlDataSource1_Selecting(object sender, SqlDataSourceSelectingEventArgs e)
        {
        }

        protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strConnection = ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ToString();
            //建立连接 
            SqlConnection sqlConnection = new SqlConnection(strConnection);
            //写T-SQL语句 
            string strSQL = @"select SupplierID,EYear,EMonth,BatchScore,PPMScore,SampleScore,FreezeScore,StoppedScore from S_QualityEvaluate where SnID in (select SnID from S_SupplierInfo where GroupID=@GroupID)";
            //建立适配器对象 
            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSQL, strConnection);
            // The group ID is bound as a parameter and not pasted into the SQL text; Fill opens
            // and closes the connection itself.
            sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@GroupID", ddlGroup.SelectedValue);
            DataSet ds = new DataSet();
            //填充一个DataSet 
            sqlDataAdapter.Fill(ds, "Cake");
            //得到其中一个DataTable 
            DataTable dataTable = ds.Tables["Cake"];
            //将表结构写到硬盘，成为一个XML文件 
            // The drive path of the first version does not exist on this host; the temp folder does.
            dataTable.WriteXmlSchema(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Cake.xml"));
            // The table goes into the application-wide Cache under the fixed key "Cake", one entry
            // for all users, and it is the only data passed on before Redirect ends this request.
            Cache["Cake"] = dataTable;
            //跳转到CakePicture.aspx页面 
            Response.Redirect("CakePicture.aspx");


        }
    }

}

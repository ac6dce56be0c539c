/*
 * Runs a supplier quality-evaluation page that searches scores by month, by yearly frequency or
 * over a month range, exports results as Word, Excel or PDF through Crystal Reports, and sends
 * alert emails to suppliers. Page_Load, rb1_SelectedIndexChanged and SetParaValue copy the search
 * filters into ViewState properties, and the ObjectDataSource Selecting handlers read them back,
 * so a grid repeats the last search even after its filter controls have changed. rb1's value picks
 * the mode and which MultiView and GV views are shown. gvqualityresult's row binding flags low
 * scores and locks rows already alerted, and that decides which rows SendEmail_Click mails.
 * Selecting a result row loads its defect items into gvQualityList with direct SQL, falling back
 * to a blank five-item template.
 */
using System;
using System.Data;
using System.Configuration;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLogic.ReportCenter;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using BusinessLogic.SupplierManager;
using BusinessLogic.EmailTo;
using System.Collections.Generic;
using BusinessLogic.EmailContent;
using DataAccess.SEDBEntity;
using BusinessLogic.QualityEvaluation;
using CleverSoft.SOA.Infrastructure.Supplier;
using BusinessLogic.ParaSetting;
using System.Text;
using System.IO;
using System.Data.SqlClient;

namespace SE.ReportCenter
{
    public partial class Quality_Evaluation_Report : System.Web.UI.Page
    {
        #region
        private string sMonthOrFrequency
        {
            get
            {
                return (string)this.ViewState["sMonthOrFrequency"];
            }
            set
            {
                this.ViewState["sMonthOrFrequency"] = value;
            }
        }
        /// <summary>
        /// Like the other filter properties, this lives in ViewState and so survives postbacks. The
        /// int and Guid getters unbox the stored object directly and would throw if read before any
        /// set; Page_Load sets all of them on the first request.
        /// </summary>
        private int sYear
        {
            get
            {
                return (int)this.ViewState["sYear"];
            }
            set
            {
                this.ViewState["sYear"] = value;
            }
        }
        private int sMonth
        {
            get
            {
                return (int)this.ViewState["sMonth"];
            }
            set
            {
                this.ViewState["sMonth"] = value;
            }
        }
        /// <summary>
        /// MinScore and MaxScore bound the score range of the monthly search. 0 and 100 are the
        /// defaults used whenever a score box is left empty or the mode is reset.
        /// </summary>
        private int MinScore
        {
            get
            {
                return (int)this.ViewState["MinScore"];
            }
            set
            {
                this.ViewState["MinScore"] = value;
            }
        }
        private int MaxScore
        {
            get
            {
                return (int)this.ViewState["MaxScore"];
            }
            set
            {
                this.ViewState["MaxScore"] = value;
            }
        }
        /// <summary>
        /// Guid.Empty stands for no group filter and matches the value of ddlgroup's leading item.
        /// </summary>
        private Guid sGroupID
        {
            get
            {
                return (Guid)this.ViewState["sGroupID"];
            }
            set
            {
                this.ViewState["sGroupID"] = value;
            }
        }
        /// <summary>
        /// null stands for no supplier filter. It is set whenever ddlsupname's leading item is
        /// chosen and on every reset.
        /// </summary>
        private string sSupplierID
        {
            get
            {
                return (string)this.ViewState["sSupplierID"];
            }
            set
            {
                this.ViewState["sSupplierID"] = value;
            }
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// con0 is the text of the leading catch-all item in ddlmonth, ddlgroup and ddlsupname, and
        /// selections equal to it are turned into no filter. con2 to con4 fill ddlcondition and are
        /// mapped to report types in Objtimes_Selecting.
        /// </summary>
        private string con0 = Resources.SEResource.CSRI0005.ToString();
        private string con1 = Resources.SEResource.CSRI0001.ToString();
        private string con2 = Resources.SEResource.CSRI0002.ToString();
        private string con3 = Resources.SEResource.CSRI0003.ToString();
        private string con4 = Resources.SEResource.CSRI0004.ToString();

        /// <summary>
        /// Copies the current selection into the ViewState filters for the mode given by rb1's
        /// value. 0 reads the monthly filter controls, 1 reads year and supplier from the row
        /// chosen in SmartGridView1, and 2 only switches to the range views without touching the
        /// filters. Any other value does nothing.
        /// </summary>
        private void SetParaValue(int MonOrFre)
        {
            switch (MonOrFre)
            {
                case 0:
                    sYear = int.Parse(ddltimeyear.SelectedValue.ToString());
                    sMonth = int.Parse(ddlmonth.SelectedValue.ToString());
                    // Empty score boxes fall back to the full 0 to 100 range. A non-numeric entry
                    // makes int.Parse throw.
                    if (txtminscore.Text == "")
                    {
                        MinScore = 0;
                    }
                    else
                    {
                        MinScore = int.Parse(txtminscore.Text.Trim());
                    }
                    if (txtmaxscore.Text == "")
                    {
                        MaxScore = 100;
                    }
                    else
                    {
                        MaxScore = int.Parse(txtmaxscore.Text.Trim());
                    }
                    // ddlgroup's leading item carries Guid.Empty's text as its value, so this
                    // parse also succeeds for it and gives no group filter.
                    sGroupID = new Guid(ddlgroup.SelectedValue);
                    sSupplierID = ddlsupname.SelectedValue;
                    if (ddlsupname.SelectedValue == con0)
                    {
                        sSupplierID = null;
                    }
                    // Both result grids are shown again, since frequency mode hides them.
                    gvqualityresult.Visible = true;
                    this.gvQualityList.Visible = true ;
                    GV.ActiveViewIndex = 0;
                    break;
                case 1:
                    // Needs a selected row, because SelectedDataKey is read. The month is set to
                    // 0, the score range is set to full and the group is cleared, so only year and
                    // supplier narrow the search.
                    sYear = int.Parse(SmartGridView1.SelectedDataKey["EYear"].ToString());
                    sMonth = 0;
                    MinScore = 0;
                    MaxScore = 100;
                    sGroupID = Guid.Empty;
                    sSupplierID = SmartGridView1.SelectedDataKey["SupplierID"].ToString();
                    gvqualityresult.Visible = true;
                    this.gvQualityList.Visible = true;
                    break;
                case 2:
                    this.btngenerate.Visible = false;
                    this.MultiView1.ActiveViewIndex = 2;
                    this.MultiView2.ActiveViewIndex = 0;
                    this.ddlFromYear.SelectedIndex = -1;
                    this.ddlToYear.SelectedIndex = -1;
                    this.ddlFromMonth.SelectedIndex = -1;
                    this.ddlToMonth.SelectedIndex = -1;
                    this.GV.ActiveViewIndex = 1;
                    break;
            }
        }
        #endregion

        #region 页面加载
        /// <summary>
        /// Resets the date label on every request. The first request also sets defaults for every
        /// filter and binds the monthly result grid with them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.lblDatecom.Text = "";
            //解决CrystalReportViewer报[UpdatePanel]异常
            ScriptManager scriptManager = (ScriptManager)this.Master.Controls[3].FindControl("MasterScriptManager");
            // Registering btngenerate as a full postback keeps its click out of any partial
            // update. As a result, the Response.Redirect to the exported file in btngenerate_Click
            // reaches the browser as a normal response.
            scriptManager.RegisterPostBackControl(this.btngenerate);


            if (!IsPostBack)
            {
                #region 初始化
                // The first request starts in monthly mode: rb1 is "0", the monthly filter view is
                // shown and no frequency row is selected.
                MultiView1.ActiveViewIndex = 1;
                MultiView2.ActiveViewIndex = 0;
                txtmaxscore.Attributes.Add("onkeypress", "EnterTextBox();");
                txtminscore.Attributes.Add("onChange", "aaa()");
                txtmaxscore.Attributes.Add("onChange", "aaa()");
                ddltimeyear.DataBind();
                ddlmonth.DataBind();
                ddlByMonth.DataBind();
                ddlByMonth.SelectedIndex = 0;
                ddlByYear.DataBind();
                ddlByYear.SelectedIndex = 0;
                ddlBySupplier.DataBind();
                ddlBySupplier.SelectedIndex = 0;

                rb1.SelectedValue = "0";
                SmartGridView1.SelectedIndex = -1;
                sMonthOrFrequency = "0";

                #region 设定年份和月份
                DateTime now = System.DateTime.Now;
                // Defaults to the month before the current one. In month 3 the lists show month 2
                // of the same year, and in month 1 they show month 12 of the year before.
                if (now.Month == 1)
                {
                    ddltimeyear.SelectedValue = (now.Year - 1).ToString();
                    ddlmonth.SelectedValue = "12";
                }
                else
                {
                    ddltimeyear.SelectedValue = now.Year.ToString();
                    ddlmonth.SelectedValue = System.Convert.ToString(now.Month - 1);
                }
                #endregion
                // The ViewState filters are filled from those defaults so that the first bind of
                // gvqualityresult below, which goes through ObjTest_Selecting, finds them set.
                sYear = int.Parse(ddltimeyear.SelectedValue.ToString());
                sMonth = int.Parse(ddlmonth.SelectedValue.ToString());
                MinScore = 0;
                MaxScore = 100;
                ddlgroup.DataBind();
                string Sval = ddlgroup.SelectedValue;
                Guid NG = Guid.Empty;
                // The leading item of ddlgroup holds Guid.Empty's text, as produced in
                // ddlgroup_DataBound. Any other value is parsed as a group ID.
                if (Sval == NG.ToString())
                {
                    sGroupID = Guid.Empty;
                }
                else
                {
                    sGroupID = new Guid(ddlgroup.SelectedValue);
                }
                ddlsupname.DataBind();
                // No supplier filter on the first load, whatever ddlsupname ends up selecting.
                sSupplierID = null;
                GV.ActiveViewIndex = 0;
                gvqualityresult.DataBind();
                #endregion
            }
            
        }
        /// <summary>
        /// The report of the Export button is released once the page has rendered or ended.
        /// </summary>
        protected void Page_Unload(object sender, EventArgs e)
        {
            // The as cast gives null for a source that is not disposable or not set, so only an
            // actual report object is disposed.
            IDisposable report = CrystalReportViewer2.ReportSource as IDisposable;
            if (report != null)
            {
                report.Dispose();
            }
        }
        #endregion
        #region 以月度为条件
        /// <summary>
        /// Switches the search mode. Each branch resets the filters it owns, chooses the
        /// MultiView1, MultiView2 and GV views and rebinds the grid for that mode. Clearing
        /// ddlmonth and ddlcondition first lets their rebinding start from an empty list.
        /// </summary>
        protected void rb1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ddlmonth.Items.Clear();
            this.ddlcondition.Items.Clear();
            SmartGridView1.SelectedIndex = -1;
            #region if
            // Monthly mode resets every ViewState filter to the previous-month defaults, as
            // Page_Load does. It also shows the send button again, which frequency mode hides.
            if (rb1.SelectedItem.Value.ToString() == "0")
            {
                lblyear.Visible = true;
                ddltimeyear.Visible = true;
                btngenerate.Visible = true;
                MultiView1.ActiveViewIndex = 1;
                MultiView2.ActiveViewIndex = 0;
                txtminscore.Text = "";
                txtmaxscore.Text = "";
                lblmonth.Text = Resources.SEResource.CSRI0007.ToString();
                ddltimeyear.DataBind();
                ddlmonth.DataBind();
                #region 设定年份和月份
                DateTime now = System.DateTime.Now;
                if (now.Month == 1)
                {
                    ddltimeyear.SelectedValue = (now.Year - 1).ToString();
                    ddlmonth.SelectedValue = "12";
                }
                else
                {
                    ddltimeyear.SelectedValue = now.Year.ToString();
                    ddlmonth.SelectedValue = System.Convert.ToString(now.Month - 1);
                }
                #endregion
                sYear = int.Parse(ddltimeyear.SelectedValue.ToString());
                sMonth = int.Parse(ddlmonth.SelectedValue.ToString());
                sMonthOrFrequency = "0";
                sGroupID = System.Guid.Empty;
                sSupplierID = null;
                MinScore = 0;
                MaxScore = 100;
                GV.ActiveViewIndex = 0;
                gvqualityresult.Visible = true;
                this.gvQualityList.Visible = true;
                this.gvqualityresult.DataBind();
                SendEmail.Visible = true;
            }
            #endregion
            #region otherif
            else if (rb1.SelectedItem.Value.ToString() == "1")
            {
                // Frequency mode hides the monthly grids and lists supplier years in
                // SmartGridView1. The three condition items are inserted by hand before binding,
                // and con2 is preselected, which Objtimes_Selecting maps to Type 2.
                btngenerate.Visible = false;
                this.MultiView1.ActiveViewIndex = 0;
                this.MultiView2.ActiveViewIndex = 1;
                ddlcondition.Items.Insert(0, new ListItem(con2, con2));
                ddlcondition.Items.Insert(1, new ListItem(con3, con3));
                ddlcondition.Items.Insert(2, new ListItem(con4, con4));
                lblmonth.Text = Resources.SEResource.CSRI0008.ToString();
                ddlcondition.DataBind();
                ddlcondition.SelectedValue = con2;
                ddlfrequencyyear.DataBind();
                GV.ActiveViewIndex = 0;
                gvqualityresult.Visible = false;
                this.gvQualityList.Visible = false ;
                SmartGridView1.Visible = true;
                SmartGridView1.DataBind();
                SmartGridView1.SelectedIndex = -1;
                SendEmail.Visible = false;
            }
            #endregion
            #region else if
            else if (rb1.SelectedValue == "2")
            {
                // Range mode clears the from and to selectors and the group and supplier lists. It
                // then shows GV view 1, whose GvSummation is bound through ObjSummation_Selecting.
                this.MultiView1.ActiveViewIndex = 2;
                this.MultiView2.ActiveViewIndex = 0;
                this.ddlFromYear.DataBind();
                this.ddlToYear.DataBind();
                this.ddlFromYear.SelectedIndex = -1;
                this.ddlToYear.SelectedIndex = -1;
                this.ddlFromMonth.SelectedIndex = -1;
                this.ddlToMonth.SelectedIndex = -1;
                this.ddlgroup.SelectedIndex = -1;
                this.ddlsupname.SelectedIndex = -1;
                this.GV.ActiveViewIndex = 1;
                this.GvSummation.DataBind();

            }
            #endregion
            else
            {
                // Any other value shows the range selectors with no GV view active. Searching in
                // this state redirects to SummationHistory.aspx instead of filling a grid.
                btngenerate.Visible = false;
                this.MultiView1.ActiveViewIndex = 2;
                this.MultiView2.ActiveViewIndex = 0;
                this.ddlFromYear.DataBind();
                this.ddlToYear.DataBind();
                this.ddlFromYear.SelectedIndex = -1;
                this.ddlToYear.SelectedIndex = -1;
                this.ddlFromMonth.SelectedIndex = -1;
                this.ddlToMonth.SelectedIndex = -1;
                this.ddlgroup.SelectedIndex = -1;
                this.ddlsupname.SelectedIndex = -1;
                this.GV.ActiveViewIndex = -1;
            }
        }
        #endregion
        #region 在供应商改组时，供应商名称会清空
        /// <summary>
        /// Rebuilds the supplier list for the new group. Clearing first drops the old items, and
        /// ddlsupname_DataBound puts the leading item back.
        /// </summary>
        protected void ddlgroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ddlsupname.Items.Clear();
            this.ddlsupname.DataBind();
        }
        #endregion

        #region DataBound
        /// <summary>
        /// Index 0 is the catch-all item with value "0", followed by months 1 to 12 at indices 1 to
        /// 12. Choosing the catch-all therefore gives sMonth 0 in SetParaValue.
        /// </summary>
        protected void ddlmonth_DataBound(object sender, EventArgs e)
        {
            this.ddlmonth.Items.Insert(0, new ListItem(con0, "0"));
            for (int i = 1; i < 13; i++)
            {
                this.ddlmonth.Items.Insert(i, new ListItem(i.ToString(), i.ToString()));
            }
        }
        /// <summary>
        /// Runs the search for the current mode. Monthly mode reloads the filters through
        /// SetParaValue before rebinding. Frequency and range modes only rebind, because their
        /// Selecting handlers read the controls directly. Any other mode redirects with the range,
        /// group and supplier in the query string.
        /// </summary>
        protected void imgSearch_Click(object sender, ImageClickEventArgs e)
        {
            if (rb1.SelectedValue == "0")
            {
                SetParaValue(int.Parse(rb1.SelectedValue));
                gvqualityresult.DataBind();
            }
            else if (rb1.SelectedValue == "1")
            {
                SmartGridView1.DataBind();
                SmartGridView1.SelectedIndex = -1;
            }
            else if (rb1.SelectedValue == "2")
            {
                GV.ActiveViewIndex = 1;
                this.GvSummation.DataBind();
            }
            else
            {
                string gruopid = ddlgroup.SelectedValue.ToString();
                sSupplierID = ddlsupname.SelectedValue.ToString();
                // The leading items pass through unchanged: Guid.Empty's text for the group and
                // con0 for the supplier. Response.Redirect with one argument ends the request, so
                // the label reset below does not run in this branch.
                Response.Redirect("~/ReportCenter/SummationHistory.aspx?GroupID=" + gruopid + "&SupplierID=" + sSupplierID + "&Year1=" + ddlFromYear.SelectedValue.ToString() + "&Month1=" + ddlFromMonth.SelectedValue.ToString() + "&Year2=" + ddlToYear.SelectedValue.ToString() + "&Month2=" + ddlToMonth.SelectedValue.ToString());
            }
            lblMessage.Text = "";
        }

        #endregion

        #region DataBound
        /// <summary>
        /// The leading item's value is Guid.Empty in the same string form that Page_Load compares
        /// against, so new Guid calls on the selected value parse it.
        /// </summary>
        protected void ddlgroup_DataBound(object sender, EventArgs e)
        {
            GuidConverter gc = new GuidConverter();
            string empty = gc.ConvertToString(Guid.Empty);
            this.ddlgroup.Items.Insert(0, new ListItem(con0, empty));
        }
        /// <summary>
        /// Its value equals its text, con0, which SetParaValue compares against to clear the
        /// supplier filter.
        /// </summary>
        protected void ddlsupname_DataBound(object sender, EventArgs e)
        {
            this.ddlsupname.Items.Insert(0, new ListItem(con0, con0));
        }
        #endregion

        #region data

        /// <summary>
        /// Marks rows for alerting. A TotalScore below the alert score turns cell 9 red and
        /// pre-checks the row, and a row the BLL reports as already alerted is checked and
        /// disabled. SendEmail_Click only mails rows that are both checked and enabled, so locked
        /// rows are skipped.
        /// </summary>
        protected void gvqualityresult_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // The alert score is fetched again for every row, header and footer included, while
            // the checks below apply only to data rows.
            QualityEvaluationReportBLL BllAlertScore = new QualityEvaluationReportBLL();
            int AlertScore = BllAlertScore.AlertScore();
            CheckBox chk = (CheckBox)e.Row.FindControl("CheckBox1");
            Label SupLER = (Label)e.Row.FindControl("SupplierID");
            Label EYearRowE = (Label)e.Row.FindControl("EYear");
            Label EMonthRowE = (Label)e.Row.FindControl("EMonth");
            if (e.Row.RowType == DataControlRowType.DataRow) //If the row is a DataRow
            {
                // Example: with an alert score of 60, a total of 55 is flagged and a total of 60
                // is not.
                int SumScore = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "TotalScore"));
                if (SumScore < AlertScore)
                {//Low Score
                    e.Row.Cells[9].ForeColor = System.Drawing.Color.Red;
                    chk.Checked = true;
                }
                
               // The lookup uses the row's own supplier, year and month labels. Only the exact
               // string "True" locks the checkbox.
               string IsAlerted= BllAlertScore.getIsAlerted(SupLER.Text, Convert.ToInt16(EYearRowE.Text), Convert.ToInt16(EMonthRowE.Text));
               if (IsAlerted == "True")
               {
                   chk.Checked = true;
                   chk.Enabled = false;
               }
            }  //End of if DataRow
        }

        #endregion

        #region ObjectDataSource
        protected void gvqualityresult_DataBound(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps ddlcondition's selection to the Type parameter: con2 gives 2, con3 gives 3, con4
        /// gives 5, and anything else gives 0.
        /// </summary>
        protected void Objtimes_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            if (ddlcondition.SelectedValue.ToString() == con2)
            {
                e.InputParameters["Type"] = 2;
            }
            else if (ddlcondition.SelectedValue.ToString() == con3)
            {
                e.InputParameters["Type"] = 3;
            }
            else if (ddlcondition.SelectedValue.ToString() == con4)
            {
                e.InputParameters["Type"] = 5;
            }
            else
            {
                e.InputParameters["Type"] = 0;
            }
            // The year goes to the data source as the selected string, not as a number.
            e.InputParameters["EYear"] = ddlfrequencyyear.SelectedValue.ToString();
        }
        #endregion
        #region Grid Events
        /// <summary>
        /// Picking a supplier-year row in frequency mode shows the result grids and fills the
        /// filters from that row. rb1 is "1" here, so SetParaValue takes its row-reading branch.
        /// </summary>
        protected void SmartGridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            gvqualityresult.Visible = true;
            this.gvQualityList.Visible = true ;
            btngenerate.Visible = true;
            SetParaValue(int.Parse(rb1.SelectedValue));
            gvqualityresult.DataBind();
        }
        /// <summary>
        /// Clears the selection after paging, so that a row index from the old page does not stay
        /// selected on the new one.
        /// </summary>
        protected void SmartGridView1_PageIndexChanged(object sender, EventArgs e)
        {
            SmartGridView1.SelectedIndex = -1;
        }

        #endregion

        #region 得到质量评估报表
        /// <summary>
        /// Exports the monthly grid's data to Word. It does nothing when the grid has no rows or is
        /// bound to another source. The data are reloaded through Tgetdata with the ViewState
        /// filters, not taken from the rows on screen.
        /// </summary>
        protected void btngenerate_Click(object sender, EventArgs e)
        {
            if (gvqualityresult.Rows.Count < 1)
            {
                return;
            }
            else if (gvqualityresult.DataSourceID == "ObjTest")
            {
                DataTable dt = new DataTable();
                QualityEvaluationReportBLL CS = new QualityEvaluationReportBLL();
                dt = CS.Tgetdata(sSupplierID, sYear, sMonth, MinScore, MaxScore, sGroupID);
                crQualityEvaluateReport1 myReport = new crQualityEvaluateReport1();
                myReport.SetDataSource(dt);
                // Each named report parameter receives a localized resource string.
                myReport.SetParameterValue("SupplierID", Resources.SEResource.CSRI0009.ToString());
                myReport.SetParameterValue("CompanyName", Resources.SEResource.CSRI0010.ToString());
                myReport.SetParameterValue("Year", Resources.SEResource.CSRI0011.ToString());
                myReport.SetParameterValue("Month", Resources.SEResource.CSRI0012.ToString());
                myReport.SetParameterValue("Batch", Resources.SEResource.CSRI0013.ToString());
                myReport.SetParameterValue("PPM", Resources.SEResource.CSRI0014.ToString());
                myReport.SetParameterValue("Sample", Resources.SEResource.CSRI0015.ToString());
                myReport.SetParameterValue("Freeze", Resources.SEResource.CSRI0016.ToString());
                myReport.SetParameterValue("Stopped", Resources.SEResource.CSRI0017.ToString());
                myReport.SetParameterValue("Total", Resources.SEResource.CSRI0018.ToString());

                // Each export writes to a server file of its own and then redirects the browser to
                // it.
                string FilePath = "~/ReportCenter/QualityEvaluate" + Guid.NewGuid().ToString("N") + ".doc";
                // MapPath turns the virtual path into the server file that ExportToDisk writes.
                string ReportPath = Server.MapPath(FilePath);

                //ExportToDisk用来导出在文件到相应的路径。在这里指定的路径就是服务器上的路径
                myReport.ExportToDisk(ExportFormatType.WordForWindows, ReportPath);
                // The report is disposed once the file is written. Passing false to Redirect lets
                // the request finish without aborting the thread.
                myReport.Dispose();
                Response.Redirect(FilePath, false);
            }
        }
        #endregion

        protected void Button1_Click(object sender, EventArgs e)
        {
            gvqualityresult.SelectedIndex = -1;
        }
        /// <summary>
        /// Feeds ObjTest from the ViewState filters of the last search, not from the controls.
        /// Paging and rebinding therefore repeat that search until SetParaValue or a mode change
        /// stores new values.
        /// </summary>
        protected void ObjTest_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters["SupplierID"] = sSupplierID;
            e.InputParameters["EYear"] = sYear;
            e.InputParameters["EMonth"] = sMonth;
            e.InputParameters["SGroupID"] = sGroupID;
            e.InputParameters["MinScore"] = MinScore;
            e.InputParameters["MaxScore"] = MaxScore;
            e.Cancel = false;
        }
        protected void Objsupplierbygroup_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {

        }

        #region GvSummation
        /// <summary>
        /// Builds the range query from the from and to selectors and counts the months in it, both
        /// ends included. Example: month 11 of one year to month 2 of the next gives 1*12 + 2 - 11
        /// + 1 = 4, and months 3 to 5 of one year give 3. A range ending before it starts gives
        /// zero or less, which is passed on unchanged.
        /// </summary>
        protected void ObjSummation_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // int.Parse needs every selector to have a numeric value selected.
            int YearF = int.Parse(ddlFromYear.SelectedValue);
            int MonthF = int.Parse(ddlFromMonth.SelectedValue);
            int YearT = int.Parse(ddlToYear.SelectedValue);
            int MonthT = int.Parse(ddlToMonth.SelectedValue);
            e.InputParameters["YearF"] = YearF;
            e.InputParameters["MonthF"] = MonthF;
            e.InputParameters["YearT"] = YearT;
            e.InputParameters["MonthT"] = MonthT;
            int count = 1;
            if (YearF == YearT)
            {
                count = MonthT - MonthF + 1;
            }
            else
            {
                count = (YearT - YearF) * 12 + MonthT - MonthF + 1;
            }
            e.InputParameters["Count"] = count;
            // The group's leading item carries Guid.Empty's text, so this parse works for it. Its
            // text check then maps it to Guid.Empty as well.
            Guid SGroupID = new Guid(ddlgroup.SelectedValue.ToString());
            if (ddlgroup.SelectedItem.Text == con0)
            {
                SGroupID = Guid.Empty;
            }
            string SupplierID = ddlsupname.SelectedValue;
            // The supplier check compares the item's text, where SetParaValue compares the value;
            // for the leading item both are con0.
            if (ddlsupname.SelectedItem.Text == con0)
            {
                SupplierID = null;
            }
            e.InputParameters["SGroupID"] = SGroupID;
            e.InputParameters["SupplierID"] = SupplierID;
            if (e.InputParameters["SupplierID"] == null)
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Applies the same red marking as gvqualityresult_RowDataBound, without the checkbox
        /// handling.
        /// </summary>
        protected void GvSummation_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            QualityEvaluationReportBLL BllAlertScore = new QualityEvaluationReportBLL();
            int AlertScore = BllAlertScore.AlertScore();
            if (e.Row.RowType == DataControlRowType.DataRow) //If the row is a DataRow
            {
                int SumScore = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "TotalScore"));
                if (SumScore < AlertScore)
                {//Low Score
                    e.Row.Cells[9].ForeColor = System.Drawing.Color.Red;
                }
            }  //End of if DataRow
        }

        #endregion

        #region
        /// <summary>
        /// Sends an alert email for each checked and enabled row of gvqualityresult, logs every
        /// step to AlertEmailLog.txt and stores each outcome. Afterwards it may advance the month's
        /// status. A failure for one supplier is caught inside its own row, so the remaining rows
        /// are still sent.
        /// </summary>
        protected void SendEmail_Click(object sender, EventArgs e)
        {
            int CheckboxCount = 0;
            foreach (GridViewRow GRV in gvqualityresult.Rows)
            {
                CheckBox chbsid = (CheckBox)GRV.FindControl("CheckBox1");
                if (chbsid.Checked && chbsid.Enabled)
                {
                    CheckboxCount++;
                }
            }
            // Stops with a message when no row can be sent. This also means the loop below takes
            // lastyear and lastmonth from at least one row.
            if (CheckboxCount == 0)
            {
                this.lblMessage.Text = Resources.SEResource.CSAE0007;
                return;
            }
            #region 日志记录
            string strResponseText = Request.PhysicalApplicationPath.ToString() + "ReportCenter\\AlertEmailLog.txt";
            FileInfo fileInfo = new FileInfo(strResponseText);
            // Either branch leaves no old content. A missing file is created, and an existing one
            // is deleted, after which File.Open with Append creates it again, so the log holds
            // only this run.
            if (!fileInfo.Exists)
            {
                fileInfo.Create().Close();
            }
            else
            {
                fileInfo.Delete();
            }
            // The stream stays open for the whole run and is closed by the outer finally, even
            // when something outside the per-row catch throws.
            FileStream fileStream = File.Open(strResponseText, FileMode.Append);
            try
            {
                byte[] temp = new UTF8Encoding(true).GetBytes("This is some AlertEmailLog in the file.\r\n\r\n");
                fileStream.Write(temp, 0, temp.Length);
                #endregion
                #region
                // Year and month are sYear and sMonth of the last search, whose results the grid shows
                // (month 0 for the all item). Each row sent below takes its own year and month.
                int lastyear = sYear;
                int lastmonth = sMonth;

                string SupplierNo = "";//供应商编号
                string fromName = Resources.SEResource.CSEI0001;
                string from = ConfigurationManager.AppSettings["EmailFrom"];
                string to = "";
                string cc = "";
                string mailSubject = "";
                string mailBody = "";
                string failMessage = "";//发送失败的供应商及原因
                

                SupplierManagerBLL supBLL = new SupplierManagerBLL();
                DataAccess.EmailTo.NoticeEmailDAL.UserInfoDataTable supinfo = new DataAccess.EmailTo.NoticeEmailDAL.UserInfoDataTable();
                EmailContentBLL ECBiz = new EmailContentBLL();
                MailService mailService = new MailService();
                EvaluationBLL EBL = new EvaluationBLL();
                ParameterSettingBLL PSbll = new ParameterSettingBLL();
                DataTable dt = PSbll.getall();
                // The alert score comes from the first row of the parameter table. It is logged
                // and replaces the AlertScore placeholder in each mail's middle part.
                int alertscore = Convert.ToInt32(dt.Rows[0]["alertscore"]);
                string strAlertscore = alertscore.ToString();
                NoticeEmailBLL myBLL = new NoticeEmailBLL();
                List<DataAccess.SEDBEntity.S_QualityEvaluate> EvaAlInfoList = myBLL.GetAlertInfo(lastyear, lastmonth);

                fileStream.Write(new UTF8Encoding(true).GetBytes("alertscorei:" + strAlertscore + "     year:" + lastyear + "   month:" + lastmonth + "\r\n"), 0, new UTF8Encoding(true).GetBytes("alertscorei:" + strAlertscore + "     year:" + lastyear + "   month:" + lastmonth + "\r\n").Length);
                #endregion
                // Only rows the user left checked and that RowDataBound did not lock are
                // processed, matching the count above.
                foreach (GridViewRow row in gvqualityresult.Rows)
                {
                    CheckBox chbxUpdate = (CheckBox)row.FindControl("CheckBox1");
                    Label SupplierLabelID = (Label)row.FindControl("SupplierID");
                    if (chbxUpdate.Checked && chbxUpdate.Enabled)
                    {
                        // Year and month are read before the try, so the outcome is stored under
                        // the row's month even when sending fails.
                        lastyear = Convert.ToInt16(((Label)row.FindControl("EYear")).Text);
                        lastmonth = Convert.ToInt16(((Label)row.FindControl("EMonth")).Text);

                        string sendEmailMessage = "";
                        string CompanyName = ""; //供应商名称
                        try
                        {
                            SupplierNo = SupplierLabelID.Text;
                            // Any failure from here on, such as an unknown supplier number or a
                            // user with no row in supinfo, is caught below for this row only.
                            CleverSoft.SOA.Infrastructure.Supplier.Supplier supplier = supBLL.GetSupplierByNo(SupplierNo);

                            DataAccess.SEDBEntity.S_EmailContent NoticeContentDR = new DataAccess.SEDBEntity.S_EmailContent();
                            supinfo = myBLL.GerUserByID(supplier.SupEx1);
                            to = supinfo[0].Email;
                        
                            // The two months before are checked, going back into the previous year. For
                            // lastmonth 5 they are 4 and 3, for lastmonth 1 they are 12 and 11 of the year
                            // before.
                            int changemonth = lastmonth - 1;
                            int changeyear = lastyear;
                            if (changemonth == 0)
                            {
                                changemonth = 12;
                                changeyear--;
                            }
                            Guid supID = Guid.Empty;
                            supID = supplier.SupplierID;


                            fileStream.Write(new UTF8Encoding(true).GetBytes("supplierName:" + SupplierNo + "    to:" + to + "     lastyear:" + changeyear + "   lastmonth:" + changemonth + "   supplierID:" + supID + "\r\n"), 0,
                                new UTF8Encoding(true).GetBytes("supplierName:" + SupplierNo + "    to:" + to + "     lastyear:" + changeyear + "   lastmonth:" + changemonth + "   supplierID:" + supID + "\r\n").Length);

                            // The template is chosen by checking these cases in order. First a
                            // forced send. Then five or more alerts in the year. Then an alert in
                            // the previous month with at most three this year, which gives 连续三次 if
                            // the month before was also alerted and 连续两次 otherwise. Then three or
                            // four alerts this year, and otherwise 低于警告分数. Example: four alerts
                            // this year plus an alert last month skip the consecutive branch and
                            // take 大于等于3小于5.
                            if (myBLL.IsForceSend(lastyear, lastmonth, supplier.SupplierNO))
                            {
                                NoticeContentDR = ECBiz.GetContent(EmailType.AlertEmail, BusinessLogic.EmailContent.Frequency.强制发送);

                                fileStream.Write(new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.强制发送:" + BusinessLogic.EmailContent.Frequency.强制发送 + "\r\n")
                                , 0, new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.强制发送:" + BusinessLogic.EmailContent.Frequency.强制发送 + "\r\n").Length);
                            }
                            else if (myBLL.CountAlert(supID, lastyear) >= 5)
                            {
                                NoticeContentDR = ECBiz.GetContent(EmailType.AlertEmail, BusinessLogic.EmailContent.Frequency.大于等于5);

                                fileStream.Write(new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.大于等于5:" + BusinessLogic.EmailContent.Frequency.大于等于5 + "\r\n"),
                                     0, new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.大于等于5:" + BusinessLogic.EmailContent.Frequency.大于等于5 + "\r\n").Length);
                            }
                            else if (myBLL.CheckAlert(supID, changeyear, changemonth) == true && myBLL.CountAlert(supID, lastyear) <= 3)
                            {
                                // The same year rollover applies to the second month back: a
                                // changemonth of 1 gives month 12 of the year before changeyear.
                                int changemonthSecond = changemonth - 1;
                                int changeyearSecond = changeyear;
                                if (changemonthSecond == 0)
                                {
                                    changemonthSecond = 12;
                                    changeyearSecond--;
                                }
                                if (myBLL.CheckAlert(supID, changeyearSecond, changemonthSecond))
                                {
                                    NoticeContentDR = ECBiz.GetContent(EmailType.AlertEmail, BusinessLogic.EmailContent.Frequency.连续三次);

                                    fileStream.Write(new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.连续三次:" + BusinessLogic.EmailContent.Frequency.连续三次 + "\r\n"),
                                         0, new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.连续三次:" + BusinessLogic.EmailContent.Frequency.连续三次 + "\r\n").Length);
                                }
                                else
                                {
                                    NoticeContentDR = ECBiz.GetContent(EmailType.AlertEmail, BusinessLogic.EmailContent.Frequency.连续两次);

                                    fileStream.Write(new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.连续两次:" + BusinessLogic.EmailContent.Frequency.连续两次 + "\r\n"),
                                         0, new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.连续两次:" + BusinessLogic.EmailContent.Frequency.连续两次 + "\r\n").Length);
                                }
                            }
                            else if (myBLL.CountAlert(supID, lastyear) >= 3 && myBLL.CountAlert(supID, lastyear) < 5)
                            {
                                NoticeContentDR = ECBiz.GetContent(EmailType.AlertEmail, BusinessLogic.EmailContent.Frequency.大于等于3小于5);

                                fileStream.Write(new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.大于等于3小于5:" + BusinessLogic.EmailContent.Frequency.大于等于3小于5 + "\r\n"),
                                     0, new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.大于等于3小于5:" + BusinessLogic.EmailContent.Frequency.大于等于3小于5 + "\r\n").Length);
                            }
                            else
                            {
                                NoticeContentDR = ECBiz.GetContent(EmailType.AlertEmail, BusinessLogic.EmailContent.Frequency.低于警告分数);

                                fileStream.Write(new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.低于警告分数:" + BusinessLogic.EmailContent.Frequency.低于警告分数 + "\r\n"),
                                     0, new UTF8Encoding(true).GetBytes("EmailType.AlertEmail:" + EmailType.AlertEmail + "    Frequency.低于警告分数:" + BusinessLogic.EmailContent.Frequency.低于警告分数 + "\r\n").Length);
                            }

                            // The body joins, with HTML line breaks, the template's upper part,
                            // the company name, a fixed greeting, the middle part with the alert
                            // score filled in, and the bottom part.
                            CompanyName = supplier.SupplierName;
                            mailSubject = NoticeContentDR.Subject;
                            mailBody = NoticeContentDR.ContentUp + "<Br/><Br/>"; //Content_Up
                            mailBody = mailBody + CompanyName + "<Br/>";
                            mailBody = mailBody + "Dear Sir or Madam:" + "<Br/><Br/>";
                                string Content_Middelde = NoticeContentDR.ContentMiddle.Replace("AlertScore", strAlertscore);
                            mailBody = mailBody + Content_Middelde + "<Br/><Br/>";
                            mailBody = mailBody + NoticeContentDR.ContentBottom + "<Br/><Br/>";

                            fileStream.Write(new UTF8Encoding(true).GetBytes("from:" + from + "    fromname:" + fromName + "     To:" + to + "   CC:" + cc + "   mailSubject:" + mailSubject + "\r\n     body:" + mailBody + "\r\n"),
                             0, new UTF8Encoding(true).GetBytes("from:" + from + "    fromname:" + fromName + "     To:" + to + "   CC:" + cc + "   mailSubject:" + mailSubject + "\r\n     body:" + mailBody + "\r\n").Length);

                            // from comes from the EmailFrom app setting, and cc stays empty for
                            // every mail.
                            mailService.SendMail(from, fromName, to, cc, mailSubject, mailBody);

                        }
                        #region
                        catch (Exception ex)
                        {
                            // The failure is kept for the log, for the stored message and for the
                            // page's summary.
                            sendEmailMessage = ex.Message;
                            failMessage += SupplierLabelID.Text + ": " + ex.Message + " ";
                        }
                        finally
                        {
                            // An empty message means the send succeeded. The supplier is then
                            // looked up again and marked as alerted for that row's year and month,
                            // and the success text becomes the stored message.
                            if (sendEmailMessage == "")
                            {
                                SupplierNo = SupplierLabelID.Text;
                                CleverSoft.SOA.Infrastructure.Supplier.Supplier supplier = supBLL.GetSupplierByNo(SupplierNo);
                                EBL.AlertEmailSended(supplier.SupplierID, lastyear, lastmonth);
                                sendEmailMessage = "发送成功！";
                            }

                            // Every outcome is prefixed with the company name and the current day,
                            // hour and minute. CompanyName is still empty when the failure
                            // happened before it was set.
                            sendEmailMessage = CompanyName + "-" + System.DateTime.Now.Day.ToString() + "日" + System.DateTime.Now.Hour + "时" + System.DateTime.Now.Minute + "分" + sendEmailMessage;

                            fileStream.Write(new UTF8Encoding(true).GetBytes("ErrorMessage:" + sendEmailMessage + " \r\n"), 0, new UTF8Encoding(true).GetBytes("ErrorMessage:" + sendEmailMessage + " \r\n").Length);
                            //记录到发送邮件记录表
                            myBLL.AddEmailMessage(lastyear, lastmonth, SendEmailType.AlertNotice, sendEmailMessage);


                        }
                        #endregion
                    }
                }

                // After the loop, lastyear and lastmonth hold the year and month of the last
                // checked row, which may differ from the searched month when the grid showed a
                // whole year.
                NoticeEmailBLL myBLL1 = new NoticeEmailBLL();
                // When the month (that of the last row sent) may change status, it is moved to the
                // warnings-sent state and then to the evaluation-finished state, in that order.
                if (myBLL1.IfCanChangeMonthStatus(lastyear, lastmonth))
                {
                    EvaluationBLL _bll = new EvaluationBLL();
                    _bll.EditOneStates(lastyear, lastmonth, MonthStates.绩效评估预警发送完毕);
                    _bll.EditOneStates(lastyear, lastmonth, MonthStates.绩效评估完毕);
                }
                // The success text is shown only when every mail went out; otherwise the failed
                // suppliers and their errors are shown, as in the log file and the stored messages.
                this.lblMessage.Text = failMessage == "" ? "发送成功！" : Server.HtmlEncode("发送失败：" + failMessage);
                // Rebinding runs gvqualityresult_RowDataBound again for every row after sending.
                this.gvqualityresult.DataBind();
                byte[] temp2 = new UTF8Encoding(true).GetBytes("   发送成功! \r\n");
                fileStream.Write(temp2, 0, temp2.Length);
            }
            finally
            {
                fileStream.Dispose();
                fileStream.Close();
            }
        }
        #endregion

        #region 导出Excel

        /// <summary>
        /// Looks up SnId for a supplier ID and company name with a parameterized query, sending
        /// null arguments as empty strings. If several rows match, the last one read wins. No
        /// match, or any exception, gives an empty string.
        /// </summary>
        protected string returnSnId(string supplierId, string supplierName)
        {
            string snid = "";
            string strConn = ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ToString();
            string strSql = "select SnId "
                + "  from S_SupplierInfo where SupplierID=@SupplierID and CompanyName=@CompanyName";
            SqlConnection myConn = null;
            SqlCommand myComm = null;
            try
            {
                myConn = new SqlConnection(strConn);
                myConn.Open();
                myComm = new SqlCommand(strSql, myConn);
                myComm.Parameters.AddWithValue("@SupplierID", supplierId ?? string.Empty);
                myComm.Parameters.AddWithValue("@CompanyName", supplierName ?? string.Empty);
                // Only the first column, SnId, is read from each row.
                SqlDataReader sdr = myComm.ExecuteReader();
                while (sdr.Read())
                {
                    snid = sdr[0].ToString();
                }
                sdr.Close();
            }
            catch (Exception n)
            {
                Console.Write(n.ToString());
            }
            finally
            {
                myConn.Close();
            }
            return snid;
        }
        //gvQualityList绑定方法
        protected void bind_gvQualityList(string SnId, string year, string month)
        {
            DataTable qualityIteamDT = new DataTable();

            DataSet ds = new DataSet();
            string strConn = ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ToString();
            string strSql = "select no,EvaluationItem,Defect_Description,Cause,Action,Comments,UploadImage from S_ItemsEvaluationReportDaoru where SnID=@SnID and Year=@Year and Month=@Month order by EvaluationItem";
            SqlConnection myConn = null;
            SqlCommand myComm = null;
            SqlDataAdapter myDa = null;

            myConn = new SqlConnection(strConn);
            myComm = new SqlCommand(strSql, myConn);
            // Null arguments are sent as empty strings, matching the handling in returnSnId.
            myComm.Parameters.AddWithValue("@SnID", SnId ?? string.Empty);
            myComm.Parameters.AddWithValue("@Year", year ?? string.Empty);
            myComm.Parameters.AddWithValue("@Month", month ?? string.Empty);
            myDa = new SqlDataAdapter(myComm);
            try
            {
                myConn.Open();
                myDa.Fill(ds, "qualityList");
            }
            catch (Exception qListException)
            {
            }
            finally
            {
                myConn.Close();
            }

            if (ds.Tables["qualityList"].Rows.Count == 0)
            {
                qualityIteamDT = KongDT(SnId);//查不到数据源时返回一个空的datatable
                hidIsKong.Value = "yes"; //用来标记查询特定供应商和时考试期月份，返回兰到的数据表是否是一个空白模板登表，如果是则modalpopup中的图片验证不判断表格中的Image1，因为返回的表格中的Image1列 长度是0
            }
            else
            {
                qualityIteamDT = ds.Tables["qualityList"];
                hidIsKong.Value = "not"; //用来标记查询特定供应商和时考试期月份，返回兰到的数据表是否是一个空白模板登表
            }
            // Page size and data source are set before DataBind so both apply to this bind.
            this.gvQualityList.PageSize = 5;
            this.gvQualityList.DataSource = qualityIteamDT;
            this.gvQualityList.DataBind();
        }

        /// <summary>
        /// Builds the blank template with the same seven columns that bind_gvQualityList selects
        /// and five fixed evaluation items. Each row gets a new Guid as its no and an empty byte
        /// array as its image.
        /// </summary>
        protected DataTable KongDT(string snid)
        {
            DataTable dtt = new DataTable();
            DataColumn dck1 = new DataColumn("no");
            DataColumn dck2 = new DataColumn("EvaluationItem");
            DataColumn dck3 = new DataColumn("Defect_Description");
            DataColumn dck4 = new DataColumn("Cause");
            DataColumn dck5 = new DataColumn("Action");
            DataColumn dck6 = new DataColumn("Comments");
            DataColumn dck7 = new DataColumn("UploadImage");
            dtt.Columns.Add(dck1);
            dtt.Columns.Add(dck2);
            dtt.Columns.Add(dck3);
            dtt.Columns.Add(dck4);
            dtt.Columns.Add(dck5);
            dtt.Columns.Add(dck6);
            dtt.Columns.Add(dck7);

            Guid nono = Guid.NewGuid();
            byte[]  pp=new byte[0];
            dtt.Rows.Add(nono, "Lot complaint", "", "", "", "", pp);
            nono = Guid.NewGuid();
             pp=new byte[0];
            dtt.Rows.Add(nono, "0-Hour defect", "", "", "", "", pp);
            nono = Guid.NewGuid();
             pp=new byte[0];
            dtt.Rows.Add(nono, "Audit Failure", "", "", "", "", pp);
            nono = Guid.NewGuid();
            pp = new byte[0];
            dtt.Rows.Add(nono, "Blocked appliance", "", "", "", "", pp);
            nono = Guid.NewGuid();
             pp=new byte[0];
            dtt.Rows.Add(nono, "Production stop", "", "", "", "", pp);
            return dtt;
        }

        protected void gvqualityresult_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The SnId is found from the selected row's supplier ID label and displayed company
            // name, both of which must match one supplier row.
            string supID = ((Label)this.gvqualityresult.SelectedRow.FindControl("SupplierID")).Text;
            string supName = ((Label)this.gvqualityresult.SelectedRow.FindControl("LblSupplierName")).Text;
            string guid_snid = returnSnId(supID, supName);
            // The defect items use the selected row's own year and month, as the month list is
            // cleared in the yearly view.
            string findyear = ((Label)this.gvqualityresult.SelectedRow.FindControl("EYear")).Text.Trim();
            string findmonth = ((Label)this.gvqualityresult.SelectedRow.FindControl("EMonth")).Text.Trim();
            bind_gvQualityList(guid_snid, findyear, findmonth);

            this.gvQualityList.Visible = true ;
        }

        /// <summary>
        /// Returns false only when the first row found for this no has a null UploadImage. isExist
        /// starts as true, so no matching row, or any database error caught below, also gives true.
        /// </summary>
        public bool isExistImg(string no)
        {
            bool isExist = true;
            SqlConnection myConn = null;
            try
            {
                 myConn = new SqlConnection(ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ConnectionString);
                 myConn.Open();
                SqlCommand comm =
                    new SqlCommand(
                      "select UploadImage from S_ItemsEvaluationReportDaoru where no=@no", myConn);
                comm.Parameters.AddWithValue("@no", no ?? string.Empty);
                SqlDataReader reader = comm.ExecuteReader();
                reader.Read();
                if (reader[0] == System.DBNull.Value)
                {
                    isExist = false;
                }
            }
            catch (Exception noo)
            {
                Console.Write("  " + noo);
            }
            finally
            {
                myConn.Close();
            }
            return isExist;
        }

        /// <summary>
        /// Hides Image1 for template rows and for items whose stored image is null. Cell 0 holds
        /// the no column, and each data row costs one query through isExistImg.
        /// </summary>
        protected void gvQualityList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Image Image1 = e.Row.FindControl("Image1") as Image;
                if (hidIsKong.Value.Equals("yes"))
                {//查询特定条件月份data没有的图片
                    Image1.Visible = false;
                }
                else
                {
                    string no = e.Row.Cells[0].Text;
                    if (!isExistImg(no))
                    {
                        Image1.Visible = false;
                    }

                }
            }
        }
        #region modalPopup Export

        /// <summary>
        /// Item 0 is "All" with value "0", followed by months 1 to 12. btnExport_Click treats index
        /// 0 as no month filter.
        /// </summary>
        protected void ddlByMonth_DataBound(object sender, EventArgs e)
        {
            this.ddlByMonth.Items.Insert(0, new ListItem("All", "0"));
            for (int i = 1; i < 13; i++)
            {
                this.ddlByMonth.Items.Insert(i, new ListItem(i.ToString(), i.ToString()));
            }
        }
        /// <summary>
        /// Lists every distinct year in the imported items after an "all" item with value "0". The
        /// index counter keeps the query's ascending order. A database error leaves only the all
        /// item.
        /// </summary>
        protected void ddlByYear_DataBound(object sender, EventArgs e)
        {
            this.ddlByYear.Items.Insert(0, new ListItem("all", "0"));
            SqlConnection myConn = null;
            try
            {
                myConn = new SqlConnection(ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ConnectionString);
                myConn.Open();
                SqlCommand comm =
                    new SqlCommand(
                      "select distinct(Year) from S_ItemsEvaluationReportDaoru order by year",
                      myConn);
                SqlDataReader reader = comm.ExecuteReader();
                int i=1;
                while (reader.Read())
                {
                    this.ddlByYear.Items.Insert(i, new ListItem (reader["Year"].ToString(),reader["Year"].ToString()));
                    i++;
                }
                reader.Close();
            }
            catch (Exception noo)
            {
                Console.Write("  " + noo);
            }
            finally
            {
                myConn.Close();
            }
        }
        /// <summary>
        /// Lists the suppliers that have imported items, showing the company name and using SnId as
        /// the value, after an "all" item with value "0".
        /// </summary>
        protected void ddlBySupplier_DataBound(object sender, EventArgs e)
        {
            this.ddlBySupplier.Items.Insert(0, new ListItem("all", "0"));
            SqlConnection myConn = null;
            try
            {
                myConn = new SqlConnection(ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ConnectionString);
                myConn.Open();
                SqlCommand comm =
                    new SqlCommand(
                      "select distinct S_SupplierInfo.snid, S_SupplierInfo.companyname from S_ItemsEvaluationReportDaoru,S_SupplierInfo where S_SupplierInfo.snid = S_ItemsEvaluationReportDaoru.snid order by S_SupplierInfo.companyname",
                      myConn);
                SqlDataReader reader = comm.ExecuteReader();
                int i = 1;
                while (reader.Read())
                {
                    this.ddlBySupplier.Items.Insert(i, new ListItem(reader["companyname"].ToString(), reader["snid"].ToString()));
                    i++;
                }
                reader.Close();
            }
            catch (Exception noo)
            {
                Console.Write("  " + noo);
            }
            finally
            {
                myConn.Close();
            }
        }
        /// <summary>
        /// Builds the export query from the three By lists, then fills a Crystal Reports report and
        /// streams it as Excel for ddlType "0" or as PDF for "1". Any other type sends no file and
        /// leaves the report only in the viewer.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            #region mine
            string sql = "";
            List<SqlParameter> parameters = new List<SqlParameter>();

            // The base query joins the imported items to their supplier through SnID. Each filter
            // below appends an AND clause together with its own parameter.
            sql
                = "select S_SupplierInfo.CompanyName,Year,Month,EvaluationItem,Defect_Description,Cause,Action,Comments,UploadImage"
                + " from S_ItemsEvaluationReportDaoru,S_SupplierInfo WHERE S_SupplierInfo.SnID= S_ItemsEvaluationReportDaoru.SnID ";

                // For the supplier list, no selection (-1) also counts as no filter, as does the
                // all item at index 0.
                if (this.ddlBySupplier.SelectedIndex != -1&&this.ddlBySupplier.SelectedIndex != 0)
                {
                    sql = sql + " AND S_SupplierInfo.SnID = @SnID";
                    parameters.Add(new SqlParameter("@SnID", this.ddlBySupplier.SelectedValue));
                }

                if (this.ddlByYear.SelectedIndex != 0)
                {
                    sql += " And Year=@Year";
                    parameters.Add(new SqlParameter("@Year", this.ddlByYear.SelectedValue));
                }
                if (this.ddlByMonth.SelectedIndex != 0)
                {
                    sql += " And Month=@Month";
                    parameters.Add(new SqlParameter("@Month", this.ddlByMonth.SelectedValue));
                }

            sql += " order by Year,Month,S_SupplierInfo.CompanyName,EvaluationItem";
            #endregion
            string connection = ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ToString();
            System.Data.DataSet myDS = new DataSet();
            SqlConnection myConn = new SqlConnection(connection);
            SqlDataAdapter myDA_1 = new SqlDataAdapter(sql, myConn);
            myDA_1.SelectCommand.Parameters.AddRange(parameters.ToArray());

            try
            {
                myDA_1.Fill(myDS, "ExportTable");
                myDA_1.Fill(myDS);
            }
            catch
            {
            }
            DataTable dtToReport = new DataTable();

            // The table named ExportTable holds the filtered rows the report is built from.
            dtToReport = myDS.Tables["ExportTable"];

            crQuER myReport = new crQuER();
            myReport.SetDataSource(dtToReport);
            // The report parameters get the texts shown in the lists, so a catch-all choice
            // appears on the report as its item text.
            myReport.SetParameterValue("year", this.ddlByYear.SelectedItem.Text);
            myReport.SetParameterValue("month", this.ddlByMonth.SelectedItem.Text);
            myReport.SetParameterValue("companyname", this.ddlBySupplier.SelectedItem.Text);

            // Handing the report to the viewer means Page_Unload disposes it when the request
            // ends.
            CrystalReportViewer2.ReportSource = myReport;
            CrystalReportViewer2.DataBind();
            if (this.ddlType.SelectedValue.ToString() == "0")
            {
                // The whole export is buffered in memory and written as one byte array.
                // Response.End then stops the page, so nothing else is rendered into the download.
                MemoryStream oStream = (MemoryStream)myReport.ExportToStream(ExportFormatType.Excel);
                Response.Clear();
                Response.Buffer = true;
                Response.ContentType = "application/vnd.ms-excel";
                Response.BinaryWrite(oStream.ToArray());
                Response.End();
            }
            else if (this.ddlType.SelectedValue.ToString() == "1")
            {
                // Same sequence as the Excel branch, with the PDF format and content type.
                MemoryStream oStream = (MemoryStream)myReport.ExportToStream(ExportFormatType.PortableDocFormat);
                Response.Clear();
                Response.Buffer = true;
                Response.ContentType = "application/pdf";
                Response.BinaryWrite(oStream.ToArray());
                Response.End();
            }

        }

        #endregion
        #endregion
    }
}

/*
 * Code-behind for a page that enters a supplier's monthly quality evaluation and keeps per-item
 * defect notes and images in S_ItemsEvaluationReportDaoru. The year and month drop-downs set the
 * period. Picking a supplier in gvSuppliers stores its SnID in hidSnID and loads five evaluation
 * rows, either saved ones or fresh placeholders, and hidHasData records which. Show must be
 * clicked for the selected supplier before Save/Update or an image upload writes anything. A
 * separate path imports an Excel workbook through SwitchImport and reports the result in lblIER,
 * and the score fields are filled from EvaluationConfigBll lookups.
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
using Utility;
using Resources;
using BusinessLogic.CommonClass;
using System.IO;
using DataAccess;
using System.Data.SqlClient;
using System.Web.Services;
using System.Collections.Generic;
using DataAccess.BaseInfo;

namespace SE.QualityEvaluation
{
    public partial class QuaEvaluation : System.Web.UI.Page
    {
        /// <summary>
        /// On the first request this builds the year list and a month list, picks the default
        /// period and binds the supplier grid. On every request, postbacks included, it re-checks
        /// whether imported rows exist for the selected period and resets the message labels.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region## ##

            if (!IsPostBack)
            {
                //创建年下拉列表
                ddlYear.Items.Add(DateTime.Now.Year.ToString());
                // The loop runs i = 1 to 10, so the list holds eleven years in descending order
                // with the current year first.
                for (int i = 1; i < 11; i++)
                {
                    ddlYear.Items.Add(Convert.ToString(DateTime.Now.Year - i));
                }

                int setYear = DateTime.Now.Year;
                int setMonth = DateTime.Now.Month;
                // With no period handed over in session, the previous month is preselected. For
                // example, in March the month list is 3, 2, 1 and SelectedValue becomes "2".
                if (Session["EvaYear"] == null && Session["EvaMonth"] == null)//缺省导航栏的时间
                {
                    // January has no earlier month in the same year, so the year is stepped back
                    // and setMonth becomes 13. That makes setMonth - 1 select 12 from a full
                    // twelve-month list.
                    if (DateTime.Now.Month == 1)
                    {
                        setYear--;
                        setMonth = 13;
                        for (int i = 12; i > 0; i--)
                        {
                            ddlMonth.Items.Add(i.ToString());
                        }
                    }
                    else
                    {
                        for (int i = setMonth; i > 0; i--)
                        {
                            ddlMonth.Items.Add(i.ToString());
                        }
                    }
                    ddlYear.SelectedValue = Convert.ToString(setYear);
                    ddlMonth.SelectedValue = Convert.ToString(setMonth - 1);
                }
                else//以两个SESSION的值查询
                {
                    // For the current year only months up to now are offered, otherwise all
                    // twelve. The session month must be one of those items, or setting
                    // SelectedValue throws.
                    if (Session["EvaYear"].ToString() == setYear.ToString())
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
                    ddlYear.SelectedValue = Session["EvaYear"].ToString();
                    ddlMonth.SelectedValue = Session["EvaMonth"].ToString();
                    // Both session values are cleared after use, so they steer only this one first
                    // load.
                    Session["EvaMonth"] = null;
                    Session["EvaYear"] = null;

                }

                gvSuppliers.DataBind();
                // A single space in hidSnID marks that no supplier has been chosen, and
                // btnShow_Click tests for exactly that value.
                hidSnID.Value = " ";
                // The subscription is made only inside the first-request block. The handler sets
                // the page size to five, the number of evaluation rows.
                gvQualityList.PreRender += new EventHandler(gvQualityList_PreRender);

            }

            //画面加载时查询导入数据库是否存在该年月的数据

            bool isExist = chkExist(ddlYear.SelectedValue.Trim(), ddlMonth.SelectedValue.Trim());
               

            // hidIsExist carries "1" when any supplier already has imported rows for the selected
            // year and month, else "0". The check queries the database on every request.
            if (isExist)
            {
                hidIsExist.Value = "1";
            }
            else
            {
                hidIsExist.Value = "0";
            }
            // Import and save messages are cleared at each load, so they show only on the response
            // of the handler that set them.
            lblIER.Text = "";
            lblIER.Visible = false;
            lblShow.Visible = false;
            lblShow.Text = "";

            // hfYearMonth holds the selected year and month joined by a comma, for example the
            // year followed by ",3" for March.
            hfYearMonth.Value = ddlYear.SelectedValue + "," + ddlMonth.SelectedValue;
            #endregion

        }
        //质量评估表（每月数据插入导入表中） Start

        void gvQualityList_PreRender(object sender, EventArgs e)
        {
            // Five rows per page matches the five evaluation items that KongDT creates and that
            // the save loops read by index.
            gvQualityList.PageSize = 5;
        }
        /// <summary>
        /// Selecting a supplier stores four semicolon-separated fields in hfZeroDefect: SnID,
        /// company name, year and month. It switches the form to Edit for the "Finished" state or
        /// to Insert otherwise, then loads that supplier's evaluation rows.
        /// </summary>
        protected void gvSuppliers_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblCompany.Visible = true;
            lblCompanyName.Text = gvSuppliers.SelectedDataKey["CompanyName"].ToString();
            hfZeroDefect.Value = gvSuppliers.SelectedDataKey["SnID"].ToString() + ";" + gvSuppliers.SelectedDataKey["CompanyName"].ToString() + ";" + ddlYear.SelectedValue + ";" + ddlMonth.SelectedValue;
            if (ddlState.SelectedValue == "Finished")
            {
                // DefaultMode is set as well as calling ChangeMode, so the FormView returns to
                // this mode after an insert, update or cancel.
                fvQualityEva.ChangeMode(FormViewMode.Edit);
                fvQualityEva.DefaultMode = FormViewMode.Edit;
            }
            else
            {
                fvQualityEva.ChangeMode(FormViewMode.Insert);
                fvQualityEva.DefaultMode = FormViewMode.Insert;
            }

            lblIER.Visible = false;

            lblRiQi.Visible = true;


            // hidSnID is the supplier key used by later saves and image uploads. It keeps its
            // value across postbacks until a year or month change resets it to a space.
            hidSnID.Value = gvSuppliers.SelectedDataKey["SnID"].ToString();

            bind_gvQualityList(hidSnID.Value, ddlYear.SelectedValue.Trim(), ddlMonth.SelectedValue.Trim());


        }

        /// <summary>
        /// 绑定头表
        /// </summary>
        /// <param name="SnId"></param>
        protected void bind_gvQualityList(string SnId, string year, string month)
        {

            // Fetches the saved rows for one supplier and period. When none exist it binds five
            // unsaved placeholder rows instead, and hidHasData plus the button caption record
            // which case applies for the save and upload handlers.
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();

            string str = System.Configuration.ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ToString();

            // Saved rows come back sorted by EvaluationItem, so after the first save their order
            // can differ from the order in which KongDT creates them.
            String sql = "select no,EvaluationItem,Defect_Description,Cause,Action,Comments,UploadImage from S_ItemsEvaluationReportDaoru where SnID=@SnID and Year=@year and Month=@month order by EvaluationItem";

            SqlConnection cn = null;
            SqlCommand cmd = null;
            SqlDataAdapter da = null;
            cn = new SqlConnection(str);
            cmd = new SqlCommand(sql, cn);
            cmd.Parameters.AddWithValue("@SnID", SnId);
            cmd.Parameters.AddWithValue("@year", year);
            cmd.Parameters.AddWithValue("@month", month);
            da = new SqlDataAdapter(cmd);
            try
            {
                cn.Open();
                // The filled table is named "qualityList" and is read back by that name below.
                da.Fill(ds, "qualityList");

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                cn.Close();
            }

            // With hidHasData "not" the next save inserts and the button reads Save. With "yes" it
            // updates by the no column and reads Update.
            if (ds.Tables["qualityList"].Rows.Count == 0)
            {
                dt = KongDT(SnId);
                hidHasData.Value = "not";
                btnUpDate.Text = " Save ";
            }
            else
            {
                dt = ds.Tables["qualityList"];
                hidHasData.Value = "yes";
                btnUpDate.Text = " Update ";
            }

            gvQualityList.DataSource = dt;
            gvQualityList.DataBind();


        }
        /// <summary>
        /// Builds an in-memory table with the same seven columns as the query in bind_gvQualityList
        /// and five rows, one per evaluation item. Each row has a fresh Guid in no, empty texts and
        /// an empty byte array as its image. The Guids appear in the grid's first cell and become
        /// the keys written by UpdateOrInsertIERD or InsertIERD.
        /// </summary>
        protected DataTable KongDT(string snid)
        {


            DataTable dt = new DataTable();
            DataColumn dc1 = new DataColumn("no");
            DataColumn dc2 = new DataColumn("EvaluationItem");
            DataColumn dc5 = new DataColumn("Defect_Description");
            DataColumn dc6 = new DataColumn("Cause");
            DataColumn dc7 = new DataColumn("Action");
            DataColumn dc8 = new DataColumn("Comments");
            DataColumn dc9 = new DataColumn("UploadImage");
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            dt.Columns.Add(dc5);
            dt.Columns.Add(dc6);
            dt.Columns.Add(dc7);
            dt.Columns.Add(dc8);
            dt.Columns.Add(dc9);

            // A new Guid per row keeps each placeholder key distinct. btnUp1_Click later uses the
            // same value to target the row in the image UPDATE.
            Guid no = Guid.NewGuid();
            byte[] img = new byte[0];
            dt.Rows.Add(no, "Lot complaint", "", "", "", "", img);

            no = Guid.NewGuid();
            img = new byte[0];
            dt.Rows.Add(no, "0-Hour defect", "", "", "", "", img);

            no = Guid.NewGuid();
            img = new byte[0];
            dt.Rows.Add(no, "Blocked appliance", "", "", "", "", img);

            no = Guid.NewGuid();
            img = new byte[0];
            dt.Rows.Add(no, "Audit Failure", "", "", "", "", img);


            no = Guid.NewGuid();
            img = new byte[0];
            dt.Rows.Add(no, "Production stop", "", "", "", "", img);


            return dt;
        }

        //质量评估表（每月数据插入导入表中） End

        protected void ddlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the state filter clears the supplier selection and the shown company name,
            // resets the form to Insert, and rebinds both the supplier grid and the form.
            lblCompany.Visible = false;
            lblCompanyName.Text = "";
            fvQualityEva.ChangeMode(FormViewMode.Insert);
            gvSuppliers.SelectedIndex = -1;
            gvSuppliers.DataBind();
            fvQualityEva.DataBind();
        }
        protected void btnLoadZeroScore_Click(object sender, EventArgs e)
        {
            // Fetches the 0-hour defect figure for the selected supplier and period, so a supplier
            // row must be selected. Unless the business layer returns the text "ScoreNull", the
            // figure goes into txtPPMCal and the PPM score and total are recomputed.
            BusinessLogic.QualityEvaluation.EvaluationBLL bll = new BusinessLogic.QualityEvaluation.EvaluationBLL();

            Guid SupplierSnID = new Guid(gvSuppliers.SelectedDataKey["SnID"].ToString());
            string year = ddlYear.SelectedValue;
            string month = ddlMonth.SelectedValue;
            string value = bll.GetZeroDefectValue(SupplierSnID, year, month);
            if (value != "ScoreNull")
            {
                
                decimal zeroHour;
                zeroHour = Convert.ToDecimal(value);
                // Rounds to one decimal, with halves moving away from zero; for example, 2.45
                // becomes 2.5.
                zeroHour = decimal.Round(zeroHour, 1, MidpointRounding.AwayFromZero);
                value = zeroHour.ToString();
                ((TextBox)fvQualityEva.FindControl("txtPPMCal")).Text = value;
                TextBox txtPPMScore = (TextBox)fvQualityEva.FindControl("txtPPMScore");
                TextBox txtTotalScore = (TextBox)fvQualityEva.FindControl("txtTotalScore");
                int total = 0;
                BusinessLogic.EvaluationConfig.EvaluationConfigBll configBLL = new BusinessLogic.EvaluationConfig.EvaluationConfigBll();
                try
                {
                    // Convert.ToInt32 on a decimal rounds halves to the even integer, so 2.5 is
                    // looked up as 2 and 3.5 as 4.
                    var score = configBLL.GetScore("0-Hour Defect", Convert.ToInt32(zeroHour));
                    if (txtTotalScore.Text != null && txtTotalScore.Text != "")
                    {
                        // The old PPM score is taken out of the total before the new one is added.
                        // For example, a total of 80, an old PPM score of 10 and a new score of 15
                        // give 85.
                        total = Convert.ToInt32(txtTotalScore.Text);
                        total = total - Convert.ToInt32(txtPPMScore.Text);
                        total = total + score;
                        txtTotalScore.Text = total.ToString();
                    }
                    else
                        txtTotalScore.Text = score.ToString();
                    txtPPMScore.Text = score.ToString();
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }

            }
        }
        /// <summary>
        /// Checking the box blanks and locks the measured inputs and zeroes every score. Unchecking
        /// unlocks them and, in Edit mode, calls Edit so the stored record can be bound again.
        /// </summary>
        protected void chkFlaws_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkFlaws = (CheckBox)fvQualityEva.FindControl("chkFlaws");
            if (chkFlaws.Checked)
            {
                ReturnChk("yes");
            }
            else
            {
                ReturnChk("no");
                if (fvQualityEva.CurrentMode == FormViewMode.Edit)
                {
                    Edit();
                }
            }

        }

        // 背景清空
        private void ReturnChk(string check)
        {
            // Any argument other than "yes" takes the unlock branch. Every control is looked up in
            // the FormView's current template, so each of these IDs must exist there.
            TextBox txtQualifiedBanch = (TextBox)fvQualityEva.FindControl("txtQualifiedBanch");
            TextBox txtTotalBanch = (TextBox)fvQualityEva.FindControl("txtTotalBanch");
            TextBox txtQualifiedCal = (TextBox)fvQualityEva.FindControl("txtQualifiedCal");
            TextBox txtPPMCal = (TextBox)fvQualityEva.FindControl("txtPPMCal");
            TextBox txtSampleCal = (TextBox)fvQualityEva.FindControl("txtSampleCal");
            TextBox txtSampleCount = (TextBox)fvQualityEva.FindControl("txtSampleCount");
            TextBox txtSampleDefect = (TextBox)fvQualityEva.FindControl("txtSampleDefect");
            TextBox txtFreezeRate = (TextBox)fvQualityEva.FindControl("txtFreezeRate");
            TextBox txtOutput = (TextBox)fvQualityEva.FindControl("txtOutput");
            TextBox txtFreezeCal = (TextBox)fvQualityEva.FindControl("txtFreezeCal");
            TextBox txtStopped = (TextBox)fvQualityEva.FindControl("txtStopped");
            TextBox txtBanchesScore = (TextBox)fvQualityEva.FindControl("txtBanchesScore");
            TextBox txtPPMScore = (TextBox)fvQualityEva.FindControl("txtPPMScore");
            TextBox txtSampleScore = (TextBox)fvQualityEva.FindControl("txtSampleScore");
            TextBox txtFreezeScore = (TextBox)fvQualityEva.FindControl("txtFreezeScore");
            TextBox txtStoppedScore = (TextBox)fvQualityEva.FindControl("txtStoppedScore");
            TextBox txtTotalScore = (TextBox)fvQualityEva.FindControl("txtTotalScore");
            SmartImageButton SmartImageButton1 = (SmartImageButton)fvQualityEva.FindControl("SmartImageButton1");
            //验证器
            RequiredFieldValidator RequiredFieldValidator1 = (RequiredFieldValidator)fvQualityEva.FindControl("RequiredFieldValidator1");
            RequiredFieldValidator RequiredFieldValidator2 = (RequiredFieldValidator)fvQualityEva.FindControl("RequiredFieldValidator2");
            RequiredFieldValidator RequiredFieldValidator3 = (RequiredFieldValidator)fvQualityEva.FindControl("RequiredFieldValidator3");
            RequiredFieldValidator RequiredFieldValidator4 = (RequiredFieldValidator)fvQualityEva.FindControl("RequiredFieldValidator4");
            RequiredFieldValidator RequiredFieldValidator5 = (RequiredFieldValidator)fvQualityEva.FindControl("RequiredFieldValidator5");
          
            
            // The "yes" branch clears eleven input boxes and disables them. It also turns off the
            // five required-field validators so the form can post with those inputs blank, sets
            // the six score boxes to "0" and hides SmartImageButton1.
            if (check == "yes")
            {
                txtQualifiedCal.Text = "";
                txtSampleCal.Text = "";
                txtSampleCount.Text = "";
                txtSampleDefect.Text = "";
                txtStopped.Text = "";
                txtQualifiedBanch.Text = "";
                txtPPMCal.Text = "";
                txtFreezeRate.Text = "";
                txtOutput.Text = "";
                txtFreezeCal.Text = "";
                txtTotalBanch.Text = "";
                txtQualifiedCal.Enabled = false;
                txtSampleCal.Enabled = false;
                txtSampleCount.Enabled = false;
                txtSampleDefect.Enabled = false;
                txtStopped.Enabled = false;
                txtQualifiedBanch.Enabled = false;
                txtPPMCal.Enabled = false;
                txtFreezeRate.Enabled = false;
                txtOutput.Enabled = false;
                txtFreezeCal.Enabled = false;
                txtTotalBanch.Enabled = false;

                RequiredFieldValidator1.Enabled = false;
                RequiredFieldValidator2.Enabled = false;
                RequiredFieldValidator3.Enabled = false;
                RequiredFieldValidator4.Enabled = false;
                RequiredFieldValidator5.Enabled = false;


                txtBanchesScore.Text = "0";
                txtPPMScore.Text = "0";
                txtSampleScore.Text = "0";
                txtFreezeScore.Text = "0";
                txtStoppedScore.Text = "0";
                txtTotalScore.Text = "0";
                SmartImageButton1.Visible = false;
            }
            else
            {

                // The unlock branch only re-enables the controls and validators. It does not
                // refill the cleared texts or scores, which is why chkFlaws_CheckedChanged calls
                // Edit in Edit mode.
                txtQualifiedCal.Enabled = true;
                txtSampleCal.Enabled = true;
                txtSampleCount.Enabled = true;
                txtSampleDefect.Enabled = true;
                txtStopped.Enabled = true;
                txtQualifiedBanch.Enabled = true;
                txtPPMCal.Enabled = true;
                txtFreezeRate.Enabled = true;
                txtOutput.Enabled = true;
                txtFreezeCal.Enabled = true;
                txtTotalBanch.Enabled = true;
                RequiredFieldValidator1.Enabled = true;
                RequiredFieldValidator2.Enabled = true;
                RequiredFieldValidator3.Enabled = true;
                RequiredFieldValidator4.Enabled = true;
                RequiredFieldValidator5.Enabled = true;
                SmartImageButton1.Visible = true;

            }
        }

        /// <summary>
        /// Rebuilds the month list for the new year: up to the current month for the current year,
        /// all twelve otherwise. After Items.Clear nothing is selected, so SelectedValue reads the
        /// first item, the highest month. For example, in May of the current year hfYearMonth ends
        /// with ",5".
        /// </summary>
        protected void ddlYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblCompany.Visible = false;
            lblCompanyName.Text = "";
            ddlMonth.Items.Clear();
            int i = DateTime.Now.Year;
            if (ddlYear.SelectedValue == i.ToString())
            {
                for (int j = DateTime.Now.Month; j > 0; j--)
                {
                    ddlMonth.Items.Add(j.ToString());
                }
            }
            else
            {
                for (int j = 12; j > 0; j--)
                {
                    ddlMonth.Items.Add(j.ToString());
                }
            }
            fvQualityEva.ChangeMode(FormViewMode.Insert);

            hfYearMonth.Value = ddlYear.SelectedValue + "," + ddlMonth.SelectedValue;


            // Clearing the supplier selection here, and setting hidSnID back to a space below,
            // forces a new supplier choice for the new period.
            gvSuppliers.SelectedIndex = -1;
            gvSuppliers.DataBind();

            //查询导入数据库是否存在该年月的数据
                bool isExist = chkExist(ddlYear.SelectedValue.Trim(), ddlMonth.SelectedValue.Trim());
                if (isExist)
                {
                    hidIsExist.Value = "1";
                }
                else
                {
                    hidIsExist.Value = "0";
                }

            hidSnID.Value = " ";
        }
        protected void ddlMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Performs the same reset as a year change, without rebuilding the month list.
            lblCompany.Visible = false;
            lblCompanyName.Text = "";
            hfYearMonth.Value = ddlYear.SelectedValue + "," + ddlMonth.SelectedValue;
            fvQualityEva.ChangeMode(FormViewMode.Insert);

            gvSuppliers.SelectedIndex = -1;
            gvSuppliers.DataBind();

            //查询导入数据库是否存在该年月的数据
            bool isExist = chkExist(ddlYear.SelectedValue.Trim(), ddlMonth.SelectedValue.Trim());
            if (isExist)
            {
                hidIsExist.Value = "1";
            }
            else
            {
                hidIsExist.Value = "0";
            }

            hidSnID.Value = " ";
        }
        /// <summary>
        /// Page method callable from client script. It maps an option key to a configuration item
        /// name and returns that item's score for the value a as text. An unknown key returns "0";
        /// if the lookup throws, the exception message is returned instead of a number. For
        /// example, "BlockRate" with a = 3 returns the "Block Rate" score for 3.
        /// </summary>
        [WebMethod]
        public static string GetScore(string option, int a)
        {
            BusinessLogic.EvaluationConfig.EvaluationConfigBll bll = new BusinessLogic.EvaluationConfig.EvaluationConfigBll();
            int score = 0;
            string msg = "";
            try
            {
                if (option == "QualifiedRate")
                {
                    score = bll.GetScore("Lot Qualified Rate (QZ1)", a);
                }
                else if (option == "WeightRate")
                {
                    score = bll.GetScore("Audit Failure Rate", a);
                }
                else if (option == "BlockRate")
                {
                    score = bll.GetScore("Block Rate", a);
                }
                else if (option == "StoppedMin")
                {
                    score = bll.GetScore("Production Stop Time", a);
                }
                else if (option == "ZeroHourDefect")
                {
                    score = bll.GetScore("0-Hour Defect", a);
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            finally
            {
                // The score becomes the result only when no error message was stored by the catch.
                if (msg == "")
                {
                    msg = score.ToString();
                }
            }

            return msg;

        }
        /// <summary>
        /// Any user whose UserID is not "admin" may edit only when GetHadAlert is false for the
        /// supplier and period; otherwise CSQE0001 is shown. Session["UserID"] must be set and a
        /// supplier row must be selected.
        /// </summary>
        protected void edit_Click(object sender, EventArgs e)
        {
            BusinessLogic.QualityEvaluation.EvaluationBLL bll = new BusinessLogic.QualityEvaluation.EvaluationBLL();
            Guid SupplierSnID = new Guid(gvSuppliers.SelectedDataKey["SnID"].ToString());
            int year = Convert.ToInt32(ddlYear.SelectedValue);
            int month = Convert.ToInt32(ddlMonth.SelectedValue);
            if (Session["UserID"].ToString().Trim() != "admin")
            {
                if (bll.GetHadAlert(SupplierSnID, year, month))
                {
                    lblMessage.Text = Resources.SEResource.CSQE0001;
                    lblMessage.Visible = true;
                }
                else
                {
                    Edit();
                }
            }
            else
            {
                Edit();
            }
        }
        /// <summary>
        /// Rebinds the form from stored data when GetFlaw reports false. It then shows Submit and
        /// Cancel, enables chkFlaws, and locks or unlocks the inputs to match the checkbox.
        /// </summary>
        private void Edit()
        {
            Guid SupplierSnID = new Guid(gvSuppliers.SelectedDataKey["SnID"].ToString());
            int year = Convert.ToInt32(ddlYear.SelectedValue);
            int month = Convert.ToInt32(ddlMonth.SelectedValue);
            BusinessLogic.QualityEvaluation.EvaluationBLL bll = new BusinessLogic.QualityEvaluation.EvaluationBLL();
            if (!bll.GetFlaw(SupplierSnID, year, month))
            {
                fvQualityEva.DataBind();//如果该数据有分值则绑定问题为false
            }
            Button btnSubmit = (Button)fvQualityEva.FindControl("btnSubmit");
            Button btnCancel = (Button)fvQualityEva.FindControl("btnCancel");
            CheckBox chkFlaw = (CheckBox)fvQualityEva.FindControl("chkFlaws");


            btnSubmit.Visible = true;
            btnCancel.Visible = true;
            chkFlaw.Enabled = true;
            // ReturnChk runs after any rebind, so the lock state of the inputs matches the
            // checkbox in the freshly bound template.
            if (chkFlaw.Checked)
            {
                SmartImageButton button = (SmartImageButton)fvQualityEva.FindControl("SmartImageButton1");
                button.Visible = false;
                ReturnChk("yes");

            }
            else
                ReturnChk("no");
        }
        /// <summary>
        /// After a successful insert, the supplier grid is refreshed with its selection cleared and
        /// CSQE0002 is shown. On failure the message label is hidden.
        /// </summary>
        protected void obsQualityInfo_Inserted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception == null)
            {
                gvSuppliers.DataBind();
                gvSuppliers.SelectedIndex = -1;
                lblMessage.Text = Resources.SEResource.CSQE0002;
                lblMessage.Visible = true;
            }
            else
                lblMessage.Visible = false;
        }
        /// <summary>
        /// Hides a message left visible by the previous response. The panel's Load runs before
        /// postback event handlers, so a message set by a handler still shows for that response.
        /// </summary>
        protected void uplQE_Load(object sender, EventArgs e)
        {
            if (lblMessage.Visible)
            {
                lblMessage.Visible = false;
            }
        }
        /// <summary>
        /// Works like the insert handler, but the supplier selection is kept after a successful
        /// update and CSQE0003 is shown.
        /// </summary>
        protected void obsQualityInfo_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception == null)
            {
                gvSuppliers.DataBind();
                lblMessage.Text = Resources.SEResource.CSQE0003;
                lblMessage.Visible = true;
            }
            else
                lblMessage.Visible = false;
        }

        //导航条的事件  Start
        protected void btnImportLoad_Click(object sender, EventArgs e)
        {
            // Re-queries the supplier grid through its data source for the currently selected
            // filters.
            gvSuppliers.DataBind();
        }

        protected void SmartImageButton4_Click(object sender, ImageClickEventArgs e)
        {
            // Navigates to the quality evaluation report page; Response.Redirect ends the current
            // request.
            Response.Redirect("~/ReportCenter/Quality Evaluation Report.aspx");
        }

        protected void btnFileUpload_IER_Click(object sender, EventArgs e)
        {
            // Loads every supplier only to check that at least one exists. With none, an error
            // text is shown. Otherwise the Excel import runs and the evaluation rows for the
            // current hidSnID are rebound, and that value may still be the space marker.
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ToString();

            String sql = "select  SupplierID,CompanyName,SnID  from S_SupplierInfo";

            SqlConnection cn = null;
            SqlCommand cmd = null;
            DataSet dt = new DataSet();
            SqlDataAdapter da = null;
            try
            {
                cn = new SqlConnection(connStr);
                cmd = new SqlCommand(sql, cn);
                da = new SqlDataAdapter(cmd);
                // Fill opens and closes the connection itself when it starts closed, so no
                // explicit Open is needed here.
                da.Fill(dt);
            }
            catch (Exception ex)
            {
                Console.Write(ex.ToString());
                throw;
            }
            finally
            {
                cn.Close();
            }
            if (dt.Tables[0].Rows.Count == 0)
            {
                lblIER.Text = "无任何供应商，请先输入供应商。";
                lblIER.Visible = true;
            }
            else
            {
                reportToHTML();
                bind_gvQualityList(hidSnID.Value, ddlYear.SelectedValue.Trim(), ddlMonth.SelectedValue.Trim());
                

            }
        }

        public void reportToHTML()
        {
            // Runs the Excel import for the selected period. It refuses months whose state is
            // Finished, checks the file type and size, saves the upload into ExcelImport, converts
            // it with ExcelToData2, builds the error report with CreateReporter2, and then deletes
            // the saved copy. Every outcome ends with lblIER visible.
            SwitchImport sw = new SwitchImport();
            hfError.Value = "";
            Dictionary<string, DataTable> dtParentDic;
            BusinessLogic.QualityEvaluation.EvaluationBLL evalBLL = new BusinessLogic.QualityEvaluation.EvaluationBLL();

            int year = Convert.ToInt32(ddlYear.SelectedValue.Trim());
            int month = Convert.ToInt32(ddlMonth.SelectedValue.Trim());
            if (evalBLL.GetStateByYMS(year, month, BusinessLogic.QualityEvaluation.MonthStates.Finished))
            {
                lblIER.Text = Resources.SEResource.CSME0008;
            }
            else
            {

                if (fuIER.HasFile)
                {

                    int len = fuIER.FileName.Length;

                    // Only the last three characters are compared, so "data.xls" passes while
                    // "data.xlsx" ends in "lsx" and is rejected.
                    if (fuIER.FileName.Substring(len - 3, 3).ToLower() != "xls")//文件格式的验证
                    {
                        lblIER.Text = Resources.SEResource.CSME0001;
                    }
                    else
                    {
                        // The size limit is 1024 * 1024 * 40 = 41,943,040 bytes.
                        if (fuIER.FileBytes.GetLength(0) > (1024 * 1024 * 40))
                        {
                            lblIER.Text = Resources.SEResource.CSME0002;//"超过40M文件";
                        }
                        else
                        {

                            // The path is relative to the page's folder, and the folder is created
                            // on first use.
                            DirectoryInfo dir = new DirectoryInfo(Server.MapPath("..\\ExcelImport\\"));
                            if (!dir.Exists)
                            {
                                dir.Create();
                            }

                            try
                            {
                                string strYear = ddlYear.SelectedValue.Trim();
                                string strMonth = ddlMonth.SelectedValue.Trim();
                                fuIER.SaveAs(Server.MapPath("..\\ExcelImport\\" + fuIER.FileName.Trim()));

                                // ExcelToData2 receives the selected year and month as strings. A
                                // null result means the workbook did not match that period and is
                                // reported with the message below.
                                dtParentDic = sw.ExcelToData2(Server.MapPath("..\\ExcelImport\\" + fuIER.FileName.Trim()), strYear, strMonth);
                                if (dtParentDic != null)
                                {
                                    string htmlStr = "";
                                    string relSourcePath = "..\\ExcelImport\\";
                                    string httppath = "~/ExcelImport/";
                                    string reportPath = Server.MapPath(relSourcePath + "BugReport.htm");

                                    string[] strArray = new string[2];

                                    // Element 1 of the returned pair is the error text kept in
                                    // hfError, which btnDaoRuMessage_Click later tests for
                                    // emptiness.
                                    strArray = sw.CreateReporter2(dtParentDic, relSourcePath, httppath, reportPath, hfError);
                                    htmlStr = strArray[0];
                                    hfError.Value = strArray[1];
                                    // This empty label is replaced by the success text CSME0004 in
                                    // the finally block.
                                    lblIER.Text = "";
                                    btnDaoRuMessage.Enabled = true;
                                }
                                else
                                {
                                    lblIER.Text = "请检测工作簿名字是否符合日期格式或日期与您所选择的日期不符";
                                }

                            }
                            catch (Exception)
                            {
                                // Any failure while saving, reading or reporting lands here, and
                                // the finally block still runs to remove the saved file.
                                lblIER.Text = Resources.SEResource.CSME0003 + "，请检查EXCEL文件的2003版本、工作薄名称或其中的数据行。或联系管理员";
                            }
                            finally
                            {
                                // The saved workbook is removed whatever happened, and a failed
                                // delete is swallowed.
                                FileInfo finfo = new FileInfo(Server.MapPath("..\\ExcelImport\\" + fuIER.FileName.Trim()));
                                try
                                {
                                    if (finfo.Exists)
                                    {
                                        finfo.Delete();
                                    }
                                }
                                catch
                                {
                                    //临时文件删不掉时不改动上面的导入结果
                                }
                                if (lblIER.Text == "")
                                {

                                    lblIER.Text = Resources.SEResource.CSME0004;//"导入成功";
                                }

                            }


                        }
                    }
                }
                else
                {
                    lblIER.Text = Resources.SEResource.CSME0007;
                }
            }
                // This sits after both branches, so every message, including the Finished-month
                // one, is made visible.
                lblIER.Visible = true;

        }


        protected void btnDaoRuMessage_Click(object sender, EventArgs e)
        {
            // Acts only when the last import left no error text in hfError. It then puts CSME0005
            // into lblIER and hides the label.
            if (hfError.Value == "")
            {
                lblIER.Text = Resources.SEResource.CSME0005;
                lblIER.Visible = false;
            }
        }

        public bool chkExist(string year, string month)
        {
            // Counts imported rows for the year and month across all suppliers, starting from
            // true, so it returns false only when the query succeeds with a count of 0. Database
            // errors are written to the console and rethrown.
            bool b = true;
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ToString();

            SqlConnection cn = null;
            SqlCommand cmd = null;

            try
            {
                cn = new SqlConnection(connStr);
                cn.Open();
                string querySql = "select count(*) from S_ItemsEvaluationReportDaoru where Year=@year and Month=@month";
                cmd = new SqlCommand(querySql, cn);
                cmd.Parameters.AddWithValue("@year", year);
                cmd.Parameters.AddWithValue("@month", month);
                int count = int.Parse(cmd.ExecuteScalar().ToString());
                if (count == 0)
                {
                    b = false;
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex.ToString());
                throw;
            }
            finally
            {
                cn.Close();
            }
            return b;

        }
        //在导航条上的事件 End
        //头表编辑更新 Start
        protected void BtnUpDate_Click(object sender, EventArgs e)
        {
            // The literal "Supplier Name" is treated as the state before Show is clicked;
            // btnShow_Click replaces it with a company name.
            if (!(lblSupplierName.Text.Equals("Supplier Name")))//判断是否点击了show按钮，并选择供应商
            {
                // The shown name must equal the selected supplier's name, so the rows in the grid
                // belong to the supplier in hidSnID. Otherwise only a prompt is set. A supplier
                // row must be selected for this lookup.
                if (!lblSupplierName.Text.Trim().Equals(gvSuppliers.SelectedDataKey["CompanyName"].ToString()))//判断选择供应商是否和点击show的一致
                {
                    lblShow.Text = "Please Click the 'Show' button at first";
                }
                else
                {

                    UpdateOrInsertIERD();

                }

            }
            else
            {
                lblShow.Text = "Please Click the Show button at first";
            }
            // lblShow is made visible for every outcome, including the success or failure text set
            // inside UpdateOrInsertIERD.
            lblShow.Visible = true;

        }
        public void UpdateOrInsertIERD()
        {
            {
                // Writes the five grid rows with one reused command. When hidHasData is "yes" it
                // runs an UPDATE of the four text columns by no; when it is "not" it runs an
                // INSERT that adds the period, supplier and item. A first successful insert flips
                // hidHasData to "yes" and the caption to Update, so the next save updates.
                string sql = "";
                if (hidHasData.Value.Trim().Equals("yes"))//有数据进行更新操作，否则进行保存操作
                {
                    sql = "update S_ItemsEvaluationReportDaoru set  Defect_Description=@Defect_Description,Cause=@Cause,Action=@Action,Comments=@Comments where no=@no ";
                }
                if (hidHasData.Value.Trim().Equals("not"))
                {
                    sql = "insert into S_ItemsEvaluationReportDaoru(no,Defect_Description,Cause,Action,Comments,Year,Month,SnID,EvaluationItem) values(@no,@Defect_Description,@Cause,@Action,@Comments,@year,@month,@snid,@EvaluationItem) ";
                }
                string no = "";
                string EvaluationItem = "";
                string Defect_Description = "";
                string Cause = "";
                string Action = "";
                string Comments = "";
                string snid = hidSnID.Value;
                string year = ddlYear.SelectedValue.Trim();
                string month = ddlMonth.SelectedValue.Trim();

                SqlConnection conn = null;
                try
                {
                    conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ConnectionString);
                    conn.Open();

                    SqlCommand cmd = new SqlCommand(sql, conn);

                    int rows = 0;
                    int rowsCount = 0;

                    // Reads exactly rows 0 to 4, relying on five evaluation rows on the one grid
                    // page. Cell 0 holds the no key and cell 1 the item name; the other values
                    // come from the template text boxes.
                    for (rowsCount = 0; rowsCount < 5; rowsCount++)
                    {
                        int i = 0;
                        no = gvQualityList.Rows[rowsCount].Cells[i++].Text;
                        EvaluationItem = gvQualityList.Rows[rowsCount].Cells[i++].Text;
                        Defect_Description = ((TextBox)gvQualityList.Rows[rowsCount].Cells[i++].FindControl("txtDefect_Description")).Text;
                        Cause = ((TextBox)gvQualityList.Rows[rowsCount].Cells[i++].FindControl("txtCause")).Text;
                        Action = ((TextBox)gvQualityList.Rows[rowsCount].Cells[i++].FindControl("txtAction")).Text;
                        Comments = ((TextBox)gvQualityList.Rows[rowsCount].Cells[i++].FindControl("txtComments")).Text;
                        cmd.Parameters.AddWithValue("@Defect_Description", Defect_Description);
                        cmd.Parameters.AddWithValue("@Cause", Cause);
                        cmd.Parameters.AddWithValue("@Action", Action);
                        cmd.Parameters.AddWithValue("@Comments", Comments);
                        cmd.Parameters.AddWithValue("@no", no);

                        if (hidHasData.Value.Trim().Equals("not"))
                        {
                            cmd.Parameters.AddWithValue("@year", year);
                            cmd.Parameters.AddWithValue("@month", month);
                            cmd.Parameters.AddWithValue("@snid", snid);
                            cmd.Parameters.AddWithValue("@EvaluationItem", EvaluationItem);
                        }

                        rows += cmd.ExecuteNonQuery();
                        // Parameters are cleared after each row because AddWithValue would
                        // otherwise add duplicate names to the reused command.
                        cmd.Parameters.Clear();
                    }
                    // After the loop rowsCount is 5. For example, an update whose no matches
                    // nothing leaves rows at 4 and produces the Fail text.
                    if (rows == rowsCount)
                    {
                        // btnUpDate.Text already carries surrounding spaces, as in " Save ", which
                        // separates the words of the message.
                        lblShow.Text = "Data " + btnUpDate.Text + "Success !";
                        if (hidHasData.Value.Trim().Equals("not"))
                        {
                            hidHasData.Value = "yes";
                            btnUpDate.Text = " Update ";
                        }
                    }
                    else
                    {
                        lblShow.Text = "Data " + btnUpDate.Text + "Fail !";
                    }
                }
                catch (Exception ex)
                {
                    // Errors are not rethrown; they end up in lblShow together with the exception
                    // message.
                    lblShow.Text = "Data " + btnUpDate.Text + "Fail ! " + ex.Message;
                }

                finally
                {
                    conn.Close();
                }
            }
        }


        protected void InsertIERD()
        {



            // Inserts the five grid rows unconditionally, without reporting or changing
            // hidHasData, and exceptions propagate to the caller. btnUp1_Click uses it so that the
            // row an image attaches to exists before the UPDATE by no.
            string sql = "insert into S_ItemsEvaluationReportDaoru(no,Defect_Description,Cause,Action,Comments,Year,Month,SnID,EvaluationItem) values(@no,@Defect_Description,@Cause,@Action,@Comments,@year,@month,@snid,@EvaluationItem) ";
            string no = "";
            string EvaluationItem = "";
            string Defect_Description = "";
            string Cause = "";
            string Action = "";
            string Comments = "";
            string snid = hidSnID.Value;
            string year = ddlYear.SelectedValue.Trim();
            string month = ddlMonth.SelectedValue.Trim();

            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ConnectionString);
                conn.Open();

                SqlCommand cmd = new SqlCommand(sql, conn);

                int rows = 0;
                int rowsCount = 0;
                for (rowsCount = 0; rowsCount < 5; rowsCount++)
                {
                    int i = 0;
                    no = gvQualityList.Rows[rowsCount].Cells[i++].Text;
                    EvaluationItem = gvQualityList.Rows[rowsCount].Cells[i++].Text;
                    Defect_Description = ((TextBox)gvQualityList.Rows[rowsCount].Cells[i++].FindControl("txtDefect_Description")).Text;
                    Cause = ((TextBox)gvQualityList.Rows[rowsCount].Cells[i++].FindControl("txtCause")).Text;
                    Action = ((TextBox)gvQualityList.Rows[rowsCount].Cells[i++].FindControl("txtAction")).Text;
                    Comments = ((TextBox)gvQualityList.Rows[rowsCount].Cells[i++].FindControl("txtComments")).Text;
                    cmd.Parameters.AddWithValue("@Defect_Description", Defect_Description);
                    cmd.Parameters.AddWithValue("@Cause", Cause);
                    cmd.Parameters.AddWithValue("@Action", Action);
                    cmd.Parameters.AddWithValue("@Comments", Comments);
                    cmd.Parameters.AddWithValue("@no", no);
                    cmd.Parameters.AddWithValue("@year", year);
                    cmd.Parameters.AddWithValue("@month", month);
                    cmd.Parameters.AddWithValue("@snid", snid);
                    cmd.Parameters.AddWithValue("@EvaluationItem", EvaluationItem);

                    rows += cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();


                }

            }
            catch (Exception)
            {
                throw;
            }

            finally
            {
                conn.Close();
            }
        }

        protected void btnUp1_Click(object sender, EventArgs e)
        {
            // Uploads an image for the grid row whose button was clicked. It checks that the shown
            // supplier matches the selection, inserts all five rows first when nothing is saved
            // yet, validates the file and stores its bytes in UploadImage by the row's no.
            if (!(lblSupplierName.Text.Trim().Equals(gvSuppliers.SelectedDataKey["CompanyName"].ToString())))//判断选择供应商是否和点击show的一致
            {
                lblShow.Text = "Please Click the 'Show' button at first";
            }
            else
            {


                if (hidHasData.Value.Trim().Equals("not"))//没有数据时先保存各行，有数据时各行已在
                    InsertIERD();



                // The button sits in a cell inside the row, so two Parent steps reach the
                // GridViewRow.
                GridViewRow row = ((Button)sender).Parent.Parent as GridViewRow;
                FileUpload fu = (FileUpload)gvQualityList.Rows[row.DataItemIndex].Cells[6].FindControl("FileUpload1");
                // The text in cell 0 is the row's no key, the same Guid that was inserted above
                // for unsaved rows.
                string no = gvQualityList.Rows[row.RowIndex].Cells[0].Text;//获取保存没有上传图片的待添加数据的行的Text
                if (fu.HasFile)
                {

                    int len = fu.FileName.Length;
                    // gif, bmp and jpg are matched on the last three characters and jpeg on the
                    // last four, ignoring case. For example, "photo.JPEG" passes, while
                    // "photo.png" raises an alert.
                    if (fu.FileName.Substring(len - 3, 3).ToLower() != "gif"
                        && fu.FileName.Substring(len - 3, 3).ToLower() != "bmp"
                        && fu.FileName.Substring(len - 3, 3).ToLower() != "jpg"
                        && fu.FileName.Substring(len - 4, 4).ToLower() != "jpeg")//文件格式的验证
                    {

                        this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "alert('格式不正确')", true);
                    }
                    else
                    {
                        // The size limit is 1024 * 1024 * 4 = 4,194,304 bytes.
                        if (fu.FileBytes.GetLength(0) > (1024 * 1024 * 4))
                        {
                            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "alert('图片不能大于4M ')", true);
                        }
                        else
                        {
                            Stream fs = fu.PostedFile.InputStream;
                            // FileBytes above read the stream to its end; read it again from the start.
                            fs.Seek(0, SeekOrigin.Begin);
                            int bytesize = fu.PostedFile.ContentLength;
                            byte[] data = new byte[bytesize];
                            fs.Read(data, 0, bytesize);
                            string connString = System.Configuration.ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ConnectionString;
                            string updateSql = "update  S_ItemsEvaluationReportDaoru set UploadImage=@img_data  where no=@no";
                            SqlConnection con = new SqlConnection(connString);
                            SqlCommand cmd = new SqlCommand(updateSql, con);
                            // The byte array goes into an Image-typed parameter, so the column
                            // receives the raw file contents.
                            SqlParameter p = new SqlParameter("@img_data", SqlDbType.Image);
                            p.Value = data;
                            cmd.Parameters.Add(p);
                            cmd.Parameters.AddWithValue("@no", no);
                            try
                            {
                                con.Open();
                                cmd.ExecuteNonQuery();
                            }
                            finally
                            {
                                con.Close();
                            }
                        }
                    }
                }

            }
            // Rebinding runs whether or not a file was stored. It refreshes the rows, hidHasData,
            // the button caption and the image visibility, and it sets hidHasData to "yes" once
            // rows exist.
            bind_gvQualityList(hidSnID.Value, ddlYear.SelectedValue.Trim(), ddlMonth.SelectedValue.Trim());
        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            // A space in hidSnID means no supplier has been picked since the last reset. Otherwise
            // the rows are loaded and lblSupplierName is set, which the save and upload handlers
            // compare against the current selection.
            if (hidSnID.Value.Equals(" "))
            {
                lblShow.Text = "Please Select a  Supplier!";
                lblShow.Visible = true;
            }
            else
            {
                bind_gvQualityList(hidSnID.Value, ddlYear.SelectedValue.Trim(), ddlMonth.SelectedValue.Trim());
                
                lblSupplierName.Text = gvSuppliers.SelectedDataKey["CompanyName"].ToString();


                // lblRiQi shows the year and month joined by a dot.
                lblRiQi.Text = ddlYear.SelectedValue.Trim() + "." + ddlMonth.SelectedValue.Trim();
            }
        }

        protected void gvQualityList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // On each data row, Image1 is hidden when the rows are unsaved placeholders or the
            // stored UploadImage is null; otherwise it keeps the template's visibility. Each saved
            // row costs one database query through isExistImg.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Image Image1 = e.Row.FindControl("Image1") as Image;
                if (hidHasData.Value.Equals("not"))
                {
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

        public bool isExistImg(string no)
        {

            // Reads UploadImage for one no and returns false only when a row is found and the
            // column is DBNull; a stored empty array counts as present. If no row matches,
            // reader[0] throws, and that error, like any other, goes to the console while the
            // method returns true.
            bool isExist = true;
            SqlConnection conn = null;
            try
            {

                conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SEDBConnectionString"].ConnectionString);

                conn.Open();

                SqlCommand cmd = new SqlCommand("select UploadImage from S_ItemsEvaluationReportDaoru where no=@no", conn);
                cmd.Parameters.AddWithValue("@no", no);
                SqlDataReader reader = cmd.ExecuteReader();

                reader.Read();
                if (reader[0] == System.DBNull.Value)
                {
                    isExist = false;
                }
            }
            catch (Exception ex)
            {
                Console.Write("  " + ex);
            }
            finally
            {
                conn.Close();
            }
            return isExist;
        }
        //头表编辑更新End
    }
}

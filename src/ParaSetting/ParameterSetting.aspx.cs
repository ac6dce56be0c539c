using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BusinessLogic.ParaSetting;

namespace SE.ParaSetting
{
    public partial class ParameterSetting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Cleared on every request, so a message shows only after the action that set it.
            this.lblmessetting.Text = "";
            this.lblmesalert.Text = "";
            // Both date boxes call the client function textchange(), which must exist in the page
            // markup.
            Txt2.Attributes.Add("onChange", "textchange();");
            Txt4.Attributes.Add("onChange", "textchange();");
            if (!IsPostBack)
            {
                ParameterSettingBLL pt = new ParameterSettingBLL();
                DataTable dt = pt.getall();
                if (dt.Rows.Count < 1)
                {
                    this.Txt1.Text = "";
                    this.Txt2.Text = "";
                    this.Txt4.Text = "";
                    this.txtscroe.Text ="";
                }
                else
                {
                    // Only the first row is read. TargetPPM is formatted to nine decimals and then
                    // stripped of trailing zeros and a bare decimal separator, so 0.5 becomes
                    // "0.500000000" and then "0.5", and 100 becomes "100". The conversion uses the
                    // current culture.
                    double d = Convert.ToDouble(dt.Rows[0]["TargetPPM"].ToString());
                    this.Txt1.Text = d.ToString("0.000000000").TrimEnd(new char[] { '0' })
                        .TrimEnd(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToCharArray());
                    this.Txt2.Text = dt.Rows[0]["EBeginDate"].ToString();
                    this.Txt4.Text = dt.Rows[0]["AlertDate"].ToString();
                   this.txtscroe.Text = dt.Rows[0]["alertscore"].ToString();
                }
            }
        }
        protected void btnset_Click(object sender, EventArgs e)
        {
            // The validators refuse on the server too (a client without script posts the fields as they are).
            if (!Page.IsValid)
            {
                return;
            }
            ParameterSettingBLL pt = new ParameterSettingBLL();
            string pm = Txt1.Text.ToString().Trim();
            string bdate = Txt2.Text.ToString().Trim();
            string adate = Txt4.Text.ToString().Trim();
            string scroe = txtscroe.Text.ToString().Trim();
            try
            {
                // The parameters are kept as one row: old rows are deleted, then one row is
                // inserted. The two calls are separate, so a failing Insert leaves no row, and the
                // next load shows blank fields.
                pt.delete();
                pt.Insert(pm, bdate, adate, scroe);
                this.lblmessetting.Text =Resources.SEResource.CSSW0001.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

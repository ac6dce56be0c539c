/*
 * Page for the quality-evaluation mail view with year and month drop-downs. The first load fills
 * both lists. A year change rebuilds the month list: up to the current month for this year, 12
 * down to 1 for any other year. Unlike the evaluation state page, the month list has no "All"
 * entry.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

// 质量评估发送邮件视图
namespace SE
{
    public class SendEmailView : System.Web.UI.Page
    {
        protected Label lblList1;
        protected Label lblList2;
        protected Label Label1;
        protected DropDownList ddlYear;
        protected Label Label2;
        protected UpdatePanel UpdatePanel2;
        protected DropDownList ddlMonth;
        protected UpdatePanel UpdatePanel3;
        protected Utility.SmartGridView SmartGridView1;
        protected Utility.DataTableSource DataTableSource2;
        protected Label lblFunction;
        protected UpdatePanel UpdatePanel1;
        protected FormView FormView1;
        protected Utility.DataTableSource DataTableSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // 初始化供应商质量评估年份列表
                // 以当前年份起前推10年
                this.ddlYear.Items.Add(DateTime.Now.Year.ToString());
                for (int i = 1; i < 11; i++)
                {
                    this.ddlYear.Items.Add(Convert.ToString(DateTime.Now.Year - i));
                }

                // 初始化供应商质量评估月份
                // 以当前月份起倒序列至1月
                for (int j = 0; j < DateTime.Now.Month; j++)
                {
                    this.ddlMonth.Items.Add((DateTime.Now.Month - j).ToString());
                }
            }
        }

        /// <summary>
        /// Clearing and refilling the list leaves its first item selected: the current month for
        /// this year, otherwise 12.
        /// </summary>
        protected void ddlYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ddlMonth.Items.Clear();
            // Compares the selected item's text with the current year written as a number.
            if (this.ddlYear.SelectedItem.Text == DateTime.Now.Year.ToString())
            {
                for (int i = 0; i < DateTime.Now.Month; i++)
                {
                    this.ddlMonth.Items.Add((DateTime.Now.Month - i).ToString());
                }
            }
            else
            {
                // j runs 0 to 11, giving 12, 11 … 1.
                for (int j = 0; j < 12; j++)
                {
                    this.ddlMonth.Items.Add((12 - j).ToString());
                }
            }
        }
    }
}

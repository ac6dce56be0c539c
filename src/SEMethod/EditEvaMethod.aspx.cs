/*
 * Shows and edits an HTML fragment kept in the file EvaMethod.txt next to the page. Each first
 * load renders the file into Panel1 through ShowHtml, or a prompt text when the file is missing or
 * blank. With ?state=edit the panel is hidden and the editor is filled with the file text instead.
 * btnSubmit_Click writes the editor text back to the file and shows it in the panel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Net.Mail;
using FreeTextBoxControls;

namespace SE.SEMethod
{
    public class EditEvaMethod : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblFunction;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.HtmlControls.HtmlTable tblEdit;
        protected FreeTextBoxControls.FreeTextBox FreeTextBox1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.Button btnSubmit;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // ShowHtml runs in edit mode too; the panel is hidden a few lines later, so its
                // literal is built but not displayed.
                ShowHtml();
                if (Request.QueryString["state"] != null)
                {
                    if (Request.QueryString["state"].ToString().Trim() == "edit")
                    {
                        this.Page.Title = "Edit Evaluate AddContent";
                        lblFunction.Text = "Edit Evaluate AddContent";
                        this.Panel1.Visible = false;
                        string editPath = Server.MapPath("EvaMethod.txt");
                        // In edit mode a missing file gives an empty editor, not the prompt text.
                        this.FreeTextBox1.Text = System.IO.File.Exists(editPath) ? System.IO.File.ReadAllText(editPath) : "";
                        tblEdit.Visible = true;
                    }
                }
            }

        }

        #region btnSubmit_Click  提交按钮，写入发布文件并加载发布文件
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            /* 文本文件写入操作 */

            Literal lit = new Literal();
            // The literal takes the submitted text directly instead of re-reading the file.
            // Page_Load skips ShowHtml on postback, so this is the only control added to the
            // panel.
            lit.Text = FreeTextBox1.Text;
            Panel1.Controls.Add(lit);
            // WriteAllText creates the file or replaces its whole content.
            System.IO.File.WriteAllText(Server.MapPath("EvaMethod.txt"), FreeTextBox1.Text);
            Panel1.Visible = true;
            tblEdit.Visible = false;
        }
        #endregion

        protected void ShowHtml()
        {
            string phyPath = Server.MapPath("EvaMethod.txt");
            Literal lit = new Literal();
            if (System.IO.File.Exists(phyPath) == true)
            {
                lit.Text = System.IO.File.ReadAllText(phyPath);
                // A file holding only whitespace counts as empty and gets the prompt.
                if (lit.Text.Trim() == "")
                {
                    lit.Text = "请输入评估方法信息！";
                }
            }
            else
            {
                lit.Text = "请输入评估方法信息！";
            }

            Panel1.Controls.Add(lit);
        }

    }
}

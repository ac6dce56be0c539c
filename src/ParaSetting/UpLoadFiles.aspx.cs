/*
 * Lets a user replace two fixed documents in the UploadFiles folder one level above the page: one
 * handler saves the Chinese upload under a fixed Chinese .doc name, the other saves the English
 * upload under a fixed English .doc name. Each handler does nothing unless a file was chosen. It
 * rejects files over 4194304 bytes and creates the folder when it is absent. It then deletes any
 * existing file of that name, saves the upload and writes success or the exception message to its
 * own label. Page_Load blanks both labels on every request, so a message only shows on the
 * response to the click that set it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace SE.ParaSetting
{
    public class UpLoadFiles : System.Web.UI.Page
    {
        protected Label lblList1;
        protected Label lblList2;
        protected Label lblChinese;
        protected FileUpload fuChinese;
        protected Button ImportC;
        protected Label lblMessageC;
        protected Label lblEnglish;
        protected FileUpload fuEnglish;
        protected Button ImportE;
        protected Label lblMessageE;

        /// <summary>
        /// Page_Load runs before the click handlers on a postback, so the labels start empty and
        /// only the button just pressed can fill one.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            lblMessageC.Text = "";
            lblMessageE.Text = "";
        }
        protected void BtnImportC_Click(object sender, EventArgs e)
        {
            if (fuChinese.HasFile)
            {
                // 4194304 is 4 × 1024 × 1024 bytes; a file of exactly that length passes, one byte
                // more shows the size message.
                if (fuChinese.FileBytes.GetLength(0) > 4194304)
                {
                    lblMessageC.Text = "上传文件不可大于4M，请重新上传！";
                }
                else
                {
                    // The relative path is mapped from the page's own folder, so the target is a
                    // sibling folder of ParaSetting; Create only runs when the folder is missing.
                    DirectoryInfo Imagebox = new DirectoryInfo(Server.MapPath("..\\UploadFiles\\"));
                    if (!Imagebox.Exists)
                        Imagebox.Create();
                    try
                    {

                        System.IO.FileInfo i1 = new System.IO.FileInfo(Server.MapPath("..\\UploadFiles\\" + "供应商质量评估方法.doc"));
                        // The earlier copy is removed first, so the folder keeps a single file
                        // under this fixed name and each upload replaces the last.
                        if (i1.Exists)
                            i1.Delete();
                        fuChinese.SaveAs(Server.MapPath("..\\UploadFiles\\" + "供应商质量评估方法.doc"));
                        lblMessageC.Text = "上传成功！";
                    }
                    catch (Exception ex)
                    {
                        // The exception text comes first, followed by the failure message; any
                        // error from the delete or the save lands here.
                        lblMessageC.Text = ex.Message + "上传失败！";
                    }
                }
            }
        }
        protected void ImportE_Click(object sender, EventArgs e)
        {
            // Same steps as the Chinese handler, but on fuEnglish, lblMessageE and the English
            // file name; an empty selection leaves the label blank.
            if (fuEnglish.HasFile)
            {
                if (fuEnglish.FileBytes.GetLength(0) > 4194304)
                {
                    lblMessageE.Text = "上传文件不可大于4M，请重新上传！";
                }
                else
                {
                    DirectoryInfo Imagebox = new DirectoryInfo(Server.MapPath("..\\UploadFiles\\"));
                    if (!Imagebox.Exists)
                        Imagebox.Create();
                    try
                    {
                        System.IO.FileInfo i1 = new System.IO.FileInfo(Server.MapPath("..\\UploadFiles\\" + "Supplier quality evaluation method.doc"));
                        if (i1.Exists)
                            i1.Delete();
                        fuEnglish.SaveAs(Server.MapPath("..\\UploadFiles\\" + "Supplier quality evaluation method.doc"));
                        lblMessageE.Text = "上传成功！";
                    }
                    catch (Exception ex)
                    {
                        lblMessageE.Text = ex.Message + "上传失败！";
                    }
                }
            }
        }
    }
}

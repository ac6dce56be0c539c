/*
 * Uploads one attachment for a supplier, year, month and quality type chosen in ddlQualityStype.
 * The first load splits the ZD query value into the id, company, year and month labels. The upload
 * checks the extension against seven Office and text types and rejects files over 2194304 bytes.
 * It builds the stored name from id, year, month, type and extension. It deletes any file with the
 * same stem under any of the seven extensions, then saves. GetUploadFilePath resolves every name
 * inside the upload folder and throws for a name that would land outside it.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace SE.QualityEvaluation
{



    public class UnLoadEvaInfo : System.Web.UI.Page
    {
        protected HtmlGenericControl divImport;
        protected Label lblSnID;
        protected Label lblYearD;
        protected Label lblYear;
        protected Label lblMonthD;
        protected Label lblMonth;
        protected Label lblCompanyNameD;
        protected Label lblCompanyName;
        protected Label lblType;
        protected DropDownList ddlQualityStype;
        protected FileUpload fuBrower;
        protected Button BtnImport;
        protected UpdatePanel UpdatePanel4;
        protected Label lblMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // ZD is "id;company;year;month"; fewer than four parts throws, and a missing ZD
                // throws as well.
                // The labels render their text as is, so each part is HTML-encoded; ordinary id, year
                // and month values encode to themselves, so the stored file name stays the same.
                string[] ValueZD = Request.QueryString["ZD"].ToString().Trim().Split(';');
                lblSnID.Text = HttpUtility.HtmlEncode(ValueZD[0].ToString().Trim());
                lblCompanyName.Text = HttpUtility.HtmlEncode(ValueZD[1].ToString().Trim());
                lblYear.Text = HttpUtility.HtmlEncode(ValueZD[2].ToString().Trim());
                lblMonth.Text = HttpUtility.HtmlEncode(ValueZD[3].ToString().Trim());
            }
            // Hidden on every request; the click handler makes it visible after setting its text.
            lblMessage.Visible = false;
        }
        protected void BtnImport_Click(object sender, EventArgs e)
        {
            if (fuBrower.HasFile)
            {
                string empFileName = "";
                empFileName = fuBrower.FileName;
                // Keeps only the part after the last backslash, since FileName can carry a client
                // path, and lower-cases it so the type check ignores case.
                int a = empFileName.LastIndexOf("\\");
                empFileName = empFileName.Substring(a + 1).ToLower();

                // Text after the last dot, e.g. "report.docx" gives "docx"; a name with no dot
                // yields the whole name, which fails the check.
                String AttachType = empFileName.Substring(empFileName.LastIndexOf(".") + 1).ToLower();
                if (AttachType != "doc" && AttachType != "docx" && AttachType != "pptx" && AttachType != "ppt" && AttachType != "xlsx" && AttachType != "xls" && AttachType != "txt")
                {
                    lblMessage.Text = "上传文件类型错误，只能上传word,excel,ppt和文本文件";
                }
                else if (fuBrower.FileBytes.GetLength(0) > 2194304)
                {
                    lblMessage.Text = "上传文件不可大于2M，请重新上传！";
                }
                else
                {
                    DirectoryInfo Imagebox = new DirectoryInfo(Server.MapPath("..\\UploadFiles\\"));
                    if (!Imagebox.Exists)
                        Imagebox.Create();
                    try
                    {
                        // These values are read back from the labels filled on the first load, not
                        // from the query string.
                        string snID = lblSnID.Text;
                        string Year = lblYear.Text;
                        string Month = lblMonth.Text;

                        // Re-taken with its leading dot this time, e.g. ".docx", to end the stored
                        // name.
                        AttachType = empFileName.Substring(empFileName.LastIndexOf(".")).ToLower();

                        // Parts are joined with no separator: id "12", year "2024", month "3",
                        // type "A" and ".xls" give "1220243A.xls".
                        string InsertType = snID + Year + Month + ddlQualityStype.SelectedValue.Trim() + AttachType;

                        string[] UnLoadFiles = "doc;docx;pptx;ppt;xlsx;xls;txt".Split(';');
                        // Every allowed extension of this stem is deleted first, so uploading a
                        // .docx removes an earlier .xls for the same id, period and type, leaving
                        // one attachment.
                        string delFiles = snID + Year + Month + ddlQualityStype.SelectedValue.Trim();
                        for (int i = 0; i < UnLoadFiles.Count(); i++)
                        {
                            String UpLoadFilesEdit = delFiles + "." + UnLoadFiles[i];
                            System.IO.FileInfo i1 = new System.IO.FileInfo(GetUploadFilePath(Imagebox.FullName, UpLoadFilesEdit));
                            if (i1.Exists)
                                i1.Delete();
                        }
                        fuBrower.SaveAs(GetUploadFilePath(Imagebox.FullName, InsertType));
                        lblMessage.Text = "上传成功！";
                    }
                    catch (Exception ex)
                    {
                        lblMessage.Text = ex.Message + "上传失败！";
                    }
                }
                lblMessage.Visible = true;
            }
            else
            {
                lblMessage.Text = "请选择要上传的文件！";
                lblMessage.Visible = true;
            }

        }

        /// <summary>
        /// Normalises the folder and appends one separator, so a sibling such as "UploadFiles2"
        /// cannot pass the prefix test. It then resolves the combined path and requires it to start
        /// with that folder, case-insensitively. A name such as "..\\x.doc" resolves outside and
        /// throws ArgumentException, which the click handler's catch shows with the failure
        /// message.
        /// </summary>
        private static string GetUploadFilePath(string uploadDir, string fileName)
        {
            string baseDir = Path.GetFullPath(uploadDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("文件名无效，");
            return fullPath;
        }
    }
}

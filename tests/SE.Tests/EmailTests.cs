using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using BusinessLogic.EmailTo;
using BusinessLogic.QualityEvaluation;
using DataAccess;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace SE.Tests
{
    /// <summary>
    /// The automatic notice, report and alert mails (AutoSendEmail run in this process on a month of
    /// an unused year), the sent-mail pages, the mail web service and WordParser.
    /// </summary>
    [Collection("site")]
    public class EmailTests
    {
        private const int Year = 2093;

        [Fact]
        public void NoticeReportAndAlertMailsAreSentAndSetTheMonthFlags()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            string notice = "l13n" + id, report = "l13r" + id, supplierMail = "l13s" + id + "@se.local";
            Guid[] snIDs = Enumerable.Range(0, 13).Select(k => Guid.NewGuid()).ToArray();
            var lists = SqlHelper.FillTable("SELECT ID, EmailList FROM S_EmailList");
            try
            {
                SqlHelper.ExecuteNonQuery("DELETE FROM S_MonthState WHERE EYear >= @Y", SqlHelper.P("@Y", Year));
                SqlHelper.ExecuteNonQuery("DELETE FROM S_QualityEvaluate WHERE EYear >= @Y", SqlHelper.P("@Y", Year));
                SqlHelper.ExecuteNonQuery("DELETE FROM S_EmailMessage WHERE EYear >= @Y", SqlHelper.P("@Y", Year));
                foreach (string user in new[] { notice, report })
                {
                    SqlHelper.ExecuteNonQuery("INSERT INTO UserInfo (UserID, UserName, Email) VALUES (@ID, @ID, @Email)",
                        SqlHelper.P("@ID", user), SqlHelper.P("@Email", user + "@se.local"));
                    SqlHelper.ExecuteNonQuery("UPDATE S_EmailList SET EmailList = @List WHERE ReportType = @Type",
                        SqlHelper.P("@List", user), SqlHelper.P("@Type", user == notice ? "Quality Evaluation Notice" : "Quality Evaluation Report"));
                }
                // Ten suppliers below the alert score in month 4 (the report's table, one line of the mail, is
                // over 1,000 bytes); in month 6 one without an e-mail address (NULL).
                for (int k = 0; k < 13; k++)
                {
                    SqlHelper.ExecuteNonQuery("INSERT INTO S_SupplierInfo (SnID, SupplierID, CompanyName, Email, InnerContact) VALUES (@SnID, @No, @Name, @Email, 'admin')",
                        SqlHelper.P("@SnID", snIDs[k]), SqlHelper.P("@No", "L13" + id + k), SqlHelper.P("@Name", "Supplier L13" + id + k),
                        SqlHelper.P("@Email", k != 10 ? (object)(k + supplierMail) : DBNull.Value));
                    if (k < 11)
                    {
                        SqlHelper.ExecuteNonQuery("INSERT INTO S_QualityEvaluate (SnID, SupplierID, EYear, EMonth, TotalScore) VALUES (@SnID, @No, @Y, @M, 50)",
                            SqlHelper.P("@SnID", snIDs[k]), SqlHelper.P("@No", "L13" + id + k), SqlHelper.P("@Y", Year), SqlHelper.P("@M", k < 10 ? 4 : 6));
                    }
                }
                // Two more below it since December: 11 in December and January, 12 in December to February of the
                // next year; each is mailed for its last month, the months before already alerted.
                foreach (var m in new[] { new[] { 11, Year, 12, 1 }, new[] { 11, Year + 1, 1, 0 }, new[] { 12, Year, 12, 1 }, new[] { 12, Year + 1, 1, 1 }, new[] { 12, Year + 1, 2, 0 } })
                {
                    SqlHelper.ExecuteNonQuery("INSERT INTO S_QualityEvaluate (SnID, SupplierID, EYear, EMonth, TotalScore, IsAlerted) VALUES (@SnID, @No, @Y, @M, 50, @A)",
                        SqlHelper.P("@SnID", snIDs[m[0]]), SqlHelper.P("@No", "L13" + id + m[0]), SqlHelper.P("@Y", m[1]), SqlHelper.P("@M", m[2]), SqlHelper.P("@A", m[3]));
                }

                // The mails are sent in a fresh application domain: once this process has used
                // System.Web (HttpUtility in WebSession), Mono reads appSettings from the web
                // configuration instead of App.config.
                AppDomain domain = AppDomain.CreateDomain("mail", null, AppDomain.CurrentDomain.SetupInformation);
                domain.DoCallBack(SendMails);
                AppDomain.Unload(domain);

                Assert.Contains("Supplier Quality Evaluation Notice", SiteFixture.WaitForMail(notice + "@se.local"));
                string mail = SiteFixture.WaitForMail(report + "@se.local");
                Assert.Contains("Supplier Quality Evaluation Report", mail);
                Assert.Contains("<td>Supplier L13" + id + "9</td>", mail);
                Assert.Contains("C-Supplier Quantity.xls", mail);
                Assert.Contains("C-Supplier historic performance.xls", mail);
                // First alert month of the year, none the month before: the tier "below the alert score".
                Assert.Contains("Your quality score of last month was below the alert score", SiteFixture.WaitForMail("9" + supplierMail));
                // Alerted in December and January: two months in a row; in December to February: three.
                Assert.Contains("First Warning", SiteFixture.WaitForMail("11" + supplierMail));
                Assert.Contains("Second Warning", SiteFixture.WaitForMail("12" + supplierMail));
                var state = new EvaluationBLL().GetStateInfoByYM(Year, 4)[0];
                Assert.True(state.notice && state.report && state.alert);
                Assert.Equal(12, new NoticeEmailBLL().GetEmailMessages(Year, 4).Select("Message LIKE '%发送成功%'").Length);

                // The supplier without an address: the mail service's own refusal is logged, and it stays unalerted.
                Assert.Contains("Supplier L13" + id + "10-", (string)new NoticeEmailBLL().GetEmailMessages(Year, 6).Select("Message LIKE '%there have not enough data%'").Single()["Message"]);
                Assert.False(new EvaluationBLL().GetHadAlert(snIDs[10], Year, 6));

                // The month without evaluations sends no report.
                Assert.False(new EvaluationBLL().GetStateByYMS(Year, 5, MonthStates.Report));
                Assert.Equal(0, new NoticeEmailBLL().GetEmailMessages(Year, 5).Rows.Count);
            }
            finally
            {
                foreach (System.Data.DataRow row in lists.Rows)
                {
                    SqlHelper.ExecuteNonQuery("UPDATE S_EmailList SET EmailList = @List WHERE ID = @ID",
                        SqlHelper.P("@List", row["EmailList"]), SqlHelper.P("@ID", row["ID"]));
                }
                SqlHelper.ExecuteNonQuery("DELETE FROM UserInfo WHERE UserID IN (@N, @R)", SqlHelper.P("@N", notice), SqlHelper.P("@R", report));
                SqlHelper.ExecuteNonQuery("DELETE FROM S_SupplierInfo WHERE SupplierID LIKE @No", SqlHelper.P("@No", "L13" + id + "%"));
            }
        }

        [Fact]
        public void SentMailPagesListTheMonthsLogAndShowAnEntry()
        {
            string message = "L13 log " + Guid.NewGuid().ToString("N");
            int year = DateTime.Now.Year - 10;
            new NoticeEmailBLL().AddEmailMessage(year, 7, SendEmailType.发邮件给采购员, message);
            new NoticeEmailBLL().AddEmailMessage(year + 1, 7, SendEmailType.发邮件给采购员, message + " next year");
            foreach (string page in new[] { "SendEmailView.aspx", "SendEmailReport.aspx" })
            {
                var s = WebSession.SignIn();
                s.Get(page);
                s.Submit(null, new Dictionary<string, string> { { "ddlYear", year.ToString() } }, Name(s, "ddlYear"));
                s.Submit(null, new Dictionary<string, string> { { "ddlMonth", "7" } }, Name(s, "ddlMonth"));
                var rows = Regex.Matches(Regex.Match(s.Html, "id=\"[^\"]*SmartGridView1\".*?</table>", RegexOptions.Singleline).Value, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().Where(m => m.Value.Contains("Select$")).ToList();
                int row = rows.FindIndex(m => m.Value.Contains(message));
                Assert.True(row >= 0, page);
                s.Submit(null, null, Name(s, "SmartGridView1"), "Select$" + row);
                string detail = Regex.Match(s.Html, "id=\"[^\"]*FormView1\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains(message, detail);
                Assert.Contains("Report", detail);
                // A month with mail of another year, with that entry still selected: the list shows, no error page.
                s.Submit(null, new Dictionary<string, string> { { "ddlYear", (year + 1).ToString() } }, Name(s, "ddlYear"));
                s.Submit(null, new Dictionary<string, string> { { "ddlMonth", "7" } }, Name(s, "ddlMonth"));
                Assert.Contains(message + " next year", s.Html);
            }
        }

        [Fact]
        public void SendMailWebServiceDeliversTheMail()
        {
            string subject = "L13 service " + Guid.NewGuid().ToString("N");
            var s = WebSession.SignIn();
            var req = (HttpWebRequest)WebRequest.Create(SiteFixture.BaseUrl + "SEMailService.asmx/SendMail");
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.CookieContainer = (CookieContainer)typeof(WebSession).GetField("cookies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);
            var body = Encoding.UTF8.GetBytes("From=se%40se.local&FromName=SE&To=ws%40se.local&CC=&Subject=" + Uri.EscapeDataString(subject)
                + "&Body=hello&SmtpServer=127.0.0.1&SmtpUserID=se&Password=se");
            using (var rs = req.GetRequestStream()) rs.Write(body, 0, body.Length);
            using (var resp = req.GetResponse())
            {
                Assert.Contains(">true</boolean>", new StreamReader(resp.GetResponseStream()).ReadToEnd());
            }
            Assert.NotNull(SiteFixture.WaitForMail(subject));

            // An attachment from outside the report folder is refused, and nothing is sent.
            string file = Path.GetTempFileName();
            s.Post("SEMailService.asmx/SendMail1", new Dictionary<string, string> { { "From", "se@se.local" }, { "FromName", "SE" },
                { "To", "ws@se.local" }, { "Subject", subject + " file" }, { "Body", "hello" }, { "AttachmentUrl", file } });
            File.Delete(file);
            Assert.Contains("not in the report folder", s.Html);
            Assert.Null(SiteFixture.WaitForMail(subject + " file", 3));
        }

        [Fact]
        public void WordParserReadsTheKeysOfAWordTable()
        {
            string dir = Path.Combine(Path.GetTempPath(), "l13word" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string old = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = dir;
                // Also an upper-case extension, the file in the working directory named as the parser names
                // its htm file there (directory + "\\" + name): the htm goes beside it, the source stays.
                foreach (string file in new[] { "keys.docx", dir + "\\KEYS.DOCX" })
                {
                    using (var doc = WordprocessingDocument.Create(file, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                    {
                        doc.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Table(Row("Name", "Alice"), Row("Code", "42"))));
                    }
                    var parser = new SE.SEMethod.WordParser { FilePath = file };
                    Assert.Equal(SE.SEMethod.WordParser.ParserStatus.End, parser.ReaderWordFile());
                    Assert.Equal(new object[] { "Name", "Code" }, parser.Keys.ToArray());
                    Assert.Equal(new object[] { "Alice", "42" }, parser.Values.ToArray());
                    Assert.True(File.Exists(file), file);
                }

                // A cell whose spans nest (as Word writes formatted text) followed by another span.
                var nested = new SE.SEMethod.WordParser();
                var parse = new Thread(() => typeof(SE.SEMethod.WordParser).GetMethod("ParseLine", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(nested, new object[] { "<td><p><span lang=EN-US><span style='color:red'>Ali</span></span><span>ce</span></p></td>" })) { IsBackground = true };
                parse.Start();
                Assert.True(parse.Join(10000));
                Assert.Equal(new object[] { "Alice" }, nested.Values.ToArray());
            }
            finally
            {
                Environment.CurrentDirectory = old;
                Directory.Delete(dir, true);
                File.Delete(dir + "\\KEYS.DOCX");
            }
        }

        private static W.TableRow Row(params string[] cells)
        {
            return new W.TableRow(cells.Select(c => new W.TableCell(new W.Paragraph(new W.Run(new W.Text(c))))));
        }

        /// <summary>Runs in the fresh domain: notice, report and alert mail of month 4, report of month 5, alert mail of month 6, and of January and February next year.</summary>
        private static void SendMails()
        {
            DataAccess.DBConfig.ConnectionString = SiteFixture.ConnectionString;
            BusinessLogic.CommonClass.DBConfig.ConnectionString = SiteFixture.ConnectionString;
            BusinessLogic.CommonClass.DBConfig.ProviderName = "System.Data.SqlClient";
            // The site's code loads its resources from the assembly ASP.NET compiles at run time;
            // here they are embedded in this assembly (SE.Tests.csproj).
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                e.Name.StartsWith("App_GlobalResources") ? typeof(EmailTests).Assembly : null;
            var auto = new SE.AutoSendEmail();
            auto.sendNoticeEmail(Year, 4);
            auto.sendReportEmail(Year, 4);
            auto.sendAlertEmail(Year, 4);
            auto.sendReportEmail(Year, 5);
            auto.sendAlertEmail(Year, 6);
            auto.sendAlertEmail(Year + 1, 1);
            auto.sendAlertEmail(Year + 1, 2);
        }

        /// <summary>The full form name (or __doPostBack target) of the control whose ID is id.</summary>
        private static string Name(WebSession s, string id)
        {
            return Regex.Match(s.Html, "(?:name=\"|__doPostBack\\((?:'|&#39;))([^\"'&]*?" + Regex.Escape(id) + ")[\"'&]").Groups[1].Value;
        }
    }
}

/*
 * Drives the site's quality evaluation pages over HTTP with a signed-in WebSession: each test
 * posts forms and postbacks, then checks the returned HTML and, through SqlHelper, the database
 * rows behind it. Most tests first create a fresh supplier with NewSupplier, so their rows never
 * collide with other tests or earlier runs. OpenSupplier reaches a supplier on the evaluation page
 * by choosing year, month, an optional state and then the grid row, in that order, because each
 * postback rebuilds the list the next step reads. Name, Names and Selected pull the generated
 * ASP.NET field names and selections out of the page HTML with regular expressions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using DataAccess;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace SE.Tests
{
    /// <summary>
    /// The quality evaluation pages: month states, the monthly evaluation with its score method,
    /// defect items and their pictures, the Excel import, zero-hour defects, attachments, history.
    /// Each test makes its own supplier; the months are past ones.
    /// </summary>
    [Collection("site")]
    public class QualityEvaluationTests
    {
        /// <summary>
        /// Computed once when the type is first used, so every test in a run writes into the same
        /// year; separate suppliers keep their rows apart.
        /// </summary>
        private static readonly int Year = DateTime.Now.Year - 3;
        private const string Page = "QualityEvaluation/QuaEvaluation.aspx";

        [Fact]
        public void MonthStatesAppearAndSelectingOneChoosesTheEvaluationPeriod()
        {
            var s = WebSession.SignIn();
            s.Get("QualityEvaluation/EvaluationState.aspx");
            // The state grid must hold a row for the current year and month; the test takes it to
            // be the first row, which Select$0 then picks.
            Assert.Contains("<td>" + DateTime.Now.Year + "</td><td>" + DateTime.Now.Month + "</td>", s.Html);
            s.Submit(null, null, Name(s, "gvMonthstate"), "Select$0");
            s.Get(Page);
            // After that selection, a fresh GET of the evaluation page must preselect the current
            // month in ddlMonth.
            Assert.Equal(DateTime.Now.Month.ToString(), Selected(s, "ddlMonth"));
        }

        [Fact]
        public void MonthlyEvaluationIsStoredAndEdited()
        {
            var sup = NewSupplier();
            var s = OpenSupplier(sup, 6, "Unfinished");
            // The five part scores sum to the stored total: 16 + 20 + 20 + 16 + 12 = 84.
            s.Submit("btnSubmit", new Dictionary<string, string>
            {
                { "txtQualifiedBanch", "98" }, { "txtTotalBanch", "100" }, { "txtQualifiedCal", "98" }, { "txtBanchesScore", "16" },
                { "txtPPMCal", "50" }, { "txtPPMScore", "20" }, { "txtSampleDefect", "0" }, { "txtSampleCount", "10" }, { "txtSampleCal", "0" },
                { "txtSampleScore", "20" }, { "txtFreezeRate", "1" }, { "txtOutput", "100" }, { "txtFreezeCal", "1" }, { "txtFreezeScore", "16" },
                { "txtStopped", "45" }, { "txtStoppedScore", "12" }
            });
            Assert.Equal(84, Score(sup.Item1, 6));

            s = OpenSupplier(sup, 6, "Finished");
            // Once finished, the evaluation opens read-only, with txtStopped rendered disabled
            // until btnEdit is pressed.
            Assert.Contains("disabled", Regex.Match(s.Html, "<input[^>]*txtStopped\"[^>]*>").Value);
            s.Submit("btnEdit");
            // Only the stop-time score changes, from 12 to 20, so the total rises from 84 to 92.
            s.Submit("btnSubmit", new Dictionary<string, string> { { "txtStopped", "0" }, { "txtStoppedScore", "20" } });
            Assert.Equal(92, Score(sup.Item1, 6));
        }

        [Fact]
        public void ScorePageMethodReturnsTheTablesScore()
        {
            var s = WebSession.SignIn();
            var req = (HttpWebRequest)WebRequest.Create(SiteFixture.BaseUrl + Page + "/GetScore");
            req.Method = "POST";
            req.ContentType = "application/json; charset=utf-8";
            // Reads WebSession's private cookies field by reflection, so this raw request carries
            // the same session as the signed-in page visits.
            req.CookieContainer = (CookieContainer)typeof(WebSession).GetField("cookies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);
            var body = Encoding.UTF8.GetBytes("{\"option\":\"StoppedMin\",\"a\":45}");
            using (var rs = req.GetRequestStream()) rs.Write(body, 0, body.Length);
            string answer;
            using (var resp = req.GetResponse()) answer = new StreamReader(resp.GetResponseStream()).ReadToEnd();
            // The expected score comes straight from the configuration table; if it is null, the
            // string concatenation expects "d":"" in the JSON answer.
            int? expected = new DataAccess.EvaluationConfig.EvaluationConfigDAL().GetScore("Production Stop Time", 45);
            Assert.Contains("\"d\":\"" + expected + "\"", answer);
        }

        [Fact]
        public void DefectItemsAreSavedUpdatedAndShowTheirPicture()
        {
            var sup = NewSupplier();
            var s = OpenSupplier(sup, 7, "Unfinished");
            s.Submit("btnShow");
            var descriptions = Names(s, "txtDefect_Description");
            // btnShow lays out five defect rows, one description field each.
            Assert.Equal(5, descriptions.Count);
            s.Submit("btnUpDate", new Dictionary<string, string> { { descriptions[0], "first text" } });
            Assert.Contains("Success", s.Html);
            // The second save looks the field name up again, because the postback re-renders the
            // rows.
            s.Submit("btnUpDate", new Dictionary<string, string> { { Names(s, "txtDefect_Description")[0], "changed text" } });
            Assert.Contains("Success", s.Html);
            // Still five rows after two saves, so the second save updated the stored rows instead
            // of adding new ones.
            Assert.Equal(5, SqlHelper.ExecuteCount("SELECT COUNT(*) FROM S_ItemsEvaluationReportDaoru WHERE SnID = @SnID", SqlHelper.P("@SnID", sup.Item1)));
            var item = SqlHelper.FillTable("SELECT no, Defect_Description FROM S_ItemsEvaluationReportDaoru WHERE SnID = @SnID AND EvaluationItem = 'Lot complaint'",
                SqlHelper.P("@SnID", sup.Item1)).Rows[0];
            Assert.Equal("changed text", item["Defect_Description"]);

            byte[] picture = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 4, 5, 0xFF, 0xD9 };
            // Uploads are keyed "field name|file name"; the bytes sent as p.jpg must come back
            // unchanged from ImageHandler.ashx for that item's no.
            s.Submit(Names(s, "btnUp1")[0], null, null, "", new Dictionary<string, byte[]> { { Names(s, "FileUpload1")[0] + "|p.jpg", picture } });
            Assert.Equal(picture, s.GetBytes("ImageHandler.ashx?no=" + item["no"]));
        }

        [Fact]
        public void ExcelWorkbookIsImportedAndOtherFilesRefused()
        {
            var sup = NewSupplier();
            var s = OpenSupplier(sup, 8, "Unfinished");
            // HSSFWorkbook writes the binary .xls format that the import accepts; the sheet is
            // named after the year and month.
            var book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet(Year + ".8");
            // A header row, a row for the test supplier, and a row for a supplier number that does
            // not exist.
            string[][] rows =
            {
                new[] { "Supplier ID", "Company Name", "Evaluation Item", "Defect Description", "Cause", "Action", "Comments" },
                new[] { sup.Item2, sup.Item3, "Lot complaint", "scratches", "handling", "new packing", "closed" },
                new[] { "NO-SUCH", "Nobody", "Lot complaint", "x", "", "", "" }
            };
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            var ms = new MemoryStream();
            book.Write(ms);

            s.Submit("btnFileUpload_IER", null, null, "", new Dictionary<string, byte[]> { { "fuIER|items.xls", ms.ToArray() } });
            // The import still succeeds overall; the unknown supplier's row shows up in
            // BugReport.htm instead.
            Assert.Contains("Import succeeded.", s.Html);
            Assert.Equal("scratches", SqlHelper.ExecuteScalar(
                "SELECT Defect_Description FROM S_ItemsEvaluationReportDaoru WHERE SnID = @SnID AND Year = @Y AND Month = 8 AND EvaluationItem = 'Lot complaint'",
                SqlHelper.P("@SnID", sup.Item1), SqlHelper.P("@Y", Year)));
            Assert.Contains("Unknown supplier", Encoding.UTF8.GetString(s.GetBytes("../ExcelImport/BugReport.htm")));

            // The same button with a .txt file is refused by its extension, whatever the content.
            s.Submit("btnFileUpload_IER", null, null, "", new Dictionary<string, byte[]> { { "fuIER|items.txt", new byte[] { 1 } } });
            Assert.Contains("Please upload an Excel 2003 (.xls) file.", s.Html);
        }

        [Fact]
        public void ZeroHourDefectsAreAddedAndDeleted()
        {
            var sup = NewSupplier();
            var s = WebSession.SignIn();
            // ZD packs SnID, company name, year and month, separated by semicolons and
            // URL-escaped.
            s.Get("QualityEvaluation/ZreoHourDefect.aspx?ZD=" + Uri.EscapeDataString(sup.Item1 + ";" + sup.Item3 + ";" + Year + ";9"));
            s.Submit("btnInsert", new Dictionary<string, string> { { "txtPartNo", "P-1" }, { "txtDefectQty", "3" }, { "txtInputQty", "10000" } });
            Assert.Contains("P-1", s.Html);
            // Defect value in parts per million: 3 defects in 10000 inputs gives 3 / 10000 ×
            // 1,000,000 = 300.
            Assert.Equal(300m, decimal.Parse(new BusinessLogic.QualityEvaluation.EvaluationBLL().GetZeroDefectValue(sup.Item1, Year.ToString(), "9")));

            s.Submit(null, null, Name(s, "gvZeroDefect"), "Select$0");
            string delete = Name(s, "ibtnDelete");
            // An image button posts its click coordinates as name.x and name.y; any values trigger
            // the delete of the selected row.
            s.Submit(null, new Dictionary<string, string> { { delete + ".x", "1" }, { delete + ".y", "1" } });
            Assert.DoesNotContain("P-1", s.Html);
            Assert.Equal(0, SqlHelper.ExecuteCount("SELECT COUNT(*) FROM S_ZeroHourDefect WHERE SnID = @SnID", SqlHelper.P("@SnID", sup.Item1)));
        }

        [Fact]
        public void AttachmentIsUploaded()
        {
            var sup = NewSupplier();
            var s = WebSession.SignIn();
            // The " & Sons" suffix checks that the name survives URL escaping and is shown
            // HTML-encoded.
            s.Get("QualityEvaluation/UnLoadEvaInfo.aspx?ZD=" + Uri.EscapeDataString(sup.Item1 + ";" + sup.Item3 + " & Sons;" + Year + ";10"));
            Assert.Contains(sup.Item3 + " &amp; Sons", s.Html);
            s.Submit("BtnImport", new Dictionary<string, string> { { "ddlQualityStype", "Block Rate" } },
                null, "", new Dictionary<string, byte[]> { { "fuBrower|Report.TXT", Encoding.UTF8.GetBytes("block rate notes") } });
            Assert.Contains("上传成功", s.Html);
            // The stored name joins SnID, year, month and quality type, and the extension is
            // expected in lower case: Report.TXT becomes …10Block Rate.txt.
            Assert.Equal("block rate notes", File.ReadAllText(Path.Combine(SiteFixture.Root, "src", "UploadFiles", sup.Item1 + Year.ToString() + "10Block Rate.txt")));
        }

        [Fact]
        public void HistorySearchShowsDetailsAndTheGroupCakePicture()
        {
            var sup = NewSupplier();
            var other = NewSupplier();
            // Both suppliers get an evaluation for month 11, so the group picture can show that it
            // leaves the other one out.
            foreach (var e in new[] { sup, other })
                SqlHelper.ExecuteNonQuery("INSERT INTO S_QualityEvaluate (SnID, SupplierID, EYear, EMonth, BatchScore, TotalScore, Evaluator, EvaluateTime)"
                    + " VALUES (@SnID, @SupplierID, @Y, 11, 20, 20, 'admin', @Time)",
                    SqlHelper.P("@SnID", e.Item1), SqlHelper.P("@SupplierID", e.Item2), SqlHelper.P("@Y", Year), SqlHelper.P("@Time", DateTime.Now));
            string group = Guid.NewGuid().ToString();
            SqlHelper.ExecuteNonQuery("INSERT INTO S_SupplierGroup (GroupID, GroupName) VALUES (@GroupID, 'QE group')", SqlHelper.P("@GroupID", group));
            // Only the first supplier joins the new group.
            SqlHelper.ExecuteNonQuery("UPDATE S_SupplierInfo SET GroupID = @GroupID WHERE SnID = @SnID", SqlHelper.P("@GroupID", group), SqlHelper.P("@SnID", sup.Item1));
            var s = WebSession.SignIn();
            s.Get("QualityEvaluation/EvaluationInfoHistory.aspx");
            string search = Name(s, "imgSearch");
            // All suppliers: the details form binds no record.
            s.Submit(null, new Dictionary<string, string>
            {
                { "ddlYear", Year.ToString() }, { "ddlMonth", "11" }, { "ddlSupplier", "All" }, { search + ".x", "1" }, { search + ".y", "1" }
            });
            Assert.Contains(other.Item3, s.Html);
            s.Submit(null, new Dictionary<string, string>
            {
                { "ddlYear", Year.ToString() }, { "ddlMonth", "11" }, { "ddlSupplier", sup.Item2 }, { search + ".x", "1" }, { search + ".y", "1" }
            });
            Assert.Contains(sup.Item3, s.Html);
            // Selecting the single result fills the details form with the evaluation time written
            // above, which is today.
            s.Submit(null, null, Name(s, "SmartGridView1"), "Select$0");
            Assert.Contains(DateTime.Now.ToString("yyyy-MM-dd"), s.Html);

            // Choosing a group moves to CakePicture.aspx, which lists only that group's members.
            s.Submit(null, new Dictionary<string, string> { { "ddlGroup", group } }, Name(s, "ddlGroup"));
            Assert.EndsWith("/CakePicture.aspx", s.Url.AbsolutePath);
            Assert.Contains(sup.Item2, s.Html);
            Assert.DoesNotContain(other.Item2, s.Html);
        }

        /// <summary>A new supplier: (SnID, supplier number, company name).</summary>
        private static Tuple<Guid, string, string> NewSupplier()
        {
            var snID = Guid.NewGuid();
            // The supplier number is QE plus the first eight hex digits of the SnID, so it is
            // unique as long as the Guid prefix is.
            string no = "QE" + snID.ToString("N").Substring(0, 8);
            SqlHelper.ExecuteNonQuery("INSERT INTO S_SupplierInfo (SnID, SupplierID, CompanyName) VALUES (@SnID, @SupplierID, @CompanyName)",
                SqlHelper.P("@SnID", snID), SqlHelper.P("@SupplierID", no), SqlHelper.P("@CompanyName", "Supplier " + no));
            return Tuple.Create(snID, no, "Supplier " + no);
        }

        /// <summary>The evaluation page for Year and month in the state's list, with the supplier selected.</summary>
        private static WebSession OpenSupplier(Tuple<Guid, string, string> sup, int month, string state)
        {
            var s = WebSession.SignIn();
            s.Get(Page);
            s.Submit(null, new Dictionary<string, string> { { "ddlYear", Year.ToString() } }, Name(s, "ddlYear"));
            s.Submit(null, new Dictionary<string, string> { { "ddlMonth", month.ToString() } }, Name(s, "ddlMonth"));
            // Unfinished is the list shown by default, so only other states need a postback.
            if (state != "Unfinished")
                s.Submit(null, new Dictionary<string, string> { { "ddlState", state } }, Name(s, "ddlState"));
            // Header rows are dropped so that a row's index matches the grid's Select$n argument.
            var rows = Regex.Matches(Regex.Match(s.Html, "id=\"[^\"]*gvSuppliers\".*?</table>", RegexOptions.Singleline).Value, "<tr.*?</tr>", RegexOptions.Singleline)
                .Cast<Match>().Where(m => !m.Value.Contains("<th")).ToList();
            // If no row holds the company name, FindIndex returns -1 and Select$-1 is posted.
            s.Submit(null, null, Name(s, "gvSuppliers"), "Select$" + rows.FindIndex(r => r.Value.Contains(sup.Item3)));
            return s;
        }

        private static int Score(Guid snID, int month)
        {
            // ExecuteCount is used here to read the single TotalScore value as an int.
            return SqlHelper.ExecuteCount("SELECT TotalScore FROM S_QualityEvaluate WHERE SnID = @SnID AND EYear = @Y AND EMonth = @M",
                SqlHelper.P("@SnID", snID), SqlHelper.P("@Y", Year), SqlHelper.P("@M", month));
        }

        private static string Name(WebSession s, string idEnd)
        {
            // First throws when no field name matches, so a missing control fails the test at this
            // point.
            return Names(s, idEnd).First();
        }

        /// <summary>The names of the fields (or __doPostBack targets) whose ID ends with idEnd, in page order.</summary>
        private static List<string> Names(WebSession s, string idEnd)
        {
            // Matches name="…" attributes and __doPostBack('…') targets, with the quote written
            // plainly or as &#39;, whose name ends in "$" plus idEnd, such as "…$ddlYear";
            // Distinct drops the repeat when a control appears both ways.
            return Regex.Matches(s.Html, "(?:name=\"|__doPostBack\\((?:'|&#39;))([^\"'&]*\\$" + Regex.Escape(idEnd) + ")[\"'&]")
                .Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
        }

        private static string Selected(WebSession s, string idEnd)
        {
            // Finds the select whose name ends with idEnd.
            string select = Regex.Match(s.Html, "<select[^>]*\\$" + idEnd + "\".*?</select>", RegexOptions.Singleline).Value;
            // Returns the value of the option marked selected; the pattern needs "selected" before
            // "value" in the tag, and an empty string results when nothing matches.
            return Regex.Match(select, "<option[^>]*selected[^>]*value=\"([^\"]*)\"").Groups[1].Value;
        }
    }
}

/*
 * Drives the report center end to end over HTTP: each test signs in with a WebSession and stores
 * monthly scores for new suppliers by posting the monthly evaluation page. It then opens the
 * quality evaluation report page, posts its filters, buttons and grid selections, and checks the
 * returned HTML, the mail folder, the database and files under src. xUnit builds a new instance
 * for each test, so the constructor's group and the suppliers list belong to one test. NewSupplier
 * records every supplier it inserts, so Dispose can delete that supplier's rows and uploads before
 * the group. Grid rows and postback names are found by regular expressions over the page HTML, so
 * the helpers rely on ASP.NET IDs that end in the control's name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using DataAccess;
using Xunit;

namespace SE.Tests
{
    /// <summary>
    /// The report center: the month's results and their filters, the Word and Excel exports, the alert e-mails, the
    /// frequency and summation views, the summation history and history detail viewers, the attachments. Each test
    /// makes its own group and suppliers, evaluates them for months of Year through the monthly evaluation page, and
    /// removes them again.
    /// </summary>
    [Collection("site")]
    public class ReportCenterTests : IDisposable
    {
        /// <summary>
        /// Months are evaluated in the year two before the current one; one test also uses Year - 1
        /// for the November and December before it.
        /// </summary>
        private static readonly int Year = DateTime.Now.Year - 2;
        /// <summary>
        /// Every report test reopens this page before posting its filters.
        /// </summary>
        private const string Report = "ReportCenter/Quality Evaluation Report.aspx";
        /// <summary>Totals below and above the alert score (80 in the reference data).</summary>
        private const int Low = 50, High = 100;
        /// <summary>
        /// New for each test instance; the constructor inserts a group with this ID and NewSupplier
        /// puts every supplier in it, so the group filter sees only this test's suppliers.
        /// </summary>
        private readonly Guid group = Guid.NewGuid();
        /// <summary>
        /// Filled by NewSupplier; Dispose walks it to remove each supplier's rows and uploaded
        /// files.
        /// </summary>
        private readonly List<Supplier> suppliers = new List<Supplier>();

        /// <summary>
        /// SnID is the key Dispose deletes by; No is the supplier number that the report filters
        /// and look-ups take; Name is the company name shown in grids.
        /// </summary>
        private class Supplier { public Guid SnID; public string No, Name; }

        public ReportCenterTests()
        {
            // The group name is 'RC ' plus the first eight hex digits of the ID, e.g. 'RC
            // 1a2b3c4d', so it differs between tests.
            SqlHelper.ExecuteNonQuery("INSERT INTO S_SupplierGroup (GroupID, GroupName) VALUES (@G, @N)",
                SqlHelper.P("@G", group), SqlHelper.P("@N", "RC " + group.ToString("N").Substring(0, 8)));
        }

        public void Dispose()
        {
            // Dispose deletes the files in this folder whose names start with a supplier's SnID.
            string uploads = Path.Combine(SiteFixture.Root, "src", "UploadFiles");
            foreach (var sup in suppliers)
            {
                // Evaluation rows and imported report rows are removed before the supplier row
                // itself; a supplier with no rows in a table simply deletes nothing there.
                foreach (string table in new[] { "S_QualityEvaluate", "S_ItemsEvaluationReportDaoru", "S_SupplierInfo" })
                    SqlHelper.ExecuteNonQuery("DELETE FROM " + table + " WHERE SnID = @SnID", SqlHelper.P("@SnID", sup.SnID));
                // When the folder is absent no files are looked for, so tests that upload nothing
                // still dispose without error.
                foreach (string file in Directory.Exists(uploads) ? Directory.GetFiles(uploads, sup.SnID + "*") : new string[0])
                    File.Delete(file);
            }
            // The group goes last, after every supplier placed in it has been deleted.
            SqlHelper.ExecuteNonQuery("DELETE FROM S_SupplierGroup WHERE GroupID = @G", SqlHelper.P("@G", group));
        }

        [Fact]
        public void MonthResultsFollowTheFiltersAndMarkLowTotals()
        {
            // Two suppliers of the new group, one scored below the alert score and one above, both
            // for January.
            Supplier a = NewSupplier(), b = NewSupplier();
            var s = WebSession.SignIn();
            Evaluate(s, a, 1, Low);
            Evaluate(s, b, 1, High);
            s.Get(Report);
            // Choosing the group posts back with the group list as event target, which refills the
            // supplier list; the option check shows that the list now holds the group's supplier.
            s.Submit(null, Fields("ddlgroup", group.ToString()), Names(s, "ddlgroup")[0]);
            Assert.Contains(">" + a.Name + "</option>", s.Html);
            // Year and month are sent with a click on the search image; the group chosen before
            // stays selected, so only this group's two suppliers appear.
            s.Submit(null, Search("ddltimeyear", Year.ToString(), "ddlmonth", "1"));
            var rows = Rows(s, "gvqualityresult");
            Assert.Equal(2, rows.Count);
            string rowA = rows.Single(r => r.Contains(a.Name)), rowB = rows.Single(r => r.Contains(b.Name));
            // A total below the alert score is drawn in red and its row's check box comes back
            // checked; the high total's row has no red cell.
            Assert.Contains("<td style=\"color:Red;\">" + Low + "</td>", rowA);
            Assert.Contains("checked=\"checked\"", rowA);
            Assert.DoesNotContain("color:Red", rowB);

            // A score range of 80 to 100 keeps only the total of 100.
            s.Submit(null, Search("txtminscore", "80", "txtmaxscore", "100"));
            Assert.Contains(b.Name, Rows(s, "gvqualityresult").Single());
            // Clearing the range and choosing supplier a's number keeps only a's row.
            s.Submit(null, Search("txtminscore", "", "txtmaxscore", "", "ddlsupname", a.No));
            Assert.Contains(a.Name, Rows(s, "gvqualityresult").Single());
        }

        [Fact]
        public void GenerateExportsTheMonthAsWordFile()
        {
            Supplier a = NewSupplier(), b = NewSupplier();
            var s = WebSession.SignIn();
            Evaluate(s, a, 2, Low);
            Evaluate(s, b, 2, High);
            s.Get(Report);
            s.Submit(null, Search("ddltimeyear", Year.ToString(), "ddlmonth", "2", "ddlsupname", a.No));
            // Generating redirects the session to a .doc file under ReportCenter whose content is
            // an HTML table of the filtered rows; its path is kept so the file can be fetched
            // again.
            s.Submit("btngenerate");
            string file = s.Url.AbsolutePath;
            Assert.StartsWith("/ReportCenter/QualityEvaluate", file);
            Assert.EndsWith(".doc", file);
            // Supplier number, name, year and month 2 appear as consecutive cells.
            Assert.Contains("<td>" + a.No + "</td><td>" + a.Name + "</td><td>" + Year + "</td><td>2</td>", s.Html);

            // A second user's export leaves the first user's file as it was.
            var other = WebSession.SignIn();
            // A second signed-in session exports supplier b for the same month.
            other.Get(Report);
            other.Submit(null, Search("ddltimeyear", Year.ToString(), "ddlmonth", "2", "ddlsupname", b.No));
            other.Submit("btngenerate");
            Assert.Contains("<td>" + b.Name + "</td>", other.Html);
            // Fetching the first path again must still show a and not b, so each export writes its
            // own file.
            s.Get(file);
            Assert.Contains("<td>" + a.Name + "</td>", s.Html);
            Assert.DoesNotContain(b.Name, s.Html);
        }

        [Fact]
        public void AlertEmailIsSentOnceAndMarksTheSupplier()
        {
            var a = NewSupplier();
            var s = WebSession.SignIn();
            Evaluate(s, a, 3, Low);
            s.Get(Report);
            s.Submit(null, Search("ddltimeyear", Year.ToString(), "ddlmonth", "3", "ddlsupname", a.No));
            // Sending the alert for the single low row puts a mail naming the supplier in the mail
            // folder, which WaitForMail polls.
            s.Submit("SendEmail");
            Assert.NotNull(SiteFixture.WaitForMail(a.Name));
            // The business layer reports the month as alerted with the string True; it takes the
            // supplier number, the year as a short, and the month.
            Assert.Equal("True", new BusinessLogic.ReportCenter.QualityEvaluationReportBLL().getIsAlerted(a.No, (short)Year, 3));
            // After the send, the row's check box is disabled.
            Assert.Contains("disabled=\"disabled\"", Rows(s, "gvqualityresult").Single());
            // The send also writes the supplier number into AlertEmailLog.txt under
            // src/ReportCenter.
            Assert.Contains(a.No, File.ReadAllText(Path.Combine(SiteFixture.Root, "src", "ReportCenter", "AlertEmailLog.txt")));

            s.Submit("SendEmail");
            // A second send for the same month shows the text of resource CSAE0007, read from the
            // site's resx.
            Assert.Contains(Resource("CSAE0007"), s.Html);
        }

        [Fact]
        public void AlertEmailGoesForTheShownMonthCountingLastYearsMonths()
        {
            var a = NewSupplier();
            var s = WebSession.SignIn();
            // Low totals for November and December of the year before and for January of Year give
            // three low months in a row across the year boundary.
            Evaluate(s, a, 11, Low, Year - 1);
            Evaluate(s, a, 12, Low, Year - 1);
            Evaluate(s, a, 1, Low);
            s.Get(Report);
            // The year's months searched (January's row shown), then another month chosen without searching again.
            s.Submit(null, Search("ddltimeyear", Year.ToString(), "ddlmonth", "0", "ddlsupname", a.No));
            // The month list is changed to May in the same post as the send; the alert still goes
            // for January, the month the grid shows, and its mail carries 'Second Warning'.
            s.Submit("SendEmail", Fields("ddlmonth", "5"));
            Assert.Contains("Second Warning", SiteFixture.WaitForMail(a.Name));
            // January, not May, is the month recorded as alerted.
            Assert.Equal("True", new BusinessLogic.ReportCenter.QualityEvaluationReportBLL().getIsAlerted(a.No, (short)Year, 1));
        }

        [Fact]
        public void FrequencyAndSummationViews()
        {
            var a = NewSupplier();
            var s = WebSession.SignIn();
            // Low, high, low for April to June, so two of the three months are below the alert
            // score.
            Evaluate(s, a, 4, Low);
            Evaluate(s, a, 5, High);
            Evaluate(s, a, 6, Low);
            s.Get(Report);
            // The view selector is a radio button list; posting back with its name plus '$1' as
            // event target switches to the frequency view.
            s.Submit(null, Fields("rb1", "1"), Names(s, "rb1")[0] + "$1");
            s.Submit(null, Search("ddlfrequencyyear", Year.ToString()));
            // The frequency row shows name, year and 2, which matches the two low months.
            Assert.Contains("<td>" + a.Name + "</td><td>" + Year + "</td><td>2</td>", Rows(s, "SmartGridView1").Single(r => r.Contains(a.No)));
            // Selecting the supplier's row lists its month results, one row for each of the three
            // evaluated months.
            s.Submit(null, null, Names(s, "SmartGridView1")[0], SelectArgument(s, "SmartGridView1", a.No));
            Assert.Equal(3, Rows(s, "gvqualityresult").Count(r => r.Contains(a.Name)));

            // '$2' switches to the summation view, which takes a from/to month range.
            s.Submit(null, Fields("rb1", "2"), Names(s, "rb1")[0] + "$2");
            // Four months, three evaluated: the averages are over the four.
            s.Submit(null, Search("ddlFromYear", Year.ToString(), "ddlFromMonth", "3", "ddlToYear", Year.ToString(), "ddlToMonth", "6", "ddlsupname", a.No));
            string row = Rows(s, "GvSummation").Single();
            // The 3 and 2 after the name match the three evaluated months and the two low ones in
            // the range.
            Assert.Contains("<td>" + a.Name + "</td><td>3</td><td>2</td>", row);
            // Worked through: (50 + 100 + 50) / 4 = 50 with integer division, which is below the
            // alert score and so is drawn red.
            Assert.Contains("<td style=\"color:Red;\">" + (Low + High + Low) / 4 + "</td>", row);
        }

        [Fact]
        public void SummationHistoryAndHistoryDetailViewers()
        {
            var a = NewSupplier();
            var s = WebSession.SignIn();
            Evaluate(s, a, 7, Low);
            Evaluate(s, a, 8, High);
            s.Get(Report);
            // '$3' selects the summation history; searching redirects to SummationHistory.aspx
            // with the range.
            s.Submit(null, Fields("rb1", "3"), Names(s, "rb1")[0] + "$3");
            s.Submit(null, Search("ddlFromYear", Year.ToString(), "ddlFromMonth", "7", "ddlToYear", Year.ToString(), "ddlToMonth", "8", "ddlsupname", a.No));
            Assert.EndsWith("/ReportCenter/SummationHistory.aspx", s.Url.AbsolutePath);
            // August's total of 100 appears next to its month, written as Year-08.
            Assert.Contains("<td>" + High + "</td><td>" + Year + "-08</td>", s.Html);
            // Opened directly for September to December, months with no evaluation, the page shows
            // its no-data message.
            s.Get("ReportCenter/SummationHistory.aspx?GroupID=0&SupplierID=" + a.No + "&Year1=" + Year + "&Month1=9&Year2=" + Year + "&Month2=12");
            Assert.Contains("No evaluation data for these conditions.", s.Html);

            // The detail page for July shows the total of 50 and the supplier's number, name, year
            // and month.
            s.Get("ReportCenter/HistoryDetail.aspx?SupplierID=" + a.No + "&Year=" + Year + "&Month=7");
            Assert.Contains("<td>Total:</td><td>" + Low + "</td>", s.Html);
            Assert.Contains("<td>" + a.No + "</td><td>" + a.Name + "</td><td>" + Year + "</td><td>7</td>", s.Html);
        }

        [Fact]
        public void DefectItemsAreShownWithTheirPictureAndExportedToExcel()
        {
            var a = NewSupplier();
            var s = WebSession.SignIn();
            Evaluate(s, a, 8, Low);
            OpenEvaluation(s, a, 9);
            // btnShow shows the defect item rows, and btnUpDate saves the description typed into
            // the first item's text box.
            s.Submit("btnShow");
            s.Submit("btnUpDate", Fields(Names(s, "txtDefect_Description")[0], "bent pins"));
            byte[] picture = { 0xFF, 0xD8, 0xFF, 0xE0, 7, 7, 0xFF, 0xD9 };
            // The picture is posted with btnUp1 as the submitting control; the file dictionary's
            // key is the file field's name and the file name joined by '|'.
            s.Submit(Names(s, "btnUp1")[0], null, null, "", new Dictionary<string, byte[]> { { Names(s, "FileUpload1")[0] + "|p.jpg", picture } });
            // Scores are submitted after the defect and picture, so the stored month carries both.
            SubmitScores(s, Low);

            s.Get(Report);
            s.Submit(null, Search("ddltimeyear", Year.ToString(), "ddlmonth", "9", "ddlsupname", a.No));
            // Selecting the first result row lists the month's defect items in gvQualityList.
            s.Submit(null, null, Names(s, "gvqualityresult")[0], "Select$0");
            var item = Rows(s, "gvQualityList").Single(r => r.Contains("bent pins"));
            // The item's image source is HTML-decoded and downloaded, and its bytes must equal the
            // uploaded picture.
            Assert.Equal(picture, s.GetBytes(HttpUtility.HtmlDecode(Regex.Match(item, "src=\"([^\"]*)\"").Groups[1].Value)));

            // The yearly view (its month list cleared) shows the selected row's own month's items.
            s.Submit(null, Fields("rb1", "1"), Names(s, "rb1")[0] + "$1");
            s.Submit(null, Search("ddlfrequencyyear", Year.ToString()));
            s.Submit(null, null, Names(s, "SmartGridView1")[0], SelectArgument(s, "SmartGridView1", a.No));
            // The month row is picked by the '&amp;Month=9&amp;' part of its link, because the
            // supplier's yearly list holds both August and September.
            s.Submit(null, null, Names(s, "gvqualityresult")[0], SelectArgument(s, "gvqualityresult", "&amp;Month=9&amp;"));
            Assert.Contains(Rows(s, "gvQualityList"), r => r.Contains("bent pins"));

            // The export is posted with its own supplier (by SnID), year, month and type fields;
            // the answer is an HTML table of that month with the defect description.
            s.Submit("btnExport", Fields("ddlBySupplier", a.SnID.ToString(), "ddlByYear", Year.ToString(), "ddlByMonth", "9", "ddlType", "0"));
            Assert.Contains("<td>" + a.Name + "</td><td>" + Year + "</td><td>9</td>", s.Html);
            Assert.Contains("<td>bent pins</td>", s.Html);
        }

        [Fact]
        public void AttachmentLinkRedirectsToTheUploadOrShowsThePanel()
        {
            var a = NewSupplier();
            var s = WebSession.SignIn();
            Evaluate(s, a, 10, High);
            // The upload page takes SnID, name, year and month joined by semicolons in the ZD
            // parameter, escaped as one value.
            s.Get("QualityEvaluation/UnLoadEvaInfo.aspx?ZD=" + Uri.EscapeDataString(a.SnID + ";" + a.Name + ";" + Year + ";10"));
            // A text file is imported as the attachment of the Block Rate score.
            s.Submit("BtnImport", Fields("ddlQualityStype", "Block Rate"), null, "",
                new Dictionary<string, byte[]> { { "fuBrower|notes.txt", Encoding.UTF8.GetBytes("block rate notes") } });
            s.Get(Report);
            s.Submit(null, Search("ddltimeyear", Year.ToString(), "ddlmonth", "10", "ddlsupname", a.No));
            string row = Rows(s, "gvqualityresult").Single();
            // Finds the link in the row whose query holds '&amp;' + score + '=' and HTML-decodes
            // it, giving a path relative to ReportCenter.
            Func<string, string> link = score => HttpUtility.HtmlDecode(Regex.Match(row, "href=\"([^\"]*&amp;" + score + "=[^\"]*)\"").Groups[1].Value);
            string sample = link("SampleScore");
            // The FreezeScore link leads to the Block Rate upload: the session ends on a file
            // named with month 10 and the score type, and its body is the uploaded text.
            s.Get("ReportCenter/" + link("FreezeScore"));
            Assert.EndsWith("10Block%20Rate.txt", s.Url.AbsolutePath);
            Assert.Equal("block rate notes", s.Html);
            // The SampleScore link, which has nothing uploaded, shows the panel's message instead.
            s.Get("ReportCenter/" + sample);
            Assert.Contains("No attachment was uploaded for this score.", s.Html);
        }

        #region Helpers
        /// <summary>
        /// Inserts a supplier straight into S_SupplierInfo in this test's group, with inner contact
        /// admin, and records it for Dispose.
        /// </summary>
        private Supplier NewSupplier()
        {
            var sup = new Supplier { SnID = Guid.NewGuid() };
            // The number is 'RC' plus eight hex digits of the SnID (e.g. RC1a2b3c4d) and the name
            // is 'Supplier RC1a2b3c4d'; each test creates its own, so Single and Contains checks
            // on them find only that supplier's row.
            sup.No = "RC" + sup.SnID.ToString("N").Substring(0, 8);
            sup.Name = "Supplier " + sup.No;
            SqlHelper.ExecuteNonQuery("INSERT INTO S_SupplierInfo (SnID, SupplierID, CompanyName, GroupID, InnerContact) VALUES (@SnID, @No, @Name, @G, 'admin')",
                SqlHelper.P("@SnID", sup.SnID), SqlHelper.P("@No", sup.No), SqlHelper.P("@Name", sup.Name), SqlHelper.P("@G", group));
            suppliers.Add(sup);
            return sup;
        }

        /// <summary>Stores the supplier's month through the monthly evaluation page: five equal scores making total.</summary>
        private static void Evaluate(WebSession s, Supplier sup, int month, int total, int? year = null)
        {
            // Opening the month and selecting the supplier must come first, because the submit
            // posts the score fields of the selected row.
            OpenEvaluation(s, sup, month, year);
            SubmitScores(s, total);
        }

        /// <summary>The monthly evaluation page with the supplier's month (of Year unless given) selected.</summary>
        private static void OpenEvaluation(WebSession s, Supplier sup, int month, int? year = null)
        {
            s.Get("QualityEvaluation/QuaEvaluation.aspx");
            // Year and month are each chosen by a postback with that list as event target, year
            // first, so the supplier grid shows the chosen month before a row is selected by name.
            s.Submit(null, Fields("ddlYear", (year ?? Year).ToString()), Names(s, "ddlYear")[0]);
            s.Submit(null, Fields("ddlMonth", month.ToString()), Names(s, "ddlMonth")[0]);
            s.Submit(null, null, Names(s, "gvSuppliers")[0], SelectArgument(s, "gvSuppliers", sup.Name));
        }

        private static void SubmitScores(WebSession s, int total)
        {
            // Each of the five scores is total / 5 with integer division: 50 gives 10 each and 100
            // gives 20 each, but 52 would also give 10 each, summing to 50.
            string score = (total / 5).ToString();
            // The batch, PPM, sample, freeze and stop figures are fixed (one of one batch
            // qualified, no defects, no stops), so only the five score fields vary.
            s.Submit("btnSubmit", Fields("txtQualifiedBanch", "1", "txtTotalBanch", "1", "txtQualifiedCal", "100", "txtBanchesScore", score,
                "txtPPMCal", "0", "txtPPMScore", score, "txtSampleDefect", "0", "txtSampleCount", "1", "txtSampleCal", "0", "txtSampleScore", score,
                "txtFreezeRate", "0", "txtOutput", "1", "txtFreezeCal", "0", "txtFreezeScore", score, "txtStopped", "0", "txtStoppedScore", score));
        }

        private static Dictionary<string, string> Fields(params string[] pairs)
        {
            var d = new Dictionary<string, string>();
            // Names sit at even positions with their values after them; a repeated name keeps its
            // last value, and an odd count throws when the missing last value is read.
            for (int i = 0; i < pairs.Length; i += 2)
                d[pairs[i]] = pairs[i + 1];
            return d;
        }

        /// <summary>The fields plus a click on the report page's search image.</summary>
        private static Dictionary<string, string> Search(params string[] pairs)
        {
            var d = Fields(pairs);
            // An image button counts as clicked when its name.x and name.y coordinates are posted,
            // so both are set.
            d["ctl00$ContentPlaceHolder1$imgSearch.x"] = d["ctl00$ContentPlaceHolder1$imgSearch.y"] = "1";
            return d;
        }

        /// <summary>The data rows (HTML) of a grid.</summary>
        private static List<string> Rows(WebSession s, string grid)
        {
            // Takes the text from the element whose id ends in '_' + grid up to the first closing
            // table tag; with no such grid the match is empty and no rows come back.
            string table = Regex.Match(s.Html, "id=\"[^\"]*_" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
            // Header rows, which hold th cells, are dropped, so the list holds data rows only.
            return Regex.Matches(table, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).Where(r => !r.Contains("<th")).ToList();
        }

        private static string SelectArgument(WebSession s, string grid, string text)
        {
            // Returns the Select$n argument of the first row containing text; First throws when no
            // row contains it.
            return Regex.Match(Rows(s, grid).First(r => r.Contains(text)), @"Select\$\d+").Value;
        }

        /// <summary>The names of the fields (or __doPostBack targets) whose ID ends with idEnd, in page order.</summary>
        private static List<string> Names(WebSession s, string idEnd)
        {
            // A name is matched in name attributes and in __doPostBack calls, whose quote may be
            // written as ' or &#39;; Distinct keeps one entry when a control appears in both.
            return Regex.Matches(s.Html, "(?:name=\"|__doPostBack\\((?:'|&#39;))([^\"'&]*\\$" + Regex.Escape(idEnd) + ")[\"'&]")
                .Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
        }

        private static string Resource(string name)
        {
            string resx = File.ReadAllText(Path.Combine(SiteFixture.Root, "src", "App_GlobalResources", "SEResource.resx"));
            // Reads the value element of the named data entry and HTML-decodes it, so escaped
            // characters compare equal to the page text.
            return HttpUtility.HtmlDecode(Regex.Match(resx, "<data name=\"" + name + "\"[^>]*>\\s*<value>([^<]*)</value>").Groups[1].Value);
        }
        #endregion
    }
}

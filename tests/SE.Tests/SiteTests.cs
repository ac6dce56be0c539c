/*
 * Checks the site's shell against the running site: signing in through the SSO page, the master
 * page's greeting, logging out, sending a test mail, and the error page with its mailed error
 * report. Each test signs in with its own WebSession. The error test uses two sessions to show
 * that each report carries its own session's error, and it finds the mails through
 * SiteFixture.WaitForMail by text they contain.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace SE.Tests
{
    /// <summary>Sign-in through the SSO stand-in, the master page, logout, the test mail and the error page.</summary>
    [Collection("site")]
    public class SiteTests
    {
        [Fact]
        public void SignInShowsWelcomeAndOnlineCount()
        {
            var s = WebSession.SignIn("admin");
            Assert.Contains("Welcome: ", s.Html);
            Assert.Contains("Current online: ", s.Html);
            Assert.EndsWith("/Default.aspx", s.Url.AbsolutePath);
        }

        [Fact]
        public void UnknownOrEmptyUserIsNotSignedIn()
        {
            var s = new WebSession();
            // A session that is not signed in is sent to the SSO page.
            s.Get("Default.aspx");
            // A random user ID is never a known user, so the SSO page stays open with its
            // unknown-user message.
            s.Submit(null, new Dictionary<string, string> { { "uid", "nobody" + Guid.NewGuid().ToString("N") } });
            Assert.Contains("/Sso/", s.Url.AbsolutePath);
            Assert.Contains("Unknown user ID", s.Html);
            s.Submit(null, new Dictionary<string, string> { { "uid", "" } });
            Assert.Contains("Enter a user ID", s.Html);
            // After both failed attempts, the session is still not signed in.
            s.Get("Default.aspx");
            Assert.Contains("/Sso/", s.Url.AbsolutePath);
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            var s = WebSession.SignIn("admin");
            s.Submit("ibtnLogout");
            Assert.Contains("logged out", s.Html);
            // After logging out, opening Default.aspx sends the session back to the SSO page.
            s.Get("Default.aspx");
            Assert.Contains("/Sso/", s.Url.AbsolutePath);
        }

        [Fact]
        public void TestEmailReachesTheMailServer()
        {
            // The GUID makes the subject unique, so WaitForMail finds this test's message and no
            // other.
            string subject = "SE test " + Guid.NewGuid().ToString("N");
            var s = WebSession.SignIn("admin");
            s.Get("TestEmail.aspx");
            s.Submit("btTest", new Dictionary<string, string>
            {
                { "FromText", "tester@se.local" }, { "ToText", "someone@se.local" }, { "SubjectText", subject }, { "BodyText", "hello" }
            });
            Assert.NotNull(SiteFixture.WaitForMail(subject));
        }

        [Fact]
        public void AnErrorShowsTheErrorPageAndSendsTheReport()
        {
            var s = WebSession.SignIn("admin");
            // A non-numeric Year makes the detail page fail with a format error, which lands on
            // ErrorMessage.aspx.
            s.Get("ReportCenter/HistoryDetail.aspx?SupplierID=x&Year=notayear&Month=1");
            Assert.EndsWith("/ErrorMessage.aspx", s.Url.AbsolutePath);
            Assert.Contains("not in a correct format", s.Html);
            // Another user's error page opened meanwhile: each report carries its own error.
            var other = WebSession.SignIn("admin");
            // A second session causes another error before the first session's report is sent.
            other.Get("SupplierManager/SupplierGroupManager.aspx");
            Pages.Click(other, "ibtnDelete");
            // The error page's path and query identify the mail that WaitForMail looks for.
            string page = s.Url.PathAndQuery;
            s.Submit("btnSendError");
            Assert.Contains("not in a correct format", SiteFixture.WaitForMail(page));
            // Shown again (its entry is gone) or without its parameter: the page itself fails no more.
            s.Get(page);
            Assert.Equal(page, s.Url.PathAndQuery);
            s.Get("ErrorMessage.aspx");
            Assert.Equal("/ErrorMessage.aspx", s.Url.PathAndQuery);

            // A partial update that fails (a new user with a taken ID, posted as the browser does), then the
            // master page's error report.
            s.Get("UserManager/AccountManager.aspx");
            Pages.Click(s, "imgAdd");
            string insert = Pages.Target(s, "InsertButton");
            // The MasterScriptManager field names the update panel and the insert target, as an
            // asynchronous postback carries them; the ID admin is already taken, so the insert
            // fails.
            s.Submit(null, Pages.Fields("UserIDTextBox", "admin", "UserNameTextBox", "Admin", "PasswordTextBox", "pw1",
                "ctl00$MasterScriptManager", "ctl00$ContentPlaceHolder1$uplDetail|" + insert), insert);
            s.Get("UserManager/AccountManager.aspx");
            // imgSender on the master page mails the error report, which is found by its page
            // title line.
            s.Submit("imgSender");
            Assert.Contains("SqlException", SiteFixture.WaitForMail("Page title: Account Manager"));
        }
    }
}

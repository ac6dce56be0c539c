/*
 * Exercises the supplier pages through the running site. Groups are added, renamed and deleted on
 * the group manager; suppliers are added, edited, searched and deleted on the manager and view
 * pages; and AutoComplete.asmx answers name and number look-ups over HTTP POST. Every name and
 * number gets a fresh random part from NewId, so they stay unique across tests and runs. Controls
 * are found by their full ctl00...$ID names in the page HTML, image buttons are pressed by posting
 * .x/.y coordinates, and grid rows are selected by their Select$n arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SE.Tests
{
    /// <summary>Supplier groups, suppliers (manager and view pages) and the AutoComplete.asmx look-ups, through the site.</summary>
    [Collection("site")]
    public class SupplierTests
    {
        private const string InfoPage = "SupplierManager/SupplierInfoManager.aspx";

        [Fact]
        public void GroupAddEditDelete()
        {
            var s = WebSession.SignIn("admin");
            string name = "Grp " + NewId();
            AddGroup(s, name);
            Assert.Contains(name, s.Html);

            // Selecting the group's row fills the edit form; the update posts the new name and
            // remark with UpdateButton as event target.
            s.Submit(null, null, Target(s, "gvSupplierGroup"), SelectArg(s, name));
            s.Submit(null, Fields("GroupNameTextBox", name + " B", "RemarkTextBox", "second"), Target(s, "UpdateButton"));
            Assert.Contains(name + " B", s.Html);
            Assert.Contains("second", s.Html);

            // The row is selected again by its new name before it is deleted.
            s.Submit(null, null, Target(s, "gvSupplierGroup"), SelectArg(s, name + " B"));
            Click(s, "ibtnDelete");
            // The original name is a prefix of the new one, so its absence shows that the renamed
            // group is gone too.
            Assert.DoesNotContain(name, s.Html);

            // Delete with no group selected: the page throws CSCW0017 and the error page shows it.
            Click(s, "ibtnDelete");
            Assert.EndsWith("/ErrorMessage.aspx", s.Url.AbsolutePath);
            Assert.Contains("Monthly Score File is required", s.Html);
        }

        [Fact]
        public void SupplierAddEditDelete()
        {
            var s = WebSession.SignIn("admin");
            string group = "Grp " + NewId(), id = NewId(), name = "Acme " + id;
            AddGroup(s, group);
            AddSupplier(s, id, name, group);

            Search(s, name);
            // Searching by name shows the e-mail set by AddSupplier and the group's name.
            Assert.Contains("acme@" + id + ".local", s.Html);
            Assert.Contains(group, s.Html);

            s.Submit(null, null, Target(s, "gvSupplierInfo"), SelectArg(s, name));
            Click(s, "imgEdit");
            // The edit clears the group and sets a new name and e-mail.
            s.Submit(null, Fields("CompanyNameTextBox", name + " Ltd", "EmailTextBox", "ltd@" + id + ".local", "ddlEditGroup", ""),
                Target(s, "UpdateButton"));
            Assert.Contains(name + " Ltd", s.Html);
            Assert.Contains("ltd@" + id + ".local", s.Html);

            Click(s, "imgDelete");
            Search(s, name);
            // The '>' prefix checks that no cell begins with the name, which also covers the
            // edited name ending in ' Ltd'.
            Assert.DoesNotContain(">" + name, s.Html);
            Assert.Contains("No supplier.", s.Html);

            // Delete with no supplier selected (the search cleared it): the page throws CSCW0017 and the error page shows it.
            Click(s, "imgDelete");
            Assert.EndsWith("/ErrorMessage.aspx", s.Url.AbsolutePath);
            Assert.Contains("Monthly Score File is required", s.Html);
        }

        [Fact]
        public void SupplierSearchByGroupAndName()
        {
            var s = WebSession.SignIn("admin");
            // One supplier goes in the new group and one in none; the second keeps its number for
            // the later e-mail check.
            string group = "Grp " + NewId(), inGroup = "Beta " + NewId(), otherId = NewId(), other = "Gamma " + otherId;
            AddGroup(s, group);
            AddSupplier(s, NewId(), inGroup, group);
            AddSupplier(s, otherId, other, null);

            foreach (string page in new[] { InfoPage, "SupplierManager/SupplierView.aspx" })
            {
                s.Get(page);
                // Choosing the group posts back with the group list as event target and lists only
                // that group's suppliers.
                s.Submit(null, Fields("ddlSupplierGroup", GroupValue(s, group)), Target(s, "ddlSupplierGroup"));
                Assert.Contains(inGroup, s.Html);
                Assert.DoesNotContain(other, s.Html);

                // Searching with the name minus its first two letters still finds it, so the
                // search matches text inside names, and its result is not limited to the chosen
                // group.
                Search(s, other.Substring(2));
                Assert.Contains(other, s.Html);
                Assert.DoesNotContain(inGroup, s.Html);
            }

            // The view shows the selected supplier's details.
            s.Submit(null, null, Target(s, "gvSupplierInfo"), SelectArg(s, other));
            Assert.Contains("acme@" + otherId + ".local", s.Html);
        }

        [Fact]
        public void AutoCompleteLooksUpNamesAndIDs()
        {
            var s = WebSession.SignIn("admin");
            string id = NewId(), name = "Zeta " + id;
            AddSupplier(s, id, name, null);

            // GetCompleteList matches on a prefix: the name's first word plus six characters of
            // the number.
            Assert.Contains("<string>" + name + "</string>", Call(s, "GetCompleteList", "prefixText=Zeta+" + id.Substring(0, 6) + "&count=10"));
            // A lower-case prefix still finds the name.
            Assert.Contains("<string>" + name + "</string>", Call(s, "getSupplierNameList", "prefixText=zeta+" + id + "&count=5"));
            // The space in the name is escaped as %20, which Call turns back into a space.
            Assert.Contains(">" + id + "</string>", Call(s, "getSupplierIDByName", "SupplierName=" + Uri.EscapeDataString(name)));
            Assert.Contains(">" + name + "</string>", Call(s, "getSupplierNameByID", "SupplierNo=" + id));
            Assert.Contains("<SupplierName>" + name + "</SupplierName>", Call(s, "getSupplierInfoById", "SupplierNo=" + id));
            Assert.Contains("<SupplierNO>" + id + "</SupplierNO>", Call(s, "getSupplierInfoByName", "SupplierName=" + Uri.EscapeDataString(name)));

            // No match: an empty list and empty strings.
            Assert.DoesNotContain("<string>", Call(s, "GetCompleteList", "prefixText=NoSuch" + id + "&count=10"));
            Assert.Contains("<string xmlns=\"http://tempuri.org/\" />", Call(s, "getSupplierNameByID", "SupplierNo=NoSuch" + id));
            Assert.Contains("<string xmlns=\"http://tempuri.org/\" />", Call(s, "getSupplierIDByName", "SupplierName=NoSuch" + id));
        }

        #region helpers
        private static string NewId()
        {
            // Ten hex digits of a new GUID, used both as a supplier number and as part of names.
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static Dictionary<string, string> Fields(params string[] pairs)
        {
            var d = new Dictionary<string, string>();
            // Names and values alternate; a repeated name keeps its last value.
            for (int i = 0; i < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
            return d;
        }

        /// <summary>The full name (UniqueID) of the field or postback link whose ID ends in idEnd.</summary>
        private static string Target(WebSession s, string idEnd)
        {
            // Takes the first ctl00... name that ends in '$' + idEnd and is followed by a quote or
            // &#39;, which covers name attributes and __doPostBack arguments; the assertion names
            // the missing control.
            var m = Regex.Match(s.Html, "(ctl00[^\"&']*\\$" + Regex.Escape(idEnd) + ")(\"|&#39;)");
            Assert.True(m.Success, idEnd + " not on the page");
            return m.Groups[1].Value;
        }

        /// <summary>Presses an image button.</summary>
        private static void Click(WebSession s, string idEnd, Dictionary<string, string> changes = null)
        {
            string name = Target(s, idEnd);
            // Extra fields are posted with the click; a changes dictionary that is passed in gets
            // the coordinate entries added to it.
            changes = changes ?? new Dictionary<string, string>();
            changes[name + ".x"] = "1";
            changes[name + ".y"] = "1";
            s.Submit(null, changes);
        }

        /// <summary>The "Select$n" argument of the grid row that shows text.</summary>
        private static string SelectArg(WebSession s, string text)
        {
            // Splitting on '<tr' gives about one piece per row; the first piece holding both a
            // Select$n argument and a cell whose whole text is text wins.
            foreach (string row in s.Html.Split(new[] { "<tr" }, StringSplitOptions.None))
            {
                var m = Regex.Match(row, "Select\\$\\d+");
                if (m.Success && row.Contains(">" + text + "<")) return m.Value;
            }
            // When no row matches, the test fails with a message naming the text.
            throw new Xunit.Sdk.XunitException("no row shows " + text);
        }

        private static string GroupValue(WebSession s, string group)
        {
            // The value of the first option whose text is exactly the group's name.
            return Regex.Match(s.Html, "value=\"([^\"]*)\"[^>]*>" + Regex.Escape(group) + "<").Groups[1].Value;
        }

        private static void AddGroup(WebSession s, string name)
        {
            s.Get("SupplierManager/SupplierGroupManager.aspx");
            // The insert posts with the insert button's name as event target; the remark 'first'
            // is what the edit test replaces.
            s.Submit(null, Fields("GroupNameTextBox", name, "RemarkTextBox", "first"), Target(s, "InsertButton"));
        }

        /// <summary>Adds a supplier on the manager page (number id, e-mail acme@id.local), in group (a name) or none.</summary>
        private static void AddSupplier(WebSession s, string id, string name, string group)
        {
            s.Get(InfoPage);
            // The group's option value is read from the page before the add button is pressed.
            string groupValue = group == null ? "" : GroupValue(s, group);
            Click(s, "imgAdd");
            s.Submit(null, Fields("SupplierIDTextBox", id, "CompanyNameTextBox", name, "EmailTextBox", "acme@" + id + ".local",
                "InnerContactTextBox", "admin", "ddlGroup", groupValue), Target(s, "InsertButton"));
            // The page answers an insert with the CSCW0007 message, so the test fails if that
            // message is missing.
            Assert.Contains("Refresh Page which will cause repeated record", s.Html); // CSCW0007
        }

        private static void Search(WebSession s, string name)
        {
            // Posts the search box text with a click on the search image.
            Click(s, "imgSearch", Fields("txtSearch", name));
        }

        /// <summary>An HTTP POST to AutoComplete.asmx/method with the session's sign-in cookies; the XML answer.</summary>
        private static string Call(WebSession s, string method, string form)
        {
            // Splits on & and =, turns + into spaces and then unescapes, so 'prefixText=Zeta+ab'
            // gives 'Zeta ab' and a %20 from EscapeDataString also becomes a space.
            var fields = form.Split('&').Select(f => f.Split('=')).ToDictionary(f => f[0], f => Uri.UnescapeDataString(f[1].Replace('+', ' ')));
            // The POST goes through the signed-in session, and the raw XML answer comes back for
            // the string checks.
            return s.Post("SupplierManager/AutoComplete.asmx/" + method, fields);
        }
        #endregion
    }
}

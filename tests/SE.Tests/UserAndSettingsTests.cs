/*
 * Drives the site's user-management and settings pages through WebSession and checks the results
 * two ways: against the texts from the resource file, and against the stored data read through the
 * business-layer classes. The session signs in, loads a page, changes fields named by the end of
 * their IDs, and fires postbacks on buttons, drop-downs and grid rows. Pages holds the shared
 * helpers: fresh IDs and users, full control names, grid "Select$n" arguments, option values and
 * resource texts. Each Submit posts the form of the page loaded last, so a grid row is selected
 * before Edit or Delete is clicked. Tests use fresh IDs from NewId and put back the shared
 * settings and files they change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using BusinessLogic.ParaSetting;
using BusinessLogic.UserManager;
using Xunit;

namespace SE.Tests
{
    /// <summary>The user management pages: accounts, groups, job titles, password, e-mail, personal information.</summary>
    [Collection("site")]
    public class UserManagementTests
    {
        [Fact]
        public void AccountAddEditDelete()
        {
            string id = Pages.NewId();
            var s = WebSession.SignIn("admin");
            s.Get("UserManager/AccountManager.aspx");
            // Sets the user type to 2 and raises the drop-down's own postback, so the later steps
            // act on the page as it is after that choice.
            s.Submit(null, Pages.Fields("ddlUserType", "2"), Pages.Target(s, "ddlUserType"));
            Pages.Click(s, "imgAdd");
            // The value is an empty string when no option shows "Quality", because a failed match
            // yields an empty group.
            string quality = Pages.OptionValue(s, "Quality");
            s.Submit(null, Pages.Fields("ddlDept", quality), Pages.Target(s, "ddlDept"));
            s.Submit(null, Pages.Fields("UserIDTextBox", id, "UserNameTextBox", "User " + id, "PasswordTextBox", "pw1",
                "EmailTextBox", id + "@se.local"), Pages.Target(s, "InsertButton"));
            // AssertShows looks up the key's text in SEResource.resx and expects to find it in the
            // decoded page.
            Pages.AssertShows(s, "CSCW0007");

            // Filters the user grid by the same department so the new user's row is on the page,
            // then selects that row through its "Select$n" argument.
            s.Submit(null, Pages.Fields("ddlSelectDept", quality), Pages.Target(s, "ddlSelectDept"));
            s.Submit(null, null, Pages.Target(s, "gvAllUser"), Pages.SelectArg(s, id));
            Pages.Click(s, "imgEdit");
            // The password box comes empty; left empty, the password stays.
            Assert.DoesNotMatch("name=\"[^\"]*PasswordTextBox\"[^>]*value=\"[^\"]", s.Html);
            s.Submit(null, Pages.Fields("UserNameTextBox", "Renamed " + id), Pages.Target(s, "UpdateButton"));
            Pages.AssertShows(s, "CSCW0009");
            Assert.Contains("Renamed " + id, s.Html);
            // The update sent no password, so a check with the password given at insert proves
            // that the stored password is unchanged.
            Assert.True(new UserInfoManagerBLL().ValidateUser(id, "pw1"));

            Pages.Click(s, "imgDelete");
            Pages.AssertShows(s, "CSCW0008");
            // After the delete, the business layer finds no user with this ID.
            Assert.Equal(0, new UserInfoManagerBLL().GetUserByID(id).Count);
            // The page keeps its state, so a second delete targets a user that is already gone;
            // the site then redirects to ErrorMessage.aspx, and Url holds the address reached
            // after that redirect.
            Pages.Click(s, "imgDelete");
            Assert.EndsWith("/ErrorMessage.aspx", s.Url.AbsolutePath);
            Pages.AssertShows(s, "CSCW0017");
        }

        [Fact]
        public void GroupAddEditDelete()
        {
            string name = "Group " + Pages.NewId();
            var s = WebSession.SignIn("admin");
            s.Get("UserManager/GroupManager.aspx");
            s.Submit(null, Pages.Fields("GroupNameTextBox", name, "RemarkTextBox", "r1"), Pages.Target(s, "InsertButton"));
            Pages.AssertShows(s, "CSCW0007");
            // Selects the new group's row, since Update acts on the selected row.
            s.Submit(null, null, Pages.Target(s, "gvGroup"), Pages.SelectArg(s, name));
            s.Submit(null, Pages.Fields("GroupNameTextBox", name + " B"), Pages.Target(s, "UpdateButton"));
            Pages.AssertShows(s, "CSCW0009");
            // The row is selected again, by its new name, before the delete.
            s.Submit(null, null, Pages.Target(s, "gvGroup"), Pages.SelectArg(s, name + " B"));
            Pages.Click(s, "ibtnDelete");
            Pages.AssertShows(s, "CSCW0008");
            // The old name is a prefix of the renamed one, so this also shows that the renamed row
            // is gone.
            Assert.DoesNotContain(name, s.Html);
        }

        [Fact]
        public void JobTitleAddEditAndDeleteOnlyWhenUnused()
        {
            string name = "Title " + Pages.NewId(), user = Pages.NewId();
            var s = WebSession.SignIn("admin");
            s.Get("UserManager/JobTitleManager.aspx");
            s.Submit(null, Pages.Fields("JobTitleNameTextBox", name), Pages.Target(s, "InsertButton"));
            s.Submit(null, null, Pages.Target(s, "gvJobTitle"), Pages.SelectArg(s, name));
            s.Submit(null, Pages.Fields("JobTitleNameTextBox", name + " B"), Pages.Target(s, "UpdateButton"));
            Pages.AssertShows(s, "CSCW0009");
            // NewId gives only letters and digits, so no quote can break this DataTable filter;
            // the first matching row gives the title's ID.
            string titleID = new UserInfoManagerBLL().GetAllJobTitle().Select("JobTitleName = '" + name + " B'")[0]["JobTitleID"].ToString();

            // A user holding this title, inserted through the business layer, makes the title in
            // use, so the delete below must be refused with the CSCW0016 text.
            new UserInfoManagerBLL().InsertUser(user, "User " + user, "pw", null, "", titleID, "", 2);
            // The page is reloaded so that its grid and form state include the change made outside
            // the site.
            s.Get("UserManager/JobTitleManager.aspx");
            s.Submit(null, null, Pages.Target(s, "gvJobTitle"), Pages.SelectArg(s, name + " B"));
            Pages.Click(s, "ibtnDelete");
            Pages.AssertShows(s, "CSCW0016");

            // With the only user of the title removed, the same delete steps now succeed.
            new UserInfoManagerBLL().DeleteUser(user);
            s.Get("UserManager/JobTitleManager.aspx");
            s.Submit(null, null, Pages.Target(s, "gvJobTitle"), Pages.SelectArg(s, name + " B"));
            Pages.Click(s, "ibtnDelete");
            Pages.AssertShows(s, "CSCW0008");
            Assert.DoesNotContain(name, s.Html);
        }

        [Fact]
        public void ChangePasswordChecksTheOldOne()
        {
            string id = Pages.NewUser("old1");
            var s = WebSession.SignIn(id);
            s.Get("UserManager/ChangePassword.aspx");
            // A wrong old password gets the CSUW0004 text; the next submit with the right one
            // still works, so the failed attempt changed nothing.
            s.Submit("btnChangePwd", Pages.Fields("txtOldPwd", "wrong", "txtNewPwd", "new1", "txtRetype", "new1"));
            Pages.AssertShows(s, "CSUW0004");
            s.Submit("btnChangePwd", Pages.Fields("txtOldPwd", "old1", "txtNewPwd", "new1", "txtRetype", "new1"));
            Pages.AssertShows(s, "CSUW0010");
            // The new password validates and the old one no longer does.
            Assert.True(new UserInfoManagerBLL().ValidateUser(id, "new1"));
            Assert.False(new UserInfoManagerBLL().ValidateUser(id, "old1"));
            new UserInfoManagerBLL().DeleteUser(id);
        }

        [Fact]
        public void ChangeEmailAndPersonalInformation()
        {
            string id = Pages.NewUser("pw");
            var s = WebSession.SignIn(id);
            s.Get("UserManager/ChangeEmail.aspx");
            s.Submit("btnUpdateEmail", Pages.Fields("txtNewEmail", "new." + id + "@se.local"));
            Pages.AssertShows(s, "CSUW0011");
            s.Get("UserManager/PIM.aspx");
            // Each value must be the whole text of an element, matched between '>' and '<', on the
            // personal information page.
            Assert.Contains(">" + id + "<", s.Html);
            Assert.Contains(">User " + id + "<", s.Html);
            Assert.Contains(">new." + id + "@se.local<", s.Html);
            new UserInfoManagerBLL().DeleteUser(id);
        }
    }

    /// <summary>The settings pages: parameters, e-mail lists, method documents and the method text.</summary>
    [Collection("site")]
    public class SettingsTests
    {
        [Fact]
        public void ParametersSaveReloadAndRefuseEmpty()
        {
            var s = WebSession.SignIn("admin");
            s.Get("ParaSetting/ParameterSetting.aspx");
            // Keeps the current values of the four fields under their full names, so that they can
            // be posted back unchanged at the end.
            var old = WebSession.FormFields(s.Html).Where(f => Regex.IsMatch(f.Key, "\\$(Txt1|Txt2|Txt4|txtscroe)$"))
                .ToDictionary(f => f.Key, f => f.Value);
            s.Submit("btnset", Pages.Fields("Txt1", "0.250", "Txt2", "3", "Txt4", "12", "txtscroe", "70"));
            Pages.AssertShows(s, "CSSW0001");
            s.Get("ParaSetting/ParameterSetting.aspx");
            var now = WebSession.FormFields(s.Html);
            // Reading the page again shows the saved values; "0.250" comes back as "0.25".
            Assert.Equal(new[] { "0.25", "3", "12", "70" }, new[] { "Txt1", "Txt2", "Txt4", "txtscroe" }
                .Select(k => now.First(f => f.Key.EndsWith("$" + k)).Value));

            // An empty notice begin day gets the validation text, and the first parameter row in
            // the database still holds 3.
            s.Submit("btnset", Pages.Fields("Txt2", ""));
            Assert.Contains("The notice begin day is required", s.Html);
            Assert.Equal("3", Convert.ToString(new ParameterSettingBLL().getall().Rows[0]["EBeginDate"]));
            // The page is reloaded before the restore so the post carries fresh form state; the
            // saved full names pass through FieldName unchanged.
            s.Get("ParaSetting/ParameterSetting.aspx");
            s.Submit("btnset", old);
        }

        [Fact]
        public void EmailListSetAndReadBack()
        {
            const string type = "Quality Evaluation Report";
            var bll = new EmailListSettingBLL();
            // The current list of this report type is kept, so that it can be written back at the
            // end.
            string old = bll.getlistbyreporttype(type).Rows[0]["EmailList"].ToString(), id = Pages.NewUser("pw");
            var s = WebSession.SignIn("admin");
            s.Get("ParaSetting/Email_List_Setting.aspx");
            // Choosing the report type in ListBox1 and raising its postback loads that type's
            // lists.
            s.Submit(null, Pages.Fields("ListBox1", type), Pages.Target(s, "ListBox1"));
            // The same user is added twice; the second add must show the CSEW0002 text.
            s.Submit("btnaddu", Pages.Fields("ListBox2", id));
            s.Submit("btnaddu", Pages.Fields("ListBox2", id));
            Pages.AssertShows(s, "CSEW0002");
            s.Submit("btnsubmit");
            Pages.AssertShows(s, "CSSW0001");
            // The stored list is separated by ';'; the new ID must be one of its entries.
            Assert.Contains(id, bll.getlistbyreporttype(type).Rows[0]["EmailList"].ToString().Split(';'));

            s.Submit(null, Pages.Fields("ListBox1", type), Pages.Target(s, "ListBox1"));
            // Loading the type again shows the user as an option inside the ListBox3 select, by ID
            // and by the "User id" name that NewUser gives.
            Assert.Contains("<option value=\"" + id + "\">User " + id + "</option>", Regex.Match(s.Html, "ListBox3\".*?</select>", RegexOptions.Singleline).Value);
            bll.Updatelist(type, old);
            new UserInfoManagerBLL().DeleteUser(id);
        }

        [Fact]
        public void UploadedMethodDocumentIsServed()
        {
            string file = Path.Combine(SiteFixture.Root, "src", "UploadFiles", "Supplier quality evaluation method.doc");
            // The test keeps the current file, if there is one, to restore it at the end. The test
            // document is exactly 4194304 bytes and starts with a unique text, so the served bytes
            // can't match an earlier upload.
            byte[] old = File.Exists(file) ? File.ReadAllBytes(file) : null, doc = new byte[4194304];
            Encoding.UTF8.GetBytes("doc " + Pages.NewId()).CopyTo(doc, 0);
            var s = WebSession.SignIn("admin");
            s.Get("ParaSetting/UpLoadFiles.aspx");
            // The page's own limit of 4 MB: a byte more gets its message, not the request limit's error page.
            s.Submit("ImportE", null, null, "", new Dictionary<string, byte[]> { { "fuEnglish|method.doc", new byte[4194305] } });
            Assert.Contains("上传文件不可大于4M，请重新上传！", s.Html);
            // A file of exactly the limit is accepted.
            s.Submit("ImportE", null, null, "", new Dictionary<string, byte[]> { { "fuEnglish|method.doc", doc } });
            Assert.Contains("上传成功！", s.Html);
            // GetBytes resolves the path from the current page, and the spaces are sent as %20;
            // the served bytes must equal the uploaded ones.
            Assert.Equal(doc, s.GetBytes("../UploadFiles/Supplier%20quality%20evaluation%20method.doc"));
            Assert.Contains("href=\"../UploadFiles/Supplier quality evaluation method.doc\"", s.Html);
            // Puts back the earlier file, or removes the file when none existed before.
            if (old == null) File.Delete(file); else File.WriteAllBytes(file, old);
        }

        [Fact]
        public void MethodTextEditAndShow()
        {
            // The text holds HTML with a unique ID, so it can only match on a page that shows what
            // this test saved.
            string file = Path.Combine(SiteFixture.Root, "src", "SEMethod", "EvaMethod.txt"), text = "<p>Method <b>" + Pages.NewId() + "</b></p>";
            string old = File.Exists(file) ? File.ReadAllText(file) : null;
            var s = WebSession.SignIn("admin");
            s.Get("Default.aspx");
            // The edit link is taken from the home page's HTML, and its first group is the href.
            s.Get(Regex.Match(s.Html, "href=\"([^\"]*EditEvaMethod.aspx\\?state=edit)\"").Groups[1].Value);
            s.Submit("btnSubmit", Pages.Fields("FreeTextBox1", text));
            Assert.Contains(text, s.Html);
            s.Get("SEMethod/EditEvaMethod.aspx");
            Assert.Contains(text, s.Html);
            // Without state=edit, the page shows the text but not the editor field.
            Assert.DoesNotContain("FreeTextBox1", s.Html);
            if (old == null) File.Delete(file); else File.WriteAllText(file, old);
        }
    }

    /// <summary>Helpers of the tests above.</summary>
    internal static class Pages
    {
        /// <summary>
        /// Loaded once, when Pages is first used; it reads the resource file under
        /// SiteFixture.Root.
        /// </summary>
        private static readonly XDocument Resources = XDocument.Load(Path.Combine(SiteFixture.Root, "src", "App_GlobalResources", "SEResource.resx"));

        public static string NewId()
        {
            // "t" followed by the first 9 hex digits of a new GUID: 10 characters, letters and
            // digits only.
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 9);
        }

        /// <summary>A new user (type 2, department none) made through the business layer; returns its ID.</summary>
        public static string NewUser(string password)
        {
            string id = NewId();
            new UserInfoManagerBLL().InsertUser(id, "User " + id, password, id + "@se.local", "", "", "", 2);
            return id;
        }

        public static Dictionary<string, string> Fields(params string[] pairs)
        {
            var d = new Dictionary<string, string>();
            // Reads the arguments two at a time as name and value; a later duplicate name
            // overwrites the earlier one, and an odd count throws on the last name.
            for (int i = 0; i < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
            return d;
        }

        /// <summary>The page shows the text of the resource key.</summary>
        public static void AssertShows(WebSession s, string key)
        {
            // First throws when the key is not in the resource file; the page is HTML-decoded so
            // that entities in the page match the plain text.
            string text = Resources.Root.Elements("data").First(d => (string)d.Attribute("name") == key).Element("value").Value;
            Assert.Contains(text, WebUtility.HtmlDecode(s.Html));
        }

        /// <summary>The full name (UniqueID) of the field or postback link whose ID ends in idEnd.</summary>
        public static string Target(WebSession s, string idEnd)
        {
            // Matches a name that starts with "ctl00" and ends in "$" plus idEnd, followed by a
            // double quote (a name attribute) or by &#39;, the encoded quote inside a postback
            // link.
            var m = Regex.Match(s.Html, "(ctl00[^\"&']*\\$" + Regex.Escape(idEnd) + ")(\"|&#39;)");
            Assert.True(m.Success, idEnd + " not on the page");
            return m.Groups[1].Value;
        }

        /// <summary>Presses an image button (through its postback event).</summary>
        public static void Click(WebSession s, string idEnd)
        {
            // No button is named: the control's full name goes as __EVENTTARGET, with an empty
            // argument.
            s.Submit(null, null, Target(s, idEnd));
        }

        /// <summary>The "Select$n" argument of the grid row that shows text.</summary>
        public static string SelectArg(WebSession s, string text)
        {
            // Splits the page at "<tr" and takes the first piece that has the text as a whole
            // element text; First throws when no row shows it.
            string row = s.Html.Split(new[] { "<tr" }, StringSplitOptions.None).First(r => r.Contains(">" + text + "<"));
            // Gives, for example, "Select$3", or an empty string when the row has no such link.
            return Regex.Match(row, "Select\\$\\d+").Value;
        }

        /// <summary>The value of the first option showing text.</summary>
        public static string OptionValue(WebSession s, string text)
        {
            // An empty string when no option shows the text.
            return Regex.Match(s.Html, "value=\"([^\"]*)\">" + Regex.Escape(text) + "</option>").Groups[1].Value;
        }
    }
}

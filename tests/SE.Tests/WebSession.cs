/*
 * Plays the part of a browser against SiteFixture.BaseUrl. Every Get, Post and Submit goes through
 * Send, which shares one cookie container, follows redirects and stores the final page's HTML and
 * URL. Submit builds on that state: it rebuilds the form from the last HTML with FormFields and
 * applies changes named by the end of their IDs. It then adds the postback target or the pressed
 * button and posts to the form's action, taken relative to the last URL. A page must therefore be
 * loaded before Submit, and each call replaces Html and Url for the next one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace SE.Tests
{
    /// <summary>
    /// A browser in small: keeps cookies, follows redirects, reads a page and posts its form back with the
    /// current field values (hidden fields, text boxes, checked boxes, selected options), the given
    /// changes and the button pressed.
    /// </summary>
    public class WebSession
    {
        /// <summary>
        /// Used by every request of this session, so the cookies set at sign-in go with all later
        /// requests.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        public string Html { get; private set; }
        public Uri Url { get; private set; }

        /// <summary>A session signed in through the SSO stand-in as userID.</summary>
        public static WebSession SignIn(string userID = "admin")
        {
            // The home page shows a form with a "uid" field; posting it with the user ID and no
            // button signs the session in.
            var s = new WebSession();
            s.Get("Default.aspx");
            s.Submit(null, new Dictionary<string, string> { { "uid", userID } });
            return s;
        }

        public string Get(string url)
        {
            // Resolved from the site root, not from the current page.
            return Send(new Uri(new Uri(SiteFixture.BaseUrl), url), null, null);
        }

        /// <summary>A plain form post (a web service call), with the session's cookies.</summary>
        public string Post(string url, IDictionary<string, string> fields)
        {
            // The fields are copied into a new dictionary, so Send works on its own copy.
            return Send(new Uri(new Uri(SiteFixture.BaseUrl), url), new Dictionary<string, string>(fields), null);
        }

        /// <summary>Posts the page's first form back, pressing button (a name, or null for none).</summary>
        public string Submit(string button, IDictionary<string, string> changes = null, string eventTarget = null,
            string eventArgument = "", IDictionary<string, byte[]> files = null)
        {
            // Starts from the values that the last loaded page would post.
            var fields = FormFields(Html);
            if (eventTarget != null)
            {
                // These are the standard ASP.NET postback fields that tell the page which control
                // raised the event.
                fields["__EVENTTARGET"] = eventTarget;
                fields["__EVENTARGUMENT"] = eventArgument;
            }
            foreach (var c in changes ?? new Dictionary<string, string>())
            {
                // FieldName turns a short ID such as "txtName" into the field's full name.
                fields[FieldName(fields, c.Key)] = c.Value;
            }
            if (button != null)
            {
                string name = FieldName(fields, button);
                var tag = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value;
                // An image button posts click coordinates (here 1,1) instead of a value; other
                // buttons post their value, or an empty string when the tag or its value is not
                // found.
                if (Attr(tag, "type") == "image")
                {
                    fields[name + ".x"] = fields[name + ".y"] = "1";
                }
                else
                {
                    fields[name] = Attr(tag, "value") ?? "";
                }
            }
            // The action is HTML-decoded (for example &amp;) and resolved from the current URL;
            // with no form found it is empty, so the post goes to the current URL.
            var action = HttpUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Send(new Uri(Url, action), fields, files);
        }

        /// <summary>A field given by its ID's end ("txtName") stands for the full name ("ctl00$...$txtName").</summary>
        private string FieldName(Dictionary<string, string> fields, string key)
        {
            // The lookup goes in this order: exact key, a current field ending in "$key", then any
            // name attribute on the page (such as an unchecked box or a button), and finally the
            // key as given.
            if (fields.ContainsKey(key)) return key;
            var name = fields.Keys.FirstOrDefault(k => k.EndsWith("$" + key));
            if (name != null) return name;
            var m = Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(key) + ")\"");
            return m.Success ? m.Groups[1].Value : key;
        }

        public static Dictionary<string, string> FormFields(string html)
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                // An input without a type counts as "text".
                string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLower();
                // Buttons and file inputs are left out; Submit adds only the pressed button, and
                // Send adds the files.
                if (name == null || type == "submit" || type == "image" || type == "button" || type == "file") continue;
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, "checked", RegexOptions.IgnoreCase)) continue;
                // A checked box without a value posts "on".
                fields[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                // An option counts as selected only when its selected attribute comes before its
                // value attribute; for example, size="5" marks a list box, while size="1" is
                // treated as a drop-down.
                var opt = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"");
                // A list box (size above 1) with nothing selected posts nothing; a drop-down posts its first option.
                if (!opt.Success && !Regex.IsMatch(m.Value.Substring(0, m.Value.IndexOf('>')), "multiple|size=\"([2-9]|\\d\\d)")) opt = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (opt.Success) fields[HttpUtility.HtmlDecode(m.Groups[1].Value)] = HttpUtility.HtmlDecode(opt.Groups[1].Value);
            }
            foreach (Match m in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                // Leading CR and LF characters of the content are removed before the text is
                // decoded.
                fields[HttpUtility.HtmlDecode(m.Groups[1].Value)] = HttpUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            }
            return fields;
        }

        private static string Attr(string tag, string name)
        {
            // Only double-quoted attributes are read; the leading whitespace keeps "value" from
            // matching inside a longer attribute name. The result is null when the attribute is
            // missing.
            var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        private string Send(Uri url, Dictionary<string, string> fields, IDictionary<string, byte[]> files)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.CookieContainer = cookies;
            req.AllowAutoRedirect = true;
            if (fields != null)
            {
                req.Method = "POST";
                byte[] body;
                if (files == null)
                {
                    req.ContentType = "application/x-www-form-urlencoded";
                    // Each name and value is URL-encoded and the pairs are joined with '&', then
                    // encoded as UTF-8.
                    body = Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value))));
                }
                else
                {
                    // A new random boundary is used for each request.
                    string boundary = "----se" + Guid.NewGuid().ToString("N");
                    req.ContentType = "multipart/form-data; boundary=" + boundary;
                    var ms = new MemoryStream();
                    Action<string> write = s => { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
                    // Each plain field is one part, and its value is written as it is.
                    foreach (var f in fields)
                        write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                    foreach (var f in files)
                    {
                        // key: "fieldIdEnd|fileName"
                        var parts = f.Key.Split('|');
                        // A key such as "fuEnglish|method.doc" gives the field's ID end and the
                        // file name; FieldName resolves the ID end against the fields.
                        write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + FieldName(fields, parts[0]) + "\"; filename=\"" + parts[1] + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                        ms.Write(f.Value, 0, f.Value.Length);
                        write("\r\n");
                    }
                    // The closing boundary ends the body.
                    write("--" + boundary + "--\r\n");
                    body = ms.ToArray();
                }
                using (var s = req.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse resp;
            // Error statuses still yield a page, so tests can check error pages; a failure with no
            // response at all still throws.
            try { resp = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response != null) { resp = (HttpWebResponse)e.Response; }
            using (resp)
            using (var r = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                // ResponseUri is the address after redirects, which is how tests see that they
                // landed on ErrorMessage.aspx.
                Url = resp.ResponseUri;
                Html = r.ReadToEnd();
                return Html;
            }
        }

        /// <summary>The raw bytes of a URL (a picture, an export), with the session's cookies.</summary>
        public byte[] GetBytes(string url)
        {
            // Resolved from the current page, or from the site root before any page is loaded;
            // Html and Url are left unchanged, and error statuses throw.
            var req = (HttpWebRequest)WebRequest.Create(new Uri(Url ?? new Uri(SiteFixture.BaseUrl), url));
            req.CookieContainer = cookies;
            using (var resp = req.GetResponse())
            using (var ms = new MemoryStream())
            {
                resp.GetResponseStream().CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}

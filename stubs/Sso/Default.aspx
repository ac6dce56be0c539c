<%-- Stand-in for the SSO server (the maker's sign-in service): asks for a user ID and sends the
     browser to su with it and ru (su?uid=...&ru=...); the SsoSynHandler at su checks the user.
     Query: sn (system number), ru (return address), su (the system's sign-in handler), err (set
     when su sent the browser back for an unknown user ID). --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected string ErrorText = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        string su = Request.QueryString["su"];
        if (string.IsNullOrEmpty(su))
        {
            ErrorText = "Missing su (the system's sign-in address).";
            return;
        }
        if (!string.IsNullOrEmpty(Request.QueryString["err"]))
        {
            ErrorText = "Unknown user ID.";
        }
        if (Request.HttpMethod == "POST")
        {
            string uid = (Request.Form["uid"] ?? "").Trim();
            if (uid == "")
            {
                ErrorText = "Enter a user ID.";
                return;
            }
            string ru = Request.QueryString["ru"] ?? "";
            Response.Redirect(su + (su.Contains("?") ? "&" : "?") + "uid=" + Server.UrlEncode(uid) + "&ru=" + Server.UrlEncode(ru));
        }
    }
</script>
<!DOCTYPE html>
<html>
<head>
    <title>Sign in</title>
</head>
<body>
    <h1>Sign in<%= string.IsNullOrEmpty(Request.QueryString["sn"]) ? "" : " to " + Server.HtmlEncode(Request.QueryString["sn"]) %></h1>
    <% if (ErrorText != "") { %><p class="error" style="color:red"><%= Server.HtmlEncode(ErrorText) %></p><% } %>
    <form method="post">
        <label for="uid">User ID</label>
        <input type="text" id="uid" name="uid" autofocus="autofocus" />
        <input type="submit" value="Sign in" />
    </form>
</body>
</html>

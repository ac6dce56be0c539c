<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LogOut.aspx.cs" Inherits="SE.LogOut" %>
<%-- Session.Abandon ends the session (and Session_End lowers the online count); the sign-in cookie goes too. --%>
<% Session.Abandon(); System.Web.Security.FormsAuthentication.SignOut(); %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>Logout</title></head>
<body>
<form id="form1" runat="server">
    <p>You have logged out. <a href="Default.aspx">Sign in again</a></p>
</form>
</body>
</html>

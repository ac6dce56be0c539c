<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ErrorMessage.aspx.cs" Inherits="SE.ErrorMessage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>Error</title></head>
<body>
<form id="form1" runat="server">
    <h3>An error occurred</h3>
    <p><asp:Label ID="lblDetailError" runat="server" ForeColor="Red"></asp:Label></p>
    <asp:Button ID="btnSendError" runat="server" Text="Send" OnClick="btnSendError_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClientClick="history.go(-1); return false;" />
    <asp:Button ID="btnClose" runat="server" Text="Close" OnClientClick="window.close(); return false;" />
</form>
</body>
</html>

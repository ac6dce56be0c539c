<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualityEvaluateAttachment.aspx.cs"
    Inherits="SE.ReportCenter.QualityEvaluateAttachment" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Evaluation Attachment</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="Panel1" runat="server" Visible="false">
            <asp:Label ID="lblMessage" runat="server" ForeColor="Red" Text="No attachment was uploaded for this score." />
        </asp:Panel>
    </form>
</body>
</html>

<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="SummationHistory.aspx.cs"
    Inherits="SE.ReportCenter.SummationHistory" Title="Summation History" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HyperLink ID="lnkBack" runat="server" NavigateUrl="~/ReportCenter/Quality Evaluation Report.aspx" Text="Back to the report" />
    <asp:Panel ID="Panel1" runat="server" Visible="false">
        <asp:Label ID="lblMessage" runat="server" ForeColor="Red" Text="No evaluation data for these conditions." />
    </asp:Panel>
    <CR:CrystalReportSource ID="CrystalReportSource1" runat="server">
        <Report FileName="crMulSupplierSummation.rpt" />
    </CR:CrystalReportSource>
    <CR:CrystalReportViewer ID="CrystalReportViewer1" runat="server" AutoDataBind="true" DisplayGroupTree="false" />
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="SE.Default" Title="Home" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="pnlActionTask" runat="server" GroupingText="Monthly evaluation">
        <asp:HyperLink ID="lnkState" runat="server" NavigateUrl="~/QualityEvaluation/EvaluationState.aspx" Text="Month states" /><br />
        <asp:HyperLink ID="lnkEvaluate" runat="server" NavigateUrl="~/QualityEvaluation/QuaEvaluation.aspx" Text="Evaluate suppliers" />
    </asp:Panel>
    <asp:Panel ID="pnlApproveTask" runat="server" GroupingText="Reports and alerts">
        <asp:HyperLink ID="lnkReport" runat="server" NavigateUrl="~/ReportCenter/Quality Evaluation Report.aspx" Text="Quality evaluation report" /><br />
        <asp:HyperLink ID="lnkSent" runat="server" NavigateUrl="~/SendEmailReport.aspx" Text="Sent e-mails" />
    </asp:Panel>
    <asp:Panel ID="pnlTeamBuildTask" runat="server" GroupingText="Suppliers and users">
        <asp:HyperLink ID="lnkSupplier" runat="server" NavigateUrl="~/SupplierManager/SupplierInfoManager.aspx" Text="Suppliers" /><br />
        <asp:HyperLink ID="lnkUser" runat="server" NavigateUrl="~/UserManager/AccountManager.aspx" Text="Users" />
    </asp:Panel>
    <asp:Panel ID="pnlAnalysisTask" runat="server" GroupingText="History">
        <asp:HyperLink ID="lnkHistory" runat="server" NavigateUrl="~/QualityEvaluation/EvaluationInfoHistory.aspx" Text="Evaluation history" /><br />
        <asp:HyperLink ID="lnkSummation" runat="server" NavigateUrl="~/ReportCenter/SummationHistory.aspx" Text="Summation history" />
    </asp:Panel>
</asp:Content>

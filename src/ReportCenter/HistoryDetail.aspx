<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="HistoryDetail.cs"
    Inherits="SE.ReportCenter.HistoryDetail" Title="History Detail" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <Utility:SmartImageButton ID="imgView" runat="server" AlternateText="Back to the report" ImageUrl="~/Images/back.gif"
        PostBackUrl="~/ReportCenter/Quality Evaluation Report.aspx" CausesValidation="false" />
    <asp:FormView ID="FormView1" runat="server" DataSourceID="objHistoryDetail" EmptyDataText="No evaluation for this month.">
        <ItemTemplate>
            <table>
                <tr><td>Supplier:</td><td><%# Eval("SupplierID") %> <%# Eval("CompanyName") %></td></tr>
                <tr><td>Month:</td><td><%# Eval("EYear") %>/<%# Eval("EMonth") %></td></tr>
                <tr><td>Lot Qualified Rate:</td><td><%# Eval("BatchScore") %></td></tr>
                <tr><td>0-Hour Defect:</td><td><%# Eval("PPMScore") %></td></tr>
                <tr><td>Audit Failure Rate:</td><td><%# Eval("SampleScore") %></td></tr>
                <tr><td>Block Rate:</td><td><%# Eval("FreezeScore") %></td></tr>
                <tr><td>Production Stop Time:</td><td><%# Eval("StoppedScore") %></td></tr>
                <tr><td>Total:</td><td><%# Eval("TotalScore") %></td></tr>
            </table>
        </ItemTemplate>
    </asp:FormView>
    <asp:ObjectDataSource ID="objHistoryDetail" runat="server" TypeName="BusinessLogic.ReportCenter.QualityEvaluationReportBLL"
        SelectMethod="GetHistoryDetail">
        <SelectParameters>
            <asp:SessionParameter Name="SupplierID" SessionField="sSupplierID" Type="String" />
            <asp:SessionParameter Name="EYear" SessionField="Year" Type="Int32" />
            <asp:SessionParameter Name="EMonth" SessionField="Month" Type="Int32" />
        </SelectParameters>
    </asp:ObjectDataSource>
    <CR:CrystalReportSource ID="CrystalReportSource1" runat="server">
        <Report FileName="crHistoryDetail.rpt" />
    </CR:CrystalReportSource>
    <CR:CrystalReportViewer ID="CrystalReportViewer1" runat="server" AutoDataBind="true" DisplayGroupTree="false" />
</asp:Content>

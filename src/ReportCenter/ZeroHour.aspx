<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="ZeroHour.aspx.cs"
    Inherits="SE.ReportCenter.ZeroHour" Title="0-Hour Defects" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <Utility:SmartGridView ID="SmartGridView1" runat="server" AutoGenerateColumns="false" DataSourceID="SqlDataSource1"
        AllowPaging="true" AllowSorting="true" PageSize="20" EmptyDataText="No 0-hour defects">
        <Columns>
            <asp:BoundField DataField="SupplierID" HeaderText="Supplier ID" SortExpression="SupplierID" />
            <asp:BoundField DataField="CompanyName" HeaderText="Supplier" SortExpression="CompanyName" />
            <asp:BoundField DataField="EYear" HeaderText="Year" SortExpression="EYear" />
            <asp:BoundField DataField="EMonth" HeaderText="Month" SortExpression="EMonth" />
            <asp:BoundField DataField="PartNo" HeaderText="Part No." SortExpression="PartNo" />
            <asp:BoundField DataField="PartName" HeaderText="Part name" />
            <asp:BoundField DataField="DefectDescription" HeaderText="Defect description" />
            <asp:BoundField DataField="DefectQty" HeaderText="Defects" SortExpression="DefectQty" />
            <asp:BoundField DataField="InputQty" HeaderText="Input" />
            <asp:BoundField DataField="Remark" HeaderText="Remark" />
        </Columns>
    </Utility:SmartGridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:SEDBConnectionString %>"
        SelectCommand="SELECT s.SupplierID, s.CompanyName, z.EYear, z.EMonth, z.PartNo, z.PartName, z.DefectDescription, z.DefectQty, z.InputQty, z.Remark FROM S_ZeroHourDefect z INNER JOIN S_SupplierInfo s ON s.SnID = z.SnID ORDER BY z.EYear DESC, z.EMonth DESC, s.CompanyName, z.ID" />
</asp:Content>

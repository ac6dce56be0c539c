<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="SupplierView.aspx.cs"
    Inherits="SE.SupplierManager.SupplierView" Title="Supplier View" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblList1" runat="server" Text="Supplier View" Font-Bold="true"></asp:Label>
    <table>
        <tr>
            <td><asp:Label ID="lblGroupN" runat="server" Text="Supplier Group"></asp:Label></td>
            <td>
                <asp:DropDownList ID="ddlSupplierGroup" runat="server" AutoPostBack="True" AppendDataBoundItems="True"
                    DataSourceID="odsSGroup" DataTextField="GroupName" DataValueField="GroupID"
                    OnSelectedIndexChanged="ddlSupplierGroup_SelectedIndexChanged">
                    <asp:ListItem Value="All">All</asp:ListItem>
                </asp:DropDownList>
            </td>
            <td><asp:Label ID="lblCompanyName" runat="server" Text="<%$ Resources:SEResource, CSRI0032 %>"></asp:Label></td>
            <td>
                <asp:TextBox ID="txtSearch" runat="server" autocomplete="off"></asp:TextBox>
                <asp:ImageButton ID="imgSearch" runat="server" AlternateText="Search" ImageUrl="~/Images/search.gif"
                    OnClick="imgSearch_Click" />
                <asp:RegularExpressionValidator ID="revCompanyName" runat="server" ControlToValidate="txtSearch"
                    ValidationExpression="[^'<>%]*" ErrorMessage="Invalid characters in the name" Display="Dynamic" />
            </td>
        </tr>
    </table>
    <cc1:AutoCompleteExtender ID="AutoCompleteExtender1" runat="server" TargetControlID="txtSearch"
        ServicePath="AutoComplete.asmx" ServiceMethod="GetCompleteList"
        MinimumPrefixLength="1" CompletionSetCount="10" CompletionInterval="500" EnableCaching="true" />
    <cc1:ValidatorCalloutExtender ID="vcerevCompany" runat="server" TargetControlID="revCompanyName" />
    <asp:Label ID="lblList2" runat="server" Text="Suppliers" Font-Bold="true"></asp:Label>
    <asp:UpdatePanel ID="uplView" runat="server">
        <ContentTemplate>
            <Utility:SmartGridView ID="gvSupplierInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True"
                PageSize="10" DataKeyNames="SnID" DataSourceID="odsAllsupplier" Width="100%"
                OnSelectedIndexChanged="gvSupplierInfo_SelectedIndexChanged">
                <Columns>
                    <asp:CommandField ShowSelectButton="True" />
                    <asp:BoundField DataField="SupplierID" HeaderText="<%$ Resources:SEResource, CSRI0031 %>" />
                    <asp:BoundField DataField="CompanyName" HeaderText="<%$ Resources:SEResource, CSRI0032 %>" />
                    <asp:BoundField DataField="GroupName" HeaderText="Group" />
                </Columns>
                <EmptyDataTemplate>No supplier.</EmptyDataTemplate>
            </Utility:SmartGridView>
            <asp:ObjectDataSource ID="odsAllsupplier" runat="server" TypeName="BusinessLogic.SupplierManager.SupplierManagerBLL"
                SelectMethod="GetSupplierInfo"></asp:ObjectDataSource>
            <asp:ObjectDataSource ID="odsByGroup" runat="server" TypeName="BusinessLogic.SupplierManager.SupplierManagerBLL"
                SelectMethod="GetSupplierInfoByGroup">
                <SelectParameters>
                    <asp:ControlParameter ControlID="ddlSupplierGroup" Name="GroupID" PropertyName="SelectedValue" />
                </SelectParameters>
            </asp:ObjectDataSource>
            <asp:ObjectDataSource ID="odsByName" runat="server" TypeName="BusinessLogic.SupplierManager.SupplierManagerBLL"
                SelectMethod="GetSupplierInfoByName">
                <SelectParameters>
                    <asp:ControlParameter ControlID="txtSearch" Name="CompanyName" PropertyName="Text" Type="String" />
                </SelectParameters>
            </asp:ObjectDataSource>
            <asp:ObjectDataSource ID="odsSGroup" runat="server" TypeName="BusinessLogic.SuppierManager.SupplierGroupBLL"
                SelectMethod="GetAllGroup"></asp:ObjectDataSource>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Label ID="lblFunction" runat="server" Text="Supplier detail" Font-Bold="true"></asp:Label>
    <asp:UpdatePanel ID="uplDetail" runat="server">
        <ContentTemplate>
            <asp:FormView ID="fvSupplierInfo" runat="server" DataKeyNames="SnID" DataSourceID="odsOneInfo">
                <ItemTemplate>
                    <table>
                        <tr><td>Supplier ID</td><td><asp:Label ID="SupplierIDLabel" runat="server" Text='<%# Eval("SupplierID") %>' /></td></tr>
                        <tr><td>Supplier Name</td><td><asp:Label ID="CompanyNameLabel" runat="server" Text='<%# Eval("CompanyName") %>' /></td></tr>
                        <tr><td>E-mail</td><td><asp:Label ID="EmailLabel" runat="server" Text='<%# Eval("Email") %>' /></td></tr>
                        <tr><td>Inner contact</td><td><asp:Label ID="InnerContactLabel" runat="server" Text='<%# Eval("InnerContact") %>' /></td></tr>
                        <tr><td>Group</td><td><asp:Label ID="GroupNameLabel" runat="server" Text='<%# Eval("GroupName") %>' /></td></tr>
                    </table>
                </ItemTemplate>
            </asp:FormView>
            <asp:ObjectDataSource ID="odsOneInfo" runat="server" TypeName="BusinessLogic.SupplierManager.SupplierManagerBLL"
                SelectMethod="GetSupplierInfoBySnID">
                <SelectParameters>
                    <asp:ControlParameter ControlID="gvSupplierInfo" Name="SnID" PropertyName="SelectedValue" />
                </SelectParameters>
            </asp:ObjectDataSource>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

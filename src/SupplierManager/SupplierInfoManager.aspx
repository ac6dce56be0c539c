<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="SupplierInfoManager.aspx.cs"
    Inherits="SE.SupplierManager.SupplierInfoManager" Title="Supplier Information" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblList1" runat="server" Text="Supplier Information" Font-Bold="true"></asp:Label>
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
                <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
                <asp:ImageButton ID="imgSearch" runat="server" AlternateText="Search" ImageUrl="~/Images/search.gif"
                    CausesValidation="false" OnClick="imgSearch_Click" />
            </td>
            <td>
                <asp:Button ID="btnReloadGroup" runat="server" Text="Reload groups" CausesValidation="false"
                    OnClick="btnReloadGroup_Click" />
                <asp:Button ID="btnReloadImport" runat="server" Text="Reload suppliers" CausesValidation="false"
                    OnClick="btnReloadImport_Click" />
            </td>
        </tr>
    </table>
    <asp:UpdatePanel ID="uplView" runat="server" OnLoad="uplView_Load">
        <ContentTemplate>
            <Utility:SmartGridView ID="gvSupplierInfo" runat="server" AutoGenerateColumns="False" AllowPaging="True"
                PageSize="10" DataKeyNames="SnID" DataSourceID="odsAllsupplier" Width="100%"
                OnPageIndexChanged="gvSupplierInfo_PageIndexChanged">
                <Columns>
                    <asp:CommandField ShowSelectButton="True" />
                    <asp:BoundField DataField="SupplierID" HeaderText="<%$ Resources:SEResource, CSRI0031 %>" />
                    <asp:BoundField DataField="CompanyName" HeaderText="<%$ Resources:SEResource, CSRI0032 %>" />
                    <asp:BoundField DataField="Email" HeaderText="E-mail" />
                    <asp:BoundField DataField="InnerContact" HeaderText="Inner contact" />
                    <asp:BoundField DataField="GroupName" HeaderText="Group" />
                </Columns>
                <EmptyDataTemplate>No supplier.</EmptyDataTemplate>
            </Utility:SmartGridView>
            <asp:ObjectDataSource ID="odsAllsupplier" runat="server" TypeName="BusinessLogic.SupplierManager.SupplierManagerBLL"
                SelectMethod="GetSupplierInfo" DeleteMethod="DeleteSupplierInfo">
                <DeleteParameters>
                    <asp:Parameter Name="SnID" />
                </DeleteParameters>
            </asp:ObjectDataSource>
            <asp:ObjectDataSource ID="odsByGroup" runat="server" TypeName="BusinessLogic.SupplierManager.SupplierManagerBLL"
                SelectMethod="GetSupplierInfoByGroup" DeleteMethod="DeleteSupplierInfo">
                <SelectParameters>
                    <asp:ControlParameter ControlID="ddlSupplierGroup" Name="GroupID" PropertyName="SelectedValue" />
                </SelectParameters>
                <DeleteParameters>
                    <asp:Parameter Name="SnID" />
                </DeleteParameters>
            </asp:ObjectDataSource>
            <asp:ObjectDataSource ID="odsByName" runat="server" TypeName="BusinessLogic.SupplierManager.SupplierManagerBLL"
                SelectMethod="GetSupplierInfoByName" DeleteMethod="DeleteSupplierInfo">
                <SelectParameters>
                    <asp:ControlParameter ControlID="txtSearch" Name="CompanyName" PropertyName="Text" Type="String" />
                </SelectParameters>
                <DeleteParameters>
                    <asp:Parameter Name="SnID" />
                </DeleteParameters>
            </asp:ObjectDataSource>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:ObjectDataSource ID="odsSGroup" runat="server" TypeName="BusinessLogic.SuppierManager.SupplierGroupBLL"
        SelectMethod="GetAllGroup"></asp:ObjectDataSource>
    <asp:UpdatePanel ID="uplDetail" runat="server" OnLoad="uplDetail_Load">
        <ContentTemplate>
            <table>
                <tr>
                    <td><asp:Label ID="lblFunction" runat="server" Font-Bold="true"></asp:Label></td>
                    <td>
                        <Utility:SmartImageButton ID="imgView" runat="server" AlternateText="View" ImageUrl="~/Images/view.gif"
                            CausesValidation="false" OnClick="imgView_Click" />
                        <Utility:SmartImageButton ID="imgAdd" runat="server" AlternateText="Add" ImageUrl="~/Images/add.gif"
                            CausesValidation="false" OnClick="imgAdd_Click" />
                        <Utility:SmartImageButton ID="imgEdit" runat="server" AlternateText="Edit" ImageUrl="~/Images/edit.gif"
                            CausesValidation="false" OnClick="imgEdit_Click" />
                        <Utility:SmartImageButton ID="imgDelete" runat="server" AlternateText="Delete" ImageUrl="~/Images/delete.gif"
                            CausesValidation="false" OnClick="imgDelete_Click" />
                    </td>
                </tr>
            </table>
            <asp:Label ID="lblMessage" runat="server" ForeColor="Green" Visible="false"></asp:Label>
            <asp:Label ID="lblDelMessage" runat="server" ForeColor="Green" Visible="false"></asp:Label>
            <asp:FormView ID="fvSupplierInfo" runat="server" DataSourceID="dtsBindfvUser" DataKeyNames="SnID"
                OnPageIndexChanging="fvSupplierInfo_PageIndexChanging">
                <ItemTemplate>
                    <table>
                        <tr><td>Supplier ID</td><td><asp:Label ID="SupplierIDLabel" runat="server" Text='<%# Eval("SupplierID") %>' /></td></tr>
                        <tr><td>Supplier Name</td><td><asp:Label ID="CompanyNameLabel" runat="server" Text='<%# Eval("CompanyName") %>' /></td></tr>
                        <tr><td>E-mail</td><td><asp:Label ID="EmailLabel" runat="server" Text='<%# Eval("Email") %>' /></td></tr>
                        <tr><td>Inner contact</td><td><asp:Label ID="InnerContactLabel" runat="server" Text='<%# Eval("InnerContact") %>' /></td></tr>
                        <tr><td>Group</td><td><asp:Label ID="GroupNameLabel" runat="server" Text='<%# Eval("GroupName") %>' /></td></tr>
                    </table>
                </ItemTemplate>
                <InsertItemTemplate>
                    <table>
                        <tr><td>Supplier ID</td><td><asp:TextBox ID="SupplierIDTextBox" runat="server" Text='<%# Bind("SupplierID") %>' />
                            <asp:RequiredFieldValidator ID="rfvSupplierID" runat="server" ControlToValidate="SupplierIDTextBox" ErrorMessage="*" /></td></tr>
                        <tr><td>Supplier Name</td><td><asp:TextBox ID="CompanyNameTextBox" runat="server" Text='<%# Bind("CompanyName") %>' />
                            <asp:RequiredFieldValidator ID="rfvCompanyName" runat="server" ControlToValidate="CompanyNameTextBox" ErrorMessage="*" /></td></tr>
                        <tr><td>E-mail</td><td><asp:TextBox ID="EmailTextBox" runat="server" Text='<%# Bind("Email") %>' /></td></tr>
                        <tr><td>Inner contact</td><td><asp:TextBox ID="InnerContactTextBox" runat="server" Text='<%# Bind("InnerContact") %>' /></td></tr>
                        <tr><td>Group</td><td>
                            <asp:DropDownList ID="ddlGroup" runat="server" AutoPostBack="True" AppendDataBoundItems="True"
                                DataSourceID="odsSGroup" DataTextField="GroupName" DataValueField="GroupID"
                                OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged">
                                <asp:ListItem Value=""></asp:ListItem>
                            </asp:DropDownList>
                            <asp:HiddenField ID="hfGroup" runat="server" Value='<%# Bind("GroupID") %>' /></td></tr>
                    </table>
                    <asp:LinkButton ID="InsertButton" runat="server" CausesValidation="True" CommandName="Insert" Text="Insert"
                        OnClick="InsertButton_Click" />
                    <asp:LinkButton ID="InsertCancelButton" runat="server" CausesValidation="False" CommandName="Cancel" Text="Cancel" />
                </InsertItemTemplate>
                <EditItemTemplate>
                    <table>
                        <tr><td>Supplier ID</td><td><asp:TextBox ID="SupplierIDTextBox" runat="server" Text='<%# Bind("SupplierID") %>' />
                            <asp:RequiredFieldValidator ID="rfvSupplierID" runat="server" ControlToValidate="SupplierIDTextBox" ErrorMessage="*" /></td></tr>
                        <tr><td>Supplier Name</td><td><asp:TextBox ID="CompanyNameTextBox" runat="server" Text='<%# Bind("CompanyName") %>' />
                            <asp:RequiredFieldValidator ID="rfvCompanyName" runat="server" ControlToValidate="CompanyNameTextBox" ErrorMessage="*" /></td></tr>
                        <tr><td>E-mail</td><td><asp:TextBox ID="EmailTextBox" runat="server" Text='<%# Bind("Email") %>' /></td></tr>
                        <tr><td>Inner contact</td><td><asp:TextBox ID="InnerContactTextBox" runat="server" Text='<%# Bind("InnerContact") %>' /></td></tr>
                        <tr><td>Group</td><td>
                            <asp:DropDownList ID="ddlEditGroup" runat="server" AppendDataBoundItems="True"
                                DataSourceID="odsSGroup" DataTextField="GroupName" DataValueField="GroupID"
                                SelectedValue='<%# Bind("GroupID") %>'>
                                <asp:ListItem Value=""></asp:ListItem>
                            </asp:DropDownList></td></tr>
                    </table>
                    <asp:LinkButton ID="UpdateButton" runat="server" CausesValidation="True" CommandName="Update" Text="Update" />
                    <asp:LinkButton ID="UpdateCancelButton" runat="server" CausesValidation="False" CommandName="Cancel" Text="Cancel" />
                </EditItemTemplate>
                <EmptyDataTemplate>Select a supplier, or add one.</EmptyDataTemplate>
            </asp:FormView>
            <Utility:DataTableSource ID="dtsBindfvUser" runat="server" TypeName="BusinessLogic.SupplierManager.SupplierManagerBLL"
                SelectMethod="GetSupplierInfoBySnID" InsertMethod="InsertSupplierInfo" UpdateMethod="UpdateSupplierInfo"
                OnInserted="dtsBindfvUser_Inserted" OnUpdated="dtsBindfvUser_Updated">
                <SelectParameters>
                    <asp:ControlParameter ControlID="gvSupplierInfo" Name="SnID" PropertyName="SelectedValue" />
                </SelectParameters>
            </Utility:DataTableSource>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

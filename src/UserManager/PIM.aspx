<%@ Page Title="Personal Information" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="PIM.aspx.cs" Inherits="SE.UserManager.PIM" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table width="100%">
        <tr>
            <td>
                <Utility:SmartImageButton ID="imgEdit" runat="server" AlternateText="Change e-mail"
                    ImageUrl="~/Images/edit.gif" CausesValidation="false" PostBackUrl="~/UserManager/ChangeEmail.aspx" />
                <Utility:SmartImageButton ID="ibtnChangePwd" runat="server" AlternateText="Change password"
                    ImageUrl="~/Images/password.gif" CausesValidation="false" PostBackUrl="~/UserManager/ChangePassword.aspx" />
            </td>
        </tr>
        <tr>
            <td>
                <asp:Label ID="lblList1" runat="server" Text="User Management" Font-Bold="true"></asp:Label>
                &gt;
                <asp:Label ID="lblFunction" runat="server" Text="Personal Information"></asp:Label>
            </td>
        </tr>
    </table>
    <asp:FormView ID="fvPersonInfo" runat="server" DataSourceID="odsPersonInfo" DataKeyNames="UserID">
        <ItemTemplate>
            <table>
                <tr><td>User ID:</td><td><asp:Label ID="UserIDLabel" runat="server" Text='<%# Eval("UserID") %>' /></td></tr>
                <tr><td>Name:</td><td><asp:Label ID="UserNameLabel" runat="server" Text='<%# Eval("UserName") %>' /></td></tr>
                <tr><td>E-mail:</td><td><asp:Label ID="EmailLabel" runat="server" Text='<%# Eval("Email") %>' /></td></tr>
                <tr><td>Department:</td><td><asp:Label ID="DeptLabel" runat="server" Text='<%# Eval("DeptName") %>' /></td></tr>
                <tr><td>Job title:</td><td><asp:Label ID="JobTitleLabel" runat="server" Text='<%# Eval("JobTitleName") %>' /></td></tr>
                <tr><td>Group:</td><td><asp:Label ID="GroupLabel" runat="server" Text='<%# Eval("GroupName") %>' /></td></tr>
            </table>
        </ItemTemplate>
    </asp:FormView>
    <asp:ObjectDataSource ID="odsPersonInfo" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
        SelectMethod="GetUserDetail">
        <SelectParameters>
            <asp:SessionParameter Name="UserID" SessionField="UserID" Type="String" />
        </SelectParameters>
    </asp:ObjectDataSource>
</asp:Content>

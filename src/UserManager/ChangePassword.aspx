<%@ Page Title="Change Password" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="ChangePassword.cs" Inherits="SE.UserManager.ChangePassword" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table width="100%">
        <tr>
            <td>
                <Utility:SmartImageButton ID="ibtnView" runat="server" AlternateText="Personal information"
                    ImageUrl="~/Images/view.gif" CausesValidation="false" PostBackUrl="~/UserManager/PIM.aspx" />
                <Utility:SmartImageButton ID="imgEdit" runat="server" AlternateText="Change e-mail"
                    ImageUrl="~/Images/edit.gif" CausesValidation="false" PostBackUrl="~/UserManager/ChangeEmail.aspx" />
            </td>
        </tr>
        <tr>
            <td>
                <asp:Label ID="lblList1" runat="server" Text="User Management" Font-Bold="true"></asp:Label>
                &gt;
                <asp:Label ID="lblList2" runat="server" Text="Change Password"></asp:Label>
            </td>
        </tr>
    </table>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <table>
                <tr>
                    <td><asp:Label ID="lblOldP" runat="server" Text="Old password:"></asp:Label></td>
                    <td>
                        <asp:TextBox ID="txtOldPwd" runat="server" TextMode="Password"></asp:TextBox>
                        <asp:Label ID="lblStar" runat="server" Text="*" ForeColor="Red"></asp:Label>
                        <asp:RequiredFieldValidator ID="rfvOldPwd" runat="server" ControlToValidate="txtOldPwd"
                            ErrorMessage="<%$ Resources:SEResource, CSPW0003 %>" Display="Dynamic"></asp:RequiredFieldValidator>
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblNewP" runat="server" Text="New password:"></asp:Label></td>
                    <td>
                        <asp:TextBox ID="txtNewPwd" runat="server" TextMode="Password"></asp:TextBox>
                        <asp:Label ID="Label1" runat="server" Text="*" ForeColor="Red"></asp:Label>
                        <asp:RequiredFieldValidator ID="rfvNewPwd" runat="server" ControlToValidate="txtNewPwd"
                            ErrorMessage="<%$ Resources:SEResource, CSPW0004 %>" Display="Dynamic"></asp:RequiredFieldValidator>
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblRetypeP" runat="server" Text="Confirm password:"></asp:Label></td>
                    <td>
                        <asp:TextBox ID="txtRetype" runat="server" TextMode="Password"></asp:TextBox>
                        <asp:Label ID="Label2" runat="server" Text="*" ForeColor="Red"></asp:Label>
                        <asp:RequiredFieldValidator ID="rfvRetype" runat="server" ControlToValidate="txtRetype"
                            ErrorMessage="<%$ Resources:SEResource, CSPW0005 %>" Display="Dynamic"></asp:RequiredFieldValidator>
                        <asp:CompareValidator ID="cvPwd" runat="server" ControlToValidate="txtRetype" ControlToCompare="txtNewPwd"
                            ErrorMessage="<%$ Resources:SEResource, CSPW0006 %>" Display="Dynamic"></asp:CompareValidator>
                    </td>
                </tr>
            </table>
            <cc1:ValidatorCalloutExtender ID="vcerfvOldPwd" runat="server" TargetControlID="rfvOldPwd" />
            <cc1:ValidatorCalloutExtender ID="vcerfvNewPwd" runat="server" TargetControlID="rfvNewPwd" />
            <cc1:ValidatorCalloutExtender ID="vcerfvRetype" runat="server" TargetControlID="rfvRetype" />
            <cc1:ValidatorCalloutExtender ID="vcecvPwd" runat="server" TargetControlID="cvPwd" />
            <asp:Button ID="btnChangePwd" runat="server" Text="Change password" OnClick="btnChangePwd_Click" />
            <asp:Label ID="lblMessage" runat="server" ForeColor="Red"></asp:Label>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

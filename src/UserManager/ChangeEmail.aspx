<%@ Page Title="Change E-mail" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="ChangeEmail.aspx.cs" Inherits="SE.UserManager.ChangeEmail" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table width="100%">
        <tr>
            <td>
                <Utility:SmartImageButton ID="ibtnView" runat="server" AlternateText="Personal information"
                    ImageUrl="~/Images/view.gif" CausesValidation="false" PostBackUrl="~/UserManager/PIM.aspx" />
                <Utility:SmartImageButton ID="imgEdit" runat="server" AlternateText="Change password"
                    ImageUrl="~/Images/edit.gif" CausesValidation="false" PostBackUrl="~/UserManager/ChangePassword.aspx" />
            </td>
        </tr>
        <tr>
            <td>
                <asp:Label ID="lblList1" runat="server" Text="User Management" Font-Bold="true"></asp:Label>
                &gt;
                <asp:Label ID="lblList2" runat="server" Text="Change E-mail"></asp:Label>
            </td>
        </tr>
    </table>
    <asp:Panel ID="pnlChangeEmail" runat="server" DefaultButton="btnUpdateEmail">
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Label ID="lblNewEmail" runat="server" Text="New e-mail:"></asp:Label>
                <asp:TextBox ID="txtNewEmail" runat="server" Width="250px" MaxLength="100"></asp:TextBox>
                <asp:Label ID="lblStar" runat="server" Text="*" ForeColor="Red"></asp:Label>
                <asp:RequiredFieldValidator ID="rfvNewEmail" runat="server" ControlToValidate="txtNewEmail"
                    ErrorMessage="<%$ Resources:SEResource, CSCW0006 %>" Display="Dynamic"></asp:RequiredFieldValidator>
                <asp:RegularExpressionValidator ID="revNewEmail" runat="server" ControlToValidate="txtNewEmail"
                    ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"
                    ErrorMessage="Please input a valid e-mail address" Display="Dynamic"></asp:RegularExpressionValidator>
                <asp:RegularExpressionValidator ID="revEmail0" runat="server" ControlToValidate="txtNewEmail"
                    ValidationExpression="[\s\S]{0,100}" ErrorMessage="The e-mail address is at most 100 characters"
                    Display="Dynamic"></asp:RegularExpressionValidator>
                <cc1:ValidatorCalloutExtender ID="vcerfvNewEmail" runat="server" TargetControlID="rfvNewEmail" />
                <cc1:ValidatorCalloutExtender ID="vcerevEmail0" runat="server" TargetControlID="revEmail0" />
                <cc1:ValidatorCalloutExtender ID="vcerevNewEmail" runat="server" TargetControlID="revNewEmail" />
                <br />
                <asp:Button ID="btnUpdateEmail" runat="server" Text="Change e-mail" OnClick="btnUpdateEmail_Click" />
                <asp:Label ID="lblMessage" runat="server" ForeColor="Red"></asp:Label>
            </ContentTemplate>
        </asp:UpdatePanel>
    </asp:Panel>
</asp:Content>

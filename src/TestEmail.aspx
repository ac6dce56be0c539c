<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="TestEmail.aspx.cs" Inherits="SE.TestEmail" Title="Test E-mail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="Label1" runat="server" Text="From:"></asp:Label></td>
            <td><asp:TextBox ID="FromText" runat="server" Width="300px"></asp:TextBox>
                <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="FromText" Display="Dynamic" ErrorMessage="Please input the sender's e-mail address"></asp:RequiredFieldValidator>
                <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="FromText" Display="Dynamic" ErrorMessage="Invalid e-mail address"
                    ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"></asp:RegularExpressionValidator>
                <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender1" runat="server" TargetControlID="rfvEmail" />
                <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender2" runat="server" TargetControlID="revEmail" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label2" runat="server" Text="To:"></asp:Label></td>
            <td><asp:TextBox ID="ToText" runat="server" Width="300px"></asp:TextBox>
                <asp:RequiredFieldValidator ID="rfvEmail2" runat="server" ControlToValidate="ToText" Display="Dynamic" ErrorMessage="Please input the receiver's e-mail address"></asp:RequiredFieldValidator>
                <asp:RegularExpressionValidator ID="revEmail2" runat="server" ControlToValidate="ToText" Display="Dynamic" ErrorMessage="Invalid e-mail address"
                    ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"></asp:RegularExpressionValidator>
                <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender3" runat="server" TargetControlID="rfvEmail2" />
                <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender4" runat="server" TargetControlID="revEmail2" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label3" runat="server" Text="Subject:"></asp:Label></td>
            <td><asp:TextBox ID="SubjectText" runat="server" Width="300px"></asp:TextBox>
                <asp:RequiredFieldValidator ID="rfvSubject" runat="server" ControlToValidate="SubjectText" Display="Dynamic" ErrorMessage="Please input the subject"></asp:RequiredFieldValidator>
                <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender5" runat="server" TargetControlID="rfvSubject" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label4" runat="server" Text="Body:"></asp:Label></td>
            <td><asp:TextBox ID="BodyText" runat="server" TextMode="MultiLine" Rows="6" Width="300px"></asp:TextBox></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="btTest" runat="server" Text="Send" OnClick="btTest_Click" /></td>
        </tr>
    </table>
</asp:Content>

<%@ Page Title="Evaluation Method" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="EditEvaMethod.aspx.cs" Inherits="SE.SEMethod.EditEvaMethod" ValidateRequest="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblFunction" runat="server" Text="Evaluation Method" Font-Bold="true"></asp:Label>
    <asp:Panel ID="Panel1" runat="server">
    </asp:Panel>
    <table id="tblEdit" runat="server" visible="false" width="100%">
        <tr>
            <td>
                <FTB:FreeTextBox ID="FreeTextBox1" runat="server" Width="100%" Rows="20"></FTB:FreeTextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="FreeTextBox1"
                    ErrorMessage="Please input the evaluation method" Display="Dynamic"></asp:RequiredFieldValidator>
            </td>
        </tr>
        <tr>
            <td><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" /></td>
        </tr>
    </table>
</asp:Content>

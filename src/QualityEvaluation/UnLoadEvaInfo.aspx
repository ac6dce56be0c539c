<%@ Page Language="C#" MasterPageFile="~/Modal.Master" AutoEventWireup="true" CodeBehind="UnLoadEvaInfo.aspx.cs"
    Inherits="SE.QualityEvaluation.UnLoadEvaInfo" Title="Upload Evaluation Attachment" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="divImport" runat="server">
        <table>
            <tr>
                <td><asp:Label ID="lblSnID" runat="server" Visible="false" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblYearD" runat="server" Text="Year:" /></td>
                <td><asp:Label ID="lblYear" runat="server" /></td>
                <td><asp:Label ID="lblMonthD" runat="server" Text="Month:" /></td>
                <td><asp:Label ID="lblMonth" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblCompanyNameD" runat="server" Text="Supplier:" /></td>
                <td colspan="3"><asp:Label ID="lblCompanyName" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblType" runat="server" Text="Quality Type:" /></td>
                <td colspan="3">
                    <asp:DropDownList ID="ddlQualityStype" runat="server">
                        <asp:ListItem Value="Lot Qualified Rate">Lot Qualified Rate</asp:ListItem>
                        <asp:ListItem Value="0-Hour Defect">0-Hour Defect</asp:ListItem>
                        <asp:ListItem Value="Audit Failure Rate">Audit Failure Rate</asp:ListItem>
                        <asp:ListItem Value="Block Rate">Block Rate</asp:ListItem>
                        <asp:ListItem Value="Production Stop Time">Production Stop Time</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td colspan="3"><asp:FileUpload ID="fuBrower" runat="server" /></td>
                <td><asp:Button ID="BtnImport" runat="server" Text="Upload" OnClick="BtnImport_Click" /></td>
            </tr>
        </table>
    </div>
    <asp:UpdatePanel ID="UpdatePanel4" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblMessage" runat="server" ForeColor="Red" Visible="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

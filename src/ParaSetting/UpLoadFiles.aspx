<%@ Page Title="Evaluation Method Files" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="UpLoadFiles.aspx.cs" Inherits="SE.ParaSetting.UpLoadFiles" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblList1" runat="server" Text="Settings" Font-Bold="true"></asp:Label>
    &gt;
    <asp:Label ID="lblList2" runat="server" Text="Evaluation Method Files"></asp:Label>
    <table>
        <tr>
            <td><asp:Label ID="lblChinese" runat="server" Text="Chinese document:"></asp:Label></td>
            <td><asp:FileUpload ID="fuChinese" runat="server" /></td>
            <td><asp:Button ID="ImportC" runat="server" Text="Upload" OnClick="BtnImportC_Click" /></td>
            <td><asp:HyperLink ID="hlChinese" runat="server" Target="_blank"
                NavigateUrl="~/UploadFiles/供应商质量评估方法.doc">供应商质量评估方法.doc</asp:HyperLink></td>
            <td><asp:Label ID="lblMessageC" runat="server" ForeColor="Red"></asp:Label></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblEnglish" runat="server" Text="English document:"></asp:Label></td>
            <td><asp:FileUpload ID="fuEnglish" runat="server" /></td>
            <td><asp:Button ID="ImportE" runat="server" Text="Upload" OnClick="ImportE_Click" /></td>
            <td><asp:HyperLink ID="hlEnglish" runat="server" Target="_blank"
                NavigateUrl="~/UploadFiles/Supplier quality evaluation method.doc">Supplier quality evaluation method.doc</asp:HyperLink></td>
            <td><asp:Label ID="lblMessageE" runat="server" ForeColor="Red"></asp:Label></td>
        </tr>
    </table>
    (At most 4 MB a file; an upload replaces the document of its language.)
</asp:Content>

<%@ Page Title="Sent E-mail View" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="SendEmailView.aspx.cs" Inherits="SE.SendEmailView" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblList1" runat="server" Text="Report Center" Font-Bold="true"></asp:Label>
    &gt;
    <asp:Label ID="lblList2" runat="server" Text="Sent E-mails"></asp:Label>
    <br />
    <asp:Label ID="Label1" runat="server" Text="Year:"></asp:Label>
    <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlYear_SelectedIndexChanged">
    </asp:DropDownList>
    <asp:Label ID="Label2" runat="server" Text="Month:"></asp:Label>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" RenderMode="Inline">
        <ContentTemplate>
            <asp:DropDownList ID="ddlMonth" runat="server" AutoPostBack="true">
            </asp:DropDownList>
        </ContentTemplate>
        <Triggers>
            <asp:AsyncPostBackTrigger ControlID="ddlYear" EventName="SelectedIndexChanged" />
        </Triggers>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel3" runat="server">
        <ContentTemplate>
            <Utility:SmartGridView ID="SmartGridView1" runat="server" AutoGenerateColumns="false" DataSourceID="DataTableSource2"
                DataKeyNames="ID" AllowPaging="true" PageSize="20" EmptyDataText="No e-mail was sent in this month.">
                <Columns>
                    <asp:BoundField DataField="SendTime" HeaderText="Sent" />
                    <asp:BoundField DataField="TypeName" HeaderText="Type" />
                    <asp:BoundField DataField="Message" HeaderText="Result" />
                    <asp:CommandField ShowSelectButton="true" SelectText="View" />
                </Columns>
                <SelectedRowStyle BackColor="#FFFFCC" />
            </Utility:SmartGridView>
            <Utility:DataTableSource ID="DataTableSource2" runat="server" TypeName="BusinessLogic.EmailTo.NoticeEmailBLL"
                SelectMethod="GetEmailMessages">
                <SelectParameters>
                    <asp:ControlParameter Name="year" ControlID="ddlYear" PropertyName="SelectedValue" Type="Int32" />
                    <asp:ControlParameter Name="month" ControlID="ddlMonth" PropertyName="SelectedValue" Type="Int32" />
                </SelectParameters>
            </Utility:DataTableSource>
        </ContentTemplate>
        <Triggers>
            <asp:AsyncPostBackTrigger ControlID="ddlYear" EventName="SelectedIndexChanged" />
            <asp:AsyncPostBackTrigger ControlID="ddlMonth" EventName="SelectedIndexChanged" />
        </Triggers>
    </asp:UpdatePanel>
    <asp:Label ID="lblFunction" runat="server" Text="E-mail" Font-Bold="true"></asp:Label>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:FormView ID="FormView1" runat="server" DataSourceID="DataTableSource1">
                <ItemTemplate>
                    <table>
                        <tr><td>Month:</td><td><%# Eval("EYear") %>-<%# Eval("EMonth") %></td></tr>
                        <tr><td>Type:</td><td><%# Eval("TypeName") %></td></tr>
                        <tr><td>Sent:</td><td><%# Eval("SendTime") %></td></tr>
                        <tr><td>Result:</td><td><%# Server.HtmlEncode(Convert.ToString(Eval("Message"))) %></td></tr>
                    </table>
                </ItemTemplate>
            </asp:FormView>
            <Utility:DataTableSource ID="DataTableSource1" runat="server" TypeName="BusinessLogic.EmailTo.NoticeEmailBLL"
                SelectMethod="GetEmailMessageByID">
                <SelectParameters>
                    <asp:ControlParameter Name="id" ControlID="SmartGridView1" PropertyName="SelectedValue" Type="Int32" DefaultValue="0" />
                </SelectParameters>
            </Utility:DataTableSource>
        </ContentTemplate>
        <Triggers>
            <asp:AsyncPostBackTrigger ControlID="SmartGridView1" EventName="SelectedIndexChanged" />
        </Triggers>
    </asp:UpdatePanel>
</asp:Content>

<%@ Page Title="Job Title Manager" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="JobTitleManager.aspx.cs" Inherits="SE.UserManager.JobTitleManager" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table width="100%">
        <tr>
            <td>
                <Utility:SmartImageButton ID="ibtnDelete" runat="server" AlternateText="Delete" ImageUrl="~/Images/delete.gif"
                    CausesValidation="false" OnClick="ibtnDelete_Click"
                    OnClientClick="return confirm('Delete the selected job title?');" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblList1" runat="server" Text="User Management &gt; Job Titles" Font-Bold="true"></asp:Label></td>
        </tr>
    </table>
    <h4><asp:Localize ID="Localize1" runat="server" Text="Job titles"></asp:Localize></h4>
    <asp:UpdatePanel ID="uplJobTitle" runat="server">
        <ContentTemplate>
            <Utility:SmartGridView ID="gvJobTitle" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                DataSourceID="dtsBindJobTitle" DataKeyNames="JobTitleID" Width="100%" EmptyDataText="No job titles."
                OnSelectedIndexChanged="gvJobTitle_SelectedIndexChanged" OnPageIndexChanged="gvJobTitle_PageIndexChanged">
                <SelectedRowStyle BackColor="#FFFFCC" />
                <Columns>
                    <asp:CommandField ShowSelectButton="true" SelectText="Select" />
                    <asp:BoundField DataField="JobTitleName" HeaderText="Job title" />
                </Columns>
            </Utility:SmartGridView>
            <Utility:DataTableSource ID="dtsBindJobTitle" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                SelectMethod="GetAllJobTitle" DeleteMethod="DeleteJobTitle" OnDeleted="dtsBindJobTitle_Deleted">
                <DeleteParameters>
                    <asp:Parameter Name="JobTitleID" Type="Int32" />
                </DeleteParameters>
            </Utility:DataTableSource>
        </ContentTemplate>
    </asp:UpdatePanel>
    <h4><asp:Localize ID="Localize2" runat="server" Text="Job title details"></asp:Localize></h4>
    <asp:UpdatePanel ID="uplJobTitleDetail" runat="server" OnLoad="uplJobTitleDetail_Load">
        <ContentTemplate>
            <asp:FormView ID="fvJobTitleDetail" runat="server" DataSourceID="dtsBindJobTitleDetail" DataKeyNames="JobTitleID"
                DefaultMode="Insert">
                <EditItemTemplate>
                    Job title:
                    <asp:TextBox ID="JobTitleNameTextBox" runat="server" Text='<%# Bind("JobTitleName") %>' />
                    <asp:RequiredFieldValidator ID="rfvJobTitleName" runat="server" ControlToValidate="JobTitleNameTextBox"
                        ErrorMessage="Job title is required" Display="Dynamic" ValidationGroup="JobTitle" />
                    <asp:Button ID="UpdateButton" runat="server" CommandName="Update" Text="Update" ValidationGroup="JobTitle" />
                    <asp:Button ID="CancelButton" runat="server" CommandName="Cancel" Text="Cancel" CausesValidation="false" />
                </EditItemTemplate>
                <InsertItemTemplate>
                    Job title:
                    <asp:TextBox ID="JobTitleNameTextBox" runat="server" Text='<%# Bind("JobTitleName") %>' />
                    <asp:RequiredFieldValidator ID="rfvJobTitleName" runat="server" ControlToValidate="JobTitleNameTextBox"
                        ErrorMessage="Job title is required" Display="Dynamic" ValidationGroup="JobTitle" />
                    <asp:Button ID="InsertButton" runat="server" CommandName="Insert" Text="Add" ValidationGroup="JobTitle" />
                </InsertItemTemplate>
            </asp:FormView>
            <asp:Label ID="lblMessage" runat="server" ForeColor="Red"></asp:Label>
            <Utility:DataTableSource ID="dtsBindJobTitleDetail" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                SelectMethod="GetJobTitleByID" InsertMethod="InsertJobTitle" UpdateMethod="UpdateJobTitle"
                OnInserted="dtsBindJobTitleDetail_Inserted" OnUpdated="dtsBindJobTitleDetail_Updated">
                <SelectParameters>
                    <asp:ControlParameter Name="JobTitleID" ControlID="gvJobTitle" PropertyName="SelectedValue" Type="Int32" />
                </SelectParameters>
            </Utility:DataTableSource>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

<%@ Page Title="Group Manager" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="GroupManager.aspx.cs" Inherits="SE.UserManager.GroupManager" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table width="100%">
        <tr>
            <td>
                <Utility:SmartImageButton ID="ibtnDelete" runat="server" AlternateText="Delete" ImageUrl="~/Images/delete.gif"
                    CausesValidation="false" OnClick="ibtnDelete_Click"
                    OnClientClick="return confirm('Delete the selected group?');" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblList1" runat="server" Text="User Management &gt; Groups" Font-Bold="true"></asp:Label></td>
        </tr>
    </table>
    <h4><asp:Localize ID="Localize1" runat="server" Text="Groups"></asp:Localize></h4>
    <asp:UpdatePanel ID="uplGroup" runat="server">
        <ContentTemplate>
            <Utility:SmartGridView ID="gvGroup" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                DataSourceID="dtsBindGroup" DataKeyNames="GroupID" Width="100%" EmptyDataText="No groups."
                OnSelectedIndexChanged="gvGroup_SelectedIndexChanged" OnPageIndexChanged="gvGroup_PageIndexChanged">
                <SelectedRowStyle BackColor="#FFFFCC" />
                <Columns>
                    <asp:CommandField ShowSelectButton="true" SelectText="Select" />
                    <asp:BoundField DataField="GroupName" HeaderText="Group" />
                    <asp:BoundField DataField="Remark" HeaderText="Remark" />
                </Columns>
            </Utility:SmartGridView>
            <Utility:DataTableSource ID="dtsBindGroup" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                SelectMethod="GetAllGroup" DeleteMethod="DeleteGroup" OnDeleted="dtsBindGroup_Deleted">
                <DeleteParameters>
                    <asp:Parameter Name="GroupID" Type="Int32" />
                </DeleteParameters>
            </Utility:DataTableSource>
        </ContentTemplate>
    </asp:UpdatePanel>
    <h4><asp:Localize ID="Localize2" runat="server" Text="Group details"></asp:Localize></h4>
    <asp:UpdatePanel ID="uplGroupDetail" runat="server" OnLoad="uplGroupDetail_Load">
        <ContentTemplate>
            <asp:FormView ID="fvGroupDetail" runat="server" DataSourceID="dtsBindGroupDetail" DataKeyNames="GroupID"
                DefaultMode="Insert" OnItemInserted="fvGroupDetail_ItemInserted" OnItemUpdated="fvGroupDetail_ItemUpdated">
                <EditItemTemplate>
                    <table>
                        <tr><td>Group:</td><td><asp:TextBox ID="GroupNameTextBox" runat="server" Text='<%# Bind("GroupName") %>' />
                            <asp:RequiredFieldValidator ID="rfvGroupName" runat="server" ControlToValidate="GroupNameTextBox"
                                ErrorMessage="Group name is required" Display="Dynamic" ValidationGroup="Group" /></td></tr>
                        <tr><td>Remark:</td><td><asp:TextBox ID="RemarkTextBox" runat="server" Text='<%# Bind("Remark") %>' /></td></tr>
                    </table>
                    <asp:Button ID="UpdateButton" runat="server" CommandName="Update" Text="Update" ValidationGroup="Group" />
                    <asp:Button ID="CancelButton" runat="server" CommandName="Cancel" Text="Cancel" CausesValidation="false" />
                </EditItemTemplate>
                <InsertItemTemplate>
                    <table>
                        <tr><td>Group:</td><td><asp:TextBox ID="GroupNameTextBox" runat="server" Text='<%# Bind("GroupName") %>' />
                            <asp:RequiredFieldValidator ID="rfvGroupName" runat="server" ControlToValidate="GroupNameTextBox"
                                ErrorMessage="Group name is required" Display="Dynamic" ValidationGroup="Group" /></td></tr>
                        <tr><td>Remark:</td><td><asp:TextBox ID="RemarkTextBox" runat="server" Text='<%# Bind("Remark") %>' /></td></tr>
                    </table>
                    <asp:Button ID="InsertButton" runat="server" CommandName="Insert" Text="Add" ValidationGroup="Group" />
                </InsertItemTemplate>
            </asp:FormView>
            <asp:Label ID="lblMessage" runat="server" ForeColor="Red"></asp:Label>
            <Utility:DataTableSource ID="dtsBindGroupDetail" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                SelectMethod="GetGroupByID" InsertMethod="InsertGroup" UpdateMethod="UpdateGroup">
                <SelectParameters>
                    <asp:ControlParameter Name="GroupID" ControlID="gvGroup" PropertyName="SelectedValue" Type="Int32" />
                </SelectParameters>
            </Utility:DataTableSource>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="SupplierGroupManager.aspx.cs"
    Inherits="SE.SupplierManager.SupplierGroupManager" Title="Supplier Groups" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblList1" runat="server" Text="Supplier Groups" Font-Bold="true"></asp:Label>
    <Utility:SmartImageButton ID="ibtnDelete" runat="server" AlternateText="Delete" ImageUrl="~/Images/delete.gif"
        CausesValidation="false" OnClick="ibtnDelete_Click" />
    <h4><asp:Localize ID="Localize1" runat="server" Text="Group list"></asp:Localize></h4>
    <asp:UpdatePanel ID="uplGroup" runat="server">
        <ContentTemplate>
            <Utility:SmartGridView ID="gvSupplierGroup" runat="server" AutoGenerateColumns="False" AllowPaging="True"
                PageSize="10" DataKeyNames="GroupID" DataSourceID="odsAllGroup" Width="100%"
                OnSelectedIndexChanged="gvSupplierGroup_SelectedIndexChanged" OnPageIndexChanged="gvSupplierGroup_PageIndexChanged">
                <Columns>
                    <asp:CommandField ShowSelectButton="True" />
                    <asp:BoundField DataField="GroupName" HeaderText="Group" />
                    <asp:BoundField DataField="Remark" HeaderText="Remark" />
                </Columns>
                <EmptyDataTemplate>No group.</EmptyDataTemplate>
            </Utility:SmartGridView>
            <asp:ObjectDataSource ID="odsAllGroup" runat="server" TypeName="BusinessLogic.SuppierManager.SupplierGroupBLL"
                SelectMethod="GetAllGroup" DeleteMethod="DeleteGroup" OnDeleted="dtsBindGroup_Deleted">
                <DeleteParameters>
                    <asp:Parameter Name="GroupID" />
                </DeleteParameters>
            </asp:ObjectDataSource>
        </ContentTemplate>
    </asp:UpdatePanel>
    <h4><asp:Localize ID="Localize2" runat="server" Text="Group detail"></asp:Localize></h4>
    <asp:UpdatePanel ID="uplGroupDetail" runat="server" OnLoad="uplGroupDetail_Load">
        <ContentTemplate>
            <asp:Label ID="lblMessage" runat="server" ForeColor="Green" Visible="false"></asp:Label>
            <asp:FormView ID="fvGroupDetail" runat="server" DataSourceID="odsGroupByID" DataKeyNames="GroupID" DefaultMode="Insert"
                OnItemInserted="fvGroupDetail_ItemInserted" OnItemUpdated="fvGroupDetail_ItemUpdated"
                OnPageIndexChanging="fvGroupDetail_PageIndexChanging">
                <InsertItemTemplate>
                    <table>
                        <tr><td>Group</td>
                            <td><asp:TextBox ID="GroupNameTextBox" runat="server" Text='<%# Bind("GroupName") %>' />
                                <asp:RequiredFieldValidator ID="rfvGroupName" runat="server" ControlToValidate="GroupNameTextBox" ErrorMessage="*" /></td></tr>
                        <tr><td>Remark</td>
                            <td><asp:TextBox ID="RemarkTextBox" runat="server" Text='<%# Bind("Remark") %>' /></td></tr>
                    </table>
                    <asp:LinkButton ID="InsertButton" runat="server" CausesValidation="True" CommandName="Insert" Text="Add" />
                </InsertItemTemplate>
                <EditItemTemplate>
                    <table>
                        <tr><td>Group</td>
                            <td><asp:TextBox ID="GroupNameTextBox" runat="server" Text='<%# Bind("GroupName") %>' />
                                <asp:RequiredFieldValidator ID="rfvGroupName" runat="server" ControlToValidate="GroupNameTextBox" ErrorMessage="*" /></td></tr>
                        <tr><td>Remark</td>
                            <td><asp:TextBox ID="RemarkTextBox" runat="server" Text='<%# Bind("Remark") %>' /></td></tr>
                    </table>
                    <asp:LinkButton ID="UpdateButton" runat="server" CausesValidation="True" CommandName="Update" Text="Update" />
                    <asp:LinkButton ID="UpdateCancelButton" runat="server" CausesValidation="False" CommandName="Cancel" Text="Cancel" />
                </EditItemTemplate>
            </asp:FormView>
            <asp:ObjectDataSource ID="odsGroupByID" runat="server" TypeName="BusinessLogic.SuppierManager.SupplierGroupBLL"
                SelectMethod="GetGroupByID" InsertMethod="InsertGroup" UpdateMethod="UpdateGroup">
                <SelectParameters>
                    <asp:ControlParameter ControlID="gvSupplierGroup" Name="GroupID" PropertyName="SelectedValue" />
                </SelectParameters>
            </asp:ObjectDataSource>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

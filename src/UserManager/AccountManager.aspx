<%@ Page Title="Account Manager" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="AccountManager.aspx.cs" Inherits="SE.UserManager.AccountManager" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table width="100%">
        <tr>
            <td>
                <Utility:SmartImageButton ID="imgView" runat="server" AlternateText="View" ImageUrl="~/Images/view.gif"
                    CausesValidation="false" OnClick="imgView_Click" />
                <Utility:SmartImageButton ID="imgAdd" runat="server" AlternateText="Add" ImageUrl="~/Images/add.gif"
                    CausesValidation="false" OnClick="imgAdd_Click" />
                <Utility:SmartImageButton ID="imgEdit" runat="server" AlternateText="Edit" ImageUrl="~/Images/edit.gif"
                    CausesValidation="false" OnClick="imgEdit_Click" />
                <Utility:SmartImageButton ID="imgDelete" runat="server" AlternateText="Delete" ImageUrl="~/Images/delete.gif"
                    CausesValidation="false" OnClick="imgDelete_Click"
                    OnClientClick="return confirm('Delete the selected user?');" />
            </td>
        </tr>
        <tr>
            <td>
                <asp:Label ID="lblList1" runat="server" Text="User Management" Font-Bold="true"></asp:Label>
                &gt;
                <asp:Label ID="lblList2" runat="server" Text="Accounts"></asp:Label>
            </td>
        </tr>
    </table>
    <h4><asp:Localize ID="Localize1" runat="server" Text="Users"></asp:Localize></h4>
    <asp:UpdatePanel ID="uplCondition" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblDept" runat="server" Text="Department:"></asp:Label>
            <asp:DropDownList ID="ddlSelectDept" runat="server" AutoPostBack="true" AppendDataBoundItems="true"
                DataSourceID="odsBindDept" DataTextField="DeptName" DataValueField="DeptID"
                OnSelectedIndexChanged="ddlSelectDept_SelectedIndexChanged">
                <asp:ListItem Value="All">All</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="btnReloadDept" runat="server" Text="Reload departments" CausesValidation="false"
                OnClick="btnReloadDept_Click" />
            &nbsp;
            <asp:Label ID="lblUserType" runat="server" Text="User type:"></asp:Label>
            <asp:DropDownList ID="ddlUserType" runat="server" AutoPostBack="true"
                OnSelectedIndexChanged="ddlUserType_SelectedIndexChanged">
                <asp:ListItem Value="1">Administrator</asp:ListItem>
                <asp:ListItem Value="2">User</asp:ListItem>
            </asp:DropDownList>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="uplView" runat="server" OnLoad="uplView_Load">
        <ContentTemplate>
            <Utility:SmartGridView ID="gvAllUser" runat="server" AutoGenerateColumns="false" AllowPaging="true"
                PageSize="10" DataSourceID="dtsBindgvAllUser" DataKeyNames="UserID" Width="100%"
                OnPageIndexChanged="gvAllUser_PageIndexChanged" EmptyDataText="No users.">
                <SelectedRowStyle BackColor="#FFFFCC" />
                <Columns>
                    <asp:CommandField ShowSelectButton="true" SelectText="Select" />
                    <asp:BoundField DataField="UserID" HeaderText="User ID" />
                    <asp:BoundField DataField="UserName" HeaderText="Name" />
                    <asp:BoundField DataField="Email" HeaderText="E-mail" />
                    <asp:BoundField DataField="DeptName" HeaderText="Department" />
                    <asp:BoundField DataField="JobTitleName" HeaderText="Job title" />
                    <asp:BoundField DataField="GroupName" HeaderText="Group" />
                </Columns>
            </Utility:SmartGridView>
            <Utility:DataTableSource ID="dtsBindgvAllUser" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                SelectMethod="GetUsersByType" DeleteMethod="DeleteUser">
                <SelectParameters>
                    <asp:SessionParameter Name="UserType" SessionField="UserType" Type="Int32" />
                </SelectParameters>
                <DeleteParameters>
                    <asp:Parameter Name="UserID" Type="String" />
                </DeleteParameters>
            </Utility:DataTableSource>
            <Utility:DataTableSource ID="dtsBindUserByDept" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                SelectMethod="GetUsersByDept" DeleteMethod="DeleteUser">
                <SelectParameters>
                    <asp:SessionParameter Name="DeptID" SessionField="DeptID" Type="Int32" />
                    <asp:SessionParameter Name="UserType" SessionField="UserType" Type="Int32" />
                </SelectParameters>
                <DeleteParameters>
                    <asp:Parameter Name="UserID" Type="String" />
                </DeleteParameters>
            </Utility:DataTableSource>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="uplDelMessage" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblDelMessage" runat="server" ForeColor="Red" Visible="false"></asp:Label>
        </ContentTemplate>
    </asp:UpdatePanel>
    <h4><asp:Localize ID="Localize2" runat="server" Text="User details"></asp:Localize></h4>
    <asp:UpdatePanel ID="uplDetail" runat="server" OnLoad="uplDetail_Load">
        <ContentTemplate>
            <asp:Label ID="lblFunction" runat="server" Font-Bold="true"></asp:Label>
            <asp:Button ID="btnReloadJobTitle" runat="server" Text="Reload job titles" CausesValidation="false"
                OnClick="btnReloadJobTitle_Click" />
            <asp:FormView ID="fvUser" runat="server" DataSourceID="dtsBindfvUser" DataKeyNames="UserID"
                OnDataBound="fvUser_DataBound">
                <EmptyDataTemplate>
                    Select a user in the list, or press Add.
                </EmptyDataTemplate>
                <ItemTemplate>
                    <table>
                        <tr><td>User ID:</td><td><asp:Label ID="UserIDLabel" runat="server" Text='<%# Eval("UserID") %>' /></td></tr>
                        <tr><td>Name:</td><td><asp:Label ID="UserNameLabel" runat="server" Text='<%# Eval("UserName") %>' /></td></tr>
                        <tr><td>E-mail:</td><td><asp:Label ID="EmailLabel" runat="server" Text='<%# Eval("Email") %>' /></td></tr>
                        <tr><td>Department:</td><td><asp:Label ID="DeptLabel" runat="server" Text='<%# Eval("DeptName") %>' /></td></tr>
                        <tr><td>Job title:</td><td><asp:Label ID="JobTitleLabel" runat="server" Text='<%# Eval("JobTitleName") %>' /></td></tr>
                        <tr><td>Group:</td><td><asp:Label ID="GroupLabel" runat="server" Text='<%# Eval("GroupName") %>' /></td></tr>
                        <tr><td>User type:</td><td><asp:Label ID="UserTypeLabel" runat="server" Text='<%# Eval("UserType").ToString() == "1" ? "Administrator" : "User" %>' /></td></tr>
                    </table>
                </ItemTemplate>
                <EditItemTemplate>
                    <table>
                        <tr><td>User ID:</td><td><asp:Label ID="UserIDLabel" runat="server" Text='<%# Eval("UserID") %>' /></td></tr>
                        <tr><td>Name:</td><td><asp:TextBox ID="UserNameTextBox" runat="server" Text='<%# Bind("UserName") %>' />
                            <asp:RequiredFieldValidator ID="rfvUserName" runat="server" ControlToValidate="UserNameTextBox"
                                ErrorMessage="Name is required" Display="Dynamic" ValidationGroup="User" /></td></tr>
                        <tr><td>Password:</td><td><asp:TextBox ID="PasswordTextBox" runat="server" TextMode="Password" Text='<%# Bind("Password") %>' />
                            (empty keeps the password)</td></tr>
                        <tr><td>E-mail:</td><td><asp:TextBox ID="EmailTextBox" runat="server" Text='<%# Bind("Email") %>' /></td></tr>
                        <tr><td>Department:</td><td>
                            <asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" AppendDataBoundItems="true"
                                DataSourceID="odsBindDept" DataTextField="DeptName" DataValueField="DeptID"
                                SelectedValue='<%# Eval("DeptID") %>' OnSelectedIndexChanged="ddlDept_SelectedIndexChanged">
                                <asp:ListItem Value="">Please select</asp:ListItem>
                            </asp:DropDownList>
                            <asp:HiddenField ID="hfDept" runat="server" Value='<%# Bind("DeptID") %>' /></td></tr>
                        <tr><td>Job title:</td><td>
                            <asp:DropDownList ID="ddlJobTitle" runat="server" AutoPostBack="true" AppendDataBoundItems="true"
                                DataSourceID="odsBindJobTitle" DataTextField="JobTitleName" DataValueField="JobTitleID"
                                SelectedValue='<%# Eval("JobTitleID") %>' OnSelectedIndexChanged="ddlJobTitle_SelectedIndexChanged">
                                <asp:ListItem Value="">Please select</asp:ListItem>
                            </asp:DropDownList>
                            <asp:HiddenField ID="hfJobTitle" runat="server" Value='<%# Bind("JobTitleID") %>' /></td></tr>
                        <tr><td>Group:</td><td>
                            <asp:DropDownList ID="ddlGroup" runat="server" AppendDataBoundItems="true" DataSourceID="odsBindGroup"
                                DataTextField="GroupName" DataValueField="GroupID" SelectedValue='<%# Bind("GroupID") %>'>
                                <asp:ListItem Value="">Please select</asp:ListItem>
                            </asp:DropDownList></td></tr>
                        <tr><td>User type:</td><td>
                            <asp:DropDownList ID="ddlType" runat="server" SelectedValue='<%# Bind("UserType") %>'>
                                <asp:ListItem Value="2">User</asp:ListItem>
                                <asp:ListItem Value="1">Administrator</asp:ListItem>
                            </asp:DropDownList></td></tr>
                    </table>
                    <asp:Button ID="UpdateButton" runat="server" CommandName="Update" Text="Update" ValidationGroup="User" />
                    <asp:Button ID="CancelButton" runat="server" CommandName="Cancel" Text="Cancel" CausesValidation="false" />
                </EditItemTemplate>
                <InsertItemTemplate>
                    <table>
                        <tr><td>User ID:</td><td><asp:TextBox ID="UserIDTextBox" runat="server" Text='<%# Bind("UserID") %>' />
                            <asp:RequiredFieldValidator ID="rfvUserID" runat="server" ControlToValidate="UserIDTextBox"
                                ErrorMessage="User ID is required" Display="Dynamic" ValidationGroup="User" /></td></tr>
                        <tr><td>Name:</td><td><asp:TextBox ID="UserNameTextBox" runat="server" Text='<%# Bind("UserName") %>' />
                            <asp:RequiredFieldValidator ID="rfvUserName" runat="server" ControlToValidate="UserNameTextBox"
                                ErrorMessage="Name is required" Display="Dynamic" ValidationGroup="User" /></td></tr>
                        <tr><td>Password:</td><td><asp:TextBox ID="PasswordTextBox" runat="server" TextMode="Password" Text='<%# Bind("Password") %>' />
                            <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="PasswordTextBox"
                                ErrorMessage="Password is required" Display="Dynamic" ValidationGroup="User" /></td></tr>
                        <tr><td>E-mail:</td><td><asp:TextBox ID="EmailTextBox" runat="server" Text='<%# Bind("Email") %>' /></td></tr>
                        <tr><td>Department:</td><td>
                            <asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" AppendDataBoundItems="true"
                                DataSourceID="odsBindDept" DataTextField="DeptName" DataValueField="DeptID"
                                OnSelectedIndexChanged="ddlDept_SelectedIndexChanged">
                                <asp:ListItem Value="">Please select</asp:ListItem>
                            </asp:DropDownList>
                            <asp:HiddenField ID="hfDept" runat="server" Value='<%# Bind("DeptID") %>' /></td></tr>
                        <tr><td>Job title:</td><td>
                            <asp:DropDownList ID="ddlJobTitle" runat="server" AutoPostBack="true" AppendDataBoundItems="true"
                                DataSourceID="odsBindJobTitle" DataTextField="JobTitleName" DataValueField="JobTitleID"
                                OnSelectedIndexChanged="ddlJobTitle_SelectedIndexChanged">
                                <asp:ListItem Value="">Please select</asp:ListItem>
                            </asp:DropDownList>
                            <asp:HiddenField ID="hfJobTitle" runat="server" Value='<%# Bind("JobTitleID") %>' /></td></tr>
                        <tr><td>Group:</td><td>
                            <asp:DropDownList ID="ddlGroup" runat="server" AppendDataBoundItems="true" DataSourceID="odsBindGroup"
                                DataTextField="GroupName" DataValueField="GroupID" SelectedValue='<%# Bind("GroupID") %>'>
                                <asp:ListItem Value="">Please select</asp:ListItem>
                            </asp:DropDownList></td></tr>
                        <tr><td>User type:</td><td>
                            <asp:DropDownList ID="ddlType" runat="server" SelectedValue='<%# Bind("UserType") %>'>
                                <asp:ListItem Value="2">User</asp:ListItem>
                                <asp:ListItem Value="1">Administrator</asp:ListItem>
                            </asp:DropDownList></td></tr>
                    </table>
                    <asp:Button ID="InsertButton" runat="server" CommandName="Insert" Text="Insert" ValidationGroup="User" />
                    <asp:Button ID="CancelButton" runat="server" CommandName="Cancel" Text="Cancel" CausesValidation="false" />
                </InsertItemTemplate>
            </asp:FormView>
            <Utility:DataTableSource ID="dtsBindfvUser" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                SelectMethod="GetUserDetail" InsertMethod="InsertUser" UpdateMethod="UpdateUser"
                OnInserted="dtsBindfvUser_Inserted" OnUpdated="dtsBindfvUser_Updated">
                <SelectParameters>
                    <asp:ControlParameter Name="UserID" ControlID="gvAllUser" PropertyName="SelectedValue" Type="String" />
                </SelectParameters>
            </Utility:DataTableSource>
            <asp:ObjectDataSource ID="odsBindDept" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                SelectMethod="GetAllDept"></asp:ObjectDataSource>
            <asp:ObjectDataSource ID="odsBindJobTitle" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                SelectMethod="GetAllJobTitle"></asp:ObjectDataSource>
            <asp:ObjectDataSource ID="odsBindGroup" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                SelectMethod="GetAllGroup"></asp:ObjectDataSource>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="uplMessage" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblMessage" runat="server" ForeColor="Red" Visible="false"></asp:Label>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

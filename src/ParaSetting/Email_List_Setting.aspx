<%@ Page Title="E-mail List Setting" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="Email_List_Setting.aspx.cs" Inherits="SE.ParaSetting.Email_List_Setting" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblcontent" runat="server" Text="Settings" Font-Bold="true"></asp:Label>
    &gt;
    <asp:Label ID="lbllist" runat="server" Text="E-mail Lists"></asp:Label>
    <asp:UpdatePanel ID="upall" runat="server">
        <ContentTemplate>
            <table>
                <tr>
                    <td><asp:Label ID="lblrept" runat="server" Text="Report type"></asp:Label></td>
                    <td><asp:Label ID="lblsouu" runat="server" Text="Users"></asp:Label></td>
                    <td></td>
                    <td><asp:Label ID="lbltaru" runat="server" Text="Receivers"></asp:Label></td>
                </tr>
                <tr>
                    <td valign="top">
                        <asp:ListBox ID="ListBox1" runat="server" Rows="10" Width="200px" AutoPostBack="true"
                            OnSelectedIndexChanged="ListBox1_SelectedIndexChanged">
                            <asp:ListItem>Quality Evaluation Notice</asp:ListItem>
                            <asp:ListItem>Quality Evaluation Report</asp:ListItem>
                        </asp:ListBox>
                    </td>
                    <td valign="top">
                        <asp:Label ID="lbldept" runat="server" Text="Department:"></asp:Label>
                        <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" DataSourceID="ObjdeptInfo"
                            DataTextField="DeptName" DataValueField="DeptID" OnDataBound="DropDownList1_DataBound"
                            OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged">
                        </asp:DropDownList>
                        <asp:ObjectDataSource ID="ObjdeptInfo" runat="server" TypeName="BusinessLogic.UserManager.UserInfoManagerBLL"
                            SelectMethod="GetAllDept"></asp:ObjectDataSource>
                        <br />
                        <asp:ListBox ID="ListBox2" runat="server" Rows="9" Width="200px" DataSourceID="Objuserinfo1"
                            DataTextField="UserName" DataValueField="UserID"></asp:ListBox>
                        <asp:ObjectDataSource ID="Objuserinfo1" runat="server" TypeName="BusinessLogic.ParaSetting.EmailListSettingBLL"
                            SelectMethod="GetAllUser"></asp:ObjectDataSource>
                        <asp:ObjectDataSource ID="Objuserinfo2" runat="server" TypeName="BusinessLogic.ParaSetting.EmailListSettingBLL"
                            SelectMethod="GetUserWithoutDept"></asp:ObjectDataSource>
                        <asp:ObjectDataSource ID="Objuserinfo3" runat="server" TypeName="BusinessLogic.ParaSetting.EmailListSettingBLL"
                            SelectMethod="GetUserByDept">
                            <SelectParameters>
                                <asp:ControlParameter Name="DeptID" ControlID="DropDownList1" PropertyName="SelectedValue" Type="String" />
                            </SelectParameters>
                        </asp:ObjectDataSource>
                    </td>
                    <td valign="middle" align="center">
                        <asp:Button ID="btnaddu" runat="server" Text="Add &gt;&gt;" OnClick="btnaddu_Click" />
                        <br />
                        <asp:Label ID="lblShow" runat="server" ForeColor="Red"></asp:Label>
                        <br />
                        <asp:Button ID="btndelu" runat="server" Text="&lt;&lt; Remove" OnClick="btndelu_Click" />
                        <br />
                        <asp:Label ID="lbldShow" runat="server" ForeColor="Red"></asp:Label>
                    </td>
                    <td valign="top">
                        <asp:ListBox ID="ListBox3" runat="server" Rows="10" Width="200px"></asp:ListBox>
                    </td>
                </tr>
            </table>
            <asp:Button ID="btnsubmit" runat="server" Text="Submit" OnClick="btnsubmit_Click" />
            <asp:Button ID="btncancel" runat="server" Text="Cancel" OnClick="btncancel_Click" />
            <asp:Label ID="lblsubmit" runat="server" ForeColor="Red"></asp:Label>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

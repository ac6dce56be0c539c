<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="EvaluationState.aspx.cs"
    Inherits="SE.QualityEvaluation.EvaluationState" Title="Evaluation State" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td><asp:Localize ID="Localize1" runat="server" Text="Evaluation State" /></td>
            <td>&gt;&gt;</td>
            <td>
                <Utility:SmartImageButton ID="ibtnImport" runat="server" AlternateText="Import" ImageUrl="~/Images/import.gif"
                    PostBackUrl="~/QualityEvaluation/QuaEvaluation.aspx" CausesValidation="false" />
                <Utility:SmartImageButton ID="ibtnEvaluate" runat="server" AlternateText="Evaluate" ImageUrl="~/Images/evaluate.gif"
                    PostBackUrl="~/QualityEvaluation/QuaEvaluation.aspx" CausesValidation="false" />
            </td>
            <td><asp:Localize ID="Localize2" runat="server" Text="&gt;&gt;" /></td>
            <td>
                <Utility:SmartImageButton ID="ibtnAlertEmail" runat="server" AlternateText="Alert E-mail" ImageUrl="~/Images/email.gif"
                    OnClick="ibtnAlertEmail_Click" CausesValidation="false" />
            </td>
            <td><asp:Localize ID="Localize3" runat="server" Text="Choose a month, then evaluate it." /></td>
        </tr>
    </table>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblYear" runat="server" Text="Year:" />
            <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlYear_SelectedIndexChanged" />
            <asp:Label ID="lblMonth" runat="server" Text="Month:" />
            <asp:DropDownList ID="ddlMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMonth_SelectedIndexChanged" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="upStateInfo" runat="server">
        <ContentTemplate>
            <Utility:SmartGridView ID="gvMonthstate" runat="server" AutoGenerateColumns="false" DataSourceID="obsStateInfo"
                OnSelectedIndexChanging="gvMonthstate_SelectedIndexChanging" EmptyDataText="No data">
                <Columns>
                    <asp:BoundField DataField="EYear" HeaderText="Year" />
                    <asp:BoundField DataField="EMonth" HeaderText="Month" />
                    <asp:CheckBoxField DataField="notice" HeaderText="Notice Sent" />
                    <asp:CheckBoxField DataField="evaluated" HeaderText="Evaluated" />
                    <asp:CheckBoxField DataField="report" HeaderText="Report Sent" />
                    <asp:CheckBoxField DataField="alert" HeaderText="Alert Sent" />
                    <asp:CheckBoxField DataField="finished" HeaderText="Finished" />
                    <asp:CommandField ShowSelectButton="true" SelectText="Select" />
                </Columns>
                <SelectedRowStyle BackColor="#FFFFCC" />
            </Utility:SmartGridView>
            <asp:HiddenField ID="hfYearMonth" runat="server" />
            <asp:ObjectDataSource ID="obsStateInfo" runat="server" TypeName="BusinessLogic.QualityEvaluation.EvaluationBLL"
                SelectMethod="GetMonthStates">
                <SelectParameters>
                    <asp:ControlParameter Name="year" ControlID="ddlYear" PropertyName="SelectedValue" Type="Int32" />
                    <asp:ControlParameter Name="month" ControlID="ddlMonth" PropertyName="SelectedValue" Type="String" />
                </SelectParameters>
            </asp:ObjectDataSource>
            <asp:Button ID="reloadAlert" runat="server" Text="Reload" OnClick="reloadAlert_Click" CausesValidation="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

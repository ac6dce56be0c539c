<%@ Page Language="C#" MasterPageFile="~/Modal.Master" AutoEventWireup="true" CodeBehind="ZreoHourDefect.aspx.cs"
    Inherits="SE.QualityEvaluation.ZreoHourDefect" Title="0-Hour Defects" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="UpdatePanel3" runat="server" OnLoad="UpdatePanel3_Load">
        <ContentTemplate>
            <table>
                <tr>
                    <td>Supplier:</td>
                    <td><asp:Label ID="lblCompanyName" runat="server" /><asp:Label ID="lblSnID" runat="server" Visible="false" /></td>
                    <td>Year:</td>
                    <td><asp:Label ID="lblYear" runat="server" /></td>
                    <td>Month:</td>
                    <td><asp:Label ID="lblMonth" runat="server" /></td>
                </tr>
            </table>
            <asp:GridView ID="gvZeroDefect" runat="server" AutoGenerateColumns="false" DataSourceID="obsZeroDefect" DataKeyNames="ID"
                OnSelectedIndexChanged="gvZeroDefect_SelectedIndexChanged" EmptyDataText="No 0-hour defect recorded.">
                <Columns>
                    <asp:CommandField ShowSelectButton="true" SelectText="Select" />
                    <asp:BoundField DataField="PartNo" HeaderText="Part No." />
                    <asp:BoundField DataField="PartName" HeaderText="Part Name" />
                    <asp:BoundField DataField="DefectDescription" HeaderText="Defect Description" />
                    <asp:BoundField DataField="DefectQty" HeaderText="Defect Qty" />
                    <asp:BoundField DataField="InputQty" HeaderText="Input Qty" />
                    <asp:BoundField DataField="Remark" HeaderText="Remark" />
                </Columns>
                <SelectedRowStyle BackColor="#FFFFCC" />
            </asp:GridView>
            <asp:ObjectDataSource ID="obsZeroDefect" runat="server" TypeName="BusinessLogic.QualityEvaluation.EvaluationBLL"
                SelectMethod="GetZeroHourDefects" DeleteMethod="DeleteZeroHourDefect">
                <SelectParameters>
                    <asp:ControlParameter Name="snID" ControlID="lblSnID" PropertyName="Text" Type="String" />
                    <asp:ControlParameter Name="year" ControlID="lblYear" PropertyName="Text" Type="Int32" />
                    <asp:ControlParameter Name="month" ControlID="lblMonth" PropertyName="Text" Type="Int32" />
                </SelectParameters>
                <DeleteParameters>
                    <asp:Parameter Name="ID" Type="Int32" />
                </DeleteParameters>
            </asp:ObjectDataSource>
            <asp:FormView ID="fvZeroDefect" runat="server" DataSourceID="obsZeroDefectEdit" DataKeyNames="ID" DefaultMode="Insert">
                <InsertItemTemplate>
                    <table>
                        <tr><td>Part No.</td><td><asp:TextBox ID="txtPartNo" runat="server" Text='<%# Bind("PartNo") %>' /></td></tr>
                        <tr><td>Part Name</td><td><asp:TextBox ID="txtPartName" runat="server" Text='<%# Bind("PartName") %>' /></td></tr>
                        <tr><td>Defect Description</td><td><asp:TextBox ID="txtDefectDescription" runat="server" Text='<%# Bind("DefectDescription") %>' /></td></tr>
                        <tr><td>Defect Qty</td><td><asp:TextBox ID="txtDefectQty" runat="server" Text='<%# Bind("DefectQty") %>' />
                            <asp:RequiredFieldValidator ID="rfvDefectQty" runat="server" ControlToValidate="txtDefectQty" ErrorMessage="*" Display="Dynamic" />
                            <asp:CompareValidator ID="cvDefectQty" runat="server" ControlToValidate="txtDefectQty" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Integer" Display="Dynamic" /></td></tr>
                        <tr><td>Input Qty</td><td><asp:TextBox ID="txtInputQty" runat="server" Text='<%# Bind("InputQty") %>' />
                            <asp:RequiredFieldValidator ID="rfvInputQty" runat="server" ControlToValidate="txtInputQty" ErrorMessage="*" Display="Dynamic" />
                            <asp:CompareValidator ID="cvInputQty" runat="server" ControlToValidate="txtInputQty" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Integer" Display="Dynamic" /></td></tr>
                        <tr><td>Remark</td><td><asp:TextBox ID="txtRemark" runat="server" Text='<%# Bind("Remark") %>' /></td></tr>
                    </table>
                    <asp:Button ID="btnInsert" runat="server" CommandName="Insert" Text="Add" />
                </InsertItemTemplate>
                <EditItemTemplate>
                    <table>
                        <tr><td>Part No.</td><td><asp:TextBox ID="txtPartNo" runat="server" Text='<%# Bind("PartNo") %>' /></td></tr>
                        <tr><td>Part Name</td><td><asp:TextBox ID="txtPartName" runat="server" Text='<%# Bind("PartName") %>' /></td></tr>
                        <tr><td>Defect Description</td><td><asp:TextBox ID="txtDefectDescription" runat="server" Text='<%# Bind("DefectDescription") %>' /></td></tr>
                        <tr><td>Defect Qty</td><td><asp:TextBox ID="txtDefectQty" runat="server" Text='<%# Bind("DefectQty") %>' />
                            <asp:RequiredFieldValidator ID="rfvDefectQty" runat="server" ControlToValidate="txtDefectQty" ErrorMessage="*" Display="Dynamic" />
                            <asp:CompareValidator ID="cvDefectQty" runat="server" ControlToValidate="txtDefectQty" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Integer" Display="Dynamic" /></td></tr>
                        <tr><td>Input Qty</td><td><asp:TextBox ID="txtInputQty" runat="server" Text='<%# Bind("InputQty") %>' />
                            <asp:RequiredFieldValidator ID="rfvInputQty" runat="server" ControlToValidate="txtInputQty" ErrorMessage="*" Display="Dynamic" />
                            <asp:CompareValidator ID="cvInputQty" runat="server" ControlToValidate="txtInputQty" Operator="DataTypeCheck" Type="Integer" ErrorMessage="Integer" Display="Dynamic" /></td></tr>
                        <tr><td>Remark</td><td><asp:TextBox ID="txtRemark" runat="server" Text='<%# Bind("Remark") %>' /></td></tr>
                    </table>
                    <asp:Button ID="btnUpdate" runat="server" CommandName="Update" Text="Update" />
                    <asp:Button ID="btnCancel" runat="server" CommandName="Cancel" Text="Cancel" CausesValidation="false" />
                    <asp:ImageButton ID="ibtnDelete" runat="server" AlternateText="Delete" ImageUrl="~/Images/delete.gif"
                        OnClick="ibtnDelete_Click" CausesValidation="false" OnClientClick="return confirm('Delete this 0-hour defect?');" />
                </EditItemTemplate>
            </asp:FormView>
            <asp:ObjectDataSource ID="obsZeroDefectEdit" runat="server" TypeName="BusinessLogic.QualityEvaluation.EvaluationBLL"
                SelectMethod="GetZeroHourDefect" InsertMethod="InsertZeroHourDefect" UpdateMethod="UpdateZeroHourDefect"
                OnInserted="obsZeroDefectEdit_Inserted" OnUpdated="obsZeroDefectEdit_Updated">
                <SelectParameters>
                    <asp:ControlParameter Name="ID" ControlID="gvZeroDefect" PropertyName="SelectedValue" Type="Int32" DefaultValue="-1" />
                </SelectParameters>
                <InsertParameters>
                    <asp:ControlParameter Name="snID" ControlID="lblSnID" PropertyName="Text" Type="String" />
                    <asp:ControlParameter Name="year" ControlID="lblYear" PropertyName="Text" Type="Int32" />
                    <asp:ControlParameter Name="month" ControlID="lblMonth" PropertyName="Text" Type="Int32" />
                    <asp:Parameter Name="PartNo" Type="String" />
                    <asp:Parameter Name="PartName" Type="String" />
                    <asp:Parameter Name="DefectDescription" Type="String" />
                    <asp:Parameter Name="DefectQty" Type="Int32" />
                    <asp:Parameter Name="InputQty" Type="Int32" />
                    <asp:Parameter Name="Remark" Type="String" />
                </InsertParameters>
                <UpdateParameters>
                    <asp:Parameter Name="ID" Type="Int32" />
                    <asp:Parameter Name="PartNo" Type="String" />
                    <asp:Parameter Name="PartName" Type="String" />
                    <asp:Parameter Name="DefectDescription" Type="String" />
                    <asp:Parameter Name="DefectQty" Type="Int32" />
                    <asp:Parameter Name="InputQty" Type="Int32" />
                    <asp:Parameter Name="Remark" Type="String" />
                </UpdateParameters>
            </asp:ObjectDataSource>
            <asp:Label ID="lblMessage" runat="server" ForeColor="Red" Visible="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

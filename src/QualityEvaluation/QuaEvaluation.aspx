<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="QuaEvaluation.aspx.cs"
    Inherits="SE.QualityEvaluation.QuaEvaluation" Title="Quality Evaluation" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .hidecol { display: none; }
    </style>
    <script type="text/javascript">
        // A control of the page by the end of its ID (IDs inside the form view carry its prefix).
        function qe(id) { return document.querySelector('[id$="_' + id + '"]'); }
        // Opens a pop-up of the selected supplier and month (?ZD=snid;company;year;month).
        function qeOpen(page) {
            var zd = qe('hfZeroDefect').value;
            if (zd == '') { alert('Please select a supplier first.'); return false; }
            window.open(page + '?ZD=' + encodeURIComponent(zd), '_blank', 'width=760,height=560,scrollbars=yes,resizable=yes');
            return false;
        }
        // Fills calcId with a / b in percent when both are given, and returns the value of calcId.
        function qeRate(aId, bId, calcId) {
            var a = parseFloat(qe(aId).value), b = parseFloat(qe(bId).value);
            if (!isNaN(a) && !isNaN(b) && b > 0) { qe(calcId).value = Math.round(a * 10000 / b) / 100; }
            return parseFloat(qe(calcId).value);
        }
        // Asks the page method GetScore for the score of the value and puts it in scoreId.
        function qeScore(option, value, scoreId) {
            if (isNaN(value) || qe(scoreId) == null) { return; }
            PageMethods.GetScore(option, Math.round(value), function (score) {
                if (!isNaN(parseInt(score))) { qe(scoreId).value = score; qeTotal(); }
            });
        }
        function qeCalc() {
            if (qe('chkFlaws') != null && qe('chkFlaws').checked) { return; }
            qeScore('QualifiedRate', qeRate('txtQualifiedBanch', 'txtTotalBanch', 'txtQualifiedCal'), 'txtBanchesScore');
            qeScore('ZeroHourDefect', parseFloat(qe('txtPPMCal').value), 'txtPPMScore');
            qeScore('WeightRate', qeRate('txtSampleDefect', 'txtSampleCount', 'txtSampleCal'), 'txtSampleScore');
            qeScore('BlockRate', qeRate('txtFreezeRate', 'txtOutput', 'txtFreezeCal'), 'txtFreezeScore');
            qeScore('StoppedMin', parseFloat(qe('txtStopped').value), 'txtStoppedScore');
        }
        function qeTotal() {
            var ids = ['txtBanchesScore', 'txtPPMScore', 'txtSampleScore', 'txtFreezeScore', 'txtStoppedScore'], total = 0;
            for (var i = 0; i < ids.length; i++) { total += parseInt(qe(ids[i]).value) || 0; }
            qe('txtTotalScore').value = total;
            // "Load 0-Hour Defect" takes the 0-hour score off a given total: the box holds the number counted.
            qe('txtPPMScore').value = parseInt(qe('txtPPMScore').value) || 0;
        }
        // The import replaces the imported defect items of a month that has some.
        function qeConfirmImport() {
            return qe('hidIsExist').value != '1' || confirm('Defect items of this month exist already. Import and overwrite them?');
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td><Utility:SmartImageButton ID="SmartImageButton2" runat="server" AlternateText="Evaluation State" ImageUrl="~/Images/state.gif"
                PostBackUrl="~/QualityEvaluation/EvaluationState.aspx" CausesValidation="false" /></td>
            <td><asp:Localize ID="Localize2" runat="server" Text="&gt;&gt;" /></td>
            <td><Utility:SmartImageButton ID="SmartImageButton3" runat="server" AlternateText="Evaluate" ImageUrl="~/Images/evaluate.gif"
                PostBackUrl="~/QualityEvaluation/QuaEvaluation.aspx" CausesValidation="false" /></td>
            <td><asp:Localize ID="Localize3" runat="server" Text="&gt;&gt;" /></td>
            <td><Utility:SmartImageButton ID="SmartImageButton4" runat="server" AlternateText="Alert E-mail" ImageUrl="~/Images/email.gif"
                OnClick="SmartImageButton4_Click" CausesValidation="false" /></td>
        </tr>
    </table>
    <asp:Label ID="lblList1" runat="server" Text="1. Choose the month and a supplier." Font-Bold="true" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblYear" runat="server" Text="Year:" />
            <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlYear_SelectedIndexChanged" />
            <asp:Label ID="lblMonth" runat="server" Text="Month:" />
            <asp:DropDownList ID="ddlMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMonth_SelectedIndexChanged" />
            <asp:Label ID="lblState" runat="server" Text="State:" />
            <asp:DropDownList ID="ddlState" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlState_SelectedIndexChanged">
                <asp:ListItem Value="Unfinished">Not evaluated</asp:ListItem>
                <asp:ListItem Value="Finished">Evaluated</asp:ListItem>
            </asp:DropDownList>
            <asp:HiddenField ID="hfYearMonth" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Button ID="btnImportLoad" runat="server" Text="Reload" OnClick="btnImportLoad_Click" CausesValidation="false" />
            <Utility:SmartGridView ID="gvSuppliers" runat="server" AutoGenerateColumns="false" DataSourceID="obsSupplier"
                DataKeyNames="SnID,CompanyName" OnSelectedIndexChanged="gvSuppliers_SelectedIndexChanged" EmptyDataText="No supplier.">
                <Columns>
                    <asp:CommandField ShowSelectButton="true" SelectText="Select" CausesValidation="false" />
                    <asp:BoundField DataField="SupplierID" HeaderText="Supplier ID" />
                    <asp:BoundField DataField="CompanyName" HeaderText="Company Name" />
                    <asp:BoundField DataField="TotalScore" HeaderText="Total Score" />
                </Columns>
                <SelectedRowStyle BackColor="#FFFFCC" />
            </Utility:SmartGridView>
            <asp:ObjectDataSource ID="obsSupplier" runat="server" TypeName="BusinessLogic.QualityEvaluation.EvaluationBLL"
                SelectMethod="GetSuppliersByState">
                <SelectParameters>
                    <asp:ControlParameter Name="year" ControlID="ddlYear" PropertyName="SelectedValue" Type="Int32" />
                    <asp:ControlParameter Name="month" ControlID="ddlMonth" PropertyName="SelectedValue" Type="Int32" />
                    <asp:ControlParameter Name="state" ControlID="ddlState" PropertyName="SelectedValue" Type="String" />
                </SelectParameters>
            </asp:ObjectDataSource>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Label ID="lblList2" runat="server" Text="2. Import the defect items of the month (Excel 2003 .xls), or type them in below." Font-Bold="true" />
    <div>
        <asp:Label ID="Label1" runat="server" Text="Excel file:" />
        <asp:FileUpload ID="fuIER" runat="server" />
        <asp:Button ID="btnFileUpload_IER" runat="server" Text="Import" OnClick="btnFileUpload_IER_Click" CausesValidation="false"
            OnClientClick="return qeConfirmImport();" />
        <asp:Label ID="lblIER" runat="server" ForeColor="Red" />
        <asp:HiddenField ID="hfError" runat="server" />
        <a href="../ExcelImport/BugReport.htm" target="_blank">Import report</a>
    </div>
    <asp:UpdatePanel ID="UpdatePanel3" runat="server">
        <ContentTemplate>
            <asp:HiddenField ID="hidIsExist" runat="server" />
            <asp:Button ID="btnDaoRuMessage" runat="server" Text="Import message" OnClick="btnDaoRuMessage_Click" CausesValidation="false" />
            <asp:Label ID="lbllist4" runat="server" Text="Defect items of the selected supplier:" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel4" runat="server">
        <ContentTemplate>
            <asp:HiddenField ID="hidSnID" runat="server" />
            <asp:Label ID="lblRiQi" runat="server" />
            <asp:Label ID="lblSupplierName" runat="server" Text="Supplier Name" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" CausesValidation="false" />
            <asp:Button ID="btnUpDate" runat="server" Text=" Save " OnClick="BtnUpDate_Click" CausesValidation="false" />
            <asp:Label ID="lblShow" runat="server" ForeColor="Red" />
            <asp:GridView ID="gvQualityList" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvQualityList_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="no" HeaderStyle-CssClass="hidecol" ItemStyle-CssClass="hidecol" />
                    <asp:BoundField DataField="EvaluationItem" HeaderText="Evaluation Item" />
                    <asp:TemplateField HeaderText="Defect Description">
                        <ItemTemplate><asp:TextBox ID="txtDefect_Description" runat="server" Text='<%# Eval("Defect_Description") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Cause">
                        <ItemTemplate><asp:TextBox ID="txtCause" runat="server" Text='<%# Eval("Cause") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Action">
                        <ItemTemplate><asp:TextBox ID="txtAction" runat="server" Text='<%# Eval("Action") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Comments">
                        <ItemTemplate><asp:TextBox ID="txtComments" runat="server" Text='<%# Eval("Comments") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Picture">
                        <ItemTemplate>
                            <asp:FileUpload ID="FileUpload1" runat="server" />
                            <asp:Button ID="btnUp1" runat="server" Text="Upload" OnClick="btnUp1_Click" CausesValidation="false" />
                            <asp:Image ID="Image1" runat="server" Width="120px" ImageUrl='<%# "ImageHandler.ashx?no=" + Eval("no") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
        <Triggers>
            <asp:PostBackTrigger ControlID="gvQualityList" />
        </Triggers>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel5" runat="server">
        <ContentTemplate>
            <asp:HiddenField ID="hidHasData" runat="server" />
            <asp:Label ID="lblList3" runat="server" Text="3. Enter the scores of the supplier's month." Font-Bold="true" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="uplQE" runat="server" OnLoad="uplQE_Load">
        <ContentTemplate>
            <asp:Label ID="lblCompany" runat="server" Text="Supplier:" Visible="false" />
            <asp:Label ID="lblCompanyName" runat="server" />
            <asp:Button ID="btnLoadZeroScore" runat="server" Text="Load 0-Hour Defect" OnClick="btnLoadZeroScore_Click" CausesValidation="false" />
            <input type="button" value="Attachments" onclick="qeOpen('UnLoadEvaInfo.aspx');" />
            <asp:FormView ID="fvQualityEva" runat="server" DataSourceID="obsQualityInfo" DataKeyNames="ID" DefaultMode="Insert">
                <InsertItemTemplate>
                    <table>
                        <tr><th>Item</th><th>Input</th><th>Value</th><th>Score</th></tr>
                        <tr><td>Lot Qualified Rate (QZ1)</td><td>Qualified lots <asp:TextBox ID="txtQualifiedBanch" runat="server" Width="60px" Text='<%# Bind("QualifiedBatch") %>' onchange="qeCalc()" /> of <asp:TextBox ID="txtTotalBanch" runat="server" Width="60px" Text='<%# Bind("TotalBatch") %>' onchange="qeCalc()" /></td>
                            <td><asp:TextBox ID="txtQualifiedCal" runat="server" Width="60px" Text='<%# Bind("QualifiedRate") %>' onchange="qeCalc()" /> %<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtQualifiedCal" ErrorMessage="*" Display="Dynamic" ValidationGroup="QE" /></td>
                            <td><asp:TextBox ID="txtBanchesScore" runat="server" Width="40px" Text='<%# Bind("BatchScore") %>' onchange="qeTotal()" /></td></tr>
                        <tr><td>0-Hour Defect</td><td><Utility:SmartImageButton ID="SmartImageButton1" runat="server" AlternateText="0-Hour Defects" ImageUrl="~/Images/edit.gif" CausesValidation="false" OnClientClick="return qeOpen('ZreoHourDefect.aspx');" /></td>
                            <td><asp:TextBox ID="txtPPMCal" runat="server" Width="60px" Text='<%# Bind("ZeroHourDefect") %>' onchange="qeCalc()" /> PPM<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPPMCal" ErrorMessage="*" Display="Dynamic" ValidationGroup="QE" /></td>
                            <td><asp:TextBox ID="txtPPMScore" runat="server" Width="40px" Text='<%# Bind("PPMScore") %>' onchange="qeTotal()" /></td></tr>
                        <tr><td>Audit Failure Rate</td><td>Failed samples <asp:TextBox ID="txtSampleDefect" runat="server" Width="60px" Text='<%# Bind("SampleDefect") %>' onchange="qeCalc()" /> of <asp:TextBox ID="txtSampleCount" runat="server" Width="60px" Text='<%# Bind("SampleCount") %>' onchange="qeCalc()" /></td>
                            <td><asp:TextBox ID="txtSampleCal" runat="server" Width="60px" Text='<%# Bind("SampleRate") %>' onchange="qeCalc()" /> %<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtSampleCal" ErrorMessage="*" Display="Dynamic" ValidationGroup="QE" /></td>
                            <td><asp:TextBox ID="txtSampleScore" runat="server" Width="40px" Text='<%# Bind("SampleScore") %>' onchange="qeTotal()" /></td></tr>
                        <tr><td>Block Rate</td><td>Blocked <asp:TextBox ID="txtFreezeRate" runat="server" Width="60px" Text='<%# Bind("FreezeQty") %>' onchange="qeCalc()" /> of output <asp:TextBox ID="txtOutput" runat="server" Width="60px" Text='<%# Bind("OutputQty") %>' onchange="qeCalc()" /></td>
                            <td><asp:TextBox ID="txtFreezeCal" runat="server" Width="60px" Text='<%# Bind("FreezeRate") %>' onchange="qeCalc()" /> %<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtFreezeCal" ErrorMessage="*" Display="Dynamic" ValidationGroup="QE" /></td>
                            <td><asp:TextBox ID="txtFreezeScore" runat="server" Width="40px" Text='<%# Bind("FreezeScore") %>' onchange="qeTotal()" /></td></tr>
                        <tr><td>Production Stop Time</td><td></td>
                            <td><asp:TextBox ID="txtStopped" runat="server" Width="60px" Text='<%# Bind("StoppedMinutes") %>' onchange="qeCalc()" /> min<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtStopped" ErrorMessage="*" Display="Dynamic" ValidationGroup="QE" /></td>
                            <td><asp:TextBox ID="txtStoppedScore" runat="server" Width="40px" Text='<%# Bind("StoppedScore") %>' onchange="qeTotal()" /></td></tr>
                        <tr><td>Total</td><td><asp:CheckBox ID="chkFlaws" runat="server" Text="Flawed (all scores 0)" Checked='<%# Bind("Flaw") %>' AutoPostBack="true" OnCheckedChanged="chkFlaws_CheckedChanged" /></td>
                            <td></td><td><asp:TextBox ID="txtTotalScore" runat="server" Width="40px" Text='<%# Eval("TotalScore") %>' /></td></tr>
                    </table>
                    <asp:Button ID="btnSubmit" runat="server" CommandName="Insert" Text="Submit" ValidationGroup="QE" />
                </InsertItemTemplate>
                <EditItemTemplate>
                    <table>
                        <tr><th>Item</th><th>Input</th><th>Value</th><th>Score</th></tr>
                        <tr><td>Lot Qualified Rate (QZ1)</td><td>Qualified lots <asp:TextBox ID="txtQualifiedBanch" runat="server" Width="60px" Text='<%# Bind("QualifiedBatch") %>' onchange="qeCalc()" Enabled="false" /> of <asp:TextBox ID="txtTotalBanch" runat="server" Width="60px" Text='<%# Bind("TotalBatch") %>' onchange="qeCalc()" Enabled="false" /></td>
                            <td><asp:TextBox ID="txtQualifiedCal" runat="server" Width="60px" Text='<%# Bind("QualifiedRate") %>' onchange="qeCalc()" Enabled="false" /> %<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtQualifiedCal" ErrorMessage="*" Display="Dynamic" ValidationGroup="QE" /></td>
                            <td><asp:TextBox ID="txtBanchesScore" runat="server" Width="40px" Text='<%# Bind("BatchScore") %>' onchange="qeTotal()" /></td></tr>
                        <tr><td>0-Hour Defect</td><td><Utility:SmartImageButton ID="SmartImageButton1" runat="server" AlternateText="0-Hour Defects" ImageUrl="~/Images/edit.gif" CausesValidation="false" OnClientClick="return qeOpen('ZreoHourDefect.aspx');" /></td>
                            <td><asp:TextBox ID="txtPPMCal" runat="server" Width="60px" Text='<%# Bind("ZeroHourDefect") %>' onchange="qeCalc()" Enabled="false" /> PPM<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPPMCal" ErrorMessage="*" Display="Dynamic" ValidationGroup="QE" /></td>
                            <td><asp:TextBox ID="txtPPMScore" runat="server" Width="40px" Text='<%# Bind("PPMScore") %>' onchange="qeTotal()" /></td></tr>
                        <tr><td>Audit Failure Rate</td><td>Failed samples <asp:TextBox ID="txtSampleDefect" runat="server" Width="60px" Text='<%# Bind("SampleDefect") %>' onchange="qeCalc()" Enabled="false" /> of <asp:TextBox ID="txtSampleCount" runat="server" Width="60px" Text='<%# Bind("SampleCount") %>' onchange="qeCalc()" Enabled="false" /></td>
                            <td><asp:TextBox ID="txtSampleCal" runat="server" Width="60px" Text='<%# Bind("SampleRate") %>' onchange="qeCalc()" Enabled="false" /> %<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtSampleCal" ErrorMessage="*" Display="Dynamic" ValidationGroup="QE" /></td>
                            <td><asp:TextBox ID="txtSampleScore" runat="server" Width="40px" Text='<%# Bind("SampleScore") %>' onchange="qeTotal()" /></td></tr>
                        <tr><td>Block Rate</td><td>Blocked <asp:TextBox ID="txtFreezeRate" runat="server" Width="60px" Text='<%# Bind("FreezeQty") %>' onchange="qeCalc()" Enabled="false" /> of output <asp:TextBox ID="txtOutput" runat="server" Width="60px" Text='<%# Bind("OutputQty") %>' onchange="qeCalc()" Enabled="false" /></td>
                            <td><asp:TextBox ID="txtFreezeCal" runat="server" Width="60px" Text='<%# Bind("FreezeRate") %>' onchange="qeCalc()" Enabled="false" /> %<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtFreezeCal" ErrorMessage="*" Display="Dynamic" ValidationGroup="QE" /></td>
                            <td><asp:TextBox ID="txtFreezeScore" runat="server" Width="40px" Text='<%# Bind("FreezeScore") %>' onchange="qeTotal()" /></td></tr>
                        <tr><td>Production Stop Time</td><td></td>
                            <td><asp:TextBox ID="txtStopped" runat="server" Width="60px" Text='<%# Bind("StoppedMinutes") %>' onchange="qeCalc()" Enabled="false" /> min<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtStopped" ErrorMessage="*" Display="Dynamic" ValidationGroup="QE" /></td>
                            <td><asp:TextBox ID="txtStoppedScore" runat="server" Width="40px" Text='<%# Bind("StoppedScore") %>' onchange="qeTotal()" /></td></tr>
                        <tr><td>Total</td><td><asp:CheckBox ID="chkFlaws" runat="server" Text="Flawed (all scores 0)" Checked='<%# Bind("Flaw") %>' AutoPostBack="true" OnCheckedChanged="chkFlaws_CheckedChanged" Enabled="false" /></td>
                            <td></td><td><asp:TextBox ID="txtTotalScore" runat="server" Width="40px" Text='<%# Eval("TotalScore") %>' /></td></tr>
                    </table>
                    <asp:Button ID="btnEdit" runat="server" Text="Edit" OnClick="edit_Click" CausesValidation="false" />
                    <asp:Button ID="btnSubmit" runat="server" CommandName="Update" Text="Submit" ValidationGroup="QE" Visible="false" />
                    <asp:Button ID="btnCancel" runat="server" CommandName="Cancel" Text="Cancel" CausesValidation="false" Visible="false" />
                </EditItemTemplate>
            </asp:FormView>
            <asp:ObjectDataSource ID="obsQualityInfo" runat="server" TypeName="BusinessLogic.QualityEvaluation.EvaluationBLL"
                SelectMethod="GetQualityEvaluate" InsertMethod="InsertQualityEvaluate" UpdateMethod="UpdateQualityEvaluate"
                OnInserted="obsQualityInfo_Inserted" OnUpdated="obsQualityInfo_Updated">
                <SelectParameters>
                    <asp:ControlParameter Name="snID" ControlID="gvSuppliers" PropertyName="SelectedValue" Type="String" />
                    <asp:ControlParameter Name="year" ControlID="ddlYear" PropertyName="SelectedValue" Type="Int32" />
                    <asp:ControlParameter Name="month" ControlID="ddlMonth" PropertyName="SelectedValue" Type="Int32" />
                </SelectParameters>
                <InsertParameters>
                    <asp:ControlParameter Name="snID" ControlID="gvSuppliers" PropertyName="SelectedValue" Type="String" />
                    <asp:ControlParameter Name="year" ControlID="ddlYear" PropertyName="SelectedValue" Type="Int32" />
                    <asp:ControlParameter Name="month" ControlID="ddlMonth" PropertyName="SelectedValue" Type="Int32" />
                    <asp:SessionParameter Name="evaluator" SessionField="UserID" Type="String" />
                </InsertParameters>
                <UpdateParameters>
                    <asp:Parameter Name="ID" Type="Int32" />
                    <asp:SessionParameter Name="evaluator" SessionField="UserID" Type="String" />
                </UpdateParameters>
            </asp:ObjectDataSource>
            <asp:HiddenField ID="hfZeroDefect" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="uplMessage" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblMessage" runat="server" ForeColor="Red" Visible="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

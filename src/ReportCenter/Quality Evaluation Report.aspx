<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="Quality_Evaluation_Report.aspx.cs"
    Inherits="SE.ReportCenter.Quality_Evaluation_Report" Title="Quality Evaluation Report" %>

<script runat="server">
    // Mono writes this page's address into the __PREVIOUSPAGE field URL-encoded ("Quality%20Evaluation%20Report.aspx")
    // and compares the posted value with the decoded Request.FilePath, so with the spaces in this file's name every
    // postback of the page to itself would count as a cross-page post (IsPostBack false, no events raised). Such a
    // field is dropped from the posted values; posts from other pages (PostBackUrl) keep theirs.
    protected override System.Collections.Specialized.NameValueCollection DeterminePostBackMode()
    {
        System.Collections.Specialized.NameValueCollection values = base.DeterminePostBackMode();
        if (values != null && values["__PREVIOUSPAGE"] != null
            && HttpUtility.UrlDecode(values["__PREVIOUSPAGE"]) == Request.FilePath)
        {
            values = new System.Collections.Specialized.NameValueCollection(values);
            values.Remove("__PREVIOUSPAGE");
        }
        return values;
    }
</script>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .hidecol { display: none; }
    </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // Enter in the max score box runs the search.
        function EnterTextBox() {
            if (window.event && window.event.keyCode == 13) {
                window.event.returnValue = false;
                document.getElementById('<%= imgSearch.ClientID %>').click();
            }
        }
        // Shows lblbigger while the min score is above the max score.
        function aaa() {
            var min = parseInt(document.getElementById('<%= txtminscore.ClientID %>').value, 10);
            var max = parseInt(document.getElementById('<%= txtmaxscore.ClientID %>').value, 10);
            document.getElementById('<%= lblbigger.ClientID %>').style.display = (min > max) ? "inline" : "none";
        }
    </script>
    <asp:Label ID="lblcontent" runat="server" Text="Quality Evaluation Report" Font-Bold="true" />
    <br />
    <asp:Label ID="lbllist" runat="server" Text="Query conditions" />
    <asp:UpdatePanel ID="conditionpanel" runat="server">
        <ContentTemplate>
            <asp:RadioButtonList ID="rb1" runat="server" RepeatDirection="Horizontal" AutoPostBack="true"
                OnSelectedIndexChanged="rb1_SelectedIndexChanged">
                <asp:ListItem Value="0">By month</asp:ListItem>
                <asp:ListItem Value="1">By alert frequency</asp:ListItem>
                <asp:ListItem Value="2">Summation</asp:ListItem>
                <asp:ListItem Value="3">Summation history</asp:ListItem>
            </asp:RadioButtonList>
            <asp:MultiView ID="MultiView1" runat="server">
                <asp:View ID="vwFrequency" runat="server">
                    <asp:Label ID="lblyear" runat="server" Text="Year:" />
                    <asp:DropDownList ID="ddlfrequencyyear" runat="server" DataSourceID="ObjYear" />
                    <asp:ObjectDataSource ID="ObjYear" runat="server" TypeName="BusinessLogic.ReportCenter.QualityEvaluationReportBLL"
                        SelectMethod="GetYearList" />
                    <asp:Label ID="lblqueryv1" runat="server" Text="Alerted:" />
                    <asp:DropDownList ID="ddlcondition" runat="server" />
                </asp:View>
                <asp:View ID="vwMonth" runat="server">
                    <asp:Label ID="Label2" runat="server" Text="Year:" />
                    <asp:DropDownList ID="ddltimeyear" runat="server" DataSourceID="ObjYear" />
                    <asp:Label ID="lblmonth" runat="server" Text="Month:" />
                    <asp:DropDownList ID="ddlmonth" runat="server" OnDataBound="ddlmonth_DataBound" />
                    <asp:Label ID="lblqueryv2" runat="server" Text="Total score" />
                    <asp:Label ID="lblmin" runat="server" Text="from" />
                    <asp:TextBox ID="txtminscore" runat="server" Width="40px" />
                    <asp:Label ID="lblmax" runat="server" Text="to" />
                    <asp:TextBox ID="txtmaxscore" runat="server" Width="40px" />
                    <asp:Label ID="lblbigger" runat="server" ForeColor="Red" Style="display: none"
                        Text="The max score must not be below the min score." />
                    <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtminscore" Type="Integer"
                        MinimumValue="0" MaximumValue="100" Display="Dynamic" ErrorMessage="Enter a score from 0 to 100." />
                    <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="txtmaxscore" Type="Integer"
                        MinimumValue="0" MaximumValue="100" Display="Dynamic" ErrorMessage="Enter a score from 0 to 100." />
                    <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender1" runat="server" TargetControlID="RangeValidator1" />
                    <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender2" runat="server" TargetControlID="RangeValidator2" />
                </asp:View>
                <asp:View ID="summationView" runat="server">
                    <asp:Label ID="lbFromYear" runat="server" Text="From" />
                    <asp:DropDownList ID="ddlFromYear" runat="server" DataSourceID="ObjYear" />
                    <asp:Label ID="lblFromYearY" runat="server" Text="/" />
                    <asp:DropDownList ID="ddlFromMonth" runat="server">
                        <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
                        <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem>
                        <asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem>
                        <asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem>
                    </asp:DropDownList>
                    <asp:Label ID="lbFromMonth" runat="server" Text="(year/month)" />
                    <asp:Label ID="lbToYear" runat="server" Text="to" />
                    <asp:DropDownList ID="ddlToYear" runat="server" DataSourceID="ObjYear" />
                    <asp:Label ID="lbltoyeary" runat="server" Text="/" />
                    <asp:DropDownList ID="ddlToMonth" runat="server">
                        <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
                        <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem>
                        <asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem>
                        <asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem>
                    </asp:DropDownList>
                    <asp:Label ID="lbltomontht" runat="server" Text="(year/month)" />
                    <asp:Label ID="lblDatecom" runat="server" ForeColor="Red" />
                </asp:View>
            </asp:MultiView>
            <asp:ImageButton ID="imgSearch" runat="server" AlternateText="Search" ImageUrl="~/Images/search.gif"
                OnClick="imgSearch_Click" />
            <asp:MultiView ID="MultiView2" runat="server">
                <asp:View ID="View3" runat="server">
                    <asp:Label ID="lblgroup" runat="server" Text="Supplier group:" />
                    <asp:DropDownList ID="ddlgroup" runat="server" DataSourceID="Objgroup" DataTextField="GroupName"
                        DataValueField="GroupID" AutoPostBack="true" OnDataBound="ddlgroup_DataBound"
                        OnSelectedIndexChanged="ddlgroup_SelectedIndexChanged" />
                    <asp:ObjectDataSource ID="Objgroup" runat="server" TypeName="BusinessLogic.ReportCenter.QualityEvaluationReportBLL"
                        SelectMethod="GetSupplierGroups" />
                    <asp:Label ID="lblsuppliername" runat="server" Text="Supplier:" />
                    <asp:DropDownList ID="ddlsupname" runat="server" DataSourceID="Objsupplierbygroup" DataTextField="CompanyName"
                        DataValueField="SupplierID" OnDataBound="ddlsupname_DataBound" />
                    <asp:ObjectDataSource ID="Objsupplierbygroup" runat="server" TypeName="BusinessLogic.ReportCenter.QualityEvaluationReportBLL"
                        SelectMethod="GetSuppliersByGroup" OnSelecting="Objsupplierbygroup_Selecting">
                        <SelectParameters>
                            <asp:ControlParameter Name="GroupID" ControlID="ddlgroup" PropertyName="SelectedValue" Type="String" />
                        </SelectParameters>
                    </asp:ObjectDataSource>
                </asp:View>
                <asp:View ID="View4" runat="server">
                    <Utility:SmartGridView ID="SmartGridView1" runat="server" AutoGenerateColumns="false" DataSourceID="Objtimes"
                        DataKeyNames="EYear,SupplierID" AllowPaging="true" PageSize="10" EmptyDataText="No data"
                        OnSelectedIndexChanged="SmartGridView1_SelectedIndexChanged" OnPageIndexChanged="SmartGridView1_PageIndexChanged">
                        <Columns>
                            <asp:BoundField DataField="SupplierID" HeaderText="Supplier ID" />
                            <asp:BoundField DataField="CompanyName" HeaderText="Supplier" />
                            <asp:BoundField DataField="EYear" HeaderText="Year" />
                            <asp:BoundField DataField="Times" HeaderText="Alerts" />
                            <asp:CommandField ShowSelectButton="true" SelectText="Months" />
                        </Columns>
                    </Utility:SmartGridView>
                </asp:View>
            </asp:MultiView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Label ID="lbllist2" runat="server" Text="Results" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server">
        <ContentTemplate>
            <asp:MultiView ID="GV" runat="server">
                <asp:View ID="vGvqualityresult" runat="server">
                    <asp:Label ID="lblMessage" runat="server" ForeColor="Red" />
                    <asp:Button ID="SendEmail" runat="server" Text="Send alert e-mail" OnClick="SendEmail_Click" CausesValidation="false" />
                    <Utility:SmartGridView ID="gvqualityresult" runat="server" AutoGenerateColumns="false" DataSourceID="ObjTest"
                        EmptyDataText="No data" OnRowDataBound="gvqualityresult_RowDataBound" OnDataBound="gvqualityresult_DataBound"
                        OnSelectedIndexChanged="gvqualityresult_SelectedIndexChanged">
                        <Columns>
                            <asp:TemplateField HeaderText="Supplier ID">
                                <ItemTemplate><asp:Label ID="SupplierID" runat="server" Text='<%# Eval("SupplierID") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Supplier">
                                <ItemTemplate><asp:Label ID="LblSupplierName" runat="server" Text='<%# Eval("CompanyName") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Year">
                                <ItemTemplate><asp:Label ID="EYear" runat="server" Text='<%# Eval("EYear") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Month">
                                <ItemTemplate><asp:Label ID="EMonth" runat="server" Text='<%# Eval("EMonth") %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:HyperLinkField HeaderText="Lot Qualified Rate" DataTextField="BatchScore" Target="_blank"
                                DataNavigateUrlFields="SupplierID,EYear,EMonth,BatchScore"
                                DataNavigateUrlFormatString="~/ReportCenter/QualityEvaluateAttachment.aspx?SupplierID={0}&Year={1}&Month={2}&BatchScore={3}" />
                            <asp:HyperLinkField HeaderText="0-Hour Defect" DataTextField="PPMScore" Target="_blank"
                                DataNavigateUrlFields="SupplierID,EYear,EMonth,PPMScore"
                                DataNavigateUrlFormatString="~/ReportCenter/QualityEvaluateAttachment.aspx?SupplierID={0}&Year={1}&Month={2}&PPMScore={3}" />
                            <asp:HyperLinkField HeaderText="Audit Failure Rate" DataTextField="SampleScore" Target="_blank"
                                DataNavigateUrlFields="SupplierID,EYear,EMonth,SampleScore"
                                DataNavigateUrlFormatString="~/ReportCenter/QualityEvaluateAttachment.aspx?SupplierID={0}&Year={1}&Month={2}&SampleScore={3}" />
                            <asp:HyperLinkField HeaderText="Block Rate" DataTextField="FreezeScore" Target="_blank"
                                DataNavigateUrlFields="SupplierID,EYear,EMonth,FreezeScore"
                                DataNavigateUrlFormatString="~/ReportCenter/QualityEvaluateAttachment.aspx?SupplierID={0}&Year={1}&Month={2}&FreezeScore={3}" />
                            <asp:HyperLinkField HeaderText="Production Stop Time" DataTextField="StoppedScore" Target="_blank"
                                DataNavigateUrlFields="SupplierID,EYear,EMonth,StoppedScore"
                                DataNavigateUrlFormatString="~/ReportCenter/QualityEvaluateAttachment.aspx?SupplierID={0}&Year={1}&Month={2}&StoppedScore={3}" />
                            <asp:BoundField DataField="TotalScore" HeaderText="Total" />
                            <asp:TemplateField HeaderText="Alert">
                                <ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:CommandField ShowSelectButton="true" SelectText="Defect items" />
                            <asp:HyperLinkField Text="Detail" Target="_blank" DataNavigateUrlFields="SupplierID,EYear,EMonth"
                                DataNavigateUrlFormatString="~/ReportCenter/HistoryDetail.aspx?SupplierID={0}&Year={1}&Month={2}" />
                        </Columns>
                    </Utility:SmartGridView>
                    <asp:Button ID="btngenerate" runat="server" Text="Generate report" OnClick="btngenerate_Click" CausesValidation="false" />
                </asp:View>
                <asp:View ID="vGvSummation" runat="server">
                    <Utility:SmartGridView ID="GvSummation" runat="server" AutoGenerateColumns="false" DataSourceID="ObjSummation"
                        EmptyDataText="No data" OnRowDataBound="GvSummation_RowDataBound">
                        <Columns>
                            <asp:BoundField DataField="SupplierID" HeaderText="Supplier ID" />
                            <asp:BoundField DataField="CompanyName" HeaderText="Supplier" />
                            <asp:BoundField DataField="Months" HeaderText="Months evaluated" />
                            <asp:BoundField DataField="Alerts" HeaderText="Alerts" />
                            <asp:BoundField DataField="BatchScore" HeaderText="Lot Qualified Rate" DataFormatString="{0:0.##}" />
                            <asp:BoundField DataField="PPMScore" HeaderText="0-Hour Defect" DataFormatString="{0:0.##}" />
                            <asp:BoundField DataField="SampleScore" HeaderText="Audit Failure Rate" DataFormatString="{0:0.##}" />
                            <asp:BoundField DataField="FreezeScore" HeaderText="Block Rate" DataFormatString="{0:0.##}" />
                            <asp:BoundField DataField="StoppedScore" HeaderText="Production Stop Time" DataFormatString="{0:0.##}" />
                            <asp:BoundField DataField="TotalScore" HeaderText="Total" DataFormatString="{0:0.##}" />
                        </Columns>
                    </Utility:SmartGridView>
                    <asp:ObjectDataSource ID="ObjSummation" runat="server" TypeName="BusinessLogic.ReportCenter.QualityEvaluationReportBLL"
                        SelectMethod="GetSummation" OnSelecting="ObjSummation_Selecting">
                        <SelectParameters>
                            <asp:Parameter Name="YearF" Type="Int32" />
                            <asp:Parameter Name="MonthF" Type="Int32" />
                            <asp:Parameter Name="YearT" Type="Int32" />
                            <asp:Parameter Name="MonthT" Type="Int32" />
                            <asp:Parameter Name="Count" Type="Int32" />
                            <asp:Parameter Name="SGroupID" />
                            <asp:Parameter Name="SupplierID" Type="String" />
                        </SelectParameters>
                    </asp:ObjectDataSource>
                </asp:View>
            </asp:MultiView>
            <asp:Button ID="Button1" runat="server" Text="Clear selection" OnClick="Button1_Click" CausesValidation="false" />
            <asp:ObjectDataSource ID="Objtimes" runat="server" TypeName="BusinessLogic.ReportCenter.QualityEvaluationReportBLL"
                SelectMethod="GetAlertFrequency" OnSelecting="Objtimes_Selecting">
                <SelectParameters>
                    <asp:Parameter Name="Type" Type="Int32" />
                    <asp:Parameter Name="EYear" Type="Int32" />
                </SelectParameters>
            </asp:ObjectDataSource>
            <asp:ObjectDataSource ID="ObjTest" runat="server" TypeName="BusinessLogic.ReportCenter.QualityEvaluationReportBLL"
                SelectMethod="GetQualityResult" OnSelecting="ObjTest_Selecting">
                <SelectParameters>
                    <asp:Parameter Name="SupplierID" Type="String" />
                    <asp:Parameter Name="EYear" Type="Int32" />
                    <asp:Parameter Name="EMonth" Type="Int32" />
                    <asp:Parameter Name="SGroupID" />
                    <asp:Parameter Name="MinScore" Type="Int32" />
                    <asp:Parameter Name="MaxScore" Type="Int32" />
                </SelectParameters>
            </asp:ObjectDataSource>
            <CR:CrystalReportViewer ID="CrystalReportViewer1" runat="server" AutoDataBind="true" DisplayGroupTree="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Label ID="lblql" runat="server" Text="Defect items of the selected supplier" />
    <asp:UpdatePanel ID="upllp" runat="server">
        <ContentTemplate>
            <Utility:SmartGridView ID="gvQualityList" runat="server" AutoGenerateColumns="false"
                OnRowDataBound="gvQualityList_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="no" HeaderStyle-CssClass="hidecol" ItemStyle-CssClass="hidecol" />
                    <asp:BoundField DataField="EvaluationItem" HeaderText="Item" />
                    <asp:BoundField DataField="Defect_Description" HeaderText="Defect description" />
                    <asp:BoundField DataField="Cause" HeaderText="Cause" />
                    <asp:BoundField DataField="Action" HeaderText="Action" />
                    <asp:BoundField DataField="Comments" HeaderText="Comments" />
                    <asp:TemplateField HeaderText="Picture">
                        <ItemTemplate>
                            <asp:Image ID="Image1" runat="server" Width="80px"
                                ImageUrl='<%# "~/ReportCenter/ImageHandler.ashx?no=" + Eval("no") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </Utility:SmartGridView>
            <asp:HiddenField ID="hidIsKong" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <br />
    <asp:Label ID="lblCrystalReports" runat="server" Text="Export defect items" Font-Bold="true" />
    <br />
    <asp:Label ID="lbl1Res" runat="server" Text="Supplier, year, month and file type:" />
    <asp:DropDownList ID="ddlBySupplier" runat="server" OnDataBound="ddlBySupplier_DataBound" />
    <asp:DropDownList ID="ddlByYear" runat="server" OnDataBound="ddlByYear_DataBound" />
    <asp:DropDownList ID="ddlByMonth" runat="server" OnDataBound="ddlByMonth_DataBound" />
    <asp:DropDownList ID="ddlType" runat="server">
        <asp:ListItem Value="0">Excel</asp:ListItem>
        <asp:ListItem Value="1">PDF</asp:ListItem>
        <asp:ListItem Value="2">View</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" CausesValidation="false" />
    <asp:Label ID="Label3" runat="server" Text="(View shows the report below.)" />
    <CR:CrystalReportViewer ID="CrystalReportViewer2" runat="server" AutoDataBind="true" DisplayGroupTree="false" />
</asp:Content>

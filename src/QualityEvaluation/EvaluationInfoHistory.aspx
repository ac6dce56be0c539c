<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="EvaluationInfoHistory.cs"
    Inherits="SE.QualityEvaluation.EvaluationInfoHistory" Title="Evaluation History" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="uplDelMessage" runat="server">
        <ContentTemplate>
            <asp:Label ID="lblYear" runat="server" Text="Search:" />
            <asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal" AutoPostBack="true"
                OnSelectedIndexChanged="RadioButtonList1_SelectedIndexChanged">
                <asp:ListItem Value="Month(月度)" Selected="True">Month(月度)</asp:ListItem>
                <asp:ListItem Value="Summation(汇总)">Summation(汇总)</asp:ListItem>
            </asp:RadioButtonList>
            <asp:MultiView ID="MultiView1" runat="server">
                <asp:View ID="monthview" runat="server">
                    Year <asp:DropDownList ID="ddlYear" runat="server" />
                    Month <asp:DropDownList ID="ddlMonth" runat="server">
                        <asp:ListItem>All</asp:ListItem>
                        <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
                        <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem>
                        <asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem>
                        <asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem>
                    </asp:DropDownList>
                </asp:View>
                <asp:View ID="sumview" runat="server">
                    <asp:Label ID="lblFrom" runat="server" Text="From" />
                    <asp:DropDownList ID="ddlFromYear" runat="server" />
                    <asp:DropDownList ID="ddlFromMonth" runat="server">
                        <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
                        <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem>
                        <asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem>
                        <asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem>
                    </asp:DropDownList>
                    <asp:Label ID="lblTo" runat="server" Text="To" />
                    <asp:DropDownList ID="ddlToYear" runat="server" />
                    <asp:DropDownList ID="ddlToMonth" runat="server">
                        <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
                        <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem>
                        <asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem>
                        <asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem Selected="True">12</asp:ListItem>
                    </asp:DropDownList>
                </asp:View>
            </asp:MultiView>
            <asp:Label ID="lblGroup" runat="server" Text="Group (cake picture):" />
            <asp:DropDownList ID="ddlGroup" runat="server" DataSourceID="sdsGroup" DataTextField="GroupName" DataValueField="GroupID"
                AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged">
                <asp:ListItem Value="">--</asp:ListItem>
            </asp:DropDownList>
            <asp:SqlDataSource ID="sdsGroup" runat="server" ConnectionString="<%$ ConnectionStrings:SEDBConnectionString %>"
                SelectCommand="SELECT GroupID, GroupName FROM S_SupplierGroup ORDER BY GroupName" />
            <asp:Label ID="lblSupplier" runat="server" Text="Supplier:" />
            <asp:DropDownList ID="ddlSupplier" runat="server" DataSourceID="sdsSupplier" DataTextField="CompanyName" DataValueField="SupplierID"
                AppendDataBoundItems="true">
                <asp:ListItem Value="All">All</asp:ListItem>
            </asp:DropDownList>
            <asp:SqlDataSource ID="sdsSupplier" runat="server" ConnectionString="<%$ ConnectionStrings:SEDBConnectionString %>"
                SelectCommand="SELECT SupplierID, CompanyName FROM S_SupplierInfo ORDER BY CompanyName" />
            <asp:ImageButton ID="imgSearch" runat="server" AlternateText="Search" ImageUrl="~/Images/search.gif" OnClick="imgSearch_Click" />
            <asp:Label ID="lblDelMessage" runat="server" ForeColor="Red" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <Utility:SmartGridView ID="SmartGridView1" runat="server" AutoGenerateColumns="false" DataSourceID="SqlDataSource1"
                DataKeyNames="SupplierID,EYear,EMonth" OnSelectedIndexChanged="SmartGridView1_SelectedIndexChanged" EmptyDataText="No evaluation found.">
                <Columns>
                    <asp:CommandField ShowSelectButton="true" SelectText="Details" />
                    <asp:BoundField DataField="SupplierID" HeaderText="Supplier ID" />
                    <asp:BoundField DataField="CompanyName" HeaderText="Company Name" />
                    <asp:BoundField DataField="EYear" HeaderText="Year" />
                    <asp:BoundField DataField="EMonth" HeaderText="Month" />
                    <asp:BoundField DataField="BatchScore" HeaderText="Lot Qualified Rate" />
                    <asp:BoundField DataField="PPMScore" HeaderText="0-Hour Defect" />
                    <asp:BoundField DataField="SampleScore" HeaderText="Audit Failure Rate" />
                    <asp:BoundField DataField="FreezeScore" HeaderText="Block Rate" />
                    <asp:BoundField DataField="StoppedScore" HeaderText="Production Stop Time" />
                    <asp:BoundField DataField="TotalScore" HeaderText="Total" />
                </Columns>
                <SelectedRowStyle BackColor="#FFFFCC" />
            </Utility:SmartGridView>
            <asp:HiddenField ID="hdSupplierID" runat="server" />
            <asp:HiddenField ID="hdTotalScore" runat="server" />
            <asp:HiddenField ID="hdEYear" runat="server" />
            <asp:HiddenField ID="hdEMonth" runat="server" />
            <%-- Month: the period of the month view ("All" for any); Summation: the range of the summation view. --%>
            <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:SEDBConnectionString %>"
                OnSelecting="SqlDataSource1_Selecting"
                SelectCommand="SELECT q.SupplierID, s.CompanyName, q.EYear, q.EMonth, q.BatchScore, q.PPMScore, q.SampleScore, q.FreezeScore, q.StoppedScore, q.TotalScore
                    FROM S_QualityEvaluate q INNER JOIN S_SupplierInfo s ON s.SnID = q.SnID
                    WHERE (@SupplierID = 'All' OR q.SupplierID = @SupplierID) AND @TotalScore >= q.TotalScore
                    AND ((@Mode = 0 AND (@EYear = 'All' OR CAST(q.EYear AS VARCHAR(4)) = @EYear) AND (@EMonth = 'All' OR CAST(q.EMonth AS VARCHAR(2)) = @EMonth))
                      OR (@Mode = 1 AND q.EYear * 100 + q.EMonth BETWEEN @FromYear * 100 + @FromMonth AND @ToYear * 100 + @ToMonth))
                    ORDER BY q.EYear DESC, q.EMonth DESC, s.CompanyName">
                <SelectParameters>
                    <asp:ControlParameter Name="SupplierID" ControlID="hdSupplierID" PropertyName="Value" Type="String" />
                    <asp:ControlParameter Name="TotalScore" ControlID="hdTotalScore" PropertyName="Value" Type="Int32" />
                    <asp:ControlParameter Name="Mode" ControlID="RadioButtonList1" PropertyName="SelectedIndex" Type="Int32" />
                    <asp:ControlParameter Name="EYear" ControlID="hdEYear" PropertyName="Value" Type="String" />
                    <asp:ControlParameter Name="EMonth" ControlID="hdEMonth" PropertyName="Value" Type="String" />
                    <asp:ControlParameter Name="FromYear" ControlID="ddlFromYear" PropertyName="SelectedValue" Type="Int32" />
                    <asp:ControlParameter Name="FromMonth" ControlID="ddlFromMonth" PropertyName="SelectedValue" Type="Int32" />
                    <asp:ControlParameter Name="ToYear" ControlID="ddlToYear" PropertyName="SelectedValue" Type="Int32" />
                    <asp:ControlParameter Name="ToMonth" ControlID="ddlToMonth" PropertyName="SelectedValue" Type="Int32" />
                </SelectParameters>
            </asp:SqlDataSource>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server">
        <ContentTemplate>
            <asp:FormView ID="FormView1" runat="server" DataSourceID="SqlDataSource2" OnDataBound="FormView1_DataBound">
                <ItemTemplate>
                    <table>
                        <tr><td>Supplier</td><td><%# Eval("SupplierID") %> <%# Eval("CompanyName") %></td></tr>
                        <tr><td>Period</td><td><%# Eval("EYear") %>.<%# Eval("EMonth") %></td></tr>
                        <tr><td>Lot Qualified Rate (QZ1)</td><td><%# Eval("QualifiedBatch") %> / <%# Eval("TotalBatch") %> = <%# Eval("QualifiedRate") %> %</td><td><%# Eval("BatchScore") %></td></tr>
                        <tr><td>0-Hour Defect</td><td><%# Eval("ZeroHourDefect") %> PPM</td><td><%# Eval("PPMScore") %></td></tr>
                        <tr><td>Audit Failure Rate</td><td><%# Eval("SampleDefect") %> / <%# Eval("SampleCount") %> = <%# Eval("SampleRate") %> %</td><td><%# Eval("SampleScore") %></td></tr>
                        <tr><td>Block Rate</td><td><%# Eval("FreezeQty") %> / <%# Eval("OutputQty") %> = <%# Eval("FreezeRate") %> %</td><td><%# Eval("FreezeScore") %></td></tr>
                        <tr><td>Production Stop Time</td><td><%# Eval("StoppedMinutes") %> min</td><td><%# Eval("StoppedScore") %></td></tr>
                        <tr><td>Total</td><td></td><td><%# Eval("TotalScore") %></td></tr>
                        <tr><td>Evaluated by</td><td><%# Eval("Evaluator") %>
                            <asp:Label ID="EvaluateTimeLabel" runat="server" Text='<%# Eval("EvaluateTime") %>' /></td></tr>
                    </table>
                </ItemTemplate>
            </asp:FormView>
            <asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:SEDBConnectionString %>"
                SelectCommand="SELECT q.*, s.CompanyName FROM S_QualityEvaluate q INNER JOIN S_SupplierInfo s ON s.SnID = q.SnID
                    WHERE q.SupplierID = @SupplierID AND CAST(q.EYear AS VARCHAR(4)) = @EYear AND CAST(q.EMonth AS VARCHAR(2)) = @EMonth">
                <SelectParameters>
                    <asp:ControlParameter Name="SupplierID" ControlID="hdSupplierID" PropertyName="Value" Type="String" />
                    <asp:ControlParameter Name="EYear" ControlID="hdEYear" PropertyName="Value" Type="String" />
                    <asp:ControlParameter Name="EMonth" ControlID="hdEMonth" PropertyName="Value" Type="String" />
                </SelectParameters>
            </asp:SqlDataSource>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

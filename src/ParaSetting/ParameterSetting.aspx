<%@ Page Title="Parameter Setting" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true"
    CodeBehind="ParameterSetting.aspx.cs" Inherits="SE.ParaSetting.ParameterSetting" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        // Called when either day box changes: the notice is sent from the begin day up to the day before the
        // alert day, so an alert day not after the begin day leaves no notice window.
        function textchange() {
            var begin = document.getElementById('<%= Txt2.ClientID %>').value;
            var alert = document.getElementById('<%= Txt4.ClientID %>').value;
            var message = document.getElementById('<%= lblmesalert.ClientID %>');
            if (begin != '' && alert != '' && parseInt(alert, 10) <= parseInt(begin, 10)) {
                message.innerHTML = 'The alert day should be later than the notice begin day.';
            } else {
                message.innerHTML = '';
            }
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblcontent" runat="server" Text="Settings" Font-Bold="true"></asp:Label>
    &gt;
    <asp:Label ID="lbllist" runat="server" Text="Parameters"></asp:Label>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <table>
                <tr>
                    <td>Target PPM:</td>
                    <td>
                        <asp:TextBox ID="Txt1" runat="server"></asp:TextBox>
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="Txt1"
                            ErrorMessage="Target PPM is required" Display="Dynamic"></asp:RequiredFieldValidator>
                        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="Txt1" Operator="DataTypeCheck"
                            Type="Double" ErrorMessage="Target PPM must be a number" Display="Dynamic"></asp:CompareValidator>
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblbegindate" runat="server" Text="Notice begin day:"></asp:Label></td>
                    <td>
                        <asp:TextBox ID="Txt2" runat="server"></asp:TextBox>
                        <asp:Label ID="lblbegindatei" runat="server" Text="(day of the month, 1-31)"></asp:Label>
                        <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="Txt2" Type="Integer"
                            MinimumValue="1" MaximumValue="31" ErrorMessage="The notice begin day is between 1 and 31"
                            Display="Dynamic"></asp:RangeValidator>
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Txt2"
                            ErrorMessage="The notice begin day is required" Display="Dynamic"></asp:RequiredFieldValidator>
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblalertdate" runat="server" Text="Alert day:"></asp:Label></td>
                    <td>
                        <asp:TextBox ID="Txt4" runat="server"></asp:TextBox>
                        <asp:Label ID="lblalertdatei" runat="server" Text="(day of the month, 1-31)"></asp:Label>
                        <asp:Label ID="lblmesalert" runat="server" ForeColor="Red"></asp:Label>
                        <asp:RangeValidator ID="RangeValidator4" runat="server" ControlToValidate="Txt4" Type="Integer"
                            MinimumValue="1" MaximumValue="31" ErrorMessage="The alert day is between 1 and 31"
                            Display="Dynamic"></asp:RangeValidator>
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="Txt4"
                            ErrorMessage="The alert day is required" Display="Dynamic"></asp:RequiredFieldValidator>
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblalertscore" runat="server" Text="Alert score:"></asp:Label></td>
                    <td>
                        <asp:TextBox ID="txtscroe" runat="server"></asp:TextBox>
                        <asp:Label ID="lblalertscorei" runat="server" Text="(0-100)"></asp:Label>
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtscroe"
                            ErrorMessage="The alert score is required" Display="Dynamic"></asp:RequiredFieldValidator>
                        <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtscroe" Type="Integer"
                            MinimumValue="0" MaximumValue="100" ErrorMessage="The alert score is between 0 and 100"
                            Display="Dynamic"></asp:RangeValidator>
                    </td>
                </tr>
            </table>
            <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender3" runat="server" TargetControlID="RangeValidator2" />
            <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender4" runat="server" TargetControlID="RequiredFieldValidator2" />
            <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender7" runat="server" TargetControlID="RangeValidator4" />
            <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender8" runat="server" TargetControlID="RequiredFieldValidator4" />
            <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender1" runat="server" TargetControlID="RequiredFieldValidator1" />
            <cc1:ValidatorCalloutExtender ID="ValidatorCalloutExtender2" runat="server" TargetControlID="RangeValidator1" />
            <asp:Button ID="btnset" runat="server" Text="Save" OnClick="btnset_Click" />
            <asp:Label ID="lblmessetting" runat="server" ForeColor="Red"></asp:Label>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

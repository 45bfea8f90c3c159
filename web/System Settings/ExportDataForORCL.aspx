<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_ExportDataForORCL" MasterPageFile="~/TimeCheck.master" EnableEventValidation="false" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/ExportData.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblHeader_ExportData" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <div id="myModal" style="display:none"><iframe id="iframePopup" runat="server" width="100%" height="500"></iframe></div>
  <p><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
  <p><asp:Label ID="lblCompany" runat="server" /> * <asp:DropDownList ID="ddlCompany" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddlCompany_SelectedIndexChanged"><asp:ListItem Value="-Select-">-Select-</asp:ListItem></asp:DropDownList>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddlCompany" InitialValue="-Select-" Display="None" ValidationGroup="Export" /></p>
  <p><asp:Label ID="lblDuration" runat="server" /> * <asp:DropDownList ID="ddlDuration" runat="server"><asp:ListItem Value="-Select-">-Select-</asp:ListItem></asp:DropDownList>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="ddlDuration" InitialValue="-Select-" Display="None" ValidationGroup="Export" /></p>
  <p><asp:Label ID="lblOption" runat="server" /> <asp:RadioButtonList ID="rbOption" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbOption_SelectedIndexChanged">
    <asp:ListItem Value="All" Selected="True" /><asp:ListItem Value="OT" /><asp:ListItem Value="Attendance" /><asp:ListItem Value="Leave">Leave</asp:ListItem></asp:RadioButtonList>
    <asp:HiddenField ID="hdnSelectedOption" runat="server" /></p>
  <p><asp:Label ID="lblDataType" runat="server" /> <asp:RadioButtonList ID="rblMonthDateWise" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblMonthDateWise_SelectedIndexChanged">
    <asp:ListItem Value="S" Selected="True" /><asp:ListItem Value="D" /></asp:RadioButtonList>
    <asp:HiddenField ID="hdnSelectedDataType" runat="server" /></p>
  <p><asp:Label ID="lblConfiguration" runat="server" /> <asp:LinkButton ID="lnkCustomFields" runat="server" OnClientClick="return OpenCustomFields('ExportData_FieldName.aspx');" />
    <a href="../Transactions/ExportData/FTPConfigurationForORCL.aspx" onclick="window.open(this.href, 'FTPConfiguration', 'width=500,height=300'); return false;">FTP</a></p>
  <p><asp:RadioButton ID="rbExportToXLS" runat="server" GroupName="ExportType" Checked="true" /> <asp:RadioButton ID="rbExportToCSV" runat="server" GroupName="ExportType" /> <asp:RadioButton ID="rbExportToXML" runat="server" GroupName="ExportType" /></p>
  <p>FTP <asp:RadioButton ID="rbFTPYes" runat="server" GroupName="FTP" Text="Yes" /> <asp:RadioButton ID="rbFTPNo" runat="server" GroupName="FTP" Text="No" Checked="true" /></p>
  <input type="hidden" id="hdn_SelectedFieldNames" runat="server" />
  <table><tr>
    <td><asp:Label ID="lbl_FieldList" runat="server" /><br /><asp:ListBox ID="lst_PayrollFieldList" runat="server" SelectionMode="Multiple" Rows="12" /></td>
    <td><asp:ImageButton ID="btn_AddAll" runat="server" AlternateText="&gt;&gt;" OnClientClick="return MoveItems('addall');" /><br />
      <asp:ImageButton ID="btn_Add" runat="server" AlternateText="&gt;" OnClientClick="return MoveItems('add');" /><br />
      <asp:ImageButton ID="btn_Remove" runat="server" AlternateText="&lt;" OnClientClick="return MoveItems('remove');" /><br />
      <asp:ImageButton ID="btn_RemoveAll" runat="server" AlternateText="&lt;&lt;" OnClientClick="return MoveItems('removeall');" /></td>
    <td><asp:Label ID="lbl_SelectedFieldList" runat="server" /><br /><asp:ListBox ID="lst_PayrollSelectedFieldList" runat="server" SelectionMode="Multiple" Rows="12" /></td>
  </tr></table>
  <asp:LinkButton ID="btn_Export" runat="server" OnClick="btn_Export_Click" OnClientClick="return ExportCheck();" ValidationGroup="Export" />
</asp:Content>

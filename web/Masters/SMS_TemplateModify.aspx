<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_SMS_TemplateModify" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Sms.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <div id="divReport" style="display:none"><asp:Label ID="lbl_ReportName" runat="server" /><iframe id="iframeReport" runat="server"></iframe></div>
  <div id="divReceivers" style="display:none"><asp:Label ID="lblreceivershdr" runat="server" /><iframe id="iframe1" runat="server"></iframe></div>
  <asp:HiddenField ID="hdnFilters" runat="server" />
  <asp:HiddenField ID="hdnReportType" runat="server" />
  <asp:HiddenField ID="hdnCompanyId" runat="server" />
  <p><asp:Label ID="lblTemplatename" runat="server" /> <asp:TextBox ID="txtTemplateName" runat="server" ReadOnly="true" />
    <asp:LinkButton ID="lnkbtnChooseFilter" runat="server" OnClick="btnChooseFilters_Click" /></p>
  <p><asp:Label ID="lblReceivers" runat="server" /> * <asp:TextBox ID="txtReceivers" runat="server" MaxLength="1000" />
    <asp:LinkButton ID="btn_AddReceivers" runat="server" /></p>
  <div id="lateEntry" runat="server" style="display:none"><asp:Label ID="lbllateNotifcation" runat="server" /> <asp:TextBox ID="txtlateNotification" runat="server" MaxLength="20" />
    <asp:Label ID="lbllateNotification1" runat="server" style="display:none" /></div>
  <div id="ContinuousAbsent" runat="server" style="display:none"><asp:Label ID="lblContinuousabsent" runat="server" /> <asp:TextBox ID="txtContinuousabsent" runat="server" MaxLength="4" />
    <asp:Label ID="lblDays" runat="server" /></div>
  <div id="Continuous_lateEntry" runat="server" style="display:none"><asp:Label ID="lblContinuousLateEntry" runat="server" /> <asp:TextBox ID="txtContinuousLateEntry" runat="server" MaxLength="20" />
    <asp:Label ID="lblContinuousLateEntry1" runat="server" /></div>
  <div id="LessHours" runat="server" style="display:none"><asp:Label ID="lbllessHoursLimit" runat="server" /> <asp:TextBox ID="txtlessHoursLimit" runat="server" MaxLength="20" /></div>
  <div id="EmployeeNotification" runat="server" style="display:none"><asp:Label ID="lblEmployeeNotification" runat="server" />
    <asp:RadioButtonList ID="rbtnEmployeeNotification" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList></div>
  <p><asp:Label ID="lblMessage" runat="server" /> * <asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" MaxLength="1000" /></p>
  <p><asp:Label ID="lblTags" runat="server" /> <asp:TextBox ID="txtTags" runat="server" MaxLength="500" />
    <asp:DropDownList ID="ddlTags" runat="server" onchange="SmsInsertTag(this)" /></p>
  <p><asp:Label ID="lblSample" runat="server" /> <asp:Label ID="lblSampleData" runat="server" /></p>
  <asp:LinkButton ID="smsbtn_save" runat="server" OnClick="btn_save_Click" OnClientClick="return SmsTemplateCheck();" />
  <asp:LinkButton ID="smsbtnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/TimeCheck.master" %>
<%-- The e-mail page that the e-mail schedule list goes back to (its own class is not among the parts): links to the schedules and the mail and SMS configuration. --%>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <p><a href="TA_UI_EmailScheduleList.aspx">E-mail schedules</a></p>
  <p><a href="../System Settings/SystemSetting_MailConfiguration.aspx">Mail configuration</a></p>
  <p><a href="SMS_Configuration.aspx">SMS configuration</a></p>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/TimeCheck.master" %>
<%-- The licence page that the licence information, request and update pages go back to (its own class is not among the parts): links to the three. --%>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <p><a href="SystemSetting_ViewLicenseInfo.aspx">Licence information</a></p>
  <p><a href="SystemSetting_LicenseRequest.aspx">Licence request</a></p>
  <p><a href="SystemSetting_LicenseUpdater.aspx">Licence update</a></p>
</asp:Content>

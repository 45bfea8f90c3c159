<%@ Page Language="C#" AutoEventWireup="true" Inherits="LicenseUpdater" %>
<%@ Register Src="~/TA_uc_HeaderMain.ascx" TagPrefix="uc" TagName="HeaderMain" %>
<%@ Register Src="~/TA_uc_FooterMain.ascx" TagPrefix="uc" TagName="FooterMain" %>
<%@ Register Src="~/TA_uc_MainMenuMain.ascx" TagPrefix="uc" TagName="MainMenuMain" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Licence</title></head>
<body>
<form id="form1" runat="server">
  <uc:HeaderMain ID="TA_uc_Header1" runat="server" />
  <uc:MainMenuMain ID="TA_uc_MainMenuMain1" runat="server" />
  <h3><asp:Label ID="lblHeader" runat="server" Text="License Updation" /></h3>
  <asp:Button ID="btnLicenseUpdation" runat="server" Text="Update License" OnClick="btnLicenseUpdation_Click" />
  <asp:Label ID="lblMsg" runat="server" />
  <uc:FooterMain ID="TA_uc_Footer1" runat="server" />
</form>
</body>
</html>

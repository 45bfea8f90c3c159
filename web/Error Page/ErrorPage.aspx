<%@ Page Language="C#" AutoEventWireup="true" Inherits="Error_Page_ErrorPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Error</title></head>
<body>
<form id="form1" runat="server">
  <h1>An error occurred</h1>
  <table>
    <tr><td><asp:Label ID="lblDate" runat="server" Text="Date" /></td><td><asp:Label ID="lblDateText" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblReportFrom" runat="server" Text="Reported from" /></td><td><asp:Label ID="lblReportFromText" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblVersion" runat="server" Text="Version" /></td><td><asp:Label ID="lblVersionText" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblTrackingPlatform" runat="server" Text="Browser" /></td><td><asp:Label ID="lblTrackingPlatformText" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblBugCount" runat="server" Text="Bug" /></td><td><asp:LinkButton ID="lnkBugHistoryText" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblPageName" runat="server" Text="Page" /></td><td><asp:Label ID="lblPageNameText" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblException" runat="server" Text="Error" /></td><td><asp:LinkButton ID="lnkErrorText" runat="server" /></td></tr>
  </table>
  <asp:Button ID="btnSendMail" runat="server" Text="Send" OnClick="btnSendMail_Click" />
  <asp:LinkButton ID="btnHome" runat="server" Text="Home" OnClick="btnHome_Click" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterTransportationRouteView" %>
<!DOCTYPE html>
<html id="htmlTransRouter" runat="server">
<head id="Head1" runat="server">
<title>Route</title>
<link id="stylebootstrap" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefontawesome" runat="server" rel="stylesheet" type="text/css" />
<link id="styleAdminLTE" runat="server" rel="stylesheet" type="text/css" />
<link id="stylecustom" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefonts" runat="server" rel="stylesheet" type="text/css" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_HeaderTransportationRoute" runat="server" /></h3>
  <p><asp:Label ID="lbl_OrganizationLevel" runat="server" /> : <asp:Label ID="lbl_OrgLevel" runat="server" /></p>
  <p><asp:Label ID="lbl_VehicleNo1" runat="server" /> : <asp:Label ID="lbl_VehicleNo" runat="server" /></p>
  <p><asp:Label ID="lbl_RouteName" runat="server" /> : <asp:Label ID="lblRouteName" runat="server" /></p>
  <p><asp:Label ID="lbl_RouteDescription" runat="server" /> : <asp:Label ID="lblRouteDesc" runat="server" /></p>
  <p><asp:Label ID="lblDeleted" runat="server" /> <asp:Label ID="lblDeletedData" runat="server" /></p>
  <asp:Button ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:Button ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:Button ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:Button ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>

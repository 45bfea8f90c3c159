<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterTransportationVehicleView" %>
<!DOCTYPE html>
<html id="htmlTransVehicle" runat="server">
<head runat="server">
<title>Vehicle</title>
<link id="stylebootstrap" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefontawesome" runat="server" rel="stylesheet" type="text/css" />
<link id="styleAdminLTE" runat="server" rel="stylesheet" type="text/css" />
<link id="stylecustom" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefonts" runat="server" rel="stylesheet" type="text/css" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_TransportationVehicle" runat="server" /></h3>
  <p><asp:Label ID="lbl_VehicleNo" runat="server" /> : <asp:Label ID="lblVehNo" runat="server" /></p>
  <p><asp:Label ID="lbl_VehicleDescription" runat="server" /> : <asp:Label ID="lblVehDesc" runat="server" /></p>
  <p><asp:Label ID="lblDeleted" runat="server" /> <asp:Label ID="lblDeletedData" runat="server" /></p>
  <asp:LinkButton ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>

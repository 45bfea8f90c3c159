<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterTransportationMappingMain" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderTransportation" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><a href="TA_UI_MasterTransportationVehicleList.aspx"><asp:Label ID="lbl_VehicleMaster" runat="server" /></a></p>
  <p><a href="TA_UI_MasterTransportationRouteList.aspx"><asp:Label ID="lbl_RouteMaster" runat="server" /></a></p>
</asp:Content>

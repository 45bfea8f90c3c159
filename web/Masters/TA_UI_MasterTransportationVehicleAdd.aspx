<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterTransportationVehicleAdd" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_TransportationVehicle" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <p><asp:Label ID="lbl_VehicleNo" runat="server" /> *
    <asp:TextBox ID="txtVehicleNo" runat="server" MaxLength="50" />
    <asp:RequiredFieldValidator ID="ReqVehNo" runat="server" ControlToValidate="txtVehicleNo" Display="None" /></p>
  <p><asp:Label ID="lbl_VehicleDescription" runat="server" />
    <asp:TextBox ID="txtVehicleDesc" runat="server" MaxLength="250" TextMode="MultiLine" /></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValSumVehicle" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>

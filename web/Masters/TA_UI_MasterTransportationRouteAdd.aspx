<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterTransportationRouteAdd" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevel_Filter.ascx" TagName="TA_uc_OrgLevel_Filter" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderTransportationRoute" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <uc1:TA_uc_OrgLevel_Filter ID="uc_orglevel" runat="server" />
  <p><asp:Label ID="lbl_VehicleNo" runat="server" /> *
    <asp:DropDownList ID="ddl_VehicleNo" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="" /></asp:DropDownList>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_VehicleNo" Display="None" /></p>
  <p><asp:Label ID="lbl_RouteName" runat="server" /> *
    <asp:TextBox ID="txt_RouteName" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_RouteName" Display="None" /></p>
  <p><asp:Label ID="lbl_RouteDescription" runat="server" />
    <asp:TextBox ID="txtRouteDesc" runat="server" MaxLength="250" TextMode="MultiLine" /></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>

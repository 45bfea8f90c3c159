<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterTransportationMappingAdd" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <p><asp:Label ID="lbl_RouteName" runat="server" /> *
    <asp:DropDownList ID="ddl_Route" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="" /></asp:DropDownList>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_Route" Display="None" /></p>
  <p><asp:Label ID="lbl_Employees" runat="server" /> *
    <asp:CheckBoxList ID="chk_Employees" runat="server" /></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>

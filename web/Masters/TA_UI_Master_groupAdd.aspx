<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_groupAdd" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderAddGroups" runat="server" /></h3>
  <asp:Label ID="lbl_GroupName" runat="server" /> <asp:TextBox ID="txt_groupName" runat="server" MaxLength="100" />
  <asp:RequiredFieldValidator ID="Req_GroupName" runat="server" ControlToValidate="txt_groupName" Display="Dynamic" />
  <asp:Label ID="lblIndividualUser" runat="server" />
  <asp:RadioButtonList ID="rbtnIndUsers" runat="server"><asp:ListItem Value="Yes" /><asp:ListItem Value="No" Selected="True" /></asp:RadioButtonList>
  <asp:Label ID="lblSpecialRights" runat="server" /> <asp:CheckBox ID="cbSpecialRights" runat="server" />
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
</asp:Content>

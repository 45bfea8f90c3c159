<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_AttandanceCodeAdd" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_Header" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lblCompany" runat="server" AssociatedControlID="ddlCompany" />
  <asp:DropDownList ID="ddlCompany" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddlCompany" InitialValue="0" Display="Dynamic" />
  <asp:Label ID="lbl_Attandance" runat="server" AssociatedControlID="ddlAttandance" />
  <asp:DropDownList ID="ddlAttandance" runat="server"><asp:ListItem Value="0" /><asp:ListItem Value="Absent" /><asp:ListItem Value="Present" /><asp:ListItem Value="Leave" /></asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlAttandance" InitialValue="0" Display="Dynamic" />
  <asp:Label ID="lbl_AttandanceCode" runat="server" AssociatedControlID="txt_AttandanceCode" />
  <asp:TextBox ID="txt_AttandanceCode" runat="server" MaxLength="50" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_AttandanceCode" Display="Dynamic" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" CausesValidation="false" OnClick="btn_Cancel_Click" />
</asp:Content>

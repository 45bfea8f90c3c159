<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_StateAdd" MasterPageFile="~/TA_Popup_MasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderState" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_CountryName" runat="server" /> *
    <asp:DropDownList ID="ddl_Country" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_Country" InitialValue="0" Display="Dynamic" Text="*" /></p>
  <p><asp:Label ID="lbl_StateName" runat="server" /> *
    <asp:TextBox ID="txt_StateName" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_StateName" Display="Dynamic" Text="*" /></p>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
  <p><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_CityModify" MasterPageFile="~/TA_Popup_MasterPage.master" EnableEventValidation="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderCity" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_CountryName" runat="server" /> *
    <asp:DropDownList ID="ddl_Country" runat="server" AppendDataBoundItems="true" onchange="FillLookup(1, this.value, 'ddl_State'); document.getElementById('hdf_state').value = '';">
      <asp:ListItem Value="0" />
    </asp:DropDownList>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_Country" InitialValue="0" Display="Dynamic" Text="*" /></p>
  <p><asp:Label ID="lbl_StateName" runat="server" /> *
    <asp:DropDownList ID="ddl_State" runat="server" ClientIDMode="Static" AppendDataBoundItems="true" onchange="document.getElementById('hdf_state').value = this.value;">
      <asp:ListItem Value="0" />
    </asp:DropDownList>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddl_State" InitialValue="0" Display="Dynamic" Text="*" />
    <asp:HiddenField ID="hdf_state" runat="server" ClientIDMode="Static" /></p>
  <p><asp:Label ID="lbl_CityName" runat="server" /> *
    <asp:TextBox ID="txt_CityName" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_CityName" Display="Dynamic" Text="*" /></p>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
  <p><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>

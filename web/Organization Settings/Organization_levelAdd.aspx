<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_levelAdd" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblHeader" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <h4><asp:Label ID="lblFilter" runat="server" /></h4>
  <asp:Label ID="lbl_Man" runat="server" />
  <p><asp:Label ID="lblLeavelName" runat="server" /> <asp:TextBox ID="txtLevelName" runat="server" MaxLength="200" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtLevelName" Display="None" /></p>
  <asp:LinkButton ID="btnAdd" runat="server" OnClick="butAdd_Click" />
  <asp:LinkButton ID="btnCancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="vsySummary" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>

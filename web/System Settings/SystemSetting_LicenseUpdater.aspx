<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_SystemSetting_LicenseUpdater" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lblError" runat="server" />
  <h4><asp:Label ID="lblManual" runat="server" /></h4>
  <p><asp:Label ID="lblLicenseFile" runat="server" /> * <asp:FileUpload ID="fp_ImportFilePath" runat="server" />
    <asp:LinkButton ID="btnUpload" runat="server" OnClick="btnUpload_Click" />
    <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" CausesValidation="false" /></p>
  <h4><asp:Label ID="lblOnlineUpdate" runat="server" /></h4>
  <div id="trActive" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
      <asp:LinkButton ID="btnActivation" runat="server" OnClick="btnActivation_Click" />
      <asp:HiddenField ID="hdnActiveProgress" runat="server" />
      <asp:Panel ID="pnlActiveProgress" runat="server"><asp:Panel ID="pnlActiveLoading" runat="server"><asp:Label ID="Label3" runat="server" /></asp:Panel></asp:Panel>
      <ajax:ModalPopupExtender ID="popupActiveProgress" runat="server" TargetControlID="hdnActiveProgress" PopupControlID="pnlActiveProgress" />
    </ContentTemplate></asp:UpdatePanel>
  </div>
  <div id="trReActive" runat="server">
    <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
      <asp:LinkButton ID="btnReactivation" runat="server" OnClick="btnReactivation_Click" />
      <asp:HiddenField ID="hdnProgress" runat="server" />
      <asp:Panel ID="pnlProgress" runat="server"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
      <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
    </ContentTemplate></asp:UpdatePanel>
  </div>
</asp:Content>

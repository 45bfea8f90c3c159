<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_SystemSetting_LicenseRequest" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Common.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lblError" runat="server" />
  <h4><asp:Label ID="lblCompanyDetail" runat="server" /></h4>
  <p><asp:Label ID="lblName" runat="server" /> * <asp:TextBox ID="txtName" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" Display="None" /></p>
  <p><asp:Label ID="lblAddress1" runat="server" /> * <asp:TextBox ID="txtAddress1" runat="server" MaxLength="200" />
    <asp:RequiredFieldValidator ID="rfvAddress1" runat="server" ControlToValidate="txtAddress1" Display="None" /></p>
  <p><asp:Label ID="lblAddress2" runat="server" /> <asp:TextBox ID="txtAddress2" runat="server" MaxLength="200" /></p>
  <p><asp:Label ID="lblCity" runat="server" /> * <asp:TextBox ID="txtCity" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="rfvCity" runat="server" ControlToValidate="txtCity" Display="None" /></p>
  <p><asp:Label ID="lblZipCode" runat="server" /> <asp:TextBox ID="txtZipCode" runat="server" MaxLength="20" /></p>
  <p><asp:Label ID="lblState" runat="server" /> * <asp:TextBox ID="txtState" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="rfvState" runat="server" ControlToValidate="txtState" Display="None" /></p>
  <p><asp:Label ID="lblCountry" runat="server" /> *
    <asp:DropDownList ID="ddlCountry" runat="server">
      <asp:ListItem Value="0" /><asp:ListItem>India</asp:ListItem><asp:ListItem>United Arab Emirates</asp:ListItem><asp:ListItem>United Kingdom</asp:ListItem><asp:ListItem>United States</asp:ListItem>
    </asp:DropDownList>
    <asp:RequiredFieldValidator ID="rfvCountry" runat="server" ControlToValidate="ddlCountry" InitialValue="0" Display="None" /></p>
  <h4><asp:Label ID="lblCommunicationDetail" runat="server" /></h4>
  <p><asp:Label ID="lblTelephoneNo" runat="server" /> * <asp:TextBox ID="txtTelephoneNo" runat="server" MaxLength="20" />
    <asp:RequiredFieldValidator ID="rfvTelephoneno" runat="server" ControlToValidate="txtTelephoneNo" Display="None" /></p>
  <p><asp:Label ID="lblFaxNo" runat="server" /> <asp:TextBox ID="txtFaxNo" runat="server" MaxLength="20" /></p>
  <p><asp:Label ID="lblMobileNo" runat="server" /> * <asp:TextBox ID="txtMobileNo" runat="server" MaxLength="20" />
    <asp:RequiredFieldValidator ID="rfvMobileNo" runat="server" ControlToValidate="txtMobileNo" Display="None" /></p>
  <p><asp:Label ID="lblEmailId" runat="server" /> * <asp:TextBox ID="txtEmailId" runat="server" MaxLength="200" />
    <asp:RequiredFieldValidator ID="rfvEmailId" runat="server" ControlToValidate="txtEmailId" Display="None" />
    <asp:RegularExpressionValidator ID="revMailId" runat="server" ControlToValidate="txtEmailId" Display="None" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></p>
  <p><asp:Label ID="txtSecEmailID" runat="server" /> <asp:TextBox ID="txtSecondEmailId" runat="server" MaxLength="200" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtSecondEmailId" Display="None" ErrorMessage="*" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></p>
  <h4><asp:Label ID="lblLicenseDetail" runat="server" /></h4>
  <p><asp:Label ID="lblNoOfConcurrentUser" runat="server" /> * <asp:TextBox ID="txtNoOfConcurrentUser" runat="server" MaxLength="4" />
    <asp:RequiredFieldValidator ID="rfvNoOfConcurrentUser" runat="server" ControlToValidate="txtNoOfConcurrentUser" Display="None" /></p>
  <p><asp:Label ID="lblNoOfEmployee" runat="server" /> * <asp:TextBox ID="txtNoOfEmployee" runat="server" MaxLength="4" />
    <asp:RequiredFieldValidator ID="rfvNoOfEmployee" runat="server" ControlToValidate="txtNoOfEmployee" Display="None" /></p>
  <p><asp:Label ID="lblNoOfTerminal" runat="server" /> * <asp:TextBox ID="txtNoOfTerminal" runat="server" MaxLength="4" />
    <asp:RequiredFieldValidator ID="rfvNoOfTerminal" runat="server" ControlToValidate="txtNoOfTerminal" Display="None" /></p>
  <p><asp:Label ID="lblVersionType" runat="server" Text="Version" />
    <asp:DropDownList ID="ddlVersiontype" runat="server"><asp:ListItem>Enterprise</asp:ListItem><asp:ListItem>Standard</asp:ListItem><asp:ListItem>Express</asp:ListItem></asp:DropDownList></p>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <asp:LinkButton ID="btnGenerateLicenseRequest" runat="server" OnClick="btnGenerateLicenseRequest_Click" />
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" CausesValidation="false" />
  <asp:Label ID="Label1" runat="server" />
  <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
    <asp:HiddenField ID="hdnProgress" runat="server" />
    <asp:Panel ID="pnlProgress" runat="server"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
    <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>

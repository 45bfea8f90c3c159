<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_System_Branding" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblHeader_Branding" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="Label1" runat="server" Text="*" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lbl_Error" runat="server" />
  <asp:Label ID="lbl_CusLogo" runat="server" /> <asp:FileUpload ID="fp_Upload" runat="server" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="fp_Upload" Display="None" />
  <asp:HiddenField ID="hdnLogo" runat="server" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Upload_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" CausesValidation="false" />
  <a href="BrandingPreview.aspx" target="_blank">Preview</a>
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>

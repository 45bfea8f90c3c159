<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_System_ChangePassword" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblMandatory" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lbl_OldPass" runat="server" /> <asp:TextBox ID="txt_OldPassword" runat="server" TextMode="Password" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_OldPassword" Display="None" />
  <asp:Label ID="lbl_Newpass" runat="server" /> <asp:TextBox ID="txt_NewPassword" runat="server" TextMode="Password" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_NewPassword" Display="None" />
  <asp:Label ID="lbl_ConfirmPassword" runat="server" /> <asp:TextBox ID="txt_ConfirmPassword" runat="server" TextMode="Password" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_ConfirmPassword" Display="None" />
  <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txt_ConfirmPassword" ControlToCompare="txt_NewPassword" Display="None" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  <asp:Label ID="lblImportant" runat="server" /> <asp:Label ID="lblChangePassCon1" runat="server" /> <asp:Label ID="lblChangePassCon2" runat="server" /> <asp:Label ID="lblChangePassCon3" runat="server" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_LevelChildAdd" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Src="~/UserControls/TA_uc_Levels.ascx" TagName="TA_uc_Levels" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lblHead" runat="server" /></h3>
  <asp:Label ID="lbl_Man" runat="server" />
  <uc1:TA_uc_Levels ID="TA_uc_Levels1" runat="server" />
  <p><asp:Label ID="lbl_Name" runat="server" /> <asp:TextBox ID="txtLevelName" runat="server" MaxLength="200" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtLevelName" Display="None" /></p>
  <p><asp:Label ID="lbl_Description" runat="server" /> <asp:TextBox ID="txtDescription" runat="server" MaxLength="500" /></p>
  <p><asp:Label ID="lbl_City" runat="server" /> <asp:TextBox ID="txtCity" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lbl_State" runat="server" /> <asp:TextBox ID="txtState" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lbl_Country" runat="server" /> <asp:TextBox ID="txtCountry" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lbl_Zip" runat="server" /> <asp:TextBox ID="txtZip" runat="server" MaxLength="20" /></p>
  <p><asp:Label ID="lbl_Phone1" runat="server" /> <asp:TextBox ID="txtPhone1" runat="server" MaxLength="30" /></p>
  <p><asp:Label ID="lbl_Phone2" runat="server" /> <asp:TextBox ID="txtPhone2" runat="server" MaxLength="30" /></p>
  <p><asp:Label ID="lbl_Fax" runat="server" /> <asp:TextBox ID="txtFax" runat="server" MaxLength="30" /></p>
  <p><asp:Label ID="lbl_Mobile" runat="server" /> <asp:TextBox ID="txtMobile" runat="server" MaxLength="30" /></p>
  <p><asp:Label ID="lbl_Email" runat="server" /> <asp:TextBox ID="txtEmail" runat="server" MaxLength="200" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" Display="None" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></p>
  <p><asp:Label ID="lbl_WebAdd" runat="server" /> <asp:TextBox ID="txtWeb" runat="server" MaxLength="200" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtWeb" Display="None" ValidationExpression="([\w-]+://)?([\w-]+\.)+[\w-]+(/[\w- ./?%&amp;=]*)?" /></p>
  <div id="LogoIdView" runat="server"><asp:Label ID="lbl_Logo" runat="server" /> <asp:FileUpload ID="upLogo" runat="server" /></div>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>

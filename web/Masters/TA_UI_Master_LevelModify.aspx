<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_LevelModify" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblHead" runat="server" /></h3>
  <p><asp:TextBox ID="txtLevelName" runat="server" MaxLength="200" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtLevelName" Text="*" /></p>
  <p><asp:TextBox ID="txtDescription" runat="server" MaxLength="500" /></p>
  <p><asp:TextBox ID="txtCity" runat="server" MaxLength="100" /></p>
  <p><asp:TextBox ID="txtState" runat="server" MaxLength="100" /></p>
  <p><asp:TextBox ID="txtCountry" runat="server" MaxLength="100" /></p>
  <p><asp:TextBox ID="txtZip" runat="server" MaxLength="20" /></p>
  <p><asp:TextBox ID="txtPhone1" runat="server" MaxLength="30" /></p>
  <p><asp:TextBox ID="txtPhone2" runat="server" MaxLength="30" /></p>
  <p><asp:TextBox ID="txtFax" runat="server" MaxLength="30" /></p>
  <p><asp:TextBox ID="txtMobile" runat="server" MaxLength="30" /></p>
  <p><asp:TextBox ID="txtEmail" runat="server" MaxLength="200" /></p>
  <p><asp:TextBox ID="txtWeb" runat="server" MaxLength="200" /></p>
  <asp:Button ID="btn_save" runat="server" Text="Save" OnClick="btn_save_Click" />
  <asp:Button ID="btn_Delete" runat="server" Visible="false" />
  <asp:Button ID="btn_cancel" runat="server" Text="Back" OnClick="btn_cancel_Click" CausesValidation="false" />
</asp:Content>

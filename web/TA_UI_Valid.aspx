<%@ Page Language="C#" AutoEventWireup="true" Inherits="TA_UI_Valid" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Licence</title></head>
<body>
<form id="form1" runat="server">
  <img id="IMG2" runat="server" alt="" />
  <h1><asp:Label ID="lbl_Header" runat="server" Text="This copy has no licence" /></h1>
  <p>
    <asp:RadioButton ID="rbtnEnterprise" runat="server" GroupName="Edition" Text="Enterprise" Checked="true" />
    <asp:RadioButton ID="rbtnstandard" runat="server" GroupName="Edition" Text="Standard" />
    <asp:RadioButton ID="rbtnExpress" runat="server" GroupName="Edition" Text="Express" />
  </p>
  <p>
    <asp:LinkButton ID="btnContinueDemoVersion" runat="server" Text="Continue with the demo version" OnClick="btnContinueDemoVersion_Click" />
    <asp:LinkButton ID="btnLicenseRequest" runat="server" Text="Request a licence" OnClick="btnLicenseRequest_Click" CausesValidation="false" />
    <asp:LinkButton ID="btnUpdateLicense" runat="server" Text="Update the licence" OnClick="btnUpdateLicense_Click" CausesValidation="false" />
  </p>
  <p><asp:Label ID="lbl_Error" runat="server" /></p>
  <p>
    <asp:LinkButton ID="btn_Proceed" runat="server" Text="Proceed" Visible="false" OnClick="btn_Proceed_Click" />
    <asp:LinkButton ID="btn_Cancel" runat="server" Text="Cancel" OnClick="btn_Cancel_Click" CausesValidation="false" />
  </p>
  <asp:ValidationSummary ID="ValSumVehicle" runat="server" />
</form>
</body>
</html>

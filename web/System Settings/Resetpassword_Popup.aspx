<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_Resetpassword_Popup" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagPrefix="uc" TagName="OrgLevelFilter" %>
<!DOCTYPE html>
<html id="htmlResetPass" runat="server">
<head runat="server">
<title>Reset Password</title>
<link id="stylebootstrap" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefontawesome" runat="server" rel="stylesheet" type="text/css" />
<link id="styleAdminLTE" runat="server" rel="stylesheet" type="text/css" />
<link id="stylecustom" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefonts" runat="server" rel="stylesheet" type="text/css" />
<link id="styleselect2" runat="server" rel="stylesheet" type="text/css" />
<script type="text/javascript" src="../js/Common.js"></script>
<script type="text/javascript" src="../js/UserGroups.js"></script>
</head>
<body>
<form id="aspnetForm" runat="server">
  <asp:Label ID="lblFilter" runat="server" />
  <uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" />
  <asp:Label ID="lbl_Error" runat="server" />
  <asp:LinkButton ID="butGo" runat="server" OnClick="butGo_Click" />
  <div id="divShift" runat="server">
    <asp:GridView ID="grv_Shift" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="grv_Shift_PageIndexChanging" OnRowDataBound="grv_Shift_RowDataBound">
      <Columns>
        <asp:TemplateField><ItemTemplate><input type="radio" id="rdbID" runat="server" value='<%# Eval("Employee_Code_Id") %>' onclick="ResetPasswordPick(this);" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="Employee_Code_Id" />
        <asp:BoundField DataField="Employee_Name" />
      </Columns>
    </asp:GridView>
  </div>
  <asp:LinkButton ID="btn_done1" runat="server" OnClientClick="return ResetPasswordDone();" />
  <input type="hidden" id="hdnEmployeeCodeId" runat="server" />
  <input type="hidden" id="hdnTxtField" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_GroupLeavePolicy_Popup" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagName="OrgFilter" TagPrefix="uc" %>
<html id="htmlSelectpop" runat="server">
<head runat="server"><title></title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" /><link id="styleAutocomp" runat="server" rel="stylesheet" /><link id="styleselect2" runat="server" rel="stylesheet" />
  <script type="text/javascript" src="../js/Common.js"></script><script type="text/javascript" src="../js/GroupLeavePolicy.js"></script>
</head>
<body>
<form id="aspnetForm" runat="server">
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /> <asp:Label ID="lblError" runat="server" />
  <uc:OrgFilter ID="TA_uc_OrgLevel_Filter1" runat="server" />
  <p><asp:Label ID="lblLeavePolicy" runat="server" /> <asp:DropDownList ID="ddlLeavePolicy" runat="server" />
    <asp:Label ID="lblDesignation" runat="server" /> <asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" Text="-Select-" /></asp:DropDownList></p>
  <p><asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmpCodeID" runat="server" />
    <asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" />
    <asp:Button ID="butGo" runat="server" OnClick="butGo_Click" OnClientClick="return CheckPolicySelected(document.getElementById('ddlLeavePolicy'));" /></p>
  <div id="divShift" runat="server">
  <asp:GridView ID="grv_Shift" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" OnPageIndexChanging="grv_Shift_PageIndexChanging" OnRowDataBound="grv_Shift_RowDataBound">
    <Columns>
      <asp:TemplateField><HeaderTemplate><asp:CheckBox ID="checkall" runat="server" AutoPostBack="true" OnCheckedChanged="grv_CheckAll_CheckedChanged" /></HeaderTemplate>
        <ItemTemplate><asp:CheckBox ID="deletethis" runat="server" AutoPostBack="true" OnCheckedChanged="grv_Check_CheckedChanged" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_EmpId" runat="server" Text='<%# Eval("Employee_Code_Id") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Employee Name" />
      <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_EmpDateOfJoining" runat="server" Text='<%# Eval("DateOfJoining") %>' /></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  </div>
  <asp:Button ID="btn_done1" runat="server" OnClick="btn_done1_Click" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_PopUp_ShiftAllocation" EnableEventValidation="false" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagPrefix="uc" TagName="OrgLevelFilter" %>
<!DOCTYPE html>
<html id="htmlShiftAllocation" runat="server">
<head runat="server">
<title>Shift Allocation</title>
<link id="stylebootstrap" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefontawesome" runat="server" rel="stylesheet" type="text/css" />
<link id="styleAdminLTE" runat="server" rel="stylesheet" type="text/css" />
<link id="stylecustom" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefonts" runat="server" rel="stylesheet" type="text/css" />
<link id="styleselect2" runat="server" rel="stylesheet" type="text/css" />
<link id="styleAutocomp" runat="server" rel="stylesheet" type="text/css" />
<script type="text/javascript" src="../../js/Common.js"></script>
</head>
<body>
<form id="aspnetForm" runat="server">
  <asp:Label ID="lblFilter" runat="server" />
  <uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" />
  <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmpCodeID" runat="server" />
  <asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" />
  <asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AutoPostBack="true" AppendDataBoundItems="true" OnSelectedIndexChanged="ddlEmpCatagory_SelectedIndexChanged"><asp:ListItem Value="0" /></asp:DropDownList>
  <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AutoPostBack="true" AppendDataBoundItems="true" OnSelectedIndexChanged="ddlEmpType_SelectedIndexChanged"><asp:ListItem Value="0" /></asp:DropDownList>
  <asp:Label ID="lblReligion" runat="server" /> <asp:DropDownList ID="ddlReligion" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" Text="-Select-" /></asp:DropDownList>
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Button ID="butGo" runat="server" OnClick="butGo_Click" />
  <asp:Label ID="lblError" runat="server" />
  <div id="Div1" runat="server">
    <asp:GridView ID="grv_Shift" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="grv_Shift_PageIndexChanging" OnRowDataBound="grv_Shift_RowDataBound">
      <Columns>
        <asp:TemplateField>
          <HeaderTemplate><asp:CheckBox ID="checkall" runat="server" AutoPostBack="true" OnCheckedChanged="grv_CheckAll_CheckedChanged" /></HeaderTemplate>
          <ItemTemplate><asp:CheckBox ID="deletethis" runat="server" AutoPostBack="true" OnCheckedChanged="grv_Check_CheckedChanged" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_EmpId" runat="server" Text='<%# Eval("Employee_Code_Id") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="Employee Name" />
      </Columns>
    </asp:GridView>
  </div>
  <asp:Button ID="btn_done1" runat="server" OnClick="btn_done1_Click" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_PopUp_ShiftExchange" EnableEventValidation="false" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagPrefix="uc" TagName="OrgLevelFilter" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<!DOCTYPE html>
<html id="htmlSelectEmpPop" runat="server">
<head id="Head1" runat="server">
<title>Shift Exchange</title>
<link id="stylebootstrap" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefontawesome" runat="server" rel="stylesheet" type="text/css" />
<link id="styleAdminLTE" runat="server" rel="stylesheet" type="text/css" />
<link id="stylecustom" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefonts" runat="server" rel="stylesheet" type="text/css" />
<link id="styleselect2" runat="server" rel="stylesheet" type="text/css" />
<link id="styleProgressBar" runat="server" rel="stylesheet" type="text/css" />
<link id="styleAutocomp" runat="server" rel="stylesheet" type="text/css" />
<script type="text/javascript" src="../../js/Common.js"></script>
<script type="text/javascript" src="../../js/ShiftExchange.js"></script>
</head>
<body>
<form id="aspnetForm" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_Man" runat="server" />
  <uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" />
  <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /><ajax:AutoCompleteExtender ID="acEmployeeId" runat="server" TargetControlID="txtEmployeeId" />
  <asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" /><ajax:AutoCompleteExtender ID="acEmployeeName" runat="server" TargetControlID="txtEmployeeName" />
  <asp:Label ID="lblEmpCategory" runat="server" /><asp:HiddenField ID="hdnEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  <asp:Label ID="lbl_Error" runat="server" />
  <asp:LinkButton ID="butGo" runat="server" OnClick="butGo_Click" />
  <div id="divShift" runat="server">
    <asp:GridView ID="grv_Shift" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="grv_Shift_PageIndexChanging" OnRowDataBound="grv_Shift_RowDataBound">
      <Columns>
        <asp:TemplateField><ItemTemplate><input type="radio" id="rdbID" runat="server" name="rdbEmp" value='<%# Eval("Employee_Code_Id") %>' onclick="document.getElementById('hdnEmployeeCodeId').value=this.value;" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_EmpId" runat="server" Text='<%# Eval("Employee_Code_Id") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="Employee Name" />
      </Columns>
    </asp:GridView>
  </div>
  <asp:LinkButton ID="btn_done1" runat="server" OnClientClick="ShiftExchangePicked();return false;" />
  <input type="hidden" id="hdnEmployeeCodeId" runat="server" /><input type="hidden" id="hdnTxtField" runat="server" />
</form>
</body>
</html>

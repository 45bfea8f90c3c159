<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_PopUp_CompensationEntry" EnableEventValidation="false" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagPrefix="uc" TagName="OrgLevelFilter" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Compensation Entry</title>
<script type="text/javascript" src="../../js/Common.js"></script>
</head>
<body>
<form id="aspnetForm" runat="server">
  <uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" />
  <asp:HiddenField ID="hdnTxtField" runat="server" /><asp:HiddenField ID="hdnEmployeeCodeId" runat="server" />
  <asp:Button ID="butGo" runat="server" OnClick="butGo_Click" />
  <asp:Label ID="lbl_Error" runat="server" />
  <asp:GridView ID="grv_Shift" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="grv_Shift_PageIndexChanging" OnRowDataBound="grv_Shift_RowDataBound">
    <Columns>
      <asp:TemplateField><ItemTemplate><input type="radio" id="rdbID" runat="server" name="rdbEmployee" value='<%# Eval("Employee_Code_Id") %>' onclick="document.getElementById('hdnEmployeeCodeId').value=this.value" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_EmpId" runat="server" Text='<%# Eval("Employee_Code_Id") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Employee_Name" />
    </Columns>
  </asp:GridView>
  <asp:Button ID="btn_done1" runat="server" OnClientClick="if(opener){var b=opener.document.querySelector('[id$=' + document.getElementById('hdnTxtField').value + ']');if(b){b.value=document.getElementById('hdnEmployeeCodeId').value;if(b.onchange)b.onchange();}}self.close();return false;" />
</form>
</body>
</html>

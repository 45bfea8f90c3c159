<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_GetEmailIds" EnableEventValidation="false" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagPrefix="uc" TagName="OrgLevelFilter" %>
<html id="Report_htmlGetEmail" runat="server">
<head runat="server">
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" /><link id="styleselect2" runat="server" rel="stylesheet" />
  <link id="styleGrid" runat="server" rel="stylesheet" /><link id="styleAutocomp" runat="server" rel="stylesheet" />
  <script type="text/javascript" src='<%= ResolveUrl("~/js/Common.js") %>'></script>
  <script type="text/javascript" src='<%= ResolveUrl("~/js/EmailSchedule.js") %>'></script>
</head>
<body>
<form id="aspnetForm" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:Label ID="lblError" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" />
  <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
  <asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" /><ajax:AutoCompleteExtender ID="acEmployeeName" runat="server" TargetControlID="txtEmployeeName" />
  <asp:Label ID="lblEmployeeCode" runat="server" /> <asp:TextBox ID="txtEmployeeCode" runat="server" /><ajax:AutoCompleteExtender ID="acEmployeeId" runat="server" TargetControlID="txtEmployeeCode" />
  <asp:LinkButton ID="btn_Go" runat="server" OnClick="btn_Go_Click" />
  <div id="Grid" runat="server">
    <asp:GridView ID="grv_Employee" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnRowDataBound="grv_Employee_RowDataBound" OnPageIndexChanging="grv_Employee_PageIndexChanging">
      <Columns>
        <asp:TemplateField>
          <HeaderTemplate><asp:CheckBox ID="checkall" runat="server" AutoPostBack="true" OnCheckedChanged="grv_CheckAll_CheckedChanged" /></HeaderTemplate>
          <ItemTemplate><asp:CheckBox ID="deletethis" runat="server" AutoPostBack="true" OnCheckedChanged="grv_Check_CheckedChanged" /><asp:Label ID="lbl_EmailId" runat="server" Text='<%# Eval("EmailId") %>' Visible="false" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_EmpId" runat="server" Text='<%# Eval("Employee_Code_Id") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="Employee Name" />
        <asp:BoundField DataField="Designation" />
        <asp:BoundField DataField="EmailId" />
      </Columns>
    </asp:GridView>
  </div>
  <asp:LinkButton ID="btnAddCC" runat="server" OnClick="btnAddCC_Click" />
  <asp:TextBox ID="txtAddCC" runat="server" TextMode="MultiLine" />
  <asp:LinkButton ID="btn_Ok" runat="server" OnClick="btn_Ok_Click" />
  <asp:Button ID="btn_Back" runat="server" />
</form>
</body>
</html>

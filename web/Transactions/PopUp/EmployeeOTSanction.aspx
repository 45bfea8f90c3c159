<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_PopUp_EmployeeOTSanction" %>
<!DOCTYPE html>
<html id="htmlOTpop" runat="server">
<head runat="server">
  <title></title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" />
  <link id="styledatepicker3" runat="server" rel="stylesheet" />
  <link id="styledaterangepicker" runat="server" rel="stylesheet" />
</head>
<body>
<script type="text/javascript" src='<%= ResolveUrl("~/js/Common.js") %>'></script>
<form id="aspnetForm" runat="server">
  <h3><asp:Label ID="lblheader" runat="server" /></h3>
  <div id="Div1" runat="server">
  <asp:GridView ID="grv_EmployeeOTSanction" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
    OnRowDataBound="grv_EmployeeOTSanction_RowDataBound" OnPageIndexChanging="grv_OTSanction_PageIndexChanging" OnSorting="grv_OTSanctionSorting"
    OnRowEditing="grv_EmployeeOTSanction_RowEditing" OnRowUpdating="grv_EmployeeOTSanction_RowUpdating" OnRowCancelingEdit="grv_EmployeeOTSanction_RowCancelingEdit">
    <EmptyDataTemplate><asp:Label ID="lblEmpty" runat="server" OnLoad="GetEmptyText" /></EmptyDataTemplate>
    <Columns>
      <asp:TemplateField>
        <HeaderTemplate><asp:CheckBox ID="checkall" runat="server" AutoPostBack="true" OnCheckedChanged="grv_CheckAll_CheckedChanged" /></HeaderTemplate>
        <ItemTemplate><asp:CheckBox ID="deletethis" runat="server" AutoPostBack="true" OnCheckedChanged="grv_Check_CheckedChanged" Checked='<%# Convert.ToString(Eval("SelectedRecords")) == "1" %>' />
          <asp:Label ID="lblProc_RecordId" runat="server" Text='<%# Eval("Process_Rec_ID") %>' Visible="false" /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField />
      <asp:TemplateField SortExpression="date"><ItemTemplate><asp:Label ID="lblOTDate" runat="server" Text='<%# Eval("date") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Employee_Code_Id" SortExpression="Employee_Code_Id" ReadOnly="true" />
      <asp:BoundField DataField="Employee_FirstName" SortExpression="Employee_FirstName" ReadOnly="true" />
      <asp:BoundField DataField="Level Name" ReadOnly="true" />
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblHoursOT" runat="server" Text='<%# Eval("HrsOT") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblHoursOT1" runat="server" Text='<%# Eval("NormOT") %>' /></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtHoursOT" runat="server" Text='<%# Eval("NormOT") %>' /></EditItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblWeeklyoffOT" runat="server" Text='<%# Eval("OffOT") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblWeeklyoffOT1" runat="server" Text='<%# Eval("ApprovedOffOT") %>' /></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtWeeklyoffOT" runat="server" Text='<%# Eval("ApprovedOffOT") %>' /></EditItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblHolidayOT" runat="server" Text='<%# Eval("HolOT") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblHoliday1" runat="server" Text='<%# Eval("ApprovedHolOT") %>' /></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtHolidayOT" runat="server" Text='<%# Eval("ApprovedHolOT") %>' /></EditItemTemplate></asp:TemplateField>
      <asp:TemplateField SortExpression="OverTimeStatus"><ItemTemplate><asp:Label ID="lblOTStatus" runat="server" Text='<%# Eval("OverTimeStatus") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField />
      <asp:CommandField ShowEditButton="true" />
    </Columns>
  </asp:GridView>
  <asp:Label ID="lblle1" runat="server" />
  </div>
  <asp:LinkButton ID="btn_Approved" runat="server" OnClick="btn_Approved_Click" />
  <asp:LinkButton ID="btn_Forwarded" runat="server" OnClick="btn_Forwarded_Click" />
  <asp:LinkButton ID="btn_Pending" runat="server" OnClick="btn_Pending_Click" />
  <asp:LinkButton ID="btn_Reject" runat="server" OnClick="btn_Reject_Click" />
</form>
</body>
</html>

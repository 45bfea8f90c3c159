<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_PopUp_LeaveAvailedQuota" %>
<!DOCTYPE html>
<html id="htmlLeaveQuota" runat="server">
<head runat="server"><title>Leave availed</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" /><link id="styleselect2" runat="server" rel="stylesheet" />
  <link id="styleAutocomp" runat="server" rel="stylesheet" /></head>
<body>
<form id="form1" runat="server">
  <asp:Label ID="lblLeave" runat="server" />
  <asp:GridView ID="grv_LeaveAvailed" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" AllowSorting="true"
    OnPageIndexChanging="grv_LeaveAvailed_PageIndexChanging" OnSorting="grv_LeaveAvailed_Sorting" OnRowDataBound="grv_LeaveAvailed_RowDataBound">
    <Columns>
      <asp:BoundField DataField="LeaveType" HeaderText="Leave type" SortExpression="LeaveType" />
      <asp:BoundField DataField="FromDate" HeaderText="From" SortExpression="FromDate" />
      <asp:BoundField DataField="ToDate" HeaderText="To" SortExpression="ToDate" />
      <asp:TemplateField HeaderText="Days" SortExpression="NumberofDays"><ItemTemplate><asp:Label ID="lbl_NumberofDays" runat="server" Text='<%# Eval("NumberofDays") %>' /></ItemTemplate>
        <FooterTemplate><asp:Label ID="lblNumeberofDaysinYear" runat="server" /></FooterTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
</form>
</body>
</html>

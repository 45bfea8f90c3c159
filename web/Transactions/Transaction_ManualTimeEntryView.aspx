<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_Transaction_ManualTimeEntryView" %>
<!DOCTYPE html>
<html id="htmlmanualView" runat="server">
<head id="Head1" runat="server">
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:Label ID="lbl_Error" runat="server" /><asp:Label ID="Label1" runat="server" />
  <div><asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:Label ID="lbl_EmpId" runat="server" /></div>
  <div><asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:Label ID="lbl_EmpName" runat="server" /></div>
  <div><asp:Label ID="lbl_ManualTimeEntryDate" runat="server" /> <asp:Label ID="lbl_EntryDate" runat="server" /></div>
  <div><asp:Label ID="lbl_EntranceName1" runat="server" /> <asp:Label ID="lbl_EntranceName" runat="server" /></div>
  <div><asp:Label ID="lbl_InDate1" runat="server" /> <asp:Label ID="lbl_InDate" runat="server" /></div>
  <div><asp:Label ID="lbl_InTime1" runat="server" /> <asp:Label ID="lbl_InTime" runat="server" /></div>
  <div><asp:Label ID="lbl_InPunchType1" runat="server" /> <asp:Label ID="lbl_InPunchType" runat="server" /></div>
  <div><asp:Label ID="lbl_OutDate1" runat="server" /> <asp:Label ID="lbl_OutDate" runat="server" /></div>
  <div><asp:Label ID="lbl_OutTime1" runat="server" /> <asp:Label ID="lbl_OutTime" runat="server" /></div>
  <div><asp:Label ID="lbl_OutPunchType1" runat="server" /> <asp:Label ID="lbl_OutPunchType" runat="server" /></div>
  <div><asp:Label ID="lbl_Reason1" runat="server" /> <asp:Label ID="lbl_Reason" runat="server" /></div>
  <div><asp:Label ID="lbl_Status1" runat="server" /> <asp:Label ID="lbl_Status" runat="server" /></div>
  <div><asp:Label ID="lblEntryType" runat="server" /> <asp:Label ID="lbl_EntryType" runat="server" /></div>
  <asp:Button ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:Button ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowSummary="false" />
</form>
</body>
</html>

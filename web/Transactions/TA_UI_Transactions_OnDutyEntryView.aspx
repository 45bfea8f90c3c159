<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_OnDutyEntryView" %>
<!DOCTYPE html>
<html id="htmlODView" runat="server">
<head runat="server">
  <title>On duty</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" />
  <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <asp:HiddenField ID="hdnEmployeeId" runat="server" />
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <p><asp:Label ID="lblEntryType" runat="server" /> <asp:Label ID="lbl_OnDutyType" runat="server" />: <asp:Label ID="lblOnDutyTypeName" runat="server" /></p>
  <p><asp:Label ID="lbl_EmployeeId" runat="server" />: <asp:Label ID="lbl_EmpId" runat="server" /></p>
  <p><asp:Label ID="lbl_EmployeeName" runat="server" />: <asp:Label ID="lbl_EmpName" runat="server" /></p>
  <p><asp:Label ID="lbl_ManualTimeEntryDate" runat="server" />: <asp:Label ID="lbl_EntryDate" runat="server" /></p>
  <asp:Label ID="lbl_Shiftname1" runat="server" Visible="false" /><asp:Label ID="lbl_EntranceName1" runat="server" Visible="false" />
  <asp:Label ID="lbl_InPunchType1" runat="server" Visible="false" /><asp:Label ID="lbl_OutPunchType1" runat="server" Visible="false" />
  <div id="divSingle" runat="server">
    <p><asp:Label ID="lbl_InDate1" runat="server" />: <asp:Label ID="lbl_InDate" runat="server" /> <asp:Label ID="lbl_InTime1" runat="server" />: <asp:Label ID="lbl_InTime" runat="server" /></p>
    <p><asp:Label ID="lbl_OutDate1" runat="server" />: <asp:Label ID="lbl_OutDate" runat="server" /> <asp:Label ID="lbl_OutTime1" runat="server" />: <asp:Label ID="lbl_OutTime" runat="server" /></p>
  </div>
  <div id="divMulti" runat="server">
    <p><asp:Label ID="lblFromDate1" runat="server" />: <asp:Label ID="lblFromDate" runat="server" /> <asp:Label ID="lblFromSession1" runat="server" />: <asp:Label ID="lblFromSession" runat="server" /></p>
    <p><asp:Label ID="lblToDate1" runat="server" />: <asp:Label ID="lblToDate" runat="server" /> <asp:Label ID="lblTosession1" runat="server" />: <asp:Label ID="lblTosession" runat="server" /></p>
  </div>
  <p><asp:Label ID="lbl_Reason1" runat="server" />: <asp:Label ID="lbl_Reason" runat="server" /></p>
  <p><asp:Label ID="lbl_Status1" runat="server" />: <asp:Label ID="lbl_Status" runat="server" /></p>
  <div id="divLeaveConversation" runat="server"></div>
  <asp:LinkButton ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>

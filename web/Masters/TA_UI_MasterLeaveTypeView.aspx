<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterLeaveTypeView" %>
<!DOCTYPE html>
<html id="htmlLeaveType" runat="server">
<head runat="server">
<title>Leave Type</title>
<link id="stylebootstrap" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefontawesome" runat="server" rel="stylesheet" type="text/css" />
<link id="styleAdminLTE" runat="server" rel="stylesheet" type="text/css" />
<link id="stylecustom" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefonts" runat="server" rel="stylesheet" type="text/css" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <p><asp:Label ID="lbl_Leave" runat="server" /> : <asp:Label ID="lbl_LeaveType" runat="server" /></p>
  <p><asp:Label ID="lbl_Des" runat="server" /> : <asp:Label ID="lbl_LeaveDescription" runat="server" /></p>
  <div id="trCountFactor" runat="server"><asp:Label ID="lblCountFactor" runat="server" /> : <asp:Label ID="lblCountFactorData" runat="server" /></div>
  <p><asp:Label ID="lblEmpCategory" runat="server" /> : <asp:Label ID="lbl_EmpCategory" runat="server" /></p>
  <p><asp:Label ID="lblEmpType" runat="server" /> : <asp:Label ID="lbl_EmpType" runat="server" /></p>
  <p><asp:Label ID="lblGender" runat="server" /> : <asp:Label ID="lbl_Gender" runat="server" /></p>
  <p><asp:Label ID="lblReligion" runat="server" /> : <asp:Label ID="lbl_Religion" runat="server" /></p>
  <p><asp:Label ID="lbl_Status" runat="server" /> <asp:Label ID="lbl_RecordStatus" runat="server" /></p>
  <asp:LinkButton ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</form>
</body>
</html>

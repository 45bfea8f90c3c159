<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ManualTimeEntrySanctionModify" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /> <asp:Label ID="lbl_Error" runat="server" />
  <div><asp:Label ID="lbl_EmpName" runat="server" /> <asp:Label ID="lbl_EmployeeName" runat="server" /></div>
  <div><asp:Label ID="lbl_ManualTimeEntryDate" runat="server" /> <asp:Label ID="lblManualTimeEntry_Date" runat="server" /></div>
  <div><asp:Label ID="lbl_InEntry" runat="server" /> <asp:Label ID="lblInDateTime" runat="server" /></div>
  <div><asp:Label ID="lbl_OutEntry" runat="server" /> <asp:Label ID="lblOutDateTime" runat="server" /></div>
  <div><asp:Label ID="lbl_Reason" runat="server" /> <asp:Label ID="lblReason" runat="server" /></div>
  <asp:RadioButtonList ID="rblStatus" runat="server"><asp:ListItem>Approved</asp:ListItem><asp:ListItem>Forwarded</asp:ListItem><asp:ListItem>Pending</asp:ListItem><asp:ListItem>Rejected</asp:ListItem></asp:RadioButtonList>
  <div><asp:Label ID="lbl_Remarks" runat="server" /> <asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></div>
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</asp:Content>

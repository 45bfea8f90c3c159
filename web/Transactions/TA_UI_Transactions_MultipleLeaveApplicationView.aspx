<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_MultipleLeaveApplicationView" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderLeaveApplication" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_EmployeeID1" runat="server" /> <asp:Label ID="lbl_EmployeeID" runat="server" /> <asp:Label ID="lbl_EmployeeName1" runat="server" /> <asp:Label ID="lbl_EmployeeName" runat="server" />
    <asp:Label ID="LblLevelData" runat="server" /></p>
  <asp:GridView ID="grv_LeaveApplication" runat="server" AutoGenerateColumns="false" OnRowDataBound="grv_LeaveApplication_RowDataBound" OnRowCommand="grv_LeaveApplication_RowCommand"
    OnRowCancelingEdit="grv_LeaveApplication_RowCancelingEdit">
    <Columns>
      <asp:BoundField DataField="LeaveType" HeaderText="Leave type" />
      <asp:TemplateField HeaderText="From"><ItemTemplate><asp:Label ID="lblLeaveFrom" runat="server" Text='<%# Eval("LeaveFrom") %>' /> <%# Eval("SessionFrom") %></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="To"><ItemTemplate><asp:Label ID="lblLeaveTo" runat="server" Text='<%# Eval("LeaveTo") %>' /> <%# Eval("SessionTo") %></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="NumberOfDays" HeaderText="Days" />
      <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lbCancel" runat="server" CommandName="Cancel"
        CommandArgument='<%# Eval("LeaveApplication_Id") + "," + Eval("LeaveFrom") + "," + Eval("LeaveTo") + "," + Eval("SessionFrom") + "," + Eval("SessionTo") %>' /></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Label ID="lbl_Reason" runat="server" /> <asp:Label ID="lblReason" runat="server" /></p>
  <div id="divLeaveConversation" runat="server"></div>
  <p><asp:TextBox ID="txtApprovalCC" runat="server" /> <asp:TextBox ID="txtReasonForCancel" runat="server" TextMode="MultiLine" /></p>
  <asp:Button ID="btnModify" runat="server" Text="Modify" OnClick="btnModify_Click" /> <asp:Button ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</asp:Content>

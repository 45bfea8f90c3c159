<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_ManualEntryEmployeePopup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="aspnetForm" runat="server">
  <asp:GridView ID="grv_Employee" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkEmployee" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Employee_Code_Id" />
      <asp:BoundField DataField="Employee_Name" />
    </Columns>
  </asp:GridView>
  <asp:Button ID="btn_Ok" runat="server" OnClientClick="window.close(); return false;" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_SwipesHandling" EnableEventValidation="false" %>
<!DOCTYPE html>
<html id="htmlSwipesList" runat="server">
<head runat="server">
<title>Swipes Handling</title>
<link id="stylebootstrap" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefontawesome" runat="server" rel="stylesheet" type="text/css" />
<link id="styleAdminLTE" runat="server" rel="stylesheet" type="text/css" />
<link id="stylecustom" runat="server" rel="stylesheet" type="text/css" />
<link id="stylefonts" runat="server" rel="stylesheet" type="text/css" />
</head>
<body>
<form id="aspnetForm" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="grd_PageIndexChanging" OnRowDataBound="grd_RowDataBound">
    <Columns>
      <asp:TemplateField>
        <HeaderTemplate><asp:CheckBox ID="checkall" runat="server" AutoPostBack="true" OnCheckedChanged="grv_CheckAll_CheckedChanged" /><asp:Label ID="lblCheckAll" runat="server" /></HeaderTemplate>
        <ItemTemplate><asp:CheckBox ID="deletethis" runat="server" AutoPostBack="true" OnCheckedChanged="grv_Check_CheckedChanged" /><asp:Label ID="lblClkID" runat="server" Visible="false" Text='<%# Eval("Clk_ID") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="Employee_Code_Id" />
      <asp:BoundField DataField="Employee_Name" />
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblClkDate" runat="server" Text='<%# Eval("ClkDate") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblInDate" runat="server" Text='<%# Eval("InDate") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblInTime" runat="server" Text='<%# Eval("InTime") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblOutDate" runat="server" Text='<%# Eval("OutDate") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblOutTime" runat="server" Text='<%# Eval("OutTime") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblIsVoid" runat="server" Text='<%# Eval("IsVoid") %>' /></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:LinkButton ID="btnVoid" runat="server" OnClick="btnVoid_Click" />
  <asp:LinkButton ID="btnUnVoid" runat="server" OnClick="btnUnVoid_Click" />
</form>
</body>
</html>

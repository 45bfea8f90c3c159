<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_EmployeeFlexiPopup" %>
<!DOCTYPE html>
<html id="htmlFlexi" runat="server">
<head id="Head1" runat="server">
  <title></title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" />
  <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="aspnetForm" runat="server">
  <asp:Label ID="lblErr" runat="server" />
  <div id="divModuleHeading" runat="server"><asp:Label ID="lblFlexibleHoursApplicability" runat="server" /></div>
  <div id="divFlexiPopup" runat="server">
    <asp:Label ID="lblSelect" runat="server" />
    <asp:DropDownList ID="ddlChoice" runat="server"><asp:ListItem Value="3" /><asp:ListItem Value="1" /><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:LinkButton ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="grd_PageIndexChanging"
      OnPageIndexChanged="grd_PageIndexChanged" OnRowDataBound="grd_RowDataBound">
      <Columns>
        <asp:TemplateField>
          <HeaderTemplate><asp:CheckBox ID="checkall" runat="server" AutoPostBack="true" OnCheckedChanged="grv_CheckAll_CheckedChanged" /></HeaderTemplate>
          <ItemTemplate><asp:CheckBox ID="deletethis" runat="server" AutoPostBack="true" OnCheckedChanged="grv_Check_CheckedChanged" /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lblEID" runat="server" Text='<%# Eval("empAutoID") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="Employee_Name" />
        <asp:BoundField DataField="Employee_Code_Id" />
        <asp:BoundField DataField="Designation" />
        <asp:BoundField DataField="LevelName" />
        <asp:TemplateField><ItemTemplate><asp:Label ID="lblFlexi" runat="server" Text='<%# Eval("FlexibleHours") %>' /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <asp:Button ID="btnFlexi" runat="server" OnClick="btnFlexi_Click" />
    <asp:Button ID="btnNonFlexi" runat="server" OnClick="btnNonFlexi_Click" />
  </div>
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_EmpFilter" %>
<!DOCTYPE html>
<html>
<head><title>Employees</title></head>
<body>
<form id="form1" runat="server">
  <asp:DropDownList ID="ddlLevel0" runat="server" DataSourceID="odsLevel0" DataTextField="name" DataValueField="id" AppendDataBoundItems="true"
    onchange="document.getElementById('hdf_orgLevel').value = this.value; document.getElementById('hdf_depth').value = this.value == '0' ? '0' : '1';"><asp:ListItem Value="0">-</asp:ListItem></asp:DropDownList>
  <asp:ObjectDataSource ID="odsLevel0" runat="server" TypeName="cls_master_levels" SelectMethod="getOrgLevelUpdated">
    <SelectParameters><asp:Parameter Name="parentId" Type="Int32" DefaultValue="0" /><asp:SessionParameter Name="levelRights" SessionField="LevelRights" Type="String" />
      <asp:Parameter Name="levelType" Type="Int32" DefaultValue="1" /><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:HiddenField ID="hdf_orgLevel" runat="server" ClientIDMode="Static" />
  <asp:HiddenField ID="hdf_depth" runat="server" ClientIDMode="Static" />
  <asp:Button ID="btn_Go" runat="server" Text="Go" OnClick="btn_Go_Click" />
  <asp:GridView ID="grv_Emp" runat="server" DataSourceID="ObjectDataSource1" AutoGenerateColumns="false">
    <Columns><asp:BoundField DataField="Employee_Code_Id" /><asp:BoundField DataField="Employee_Name" /></Columns>
  </asp:GridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="EmployeeEventData" SelectMethod="SelectEmployeesByLevel">
    <SelectParameters><asp:ControlParameter Name="level" ControlID="hdf_orgLevel" PropertyName="Value" Type="Int32" DefaultValue="0" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:Button ID="Btn_Ok" runat="server" Text="OK" OnClick="btn_Ok_Click" />
</form>
</body>
</html>

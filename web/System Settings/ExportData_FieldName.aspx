<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_ExportData_FieldName" %>
<%@ Register TagPrefix="ta" Namespace="SiteControls" Assembly="TimeAttendance" %>
<!DOCTYPE html>
<html id="htmlExportField" runat="server">
<head runat="server">
<title>Export data</title>
<ta:PlainLink id="stylebootstrap" runat="server" rel="stylesheet" type="text/css" />
<ta:PlainLink id="stylefontawesome" runat="server" rel="stylesheet" type="text/css" />
<ta:PlainLink id="styleAdminLTE" runat="server" rel="stylesheet" type="text/css" />
<ta:PlainLink id="stylecustom" runat="server" rel="stylesheet" type="text/css" />
<ta:PlainLink id="stylefonts" runat="server" rel="stylesheet" type="text/css" />
<ta:PlainLink id="styleselect2" runat="server" rel="stylesheet" type="text/css" />
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <p><asp:Label ID="lblCompany" runat="server" /> <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCompany_SelectedIndexChanged" /></p>
  <p><asp:Label ID="lblDateFormat" runat="server" /> <asp:DropDownList ID="ddlDateFormat" runat="server">
    <asp:ListItem>dd-MMM-yyyy</asp:ListItem><asp:ListItem>dd/MM/yyyy</asp:ListItem><asp:ListItem>MM/dd/yyyy</asp:ListItem><asp:ListItem>yyyy-MM-dd</asp:ListItem></asp:DropDownList></p>
  <p><asp:Label ID="lblTimeFormat" runat="server" /> <asp:DropDownList ID="ddlTimeFormat" runat="server">
    <asp:ListItem>HH:mm</asp:ListItem><asp:ListItem>HH:mm:ss</asp:ListItem><asp:ListItem>hh:mm tt</asp:ListItem></asp:DropDownList></p>
  <p><asp:Label ID="lblDateTimeFormat" runat="server" /> <asp:DropDownList ID="ddlDateTimeFormat" runat="server">
    <asp:ListItem>dd-MMM-yyyy HH:mm</asp:ListItem><asp:ListItem>dd/MM/yyyy HH:mm</asp:ListItem><asp:ListItem>MM/dd/yyyy hh:mm tt</asp:ListItem><asp:ListItem>yyyy-MM-dd HH:mm:ss</asp:ListItem></asp:DropDownList></p>
  <p><asp:Label ID="lblXMLTag" runat="server" /> <asp:Label ID="lblRootName" runat="server" /> <asp:TextBox ID="txtRootName" runat="server" MaxLength="100" />
    <asp:Label ID="lblFirstChildName" runat="server" /> <asp:TextBox ID="txtFirstChildName" runat="server" MaxLength="100" /></p>
  <asp:GridView ID="gvFieldData" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblFieldName" runat="server" Text='<%# Eval("FieldName") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:TextBox ID="txtUserDEfinedField" runat="server" MaxLength="100" Text='<%# Eval("UserDefinedFieldName") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblFieldType" runat="server" Visible="false" Text='<%# Eval("FieldType") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:DropDownList ID="ddlFieldType" runat="server" /></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" />
  <asp:LinkButton ID="btnCancel" runat="server" />
</form>
</body>
</html>

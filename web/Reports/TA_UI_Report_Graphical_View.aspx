<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_Graphical_View" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" />
  <script type="text/javascript" src='<%= ResolveUrl("~/js/GraphicalReport.js") %>'></script>
</head>
<body>
  <form id="form1" runat="server">
    <p><asp:DropDownList ID="ddlReportType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlReportType_SelectedIndexChanged" /> <asp:LinkButton ID="btnback" runat="server" OnClick="btnback_Click" Text="Back" /></p>
    <div id="SplineChart" runat="server"></div><div id="PieChart" runat="server"></div><div id="DoughnutChart" runat="server"></div><div id="CloumnChart" runat="server"></div>
  </form>
</body>
</html>

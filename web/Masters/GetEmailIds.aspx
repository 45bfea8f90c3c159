<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_GetEmailIds" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="OrgLevels" TagPrefix="uc" %>
<html id="htmlGetEmail" runat="server">
<head runat="server">
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" /><link id="styleselect2" runat="server" rel="stylesheet" />
  <link id="styleGrid" runat="server" rel="stylesheet" /><link id="styleAutocomp" runat="server" rel="stylesheet" />
  <script type="text/javascript" src='<%= ResolveUrl("~/js/Common.js") %>'></script>
  <script type="text/javascript" src='<%= ResolveUrl("~/js/EmailSchedule.js") %>'></script>
</head>
<body>
<form id="aspnetForm" runat="server">
  <asp:ScriptManager ID="upscript" runat="server" />
  <asp:UpdatePanel ID="upOrgLevel" runat="server"><ContentTemplate><uc:OrgLevels ID="ucOrganizationLevel" runat="server" /></ContentTemplate></asp:UpdatePanel>
  <asp:PlaceHolder ID="PlaceHolderLateEntry" runat="server" />
  <asp:Label ID="lblError" runat="server" />
  <asp:LinkButton ID="butGo" runat="server" OnClick="butGo_Click" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnGetAllid" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="grv_Employee" runat="server" KeyFieldName="Employee_Id" OnHtmlRowPrepared="grv_Employee_HtmlRowPrepared">
    <Columns>
      <dx:GridViewDataTextColumn VisibleIndex="0">
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("Employee_Id") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Employee_Id" Visible="false" VisibleIndex="1" />
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" VisibleIndex="2" />
      <dx:GridViewDataTextColumn FieldName="Employee_Name" VisibleIndex="3" />
      <dx:GridViewDataTextColumn FieldName="Designation" VisibleIndex="4" />
      <dx:GridViewDataTextColumn FieldName="EmailId" VisibleIndex="5" />
    </Columns>
  </dx:ASPxGridView>
  <asp:LinkButton ID="btnAddCC" runat="server" OnClick="btnAddCC_Click" />
  <asp:LinkButton ID="btnClear" runat="server" OnClick="btnClear_Click" />
  <asp:TextBox ID="txtAddCC" runat="server" TextMode="MultiLine" />
  <asp:LinkButton ID="btn_Ok" runat="server" OnClick="btn_Ok_Click" />
  <asp:LinkButton ID="btn_Back" runat="server" />
</form>
</body>
</html>

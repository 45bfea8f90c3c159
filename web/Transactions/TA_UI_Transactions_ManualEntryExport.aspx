<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ManualEntryExport" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblStartDate" runat="server" /> <asp:TextBox ID="txtStartDate" runat="server" /> <asp:Label ID="lblEndDate" runat="server" /> <asp:TextBox ID="txtEndDate" runat="server" /></p>
  <p><asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /> <asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_EmpName" runat="server" /></p>
  <p><asp:Label ID="lblStatus" runat="server" /> <asp:DropDownList ID="ddlManualEntryStatus" runat="server"><asp:ListItem>All</asp:ListItem><asp:ListItem>Approved</asp:ListItem><asp:ListItem>Forwarded</asp:ListItem><asp:ListItem>Pending</asp:ListItem><asp:ListItem>Rejected</asp:ListItem><asp:ListItem>Deleted</asp:ListItem></asp:DropDownList>
  <asp:Label ID="lbl_ExportMode" runat="server" /> <asp:DropDownList ID="ddlExport" runat="server"><asp:ListItem Value="xls">Excel</asp:ListItem><asp:ListItem Value="csv">CSV</asp:ListItem></asp:DropDownList></p>
  <asp:Label ID="lblMandatoryFields" runat="server" />
  <asp:LinkButton ID="btnExport" runat="server" OnClick="btnExport_Click" /> <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <dx:ASPxGridView ID="gvManualEntryExport" runat="server">
    <Columns><dx:GridViewDataTextColumn FieldName="Si_No" /><dx:GridViewDataTextColumn FieldName="Employee Id" /><dx:GridViewDataTextColumn FieldName="Employee Name" /><dx:GridViewDataTextColumn FieldName="Company" /><dx:GridViewDataTextColumn FieldName="Date" /><dx:GridViewDataTextColumn FieldName="In Date" /><dx:GridViewDataTextColumn FieldName="In Time" /><dx:GridViewDataTextColumn FieldName="In Punch Type" /><dx:GridViewDataTextColumn FieldName="Out Date" /><dx:GridViewDataTextColumn FieldName="Out Time" /><dx:GridViewDataTextColumn FieldName="Out Punch Type" /><dx:GridViewDataTextColumn FieldName="Entrance" /><dx:GridViewDataTextColumn FieldName="Reason" /><dx:GridViewDataTextColumn FieldName="Status" /><dx:GridViewDataTextColumn FieldName="Remarks" /><dx:GridViewDataTextColumn FieldName="Entry Type" /></Columns>
  </dx:ASPxGridView>
  <dx:ASPxGridViewExporter ID="expShiftExport" runat="server" GridViewID="gvManualEntryExport" />
</asp:Content>

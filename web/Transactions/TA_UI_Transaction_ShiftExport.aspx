<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_ShiftExport" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagPrefix="uc" TagName="OrgLevelFilter" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" />
  <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblStartDate" runat="server" /> <asp:TextBox ID="txtStartDate" runat="server" /> <asp:Label ID="lblEndDate" runat="server" /> <asp:TextBox ID="txtEndDate" runat="server" /></p>
  <p><asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /> <asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_EmpName" runat="server" /></p>
  <p><asp:DropDownList ID="ddlShift" runat="server" /> <asp:Label ID="lblShift" runat="server" /> <asp:DropDownList ID="ddlExport" runat="server"><asp:ListItem Value="xls">Excel</asp:ListItem><asp:ListItem Value="csv">CSV</asp:ListItem></asp:DropDownList></p>
  <asp:Label ID="lblMandatoryFields" runat="server" />
  <asp:LinkButton ID="btnExport" runat="server" OnClick="btnExport_Click" /> <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <dx:ASPxGridView ID="gvShiftExport" runat="server">
    <Columns><dx:GridViewDataTextColumn FieldName="Employee Name" /><dx:GridViewDataTextColumn FieldName="Employee Id" /><dx:GridViewDataTextColumn FieldName="Year" /><dx:GridViewDataTextColumn FieldName="Month" /><dx:GridViewDataTextColumn FieldName="1" /><dx:GridViewDataTextColumn FieldName="2" /><dx:GridViewDataTextColumn FieldName="3" /><dx:GridViewDataTextColumn FieldName="4" /><dx:GridViewDataTextColumn FieldName="5" /><dx:GridViewDataTextColumn FieldName="6" /><dx:GridViewDataTextColumn FieldName="7" /><dx:GridViewDataTextColumn FieldName="8" /><dx:GridViewDataTextColumn FieldName="9" /><dx:GridViewDataTextColumn FieldName="10" /><dx:GridViewDataTextColumn FieldName="11" /><dx:GridViewDataTextColumn FieldName="12" /><dx:GridViewDataTextColumn FieldName="13" /><dx:GridViewDataTextColumn FieldName="14" /><dx:GridViewDataTextColumn FieldName="15" /><dx:GridViewDataTextColumn FieldName="16" /><dx:GridViewDataTextColumn FieldName="17" /><dx:GridViewDataTextColumn FieldName="18" /><dx:GridViewDataTextColumn FieldName="19" /><dx:GridViewDataTextColumn FieldName="20" /><dx:GridViewDataTextColumn FieldName="21" /><dx:GridViewDataTextColumn FieldName="22" /><dx:GridViewDataTextColumn FieldName="23" /><dx:GridViewDataTextColumn FieldName="24" /><dx:GridViewDataTextColumn FieldName="25" /><dx:GridViewDataTextColumn FieldName="26" /><dx:GridViewDataTextColumn FieldName="27" /><dx:GridViewDataTextColumn FieldName="28" /><dx:GridViewDataTextColumn FieldName="29" /><dx:GridViewDataTextColumn FieldName="30" /><dx:GridViewDataTextColumn FieldName="31" /><dx:GridViewDataTextColumn FieldName="Gender" /><dx:GridViewDataTextColumn FieldName="Company_Name" /></Columns>
  </dx:ASPxGridView>
  <dx:ASPxGridViewExporter ID="expShiftExport" runat="server" GridViewID="gvShiftExport" />
</asp:Content>

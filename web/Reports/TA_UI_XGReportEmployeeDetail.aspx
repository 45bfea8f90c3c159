<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_XGReportEmployeeDetail" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <h3><asp:Label ID="lblEmployeeDetailsReport" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <asp:UpdatePanel ID="upOrgLevel" runat="server"><ContentTemplate>
    <asp:PlaceHolder ID="PlaceHolderEmployees" runat="server"><uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" /></asp:PlaceHolder>
  </ContentTemplate></asp:UpdatePanel>
  <p><asp:Label ID="lblEmpSwipeCard" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" MaxLength="50" />
    <asp:Label ID="lblStatus" runat="server" /> <asp:DropDownList ID="ddlStatus" runat="server"><asp:ListItem Value="All" /><asp:ListItem Value="Active" /><asp:ListItem Value="InActive" /></asp:DropDownList>
    <asp:Label ID="lblEmpSwipe" runat="server" /> <asp:DropDownList ID="ddlSwipeOpt" runat="server"><asp:ListItem Value="" /><asp:ListItem Value="All" /><asp:ListItem Value="Exists" /><asp:ListItem Value="NotExists" /></asp:DropDownList></p>
  <div id="divEmployeeDetails" runat="server">
    <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
      <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="50" /></p>
    <p><asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server"><asp:ListItem Value="0" /></asp:DropDownList></p>
    <p><asp:Label ID="lblDesignation" runat="server" /> <asp:DropDownList ID="ddlDesignation" runat="server"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblGender" runat="server" /> <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="Both" /><asp:ListItem Value="Male" /><asp:ListItem Value="Female" /></asp:DropDownList></p>
  </div>
  <p><asp:Label ID="lblDateFilter" runat="server" /> <asp:RadioButton ID="rbCustom" runat="server" GroupName="DateFilter" Checked="true" /> <asp:RadioButton ID="rbThisweek" runat="server" GroupName="DateFilter" />
    <asp:RadioButton ID="rbpreviousweek" runat="server" GroupName="DateFilter" /> <asp:RadioButton ID="rbThisMonth" runat="server" GroupName="DateFilter" /> <asp:RadioButton ID="rbpreviousMonth" runat="server" GroupName="DateFilter" /></p>
  <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" />
    <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
    <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" />
    <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <dx:ASPxGridView ID="grv_EmpDetails" runat="server">
    <Columns><dx:GridViewDataTextColumn FieldName="Employee_Code_Id" /><dx:GridViewDataTextColumn FieldName="Employee_Name" /><dx:GridViewDataTextColumn FieldName="Status" />
      <dx:GridViewDataTextColumn FieldName="DateofBirth" /><dx:GridViewDataTextColumn FieldName="Nationality" /><dx:GridViewDataTextColumn FieldName="Designation" />
      <dx:GridViewDataTextColumn FieldName="LevelName" /><dx:GridViewDataTextColumn FieldName="Date_Of_Joining" /><dx:GridViewDataTextColumn FieldName="Gender" /></Columns>
  </dx:ASPxGridView>
  <p><asp:Label ID="lblExportPrinting" runat="server" /> <asp:RadioButton ID="rbtnPortrait" runat="server" GroupName="Printing" Checked="true" /> <asp:RadioButton ID="rbtnLandscape" runat="server" GroupName="Printing" /></p>
  <asp:LinkButton ID="btnCustWindow" runat="server" CausesValidation="false" /> <asp:LinkButton ID="btnExportToResponse" runat="server" OnClick="btnExportToResponse_Click" CausesValidation="false" />
  <asp:LinkButton ID="btnExportToExcel" runat="server" OnClick="btnExportToExcel_Click" CausesValidation="false" /> <asp:LinkButton ID="butBack" runat="server" OnClick="butBack_Click" CausesValidation="false" />
  <dx:ASPxGridViewExporter ID="ASPxGridViewExporter1" runat="server" GridViewID="grv_EmpDetails" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_RawData" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <div id="conHeader" runat="server"><h3><asp:Label ID="lblRawData" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" /></div>
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="hdnReportFilters" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderRawData" runat="server"><uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" /></asp:PlaceHolder>
  <div id="divEmployeeDetails" runat="server">
    <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
      <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="50" /></p>
    <p><asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList></p>
    <p><asp:Label ID="lblDesignation" runat="server" /> <asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblGender" runat="server" /> <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="Both" /><asp:ListItem Value="Male" /><asp:ListItem Value="Female" /></asp:DropDownList></p>
  </div>
  <p><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" MaxLength="50" /></p>
  <p><asp:Label ID="lblReportType" runat="server" /> <asp:RadioButtonList ID="rblReportType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True" /><asp:ListItem Value="0" /></asp:RadioButtonList>
    <asp:Label ID="lbl_ProcessType" runat="server" /> <asp:RadioButtonList ID="rblProcessType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True" /><asp:ListItem Value="1" /><asp:ListItem Value="2" /></asp:RadioButtonList></p>
  <div id="divdateTime" runat="server">
    <p><asp:Label ID="lblDateFilter" runat="server" /> <asp:RadioButton ID="rbCustom" runat="server" GroupName="DateFilter" Checked="true" /> <asp:RadioButton ID="rbThisweek" runat="server" GroupName="DateFilter" />
      <asp:RadioButton ID="rbpreviousweek" runat="server" GroupName="DateFilter" /> <asp:RadioButton ID="rbThisMonth" runat="server" GroupName="DateFilter" /> <asp:RadioButton ID="rbpreviousMonth" runat="server" GroupName="DateFilter" /></p>
    <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
      
      <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
      <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="None" />
      <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" /> <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  </div>
  <div id="trView" runat="server"><asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /> <asp:LinkButton ID="btn_Export" runat="server" OnClick="btn_Export_Click" /></div>
  <div id="trSave" runat="server" visible="false"><asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" /> <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" CausesValidation="false" /></div>
</asp:Content>

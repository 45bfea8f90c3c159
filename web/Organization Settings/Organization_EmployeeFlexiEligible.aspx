<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_EmployeeFlexiEligible" MasterPageFile="~/Organization Settings/Organization.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/Employee.js"></script><script type="text/javascript" src="../js/Flexi.js"></script>
  <h3><asp:Label ID="lblEmployeeDetailsReport" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" />
  <asp:Button ID="btnPageButton" runat="server" OnClick="btnPageButton_Click" Visible="false" />
  <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
    <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="50" /></p>
  <p><asp:Label ID="lblEmpCategory" runat="server" />
    <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblEmpType" runat="server" />
    <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList></p>
  <p><asp:Label ID="lbl_FlexibleHours" runat="server" /> <asp:Label ID="lblSelect" runat="server" />
    <asp:RadioButton ID="rdby2n" runat="server" GroupName="Flexible" /> <asp:RadioButton ID="rdbn2y" runat="server" GroupName="Flexible" />
    <asp:RadioButton ID="rdbAll" runat="server" GroupName="Flexible" Checked="true" /></p>
  <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
    <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" />
    <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" />
    <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <div id="myModal" style="display:none"><iframe id="iframePopup" runat="server"></iframe></div>
</asp:Content>

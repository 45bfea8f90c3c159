<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_DeviatedWorkHours" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" Culture="en-US" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <h3><asp:Label ID="lblWeeklyWorkHours" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <p><asp:Label ID="lblShift" runat="server" /> <asp:DropDownList ID="ddlShift" runat="server" /></p>
  <asp:PlaceHolder ID="PlaceHolderLateEntry" runat="server">
    <div id="divEmployeeDetails" runat="server">
      <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
        <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="50" /></p>
    </div>
  </asp:PlaceHolder>
  <p><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" MaxLength="50" /></p>
  <p><asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList></p>
  <p><asp:RadioButton ID="rbtnCumulative" runat="server" GroupName="Kind" Checked="true" Text="Cumulative" /> <asp:RadioButton ID="rbtnDeviation" runat="server" GroupName="Kind" Text="Deviation" /></p>
  <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
    <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" /> <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" /> <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /> <asp:LinkButton ID="btn_Export" runat="server" OnClick="btn_Export_Click" Text="Export" />
</asp:Content>

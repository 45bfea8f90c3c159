<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_TotalHoursList" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderEmployees" runat="server">
    <div id="divEmployeeDetails" runat="server">
      <p><asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" /> <asp:TextBox ID="txtEmpId" runat="server" MaxLength="50" /></p>
    </div>
  </asp:PlaceHolder>
  <p><asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" Text="All" /></asp:DropDownList>
    <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" Text="All" /></asp:DropDownList></p>
  <p><asp:Label ID="lblDesignation" runat="server" /> <asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblGender" runat="server" /> <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="Both" /><asp:ListItem Value="Male" /><asp:ListItem Value="Female" /></asp:DropDownList></p>
  <p><asp:TextBox ID="txtMinWorkHours" runat="server" MaxLength="5" />
    <asp:RadioButton ID="rbtnTotalLate" runat="server" GroupName="Late" Checked="true" Text="Total late" /> <asp:RadioButton ID="rbtnBreakLate" runat="server" GroupName="Late" Text="Late in" />
    <asp:RadioButton ID="rbtnSummaryReport" runat="server" GroupName="Kind" Checked="true" Text="Summary" /> <asp:RadioButton ID="rbtnDetailedReport" runat="server" GroupName="Kind" Text="Detailed" /></p>
  <p><asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" /> <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" /> <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
</asp:Content>

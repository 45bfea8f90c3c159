<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_LeaveAnalysis" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <h3><asp:Label ID="lblLeaveAnalysisReport" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderLeaveApplication" runat="server"><uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" /></asp:PlaceHolder>
  <div id="divEmployeeDetails" runat="server">
    <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
      <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="50" /></p>
    <p><asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" Text="Select" /></asp:DropDownList>
      <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" Text="Select" /></asp:DropDownList></p>
  </div>
  <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
    <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" /> <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" /> <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  <p><asp:Label ID="lblIntimationType" runat="server" /> <asp:CheckBox ID="chkPlannedLeave" runat="server" /> <asp:CheckBox ID="chkUnPlannedLeaveWI" runat="server" /> <asp:CheckBox ID="chkUnPlannedLeaveWOI" runat="server" /></p>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <p><asp:DropDownList ID="ddlMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMonth_SelectedIndexChanged" CausesValidation="false" />
    <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlYear_SelectedIndexChanged" CausesValidation="false" /></p>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="GetReports" SelectMethod="SelectLeaveAnalysisNotes_Angler" OnUpdated="ObjectDataSource1_Updated">
    <SelectParameters><asp:SessionParameter Name="date" SessionField="Date" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="grdRemarks" runat="server" DataSourceID="ObjectDataSource1" AutoGenerateColumns="false" OnRowCommand="grdRemarks_RowCommand" OnRowDataBound="grdRemarks_RowDataBound">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblDate" runat="server" Text='<%# Eval("Notes_Date") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblNotes" runat="server" Text='<%# Eval("Notes") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("Notes_Id") %>' CausesValidation="false" Text="Delete" /></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:TextBox ID="txtEntryDate" runat="server" MaxLength="11" /> <asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" />
    <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" CausesValidation="false" Text="Save" /></p>
</asp:Content>

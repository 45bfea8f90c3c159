<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_NearestShiftAllocation" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <div id="conHeader" runat="server"><h3><asp:Label ID="lblShiftReport" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" /></div>
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="Hidden2" runat="server" /><asp:HiddenField ID="hdnReportFilters" runat="server" />
  <asp:HiddenField ID="hdnReportType1" runat="server" /><asp:HiddenField ID="hdnCompanyId1" runat="server" />
  <asp:Label ID="lblFilter" runat="server" /><asp:Label ID="Label1" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderShift" runat="server"><asp:UpdatePanel ID="upOrgLevel" runat="server"><ContentTemplate><uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" /></ContentTemplate></asp:UpdatePanel></asp:PlaceHolder>
  <div id="divEmployeeDetails" runat="server">
    <p><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" MaxLength="100" />
      <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="50" /></p>
    <p><asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList></p>
    <p><asp:Label ID="lblDesignation" runat="server" /> <asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblGender" runat="server" /> <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="Both" /><asp:ListItem Value="Male" /><asp:ListItem Value="Female" /></asp:DropDownList></p>
  </div>
  <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" MaxLength="11" />
    <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" />
    <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" MaxLength="11" />
    <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="None" />
    <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" />
    <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></p>
  <p><asp:Label ID="lblShift" runat="server" /> <asp:DropDownList ID="ddlShift" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlShift" Display="None" /></p>
  <div id="trView" runat="server"><asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /></div>
  <div id="divNearestShift" runat="server" style="display:none">
    <p><asp:Label ID="lblASIT" runat="server" /> <asp:Label ID="lblSST" runat="server" /> <asp:Label ID="lblNMS" runat="server" /></p>
    <asp:HiddenField ID="hdnSelectRow" runat="server" /><asp:HiddenField ID="hdnGetAllid" runat="server" />
    <dx:ASPxGridView ID="grdNearestShift" runat="server" KeyFieldName="AutoID" OnHtmlRowCreated="grdNearestShift_HtmlRowCreated">
      <Columns>
        <dx:GridViewDataTextColumn FieldName="AutoID"><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" onclick="document.querySelector('[id$=hdnSelectRow]').value='1';" /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
        <dx:GridViewDataTextColumn FieldName="Employee_Name" />
        <dx:GridViewDataTextColumn FieldName="ShiftDate" />
        <dx:GridViewDataTextColumn FieldName="ASIT" />
        <dx:GridViewDataTextColumn FieldName="SST" />
        <dx:GridViewDataTextColumn FieldName="NMS" />
        <dx:GridViewDataTextColumn><DataItemTemplate><asp:DropDownList ID="ddlshift" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="EmployeeAutoID"><DataItemTemplate><asp:Label ID="lblEmployeeAutoID" runat="server" Text='<%# Eval("EmployeeAutoID") %>' style="display:none" /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="Format"><DataItemTemplate><asp:Label ID="lblFormat" runat="server" Text='<%# Eval("Format") %>' style="display:none" /></DataItemTemplate></dx:GridViewDataTextColumn>
      </Columns>
    </dx:ASPxGridView>
    <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" CausesValidation="false" Visible="false" />
  </div>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_Employee" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Common.js"></script><script type="text/javascript" src="../js/Employee.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderEmployeeMaster" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <iframe id="iframePopup" runat="server" style="display:none"></iframe>
  <asp:Label ID="lblFilter" runat="server" />
  <div id="Search2" runat="server"><asp:Label ID="lblEmpSwipe" runat="server" />
    <asp:DropDownList ID="ddlSwipeOpt" runat="server"><asp:ListItem Value="0" /><asp:ListItem Value="All" /><asp:ListItem Value="Exists" /><asp:ListItem Value="NotExists" /></asp:DropDownList></div>
  <div id="trOrgLevel" runat="server">
    <asp:UpdatePanel ID="upOrgLevel" runat="server"><ContentTemplate>
      <uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" />
      <asp:PlaceHolder ID="PlaceHolderLateEntry" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
  </div>
  <div id="trSwipeCardNo" runat="server"><asp:Label ID="lblEmpSwipeCard" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" MaxLength="50" />
    <ajax:AutoCompleteExtender ID="acSwipeCardNo" runat="server" TargetControlID="txtSwipeCard" /></div>
  <p><asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_EmpName" runat="server" MaxLength="100" />
    <asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" MaxLength="50" /></p>
  <p><asp:Label ID="lblEmpCategory" runat="server" />
    <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblEmpType" runat="server" />
    <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblGender" runat="server" />
    <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="Both" /><asp:ListItem Value="Male" /><asp:ListItem Value="Female" /></asp:DropDownList></p>
  <div id="Search3" runat="server"><asp:Label ID="lblAdvanced" runat="server" />
    <asp:DropDownList ID="ddlAdvanced" runat="server"><asp:ListItem Value="0" /><asp:ListItem Value="1" Text="Active" /><asp:ListItem Value="2" Text="Inactive" /></asp:DropDownList></div>
  <div id="trSearchButton" runat="server">
    <asp:LinkButton ID="btn_Search" runat="server" OnClick="btn_Search_Click" />
    <asp:LinkButton ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" /></div>
  <div id="Search1" runat="server"><asp:Label ID="lblDataView" runat="server" /></div>
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnGetAllid" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="grv_EmpDetails" runat="server" KeyFieldName="Employee_Id" OnHtmlRowCreated="grv_EmpDetails_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn VisibleIndex="0">
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("Employee_Id") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="IsDeleted" VisibleIndex="1">
        <DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Employee_Name" VisibleIndex="2" />
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" VisibleIndex="3" />
      <dx:GridViewDataTextColumn FieldName="Designation" VisibleIndex="4" />
      <dx:GridViewDataTextColumn FieldName="LevelName" VisibleIndex="5" />
      <dx:GridViewDataTextColumn FieldName="Employee_Status" VisibleIndex="6" />
      <dx:GridViewDataTextColumn VisibleIndex="7">
        <DataItemTemplate><a href='TA_UI_Master_EmployeeView.aspx?Emp_Id=<%# Eval("Employee_Id") %>'><%# Session["View"] %></a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn VisibleIndex="8">
        <DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("Employee_Id") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn VisibleIndex="9">
        <DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("Employee_Id") %>' Text='<%# Session["Delete"] %>' OnClick="btn_delete_Click_1" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <div id="trSaveButton" runat="server">
    <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
    <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
    <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
    <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
    <asp:HyperLink ID="hlbulk" runat="server" />
    <asp:LinkButton ID="LinkButton1" runat="server" OnClick="btnPageButton_Click" />
  </div>
</asp:Content>

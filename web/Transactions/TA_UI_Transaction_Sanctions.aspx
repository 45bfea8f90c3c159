<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_Sanctions" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagName="OrgLevelFilter" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <uc1:OrgLevelFilter ID="TA_UC_Organisation" runat="server" />
  <div><asp:RadioButton ID="rbLeaveApplication" runat="server" GroupName="Sanction" Checked="true" /> <asp:RadioButton ID="rbPermission" runat="server" GroupName="Sanction" />
    <asp:RadioButton ID="rbOnduty" runat="server" GroupName="Sanction" /> <asp:RadioButton ID="rdbLateEntry" runat="server" GroupName="Sanction" Text="Exemption Request" /></div>
  <div><asp:Label ID="lbl_Status" runat="server" /> <asp:DropDownList ID="ddlStatus" runat="server">
    <asp:ListItem Value="All">All</asp:ListItem><asp:ListItem Value="Approved">Approved</asp:ListItem><asp:ListItem Value="Forwarded">Forwarded</asp:ListItem>
    <asp:ListItem Value="Pending">Pending</asp:ListItem><asp:ListItem Value="Rejected">Rejected</asp:ListItem></asp:DropDownList></div>
  <div><asp:Label ID="lbl_From" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" />
    <asp:Label ID="lbl_To" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" />
    <asp:CustomValidator ID="cus_ComDate" runat="server" OnServerValidate="CompareDate" Display="None" /></div>
  <div><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" /></div>
  <div><asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_EmpName" runat="server" /></div>
  <div><asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /></div>
  <div><asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList>
    <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></div>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <div id="divLeaveSanction" runat="server">
    <dx:ASPxGridView ID="gdLeaveSanctionView" runat="server" KeyFieldName="LeaveApplication_Id" OnHtmlRowCreated="gdLeaveSanctionView_HtmlRowCreated" OnPageIndexChanged="gdLeaveSanctionView_PageIndexChanged">
      <Columns>
        <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
        <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_LeaveSanctionModify.aspx?LeaveApplication_Id=<%# Eval("LeaveApplication_Id") %>&amp;Status=<%# Eval("Status") %>&amp;LevelId=<%# Session["LevelId"] %>'><%# Eval("EmployeeName") %></a></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("ApplicationDate") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="Label3" runat="server" Text='<%# Eval("Duration") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="Label2" runat="server" Text='<%# Eval("Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      </Columns>
    </dx:ASPxGridView>
  </div>
  <div id="divLeaveSanctionBulk" runat="server">
    <dx:ASPxGridView ID="gdLeaveSanctionViewBulk" runat="server" KeyFieldName="LeaveApplication_Id" OnHtmlRowCreated="gdLeaveSanctionViewBulk_HtmlRowCreated" OnPageIndexChanged="gdLeaveSanctionViewBulk_PageIndexChanged">
      <Columns>
        <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" name="chkSelect" value='<%# Eval("LeaveApplication_Id") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
        <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_LeaveSanctionModify.aspx?LeaveApplication_Id=<%# Eval("LeaveApplication_Id") %>&amp;Status=<%# Eval("Status") %>&amp;LevelId=<%# Session["LevelId"] %>'><%# Eval("EmployeeName") %></a></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("ApplicationDate") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="Duration" />
        <dx:GridViewDataTextColumn FieldName="LeaveType" />
        <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="Label2" runat="server" Text='<%# Eval("Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      </Columns>
    </dx:ASPxGridView>
    <asp:LinkButton ID="btnSaveLeaveSanction" runat="server" OnClick="btnSaveLeaveSanction_Click" />
  </div>
  <div id="divPermissionSanction" runat="server">
    <dx:ASPxGridView ID="gdPermissionSanctionView" runat="server" KeyFieldName="Permission_Id" OnHtmlRowCreated="gdPermissionSanctionView_HtmlRowCreated" OnPageIndexChanged="gdPermissionSanctionView_PageIndexChanged">
      <Columns>
        <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
        <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_PermissionSanctionModify.aspx?Permission_Id=<%# Eval("Permission_Id") %>&amp;LevelId=<%# Eval("LevelId") %>&amp;Status=<%# Eval("Permission_Status") %>'><%# Eval("EmployeeName") %></a></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn><DataItemTemplate><%# Eval("Permission_AppliedDate", "{0:dd-MMM-yyyy}") %></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn />
        <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblPermissionStatus" runat="server" Text='<%# Eval("Permission_Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      </Columns>
    </dx:ASPxGridView>
  </div>
  <div id="divPermissionSanctionBulk" runat="server">
    <dx:ASPxGridView ID="gdPermissionSanctionViewBulk" runat="server" KeyFieldName="Permission_Id" OnHtmlRowCreated="gdPermissionSanctionViewBulk_HtmlRowCreated" OnPageIndexChanged="gdPermissionSanctionViewBulk_PageIndexChanged">
      <Columns>
        <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" name="chkSelect" value='<%# Eval("Permission_Id") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
        <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_PermissionSanctionModify.aspx?Permission_Id=<%# Eval("Permission_Id") %>&amp;LevelId=<%# Eval("LevelId") %>&amp;Status=<%# Eval("Permission_Status") %>'><%# Eval("EmployeeName") %></a></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn><DataItemTemplate><%# Eval("Permission_AppliedDate", "{0:dd-MMM-yyyy}") %></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn />
        <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblPermissionStatus" runat="server" Text='<%# Eval("Permission_Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      </Columns>
    </dx:ASPxGridView>
    <asp:LinkButton ID="btnSavePermission" runat="server" OnClick="btnSavePermission_Click" />
  </div>
  <div id="divOndutySanction" runat="server">
    <dx:ASPxGridView ID="gdOndutySanctionView" runat="server" KeyFieldName="Onduty_Id">
      <Columns>
        <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_OnDutySanctionModify.aspx?ODID=<%# Eval("Onduty_Id") %>'>View</a></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
        <dx:GridViewDataTextColumn FieldName="Employee_Name" />
        <dx:GridViewDataTextColumn FieldName="Onduty_EntryDate" />
        <dx:GridViewDataTextColumn FieldName="Onduty_FromDate" />
        <dx:GridViewDataTextColumn FieldName="Onduty_FromTime" />
        <dx:GridViewDataTextColumn FieldName="Onduty_ToDate" />
        <dx:GridViewDataTextColumn FieldName="Onduty_ToTime" />
        <dx:GridViewDataTextColumn FieldName="Onduty_Reason" />
        <dx:GridViewDataTextColumn FieldName="Onduty_Status" />
      </Columns>
    </dx:ASPxGridView>
  </div>
  <div id="divOndutySanctionBulk" runat="server">
    <dx:ASPxGridView ID="gdOndutySanctionViewBulk" runat="server" KeyFieldName="Onduty_Id">
      <Columns>
        <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" name="chkSelect" value='<%# Eval("Onduty_Id") %>' onclick="SelectRow()" /> <a href='TA_UI_Transactions_OnDutySanctionModify.aspx?ODID=<%# Eval("Onduty_Id") %>'>View</a></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
        <dx:GridViewDataTextColumn FieldName="Employee_Name" />
        <dx:GridViewDataTextColumn FieldName="Onduty_EntryDate" />
        <dx:GridViewDataTextColumn FieldName="Onduty_FromDate" />
        <dx:GridViewDataTextColumn FieldName="Onduty_FromTime" />
        <dx:GridViewDataTextColumn FieldName="Onduty_ToDate" />
        <dx:GridViewDataTextColumn FieldName="Onduty_ToTime" />
        <dx:GridViewDataTextColumn FieldName="Onduty_Reason" />
        <dx:GridViewDataTextColumn FieldName="Onduty_Status" />
      </Columns>
    </dx:ASPxGridView>
    <asp:LinkButton ID="btnSaveOnduty" runat="server" OnClick="btnSaveOndutySanction_Click" />
  </div>
  <div id="divLateEntry" runat="server">
    <dx:ASPxGridView ID="grdLateEntry" runat="server" KeyFieldName="Process_Rec_ID">
      <Columns>
        <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" name="chkSelect" value='<%# Eval("Process_Rec_ID") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
        <dx:GridViewDataTextColumn FieldName="Employee_Name" Caption="Employee Name" />
        <dx:GridViewDataTextColumn FieldName="Date" Caption="Date" />
        <dx:GridViewDataTextColumn FieldName="InTime" Caption="In Time" />
        <dx:GridViewDataTextColumn FieldName="LateIn" Caption="Late By" />
        <dx:GridViewDataTextColumn FieldName="Reason" Caption="Reason" />
        <dx:GridViewDataTextColumn FieldName="status" Caption="Status" />
      </Columns>
    </dx:ASPxGridView>
    <asp:LinkButton ID="lnkbtnLateSave" runat="server" OnClick="lnkbtnLateSave_Click" />
    <asp:LinkButton ID="lnkbtnReject" runat="server" OnClick="lnkbtnReject_Click" />
  </div>
</asp:Content>

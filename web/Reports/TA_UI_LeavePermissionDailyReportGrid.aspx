<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_LeavePermissionDailyReportGrid" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <script type="text/javascript" src='<%= ResolveUrl("~/js/EmailSchedule.js") %>'></script>
  <div id="conHeader" runat="server"><h3><asp:Label ID="lblShiftReport" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" /></div>
  <div id="myModal" style="display:none"><asp:Label ID="lblSelectEmployee" runat="server" /><iframe id="iframePopup" runat="server"></iframe></div>
  <asp:Label ID="lblFilter" runat="server" />
  <div id="divToMail" runat="server">
    <asp:Label ID="lblApprovalTO" runat="server" /> <asp:TextBox ID="txtApprovalTO" runat="server" /> <asp:Button ID="btnApprovalTO" runat="server" Text="..." OnClientClick="OpenEmailIds('TO'); return false;" />
    <asp:Label ID="lblApprovalCC" runat="server" /> <asp:TextBox ID="txtApprovalCC" runat="server" /> <asp:Button ID="btnApprovalCC" runat="server" Text="..." OnClientClick="OpenEmailIds('CC'); return false;" />
  </div>
  <asp:LinkButton ID="btnSendMail" runat="server" OnClick="Button1_Click" Text="Send mail" /> <asp:LinkButton ID="btn_Back" runat="server" OnClick="btn_Back_Click" Text="Back" />
  <div id="divLeave" runat="server">
    <asp:GridView ID="grv_DailyLeave" runat="server" AutoGenerateColumns="false" OnRowDataBound="grv_DailyLeave_RowDataBound">
      <Columns>
        <asp:BoundField DataField="Employee_Code_Id" HeaderText="Employee Id" /><asp:BoundField DataField="EmployeeName" HeaderText="Employee Name" /><asp:BoundField DataField="LevelName" HeaderText="Level" />
        <asp:TemplateField HeaderText="From"><ItemTemplate><asp:Label ID="lblFrom" runat="server" Text='<%# Eval("From_Date") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="To"><ItemTemplate><asp:Label ID="lblTo" runat="server" Text='<%# Eval("To_Date") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="No_Of_Days" HeaderText="Days" /><asp:BoundField DataField="LeaveType" HeaderText="Leave Type" /><asp:BoundField DataField="Leave_Status" HeaderText="Status" /><asp:BoundField DataField="Reason" HeaderText="Reason" />
      </Columns>
    </asp:GridView>
  </div>
  <div id="divPermission" runat="server">
    <asp:GridView ID="grv_Permission" runat="server" AutoGenerateColumns="false" OnRowDataBound="grv_Permission_RowDataBound">
      <Columns>
        <asp:BoundField DataField="Employee_Code_Id" HeaderText="Employee Id" /><asp:BoundField DataField="EmployeeName" HeaderText="Employee Name" /><asp:BoundField DataField="LevelName" HeaderText="Level" />
        <asp:TemplateField HeaderText="Date / From"><ItemTemplate><asp:Label ID="lblPermissionDate" runat="server" Text='<%# Eval("Permission_Date") %>' /> <asp:Label ID="lblFrom" runat="server" Text='<%# Eval("Permission_FromTime") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="To"><ItemTemplate><asp:Label ID="lblTo" runat="server" Text='<%# Eval("Permission_ToTime") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="Permission_Hours" HeaderText="Hours" /><asp:BoundField DataField="Permission_Status" HeaderText="Status" /><asp:BoundField DataField="Reason" HeaderText="Reason" />
      </Columns>
    </asp:GridView>
  </div>
  <div id="divLeaveUnPlanned" runat="server">
    <asp:GridView ID="grdUnPlannedLeave" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdUnPlannedLeave_RowDataBound">
      <Columns>
        <asp:BoundField DataField="Employee_Code_Id" HeaderText="Employee Id" /><asp:BoundField DataField="EmployeeName" HeaderText="Employee Name" /><asp:BoundField DataField="LevelName" HeaderText="Level" />
        <asp:TemplateField HeaderText="From"><ItemTemplate><asp:Label ID="lblFrom" runat="server" Text='<%# Eval("From_Date") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="To"><ItemTemplate><asp:Label ID="lblTo" runat="server" Text='<%# Eval("To_Date") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="No_Of_Days" HeaderText="Days" /><asp:BoundField DataField="LeaveType" HeaderText="Leave Type" /><asp:BoundField DataField="Leave_Status" HeaderText="Status" /><asp:BoundField DataField="Reason" HeaderText="Reason" />
      </Columns>
    </asp:GridView>
  </div>
  <div id="divPermissionUnPlanned" runat="server">
    <asp:GridView ID="grdUnplannedPermission" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdUnplannedPermission_RowDataBound">
      <Columns>
        <asp:BoundField DataField="Employee_Code_Id" HeaderText="Employee Id" /><asp:BoundField DataField="EmployeeName" HeaderText="Employee Name" /><asp:BoundField DataField="LevelName" HeaderText="Level" />
        <asp:TemplateField HeaderText="Date / From"><ItemTemplate><asp:Label ID="lblPermissionDate" runat="server" Text='<%# Eval("Permission_Date") %>' /> <asp:Label ID="lblFrom" runat="server" Text='<%# Eval("Permission_FromTime") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="To"><ItemTemplate><asp:Label ID="lblTo" runat="server" Text='<%# Eval("Permission_ToTime") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="Permission_Hours" HeaderText="Hours" /><asp:BoundField DataField="Permission_Status" HeaderText="Status" /><asp:BoundField DataField="Reason" HeaderText="Reason" />
      </Columns>
    </asp:GridView>
  </div>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ManualCompensationEntry_Edit" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/Compensation.js"></script>
  <h3><asp:Label ID="lblHeaderLeaveApplication" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdfCompOffID" runat="server" /><asp:HiddenField ID="hdnEmployeeId" runat="server" />
  <asp:HiddenField ID="hdnDayCompStatus" runat="server" /><asp:HiddenField ID="hdnDateFormat" runat="server" /><asp:HiddenField ID="hdnEmployeeName" runat="server" />
  <div>
    <div><asp:Label ID="lblEmployeeIDLabel1" runat="server" /> <asp:Label ID="lblEmployeeIdData" runat="server" /></div>
    <div><asp:Label ID="lblEmployeeNameLabel1" runat="server" /> <asp:Label ID="lblEmployeeNameData" runat="server" /></div>
  </div>
  <div><asp:Label ID="lblLeaveApplicationDate" runat="server" /> <asp:Label ID="lblLeaveApplicationDateData" runat="server" /></div>
  <div><asp:Label ID="lblFromDate" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" onchange="EmpNameForCompensationEntry('date', '')" />
    <asp:CustomValidator ID="cvCurrentDate" runat="server" OnServerValidate="CompareCurrentdate" Display="None" />
    <asp:CustomValidator ID="cvDate" runat="server" OnServerValidate="CompareDate" Display="None" /></div>
  <div><asp:Label ID="lbl_Status" runat="server" /> <asp:Label ID="lblStatus" runat="server" /></div>
  <div><asp:Label ID="lbl_InTime" runat="server" /> <asp:TextBox ID="lbl_InPunchTime" runat="server" ReadOnly="true" />
    <asp:Label ID="lbl_outTime" runat="server" /> <asp:TextBox ID="lbl_outPunchTime" runat="server" ReadOnly="true" /></div>
  <asp:HiddenField ID="hdfInPunchTime" runat="server" /><asp:HiddenField ID="hdfDayWorked" runat="server" /><asp:HiddenField ID="hdfoutPunchTime" runat="server" />
  <asp:HiddenField ID="hdfTotalWorkedHrs" runat="server" /><asp:HiddenField ID="hdfProcess_Rec_ID" runat="server" Value="0" /><asp:HiddenField ID="hdfEmployee_Id" runat="server" Value="0" />
  <asp:HiddenField ID="hdfOverTimeStatus" runat="server" /><asp:HiddenField ID="hdfTopLevelID" runat="server" Value="0" />
  <asp:HiddenField ID="hdfExtraMins" runat="server" Value="0" />
  <div><asp:Label ID="lbl_DayWorked" runat="server" /> <asp:TextBox ID="Txt_OTType" runat="server" ReadOnly="true" />
    <asp:Label ID="lbl_WorkedHrs" runat="server" /> <asp:TextBox ID="lbl_TotalWorkedHrs" runat="server" ReadOnly="true" /></div>
  <div><asp:Label ID="lblReason" runat="server" /> <asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine" /></div>
  <asp:LinkButton ID="btnAdd" runat="server" OnClick="btnAdd_Click" />
  <asp:LinkButton ID="btnCancel" runat="server" OnClick="btnCancel_Click" CausesValidation="false" />
</asp:Content>

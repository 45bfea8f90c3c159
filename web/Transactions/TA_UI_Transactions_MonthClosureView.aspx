<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_MonthClosureView" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblMessage" runat="server" />
  <asp:Label ID="lbl_LevelId" runat="server" Visible="false" />
  <asp:Label ID="lbl_LevelName1" runat="server" /> <asp:Label ID="lbl_LevelName" runat="server" />
  <asp:Label ID="lbl_Month1" runat="server" /> <asp:Label ID="lbl_Month" runat="server" />
  <asp:Label ID="lbl_Year1" runat="server" /> <asp:Label ID="lbl_Year" runat="server" />
  <asp:Label ID="lbl_StartDate1" runat="server" /> <asp:Label ID="lbl_StartDate" runat="server" />
  <asp:Label ID="lbl_EndDate1" runat="server" /> <asp:Label ID="lbl_EndDate" runat="server" />
  <asp:Label ID="lbl_ClosedDate1" runat="server" /> <asp:Label ID="lbl_ClosedDate" runat="server" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:LinkButton ID="btnPreview" runat="server" OnClick="btnPreview_Click" />
  <asp:LinkButton ID="btn_LevelwiseReprocess" runat="server" OnClick="btn_Reprocess_Click" />
  <asp:LinkButton ID="btn_IndividualReprocess" runat="server" OnClick="btn_IndividualReprocess_Click" />
  <asp:Label ID="lbl_Mon_Individual_Reprocess" runat="server" />
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <iframe id="iframePopup" runat="server"></iframe>
  <div id="legends" runat="server" style="display:none"></div>
  <dx:ASPxGridView ID="grv_MonthClosure" runat="server">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" /><dx:GridViewDataTextColumn FieldName="Employee_Name" />
      <dx:GridViewDataTextColumn FieldName="PresentDays" /><dx:GridViewDataTextColumn FieldName="AbsentDays" /><dx:GridViewDataTextColumn FieldName="LeaveDays" />
      <dx:GridViewDataTextColumn FieldName="WeekOffDays" /><dx:GridViewDataTextColumn FieldName="HolidayDays" /><dx:GridViewDataTextColumn FieldName="WorkedHours" />
      <dx:GridViewDataTextColumn FieldName="NormOTMins" /><dx:GridViewDataTextColumn FieldName="LateMins" /><dx:GridViewDataTextColumn FieldName="EarlyMins" />
    </Columns>
  </dx:ASPxGridView>
</asp:Content>

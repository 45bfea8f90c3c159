<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_EmailScheduleList" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderTemplate" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btnEnable" runat="server" OnClick="btnEnable_Click" />
  <asp:LinkButton ID="btnDisable" runat="server" OnClick="btnDisable_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnEnabledData" runat="server" />
  <asp:HiddenField ID="hdnDisabledData" runat="server" />
  <dx:ASPxGridView ID="gvEmailSchedule" runat="server" DataSourceID="odsEmailSchedule" KeyFieldName="ScheduleId"
      OnHtmlRowPrepared="gvEmailSchedule_HtmlRowPrepared" OnHtmlDataCellPrepared="gvEmailSchedule_HtmlDataCellPrepared">
    <Columns>
      <dx:GridViewDataTextColumn VisibleIndex="0">
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("ScheduleId") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="ScheduleName" VisibleIndex="1">
        <DataItemTemplate><a href='TA_UI_EmailSchedule.aspx?ScheduleId=<%# Eval("ScheduleId") %>'><%# Server.HtmlEncode(Convert.ToString(Eval("ScheduleName"))) %></a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="ReportName" VisibleIndex="2">
        <DataItemTemplate><asp:Label ID="lblReportName" runat="server" Text='<%# Eval("ReportName") %>' /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Frequency" VisibleIndex="3" />
      <dx:GridViewDataTextColumn FieldName="CreatedBy" VisibleIndex="4" />
      <dx:GridViewDataTextColumn FieldName="Status" VisibleIndex="5">
        <DataItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("Status") %>' /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn VisibleIndex="6">
        <DataItemTemplate><asp:LinkButton ID="lbPreview" runat="server" Text="Preview" OnClick="lbPreview_Click" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="odsEmailSchedule" runat="server" TypeName="EmailConfiguration" SelectMethod="SelectEmailScheduleList" />
</asp:Content>

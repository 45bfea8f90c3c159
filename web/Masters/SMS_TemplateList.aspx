<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_SMS_TemplateList" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:LinkButton ID="btn_Enable" runat="server" OnClick="btn_Enable_Click" />
  <asp:LinkButton ID="btn_Disable" runat="server" OnClick="btn_Disable_Click" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnGetAllid" runat="server" />
  <asp:HiddenField ID="hdnEnabledData" runat="server" />
  <asp:HiddenField ID="hdnDisabledData" runat="server" />
  <dx:ASPxGridView ID="grdSmstemplate" runat="server" KeyFieldName="Templateid" OnHtmlDataCellPrepared="grdSmstemplate_HtmlDataCellPrepared" OnHtmlRowPrepared="grdSmstemplate_HtmlRowPrepared">
    <SettingsPager PageSize="50" />
    <Columns>
      <dx:GridViewDataTextColumn VisibleIndex="0">
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("Templateid") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Templateid" Visible="false" VisibleIndex="1" />
      <dx:GridViewDataTextColumn FieldName="TemplateName" VisibleIndex="2" />
      <dx:GridViewDataTextColumn FieldName="Message" VisibleIndex="3" />
      <dx:GridViewDataTextColumn FieldName="Status" VisibleIndex="4">
        <DataItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("Status") %>' /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="LastModified" VisibleIndex="5" />
      <dx:GridViewDataTextColumn VisibleIndex="6">
        <DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("Templateid") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
</asp:Content>

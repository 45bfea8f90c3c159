<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_SMS_LogDetails" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Sms.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdnDateTime" runat="server" />
  <div id="Search1" runat="server">
    <p><asp:Label ID="lblTemplate" runat="server" /> <asp:DropDownList ID="ddlTemplate" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList>
      <asp:Label ID="lblReceivers" runat="server" /> <asp:TextBox ID="txtReceivers" runat="server" MaxLength="100" /></p>
    <p><asp:Label ID="lblFromDate" runat="server" /> <asp:TextBox ID="txtFromdate" runat="server" MaxLength="20" />
      <asp:Label ID="lblToDate" runat="server" /> <asp:TextBox ID="txtTodate" runat="server" MaxLength="20" />
      <asp:Label ID="lblStatus" runat="server" /> <asp:DropDownList ID="ddlStatus" runat="server"><asp:ListItem Value="2">All</asp:ListItem><asp:ListItem Value="1">Sent</asp:ListItem><asp:ListItem Value="0">Not sent</asp:ListItem></asp:DropDownList></p>
    <asp:LinkButton ID="btn_Search" runat="server" OnClick="btn_Search_Click" />
    <asp:LinkButton ID="btn_Clear" runat="server" OnClientClick="return SmsClearLog();" />
  </div>
  <div id="Search3" runat="server">
    <asp:LinkButton ID="lnkbtnPdf" runat="server" OnClick="lnkbtnPdf_Click" />
    <asp:LinkButton ID="lnkbtnExcel" runat="server" OnClick="lnkbtnExcel_Click" />
    <asp:LinkButton ID="lnkbtnCSV" runat="server" OnClick="lnkbtnCSV_Click" />
  </div>
  <dx:ASPxGridView ID="grdSmslog" runat="server" KeyFieldName="Log_Id">
    <SettingsPager PageSize="50" />
    <Columns>
      <dx:GridViewDataTextColumn FieldName="TemplateName" Caption="Template Name" VisibleIndex="0" />
      <dx:GridViewDataTextColumn FieldName="Message" Caption="Message" VisibleIndex="1" />
      <dx:GridViewDataTextColumn FieldName="TriggeredTimings" Caption="Triggered Time" VisibleIndex="2" />
      <dx:GridViewDataTextColumn FieldName="Receivers" Caption="Receivers" VisibleIndex="3" />
      <dx:GridViewDataTextColumn FieldName="Status" Caption="Status" VisibleIndex="4" />
      <dx:GridViewDataTextColumn FieldName="Reason" Caption="Reason" VisibleIndex="5" />
    </Columns>
  </dx:ASPxGridView>
</asp:Content>

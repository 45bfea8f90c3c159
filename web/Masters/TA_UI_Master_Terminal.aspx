<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_Terminal" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Terminal.js"></script></asp:Content>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_TerminalMaster" runat="server" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <asp:LinkButton ID="btnsync" runat="server" Enabled="false" OnClick="btnsync_Click" />
  <asp:Label ID="lblDataView" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnGetAllid" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="gv_Terminal" runat="server" KeyFieldName="Terminal_Id" OnHtmlRowCreated="gv_Terminal_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("Terminal_Id") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Terminal_ReaderID" />
      <dx:GridViewDataTextColumn FieldName="Terminal_Name" />
      <dx:GridViewDataTextColumn FieldName="Terminal_Description" />
      <dx:GridViewDataTextColumn FieldName="Raw_Data_Format" />
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Master_TerminalView.aspx?Terminal_Id=<%# Eval("Terminal_Id") %>'><%# Session["View"] %></a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("Terminal_Id") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("Terminal_Id") %>' Text='<%# Session["Delete"] %>' OnClick="btn_delete_Click_1" /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <div id="divDeviceList" style="display:none">
    <asp:Label ID="lblDeviceList" runat="server" />
    <div id="divNoOfTer" runat="server"><asp:Label ID="lblNoOfTerminal" runat="server" /></div>
    <asp:GridView ID="gvDeviceList" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" OnPageIndexChanging="gvDeviceList_PageIndexChanging">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkSelected" runat="server" /><asp:Label ID="lblDataType" runat="server" Text='<%# Eval("DataType") %>' Visible="false" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lblReaderId" runat="server" Text='<%# Eval("nReaderIdn") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lblName" runat="server" Text='<%# Eval("sName") %>' /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
    <asp:LinkButton ID="btnSyncSave" runat="server" Text="OK" OnClick="GetSelectedRecords" />
  </div>
</asp:Content>

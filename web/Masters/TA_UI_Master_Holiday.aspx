<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_Holiday" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderHolidays" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="grv_Holiday" runat="server" DataSourceID="odsHoliday" KeyFieldName="Holiday_Id" OnHtmlRowCreated="grv_Holiday_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("Holiday_Id") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Holiday_Date" />
      <dx:GridViewDataTextColumn FieldName="Holiday_Description" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblHType1" runat="server" Text='<%# Eval("Holiday_Type") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Levels" Caption="Organization units" />
      <dx:GridViewDataTextColumn FieldName="Holiday_Days" Caption="Days" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("Holiday_Id") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("Holiday_Id") %>' Text='<%# Session["Delete"] %>' OnClick="btn_delete_Click_1" /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="odsHoliday" runat="server" TypeName="HolidayEventData" SelectMethod="SelectHoliday">
    <SelectParameters>
      <asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" />
      <asp:SessionParameter Name="yearSettingsId" SessionField="YearsettingsId" Type="Int32" DefaultValue="0" />
    </SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>

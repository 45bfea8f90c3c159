<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ShiftPattern" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderShiftPattern" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:Label ID="lblDataView" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="Grv_ShiftPattern" runat="server" DataSourceID="odsShiftPattern" KeyFieldName="ShiftPattern_Id" OnHtmlRowCreated="Grv_ShiftPattern_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn VisibleIndex="0">
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("ShiftPattern_Id") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Isdeleted" VisibleIndex="1">
        <DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("Isdeleted") %>' /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Pattern_Name" VisibleIndex="2" />
      <dx:GridViewDataTextColumn FieldName="Shift_days" VisibleIndex="3" />
      <dx:GridViewDataTextColumn FieldName="CompanyName" VisibleIndex="4" />
      <dx:GridViewDataTextColumn VisibleIndex="5">
        <DataItemTemplate><a href='TA_UI_Master_ShiftPatternView.aspx?PatternId=<%# Eval("ShiftPattern_Id") %>'><%# Session["View"] %></a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn VisibleIndex="6">
        <DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("ShiftPattern_Id") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn VisibleIndex="7">
        <DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("ShiftPattern_Id") %>' Text='<%# Session["Delete"] %>' OnClick="btn_delete_Click_1" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="odsShiftPattern" runat="server" TypeName="ShiftPatternEventData" SelectMethod="SelectShiftPatternList">
    <SelectParameters>
      <asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" />
      <asp:SessionParameter Name="levelRights" SessionField="LevelRights" Type="String" />
    </SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterLeavePolicyList" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderLeavePolicy" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblDataView" runat="server" />
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" Visible="false" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="grv_LeavePolicy" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="Policy_Id" OnHtmlRowCreated="grv_LeavePolicy_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("Policy_Id") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="IsDeleted">
        <DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="PolicyName" />
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><a href='TA_UI_MasterLeavePolicyView.aspx?Policy_Id=<%# Eval("Policy_Id") %>'>View</a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("Policy_Id") %>' Text="Edit" OnClick="EditLinkButton_Click" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("Policy_Id") %>' Text="Delete" OnClick="btn_delete_Click" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="LeaveEventData" SelectMethod="SelectLeavePolicyList">
    <SelectParameters><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>

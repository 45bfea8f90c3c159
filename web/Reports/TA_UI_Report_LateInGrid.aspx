<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_TA_UI_Report_LateInGrid" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPHRpt" runat="server">
  <h3><asp:Label ID="lblLateEntry" runat="server" /></h3><asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hidLevels" runat="server" />
  <asp:GridView ID="grv_LateIn" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
    OnRowCommand="grv_LateIn_RowCommand" OnRowDataBound="grv_LateIn_RowDataBound" OnPageIndexChanging="grv_LateIn_PageIndexChanging">
    <Columns>
      <asp:BoundField DataField="Employee_Code_Id" ReadOnly="true" />
      <asp:BoundField DataField="Employee_Name" ReadOnly="true" />
      <asp:BoundField DataField="LevelName" ReadOnly="true" />
      <asp:BoundField DataField="Date" ReadOnly="true" />
      <asp:BoundField DataField="InTime" ReadOnly="true" />
      <asp:BoundField DataField="LateIn" ReadOnly="true" />
      <asp:TemplateField>
        <ItemTemplate><asp:Label ID="lblReason" runat="server" Text='<%# Eval("Reason") %>' /> <asp:Label ID="lblStatus" runat="server" Text='<%# Eval("status") %>' />
          <asp:LinkButton ID="lnkbtnEdit" runat="server" CommandName="EditRow" Text="Edit" CausesValidation="false" /></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtReason" runat="server" MaxLength="500" Text='<%# Eval("Reason") %>' />
          <asp:LinkButton ID="lnkbtnUpdate" runat="server" CommandName="UpdateRow" Text="Save" CausesValidation="false" />
          <asp:LinkButton ID="lnkbtnCancel" runat="server" CommandName="CancelUpdate" Text="Cancel" CausesValidation="false" /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField Visible="false">
        <ItemTemplate><asp:Label ID="lblProcessRecID" runat="server" Text='<%# Eval("Process_Rec_ID") %>' /><asp:Label ID="lblEmpAutoID" runat="server" Text='<%# Eval("Employee_Auto_Id") %>' /></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /> <asp:LinkButton ID="btnBack" runat="server" OnClientClick="history.back(); return false;" />
</asp:Content>

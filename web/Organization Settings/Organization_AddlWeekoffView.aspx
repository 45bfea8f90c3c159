<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_AddlWeekoffView" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:Label ID="lbl_Level" runat="server" />: <asp:Label ID="lbl_LevelName" runat="server" />
  <asp:Label ID="lbl_Weekoff" runat="server" />: <asp:Label ID="lbl_Day" runat="server" />
  <asp:Label ID="lbl_WeekDay" runat="server" />: <asp:Label ID="lbl_Week" runat="server" />
  <asp:Label ID="lblDeleted" runat="server" /> <asp:Label ID="lblDeletedData" runat="server" />
  <asp:Label ID="lblError" runat="server" ForeColor="Red" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ManualEntryImport" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_ImportEmployeeHeader" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_ImportFilePath" runat="server" /> <asp:FileUpload ID="fp_ManualEntryImport" runat="server" /></p>
  <asp:LinkButton ID="btn_Upload" runat="server" OnClick="btn_Upload_Click" /> <asp:LinkButton ID="btnTemplate" runat="server" OnClick="btnTemplate_Click" /> <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <p><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
  <p><asp:Label ID="lblImportNote" runat="server" /> <asp:Label ID="lblcon" runat="server" /></p>
</asp:Content>

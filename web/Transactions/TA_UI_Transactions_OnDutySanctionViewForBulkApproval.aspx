<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_OnDutySanctionViewForBulkApproval" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">
    function selectRows() {
      var ids = [], boxes = document.getElementsByName('odSelect');
      for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
      document.getElementById('<%= hdnSelectRow.ClientID %>').value = ids.join(',');
    }
  </script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:Label ID="lblLoading" runat="server" Style="display:none" />
  <dx:ASPxGridView ID="gdOndutySanctionViewBulk" runat="server" KeyFieldName="Onduty_Id">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" name="odSelect" value='<%# Eval("Onduty_Id") %>' onclick="selectRows()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
      <dx:GridViewDataTextColumn FieldName="Employee_Name" />
      <dx:GridViewDataTextColumn FieldName="Onduty_EntryDate" />
      <dx:GridViewDataTextColumn FieldName="Onduty_FromDate" />
      <dx:GridViewDataTextColumn FieldName="Onduty_FromTime" />
      <dx:GridViewDataTextColumn FieldName="Onduty_ToDate" />
      <dx:GridViewDataTextColumn FieldName="Onduty_ToTime" />
      <dx:GridViewDataTextColumn FieldName="Onduty_Reason" />
      <dx:GridViewDataTextColumn FieldName="Onduty_Status" />
    </Columns>
  </dx:ASPxGridView>
  <div id="dvRemarks" runat="server"><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></div>
  <asp:Button ID="btnForward" runat="server" OnClick="btnForward_Click" />
  <asp:Button ID="btnApprove" runat="server" OnClick="btnApprove_Click" />
  <asp:Button ID="btnSave" runat="server" Visible="false" />
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" Text="Back" />
</asp:Content>

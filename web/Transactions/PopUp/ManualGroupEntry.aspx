<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_PopUp_ManualGroupEntry" EnableEventValidation="false" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Group Entry</title>
<script type="text/javascript" src="../../js/Common.js"></script>
<script type="text/javascript" src="../../js/Compensation.js"></script>
</head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <div><asp:Label ID="lblShift" runat="server" /> <asp:DropDownList ID="ddlShift" runat="server" /></div>
  <div><asp:Label ID="lblDate" runat="server" /> <asp:TextBox ID="txt_Date" runat="server" />
    <asp:CustomValidator ID="CustomValidator1" runat="server" OnServerValidate="CheckDate" Display="None" /></div>
  <asp:Label ID="lblError" runat="server" />
  <asp:Button ID="butGo" runat="server" OnClick="butGo_Click" />
  <div id="Div1" runat="server">
    <asp:HiddenField ID="hdnSelectRowGroup" runat="server" /><asp:HiddenField ID="hdnGetAllidGroup" runat="server" /><asp:HiddenField ID="hdnId" runat="server" />
    <dx:ASPxGridView ID="grv_Shift" runat="server" KeyFieldName="Employee_Id" OnPageIndexChanged="grv_Shift_PageIndexChanged">
      <Columns>
        <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" name="chkEmp" value='<%# Eval("Employee_Id") %>' onclick="var h=document.getElementById('hdnId');h.value=this.checked?(h.value?h.value+',':'')+this.value:h.value.split(',').filter(function(v){return v!=this.value;},this).join(',');" /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
        <dx:GridViewDataTextColumn FieldName="Employee_Name" />
      </Columns>
    </dx:ASPxGridView>
  </div>
  <div id="Div2" runat="server"><asp:Button ID="btn_done1" runat="server" OnClick="btn_done1_Click" /></div>
</form>
</body>
</html>

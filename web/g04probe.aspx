<%@ Page Language="C#" MasterPageFile="~/g04probe.master" %>
<script runat="server">
protected void Page_Load(object s, EventArgs e) {
  System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "<script>alert('viaSM');</script>", false);
  ClientScript.RegisterStartupScript(GetType(), "x2", "alert('viaCS');", true);
}
</script>
<asp:Content ContentPlaceHolderID="B" runat="server">hi</asp:Content>

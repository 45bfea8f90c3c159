<%@ Page Language="C#" %>
<script runat="server">
protected void Page_Load(object s, EventArgs e) {
  System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "<script>alert('viaSM');</script>", false);
}
</script>
<html><body><form id="form1" runat="server">hi</form></body></html>

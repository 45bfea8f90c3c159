<%@ Page Language="C#" %>
<% Response.Redirect("~/Index.aspx"); %>

<%@ Page Language="C#" %><pre><%= Server.HtmlEncode(Convert.ToString(Session["Exception"])) %></pre>

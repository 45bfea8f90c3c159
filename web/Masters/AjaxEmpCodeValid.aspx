<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_AjaxEmpCodeValid" %>
<form id="form1" runat="server"></form>

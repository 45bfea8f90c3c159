<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_AjaxLeaveOptions" %>
<form id="form1" runat="server"></form>
